namespace FocusLynx.DataTypes
{
    /// <summary>
    /// Specifies the type of command response to search for in the data that was recieved from the focuser
    /// </summary>
    public enum CmdResponseOptions
    {
        /// <summary>Expect the resulting Set Response.  Generally speaking no response will ever actually be sent from the Focuser</summary>
        SET,

        /// <summary>Expectthe resulting Move Responsee</summary>
        M,

        /// <summary>Expect the halted response</summary>
        HALTED,

        /// <summary>Expect the Home response</summary>
        H,

        /// <summary>Expect the End of Data</summary>
        END
    }
}
