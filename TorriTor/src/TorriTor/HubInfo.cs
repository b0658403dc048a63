using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;

namespace TorriTor
{
    /// <summary>
    /// The hub info report. Lines are read by position, not by key, so their order is fixed; each
    /// line carries an 11-character tag that is skipped.
    /// </summary>
    internal class HubInfo : IFocuserData
    {
        internal Version HubFirmwareVersion { get; private set; } = new Version();
        internal bool IsInSleepMode { get; private set; }
        internal IPAddress WiredIPAddress { get; private set; } = new IPAddress(0);
        internal bool IsDHCPOn { get; private set; }
        internal bool WiFiModuleAttached { get; private set; }
        internal bool WiFiModuleConnected { get; private set; }
        internal Version WiFiFirmwareVersion { get; private set; } = new Version();
        internal bool WifiModFirmwareVersionOk { get; private set; }
        internal string WiFiNetworkSSID { get; private set; } = "";
        internal IPAddress WiFiIPAddress { get; private set; } = new IPAddress(0);
        internal string WiFiNetworkSecurityMode { get; private set; } = "";
        internal string WiFiNetworkSecurityKey { get; private set; } = "";
        internal int WiFiNetworkWepKeyIndex { get; private set; }
        public DateTime DataRevievedTime { get; set; } = DateTime.Now;

        internal HubInfo() { }

        internal HubInfo(List<string> data)
        {
            const int skipLen = 11;
            int line = 0;
            Func<string> next = () => data[line++].Substring(skipLen);

            HubFirmwareVersion = new Version(next());
            IsInSleepMode = next() == "1";
            WiredIPAddress = IPAddress.Parse(next());
            // Hubs older than 1.0.8 send no DHCP line; "1" on it means DHCP is on.
            if (HubFirmwareVersion >= new Version("1.0.8"))
                IsDHCPOn = next() == "1";
            WiFiModuleAttached = next() == "1";
            WiFiModuleConnected = next() == "1";
            // The Wi-Fi lines follow only when the module is connected.
            if (WiFiModuleConnected)
            {
                WiFiFirmwareVersion = new Version(next());
                WifiModFirmwareVersionOk = next() == "1";
                WiFiNetworkSSID = next();
                WiFiIPAddress = IPAddress.Parse(next());
                WiFiNetworkSecurityMode = next();
                WiFiNetworkSecurityKey = next();
                WiFiNetworkWepKeyIndex = Int32.Parse(next(), CultureInfo.InvariantCulture);
            }
        }
    }
}
