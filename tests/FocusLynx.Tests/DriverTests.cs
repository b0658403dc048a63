/*
 * Exercises the two ASCOM focuser drivers, created by ProgID, through their properties and Action
 * strings against the StandInFixture device. The tests compare what the driver reports with the
 * device's own fields. Both drivers share the one HubRev3 returned by DriverHub.UseStandIn, so the
 * hub link stays open while either driver still holds it. Errors raised inside the driver arrive
 * wrapped in TargetInvocationException, which is why the tests inspect InnerException. Changes
 * that take effect only after the device reports again are polled with WaitFor, and Dispose forces
 * a disconnect after each test.
 */
using System;
using System.Reflection;
using ASCOM.FocusLynx;
using ASCOM.Utilities;
using TorriTor;
using Xunit;
using DriverFocuser = ASCOM.DriverAccess.Focuser;

namespace FocusLynx.Tests
{
    /// <summary>The two drivers, created through the ASCOM host stand-in, against the hub stand-in.</summary>
    [Collection("Hub port")]
    public class DriverTests : IClassFixture<StandInFixture>, IDisposable
    {
        private readonly HubStandIn.Hub device;
        private readonly HubRev3 hub;
        /// <summary>
        /// focuser1 is checked against device.Focusers[0] and hub.Focuser1; focuser2 is the second
        /// focuser on the same hub.
        /// </summary>
        private readonly DriverFocuser focuser1 = new DriverFocuser("ASCOM.FocusLynx.Focuser");
        private readonly DriverFocuser focuser2 = new DriverFocuser("ASCOM.FocusLynx2.Focuser");

        public DriverTests(StandInFixture standIn)
        {
            device = standIn.Device;
            hub = DriverHub.UseStandIn();
        }

        public void Dispose()
        {
            SharedResources.ForceHubDisconnect();
        }

        /// <summary>
        /// Delegates to the fixture's polling, so these tests wait the same way the other classes
        /// do.
        /// </summary>
        private static void WaitFor(Func<bool> condition) { StandInFixture.WaitFor(condition); }

        private DriverFocuser Connected1()
        {
            focuser1.Connected = true;
            return focuser1;
        }

        [Fact]
        public void OneHubConnectionServesBothFocusers()
        {
            // Connected and Link both set and read one connection state: each is set on one driver
            // and read back through the other name at 203.
            focuser1.Connected = true;
            focuser2.Link = true;
            Assert.True(focuser1.Link && focuser2.Connected);
            Assert.Equal("Focuser 2", focuser2.Action("GetDeviceNickname", ""));

            // Disconnecting focuser1 leaves the hub open because focuser2 still uses it; the hub
            // closes only once focuser2 lets go at 211.
            focuser1.Connected = false;
            Assert.False(focuser1.Connected);
            Assert.True(hub.IsHubConnected);
            Assert.Equal("FA", focuser2.Action("GetDeviceType", ""));

            focuser2.Link = false;
            Assert.False(hub.IsHubConnected);
        }

        [Fact]
        public void StateAndGetActionsReadTheDevice()
        {
            var f = Connected1();
            Assert.Equal(device.Focusers[0].Position, f.Position);
            Assert.False(f.IsMoving);
            Assert.Equal(125440, f.MaxStep);
            Assert.Equal(2.159, f.StepSize, 6);
            Assert.Equal(21.5, f.Temperature);
            Assert.True(f.TempCompAvailable);
            Assert.Equal(device.Focusers[0].TempCompOn, f.TempComp);
            Assert.Equal("OA", f.Action("GetDeviceType", ""));
            Assert.Equal("Focuser 1", f.Action("GetDeviceNickname", ""));
            Assert.Equal(new Version("2.2.4.0"), new Version(f.Action("GetFirmwareVersion", "") + ".0"));
            Assert.Equal("WiredEthernet", f.Action("GetConnectionType", ""));
            Assert.False(Convert.ToBoolean(f.Action("GetIsHoming", "")));
            Assert.Equal(device.Focusers[0].IsHomed, Convert.ToBoolean(f.Action("GetIsHomed", "")));
            Assert.False(Convert.ToBoolean(f.Action("IsKeyPadConnected", "")));
            Assert.Equal(device.Focusers[0].TempCompMode, f.Action("GetSelectedTempCompMode", ""));
            Assert.Equal("2.2.0", f.Action("GetWiFiFirmware", ""));
            Assert.Equal(device.WiFiIP.Address, f.Action("GetWiFiIPAddress", ""));
            Assert.Equal(device.SSID, f.Action("GetWiFiNetworkName", ""));
            Assert.Equal(device.SecurityMode, f.Action("GetWiFiSecurityType", ""));
            Assert.Equal(device.SecurityKey, f.Action("GetWiFiSecurityKey", ""));
            // The driver reports the index one higher than the device stores it: a stored 0 reads
            // as "1". The reverse appears at 296, where "4" is stored as 3.
            Assert.Equal((device.WepKeyIndex + 1).ToString(), f.Action("GetWiFiWEPIndex", ""));
            Assert.False(focuser2.TempCompAvailable);

            // Action names the driver does not know are refused with a message that names the
            // action.
            var unknown = Assert.Throws<TargetInvocationException>(() => f.Action("Launch", ""));
            Assert.Contains("Launch", unknown.InnerException.Message);
        }

