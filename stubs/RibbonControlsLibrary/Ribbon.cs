// Stand-in for Microsoft's Ribbon for WPF (2010, assembly RibbonControlsLibrary), which no package
// registry serves: each class hands on to the framework's System.Windows.Controls.Ribbon class of the same name.
namespace Microsoft.Windows.Controls.Ribbon
{
    public class RibbonButton : System.Windows.Controls.Ribbon.RibbonButton { }

    public class RibbonToggleButton : System.Windows.Controls.Ribbon.RibbonToggleButton { }

    public class RibbonMenuButton : System.Windows.Controls.Ribbon.RibbonMenuButton { }

    public class RibbonMenuItem : System.Windows.Controls.Ribbon.RibbonMenuItem { }
}
