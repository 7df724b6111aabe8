/*
 * Carries the reference string filled in when pasting a Y-axis reference.
 */
namespace TelvoVio {
	public class ChartAxisYReferencePasteEventArgs {
		public string Reference { get; set; }
	}
}
