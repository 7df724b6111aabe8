/*
 * Checks that Version.OnVersionChanged keeps the declared edition in static state and passes the
 * same arguments to a subscribed handler; the second call expects a shareware declaration to clear
 * IsFreeware.
 */
using WPF.Controls;
using Xunit;

namespace TelvoVio.Tests
{
    public class VersionTests
    {
        [Fact]
        public void DeclaredVersionIsKeptAndReachesEveryControl()
        {
            Version.VersionChangedEventArgs told = null;
            Version.VersionChangedEventHandler control = (s, e) => told = e;
            Version.VersionChanged += control;
            try
            {
                Version.OnVersionChanged(null, new Version.VersionChangedEventArgs { IsFreeware = true });
                Assert.True(Version.IsFreeware);
                Assert.True(told.IsFreeware);
                Assert.False(told.IsShareware);

                Version.OnVersionChanged(null, new Version.VersionChangedEventArgs { IsShareware = true });
                Assert.False(Version.IsFreeware);
                Assert.True(told.IsShareware);
            }
            finally
            {
                // Unsubscribing in finally keeps the handler off the static event even when an
                // assertion fails.
                Version.VersionChanged -= control;
            }
        }
    }
}
