/*
 * Builds a RibbonButton that follows the freeware/shareware switch in Version. It can collapse
 * itself in either version or appear dimmed under freeware, and while dimmed it diverts clicks
 * away from the normal Click path. The static VersionChanged subscription is made in the
 * constructor, renewed and applied on Loaded, and removed on Unloaded. A blocked click goes to
 * OnClickDesabled, which raises ClickDisabled and falls back to a freeware alert.
 */
namespace WPF.Controls
{
    using System;
    using System.Windows;
    using Microsoft.Windows.Controls.Ribbon;

    public class RedRibbonButton : RibbonButton
    {
        /// <summary>
        /// These flags have no property-changed callback, so a new value takes effect only at the
        /// next Loaded or version change.
        /// </summary>
        public static readonly DependencyProperty IsAutoVersionProperty = DependencyProperty.Register("IsAutoVersion", typeof(bool), typeof(RedRibbonButton));
        public static readonly DependencyProperty HideFreewareProperty = DependencyProperty.Register("HideFreeware", typeof(bool), typeof(RedRibbonButton));
        public static readonly DependencyProperty HideSharewareProperty = DependencyProperty.Register("HideShareware", typeof(bool), typeof(RedRibbonButton));
        public static readonly DependencyProperty DisableFreewareProperty = DependencyProperty.Register("DisableFreeware", typeof(bool), typeof(RedRibbonButton));

        /// <summary>
        /// Starts as an empty string rather than null and is not a dependency property, so it can't
        /// be a binding target.
        /// </summary>
        public string HelpLink { get; set; } = "";

        public bool HideFreeware { get { return (bool)GetValue(HideFreewareProperty); } set { SetValue(HideFreewareProperty, value); } }
        public bool HideShareware { get { return (bool)GetValue(HideSharewareProperty); } set { SetValue(HideSharewareProperty, value); } }
        public bool IsAutoVersion { get { return (bool)GetValue(IsAutoVersionProperty); } set { SetValue(IsAutoVersionProperty, value); } }
        public bool DisableFreeware { get { return (bool)GetValue(DisableFreewareProperty); } set { SetValue(DisableFreewareProperty, value); } }

        /// <summary>
        /// Dimming in Global_VersionChanged uses the same two flags, so a dimmed button is the one
        /// whose clicks are blocked under freeware.
        /// </summary>
        private bool IsDisabled { get { return DisableFreeware && IsAutoVersion; } }

        public RedRibbonButton()
        {
            // This is harmless next to the Loaded handler, which removes the handler before adding
            // it, so the event holds this control only once.
            Version.VersionChanged += new Version.VersionChangedEventHandler(Global_VersionChanged);
            // the static event holds the control only while it is shown, and a shown control follows the current version
            Loaded += delegate { Version.VersionChanged -= Global_VersionChanged; Version.VersionChanged += Global_VersionChanged; Global_VersionChanged(this, new Version.VersionChangedEventArgs() { IsFreeware = Version.IsFreeware }); };
            Unloaded += delegate { Version.VersionChanged -= Global_VersionChanged; };
        }

        protected virtual void Global_VersionChanged(object sender, Version.VersionChangedEventArgs e)
        {
            // Example: with DisableFreeware set, a switch to freeware gives Opacity 0.4 and a
            // switch back gives 1. The hide checks run first and only change Visibility, so a
            // collapsed button also carries the dimmed opacity.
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

                if (DisableFreeware && e.IsFreeware)
                {
                    Opacity = 0.4;
                }
                else
                {
                    Opacity = 1;
                }
            }
        }

        protected override void OnClick()
        {
            // The version is read at click time from Version.IsFreeware. A blocked click never
            // reaches base.OnClick, so neither Click nor a bound command runs.
            if (IsDisabled && Version.IsFreeware)
            {
                OnClickDesabled(this, new ClickDisabledEventArgs());
            }
            else
            {
                base.OnClick();
            }
        }

        public delegate void ClickDisabledEventHandler(object sender, ClickDisabledEventArgs e);
        public event ClickDisabledEventHandler ClickDisabled;
        public void OnClickDesabled(object sender, ClickDisabledEventArgs e)
        {
            if (ClickDisabled != null) ClickDisabled(sender, e);
            // Handled from any ClickDisabled subscriber suppresses the default alert.
            if (!e.Handled) VelvaRex.MessageBox.FreewareAlert();
        }
    }
}
