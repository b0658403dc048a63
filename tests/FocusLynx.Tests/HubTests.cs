using System;
using System.Net;
using CrossCOM.Utilities;
using TorriTor;
using Xunit;

namespace FocusLynx.Tests
{
    /// <summary>HubRev3 and its focusers against the hub stand-in.</summary>
    [Collection("Hub port")]
    public class HubTests : IClassFixture<StandInFixture>, IDisposable
    {
        private readonly HubStandIn.Hub device;
        /// <summary>
        /// Kept as a field so that further hubs can be built over the same provider at 507 and 509
        /// and read back what the first hub saved.
        /// </summary>
        private readonly InternalDictionaySettings settings = new InternalDictionaySettings();
        private readonly HubRev3 hub;

        public HubTests(StandInFixture standIn)
        {
            device = standIn.Device;
            settings.SetSetting("ConnectionMethod", "WiredEthernet");
            settings.SetSetting("IP Address", "127.0.0.1");
            hub = new HubRev3(settings);
        }

        public void Dispose()
        {
            hub.DisconnectHub();
        }

        private static void WaitFor(Func<bool> condition) { StandInFixture.WaitFor(condition); }

        [Fact]
        public void ConnectReadsEveryReportAndDisconnectCloses()
        {
            // By the time connectHub returns true, every report has been read: the values below
            // are asserted without waiting.
            Assert.True(hub.connectHub());
            Assert.True(hub.IsHubConnected);
            Assert.Equal("Focuser 1", hub.Focuser1.Config.Nickname);
            Assert.Equal("FA", hub.Focuser2.Config.DeviceType);
            Assert.True(hub.Focuser1.Status.TempProbeAttached);
            // This is the same value that a "Temp(C)  = NP" line produces in ReplyHandlingTests.
            Assert.Equal(-274, hub.Focuser2.Status.CurrentTempC);
            // The step size is compared to six decimal places. ReplyHandlingTests shows how a
            // "StepSize = 21590" line becomes 2.159.
            Assert.Equal(2.159, hub.Focuser1.TempComp.stepsize, 6);
            Assert.Equal(new Version("2.2.4"), hub.FirmwareVersion);
            Assert.True(hub.WiFiModuleConnected);
            Assert.Equal(device.WiFiIP.Address, hub.LastWiFiIPSettings.Address.ToString());
            Assert.Equal(device.HubIP.Mask, hub.LastHubIPSettings.SubnetMask.ToString());

            hub.DisconnectHub();
            Assert.False(hub.IsHubConnected);
        }

        [Fact]
        public void ConnectingWhereNothingListensFailsAndStaysDisconnected()
        {
            hub.IPAddr = "127.0.0.2";
            // ThrowsAny is used because the test does not depend on which exception type a refused
            // connection produces.
            Assert.ThrowsAny<Exception>(() => hub.connectHub());
            Assert.False(hub.IsHubConnected);
        }

        [Fact]
        public void MovesHaltHomeAndCenter()
        {
            hub.connectHub();
            var f1 = hub.Focuser1;
            f1.MoveAbsolute(3000);
            WaitFor(() => f1.Status.CurrentPosSteps == 3000 && !f1.Status.IsMoving);

            // A move to MaxPosition lasts long enough for IsMoving to be seen, so Halt stops it
            // short of the limit.
            f1.MoveAbsolute(f1.Config.MaxPosition);
            WaitFor(() => f1.Status.IsMoving);
            f1.Halt();
            WaitFor(() => !f1.Status.IsMoving);
            Assert.True(f1.Status.CurrentPosSteps < f1.Config.MaxPosition);

            // Center is sent straight after Home, and the device's target ends at half of
            // MaxPosition.
            f1.Home();
            f1.Center();
            Assert.Equal(device.Focusers[0].MaxPosition / 2, device.Focusers[0].Target);

            // The command count is the same before and after, which shows that the out-of-range
            // move is refused inside HubRev3 before anything is sent.
            int sent = device.ReceivedCommands.Count;
            Assert.Throws<ApplicationException>(() => f1.MoveAbsolute(f1.Config.MaxPosition + 1));
            Assert.Equal(sent, device.ReceivedCommands.Count);
        }

