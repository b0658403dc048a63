using System;

namespace TorriTor
{
    /// <summary>
    /// This class holds the constant, static strings used to control the device.
    /// </summary>
    internal static class CommandStrings
    {
        #region Focuser Commands
        
        // Note:  WiFi Focusers and Hand Controls may respond a bit differently to certain commands, because how the data is returned
        //        through a socket.  
        // All of these commands could end with a "\r\n", but Virtual Serial port emulators like Virtual Serial Port Driver often
        // return a string with a length of zero because this will end up being interpeted as a single \n to the focuser.

        #region Get Data Commands

        /// <summary>Pings the device.  Returns "INITD" if its a Hand Control and "INITF" if its just a hub</summary>
        internal const string GetHello = "HELLO";

        /// <summary>
        /// Gets the configuration for Jalrobex Focusers.  Focuser board responds with a "CF" followed by 5 bytes.
        /// All of these commands could end with a "\r\n", but Virtual Serial port emulators like Virtual Serial Port Driver often
        /// return a string with a length of zero because this will end up being interpeted as a single \n to the focuser
        /// </summary>
        internal const string GetConfiguration = "GETCONFIG";

        /// <summary>
        /// Gets the status of an jalrobex focuser.   Focuser board responds with a "CF" followed by 36 bytes
        /// </summary>
        internal const string GetStatus = "GETSTATUS";

        /// <summary>
        /// Gets the hub and WiFi status. Hub responds with "HUBS" followed by 56 bytes
        /// </summary>
        internal const string GetHubInfo = "GETHUBINFO";

        /// <summary>
        /// Asks the focuser to dump basically all diagnostic information in one hit.
        /// </summary>
        internal const string GetDiagnostic = "DIAG";

        /// <summary>
        /// Gets IP block configuration. Hub responds with "IPH" followed by 16 bytes.  First four bytes Indicate if the 
        /// DHCP server is enabled, and the next four bytes are unused.  The last 8 bytes are the last octet of the static
        /// IP address. The first six octets all default to 192.168.254.X.
        /// </summary>
        /// <remarks>This is obsolete in an updated WiFi radio firmware version 2.X.  Use command "GETIP" instead.</remarks>
        [Obsolete("This has been replaced by the GetHubIPReport command")]
        internal const string GetIPBlock = "GIPH";

        /// <summary>
        /// Gets subnet mask configuration.  Hub responds with "MVH" followed by 16 bytes.  The first four bytes are unused,
        /// but the following 12 hold the subnet mask octets
        /// </summary>
        /// <remarks>This is obsolete in an updated WiFi radio firmware version 2.X.  Use command "GETIP" instead.</remarks>
        [Obsolete("This has been replaced by the GetHubIPReport command")]
        internal const string GetMaskBlock = "GMVH";

        /// <summary>
        /// Gets the state of the DHCP server.  Hub responds with "AIP" followed by two bytes.  The first byte indicates
        /// the current status of the DHCP server while the second byte reflects the pending status.  
        /// <para>Between the statuses, sometimes Focus.exe will display the message "This change will take effect on next hub startup".  
        /// If this is the case, you should read back the pending status rather than the current status to reflect the change properly.</para>
        /// </summary>
        /// <remarks>This is obsolete in an updated WiFi radio firmware version 2.X.  Use command "GETIP" instead.</remarks>
        [Obsolete("This has been replaced by the GetHubIPReport command")]
        internal const string GetDHCPState = "GAIP";

        /// <summary>
        /// Gets the temperature compensation information for Jalrobex Focusers. Focuser board responds with "TCI" followed by 32 bytes
        /// </summary>
        internal const string GetTemperatureCompensationReport = "GETTCI";

        /// <summary>
        /// Used in the WiFi wizard. When the radio does a scan for WiFi networks, it stores the SSIDNames in memory.
        /// Every subsequent call to this command will return the current network at the pointer and move the pointer to 
        /// the next network until there are no more networks in memory. Then the pointer is reuturned back to the begining.
        /// </summary>
        internal const string GetFoundWiFiNetwork = "GETNET";

        /// <summary>
        /// Gets the hub's actual IP information for both the Wifi and Serial Ports ("GETHIP").  Firmware version 2.X Hub radio responds with
        /// "HIPR" followed by 35 bytes.
        /// </summary>
        internal const string GetHubIPReport = "GETHIP";

        /// <summary>
        /// Gets the IP information for the currently connected network (if connected).  Firmware version 2.X responds with
        /// "WIPR" followed by 35 bytes.
        /// </summary>
        internal const string GetWiFiIPReport = "GETWIP";

        /// <summary>
        /// Gets the ip information that will be active on reboot if there is a pending change.
        /// </summary>
        internal const string GetPendingIPReport = "GETPIP";

