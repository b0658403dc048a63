/*
 * Runs one background worker that paces outgoing commands, polls the hub for status and settings,
 * and turns incoming text into events. Callers queue commands through SendString, optionally with
 * an acknowledgement event. The worker sends at most one command per 200 ms timer tick, and queued
 * commands take priority over the auto-refresh cycle. Bytes read through the subclass transport
 * hooks are split on line feeds and passed to a two-state interpreter. It either hands a
 * single-line acknowledgement to the oldest waiting event of that kind, or collects a block of
 * lines until END and raises the matching event. The timer also counts ticks without a finished
 * block and tears the link down when the count runs out.
 */
using System;
using FocusLynx.DataTypes;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;
using System.Security;




namespace ASCOM.FocusLynx
{
	/// <summary>
	/// Manages the communication between PC based device control software and the focuser hub
	/// </summary>
	public abstract class FocuserCommunicatorAsync
	{

        /// <summary>
        /// Raised on the worker thread with the lines gathered between a header and END, so a slow
        /// handler holds up both sending and reading.
        /// </summary>
        public event EventHandler Status1Received;
        public event EventHandler Config1Received;
        public event EventHandler Status2Received;
        public event EventHandler Config2Received;
        public event EventHandler HubInfoReceived;
        public event EventHandler TempComp1Received;
        public event EventHandler TempComp2Received;
        public event EventHandler FirmwareErrorOccurred;
        public event EventHandler WiFiIPSettingsReceived;
        public event EventHandler WiredIPSettingsReceived;
        public event EventHandler ScanResultReceived;
        /// <summary>
        /// Raised from the timer thread, after the worker has been joined and the transport closed.
        /// </summary>
        public event ConnectionTimeoutHandler ConnectionTimeout;

        /// <summary>
        /// Count of sends that got no reply; the hub clears it after each good reply.
        /// </summary>
        public int TimeoutCounter { get; set; }


        /// <summary>
        /// The connect event starts unsignalled; subclasses reset it before each attempt. The timer
        /// interval is the minimum spacing between sends.
        /// </summary>
        public FocuserCommunicatorAsync()
		{
            connectResetEvent = new ManualResetEvent(false);
            refreshTimer.Interval = MIN_MS_BETWEEN_CMDS;
		}




        /// <summary>
        /// While a worker is alive this returns at once, so calling it again on an open link does
        /// not start a second worker.
        /// </summary>
        public virtual void CreateAndConnect()
        {
            if (receiveThread != null && receiveThread.IsAlive == true)
            {
                //Receive Thread Already Created
                return; 
            }

            // Set before the worker starts, so a stop requested straight away is seen and joined,
            // and a new link starts its watchdog count from zero.
            receiveThreadRunning = true;
            exitReceiveThread = false;
            disconnectWatchdog = 0;
            receiveThread = new Thread(deviceCommunicationThreadWorker);
            receiveThread.Start();
        }

        public abstract bool IsConnected { get; }



        /// <summary>
        /// The serial subclass reads portName in CreateAndConnect, and a name that differs from the
        /// open port's replaces the port object, so a change takes effect on the next connect.
        /// </summary>
        public string ComPortName
        {
            get { return portName; }
            set { portName = value; }
        }

        /// <summary>
        /// The Ethernet subclass reads myEP when it connects, so a new end point applies from the
        /// next CreateAndConnect.
        /// </summary>
        public IPEndPoint EthernetEndPoint
        {
            get { return myEP; }
            set { myEP = value; }
        }




        private Queue<String> ReceivedLines = new Queue<String>();
        /// <summary>
        /// There is one queue per acknowledgement kind, each in send order. The interpreter takes
        /// from the front, so the next matching reply goes to the oldest event of that kind.
        /// </summary>
        private volatile Queue<FocuserManualResetEvent> pendingMoveAcks = new Queue<FocuserManualResetEvent>();
        private volatile Queue<FocuserManualResetEvent> pendingSetAcks = new Queue<FocuserManualResetEvent>();
        private volatile Queue<FocuserManualResetEvent> pendingHomeAcks = new Queue<FocuserManualResetEvent>();
        private volatile Queue<FocuserManualResetEvent> pendingHaltAcks = new Queue<FocuserManualResetEvent>();
        /// <summary>
        /// SendString adds commands under socketLock, and the worker removes them under the same
        /// lock.
        /// </summary>
        private volatile Queue<String> pendingCommands = new Queue<string>();