        [Fact]
        public void SettingsSentToTheDeviceShowInTheNextReport()
        {
            hub.connectHub();
            var f2 = hub.Focuser2;
            // Refused nicknames: empty, 17 characters long, and one containing '<'. Below, a
            // coefficient of 10000 and mode 'F' are refused, while -9999 and mode 'C' are accepted
            // at 485.
            Assert.Throws<ApplicationException>(() => f2.SetNickname(""));
            Assert.Throws<ApplicationException>(() => f2.SetNickname("Seventeen chars!!"));
            Assert.Throws<ApplicationException>(() => f2.SetNickname("a<b"));
            Assert.Throws<ApplicationException>(() => f2.SetTempCoeffValue('A', 10000));
            Assert.Throws<ApplicationException>(() => f2.SetTempCoeffValue('F', 1));

            f2.SetNickname("Imager");
            f2.SetDeviceType("OB");
            f2.SetTempCompEnabled(true);
            f2.SetTempCompMode("C");
            f2.SetTempCoeffValue('C', -9999);
            f2.SetTempCompInterceptValue('C', -123);
            f2.SetStepSize(1.5);
            f2.SetCurrentPosition(4321);
            // Asks for fresh reports; the nickname and position are polled until they show the
            // values sent.
            f2.RefreshConfigNow();
            WaitFor(() => f2.Config.Nickname == "Imager" && f2.Status.CurrentPosSteps == 4321);
            Assert.Equal("OB", f2.Config.DeviceType);
            Assert.True(f2.Config.TempCompEnabled);
            Assert.Equal("C", f2.Config.TempCompMode);
            Assert.Equal(-9999, f2.Config.TempCompC);

            // The intercept and step size are checked only after reconnecting, which reads the
            // temperature-compensation report again.
            hub.DisconnectHub();
            hub.connectHub();
            Assert.Equal(-123, f2.TempComp.tempIntC);
            Assert.Equal(1.5, f2.TempComp.stepsize, 6);
        }

        [Fact]
        public void ConnectionSettingsAreKeptAndCannotChangeTheMethodWhileConnected()
        {
            hub.ConnectionMethod = ConnectionMethods.Serial;
            hub.COMPortName = "/dev/ttyS7";
            Assert.Equal("/dev/ttyS7", new HubRev3(settings).COMPortName);
            hub.ConnectionMethod = ConnectionMethods.WiFi;
            var again = new HubRev3(settings);
            Assert.Equal(ConnectionMethods.WiFi, again.ConnectionMethod);
            Assert.Equal("127.0.0.1", again.IPAddr);

            // Changing the method of a connected hub throws InvalidOperationException. The finally
            // block disconnects again because Dispose only disconnects hub.
            again.connectHub();
            try
            {
                Assert.Throws<InvalidOperationException>(() => again.ConnectionMethod = ConnectionMethods.WiredEthernet);
            }
            finally { again.DisconnectHub(); }
        }

        [Fact]
        public void WiFiSettingsScanAndIPSettingsReachTheDevice()
        {
            hub.connectHub();
            // A 33-character SSID and security mode "F" are refused with
            // ArgumentOutOfRangeException, while a 22-character SSID and mode "D" are accepted.
            Assert.Throws<ArgumentOutOfRangeException>(() => hub.SetWiFiNetworkSSID(new string('s', 33)));
            Assert.Throws<ArgumentOutOfRangeException>(() => hub.SetWiFiNetworkSecurityMode("F"));
            hub.SetWiFiNetworkSSID("Observatory Network 24");
            hub.SetWiFiNetworkSecurityMode("D");
            hub.SetWiFiNetworkSecurityKey("0123456789abcdef0123456789abcdef0123456789");
            hub.SetWiFiNetworkWepKeyIndex(3);
            hub.WiFiPushChanges();
            Assert.Equal("Observatory Network 24", device.SSID);
            Assert.Equal("D", device.SecurityMode);
            Assert.Equal("0123456789abcdef0123456789abcdef0123456789", device.SecurityKey);
            Assert.Equal(3, device.WepKeyIndex);

            // Scan results are read one network at a time: advance the buffer, ask for the
            // buffered network, then wait for ScanLocked to clear before reading
            // LastWiFiScanResult. Three rounds yield the three networks in the device's order.
            hub.PerformWiFiScan();
            var found = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 3; i++)
            {
                hub.AdvanceNetworkBuffer();
                hub.GetTheBufferedNetwork();
                WaitFor(() => !hub.ScanLocked);
                found.Add(hub.LastWiFiScanResult.IndexedNetworkSSID);
            }
            Assert.Equal(new[] { "Observatory", "Dome-Open", "Warm Room" }, found);

            // Both IP settings are read back only after reconnecting. The values sent before
            // WiFiResetDefaults still come back afterwards, while the network name returns to its
            // default.
            hub.ConfigureWiFiIPSettings(IPAddress.Parse("10.1.1.5"), IPAddress.Parse("255.255.0.0"), IPAddress.Parse("10.1.1.1"), false);
            hub.ConfigureHubIPSettings(IPAddress.Parse("10.1.1.6"), IPAddress.Parse("255.255.255.0"), IPAddress.Parse("10.1.1.2"), true);
            hub.WiFiResetDefaults();
            Assert.Equal("FocusLynx", device.SSID);
            hub.DisconnectHub();
            hub.connectHub();
            Assert.Equal("10.1.1.5", hub.LastWiFiIPSettings.Address.ToString());
            Assert.False(hub.LastWiFiIPSettings.DHCPOn);
            Assert.Equal("10.1.1.2", hub.LastHubIPSettings.Gateway.ToString());
            Assert.True(hub.LastHubIPSettings.DHCPOn);
        }
    }
}
