/*
 * Holds a chart's X-axis settings, such as title, logarithmic scaling with its base, interval,
 * label format and grid, as plain settable properties with no behaviour.
 */
namespace TelvoVio
{
    public class ChartAxisXEventArgs
    {
        public string Title { get; set; }
        public bool Logarithmic { get; set; }           //対数
        public double LogBase { get; set; }             //底
        public double Interval { get; set; }
        public string Format { get; set; }
        public double MinimumValue { get; set; }
        public bool GridEnabled { get; set; }

        public string EscReference { get; set; }
    }
}
