/*
 * Reports a transaction as complete once Complete is set true or the stopwatch, started in the
 * constructor, passes Timeout milliseconds (default 2000).
 */
using System.Diagnostics;

namespace TorriTor.Old
{
    public class TransactionTimeoutLock
    {
        private readonly Stopwatch stopwatch = new Stopwatch();
        private bool complete;

        public TransactionTimeoutLock(uint milliseconds = 2000)
        {
            Timeout = milliseconds;
            stopwatch.Start();
        }

        public uint Timeout { get; set; }

        public bool Complete
        {
            // The comparison is strict: with Timeout 2000, exactly 2000 ms elapsed still reads
            // incomplete, and 2001 ms reads complete.
            get { return stopwatch.ElapsedMilliseconds > Timeout || complete; }
            set { complete = value; }
        }

        /// <summary>
        /// Restarts timing from zero and clears the explicit flag, so the timeout window begins
        /// again.
        /// </summary>
        public void Reset()
        {
            stopwatch.Reset();
            stopwatch.Start();
            complete = false;
        }
    }
}
