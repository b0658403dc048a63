using System;
using System.Collections.Generic;
using ASCOM.Utilities;
using CrossCOM.Utilities;
using TorriTor;

namespace ASCOM.FocusLynx
{
    /// <summary>
    /// The one hub that both driver instances share. It opens with the first connected instance
    /// and closes with the last; its settings are kept in the ASCOM profile.
    /// </summary>
    public static class SharedResources
    {
        private static readonly object connectLock = new object();
        private static readonly HashSet<Focuser> connectedDrivers = new HashSet<Focuser>();
        private static HubRev3 hub;

        public static HubRev3 FocusLynxHub
        {
            get
            {
                lock (connectLock)
                {
                    if (hub == null)
                        hub = new HubRev3(new ProfileSettings());
                    return hub;
                }
            }
        }

        internal static bool IsConnected(Focuser driver)
        {
            lock (connectLock)
                return connectedDrivers.Contains(driver) && FocusLynxHub.IsHubConnected;
        }

        internal static void Connect(Focuser driver)
        {
            lock (connectLock)
            {
                if (!FocusLynxHub.IsHubConnected)
                {
                    connectedDrivers.Clear();
                    FocusLynxHub.connectHub();
                }
                connectedDrivers.Add(driver);
            }
        }

        internal static void Disconnect(Focuser driver)
        {
            lock (connectLock)
            {
                connectedDrivers.Remove(driver);
                if (connectedDrivers.Count == 0 && FocusLynxHub.IsHubConnected)
                    FocusLynxHub.DisconnectHub();
            }
        }

        /// <summary>Closes the hub for every driver instance.</summary>
        public static void ForceHubDisconnect()
        {
            lock (connectLock)
            {
                connectedDrivers.Clear();
                FocusLynxHub.DisconnectHub();
            }
        }

        /// <summary>The hub's settings, kept in the ASCOM profile under focuser 1's driver.</summary>
        internal class ProfileSettings : ISettingsProvider
        {
            private const string driverId = "ASCOM.FocusLynx.Focuser";

            public string GetSetting(string name)
            {
                return new Profile() { DeviceType = "Focuser" }.GetValue(driverId, name, string.Empty, null);
            }

            public void SetSetting(string name, string value)
            {
                new Profile() { DeviceType = "Focuser" }.WriteValue(driverId, name, value);
            }
        }
    }
}
