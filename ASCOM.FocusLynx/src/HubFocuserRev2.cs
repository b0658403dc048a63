using System;
using System.IO.Ports;
using System.Threading;
using ASCOM.Utilities;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Optec;
using System.Linq;

namespace ASCOM.FocusLynx
{
    /// <summary>
    /// Driver object for one of the two focusers on a hub. Hub-wide state (communicator, hub info,
    /// Wi-Fi settings, client list) is static and shared by both instances; per-focuser config and
    /// status are instance fields filled by the communicator's event handlers.
    /// </summary>
    public class HubFocuserRev2
    {
        const char newline = '\n';

        #region Constructor, Instance Setup

        const string pDriverID = "ASCOM.FocusLynx.Focuser";
        const string pUnusedDriverID = "ASCOM.FocusLynx2.Focuser";
        const string pConnMeth = "ConnectionMethod";
        const string pCOMPortName = "COM Port Name";
        const string pIPAddress = "IP Address";
        const string pTcpipPort = "TCP/IP Port";
        /// <summary>
        /// The wired and Wi-Fi links use different TCP ports on the same address;
        /// setupFocuserCommunicator picks one by connection method.
        /// </summary>
        const string pWiredEthPort = "9760";
        const string pWiFiEthPort = "9761";

        /// <summary>
        /// Milliseconds to wait for the reply to a single command before it counts as a timeout.
        /// </summary>
        const int CMD_RESPONSE_TIMEOUT = 2000;  // Timeout receiving response to a command

        private FOCUSER_NUMBER focuserNumber;        // Number of this focuser instance.

        private int maxPosition;
        private bool tempCompEnabled;
        private int tempCompA;
        private int tempCompB;
        private int tempCompC;
        private int tempCompD;
        private int tempCompE;
        private bool backlashCompEnabled;
        private UInt32 backlashCompSteps;
        private Int32 ledBrightness;
        private bool tempCompAtStart;
        private double tempOffset;

        private string nickname = "Unknown";
        private string deviceType = "OA";
        private string tempCompMode = "";

        private double currentTempC;
        /// <summary>
        /// Volatile because these are written by the communicator's receive handlers and read from
        /// API calls on other threads.
        /// </summary>
        private volatile int currentPosSteps;
        private volatile int targetPosSteps;
        private volatile bool isMoving;
        private bool isHoming;
        private bool isHomed;
        private volatile bool ffDetected;
        private volatile bool tempProbeAttached;
        private bool remoteInOutAttached;
        private bool handControlAttached;
        private bool reverseOn;

        static Version hubFirmwareVersion;
        static bool isInSleepMode;
        static IPAddress wiredIPAddress;

        static bool isDHCPOn;

        static bool wiFiModuleAttached;
        static bool wiFiModuleConnected;
        static Version wiFiFirmwareVersion;
        static bool wifiModFirmwareVersionOk;
        static string wiFiNetworkSSID;
        static IPAddress wiFiIPAddress;
        static string wiFiNetworkSecurityMode;
        static string wiFiNetworkSecurityKey;
        static int wiFiNetworkWepKeyIndex;

        // temp interecpt values
        int tempIntA;
        int tempIntB;
        int tempIntC;
        int tempIntD;
        int tempIntE;
        double stepsize;

        // Signaling events for this instance.
        AutoResetEvent configReceivedEvent = new AutoResetEvent(false);
        AutoResetEvent statusReceivedEvent = new AutoResetEvent(false);
        AutoResetEvent tempCompReceivedEvent = new AutoResetEvent(false);

        static Dictionary<string, bool> clientConnections;
        static ConnectionMethods connectionMethod;

        static FocuserCommunicatorAsync focuserCommunicator;
        static AutoResetEvent hubInfoReceivedEvent;

        private HubFocuserRev2(FOCUSER_NUMBER n)
        {
            EventLogger.LogMessage("Constructing NON-STATIC HubFocuser class instance " + n.ToString(), TraceLevel.Info);
            clientConnections = new Dictionary<string, bool>();
            this.focuserNumber = n;
        }
        /// <summary>
        /// Order matters here: the shared collections, events and counters must exist before
        /// PopulateFocuserTypes clears the type list, and both instances must exist before
        /// setupFocuserCommunicator subscribes their parse handlers.
        /// </summary>
        static HubFocuserRev2()
        {
            hubFirmwareVersion = new Version();
            isInSleepMode = false;
            wiredIPAddress = new IPAddress(0);
            isDHCPOn = false;
            wiFiModuleAttached = false;
            wiFiModuleConnected = false;

            wiFiFirmwareVersion = new Version();
            wifiModFirmwareVersionOk = false;
            wiFiNetworkSSID = "";
            wiFiIPAddress = new IPAddress(0);
            wiFiNetworkSecurityMode = "";
            wiFiNetworkSecurityKey = "";
            wiFiNetworkWepKeyIndex = 0;

            clientConnections = new Dictionary<string, bool>();
            hubInfoReceivedEvent = new AutoResetEvent(false);

            timeoutCounter = 0;
            badResponseCounter = 0;
            errorCodeReceived = "";
            focuserTypes = new List<FocuserType>();

            EventLogger.LogMessage("Constructing STATIC HubFocuser class.", TraceLevel.Info);

            ASCOM.Utilities.Profile p = new Profile() { DeviceType = "Focuser" };

            // Populate list of available focuser types
            PopulateFocuserTypes();

            // Read the profile to determine if we are using IP or a Serial Port. Default to Serial port
            connectionMethod =
                (ConnectionMethods)Enum.Parse(typeof(ConnectionMethods), p.GetValue(pDriverID, pConnMeth, string.Empty, ConnectionMethods.Serial.ToString()));

            // Update the Dummy driver to contain a displayable string in the name field.
            // This will cause the chooser to show "FocusLynx 2" instead of FocusLynx Focuser 2" in the chooser.
            const string dummyValue = "This profile item is not used to store any settings. It's only purpose is to link "
            + " the FocusLynx Focuser 2, shown in the chooser, to a ProgID used for COM object creation.";
            p.WriteValue(pUnusedDriverID, "Note:", dummyValue);

            // Built eagerly so setupFocuserCommunicator can attach instance1 and instance2
            // handlers; the lazy checks in Instance1 and Instance2 only cover a null field.
            instance1 = new HubFocuserRev2(FOCUSER_NUMBER.ONE);
            instance2 = new HubFocuserRev2(FOCUSER_NUMBER.TWO);

            setupFocuserCommunicator();
        }

        static HubFocuserRev2 instance1, instance2;

        /// <summary>
        /// Get Singleton instance of Config1 instance of Hub Focuser class.
        /// </summary>
        public static HubFocuserRev2 Instance1
        {
            get
            {
                if (instance1 == null)
                {
                    instance1 = new HubFocuserRev2(FOCUSER_NUMBER.ONE);
                }
                return instance1;
            }
        }

        /// <summary>
        /// Get Singleton instance of Config2 instance of Hub Focuser class.
        /// </summary>
        public static HubFocuserRev2 Instance2
        {
            get
            {
                if (instance2 == null)
                {
                    instance2 = new HubFocuserRev2(FOCUSER_NUMBER.TWO);
                }
                return instance2;
            }
        }

        /// <summary>
        /// Gets or Sets the IP Address when the driver is configured to use Ethernet communications. If the communications method is
        /// Serial AND a Set command is executed, the method will store the requested value and communication method in the settings,
        /// but will not close and restart the connection so that the driver knows how to communicate with the device. The next time
        /// the driver is started up, the proper connection type will be established. The reason for this is to allow one app to set up
        /// the driver remotely to communicate through ethernet if required, but not disenfranchise the other app that didn't ask for
        /// the change.
        /// </summary>
        public static string IPAddr
        {
            get
            {
                return focuserCommunicator.EthernetEndPoint.Address.ToString();
            }
            set
            {
                // IPAddress.Parse throws on a bad string before the profile is written, so an
                // invalid address is never stored. The live connection is not restarted.
                focuserCommunicator.EthernetEndPoint.Address = IPAddress.Parse(value);    // an exception will be thrown if the value isn't valid.
                Profile p = new Profile() { DeviceType = "Focuser" };
                p.WriteValue(pDriverID, pIPAddress, value);
            }
        }

        /// <summary>
        /// Gets the Port number when the driver is configured to use Ethernet communications.
        /// </summary>
        public static string TCPIPPort
        {
            get
            {
                return focuserCommunicator.EthernetEndPoint.Port.ToString();
            }
        }

