/*
 * Carries a chart's Y-axis settings between the chart and its editor, including interlace and Y
 * format.
 */
namespace TelvoVio {
	public class ChartAxisYEventArgs {
		public string Title { get; set; }

		public string EscReference { get; set; }

		public bool Logarithmic { get; set; }

		public double LogBase { get; set; }

		public double Interval { get; set; }

		public string YFormat { get; set; }

		public double MinimumValue { get; set; }

		public bool GridEnabled { get; set; }

		public int Interlace { get; set; }
	}
}
