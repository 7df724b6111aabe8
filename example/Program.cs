// The host's part in one short window: it places every toolbox and side panel, hands the colour picker in,
// answers the reference paste, listens to the events and declares the version. Runs on Windows only.
using System;
using System.Windows;
using System.Windows.Controls;
using RedColorPicker;
using Version = WPF.Controls.Version;

namespace TelvoVio.Example
{
    public static class Program
    {
        /// <summary>
        /// Shared by Main and the helper methods below: the grid holds every toolbox, side panel
        /// and colour picker, chartBox is what each dialog opens against, and status shows the
        /// latest message.
        /// </summary>
        static readonly Grid grid = new Grid();
        static readonly Canvas chartBox = new Canvas { Name = "ChartBox" };
        static readonly TextBlock status = new TextBlock();

        // the chart's settings, as the host keeps them
        static ChartSettingsChangedEventArgs chartSettings = new ChartSettingsChangedEventArgs
        {
            TitleText = "", TitleFontSize = 12, TitleFontColor = System.Windows.Media.Colors.Black, BorderThickness = 1,
            BorderColor = System.Windows.Media.Colors.Silver, BackgroundColor = System.Windows.Media.Colors.White,
            AxisEnabled = true, Theme = 1, LegendDock = LegendAlign.Right, ShowLegend = true
        };
        /// <summary>
        /// Starts as the very same object as chartSettings, so until either settings event replaces
        /// one of them, both names refer to one set of values.
        /// </summary>
        static ChartSettingsChangedEventArgs plotSettings = chartSettings;
        static ChartAxisXEventArgs axisX = new ChartAxisXEventArgs { Title = "", Interval = double.NaN, LogBase = 10, MinimumValue = 1, Format = "" };
        static ChartAxisYEventArgs axisY = new ChartAxisYEventArgs { Title = "", Interval = double.NaN, LogBase = 10, MinimumValue = 1, YFormat = "", GridEnabled = true };
        /// <summary>
        /// The empty series array makes string.Join in the legend handler produce an empty list,
        /// not fail, before any legend event arrives.
        /// </summary>
        static ChartLegendChangedEventArgs legend = new ChartLegendChangedEventArgs { LegendVisible = true, ColorSet = "Visifire1", LegendDock = LegendAlign.Right, SeriesName = new string[0] };

        /// <summary>
        /// WPF needs the UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // no licence here: the freeware version
            Version.OnVersionChanged(null, new Version.VersionChangedEventArgs { IsFreeware = true });

