/*
 * Implements a slide-in chart settings panel that edits a set of chart options and broadcasts
 * them. One panel instance lives in the static ChartSettingDockPanel. OpenChartSettingsDialog
 * creates it and animates it open; Close animates it shut, and when that animation completes the
 * Closed event fires and the slot is cleared. Each user click changes one private property and
 * calls OnChartSettingsChanged, which copies every current setting into the args and raises the
 * static ChartSettingsChanged event. Refresh goes the other way: it pushes settings from args into
 * the properties and controls through the Set methods, without raising the event. Color edits
 * share one ColorPicker whose change handler is swapped for each target.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TelvoVio;
using RedColorPicker;

namespace TelvoVio
{
    public partial class ChartSettingsBase : DockPanel    
    {
        #region Events
        /// <summary>
        /// Signature of the settings broadcast. The first argument carries the chart object the
        /// settings belong to, not this panel.
        /// </summary>
        public delegate void ChartSettingsChangedEventHandler(object receiver, ChartSettingsChangedEventArgs e);
        /// <summary>
        /// Static, so every subscriber hears changes from whichever panel instance raises them,
        /// with no per-instance wiring.
        /// </summary>
        public static event ChartSettingsChangedEventHandler ChartSettingsChanged;

        /// <summary>
        /// Every click handler calls this with a fresh, empty args object, so the full current
        /// state is always sent, not just the field that changed. The receiver parameter is not
        /// used; chartBox is passed as sender instead.
        /// </summary>
        public void OnChartSettingsChanged(object receiver, ChartSettingsChangedEventArgs e)
        {
            e.BorderColor = BorderColor;
            e.BorderThickness = BorderThickness;
            
            e.BackgroundColor = BackgroundColor;
            
            e.TitleText = TitleText;
            e.TitleFontSize = TitleFontSize;
            e.TitleFontColor = TitleColor;
            
            e.View3D = View3D;
            e.CrossLines = CrossLines;
            e.Shadow = Shadow;
            e.ScrollbarEnabled = ScrollbarEnabled;
            e.ZoomEnabled = ZoomEnabled;
            e.LabelEnabled = LabelEnabled;
            e.AxisEnabled = AxisEnabled;
            e.MarkerEnabled = MarkerEnabled;
            e.LightlingMode = LightingMode;
            e.LightWight = LightWeight;
            e.Theme = Theme;

            // The null check skips raising when nobody is subscribed. Without it, invoking the
            // empty event would throw.
            if (ChartSettingsChanged != null)
                ChartSettingsChanged(chartBox, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The chart object these settings belong to. It is set by the constructor, replaced on
        /// each Refresh, and handed out unchanged as the event sender.
        /// </summary>
        public object chartBox { get; set; }

        /// <summary>
        /// Accordion state for the title section. The constructor calls CloseTitleAccordeon, so
        /// after construction this is false despite the initializer.
        /// </summary>
        bool TitleOpen { get; set; } = true;
        string TitleText { get; set; } = "";
        double TitleFontSize { get; set; } = 12;
        Color TitleColor { get; set; } = Colors.Black;
       
        /// <summary>
        /// Accordion state for the border section. Like TitleOpen, it is reset to false by the
        /// constructor.
        /// </summary>
        bool BorderOpen { get; set; } = true;
        double BorderThickness { get; set; } = 1;
        Color BorderColor { get; set; } = Colors.Silver;
        
        Color BackgroundColor { get; set; } = Colors.White;
        
        bool CrossLines { get; set; } = false;           
        
        bool View3D { get; set; } = false;
        bool Shadow { get; set; } = false;
        bool ScrollbarEnabled { get; set; } = false;
        bool ZoomEnabled { get; set; } = false;
        bool LabelEnabled { get; set; } = false;
        bool AxisEnabled { get; set; } = true;
        bool MarkerEnabled { get; set; } = false;
        ChartLightingMode LightingMode { get; set; } = ChartLightingMode.Default;
        bool LightWeight { get; set; } = false;
        /// <summary>
        /// Theme number. ButtonChartTheme_Click keeps it within 1 to 5, but SetTheme assigns
        /// whatever Refresh supplies.
        /// </summary>
        int Theme { get; set; } = 1;

        #endregion

        #region BrushResources

        /// <summary>
        /// Backing brush shared by all instances. It starts as AntiqueWhite.
        /// </summary>
        static Brush _PanelBrush = Brushes.AntiqueWhite;

        /// <summary>
        /// Static panel background. Assigning it stores the brush for later panels and immediately
        /// repaints the open panel, if one exists.
        /// </summary>
        public static Brush PanelBrush
        {
            get { return _PanelBrush; }
            set
            {
                _PanelBrush = value;

                if (ChartSettingDockPanel != null)
                    ChartSettingDockPanel.SetPanelBrush();
            }
        }

        /// <summary>
        /// Applies the current static brush to this instance's Background.
        /// </summary>
        void SetPanelBrush()
        {
            this.Background = PanelBrush;
        }

        #endregion

        #region OpeningEvent

        public delegate void OpeningEventHandler();
        /// <summary>
        /// Static notification raised after a panel has been created and its opening animation
        /// started.
        /// </summary>
        public static event OpeningEventHandler Opening;
        public static void OnOpening()
        {
            if (Opening != null)
                Opening();
        }

        #endregion

        #region Open/Close

        /// <summary>
        /// The single open panel, or null when none is open. It stays set during the closing
        /// animation and is cleared only when that animation completes.
        /// </summary>
        public static ChartSettingsBase ChartSettingDockPanel { get; set; }

        /// <summary>
        /// Returns the new panel, or null if one already exists. A null result also comes back
        /// while a previous panel is still animating closed. The caller is expected to add the
        /// returned panel to a Grid; the column and row set here take effect only there.
        /// </summary>
        public static ChartSettingsBase OpenChartSettingsDialog(object cb)
        {
            if (ChartSettingDockPanel != null) return null;
                        
            ChartSettingDockPanel = new ChartSettingsBase(cb);
            ChartSettingDockPanel.Border.BorderThickness = new Thickness(0);
            ChartSettingDockPanel.HorizontalAlignment = HorizontalAlignment.Right;
            Grid.SetColumn(ChartSettingDockPanel, 3);
            Grid.SetRow(ChartSettingDockPanel, 0);

            // Animates Width from 0 up to the inner stack panel's Width. The duration is
            // PanelTools.panelAnimationSpeet milliseconds; for example, a value of 300 gives a 0.3
            // second slide.
            DoubleAnimation da = new DoubleAnimation(0, ChartSettingDockPanel.ChartSettingStackPanel.Width, new Duration(TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
            ChartSettingDockPanel.BeginAnimation(DockPanel.WidthProperty, da);

            OnOpening();

            return ChartSettingDockPanel;
        }

        /// <summary>
        /// Starts the closing animation; the panel stays referenced until it finishes. The
        /// tooltip-region handler is detached first so the static Tools event no longer holds this
        /// panel.
        /// </summary>
        public static void Close()
        {
            if (ChartSettingDockPanel == null) return;
            Tools.ToolTipRegionChangeFinished -= ChartSettingDockPanel.ToolTip_ToolTipRegionChangeFinished;

            DoubleAnimation da = new DoubleAnimation(ChartSettingDockPanel.ChartSettingStackPanel.Width, 0, new Duration(TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
            // Teardown happens in the completion callback, so the slot is cleared only after the
            // width reaches 0.
            da.Completed += new EventHandler(ChartSettingsMargin_Completed);
            ChartSettingDockPanel.BeginAnimation(DockPanel.WidthProperty, da);
        }

        /// <summary>
        /// Runs when the closing animation completes. It closes any open color picker, gives Closed
        /// subscribers the panel that is closing, and then clears the static slot. That order lets
        /// handlers still see the panel instance before OpenChartSettingsDialog is allowed to
        /// create a new one.
        /// </summary>
        static void ChartSettingsMargin_Completed(object sender, EventArgs e)
        {
            if (colorPicker != null)
                colorPicker.Close();

            if (Closed != null)
                Closed(ChartSettingDockPanel);

            ChartSettingDockPanel = null;
        }

        #endregion

        #region ClosingEvent

        public delegate void ChartSettingsClosedHandler(object sender);
        public static event ChartSettingsClosedHandler Closed;

        #endregion
        
        #region Constructor
        /// <summary>
        /// Order matters here. InitToolTips must run before the region handler, because the handler
        /// casts each ToolTip to RedToolTip. The direct call fills the texts for the current
        /// Tools.ToolTipRegion, and the subscription keeps them updated; Close removes that
        /// subscription.
        /// </summary>
        public ChartSettingsBase(object cb)
        {
            InitializeComponent();                         
            chartBox = cb;

            CloseTitleAccordeon();
            CloseBorderAccordeon();
            InitToolTips();
            ToolTip_ToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs() {Region = Tools.ToolTipRegion } );
            Tools.ToolTipRegionChangeFinished += new Tools.ToolTipRegionChangedEventHandler(ToolTip_ToolTipRegionChangeFinished);
        }
        #endregion

        #region Refresh

        /// <summary>
        /// Loads settings from args into properties and controls through the Set methods. None of
        /// them calls OnChartSettingsChanged, so applying external state does not echo the event
        /// back. chartBox is also retargeted to the sender.
        /// </summary>
        public void Refresh(object sender, ChartSettingsChangedEventArgs e)
        {
            chartBox = sender;

            SetBorderColor(e.BorderColor);
            SetBorderThickness(e.BorderThickness);

            SetBackgroundColor(e.BackgroundColor);

            SetTitleText(e.TitleText);
            SetTitleFontSize(e.TitleFontSize);
            SetTitleColor(e.TitleFontColor);

            SetView3D(e.View3D);
            SetCrossLines(e.CrossLines);
            SetShadow(e.Shadow);
            SetScrollbarEnabled(e.ScrollbarEnabled);
            SetZoomEnabled(e.ZoomEnabled);
            SetLabelEnabled(e.LabelEnabled);
            SetAxisEnabled(e.AxisEnabled);
            SetMarkerEnabled(e.MarkerEnabled);
            SetLightingMode(e.LightlingMode);
            SetLightWeight(e.LightWight);
            SetTheme(e.Theme);
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Marks the routed event handled so the click does not bubble further after the panel
        /// starts closing.
        /// </summary>
        void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            e.Handled = true;
        }

        /// <summary>
        /// Ensures exactly one picker exists. The Closed subscription nulls the static field, so
        /// the next color click opens a fresh picker.
        /// </summary>
        void OpenColorPicker()
        {
            if (colorPicker == null)
            {
                colorPicker = ColorPicker.Open();
                colorPicker.Closed += new ColorPicker.ColorPickerClosedHandler(ColorPicker_Closed);
            }
        }

        void ColorPicker_Closed(object sender, ColorPickerEventArgs e)
        {
            colorPicker = null;
        }

        /// <summary>
        /// Toggles the title section between expanded and collapsed using the TitleOpen flag.
        /// </summary>
        void TextBlockTitle_MouseDown(object sender, MouseButtonEventArgs e)
        { 
            if (TitleOpen) CloseTitleAccordeon(); else OpenTitleAccordeon(); 
        }

        /// <summary>
        /// Shows the settings grid and swaps the arrow images. The flag must change together with
        /// the visibility so the next toggle goes the right way.
        /// </summary>
        void OpenTitleAccordeon()
        {
            GridTitleSettings.Visibility = Visibility.Visible;
            ImageTitleSettingsOpen.Visibility = Visibility.Visible;
            ImageTitleSettingsClosed.Visibility = Visibility.Collapsed;
            TitleOpen = true;
        }

        void CloseTitleAccordeon()
        {
            GridTitleSettings.Visibility = Visibility.Collapsed;
            ImageTitleSettingsOpen.Visibility = Visibility.Collapsed;
            ImageTitleSettingsClosed.Visibility = Visibility.Visible;
            TitleOpen = false;
        }

        /// <summary>
        /// Handles both the OK and Clear buttons. Clear empties the text box first, so the
        /// broadcast title becomes empty.
        /// </summary>
        void ButtonTitleTextOk_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ButtonTitleClear)
            {
                TextBoxTitleText.Text = "";
            }
           
            TitleText = TextBoxTitleText.Text;
            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        /// <summary>
        /// Sets the property and the text box without raising the event; Refresh uses it.
        /// </summary>
        void SetTitleText(string e)
        {
            TitleText = e;
            TextBoxTitleText.Text = e;
        }

        /// <summary>
        /// Steps the title font size by 1. Decreasing stops at 8: from 9 it goes to 8, and at 8 it
        /// returns without raising the event. Increasing has no upper limit.
        /// </summary>
        void ChartTitleFontSize_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ButtonTitleFontSizeDown)
            {
                if (TitleFontSize > 8)
                {
                    TitleFontSize--;
                }
                else
                    return;
            }
            else 
                TitleFontSize++;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetTitleFontSize(double e)
        {
            TitleFontSize = e;
            TextBlockTitleFontSize.Text = e.ToString();
        }

        /// <summary>
        /// Remembers which picker handler is currently attached, so the next color button can
        /// detach it.
        /// </summary>
        private ColorPicker.PickColorChangedEventHandler colorChangedHandler = null;

        /// <summary>
        /// Points the shared picker at the title color. Removing colorChangedHandler works because
        /// delegates compare equal by target and method, so the earlier handler is detached even
        /// though a new delegate object is stored here. Only one of title, border or background
        /// receives picked colors at a time. PreColor seeds the picker with the current title
        /// color.
        /// </summary>
        private void ChartTitleFontColor_Click(object sender, RoutedEventArgs e)
        {
            OpenColorPicker();

            if (colorChangedHandler != null)
            {
                colorPicker.PickColorChanged -= colorChangedHandler;
            }

            colorPicker.PickColorChanged += new ColorPicker.PickColorChangedEventHandler(Picker_TitleFontColorColorChanged);

            colorChangedHandler = new ColorPicker.PickColorChangedEventHandler(Picker_TitleFontColorColorChanged);
           
            colorPicker.PreColor = TitleColor;
        }

        /// <summary>
        /// Takes the picked color and broadcasts it. The button swatch is changed only by
        /// SetTitleColor, not here.
        /// </summary>
        void Picker_TitleFontColorColorChanged(object sender, ColorPickerEventArgs e)
        {
            TitleColor = e.color;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        /// <summary>
        /// Sets the property and paints the button with a new solid brush, without raising the
        /// event.
        /// </summary>
        void SetTitleColor(Color e)
        {
            TitleColor = e;
            ButtonTitleFontColor.Background = new SolidColorBrush(e);
        }
 
        /// <summary>
        /// Toggles the border section the same way the title section is toggled.
        /// </summary>
        void TextBlockBorder_MouseDown(object sender, MouseButtonEventArgs e)
        { 
            if (BorderOpen) CloseBorderAccordeon(); else OpenBorderAccordeon(); 
        }

        void OpenBorderAccordeon()
        {
            GridBorderSettings.Visibility = Visibility.Visible;
            ImageBorderSettingsOpen.Visibility = Visibility.Visible;
            ImageBorderSettingsClosed.Visibility = Visibility.Collapsed;
            BorderOpen = true;
        }

        void CloseBorderAccordeon()
        {
            GridBorderSettings.Visibility = Visibility.Collapsed;
            ImageBorderSettingsOpen.Visibility = Visibility.Collapsed;
            ImageBorderSettingsClosed.Visibility = Visibility.Visible;
            BorderOpen = false;
        }

        /// <summary>
        /// Steps the border thickness by 1. Decreasing stops at 0: from 1 it goes to 0. Unlike the
        /// font size, the event is still raised when the value is already 0 and nothing changed.
        /// </summary>
        void ChartBorderThickness_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ButtonBorderDown)
            {
                if (BorderThickness > 0)
                    BorderThickness--;
            }
            else
                BorderThickness++;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        /// <summary>
        /// Shows the number with default double formatting, so 2 appears as "2".
        /// </summary>
        void SetBorderThickness(double e)
        {
            BorderThickness = e;
            TextBlockBoderThickness.Text = e.ToString();
        }

        /// <summary>
        /// Same handler swap as for the title color, but picked colors are routed to BorderColor.
        /// </summary>
        private void ChartBorderColor_Click(object sender, RoutedEventArgs e)
        {

            OpenColorPicker();

            if (colorChangedHandler != null)
            {
                colorPicker.PickColorChanged -= colorChangedHandler;
            }

            colorPicker.PickColorChanged += new ColorPicker.PickColorChangedEventHandler(Picker_BorderColorChanged);

            colorChangedHandler = new ColorPicker.PickColorChangedEventHandler(Picker_BorderColorChanged);
    
            colorPicker.PreColor = BorderColor;
        }

        /// <summary>
        /// Stores the picked border color and broadcasts all settings.
        /// </summary>
        void Picker_BorderColorChanged(object sender, ColorPickerEventArgs e)
        {
            BorderColor = e.color;
            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetBorderColor(Color e)
        {
            BorderColor = e;
            ButtonBorderColor.Background = new SolidColorBrush(e);
        }

        /// <summary>
        /// Same handler swap again, this time routing picked colors to BackgroundColor.
        /// </summary>
        void ChartBackgroundColor_Click(object sender, RoutedEventArgs e)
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
        /// Stores the picked background color and broadcasts all settings.
        /// </summary>
        void ChartBackgroundColorChanged(object sender, ColorPickerEventArgs e)
        {
            BackgroundColor = e.color;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetBackgroundColor(Color e)
        {
            BackgroundColor = e;
            ButtonBackgroundColor.Background = new SolidColorBrush(e);
        }

        /// <summary>
        /// Flips the flag and broadcasts it. The toggle button shows its own checked state, and
        /// SetCrossLines keeps the two in sync on Refresh.
        /// </summary>
        void ButtonCrossLines_Click(object sender, RoutedEventArgs e)
        {
            CrossLines = !CrossLines;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        /// <summary>
        /// Setting IsChecked in code does not raise Click, so this does not loop back into the
        /// click handler.
        /// </summary>
        void SetCrossLines(bool b)
        {
            CrossLines = b;
            ButtonCrossLines.IsChecked = b;
        }

        /// <summary>
        /// Flips 3D view and broadcasts the new state.
        /// </summary>
        void ChartView3D_Click(object sender, RoutedEventArgs e)
        {
            View3D = !View3D;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetView3D(bool b)
        {
            View3D = b;
            Button3DView.IsChecked = b;
        }

        /// <summary>
        /// Flips shadow and broadcasts the new state.
        /// </summary>
        void ChartShowShadow_Click(object sender, RoutedEventArgs e)
        {
            Shadow = !Shadow;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetShadow(bool b)
        {
            Shadow = b;
            ButtonShadowView.IsChecked = b;
        }

        /// <summary>
        /// Flips scrollbar support and broadcasts the new state.
        /// </summary>
        void ChartScrollbarEnabled_Click(object sender, RoutedEventArgs e)
        {
            ScrollbarEnabled = !ScrollbarEnabled;
            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetScrollbarEnabled(bool e)
        {
            ScrollbarEnabled = e;
            ButtonScrollbarEnabled.IsChecked = e;
        }

        /// <summary>
        /// Flips zoom and broadcasts the new state.
        /// </summary>
        void ButtonZoomEnabled_Click(object sender, RoutedEventArgs e)
        {
            ZoomEnabled = !ZoomEnabled;
            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetZoomEnabled(bool e)
        {
            ZoomEnabled = e;
            ButtonZoomEnabled.IsChecked = e;
        }

        /// <summary>
        /// Flips data point labels and broadcasts the new state.
        /// </summary>
        void ButtonLabelEnabled_Click(object sender, RoutedEventArgs e)
        {
            LabelEnabled = !LabelEnabled;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetLabelEnabled(bool e)
        {
            LabelEnabled = e;
            ButtonLabelEnabled.IsChecked = e;
        }

        /// <summary>
        /// Flips axis display; it starts enabled.
        /// </summary>
        void ButtonAxesEnabled_Click(object sender, RoutedEventArgs e)
        {
            AxisEnabled = !AxisEnabled;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetAxisEnabled(bool e)
        {
            AxisEnabled = e;
            ButtonAxesEnabled.IsChecked = e;
        }

        /// <summary>
        /// Flips data point markers and broadcasts the new state.
        /// </summary>
        void ChartMarkerEnabled_Click(object sender, RoutedEventArgs e)
        {
            MarkerEnabled = !MarkerEnabled;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetMarkerEnabled(bool e)
        {
            MarkerEnabled = e;
            ButtonMarkerEnabled.IsChecked = e;
        }

        /// <summary>
        /// Three toggle buttons share this handler; each one carries its mode in lightingMode. The
        /// sender must be a ValueToggleButton, or the cast yields null.
        /// </summary>
        void ChartLightingMode_Click(object sender, RoutedEventArgs e)
        {
            LightingMode = (sender as ValueToggleButton).lightingMode;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        /// <summary>
        /// Checks exactly the button that matches the mode, so the three behave like a radio group.
        /// A mode other than these three leaves all of them unchecked.
        /// </summary>
        void SetLightingMode(ChartLightingMode e)
        {
            LightingMode = e;
            ButtonLightDefault.IsChecked = (e == ChartLightingMode.Default);
            ButtonLightOn.IsChecked = (e == ChartLightingMode.On);
            ButtonLightOff.IsChecked = (e == ChartLightingMode.Off);
        }

        /// <summary>
        /// Flips light weight mode and broadcasts the new state.
        /// </summary>
        void ButtonLightWeightEnabled_Click(object sender, RoutedEventArgs e)
        {
            LightWeight = !LightWeight;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetLightWeight(bool e)
        {
            LightWeight = e;
            ButtonLightWeightEnabled.IsChecked = e;
        }

        /// <summary>
        /// Adds the button's val to Theme, then clamps the result to 1 through 5. For example, 5
        /// plus 1 gives 6, which is clamped to 5; 1 minus 1 gives 0, which is raised to 1. The
        /// event is raised even when clamping leaves the value unchanged.
        /// </summary>
        void ButtonChartTheme_Click(object sender, RoutedEventArgs e)
        {
            Theme += ((sender as ValueButton).val);
            Theme = Math.Max(Theme, 1);
            Theme = Math.Min(Theme, 5);

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        /// <summary>
        /// Sets the theme and its display text without clamping or raising the event.
        /// </summary>
        void SetTheme(int e)
        {
            Theme = e;
            TextBlockTheme.Text = e.ToString();
        }

        #endregion

        #region Tools
        /// <summary>
        /// Shared picker for all color buttons. It is null while no picker is open, and it is
        /// closed when the panel finishes closing.
        /// </summary>
        public static ColorPicker colorPicker = null;

        /// <summary>
        /// Gives each section label its own RedToolTip. The region handler later fills in their
        /// texts and relies on these instances being present.
        /// </summary>
        void InitToolTips()
        {
            TBTitle.ToolTip = new RedToolTip();
            TBBorder.ToolTip = new RedToolTip();
            TBBackground.ToolTip = new RedToolTip();
            TBCrosslines.ToolTip = new RedToolTip();
            TBView3d.ToolTip = new RedToolTip();
            TBShadow.ToolTip = new RedToolTip();
            TBScrollbars.ToolTip = new RedToolTip();
            TBZoom.ToolTip = new RedToolTip();
            TBLabel.ToolTip = new RedToolTip();
            TBAxis.ToolTip = new RedToolTip();
            TBMarker.ToolTip = new RedToolTip();
            TBLighting.ToolTip = new RedToolTip();
            TBLightWeight.ToolTip = new RedToolTip();
            TBTheme.ToolTip = new RedToolTip();
        }

        /// <summary>
        /// Titles are fixed English strings; only the descriptions depend on the region. The
        /// handler runs once from the constructor and again on every region change.
        /// </summary>
        void ToolTip_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e)
        {
            string titleTitle = "Title";
            string titleDescription;
            string borderTitle = "Border";
            string borderDescription;
            string backgroundTitle = "Background";
            string backgroundDescription;
            string crosslinesTitle = "Crosslines";
            string crosslinesDescription;
            string view3dTitle = "3D view";
            string view3dDescription;
            string shadowTitle = "Shadow";
            string shadowDescription;
            string scrollbarsTitle = "Scrollbars";
            string scrollbarsDescription;
            string zoomTitle = "Zoom";
            string zoomDescription;
            string labelTitle = "Label";
            string labelDescription;
            string axisTitle = "Axis";
            string axisDescription;
            string markerTitle = "Marker";
            string markerDescription;
            string lightingTitle = "Lighting";
            string lightingDescription;
            string lightWeightTitle = "Light weight";
            string lightWeightDescription;
            string themeTitle = "Theme";
            string themeDescription;

            // Only the exact region "German" selects German descriptions; any other value,
            // including null, falls through to English.
            if (e.Region == "German")
            {
                titleDescription = "Kopfzeile Text und Einstellungen.";
                borderDescription = "Breite und Farbe der Umrandung einstellen.";
                backgroundDescription = "Farbe des Hintergrund einstellen.";
                crosslinesDescription = "Fadenkreuz ein- oder ausschalten.";
                view3dDescription = "Schaltet den 3D Effekt ein oder aus";
                shadowDescription = "Schaltet Schatten ein oder aus";
                scrollbarsDescription = "Schaltet das Scrollen der Charts ein oder aus.";
                zoomDescription = "Schaltet den Zoom ein oder aus";
                labelDescription = "Schaltet die Labels der Datenpunkte eine oder aus.";
                axisDescription = "Schaltet die Anzeige der Achsen ein oder aus.";
                markerDescription = "Schaltet die Markierung der Datenpunkte ein oder aus";
                lightingDescription = "Schaltet den Beleuchtungs Effekt ein oder aus.";
                lightWeightDescription = "Deaktiviert einige Features zur Beschleunigung der Anzeige";
                themeDescription = "Auswahl zwischen 5 voreingestellten Themen.";
            }
            else
            {
                titleDescription = "Chart headline text settings.";
                borderDescription = "Change border width and colour.";
                backgroundDescription = "Change background colour.";
                crosslinesDescription = "Switch crosslines on or off.";
                view3dDescription = "Switch the 3D effect on or off.";
                shadowDescription = "Applies shadow to elements.";
                scrollbarsDescription = "Enables or disables scrolling in charts.";
                zoomDescription = "Enables or disables zooming in charts.";
                labelDescription = "Enables or disables labels for data points.";
                axisDescription = "Switch the axes display on or off.";
                markerDescription = "Enables or disables data point marker.";
                lightingDescription = "Enables or disables lighting effects.";
                lightWeightDescription = "Deactivates few features to provide performance boost.";
                themeDescription = "There are 5 presetted built-in Themes provided ";
            }

            (TBTitle.ToolTip as RedToolTip).Title = titleTitle;
            (TBTitle.ToolTip as RedToolTip).Description = titleDescription;

            (TBBorder.ToolTip as RedToolTip).Title = borderTitle;
            (TBBorder.ToolTip as RedToolTip).Description = borderDescription;

            (TBBackground.ToolTip as RedToolTip).Title = backgroundTitle;
            (TBBackground.ToolTip as RedToolTip).Description = backgroundDescription;

            (TBCrosslines.ToolTip as RedToolTip).Title = crosslinesTitle;
            (TBCrosslines.ToolTip as RedToolTip).Description = crosslinesDescription;

            (TBView3d.ToolTip as RedToolTip).Title = view3dTitle;
            (TBView3d.ToolTip as RedToolTip).Description = view3dDescription;

            (TBShadow.ToolTip as RedToolTip).Title = shadowTitle;
            (TBShadow.ToolTip as RedToolTip).Description = shadowDescription;

            (TBScrollbars.ToolTip as RedToolTip).Title = scrollbarsTitle;
            (TBScrollbars.ToolTip as RedToolTip).Description = scrollbarsDescription;

            (TBZoom.ToolTip as RedToolTip).Title = zoomTitle;
            (TBZoom.ToolTip as RedToolTip).Description = zoomDescription;

            (TBLabel.ToolTip as RedToolTip).Title = labelTitle;
            (TBLabel.ToolTip as RedToolTip).Description = labelDescription;

            (TBAxis.ToolTip as RedToolTip).Title = axisTitle;
            (TBAxis.ToolTip as RedToolTip).Description = axisDescription;

            (TBMarker.ToolTip as RedToolTip).Title = markerTitle;
            (TBMarker.ToolTip as RedToolTip).Description = markerDescription;

            (TBLighting.ToolTip as RedToolTip).Title = lightingTitle;
            (TBLighting.ToolTip as RedToolTip).Description = lightingDescription;

            (TBLightWeight.ToolTip as RedToolTip).Title = lightWeightTitle;
            (TBLightWeight.ToolTip as RedToolTip).Description = lightWeightDescription;

            (TBTheme.ToolTip as RedToolTip).Title = themeTitle;
            (TBTheme.ToolTip as RedToolTip).Description = themeDescription;
        }

        /// <summary>
        /// Forwards a right click to the shared help mechanism under the key "ChartSettingPanel".
        /// </summary>
        void Help_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg() {Help="ChartSettingPanel"} );
        }
        #endregion
    }
}
