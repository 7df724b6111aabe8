using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPF.Controls;
using Version = WPF.Controls.Version;

namespace TelvoVio
{

    /// <summary>
    /// Toolbox allows the modification of the chart, including eg. Chart type, background.
    /// </summary>
    /// <remarks>
    /// Represents a ToolBoxTray instance placed inside
    /// the chart control to cover any modification options
    /// for user flexibility.
    /// </remarks>
    public partial class PlotToolBox : RedToolBarTray, IDisposable
    {
        /// <summary>
        /// Backing field for IsAnchored. It is only written through the property setter, which
        /// mirrors it into BtnAnchor.
        /// </summary>
        private bool _IsAnchored = false;

        /// <summary>
        /// Initialize the toolbar.
        /// </summary>
        /// <remarks>
        /// Initialize the toolbar.
        /// </remarks>
        public PlotToolBox()
        {
            InitializeComponent();

            // In freeware builds the save, print, copy and settings buttons are disabled.
            // SeparatorSave is collapsed below for the same condition.
            if (Version.IsFreeware)
            {
                BtnSave.IsEnabled = false;
                BtnPrint.IsEnabled = false;
                BtnCopy.IsEnabled = false;
                BtnSettings.IsEnabled = false;
            }

            // Keeps the tray above siblings in the same panel whose ZIndex is lower than 40.
            Panel.SetZIndex(this, 40);

            // Applies the tooltips for the current region once before subscribing, so they are set
            // even if the region never changes afterwards.
            Tools_ToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs { Region = Tools.ToolTipRegion });

            // This subscription keeps the toolbox referenced by the event source until Dispose
            // removes the handler.
            Tools.ToolTipRegionChangeFinished += Tools_ToolTipRegionChangeFinished;

            // IsShareware is always the negation of IsFreeware here.
            Version.OnVersionChanged(this, new Version.VersionChangedEventArgs { IsShareware = !Version.IsFreeware });

            SeparatorSave.Visibility = !Version.IsFreeware ? Visibility.Visible : Visibility.Collapsed;

            // Exposes the anchor toggle to outside code.
            XBtnAnchor = BtnAnchor;
        }

        /// <summary>
        /// Makes Dispose safe to call repeatedly. Only the first call unsubscribes.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Dispose any objects.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            Tools.ToolTipRegionChangeFinished -= Tools_ToolTipRegionChangeFinished;
            