        //Attempt at thread safety
        private static volatile bool timeToSendNextCommand = true;
        /// <summary>
        /// Lines of the block being collected. The same list object is handed to every event's args
        /// and is cleared when the next header starts, so a handler that keeps the list sees its
        /// contents change.
        /// </summary>
        private List<string> responseData = new List<string>();



        /// <summary>
        /// Read by both the worker and the timer thread. When false, the worker sends only queued
        /// commands and the watchdog does not count.
        /// </summary>
        private volatile bool autoRefreshDeviceInfo = false;

        private enum AutoRefreshState
        {
            STATUS1,
            STATUS2,
            CONFIG1,
            CONFIG2,
            TEMPCOMP1,
            TEMPCOMP2,
            HUBINFO
        }

        /// <summary>
        /// These are static, so every communicator instance in the process shares one refresh
        /// position, one status count and one watchdog.
        /// </summary>
        private static volatile AutoRefreshState autoRefreshState = AutoRefreshState.STATUS1;
        private static volatile short statusUpdateCount = 0; // i dont want this to go negative
        /// <summary>
        /// Counts timer ticks since the last complete multi-line reply; processReceivedData clears
        /// it on every END, and CreateAndConnect on every new link.
        /// </summary>
        private static volatile int disconnectWatchdog = 0;


        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so refreshTimer_Elapsed runs
        /// alongside the worker.
        /// </summary>
        private System.Timers.Timer refreshTimer = new System.Timers.Timer();
        /// <summary>
        /// Guards only the command and acknowledgement queues; socket and port reads and writes
        /// happen outside it.
        /// </summary>
        private object socketLock = new object();


        /// <summary>
        /// These defaults stay in place until a subclass constructor or the property setters
        /// replace them.
        /// </summary>
        protected string portName = "COM1";
        protected IPEndPoint myEP = new IPEndPoint(IPAddress.Parse("169.254.1.1"), 9760);



        public bool AutoRefreshDeviceInfo
        {
            get { return autoRefreshDeviceInfo; }
            set { autoRefreshDeviceInfo = value; Optec.EventLogger.LogMessage("AutoRefreshDeviceInfo set to" + value.ToString(), TraceLevel.Info); }
        }

        #region Serial Port Implementation
        private Thread receiveThread;
        /// <summary>
        /// The worker checks this once per pass, so a stop request is noticed within one pass: the
        /// 25 ms sleep plus any send or read in progress.
        /// </summary>
        private volatile bool exitReceiveThread = false;
        protected ManualResetEvent connectResetEvent;
        /// <summary>
        /// True from just before the worker starts until its finally block runs. The subclass
        /// IsConnected properties read it.
        /// </summary>
        protected volatile bool receiveThreadRunning = false;

        /// Async Serial Communication

        private void refreshTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Each tick reopens the send slot, and this is what limits the worker to one command
            // per 200 ms.
            timeToSendNextCommand = true;

            if (AutoRefreshDeviceInfo)
            {
                // With the 200 ms timer interval, 16 ticks without a completed reply (about 3.2 s)
                // trigger the disconnect. The post-increment is compared with 15, so this fires
                // once per link, on the tick where the count passes 15; CreateAndConnect sets the
                // count back to zero for the next link.
                if (disconnectWatchdog++ == 15)
                {

                    Optec.EventLogger.LogMessage("Receive thread detected communication timeout. Setting Hub as Disconnected...", TraceLevel.Error);
                    // The worker is joined on this timer thread before the transport is closed.
                    // DisconnectAndNullify then finds receiveThreadRunning false and skips a
                    // second join.
                    this.exitReceiveThread = true;
                    receiveThread.Join();
                    this.DisconnectAndNullify();
                    ConnectionTimeout?.Invoke();
                }
            }

        }


