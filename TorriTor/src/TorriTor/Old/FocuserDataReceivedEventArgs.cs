/*
 * Carries received text lines to event handlers; the constructor keeps the caller's list
 * reference, so later changes to that list show through ReceivedLines.
 */
using System;
using System.Collections.Generic;

namespace TorriTor.Old
{
    public class FocuserDataReceivedEventArgs : EventArgs
    {
        private readonly List<string> receivedLines;

        public FocuserDataReceivedEventArgs(List<string> data)
        {
            receivedLines = data;
        }
        public List<string> ReceivedLines
        {
            get { return receivedLines; }
        }
    }
}
