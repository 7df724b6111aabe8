/*
 * Makes a toggle button follow the global version state the same way XButton does, and adds
 * flashing. A flash alternates IsChecked with two one-shot timers that restart each other: UpTimer
 * times the checked phase and DownTimer the unchecked one. A third one-shot LimitTimer stops both
 * after the set time and raises FlashTerminated. StartFlash sets the times and calls RunTimer, and
 * StopFlash ends a flash early.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Timers;
using WPF.Controls;
using VelvaRex;

namespace TelvoVio
{
    /// <summary>
    /// Interaction logic for XToggleButton.xaml
    /// </summary>
    public partial class XToggleButton : ToggleButton
    {
        public delegate void ClickDisabledEventHandler(object sender, ClickDisabledEventArgs e);

        public string HelpLink { get; set; }

        #region IsAutoVersion
        public static readonly DependencyProperty IsAutoVersionProperty =
            DependencyProperty.Register("IsAutoVersion", typeof(bool), typeof(XToggleButton));
        public bool IsAutoVersion
        {
            get { return (bool)GetValue(IsAutoVersionProperty); }
            set { SetValue(IsAutoVersionProperty, value); }
        }
        #endregion

        #region HideFreeware
        public static readonly DependencyProperty HideFreewareProperty =
            DependencyProperty.Register("HideFreeware", typeof(bool), typeof(XToggleButton));
        public bool HideFreeware
        {
            get { return (bool)GetValue(HideFreewareProperty); }
            set { SetValue(HideFreewareProperty, value); }
        }
        #endregion

        #region HideShareware
        public static readonly DependencyProperty HideSharewareProperty =
            DependencyProperty.Register("HideShareware", typeof(bool), typeof(XToggleButton));
        public bool HideShareware
        {
            get { return (bool)GetValue(HideSharewareProperty); }
            set { SetValue(HideSharewareProperty, value); }
        }
        #endregion

        #region DisableFreeware
        public static readonly DependencyProperty DisableFreewareProperty =
            DependencyProperty.Register("DisableFreeware", typeof(bool), typeof(XToggleButton));
        public bool DisableFreeware { get { return (bool)GetValue(DisableFreewareProperty); } set { SetValue(DisableFreewareProperty, value); } }
        /// <summary>
        /// OnClick also requires Version.IsFreeware at click time before it blocks a click.
        /// </summary>
        private bool IsDisabled { get { return DisableFreeware && IsAutoVersion; } }
        #endregion

        public XToggleButton()
        {
            InitializeComponent();
            WPF.Controls.Version.VersionChanged += new WPF.Controls.Version.VersionChangedEventHandler(Global_VersionChanged);
            // the static event holds the button only while it is shown, and a shown button follows the current version
            Loaded += delegate { WPF.Controls.Version.VersionChanged -= Global_VersionChanged; WPF.Controls.Version.VersionChanged += Global_VersionChanged; Global_VersionChanged(this, new WPF.Controls.Version.VersionChangedEventArgs() { IsFreeware = WPF.Controls.Version.IsFreeware }); };
            Unloaded += delegate { WPF.Controls.Version.VersionChanged -= Global_VersionChanged; };
        }

        /// <summary>
        /// Virtual, so a derived button can change how it reacts to version changes. It runs only
        /// when IsAutoVersion is true and sets Visibility back to Visible when no hide rule
        /// matches.
        /// </summary>
        protected virtual void Global_VersionChanged(object sender, WPF.Controls.Version.VersionChangedEventArgs e)
        {
            if (IsAutoVersion == true)
            {
                if (HideFreeware == true && e.IsFreeware)
                    this.Visibility = System.Windows.Visibility.Collapsed;
                else if (HideShareware == true && e.IsShareware)
                    this.Visibility = System.Windows.Visibility.Collapsed;
                else
                    this.Visibility = System.Windows.Visibility.Visible;

                if (DisableFreeware == true && e.IsFreeware)
                {
                    this.Foreground = TelvoVio.MediaDye.DisabledForegroundBrush;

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
            if (IsDisabled == true && WPF.Controls.Version.IsFreeware)
                OnClickDisabled(this, new ClickDisabledEventArgs());
            else
                base.OnClick();
        }

        public event ClickDisabledEventHandler ClickDesabled;
        /// <summary>
        /// Handlers run first and can set Handled to suppress the freeware alert.
        /// </summary>
        public void OnClickDisabled(object sender, ClickDisabledEventArgs e)
        {
            if (ClickDesabled != null)
                ClickDesabled(sender, e);

            if(!e.Handled)
                VelvaRex.MessageBox.FreewareAlert();
        }

        #region Flash
        public delegate void FlashTerminatedEventHandler(object sender);
        /// <summary>
        /// Raised from the LimitTimer's Elapsed handler. With no SynchronizingObject set,
        /// System.Timers.Timer runs that handler on a thread-pool thread, so handlers must dispatch
        /// to the UI thread before touching controls.
        /// </summary>
        public event FlashTerminatedEventHandler FlashTerminated;
        protected void OnFlashTerminated(object sender)
        {
            if (FlashTerminated != null)
                FlashTerminated(sender);
        }

        private System.Timers.Timer UpTimer { get; set; }
        private System.Timers.Timer DownTimer { get; set; }
        private System.Timers.Timer LimitTimer { get; set; }

        /// <summary>
        /// Phase lengths in milliseconds, 400 each by default; they and StartHigh keep the values
        /// from the last four-argument StartFlash call.
        /// </summary>
        private double UpTime { get; set; } = 400;
        private double DownTime { get; set; } = 400;
        /// <summary>
        /// Zero until StartFlash sets it; System.Timers.Timer rejects an interval of zero or less,
        /// so RunTimer needs a positive limit.
        /// </summary>
        private double LimitTime { get; set; } = 0;
        private Boolean StartHigh { get; set; } = true;

        /// <summary>
        /// Disposes the timers of any running flash first, so calling StartFlash again restarts the
        /// flash rather than running two at once. AutoReset is false on all three timers, so each
        /// fires once and the phase handlers start the next phase themselves.
        /// </summary>
        private void RunTimer()
        {
            LimitTimer?.Dispose();
            UpTimer?.Dispose();
            DownTimer?.Dispose();

            UpTimer = new System.Timers.Timer(UpTime);
            DownTimer = new System.Timers.Timer(DownTime);
            LimitTimer = new System.Timers.Timer(LimitTime);

            UpTimer.Elapsed += new ElapsedEventHandler(UpTimer_Elapsed);
            DownTimer.Elapsed += new ElapsedEventHandler(DownTimer_Elapsed);
            LimitTimer.Elapsed += new ElapsedEventHandler(LimitTimer_Elapsed);

            UpTimer.AutoReset = false;
            DownTimer.AutoReset = false;
            LimitTimer.AutoReset = false;

            // IsChecked is not set here; with StartHigh true, the first change comes after UpTime
            // and sets it to false.
            if (StartHigh)
                UpTimer.Start();
            else
                DownTimer.Start();

            // The limit counts from this moment, together with the first phase.
            LimitTimer.Start();
        }

        /// <summary>
        /// Stopping both phase timers ends the chain; IsChecked is not touched, so the button keeps
        /// the state the last phase queued.
        /// </summary>
        private void LimitTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpTimer.Stop();
            DownTimer.Stop();

            OnFlashTerminated(this);
        }

        /// <summary>
        /// Elapsed runs off the UI thread, so IsChecked is changed through the Dispatcher;
        /// BeginInvoke only queues the change and does not wait for it. The empty catch drops any
        /// exception, which ends the flash without notice.
        /// </summary>
        private void DownTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                this.Dispatcher.BeginInvoke(new Action(() => { IsChecked = true; }));

                UpTimer.Start();
                if (!LimitTimer.Enabled) UpTimer.Stop(); // the limit passed meanwhile: the flash stays stopped
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirror of DownTimer_Elapsed: ends the checked phase by queuing IsChecked = false and
        /// starting the unchecked phase.
        /// </summary>
        private void UpTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                this.Dispatcher.BeginInvoke(new Action(() => { IsChecked = false; }));

                DownTimer.Start();
                if (!LimitTimer.Enabled) DownTimer.Stop(); // the limit passed meanwhile: the flash stays stopped
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ticks is the flash length in milliseconds, used directly as the LimitTimer interval; the
        /// phase times and StartHigh from earlier calls are kept. With the defaults,
        /// StartFlash(2000) sets IsChecked to false at about 400 ms, true at 800, false at 1200 and
        /// true at 1600, and the limit stops the chain near 2000 ms.
        /// </summary>
        public void StartFlash(double ticks)
        {
            LimitTime = ticks;

            RunTimer();
        }

        /// <summary>
        /// Blinkt einen ToggleButton für die angegebene Anzahl Sekunden 
        /// Nach Ablauf wird das Event FlashTerminated ausgelöst
        /// </summary>
        /// <param name="seconds">Anzahl Sekunden, für die geblinkt werden soll</param>
        /// <param name="up">Zeit in Millisekunden bis zum nächsten Wechsel</param>
        /// <param name="down">Zeit in Millisekunden bis zum nächsten Wechsel</param>
        /// <param name="startHigh">Blinken beginnt mit IsChecked = true</param>
        public void StartFlash(double seconds, double up, double down, Boolean startHigh)
        {
            UpTime = up;
            DownTime = down;
            StartHigh = startHigh;

            // Converts seconds to the milliseconds the limit timer uses, so 1.5 becomes 1500.
            StartFlash(seconds * 1000);
        }

        /// <summary>
        /// Works before any flash has started, because null timers are skipped. It sets IsChecked
        /// directly, so it must run on the UI thread, and it does not raise FlashTerminated.
        /// </summary>
        public void StopFlash(Boolean check)
        {
            LimitTimer?.Stop();
            UpTimer?.Stop();
            DownTimer?.Stop();

            IsChecked = check;
        }
        #endregion
    }
}