        /// <summary>
        /// Set and Get the name of the COM Port that will be used to communicate with the focuser.
        /// </summary>
        public static string COMPortName
        {
            get
            {
                return focuserCommunicator.ComPortName;
            }
            set
            {
                // The port name is only read when a connection is created, so changing it while
                // connected would leave the stored name and the open port out of step.
                if (focuserCommunicator.IsConnected)
                {
                    throw new ApplicationException("You cannot change the COM Port Name while the hub is connected.");
                }
                EventLogger.LogMessage("Setting COM Port to " + value + " and storing in profile.", TraceLevel.Info);
                focuserCommunicator.ComPortName = value;
                // update profile info.
                Profile p = new Profile() { DeviceType = "Focuser" };
                p.WriteValue(pDriverID, pCOMPortName, value);
            }
        }

        /// <summary>
        /// Returns the firmware version of the hub we're connected to.
        /// </summary>
        public static Version FirmwareVersion
        {
            get
            {
                return hubFirmwareVersion;
            }
        }

        /// <summary>
        /// Returns whether the hub is currently connected or not.
        /// </summary>
        public static bool IsHubConnected
        {
            get
            {
                return focuserCommunicator.IsConnected;
            }
        }

        /// <summary>
        /// Gets and returns the currently stored connection method for FocusLynx. If you need to know what connection method the driver
        /// is using to connect to the device whether or not it is currently connected, check this property's value.
        /// </summary>
        public static ConnectionMethods ConnectionMethod
        {
            get
            {
                return connectionMethod;
            }
            set
            {
                EventLogger.LogMessage("Setting FocusLynx Connection method to " + value.ToString(), TraceLevel.Info);
                // Same value returns without touching the profile or rebuilding the communicator.
                if (value == connectionMethod)
                {
                    EventLogger.LogMessage("New connection method was same as current connection method. No action taken.", TraceLevel.Info);
                    return;
                }

                if (focuserCommunicator.IsConnected)
                {
                    throw new ApplicationException("Focuser hub must be disconnected to change connection method.");
                }

                // Profile first, then rebuild, so setupFocuserCommunicator reads settings that
                // match the new method.
                connectionMethod = value;
                Profile p = new Profile() { DeviceType = "Focuser" };
                p.WriteValue(pDriverID, pConnMeth, value.ToString());
                setupFocuserCommunicator();
            }
        }

        #endregion
        #region HubInfo

        /// <summary>
        /// Returns the firmware version of the Hub we are connected to.
        /// </summary>
        public static Version HubFirmwareVersion
        {
            get
            {
                return hubFirmwareVersion;
            }

        }
        #endregion
        #region Static methods

