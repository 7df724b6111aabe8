/*
 * Declares a RibbonMenuItem subclass that adds no members of its own.
 */
namespace WPF.Controls
{
    using Microsoft.Windows.Controls.Ribbon;

    public class RedRibbonMenuItem : RibbonMenuItem
    {
    }
}
