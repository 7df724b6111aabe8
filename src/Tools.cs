using System.Globalization;
using System.Text.RegularExpressions;

namespace TelvoVio
{
    /// <summary>
    /// Language, help and status of the panels and toolboxes: the host switches and listens here.
    /// Holds no member of a WPF type.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Language of the tool tips: "German" or English.
        /// </summary>
        public static string ToolTipRegion { get; set; } = "English";

        public delegate void ToolTipRegionChangedEventHandler(ToolTipRegionChangedEventArgs e);
        public static event ToolTipRegionChangedEventHandler ToolTipRegionChangeFinished;

        /// <summary>
        /// Keeps the language and tells every panel and toolbox.
        /// </summary>
        public static void OnToolTipRegionChangeFinished(ToolTipRegionChangedEventArgs e)
        {
            ToolTipRegion = e.Region;
            if (ToolTipRegionChangeFinished != null) ToolTipRegionChangeFinished(e);
        }

        public delegate void RightMouseHelpClickEventHandler(object sender, RightMouseHelpClickEventArg e);
        public static event RightMouseHelpClickEventHandler RightMouseHelpClick;

        public static void OnRightMouseHelpClick(object sender, RightMouseHelpClickEventArg e)
        {
            if (RightMouseHelpClick != null) RightMouseHelpClick(sender, e);
        }

        public delegate void StatusMessageEventHandler(string s);
        public static event StatusMessageEventHandler StatusMessageChanged;

        /// <summary>
        /// Hands a status text to the host.
        /// </summary>
        public static void StatusMessage(string s)
        {
            if (StatusMessageChanged != null) StatusMessageChanged(s);
        }

        /// <summary>
        /// Turns each \uXXXX escape into its character; all other text stays as it is.
        /// </summary>
        public static string AsciiToUnicode(string s)
        {
            return Regex.Replace(s, @"\\u([0-9a-fA-F]{4})", m => ((char)int.Parse(m.Groups[1].Value, NumberStyles.HexNumber)).ToString());
        }
    }

    public class ToolTipRegionChangedEventArgs
    {
        public string Region { get; set; }
    }

    public class RightMouseHelpClickEventArg
    {
        public string Help { get; set; }
    }
}
