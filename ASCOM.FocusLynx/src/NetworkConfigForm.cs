/*
 * Shows a FocusLynx hub's Wi-Fi state and sends new Wi-Fi settings to it, all through string
 * commands passed to the focuser's Action method. Load fills the display once. Shown then starts
 * the 500 ms ConnectionMonitor timer, whose ticks refresh it until the form closes or a tick
 * fails. The input boxes only warn about bad values when focus leaves them. ApplyButton_Click
 * checks for missing input, sends name, type, key and WEP index, pushes them, and forces a hub
 * disconnect. The Scan and Static IP buttons hide this form while their own dialog runs.
 */
using System;
using System.Windows.Forms;
using ASCOM.DeviceInterface;

namespace ASCOM.FocusLynx
{
    public partial class NetworkConfigForm : Form
    {
        /// <summary>
        /// Delegate type through which the timer tick runs UpdateWiFiInfo via Invoke.
        /// </summary>
        private delegate void formUpdater();
        /// <summary>
        /// Target of every Action command on this form; set once by the constructor and used from
        /// Load onward.
        /// </summary>
        private IFocuserV2 myFocuser;
        /// <summary>
        /// Placeholder written to the security-key label whenever the real key is not being
        /// revealed.
        /// </summary>
        private const string SecKeyObfuscate = "********";
     
        public NetworkConfigForm(IFocuserV2 foc)
        {
            // Controls must exist before Load runs UpdateWiFiInfo, which needs both them and
            // myFocuser.
            InitializeComponent();
            myFocuser = foc;
        }

        private void NetworkConfigForm_Load(object sender, EventArgs e)
        {
            // The type box starts on "Open (No Security)", which uses no WEP index, so the index
            // box stays off until a WEP type is committed.
            IndexBox.Enabled = false;
            UpdateWiFiInfo();
        }

        private void ConnectionMonitor_Tick(object sender, EventArgs e)
        {
            try
            {
                // A Windows Forms timer ticks on the UI thread, so Invoke here runs UpdateWiFiInfo
                // synchronously, and exceptions from it reach the catch below.
                this.Invoke(new formUpdater(UpdateWiFiInfo));
            }
            catch (Exception ex)
            {
                // Stopping the timer before rethrowing keeps a lost connection from raising the
                // same error every 500 ms.
                ConnectionMonitor.Enabled = false;
                throw new ApplicationException("Connection Error During Network Configuration", ex);
            }
        }

        private void UpdateWiFiInfo()
        {
            // Shared hub state picks between a full refresh and clearing every field with Apply
            // and Restore disabled.
            if (SharedResources.FocusLynxHub.IsHubConnected)
            {
                // Apply and Restore are re-enabled on each tick, so they come back by themselves
                // once the hub reconnects.
                FirmwareVersion.Text = myFocuser.Action("GetWiFiFirmware", "");
                ApplyButton.Enabled = true;
                RestoreButton.Enabled = true;
            
                // Checks run in priority order: attached, then firmware, then module link. Only
                // the first failure is shown in red bold.
                // A new font is made only when the style changes, not on every 500 ms refresh.
                if (!SharedResources.FocusLynxHub.WiFiModuleAttached){
                    WiFiModStatus.Text = "WiFi Module Not Attached";
                    WiFiModStatus.ForeColor = System.Drawing.Color.Red;
                    if (!WiFiModStatus.Font.Bold) WiFiModStatus.Font = new System.Drawing.Font(WiFiModStatus.Font, System.Drawing.FontStyle.Bold);
                }
                else if (!SharedResources.FocusLynxHub.FirmwareVersionOk){
                    WiFiModStatus.Text = "Incompatible Firmware Version";
                    WiFiModStatus.ForeColor = System.Drawing.Color.Red;
                    if (!WiFiModStatus.Font.Bold) WiFiModStatus.Font = new System.Drawing.Font(WiFiModStatus.Font, System.Drawing.FontStyle.Bold);
                }
                else if (!SharedResources.FocusLynxHub.WiFiModuleConnected){
                    WiFiModStatus.Text = "Communication Problem";
                    WiFiModStatus.ForeColor = System.Drawing.Color.Red;
                    if (!WiFiModStatus.Font.Bold) WiFiModStatus.Font = new System.Drawing.Font(WiFiModStatus.Font, System.Drawing.FontStyle.Bold);
                }
                else{
                    WiFiModStatus.Text = "Connected and Functioning Properly";
                    WiFiModStatus.ForeColor = System.Drawing.SystemColors.ControlText;
                    if (WiFiModStatus.Font.Bold) WiFiModStatus.Font = new System.Drawing.Font(WiFiModStatus.Font, System.Drawing.FontStyle.Regular);
                }

                // Each value is read from the hub with its own Action call on every tick.
                CurrentIPAddressLBL.Text = myFocuser.Action("GetWiFiIPAddress", "");
                CurrentNetworkNameLBL.Text = myFocuser.Action("GetWiFiNetworkName", "");
               
                // Codes A to E follow the order of TypeBox items and are the same letters
                // ApplyButton_Click sends. Each branch asks the hub again, so up to five queries
                // run per tick. An unknown code leaves the label's previous text.
                if (myFocuser.Action("GetWiFiSecurityType", "") == "A")
                {
                    CurrentSecurityTypeLBL.Text = "Open (No Security)";
                }
                else if (myFocuser.Action("GetWiFiSecurityType", "") == "B")
                {
                    CurrentSecurityTypeLBL.Text = "WPA With Passphrase";
                }
                else if (myFocuser.Action("GetWiFiSecurityType", "") == "C")
                {
                    CurrentSecurityTypeLBL.Text = "WPA With Key";
                }
                else if (myFocuser.Action("GetWiFiSecurityType", "") == "D")
                {
                    CurrentSecurityTypeLBL.Text = "WEP-40";
                }
                else if (myFocuser.Action("GetWiFiSecurityType", "") == "E")
                {
                    CurrentSecurityTypeLBL.Text = "WEP-104";
                }

                // Without this check, a tick during a held Show press would hide the key the
                // MouseDown handler just revealed.
                if (!buttonShow.IsMouseOverControl()) CurrentSecurityKeyLBL.Text = SecKeyObfuscate;

                CurrentWEPIndexLBL.Text = myFocuser.Action("GetWiFiWEPIndex", "");
            }

            else
            {
                ApplyButton.Enabled = false;
                RestoreButton.Enabled = false;
                // Only the text changes here, so a red bold style from an earlier fault remains on
                // "Disabled".
                WiFiModStatus.Text = "Disabled";
                CurrentIPAddressLBL.Text = "";
                CurrentNetworkNameLBL.Text = "";
                CurrentSecurityTypeLBL.Text = "";
                CurrentSecurityKeyLBL.Text = "";
                CurrentWEPIndexLBL.Text = "";
            }
        }

