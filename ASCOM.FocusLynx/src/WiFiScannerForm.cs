/*
 * Lists the networks found by a Wi-Fi scan on the hub, running the scan as the form loads. Scan
 * starts the scan, then for each network advances the hub's buffer, asks for the buffered entry
 * and polls ScanLocked until the reply arrives or a timeout passes. The count carried by each
 * reply sets how many networks are read. Each result is stored in networks at the same index as
 * its row in the ListView, which SelectedNetwork relies on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ASCOM.DeviceInterface;
using TorriTor;

namespace ASCOM.FocusLynx
{
    /// <summary>
    /// Runs a Wi-Fi scan on the hub, lists the networks found and returns the chosen one as
    /// SelectedNetwork.
    /// </summary>
    public class WiFiScannerForm : Form
    {
        private readonly IFocuserV2 focuser;
        internal readonly ListView networkList = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, Dock = DockStyle.Fill };
        /// <summary>
        /// Parallel to networkList.Items: row i shows networks[i].
        /// </summary>
        private readonly List<WiFiScanResult> networks = new List<WiFiScanResult>();

        public WiFiScannerForm(IFocuserV2 focuser)
        {
            this.focuser = focuser;
            Text = "Wi-Fi Scanner";
            StartPosition = FormStartPosition.CenterScreen;
            Width = 420;
            Height = 300;
            networkList.Columns.Add("Network", 200);
            networkList.Columns.Add("Security", 80);
            networkList.Columns.Add("Signal", 80);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(networkList);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // Load runs on the UI thread, so the form does not respond until every network has
            // been read or the wait times out.
            Load += (s, e) => Scan();
        }

        /// <summary>The network chosen in the list, or null.</summary>
        public WiFiScanResult SelectedNetwork
        {
            // The list allows a single selection, so only the first selected index is used.
            get { return networkList.SelectedIndices.Count == 0 ? null : networks[networkList.SelectedIndices[0]]; }
        }

        /// <summary>
        /// Starts a scan, then loads each network found into the hub's buffer and reads it back.
        /// </summary>
        internal void Scan()
        {
            var hub = SharedResources.FocusLynxHub;
            networks.Clear();
            networkList.Items.Clear();
            hub.PerformWiFiScan();
            // Starts at 1 so the loop reads at least one entry; the real total is known only after
            // the first reply.
            int count = 1;
            for (int i = 0; i < count; i++)
            {
                hub.AdvanceNetworkBuffer();
                hub.GetTheBufferedNetwork();
                var watch = Stopwatch.StartNew();
                // Polls every 25 ms and gives up after twice CMD_RESPONSE_TIMEOUT for each
                // network, throwing TimeoutException out of Scan.
                while (hub.ScanLocked)
                {
                    if (watch.ElapsedMilliseconds > HubRev3.CMD_RESPONSE_TIMEOUT * 2)
                        throw new TimeoutException("Timed out waiting for the scanned network.");
                    Thread.Sleep(25);
                }
                var network = hub.LastWiFiScanResult;
                // Each reply resets the loop bound; a reply reporting 3 runs the loop for i = 0, 1
                // and 2.
                count = network.FoundNetworkCount;
                // When the hub finds no networks the loop ends with an empty list.
                if (count == 0)
                    break;
                networks.Add(network);
                networkList.Items.Add(new ListViewItem(new[] { network.IndexedNetworkSSID, network.IndexedNetworkSecurityMode.ToString(), network.IndexedNetworkSignalStrengh.ToString() }));
            }
            // Preselecting the first row lets OK return a network without a click.
            if (networkList.Items.Count > 0)
                networkList.Items[0].Selected = true;
        }
    }
}
