/*
 * Drives a hub with two focusers over a serial, wired Ethernet or WiFi link. HubRev3 builds one
 * communicator for the stored connection method and subscribes its own parsers and both Focuser
 * objects to that communicator's data events. Commands go out as strings, and the caller waits for
 * the matching reply. Replies come back through the event handlers, which replace the Last*
 * snapshot objects and signal the wait handles that connectHub blocks on in a fixed order.
 * Consecutive reply timeouts are counted and cleared on each success, and a firmware error stored
 * by its handler is raised on the next timeout. WiFiScan turns one scan reply into typed fields.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using FocusLynx.DataTypes;
using ASCOM.FocusLynx;
using CrossCOM.Utilities;
using System.Net;
using System.Text;

namespace TorriTor
{
    public class HubRev3
    {
        /// <summary>
        /// Keys under which the connection method, COM port and IP address are kept in
        /// SettingsStorage. setupFocuserCommunicator and the property setters read and write them,
        /// so a stored value outlives the communicator it configured.
        /// </summary>
        private const string pConnMeth = "ConnectionMethod";
        private const string pCOMPortName = "COM Port Name";
        private const string pIPAddress = "IP Address";
        /// <summary>
        /// TCP ports passed as strings to EthernetCommunicatorAsync. Both wired Ethernet and WiFi
        /// use the same stored IP address and differ only by this port.
        /// </summary>
        private const string pWiredEthPort = "9760";
        private const string pWiFiEthPort = "9761";
        internal const string NoDeviceType = "ZZ";
        /// <summary>
        /// Reply timeout in milliseconds, passed to WaitOne. connectHub does not use it and waits
        /// 4000 ms per step.
        /// </summary>
        internal const int CMD_RESPONSE_TIMEOUT = 2000;

        #region Private Fields

        /// <summary>
        /// Each handle is set by the parser for its reply type. Because AutoResetEvent clears
        /// itself after releasing one waiter, a single reply satisfies exactly one WaitOne.
        /// </summary>
        private readonly AutoResetEvent hubInfoReceivedEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent scanReceivedEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent wiFiSettingsReceivedEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent wiredSettingsReceivedEvent = new AutoResetEvent(false);
        
        /// <summary>
        /// Counts consecutive reply timeouts. HandleTimeoutEvent increments it and
        /// ClearTimeoutCount sets it back to zero after any answered command.
        /// </summary>
        private volatile int timeoutCounter;

        /// <summary>
        /// Holds the first line of the last firmware error report. It stays here until
        /// HandleTimeoutEvent reads it, clears it and throws it to the caller.
        /// </summary>
        private volatile string errorCodeReceived = "";

        #endregion

        #region Public Fields

        internal ISettingsProvider SettingsStorage { get; private set; }
        internal ILoggingProvider LoggingStorage { get; private set; }

        /// <summary>
        /// The one live link to the hub. setupFocuserCommunicator replaces it whenever the
        /// connection method changes or a reconnect is attempted, and moves every event
        /// subscription to the new instance.
        /// </summary>
        protected FocuserCommunicatorAsync focuserCommunicator;
        private ConnectionMethods connectionMethod;

        public ConnectionMethods ConnectionMethod
        {
            get { return connectionMethod; }
            // Setting the same value returns early, so the current link is not torn down. A new
            // value is stored first, and then the communicator is rebuilt so that it picks up the
            // new method.
            set
            {
                LoggingStorage.LogMessage("Setting FocusLynx Connection method to " + value.ToString(), LogEventLevel.Debug);

                if (value == connectionMethod)
                {
                    LoggingStorage.LogMessage("New connection method was same as current connection method. No action taken.", LogEventLevel.Debug);
                    return;
                }

                // Changing the method while connected would rebuild and drop a live link. The
                // setter refuses instead and leaves the stored method as it was.
                if (focuserCommunicator.IsConnected)
                    throw new InvalidOperationException("Focuser hub must be disconnected to change connection method.");

                connectionMethod = value;
                SettingsStorage.SetSetting(pConnMeth, value.ToString());
                setupFocuserCommunicator();
            }
        }

        public Focuser Focuser1{ get; private set; }
        public Focuser Focuser2{ get; private set; }
        /// <summary>
        /// True from the moment GetTheBufferedNetwork sends its request until parseScanResponse
        /// stores the reply.
        /// </summary>
        public bool ScanLocked { get; private set; }
        /// <summary>
        /// Set by HandleConnectionTimeout for as long as its retry loop runs. It lets
        /// IsHubConnected keep reporting a connection while a dropped network link is being
        /// rebuilt.
        /// </summary>
        internal bool ReconnectInProgress { get; private set; }
        #endregion

        #region Public Properties



        /// <summary>
        /// Each snapshot starts as an empty default object so that the read-only properties never
        /// see null before the first reply arrives. Each reply replaces the whole object rather
        /// than updating it in place.
        /// </summary>
        internal HubInfo LastHubInfo { get; private set; } = new HubInfo();
        public WiFiScan LastWiFiScanResult { get; private set; } = new WiFiScan();
        public WiFiIPSettings LastWiFiIPSettings { get; private set; } = new WiFiIPSettings();
        public HubIPSettings LastHubIPSettings { get; private set; } = new HubIPSettings();

        /// <summary>
        /// Returns false only when no communicator exists. During a reconnect it returns true even
        /// though the link is down, because ReconnectInProgress is ORed in.
        /// </summary>
        public bool IsHubConnected
        {
            get
            {
                if (focuserCommunicator == null)
                {
                    return false;
                }
                return focuserCommunicator.IsConnected || ReconnectInProgress;
            }
        }

        #endregion

        #region Constructor/Destructor


        /// <summary>
        /// Null arguments fall back to an in-memory settings store and a console logger, so the
        /// class can run with no host configuration. The order matters: the connection method is
        /// read first, then both Focuser objects are created, and only then is
        /// setupFocuserCommunicator called, because that method subscribes the focusers' parse
        /// handlers.
        /// </summary>
        public HubRev3(ISettingsProvider provider = null, ILoggingProvider logger = null)
        {
            if (provider == null)
                provider = new InternalDictionaySettings();
            if (logger == null)
                logger = new ConsoleLoggingProvider();

            SettingsStorage = provider;
            LoggingStorage = logger;

            LoggingStorage.LogMessage("Constructing STATIC HubFocuser class.", LogEventLevel.Debug);

            // An absent or empty setting selects Serial. Any other text must name a
            // ConnectionMethods member exactly, or Enum.Parse throws an ArgumentException and
            // construction fails.
            var s = SettingsStorage.GetSetting(pConnMeth);
            if (string.IsNullOrEmpty(s))
                connectionMethod = ConnectionMethods.Serial;
            else
                connectionMethod = (ConnectionMethods)Enum.Parse(typeof(ConnectionMethods), s ?? ConnectionMethods.Serial.ToString());

            Focuser1 = new Focuser(FocuserNumber.ONE, this);
            Focuser2 = new Focuser(FocuserNumber.TWO, this);

            this.setupFocuserCommunicator();
        }

        /// <summary>
        /// Tears down the current communicator and builds a fresh one from ConnectionMethod and the
        /// stored port or address. It then wires all eleven reply events to this hub and to the two
        /// focusers. Handlers are removed first so that a rebuilt communicator never leaves a
        /// disposed one still calling into this object.
        /// </summary>
        private void setupFocuserCommunicator()
        {
            try
            {
                // On the first call from the constructor the field is still null. The first
                // removal then throws, and the empty catch swallows it; the log line after it is
                // skipped in that case.
                focuserCommunicator.HubInfoReceived -= parseHubInfo;
                focuserCommunicator.WiFiIPSettingsReceived -= parseWiFiIPSettings;
                focuserCommunicator.WiredIPSettingsReceived -= parseHubIPSettings;
                focuserCommunicator.ScanResultReceived -= parseScanResponse;
                focuserCommunicator.FirmwareErrorOccurred -= focuserCommunicator_FirmwareErrorOccurred;
                focuserCommunicator.Config1Received -= Focuser1.parseConfigData;
                focuserCommunicator.Config2Received -= Focuser2.parseConfigData;
                focuserCommunicator.Status1Received -= Focuser1.parseStatusData;
                focuserCommunicator.Status2Received -= Focuser2.parseStatusData;
                focuserCommunicator.TempComp1Received -= Focuser1.parseTempCompData;
                focuserCommunicator.TempComp2Received -= Focuser2.parseTempCompData;
                LoggingStorage.LogMessage("Successfully removed event listeners in HubFocuser class", LogEventLevel.Debug);
            }
            catch { }

            try
            {
                if (focuserCommunicator != null)
                    focuserCommunicator.DisconnectAndNullify();
            }
            catch { }
            try { focuserCommunicator = null; }
            catch { }

            // When nothing is stored, the defaults are COM1 and a fixed private address. Both
            // values are read on every rebuild, so a changed setting takes effect on the next
            // rebuild.
            var comPort = SettingsStorage.GetSetting(pCOMPortName) ?? "COM1";
            var ip = SettingsStorage.GetSetting(pIPAddress) ?? "192.168.1.100";
            switch (ConnectionMethod)
            {
                case ConnectionMethods.Serial: focuserCommunicator = new SerialCommunicatorAsync(comPort); break;
                case ConnectionMethods.WiredEthernet: focuserCommunicator = new EthernetCommunicatorAsync(ip, pWiredEthPort); break;
                case ConnectionMethods.WiFi: focuserCommunicator = new EthernetCommunicatorAsync(ip, pWiFiEthPort); break;
            }

            // Subscriptions are added only after the switch has assigned a new instance. Each
            // rebuild therefore leaves exactly one set of handlers on exactly one communicator.
            focuserCommunicator.HubInfoReceived += parseHubInfo;
            focuserCommunicator.WiFiIPSettingsReceived += parseWiFiIPSettings;
            focuserCommunicator.WiredIPSettingsReceived += parseHubIPSettings;
            focuserCommunicator.ScanResultReceived += parseScanResponse;
            focuserCommunicator.FirmwareErrorOccurred += focuserCommunicator_FirmwareErrorOccurred;
            focuserCommunicator.Config1Received += Focuser1.parseConfigData;
            focuserCommunicator.Config2Received += Focuser2.parseConfigData;
            focuserCommunicator.Status1Received += Focuser1.parseStatusData;
            focuserCommunicator.Status2Received += Focuser2.parseStatusData;
            focuserCommunicator.TempComp1Received += Focuser1.parseTempCompData;
            focuserCommunicator.TempComp2Received += Focuser2.parseTempCompData;
            LoggingStorage.LogMessage("Successfully added event listeners in HubFocuser class", LogEventLevel.Debug);
        }

        #endregion Constructor/Destructor


        #region Command/Event Handling

        /// <summary>
        /// Logs a warning if a timeout occurs and disconnects the hub if more than 10
        /// consecutive timeouts have occurred. If an error event was received then the
        /// InvalidOperationException that is thrown will include the message received with it.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the hub's internal
        /// errorCodeReceived field is not empty. When this occurs it is returned in the form of
        /// a human-readable message along with the exception.</exception>
        internal void HandleTimeoutEvent()
        {
            // A stored firmware error takes priority over counting. The caller gets the device's
            // message, and that timeout is not added to the consecutive count.
            LoggingStorage.LogMessage("A timeout event occurred.", LogEventLevel.Warning);
            if (errorCodeReceived != String.Empty)
            {
                string errorMessageToSend = errorCodeReceived;
                errorCodeReceived = String.Empty;
                throw new InvalidOperationException("The device returned the following error in response to a received command. " + errorMessageToSend);
            }

            // The comparison uses the value before the increment. Ten straight timeouts raise the
            // counter to 10, and the eleventh one sees 10 >= 10, which drops the link and throws.
            if (timeoutCounter++ >= 10)
            {
                focuserCommunicator.DisconnectAndNullify();
                throw new InvalidOperationException("Unable to communicate with device. The device has exceeded the maximum " +
                    "number of allowed consecutive timeouts. Please check your cables to ensure a good clean connection. If the " +
                    "problem continues please contact Jalrobex Technical Support.");
            }

        }


        /// <summary>
        /// Sends one command and blocks for up to responseTimeout ms until the communicator signals
        /// the reply event built from resp. An answered command clears both timeout counters. A
        /// missed reply marks the event as timed out and goes through HandleTimeoutEvent, which may
        /// throw.
        /// </summary>
        internal virtual void sendCommand(string cmd, CmdResponseOptions resp, string purpose, int responseTimeout = CMD_RESPONSE_TIMEOUT)
        {
            try
            {
                FocuserManualResetEvent resetEvent = new FocuserManualResetEvent(resp);
                focuserCommunicator.SendString(cmd, resetEvent);
                if (resetEvent.WaitOne(responseTimeout))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    resetEvent.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Same send-and-wait as the other overload, but the caller supplies the event. Passing
        /// null sends the command and returns at once: there is no wait and no timeout accounting,
        /// which ResetWiredEthernet and the final save commands rely on.
        /// </summary>
        internal virtual void sendCommand(string cmd, FocuserManualResetEvent responseEvent)
        {
            try
            {
                focuserCommunicator.SendString(cmd, responseEvent);
                if (responseEvent != null)
                {
                    if (responseEvent.WaitOne(CMD_RESPONSE_TIMEOUT))
                    {
                        ClearTimeoutCount();
                    }
                    else
                    {
                        responseEvent.SetTimeoutOccurred();
                        HandleTimeoutEvent();
                    }
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Called in response to a FocusLynxDataReceived event. Gets the hub information from the
        /// data sent by the device and calls to update HubInfo object to reflect the new information.
        /// </summary>
        private void parseHubInfo(object sender, EventArgs e)
        {
            LoggingStorage.LogMessage("Parsing HubInfo data", LogEventLevel.Debug);
            // The event argument must be a FocuserDataReceivedEventArgs, or the cast throws. The
            // same holds for every parser below.
            List<string> dataLines = ((FocuserDataReceivedEventArgs)e).ReceivedLines;
            // The snapshot is replaced before the event is set, so that connectHub's
            // firmware-version checks read the new HubInfo once its wait returns.
            LastHubInfo = new HubInfo(dataLines);
            hubInfoReceivedEvent.Set();
        }

        private void parseScanResponse(object sender, EventArgs e)
        {
            List<string> dataLines = ((FocuserDataReceivedEventArgs)e).ReceivedLines;
            LastWiFiScanResult = new WiFiScan(dataLines);
            // The lock is released before the handle is set, so any waiter released by
            // scanReceivedEvent already sees ScanLocked as false.
            ScanLocked = false; // Clear the lock once we receive the response
            scanReceivedEvent.Set();
        }

        private void parseWiFiIPSettings(object sender, EventArgs e)
        {
            List<string> dataLines = ((FocuserDataReceivedEventArgs)e).ReceivedLines;
            LastWiFiIPSettings = new WiFiIPSettings(dataLines);
            wiFiSettingsReceivedEvent.Set();
        }

        private void parseHubIPSettings(object sender, EventArgs e)
        {
            List<string> dataLines = ((FocuserDataReceivedEventArgs)e).ReceivedLines;
            LastHubIPSettings = new HubIPSettings(dataLines);
            wiredSettingsReceivedEvent.Set();
        }

        /// <summary>
        /// The communicator keeps its own counter, so both counters are zeroed together to keep
        /// them in step.
        /// </summary>
        internal void ClearTimeoutCount()
        {
            timeoutCounter = 0;
            focuserCommunicator.TimeoutCounter = 0;
        }

        private void ClearCommErrors()
        {
            LoggingStorage.LogMessage("Clearing communication error count", LogEventLevel.ErrorsOnly);
            ClearTimeoutCount();
        }
        /// <summary>
        /// Keeps only the first reported line and expects at least one line to be present. A later
        /// error overwrites an earlier one that has not been raised yet.
        /// </summary>
        private void focuserCommunicator_FirmwareErrorOccurred(object sender, EventArgs e)
        {
            List<string> dataLines = ((FocuserDataReceivedEventArgs)e).ReceivedLines;
            errorCodeReceived = dataLines[0];

            LoggingStorage.LogMessage("HubFocuser errorCodeReceved field set to: " + errorCodeReceived, LogEventLevel.Warning);
        }


        #endregion Event Handling

        #region Public Methods

        /// <summary>
        /// Opens the link and then asks for, in order: both focuser configs, both statuses, and the
        /// hub info, each with a 4000 ms wait. Firmware-dependent requests follow. Any failure
        /// disconnects and throws a TimeoutException. On success the method returns true and turns
        /// on automatic refresh.
        /// </summary>
        public bool connectHub()
        {
            LoggingStorage.LogMessage("Beginning FocusLynx Connection Sequence", LogEventLevel.Debug);
            // Starting from zero means failures from an earlier session do not count toward the
            // eleven-timeout cutoff.
            ClearCommErrors();

            // Clears any signal left over from an earlier session or an unsolicited reply. Without
            // this, a stale Set could satisfy a wait before the real answer arrives.
            Focuser1.configReceivedEvent.Reset();
            Focuser2.configReceivedEvent.Reset();
            Focuser1.statusReceivedEvent.Reset();
            Focuser2.statusReceivedEvent.Reset();
            Focuser1.tempCompReceivedEvent.Reset();
            Focuser2.tempCompReceivedEvent.Reset();
            hubInfoReceivedEvent.Reset();
            wiFiSettingsReceivedEvent.Reset();
            wiredSettingsReceivedEvent.Reset();

            focuserCommunicator.CreateAndConnect();

            //set up a connection time out call back
            focuserCommunicator.ConnectionTimeout -= HandleConnectionTimeout;
            // Removing before adding keeps exactly one subscription when connectHub runs again on
            // the same communicator, for example during a reconnect.
            focuserCommunicator.ConnectionTimeout += HandleConnectionTimeout;

            try
            {
                // Requests here pass a null event, so the communicator does not signal completion.
                // The wait is instead on the parser-driven handles that the focusers and this
                // class set.
                focuserCommunicator.SendString("<F1GETCONFIG>", null);
                if (!Focuser1.configReceivedEvent.WaitOne(4000))
                {
                    throw new TimeoutException("Timed out waiting for <F1GETCONFIG>, This is the first device call. If this fails it likely means that the connection is not valid.");
                }

                focuserCommunicator.SendString("<F2GETCONFIG>", null);
                if (!Focuser2.configReceivedEvent.WaitOne(4000))
                {
                    throw new TimeoutException("Timed out waiting for <F2GETCONFIG>");
                }

                focuserCommunicator.SendString("<F1GETSTATUS>", null);
                if (!Focuser1.statusReceivedEvent.WaitOne(4000))
                {
                    throw new TimeoutException("Timed out waiting for <F1GETSTATUS>");
                }
                focuserCommunicator.SendString("<F2GETSTATUS>", null);

                if (!Focuser2.statusReceivedEvent.WaitOne(4000))
                {
                    throw new TimeoutException("Timed out waiting for <F2GETSTATUS>");
                }

                focuserCommunicator.SendString("<FHGETHUBINFO>", null);
                if (!hubInfoReceivedEvent.WaitOne(4000))
                {
                    throw new TimeoutException("Timed out waiting for <FHGETHUBINFO>");
                }

                // Only major version 2 or higher asks for TCI. Sending it to older firmware would
                // cost a 4 second wait and then fail the whole connect.
                if (LastHubInfo.HubFirmwareVersion.Major >= 2)
                {
                    // Firmware versions all v2.0 or higher support TCI, so only request it from the ones that support the command to save
                    // on send/receive presses and avoid possible timeouts.
                    focuserCommunicator.SendString("<F1GETTCI>", null);
                    // A major version of 2 or higher is required. For firmware 1.x both TCI
                    // requests are skipped, and the temperature-compensation handles stay
                    // unsignalled.
                    if (!Focuser1.tempCompReceivedEvent.WaitOne(4000))
                    {
                        throw new TimeoutException("Timed out waiting for <F1GETTCI>");
                    }

                    focuserCommunicator.SendString("<F2GETTCI>", null);
                    if (!Focuser2.tempCompReceivedEvent.WaitOne(4000))
                    {
                        throw new TimeoutException("Timed out waiting for <F2GETTCI>");
                    }
                }

                // System.Version compares field by field, and a missing build number counts as
                // lower. So 2.2 falls below 2.2.4 and skips both IP-settings requests, while 2.2.4
                // and 2.3 send them.
                if (LastHubInfo.HubFirmwareVersion >= new Version("2.2.4"))
                {
                    // Firmware versions all v2.2.4 or higher support IP address configuration
                    focuserCommunicator.SendString("<FHGETWIP>", null);
                    if (!wiFiSettingsReceivedEvent.WaitOne(4000))
                    {
                        throw new TimeoutException("Timed out waiting for <FHGETWIP>");
                    }

                    focuserCommunicator.SendString("<FHGETHIP>", null);
                    if (!wiredSettingsReceivedEvent.WaitOne(4000))
                    {
                        throw new TimeoutException("Timed out waiting for <FHGETHIP>");
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception in the sequence, including a failed cast inside a parser or a
                // timeout, is turned into a TimeoutException that carries the original message.
                // Disconnecting first means a half-open link is never left behind.
                focuserCommunicator.DisconnectAndNullify();
                LoggingStorage.LogMessage("Error receiving status and configuration information from device while attempting to connect." + Environment.NewLine + e.Message, LogEventLevel.Error);
                throw new TimeoutException("Error receiving status and configuration information from device while attempting to connect." + Environment.NewLine + e.Message);
            }



            LoggingStorage.LogMessage("Connection sequence completed successfully!", LogEventLevel.Debug);


            // Turned on only after every snapshot has been filled once, so automatic refreshes
            // start from complete data.
            focuserCommunicator.AutoRefreshDeviceInfo = true;
            // Clears the reconnect flag as soon as a reconnect succeeds, before
            // HandleConnectionTimeout leaves its loop.
            ReconnectInProgress = false;
            return true;
        }

        /// <summary>
        /// Drops the link but keeps the communicator's settings, so connectHub can reopen it later.
        /// </summary>
        public void DisconnectHub()
        {
            focuserCommunicator.DisconnectAndNullify();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Reacts to a dropped link on Ethernet or WiFi only; a serial timeout returns at once. It
        /// rebuilds the communicator and runs the whole connect sequence, up to 15 times, and stops
        /// at the first attempt that succeeds.
        /// </summary>
        private void HandleConnectionTimeout()
        {
            if (this.ConnectionMethod == ConnectionMethods.Serial)
            {
                return;
            }

            this.ReconnectInProgress = true;
            // Each attempt calls setupFocuserCommunicator, which disposes the failed link and
            // reads the stored address again. An exception leads to a 10 ms pause before the next
            // attempt, so 15 attempts can pass quickly when the hub refuses outright.
            for (int i = 0; i < 15; i++)
            {
                LoggingStorage.LogMessage("Connection Dropped, Retry attempt: " + (i + 1), LogEventLevel.Error);

                try
                {
                    setupFocuserCommunicator();
                    if (connectHub())
                        break;
                    else
                        Thread.Sleep(3000);
                }
                catch
                {
                    Thread.Sleep(10);
                }
            }

            // Cleared after the loop whether or not any attempt succeeded, so IsHubConnected then
            // reports the real link state.
            this.ReconnectInProgress = false;
        }

        #endregion Private Methods

        #region Action Commands

        /// <summary>
        /// Sets the network security key. Communicates with the device in chunks of 16 because that's he predetermined
        /// size for the device seetting.
        /// </summary>
        public void SetWiFiNetworkSecurityKey(string key)
        {
            // set the key in chunks of 16 characters
            if (key.Length < 1 || key.Length > 64)
                throw new ArgumentOutOfRangeException("The requested key (" + key + ") is out of the acceptable range of 1 to 64 characters.");

            // The key travels in up to four slices of 16 characters, and the digit after FHSWSK
            // gives the slice index. For a 40-character key: slice 0 is characters 0–15, slice 1
            // is 16–31 (since 40 is not below 32), slice 2 is the remaining 8 characters from 32,
            // and slice 3 is not sent.
            var cmd = "<FHSWSK0";
            if (key.Length < 17)
            {
                cmd += key;
                cmd += ">";
            }
            else
            {
                cmd += key.Substring(0, 16);
                cmd += ">";
            }

            // Each slice is its own command with its own reply wait, so a timeout on one slice
            // throws before the later slices are sent.
            sendCommand(cmd, CmdResponseOptions.SET, "setting WiFi security key", CMD_RESPONSE_TIMEOUT);

            // Keys can be up to 64 characters long, so we need to send it in chunks
            if (key.Length > 16)
            {
                cmd = "<FHSWSK1";
                // The limits are checked with < 32 and < 48. A key of exactly 32 characters
                // therefore takes the Substring(16, 16) branch, which still yields the last 16
                // characters.
                if (key.Length < 32)
                {
                    cmd += key.Substring(16);
                    cmd += ">";
                }
                else
                {
                    cmd += key.Substring(16, 16);
                    cmd += ">";
                }

                sendCommand(cmd, CmdResponseOptions.SET, "setting WiFi security key", CMD_RESPONSE_TIMEOUT);
            }

            if (key.Length > 32)
            {
                cmd = "<FHSWSK2";
                if (key.Length < 48)
                {
                    cmd += key.Substring(32);
                    cmd += ">";
                }
                else
                {
                    cmd += key.Substring(32, 16);
                    cmd += ">";
                }

                sendCommand(cmd, CmdResponseOptions.SET, "setting WiFi security key", CMD_RESPONSE_TIMEOUT);
            }

            if (key.Length > 48)
            {
                cmd = "<FHSWSK3";
                // Reached only for keys of 49 to 64 characters. The length check at the top limits
                // this slice to at most 16 characters.
                cmd += key.Substring(48);
                cmd += ">";

                sendCommand(cmd, CmdResponseOptions.SET, "setting WiFi security key", CMD_RESPONSE_TIMEOUT);
            }
        }

        /// <summary>
        /// Sets the WEP network key index. Valid values are 0 to 3.
        /// </summary>
        public void SetWiFiNetworkWepKeyIndex(int index)
        {
            if (index < 0 || index > 3)
                throw new ArgumentOutOfRangeException("The requested WEP Key Index (" + index + ") is not valid.");

            var cmd = "<FHSWWI";
            // The range check has already limited the index to 0–3, so the "0" format always
            // yields a single digit.
            cmd += index.ToString("0");
            cmd += ">";

            sendCommand(cmd, CmdResponseOptions.SET, "setting WiFi WEP key index", CMD_RESPONSE_TIMEOUT);
        }

        /// <summary>
        /// Allows both sending and receiving the current network security mode value. Valid values include:<para/>
        /// A = No Security<para/>
        /// B = WEP<para/>
        /// C = WPA TKIP<para/>
        /// D = WPA AES<para/>
        /// E = WPA2 non-mixed mode<para/>
        /// </summary>
        public void SetWiFiNetworkSecurityMode(string mode)
        {
            // The check is case-sensitive, so "a" is rejected. A null mode also fails every
            // comparison and is rejected with the same exception.
            if (mode != "A" && mode != "B" && mode != "C" && mode != "D" && mode != "E")
                throw new ArgumentOutOfRangeException("The requested security mode (" + mode + ") is not available.");

            var cmd = "<FHSWSM";
            cmd += mode;
            cmd += ">";

            sendCommand(cmd, CmdResponseOptions.SET, "setting WiFi security mode", CMD_RESPONSE_TIMEOUT);
        }

        /// <summary>
        /// Sends the desired SSID to the hub. Name cannot be longer than 32 characters in length.
        /// </summary>
        public void SetWiFiNetworkSSID(string newSSID)
        {
            // SSIDs are sent in two chunks, so we need to send them in this manner.
            // SSIDs are up to 32 characters long

            if (newSSID.Length < 1 || newSSID.Length > 32)
                throw new ArgumentOutOfRangeException("The requested SSID (" + newSSID + ") is out of the acceptable range of 1 to 32 characters.");

            // Same slicing as the security key, but with two slices. A 20-character SSID sends
            // characters 0–15 as slice 0 and the last 4 as slice 1, while an SSID of 16 characters
            // or fewer needs slice 0 only.
            var cmd = "<FHSWSS0";
            if (newSSID.Length < 17)
            {
                cmd += newSSID;
                cmd += ">";
            }
            else
            {
                cmd += newSSID.Substring(0, 16);
                cmd += ">";
            }

            sendCommand(cmd, CmdResponseOptions.SET, "setting WiFi SSID", CMD_RESPONSE_TIMEOUT);

            if (newSSID.Length > 16)
            {
                cmd = "<FHSWSS1";
                cmd += newSSID.Substring(16); // if this is bigger than what the hub is expecting it will be ignored, hence the length limitations of the property.
                cmd += ">";

                sendCommand(cmd, CmdResponseOptions.SET, "setting WiFi SSID", CMD_RESPONSE_TIMEOUT);
            }
        }

        /// <summary>
        /// The preceding Set* WiFi commands only stage values. This command has the hub apply the
        /// staged settings.
        /// </summary>
        public void WiFiPushChanges()
        {
            var cmd = "<FHSWPS>";

            sendCommand(cmd, CmdResponseOptions.SET, "pushing WiFi changes", CMD_RESPONSE_TIMEOUT);
        }

        public void WiFiResetDefaults()
        {
            var cmd = "<FHWIFIDEFAULTS>";

            sendCommand(cmd, CmdResponseOptions.SET, "resetting WiFi defaults", CMD_RESPONSE_TIMEOUT);
        }

        /// <summary>
        /// The block text is inserted verbatim between FHSIPH and &gt;, with no validation. The
        /// send-and-wait below repeats the first sendCommand overload, including the timeout
        /// handling that can throw.
        /// </summary>
        public void SendNewIPData(string newIPBlockNumber)
        {
            string cmd = "<FHSIPH" + newIPBlockNumber + ">";
            try
            {
                LoggingStorage.LogMessage("Sending IP Block " + cmd, LogEventLevel.Debug);
                var resetEvent = new FocuserManualResetEvent(CmdResponseOptions.SET);
                focuserCommunicator.SendString(cmd, resetEvent);
                if (resetEvent.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    resetEvent.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// The block number is formatted into the command in decimal, so block 3 sends
        /// &lt;FHGIPH3&gt;. The method then waits for a SET-type acknowledgement.
        /// </summary>
        public Int32 GetIPBlock(Int32 block)
        {
            string cmd = "<FHGIPH" + block + ">";
            try
            {
                LoggingStorage.LogMessage("Sending Mask Block " + cmd, LogEventLevel.Debug);
                var resetEvent = new FocuserManualResetEvent(CmdResponseOptions.SET);
                focuserCommunicator.SendString(cmd, resetEvent);
                if (resetEvent.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    resetEvent.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch { throw; }
            return 0;

        }

        public void SendNewMaskData(string newMaskBlockNumber)
        {
            string cmd = "<FHSMVH" + newMaskBlockNumber + ">";
            try
            {
                LoggingStorage.LogMessage("Sending Mask Block " + cmd, LogEventLevel.Debug);
                var resetEvent = new FocuserManualResetEvent(CmdResponseOptions.SET);
                focuserCommunicator.SendString(cmd, resetEvent);
                if (resetEvent.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    resetEvent.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch { throw; }
        }

        public void TurnDHCPOff()
        {
            // Sends a fixed string with the same wait-and-count handling as the other network
            // commands. A timeout may throw out of this method.
            string cmd = "<F1SAIPSOFF>";
            try
            {
                LoggingStorage.LogMessage("Sending DHCP Off Command " + cmd, LogEventLevel.Debug);
                var resetEvent = new FocuserManualResetEvent(CmdResponseOptions.SET);
                focuserCommunicator.SendString(cmd, resetEvent);
                if (resetEvent.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    resetEvent.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch { throw; }
        }

        public void TurnDHCPOn()
        {
            string cmd = "<F1SAIPSON>";
            try
            {
                LoggingStorage.LogMessage("Sending DHCP On Command " + cmd, LogEventLevel.Debug);
                var resetEvent = new FocuserManualResetEvent(CmdResponseOptions.SET);
                focuserCommunicator.SendString(cmd, resetEvent);
                if (resetEvent.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    resetEvent.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Timeout handling matches the other network commands, so a missing acknowledgement may
        /// throw out of this method.
        /// </summary>
        public void SaveIPSettings()
        {
            string cmd = "<F1SIPS>";
            try
            {
                LoggingStorage.LogMessage("Saving new IP settings" + cmd, LogEventLevel.Debug);
                var resetEvent = new FocuserManualResetEvent(CmdResponseOptions.SET);
                focuserCommunicator.SendString(cmd, resetEvent);
                if (resetEvent.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    resetEvent.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch { throw; }
        }

        public void ResetWiredEthernet()
        {
            string cmd = "<FHSIPRST>";
            // Passes a null event, so the reset is sent without waiting for a reply and cannot add
            // to the timeout count.
            sendCommand(cmd, null);
        }

        /// <summary>
        /// Configures the hub IP settings.
        /// </summary>
        /// <param name="staticIP">Static Hub IP Address (applies to all profiles or network settings)</param>
        /// <param name="staticMask">Static Hub IP Subnet Mask (applies to all profiles or network settings)</param>
        /// <param name="staticGateway">Static Hub IP Gateway Address (applies to all profiles or network settings)</param>
        /// <param name="staticDHCPon">Does DHCP apply to all profiles/network settings</param>
        public void ConfigureHubIPSettings(IPAddress staticIP, IPAddress staticMask, IPAddress staticGateway, bool staticDHCPon)
        {
            // Each value is sent to the device with its own command

            // Set the IPAddress field
            SetIPValue(CommandStrings.SetHubIPAddress, staticIP);

            // Set subnet
            SetIPValue(CommandStrings.SetHubMask, staticMask);


            // Set gateway
            SetIPValue(CommandStrings.SetHubGateway, staticGateway);


            // Set DHCP
            SetDHCPValue(CommandStrings.SetHubDHCP, staticDHCPon);

            // Save the hub IP settings
            sendCommand("<FHSAVEIP>", null);
        }

        internal void SetIPValue(string command, IPAddress IP)
        {
            var resetEvent = new FocuserManualResetEvent(CmdResponseOptions.SET);
            sendCommand("<FH" + command + IP.ToString() + ">", resetEvent);
        }

        /// <summary>
        /// The flag is encoded as a single digit, with true sent as 1 and false as 0, just before
        /// the closing &gt;.
        /// </summary>
        internal void SetDHCPValue(string command, bool on)
        {
            var resetEvent = new FocuserManualResetEvent(CmdResponseOptions.SET);
            var onStr = on ? "1" : "0";
            sendCommand("<FH" + command + onStr + ">", resetEvent);
        }


        /// <summary>
        /// Configures the WiFi IP settings.
        /// </summary>
        /// <param name="staticIP">Static WiFi IP Address (applies to all profiles or network settings)</param>
        /// <param name="staticMask">Static WiFi IP Subnet Mask (applies to all profiles or network settings)</param>
        /// <param name="staticGateway">Static WiFi IP Gateway Address (applies to all profiles or network settings)</param>
        /// <param name="staticDHCPon">Does DHCP apply to all profiles/network settings</param>
        public void ConfigureWiFiIPSettings(IPAddress staticIP, IPAddress staticMask, IPAddress staticGateway, bool staticDHCPon)
        {
            // Each value is sent to the device with its own command

            // IPAddress
            SetIPValue(CommandStrings.SetWiFiIPAddress, staticIP);

            // Set subnet
            SetIPValue(CommandStrings.SetWiFiMask, staticMask);


            // Set gateway
            SetIPValue(CommandStrings.SetWiFiGateway, staticGateway);


            // Set DHCP
            SetDHCPValue(CommandStrings.SetWiFiDHCP, staticDHCPon);


            // Save the WiFi IP settings
            sendCommand("<FHSAVEWF>", null);

        }

        #endregion Action Commands

        #region Public Properties



        /// <summary>
        /// These read only the last received HubInfo. The setters further down send commands but do
        /// not change this snapshot, so a getter keeps returning the old value until a new hub-info
        /// reply replaces it.
        /// </summary>
        public Version FirmwareVersion { get { return LastHubInfo.HubFirmwareVersion; } }
        public bool IsInSleepMode { get { return LastHubInfo.IsInSleepMode; } }
        public IPAddress WiredIPAddress { get { return LastHubInfo.WiredIPAddress; } }
        public bool WiFiModuleAttached { get { return LastHubInfo.WiFiModuleAttached; } }
        public bool WiFiModuleConnected { get { return LastHubInfo.WiFiModuleConnected; } }
        public Version WiFiFirmwareVersion { get { return LastHubInfo.WiFiFirmwareVersion; } }
        public bool FirmwareVersionOk { get { return LastHubInfo.WifiModFirmwareVersionOk; } }


        public string WiFiNetworkSSID
        {
            get { return LastHubInfo.WiFiNetworkSSID; }
            set { SetWiFiNetworkSSID(value); }
        }
        public IPAddress WiFiIPAddress { get { return LastHubInfo.WiFiIPAddress; } }
        public string WiFiNetworkSecurityMode { get { return LastHubInfo.WiFiNetworkSecurityMode; } set { SetWiFiNetworkSecurityMode(value); } }
        public string WiFiNetworkSecurityKey { get { return LastHubInfo.WiFiNetworkSecurityKey; } set { SetWiFiNetworkSecurityKey(value); } }
        public int WiFiNetworkWepKeyIndex { get { return LastHubInfo.WiFiNetworkWepKeyIndex; } set { SetWiFiNetworkWepKeyIndex(value); } }

        /// <summary>
        /// The getter reads the communicator, while the setter writes both the communicator and the
        /// stored setting. The stored setting is what lets a later rebuild keep the new port.
        /// </summary>
        public string COMPortName
        {
            get { return focuserCommunicator.ComPortName; }
            set
            {
                // Refuses while connected, so an open serial link is never retargeted underneath
                // itself.
                if (focuserCommunicator.IsConnected)
                    throw new InvalidOperationException("You cannot change the COM Port Name while the hub is connected.");

                LoggingStorage.LogMessage("Setting COM Port to " + value + " and storing in profile.", LogEventLevel.Debug);
                focuserCommunicator.ComPortName = value;
                SettingsStorage.SetSetting(pCOMPortName, value);
            }
        }

        /// <summary>
        /// Reports the DHCP flag from the last hub info, not from a live query. After TurnDHCPOn or
        /// TurnDHCPOff it stays stale until hub info is fetched again.
        /// </summary>
        public bool GetDHCPState()
        {
            return this.LastHubInfo.IsDHCPOn;
        }

        /// <summary>
        /// Starts a scan and waits only for the acknowledgement. Scan entries are then read one at
        /// a time through AdvanceNetworkBuffer and GetTheBufferedNetwork.
        /// </summary>
        public void PerformWiFiScan()
        {
            // Send Command
            var cmd = "<F1";
            cmd += "WIFISCAN>";
            sendCommand(cmd, CmdResponseOptions.SET, "requesting a WiFi scan", CMD_RESPONSE_TIMEOUT);
        }

        public void AdvanceNetworkBuffer()
        {
            // Send Command
            var cmd = "<F1";
            cmd += "LOADNET>";
            sendCommand(cmd, CmdResponseOptions.SET, "requesting loading the next scan into the buffer", CMD_RESPONSE_TIMEOUT);
        }

        /// <summary>
        /// Sets the lock and sends with no reply event, so the method returns at once. The lock
        /// stays set until parseScanResponse receives the scan data.
        /// </summary>
        public void GetTheBufferedNetwork()
        {
            // Send Command
            var cmd = "<F1";
            cmd += "GETNET>";
            ScanLocked = true;
            focuserCommunicator.SendString(cmd, null);

        }

        /// <summary>
        /// IPAddress.Parse runs before the setting is stored, so an unparsable string throws a
        /// FormatException and nothing is persisted. Reading the getter needs an existing
        /// EthernetEndPoint on the communicator.
        /// </summary>
        public string IPAddr { get { return focuserCommunicator.EthernetEndPoint.Address.ToString(); } set { focuserCommunicator.EthernetEndPoint.Address = IPAddress.Parse(value); SettingsStorage.SetSetting(pIPAddress, value); } }

        #endregion Public Properties
    }

    public class WiFiScan : WiFiScanResult, IFocuserData
    {
        /// <summary>
        /// The empty instance is the default value of LastWiFiScanResult until the first scan reply
        /// arrives.
        /// </summary>
        internal WiFiScan() { }

        /// <summary>
        /// Reads each field by its exact label, doubled spaces included, so the key strings must
        /// match the device text character for character. Convert.ToInt32 gives 0 for a null string
        /// and throws a FormatException for non-numeric text. Any exception here propagates out of
        /// parseScanResponse.
        /// </summary>
        internal WiFiScan(List<string> data)
        {
            DataParser parser;
            try { parser = new DataParser(data, null); }
            catch { throw; }

            try
            {
                CurrentNetworkIndex = Convert.ToInt32(parser.GetDataFromKey("SC Index"));
                ScanID = Convert.ToInt32(parser.GetDataFromKey("Scan  ID"));
                FoundNetworkCount = Convert.ToInt32(parser.GetDataFromKey("NetCount"));
                IndexedNetworkSSID = RemoveTroublesomeCharacters(parser.GetDataFromKey("ScanSSID"));
                IndexedNetworkSecurityMode = Convert.ToInt32(parser.GetDataFromKey("Sec Mode"));
                IndexedNetworkType = Convert.ToInt32(parser.GetDataFromKey("Net Type"));
                IndexedNetworkSignalStrengh = Convert.ToInt32(parser.GetDataFromKey("Sig  Str"));
                // Uses local time, not UTC.
                DataRevievedTime = DateTime.Now;
            }
            catch { throw; }
        }

        private static string RemoveTroublesomeCharacters(string inString)
        {
            if (inString == null) return null;

            // Drop characters that are not valid in XML.
            StringBuilder sb = new StringBuilder();

            foreach (var ch in inString)
            {
                if (System.Xml.XmlConvert.IsXmlChar(ch))
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
    }
}