        /// <summary>
        /// Responds with a boolean value that indicates whether or not any errors have occurred when communicating with the device.
        /// Any trapped ApplicationExceptions that occur during communication issues are considered errors.
        /// </summary>
        private static bool CommErrorOccurred
        {
            get
            {
                // True while either consecutive-failure counter is above zero; both reset on the
                // next good reply.
                if (timeoutCounter > 0 || badResponseCounter > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if any client is reporting as connected
        /// </summary>
        private static bool aClientIsStillConnected
        {
            get
            {
                // Counts only clients flagged true; registered but disconnected IDs do not keep
                // the hub open.
                if (clientConnections.Count(c => c.Value) > 0)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion
        #region Current Device State information queries

        /// <summary>
        /// Number of steps the device can move from 0 to HOME_POSITION
        /// </summary>
        public int MaxPosition
        {
            get
            {
                return maxPosition;
            }
        }

        /// <summary>
        /// Current, quickly updated position. Could be in the middle of a move. use IsMoving and IsHoming to know if a move is in progress.
        /// </summary>
        public int CurrentPositionSteps
        {
            get
            {
                return currentPosSteps;
            }
        }

        /// <summary>
        /// Returns the focuser number for this instance
        /// </summary>
        public string FocuserNumber
        {
            get
            {
                return focuserNumber.ToString();
            }
        }

        /// <summary>
        /// Current Focuser Position in microns. if stepsize not known accurately, avoid using this method due to the risk of confusion.
        /// </summary>
        public int CurrentPositionMicrons
        {
            get
            {
                throw new ApplicationException(); // not implemented
            }
        }

        /// <summary>
        /// Current Target Position that the device should move toward not valid when IsMoving == false.
        /// </summary>
        public int TargetPositionSteps
        {
            get
            {
                return targetPosSteps;
            }
        }

        /// <summary>
        /// Current Target Position (in microns) that the device should move toward Relevant only when IsMoving == true
        /// </summary>
        public int TargetPositionMicrons
        {
            get
            {
                throw new ApplicationException(); // not implemented
            }
        }

        /// <summary>
        /// Temperature in Celcius at the remote lens cell location (or temp probe location)
        /// </summary>
        public double CurrentTempC
        {
            get
            {
                return currentTempC;
            }
        }

        public bool RemoteInOutAttached
        {
            get
            {
                return remoteInOutAttached;
            }
        }

        /// <summary>
        /// Temperature in Fahrenheit at the remote lens cell location (or temp probe location)
        /// </summary>
        public double CurrentTempF
        {
            get
            {
                throw new ApplicationException(); // not implemented
            }
        }

        /// <summary>
        /// Temperature in Kelvin at the lens cell (lens temp) or focus tube location (external temp) 
        /// </summary>
        public double CurrentTempK
        {
            get
            {
                throw new ApplicationException(); // not implemented
            }
        }

        /// <summary>
        /// True when the device type designator denotes an absolute focuser (designators beginning with 'O').
        /// </summary>
        public bool IsAbsolute
        {
            get
            {
                // Reads the first character only. deviceType starts as "OA" and is replaced from
                // config data, so it is non-empty before the first config arrives.
                return (deviceType[0] == 'O');
            }
        }

        /// <summary>
        /// Account for temp probe bias
        /// </summary>
        public double TempOffset
        {
            get
            {
                return tempOffset;
            }
            set
            {
                tempOffset = value;
            }
        }

        /// <summary>
        /// Indicates whether device is presently in a move.
        /// </summary>
        public bool IsMoving
        {
            get
            {
                return isMoving;
            }
        }

        /// <summary>
        /// Indicates whether device is presently in a HOME operation.
        /// </summary>
        public bool IsHoming
        {
            get
            {
                return isHoming;
            }
        }

        /// <summary>
        /// Indicates whether Fast Focus switch has been detected on an TCF-FastFocus focuser
        /// </summary>
        public bool FFDetected
        {
            get
            {
                return ffDetected;
            }
        }
        #endregion
        #region Current Device Config Information Queries

        /// <summary>
        /// Get and Set the name of this device assigned by the user.
        /// </summary>
        public string Nickname
        {
            get
            {
                return nickname;
            }
            set
            {
                setDeviceNickname(value);
            }
        }

        /// <summary>
        /// Get and Set the type of focuser attached
        /// </summary>
        public string DeviceType
        {
            get
            {
                return deviceType;
            }
            set
            {
                setDeviceType(value);
            }
        }

        /// <summary>
        /// Get and Set the LED backlight brightness.
        /// </summary>
        public int LEDBrightness
        {
            get
            {
                return ledBrightness;
            }
            set
            {
                setLEDBrightness(value);
            }
        }

        /// <summary>
        /// Get and Set Backlash Compensation Enabled flag
        /// </summary>
        public bool BacklashCompEnabled
        {
            get
            {
                return backlashCompEnabled;
            }
            set
            {
                setBacklashCompEnabled(value);
            }
        }

        /// <summary>
        /// Get and Set the number of backlash compensation steps to take
        /// </summary>
        public UInt32 BacklashCompSteps
        {
            get
            {
                return backlashCompSteps;
            }
            set
            {
                setBacklashCompSteps(value);
            }
        }

        /// <summary>
        /// Get and Set the Temp Comp Enabled flag. This is only applicable to absolute devices (AbsoluteDevice == true)
        /// </summary>
        public bool TempCompEnabled
        {
            get
            {
                return tempCompEnabled;
            }
            set
            {
                setTempCompEnabled(value);
            }
        }


        /// <summary>
        /// if true, the remote temp probe is attached.
        /// </summary>
        public bool TempProbeAttached
        {
            get
            {
                return tempProbeAttached;
            }
        }

        /// <summary>
        /// Get and Set the temp comp mode, only if the device is an absolute, and the temp comp flag is set. Valid modes are A - E.
        /// </summary>
        public string TempCompMode
        {
            get
            {
                return tempCompMode;
            }
            set
            {
                setTempCompMode(value);
            }
        }

        /// <summary>
        /// Get and Set the TempCompAtStart
        /// </summary>
        public bool TempCompAtStart
        {
            get
            {
                return tempCompAtStart;
            }
            set
            {
                setTempCompAtStart(value);
            }
        }
        #endregion
        #region Hub Info Queries

        /// <summary>
        /// is true if remote board is in sleep mode.
        /// </summary>
        public static bool IsInSleepMode
        {
            get
            {
                return isInSleepMode;
            }
        }

        /// <summary>
        /// returns the IP address the board is using.
        /// </summary>
        public static IPAddress WiredIPAddress
        {
            get
            {
                return wiredIPAddress;
            }
        }

        public static bool WiFiModuleAttached
        {
            get
            {
                return wiFiModuleAttached;
            }
        }

        public static bool WiFiModuleConnected
        {
            get
            {
                return wiFiModuleConnected;
            }
        }

        public static Version WiFiFirmwareVersion
        {
            get
            {
                return wiFiFirmwareVersion;
            }
        }

        public static bool FirmwareVersionOk
        {
            get
            {
                return wifiModFirmwareVersionOk;
            }
        }

        public static string WiFiNetworkSSID
        {
            get
            {
                return wiFiNetworkSSID;
            }
            set
            {
                SetWiFiNetworkSSID(value);
            }
        }

        public static IPAddress WiFiIPAddress
        {
            get
            {
                return wiFiIPAddress;
            }
        }

        public static string WiFiNetworkSecurityMode
        {
            get
            {
                return wiFiNetworkSecurityMode;
            }
            set
            {
                SetWiFiNetworkSecurityMode(value);
            }
        }

        public static string WiFiNetworkSecurityKey
        {
            get
            {
                return wiFiNetworkSecurityKey;
            }
            set
            {
                SetWiFiNetworkSecurityKey(value);
            }
        }

        public static int WiFiNetworkWepKeyIndex
        {
            get
            {
                return wiFiNetworkWepKeyIndex;
            }
            set
            {
                SetWiFiNetworkWepKeyIndex(value);
            }
        }
        #endregion

        #region Communication with hardware

        /// <summary>
        /// Tears down any existing communicator and builds a new one for the current connection
        /// method. Safe to call when none exists yet.
        /// </summary>
        private static void setupFocuserCommunicator()
        {
            // remove listeners and close communicator
            try
            {
                // On the first call focuserCommunicator is null, so these lines throw and the
                // catch below skips them.
                focuserCommunicator.HubInfoReceived -= parseHubInfo;
                focuserCommunicator.FirmwareErrorOccurred -= focuserCommunicator_FirmwareErrorOccurred;
                focuserCommunicator.Config1Received -= instance1.parseConfigData;
                focuserCommunicator.Config2Received -= instance2.parseConfigData;
                focuserCommunicator.Status1Received -= instance1.parseStatusData;
                focuserCommunicator.Status2Received -= instance2.parseStatusData;
                focuserCommunicator.TempComp1Received -= instance1.parseTempCompData;
                focuserCommunicator.TempComp2Received -= instance2.parseTempCompData;
                EventLogger.LogMessage("Successfully removed event listeners in HubFocuser class", TraceLevel.Info);
            }
            catch
            {
                // ignore any error caused by no communicator object.
            }

            try
            {
                if (focuserCommunicator != null)
                {
                    focuserCommunicator.DisconnectAndNullify();
                }
            }
            catch
            {
                // ignore
            }

            try
            {
                focuserCommunicator = null;
            }
            catch
            {
                // ignore
            }

            // Read the profile for the appropriate settings and create new communicator.
            Profile p = new Profile() { DeviceType = "Focuser" };
            // Both settings are read whatever the method; the defaults apply when the profile has
            // no value yet.
            string comPortName = p.GetValue(pDriverID, pCOMPortName, string.Empty, "COM1");
            string tcpipAddress = p.GetValue(pDriverID, pIPAddress, string.Empty, "192.168.1.100");

            switch (connectionMethod)
            {
                case ConnectionMethods.Serial:
                // Any unrecognised method falls through to serial.
                default:
                    focuserCommunicator = new SerialCommunicatorAsync(comPortName);
                    break;

                case ConnectionMethods.WiredEthernet:
                    string port = pWiredEthPort;
                    focuserCommunicator = new EthernetCommunicatorAsync(tcpipAddress, port);
                    break;

                case ConnectionMethods.WiFi:
                    string port2 = pWiFiEthPort;
                    focuserCommunicator = new EthernetCommunicatorAsync(tcpipAddress, port2);
                    break;
            }

            // Handlers are attached only after the new object exists, so every communicator gets
            // exactly one set of subscriptions.
            focuserCommunicator.HubInfoReceived += parseHubInfo;
            focuserCommunicator.FirmwareErrorOccurred += focuserCommunicator_FirmwareErrorOccurred;
            focuserCommunicator.Config1Received += instance1.parseConfigData;
            focuserCommunicator.Config2Received += instance2.parseConfigData;
            focuserCommunicator.Status1Received += instance1.parseStatusData;
            focuserCommunicator.Status2Received += instance2.parseStatusData;
            focuserCommunicator.TempComp1Received += instance1.parseTempCompData;
            focuserCommunicator.TempComp2Received += instance2.parseTempCompData;
            EventLogger.LogMessage("Successfully added event listeners in HubFocuser class", TraceLevel.Info);

        }

        /// <summary>
        /// Handshake run when the first client connects. Each step waits up to 4000 ms for its
        /// reply event before sending the next request, so the parsed fields are filled in a known
        /// order. Any missed step fails the whole sequence.
        /// </summary>
        static void connectHub()
        {
            EventLogger.LogMessage("Beginning FocusLynx Connection Sequence", TraceLevel.Info);
            ClearCommErrors();

            bool success = false;

            // Opens the link. Every request below depends on it.
            focuserCommunicator.CreateAndConnect();

            // first, request configuration and status information(2 or 3 received strings) from focuser 1
            focuserCommunicator.SendString("<F1GETCONFIG>");
            if (instance1.configReceivedEvent.WaitOne(4000))
            {
                // then configuration and status information(2 or 3 received strings) from focuser 2
                focuserCommunicator.SendString("<F2GETCONFIG>");
                if (instance2.configReceivedEvent.WaitOne(4000))
                {

                    // then current Status information from the both focusers
                    focuserCommunicator.SendString("<F1GETSTATUS>");
                    if (instance1.statusReceivedEvent.WaitOne(4000))
                    {
                        focuserCommunicator.SendString("<F2GETSTATUS>");
                        if (instance2.statusReceivedEvent.WaitOne(4000))
                        {
                            // then hub information (which wireless modules are attached and such, plus the hub FW version number)
                            focuserCommunicator.SendString("<FHGETHUBINFO>");
                            // hubFirmwareVersion is only valid after this event, so the version
                            // checks below must come after it.
                            if (hubInfoReceivedEvent.WaitOne(4000))
                            {

                                // if the hub is Rev 2
                                if (hubFirmwareVersion.Major != 1)
                                {
                                    // then request temp comp info
                                    focuserCommunicator.SendString("<F1GETTCI>");
                                    // A missing TCI reply is fatal only for major version 2; for
                                    // later majors the timeout is tolerated and the next step runs
                                    // anyway.
                                    if (instance1.tempCompReceivedEvent.WaitOne(4000) || (hubFirmwareVersion.Major != 2))
                                    {
                                        focuserCommunicator.SendString("<F2GETTCI>");
                                        if (instance2.tempCompReceivedEvent.WaitOne(4000) || (hubFirmwareVersion.Major != 2))
                                        {
                                            success = true;
                                        }
                                    }
                                }
                                else
                                {
                                    success = true;
                                }
                            }
                        }
                    }

                }
            }
            // if we failed to get all the information for both focusers, tell the app and disconnect the hub.
            if (!success)
            {
                // Closes the partly opened link before throwing, so a later ConnectClient starts a
                // fresh sequence.
                focuserCommunicator.DisconnectAndNullify();
                throw new ApplicationException("Error receiving status and configuration information from device while attempting to connect");
            }

            EventLogger.LogMessage("Connection sequence completed successfully!", TraceLevel.Info);
            // Connected properly!

            // start asynchronous port polling.
            focuserCommunicator.AutoRefreshDeviceInfo = true;

        }

        /// <summary>
        /// Parses the hub info reply by position, not by key, so the line order is fixed. Each line
        /// carries an 11-character tag that is stripped.
        /// </summary>
        static void parseHubInfo(object sender, EventArgs e)
        {
            EventLogger.LogMessage("Parsing HubInfo data", TraceLevel.Info);
            List<string> receivedData = ((FocuserDataReceivedEventArgs)e).ReceivedLines;
            int skipLen = 11;             // skip past the tag info on each line
            int curCount = 0;
            string tempString = "";

            NumberFormatInfo numFormat = new NumberFormatInfo();
            numFormat.NegativeSign = "-";
            numFormat.PositiveSign = "+";
            numFormat.NumberDecimalSeparator = ".";
            numFormat.NumberGroupSeparator = ",";

            tempString = receivedData[curCount++].Substring(skipLen);
            hubFirmwareVersion = new Version(tempString);

            isInSleepMode = (receivedData[curCount++].Substring(skipLen) == "1");
            wiredIPAddress = IPAddress.Parse(receivedData[curCount++].Substring(skipLen));

            Version dhcpMinimumVersion = new Version("1.0.8");
            // Hubs older than 1.0.8 send no DHCP line. Reading it anyway would shift every later
            // field by one line.
            if (hubFirmwareVersion >= dhcpMinimumVersion)
            {
                // "1" on this line means DHCP is on, as for the other flags of this reply.
                isDHCPOn = (receivedData[curCount++].Substring(skipLen) == "1");
            }

            wiFiModuleAttached = (receivedData[curCount++].Substring(skipLen) == "1");
            wiFiModuleConnected = (receivedData[curCount++].Substring(skipLen) == "1");
            // rest of the data requires a WiFi module to continue parsing correctly.
            // If no Wifi module, then load defaults for wifi parameters
            if (!wiFiModuleConnected)
            {
                EventLogger.LogMessage("WiFi Module is not Connected yet", TraceLevel.Info);
                wiFiFirmwareVersion = new Version(0, 0, 0, 0);
                wifiModFirmwareVersionOk = false;
                wiFiNetworkSSID = string.Empty;
                wiFiNetworkSecurityMode = string.Empty;
                wiFiNetworkSecurityKey = string.Empty;
                wiFiNetworkWepKeyIndex = 0;

            }
            else
            {
                tempString = receivedData[curCount++].Substring(skipLen);
                wiFiFirmwareVersion = new Version(tempString);
                wifiModFirmwareVersionOk = (receivedData[curCount++].Substring(skipLen) == "1");
                wiFiNetworkSSID = receivedData[curCount++].Substring(skipLen);
                wiFiIPAddress = IPAddress.Parse(receivedData[curCount++].Substring(skipLen));
                wiFiNetworkSecurityMode = receivedData[curCount++].Substring(skipLen);
                wiFiNetworkSecurityKey = receivedData[curCount++].Substring(skipLen);
                // Parsed with the fixed format so the result does not depend on the PC's regional
                // settings.
                wiFiNetworkWepKeyIndex = Int32.Parse(receivedData[curCount++].Substring(skipLen), numFormat);
            }

            // signal receipt of prope data to the initialization routine.
            hubInfoReceivedEvent.Set();
        }

        static volatile string errorCodeReceived;

        /// <summary>
        /// Stores the firmware's error line. It is raised to the caller on the next command
        /// timeout, in HandleTimeoutEvent.
        /// </summary>
        static void focuserCommunicator_FirmwareErrorOccurred(object sender, EventArgs e)
        {
            List<String> receivedData = ((FocuserDataReceivedEventArgs)e).ReceivedLines;
            //The firmware is reporting a user-correctible error. Raise an exception in the next API response so the user knows about it.
            errorCodeReceived = receivedData[0];
            EventLogger.LogMessage("HubFocuser errorCodeReceved field set to: " + errorCodeReceived, TraceLevel.Warning);
        }


        /// <summary>
        /// A pending firmware error takes precedence and is cleared before throwing, so it is
        /// reported once and does not count toward the timeout limit.
        /// </summary>
        static void HandleTimeoutEvent()
        {
            EventLogger.LogMessage("A timeout event occurred.", TraceLevel.Warning);

            if (errorCodeReceived != String.Empty)
            {
                // Zero out the error.
                string tempString = errorCodeReceived;
                errorCodeReceived = String.Empty;
                throw new ApplicationException("The device returned the following error in response to a received command. " + tempString);
            }
            // If the device doesn't respond in time with valid data 10 times in row, halt communication and inform the user.
            // Increase timeoutWarningThreshold if this scenario mis-identifies a good communication link as bad.
            if (timeoutCounter++ >= 10)
            {
                focuserCommunicator.DisconnectAndNullify();
                string message = "Unable to communicate with device. The device has exceeded the maximum number of allowed consecutive timeouts. Please check your cables to ensure a good clean connection. If the problem continues please contact Optec Technical Support.";
                throw new ApplicationException(message);
            }
        }

        static void HandleBadResponse()
        {
            EventLogger.LogMessage("A bad response was received from device.", TraceLevel.Info);

            // If the device doesn't respond in time with valid data 5 times in row, halt communication and inform the user.
            // Increase badResponseTimeoutThreshold if this scenario triggers falsely.
            if (badResponseCounter++ >= 5)
            {
                focuserCommunicator.DisconnectAndNullify();
                string message = "The application is having trouble reading proper data from the device. The device has exceeded the maximum number of allowed consecutive incorrect responses. Please check your cables to ensure a good clean connection. If the problem continues please contact Optec Technical Support.";
                throw new ApplicationException(message);
            }
        }

        static void ClearBadResponseCount()
        {
            badResponseCounter = 0;
        }

        static int timeoutCounter;
        static int badResponseCounter;

        /// <summary>
        /// Sends a command and waits up to CMD_RESPONSE_TIMEOUT for the reply type given in resp.
        /// Success resets the timeout count; a miss goes to HandleTimeoutEvent, which may throw.
        /// </summary>
        static void sendCommand(string cmd, CmdResponseOptions resp, string purpose)
        {
            List<string> response;

            try
            {

                FocuserManualResetEvent mre = new FocuserManualResetEvent(resp);
                response = focuserCommunicator.SendString(cmd, mre);

                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    // Api call was OK received response, reset the timeout counter.
                    ClearTimeoutCount();
                }
                else
                {
                    // Marks the event as timed out before the timeout is handled.
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }

        static void ClearTimeoutCount()
        {
            timeoutCounter = 0;
        }

        static void ClearCommErrors()
        {
            EventLogger.LogMessage("Clearing communication error count", TraceLevel.Verbose);
            ClearBadResponseCount();
            ClearTimeoutCount();
        }
        #endregion
        /// <summary>
        /// Completes a BeginInvoke started in TriggerAnEvent. EndInvoke must be called to finish
        /// the async call, and any exception from the listener is caught here so it does not
        /// propagate.
        /// </summary>
        static void EndAsyncEvent(IAsyncResult iar)
        {
            var ar = (System.Runtime.Remoting.Messaging.AsyncResult)iar;
            var invokedMethod = (EventHandler)ar.AsyncDelegate;
            try
            {
                invokedMethod.EndInvoke(iar);
            }
            catch
            {
                // Handle any exceptions that were thrown by the invoked method. This clause may be replaced to
                // provide customised application exception handling.
                Console.WriteLine("An event listener went kaboom!");
            }
        }

        /// <summary>
        /// Config reply handler. Fields are looked up by key, and the keys include trailing spaces
        /// that must match the device's padded tags exactly. A missing or non-numeric value makes
        /// Parse throw before configReceivedEvent is set.
        /// </summary>
        void parseConfigData(object sender, EventArgs e)
        {
            List<string> receivedData = ((FocuserDataReceivedEventArgs)e).ReceivedLines;

            DataParser dParser = new DataParser(receivedData);

            NumberFormatInfo numFormat = new NumberFormatInfo();
            numFormat.NegativeSign = "-";
            numFormat.PositiveSign = "+";
            numFormat.NumberDecimalSeparator = ".";
            numFormat.NumberGroupSeparator = ",";

            nickname = dParser.getDataFromKey("Nickname");
            maxPosition = Int32.Parse(dParser.getDataFromKey("Max Pos "), numFormat);
            deviceType = dParser.getDataFromKey("Dev Typ ");
            tempCompEnabled = (dParser.getDataFromKey("TComp ON") == "1");
            tempCompA = Int32.Parse(dParser.getDataFromKey("TempCo A"), numFormat);
            tempCompB = Int32.Parse(dParser.getDataFromKey("TempCo B"), numFormat);
            tempCompC = Int32.Parse(dParser.getDataFromKey("TempCo C"), numFormat);
            tempCompD = Int32.Parse(dParser.getDataFromKey("TempCo D"), numFormat);
            tempCompE = Int32.Parse(dParser.getDataFromKey("TempCo E"), numFormat);
            tempCompMode = dParser.getDataFromKey("TC Mode ");
            backlashCompEnabled = (dParser.getDataFromKey("BLC En  ") == "1");
            backlashCompSteps = UInt32.Parse(dParser.getDataFromKey("BLC Stps"), numFormat);
            ledBrightness = Int32.Parse(dParser.getDataFromKey("LED Brt "), numFormat);
            tempCompAtStart = (dParser.getDataFromKey("TC@Start") == "1");
            // Signalled last so connectHub does not continue until every config field is stored.
            configReceivedEvent.Set();
        }

        void parseStatusData(object sender, EventArgs e)
        {
            List<string> receivedData = ((FocuserDataReceivedEventArgs)e).ReceivedLines;

            DataParser dParser = new DataParser(receivedData);

            string temp = "";

            NumberFormatInfo numFormat = new NumberFormatInfo();
            numFormat.NegativeSign = "-";
            numFormat.PositiveSign = "+";
            numFormat.NumberDecimalSeparator = ".";
            numFormat.NumberGroupSeparator = ",";

            temp = dParser.getDataFromKey("Temp(C) ");
            // "NP" in the temperature field means no probe value. -274 is below absolute zero, so
            // it cannot be a real reading.
            if (temp.Contains("NP"))
            {
                currentTempC = -274d;
            }
            else
            {
                currentTempC = Double.Parse(temp, numFormat);
            }

            currentPosSteps = Int32.Parse(dParser.getDataFromKey("Curr Pos"), numFormat);
            targetPosSteps = Int32.Parse(dParser.getDataFromKey("Targ Pos"), numFormat);
            isMoving = dParser.getDataFromKey("IsMoving") == "1" ? true : false;
            isHoming = (dParser.getDataFromKey("IsHoming") == "1");
            isHomed = (dParser.getDataFromKey("IsHomed") == "1");
            ffDetected = dParser.getDataFromKey("FFDetect") == "1" ? true : false;
            tempProbeAttached = dParser.getDataFromKey("TmpProbe") == "1" ? true : false;
            remoteInOutAttached = (dParser.getDataFromKey("RemoteIO") == "1");
            handControlAttached = (dParser.getDataFromKey("Hnd Ctlr") == "1");
            reverseOn = (dParser.getDataFromKey("Reverse ") == "1");

            statusReceivedEvent.Set();
        }

        /// <summary>
        /// Temp-comp info reply handler, used only by hubs that answer the TCI request.
        /// </summary>
        void parseTempCompData(Object sender, EventArgs e)
        {
            List<String> receivedData = ((FocuserDataReceivedEventArgs)e).ReceivedLines;

            DataParser dParser = new DataParser(receivedData);

            NumberFormatInfo numFormat = new NumberFormatInfo();
            numFormat.NegativeSign = "-";
            numFormat.PositiveSign = "+";
            numFormat.NumberDecimalSeparator = ".";
            numFormat.NumberGroupSeparator = ",";

            tempIntA = Int32.Parse(dParser.getDataFromKey("TempIn A"), numFormat);
            tempIntB = Int32.Parse(dParser.getDataFromKey("TempIn B"), numFormat);
            tempIntC = Int32.Parse(dParser.getDataFromKey("TempIn C"), numFormat);
            tempIntD = Int32.Parse(dParser.getDataFromKey("TempIn D"), numFormat);
            tempIntE = Int32.Parse(dParser.getDataFromKey("TempIn E"), numFormat);
            // The device sends step size in units of 1/10000 micron: "21590" becomes 2.159
            // microns. setStepSize applies the reverse scaling.
            stepsize =  Double.Parse(dParser.getDataFromKey("StepSize"), numFormat)/10000.0;

            tempCompReceivedEvent.Set();
        }

        #region Commands Instigated by User or App
        void setDeviceNickname(string newName)
        {
            // Limits of 1 to 16 characters. '<' and '>' are refused because they delimit command
            // frames, so a name containing them would split the command.
            if (newName.Length > 16)
            {
                throw new ApplicationException("The device nickname must be less than or equal to 16 characters in length.");
            }

            if (newName.Length < 1)
            {
                throw new ApplicationException("The device nickname must be at least one character in length.");
            }

            if (newName.Contains("<") || newName.Contains(">"))
            {
                throw new ApplicationException("The device nickname cannot contain the characters '<' or '>'.");
            }

            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SCNN" : "<F2SCNN";
            cmd += newName;
            cmd += '>';
            sendCommand(cmd, CmdResponseOptions.SET, "setting device nickname");
        }

        void setDeviceType(string newType)
        {
            // Only the first character is checked; it must start one of the designator families
            // listed in PopulateFocuserTypes. An empty string throws IndexOutOfRangeException
            // here.
            if (newType[0] != 'O' && newType[0] != 'F' && newType[0] != 'R' && newType[0] != 'S' && newType[0] != 'T' && newType[0] != 'Z')
            {
                throw new ApplicationException("Invalid Device Type");
            }

            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SCDT" : "<F2SCDT";
            cmd += newType;
            cmd += '>';
            sendCommand(cmd, CmdResponseOptions.SET, "setting device type");
        }

        public void SetCurrentPosition(int newPos)
        {
            // Sync only: this tells the device its current position is newPos and does not move
            // the motor. Zero-padded to six digits, so 1234 is sent as "001234".
            if (newPos < 0 || newPos > maxPosition)
            {
                throw new ApplicationException("The requested position (" + newPos.ToString() + ") is outside of the acceptable range( 0 - " + maxPosition.ToString() + ")");
            }

            EventLogger.LogMessage("Syncing focuser position to " + newPos.ToString(), TraceLevel.Info);

            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1SCCP" : "<F2SCCP";
            cmd += newPos.ToString("000000");
            cmd += '>';


            sendCommand(cmd, CmdResponseOptions.SET, "setting current position");
        }

        public void FocuserResetDefaults()
        {
            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1RESET>" : "<F2RESET>";

            sendCommand(cmd, CmdResponseOptions.SET, "Resetting to factory defaults");
        }

        /// <summary>
        /// Registers and returns an ID not yet in use: "X", then "X0", "X1", and so on. The new ID
        /// is flagged as not connected until ConnectClient.
        /// </summary>
        public static string GetUniqueDriverId(string baseDriverId)
        {
            // find unique ClientID based on what is passed in baseDriver
            int i = 0;
            var attemptedId = baseDriverId;
            while (clientConnections.ContainsKey(attemptedId))
            {
                attemptedId = baseDriverId + i;   // just add whatever number we used to the end of the string
                ++i;
            }
            // we now have a unique ID. return that.

            EventLogger.LogMessage("Acquired unique Driver id (" + attemptedId + ") for driver with base ID " + baseDriverId, TraceLevel.Info);
            clientConnections.Add(attemptedId, false);
            return attemptedId;
        }

        public void ConnectClient(string uniqueID)
        {
            EventLogger.LogMessage("Request received to connect client: " + uniqueID, TraceLevel.Info);

            // The first client triggers the full handshake. Later clients reuse the open link, and
            // connectHub's exception propagates without registering the client.
            if (!focuserCommunicator.IsConnected)
                connectHub();

            if (!clientConnections.ContainsKey(uniqueID))
            {
                clientConnections.Add(uniqueID, true);
            }
            else
            {
                clientConnections[uniqueID] = true;
            }
        }

        public void DisconnectClient(string uniqueID)
        {
            EventLogger.LogMessage("Disconnecting Client: " + uniqueID, TraceLevel.Info);
            if (clientConnections.ContainsKey(uniqueID))
            {
                clientConnections[uniqueID] = false;
            }
            else
            {
                EventLogger.LogMessage("Attempted to disconnect client (" + uniqueID + ") but item was not found in connection list.", TraceLevel.Warning);
            }

            // The link closes only when no registered client is still flagged connected.
            if (!aClientIsStillConnected)
            {
                focuserCommunicator.DisconnectAndNullify();
            }
        }

        public bool IsClientConnected(string uniqueID)
        {
            // A dropped hub reports every client as disconnected, whatever its flag says.
            if (!focuserCommunicator.IsConnected)
                return false;

            if (!clientConnections.ContainsKey(uniqueID))
                return false;

            return clientConnections[uniqueID];
        }

        #endregion
        #region API functions

        /// <summary>
        /// Sends a GetConfig command to the hub requesting the hub to respond with the config info how it is at that moment.
        /// </summary>
        public void RefreshConfigNow()
        {
            // Fire-and-forget: the reply is handled by parseConfigData through the communicator
            // event, not awaited here.
            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1GETCONFIG>" : "<F2GETCONFIG>";
            focuserCommunicator.SendString(cmd);
        }

        /// <summary>
        /// Sends a GetStatus command to the device so the status info is read again from the device.
        /// </summary>
        public void RefreshStatusNow()
        {
            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1GETSTATUS>" : "<F2GETSTATUS>";

            focuserCommunicator.SendString(cmd);
        }

        public void RefreshTCINow()
        {
            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1GETTCI>" : "<F2GETTCI>";

            focuserCommunicator.SendString(cmd);
        }

        /// <summary>
        /// Executes move to specified position.
        /// </summary>
        /// <param name="newPos">Position on the range of 0 to MaximumPosition</param>
        public void MoveAbsolute(int newPos)
        {
            // From 0 to the maximum. The value is zero-padded to six digits: 500 is sent as "000500".
            if (newPos < 0 || newPos > MaxPosition)
            {
                throw new ApplicationException("Invalid Position Request. This focuser cannot move beyond " + maxPosition + " steps");
            }

            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1MA" : "<F2MA";
            cmd += newPos.ToString().PadLeft(6, '0');
            cmd += '>';

            try
            {

                EventLogger.LogMessage("Sending Move Absolute Command " + cmd, TraceLevel.Info);
                // Move commands expect the M reply type instead of the SET reply used by settings
                // commands.
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.M);
                var resp = focuserCommunicator.SendString(cmd, mre);
                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    // Api call was OK. Respone received valid response before time-out.
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Executes a move to the predefined home position
        /// </summary>
        public void Home()
        {
            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1HOME>" : "<F2HOME>";

            try
            {
                // Home waits for the H reply type.
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.H);
                List<string> response = focuserCommunicator.SendString(cmd, mre);

                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }

        public void Halt()
        {
            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1HALT>" : "<F2HALT>";

            try
            {
                // Halt waits for the HALTED reply type.
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.HALTED);
                List<string> response = focuserCommunicator.SendString(cmd, mre);

                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// executes a move to the predefined center position
        /// </summary>
        public void Center()
        {
            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1CENTER>" : "<F2CENTER>";

            try
            {
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.M);
                List<string> response = focuserCommunicator.SendString(cmd, mre);

                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }

        public int GetTempCoeffValue(char index)
        {
            if (index < 'A' || index > 'E')
            {
                throw new ApplicationException("The temperature compensation mode must be between 'A' and 'E'. Mode given = " + index);
            }

            int value = 0;

            switch (index)
            {
                case 'A':
                    value = tempCompA;
                    break;

                case 'B':
                    value = tempCompB;
                    break;

                case 'C':
                    value = tempCompC;
                    break;

                case 'D':
                    value = tempCompD;
                    break;

                case 'E':
                    value = tempCompE;
                    break;
            }
            return value;
        }

        public void SetTempCoeffValue(char mode, int value)
        {
            if (mode < 'A' || mode > 'E')
            {
                throw new ApplicationException("SetTempCoeffValue requires a mode parameter between 'A' and 'E'. " + mode + " was received.");
            }

            // The device field holds a sign and four digits, so the range is -9999 to 9999.
            // Example: -25 is sent as "<F1SCTCA-0025>".
            if (value < -9999 || value > 9999)
            {
                throw new ApplicationException("SetTempCoeffValue requires a new value between -9999 and 9999. " + value + " was received.");
            }

            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SCTC" + mode : "<F2SCTC" + mode;
            cmd += (value < 0) ? '-' : '+';
            if (value < 0)
                value *= -1;

            cmd += value.ToString().PadLeft(4, '0');
            cmd += '>';

            sendCommand(cmd, CmdResponseOptions.SET, "setting Temp Coeff Value");
        }

        public string GetTempCoeffName(char index)
        {
            if (index < 'A' || index > 'E')
            {
                throw new ApplicationException("GetTempCoeffName requires a mode parameter between 'A' and 'E'");
            }

            Profile temp = new Profile();
            temp.DeviceType = "Focuser";

            // Names live only in the profile, keyed per focuser and mode, and default to "Mode A"
            // through "Mode E".
            string result = temp.GetValue(pDriverID, "Focuser-" + focuserNumber.ToString() + " Temp Coeff Name " + index, string.Empty, "Mode " + index);
            return result;
        }

        /// <summary>
        /// send a set commaad down to change a temp comp intercept.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="value"></param>
        public void SetTempCompInterceptValue(char mode, int value)
        {
            if (mode < 'A' || mode > 'E')
            {
                throw new ApplicationException("SetTempCoeffValue requires a mode parameter between 'A' and 'E'. " + mode + " was received.");
            }

            // A sign and six zero-padded digits: -123 is sent as "-000123".
            if (value < -32766 || value > 32766)
            {
                throw new ApplicationException("SetTempCoeffValue requires a new value between -32766 and 32766. " + value + " was received.");
            }

            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SETINT" + mode : "<F2SETINT" + mode;
            cmd += (value < 0) ? '-' : '+';
            if (value < 0)
                value *= -1;

            cmd += value.ToString().PadLeft(6, '0');
            cmd += '>';

            sendCommand(cmd, CmdResponseOptions.SET, "setting Temp Comp Intercept Value");
        }

        /// <summary>
        ///  Get temp comp intercept value for a given temp comp mode
        /// </summary>
        /// <param name="index"></param>
        public int GetTempCompInterceptValue(char index)
        {
            if (index < 'A' || index > 'E')
            {
                throw new ApplicationException("The temperature compensation mode must be between 'A' and 'E'. Mode given = " + index);
            }

            int value = 0;

            switch (index)
            {
                case 'A':
                    value = tempIntA;
                    break;

                case 'B':
                    value = tempIntB;
                    break;

                case 'C':
                    value = tempIntC;
                    break;

                case 'D':
                    value = tempIntD;
                    break;

                case 'E':
                    value = tempIntE;
                    break;
            }
            return value;
        }
        /// <summary>
        /// Returns the number of microns per step as reported by the device.
        /// </summary>
        public double StepSize
        {
            get
            {
                return stepsize;
            }
            set
            {
                setStepSize(value);
            }
        }

        void setStepSize(double  newStepSize)
        {
            // The device field is a 16-bit count of 1/10000 micron, so values above 6.5535 microns
            // are refused. Example: 2.159 gives 21590, sent as "021590".
            if (newStepSize * 10000 > 65535)
            {
                throw new Exception("The maximum allowed stepsize is 6.5535 microns");
            }
            Int32 temp = Convert.ToInt32(newStepSize * 10000);

            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SETFSS" : "<F2SETFSS";
            cmd += temp.ToString().PadLeft(6, '0');
            cmd += '>';

            sendCommand(cmd, CmdResponseOptions.SET, "setting StepSize Value");
        }

        /// <summary>
        /// Brightness is a hub-wide setting (FH prefix), shared by both focusers. Range 0 to 100,
        /// sent as three digits, for example 7 becomes "007".
        /// </summary>
        void setLEDBrightness(Int32 newVal)
        {
            if (newVal < 0)
            {
                throw new ApplicationException("LED Brightness must be greater than zero");
            }

            if (newVal > 100)
            {
                throw new ApplicationException("LED Brightness must be less than or equal to 100");
            }

            // No command is sent when the cached value already matches.
            if (newVal == ledBrightness)
            {
                return;
            }

            String cmd = "<FHSCLB" + newVal.ToString("000") + ">";

            sendCommand(cmd, CmdResponseOptions.SET, "setting LED Brightness");
        }

        void setBacklashCompEnabled(bool enable)
        {
            // No command is sent when the cached flag already matches.
            if (enable == backlashCompEnabled)
                return;

            String cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1SCBE" : "<F2SCBE";

            if (enable)
                cmd += "1>";
            else
                cmd += "0>";
            sendCommand(cmd, CmdResponseOptions.SET, "setting backlash compensation enabled flag");
        }

        void setBacklashCompSteps(UInt32 newValue)
        {
            // The equality check comes before the range check. Valid values are 0 to 99, sent as
            // two digits, for example 5 becomes "05".
            if (newValue == backlashCompSteps)
                return;

            if (newValue > 99)
            {
                throw new ApplicationException("Backlash comp steps must be between 0 and 99");
            }

            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SCBS" : "<F2SCBS";

            cmd += newValue.ToString("00");
            cmd += '>';

            sendCommand(cmd, CmdResponseOptions.SET, "setting backlash compensation steps");
        }

        void setTempCompEnabled(bool enabled)
        {
            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SCTE" : "<F2SCTE";
            if (enabled)
                cmd += "1>";
            else
                cmd += "0>";

            sendCommand(cmd, CmdResponseOptions.SET, "setting temp comp enabled flag");
        }

        void setTempCompMode(string mode)
        {
            if (mode.Length != 1)
            {
                throw new ApplicationException("SetTempCompMode expects exactly one parameter. " + mode.Length + " parameters were received.");
            }

            char tempChar = mode[0];
            if (tempChar < 'A' || tempChar > 'E')
            {
                throw new ApplicationException("SetTempCompMode expects a mode between 'A' and 'E'. Received parameter = " + tempChar);
            }

            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SCTM" + tempChar + ">" : "<F2SCTM" + tempChar + ">";

            sendCommand(cmd, CmdResponseOptions.SET, "setting temp comp mode");

        }

        void setTempCompAtStart(bool enabled)
        {
            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SCTS" : "<F2SCTS";
            if (enabled)
                cmd += "1>";
            else
                cmd += "0>";

            sendCommand(cmd, CmdResponseOptions.SET, "settings temp comp at start flag");
        }


        /// <summary>
        /// Raises each subscriber on its own BeginInvoke so a slow listener does not block this
        /// object. EndAsyncEvent completes each call.
        /// </summary>
        void TriggerAnEvent(EventHandler EH)
        {
            if (EH == null)
            {
                return;
            }

            var invocationList = EH.GetInvocationList();

            // And trigger the event - calling back to all the delegate functions pointed to in the event.
            // Also, invoke the calls asynchronously so that subject (this object) can do other things without 
            // waiting for observer objects to respond.
            if (invocationList != null)
            {
                for (int i = 0; i < invocationList.Count(); ++i)
                {
                    var cb = (EventHandler)invocationList[i];
                    cb.BeginInvoke(this, EventArgs.Empty, EndAsyncEvent, new object[] { });
                }
            }
        }

        /// <summary>
        /// Sends Force Disconnect command to the FOCUSER. The Driver is disconnected and shut down in addition to the hub being disconnected.
        /// </summary>
        public static void ForceHubDisconnect()
        {
            EventLogger.LogMessage("Forcing All Clients and Hub to disconnect", TraceLevel.Info);
            // Every client registration is dropped, not just flagged off, so clients must call
            // GetUniqueDriverId again afterwards.
            clientConnections.Clear();

            focuserCommunicator.DisconnectAndNullify();
        }

        /// <summary>
        /// Sets the password for your secured network connection. If your network is unsecured, you can leave this blank
        /// </summary>
        /// <param name="key"></param>
        public static void SetWiFiNetworkSecurityKey(string key)
        {
            // For some reason the hub can't handle more than 16 chars per block, so we need to take that into account here.
            if (key.Length < 1 || key.Length > 64)
            {
                throw new ApplicationException("The requested key (" + key + ") is out of the acceptable range of 1 to 64 characters.");
            }

            // string has to be broken into chunks and sent down that way.
            string cmd = "<FHSWSK0";

            // Block 0 always goes out, holding the whole key when it is 16 characters or fewer.
            if (key.Length < 17)
            {
                cmd += key;
                cmd += '>';
            }
            else
            {
                cmd += key.Substring(0, 16);
                cmd += '>';
            }

            sendCommand(cmd, CmdResponseOptions.SET, "setting Wi-Fi security key");

            if (key.Length > 16)
            {
                cmd = "<FHSWSK1";
                if (key.Length < 32)
                {
                    cmd += key.Substring(16);
                    cmd += '>';
                }
                else
                {
                    cmd += key.Substring(16, 16);
                    cmd += '>';
                }

                sendCommand(cmd, CmdResponseOptions.SET, "setting Wi-Fi security key");
            }

            if (key.Length > 32)
            {
                cmd = "<FHSWSK2";
                if (key.Length < 48)
                {
                    cmd += key.Substring(32);
                    cmd += '>';
                }
                else
                {
                    cmd += key.Substring(32, 16);
                    cmd += '>';
                }

                sendCommand(cmd, CmdResponseOptions.SET, "setting Wi-Fi security key");
            }
            // At most 64 characters, so the fourth block holds the remaining 1 to 16 characters.
            if (key.Length > 48)
            {
                cmd = "<FHSWSK3";
                cmd += key.Substring(48);
                cmd += '>';
                sendCommand(cmd, CmdResponseOptions.SET, "setting Wi-Fi security key");
            }
        }

        /// <summary>
        /// Controls which WEP key of four possible is going to be used. 
        /// </summary>
        /// <param name="index">Valid selections are 0 - 3. Some hardware manufacturers use this differently.. but 0 is the default</param>
        public static void SetWiFiNetworkWepKeyIndex(int index)
        {
            // Valid indexes are 0 to 3, sent as a single digit.
            if (index < 0 || index > 3)
            {
                throw new ApplicationException("The requested WEP Key Index (" + index + ") is not valid.");
            }

            string cmd = "<FHSWWI";
            cmd += index.ToString("0");
            cmd += '>';

            sendCommand(cmd, CmdResponseOptions.SET, "setting Wi-Fi WEP key index");
        }

        /// <summary>
        /// Pass in whichever mode you need to connect to the remote network. Valid modes are A - E.
        /// If an invalid mode is passed in, an exception will be thrown.
        /// </summary>
        /// <param name="mode"></param>
        public static void SetWiFiNetworkSecurityMode(string mode)
        {
            // Only the exact single letters "A" to "E" are accepted, case-sensitive.
            if (mode != "A" && mode != "B" && mode != "C" && mode != "D" && mode != "E")
            {
                throw new ApplicationException("The requested security mode (" + mode + ") is not available.");
            }

            string cmd = "<FHSWSM";
            cmd += mode;
            cmd += '>';
            sendCommand(cmd, CmdResponseOptions.SET, "setting Wi-Fi security mode");
        }

        /// <summary>
        /// Set the SSID of the network that the hub should attempt to connect to
        /// </summary>
        /// <param name="newSSID"></param>
        public static void SetWiFiNetworkSSID(string newSSID)
        {
            // For some reason the hub can't handle more than 16 chars per block, so we need to take that into account here.
            if (newSSID.Length < 1 || newSSID.Length > 32)
            {
                throw new ApplicationException("The requested SSID (" + newSSID + ") is out of the acceptable range of 1 to 32 characters.");
            }
            // string has to be broken into chunks and sent down that way.
            string cmd = "<FHSWSS0";

            if (newSSID.Length < 17)
            {
                cmd += newSSID;
                cmd += '>';
            }
            else
            {
                cmd += newSSID.Substring(0, 16);
                cmd += '>';
            }

            sendCommand(cmd, CmdResponseOptions.SET, "setting Wi-Fi SSID");

            if (newSSID.Length > 16)
            {
                cmd = "<FHSWSS1";
                cmd += newSSID.Substring(16);
                cmd += '>';

                sendCommand(cmd, CmdResponseOptions.SET, "setting Wi-Fi SSID");
            }
        }

        /// <summary>
        /// Method will save the new parameters to the module
        /// </summary>
        public static void WiFiPushChanges()
        {
            // The SSID, key, mode and index commands only stage values; this command saves them to
            // the module.
            string cmd = "<FHSWPS>";
            sendCommand(cmd, CmdResponseOptions.SET, "pushing Wi-Fi changes");
        }

        public static void WiFiResetDefaults()
        {
            string cmd = "<FHWIFIDEFAULTS>";
            sendCommand(cmd, CmdResponseOptions.SET, "resetting Wi-Fi defaults");
        }
        #endregion

        #region Unique Class methods

        /// <summary>
        /// Allows the user to set a temp offset to correct for temperature probe bias due to instrument thermal mass effects.
        /// </summary>
        /// <param name="offset"></param>
        public void SetTempOffset(double offset)
        {
            // The offset is limited to ±10, stored in the profile per focuser, then cached in
            // TempOffset. It is not sent to the device.
            if (offset < -10 || offset > 10)
            {
                throw new ApplicationException("SetTempOffset requires a number between -10 and 10." + offset + " was received.");
            }
            Profile p = new Profile() { DeviceType = "Focuser" };
            p.WriteValue(pDriverID, "Focuser-" + focuserNumber.ToString() + " Temp Offset", offset.ToString());
            TempOffset = offset;
        }

        public string GetTempOffset()
        {
            Profile p = new Profile() { DeviceType = "Focuser" };
            // Returns the stored text, or "0" when none has been saved.
            string value = p.GetValue(pDriverID, "Focuser-" + focuserNumber.ToString() + " Temp Offset", string.Empty, "0");

            return value;
        }

        public void SetTempCoeffName(char mode, string newName)
        {
            if (mode < 'A' || mode > 'E')
            {
                throw new ApplicationException("SetTempCoeffName requires a mode parameter between 'A' and 'E'. " + mode + " was received.");
            }

            Profile p = new Profile() { DeviceType = "Focuser" };
            p.WriteValue(pDriverID, "Focuser-" + focuserNumber.ToString() + " Temp Coeff Name " + mode, newName);
        }

        /// <summary>
        /// Sends a block of the new IP address to the hub.
        /// </summary>
        /// <param name="newIPBlockNumber"></param>
        public void SendNewIPData(string newIPBlockNumber)
        {
            // The block text is sent as given, with no validation or formatting.
            string cmd = "<FHSIPH" + newIPBlockNumber + ">";

            try
            {

                EventLogger.LogMessage("Sending IP Block " + cmd, TraceLevel.Info);
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.SET);
                var resp = focuserCommunicator.SendString(cmd, mre);
                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    // Api call was OK. Respone received valid response before time-out.
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }

        public int GetIPBlock(int block)
        {
            string cmd = "<FHGIPH" + block + ">";

            try
            {

                EventLogger.LogMessage("Sending Mask Block " + cmd, TraceLevel.Info);
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.SET);
                var resp = focuserCommunicator.SendString(cmd, mre);
                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    // Api call was OK. Respone received valid response before time-out.
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Sends a block of the new subnet mask to the hub.
        /// </summary>
        /// <param name="newMaskBlockNumber"></param>
        public void SendNewMaskData(string newMaskBlockNumber)
        {
            string cmd = "<FHSMVH" + newMaskBlockNumber + ">";

            try
            {

                EventLogger.LogMessage("Sending Mask Block " + cmd, TraceLevel.Info);
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.SET);
                var resp = focuserCommunicator.SendString(cmd, mre);
                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    // Api call was OK. Respone received valid response before time-out.
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }

        public int GetMaskBlock()
        {
            return 0;
        }

        /// <summary>
        /// Uses the F1 prefix whichever instance calls it.
        /// </summary>
        public void TurnDHCPOff()
        {
            string cmd = "<F1SAIPSOFF>";

            try
            {

                EventLogger.LogMessage("Sending DHCP Off Command " + cmd, TraceLevel.Info);
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.SET);
                var resp = focuserCommunicator.SendString(cmd, mre);
                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    // Api call was OK. Respone received valid response before time-out.
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }

        public void TurnDHCPOn()
        {
            string cmd = "<F1SAIPSON>";

            try
            {

                EventLogger.LogMessage("Sending DHCP On Command " + cmd, TraceLevel.Info);
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.SET);
                var resp = focuserCommunicator.SendString(cmd, mre);
                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    // Api call was OK. Respone received valid response before time-out.
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }

        public void SaveIPSettings()
        {
            string cmd = "<F1SIPS>";

            try
            {

                EventLogger.LogMessage("Saving new IP settings" + cmd, TraceLevel.Info);
                FocuserManualResetEvent mre = new FocuserManualResetEvent(CmdResponseOptions.SET);
                var resp = focuserCommunicator.SendString(cmd, mre);
                if (mre.WaitOne(CMD_RESPONSE_TIMEOUT))
                {
                    // Api call was OK. Respone received valid response before time-out.
                    ClearTimeoutCount();
                }
                else
                {
                    mre.SetTimeoutOccurred();
                    HandleTimeoutEvent();
                }
            }
            catch
            {
                throw;
            }
        }


        #region V2 Commands

        /// <summary>
        /// Method to retrieve the current state of reversed motor
        /// </summary>
        /// <returns></returns>
        public bool GetReverse()
        {
            return reverseOn;
        }

        /// <summary>
        /// Method to reverse the motor motion
        /// </summary>
        public void SetReverse(bool on)
        {
            string cmd = focuserNumber == FOCUSER_NUMBER.ONE ? "<F1REVERSE" : "<F2REVERSE";

            if (on)
            {
                cmd += '1';
            }
            else
            {
                cmd += '0';
            }
            cmd += '>';

            sendCommand(cmd, CmdResponseOptions.SET, "setting Reverse");
        }
        /// <summary>
        /// Method to Set the Max Position
        /// </summary>
        public void SetMaxStep(int newMax)
        {
            // Zero-padded to six digits, so 30000 is sent as "030000".
            String cmd = (focuserNumber == FOCUSER_NUMBER.ONE) ? "<F1SETMAX" : "<F2SETMAX";
            cmd += newMax.ToString().PadLeft(6, '0');
            cmd += '>';

            sendCommand(cmd, CmdResponseOptions.SET, "setting MaxStep");
        }

        public bool GetDHCPState()
        {
            // Not Rev4 firmware and rev2 remotes don't have any idea if DHCP mode is on. So not knowing returns false
            return isDHCPOn;
        }

        static List<FocuserType> focuserTypes;

        /// <summary>
        /// Each entry pairs a device designator with a step size in microns. Called from the static
        /// constructor after focuserTypes is created.
        /// </summary>
        public static void PopulateFocuserTypes()
        {
            focuserTypes.Clear();
            focuserTypes.Add(new FocuserType("ZZ", "No Device", 0, "No Device"));
            focuserTypes.Add(new FocuserType("OA", "Optec TCF-Lynx 2\"", 2.159, "Optec TCF-Lynx 2\""));
            focuserTypes.Add(new FocuserType("OB", "Optec TCF-Lynx 3\"", 2.454656, "Optec TCF-Lynx 3\""));
            focuserTypes.Add(new FocuserType("OD", "Optec Fast Focus", 0.1984375, "Optec Fast Focus"));
            focuserTypes.Add(new FocuserType("FB", "QuickSync / HSM Hi-Speed", 1.06985, "High Speed driver for FeatherTouch using Optec bipolar motor"));
            focuserTypes.Add(new FocuserType("FA", "QuickSync / HSM Hi-Torque", 1.06985, "High Torque driver for FeatherTouch using Optec bipolar motor"));
            focuserTypes.Add(new FocuserType("FE", "FeatherTouch - PDMS", 1.06985, "High Torque driver for FeatherTouch using Posi Drive"));
            focuserTypes.Add(new FocuserType("SO", "FeatherTouch / MicroTouch Hi-Speed", 3.5052, "Starlight FeatherTouch Focuser with unipolar motor"));
            focuserTypes.Add(new FocuserType("SP", "FeatherTouch / MicroTouch Hi-Torque", 3.5052, "Starlight Micro-Pinion Assembly with unipolar motor"));
            focuserTypes.Add(new FocuserType("SQ", "FeatherTouch Micro for SCT", 0.24, "Starlight FeatherTouch Micro for SCT with MicroTouch unipolar motor"));
            focuserTypes.Add(new FocuserType("RA", "Robo-Focus Motor", 10.0, "Robo-Focus unipolar motor control requires Robo-Focus Converter module."));
            focuserTypes.Add(new FocuserType("FC", "StellarVue Focuser", 1.138, "StellarVue Focuser with FocusLynx QuickSync bi-polar motor"));
            focuserTypes.Add(new FocuserType("FD", "DirectSync TEC", 1.246, "TEC Large Focuser with Optec DirectSync bipolar motor"));
            focuserTypes.Add(new FocuserType("TA", "Televue Focuser", 1.2000156, "Televue Focuser with TVR retrofit and Micro-Touch unipolar motor"));
        }

        public static List<FocuserType> FocuserTypes
        {
            get
            {
                return focuserTypes;
            }
        }

        /// <summary>
        /// Exact designator match only. An unknown type returns 0, so callers must not divide by
        /// the result without checking it.
        /// </summary>
        public static double GetStepSizeForType(String type)
        {
            foreach (FocuserType fType in focuserTypes)
            {
                if (fType.Designator == type)
                {
                    return fType.StepSize;
                }
            }
            return 0;
        }
        #endregion

        #endregion
    }
}
