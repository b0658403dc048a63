namespace TorriTor
{
    /// <summary>
    /// The focuser number to use in a hub
    /// </summary>
    public enum FocuserNumber
    {
        /// <summary>Focuser 1</summary>
        ONE,

        /// <summary>Focuser 2</summary>
        TWO
    } ;
}