        /// <summary>
        /// Each pass sends if the slot is open, reads whatever bytes are waiting, then sleeps 25
        /// ms. Any exception ends the loop and the thread. The finally block then stops the timer
        /// and clears receiveThreadRunning, which makes IsConnected false.
        /// </summary>
        private void deviceCommunicationThreadWorker()
        {

            Optec.EventLogger.LogMessage("Entering async device communication thread", TraceLevel.Info);

            //Declare locals
            byte[] receivedBytes = new byte[250];
            // Holds a partial line across reads, because one line can arrive split over several
            // reads.
            string incomingCharacters = "";
            int bytesRead = 0;

            try
            {

                // Subscribed here and removed in finally, so the handler is attached only while a
                // worker runs. Removing with a new delegate works because delegate equality
                // compares the target and the method.
                refreshTimer.Elapsed += new System.Timers.ElapsedEventHandler(refreshTimer_Elapsed);
                refreshTimer.Enabled = true;
                while (exitReceiveThread == false)
                {

                    if (timeToSendNextCommand)
                    {
                        if (pendingCommands.Count > 0)
                        {
                            String cmd;
                            // Only the dequeue is locked; the send happens outside the lock, so
                            // SendString does not wait on the transport.
                            lock (socketLock) cmd = pendingCommands.Dequeue();


                            Optec.EventLogger.LogMessage("Now sending command: " + cmd, TraceLevel.Info);
                            SendCmdString(cmd);
                            // The slot stays closed until the next timer tick, whether or not the
                            // hub has replied.
                            timeToSendNextCommand = false;


                        }
                        else if (AutoRefreshDeviceInfo)
                        {
                            // Status is polled in F1/F2 pairs, and every sixth STATUS2 is followed
                            // by one other query. After the 6th comes CONFIG1, after the 12th
                            // CONFIG2, the 18th HUBINFO, the 24th TEMPCOMP1, and the 30th
                            // TEMPCOMP2, when the count restarts. One cycle is therefore 60 status
                            // sends plus 5 others, 65 sends, or about 13 s at 200 ms when no
                            // queued commands come in between.
                            switch (autoRefreshState)
                            {
                                case AutoRefreshState.STATUS1:
                                    SendCmdString("<F1GETSTATUS>");
                                    autoRefreshState = AutoRefreshState.STATUS2;
                                    break;
                                case AutoRefreshState.STATUS2:
                                    SendCmdString("<F2GETSTATUS>");
                                    statusUpdateCount++;
                                    if (statusUpdateCount == 6)
                                    {
                                        autoRefreshState = AutoRefreshState.CONFIG1;
                                    }
                                    else if (statusUpdateCount == 12)
                                    {
                                        autoRefreshState = AutoRefreshState.CONFIG2;
                                    }
                                    else if (statusUpdateCount == 18)
                                    {
                                        autoRefreshState = AutoRefreshState.HUBINFO;
                                    }
                                    else if (statusUpdateCount == 24)
                                    {
                                        autoRefreshState = AutoRefreshState.TEMPCOMP1;
                                    }
                                    else if (statusUpdateCount == 30)
                                    {
                                        statusUpdateCount = 0;
                                        autoRefreshState = AutoRefreshState.TEMPCOMP2;
                                    }
                                    else
                                    {
                                        autoRefreshState = AutoRefreshState.STATUS1;
                                    }
                                    break;
                                case AutoRefreshState.CONFIG1:
                                    SendCmdString("<F1GETCONFIG>");
                                    autoRefreshState = AutoRefreshState.STATUS1;
                                    break;
                                case AutoRefreshState.CONFIG2:
                                    SendCmdString("<F2GETCONFIG>");
                                    autoRefreshState = AutoRefreshState.STATUS1;
                                    break;
                                case AutoRefreshState.HUBINFO:
                                    SendCmdString("<FHGETHUBINFO>");
                                    autoRefreshState = AutoRefreshState.STATUS1;
                                    break;
                                case AutoRefreshState.TEMPCOMP1:
                                    SendCmdString("<F1GETTCI>");
                                    autoRefreshState = AutoRefreshState.STATUS1;
                                    break;
                                case AutoRefreshState.TEMPCOMP2:
                                    SendCmdString("<F2GETTCI>");
                                    autoRefreshState = AutoRefreshState.STATUS1;
                                    break;
                                    
                            }
                            // An auto-refresh query uses up the slot just as a queued command
                            // does.
                            timeToSendNextCommand = false;
                        }
                    }




                    //Grab bytes, convert to ASCII and identify end of lines
                    if (incomingDataAvailable > 0)
                    {
                        // The serial transport may replace the buffer, so the returned count, not
                        // the buffer's original size, bounds the loop.
                        bytesRead = this.receiveIncomingData(ref receivedBytes);
                        for (int i = 0; i < bytesRead; i++)
                        {
                            // Only the line feed ends a line. Any other control character, such as
                            // a carriage return, stays in the text and would make the
                            // interpreter's exact-length and equality tests fail.
                            if (receivedBytes[i] == 0x0A) //line feed
                            {
                                //end of line
                                processReceivedData(incomingCharacters);
                                incomingCharacters = String.Empty;
                            }
                            else
                            {
                                // Each byte is widened directly to a char, which matches ASCII for
                                // bytes below 128.
                                incomingCharacters += (Char)receivedBytes[i];
                            }

                        }


                    }


                    // The sleep keeps the loop from spinning, and it also sets how quickly a stop
                    // request is noticed.
                    Thread.Sleep(RECEIVE_THREAD_SLEEP_TIME);


                }//End Infinite Loop

            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. The thread ends, and callers see the
                // failure only as IsConnected becoming false.
                Optec.EventLogger.LogMessage("An Exception was thrown in async receive thread worker. Ex: " + ex.Message + " Stack Trace: " + ex.StackTrace, TraceLevel.Error);
            }
            finally
            {
                Optec.EventLogger.LogMessage("Exiting async device communication thread", TraceLevel.Info);
                refreshTimer.Elapsed -= new System.Timers.ElapsedEventHandler(refreshTimer_Elapsed);
                refreshTimer.Enabled = false;
                receiveThreadRunning = false;
            }



        }

