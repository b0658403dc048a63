/*
 * Carries hub commands and replies over a TCP socket to one IPv4 end point, filling in the
 * transport hooks that the base communicator's worker thread calls. The constructor parses the
 * address and port into the inherited end point. CreateAndConnect opens a new socket and waits up
 * to five seconds on the shared connect event, which the connect callback sets. It lets the base
 * start the worker only once the socket reports Connected. DisconnectAndNullify joins that worker
 * before it closes the socket.
 */
using System;
using System.Text;
using ASCOM.Utilities;
using System.Net.Sockets;
using System.Diagnostics;
using System.Net;

namespace ASCOM.FocusLynx
{
    public class EthernetCommunicatorAsync : FocuserCommunicatorAsync
    {
        Socket mySocket;


        public EthernetCommunicatorAsync(String ipAddress, String portNum)
        {

            Optec.EventLogger.LogMessage("Creating EthernetCommunicatorAsync instance using IP Address: " + ipAddress + " and port: " + portNum, TraceLevel.Verbose);

            // IPAddress.Parse and Int32.Parse throw on malformed text, so a bad address or port
            // fails here in the constructor and not at connect time.
            myEP = new IPEndPoint(IPAddress.Parse(ipAddress), Int32.Parse(portNum));
        }

        public override void CreateAndConnect()
        {

            Optec.EventLogger.LogMessage("Attempting to CreateAndConnect ethernet socket", TraceLevel.Info);


            // The event is manual-reset, so it must be cleared before each attempt; otherwise a
            // Set left from an earlier attempt would let WaitOne return at once.
            connectResetEvent.Reset();


            //Drop any previous socket instance
            mySocket = null;

            if (mySocket == null)
            {
                Optec.EventLogger.LogMessage("Creating New tcp socket object", TraceLevel.Info);
                mySocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Zero means a blocking Receive waits without limit; the worker calls Receive only
                // after Available reports bytes, so in practice data is already waiting.
                mySocket.ReceiveTimeout = 0; //Infinite
            }




            Optec.EventLogger.LogMessage("Attempting to connect socket using IP Address: " + myEP.Address + " and port: " + myEP.Port, TraceLevel.Info);


            // The connect runs asynchronously, and connectCallback signals connectResetEvent when
            // the attempt ends, whether it succeeded or failed.
            mySocket.BeginConnect(myEP, new AsyncCallback(connectCallback), new Object());

            //Wait for the event completion or failure (5 second wait max by default)          
            connectResetEvent.WaitOne(5000);

            // Reached either when the callback fired or after the 5000 ms wait ran out. The
            // socket's Connected flag alone decides success, so a refused connection is reported
            // with the same timeout exception.
            if (mySocket.Connected == false)
            {

                Optec.EventLogger.LogMessage("Ethernet connection attempt timed out", TraceLevel.Error);
                mySocket.Close();
                mySocket = null;
                throw new ApplicationException("Connection attempt timed out.");
            }

            // The worker starts only after the socket is connected, so its first sends and
            // Available reads have a live socket.
            base.CreateAndConnect();

        }


        /// <summary>
        /// Runs on a thread supplied by the socket's asynchronous machinery, not on the thread
        /// waiting in CreateAndConnect.
        /// </summary>
        private void connectCallback(IAsyncResult res)
        {

            Optec.EventLogger.LogMessage("connectCallback method entered", TraceLevel.Info);

            if (mySocket != null)
            {
                if (mySocket.Connected == true)
                {
                    mySocket.EndConnect(res);
                }
            }

            // the attempt is completed.
            // if it's still not connected, then the method waiting on this event
            // will get a failure and throw an exception
            connectResetEvent.Set();
        }

        public override void DisconnectAndNullify()
        {
            // Refresh is switched off and the worker joined before the socket is closed, so the
            // worker loop is not left sending or reading on a closed socket.
            AutoRefreshDeviceInfo = false;
            this.stopReceiveThread();


            Optec.EventLogger.LogMessage("Disconnecting and Nulling tcp socket object", TraceLevel.Info);

            if (mySocket == null)
                return;

            // Closed whether or not it is still connected, so a dropped link frees its handle too.
            mySocket.Close();

            mySocket = null;



        }

        /// <summary>
        /// Both the socket and the worker must be alive. A worker that stopped after an exception
        /// clears receiveThreadRunning, so the link reads as disconnected even if the socket still
        /// reports Connected.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                if (mySocket == null)
                    return false;
                else
                    return mySocket.Connected && receiveThreadRunning;
            }
        }





        protected override void SendCmdString(string s)
        {
            // Encoding.ASCII turns any non-ASCII character into '?', so commands must be plain
            // ASCII.
            Byte[] cmdBytes = Encoding.ASCII.GetBytes(s);
            mySocket.Send(cmdBytes);

            Optec.EventLogger.LogMessage("Sent ethernet command: " + s, TraceLevel.Verbose);
        }




        protected override int incomingDataAvailable
        {
            get { return this.mySocket.Available; }
        }

        protected override int receiveIncomingData(ref byte[] bytes)
        {


            // Fills at most the buffer's length (250 bytes from the worker) and returns the count
            // actually read; the buffer reference is left unchanged.
            return mySocket.Receive(bytes);
            
        }

    }
}
