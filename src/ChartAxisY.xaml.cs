/*
 * Provides a slide-in side panel for editing a chart's Y-axis settings: title, reference, label
 * format, logarithmic scale, label interval, grid and interlace color. The panel keeps its own
 * copy of these settings in private properties. Most buttons edit one value and then call
 * OnChartAxisYChanged, which copies every value into event args and raises the static
 * ChartAxisYChanged event. Refresh goes the other way, loading values from outside into the
 * properties and controls without raising anything. The static ChartAxisYPanel allows one panel at
 * a time: OpenChartAxisYDialog creates it and animates its width open, and Close animates it shut
 * and clears it once the animation completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TelvoVio;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace TelvoVio
{
    /// <summary>
    /// Interaction logic for ChartAxisY.xaml
    /// </summary>
    public partial class ChartAxisYBase : DockPanel
    {
        /// <summary>
        /// Sent as the sender of ChartAxisYChanged, ChartAxisYReferencePaste and AxisYApply. Set in
        /// the constructor and replaced on every Refresh.
        /// </summary>
        public object chartBox { get; set; }

        /// <summary>
        /// The single open panel. It stays non-null from OpenChartAxisYDialog until the close
        /// animation completes, so an open request made during closing returns null.
        /// </summary>
        public static ChartAxisYBase ChartAxisYPanel { get; set; }

        static Brush _PanelBrush = Brushes.AntiqueWhite;

        string AxisYTitle { get; set; } = "";

        string ReferenceY { get; set; } = "";

        string Format { get; set; } = "";

        bool IsLogarithmic { get; set; } = false;

        double LogarithmicBase { get; set; } = 10;

        double MinimumValue { get; set; } = 1;

        /// <summary>
        /// NaN means the label spacing is chosen automatically; any number is a fixed gap between
        /// labels.
        /// </summary>
        double Interval { get; set; } = double.NaN;

        bool GridEnabled { get; set; } = true;

        /// <summary>
        /// 0 turns interlacing off; 1 to 4 match the blue, yellow, green and gray buttons in
        /// ButtonInterlaceY_Click.
        /// </summary>
        int InterlaceColor { get; set; } = 0;

        

        /// <summary>
        /// Each tooltip instance is attached to several controls in InitToolTips, so setting its
        /// Title or Description once updates all of them.
        /// </summary>
        RedToolTip ReferenceToolTip = new RedToolTip();
        RedToolTip TitleToolTip = new RedToolTip();
        RedToolTip FormatToolTip = new RedToolTip();
        RedToolTip IntervalToolTip = new RedToolTip();
        RedToolTip AutoModeToolTip = new RedToolTip();
        RedToolTip LogarithmicToolTip = new RedToolTip();
        RedToolTip LogarithmicBaseToolTip = new RedToolTip();
        RedToolTip MinLogarithmicValueToolTip = new RedToolTip();
        RedToolTip GridToolTip = new RedToolTip();
        RedToolTip InterlaceToolTip = new RedToolTip();


        /// <summary>
        /// Fills the tooltip texts for the current Tools.ToolTipRegion, then subscribes so later
        /// region changes refill them. The subscription is removed only in Close.
        /// </summary>
        public ChartAxisYBase(object cb)
        {
            InitializeComponent();
            chartBox = cb;
            InitToolTips();
            ToolTip_ToolTipRegionChangeFinished(
                new ToolTipRegionChangedEventArgs() { Region = Tools.ToolTipRegion });
            Tools.ToolTipRegionChangeFinished += new Tools.ToolTipRegionChangedEventHandler(ToolTip_ToolTipRegionChangeFinished);
        }

        public delegate void OpeningEventHandler();
        public static event OpeningEventHandler Opening;
        /// <summary>
        /// Raised with no arguments after a new panel has started its opening animation.
        /// </summary>
        public static void OnOpening()
        {
            if (Opening != null) Opening();
        }

        /// <summary>
        /// Loads every setting from e into the properties and controls without raising
        /// ChartAxisYChanged. The sender becomes the new chart box. It must be a Canvas, because
        /// reading its Name through the "as" cast throws for any other type.
        /// </summary>
        public void Refresh(object sender, ChartAxisYEventArgs e)
        {
            string op = (sender as Canvas).Name;
            chartBox = sender;
            SetReferenceText(e.EscReference);
            SetAxisYName(e.Title);
            SetFormat(e.YFormat);
            SetLogarithmic(e);
            SetInterval(e.Interval);
            SetGridEnabled(e.GridEnabled);
            SetInterlaceColor(e.Interlace);
        }

        public delegate void ChartAxisYChangedEventHandler(object receiver, ChartAxisYEventArgs e);
        public static event ChartAxisYChangedEventHandler ChartAxisYChanged;
        /// <summary>
        /// Overwrites each setting field of e with the panel's values, so callers pass a fresh
        /// empty args object. The receiver parameter is not used: the event is always raised with
        /// chartBox as sender.
        /// </summary>
        public void OnChartAxisYChanged(Object receiver, ChartAxisYEventArgs e)
        {
            e.EscReference = ReferenceY;
            e.Title = AxisYTitle;
            e.YFormat = Format;
            e.Logarithmic = IsLogarithmic;
            e.LogBase = LogarithmicBase;
            e.MinimumValue = MinimumValue;
            e.GridEnabled = GridEnabled;
            e.Interval = Interval;
            e.Interlace = InterlaceColor;
            if (ChartAxisYChanged != null) ChartAxisYChanged(chartBox, e);
        }

        public static ChartAxisYBase OpenChartAxisYDialog(object cb)
        {
            // Returns null when a panel already exists, including one still closing, so callers
            // must handle a null result.
            if (ChartAxisYPanel != null) return null;

            ChartAxisYPanel = new ChartAxisYBase(cb);
            ChartAxisYPanel.Border.BorderThickness = new Thickness(0);
            ChartAxisYPanel.HorizontalAlignment = HorizontalAlignment.Right;
            // The panel only records its target grid cell here. It takes effect once the caller
            // adds it to a Grid.
            Grid.SetColumn(ChartAxisYPanel, 3);
            Grid.SetRow(ChartAxisYPanel, 0);
            // Animates the panel's width from 0 up to the width of ChartAxisDockPanel over
            // PanelTools.panelAnimationSpeet milliseconds.
            DoubleAnimation anim1 = new DoubleAnimation(0, ChartAxisYPanel.ChartAxisDockPanel.Width, new Duration(TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
            ChartAxisYPanel.BeginAnimation(ChartAxisYBase.WidthProperty, anim1);
            OnOpening();
            return ChartAxisYPanel;
        }

        public static void Close()
        {
            if (ChartAxisYPanel == null) return;
            // Detaches the tooltip handler first, so a closing panel stops reacting to region
            // changes.
            Tools.ToolTipRegionChangeFinished -= ChartAxisYPanel.ToolTip_ToolTipRegionChangeFinished;
            DoubleAnimation anim1 = new DoubleAnimation(ChartAxisYPanel.ChartAxisDockPanel.Width, 0, new Duration(TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
            // ChartAxisYPanel is cleared only in the Completed handler, so it stays set for the
            // whole closing animation.
            anim1.Completed += new EventHandler(ChartYAxisMargin_Completed);
            ChartAxisYPanel.BeginAnimation(ChartAxisYBase.WidthProperty, anim1);
        }
        private static void ChartYAxisMargin_Completed(object sender, EventArgs e)
        {
            // Handlers receive the closing panel before the static reference is cleared.
            if (Closed != null) Closed(ChartAxisYPanel);
            ChartAxisYPanel = null;
        }
        public delegate void ChartAxisClosedHandler(object sender);
        public static event ChartAxisClosedHandler Closed;

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            // Marks the click handled so it does not bubble to parent elements.
            e.Handled = true;
        }

        /// <summary>
        /// Shared by all panels. The setter stores the brush and repaints the open panel if there
        /// is one.
        /// </summary>
        public static Brush PanelBrush
        {
            get
            {
                return _PanelBrush;
            }
            set
            {
                _PanelBrush = value;
                if (ChartAxisYPanel != null)
                    ChartAxisYPanel.SetPanelBrush();
            }
        }

        void SetPanelBrush() { this.Background = PanelBrush;  }
        /// <summary>
        /// Only resets the field and text box. No change is raised, so the chart keeps its old
        /// title until Apply is clicked.
        /// </summary>
        private void ButtonAxisYNameClear_Click(object sender, RoutedEventArgs e)
        {
            AxisYTitle = "";
            TBXTitle.Text = "";
        }

        private void ButtonAxisYNameApply_Click(object sender, RoutedEventArgs e)
        {
            AxisYTitle = TBXTitle.Text;
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        /// <summary>
        /// Writes only when the incoming title differs from the stored one. Example: stored "A",
        /// user types "B" without applying, Refresh with "A" leaves "B" in the text box.
        /// </summary>
        void SetAxisYName(string e)
        {
            if (AxisYTitle != e)
            {
                TBXTitle.Text = e;
                AxisYTitle = e;
            }
        }

        private void ButtonAxisYReferencePaste_Click(object sender, RoutedEventArgs e)
        {
            OnChartAxisYReferencePaste(chartBox, new ChartAxisYReferencePasteEventArgs());
        }

        public delegate void ChartAxisYReferencePasteEventHandler(object sender, ChartAxisYReferencePasteEventArgs e);
        public static event ChartAxisYReferencePasteEventHandler ChartAxisYReferencePaste;
        /// <summary>
        /// Handlers run synchronously and fill e.Reference. The value read afterward becomes
        /// ReferenceY and is broadcast through ChartAxisYChanged. If no handler is attached,
        /// ReferenceY takes the default Reference of the args.
        /// </summary>
        public void OnChartAxisYReferencePaste(object sender, ChartAxisYReferencePasteEventArgs e)
        {
            if (ChartAxisYReferencePaste != null) ChartAxisYReferencePaste(chartBox, e);
            ReferenceY = e.Reference;
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        private void ButtonAxisYReferenceClear_Click(object sender, RoutedEventArgs e)
        {
            ReferenceY = "";
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        private void ButtonAxisYReferenceApply_Click(object sender, RoutedEventArgs e)
        {
            // Raises only AxisYApply; ChartAxisYChanged is not raised here.
            OnAxisYApply(chartBox);
        }

        public delegate void AxisYApplyEventHandler(object receiver);
        public static event AxisYApplyEventHandler AxisYApply;
        public void OnAxisYApply(object receiver)
        {
            if (AxisYApply != null) AxisYApply(receiver);
        }

        /// <summary>
        /// A null argument leaves both the stored reference and the text box unchanged. The raw
        /// string is stored, while the text box shows it converted by Tools.AsciiToUnicode.
        /// </summary>
        public void SetReferenceText(string s)
        {
            if (s != null)
            {
                ReferenceY = s;
                TBXReference.Text = Tools.AsciiToUnicode(s);
            }
        }

        private void ButtonAxisYFormatClear_Click(object sender, RoutedEventArgs e)
        {
            Format = "";
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        private void ButtonAxisYFormatApply_Click(object sender, RoutedEventArgs e)
        {
            Format = TBXFormat.Text;
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        /// <summary>
        /// Unlike SetAxisYName, this writes both the field and the text box unconditionally.
        /// </summary>
        void SetFormat(string e)
        {
            Format = e;
            TBXFormat.Text = e;
        }

        private void ButtonAxisYLogaritmic_Click(object sender, RoutedEventArgs e)
        {
            IsLogarithmic = !IsLogarithmic;
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        private void ButtonYLogBase_Click(object sender, RoutedEventArgs e)
        {
            // Steps the base by 2 inside the limits. From the default 10, Down gives 8, 6, 4, 2
            // and stops at 2 because the check needs a value above 2.
            if (sender == ButtonYLogBaseDown)
            {
                if (LogarithmicBase > 2) LogarithmicBase -= 2;
            }
            else
            {
                if (LogarithmicBase < 10) LogarithmicBase += 2;
            }

            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        private void ButtonMinimumY_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ButtonMinimumYDown)
            {
                // Scales by powers of ten. From the default 1, Down gives 0.1, 0.01 and so on
                // while the value is still above 1e-6; Up multiplies while it is below 1e6.
                if (MinimumValue > 1e-6) MinimumValue /= 10;
            }
            else
            {
                if (MinimumValue < 1e6) MinimumValue *= 10;
            }

            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        /// <summary>
        /// Loads all three logarithmic settings and mirrors them into the toggle button and the two
        /// text blocks.
        /// </summary>
        void SetLogarithmic(ChartAxisYEventArgs e)
        {
            IsLogarithmic = e.Logarithmic;
            BtnAxisLogaritmic.IsChecked = e.Logarithmic;
            LogarithmicBase = e.LogBase;
            TextBlockYLogBase.Text = e.LogBase.ToString();
            MinimumValue = e.MinimumValue;
            TextBlockMinimumY.Text = e.MinimumValue.ToString();
        }

        private void ButtonAxisYIntervalAuto_Click(object sender, RoutedEventArgs e)
        {
            Interval = double.NaN;
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        private void ButtonAxisYIntervalFix_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Interval = Convert.ToDouble(TBAxisInterval.Text);
                OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
            }
            catch (Exception)
            {
                // On a parse failure the interval falls back to automatic. The change is still
                // raised so the chart matches, and a beep signals the rejected input.
                Interval = double.NaN;
                OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
                System.Console.Beep();
            }
        }
        /// <summary>
        /// Any edit of the interval text switches back to automatic and unchecks Fix without
        /// raising a change. A typed value takes effect only when Fix is clicked.
        /// </summary>
        private void TextBlockAxisYInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            Interval = double.NaN;
            BtnAxisIntervalFix.IsChecked = false;
        }
        void SetInterval(double e)
        {
            // Writing the text fires TextBlockAxisYInterval_TextChanged, which resets Interval to
            // NaN and unchecks Fix. The next lines must run afterward to restore the incoming
            // value and button states. When e is NaN, the old text is kept.
            if (!double.IsNaN(e)) TBAxisInterval.Text = e.ToString();
            Interval = e;
            // Exactly one of the Auto and Fix buttons ends up checked, decided by whether Interval
            // is NaN.
            BtnAutoModeInterval.IsChecked = double.IsNaN(Interval);
            BtnAxisIntervalFix.IsChecked = !double.IsNaN(Interval);
        }
        private void ChartGridYEnabled_Click(object sender, RoutedEventArgs e)
        {
            GridEnabled = !GridEnabled;
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        void SetGridEnabled(bool e)
        {
            GridEnabled = e;
            BtnGridEnabled.IsChecked = e;
        }
        private void ChartInterlaseYEnabled_Click(object sender, RoutedEventArgs e)
        {
            // This button only turns interlacing off. A color is turned on through the color
            // buttons.
            InterlaceColor = 0;
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }

        private void ButtonInterlaceY_Click(object sender, RoutedEventArgs e)
        {
            // The color is picked by the button's Name. An unmatched name keeps the previous
            // color, but a change is still raised.
            switch ((sender as Button).Name)
            {
                case "ButtonInterlaceYBlue":
                    InterlaceColor = 1; break;
                case "ButtonInterlaceYYellow":
                    InterlaceColor = 2; break;
                case "ButtonInterlaceYGreen":
                    InterlaceColor = 3; break;
                case "ButtonInterlaceYGray":
                    InterlaceColor = 4; break;
            }
            OnChartAxisYChanged(chartBox, new ChartAxisYEventArgs());
        }
        void SetInterlaceColor(int e)
        {
            InterlaceColor = e;
            // The enable button is checked for any nonzero value. A border of 1 marks the selected
            // color button and all others get 0. A value outside 1 to 4 shows the enable button
            // checked with no color marked.
            ButtonInterlaceEnabled.IsChecked = (e != 0);

            if (e == 1) ButtonInterlaceYBlue.BorderThickness = new Thickness(1);
            else ButtonInterlaceYBlue.BorderThickness = new Thickness(0);
            if (e == 2) ButtonInterlaceYYellow.BorderThickness = new Thickness(1);
            else ButtonInterlaceYYellow.BorderThickness = new Thickness(0);
            if (e == 3) ButtonInterlaceYGreen.BorderThickness = new Thickness(1);
            else ButtonInterlaceYGreen.BorderThickness = new Thickness(0);
            if (e == 4) ButtonInterlaceYGray.BorderThickness = new Thickness(1);
            else ButtonInterlaceYGray.BorderThickness = new Thickness(0);
        }

        /// <summary>
        /// Title labels, text boxes and buttons of the same setting share one tooltip instance.
        /// </summary>
        void InitToolTips()
        {
            TBReference.ToolTip = ReferenceToolTip;
            BtnReferencePaste.ToolTip = ReferenceToolTip;
            TBXReference.ToolTip = ReferenceToolTip;

            TBTitle.ToolTip = TitleToolTip;
            TBXTitle.ToolTip = TitleToolTip;

            TBFormat.ToolTip = FormatToolTip;
            TBXFormat.ToolTip = FormatToolTip;

            TBInterval.ToolTip = IntervalToolTip;
            TBFixedSteps.ToolTip = IntervalToolTip;
            BtnAxisIntervalFix.ToolTip = IntervalToolTip;
            TBAxisInterval.ToolTip = IntervalToolTip;

            TBAutoModeInterval.ToolTip = AutoModeToolTip;
            BtnAutoModeInterval.ToolTip = AutoModeToolTip;

            TBLogarithmic.ToolTip = LogarithmicToolTip;
            BtnAxisLogaritmic.ToolTip = LogarithmicToolTip;

            TBLogarithmicBase.ToolTip = LogarithmicBaseToolTip;

            TBMinLogarithmicValue.ToolTip = MinLogarithmicValueToolTip;

            TBGrid.ToolTip = GridToolTip;
            BtnGridEnabled.ToolTip = GridToolTip;

            TBInterlaceColor.ToolTip = InterlaceToolTip;
            ButtonInterlaceEnabled.ToolTip = InterlaceToolTip;
        }

        void ToolTip_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e)
        {
            string ReferenceTitle = "Reference";
            string ReferenceDescription;
            string TitleTitle = "Titel";
            string TitleDescription;
            string FormatTitle = "Format";
            string FormatDescription;
            string FormatFooter;
            string IntervalTitle = "Interval";
            string IntervalDescription;
            string AutoModeTitle = "Auto mode";
            string AutoModeDescription;
            string LogarithmicTitle = "Logarithmic";
            string LogarithmicDescription;
            string LogarithmicBaseTitle = "Logarithmic base";
            string LogarithmicBaseDescription;
            string MinLogarithmicValueTitle = "Minimum value";
            string MinLogarithmicValueDescription;
            string GridTitle = "Grid";
            string GridDescription;
            string InterlaceColorTitle = "Interlace color";
            string InterlaceColorDescription;

            // Only the exact region "German" selects German descriptions; any other region gets
            // English. Only the Format tooltip also gets a footer.
            if (e.Region == "German")
            {
                ReferenceDescription = "Setzt die selektierte Variable als Referenz der Achse ein.";
                TitleDescription = "Beschriftung der Achse.";
                FormatDescription = "Legt das Format fest, in dem die Werte in den Labels angezeigt werden.";
                FormatFooter = "Beispiel Format: #0.00, Anzeige: 5.00";
                IntervalDescription = "Legt den Abstand der Label auf der Achse fest.";
                AutoModeDescription = "Der Abstand der Label auf der Achse wird automatisch bestimmt.";
                LogarithmicDescription = "Schaltet logarithmische Skala der Achse ein oder aus.";
                LogarithmicBaseDescription = "Bestimmt die Basis des Logarithmus der logarithmischen Skala.";
                MinLogarithmicValueDescription = "Legt den Minimum Wert der Achse fest.";
                GridDescription = "Schaltet das Gitter der Achse ein oder aus.";
                InterlaceColorDescription = "Schaltet farbige Streifen im Gitter ein oder aus.";
            }
            else
            {
                ReferenceDescription = "Paste the selected variable as axis reference.";
                TitleDescription = "Axis title.";
                FormatDescription = "Can be used to set the format of the text that appears in labels.";
                FormatFooter = "Example: #0.00 displays: 5.00";
                IntervalDescription = "Sets the gap after which the labels or grids will repeat in this axis.";
                AutoModeDescription = "The gap after which the labels or grids will repeat is set automatically.";
                LogarithmicDescription = "Sets whether the Axis scale is Logarithmic or not.";
                LogarithmicBaseDescription = "Sets the base of the logarithm for logarithmic axis.";
                MinLogarithmicValueDescription = "Sets the minimum limit for the axis.";
                GridDescription = "Enable or disable the axis grid.";
                InterlaceColorDescription = "Sets color bands for the grid.";       
            }

            ReferenceToolTip.Title = ReferenceTitle;
            ReferenceToolTip.Description = ReferenceDescription;

            TitleToolTip.Title = TitleTitle;
            TitleToolTip.Description = TitleDescription;

            FormatToolTip.Title = FormatTitle;
            FormatToolTip.Description = FormatDescription;
            FormatToolTip.FooterDescription = FormatFooter;

            IntervalToolTip.Title = IntervalTitle;
            IntervalToolTip.Description = IntervalDescription;

            AutoModeToolTip.Title = AutoModeTitle;
            AutoModeToolTip.Description = AutoModeDescription;
 
            LogarithmicToolTip.Title = LogarithmicTitle;
            LogarithmicToolTip.Description = LogarithmicDescription;

            LogarithmicBaseToolTip.Title = LogarithmicBaseTitle;
            LogarithmicBaseToolTip.Description = LogarithmicBaseDescription;

            MinLogarithmicValueToolTip.Title = MinLogarithmicValueTitle;
            MinLogarithmicValueToolTip.Description = MinLogarithmicValueDescription;

            GridToolTip.Title = GridTitle;
            GridToolTip.Description = GridDescription;

            InterlaceToolTip.Title = InterlaceColorTitle;
            InterlaceToolTip.Description = InterlaceColorDescription;

        }

        private void ChartAxisStackPanel_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Right-clicking the panel raises a help request with the key "ChartAxisYPanel".
            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg() { Help = "ChartAxisYPanel" });
        }
    }
}
