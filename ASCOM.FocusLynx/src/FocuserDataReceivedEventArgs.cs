/*
 * Carries one hub reply's lines to event handlers; the list is stored as given, not copied.
 */
using System;
using System.Collections.Generic;

namespace ASCOM.FocusLynx
{
    public class FocuserDataReceivedEventArgs : EventArgs
    {
        private List<string> receivedLines;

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