            // Four columns: column 0 takes the toolboxes, column 1 is the only Star column and
            // fills the rest with the chart, and column 2 takes each colour picker; Auto columns
            // shrink to their content.
            for (int i = 0; i < 4; i++)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = i == 1 ? new GridLength(1, GridUnitType.Star) : GridLength.Auto });

            var language = new Button { Content = "Deutsch / English" };
            // Toggles the region: "German" becomes "English" and any other value becomes "German";
            // OnToolTipRegionChangeFinished stores it in Tools.ToolTipRegion and raises the event
            // to every subscriber.
            language.Click += (s, e) => Tools.OnToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs { Region = Tools.ToolTipRegion == "German" ? "English" : "German" });

            var chartToolBox = new ChartToolBox();
            var plotToolBox = new PlotToolBox();
            var classToolBox = new ClassToolBox();
            var excelToolBox = new ExcelToolBox();
            var imageToolPanel = new ImageToolPanel(chartBox);
            var toolBoxes = new StackPanel();
            // The array order is the top-to-bottom order in the stack panel.
            foreach (UIElement element in new UIElement[] { language, chartToolBox, plotToolBox, classToolBox, excelToolBox, imageToolPanel })
                toolBoxes.Children.Add(element);
            grid.Children.Add(toolBoxes);

            var box = new DockPanel();
            // The status line is docked to the bottom and added before chartBox, so chartBox, as
            // the last child, fills the remaining space; adding them the other way round would let
            // the status line fill it instead.
            DockPanel.SetDock(status, Dock.Bottom);
            box.Children.Add(status);
            box.Children.Add(chartBox);
            Grid.SetColumn(box, 1);
            grid.Children.Add(box);

            // toolboxes
            chartToolBox.ChartToolBoxButtonClick += (s, e) =>
            {
                // The button is told apart by the sender's Name, read through NameOf.
                switch (NameOf(s))
                {
                    // Each dialog is opened against chartBox and then refreshed with the values
                    // the host last kept, so a reopened panel shows the current settings; Open
                    // does nothing when the opener returns null.
                    case "BtnSettings": Open(ChartSettingsBase.OpenChartSettingsDialog(chartBox), p => p.Refresh(chartBox, chartSettings)); break;
                    case "BtnSettingsX": Open(ChartAxisXBase.OpenChartAxisXDialog(chartBox), p => p.Refresh(chartBox, axisX)); break;
                    case "BtnSettingsY": Open(ChartAxisYBase.OpenChartAxisYDialog(chartBox), p => p.Refresh(chartBox, axisY)); break;
                    case "BtnLegendSettings": Open(ChartSeriesBase.OpenChartSeriesDialog(chartBox), p => p.Refresh(chartBox, legend)); break;
                    default: Status("ChartToolBox: " + NameOf(s)); break;
                }
            };
            plotToolBox.PlotToolBoxButtonClick += (s, e) =>
            {
                // Only BtnSettings opens a dialog here; every other plot button just reports its
                // name.
                if (NameOf(s) == "BtnSettings")
                    Open(PlotSettingsBase.OpenPlotSettingsDialog(chartBox), p => p.Refresh(chartBox, plotSettings));
                else
                    Status("PlotToolBox: " + NameOf(s));
            };
            classToolBox.PlotToolBoxButtonClick += (s, e) => Status("ClassToolBox: " + NameOf(s));
            // Both table buttons are made visible explicitly before their clicks are reported.
            excelToolBox.ButtonShowHeader.Visibility = Visibility.Visible;
            excelToolBox.ButtonTableBackground.Visibility = Visibility.Visible;
            excelToolBox.ButtonClick += (s, e) => Status("ExcelToolBox: " + NameOf(s));
            excelToolBox.ResultTableClick += (s, e) => Status("ExcelToolBox: " + NameOf(s) + ", " + e.EventType + ", header " + e.ShowHeader + ", background " + e.Background);
            imageToolPanel.ImageBoxClose += (s, e) => Status("ImageToolPanel: ImageBoxClose");
            imageToolPanel.MoveToBackClick += (s, e) => Status("ImageToolPanel: MoveToBackClick");
            imageToolPanel.MoveToFrontClick += (s, e) => Status("ImageToolPanel: MoveToFrontClick");
            imageToolPanel.SetImageAnchorClick += (s, e) => Status("ImageToolPanel: SetImageAnchorClick");
            imageToolPanel.SetImageSizeClick += (s, e) => Status("ImageToolPanel: SetImageSizeClick");
            imageToolPanel.ResetImageRatioClick += (s, e) => Status("ImageToolPanel: ResetImageRatioClick");

            // side panels: keep what they send and show it again
            ChartSettingsBase.ChartSettingsChanged += (s, e) =>
            {
                // The event object is kept as the host's state and is also what a later
                // BtnSettings click refreshes the panel with.
                chartSettings = e;
                // The legend visibility sent here is overwritten by the one the legend panel last
                // sent, so the legend panel has the final say on ShowLegend.
                e.ShowLegend = legend.LegendVisible;
                chartToolBox.InitSettingStatus(e);
                Status("Chart: title \"" + e.TitleText + "\" " + e.TitleFontSize + " " + e.TitleFontColor + ", border " + e.BorderThickness + " " + e.BorderColor + ", background " + e.BackgroundColor
                    + ", crosslines " + e.CrossLines + ", 3D " + e.View3D + ", shadow " + e.Shadow + ", scrollbars " + e.ScrollbarEnabled + ", zoom " + e.ZoomEnabled + ", labels " + e.LabelEnabled
                    + ", axes " + e.AxisEnabled + ", markers " + e.MarkerEnabled + ", lighting " + e.LightlingMode + ", light weight " + e.LightWight + ", theme " + e.Theme);
                // The ?. skips the refresh while the panel property is null.
                ChartSettingsBase.ChartSettingDockPanel?.Refresh(chartBox, e);
            };
            PlotSettingsBase.PlotSettingsChanged += (s, e) =>
            {
                plotSettings = e;
                Status("Plot: border " + e.BorderThickness + " " + e.BorderColor + ", background " + e.BackgroundColor + ", crosslines " + e.CrossLines + ", scrollbars " + e.ScrollbarEnabled
                    + ", zoom " + e.ZoomEnabled + ", markers " + e.MarkerEnabled + ", lighting " + e.LightlingMode + ", light weight " + e.LightWight + ", legend " + e.LegendDock);
                PlotSettingsBase.PlotSettingDockPanel?.Refresh(chartBox, e);
            };
            ChartAxisXBase.ChartAxisXChanged += (s, e) =>
            {
                axisX = e;
                Status("X axis: reference " + Tools.AsciiToUnicode(e.EscReference ?? "") + ", title \"" + e.Title + "\", interval " + e.Interval + ", logarithmic " + e.Logarithmic
                    + " base " + e.LogBase + ", minimum " + e.MinimumValue + ", grid " + e.GridEnabled + ", format \"" + e.Format + "\"");
                ChartAxisXBase.ChartAxisXPanel?.Refresh(chartBox, e);
            };
            ChartAxisYBase.ChartAxisYChanged += (s, e) =>
            {
                axisY = e;
                Status("Y axis: reference " + Tools.AsciiToUnicode(e.EscReference ?? "") + ", title \"" + e.Title + "\", interval " + e.Interval + ", logarithmic " + e.Logarithmic
                    + " base " + e.LogBase + ", minimum " + e.MinimumValue + ", grid " + e.GridEnabled + ", format \"" + e.YFormat + "\", interlace " + e.Interlace);
                ChartAxisYBase.ChartAxisYPanel?.Refresh(chartBox, e);
            };
            ChartSeriesBase.ChartLegendChanged += (s, e) =>
            {
                legend = e;
                chartToolBox.SetShowLegend(e.LegendVisible);
                Status("Legend: visible " + e.LegendVisible + ", colour set " + e.ColorSet + ", position " + e.LegendDock + ", series " + string.Join(", ", e.SeriesName));
                ChartSeriesBase.ChartSeriesDockPanel?.Refresh(chartBox, e);
            };
            // Every side panel's Closed event takes its sender out of the grid; Remove works on
            // any sender that is a UIElement.
            ChartSettingsBase.Closed += Remove;
            PlotSettingsBase.Closed += Remove;
            ChartAxisXBase.Closed += Remove;
            ChartAxisYBase.Closed += Remove;
            ChartSeriesBase.Closed += Remove;

            // Each request builds a new picker in column 2, shows it, removes it from the grid
            // when it closes and hands it back through e.Picker to the control that asked.
            ColorPicker.OpenColorPanel += (s, e) =>
            {
                var picker = new ColorPicker();
                Grid.SetColumn(picker, 2);
                grid.Children.Add(picker);
                picker.Show();
                picker.Closed += (p, c) => Remove(picker);
                e.Picker = picker;
            };

            // the selected variable: α, escaped
            ChartAxisXBase.ChartAxisXReferencePaste += (s, e) => e.Reference = "\\u03b1";
            ChartAxisYBase.ChartAxisYReferencePaste += (s, e) => e.Reference = "\\u03b1";
            ChartAxisXBase.AxisXApply += r => Status("X axis reference applied");
            ChartAxisYBase.AxisYApply += r => Status("Y axis reference applied");

            Tools.RightMouseHelpClick += (s, e) => Status("Help: " + e.Help);
            // Any status text a panel or toolbox passes to Tools.StatusMessage lands in the same
            // status line.
            Tools.StatusMessageChanged += Status;

            // Gives the chart toolbox the starting settings before any panel has sent its own.
            chartToolBox.InitSettingStatus(chartSettings);

            // the chart has no reference yet
            chartToolBox.XBtnRefY.FlashTerminated += s => chartToolBox.Dispatcher.BeginInvoke(new Action(() => chartToolBox.XBtnRefY.StopFlash(false)));
            chartToolBox.XBtnRefY.StartFlash(2000);

            // Run blocks until the window closes, so every handler above is attached before the
            // grid appears as the window's content.
            new Application().Run(new Window { Title = "TelvoVio", Width = 1200, Height = 700, Content = grid });
        }

        /// <summary>
        /// Generic so the refresh callback receives the concrete panel type and its own Refresh
        /// overload; the panel is added to the grid before it is refreshed.
        /// </summary>
        static void Open<T>(T panel, Action<T> refresh) where T : UIElement
        {
            if (panel == null) return;
            grid.Children.Add(panel);
            refresh(panel);
        }

        static void Remove(object panel)
        {
            grid.Children.Remove(panel as UIElement);
        }

        /// <summary>
        /// An as-cast: a sender that is not a FrameworkElement gives null here, and reading Name
        /// then throws a NullReferenceException.
        /// </summary>
        static string NameOf(object sender)
        {
            return (sender as FrameworkElement).Name;
        }

        /// <summary>
        /// Overwrites the text, so only the latest message stays visible.
        /// </summary>
        static void Status(string s)
        {
            status.Text = s;
        }
    }
}
