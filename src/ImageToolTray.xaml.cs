/*
 * Holds two toolbar types for image boxes. TouchPanel is a StackPanel that, on a left press,
 * records the pointer's Y position and drop panel in static fields and moves its marker image
 * there. ImageToolPanel is a tray whose private methods re-raise routed button events as close,
 * front, back, ratio, size and anchor events. It keeps the image box object it was built for,
 * links its public button properties to the toggle buttons, and builds tooltips from
 * Tools.ToolTipRegion, refreshing them on each region change until Dispose unsubscribes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WPF.Controls;
using System.Windows.Markup;
using System.Windows.Controls;

namespace TelvoVio {
  public class TouchPanel : StackPanel {
    public object SequenceMathList { get; set; }
    /// <summary>
    /// These are static, so every TouchPanel shares the last recorded position and drop target.
    /// </summary>
    public static  double MouseYPos { get; set; }
    public static  double MouseXPos { get; set; }
    public static  Panel Destination    { get; set;  }
    public Panel BasePanel {get; set;} // Can be a Canvas or Grid or StackPanel
    public Image Marker    {get; set;}

    /// <summary>
    /// Stores the pointer's Y relative to dock and places Marker 6 units above it; for Y = 50 the
    /// marker's Canvas.Top becomes 44. Canvas.Top only affects layout when Marker sits in a Canvas,
    /// and Marker must be set, because Canvas.SetTop rejects a null element.
    /// </summary>
    protected void HandleMouseLeftDown(TouchPanel sequence, StackPanel dock, MouseButtonEventArgs e) {
      MouseYPos                  = e.GetPosition(dock).Y;
      Canvas.SetTop(this.Marker, MouseYPos - 6);
      // Records dock as the Destination shared by all panels.
      Destination                = dock;
    }
    protected override void  OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
    }
  }


  public partial class ImageToolPanel : WPF.Controls.RedToolBarTray {

// declaration of the event handlers
    public delegate void ImageBoxCloseEventHandler(object sender, RoutedEventArgs e);
    public delegate void MoveToBackEventHandler(object sender, RoutedEventArgs e);
    public delegate void MoveToFrontEventHandler(object sender, RoutedEventArgs e);
    public delegate void ResetImageRatioEventHandler(object sender, RoutedEventArgs e);
    public delegate void SetImageAnchorEventHandler(object sender, RoutedEventArgs e);
    public delegate void SetImageSizeEventHandler(object sender, RoutedEventArgs e);

// declaration of the events
    public event ImageBoxCloseEventHandler       ImageBoxClose;
    public event MoveToFrontEventHandler         MoveToFrontClick;
    public event MoveToBackEventHandler          MoveToBackClick;
    public event ResetImageRatioEventHandler     ResetImageRatioClick;
    public event SetImageSizeEventHandler        SetImageSizeClick;
    public event SetImageAnchorEventHandler      SetImageAnchorClick;
    private bool                 _IsAnchored                  = false;
    /// <summary>
    /// The object given to the constructor; it is typed as object, so users must cast it.
    /// </summary>
    public object                ImageBox;
    public RedRibbonToggleButton BtnSize        { get; set; }
    public RedRibbonToggleButton BtnRatio       { get; set; }
    public RedRibbonToggleButton BtnAnchor      { get; set; }
    /// <summary>
    /// Keeps the flag and ButtonAnchor's check state in step when set from code.
    /// </summary>
    public bool                  IsAnchored {
                                   get { return _IsAnchored; }
                                   set { _IsAnchored = value;
                                         ButtonAnchor.IsChecked = value; }
                                 }

    public ImageToolPanel(object ib) {
      InitializeComponent();
      ImageBox                          = ib;
      // These three must be assigned before the tooltip call below, because that call sets
      // tooltips through BtnSize and BtnRatio.
      BtnSize                           = ToggleBtnSize;
      BtnRatio                          = ToggleBtnRatio;
      BtnAnchor                         = ButtonAnchor;
      // The ratio toggle starts checked.
      ToggleBtnRatio.IsChecked          = true;
      // Applying the current region before subscribing gives the buttons tooltips from the start.
      this.Tools_ToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs() {Region = Tools.ToolTipRegion});
      Tools.ToolTipRegionChangeFinished += new Tools.ToolTipRegionChangedEventHandler(Tools_ToolTipRegionChangeFinished);
      // Reports the current freeware state through Version.OnVersionChanged with this panel as
      // sender.
      WPF.Controls.Version.OnVersionChanged(this, new WPF.Controls.Version.VersionChangedEventArgs() { IsFreeware = WPF.Controls.Version.IsFreeware });
    }

    public void Dispose() {
      // Delegates for the same method and instance compare equal, so this new delegate removes the
      // one added in the constructor.
      Tools.ToolTipRegionChangeFinished -= new Tools.ToolTipRegionChangedEventHandler(Tools_ToolTipRegionChangeFinished);
    }
/// <summary>
/// 
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
    private void BtnHelp_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {  
      string link                       = "";
      // Only these two button types are checked; for any other sender the link keeps its initial
      // value.
      if (sender is RedRibbonButton)
        link                            = (sender as RedRibbonButton).HelpLink;
      else if (sender is RedRibbonToggleButton)
        link                            = (sender as RedRibbonToggleButton).HelpLink;
      Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg() { Help = link });
    }

    /// <summary>
    /// Each of these methods forwards the routed event to its own event and does nothing when no
    /// one has subscribed.
    /// </summary>
    private void OnImageBoxClose(object sender, RoutedEventArgs e) {
      if (ImageBoxClose != null)
        ImageBoxClose(sender, e);
    }

    private void OnMoveToFrontClick(object sender, RoutedEventArgs e) {
      if (MoveToFrontClick != null)
        MoveToFrontClick(sender, e);
    }

    private void OnMoveToBack(object sender, RoutedEventArgs e) {
      if (MoveToBackClick != null)
        MoveToBackClick(sender, e);
    }

    private void OnResetImageRatio(object sender, RoutedEventArgs e) {
      if (ResetImageRatioClick != null)
        ResetImageRatioClick(sender, e);
    }

    private void OnSetImageSizeClick(object sender, RoutedEventArgs e) {
      if (SetImageSizeClick != null)
        SetImageSizeClick(sender, e);
    }

    private void OnSetAnchorClick(object sender, RoutedEventArgs e) {
      if (SetImageAnchorClick != null)
        SetImageAnchorClick(sender, e);
    }

    private void Tools_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e) {
      // Titles are English in both branches; only the descriptions and some widths differ, and
      // only the German branch sets widths for the send-to-back and bring-to-front tooltips.
      if (e.Region == "German") {
        BtnClose.ToolTip             = new RedToolTip() { Title = "Close",          Description = "Schließt die Box", Width = 160 };
        BtnSendToBack.ToolTip        = new RedToolTip() { Title = "Send to back",   Description = "Schiebt die Box in den Hintergrund", Width = 220 };
        BtnBringToFront.ToolTip      = new RedToolTip() { Title = "Bring to front", Description = "Holt die Box in den Vordergrund", Width = 200 };
        ButtonAnchor.ToolTip         = new RedToolTip() { Title = "Anchor",         Description = "Verbindet oder löscht eine Verankerung mit einer anderen Box" };
        BtnSize.ToolTip              = new RedToolTip() { Title = "Original size",  Description = "Setzt die Größe des Bildes auf Originalgröße zurück" };
        BtnRatio.ToolTip             = new RedToolTip() { Title = "Aspect ratio",   Description = "Das Verhältnis der Breite zur Höhe an das Original anpassen" };
      }
      else {
        BtnClose.ToolTip             = new RedToolTip() { Title = "Close",          Description = "Close this box", Width = 160 };
        BtnSendToBack.ToolTip        = new RedToolTip() { Title = "Send to back",   Description = "Sends the control to the back" };
        BtnBringToFront.ToolTip      = new RedToolTip() { Title = "Bring to front", Description = "Brings the control in front" };
        ButtonAnchor.ToolTip         = new RedToolTip() { Title = "Anchor",         Description = "Connects or deletes the anchor with another box" };
        BtnSize.ToolTip              = new RedToolTip() { Title = "Original size",  Description = "Resets the image size to the original" };
        BtnRatio.ToolTip             = new RedToolTip() { Title = "Aspect ratio",   Description = "Locks the image width to height ratio" };
      }
    }

  } // class

}
