/*
 * Provides a slide-in side panel for editing a chart's X-axis settings: reference, label interval,
 * title, logarithmic scale, grid and value format. Only one panel exists at a time, held in the
 * static ChartAxisXPanel. OpenChartAxisXDialog creates it and animates its width open, and Close
 * animates it shut. Closed is raised and the slot is cleared only once the closing animation
 * completes. Refresh loads incoming settings into the backing properties and controls without
 * raising anything. Each button handler changes one property and then calls OnChartAxisXChanged,
 * which sends the whole current state through the static ChartAxisXChanged event.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace TelvoVio {
	public partial class ChartAxisXBase : DockPanel {
		/// <summary>
		/// Applies the current region's tooltip texts right away, then subscribes so that later
		/// region changes rewrite them; Close removes this subscription.
		/// </summary>
		public ChartAxisXBase(object cb) {
			InitializeComponent();
			this.chartBox = cb;
            InitToolTips();
            ToolTip_ToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs { Region = Tools.ToolTipRegion });
            Tools.ToolTipRegionChangeFinished += ToolTip_ToolTipRegionChangeFinished;
        }

		public delegate void OpeningEventHandler();

		/// <summary>
		/// Static, so subscribers hear about any panel; it is raised by OpenChartAxisXDialog after
		/// the opening animation has started.
		/// </summary>
		static public event OpeningEventHandler Opening;
		static public void OnOpening() {
			if (Opening!= null)
				Opening();
		}

		/// <summary>
		/// The sender must be a Canvas, or the cast's Name access throws. The sender then becomes
		/// chartBox, so later change events are sent with it. The Set methods only update state and
		/// controls and do not raise ChartAxisXChanged.
		/// </summary>
		public void Refresh(object sender, ChartAxisXEventArgs e) {
			var cb = (sender as Canvas).Name;

			chartBox = sender;
			SetReferenceText(e.EscReference);
			SetAxisXInterval(e.Interval);
			SetAxisName(e.Title);
			SetLogarithmic(e);
			SetGridMode(e.GridEnabled);
			SetFormat(e.Format);
		}

		static public event ChartAxisXChangedEventHandler ChartAxisXChanged;

		/// <summary>
		/// Every settings field of e is overwritten from the panel, so callers pass a fresh empty
		/// ChartAxisXEventArgs. The event's sender is chartBox.
		/// </summary>
		public void OnChartAxisXChanged(object receiver, ChartAxisXEventArgs e) {
			e.EscReference = ReferenceX;
			e.Interval= Interval;
			e.Title = AxisTitle;
			e.Logarithmic = IsLogarithmic;
			e.LogBase = LogarithmicBase;
			e.MinimumValue = MinimumValue;
			e.GridEnabled = GridEnabled;
			e.Format = Format;
			if (ChartAxisXChanged!= null)
				ChartAxisXChanged(chartBox, e);

		}

		/// <summary>
		/// Stays non-null from opening until the closing animation completes, not just until Close
		/// is called.
		/// </summary>
		static public ChartAxisXBase ChartAxisXPanel { get; set; }

		/// <summary>
		/// Returns null while a panel exists, including one still animating closed. The caller
		/// places the returned panel in a Grid (column 3, row 0). Its width animates from 0 to
		/// ChartAxisDockPanel.Width over PanelTools.panelAnimationSpeet milliseconds.
		/// </summary>
		static public ChartAxisXBase OpenChartAxisXDialog(object cb) {
			if (ChartAxisXPanel != null)
				return null;
			ChartAxisXPanel = new ChartAxisXBase(cb);
			ChartAxisXPanel.Border.BorderThickness = new Thickness(0);
			ChartAxisXPanel.HorizontalAlignment = HorizontalAlignment.Right;
			Grid.SetColumn(ChartAxisXPanel, 3);
			Grid.SetRow(ChartAxisXPanel, 0);
			var animation = new DoubleAnimation(0, ChartAxisXPanel.ChartAxisDockPanel.Width, 
				new Duration(System.TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
			ChartAxisXPanel.BeginAnimation(FrameworkElement.WidthProperty, animation);

			OnOpening();
			return ChartAxisXPanel;
		}

		/// <summary>
		/// Does nothing if no panel is open. The instance stays in ChartAxisXPanel until the
		/// animation ends, so reopening in that window returns null.
		/// </summary>
		public static void Close() {
			if (ChartAxisXPanel == null)
				return;
			Tools.ToolTipRegionChangeFinished -= ChartAxisXPanel.ToolTip_ToolTipRegionChangeFinished;
			var animation = new DoubleAnimation(ChartAxisXPanel.ChartAxisDockPanel.Width, 0, 
				new Duration(System.TimeSpan.FromMilliseconds(PanelTools.panelAnimationSpeet)));
			animation.Completed += ChartXAxisMargin_Completed;
			ChartAxisXPanel.BeginAnimation(FrameworkElement.WidthProperty, animation);
		}

		/// <summary>
		/// Raises Closed with the panel before clearing the slot, so handlers still receive the
		/// instance, for example to remove it from its parent.
		/// </summary>
		static void ChartXAxisMargin_Completed(object sender, System.EventArgs e) {
			if (Closed != null)
				Closed(ChartAxisXPanel);
			ChartAxisXPanel = null;
		}

		public delegate void ChartAxisXPanelClosedHandler(object sender);

		public static event ChartAxisXPanelClosedHandler Closed;


		void ButtonClose_Click(object sender, RoutedEventArgs e) {
			Close();
			e.Handled = true;
		}

		#region PanelBrush

		/// <summary>
		/// Static and shared by all panels; assigning it repaints the open panel immediately.
		/// </summary>
		static public Brush PanelBrush {
			get { return _PanelBrush; }
			set {
				_PanelBrush = value;
				if (ChartAxisXPanel != null)
					ChartAxisXPanel.SetPanelBrush();
			}
		} static Brush _PanelBrush = Brushes.AntiqueWhite;

		void SetPanelBrush() {
			this.Background = PanelBrush;
		}



		#endregion

		public delegate void ChartAxisXChangedEventHandler(object receiver, ChartAxisXEventArgs e);

		public object chartBox { get; set; }

		#region Reference Events and Methods

		/// <summary>
		/// Holds the raw reference string; the text box shows it converted by Tools.AsciiToUnicode.
		/// </summary>
		string ReferenceX { get; set; }

		void ButtonXAxisReferencePaste_Click(object sender, RoutedEventArgs e) {
			OnChartAxisXReferencePaste(chartBox, new ChartAxisXReferencePasteEventArgs());
		}

		static public event ChartAxisXReferencePasteEventHandler ChartAxisXReferencePaste;

		/// <summary>
		/// Handlers of ChartAxisXReferencePaste are expected to fill e.Reference synchronously.
		/// Whatever it holds afterwards, null if no handler set it, becomes ReferenceX and is
		/// broadcast.
		/// </summary>
		public void OnChartAxisXReferencePaste(object sender, ChartAxisXReferencePasteEventArgs e) {
			if (ChartAxisXReferencePaste != null)
				ChartAxisXReferencePaste(chartBox, e);

			ReferenceX = e.Reference;
			OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
		}

		void ButtonXAxisReferenceClear_Click(object sender, RoutedEventArgs e) {
			ReferenceX = "";
			OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
		}

		void ButtonXAxisReferenceApply_Click(object sender, RoutedEventArgs e) {
			OnAxisXApply(chartBox);
		}

		static public event AxisXApplyEventHandler AxisXApply;

		/// <summary>
		/// Only forwards the receiver; no axis settings travel with this event.
		/// </summary>
		public void OnAxisXApply(object receiver) {
			if (AxisXApply != null)
				AxisXApply(receiver);
		}
		/// <summary>
		/// A null reference is ignored, so the previous reference and its text are kept.
		/// </summary>
		public void SetReferenceText(string s) {
			if (s != null) {
				ReferenceX = s;
				TBXAxisXReference.Text =
					Tools.AsciiToUnicode(s);
			}
		}
		public delegate void ChartAxisXReferencePasteEventHandler(object sender, ChartAxisXReferencePasteEventArgs e);
		public delegate void AxisXApplyEventHandler(object receiver);

		#endregion

		#region Axis Interval
		/// <summary>
		/// NaN means automatic spacing; any other value is a fixed interval.
		/// </summary>
		double Interval { get; set; }

		void ButtonXAxisIntervalAuto_Click(object sender, RoutedEventArgs e) {
			Interval = double.NaN;
			OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
		}

		void ButtonXAxisIntervalFix_Click(object sender, RoutedEventArgs e) {
			try {
				Interval = System.Convert.ToDouble(TBAxisInterval.Text);
				OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
			} catch (System.Exception ex) {
				Tools.StatusMessage("Invalid interval value: " + ex.Message);
				BtnXAxisIntervalFix.IsChecked = false;
				System.Console.Beep();
			}
		}

		/// <summary>
		/// Editing the text unchecks Fix, so the new value takes effect only after Fix is clicked
		/// again.
		/// </summary>
		void TextBlockXAxisInterval_TextChanged(object sender, TextChangedEventArgs e) {
			BtnXAxisIntervalFix.IsChecked = false;
		}

		/// <summary>
		/// With NaN, Auto is checked and the text box keeps its previous text; otherwise the value
		/// is shown and Fix is checked.
		/// </summary>
		void SetAxisXInterval(double e) {
			Interval = e;
			if (!double.IsNaN(e)) {
				TBAxisInterval.Text = e.ToString();
			}
			BtnXAxisIntervalAuto.IsChecked = double.IsNaN(e);
			BtnXAxisIntervalFix.IsChecked = !double.IsNaN(e);
		}

		#endregion


		#region AxisName

		string AxisTitle { get; set; } = "";

		void ButtonXAxisNameClear_Click(object sender, RoutedEventArgs e) {
			AxisTitle = "";
			OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
		}

		void ButtonXAxisNameApply_Click(object sender, RoutedEventArgs e) {
			AxisTitle = TBXAxisXName.Text;
			OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
		}

		void SetAxisName(string e) {
			AxisTitle = e;
			TBXAxisXName.Text = e;
		}


		#endregion

		#region Logarithm

			/// <summary>
			/// These log and grid values are all sent with every ChartAxisXChanged, even when
			/// logarithmic mode is off.
			/// </summary>
			bool IsLogarithmic { get; set; } = false;

			double LogarithmicBase { get; set; } = 10;


				double MinimumValue { get; set; } = 1;

			bool GridEnabled { get; set; } = false;

			void ButtonAxisXLogaritmic_Click(object sender, RoutedEventArgs e) {
				IsLogarithmic = !IsLogarithmic;
				OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
			}

			/// <summary>
			/// The base steps by 2. From the default of 10, Down gives 8, 6, 4, 2 and then stays at
			/// 2; Up climbs back only while the base is below 10. A change event is raised only in
			/// logarithmic mode; otherwise the new base waits for the next broadcast.
			/// </summary>
			void ButtonXLogBase_Click(object sender, RoutedEventArgs e) {
				if (sender == ButtonXLogBaseDown) {
					if (LogarithmicBase > 2)
						LogarithmicBase = LogarithmicBase - 2;
				} else {
					if (LogarithmicBase < 10)
						LogarithmicBase = LogarithmicBase + 2;
				}
				if (IsLogarithmic)
					OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
			}

			/// <summary>
			/// NaN, the automatic minimum, is replaced by 1 first. Steps are decades: from 1, Up
			/// gives 10, 100, … up to 1000000, where it stops, and Down divides only while the
			/// value is above 1. The event is raised only in logarithmic mode.
			/// </summary>
			void ButtonMinimumX_Click(object sender, RoutedEventArgs e) {
				if (double.IsNaN(MinimumValue))
					MinimumValue = 1; // discart Min Auto
				if (sender == ButtonMinimumXDown) {
					if (MinimumValue > 1)
						MinimumValue = MinimumValue / 10;
				} else {
					if (MinimumValue < 1000000)
						MinimumValue = MinimumValue * 10;

				}
				if (IsLogarithmic)
					OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
			}

			/// <summary>
			/// Takes the mode, base and minimum from the incoming args and mirrors them into their
			/// controls.
			/// </summary>
			void SetLogarithmic(ChartAxisXEventArgs e) {
				IsLogarithmic = e.Logarithmic;
				ButtonAxisXLogaritmic.IsChecked = e.Logarithmic;
				LogarithmicBase = e.LogBase;
				TextBlockXLogBase.Text = e.LogBase.ToString();
				MinimumValue = e.MinimumValue;
				TextBlockMinimumX.Text = e.MinimumValue.ToString();
			}

			void ChartGridXEnabled_Click(object sender, RoutedEventArgs e) {
				GridEnabled = !GridEnabled;
				OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
			}

			void SetGridMode(bool e) {
				GridEnabled = e;
				BtnGridXEnabled.IsChecked= e;
			}

		#endregion

		#region Axis Value Format

		/// <summary>
		/// An empty string means no format is applied.
		/// </summary>
		string Format { get; set; }

		void ButtonAxisXFormatClear_Click(object sender, RoutedEventArgs e) {
			Format = "";
			OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
		}

		void ButtonAxisXFormatApply_Click(object sender, RoutedEventArgs e) {
			Format = TextBoxAxisXFormat.Text;
			OnChartAxisXChanged(chartBox, new ChartAxisXEventArgs());
		}
		void SetFormat(string e) {
			Format = e;
			TextBoxAxisXFormat.Text = e;
		}


		#endregion

		/// <summary>
		/// Each tooltip object is shared by a label and its control, so a single text update
		/// reaches all of them.
		/// </summary>
		RedToolTip ReferenceToolTip = new RedToolTip();
		RedToolTip TitleToolTip = new RedToolTip();
		RedToolTip IntervalToolTip = new RedToolTip();
		RedToolTip AutoModeToolTip = new RedToolTip();
		RedToolTip LogarithmicToolTip = new RedToolTip();
		RedToolTip LogarithmicBaseToolTip = new RedToolTip();
		RedToolTip MinLogarithmicValueToolTip = new RedToolTip();
		RedToolTip GridToolTip = new RedToolTip();

        void InitToolTips() {
            TBReference.ToolTip = ReferenceToolTip;
            BtnXAxisReferencePaste.ToolTip = ReferenceToolTip;
            TBXAxisXReference.ToolTip = ReferenceToolTip;

            TBTitle.ToolTip = TitleToolTip;
            TBXAxisXName.ToolTip = TitleToolTip;

            TBInterval.ToolTip = IntervalToolTip;
            TBAutoInterval.ToolTip = AutoModeToolTip;
            BtnXAxisIntervalAuto.ToolTip = AutoModeToolTip;
            TBFixedSteps.ToolTip = IntervalToolTip;
            BtnXAxisIntervalFix.ToolTip = IntervalToolTip;
            TBAxisInterval.ToolTip = IntervalToolTip;

            TextBlockLogarithmic.ToolTip = LogarithmicToolTip;
            ButtonAxisXLogaritmic.ToolTip = LogarithmicToolTip;

            TextBlockLogarithmicBase.ToolTip = LogarithmicBaseToolTip;
            TextBlockXLogBase.ToolTip = LogarithmicBaseToolTip;

            TBMinimumValue.ToolTip = MinLogarithmicValueToolTip;
            TextBlockMinimumX.ToolTip = MinLogarithmicValueToolTip;

            TBGrid.ToolTip = GridToolTip;
            BtnGridXEnabled.ToolTip = GridToolTip;
        }

        /// <summary>
        /// Only the region value "German" selects German descriptions; every other value, including
        /// null, gives English. Titles stay the same in both languages.
        /// </summary>
        void ToolTip_ToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e) {
            var ReferenceTitle = "Reference";
            string ReferenceDescription;

            var TitleTitle = "Titel";
            string TitleDescription;

            var IntervalTitle = "Interval";
            string IntervalDescription;

            var AutoModeTitle = "Auto mode";
            string AutoModeDescription;

            var LogarithmicTitle = "Logarithmic";
            string LogarithmicDescription;

            var LogarithmicBaseTitle = "Logarithmic base";
            string LogarithmicBaseDescription;

            var MinLogarithmicValueTitle = "Minimum value";
            string MinLogarithmicValueDescription;

            var GridTitle = "Grid";
            string GridDescription;

            if (e.Region == "German") {
                ReferenceDescription = "Setzt die selektierte Variable als Referenz der Achse ein.";
                TitleDescription = "Beschriftung der Achse.";
                IntervalDescription = "Legt den Abstand der Label auf der Achse fest.";
                AutoModeDescription = "Der Abstand der Label auf der Achse wird automatisch bestimmt.";
                LogarithmicDescription = "Schaltet logarithmische Skala der Achse ein oder aus.";
                LogarithmicBaseDescription = "Bestimmt die Basis des Logarithmus der logarithmischen Skala.";
                MinLogarithmicValueDescription = "Legt den Minimum Wert der Achse fest.";
                GridDescription = "Schaltet das Gitter der Achse ein oder aus.";
            } else {
                ReferenceDescription = "Paste the selected variable as axis reference.";
                TitleDescription = "Axis title.";
                IntervalDescription  = "Sets the gap after which the labels or grids will repeat in this axis.";
                AutoModeDescription  = "The gap after which the labels or grids will repeat is set automatically.";
                LogarithmicDescription = "Sets whether the Axis scale is Logarithmic or not.";
                LogarithmicBaseDescription = "Sets the base of the logarithm for logarithmic axis.";
                MinLogarithmicValueDescription = "Sets the minimum limit for the axis.";
                GridDescription = "Enable or disable the axis grid.";
            }
            ReferenceToolTip.Title = ReferenceTitle;
            ReferenceToolTip.Description = ReferenceDescription;

            TitleToolTip.Title = TitleTitle;
            TitleToolTip.Description = TitleDescription;

            IntervalToolTip.Title = IntervalTitle;
            IntervalToolTip.Description = IntervalDescription;

            AutoModeToolTip.Title = AutoModeTitle;
            AutoModeToolTip.Description = AutoModeDescription;

            LogarithmicToolTip.Title = LogarithmicTitle;
            LogarithmicToolTip.Description = LogarithmicDescription;

            LogarithmicBaseToolTip.Title = LogarithmicBaseTitle;
            LogarithmicBaseToolTip.Description = LogarithmicBaseDescription;

            MinLogarithmicValueToolTip.Title = MinLogarithmicValueTitle;
            MinLogarithmicValueToolTip.Description = MinLogarithmicValueDescription;

            GridToolTip.Title = GridTitle;
            GridToolTip.Description = GridDescription;
        }

        /// <summary>
        /// Right-clicking the panel asks for help under the key "ChartAxisXPanel".
        /// </summary>
        private void ChartAxisStackPanel_MouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            Tools.OnRightMouseHelpClick(sender, new RightMouseHelpClickEventArg { Help = "ChartAxisXPanel" });
        }
    }
}
