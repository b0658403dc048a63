/*
 * Represents one focuser of a two-focuser hub. Each command is built from the <F1 or <F2 prefix, a
 * command string, an optional argument and a closing >. It is checked against fixed ranges or the
 * last configuration, then handed to the hub's sendCommand with the reply expected. Replies come
 * back when the hub calls parseConfigData, parseStatusData or parseTempCompData; each replaces one
 * snapshot and signals its event, so a waiting thread can read it. MoveAbsolute and
 * SetCurrentPosition test against Config.MaxPosition, so their limit is only as current as the
 * last configuration report parsed. Names for the temperature compensation modes never reach the
 * device; they are kept in the hub's settings storage.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ASCOM.FocusLynx;
using FocusLynx.DataTypes;

namespace TorriTor
{
    /// <summary>
    /// One of the hub's two focusers: holds the last configuration, status and temperature
    /// compensation reports, and sends this focuser's commands through the hub.
    /// </summary>
    public class Focuser
    {
        private readonly FocuserNumber number;
        private readonly HubRev3 hub;

        /// <summary>
        /// Each AutoResetEvent releases one waiting thread per Set and then resets itself. A Set
        /// with no waiter stays signalled until the next wait, which then returns at once.
        /// </summary>
        internal readonly AutoResetEvent configReceivedEvent = new AutoResetEvent(false);
        internal readonly AutoResetEvent statusReceivedEvent = new AutoResetEvent(false);
        internal readonly AutoResetEvent tempCompReceivedEvent = new AutoResetEvent(false);

        internal FocuserConfig Config { get; private set; } = new FocuserConfig();
        internal FocuserStatus Status { get; private set; } = new FocuserStatus();
        internal FocuserTempComp TempComp { get; private set; } = new FocuserTempComp();

        internal Focuser(FocuserNumber number, HubRev3 hub)
        {
            this.number = number;
            this.hub = hub;
        }

        /// <summary>
        /// FocuserNumber.ONE gives "&lt;F1"; every other value gives "&lt;F2".
        /// </summary>
        private string Prefix { get { return number == FocuserNumber.ONE ? "<F1" : "<F2"; } }

        internal void parseConfigData(object sender, EventArgs e)
        {
            // e must be a FocuserDataReceivedEventArgs, or the cast throws. The whole object is
            // replaced rather than updated, so a reader that took the previous Config keeps the
            // old report. The event is set only after the new object is assigned.
            Config = new FocuserConfig(((FocuserDataReceivedEventArgs)e).ReceivedLines);
            configReceivedEvent.Set();
        }

        internal void parseStatusData(object sender, EventArgs e)
        {
            Status = new FocuserStatus(((FocuserDataReceivedEventArgs)e).ReceivedLines);
            statusReceivedEvent.Set();
        }

        internal void parseTempCompData(object sender, EventArgs e)
        {
            TempComp = new FocuserTempComp(((FocuserDataReceivedEventArgs)e).ReceivedLines);
            tempCompReceivedEvent.Set();
        }

        /// <summary>Moves to a position from 0 to the maximum; the position is sent as six digits.</summary>
        public void MoveAbsolute(int newPos)
        {
            // Config.MaxPosition comes from the last parsed configuration. Negative values are
            // refused here, so the padding below never has to place a sign.
            if (newPos < 0 || newPos > Config.MaxPosition)
                throw new ApplicationException("Invalid Position Request. This focuser cannot move beyond " + Config.MaxPosition + " steps");
            hub.sendCommand(Prefix + CommandStrings.MoveAbsolute + newPos.ToString().PadLeft(6, '0') + ">", CmdResponseOptions.M, "moving to a position");
        }

        public void Halt()
        {
            hub.sendCommand(Prefix + CommandStrings.Halt + ">", CmdResponseOptions.HALTED, "halting");
        }

        public void Home()
        {
            hub.sendCommand(Prefix + CommandStrings.Home + ">", CmdResponseOptions.H, "homing");
        }

        public void Center()
        {
            hub.sendCommand(Prefix + CommandStrings.Center + ">", CmdResponseOptions.M, "centering");
        }

        /// <summary>Tells the device its current position is newPos without moving the motor.</summary>
        public void SetCurrentPosition(int newPos)
        {
            if (newPos < 0 || newPos > Config.MaxPosition)
                throw new ApplicationException("The requested position (" + newPos + ") is outside of the acceptable range( 0 - " + Config.MaxPosition + ")");
            hub.sendCommand(Prefix + CommandStrings.SetCurrentPosition + newPos.ToString("000000") + ">", CmdResponseOptions.SET, "setting current position");
        }

        public void SetNickname(string newName)
        {
            // Length 1 to 16 is enforced, and < and > are refused because the command itself is
            // framed by them: a > in the name would end the command early.
            if (newName.Length > 16)
                throw new ApplicationException("The device nickname must be less than or equal to 16 characters in length.");
            if (newName.Length < 1)
                throw new ApplicationException("The device nickname must be at least one character in length.");
            if (newName.Contains("<") || newName.Contains(">"))
                throw new ApplicationException("The device nickname cannot contain the characters '<' or '>'.");
            hub.sendCommand(Prefix + CommandStrings.SetDeviceNickname + newName + ">", CmdResponseOptions.SET, "setting device nickname");
        }

        public void SetDeviceType(string newType)
        {
            // Only the first character is checked against O, F, R, S, T and Z; the rest is sent as
            // given, so "OA" passes.
            if (newType.Length == 0 || "OFRSTZ".IndexOf(newType[0]) < 0)
                throw new ApplicationException("Invalid Device Type");
            hub.sendCommand(Prefix + CommandStrings.SetDeviceType + newType + ">", CmdResponseOptions.SET, "setting device type");
        }

        public void SetTempCompEnabled(bool enabled)
        {
            hub.sendCommand(Prefix + CommandStrings.SetTemperatureCompensationEnabled + (enabled ? "1>" : "0>"), CmdResponseOptions.SET, "setting temp comp enabled flag");
        }

        public void SetTempCompMode(string mode)
        {
            if (mode.Length != 1)
                throw new ApplicationException("SetTempCompMode expects exactly one parameter. " + mode.Length + " parameters were received.");
            if (mode[0] < 'A' || mode[0] > 'E')
                throw new ApplicationException("SetTempCompMode expects a mode between 'A' and 'E'. Received parameter = " + mode[0]);
            hub.sendCommand(Prefix + CommandStrings.SetTemperatureCompensationMode + mode + ">", CmdResponseOptions.SET, "setting temp comp mode");
        }

        /// <summary>Sends a sign and four digits: -25 for mode A goes as "SCTCA-0025".</summary>
        public void SetTempCoeffValue(char mode, int value)
        {
            if (mode < 'A' || mode > 'E')
                throw new ApplicationException("SetTempCoeffValue requires a mode parameter between 'A' and 'E'. " + mode + " was received.");
            // Four digits hold at most 9999, so this range matches the width that Signed pads to.
            if (value < -9999 || value > 9999)
                throw new ApplicationException("SetTempCoeffValue requires a new value between -9999 and 9999. " + value + " was received.");
            hub.sendCommand(Prefix + CommandStrings.SetTemperatureCoefficient + mode + Signed(value, 4) + ">", CmdResponseOptions.SET, "setting Temp Coeff Value");
        }

        /// <summary>Sends a sign and six digits: -123 goes as "-000123".</summary>
        public void SetTempCompInterceptValue(char mode, int value)
        {
            if (mode < 'A' || mode > 'E')
                throw new ApplicationException("SetTempCompIntercept requires a mode parameter between 'A' and 'E'. " + mode + " was received.");
            // ±32766 needs at most five digits, so the six-digit field always has a leading zero.
            if (value < -32766 || value > 32766)
                throw new ApplicationException("SetTempCompIntercept requires a new value between -32766 and 32766. " + value + " was received.");
            hub.sendCommand(Prefix + CommandStrings.SetTempCompIntercept + mode + Signed(value, 6) + ">", CmdResponseOptions.SET, "setting Temp Comp Intercept Value");
        }

        /// <summary>A sign, then the magnitude zero-padded to the given number of digits.</summary>
        private static string Signed(int value, int digits)
        {
            // Math.Abs keeps the sign out of the padding. Zero takes the plus sign, so 0 with four
            // digits gives "+0000".
            return (value < 0 ? "-" : "+") + Math.Abs(value).ToString().PadLeft(digits, '0');
        }

        /// <summary>The device keeps the step size in 1/10000 micron in 16 bits: 2.159 goes as "021590".</summary>
        public void SetStepSize(double newStepSize)
        {
            // 6.5535 gives exactly 65535 and passes; 6.5536 gives 65536 and is refused.
            if (newStepSize * 10000 > 65535)
                throw new ApplicationException("The maximum allowed stepsize is 6.5535 microns");
            // Convert.ToInt32 rounds to the nearest integer instead of truncating, so a product
            // such as 21589.9999 from floating-point error still goes as 21590.
            hub.sendCommand(Prefix + CommandStrings.SetFocuserStepSize + Convert.ToInt32(newStepSize * 10000).ToString().PadLeft(6, '0') + ">", CmdResponseOptions.SET, "setting StepSize Value");
        }

        /// <summary>Asks for the configuration again; the reply is handled by parseConfigData.</summary>
        public void RefreshConfigNow()
        {
            hub.sendCommand(Prefix + CommandStrings.GetConfiguration + ">", null);
        }

        /// <summary>Mode names live only in the hub's settings and default to "Mode A" to "Mode E".</summary>
        public string GetTempCoeffName(char mode)
        {
            return hub.SettingsStorage.GetSetting(TempCoeffNameKey(mode)) ?? "Mode " + mode;
        }

        public void SetTempCoeffName(char mode, string newName)
        {
            hub.SettingsStorage.SetSetting(TempCoeffNameKey(mode), newName);
        }

        private string TempCoeffNameKey(char mode)
        {
            if (mode < 'A' || mode > 'E')
                throw new ApplicationException("The temperature compensation mode must be between 'A' and 'E'. Mode given = " + mode);
            // number is written by its enum name, so focuser ONE, mode A uses the key "Focuser-ONE
            // Temp Coeff Name A". Both GetTempCoeffName and SetTempCoeffName pass through the mode
            // check above.
            return "Focuser-" + number + " Temp Coeff Name " + mode;
        }
    }
}
