/*
 * Builds a ribbon toggle button that follows the freeware/shareware switch in Version like the
 * other Red controls, and can also flash by alternating IsChecked. StartFlash stores the phase
 * lengths and total duration, then RunTimer builds three one-shot System.Timers.Timer objects. The
 * up and down timers restart each other and send IsChecked changes to the UI thread through the
 * Dispatcher, while the limit timer runs once for the whole duration. When the limit passes, both
 * phase timers stop and FlashTerminated is raised. StopFlash ends a flash early and sets IsChecked
 * directly.
 */
namespace WPF.Controls
{
    using System;
    using System.Windows;
    using Microsoft.Windows.Controls.Ribbon;

    public class RedRibbonToggleButton : RibbonToggleButton
    {
        /// <summary>
        /// There is no property-changed callback, so each flag applies only at the next Loaded or
        /// version change.
        /// </summary>
        public static readonly DependencyProperty IsAutoVersionProperty = DependencyProperty.Register("IsAutoVersion", typeof(bool), typeof(RedRibbonToggleButton));
        public static readonly DependencyProperty HideFreewareProperty = DependencyProperty.Register("HideFreeware", typeof(bool), typeof(RedRibbonToggleButton));
        public static readonly DependencyProperty HideSharewareProperty = DependencyProperty.Register("HideShareware", typeof(bool), typeof(RedRibbonToggleButton));
        public static readonly DependencyProperty DisableFreewareProperty = DependencyProperty.Register("DisableFreeware", typeof(bool), typeof(RedRibbonToggleButton));

        public string HelpLink { get; set; } = "";
        public bool HideFreeware { get { return (bool)GetValue(HideFreewareProperty); } set { SetValue(HideFreewareProperty, value); } }
        public bool HideShareware { get { return (bool)GetValue(HideSharewareProperty); } set { SetValue(HideSharewareProperty, value); } }
        public bool IsAutoVersion { get { return (bool)GetValue(IsAutoVersionProperty); } set { SetValue(IsAutoVersionProperty, value); } }
        public bool DisableFreeware { get { return (bool)GetValue(DisableFreewareProperty); } set { SetValue(DisableFreewareProperty, value); } }
        /// <summary>
        /// True only when both flags are set. OnClick further requires the freeware version to be
        /// current.
        /// </summary>
        private bool IsDisabled { get { return DisableFreeware && IsAutoVersion; } }

        public RedRibbonToggleButton() : base()
        {
            Version.VersionChanged += new Version.VersionChangedEventHandler(Global_VersionChanged);
            // the static event holds the control only while it is shown, and a shown control follows the current version
            Loaded += delegate { Version.VersionChanged -= Global_VersionChanged; Version.VersionChanged += Global_VersionChanged; Global_VersionChanged(this, new Version.VersionChangedEventArgs() { IsFreeware = Version.IsFreeware }); };
            Unloaded += delegate { Version.VersionChanged -= Global_VersionChanged; };
            Global_VersionChanged(this, new Version.VersionChangedEventArgs() { IsFreeware = Version.IsFreeware });
        }

