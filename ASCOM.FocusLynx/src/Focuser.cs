/*
 * Exposes one focuser of a two-focuser hub through the ASCOM IFocuserV2 interface. Every property
 * and method reaches the hub through SharedResources and picks Focuser1 or Focuser2 by the number
 * fixed at construction, so instances of both driver classes talk to the same hub object. Whether
 * an instance is connected is tracked per instance by SharedResources, not on the device. Action
 * dispatches named string commands to the device or the hub, parses numeric parameters with the
 * invariant culture, and returns an empty string for commands that have no result.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using ASCOM.DeviceInterface;
using TorriTor;

namespace ASCOM.FocusLynx
{
    /// <summary>
    /// The ASCOM driver for focuser 1 of the shared hub; Focuser2 serves focuser 2.
    /// </summary>
    [ProgId("ASCOM.FocusLynx.Focuser")]
    public class Focuser : IFocuserV2
    {
        /// <summary>
        /// Set once in the constructor; it decides which of the hub's two focusers Device returns.
        /// </summary>
        private readonly FocuserNumber number;

        /// <summary>
        /// The parameterless constructor, used when this ProgId is created, binds to focuser 1;
        /// Focuser2 passes TWO through the protected constructor.
        /// </summary>
        public Focuser() : this(FocuserNumber.ONE) { }

        protected Focuser(FocuserNumber number)
        {
            this.number = number;
        }

        /// <summary>
        /// Static, so every Focuser and Focuser2 instance reaches the single hub that
        /// SharedResources creates on first access.
        /// </summary>
        private static HubRev3 Hub { get { return SharedResources.FocusLynxHub; } }

        /// <summary>
        /// Looked up on every call rather than cached, so it follows the hub SharedResources holds;
        /// any number other than ONE maps to Focuser2.
        /// </summary>
        private TorriTor.Focuser Device { get { return number == FocuserNumber.ONE ? Hub.Focuser1 : Hub.Focuser2; } }

        public bool Connected
        {
            // True only when this instance is registered with SharedResources and the shared hub
            // is still open; another instance's connection does not count.
            get { return SharedResources.IsConnected(this); }
            set
            {
                // Connecting registers this instance and opens the hub if it is closed;
                // disconnecting unregisters it, and the hub stays open while another instance is
                // still registered.
                if (value)
                    SharedResources.Connect(this);
                else
                    SharedResources.Disconnect(this);
            }
        }

        /// <summary>
        /// The older name for Connected; reads and writes go straight through it.
        /// </summary>
        public bool Link { get { return Connected; } set { Connected = value; } }

        public int Position { get { return Device.Status.CurrentPosSteps; } }

        public bool IsMoving { get { return Device.Status.IsMoving; } }

        public int MaxStep { get { return Device.Config.MaxPosition; } }

        public double StepSize { get { return Device.TempComp.stepsize; } }

        public double Temperature { get { return Device.Status.CurrentTempC; } }

        public bool TempComp
        {
            get { return Device.Config.TempCompEnabled; }
            set { Device.SetTempCompEnabled(value); }
        }

        public bool TempCompAvailable { get { return Device.Status.TempProbeAttached; } }

        public void Move(int Position)
        {
            Device.MoveAbsolute(Position);
        }

        public void Halt()
        {
            Device.Halt();
        }

        /// <summary>
        /// The device-specific commands. Parameters of the Set...Value/Intercept/Name actions are
        /// "mode|value", with mode A to E. The WEP index is 1 to 4 here and 0 to 3 on the hub.
        /// </summary>
        public string Action(string ActionName, string ActionParameters)
        {
            switch (ActionName)
            {
                case "GetDeviceType": return Device.Config.DeviceType;
                case "GetDeviceNickname": return Device.Config.Nickname;
                case "GetFirmwareVersion": return Hub.FirmwareVersion.ToString();
                case "GetConnectionType": return Hub.ConnectionMethod.ToString();
                // Boolean status values are returned through ToString, so the caller receives
                // "True" or "False".
                case "GetIsHoming": return Device.Status.IsHoming.ToString();
                case "GetIsHomed": return Device.Status.IsHomed.ToString();
                case "IsKeyPadConnected": return Device.Status.HandControlAttached.ToString();
                case "GetSelectedTempCompMode": return Device.Config.TempCompMode;
                case "CenterDevice": Device.Center(); return "";
                case "HomeDevice": Device.Home(); return "";
                // Parsed with the invariant culture, so "1000" reads the same on any locale;
                // non-numeric text throws FormatException before the device is touched.
                case "SyncPosition": Device.SetCurrentPosition(Int32.Parse(ActionParameters, CultureInfo.InvariantCulture)); return "";
                case "RefreshConfigNow": Device.RefreshConfigNow(); return "";
                // With the invariant culture the decimal separator is always '.', so "2.5" is read
                // as 2.5 whatever the computer's regional settings.
                case "SetStepSize": Device.SetStepSize(Double.Parse(ActionParameters, CultureInfo.InvariantCulture)); return "";
                case "SetTempCompMode": Device.SetTempCompMode(ActionParameters); return "";
                // For "B|-20", ModeOf gives 'B' and ValueOf gives "-20", which parses to -20;
                // ModeOf runs first, so a malformed parameter throws its own message before any
                // parsing.
                case "SetTempCoeffValue": Device.SetTempCoeffValue(ModeOf(ActionParameters), Int32.Parse(ValueOf(ActionParameters), CultureInfo.InvariantCulture)); return "";
                case "SetTempCompIntercept": Device.SetTempCompInterceptValue(ModeOf(ActionParameters), Int32.Parse(ValueOf(ActionParameters), CultureInfo.InvariantCulture)); return "";
                case "SetTempCoeffName": Device.SetTempCoeffName(ModeOf(ActionParameters), ValueOf(ActionParameters)); return "";
                case "SetupDialogNonStandard":
                    // The dialog is modal and is disposed by the using block once it closes.
                    using (var setup = new SetupDialogForm(this, number))
                        setup.ShowDialog();
                    return "";
                case "GetWiFiFirmware": return Hub.WiFiFirmwareVersion.ToString();
                case "GetWiFiIPAddress": return Hub.WiFiIPAddress.ToString();
                case "GetWiFiNetworkName": return Hub.WiFiNetworkSSID;
                case "GetWiFiSecurityType": return Hub.WiFiNetworkSecurityMode;
                case "GetWiFiSecurityKey": return Hub.WiFiNetworkSecurityKey;
                // The hub counts from 0; adding 1 reports it as 1 to 4, so a hub index of 0 is
                // returned as "1".
                case "GetWiFiWEPIndex": return (Hub.WiFiNetworkWepKeyIndex + 1).ToString();
                case "SetWiFiNetworkName": Hub.SetWiFiNetworkSSID(ActionParameters); return "";
                case "SetWiFiSecurityType": Hub.SetWiFiNetworkSecurityMode(ActionParameters); return "";
                case "SetWiFiSecurityKey": Hub.SetWiFiNetworkSecurityKey(ActionParameters); return "";
                // Reverses the +1 of GetWiFiWEPIndex, so "3" is sent to the hub as 2.
                case "SetWiFiWEPIndex": Hub.SetWiFiNetworkWepKeyIndex(Int32.Parse(ActionParameters, CultureInfo.InvariantCulture) - 1); return "";
                case "WiFiPushChanges": Hub.WiFiPushChanges(); return "";
                case "WiFiResetDefaults": Hub.WiFiResetDefaults(); return "";
                // Any name not matched above, including null, lands here; the matching is
                // case-sensitive.
                default: throw new ApplicationException("The action " + ActionName + " is not implemented by this driver.");
            }
        }

        /// <summary>
        /// Needs at least three characters with '|' second, so "A|1" passes while "A|" and "AB|1"
        /// throw.
        /// </summary>
        private static char ModeOf(string parameters)
        {
            if (parameters.Length < 3 || parameters[1] != '|')
                throw new ApplicationException("The parameter must be a mode and a value, such as \"A|10\". " + parameters + " was received.");
            return parameters[0];
        }

        /// <summary>The value after "mode|"; callers check the form with ModeOf first.</summary>
        private static string ValueOf(string parameters)
        {
            // For "C|150" this returns "150"; everything after the two-character prefix is kept.
            return parameters.Substring(2);
        }
    }

    /// <summary>The ASCOM driver for focuser 2 of the shared hub.</summary>
    [ProgId("ASCOM.FocusLynx2.Focuser")]
    public class Focuser2 : Focuser
    {
        public Focuser2() : base(FocuserNumber.TWO) { }
    }
}
