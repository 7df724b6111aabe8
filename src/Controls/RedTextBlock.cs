/*
 * Builds a TextBlock that collapses or shows itself when the freeware/shareware switch in Version
 * changes, but only while IsAutoVersion is set. The static VersionChanged subscription is made in
 * the constructor, renewed with the current version applied on Loaded, and removed on Unloaded.
 */
namespace WPF.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public class RedTextBlock : TextBlock
    {
        /// <summary>
        /// The flags default to false and have no change callback, so setting one later waits for
        /// the next Loaded or version change to take effect.
        /// </summary>
        public static readonly DependencyProperty IsAutoVersionProperty = DependencyProperty.Register("IsAutoVersion", typeof(bool), typeof(RedTextBlock));
        public static readonly DependencyProperty HideFreewareProperty = DependencyProperty.Register("HideFreeware", typeof(bool), typeof(RedTextBlock));
        public static readonly DependencyProperty HideSharewareProperty = DependencyProperty.Register("HideShareware", typeof(bool), typeof(RedTextBlock));

        /// <summary>
        /// A plain CLR property, unlike the flags, so it can be set but not bound.
        /// </summary>
        public string HelpLink { get; set; }
        public bool HideFreeware { get { return (bool)GetValue(HideFreewareProperty); } set { SetValue(HideFreewareProperty, value); } }
        public bool HideShareware { get { return (bool)GetValue(HideSharewareProperty); } set { SetValue(HideSharewareProperty, value); } }
        public bool IsAutoVersion { get { return (bool)GetValue(IsAutoVersionProperty); } set { SetValue(IsAutoVersionProperty, value); } 
        
        }

        public RedTextBlock() : base()
        {
            // The Loaded handler removes before it adds, so this subscription is never doubled.
            Version.VersionChanged += new Version.VersionChangedEventHandler(Global_VersionChanged);
            // the static event holds the control only while it is shown, and a shown control follows the current version
            Loaded += delegate { Version.VersionChanged -= Global_VersionChanged; Version.VersionChanged += Global_VersionChanged; Global_VersionChanged(this, new Version.VersionChangedEventArgs() { IsFreeware = Version.IsFreeware }); };
            Unloaded += delegate { Version.VersionChanged -= Global_VersionChanged; };
            Global_VersionChanged(this, new Version.VersionChangedEventArgs() { IsFreeware = Version.IsFreeware });
        }

        protected virtual void Global_VersionChanged(object sender, Version.VersionChangedEventArgs e)
        {
            // With IsAutoVersion false, Visibility is left exactly as set elsewhere. Example: with
            // HideFreeware true, freeware collapses the text and shareware shows it; with both
            // hide flags set, it stays collapsed in both versions.
            if (IsAutoVersion)
            {
                if (HideFreeware && e.IsFreeware)
                {
                    Visibility = Visibility.Collapsed;
                }
                else if (HideShareware && e.IsShareware)
                {
                    Visibility = Visibility.Collapsed;
                }
                else
                {
                    Visibility = Visibility.Visible;
                }
            }
        }
    }
}
