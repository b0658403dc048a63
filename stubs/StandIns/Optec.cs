// Stand-in for the maker's utility library (namespace Optec), which can't be had here. Called
// members only: a file logger, an error box, a version checker whose server can't be reached,
// and a plain dialog in place of the firmware upgrade assistant (flashing a device is not rebuilt).
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Optec
{
    public static class EventLogger
    {
        private static readonly object fileLock = new object();

        /// <summary>The file every message is appended to.</summary>
        public static string LogFilePath = Path.Combine(Path.GetTempPath(), "FocusLynx", "EventLog.txt");

        public static void LogMessage(string message, TraceLevel level)
        {
            try
            {
                lock (fileLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                    File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine);
                }
            }
            catch (IOException) { }
        }

        public static void LogMessage(Exception exc)
        {
            LogMessage(exc.ToString(), TraceLevel.Error);
        }
    }

    /// <summary>Shows a message with its details below it.</summary>
    public class CustomErrorBox : Form
    {
        public CustomErrorBox(string message, string details)
        {
            Text = "Error";
            Size = new Size(520, 340);
            StartPosition = FormStartPosition.CenterScreen;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var detailBox = new TextBox { Text = details, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
            var messageLabel = new Label { Text = message, Dock = DockStyle.Top, Height = 70 };
            Controls.Add(detailBox);
            Controls.Add(messageLabel);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    /// <summary>
    /// The version server can't be reached from here, so no version information is ever found and
    /// NewVersionDetected is never raised.
    /// </summary>
    public class NewVersionChecker
    {
        public event EventHandler NewVersionDetected;

        public bool NewVersionDetectedCache { get; private set; }

        public void CheckForNewVersion(Assembly assembly, string productName, bool showResults, Icon icon)
        {
            EventLogger.LogMessage("No version information is available for " + productName, TraceLevel.Info);
            if (showResults)
                MessageBox.Show("No version information is available for " + productName + ".", "Check for Updates");
        }

        public bool GetLatestVersionInfo(string productName, out Version latestVersion, out string resultData)
        {
            latestVersion = new Version("0.0.0.0");
            resultData = "No version information is available for " + productName + ".";
            return false;
        }
    }

    /// <summary>Plain stand-in for the firmware upgrade assistant: it names the focuser it was given.</summary>
    public class Firmware_Upgrade_Assistant : Form
    {
        public Firmware_Upgrade_Assistant(ASCOM.DriverAccess.Focuser focuser)
        {
            Text = "Firmware Upgrade Assistant";
            Size = new Size(420, 160);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Firmware upgrades are not available in this build. Focuser: " + focuser.ProgId });
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(close);
            CancelButton = close;
        }
    }
}
