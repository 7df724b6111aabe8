/*
 * Serves as the toolbar tray of a chart box. It mirrors chart settings into its toggle buttons and
 * forwards button clicks handled by OnBtn_Click to subscribers of ChartToolBoxButtonClick. It
 * rebuilds every tooltip in German or English whenever Tools reports a tooltip-region change, and
 * it turns mouse events into help requests through Tools.OnRightMouseHelpClick with a help key.
 * The constructor applies the current region once and then subscribes to the region event, and
 * Dispose removes that subscription. Until Dispose runs, the Tools event keeps a reference to this
 * box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using WPF.Controls;
using Microsoft.Windows.Controls.Ribbon;

namespace TelvoVio
{
  public partial class ChartToolBox : RedToolBarTray, IDisposable
  {
    #region Fields
    /// <summary>
    /// Backing value for IsAnchored. Its setter keeps BtnAnchor's check state in step with it, so
    /// assign through the property rather than this field.
    /// </summary>
    private bool _IsAnchored=false;
    /// <summary>
    /// Filled in the constructor from BtnAnchor, BtnReferenceY and BtnReferenceX so outside code
    /// can reach those buttons. The setters are public, so replacing a value does not change which
    /// button this class itself updates.
    /// </summary>
    public RedRibbonToggleButton XBtnAnchor {get;set;}
    public RedRibbonToggleButton XBtnRefY {get;set;}
    public RedRibbonToggleButton XBtnRefX {get;set;}
    /// <summary>
    /// Makes Dispose idempotent, so the event handler is removed at most once.
    /// </summary>
    private bool disposed = false;
    #endregion Fields
    #region Constructor
    /// <summary>
    /// InitializeComponent must run first, because the tooltip handler and the X* properties read
    /// named elements created by the markup. The current region is applied directly before
    /// subscribing, so the tooltips are correct even if no change event ever fires.
    /// </summary>
    public ChartToolBox()
    {
      InitializeComponent();

      // To get events above any other control
      Panel.SetZIndex(this,40);

      // Set toolbox texts depending on the chosen language
      Tools_ToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs { Region = Tools.ToolTipRegion });

      // Register event, if user of this control change the settings 
      Tools.ToolTipRegionChangeFinished += new Tools.ToolTipRegionChangedEventHandler(Tools_ToolTipRegionChangeFinished);

      // Passes this box as sender, with IsShareware set to the negation of
      // WPF.Controls.Version.IsFreeware.
      WPF.Controls.Version.OnVersionChanged(this, new WPF.Controls.Version.VersionChangedEventArgs { IsShareware = !WPF.Controls.Version.IsFreeware });

      XBtnAnchor = BtnAnchor;
      XBtnRefY = BtnReferenceY;
      XBtnRefX = BtnReferenceX;

    }
    #endregion Constructor
    #region Procedures
    
    #region Destructor
    /// <summary>
    /// Removing a freshly created delegate works because delegates compare equal when their target
    /// and method match. A second call returns early and does nothing.
    /// </summary>
    public void Dispose()
    {
      if (disposed)
        return;

      // clear event
      Tools.ToolTipRegionChangeFinished -= new Tools.ToolTipRegionChangedEventHandler(Tools_ToolTipRegionChangeFinished);

      disposed = true;
    }
    #endregion Destructor

    /// <summary>
    /// Copies four flags from the settings args into the toggle buttons. BtnShowGrid is not touched
    /// here and is set only through SetShowGrid.
    /// </summary>
    public void InitSettingStatus(ChartSettingsChangedEventArgs e)
    {
      BtnShow3d.IsChecked = e.View3D;
      BtnShowLabels.IsChecked = e.LabelEnabled;
      BtnShowLegend.IsChecked = e.ShowLegend;
      BtnShowAxis.IsChecked = e.AxisEnabled;
    }
    public bool IsAnchored
    {
      get { return _IsAnchored; }
      // Writes both the field and the button, so reading IsAnchored afterwards matches the anchor
      // button's check state.
      set { _IsAnchored = value; BtnAnchor.IsChecked = value; }
    }
    /// <summary>
    /// Can only turn anchoring on. Clearing it requires setting IsAnchored to false.
    /// </summary>
    public void SetAnchorStatus()
    {
      IsAnchored =true;
    }
    /// <summary>
    /// Exact, case-sensitive comparisons, so at most one of the four items ends up checked. For
    /// example, "Flat" checks only ItemBackgroundFlat, while "flat" or any unknown string unchecks
    /// all four.
    /// </summary>
    public void SetBGCheckMark(string s)
    {
      ItemBackgroundFlat.IsChecked = (s == "Flat");
      ItemBackgroundDefault.IsChecked = (s == "Default");
      ItemBackgroundColor.IsChecked = (s == "Color");
      ItemBackgroundSingleBorder.IsChecked = (s == "SingleBorder");
    }
    /// <summary>
    /// Each of these setters assigns IsChecked in code. A WPF ToggleButton raises its Checked or
    /// Unchecked event for such assignments just as it does for a user click.
    /// </summary>
    public void SetShowLegend(bool b)
    {
      BtnShowLegend.IsChecked = b;
    }
    public void SetShowAxis(bool b)
    {
      BtnShowAxis.IsChecked =b;
    }
    public void SetShowGrid(bool b)
    {
      BtnShowGrid.IsChecked = b;
    }
    public void SetShowLabels(bool b)
    {
      BtnShowLabels.IsChecked = b;
    }
    public void Set3DCheckmark(bool b)
    {
      BtnShow3d.IsChecked = b;
    }

    #endregion Procedures
    #region Events

    /// <summary>
    /// Handle event, which occurs when the user clicked any of the function buttons.
    /// </summary>
    public event ChartToolBoxButtonClickEventHandler ChartToolBoxButtonClick;

    /// <summary>
    /// Same shape as RoutedEventHandler, so the routed click arguments pass through unchanged.
    /// </summary>
    public delegate void ChartToolBoxButtonClickEventHandler(object sender, RoutedEventArgs e);

    /// <summary>
    /// Forwards the original sender, the clicked button, so subscribers tell the buttons apart by
    /// sender. With no subscribers the click is ignored.
    /// </summary>
    private void OnBtn_Click(object sender, RoutedEventArgs e)
    {
      if (ChartToolBoxButtonClick != null)
        ChartToolBoxButtonClick(sender, e);
    }

    /// <summary>
    /// Only the exact string "German" selects German texts. Any other region, including null, gets
    /// the English set. Every tooltip is replaced with a new RedToolTip object on each call, and
    /// BtnShowGrid receives no tooltip from this method.
    /// </summary>
    void Tools_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e)
    {
      if (e.Region == "German")
      {
        BtnClose.ToolTip = new RedToolTip { Title = "Schließen", Description = "Schließt die Chartbox", Width = 160 };
        BtnSendToBack.ToolTip = new RedToolTip { Title = "Send to back", Description = "Schiebt die Box in den Hintergrund", Width = 220 };
        BtnBringToFront.ToolTip = new RedToolTip { Title = "Bring to front", Description = "Holt die Box in den Vordergrund", Width = 200 };
        BtnAnchor.ToolTip = new RedToolTip { Title = "Anker", Description = "Verbindet oder löscht eine Verankerung mit einer anderen Box" };
        BtnUndock.ToolTip = new RedToolTip { Title = "Undock", Description = "Charts in einem separaten Fenster angezeigen."};

        BtnSave.ToolTip = new RedToolTip { Title = "Sichern", Description = "Charts in einer Datei speichern." };
        BtnPrint.ToolTip = new RedToolTip { Title = "Drucken", Description = "Charts zum Drucker senden." };
        BtnCopy.ToolTip = new RedToolTip { Title = "Kopieren", Description = "Charts zum Clipboard kopieren." };

        BtnLines.ToolTip = new RedToolTip { Title = "Line - Liniendiagramm", Description = "Zeigt Trends der Daten auf einer Zeitlinie", FooterTitle="Hinweis", FooterDescription="Ein Y-Wert pro Datenpunkt\nEine oder mehrere Serien" };
        BtnArea.ToolTip = new RedToolTip { Title = "Area - Flächendiagramm", Description = "Zeichent eine geschlossene Kurve durch jeden Datenpunkt in einer Reihe", FooterTitle = "Hinweis", FooterDescription = "Ein Y-Wert pro Datenpunkt\nEine oder mehrere Serien" };
        BtnColumns.ToolTip = new RedToolTip { Title = "Column - Säulendiagramm", Description = "Verwendet eine Sequenz von Säulen zum Vergleichen von Werten in verschiedenen Kategorien", FooterTitle = "Hinweis", FooterDescription = "Ein Y-Wert pro Datenpunkt\nEine oder mehrere Serien" };
        BtnPie.ToolTip = new RedToolTip { Title = "Pie - Kreisdiagramm", Description = "Zeigt die Proportionen von Daten, kreisförmig dargestellt als Teile des Ganzes", FooterTitle = "Hinweis", FooterDescription = "Ein Y-Wert pro Datenpunkt\nEine Serie" };

        BtnSeries.ToolTip = new RedToolTip { Title = "Chart Typ", Description = "Dialogbox zur Auwahl weiterer Charttypen." };
        
        BtnReferenceY.ToolTip = new RedToolTip { Title = "Referenz", Description = "Setzt die selektierte Variable als Chart-Referenz ein." };
        // The footer tells users that only the first and last values of the reference set the
        // x-axis scale, so [5,20] gives the same scale as [5,10,15,20].
        BtnReferenceX.ToolTip = new RedToolTip { Title = "X-Achen Referenz", Description = "Setzt die selektierte Variable als Referenz der X-Achse ein. Der erste und letzte Wert dieser Feld-Variablen bestimmt die Skala der X-Achse.", FooterTitle="[5,20] ist identisch mit [5,10,15,20]" };

        BtnSettings.ToolTip = new RedToolTip { Title = "Chart Einstellungen", Description = "Dialogbox zur Änderung der Chart Einstellungen." };
        BtnSettingsY.ToolTip = new RedToolTip { Title = "Y-Ache", Description = "Ändern der Y-Achse." };
        BtnSettingsX.ToolTip = new RedToolTip { Title = "X-Achse", Description = "Ändern der X-Achse." };
        BtnLegendSettings.ToolTip = new RedToolTip { Title = "Legende", Description = "Ändern der Legende." };
        BtnBackgroundSettings.ToolTip = new RedToolTip { Title = "Hintergrund", Description = "Ändert den Hintergrund der Chartbox." };

        BtnShowLegend.ToolTip = new RedToolTip { Title = "Legende anzeigen", Description = "Schaltet die Legende ein und aus." };
        BtnShowAxis.ToolTip = new RedToolTip { Title = "Achsen anzeigen", Description = "Schaltet die Achsen ein und aus" };
        BtnShowLabels.ToolTip = new RedToolTip { Title = "Label anzeigen", Description = "Schaltet Labels an den Datenpunkten ein oder aus." };
        BtnShow3d.ToolTip = new RedToolTip { Title = "3D Effekt", Description = "Schaltet 3D Effekte ein oder aus." };

      }
      else
      {
        // English counterparts of the German tooltips above. Only BtnClose sets an explicit Width
        // here, whereas the German branch also widens BtnSendToBack and BtnBringToFront.
        BtnClose.ToolTip = new RedToolTip { Title = "Close", Description = "Close this box", Width = 160 };
        BtnSendToBack.ToolTip = new RedToolTip { Title = "Send to back", Description = "Sends the control to the back" };
        BtnBringToFront.ToolTip = new RedToolTip { Title = "Bring to front", Description = "Brings the control in front" };
        BtnAnchor.ToolTip = new RedToolTip { Title = "Anchor", Description = "Connects or deletes the anchor with another box" };
        BtnUndock.ToolTip = new RedToolTip { Title = "Undock", Description = "Charts are displayed in a separate window."};

        BtnSave.ToolTip = new RedToolTip { Title = "Save", Description = "Save charts to file." };
        BtnPrint.ToolTip = new RedToolTip { Title = "Print", Description = "Send charts to printer." };
        BtnCopy.ToolTip = new RedToolTip { Title = "Copy", Description = "Copy charts to clipboard." };

        BtnLines.ToolTip = new RedToolTip { Title = "Line chart", Description = "Line chart for series that contains a large number of data points", FooterTitle="Remark", FooterDescription="One Y-value per data point\nOne or more series" };
        BtnArea.ToolTip = new RedToolTip { Title = "Area chart", Description = "Emphasizes the degree of change over time and shows the relationship of the parts to a whole", FooterTitle = "Remark", FooterDescription = "One Y-value per data point\nOne or more series" };
        BtnColumns.ToolTip = new RedToolTip { Title = "Column chart", Description = "To show frequencies and for comparing values of different categories", FooterTitle = "Remark", FooterDescription = "One Y-value per data point\nOne or more series" };
        BtnPie.ToolTip = new RedToolTip { Title = "Pie chart", Description = "Shows how proportions of data, shown as pie-shaped pieces, contribute to the data as a whole", FooterTitle = "Remark", FooterDescription = "One Y-value per data point\nOne series" };
        
        BtnSeries.ToolTip = new RedToolTip { Title = "Chart type", Description = "Open a dialog box with more chart type." };

        BtnReferenceY.ToolTip = new RedToolTip { Title = "Reference", Description = "Paste the selected variable as reference to this chart." };
        BtnReferenceX.ToolTip = new RedToolTip { Title = "X-axis reference", Description = "Paste the selected variable as x-axis reference. The first and the last value determine the x-axis scale.", FooterTitle="[5,20] is equal to [5,10,15,20]"};
        
        BtnSettings.ToolTip = new RedToolTip { Title = "Settings", Description = "Change the chart settings." };
        BtnSettingsY.ToolTip = new RedToolTip { Title = "Y-axis", Description = "Change y-axis settings." };
        BtnSettingsX.ToolTip = new RedToolTip { Title = "X-axis", Description = "Change x-axis settings." };
        BtnLegendSettings.ToolTip = new RedToolTip { Title = "Legend settings", Description = "Dialog box to change legend settings." };
        BtnBackgroundSettings.ToolTip = new RedToolTip { Title = "Background", Description = "Change chart background." };
        
        BtnShowLegend.ToolTip = new RedToolTip { Title = "Show legend", Description = "Show or hide legend." };
        BtnShowAxis.ToolTip = new RedToolTip { Title = "Show axes", Description = "Show or hide axes." };
        BtnShowLabels.ToolTip = new RedToolTip { Title = "Show labels", Description = "Show or hide labels at data points." };
        BtnShow3d.ToolTip = new RedToolTip { Title = "Show 3d", Description = "Displays charts in 3D-design." };

      }
    }

    /// <summary>
    /// Requests the fixed help key "ChartToolBar" for the whole tray, whichever mouse button was
    /// pressed.
    /// </summary>
    private void ToolBarBox_MouseButtonDown(object sender, MouseButtonEventArgs e)
    {
      Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg { Help = "ChartToolBar" });
    }

    #region Helps
    /// <summary>
    /// Sends the key "Charts" instead of reading a HelpLink, unlike Help_MouseUp.
    /// </summary>
    private void BtnBackgroundSettings_MouseUp(object sender, MouseButtonEventArgs e)
    {
      Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg { Help = "Charts" });

    }
    /// <summary>
    /// realisiert Hilfedialog auf rechter Maustaste
    /// 
    /// </summary>
    private void Help_MouseUp(object sender, MouseButtonEventArgs e)
    {
      // The help key comes from the sender's HelpLink when it is a RedRibbonButton or a
      // RedRibbonToggleButton. Any other sender passes this initial value on unchanged.
      string s="";
      if (sender is RedRibbonButton)
        s = (sender as RedRibbonButton).HelpLink;

      else if(sender is RedRibbonToggleButton)
        s = (sender as RedRibbonToggleButton).HelpLink;

      Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg { Help = s });
    }
    #endregion Helps
    #endregion Events
  }
}
