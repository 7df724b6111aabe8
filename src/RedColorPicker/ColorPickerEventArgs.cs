/*
 * Event payload: the reported colour, and for Open, the supplied picker.
 */
using System.Windows.Media;

namespace RedColorPicker
{
    public class ColorPickerEventArgs
    {
        public Color color { get; set; }
        public ColorPicker Picker { get; set; }
    }

}
