using System;
using System.Net;
using System.Threading;
using Xunit;

namespace FocusLynx.Tests
{
    /// <summary>The hub stand-in, listening on 127.0.0.1:9760 and :9761 for one test class.</summary>
    public class StandInFixture : IDisposable
    {
        public readonly HubStandIn.Hub Device = new HubStandIn.Hub();

        public StandInFixture()
        {
            Device.Start(IPAddress.Loopback, 9760, 9761);
        }

        public void Dispose()
        {
            Device.Stop();
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 8000)
        {
            // Polls every 50 ms until the condition holds or the time runs out; the default 8000
            // ms allows 160 sleeps, then the last check fails the test if the condition is still
            // false.
            for (int waited = 0; waited < milliseconds && !condition(); waited += 50)
                Thread.Sleep(50);
            Assert.True(condition());
        }
    }
}

namespace FocusLynx.Tests
{
    using System.IO;
    using ASCOM.FocusLynx;

    /// <summary>Points the driver's shared hub at the stand-in, with a profile file of the tests' own.</summary>
    public static class DriverHub
    {
        static DriverHub()
        {
            // Runs once before DriverHub is first used, sending profile reads and writes to a new
            // temp file for each run.
            ASCOM.Utilities.Profile.FilePath = Path.Combine(Path.GetTempPath(), "FocusLynxTests-" + Guid.NewGuid() + ".profile");
        }

        public static TorriTor.HubRev3 UseStandIn()
        {
            SharedResources.ForceHubDisconnect();
            var hub = SharedResources.FocusLynxHub;
            hub.ConnectionMethod = TorriTor.ConnectionMethods.WiredEthernet;
            hub.IPAddr = "127.0.0.1";
            return hub;
        }
    }
}