        protected virtual void Global_VersionChanged(object sender, Version.VersionChangedEventArgs e)
        {
            if (IsAutoVersion)
            {
                // Example: with HideFreeware true, the freeware version collapses the button. The
                // shareware version shows it again unless HideShareware is set.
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

                // Dimming is independent of the hide checks above, so a collapsed button can still
                // carry Opacity 0.4.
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
            // Because base.OnClick is skipped, a blocked click leaves IsChecked unchanged and
            // raises no Click.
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
        public event ClickDisabledEventHandler ClickDesabled;

        public void OnClickDesabled(object sender, ClickDisabledEventArgs e)
        {
            if (ClickDesabled != null) ClickDesabled(sender, e);
            // The freeware alert runs only when no ClickDesabled handler set Handled.
            if (!e.Handled) VelvaRex.MessageBox.FreewareAlert();
        }

        /// <summary>
        /// Raised with no event arguments when the limit timer ends a flash; StopFlash does not
        /// raise it.
        /// </summary>
        public delegate void FlashTerminatedEventHandler(object sender);
        public event FlashTerminatedEventHandler FlashTerminated;

        protected void OnFlashTerminated(object sender) { if (FlashTerminated != null) FlashTerminated(sender); }

        #region Flash

        private System.Timers.Timer UpTimer { get; set; }
        private System.Timers.Timer DownTimer { get; set; }
        private System.Timers.Timer LimitTimer { get; set; }
        /// <summary>
        /// Phase lengths in milliseconds, the unit System.Timers.Timer uses. Each stays in effect
        /// until the four-argument StartFlash changes it.
        /// </summary>
        private double UpTime { get; set; } = 400;
        private double DownTime { get; set; } = 400;
        private double LimitTime { get; set; } = 0;
        /// <summary>
        /// True starts with the up timer, so the first change, after UpTime, unchecks the button.
        /// False starts with the down timer, whose first change checks it.
        /// </summary>
        private bool StartHigh { get; set; } = true;

        /// <summary>
        /// Example: StartFlash(2, 400, 200, true) makes LimitTime 2000. Changes then fall at about
        /// 400 (unchecked), 600 (checked), 1000, 1200, 1600 and 1800 ms, and the limit stops the
        /// chain at 2000 ms with the button checked. The state before the first change is left
        /// untouched.
        /// </summary>
        private void RunTimer()
        {
            // Disposing the previous timers first lets a new StartFlash replace a running flash
            // instead of starting a second chain.
            LimitTimer?.Dispose();
            UpTimer?.Dispose();
            DownTimer?.Dispose();
            // System.Timers.Timer rejects an interval of zero or less, so all three times must be
            // positive here. LimitTime starts at 0 and StartFlash sets it.
            UpTimer = new System.Timers.Timer(UpTime);
            DownTimer = new System.Timers.Timer(DownTime);
            LimitTimer = new System.Timers.Timer(LimitTime);

            UpTimer.Elapsed += new System.Timers.ElapsedEventHandler(UpTimer_Elapsed);
            DownTimer.Elapsed += new System.Timers.ElapsedEventHandler(DownTimer_Elapsed);
            LimitTimer.Elapsed += new System.Timers.ElapsedEventHandler(LimitTimer_Elapsed);

            // One-shot timers: each phase is restarted by the other's handler. The limit timer's
            // Enabled turns false once it fires, which the phase handlers test.
            UpTimer.AutoReset = false;
            DownTimer.AutoReset = false;
            LimitTimer.AutoReset = false;

            if (StartHigh)
            {
                UpTimer.Start();
            }
            else
            {
                DownTimer.Start();
            }
            LimitTimer.Start();
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread, so FlashTerminated handlers are not on the UI
        /// thread and must dispatch before touching controls.
        /// </summary>
        private void LimitTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            UpTimer.Stop();
            DownTimer.Stop();
            OnFlashTerminated(this);
        }

        private void DownTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed arrives off the UI thread, so IsChecked is set through the Dispatcher. Any
            // exception, such as from a timer disposed by a restart, ends this step silently.
            try { Dispatcher.BeginInvoke(new Action(() =>
            {
                IsChecked = true;
            }));
                UpTimer.Start();
                if (!LimitTimer.Enabled) UpTimer.Stop(); // the limit passed meanwhile: the flash stays stopped
            }
            catch (Exception) { }
        }

        private void UpTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // This mirrors DownTimer_Elapsed: it unchecks the button and hands over to the
                // down phase.
                Dispatcher.BeginInvoke(new Action(() => { IsChecked = false; }));
                DownTimer.Start();
                if (!LimitTimer.Enabled) DownTimer.Stop(); // the limit passed meanwhile: the flash stays stopped
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The argument is the whole flash duration in milliseconds. Up time, down time and start
        /// phase come from the last four-argument call, or 400, 400 and true before any such call.
        /// </summary>
        public void StartFlash(double ticks)
        {
            LimitTime = ticks;
            RunTimer();
        }

        public void StartFlash(double seconds, double up, double down, bool startHigh)
        {
            UpTime = up;
            DownTime = down;
            StartHigh = startHigh;
            // This converts seconds to milliseconds, so 2.5 becomes 2500. The up and down values
            // are already in milliseconds.
            StartFlash(seconds * 1000);
        }

        /// <summary>
        /// This stops the timers without disposing them; RunTimer disposes them on the next start.
        /// Because it sets IsChecked directly, it must run on the UI thread.
        /// </summary>
        public void StopFlash(bool check)
        {
            LimitTimer?.Stop();
            UpTimer?.Stop();
            DownTimer?.Stop();
            IsChecked = check;
        }
        #endregion
    }
}
