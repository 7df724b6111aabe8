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
        public delegate void ChartSettingsChangedEventHandler(object receiver, ChartSettingsChangedEventArgs e);
        public static event ChartSettingsChangedEventHandler ChartSettingsChanged;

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

            if (ChartSettingsChanged != null)
                ChartSettingsChanged(chartBox, e);
        }

        #endregion

        #region Properties

        public object chartBox { get; set; }

        bool TitleOpen { get; set; } = true;
        string TitleText { get; set; } = "";
        double TitleFontSize { get; set; } = 12;
        Color TitleColor { get; set; } = Colors.Black;
       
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
        int Theme { get; set; } = 1;

        #endregion

        #region BrushResources

        static Brush _PanelBrush = Brushes.AntiqueWhite;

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

        void SetPanelBrush()
        {
            this.Background = PanelBrush;
        }

        #endregion

        #region OpeningEvent

        public delegate void OpeningEventHandler();
        public static event OpeningEventHandler Opening;
        public static void OnOpening()
        {
            if (Opening != null)
                Opening();
        }

        #endregion

        #region Open/Close

        public static ChartSettingsBase ChartSettingDockPanel { get; set; }

        public static ChartSettingsBase OpenChartSettingsDialog(object cb)
        {
            if (ChartSettingDockPanel != null) return null;
                        
            ChartSettingDockPanel = new ChartSettingsBase(cb);
            ChartSettingDockPanel.Border.BorderThickness = new Thickness(0);
            ChartSettingDockPanel.HorizontalAlignment = HorizontalAlignment.Right;
            Grid.SetColumn(ChartSettingDockPanel, 3);
            Grid.SetRow(ChartSettingDockPanel, 0);

            DoubleAnimation da = new DoubleAnimation(0, ChartSettingDockPanel.ChartSettingStackPanel.Width, new Duration(TimeSpan.FromMilliseconds(180)));
            ChartSettingDockPanel.BeginAnimation(DockPanel.WidthProperty, da);

            OnOpening();

            return ChartSettingDockPanel;
        }

        public static void Close()
        {
            if (ChartSettingDockPanel == null) return;

            DoubleAnimation da = new DoubleAnimation(ChartSettingDockPanel.ChartSettingStackPanel.Width, 0, new Duration(TimeSpan.FromMilliseconds(180)));
            da.Completed += new EventHandler(ChartSettingsMargin_Completed);
            ChartSettingDockPanel.BeginAnimation(DockPanel.WidthProperty, da);
        }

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

        void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            e.Handled = true;
        }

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

        void TextBlockTitle_MouseDown(object sender, MouseButtonEventArgs e)
        { 
            if (TitleOpen) CloseTitleAccordeon(); else OpenTitleAccordeon(); 
        }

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

        void ButtonTitleTextOk_Click(object sender, RoutedEventArgs e)
        {
            if (sender == ButtonTitleClear)
            {
                TextBoxTitleText.Text = "";
            }
           
            TitleText = TextBoxTitleText.Text;
            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetTitleText(string e)
        {
            TitleText = e;
            TextBoxTitleText.Text = e;
        }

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

        private ColorPicker.PickColorChangedEventHandler colorChangedHandler = null;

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

        void Picker_TitleFontColorColorChanged(object sender, ColorPickerEventArgs e)
        {
            TitleColor = e.color;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetTitleColor(Color e)
        {
            TitleColor = e;
            ButtonTitleFontColor.Background = new SolidColorBrush(e);
        }
 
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

        void SetBorderThickness(double e)
        {
            BorderThickness = e;
            TextBlockBoderThickness.Text = e.ToString();
        }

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

        void ButtonCrossLines_Click(object sender, RoutedEventArgs e)
        {
            CrossLines = !CrossLines;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetCrossLines(bool b)
        {
            CrossLines = b;
            ButtonCrossLines.IsChecked = b;
        }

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

        void ChartLightingMode_Click(object sender, RoutedEventArgs e)
        {
            LightingMode = (sender as ValueToggleButton).lightingMode;

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetLightingMode(ChartLightingMode e)
        {
            LightingMode = e;
            ButtonLightDefault.IsChecked = (e == ChartLightingMode.Default);
            ButtonLightOn.IsChecked = (e == ChartLightingMode.On);
            ButtonLightOff.IsChecked = (e == ChartLightingMode.Off);
        }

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

        void ButtonChartTheme_Click(object sender, RoutedEventArgs e)
        {
            Theme += ((sender as ValueButton).val);
            Theme = Math.Max(Theme, 1);
            Theme = Math.Min(Theme, 5);

            OnChartSettingsChanged(chartBox, new ChartSettingsChangedEventArgs());
        }

        void SetTheme(int e)
        {
            Theme = e;
            TextBlockTheme.Text = e.ToString();
        }

        #endregion

        #region Tools
        public static ColorPicker colorPicker = null;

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

        void ToolTip_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e)
        {
            string title1 = "Title";
            string description1;
            string title2 = "Border";
            string description2;
            string title3 = "Background";
            string description3;
            string title4 = "Crosslines";
            string description4;
            string title5 = "3D view";
            string description5;
            string title6 = "Shadow";
            string description6;
            string title7 = "Scrollbars";
            string description7;
            string title8 = "Zoom";
            string description8;
            string title9 = "Label";
            string description9;
            string title10 = "Axis";
            string description10;
            string title11 = "Marker";
            string description11;
            string title12 = "Lighting";
            string description12;
            string title13 = "Light weight";
            string description13;
            string title14 = "Theme";
            string description14;

            if (e.Region == "German")
            {
                description1 = "Kopfzeile Text und Einstellungen.";
                description2 = "Breite und Farbe der Umrandung einstellen.";
                description3 = "Farbe des Hintergrund einstellen.";
                description4 = "Fadenkreuz ein- oder ausschalten.";
                description5 = "Schaltet den 3D Effekt ein oder aus";
                description6 = "Schaltet Schatten ein oder aus";
                description7 = "Schaltet das Scrollen der Charts ein oder aus.";
                description8 = "Schaltet den Zoom ein oder aus";
                description9 = "Schaltet die Labels der Datenpunkte eine oder aus.";
                description10 = "Schaltet die Anzeige der Achsen ein oder aus.";
                description11 = "Schaltet die Markierung der Datenpunkte ein oder aus";
                description12 = "Schaltet den Beleuchtungs Effekt ein oder aus.";
                description13 = "Deaktiviert einige Features zur Beschleunigung der Anzeige";
                description14 = "Auswahl zwischen 5 voreingestellten Themen.";
            }
            else
            {
                description1 = "Chart headline text settings.";
                description2 = "Change border width and colour.";
                description3 = "Change background colour.";
                description4 = "Switch crosslines on or off.";
                description5 = "Switch the 3D effect on or off.";
                description6 = "Applies shadow to elements.";
                description7 = "Enables or disables scrolling in charts.";
                description8 = "Enables or disables zooming in charts.";
                description9 = "Enables or disables labels for data points.";
                description10 = "Switch the axes display on or off.";
                description11 = "Enables or disables data point marker.";
                description12 = "Enables or disables lighting effects.";
                description13 = "Deactivates few features to provide performance boost.";
                description14 = "There are 5 presetted built-in Themes provided ";
            }

            (TBTitle.ToolTip as RedToolTip).Title = title1;
            (TBTitle.ToolTip as RedToolTip).Description = description1;

            (TBBorder.ToolTip as RedToolTip).Title = title2;
            (TBBorder.ToolTip as RedToolTip).Description = description2;

            (TBBackground.ToolTip as RedToolTip).Title = title3;
            (TBBackground.ToolTip as RedToolTip).Description = description3;

            (TBCrosslines.ToolTip as RedToolTip).Title = title4;
            (TBCrosslines.ToolTip as RedToolTip).Description = description4;

            (TBView3d.ToolTip as RedToolTip).Title = title5;
            (TBView3d.ToolTip as RedToolTip).Description = description5;

            (TBShadow.ToolTip as RedToolTip).Title = title6;
            (TBShadow.ToolTip as RedToolTip).Description = description6;

            (TBScrollbars.ToolTip as RedToolTip).Title = title7;
            (TBScrollbars.ToolTip as RedToolTip).Description = description7;

            (TBZoom.ToolTip as RedToolTip).Title = title8;
            (TBZoom.ToolTip as RedToolTip).Description = description8;

            (TBLabel.ToolTip as RedToolTip).Title = title9;
            (TBLabel.ToolTip as RedToolTip).Description = description9;

            (TBAxis.ToolTip as RedToolTip).Title = title10;
            (TBAxis.ToolTip as RedToolTip).Description = description10;

            (TBMarker.ToolTip as RedToolTip).Title = title11;
            (TBMarker.ToolTip as RedToolTip).Description = description11;

            (TBLighting.ToolTip as RedToolTip).Title = title12;
            (TBLighting.ToolTip as RedToolTip).Description = description12;

            (TBLightWeight.ToolTip as RedToolTip).Title = title13;
            (TBLightWeight.ToolTip as RedToolTip).Description = description13;

            (TBTheme.ToolTip as RedToolTip).Title = title14;
            (TBTheme.ToolTip as RedToolTip).Description = description14;
        }

        void Help_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg() {Help="ChartSettingPanel"} );
        }
        #endregion
    }
}
