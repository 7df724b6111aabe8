/*
 * Carries a single reference string for an X-axis reference paste.
 */
namespace TelvoVio
{
    public class ChartAxisXReferencePasteEventArgs
    {
        public string Reference { get; set; }
    }
}