        /// <summary>
        /// Gets the hand control settings
        /// </summary>
        internal const string GetHandControlSettings = "GETHCS";
        #endregion

        #region Set Commands

        /// <summary>
        /// Sets the type of device that is being communicated through the Hub. "SD" command, followed by 
        /// a number. Huh = 45, FTO = 3, and HC = 1. Updated: June 1, 2009 for Firmware Version 169
        /// </summary>
        internal const string SetDeviceType = "SCDT";

        /// <summary>
        /// This command lets the user set the temperature coefficient a hand controller is using.
        /// </summary>
        internal const string SetTemperatureCoefficient = "SCTC";

        /// <summary>
        /// This command lets the user set the Temperature Compensation Mode. 
        /// </summary>
        internal const string SetTemperatureCompensationMode = "SCTM";

        /// <summary>
        /// This command turns on and off the Temperature Compensation at any time.
        /// </summary>
        internal const string SetTemperatureCompensationEnabled = "SCTE";

        /// <summary>
        /// This command lets the hand controller whether or not to adjust the position for temperature at power 
        /// if greater than .5 celsius.
        /// </summary>
        internal const string SetTemperatureCompensationAtStart = "SCTS";

        /// <summary>
        /// This command lets the user set the Nickname of the Jalrobex Focuser hand controllers with a 16 character string.
        /// </summary>
        internal const string SetDeviceNickname = "SCNN";

        /// <summary>
        /// This command lets the user set the number of steps to use in backlash compensation.
        /// </summary>
        internal const string SetBacklashCompensationSteps = "SCBS";

        /// <summary>
        /// This command lets the user enable and disable backlash compensation.
        /// </summary>
        internal const string SetBacklashCompensationEnabled = "SCBE";

        /// <summary>
        /// This command lets the user set the LED Brightness.
        /// </summary>
        internal const string SetLEDBrightness = "SCLB";

        /// <summary>
        /// This set the current position value. Use with caution as the position value is normally stored in EEPROM.
        /// </summary>
        internal const string SetCurrentPosition = "SCCP";

        /// <summary>
        /// This command sets the Wireless SSID name.  Only available for Hub Version 7.
        /// </summary>
        internal const string SetWiFiSSID = "SWSS";

        /// <summary>
        /// Sets the security mode for the WiFi radio (Only for Wireless SSID version 7.)  Security Mode is an integer in the range of 0-3 (0 = open, 1 = WEP, 2 = WPA, 3 = WPA2).
        /// This command does not take effect until the WiFi radio modules have been rebooted (see Hub command "WIFIRESET")
        /// </summary>
        /// <remarks>Pending security updates will NOT take effect until radio reboot (e.g. "WIFIRESET")</remarks>
        internal const string SetWiFiSecurityMode = "SWSM";

        /// <summary>
        /// Sets the security key for the WiFi radio (Only for Wireless SSID version 7.)  Security Key is a 20 character string.  This command does not take effect 
        /// until the WiFi radio modules have been rebooted (using the Hub command "WIFIRESET")
        /// </summary>
        /// <remarks>Pending security updates will NOT take effect until radio reboot (e.g. "WIFIRESET")</remarks>
        internal const string SetWiFiSecurityKey = "SWSK";

        /// <summary>
        /// Sets the WiFi Security Key Index. (Only for Wireless SSID version 7.)  Security key index is an integer in the range of 0-3. 
        /// This command does not take effect until the WiFi radio modules have been rebooted (using the Hub command "WIFIRESET").
        /// </summary>
        /// <remarks>Pending security updates will NOT take effect until radio reboot (e.g. "WIFIRESET")</remarks>
        internal const string SetWiFiSecurityKeyIndex = "SWWI";

        /// <summary>
        /// If static IP address is chosed, four bytes are sent to the Hub (first six octets are unused).  The updated
        /// SIPH command as of Mar 1, 2009 for Firmware verison 168. There are 20 bytes. The first four bytes are static.
        /// The next 4 bytes are for the DHCP Status. The next four are for the Static IP address Byte1. The next four are for the Static IP Address byte 2. The next 4 are for Static IP_Byte3. The last four are the last of the static IP Address.
        /// </summary>
        /// <remarks>This is obsolete in an updated WiFi radio firmware version 2.X.  Use command "SIP" instead.
        /// Pending IP address updates will NOT take effect until the hub is rebooted or the hand control is power cycled ("REBOOT")
        /// </remarks>
        [Obsolete("This has been replaced by the Set Hub IP command")]
        internal const string SetHubIPBlock = "SIPH";

