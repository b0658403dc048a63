using System;

namespace TorriTor
{
    /// <summary>
    /// One network found by the Wi-Fi module's scan, with the scan-wide counters.
    /// </summary>
    public class WiFiScanResult
    {
        public int CurrentNetworkIndex { get; protected set; }
        public int ScanID { get; protected set; }
        public int FoundNetworkCount { get; protected set; }
        public string IndexedNetworkSSID { get; protected set; } = "";
        public int IndexedNetworkSecurityMode { get; protected set; }
        public int IndexedNetworkType { get; protected set; }
        public int IndexedNetworkSignalStrengh { get; protected set; }
        public DateTime DataRevievedTime { get; set; }
    }
}
