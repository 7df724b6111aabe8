/*
 * Provides a toolbar tray for result tables. Clicks on its header and background menus become
 * ResultTableClick events that carry a ResultTableEventArgs. The host can also set check marks,
 * the anchor state, selection use and a reference text from outside. Each menu handler first moves
 * the check mark to the clicked item, then fills the event arguments and raises the event through
 * OnResultTableClick. The UseSelection and IsAnchored properties keep a private flag and the
 * matching button's IsChecked in step. Tooltips are built in English or German from
 * Tools.ToolTipRegion at construction and again on each region change, until Dispose unsubscribes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using WPF.Controls;

namespace TelvoVio { 
/// <summary>
  /// This panel offers several buttons for result tables. Its purpose is to handle several kinds
  /// of controls specifically designed for table functions.
  /// </summary>
  public partial class ExcelToolBox : WPF.Controls.RedToolBarTray {

// Event handler declaration
    public  delegate void ResultTableEventHandler(object sender, ResultTableEventArgs e);
    public  delegate void BtnEventHandler(object sender, RoutedEventArgs e);
    /// <summary>
    /// Raised for header and background menu choices; the argument's EventType tells which one, and
    /// only the matching field is filled in by this class.
    /// </summary>
    public  event ResultTableEventHandler ResultTableClick;
    public  event BtnEventHandler ButtonClick;
    /// <summary>
    /// Backing flags for IsAnchored and UseSelection; assign through the properties when the
    /// buttons' check state should follow.
    /// </summary>
    private bool                          _IsAnchored                              = false;
    private bool                          _UseSelection                            = false;
    /// <summary>
    /// Set by Dispose, so a second call returns at once and does not unsubscribe again.
    /// </summary>
    private bool                          disposed                                 = false;
    /// <summary>
    /// These properties expose the buttons so a host can reach them, for example to make the header
    /// and background menus visible again after the constructor collapses them.
    /// </summary>
    public  RedRibbonToggleButton         ButtonUseSelection          { get {return BtnUseSelection; } set {BtnUseSelection = value; }}
    public  RedRibbonMenuButton           ButtonShowHeader            { get {return BtnShowHeader;   } set {BtnShowHeader   = value; }}
    public  RedRibbonMenuButton           ButtonTableBackground       { get {return BtnTableBackground; } set {BtnTableBackground = value;   }}
    public  RedRibbonToggleButton         ButtonExternWindow          { get {return BtnExcelFrame;      } set {BtnExcelFrame      = value; }}

    public bool                           UseSelection {
                                            get {return _UseSelection; }
                                            set {
                                            _UseSelection              = value;
                                            // Writing IsChecked here keeps the toggle button in
                                            // step with the flag when the state is set from code.
                                            BtnUseSelection.IsChecked  = value;
                                          }
                                        }
    public bool                           IsAnchored {
                                            get {return _IsAnchored; }
                                            set {
                                            _IsAnchored                = value;
                                            // Setting IsAnchored from code also checks or unchecks
                                            // BtnAnchor.
                                            BtnAnchor.IsChecked        = value;
                                          }
                                        }
    /// <summary>
    /// Holds the same button as BtnAnchor, assigned in the constructor.
    /// </summary>
    public  RedRibbonToggleButton         XBtnAnchor { get; set; }
/// <summary>
/// Constructor
/// </summary>
    public ExcelToolBox()  {
      InitializeComponent();
      XBtnAnchor                     = BtnAnchor;
      // Subscribing and then calling the handler once with the current region gives the buttons
      // tooltips right away, not only after the first region change.
      Tools.ToolTipRegionChangeFinished += new Tools.ToolTipRegionChangedEventHandler(Tools_ToolTipRegionChangeFinished);
      Tools_ToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs() { Region = Tools.ToolTipRegion });
      // Both menus start hidden; a host can show them again through ButtonTableBackground and
      // ButtonShowHeader.
      BtnTableBackground.Visibility = Visibility.Collapsed;
      BtnShowHeader.Visibility      = Visibility.Collapsed;
    }

    public void Dispose() {
      if (disposed == true)
        return;
      // Removing a newly built delegate works because delegates for the same method on the same
      // instance compare equal, so this detaches the constructor's subscription.
      Tools.ToolTipRegionChangeFinished -= new Tools.ToolTipRegionChangedEventHandler(Tools_ToolTipRegionChangeFinished);
      disposed = true;
    }
/// <summary>
/// Click event for the header menu, select all header show
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
    private void RedRibbonMenuTableHeaderItem_Click(object sender, RoutedEventArgs e) {
      // The check mark moves before subscribers run, so they see the new choice already checked;
      // sender must be a non-null RedRibbonMenuItem for CheckTableHeaderMenu to set it.
      CheckTableHeaderMenu(sender as RedRibbonMenuItem);
      ResultTableEventArgs temp = new ResultTableEventArgs();
      // A sender that matches none of the three items leaves ShowHeader unset here, but the event
      // is still raised with EventType Header.
      if (sender == ItemAllHeader) {
        temp.ShowHeader               = HeaderVisibility.Show;
      }
      else if (sender == ItemNoneHeader) {
        temp.ShowHeader               = HeaderVisibility.None;
      }
      else if (sender == ItemAutoHeader) {
        temp.ShowHeader               = HeaderVisibility.Auto;
      }
      temp.EventType                  = TableEventType.Header;
      OnResultTableClick(sender, temp);
    } 

    /// <summary>
    /// Makes the given item the only checked header item; item must not be null.
    /// </summary>
    public void CheckTableHeaderMenu(RedRibbonMenuItem item) {
      ClearHeaderCheckMarks();
      item.IsChecked                = true;
    }

    /// <summary>
    /// Lets a host restore the check mark from a stored mode without raising ResultTableClick; a
    /// value outside the three cases leaves all three items unchecked.
    /// </summary>
    public void CheckTableHeaderMenu(HeaderVisibility mode) {
      ClearHeaderCheckMarks();
      switch (mode) {
        case HeaderVisibility.Auto : 
          ItemAutoHeader.IsChecked    = true;
          break;
        case HeaderVisibility.None:
          ItemNoneHeader.IsChecked    = true;
          break;
        case HeaderVisibility.Show:
          ItemAllHeader.IsChecked     = true;
          break;
       }
     }

    private void ClearHeaderCheckMarks() {
      ItemAllHeader.IsChecked           = false;
      ItemAutoHeader.IsChecked          = false;
      ItemNoneHeader.IsChecked          = false;
    }
/// <summary>
/// Event handler for the background menu
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
    private void ItemBackground_Click(object sender, RoutedEventArgs e) {
      // Same order as the header menu: check mark first, then the arguments, then the event.
      CheckTableBackgroundMenu(sender as RedRibbonMenuItem);
      ResultTableEventArgs temp = new ResultTableEventArgs();
      // A sender matching none of the three items leaves Background unset here.
      if (sender == ItemBackgroundRow) {
        temp.Background               = TableBackground.Rows;
      }
      else if (sender == ItemBackgroundTransparent) {
        temp.Background               = TableBackground.Transparent;
      }
      else if (sender == ItemBackgroundWhite) {
        temp.Background               = TableBackground.White;
      }
      // EventType is set after the branches in every case, so subscribers can dispatch on it even
      // when no branch matched.
      temp.EventType                  = TableEventType.Background;
      OnResultTableClick(sender, temp);
    } 

    public void CheckTableBackgroundMenu(RedRibbonMenuItem item) {
      ClearBackgroundCheckMarks();
      item.IsChecked                = true;
    }

    /// <summary>
    /// Background counterpart of CheckTableHeaderMenu(HeaderVisibility); it only changes check
    /// marks and raises nothing.
    /// </summary>
    public void CheckTableBackgroundMenu(TableBackground mode) {
      ClearBackgroundCheckMarks();
      switch (mode) {
        case TableBackground.Rows : 
          ItemBackgroundRow.IsChecked    = true;
          break;
        case TableBackground.Transparent:
          ItemBackgroundTransparent.IsChecked    = true;
          break;
        case TableBackground.White:
          ItemBackgroundWhite.IsChecked     = true;
          break;
       }
    }

    private void ClearBackgroundCheckMarks() {
      ItemBackgroundRow.IsChecked           = false;
      ItemBackgroundTransparent.IsChecked          = false;
      ItemBackgroundWhite.IsChecked          = false;
    }

    /// <summary>
    /// With no subscribers the event field is null, so the click is dropped without error.
    /// </summary>
    protected void OnResultTableClick(object sender, ResultTableEventArgs e) {
      if (ResultTableClick != null)
        ResultTableClick(sender, e );
    }

    /// <summary>
    /// Forwards to ButtonClick under the same null rule.
    /// </summary>
    protected void OnButtonClick(object sender, RoutedEventArgs e) {
      if (ButtonClick != null)
        ButtonClick(sender, e);
    }  

    /// <summary>
    /// Reads HelpLink from whichever of the three ribbon button types raised the event and hands it
    /// to Tools.OnRightMouseHelpClick; for any other sender the link keeps its initial value.
    /// </summary>
    private void BtnHelp_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
      string link                       = "";
      if (sender is RedRibbonButton)
        link                            = (sender as RedRibbonButton).HelpLink;
      else if (sender is RedRibbonToggleButton)
        link                            = (sender as RedRibbonToggleButton).HelpLink;
      else if (sender is RedRibbonMenuButton)
        link                            = (sender as RedRibbonMenuButton).HelpLink;

      Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg() { Help = link });
    }

    private void BtnUseSelection_Click(object sender, RoutedEventArgs e) {
      // Only the flag is inverted; going around the UseSelection setter means the button's
      // IsChecked is not written here.
      _UseSelection                     = !_UseSelection;
    }

    public void SetReferenceText(string s) {
      TextBlockReferenceName.Text       = s;
    }

    public void SetUseSelection(bool b) {
      // The button is enabled before the state is set, so each call also unlocks the toggle.
      BtnUseSelection.IsEnabled    = true;
      UseSelection                 = b;
    }

    /// <summary>
    /// Changes only the check mark of the external-window button; no event is raised.
    /// </summary>
    public void SetWindowCheckmark(bool b) {
      BtnExcelFrame.IsChecked           = b;
    }

    /// <summary>
    /// Only sets the anchored state; clearing it goes through IsAnchored.
    /// </summary>
    public void SetAnchorState() {
      IsAnchored                        = true;
    }

    private void Tools_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e) {
      // Only the exact string German selects the German texts; any other region, null included,
      // gets the English set.
      if (e.Region == "German") {
        BtnClose.ToolTip                = new RedXToolTip() { Title = "Schließen", Description = "Schließt die Box", German = true, Width = 220 };
        BtnSendToBack.ToolTip           = new RedXToolTip() { Title = "In den Hintergrund", Description = "Schiebt die Box in den Hintergrund", German = true, Width = 220 };
        BtnBringToFront.ToolTip         = new RedXToolTip() { Title = "In den Vordergrund", Description = "Holt die Box in den Vordergrund", German = true, Width = 220 };
        BtnAnchor.ToolTip               = new RedXToolTip() { Title = "Verankern", Description = "Verbindet oder löscht eine Verankerung mit einer anderen Box", German = true, Width = 220 };
        BtnExcelFrame.ToolTip           = new RedXToolTip() { Title = "Externes Fenster", Description = "Tabellen werden in einem separaten Fenster angezeigt", German = true, Width = 220 };
        BtnUseSelection.ToolTip         = new RedXToolTip() { Title = "Selektion verwenden", Description = "In einer Berechnung wird nur der selektierte Bereich verwendet", German = true, Width = 220 };
        // The description lists the three modes as tab-separated lines, which is why this tooltip
        // is wider than the others.
        BtnShowHeader.ToolTip           = new RedXToolTip() { Title = "Kopfzeile umschalten", Description = "Ein- oder Ausschalten der Zeilen und Spalten-Nummerierung\n\n" + 
                                                                                                              "Auto\tautomatisch, je nach Größe der Tabelle\n" +
                                                                                                              "All\timmer ein\n" +
                                                                                                              "None\timmer aus", German = true, Width = 300 };
        BtnTableBackground.ToolTip      = new RedXToolTip() { Title = "Hintergrund ändern", Description = "Ändern des Hintergrund in transparent, weiß oder zeilenweise gestreift", German = true, Width = 280 };
      }
      else {
        BtnClose.ToolTip                = new RedXToolTip() { Title = "Close", Description = "Close this box", German = false, Width = 220 };
        BtnSendToBack.ToolTip           = new RedXToolTip() { Title = "Send to back", Description = "Sends the control to the back", German = false, Width = 220 };
        BtnBringToFront.ToolTip         = new RedXToolTip() { Title = "Bring to front", Description = "Brings the control in front", German = false, Width = 220 };
        BtnAnchor.ToolTip               = new RedXToolTip() { Title = "Anchor", Description = "Connects or deletes the anchor with another box", German = false, Width = 220 };
        BtnExcelFrame.ToolTip           = new RedXToolTip() { Title = "Extern window", Description = "Tables are displayed in a separate window", German = false, Width = 220 };
        BtnUseSelection.ToolTip         = new RedXToolTip() { Title = "Use selection", Description = "Only the selected range is used in a calculation", German = false, Width = 220 };
        BtnShowHeader.ToolTip           = new RedXToolTip() { Title = "Toggle header", Description = "Switches the column an row numbering on or off\n\n" + 
                                                                                                              "Auto\tAutomatically, depending on the size of the table\n" +
                                                                                                              "All\tAlways on\n" +
                                                                                                              "None\tAlways out", German = false, Width = 340 };
        BtnTableBackground.ToolTip      = new RedXToolTip() { Title = "Background", Description = "Change the background in transparent, white, or striped lines", German = false, Width = 220 };
      }
    }
  } // class

}