        /// <summary>
        /// Sets DHCP server to off.  Go back to factory defaults to re-enable the server.
        /// </summary>
        /// <remarks>This is obsolete in an updated WiFi radio firmware version 2.X.  Use command "DHCPOFF" instead.
        /// Pending DHCP updates will NOT take effect until the hub is rebooted or the hand control is power cycled ("REBOOT")
        /// </remarks>
        [Obsolete("This has been replaced by the Set Hub DHCP command")]
        internal const string SetHubDHCPOff = "SAIPSOFF";  // Set Address IP Static Off

        /// <summary>
        /// Sets DHCP server to on.
        /// </summary>
        /// <remarks>This is obsolete in an updated WiFi radio firmware version 2.X.  Use command "DHCPOFF" instead.
        /// Pending DHCP updates will NOT take effect until the hub is rebooted or the hand control is power cycled ("REBOOT")
        /// </remarks>
        [Obsolete("This has been replaced by the Set Hub DHCP command")]
        internal const string SetHubDHCPOn = "SAIPSON";  // Set Address IP Static On

        /// <summary>
        /// Subnet block is sent with 16 bytes - the first four are unused. The last 12 are the subnet octets.
        /// </summary>
        /// <remarks>This is obsolete in an updated WiFi radio firmware version 2.X.  Use command "SMASK" instead.
        /// Pending Mask updates will NOT take effect until the hub is rebooted or the hand control is power cycled ("REBOOT")
        /// </remarks>
        [Obsolete("This has been replaced by the Set Hub Mask command")]
        internal const string SetHubMaskBlock = "SMVH";

        #endregion

        #region Action Commands

        /// <summary>
        /// Reverses the focuser direction.
        /// </summary>
        internal const string SetReverse = "REVERSE";

        /// <summary>
        /// Sets the maximum focuser step position. This is normally defaulted to 27870 and can be set as high as 65535.
        /// </summary>
        internal const string SetMaximumPosition = "SETMAX";

        /// <summary>
        /// Sets the Temperature Compensation Intercept used in both linear temperature compensation modes. Used internally to test for correct temperature board eeprom functions
        /// </summary>
        internal const string SetTempCompIntercept = "SETINT";

        /// <summary>
        /// Sets the focuser step size. This is normally defaulted to 237.5nm and can be set as high as 2.9 microns (2900nm).
        /// </summary>
        internal const string SetFocuserStepSize = "SETFSS";

        /// <summary>
        /// This command is using in setting the IP address for the WiFi radio.
        /// </summary>
        internal const string SetWiFiIPAddress = "SETWIP";

        /// <summary>
        /// This command is using in setting the Subnet Mask for the WiFi radio.
        /// </summary>
        internal const string SetWiFiMask = "SETWSM";

        /// <summary>
        /// This command is using in setting the Default Gateway for the WiFi radio.
        /// </summary>
        internal const string SetWiFiGateway = "SETWSG";

        /// <summary>
        /// This command is using in setting DHCP on the WiFi radio.
        /// </summary>
        internal const string SetWiFiDHCP = "SETWSD";

        /// <summary>
        /// This command is using in setting the IP address for the Hub radio.
        /// </summary>
        internal const string SetHubIPAddress = "SETSIP";

        /// <summary>
        /// This command is using in setting the Subnet Mask for the Hub radio.
        /// </summary>
        internal const string SetHubMask = "SETHSM";

        /// <summary>
        /// This command is using in setting the Default Gateway for the Hub radio.
        /// </summary>
        internal const string SetHubGateway = "SETHSG";

        /// <summary>
        /// This command is using in setting DHCP on the Hub radio.
        /// </summary>
        internal const string SetHubDHCP = "SETHSD";

        /// <summary>
        /// This command is using in setting the default screen of the hand control.
        /// </summary>
        internal const string SetHandControlScreen = "SETHSS";

        #endregion
        #region Movement Commands

        /// <summary>Halts all movement</summary>
        internal const string Halt = "HALT";

        /// <summary>Sends the focuser home</summary>
        internal const string Home = "HOME";

        /// <summary>Centers the focuser by going home and then to the maximum toal INWARD but one step from the max position.</summary>
        internal const string Center = "CENTER";

        /// <summary>Relative move 1 step inward</summary>
        internal const string MoveIn1 = "M1I";

        /// <summary>Relative move 1 step outward</summary>
        internal const string MoveOut1 = "M1O";

        /// <summary>Relative move to absolutue position outward</summary>
        internal const string MoveOut = "MOR";

        /// <summary>Absolutue move to relative position inward</summary>
        internal const string MoveIn = "MIR";

        /// <summary>Absolut move relative position- plus or minus 8188</summary>
        internal const string MoveAbsolute = "MA";

        /// <summary>End the relative move. Used with MORn and MIRn.</summary>
        internal const string EndRelativeMove = "ERM";

        /// <summary>
        /// Sends the focuser to sleep. Only available on Serial Jalrobex FLCs.  Response is "SLEEP".
        /// </summary>
        [Obsolete("This currently does nothing")]
        internal const string Sleep = "SLEEP";

