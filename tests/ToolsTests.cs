using TelvoVio;
using Xunit;

namespace TelvoVio.Tests
{
    // Tools raises static events: the tests that raise them stay in this one class, so they never run at once.
    public class ToolsTests
    {
        [Fact]
        public void LanguageSwitchIsKeptAndReachesEveryPanel()
        {
            string told = null;
            Tools.ToolTipRegionChangedEventHandler panel = e => told = e.Region;
            Tools.ToolTipRegionChangeFinished += panel;
            try
            {
                Tools.OnToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs { Region = "German" });
                Assert.Equal("German", told);
                Assert.Equal("German", Tools.ToolTipRegion);
            }
            finally
            {
                Tools.ToolTipRegionChangeFinished -= panel;
                // Raising again with English restores the static ToolTipRegion, because
                // OnToolTipRegionChangeFinished stores the region even when no handler is
                // attached; without this, later tests would see German.
                Tools.OnToolTipRegionChangeFinished(new ToolTipRegionChangedEventArgs { Region = "English" });
            }
        }

        [Fact]
        public void RightClickHandsTheHelpLinkToTheHost()
        {
            object from = null;
            string link = null;
            Tools.RightMouseHelpClickEventHandler host = (s, e) => { from = s; link = e.Help; };
            Tools.RightMouseHelpClick += host;
            try
            {
                var button = new object();
                Tools.OnRightMouseHelpClick(button, new RightMouseHelpClickEventArg { Help = "ChartAxisXPanel" });
                Assert.Same(button, from);
                Assert.Equal("ChartAxisXPanel", link);
            }
            finally
            {
                Tools.RightMouseHelpClick -= host;
            }
        }

        [Fact]
        public void StatusMessageReachesTheHost()
        {
            string status = null;
            Tools.StatusMessageEventHandler host = s => status = s;
            Tools.StatusMessageChanged += host;
            try
            {
                Tools.StatusMessage("Invalid interval value");
                Assert.Equal("Invalid interval value", status);
            }
            finally
            {
                Tools.StatusMessageChanged -= host;
            }
        }

        [Fact]
        public void AsciiToUnicodeDecodesOnlyWholeEscapes()
        {
            Assert.Equal("x[α + Β]", Tools.AsciiToUnicode("x[\\u03b1 + \\u0392]"));
            // A space between the backslash and the u breaks the pattern, so the text comes back
            // unchanged.
            Assert.Equal("Var_1 \\ u03b1", Tools.AsciiToUnicode("Var_1 \\ u03b1"));
            Assert.Equal("\\u03g1 \\u03", Tools.AsciiToUnicode("\\u03g1 \\u03"));
        }
    }
}
