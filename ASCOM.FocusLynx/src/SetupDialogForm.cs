/*
 * Builds, in code, a dialog that edits the shared hub's connection method, COM port and IP
 * address, and one focuser's device type and nickname. The constructor fills each control from the
 * hub and the device. OK runs Save, which writes the connection fields only while the hub is
 * closed and the device fields only while it is open, then waits for the device to report its
 * configuration again. An exception from Save is shown in a message box and leaves the dialog
 * open. A further button opens the network configuration form for the same driver.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorriTor;

namespace ASCOM.FocusLynx
{
    /// <summary>
    /// The driver's setup dialog: how the hub is reached (kept in the profile through the hub),
    /// and this focuser's device type and nickname, sent to the device when it is connected.
    /// </summary>
    public class SetupDialogForm : Form
    {
        /// <summary>
        /// Kept only to hand on to NetworkConfigForm; the dialog itself reads and writes through
        /// the hub.
        /// </summary>
        private readonly Focuser driver;
        /// <summary>
        /// Fixed at construction to focuser 1 or 2 of the shared hub; Save sends its changes to
        /// this device.
        /// </summary>
        private readonly TorriTor.Focuser device;
        internal readonly ComboBox connectionMethodBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        internal readonly TextBox comPortBox = new TextBox { Width = 200 };
        internal readonly TextBox ipAddressBox = new TextBox { Width = 200 };
        internal readonly ComboBox deviceTypeBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        internal readonly TextBox nicknameBox = new TextBox { Width = 200 };

        public SetupDialogForm(Focuser driver, FocuserNumber number)
        {
            this.driver = driver;
            var hub = SharedResources.FocusLynxHub;
            device = number == FocuserNumber.ONE ? hub.Focuser1 : hub.Focuser2;

            Text = "FocusLynx Setup - Focuser " + (number == FocuserNumber.ONE ? "1" : "2");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            connectionMethodBox.Items.AddRange(Enum.GetNames(typeof(ConnectionMethods)));
            // The enum name matches one of the items added just above, so the current connection
            // method starts selected.
            connectionMethodBox.SelectedItem = hub.ConnectionMethod.ToString();
            comPortBox.Text = hub.COMPortName;
            // The stored address HubRev3 connects with, or its default; under Serial the communicator holds its own.
            ipAddressBox.Text = hub.SettingsStorage.GetSetting("IP Address") ?? "192.168.1.100";
            // Each entry is "designator - description" in the same order as FocuserTypes, so an
            // index in the box is also an index into that list.
            deviceTypeBox.Items.AddRange(FocuserProfiles.FocuserTypes.Select(t => t.Designator + " - " + t.Description).ToArray());
            // FindIndex gives -1 when the device reports a type not in the list, which leaves
            // nothing selected; Save then keeps the device's current type.
            deviceTypeBox.SelectedIndex = FocuserProfiles.FocuserTypes.FindIndex(t => t.Designator == device.Config.DeviceType);
            nicknameBox.Text = device.Config.Nickname;

            var networkButton = new Button { Text = "Wi-Fi Settings...", AutoSize = true };
            // The network form is disposed by the using block when its modal loop ends.
            networkButton.Click += (s, e) => { using (var f = new NetworkConfigForm(this.driver)) f.ShowDialog(); };
            var okButton = new Button { Text = "OK" };
            okButton.Click += OkButton_Click;
            // DialogResult on Cancel closes the dialog without running Save.
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // Two columns, so each AddRow call fills one row with label then control; the network
            // button and the OK/Cancel panel added afterwards share the last row.
            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            AddRow(layout, "Connection method", connectionMethodBox);
            AddRow(layout, "COM port", comPortBox);
            AddRow(layout, "IP address", ipAddressBox);
            AddRow(layout, "Device type", deviceTypeBox);
            AddRow(layout, "Nickname", nicknameBox);
            layout.Controls.Add(networkButton);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            layout.Controls.Add(buttons);
            Controls.Add(layout);
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
                // Set only once Save has returned, so a failure keeps the dialog open with the
                // user's entries.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FocusLynx Setup");
            }
        }

        /// <summary>
        /// Connection settings can only change while the hub is closed; the device type and
        /// nickname only while it is open.
        /// </summary>
        internal void Save()
        {
            var hub = SharedResources.FocusLynxHub;
            // The connection method is written whether the hub is open or closed.
            hub.ConnectionMethod = (ConnectionMethods)Enum.Parse(typeof(ConnectionMethods), (string)connectionMethodBox.SelectedItem);
            // While the hub is closed, the port and address are stored for the next connect and
            // the device fields are left unsent, as there is no open link to send them on.
            if (!hub.IsHubConnected)
            {
                hub.COMPortName = comPortBox.Text;
                hub.IPAddr = ipAddressBox.Text;
                return;
            }
            // A negative index means nothing is selected; falling back to the current type means
            // no type command is sent.
            var newType = deviceTypeBox.SelectedIndex >= 0 ? FocuserProfiles.FocuserTypes[deviceTypeBox.SelectedIndex].Designator : device.Config.DeviceType;
            // Commands go out only for fields that changed.
            if (newType != device.Config.DeviceType)
                device.SetDeviceType(newType);
            if (nicknameBox.Text != device.Config.Nickname)
                device.SetNickname(nicknameBox.Text);
            // The caller reads the new type and nickname back as soon as the dialog closes.
            device.configReceivedEvent.Reset();
            // Because the event was reset first, only a configuration that arrives after this
            // request can end the wait below.
            device.RefreshConfigNow();
            // Waits at most twice CMD_RESPONSE_TIMEOUT; the result of WaitOne is ignored, so Save
            // returns whether or not a reply arrives.
            device.configReceivedEvent.WaitOne(2 * HubRev3.CMD_RESPONSE_TIMEOUT);
        }
    }
}
