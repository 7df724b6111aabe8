/*
 * Holds a shared panel animation constant and the enums for pipe states, chart lighting, table
 * backgrounds and events, legend placement and header visibility.
 */
using System.Windows;

namespace TelvoVio
{
    public static class PanelTools
    {
        public const double panelAnimationSpeet = 180;
    }

    public enum PipeStatus
    {
        Down,
        Waiting,
        Connected,
        Send,
        WaitResponse,
        Read
    }

    public enum ChartLightingMode
    {
        /// <summary>
        /// Off is -1, so Default is 0 and is the enum's default value.
        /// </summary>
        Off = -1,
        Default,
        On,
    }

    public enum TableBackground { Transparent, White, Rows }

    public enum TableEventType { Header, Background }

    public enum LegendAlign { Left, Top, Right, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }

    public enum HeaderVisibility { None, Show, Auto }
}
