using System;

namespace TorriTor
{
    /// <summary>
    /// DataRevievedTime keeps its spelling here, so implementers must match it exactly.
    /// </summary>
    internal interface IFocuserData
    {
        /// <summary>
        /// Stores the date that the data was recieved 
        /// </summary>
        DateTime DataRevievedTime { get; set; }
    }
}