        private void NameBox_Leave(object sender, EventArgs e)
        {
            // Advisory only: the warning neither stops focus from leaving nor alters the text, so
            // a name of 33 or more characters can still reach ApplyButton_Click.
            if (NameBox.Text.Length < 1 || NameBox.Text.Length > 32)
            {
                MessageBox.Show("The network name must contain between 1 and 32 characters.", "Name Length Out Of Range");
            }
        }

        private void TypeBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Runs only on a user selection or the explicit call in buttonScan_Click; item text is
            // compared, so renaming a TypeBox item changes this result.
            if (TypeBox.SelectedItem.ToString() == "WEP-40" || TypeBox.SelectedItem.ToString() == "WEP-104")
            {
                IndexBox.Enabled = true;
            }
            else
            {
                IndexBox.Enabled = false;
            }
        }

        private void IndexBox_Leave(object sender, EventArgs e)
        {
            // The text is compared, not the selection, so a typed value such as "5" is warned
            // about but kept; Apply sends SelectedItem instead.
            if (IndexBox.Text != "1" && IndexBox.Text != "2" && IndexBox.Text != "3" && IndexBox.Text != "4")
            {
                MessageBox.Show("You must input a number between 1 and 4.", "Index Out Of Range");
            }
        }

        private void KeyBox_Leave(object sender, EventArgs e)
        {
            // Required length depends on the chosen type, e.g. WEP-40 accepts 5 or 10 characters
            // and WEP-104 accepts 13 or 26. Open has no branch and no check, and content, such as
            // hex digits, is never checked.
            if (TypeBox.SelectedItem.ToString() == "WPA With Passphrase")
            {
                if (KeyBox.Text.Length < 8 || KeyBox.Text.Length > 63)
                {
                    MessageBox.Show("The passphrase must contain between 8 and 63 ASCII characters.", "Passphrase Length Out Of Range");
                }
            }
            else if (TypeBox.SelectedItem.ToString() == "WPA With Key")
            {
                if (KeyBox.Text.Length != 64)
                {
                    MessageBox.Show("The key must contain exactly 64 hexadecimal characters.", "Key Length Out Of Range");
                }
            }
            else if (TypeBox.SelectedItem.ToString() == "WEP-40")
            {
                if (KeyBox.Text.Length != 10 && KeyBox.Text.Length != 5)
                {
                    MessageBox.Show("The key must contain either exactly 5 ASCII characters or exactly 10 hexadecimal characters.", "Key Length Out Of Range");
                }
            }
            else if (TypeBox.SelectedItem.ToString() == "WEP-104")
            {
                if (KeyBox.Text.Length != 13 && KeyBox.Text.Length != 26)
                {
                    MessageBox.Show("The key must contain either exactly 13 ASCII characters or exactly 26 hexadecimal characters.", "Key Length Out Of Range");
                }
            }
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Only emptiness is checked here; the lengths that the Leave handlers warn about are
            // not checked again before sending.
            if (TypeBox.SelectedItem == null || NameBox.Text == "")
            {
                MessageBox.Show("You must input a Network Name and a Security Type before applying your changes.", "Input Not Complete");
            }
            else
            {
                if (TypeBox.SelectedItem.ToString() != "Open (No Security)" && KeyBox.Text == "")
                {
                    MessageBox.Show("If your wireless network has WPA or WEP security, you must input a Security Key before applying your changes.", "Key Not Found");
                }
                else
                {
                    try
                    {
                        myFocuser.Action("SetWiFiNetworkName", NameBox.Text);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    
                    // Same letter codes as read back in UpdateWiFiInfo; exactly one of these five
                    // tests matches a selected item.
                    if(TypeBox.SelectedItem.ToString() == "Open (No Security)")
                    {
                        myFocuser.Action("SetWiFiSecurityType", "A");
                    }
                    
                    if (TypeBox.SelectedItem.ToString() == "WPA With Passphrase")
                    {
                        myFocuser.Action("SetWiFiSecurityType", "B");
                    }
                    
                    if (TypeBox.SelectedItem.ToString() == "WPA With Key")
                    {
                        myFocuser.Action("SetWiFiSecurityType", "C");
                    }
                    
                    if (TypeBox.SelectedItem.ToString() == "WEP-40")
                    {
                        myFocuser.Action("SetWiFiSecurityType", "D");
                    }
                     
                    if (TypeBox.SelectedItem.ToString() == "WEP-104")
                    {
                        myFocuser.Action("SetWiFiSecurityType", "E");
                    }
                    
                    // Open networks send no key, so whatever the hub held before is not changed by
                    // this path.
                    if (TypeBox.SelectedItem.ToString() != "Open (No Security)") 
                    {
                        try
                        {
                            myFocuser.Action("SetWiFiSecurityKey", KeyBox.Text);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                    // IndexBox is enabled only while WEP-40 or WEP-104 is chosen. The index is sent
                    // here and pushed with the rest below. The early return leaves name, type and
                    // key already sent, but not pushed.
                    if (IndexBox.Enabled)
                    {
                        if (IndexBox.SelectedItem != null)
                        {
                            myFocuser.Action("SetWiFiWEPIndex", IndexBox.SelectedItem.ToString());
                        }
                        else
                        {
                            MessageBox.Show("You must input a WEP Index between 1 and 4.", "Invalid WEP Index");
                            return;
                        }
                    }

                    // Name, type, key and index are only staged by the commands above; this
                    // command makes the hub apply them.
                    myFocuser.Action("WiFiPushChanges", "");

                    try
                    {
                        // After the push the hub reconfigures, so the link is dropped here and the
                        // user reconnects through the setup dialog.
                        SharedResources.ForceHubDisconnect();
                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException("Error Disconnecting While Applying Changes", ex);
                    }

                    MessageBox.Show("Wi-Fi network information updated. Wait approximately 30 seconds for the focuser hub to reconfigure itself, then use the setup dialog to reconnect to the hub.", "Network Reconfiguring In Progress");
                    // FormClosing stops the timer, so no refresh runs against the disconnected
                    // hub.
                    this.Close();
                }
            }
        }

        /// <summary>
        /// A failed reset is shown and leaves the hub connected and the form open. After a reset
        /// the disconnect is attempted, and finally closes the form even when the disconnect throws.
        /// </summary>
        private void RestoreButton_Click(object sender, EventArgs e)
        {
            try
            {
                myFocuser.Action("WiFiResetDefaults", "");
                MessageBox.Show("Wi-Fi network information reset. If you wish to connect to the default Wi-Fi network, wait approximately 30 seconds for the focuser hub to reconfigure itself, then use the setup dialog to reconnect to the hub.", "Network Reset In Progress");    
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failure resetting the Wi-Fi network information. The exception follows:" + Environment.NewLine + ex.Message);
                return;
            }

            try
            {
                SharedResources.ForceHubDisconnect();
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Error Disconnecting While Resetting", ex);
            }
            finally
            {
                this.Close();
            }
        }

        private void CloseBTN_Click(object sender, EventArgs e)
        {
            // FormClosing disables the timer too, so both paths stop the refresh.
            ConnectionMonitor.Enabled = false;
            this.Close();
        }

        private void NetworkConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ConnectionMonitor.Enabled = false;
        }

        private void NetworkConfigForm_Shown(object sender, EventArgs e)
        {
           // The refresh starts only once the form is visible; Load has already filled it once.
           ConnectionMonitor.Enabled = true;
        }


        private void buttonScan_Click(object sender, EventArgs e)
        {
            // Checks run in order: module attached, then firmware version, and each failure
            // returns before anything is hidden.
            if (!SharedResources.FocusLynxHub.WiFiModuleAttached)
            {
                MessageBox.Show("The WiFi module must be attached in order to use the WiFi scanner.");
                return;
            }

            // Version comparison goes field by field, e.g. firmware 1.0.9 is below 1.1.0 and is
            // refused, while 1.1.0 and 1.2.0 pass.
            if (SharedResources.FocusLynxHub.WiFiFirmwareVersion < new Version("1.1.0"))
            {
                MessageBox.Show("Your WiFi module firmware does not support the scanner feature. Please contact Jalrobex Support (support@vendor.example) for assistance upgrading.");
                return;
            }

            // Set only when the user confirms a network, so the key box gets focus only after a
            // real selection.
            var updateKeyBox = false;
            
            try
            {
                // This form hides while the scanner is shown modally, and the finally block shows
                // it again even when the scanner throws.
                this.Hide();
                using (var scanner = new FocusLynx.WiFiScannerForm(this.myFocuser))
                {
                    if (scanner.ShowDialog() == DialogResult.OK)
                    {
                        updateKeyBox = true;
                        NameBox.Text = scanner.SelectedNetwork.IndexedNetworkSSID;
                        // Mode 0 selects Open, 1 selects WEP-40, and 5, 9 and 13 all select WPA
                        // With Passphrase; any other value leaves the type box unchanged.
                        switch (scanner.SelectedNetwork.IndexedNetworkSecurityMode) {
                            case 0:
                                TypeBox.SelectedIndex = 0; // No security/open
                                break;
                            case 1:
                                TypeBox.SelectedIndex = 3; // WEP-40
                                break;
                            case 5:
                            case 9:
                            case 13:
                                TypeBox.SelectedIndex = 1; // WPA-PW
                                break;
                        }
                        // Setting the index in code raises no SelectionChangeCommitted, so the WEP
                        // index box follows the new type here.
                        if (TypeBox.SelectedItem != null) TypeBox_SelectionChangeCommitted(TypeBox, EventArgs.Empty);
                        // The highlight marks the key as still to be entered; KeyBox_KeyDown
                        // clears it on the first key pressed.
                        KeyBox.BackColor = System.Drawing.Color.LightGoldenrodYellow;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failure running the WiFi scanner. The exception follows:" + Environment.NewLine + ex.Message);
            }
            finally
            {
                this.Show();
                if (updateKeyBox)
                {
                    KeyBox.Focus();
                }
            }
        }

        private void KeyBox_KeyDown(object sender, KeyEventArgs e)
        {
            KeyBox.BackColor = System.Drawing.SystemColors.Window;
        }

        private void buttonShow_MouseDown(object sender, MouseEventArgs e)
        {
            // The key is fetched from the hub only while the button is pressed; it is never kept
            // in a field.
            CurrentSecurityKeyLBL.Text = myFocuser.Action("GetWiFiSecurityKey", "");
        }

        private void buttonShow_MouseLeave(object sender, EventArgs e)
        {
            // Dragging off a held button raises no MouseUp here, so leaving must mask the key as
            // well.
            CurrentSecurityKeyLBL.Text = NetworkConfigForm.SecKeyObfuscate;
        }

        private void buttonShow_MouseUp(object sender, MouseEventArgs e)
        {
            CurrentSecurityKeyLBL.Text = NetworkConfigForm.SecKeyObfuscate;
        }

        private void connfigureWiFiStaticIPButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Needs the module attached and firmware 2.2.0 or newer, e.g. 2.1.9 fails and
                // lands in the catch with the message given below.
                if (SharedResources.FocusLynxHub.WiFiModuleAttached && SharedResources.FocusLynxHub.WiFiFirmwareVersion >= new Version("2.2.0"))
                {
                    using (var staticIPForm = new FocusLynx.WiFiIPSettings()) { 
                        // This form is hidden while the static IP dialog runs modally; after the
                        // dialog returns this form is closed.
                        this.Hide();
                        staticIPForm.ShowDialog();
                    } 
                } 
                else throw new Exception("The WiFi module must be installed and be a Generation 2 board in order to change the IP settings.");
                this.Close();
            }
            catch (Exception ex)
            {
                // Shows the attachment or firmware message, or any error raised by the static IP
                // dialog, and leaves this form open.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Show();
            }
        }
    }
}