        /// <summary>
        /// Wakes the focuser back up. Only available on Serial Jalrobex FLCs. Response is "WOKE".
        /// </summary>
        [Obsolete("This currently does nothing")]
        internal const string Wake = "WAKE";

        /// <summary>
        /// Resets all internal Focuser settings to factory defaults (but not WiFi radio settings!). Response is "RESET".
        /// All characters in a 20 character Nickname string (31 characters serial) are set to 0xFF. The position is reset 
        /// to zero. All other internal settings are set back to factory defaults.
        /// Timeout is 30 seconds
        /// </summary>
        internal const string ResetSettings = "RESET";

        #endregion

        #region Wi-Fi Commands

        /// <summary>
        /// Push the pending WiFi settings to the currently active registers and write it through to the WiFi radio. Radio does not need to
        /// rebooted to take effect.
        /// </summary>
        /// <remarks>Corresponds to the "Set Pending Radio Network Settings" button in Focus.exe</remarks>
        /// <remarks>  Note: Active WiFi Radio registers will only be updated from pending if the SSID parameter has changed value.</remarks>
        /// <remarks>  Firmware Version 2.X: Changes here are seen immediately via IP commands GETWIP or GETHIP (serial hub ip/mask/gateway/dhcp status regs will only change if serial communication is not currently enabled)</remarks>
        internal const string PushPendingWiFiSettings = "SWPS";

        /// <summary>
        /// Reboots the WiFi Radio (e.g. to take active settings update).  Response is "WIFIRESET"
        /// </summary>
        internal const string RebootWiFiBoard = "WIFIRESET";

        /// <summary>
        /// Resets the WiFi board back to factor default settings.  Response is "WIFIDEFAULTS"
        /// Values are defined in the Hub IC firmware code.
        /// These are the four different commands touching the values:
        /// --> GET:       GWCS   <-- get the register values only
        /// --> SET:       SWCS   <-- set the register values only not write to EEPROM or write to WiFi Module
        /// --> SET EE:    SWCSEE <-- write the registers to EEPROM and write to WiFi board
        /// --> GET RESET: WIFIDEFAULTS <-- note this is the command and it is not WDG...not sure how this all works
        /// Hurry up and wait!
        /// </summary>
        internal const string ResetWiFiBoardSettings = "WIFIDEFAULTS";

        /// <summary>
        /// Save pended hub IP settings.
        /// </summary>
        /// <remarks>This is obsolete in an updated WiFi radio firmware version 2.X.
        /// Note that active and pending radio settings are the same thing on the firmware side (See SaveWiFiIPSettings), and only get pushed to the WiFi radio on PushPendingWiFiSettings.
        /// Command SIPS does not appear to be supported on firmware version 2.X.  Focus.exe v1.12 saves pending IP registers to WiFi radio, but this is not an issue as the WiFi 
        /// IP settings are not used.
        /// </remarks>
        [Obsolete("This has been replaced by the Save Hub IP command")]
        internal const string SavePendingHubIPSettingsOld = "SIPS";
        #endregion

        #region Hand Control/hub commands

        /// <summary>
        /// Instructs the hub to run a wifi scan and record any networks it finds in its memory.  This command uses <seealso cref="LoadTheNextNetworkIntoBuffer"/>
        /// to iterate through the networks
        /// </summary>
        internal const string PerformWiFiScan = "WIFISCAN";

        /// <summary>
        /// Iterates the wifi network store by the wifi radio.  This returns the wifi network name first, and then the SSID status.  It
        /// will continue to loop through the networks it has stored until there are none left, or it tires and returns to the first
        /// network.
        /// </summary>
        internal const string LoadTheNextNetworkIntoBuffer = "LOADNET";

        /// <summary>
        /// This command either with the serial or ethernet commands reboots the unit, killing the connection if the port is restarted.
        /// </summary>
        internal const string RebootHub = "REBOOT";

        #endregion

        #region Partially implemented/outdated commands

        /// <summary>
        /// Save the WiFi IP Settings to memory.  ("SAVEWF")
        /// </summary>
        /// <remarks>This has been replaced by and is duplicated in the HUB save IP command (SAVEIP)</remarks>
        internal const string SaveWiFiIPSettings = "SAVEWF";

        /// <summary>
        /// Save the current pending hub IP address settings.
        /// </summary>
        /// <remarks>This replaced the old command SIPS.</remarks>
        internal const string SaveHubIPSettings = "SAVEIP";

        /// <summary>
        /// Clears the stored IP settings. Hub will reboot using defaults on next power up or radio restart (e.g. REBOOT)
        /// </summary>
        internal const string ResetHubIPSettings = "SIPRST";
        #endregion

        #endregion
    }
}
