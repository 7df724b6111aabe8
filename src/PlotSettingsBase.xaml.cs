/*
 * Implements a slide-in chart settings panel that edits border, background, cross-line, scrollbar,
 * zoom, marker, lighting, light-weight and legend options for one chart object. Only one panel
 * exists at a time: OpenPlotSettingsDialog stores it in the static PlotSettingDockPanel and
 * animates its width open, and Close animates it shut before Closed is raised and the slot is
 * cleared. Each button handler changes a private field and calls OnPlotSettingsChanged, which
 * copies every field into the event args and raises the static PlotSettingsChanged. The Set
 * methods go the other way, writing values from Refresh into fields and controls without raising
 * anything. Color edits go through one shared ColorPicker window whose PickColorChanged
 * subscription is swapped between the border and background handlers.
 */
using RedColorPicker;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TelvoVio
{
    public partial class PlotSettingsBase : DockPanel
    {
        /// <summary>
        /// Collapses the border section, creates the tooltip objects, fills their texts for the
        /// current region, then subscribes to region changes. InitToolTips must run before the text
        /// update, because that method casts and writes into the existing ToolTip objects. The
        /// subscription is removed again in Close.
        /// </summary>
        public PlotSettingsBase(object cb)
        {
            InitializeComponent();

            chartBox = cb; 

            // BorderOpen starts true, so this call starts the panel with the border section
            // collapsed, and the first click on the border header opens it.
            CloseBorderAccordeon();
            InitToolTips();

            ToolTip_ToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs { Region = Tools.ToolTipRegion });
            Tools.ToolTipRegionChangeFinished += new Tools.ToolTipRegionChangedEventHandler(ToolTip_ToolTipRegionChangeFinished);
        }

        #region Data
        /// <summary>
        /// The chart this panel edits. It is passed as the sender of PlotSettingsChanged and
        /// replaced on each Refresh.
        /// </summary>
        public object chartBox { get; set; }

        /// <summary>
        /// Remembers the handler currently attached to the shared color picker, so the border and
        /// background buttons can detach the other's handler before attaching their own.
        /// </summary>
        private ColorPicker.PickColorChangedEventHandler colorChangedHandler = null;
        private bool BorderOpen { get; set; } = true;
        private double BorderThickness { get; set; } = 1;
        private System.Windows.Media.Color BorderColor { get; set; } = Colors.Silver;
        private System.Windows.Media.Color BackgroundColor { get; set; } = Colors.White;
        private bool CrossLines { get; set; } = false;
        private bool ScrollbarEnabled { get; set; } = false;
        private bool ZoomEnabled { get; set; } = false;
        private bool MarkerEnabled { get; set; } = false;
        private ChartLightingMode LightingMode { get; set; } = ChartLightingMode.Default;
        private bool LightWeight { get; set; } = false;
        private LegendAlign LegendDock { get; set; } = LegendAlign.Right;
        #endregion

        #region Refresh
        /// <summary>
        /// Loads a chart's current settings into the panel. The Set methods update fields and
        /// controls but never raise PlotSettingsChanged, so loading does not echo back to the
        /// chart. The sender must be a Canvas: any other type makes the cast yield null and the
        /// Name access throw.
        /// </summary>
        public void Refresh(object sender, ChartSettingsChangedEventArgs e)
        {
            string name = (sender as Canvas).Name;
            
            // Retargets the panel so that later edits are raised for this chart.
            chartBox = sender;
            SetBorderColor(e.BorderColor);
            SetBorderThickness(e.BorderThickness);
            SetBackgroundColor(e.BackgroundColor);
            SetCrossLines(e.CrossLines);
            SetScrollbarEnabled(e.ScrollbarEnabled);
            SetZoomEnabled(e.ZoomEnabled);
            SetMarkerEnabled(e.MarkerEnabled);
            SetLightingMode(e.LightlingMode);
            SetLightWeight(e.LightWight);
            SetLegendAlign(e.LegendDock);


        }
        #endregion

        #region ChartSettingsChanged
        public delegate void PlotSettingsChangedEventHandler(object receiver, ChartSettingsChangedEventArgs e);
        /// <summary>
        /// Static, so subscribers hear from whichever panel instance is open without holding a
        /// reference to it.
        /// </summary>
        public static event PlotSettingsChangedEventHandler PlotSettingsChanged;
        /// <summary>
        /// Handlers pass a fresh ChartSettingsChangedEventArgs, and this method overwrites every
        /// setting in it with the panel's current fields. Each event therefore carries the full
        /// state, not just the changed value. The event is raised with chartBox as sender, whatever
        /// receiver is passed.
        /// </summary>
        public void OnPlotSettingsChanged(object receiver, ChartSettingsChangedEventArgs e)
        {
            e.BorderColor = BorderColor;
            e.BorderThickness = BorderThickness;
            e.BackgroundColor = BackgroundColor;
            e.CrossLines = CrossLines;
            e.ScrollbarEnabled = ScrollbarEnabled;
            e.ZoomEnabled = ZoomEnabled;
            e.MarkerEnabled = MarkerEnabled;
            e.LightlingMode = LightingMode;
            e.LightWight = LightWeight;
            e.LegendDock = LegendDock;

            if(PlotSettingsChanged != null)
            PlotSettingsChanged(chartBox, e);
        }
        #endregion

        #region PanelBrush
        /// <summary>
        /// Static, so the brush survives between panel instances.
        /// </summary>
        static Brush _PanelBrush = Brushes.AntiqueWhite;
        public static Brush PanelBrush
        {
            get { return _PanelBrush; }
            // Repaints the open panel at once, if there is one; with no panel open only the stored
            // brush changes.
            set
            {
                _PanelBrush = value;
                PlotSettingDockPanel?.SetPanelBrush();
            }
        }
        private void SetPanelBrush()
        {
            Background = PanelBrush;
        }
        #endregion
        #region OpeningEvent
        public delegate void OpeningEventHandler();
        public static event OpeningEventHandler Opening;
        /// <summary>
        /// Called by OpenPlotSettingsDialog after the panel is created and its opening animation
        /// has started.
        /// </summary>
        public static void OnOpening()
        {
            Opening?.Invoke();
        }
        #endregion
        #region static
        /// <summary>
        /// Holds the single open panel, from creation until the closing animation completes.
        /// </summary>
        public static PlotSettingsBase PlotSettingDockPanel { get; set; }
        public static PlotSettingsBase OpenPlotSettingsDialog(object cb)
        {
            // While a panel exists, including during its closing animation, another open request
            // returns null instead of a second panel, so callers must handle null.
            if (PlotSettingDockPanel != null) return null;

            PlotSettingDockPanel = new PlotSettingsBase(cb);
            PlotSettingDockPanel.Border.BorderThickness = new Thickness(0);
            PlotSettingDockPanel.HorizontalAlignment = HorizontalAlignment.Right;
            // Places the panel in column 3, row 0 of whichever Grid the caller adds it to,
            // right-aligned.
            Grid.SetColumn(PlotSettingDockPanel, 3); Grid.SetRow(PlotSettingDockPanel, 0);
            // Animates Width from 0 to the inner stack panel's Width over
            // PanelTools.panelAnimationSpeet milliseconds, so the panel slides open from the right
            // edge.
            var ani = new System.Windows.Media.Animation.DoubleAnimation(0, PlotSettingDockPanel.ChartSettingStackPanel.Width, new Duration(TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
            PlotSettingDockPanel.BeginAnimation(FrameworkElement.WidthProperty, ani);
            OnOpening();
            return PlotSettingDockPanel;
        }
        public static void Close()
        {
            if (PlotSettingDockPanel == null) return;
            // Detaches the region handler first, so the static Tools event no longer reaches the
            // closing panel.
            Tools.ToolTipRegionChangeFinished -= PlotSettingDockPanel.ToolTip_ToolTipRegionChangeFinished;

            var ani = new System.Windows.Media.Animation.DoubleAnimation(PlotSettingDockPanel.ChartSettingStackPanel.Width, 0, new Duration(TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
            // Clearing the slot waits for this animation to finish, so the panel stays in
            // PlotSettingDockPanel and blocks new opens until then.
            ani.Completed += ChartSettingsMargin_Completed;
            PlotSettingDockPanel.BeginAnimation(FrameworkElement.WidthProperty, ani);
        }
        /// <summary>
        /// Closes the shared color picker and raises Closed with the panel so the host can remove
        /// it. The slot is cleared afterwards, so Closed handlers can still reach the panel through
        /// PlotSettingDockPanel.
        /// </summary>
        private static void ChartSettingsMargin_Completed(object sender, EventArgs e)
        {
            if (colorPicker != null) colorPicker.Close();
            Closed?.Invoke(PlotSettingDockPanel);
            PlotSettingDockPanel = null;
        }
        public delegate void ChartSettingsClosedHandler(object sender);
        public static event ChartSettingsClosedHandler Closed;
        #endregion

        #region Settings Toolbox
        #region Close
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            e.Handled = true;
        }
        #endregion
        #region Open Color Picker
        /// <summary>
        /// One picker window is shared by all color buttons and kept static, so it outlives a
        /// single panel until it closes.
        /// </summary>
        public static ColorPicker colorPicker = null;
        private void OpenColorPicker()
        {
            // Reuses an open picker. Closed is subscribed once per new picker, so the field resets
            // to null when the user closes that window.
            if (colorPicker == null)
            {
                colorPicker = ColorPicker.Open();
                colorPicker.Closed += ColorPicker_Closed;
            }
        }

        private void ColorPicker_Closed(object sender, ColorPickerEventArgs e)
        {
            colorPicker = null;
        }

        #endregion
        #region Border
        #region Open Accordeon
        private void TextBlockBorder_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Toggles the border section on each mouse press on its header text.
            if (BorderOpen) CloseBorderAccordeon(); else OpenBorderAccordeon();
        }
        private void OpenBorderAccordeon()
        {
            GridBorderSettings.Visibility = Visibility.Visible;
            ImageBorderSettingsOpen.Visibility = Visibility.Visible;
            ImageBorderSettingsClosed.Visibility = Visibility.Collapsed;
            BorderOpen = true;
        }
        private void CloseBorderAccordeon()
        {
            GridBorderSettings.Visibility = Visibility.Collapsed;
            ImageBorderSettingsOpen.Visibility = Visibility.Collapsed;
            ImageBorderSettingsClosed.Visibility = Visibility.Visible;
            BorderOpen = false;
        }
        #endregion
        #region Thickness
        /// <summary>
        /// The down button lowers the thickness by 1 but stops at 0 for whole-number values; any
        /// other sender raises it by 1 with no upper limit. For example, 0 stays 0 on down, and 1
        /// becomes 2 on up.
        /// </summary>
        private void ChartBorderThickness_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender == ButtonBorderDown)
            {
                if (BorderThickness > 0) BorderThickness--;
            }
            else
            {
                BorderThickness++;
            }
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        private void SetBorderThickness(double e)
        {
            BorderThickness = e;
            TextBlockBoderThickness.Text = e.ToString();
        }
        #endregion
        #region Color
        /// <summary>
        /// Opens or reuses the shared picker, points its color event at the border handler, and
        /// seeds it with the current border color.
        /// </summary>
        private void ChartBorderColor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenColorPicker();
            if (colorChangedHandler != null)
            {
                // Removing by the stored delegate works because delegates with the same target and
                // method compare equal. Without this removal, one pick after using both buttons
                // would change border and background together.
                colorPicker.PickColorChanged -= colorChangedHandler;
            }
            colorPicker.PickColorChanged += new ColorPicker.PickColorChangedEventHandler(Picker_BorderColorChanged);
            colorChangedHandler = new ColorPicker.PickColorChangedEventHandler(Picker_BorderColorChanged);
            colorPicker.PreColor = BorderColor;
        }
        /// <summary>
        /// Each color change in the picker is stored and sent at once, so the chart follows the
        /// picker live.
        /// </summary>
        private void Picker_BorderColorChanged(object sender, ColorPickerEventArgs e)

        {
            BorderColor = e.color;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        /// <summary>
        /// Sets the border color and shows it on the border color button.
        /// </summary>
        /// <param name="e"></param>
        private void SetBorderColor(System.Windows.Media.Color e)
        {
            BorderColor = e;
            ButtonBorderColor.Background = new SolidColorBrush(e);
        }
        #endregion
        #endregion
        #region Background
        #region Color
        /// <summary>
        /// Uses the same handler swap as the border color button, aimed at the background color.
        /// </summary>
        private void ChartBackgroundColor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenColorPicker();
            if (colorChangedHandler != null)
            {
                colorPicker.PickColorChanged -= colorChangedHandler;
            }
            colorPicker.PickColorChanged += new ColorPicker.PickColorChangedEventHandler(ChartBackgroundColorChanged);
            colorChangedHandler = new ColorPicker.PickColorChangedEventHandler(ChartBackgroundColorChanged);
            colorPicker.PreColor = BackgroundColor;
        }
        /// <summary>
        /// Stores each picked color and sends the full settings at once.
        /// </summary>
        private void ChartBackgroundColorChanged(object sender, ColorPickerEventArgs e)
        {
            BackgroundColor = e.color;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        private void SetBackgroundColor(System.Windows.Media.Color e)
        {
            BackgroundColor = e;
            ButtonBackgroundColor.Background = new SolidColorBrush(e);
        }
        #endregion
        #endregion
        #region Crosslines
        /// <summary>
        /// Flips the stored value rather than reading the button's state. The button's IsChecked is
        /// set only through SetCrossLines from Refresh.
        /// </summary>
        private void ButtonCrossLines_Click(object sender, RoutedEventArgs e)
        {
            CrossLines = !CrossLines;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        private void SetCrossLines(bool b)
        {
            CrossLines = b;
            ButtonCrossLines.IsChecked = b;
        }

        #endregion
        #region ScrollbarEnabled
        /// <summary>
        /// Flips the stored flag and sends the full settings; the button state is synced only by
        /// SetScrollbarEnabled.
        /// </summary>
        private void ChartScrollbarEnabled_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ScrollbarEnabled = !ScrollbarEnabled;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        private void SetScrollbarEnabled(bool e)
        {
            ScrollbarEnabled = e;
            ButtonScrollbarEnabled.IsChecked = e;
        }
        #endregion
        #region Zoom
        /// <summary>
        /// Flips the stored flag and sends the full settings; the button state is synced only by
        /// SetZoomEnabled.
        /// </summary>
        private void ButtonZoomEnabled_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ZoomEnabled = !ZoomEnabled;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        private void SetZoomEnabled(bool e)
        {
            ZoomEnabled = e;
            ButtonZoomEnabled.IsChecked = e;
        }
        #endregion
        #region Marker
        /// <summary>
        /// Flips the stored flag and sends the full settings; the button state is synced only by
        /// SetMarkerEnabled.
        /// </summary>
        private void ChartMarkerEnabled_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MarkerEnabled = !MarkerEnabled;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        private void SetMarkerEnabled(bool e)
        {
            MarkerEnabled = e;
            ButtonMarkerEnabled.IsChecked = e;
        }
        #endregion
        #region Lighting
        /// <summary>
        /// The lighting buttons are ValueToggleButtons that carry their own mode, and the clicked
        /// one's lightingMode becomes the setting. A sender of another type makes the cast null and
        /// throws.
        /// </summary>
        private void ChartLightingMode_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            LightingMode = (sender as ValueToggleButton).lightingMode;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        /// <summary>
        /// Checks exactly the button that matches Default, On or Off; for any other value, none of
        /// the three is checked.
        /// </summary>
        private void SetLightingMode(ChartLightingMode e)
        {
            LightingMode = e;
            ButtonLightDefault.IsChecked = e == ChartLightingMode.Default;
            ButtonLightOn.IsChecked = e == ChartLightingMode.On;
            ButtonLightOff.IsChecked = e == ChartLightingMode.Off;
        }
        /// <summary>
        /// Flips the stored flag and sends the full settings; the button state is synced only by
        /// SetLightWeight.
        /// </summary>
        private void ButtonLightWeightEnabled_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            LightWeight = !LightWeight;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        private void SetLightWeight(bool e)
        {
            LightWeight = e;
            ButtonLightWeightEnabled.IsChecked = e;
        }
        #endregion
        #region LegendPosition
        /// <summary>
        /// Like the lighting buttons, the clicked ValueToggleButton supplies its own legendAlign
        /// value.
        /// </summary>
        private void ButtonLegendPosition_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            LegendDock = (sender as ValueToggleButton).legendAlign;
            OnPlotSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }
        /// <summary>
        /// Checks each ValueToggleButton in GridLegendAlign whose legendAlign equals la and
        /// unchecks the rest. Other kinds of children are skipped, so the grid may also hold
        /// labels.
        /// </summary>
        private void SetLegendAlign(LegendAlign la)
        {
            LegendDock = la;
            foreach (var child in GridLegendAlign.Children)
            {
                if (child is ValueToggleButton)
                {
                    (child as ValueToggleButton).IsChecked = (child as ValueToggleButton).legendAlign == la;
                }
            }
        }

        #endregion
        #endregion





        #region ToolTips
        /// <summary>
        /// Creates empty tooltips for the five toggle labels once, and the region handler later
        /// fills their Title and Description in place. Border, Background and Crosslines instead
        /// get new tooltip objects on each region change.
        /// </summary>
        private void InitToolTips()
        {
            TBScrollbars.ToolTip = new RedToolTip();
            TBZoom.ToolTip = new RedToolTip();
            TBMarker.ToolTip = new RedToolTip();
            TBLighting.ToolTip = new RedToolTip();
            TBLightWeight.ToolTip = new RedToolTip();
        }
        /// <summary>
        /// Titles stay in English in every region, and only the descriptions change. Region
        /// "German" selects the German set, and any other value, including null, selects the
        /// English set.
        /// </summary>
        private void ToolTip_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e)
        {
            string tbsbTitle = "Scrollbars";
            string tbsbDescription = "";
            string tbzTitle = "Zoom";
            string tbzDescription = "";
            string tbmTitle = "Marker";
            string tbmDescription = "";
            string tblTitle = "Lighting";
            string tblDescription = "";
            string tblwTitle = "Light weight";
            string tblwDescription = "";


            if (e.Region == "German")
            {
                TBBorder.ToolTip = new RedToolTip { Title = "Border", Description = "Breite und Farbe der Umrandung einstellen." };
                TBBackground.ToolTip = new RedToolTip { Title = "Background", Description = "Farbe des Hintergrund einstellen." };
                TBCrosslines.ToolTip = new RedToolTip { Title = "Crosslines", Description = "Fadenkreuz ein- oder ausschalten." };
                tbsbDescription = "Schaltet das Scrollen der Charts ein oder aus.";
                tbzDescription = "Schaltet den Zoom ein oder aus";
                tbmDescription = "Schaltet die Markierung der Datenpunkte ein oder aus";
                tblDescription = "Schaltet den Beleuchtungs Effekt ein oder aus.";
                tblwDescription = "Deaktiviert einige Features zur Beschleunigung der Anzeige";
            }
            else
            {
                TBBorder.ToolTip = new RedToolTip { Title = "Border", Description = "Change border width and colour." };
                TBBackground.ToolTip = new RedToolTip { Title = "Background", Description = "Change background colour." };
                TBCrosslines.ToolTip = new RedToolTip { Title = "Crosslines", Description = "Switch crosslines on or off." };
                tbsbDescription = "Enables or disables scrolling in charts.";
                tbzDescription = "Enables or disables zooming in charts.";
                tbmDescription = "Enables or disables data point marker.";
                tblDescription = "Enables or disables lighting effects.";
                tblwDescription = "Deactivates few features to provide performance boost.";
            }
            (TBScrollbars.ToolTip as RedToolTip).Title = tbsbTitle;
            (TBScrollbars.ToolTip as RedToolTip).Description = tbsbDescription;
            (TBZoom.ToolTip as RedToolTip).Title = tbzTitle;
            (TBZoom.ToolTip as RedToolTip).Description = tbzDescription;
            (TBMarker.ToolTip as RedToolTip).Title = tbmTitle;
            (TBMarker.ToolTip as RedToolTip).Description = tbmDescription;
            (TBLighting.ToolTip as RedToolTip).Title = tblTitle;
            (TBLighting.ToolTip as RedToolTip).Description = tblDescription;
            (TBLightWeight.ToolTip as RedToolTip).Title = tblwTitle;
            (TBLightWeight.ToolTip as RedToolTip).Description = tblwDescription;
        }
        /// <summary>
        /// A right-click forwards a help request keyed "ChartSettingPanel" through Tools.
        /// </summary>
        private void Help_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg { Help = "ChartSettingPanel" });
        }


        #endregion

    }

    /// <summary>
    /// A property bag with no logic: title, font, view, legend and theme options alongside the
    /// chart settings the panel edits. Each property starts at its type's default.
    /// </summary>
    public class ClassSettingsChangedEventArgs
    {
        public string TitleText { get; set; }
        public double TitleFontSize { get; set; }
        public bool CrossLines { get; set; }
        public bool View3D { get; set; }
        public bool Shadow { get; set; }
        public bool ScrollbarEnabled { get; set; }
        public bool ZoomEnabled { get; set; }
        public bool LabelEnabled { get; set; }
        public bool AxisEnabled { get; set; }
        public bool MarkerEnabled { get; set; }
        public ChartLightingMode LightlingMode { get; set; }
        public bool LightWight { get; set; }
        public int Theme { get; set; }
        public bool ShowLegend { get; set; }
        public bool GridEnabled { get; set; }
        public LegendAlign LegendDock { get; set; }
        public string ColorSet { get; set; }
    }
}
