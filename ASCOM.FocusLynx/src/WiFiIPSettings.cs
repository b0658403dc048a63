/*
 * Shows a fixed-size dialog, built in code and filled from the hub's last Wi-Fi IP report, that
 * sends a new address, subnet mask, gateway and DHCP flag to the hub. Apply parses all three text
 * boxes as IP addresses before calling the hub, so an invalid entry throws, is shown in a message
 * box, and nothing is sent. The dialog closes with OK only after the hub call returns.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace ASCOM.FocusLynx
{
    /// <summary>
    /// The static-IP dialog for the Wi-Fi module: shows the last Wi-Fi IP report and applies a new
    /// address, mask, gateway and DHCP setting.
    /// </summary>
    public class WiFiIPSettings : Form
    {
        internal readonly TextBox addressBox = new TextBox { Width = 160 };
        internal readonly TextBox maskBox = new TextBox { Width = 160 };
        internal readonly TextBox gatewayBox = new TextBox { Width = 160 };
        internal readonly CheckBox dhcpBox = new CheckBox { Text = "DHCP on", AutoSize = true };

        public WiFiIPSettings()
        {
            Text = "Wi-Fi IP Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // Uses whatever report the hub holds already; the dialog does not ask the hub for a
            // fresh one.
            var report = SharedResources.FocusLynxHub.LastWiFiIPSettings;
            addressBox.Text = report.Address.ToString();
            maskBox.Text = report.SubnetMask.ToString();
            gatewayBox.Text = report.Gateway.ToString();
            dhcpBox.Checked = report.DHCPOn;

            var applyButton = new Button { Text = "Apply" };
            applyButton.Click += ApplyButton_Click;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            AcceptButton = applyButton;
            CancelButton = cancelButton;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = "IP address", AutoSize = true });
            layout.Controls.Add(addressBox);
            layout.Controls.Add(new Label { Text = "Subnet mask", AutoSize = true });
            layout.Controls.Add(maskBox);
            layout.Controls.Add(new Label { Text = "Gateway", AutoSize = true });
            layout.Controls.Add(gatewayBox);
            layout.Controls.Add(dhcpBox);
            // An empty label fills the cell beside the checkbox, so Apply and Cancel start a new
            // row.
            layout.Controls.Add(new Label());
            layout.Controls.Add(applyButton);
            layout.Controls.Add(cancelButton);
            Controls.Add(layout);
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            try
            {
                Apply();
                DialogResult = DialogResult.OK;
                // Reached only when Apply did not throw, so a failed entry leaves the dialog open
                // for correction.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Wi-Fi IP Settings");
            }
        }

        internal void Apply()
        {
            // All three Parse calls are evaluated as arguments first, so malformed text throws
            // FormatException and ConfigureWiFiIPSettings is never called.
            SharedResources.FocusLynxHub.ConfigureWiFiIPSettings(IPAddress.Parse(addressBox.Text), IPAddress.Parse(maskBox.Text), IPAddress.Parse(gatewayBox.Text), dhcpBox.Checked);
        }
    }
}