        /// <summary>
        /// Blocks the calling thread until the worker exits. It must not be called from the worker
        /// itself, for example from an event handler, because a thread joining itself never
        /// returns.
        /// </summary>
        protected void stopReceiveThread()
        {
            Optec.EventLogger.LogMessage("Stopping FocusLynx Receive thread", TraceLevel.Info);
            if (receiveThread == null)
                return;



            if (receiveThreadRunning == true)
            {
                this.exitReceiveThread = true;
                receiveThread.Join();
            }


            Optec.EventLogger.LogMessage("FocusLynx Receive thread stopped", TraceLevel.Info);
        }


        /// <summary>
        /// These are the transport hooks the worker calls, and each subclass maps them onto its
        /// socket or serial port. receiveIncomingData may replace the buffer and returns the number
        /// of valid bytes.
        /// </summary>
        protected abstract void SendCmdString(string s);
        protected abstract int incomingDataAvailable { get; }
        public abstract void DisconnectAndNullify();

        protected abstract int receiveIncomingData(ref byte[] bytes);

        #endregion

        #region Response interpretation

        /// <summary>
        /// Processes incoming report data from the hub. 
        /// </summary>
        /// <param name="incomingLine"></param>
        protected void processReceivedData(string incomingLine)
        {

            // A header line moves the interpreter from Idle to WaitingForEnd and fixes which event
            // END will raise. Acknowledgements and error codes are handled entirely in Idle, and
            // lines that match nothing there are dropped.
            switch (interpreterState)
            {
                case InterpreterState.Idle:

                    if (incomingLine == "!")
                        return;


                    // Contains matches anywhere in the line, so the length check limits this to
                    // seven-character lines. For example, in STATUS1 index 6 is '1' and gives
                    // STATUS1, while STATUS3 returns and the interpreter stays Idle.
                    if (incomingLine.Contains("STATUS"))
                    {
                        //Make sure we can parse the focuser number
                        if (incomingLine.Length != 7)
                            return;

                        char c = incomingLine[6];
                        int status = 0;
                        if (!Int32.TryParse(c.ToString(), out status))
                            return;

                        if (status == 1)
                            responseType = InterpreterResponseType.STATUS1;
                        else if (status == 2)
                            responseType = InterpreterResponseType.STATUS2;
                        else
                            return;


                        interpreterState = InterpreterState.WaitingForEnd;

                        //we have a match
                        responseData.Clear();

                    }
                    else if (incomingLine.Contains("CONFIG"))
                    {
                        //Make sure we can parse the focuser number
                        if (incomingLine.Length != 7)
                            return;


                        // Same shape as STATUS: CONFIG1 or CONFIG2, with the focuser digit at
                        // index 6.
                        char c = incomingLine[6];
                        int config = 0;
                        if (!Int32.TryParse(c.ToString(), out config))
                            return;

                        if(config == 1)
                        {
                            responseType = InterpreterResponseType.CONFIG1;
                            interpreterState = InterpreterState.WaitingForEnd;
                        }
                        else if (config == 2)
                        {
                            responseType = InterpreterResponseType.CONFIG2;
                            interpreterState = InterpreterState.WaitingForEnd;
                        }
                        else
                            return;

                        interpreterState = InterpreterState.WaitingForEnd;

                        //we have a match
                        responseData.Clear();

                    }
                    else if (incomingLine.Contains("HUB INFO"))
                    {
                        // There is no length check here, so any line containing HUB INFO starts a
                        // hub-info block.
                        responseType = InterpreterResponseType.HUBINFO;
                        interpreterState = InterpreterState.WaitingForEnd;

                        //we have a match
                        responseData.Clear();

                    }
                    else if (incomingLine == "WIFI IP" || incomingLine == "HUB IP" || incomingLine == "WIFI SCAN")
                    {
                        // Unlike the headers above, these three must match the whole line exactly.
                        responseType = incomingLine == "WIFI IP" ? InterpreterResponseType.WIFIIP : incomingLine == "HUB IP" ? InterpreterResponseType.HUBIP : InterpreterResponseType.SCAN;
                        interpreterState = InterpreterState.WaitingForEnd;
                        responseData.Clear();
                    }
                    else if (incomingLine == "M")
                    {
                        // On Focuser Move completion acks the initial M
                        FocuserManualResetEvent ack;
                        lock (socketLock)
                        {
                            // Events whose waiter has already given up are discarded, so the reply
                            // sets the oldest event still waiting. If every queued event had timed
                            // out, the queue is emptied and the reply has no effect.
                            while (pendingMoveAcks.Count > 0 && (ack = pendingMoveAcks.Dequeue()) != null)
                            {
                                if (!ack.TimeoutOccurred)
                                {
                                    ack.Set();
                                    break;
                                }
                            }
                        }
                    }
                    else if (incomingLine == "SET")
                    {
                        // SET, HALTED and H follow the same rule as M, each with its own queue.
                        FocuserManualResetEvent ack;
                        lock (socketLock)
                        {
                            while (pendingSetAcks.Count > 0 && (ack = pendingSetAcks.Dequeue()) != null)
                            {
                                if (!ack.TimeoutOccurred)
                                {
                                    ack.Set();
                                    break;
                                }
                            }
                        }
                    }
                    else if (incomingLine == "HALTED")
                    {
                        FocuserManualResetEvent ack;
                        lock (socketLock)
                        {
                            while (pendingHaltAcks.Count > 0 && (ack = pendingHaltAcks.Dequeue()) != null)
                            {
                                if (!ack.TimeoutOccurred)
                                {
                                    ack.Set();
                                    break;
                                }
                            }
                        }
                    }
                    else if (incomingLine == "H")
                    {
                        FocuserManualResetEvent ack;
                        lock (socketLock)
                        {
                            while (pendingHomeAcks.Count > 0 && (ack = pendingHomeAcks.Dequeue()) != null)
                            {
                                if (!ack.TimeoutOccurred)
                                {
                                    ack.Set();
                                    break;
                                }
                            }
                        }
                    }
                    else if (incomingLine.Contains("ER="))
                    {
                        Optec.EventLogger.LogMessage("Firmware error code received: " + incomingLine, TraceLevel.Error);
                        try
                        {
                            // The try keeps a missing subscriber or a failing handler from ending
                            // the worker. The error line is passed as a one-item list.
                            FirmwareErrorOccurred(this, new FocuserDataReceivedEventArgs(new List<string>() { incomingLine }));
                        }
                        catch { }
                    }
                    else if (incomingLine.Contains("TEMP COMP"))
                    {
                        //Make sure we can parse the focuser number
                        if (incomingLine.Length != 10)
                            return;


                        // The header is ten characters, for example TEMP COMP1, so the focuser
                        // digit is at index 9.
                        char c = incomingLine[9];
                        int tempcomp = 0;
                        if (!Int32.TryParse(c.ToString(), out tempcomp))
                            return;

                        if(tempcomp == 1)
                        {
                            responseType = InterpreterResponseType.TEMPCOMP1;
                            interpreterState = InterpreterState.WaitingForEnd;
                        }
                        else if (tempcomp == 2)
                        {
                            responseType = InterpreterResponseType.TEMPCOMP2;
                            interpreterState = InterpreterState.WaitingForEnd;
                        }
                        else
                            return;

                        interpreterState = InterpreterState.WaitingForEnd;

                        //we have a match
                        responseData.Clear();

                    }



                    break;
                // Every line before END is collected. A block that grows past 25 lines is
                // abandoned without raising an event and without clearing the watchdog.
                case InterpreterState.WaitingForEnd:

                    // Every block type clears the watchdog at its END, so any completed reply, not
                    // only a status reply, shows the link is alive.
                    if (incomingLine == "END")
                    {
                        switch (responseType)
                        {
                            case InterpreterResponseType.CONFIG1:
                                disconnectWatchdog = 0;
                                Config1Received(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.CONFIG2:
                                disconnectWatchdog = 0;
                                Config2Received(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.STATUS1:
                                disconnectWatchdog = 0;
                                Status1Received(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.STATUS2:
                                disconnectWatchdog = 0;
                                Status2Received(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.HUBINFO:
                                disconnectWatchdog = 0;
                                HubInfoReceived(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.TEMPCOMP1:
                                disconnectWatchdog = 0;
                                TempComp1Received(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.TEMPCOMP2:
                                disconnectWatchdog = 0;
                                TempComp2Received(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.WIFIIP:
                                disconnectWatchdog = 0;
                                WiFiIPSettingsReceived(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.HUBIP:
                                disconnectWatchdog = 0;
                                WiredIPSettingsReceived(this, new FocuserDataReceivedEventArgs(responseData));
                                break;
                            case InterpreterResponseType.SCAN:
                                disconnectWatchdog = 0;
                                ScanResultReceived(this, new FocuserDataReceivedEventArgs(responseData));
                                break;

                        }

                        //Go back to idle
                        this.interpreterState = InterpreterState.Idle;
                    }
                    else
                    {
                        //keep collecting the rusponse lines until we have received them all.
                        responseData.Add(incomingLine);

                        //If we receive more than 25 lines, we are out of sync.
                        if (responseData.Count > MAX_RESPONSE_LINE_COUNT)
                            interpreterState = InterpreterState.Idle;

                    }

                    break;



            }



        }





        private enum InterpreterState { Idle, WaitingForEnd };
        /// <summary>
        /// NONE is only the starting value; every path into WaitingForEnd first sets one of the
        /// other values.
        /// </summary>
        private enum InterpreterResponseType { NONE, STATUS1, STATUS2, CONFIG1, CONFIG2, TEMPCOMP1, TEMPCOMP2, HUBINFO, WIFIIP, HUBIP, SCAN };


        /// <summary>
        /// Changed only by processReceivedData, so it follows the order of lines as the worker
        /// reads them.
        /// </summary>
        private InterpreterState interpreterState = InterpreterState.Idle;
        private InterpreterResponseType responseType = InterpreterResponseType.NONE;

        #endregion Interpreter state machines

        #region Send Command helpers

        /// <summary>
        /// Enqueues the command and its acknowledgement event together under socketLock, which the
        /// worker thread also takes to dequeue them, so the event is queued before the command
        /// can be sent and answered.
        /// </summary>
        public void SendString(string command, FocuserManualResetEvent responseEvent)
        {
            lock (socketLock)
            {
                // Queue the command for communication thread to send when available
                pendingCommands.Enqueue(command);

                // A null event queues the command with no acknowledgement. An event whose kind is
                // not M, SET, H or HALTED is not queued, so no reply will ever set it.
                if (responseEvent != null)
                {
                    if (responseEvent.Command == CmdResponseOptions.M)
                    {
                        pendingMoveAcks.Enqueue(responseEvent);
                    }
                    else if (responseEvent.Command == CmdResponseOptions.SET)
                    {
                        pendingSetAcks.Enqueue(responseEvent);
                    }
                    else if (responseEvent.Command == CmdResponseOptions.H)
                    {
                        pendingHomeAcks.Enqueue(responseEvent);
                    }
                    else if (responseEvent.Command == CmdResponseOptions.HALTED)
                    {
                        pendingHaltAcks.Enqueue(responseEvent);
                    }
                }
            }

        }

        #endregion

        /// <summary>
        /// Upper bound on lines in one block before the interpreter treats it as out of step.
        /// </summary>
        private const int MAX_RESPONSE_LINE_COUNT = 25;
        /// <summary>
        /// The timer interval, and therefore the minimum gap between two sends.
        /// </summary>
        private const int MIN_MS_BETWEEN_CMDS = 200;
        /// <summary>
        /// The worker's pause between passes.
        /// </summary>
        private const int RECEIVE_THREAD_SLEEP_TIME = 25;

    }
}
