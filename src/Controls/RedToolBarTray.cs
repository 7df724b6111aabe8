/*
 * Declares a ToolBarTray subclass under WPF.Controls that adds nothing to it.
 */
using System.Windows.Controls;

namespace WPF.Controls
{
    public class RedToolBarTray : ToolBarTray
    {
    }
}
