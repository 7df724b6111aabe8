using System.Windows.Media;

namespace TelvoVio
{
    public static class MediaDye
    {
        /// <summary>
        /// Foreground of a control that the freeware version disables.
        /// </summary>
        public static Brush DisabledForegroundBrush { get; } = Brushes.Gray;
    }
}
