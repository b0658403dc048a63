/*
 * A manual-reset wait handle, created unsignaled, that records which response type it waits for
 * and whether a timeout was flagged on it.
 */
using System.Threading;

namespace TorriTor.Old
{
    public class FocuserManualResetEvent : EventWaitHandle
    {
        private readonly CmdResponseOptions command = CmdResponseOptions.M;

        private bool timeoutOccurred;

        public FocuserManualResetEvent(CmdResponseOptions cmd)
            : base(false, EventResetMode.ManualReset)
        {
            command = cmd;
        }

        /// <summary>
        /// Only ever sets the flag; nothing in this class clears it, so once flagged the handle
        /// stays marked as timed out.
        /// </summary>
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
