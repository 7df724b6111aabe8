/*
 * Implements a WPF colour-picker panel whose chosen colour lives in the PickColor dependency
 * property and is edited through ARGB sliders, numeric text boxes and preset ribbon buttons. Every
 * edit funnels into SetPickColor, which stores the colour and mirrors it into the inputs that did
 * not produce it. A property descriptor then raises PickColorChanged and repaints the preview.
 * PreColor is the starting colour that Show and Cancel restore. A host gets an instance through
 * the static OpenColorPanel event and hears the outcome via Closed or Terminated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RedColorPicker
{
    /// <summary>
    /// ColorPicker.xaml の相互作用ロジック
    /// </summary>
    public partial class ColorPicker : DockPanel
    {
        /// <summary>
        /// Baseline colour restored by Show and the cancel button; written only through PreColor.
        /// </summary>
        private Color _preColor;

        public ColorPicker()
        {
            InitializeComponent();
            // Starts hidden; Show makes it visible, while Close and Terminate only raise events.
            this.Visibility = System.Windows.Visibility.Collapsed;
            InitPickColor();
        }

        public Panel ColorPanel
        {
            get { return _ColorPanel; }
        }

        public Border Border
        {
            get { return _Border; }
        }

        public delegate void OpenColorPanelEventHandler(object sender, ColorPickerEventArgs e);

        public static event OpenColorPanelEventHandler OpenColorPanel;

        public static void OnOpenColorPanel(object sender, ColorPickerEventArgs e)
        {
            if (OpenColorPanel != null)
                OpenColorPanel(sender, e);
        }

        /// <summary>
        /// Asks the handler of the static OpenColorPanel event to fill e.Picker; with no
        /// subscriber, or one that leaves Picker unset, the result is null.
        /// </summary>
        public static ColorPicker Open()
        {
            ColorPickerEventArgs e = new ColorPickerEventArgs();
            OnOpenColorPanel(null, e);
            return e.Picker;
        }

        public static readonly DependencyProperty PickColorProperty =
                DependencyProperty.Register(
                    "PickColor",
                    typeof(System.Windows.Media.Color),
                    typeof(ColorPicker));

        public System.Windows.Media.Color PickColor
        {
            get { return (System.Windows.Media.Color)GetValue(PickColorProperty); }
            set { SetValue(PickColorProperty, value); }
        }

        public delegate void PickColorChangedEventHandler(object sender, ColorPickerEventArgs e);

        public event PickColorChangedEventHandler PickColorChanged;

        /// <summary>
        /// Watches PickColor through its property descriptor, so any change, from code or from the
        /// inputs, reaches OnPickColorChanged.
        /// </summary>
        private void InitPickColor()
        {
            System.ComponentModel.DependencyPropertyDescriptor pd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(
                PickColorProperty, typeof(ColorPicker));
            pd.AddValueChanged(this, OnPickColorChanged);
            // the descriptor holds the picker only while it is shown, so a closed picker can be collected
            Loaded += delegate { pd.RemoveValueChanged(this, OnPickColorChanged); pd.AddValueChanged(this, OnPickColorChanged); };
            Unloaded += delegate { pd.RemoveValueChanged(this, OnPickColorChanged); };
        }

        /// <summary>
        /// The preview is repainted on every change, even while ChangeEventEnabled suppresses the
        /// public event.
        /// </summary>
        protected virtual void OnPickColorChanged(object sender, EventArgs e)
        {
            if (ChangeEventEnabled)
                if (PickColorChanged != null)
                    PickColorChanged(this, new ColorPickerEventArgs() { color = PickColor });
            PreView.Fill = new SolidColorBrush(PickColor);
        }

        public System.Windows.Media.Color PreColor
        {
            get { return _preColor; }
            // Both flags are cleared so applying the baseline neither raises PickColorChanged nor
            // lets slider updates feed back into SetPickColor.
            set
            {
                ChangeEventEnabled = false;
                this._preColor = value;
                IsSliderEventEnabled = false;
                SetPickColor("", value);
                IsSliderEventEnabled = true;
                ChangeEventEnabled = true;
            }
        }

        public string Title
        {
            get { return this.TitleBlock.Text; }
            set { this.TitleBlock.Text = value; }
        }

        bool ChangeEventEnabled { get; set; } = true;

        /// <summary>
        /// Cleared while code moves the sliders, so their ValueChanged handlers do not rebuild the
        /// colour from a partly updated set.
        /// </summary>
        bool IsSliderEventEnabled = true;


        #region Click
        private void ButtonColor_Click(object sender, RoutedEventArgs e)
        {
            IsSliderEventEnabled = false;
            Color c = ((sender as Microsoft.Windows.Controls.Ribbon.RibbonButton).Background as SolidColorBrush).Color;
            SliderAlpha.Value = c.A;
            SliderRed.Value = c.R;
            SliderGreen.Value = c.G;
            IsSliderEventEnabled = true;
            // Events are re-enabled before blue moves, so a changed blue lets the slider handler
            // build the colour from all four sliders; the call below still applies it when blue
            // was already equal.
            SliderBlue.Value = c.B;

            SetPickColor("Slider", c);
        }

        /// <summary>
        /// sender names the input that produced c: "TextBox" leaves the text boxes alone and
        /// "Slider" leaves the sliders alone; any other value refreshes both.
        /// </summary>
        private void SetPickColor(string sender, System.Windows.Media.Color c)
        {
            this.SetValue(PickColorProperty, c);
            if (sender != "TextBox")
            {
                this.TextAlpha.Text = c.A.ToString();
                this.TextRed.Text = c.R.ToString();
                this.TextGreen.Text = c.G.ToString();
                this.TextBlue.Text = c.B.ToString();
            }
            if (sender != "Slider")
            {
                // the sliders take the whole colour at once, not a mix of new and old channels
                bool sliderEventEnabled = IsSliderEventEnabled;
                IsSliderEventEnabled = false;
                this.SliderAlpha.Value = c.A;
                this.SliderRed.Value = c.R;
                this.SliderGreen.Value = c.G;
                this.SliderBlue.Value = c.B;
                IsSliderEventEnabled = sliderEventEnabled;
            }
        }

        private void SliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (IsSliderEventEnabled)
            {
                // Slider doubles are cast to bytes, e.g. 255, 128, 0, 64 gives alpha 255, red 128,
                // green 0, blue 64.
                Color c = Color.FromArgb((byte)(SliderAlpha.Value), (byte)(SliderRed.Value), (byte)(SliderGreen.Value), (byte)(SliderBlue.Value));
                SetPickColor("Slider", c);
            }
        }

        public void Show()
        {
            this.Visibility = System.Windows.Visibility.Visible;
            // Resets to the baseline on each opening; if the current pick differs, this raises
            // PickColorChanged.
            SetPickColor("", PreColor);
        }

        private void BtnPanelClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            e.Handled = true;    // クリックイベントの親要素への伝播を防止する。
        }
        public delegate void ColorPickerClosedHandler(object sender, ColorPickerEventArgs e);

        public event ColorPickerClosedHandler Closed;

        public void OnClose(object sender, ColorPickerEventArgs e)
        {
            if (Closed != null)
                Closed(sender, e);
        }

        public void Close()
        {
            this.OnClose(this, new ColorPickerEventArgs() { color = PickColor });
        }

        private void RibbonButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Restoring the baseline first means Closed reports PreColor rather than the abandoned
            // choice.
            SetPickColor("", PreColor);
            Close();
        }

        public delegate void ColorPickerTerminatedEventHandler(object sender, ColorPickerEventArgs e);
        public event ColorPickerTerminatedEventHandler Terminated;

        public void OnTerminated(object sender, ColorPickerEventArgs e)
        {
            if (Terminated != null)
                Terminated(sender, e);
        }

        public void Terminate()
        {
            this.OnTerminated(this, new ColorPickerEventArgs() { color = PickColor });
        }


        #endregion
        #region RGBA変更
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // A box that fails to parse, such as an empty one, contributes 0 for that channel.
                byte.TryParse(TextAlpha.Text, out byte a);
                byte.TryParse(TextRed.Text, out byte r);
                byte.TryParse(TextGreen.Text, out byte g);
                byte.TryParse(TextBlue.Text, out byte b);
                Color c = System.Windows.Media.Color.FromArgb(a, r, g, b);
                SetPickColor("", c);
            }
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            int value;
            // Empty text is left for the user to finish; anything that is not an int, including
            // numbers too long for int, or that is above 255 becomes "255".
            if ((sender as TextBox).Text.Length > 0)
                if (!int.TryParse((sender as TextBox).Text, out value) || value > 255)
                    (sender as TextBox).Text = "255";
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            // Input containing any non-digit is marked handled and so never reaches the box.
            e.Handled = regex.IsMatch(e.Text);
        }

        #endregion
    }

}
