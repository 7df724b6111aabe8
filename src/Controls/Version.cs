using System;

namespace WPF.Controls
{
    /// <summary>
    /// Version switch for RedRibbon controls.
    /// </summary>
    public static class Version
    {
        /// <summary>
        /// Event raised when version is changed.
        /// </summary>
        public static event VersionChangedEventHandler VersionChanged;

        /// <summary>
        /// Raise the event when version is changed. 
        /// </summary>
        public static void OnVersionChanged(object sender, VersionChangedEventArgs e)
        {
            IsFreeware = e.IsFreeware;
            if (VersionChanged != null) VersionChanged(new object(), e);
        }

        /// <summary>
        /// True if current version is Freeware.
        /// </summary>
        public static bool IsFreeware { get; set; }

        public class VersionChangedEventArgs : EventArgs
        {
            /// <summary>
            /// True if selected version is Freeware.
            /// </summary>
            public bool IsFreeware { get; set; }
            /// <summary>
            /// True if selected version is Shareware.
            /// </summary>
            public bool IsShareware { get { return !IsFreeware; } set { IsFreeware = !value; } }
            /// <summary>
            /// Create a new instance of VersionChangedEventArgs.
            /// </summary>
            public VersionChangedEventArgs() { }
        }

        public delegate void VersionChangedEventHandler(object sender, VersionChangedEventArgs e);
    }
}
