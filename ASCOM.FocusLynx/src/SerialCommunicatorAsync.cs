/*
 * Carries hub traffic over a serial port at 115200 baud, implementing the transport hooks that the
 * base communicator's worker calls. CreateAndConnect builds the port, or rebuilds it when the name
 * has changed. It then opens the port, discards stale buffered data and only after that starts the
 * worker. DisconnectAndNullify stops the worker before closing and disposing the port. Reads take
 * whatever text has arrived and return it as ASCII bytes.
 */
using System;
using System.Text;
using ASCOM.Utilities;
using System.IO.Ports;
using System.Diagnostics;
using System.Threading;
using System.Net.Sockets;

namespace ASCOM.FocusLynx
{
    public class SerialCommunicatorAsync : FocuserCommunicatorAsync
    {
        private SerialPort myPort;

        public SerialCommunicatorAsync(String comPortName)
        {
            Optec.EventLogger.LogMessage("Creating SerialCommunicatorAsync instance using port " + comPortName, TraceLevel.Verbose);
            portName = comPortName;
        }

        public override void DisconnectAndNullify()
        {
            AutoRefreshDeviceInfo = false;
            // Joining the worker first keeps it from reading or writing on a port that is being
            // closed.
            this.stopReceiveThread();
            
            // Any failure while closing or disposing is discarded, and myPort is cleared in every
            // case, so the next CreateAndConnect starts with a new port object.
            try
            {
                //close the port if necessary and upon port close, let the app know the connection status changed
                if (myPort != null)
                {
                    if (myPort.IsOpen == true)
                    {
                        if (myPort.IsOpen)
                        {
                            Optec.EventLogger.LogMessage("Closing Serial port: " + myPort.PortName, TraceLevel.Info);
                            myPort.Close();
                        }
                    }

                    //finally delete the port altogether
                    myPort.Dispose();

                }
            }
            catch { }
            finally { myPort = null; }
        }

        public override void CreateAndConnect()
        {

            
            if (myPort == null)
            {
                Optec.EventLogger.LogMessage("Creating new SerialPort object", TraceLevel.Info);
                myPort = new SerialPort(portName);
                myPort.BaudRate = 115200;
                
                

            }
            else if (myPort.PortName != portName)
            {
                //If the user specifies a new port name, create a new one.
                Optec.EventLogger.LogMessage("Creating new SerialPort object", TraceLevel.Info);
                myPort = new SerialPort(portName);
                myPort.BaudRate = 115200;
            }



            // An already open port skips this whole block, including starting the worker, so a
            // second call neither starts another worker nor subscribes the error handler again.
            if (myPort.IsOpen == false)
            {
                Optec.EventLogger.LogMessage("Opening serial port " + myPort.PortName, TraceLevel.Info);
                myPort.Open();
                // Both buffers are discarded before the worker starts, so bytes left from an
                // earlier session are not read as the first reply.
                myPort.DiscardInBuffer();
                myPort.DiscardOutBuffer();
                myPort.ErrorReceived += new SerialErrorReceivedEventHandler(myPort_ErrorReceived);

                //Launch the separate Comms thread
                base.CreateAndConnect();
            }

        }

        /// <summary>
        /// Runs on a thread owned by the port. Clearing both buffers drops pending data, so a reply
        /// cut off this way may never reach its END.
        /// </summary>
        void myPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            myPort.DiscardInBuffer();
            myPort.DiscardOutBuffer();
            Optec.EventLogger.LogMessage("Serial Error Received. Discarding both buffers",TraceLevel.Error);
        }
        
        /// <summary>
        /// Both the open port and a running worker are required; a worker that stopped after an
        /// exception makes the link read as disconnected.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                if (myPort != null)
                    return myPort.IsOpen && receiveThreadRunning;
                else
                    return false;
            }
        }


        protected override int incomingDataAvailable
        {
            get { return myPort.BytesToRead; }
        }


        protected override void SendCmdString(string s)
        {
            // SerialPort.Write(string) encodes with the port's Encoding, which is ASCII by
            // default.
            myPort.Write(s);

            Optec.EventLogger.LogMessage("Sent serial command: " + s, TraceLevel.Verbose);
        }

        protected override int receiveIncomingData(ref byte[] bytes)
        {
            
            // The short pause lets more of a burst arrive, so one read gathers it.
            Thread.Sleep(10);
            string inString = myPort.ReadExisting();
            if(inString.Length > bytes.Length)
            {
                bytes = new byte[inString.Length];
            }

            // ReadExisting decodes with the port's encoding. Re-encoding as ASCII gives one byte
            // per character, so the returned count equals the number of characters read.
            bytes = Encoding.ASCII.GetBytes(inString);
            return bytes.Length;


        }


    }
}
