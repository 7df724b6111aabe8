/*
 * Provides a WPF side panel for editing a chart's legend: whether it is shown, where it docks,
 * which colour set it uses and the names of its series. Only one panel exists at a time, held in a
 * static property. OpenChartSeriesDialog creates it and animates its width up from zero. Close
 * animates it back to zero and clears the reference once the animation completes. A chart pushes
 * its current settings in through Refresh, which only updates the controls. User clicks change
 * private fields and then call OnChartLegendChanged, which raises the static ChartLegendChanged
 * event with the panel's complete legend state and the stored chart object as sender. Tooltip
 * texts are filled in at construction and rewritten whenever Tools reports a finished tooltip
 * region change.
 */
namespace TelvoVio
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Collections.Generic;

    /// <summary>
    /// Toggle button that carries a LegendAlign value; ButtonLegendPosition_Click and
    /// SetLegendAlign read legendAlign to tell the position buttons apart.
    /// </summary>
    public class ValueToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public LegendAlign legendAlign { get; set; }
        public ChartLightingMode lightingMode { get; set; }
        public int val { get; set; }
    }

    public class ValueButton : System.Windows.Controls.Button
    {
        public int val { get; set; }
    }

    public class TitleStackPanel : StackPanel
    {
        public TextBox text { get; set; }
    }

    /// <summary>
    /// One row of SeriesNameList; ItemCount is the row's 1-based position as text, fixed when the
    /// row is added.
    /// </summary>
    public class SeriesNameData
    { 
        public string ItemCount { get; set; }
        public string SeriesName { get; set; }
    }




    public partial class ChartSeriesBase : DockPanel
    {
        /// <summary>
        /// Static, so it is shared by every instance; it is replaced by the constructor and by
        /// Refresh, and it is passed as the sender of ChartLegendChanged so subscribers know which
        /// chart the change is for.
        /// </summary>
        static object chartBox { get; set; } //for refresh and changes

        /// <summary>
        /// These four values are defaults until Refresh overwrites them with a chart's settings.
        /// </summary>
        private bool LegendVisibility { get; set; } = true;
        private string ColorSet { get; set; } = "Visifire1";
        private bool LegendViewOpen { get; set; } = true;
        private LegendAlign LegendDock { get; set; } = LegendAlign.Right;
        /// <summary>
        /// Holds the single open panel and stays non-null until the close animation completes, so
        /// OpenChartSeriesDialog refuses to open a second panel in the meantime.
        /// </summary>
        static public ChartSeriesBase ChartSeriesDockPanel { get; set; }
        /// <summary>
        /// Static, so the brush is kept when the panel is closed and created again.
        /// </summary>
        static private Brush _PanelBrush = Brushes.AntiqueWhite;

        /// <summary>
        /// Committed series names; edits made in SeriesNameList reach this list only through
        /// ButtonApplyText_Click.
        /// </summary>
        List<string> SeriesNames = new List<string>();

        /// <summary>
        /// Each tooltip object is shared by several controls, so a region change rewrites the text
        /// of all of them at once.
        /// </summary>
        RedToolTip PositionToolTip=new RedToolTip();
        RedToolTip ColorSetToolTip = new RedToolTip();
        RedToolTip SeriesNamesToolTip = new RedToolTip();
        RedToolTip LegendVisibilityToolTip = new RedToolTip();


        public ChartSeriesBase(object cb)
        {
            // Must run first because every later step touches controls named in the XAML.
            this.InitializeComponent();
            chartBox = cb;
            InitSeiesNames();
            InitToolTips();
            // Called once directly so the tooltips have text before any region change is reported;
            // the subscription made on the next line is removed again in Close.
            this.ToolTip_ToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs() { Region = Tools.ToolTipRegion });
            Tools.ToolTipRegionChangeFinished += new Tools.ToolTipRegionChangedEventHandler(ToolTip_ToolTipRegionChangeFinished);
        }

        #region EventHandling
        public static event OpeningEventHandler Opening;

        public delegate void OpeningEventHandler();

        /// <summary>
        /// Raised by OpenChartSeriesDialog once the opening animation has started.
        /// </summary>
        public static void OnOpening()
        {
            if (Opening != null)
            {
                Opening();
            }
        }

       /// <summary>
       /// Applies settings pushed from a chart and records that chart as the target for later
       /// changes; it does not call OnChartLegendChanged itself, and a null SeriesName keeps the
       /// current names.
       /// </summary>
       public void Refresh(object sender, ChartLegendChangedEventArgs e)
        {
            chartBox = sender;
            SetLegendVisibility(e.LegendVisible);
            SetColorSetButton(e.ColorSet);
            SetLegendAlign(e.LegendDock);
            SetSeriesNames(e.SeriesName);
        }

        public delegate void ChartLegendChangedEventHandler(object sender, ChartLegendChangedEventArgs e);

        public static event ChartLegendChangedEventHandler ChartLegendChanged;

        /// <summary>
        /// Any values already in e are overwritten, so callers pass a new empty instance; every
        /// event therefore carries the full state, not only the setting that changed.
        /// </summary>
        public void OnChartLegendChanged(object sender, ChartLegendChangedEventArgs e)
        {

            e.LegendVisible = LegendVisibility;
            e.ColorSet = ColorSet;
            e.LegendDock = LegendDock;
            e.SeriesName = SeriesNamesToStr(SeriesNames);

            if (ChartLegendChanged != null)
            {
                ChartLegendChanged(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Returns null while a panel already exists, including while one is still closing. The
        /// Grid column and row take effect only if the caller places the panel in a Grid. Width
        /// animates from 0 to ChartSeriesPanel.Width over panelAnimationSpeet milliseconds.
        /// </summary>
        public static ChartSeriesBase OpenChartSeriesDialog(object cb)
        {
            if (ChartSeriesDockPanel != null) return null;
            ChartSeriesDockPanel = new ChartSeriesBase(cb);
            ChartSeriesDockPanel.Border.BorderThickness = new Thickness(0);
            ChartSeriesDockPanel.HorizontalAlignment = HorizontalAlignment.Right;
            ChartSeriesDockPanel.SetValue(Grid.ColumnProperty, 3);
            ChartSeriesDockPanel.SetValue(Grid.RowProperty, 0);
            DoubleAnimation da = new DoubleAnimation(0, ChartSeriesDockPanel.ChartSeriesPanel.Width, new Duration(TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
            ChartSeriesDockPanel.BeginAnimation(ChartSeriesBase.WidthProperty, da);
            OnOpening();
            return ChartSeriesDockPanel;
        }

        /// <summary>
        /// Unsubscribes from region changes first, then animates the width down to 0; the static
        /// reference stays set until ChartSeriesMargin_Completed runs.
        /// </summary>
        public static void Close()
        {
            if (ChartSeriesDockPanel == null) return;
            Tools.ToolTipRegionChangeFinished -= ChartSeriesDockPanel.ToolTip_ToolTipRegionChangeFinished;
            DoubleAnimation da = new DoubleAnimation(ChartSeriesDockPanel.ChartSeriesPanel.Width, 0, new Duration(TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
            da.Completed += ChartSeriesMargin_Completed;
            ChartSeriesDockPanel.BeginAnimation(FrameworkElement.WidthProperty, da);
        }

        /// <summary>
        /// Closed receives the panel before the static reference is cleared, so handlers can still
        /// remove it from its parent.
        /// </summary>
        private static void ChartSeriesMargin_Completed(object sender, EventArgs e)
        {
            if (Closed != null)
                Closed(ChartSeriesDockPanel);
            ChartSeriesDockPanel = null;
        }

        public delegate void ChartSettingClosedHandler(object sender);
        public static event ChartSettingClosedHandler Closed;


        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
          // Marks the click handled so the routed event does not bubble up to parent elements.
          e.Handled = true;
        }

        #region button control
        /// <summary>
        /// The setter stores the brush and, if a panel is open, repaints its Background straight
        /// away.
        /// </summary>
        public static Brush PanelBrush
        {
            set
            {
                _PanelBrush = value;
                if (ChartSeriesDockPanel != null)
                    ChartSeriesDockPanel.SetPanelBrush();
            }

            get
            {
                return _PanelBrush;
            }

        }

        private void SetPanelBrush()
        {
            Background = PanelBrush;
        }
        #endregion

        #region legend visible
        /// <summary>
        /// Flips visibility and reports it; the toggle button's own check state already shows the
        /// flip.
        /// </summary>
        private void ButtonLegendDisabled_Click(object sender, RoutedEventArgs e)
        {
            LegendVisibility = !LegendVisibility;
            OnChartLegendChanged(chartBox, new ChartLegendChangedEventArgs());
        }

        /// <summary>
        /// Used by Refresh to make the button's check state match the chart's setting.
        /// </summary>
        public void SetLegendVisibility(bool b)
        {
            LegendVisibility = b;
            ButtonLegendVisibility.IsChecked = b;
        }
        #endregion

        #region visifireColors
        /// <summary>
        /// The colour set is identified by the clicked Button's Name, so the XAML names of these
        /// buttons double as colour set names; the highlight is not changed here, only in
        /// SetColorSetButton.
        /// </summary>
        private void VisiColors_Click(object sender, RoutedEventArgs e)
        {
            ColorSet = (sender as Button).Name;
            OnChartLegendChanged(chartBox, new ChartLegendChangedEventArgs());
        }

        /// <summary>
        /// Paints the Button whose Name equals s LightBlue and every other Button transparent;
        /// children that are not Buttons are skipped, and if no name matches, all Buttons end up
        /// transparent.
        /// </summary>
        private void SetColorSetButton(string s)
        {
            ColorSet = s;
            foreach (var item in ColorSetPanel.Children)
            {
                if (item is Button)
                {
                    if ((item as Button).Name == s)
                    {
                        (item as Button).Background = Brushes.LightBlue;
                    }
                    else
                    {
                        (item as Button).Background = Brushes.Transparent;
                    }

                }
            }
        }

        /// <summary>
        /// Toggles the legend-position section; LegendViewOpen starts as true, so the first click
        /// collapses it.
        /// </summary>
        private void TextBlockLegendView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (LegendViewOpen)
                CloseLegendAccordeon();
            else
                OpenLegendAccordeon();
        }


        private void OpenLegendAccordeon()
        {
            GridLegendAlign.Visibility = System.Windows.Visibility.Visible;
            ImageLegendSettingsOpen.Visibility = System.Windows.Visibility.Visible;
            ImageLegendSettingsClosed.Visibility = System.Windows.Visibility.Collapsed;
            LegendViewOpen = true;
        }

        private void CloseLegendAccordeon()
        {
            GridLegendAlign.Visibility = System.Windows.Visibility.Collapsed;
            ImageLegendSettingsOpen.Visibility = System.Windows.Visibility.Collapsed;
            ImageLegendSettingsClosed.Visibility = System.Windows.Visibility.Visible;
            LegendViewOpen = false;
        }

        private void ButtonLegendPosition_Click(object sender, RoutedEventArgs e)
        {
            // Picking a position also turns the legend on.
            LegendVisibility=true;
            LegendDock = (sender as ValueToggleButton).legendAlign;
            OnChartLegendChanged(chartBox, new ChartLegendChangedEventArgs());
        }

        /// <summary>
        /// Radio-like behaviour: only the ValueToggleButton whose legendAlign equals la ends up
        /// checked.
        /// </summary>
        private void SetLegendAlign(LegendAlign la)
        {
            LegendDock = la;
            foreach (var item in GridLegendAlign.Children)
            {
                if (item is ValueToggleButton)
                {
                    (item as ValueToggleButton).IsChecked = ((item as ValueToggleButton).legendAlign == la);
                }
            }
        }
        #endregion

        #region SeriesNames
        /// <summary>
        /// Copies the names into a new array, so event subscribers never hold the panel's own list;
        /// an empty list gives an empty array.
        /// </summary>
        private string[] SeriesNamesToStr(List<string> sl)
        {
            string[] s = new string[sl.Count];
            for (int i=0; i<sl.Count; i++)
            {
                s[i] = sl[i];
            }
            return s;
        }
        /// <summary>
        /// Copies the array into a new list in the same order; SetSeriesNames guards against null
        /// before calling it.
        /// </summary>
        private List<string> SeriesNamesToList(string[] s)
        {
            List<string> sl = new List<string>();
            int count=0;
            foreach (var item in s)
	        {
                sl.Add(s[count]);
                count++;
	        }
            return sl;
        }

        private void SetSeriesNames(string[] s)
        {
            if(s!=null)
            {
                SeriesNames=SeriesNamesToList(s);
                InitSeiesNames();
            }
        }

        /// <summary>
        /// Rebuilds the displayed rows from SeriesNames; each number is taken from the count before
        /// the add, so three names are shown as rows "1", "2" and "3".
        /// </summary>
        private void InitSeiesNames()
        {
            SeriesNameList.Items.Clear();
            foreach (var item in SeriesNames)
            {
                SeriesNameList.Items.Add(new SeriesNameData() { ItemCount = (SeriesNameList.Items.Count + 1).ToString(), SeriesName = item });
            }
        }
          
        private void ButtonAddText_Click(object sender, RoutedEventArgs e)
        {
            // With two rows present this adds ItemCount "3" and name "Serie 3"; the new row is not
            // committed until Apply.
            SeriesNameList.Items.Add(new SeriesNameData() {ItemCount=(SeriesNameList.Items.Count+1).ToString(),SeriesName="Serie "+(SeriesNameList.Items.Count+1).ToString()});
        }

        /// <summary>
        /// Removes only the last row, and does nothing when the list is empty.
        /// </summary>
        private void ButtonRemoveText_Click(object sender, RoutedEventArgs e)
        {
            if (SeriesNameList.Items.Count > 0)
            {
                SeriesNameList.Items.RemoveAt(SeriesNameList.Items.Count - 1);
            }
        }

        /// <summary>
        /// Replaces the committed names with the displayed rows in their display order, then
        /// reports the change; every row added by this code is a SeriesNameData.
        /// </summary>
        private void ButtonApplyText_Click(object sender, RoutedEventArgs e)
        {
            SeriesNames.Clear();
            foreach (var item in SeriesNameList.Items)
	        {
                SeriesNames.Add((item as SeriesNameData).SeriesName);
	        }
            OnChartLegendChanged(chartBox, new ChartLegendChangedEventArgs());
        }

        /// <summary>
        /// Clears only the displayed rows; the committed names stay until Apply, which would then
        /// send an empty array.
        /// </summary>
        private void ButtonClearAllText_Click(object sender, RoutedEventArgs e)
        {
            SeriesNameList.Items.Clear();
        }
        #endregion

        /// <summary>
        /// Groups controls by topic, so that every control in a group shows the same tooltip
        /// object.
        /// </summary>
        private void InitToolTips()
        {
            TBLegendVisibility.ToolTip = LegendVisibilityToolTip;
            ButtonLegendVisibility.ToolTip = LegendVisibilityToolTip;

            ButtonLegendLeftTop.ToolTip = PositionToolTip;
            ButtonLegendLeft.ToolTip = PositionToolTip;
            ButtonLegendTop.ToolTip = PositionToolTip;
            ButtonLegendRightTop.ToolTip = PositionToolTip;
            ButtonLegendRight.ToolTip = PositionToolTip;
            ButtonLegendLeftBottom.ToolTip= PositionToolTip;
            ButtonLegendBottom.ToolTip = PositionToolTip;
            ButtonLegendRightBottom.ToolTip = PositionToolTip;

            TBcolorSet.ToolTip = ColorSetToolTip;

            TBSerienNames.ToolTip = SeriesNamesToolTip;

        }

        private void ToolTip_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e)
        {
            string LegendVisibilityTitle = "Legend visibility";
            string LegendVisibilityContent;
            string PositionTitle = "Position";
            string PositionContent;
            string ColorSetTitle = "Color set";
            string ColorSetContent;
            string SeriesNamesTitle = "Series names";
            string SeriesNamesContent;

            // Only the exact region "German" selects German text; any other value, null included,
            // gives English. The titles stay English in both cases.
            if (e.Region == "German")
            {
                LegendVisibilityContent = "Schaltet die Legende ein oder aus.";
                PositionContent = "Legt die Position der Legende fest.";
                ColorSetContent = "Ändern der Farben der Serien.";
                SeriesNamesContent = "Ändern der Serien Namen.";
            }
            else // English & fallback
            {
                LegendVisibilityContent = "Show or hide the legend.";
                PositionContent = "Sets the legend position.";
                ColorSetContent = "Change  colours of chart series.";
                SeriesNamesContent = "Change the series names.";
            }

            LegendVisibilityToolTip.Title = LegendVisibilityTitle;
            LegendVisibilityToolTip.Description = LegendVisibilityContent;

            PositionToolTip.Title = PositionTitle;
            PositionToolTip.Description = PositionContent;

            ColorSetToolTip.Title = ColorSetTitle;
            ColorSetToolTip.Description = ColorSetContent;

            SeriesNamesToolTip.Title = SeriesNamesTitle;
            SeriesNamesToolTip.Description = SeriesNamesContent;
        }

        private void ChartAxisStackPanel_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right-click asks Tools to show the help entry keyed "ChartAxisXPanel".
            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg() { Help = "ChartAxisXPanel" });
        }
    }

    public class ChartSettingsChangedEventArgs
    {
        public Color BorderColor { get; set; }
        public double BorderThickness { get; set; }
        public Color BackgroundColor { get; set; }
        public string TitleText { get; set; }
        public double TitleFontSize { get; set; }
        public Color TitleFontColor { get; set; }
        public bool CrossLines { get; set; }
        public bool View3D { get; set; }
        public bool Shadow { get; set; }
        public bool ScrollbarEnabled { get; set; }
        public bool ZoomEnabled { get; set; }
        public bool LabelEnabled { get; set; }
        public bool AxisEnabled { get; set; }
        public bool MarkerEnabled { get; set; }
        public ChartLightingMode LightlingMode { get; set; }
        public bool  LightWight { get; set; }
        public int Theme { get; set; }
        public bool ShowLegend { get; set; }
        public bool GridEnabled { get; set; }
        public LegendAlign LegendDock { get; set; }
        public string ColorSet { get; set; }
 
    }

    public class ChartEventArgs
    {
        public System.Windows.Media.Color color;
    }

    /// <summary>
    /// Carries the four legend settings in both directions: into Refresh from a chart, and out
    /// through ChartLegendChanged.
    /// </summary>
    public class ChartLegendChangedEventArgs
    {
        public bool LegendVisible { get; set; }
        public string ColorSet { get; set; }
        public LegendAlign LegendDock { get; set; }
        public string[] SeriesName { get; set; }
    }
}
