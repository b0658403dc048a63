/*
 * Pairs a device type string with a firmware version, both set by the constructor and not settable
 * from outside the class.
 */
using System;

namespace FocusLynx_Commander
{
    class FocuserFirmwareVersion
    {
        internal string DeviceType { get; private set; }
        internal System.Version FirmwareVersion { get; private set; }

        internal FocuserFirmwareVersion(string deviceType, Version firmwareVersion)
        {
            DeviceType = deviceType;
            FirmwareVersion = firmwareVersion;
        }
    }
}