        [Fact]
        public void MovesAndTheirLimit()
        {
            var f = Connected1();
            f.Move(2000);
            WaitFor(() => f.Position == 2000);
            // A move to MaxStep lasts long enough for IsMoving to be seen before Halt stops it.
            f.Move(f.MaxStep);
            WaitFor(() => f.IsMoving);
            f.Halt();
            WaitFor(() => !f.IsMoving);
            // CenterDevice sets the device target to half of MaxStep, for example 125440 / 2 =
            // 62720.
            f.Action("CenterDevice", "");
            Assert.Equal(f.MaxStep / 2, device.Focusers[0].Target);
            f.Action("HomeDevice", "");
            WaitFor(() => Convert.ToBoolean(f.Action("GetIsHoming", "")));
            f.Halt();
            // The position is passed as six zero-padded digits, so "000777" ends as position 777.
            f.Action("SyncPosition", "000777");
            WaitFor(() => f.Position == 777);

            // One step past MaxStep is refused, with a message containing "cannot move beyond".
            var beyond = Assert.Throws<TargetInvocationException>(() => f.Move(f.MaxStep + 1));
            Assert.Contains("cannot move beyond", beyond.InnerException.Message);
        }

        [Fact]
        public void TemperatureCompensationActions()
        {
            var f = Connected1();
            f.TempComp = true;
            // Per-mode settings are passed as "mode|value". The same value without the bar, at
            // 285, is refused with an ApplicationException.
            f.Action("SetTempCompMode", "B");
            f.Action("SetTempCoeffValue", "B|-42");
            f.Action("SetTempCompIntercept", "B|120");
            f.Action("SetTempCoeffName", "B|Refractor");
            // Asks for a fresh report so that the WaitFor below can see the new mode and the
            // compensation state.
            f.Action("RefreshConfigNow", "");
            WaitFor(() => f.TempComp && f.Action("GetSelectedTempCompMode", "") == "B");
            Assert.Equal(-42, hub.Focuser1.Config.TempCompB);
            // Intercepts are stored per mode letter, and mode B sits at index 1 of TempIntercepts.
            Assert.Equal(120, device.Focusers[0].TempIntercepts[1]);
            Assert.Equal("Refractor", hub.Focuser1.GetTempCoeffName('B'));
            f.TempComp = false;
            Assert.False(device.Focusers[0].TempCompOn);

            var malformed = Assert.Throws<TargetInvocationException>(() => f.Action("SetTempCoeffValue", "B-42"));
            Assert.IsType<ApplicationException>(malformed.InnerException);
        }

        [Fact]
        public void WiFiActionsReachTheDevice()
        {
            var f = Connected1();
            f.Action("SetWiFiNetworkName", "Roll-off Roof");
            f.Action("SetWiFiSecurityType", "E");
            f.Action("SetWiFiSecurityKey", "abcdefghijklm");
            f.Action("SetWiFiWEPIndex", "4");
            // The four settings reach the device by the time WiFiPushChanges returns, since they
            // are asserted without waiting.
            f.Action("WiFiPushChanges", "");
            Assert.Equal("Roll-off Roof", device.SSID);
            Assert.Equal("E", device.SecurityMode);
            Assert.Equal("abcdefghijklm", device.SecurityKey);
            Assert.Equal(3, device.WepKeyIndex);
            // The reset brings back the default network name on the device.
            f.Action("WiFiResetDefaults", "");
            Assert.Equal("FocusLynx", device.SSID);
        }

        [Fact]
        public void ConnectionSettingsSurviveARestart()
        {
            // Setting these properties writes them to the ASCOM profile at once. A new HubRev3
            // built over ProfileSettings therefore reads them back, and the raw profile value
            // under the driver's ProgID is "WiFi".
            hub.ConnectionMethod = ConnectionMethods.WiFi;
            hub.IPAddr = "127.0.0.3";
            var restarted = new HubRev3(new SharedResources.ProfileSettings());
            Assert.Equal(ConnectionMethods.WiFi, restarted.ConnectionMethod);
            Assert.Equal("127.0.0.3", restarted.IPAddr);
            Assert.Equal("WiFi", new Profile { DeviceType = "Focuser" }.GetValue("ASCOM.FocusLynx.Focuser", "ConnectionMethod", "", null));
        }

        [Fact]
        public void ConnectingToAMissingHubGivesAMessage()
        {
            hub.IPAddr = "127.0.0.2";
            var failure = Assert.Throws<TargetInvocationException>(() => focuser1.Connected = true);
            Assert.False(string.IsNullOrEmpty(failure.InnerException.Message));
            Assert.False(focuser1.Connected);
        }
    }
}
