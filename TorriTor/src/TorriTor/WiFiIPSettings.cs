using System;
using System.Collections.Generic;
using System.Net;
using ASCOM.FocusLynx;

namespace TorriTor
{
    /// <summary>
    /// The Wi-Fi IP report (&lt;FHGETWIP&gt;): static address, subnet mask, gateway and whether
    /// DHCP is on ("1").
    /// </summary>
    public class WiFiIPSettings : IFocuserData
    {
        public IPAddress Address { get; private set; } = new IPAddress(0);
        public IPAddress SubnetMask { get; private set; } = new IPAddress(0);
        public IPAddress Gateway { get; private set; } = new IPAddress(0);
        public bool DHCPOn { get; private set; }
        public DateTime DataRevievedTime { get; set; } = DateTime.Now;

        internal WiFiIPSettings() { }

        internal WiFiIPSettings(List<string> data)
        {
            var parser = new DataParser(data);
            Address = IPAddress.Parse(parser.GetDataFromKey("IP Addr "));
            SubnetMask = IPAddress.Parse(parser.GetDataFromKey("Subnet  "));
            Gateway = IPAddress.Parse(parser.GetDataFromKey("Gateway "));
            DHCPOn = parser.GetDataFromKey("DHCP    ") == "1";
        }
    }

    /// <summary>
    /// The wired (hub) IP report (&lt;FHGETHIP&gt;), laid out as the Wi-Fi one.
    /// </summary>
    public class HubIPSettings : WiFiIPSettings
    {
        internal HubIPSettings() { }

        internal HubIPSettings(List<string> data) : base(data) { }
    }
}
