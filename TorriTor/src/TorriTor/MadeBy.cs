namespace TorriTor
{
    /// <summary>
    /// The the thing the connection is being performed with
    /// </summary>
    public enum MadeBy
    {
        /// <summary>Internal State.  Also use this enum if no devices are found.</summary>
        None,

        /// <summary>An Jalrobex Electronics Device was found on a communication port.</summary>
        Jalrobex,

        /// <summary>A Starlight Xpress Filter Wheel was found on a communication port.</summary>
        Starlight,

        /// <summary>An Jalrobex Hub was found on a port, but no Focuser of HC module was found.</summary>
        HubOnly
    }
}
