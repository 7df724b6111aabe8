/*
 * Event data carrying a settable Handled flag that starts out false.
 */
using System;

namespace WPF.Controls
{
    public class ClickDisabledEventArgs : EventArgs
    {
        public bool Handled { get; set; } = false;
        public ClickDisabledEventArgs() { }
    }
}
