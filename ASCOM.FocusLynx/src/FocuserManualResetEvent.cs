using FocusLynx.DataTypes;
using System.Threading;

namespace ASCOM.FocusLynx
{
    /// <summary>
    /// A manual-reset wait handle tagged with the acknowledgement kind it waits for. A caller that
    /// gives up marks it with SetTimeoutOccurred, and the communicator then skips it.
    /// </summary>
    public class FocuserManualResetEvent : EventWaitHandle
    {
        private bool timeoutOccurred;
        /// <summary>
        /// The kind defaults to M, but the constructor always replaces it.
        /// </summary>
        private CmdResponseOptions command = CmdResponseOptions.M;

        // construct the object with initial state = false
        public FocuserManualResetEvent(CmdResponseOptions cmd)
            : base(false, EventResetMode.ManualReset)
        {
            command = cmd;
        }

        public void SetTimeoutOccurred()
        {
            timeoutOccurred = true;
        }

        public bool TimeoutOccurred
        {
            get { return timeoutOccurred; }
        }

        public CmdResponseOptions Command
        {
            get { return command; }
        }


    }
}
