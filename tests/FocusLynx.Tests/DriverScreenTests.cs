/*
 * Drives the driver's setup dialog, network configuration form, Wi-Fi scanner and static IP dialog
 * the way a user would. It then checks two things: what reached the device held by StandInFixture,
 * and what the shared HubRev3 kept. Dialogs opened through Action("SetupDialogNonStandard") are
 * answered by a FormHelper.WhenShown callback registered before the call, because the asserts
 * right after the call show that it returns only once the dialog has closed. Dispose forces a hub
 * disconnect after every test. The "Hub port" collection stops these tests from running at the
 * same time as the other classes that use the same device port.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ASCOM.FocusLynx;
using TorriTor;
using Xunit;
using static FocusLynx.Tests.FormHelper;
using DriverFocuser = ASCOM.DriverAccess.Focuser;

namespace FocusLynx.Tests
{
    /// <summary>The setup dialog and the Wi-Fi screens, against the hub stand-in.</summary>
    [Collection("Hub port")]
    public class DriverScreenTests : IClassFixture<StandInFixture>, IDisposable
    {
        /// <summary>
        /// The device model from the fixture; tests read its fields to see which settings and
        /// commands actually arrived.
        /// </summary>
        private readonly HubStandIn.Hub device;
        /// <summary>
        /// The HubRev3 the driver talks through, as returned by DriverHub.UseStandIn; tests read
        /// its connection method, connection state and IP reports directly.
        /// </summary>
        private readonly HubRev3 hub;
        /// <summary>
        /// Created by ProgID through ASCOM DriverAccess, so calls go through the same late-bound
        /// path a client program would use.
        /// </summary>
        private readonly DriverFocuser focuser1 = new DriverFocuser("ASCOM.FocusLynx.Focuser");

        public DriverScreenTests(StandInFixture standIn)
        {
            device = standIn.Device;
            hub = DriverHub.UseStandIn();
        }

        /// <summary>
        /// Runs after every test, even one that leaves focuser1 connected, so that the next test's
        /// Connected = true opens a fresh link.
        /// </summary>
        public void Dispose()
        {
            SharedResources.ForceHubDisconnect();
        }

        [Fact]
        public void SetupChoosesTheConnectionThenSendsTypeAndNickname()
        {
            // Registered before the Action call, since that call does not return until the dialog
            // has been accepted.
            WhenShown<SetupDialogForm>(f =>
            {
                f.connectionMethodBox.SelectedItem = "Serial";
                f.AcceptButton.PerformClick();
            });
            focuser1.Action("SetupDialogNonStandard", "Steps");
            Assert.Equal(ConnectionMethods.Serial, hub.ConnectionMethod);
            // A new start builds the hub from the profile, with the serial communicator's own address.
            typeof(SharedResources).GetField("hub", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Reading FocusLynxHub after the hub field has been cleared builds a new hub from the
            // saved profile, and the next dialog is shown for that hub.
            var restarted = SharedResources.FocusLynxHub;
            string shownAddress = null;
            WhenShown<SetupDialogForm>(f =>
            {
                shownAddress = f.ipAddressBox.Text;
                f.connectionMethodBox.SelectedItem = "WiredEthernet";
                f.AcceptButton.PerformClick();
            });
            focuser1.Action("SetupDialogNonStandard", "Steps");
            Assert.Equal("127.0.0.1", shownAddress);
            Assert.Equal(ConnectionMethods.WiredEthernet, restarted.ConnectionMethod);
            // Connected before the third dialog, so that the device type and nickname it saves can
            // reach the device.
            focuser1.Connected = true;

            WhenShown<SetupDialogForm>(f =>
            {
                // The index is looked up by the "OB" designator in FocuserTypes, so the test does
                // not depend on the order of that list.
                f.deviceTypeBox.SelectedIndex = FocuserProfiles.FocuserTypes.FindIndex(t => t.Designator == "OB");
                f.nicknameBox.Text = "Main Scope";
                f.AcceptButton.PerformClick();
            });
            focuser1.Action("SetupDialogNonStandard", "Steps");
            // The nickname is polled because the driver's copy changes only when a later report
            // arrives; by the time it matches, the device type can be read once.
            StandInFixture.WaitFor(() => focuser1.Action("GetDeviceNickname", "") == "Main Scope");
            Assert.Equal("OB", focuser1.Action("GetDeviceType", ""));

            // Built directly with a new driver Focuser and FocuserNumber.ONE and never shown, so
            // Save can be called on an empty nickname. The refusal comes back as an
            // ApplicationException whose message mentions "at least one character".
            using (var setup = new SetupDialogForm(new ASCOM.FocusLynx.Focuser(), FocuserNumber.ONE))
            {
                setup.nicknameBox.Text = "";
                var refused = Assert.Throws<ApplicationException>(() => setup.Save());
                Assert.Contains("at least one character", refused.Message);
            }
        }

        [Fact]
        public void NetworkConfigShowsTheModuleAndAppliesOrWarns()
        {
            focuser1.Connected = true;
            using (var form = new NetworkConfigForm(focuser1))
            {
                form.Show();
                Assert.Equal("Connected and Functioning Properly", Field<Label>(form, "WiFiModStatus").Text);
                Assert.Equal("2.2.0", Field<Label>(form, "FirmwareVersion").Text);
                Assert.Equal(device.WiFiIP.Address, Field<Label>(form, "CurrentIPAddressLBL").Text);
                Assert.Equal("FocusLynx", Field<Label>(form, "CurrentNetworkNameLBL").Text);
                Assert.Equal("Open (No Security)", Field<Label>(form, "CurrentSecurityTypeLBL").Text);
                Assert.Equal("1", Field<Label>(form, "CurrentWEPIndexLBL").Text);

                Invoke(form, "buttonShow_MouseDown", null, null);
                Assert.Equal(device.SecurityKey, Field<Label>(form, "CurrentSecurityKeyLBL").Text);

                Field<ComboBox>(form, "TypeBox").SelectedIndex = 1;
                var warned = AnsweringMessageBoxes(() => Field<Button>(form, "ApplyButton").PerformClick());
                Assert.StartsWith("Input Not Complete: ", Assert.Single(warned));

                Field<TextBox>(form, "NameBox").Text = "Dome";
                Field<TextBox>(form, "KeyBox").Text = "passphrase1";
                var applied = AnsweringMessageBoxes(() => Field<Button>(form, "ApplyButton").PerformClick());
                Assert.StartsWith("Network Reconfiguring In Progress: ", Assert.Single(applied));
            }
            Assert.Equal("Dome", device.SSID);
            Assert.Equal("B", device.SecurityMode);
            Assert.Equal("passphrase1", device.SecurityKey);
            Assert.False(hub.IsHubConnected);

            focuser1.Connected = true;
            using (var form = new NetworkConfigForm(focuser1))
            {
                form.Show();
                AnsweringMessageBoxes(() => Field<Button>(form, "RestoreButton").PerformClick());
            }
            Assert.True(device.ResetToDefaults);
            Assert.Equal("FocusLynx", device.SSID);
        }

        [Fact]
        public void ScanningFillsNameAndSecurityType()
        {
            focuser1.Connected = true;
            using (var form = new NetworkConfigForm(focuser1))
            {
                form.Show();
                WhenShown<WiFiScannerForm>(scanner =>
                {
                    Assert.Equal(new[] { "Observatory", "Dome-Open", "Warm Room" }, scanner.networkList.Items.Cast<ListViewItem>().Select(i => i.Text));
                    scanner.networkList.Items[2].Selected = true;
                    scanner.AcceptButton.PerformClick();
                });
                Field<Button>(form, "buttonScan").PerformClick();
                Assert.Equal("Warm Room", Field<TextBox>(form, "NameBox").Text);
                Assert.Equal("WEP-40", Field<ComboBox>(form, "TypeBox").SelectedItem);
                Assert.True(Field<DomainUpDown>(form, "IndexBox").Enabled);
            }
        }

        [Fact]
        public void StaticIPDialogChangesTheNextWiFiIPReport()
        {
            focuser1.Connected = true;
            using (var dialog = new ASCOM.FocusLynx.WiFiIPSettings())
            {
                Assert.Equal(device.WiFiIP.Address, dialog.addressBox.Text);
                dialog.addressBox.Text = "192.168.7.20";
                dialog.maskBox.Text = "255.255.254.0";
                dialog.gatewayBox.Text = "192.168.7.1";
                dialog.dhcpBox.Checked = false;
                dialog.Apply();
            }
            focuser1.Connected = false;
            focuser1.Connected = true;
            Assert.Equal("192.168.7.20", hub.LastWiFiIPSettings.Address.ToString());
            Assert.Equal("255.255.254.0", hub.LastWiFiIPSettings.SubnetMask.ToString());
            Assert.Equal("192.168.7.1", hub.LastWiFiIPSettings.Gateway.ToString());
            Assert.False(hub.LastWiFiIPSettings.DHCPOn);
        }
    }
}
