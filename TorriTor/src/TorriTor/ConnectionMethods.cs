namespace TorriTor
{
    /// <summary>
    /// Connection method to use to connect to a focuser
    /// </summary>
    public enum ConnectionMethods
    {
        /// <summary>Serial Connection</summary>
        Serial,

        /// <summary>Ethernet through slave port</summary>
        WiredEthernet,

        /// <summary>WiFi via temporary login</summary>
        WiFi,
    }
}
