/*
 * Makes a button follow the global version state from WPF.Controls.Version. When IsAutoVersion is
 * set, Version_VersionChanged collapses or shows the button for freeware or shareware and greys
 * its text for freeware. OnClick then sends blocked clicks to the ClickDesabled event and a
 * freeware alert instead of the normal click. The button subscribes to the static VersionChanged
 * event in its constructor, resubscribes and applies the current state on Loaded, and unsubscribes
 * on Unloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WPF.Controls;
using VelvaRex;

namespace TelvoVio
{
    /// <summary>
    /// Interaction logic for XButton.xaml
    /// </summary>
    public partial class XButton : Button
    {
        public delegate void ClickDisabledEventHandler(object sender, ClickDisabledEventArgs e);

        public string HelpLink { get; set; }

        #region IsAutoVersion
        public static readonly DependencyProperty IsAutoVersionProperty =
            DependencyProperty.Register("IsAutoVersion", typeof(bool), typeof(XButton));
        public bool IsAutoVersion
        {
            get { return (bool)GetValue(IsAutoVersionProperty); }
            set { SetValue(IsAutoVersionProperty, value); }
        }
        #endregion

        #region HideFreeware
        public static readonly DependencyProperty HideFreewareProperty =
            DependencyProperty.Register("HideFreeware", typeof(bool), typeof(XButton));
        public bool HideFreeware
        {
            get { return (bool)GetValue(HideFreewareProperty); }
            set { SetValue(HideFreewareProperty, value); }
        }
        #endregion

        #region HideShareware
        public static readonly DependencyProperty HideSharewareProperty =
            DependencyProperty.Register("HideShareware", typeof(bool), typeof(XButton));
        public bool HideShareware
        {
            get { return (bool)GetValue(HideSharewareProperty); }
            set { SetValue(HideSharewareProperty, value); }
        }
        #endregion

        #region DisableFreeware
        public static readonly DependencyProperty DisableFreewareProperty =
            DependencyProperty.Register("DisableFreeware", typeof(bool), typeof(XButton));
        public bool DisableFreeware
        {
            get { return (bool)GetValue(DisableFreewareProperty); }
            set { SetValue(DisableFreewareProperty, value); }
        }

        private bool IsDisabled
        {
            get
            {
                // Both flags are needed: with DisableFreeware set but IsAutoVersion false, clicks
                // pass through normally even in freeware.
                return DisableFreeware && IsAutoVersion;
            }
        }
        #endregion

        public XButton()
        {
            InitializeComponent();
            // Subscribing here lets the button react before its first Loaded; the remove-then-add
            // in the Loaded handler keeps it at a single subscription.
            WPF.Controls.Version.VersionChanged += new WPF.Controls.Version.VersionChangedEventHandler(Version_VersionChanged);
            // the static event holds the button only while it is shown, and a shown button follows the current version
            Loaded += delegate { WPF.Controls.Version.VersionChanged -= Version_VersionChanged; WPF.Controls.Version.VersionChanged += Version_VersionChanged; Version_VersionChanged(this, new WPF.Controls.Version.VersionChangedEventArgs() { IsFreeware = WPF.Controls.Version.IsFreeware }); };
            Unloaded += delegate { WPF.Controls.Version.VersionChanged -= Version_VersionChanged; };
        }

        /// <summary>
        /// Does nothing unless IsAutoVersion is true. The freeware hide is tested before the
        /// shareware hide, and when neither applies the button is set back to Visible, so a later
        /// event can reveal a button that was hidden earlier.
        /// </summary>
        void Version_VersionChanged(object sender, WPF.Controls.Version.VersionChangedEventArgs e)
        {
            if (IsAutoVersion == true)
            {
                if (HideFreeware == true && e.IsFreeware)
                    this.Visibility = System.Windows.Visibility.Collapsed;
                else if (HideShareware == true && e.IsShareware)
                    this.Visibility = System.Windows.Visibility.Collapsed;
                else
                    this.Visibility = System.Windows.Visibility.Visible;

                // Only the Foreground changes; IsEnabled is left as it is, so clicks still reach
                // OnClick, which decides whether to block them.
                if (DisableFreeware == true && e.IsFreeware)
                {
                    this.Foreground = TelvoVio.MediaDye.DisabledForegroundBrush;

                    // Only TextBlocks that are direct children of a DockPanel content get the
                    // brush; other content relies on the button's own Foreground.
                    if (this.Content is DockPanel)
                    {
                        foreach (object o in (this.Content as DockPanel).Children)
                        {
                            if (o is TextBlock)
                                (o as TextBlock).Foreground = TelvoVio.MediaDye.DisabledForegroundBrush;
                        }
                    }
                }
            }
        }

        protected override void OnClick()
        {
            // Reads the static Version.IsFreeware at click time, not the value carried by the last
            // VersionChanged event.
            if (IsDisabled == true && WPF.Controls.Version.IsFreeware)
                OnClickDesabled(this, new ClickDisabledEventArgs());
            else
                base.OnClick();
        }

        public event ClickDisabledEventHandler ClickDesabled;
        /// <summary>
        /// Subscribers run first and can set Handled to keep the default freeware alert from
        /// showing.
        /// </summary>
        public void OnClickDesabled(object sender, ClickDisabledEventArgs e)
        {
            if (ClickDesabled != null)
                ClickDesabled(sender, e);

            if(!e.Handled)
                VelvaRex.MessageBox.FreewareAlert();
        }
    }
}
