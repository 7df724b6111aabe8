/*
 * A RedTextBlock that reacts to version changes only while IsAutoVersion holds. It collapses
 * itself when a Hide flag matches the new version, and greys its text in freeware mode when
 * DisableFreeware is set.
 */
namespace WPF.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    public class XTextBlock : RedTextBlock
    {
        public static readonly DependencyProperty DisableFreewareProperty = DependencyProperty.Register("DisableFreeware", typeof(bool), typeof(XTextBlock));
        public bool DisableFreeware { get { return (bool)GetValue(DisableFreewareProperty); } set { SetValue(DisableFreewareProperty, value); } }
        private bool IsDisabled { get { return DisableFreeware && IsAutoVersion; } }

        protected override void Global_VersionChanged(object sender, Version.VersionChangedEventArgs e)
        {
            if (IsAutoVersion)
            {
                // Freeware hiding is checked first; when neither flag matches, the block becomes
                // visible again.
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

                // This runs whatever the visibility outcome, so even a collapsed block gets its
                // foreground updated. Shareware, or an unset DisableFreeware, restores black.
                if (DisableFreeware && e.IsFreeware)
                {
                    Foreground = TelvoVio.MediaDye.DisabledForegroundBrush;
                }
                else
                {
                    Foreground = Brushes.Black;
                }
            }
        }
    }
}