            disposed = true;
        }

        /// <summary>
        /// The delegate of the PlotToolBoxButtonClick event.
        /// </summary>
        public delegate void PlotToolBoxButtonClickEventHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// Event Click.
        /// </summary>
        /// <remarks>
        /// Triggered when a plot-related button is pressed.
        /// </remarks>
        public event PlotToolBoxButtonClickEventHandler PlotToolBoxButtonClick;

        /// <summary>
        /// Occurs when a plot toolbox button is clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void OnBtn_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no one subscribes. The clicked button is forwarded as sender,
            // so handlers can tell the buttons apart.
            PlotToolBoxButtonClick?.Invoke(sender, e);
        }


        /// <summary>
        /// Initialize the toolbox according to passed settings and
        /// manipulate the layout of the box.
        /// </summary>
        /// <param name="e">
        /// The <see cref="ChartSettingsChangedEventArgs"/> instance
        /// containing the setting values.
        /// </param>
        public void InitSettingStatus(ChartSettingsChangedEventArgs e)
        {
            // Syncs five toggles from e. BtnShowGrid is not among them and only changes through
            // SetShowGrid.
            this.BtnShowShadow.IsChecked = e.Shadow;
            this.BtnShowLabels.IsChecked = e.LabelEnabled;
            this.BtnShowLegend.IsChecked = e.ShowLegend;
            this.BtnShowAxis.IsChecked = e.AxisEnabled;
            this.BtnShowCross.IsChecked = e.CrossLines;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is anchored.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is anchored; otherwise, <c>false</c>.
        /// </value>
        public bool IsAnchored
        {
            get { return _IsAnchored; }
            set
            {
                // The flag is pushed to the button, not read back from it. Toggling BtnAnchor by
                // itself does not change _IsAnchored.
                _IsAnchored = value;
                BtnAnchor.IsChecked = value;
            }
        }

        /// <summary>
        /// Set anchor button to be checked.
        /// </summary>
        public void SetAnchorStatus()
        {
            // Can only set the anchored state. Use IsAnchored = false to clear it.
            IsAnchored = true;
        }

        /// <summary>
        /// Sets the back ground checked item.
        /// </summary>
        public void SetBGCheckMark(string s)
        {
            // Exact, case-sensitive matching checks at most one item. For example, "Color" checks
            // only ItemBackgroundColor, while null or "color" leaves all four unchecked.
            ItemBackgroundFlat.IsChecked = (s == "Flat");
            ItemBackgroundDefault.IsChecked = (s == "Default");
            ItemBackgroundColor.IsChecked = (s == "Color");
            ItemBackgroundSingleBorder.IsChecked = (s == "SingleBorder");
        }

        /// <summary>
        /// Sets the show legend check mark.
        /// </summary>
        public void SetShowLegend(bool b)
        {
            BtnShowLegend.IsChecked = b;
        }

        /// <summary>
        /// Sets the show axis check mark.
        /// </summary>
        public void SetShowAxis(bool b)
        {
            BtnShowAxis.IsChecked = b;
        }

        /// <summary>
        /// Sets the show grid check mark.
        /// </summary>
        public void SetShowGrid(bool b)
        {
            // Grid is the one toggle not covered by InitSettingStatus, so this is the only way its
            // check mark is set here.
            BtnShowGrid.IsChecked = b;
        }

        /// <summary>
        /// Sets the show labels check mark.
        /// </summary>
        public void SetShowLabels(bool b)
        {
            BtnShowLabels.IsChecked = b;
        }

        /// <summary>
        /// Sets the show shadow check mark.
        /// </summary>
        public void SetShadowCheckmark(bool b)
        {
            BtnShowShadow.IsChecked = b;
        }

        /// <summary>
        /// Sets the show cross check mark.
        /// </summary>
        /// <param name="b">if set to <c>true</c> [b].</param>
        public void SetCrossCheckmark(bool b)
        {
            BtnShowCross.IsChecked = b;
        }

        /// <summary>
        /// Public handles to toolbar buttons for outside code.
        /// </summary>
        public RedRibbonToggleButton XBtnAnchor { get; set; }
        public RedRibbonToggleButton XBtnRefY { get; set; }
        public RedRibbonToggleButton XBtnRefX { get; set; }

        private void Tools_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e)
        {
            // Only the exact string "German" selects German texts. Every other value, including
            // null, falls through to English.
            if (e.Region == "German")
            {
                // Both branches must assign the same fifteen buttons. A button set in only one
                // branch keeps the tooltip of the previous region after a switch.
                BtnClose.ToolTip = new RedToolTip {Title = "Close", Description = "Schließt die Box", Width = 160};
                BtnSendToBack.ToolTip = new RedToolTip {Title = "Send to back", Description = "Schiebt die Box in den Hintergrund", Width = 220};
                BtnBringToFront.ToolTip = new RedToolTip {Title = "Bring to front", Description = "Holt die Box in den Vordergrund", Width = 200};
                BtnAnchor.ToolTip = new RedToolTip {Title = "Anchor", Description = "Verbindet oder löscht eine Verankerung mit einer anderen Box"};
                BtnUndock.ToolTip = new RedToolTip {Title = "Rahmen", Description = "Charts in einem separaten Fenster angezeigen"};
                BtnSave.ToolTip = new RedToolTip {Title = "Sichern", Description = "Charts in einer Datei speichern"};
                BtnPrint.ToolTip = new RedToolTip {Title = "Drucken", Description = "Charts zum Drucker senden"};
                BtnCopy.ToolTip = new RedToolTip {Title = "Kopieren", Description = "Charts zum Clipboard kopieren"};
                BtnSettings.ToolTip = new RedToolTip {Title = "Chart Einstellungen", Description = "Dialogbox zur Änderung der Chart Einstellungen."};
                BtnBackgroundSettings.ToolTip = new RedToolTip {Title = "Hintergrund", Description = "Ändert den Hintergrund der Chartbox."};
                BtnShowLegend.ToolTip = new RedToolTip {Title = "Legende", Description = "Legende anzeigen"};
                BtnShowAxis.ToolTip = new RedToolTip {Title = "Achsen", Description = "X/Y-Achsen anzeigen"};
                BtnShowGrid.ToolTip = new RedToolTip {Title = "Gitter", Description = "Gitter im Hintergrund anzeigen"};
                BtnShowLabels.ToolTip = new RedToolTip {Title = "Label", Description = "Label an den Datenpunkten anzeigen"};
                BtnShowShadow.ToolTip = new RedToolTip {Title = "Shatten", Description = "Schatten um den Plotbereich anzeigen"};
            }
            else
            {
                BtnClose.ToolTip = new RedToolTip {Title = "Close", Description = "Close this box", Width = 160};
                BtnSendToBack.ToolTip = new RedToolTip {Title = "Send to back", Description = "Sends the control to the back"};
                BtnBringToFront.ToolTip = new RedToolTip {Title = "Bring to front", Description = "Brings the control in front"};
                BtnAnchor.ToolTip = new RedToolTip {Title = "Anchor", Description = "Connects or deletes the anchor with another box"};
                BtnUndock.ToolTip = new RedToolTip {Title = "Undock", Description = "Charts are displayed in a separate window"};
                BtnSave.ToolTip = new RedToolTip {Title = "Save", Description = "Save charts to file"};
                BtnPrint.ToolTip = new RedToolTip {Title = "Print", Description = "Send charts to printer"};
                BtnCopy.ToolTip = new RedToolTip {Title = "Copy", Description = "Copy charts to clipboard"};
                BtnSettings.ToolTip = new RedToolTip {Title = "Settings", Description = "Change the chart settings"};
                BtnBackgroundSettings.ToolTip = new RedToolTip {Title = "Background", Description = "Change chart background"};
                BtnShowLegend.ToolTip = new RedToolTip {Title = "Show legend", Description = "Show or hide legend"};
                BtnShowAxis.ToolTip = new RedToolTip {Title = "Show axes", Description = "Show or hide axes"};
                BtnShowGrid.ToolTip = new RedToolTip {Title = "Show grid", Description = "Show or hide background grid"};
                BtnShowLabels.ToolTip = new RedToolTip {Title = "Show labels", Description = "Show or hide labels at data points"};
                BtnShowShadow.ToolTip = new RedToolTip {Title = "Show 3d", Description = "Displays chart area with shadow"};
            }
        }
        // right click on toolbox shows help GUI
        private void ToolBarBox_MouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The help topic is fixed, regardless of which element raised the event.
            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg { Help = "ChartToolBar" });
        }

        private void BtnBackgroundSettings_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Sends the general "Charts" topic rather than a HelpLink from the button.
            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg { Help = "Charts" });
        }

        private void Help_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // If sender is neither RedRibbonButton nor RedRibbonToggleButton, help stays empty and
            // that empty topic is still passed on.
            string help = "";
            if (sender is RedRibbonButton)
                help = (sender as RedRibbonButton).HelpLink;
            else if (sender is RedRibbonToggleButton)
                help = (sender as RedRibbonToggleButton).HelpLink;

            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg { Help = help });
        }
    }

}
