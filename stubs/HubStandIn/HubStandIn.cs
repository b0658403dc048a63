// Device stand-in: not a hub, but a console program that answers the hub protocol as the
// project's parsers read it, for a hub with two focusers, so that the project's own code runs
// end to end. Commands are <F1...>, <F2...> and <FH...>; reply lines end with LF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HubStandIn
{
    public class FocuserState
    {
        public string Nickname;
        public string DeviceType;
        public int MaxPosition = 125440;
        public int Position;
        public int Target;
        public bool IsHoming;
        public bool IsHomed;
        public bool TempProbeAttached;
        /// <summary>
        /// In this stub the temperature stays at 21.5 °C, since nothing changes it, whereas a hub
        /// reports what its attached probe measures.
        /// </summary>
        public double TemperatureC = 21.5;
        public bool TempCompOn;
        public string TempCompMode = "A";
        public int[] TempCoefficients = new int[5];
        public int[] TempIntercepts = new int[5];
        public int StepSize = 21590;
        public bool IsMoving { get { return Position != Target; } }
    }

    public class IPState
    {
        public string Address, Mask, Gateway;
        public bool DHCPOn;
    }

    public class Hub
    {
        /// <summary>Steps a focuser travels per second.</summary>
        public const int StepsPerSecond = 4000;

        public readonly object Lock = new object();
        public readonly FocuserState[] Focusers =
        {
            new FocuserState { Nickname = "Focuser 1", DeviceType = "OA", TempProbeAttached = true, IsHomed = true },
            new FocuserState { Nickname = "Focuser 2", DeviceType = "FA" },
        };
        public string FirmwareVersion = "2.2.4";
        public string WiFiFirmwareVersion = "2.2.0";
        public string SSID, SecurityMode, SecurityKey;
        public int WepKeyIndex;
        public string PendingSSID, PendingSecurityMode, PendingSecurityKey;
        public int PendingWepKeyIndex;
        public bool ResetToDefaults;
        public IPState WiFiIP = new IPState { Address = "192.168.1.50", Mask = "255.255.255.0", Gateway = "192.168.1.1", DHCPOn = true };
        public IPState HubIP = new IPState { Address = "127.0.0.1", Mask = "255.0.0.0", Gateway = "0.0.0.0", DHCPOn = false };
        public readonly string[][] ScanNetworks =
        {
            new[] { "Observatory", "5", "1", "82" },
            new[] { "Dome-Open", "0", "1", "64" },
            new[] { "Warm Room", "1", "1", "40" },
        };
        public List<string> ReceivedCommands = new List<string>();

        private int scanCount, scanId, loadedNetwork = -1;
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private Timer motion;
        private DateTime lastMotion;

        public Hub()
        {
            WiFiResetDefaults();
        }

        private void WiFiResetDefaults()
        {
            SSID = PendingSSID = "FocusLynx";
            SecurityMode = PendingSecurityMode = "A";
            SecurityKey = PendingSecurityKey = "";
            WepKeyIndex = PendingWepKeyIndex = 0;
        }

        public static void Main(string[] args)
        {
            var hub = new Hub();
            hub.Start(IPAddress.Loopback, 9760, 9761);
            Console.WriteLine("Hub stand-in listening on 127.0.0.1:9760 (wired) and 127.0.0.1:9761 (Wi-Fi)");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(IPAddress address, params int[] ports)
        {
            foreach (var port in ports)
            {
                var listener = new TcpListener(address, port);
                listener.Start();
                listeners.Add(listener);
                new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            }
            lastMotion = DateTime.Now;
            motion = new Timer(_ => Move(), null, 50, 50);
        }

        public void Stop()
        {
            motion?.Dispose();
            lock (Lock)
            {
                foreach (var listener in listeners) listener.Stop();
                foreach (var client in clients) client.Close();
                listeners.Clear();
                clients.Clear();
            }
        }

        private void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (Lock) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            var buffer = new byte[256];
            var frame = new StringBuilder();
            try
            {
                var stream = client.GetStream();
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    foreach (char c in Encoding.ASCII.GetString(buffer, 0, read))
                    {
                        if (c == '<') frame.Clear();
                        else if (c == '>')
                        {
                            var reply = Handle(frame.ToString());
                            if (reply.Length > 0)
                            {
                                var bytes = Encoding.ASCII.GetBytes(string.Join("", reply.Select(l => l + "\n")));
                                stream.Write(bytes, 0, bytes.Length);
                            }
                        }
                        else frame.Append(c);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally { client.Close(); }
        }

        /// <summary>Moves each focuser toward its target by the time gone since the last tick.</summary>
        private void Move()
        {
            lock (Lock)
            {
                var now = DateTime.Now;
                int steps = (int)((now - lastMotion).TotalMilliseconds * StepsPerSecond / 1000);
                if (steps == 0) return;
                lastMotion = now;
                foreach (var f in Focusers)
                {
                    f.Position = f.Target > f.Position ? Math.Min(f.Target, f.Position + steps) : Math.Max(f.Target, f.Position - steps);
                    if (f.IsHoming && !f.IsMoving)
                    {
                        f.IsHoming = false;
                        f.IsHomed = true;
                    }
                }
            }
        }

        /// <summary>Answers one command (the text between &lt; and &gt;) with the lines to send back.</summary>
        public string[] Handle(string command)
        {
            lock (Lock)
            {
                ReceivedCommands.Add(command);
                if (command.Length < 2) return Error();
                string body = command.Substring(2);
                if (command.StartsWith("FH")) return HandleHub(body);
                if (command == "F1WIFISCAN") return Scan();
                if (command == "F1LOADNET") { if (scanCount > 0) loadedNetwork = (loadedNetwork + 1) % scanCount; return Set(); }
                if (command == "F1GETNET") return Network();
                if (command == "F1SAIPSON" || command == "F1SAIPSOFF" || command == "F1SIPS") return Set();
                if (command.StartsWith("F1")) return HandleFocuser(Focusers[0], "1", body);
                if (command.StartsWith("F2")) return HandleFocuser(Focusers[1], "2", body);
                return Error();
            }
        }

        private static string[] Set() { return new[] { "SET" }; }

        private static string[] Error() { return new[] { "ER=Unknown command" }; }

        private static string Line(string key, object value)
        {
            return key.PadRight(8) + " = " + Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Flag(bool value) { return value ? "1" : "0"; }

        private static int Signed(string text)
        {
            return int.Parse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        private string[] HandleFocuser(FocuserState f, string n, string body)
        {
            switch (body)
            {
                case "GETCONFIG":
                    return new[] { "CONFIG" + n, Line("Nickname", f.Nickname), Line("Max Pos", f.MaxPosition.ToString("000000")), Line("Dev Typ", f.DeviceType),
                        Line("TComp ON", Flag(f.TempCompOn)), Line("TempCo A", f.TempCoefficients[0]), Line("TempCo B", f.TempCoefficients[1]),
                        Line("TempCo C", f.TempCoefficients[2]), Line("TempCo D", f.TempCoefficients[3]), Line("TempCo E", f.TempCoefficients[4]),
                        Line("TC Mode", f.TempCompMode), Line("BLC En", "0"), Line("BLC Stps", "10"), Line("LED Brt", "075"), Line("TC@Start", "0"), "END" };
                case "GETSTATUS":
                    return new[] { "STATUS" + n, Line("Temp(C)", f.TempProbeAttached ? f.TemperatureC.ToString("+0.0;-0.0", CultureInfo.InvariantCulture) : "NP"),
                        Line("Curr Pos", f.Position.ToString("000000")), Line("Targ Pos", f.Target.ToString("000000")), Line("IsMoving", Flag(f.IsMoving)),
                        Line("IsHoming", Flag(f.IsHoming)), Line("IsHomed", Flag(f.IsHomed)), Line("FFDetect", "0"), Line("TmpProbe", Flag(f.TempProbeAttached)),
                        Line("RemoteIO", "0"), Line("Hnd Ctlr", "0"), Line("Reverse", "0"), "END" };
                case "GETTCI":
                    return new[] { "TEMP COMP" + n, Line("TempIn A", f.TempIntercepts[0]), Line("TempIn B", f.TempIntercepts[1]), Line("TempIn C", f.TempIntercepts[2]),
                        Line("TempIn D", f.TempIntercepts[3]), Line("TempIn E", f.TempIntercepts[4]), Line("StepSize", f.StepSize), "END" };
                case "HALT": f.Target = f.Position; f.IsHoming = false; return new[] { "HALTED" };
                case "HOME": f.Target = 0; f.IsHoming = true; f.IsHomed = false; return new[] { "H" };
                case "CENTER": f.Target = f.MaxPosition / 2; return new[] { "M" };
            }
            if (body.StartsWith("MA")) { f.Target = Math.Min(f.MaxPosition, int.Parse(body.Substring(2))); return new[] { "M" }; }
            if (body.StartsWith("SCNN")) { f.Nickname = body.Substring(4); return Set(); }
            if (body.StartsWith("SCDT")) { f.DeviceType = body.Substring(4); return Set(); }
            if (body.StartsWith("SCTE")) { f.TempCompOn = body.Substring(4) == "1"; return Set(); }
            if (body.StartsWith("SCTM")) { f.TempCompMode = body.Substring(4); return Set(); }
            if (body.StartsWith("SCTC")) { f.TempCoefficients[body[4] - 'A'] = Signed(body.Substring(5)); return Set(); }
            if (body.StartsWith("SETINT")) { f.TempIntercepts[body[6] - 'A'] = Signed(body.Substring(7)); return Set(); }
            if (body.StartsWith("SETFSS")) { f.StepSize = int.Parse(body.Substring(6)); return Set(); }
            if (body.StartsWith("SCCP")) { f.Position = f.Target = int.Parse(body.Substring(4)); return Set(); }
            return Error();
        }

        private string[] HandleHub(string body)
        {
            switch (body)
            {
                case "GETHUBINFO":
                    // This stub always reports the hub as awake and the Wi-Fi module as attached
                    // and connected, whereas a hub reports its actual state.
                    return new[] { "HUB INFO", "Hub FVer = " + FirmwareVersion, "Sleeping = 0", "Wired IP = " + HubIP.Address, "DHCPisOn = " + Flag(HubIP.DHCPOn),
                        "WF Atchd = 1", "WF Conn  = 1", "WF FVer  = " + WiFiFirmwareVersion, "WF FV OK = 1", "WF SSID  = " + SSID, "WF IP    = " + WiFiIP.Address,
                        "WF SecMd = " + SecurityMode, "WF SecKy = " + SecurityKey, "WF WepKI = " + WepKeyIndex, "END" };
                case "GETWIP": return Report("WIFI IP", WiFiIP);
                case "GETHIP": return Report("HUB IP", HubIP);
                case "SWPS":
                    SSID = PendingSSID; SecurityMode = PendingSecurityMode; SecurityKey = PendingSecurityKey; WepKeyIndex = PendingWepKeyIndex;
                    return Set();
                case "WIFIDEFAULTS": WiFiResetDefaults(); ResetToDefaults = true; return Set();
                case "SAVEWF": case "SAVEIP": case "SIPRST": return new string[0];
            }
            if (body.StartsWith("SWSS0")) { PendingSSID = body.Substring(5); return Set(); }
            if (body.StartsWith("SWSS1")) { PendingSSID += body.Substring(5); return Set(); }
            if (body.StartsWith("SWSM")) { PendingSecurityMode = body.Substring(4); return Set(); }
            if (body.StartsWith("SWSK0")) { PendingSecurityKey = body.Substring(5); return Set(); }
            if (body.StartsWith("SWSK")) { PendingSecurityKey += body.Substring(5); return Set(); }
            if (body.StartsWith("SWWI")) { PendingWepKeyIndex = int.Parse(body.Substring(4)); return Set(); }
            var ip = body.StartsWith("SETW") ? WiFiIP : body.StartsWith("SETSIP") || body.StartsWith("SETH") ? HubIP : null;
            if (ip != null && body.Length > 6)
            {
                string value = body.Substring(6);
                switch (body.Substring(0, 6))
                {
                    case "SETWIP": case "SETSIP": ip.Address = value; return Set();
                    case "SETWSM": case "SETHSM": ip.Mask = value; return Set();
                    case "SETWSG": case "SETHSG": ip.Gateway = value; return Set();
                    case "SETWSD": case "SETHSD": ip.DHCPOn = value == "1"; return Set();
                }
            }
            if (body.StartsWith("SIPH") || body.StartsWith("GIPH") || body.StartsWith("SMVH")) return Set();
            return Error();
        }

        private static string[] Report(string header, IPState ip)
        {
            return new[] { header, Line("IP Addr", ip.Address), Line("Subnet", ip.Mask), Line("Gateway", ip.Gateway), Line("DHCP", Flag(ip.DHCPOn)), "END" };
        }

        private string[] Scan()
        {
            scanCount = ScanNetworks.Length;
            scanId++;
            loadedNetwork = -1;
            return Set();
        }

        private string[] Network()
        {
            var net = loadedNetwork >= 0 ? ScanNetworks[loadedNetwork] : new[] { "", "0", "0", "0" };
            return new[] { "WIFI SCAN", Line("SC Index", Math.Max(loadedNetwork, 0)), Line("Scan  ID", scanId), Line("NetCount", scanCount), Line("ScanSSID", net[0]),
                Line("Sec Mode", net[1]), Line("Net Type", net[2]), Line("Sig  Str", net[3]), "END" };
        }
    }
}
