/*
 * Names the two languages, German and English, that a region can take.
 */
namespace WPF.Controls
{
    public enum Region
    {
        German,
        English
    }
}
