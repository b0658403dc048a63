// Stand-in for the outside CrossCOM.Utilities library, which can't be had here: the settings
// and logging providers that HubRev3 is handed, with only the members the project calls.
using System;
using System.Collections.Generic;

namespace CrossCOM.Utilities
{
    public enum LogEventLevel { Debug, Warning, Error, ErrorsOnly }

    public interface ISettingsProvider
    {
        /// <summary>Returns the stored value, or null when nothing is stored under the name.</summary>
        string GetSetting(string name);
        void SetSetting(string name, string value);
    }

    public interface ILoggingProvider
    {
        void LogMessage(string message, LogEventLevel level);
    }

    /// <summary>Settings kept in memory for the life of the object.</summary>
    public class InternalDictionaySettings : ISettingsProvider
    {
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();

        public string GetSetting(string name)
        {
            string value;
            return settings.TryGetValue(name, out value) ? value : null;
        }

        public void SetSetting(string name, string value)
        {
            settings[name] = value;
        }
    }

    public class ConsoleLoggingProvider : ILoggingProvider
    {
        public void LogMessage(string message, LogEventLevel level)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + level + "] " + message);
        }
    }
}
