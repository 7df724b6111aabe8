/*
 * A ComboBox that also carries a HelpLink string, unset by default.
 */
using System.Windows.Controls;
namespace WPF.Controls
{
    public class HelpComboBox : ComboBox
    {
        public string HelpLink { get; set; }

        public HelpComboBox() : base() { }
    }
}
