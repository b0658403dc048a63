/*
 * Feeds hand-written reports and acknowledgements into HubRev3's reply handling over a real TCP
 * connection, with the test playing the device through a TcpListener on loopback port 9760.
 * OpenHub exposes the hub's protected focuserCommunicator so the test can connect it and send raw
 * commands, instead of using connectHub. Send writes each block as newline-terminated lines: a
 * header, "key = value" lines, and END. The tests then poll hub state with WaitFor, because state
 * changes after the bytes arrive rather than during Send. This class has no fixture and binds the
 * port itself; the "Hub port" collection keeps it from running alongside the other classes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ASCOM.FocusLynx;
using CrossCOM.Utilities;
using FocusLynx.DataTypes;
using TorriTor;
using Xunit;

namespace FocusLynx.Tests
{
    /// <summary>
    /// Bytes written by a TCP listener on 127.0.0.1:9760 reach the hub through its real
    /// EthernetCommunicatorAsync.
    /// </summary>
    [Collection("Hub port")]
    public class ReplyHandlingTests : IDisposable
    {
        /// <summary>
        /// This subclass adds nothing except access to the communicator the hub already owns.
        /// </summary>
        private class OpenHub : HubRev3
        {
            public OpenHub(ISettingsProvider settings) : base(settings) { }
            public FocuserCommunicatorAsync Communicator { get { return focuserCommunicator; } }
        }

        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 9760);
        private readonly OpenHub hub;
        private readonly Socket device;

        public ReplyHandlingTests()
        {
            // ReuseAddress is set before Start so the next test's instance can bind port 9760
            // again right after this one's listener has stopped.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            var settings = new InternalDictionaySettings();
            settings.SetSetting("ConnectionMethod", "WiredEthernet");
            settings.SetSetting("IP Address", "127.0.0.1");
            hub = new OpenHub(settings);
            // The hub's connection must be started before AcceptSocket, which blocks until that
            // connection arrives; device is the test's end of the link.
            hub.Communicator.CreateAndConnect();
            device = listener.AcceptSocket();
        }

        public void Dispose()
        {
            // The hub is disconnected first, then the device end is closed and the port released
            // for the next test.
            hub.DisconnectHub();
            device.Close();
            listener.Stop();
        }

        private void Send(params string[] lines)
        {
            device.Send(Encoding.ASCII.GetBytes(string.Join("\n", lines) + "\n"));
        }

        /// <summary>
        /// Polls every 20 ms, for about 2 seconds with the default 100 tries or about 6 seconds
        /// with 300, then asserts once more so a timeout fails the test.
        /// </summary>
        private static void WaitFor(Func<bool> condition, int tries = 100)
        {
            for (int i = 0; i < tries && !condition(); i++)
                Thread.Sleep(20);
            Assert.True(condition());
        }

        /// <summary>
        /// A complete focuser-2 status block. The last test copies it and alters the header or the
        /// length.
        /// </summary>
        private static readonly string[] Status2 =
        {
            "STATUS2", "Temp(C)  = +12.5", "Curr Pos = 001234", "Targ Pos = 002000", "IsMoving = 1", "IsHoming = 0", "IsHomed  = 1",
            "FFDetect = 0", "TmpProbe = 1", "RemoteIO = 0", "Hnd Ctlr = 1", "Reverse  = 0", "END",
        };

        [Fact]
        public void ReportBlocksReachTheRightFocuserAndTheHub()
        {
            // One block of every kind is sent in a single run: config, status and temperature
            // compensation for focuser 2, then the hub info, Wi-Fi scan, Wi-Fi IP and hub IP
            // blocks.
            Send("CONFIG2", "Nickname = Guide", "Max Pos  = 060000", "Dev Typ  = FA", "TComp ON = 1", "TempCo A = -25", "TempCo B = 0", "TempCo C = 0",
                "TempCo D = 0", "TempCo E = 7", "TC Mode  = E", "BLC En   = 0", "BLC Stps = 10", "LED Brt  = 075", "TC@Start = 0", "END");
            Send(Status2);
            Send("TEMP COMP2", "TempIn A = -100", "TempIn B = 0", "TempIn C = 0", "TempIn D = 0", "TempIn E = 5", "StepSize = 21590", "END");
            Send("HUB INFO", "Hub FVer = 2.2.4", "Sleeping = 0", "Wired IP = 10.0.0.9", "DHCPisOn = 1", "WF Atchd = 1", "WF Conn  = 1", "WF FVer  = 2.2.0",
                "WF FV OK = 1", "WF SSID  = Dome", "WF IP    = 10.0.0.10", "WF SecMd = B", "WF SecKy = secret", "WF WepKI = 2", "END");
            Send("WIFI SCAN", "SC Index = 1", "Scan  ID = 4", "NetCount = 3", "ScanSSID = Observatory", "Sec Mode = 5", "Net Type = 1", "Sig  Str = 82", "END");
            Send("WIFI IP", "IP Addr  = 10.0.0.10", "Subnet   = 255.255.255.0", "Gateway  = 10.0.0.1", "DHCP     = 0", "END");
            Send("HUB IP", "IP Addr  = 10.0.0.9", "Subnet   = 255.255.0.0", "Gateway  = 10.0.0.2", "DHCP     = 1", "END");

            // Waiting only on the HUB IP block, the last one sent, is enough when the blocks are
            // handled in the order they arrive; the earlier blocks are then asserted without
            // waiting.
            WaitFor(() => hub.LastHubIPSettings.Address.ToString() == "10.0.0.9");
            var f2 = hub.Focuser2;
            Assert.Equal("Guide", f2.Config.Nickname);
            Assert.Equal(60000, f2.Config.MaxPosition);
            Assert.Equal(-25, f2.Config.TempCompA);
            Assert.Equal("E", f2.Config.TempCompMode);
            Assert.Equal(1234, f2.Status.CurrentPosSteps);
            Assert.True(f2.Status.IsMoving);
            Assert.Equal(12.5, f2.Status.CurrentTempC);
            Assert.Equal(-100, f2.TempComp.tempIntA);
            // "StepSize = 21590" is read as 21590 / 10000 = 2.159.
            Assert.Equal(2.159, f2.TempComp.stepsize, 6);
            // Focuser 1 keeps "Unknown" because only blocks numbered 2 were sent.
            Assert.Equal("Unknown", hub.Focuser1.Config.Nickname);
            Assert.Equal(new Version("2.2.4"), hub.FirmwareVersion);
            Assert.True(hub.GetDHCPState());
            Assert.Equal("Dome", hub.WiFiNetworkSSID);
            Assert.Equal(2, hub.WiFiNetworkWepKeyIndex);
            Assert.Equal("Observatory", hub.LastWiFiScanResult.IndexedNetworkSSID);
            Assert.Equal(3, hub.LastWiFiScanResult.FoundNetworkCount);
            Assert.Equal("255.255.255.0", hub.LastWiFiIPSettings.SubnetMask.ToString());
            Assert.False(hub.LastWiFiIPSettings.DHCPOn);
            Assert.True(hub.LastHubIPSettings.DHCPOn);
        }

        [Fact]
        public void AcknowledgementsReleaseTheWaitingCallerOfTheirKindInOrder()
        {
            // Five commands are queued, each with an event tied to the kind of reply it expects.
            var firstSet = new FocuserManualResetEvent(CmdResponseOptions.SET);
            var secondSet = new FocuserManualResetEvent(CmdResponseOptions.SET);
            var move = new FocuserManualResetEvent(CmdResponseOptions.M);
            var halt = new FocuserManualResetEvent(CmdResponseOptions.HALTED);
            var home = new FocuserManualResetEvent(CmdResponseOptions.H);
            hub.Communicator.SendString("<F1SCNNA>", firstSet);
            hub.Communicator.SendString("<F1SCNNB>", secondSet);
            hub.Communicator.SendString("<F1MA000100>", move);
            hub.Communicator.SendString("<F1HALT>", halt);
            hub.Communicator.SendString("<F1HOME>", home);

            // Each acknowledgement releases the oldest waiter of its own kind. "SET" frees
            // firstSet but not secondSet, and "HALTED" frees halt even though move and home were
            // queued before it.
            Send("SET", "HALTED");
            Assert.True(firstSet.WaitOne(2000));
            Assert.True(halt.WaitOne(2000));
            Assert.False(secondSet.WaitOne(100));
            Assert.False(move.WaitOne(0));
            Assert.False(home.WaitOne(0));
            // These replies release the rest, and this "SET" now goes to secondSet.
            Send("M", "H", "SET");
            Assert.True(move.WaitOne(2000));
            Assert.True(home.WaitOne(2000));
            Assert.True(secondSet.WaitOne(2000));
        }

        [Fact]
        public void TheWatchdogDropsEverySilentLinkAgainAfterAReconnect()
        {
            int timeouts = 0;
            hub.Communicator.ConnectionTimeout += () => timeouts++;
            // Turning on automatic refresh starts the watchdog. The test device never answers, so
            // ConnectionTimeout fires once and the link drops.
            hub.Communicator.AutoRefreshDeviceInfo = true;
            WaitFor(() => timeouts == 1, 300);
            Assert.False(hub.Communicator.IsConnected);

            // After reconnecting and accepting the new socket, refresh is turned on again and the
            // watchdog fires a second time.
            hub.Communicator.CreateAndConnect();
            using (listener.AcceptSocket())
            {
                hub.Communicator.AutoRefreshDeviceInfo = true;
                WaitFor(() => timeouts == 2, 300);
            }
        }

        [Fact]
        public void AnErrorLineMakesTheNextTimedOutCommandThrowTheDevicesMessage()
        {
            // The pause gives the hub time to read the error line before the command is sent.
            Send("ER=3 Invalid command");
            Thread.Sleep(300);
            // No SET reply is sent, so the command times out after 300 ms and throws with the
            // device's error line in its message.
            var error = Assert.Throws<InvalidOperationException>(() => hub.sendCommand("<F1SCNNX>", CmdResponseOptions.SET, "test", 300));
            Assert.Contains("ER=3 Invalid command", error.Message);
            // Reported once: the next timeout is a plain one.
            hub.sendCommand("<F1SCNNX>", CmdResponseOptions.SET, "test", 100);
        }

        [Fact]
        public void HeadersWithABadFocuserNumberAndOverlongBlocksAreDropped()
        {
            // Cloned so the shared Status2 template stays unchanged for other tests.
            var bad = (string[])Status2.Clone();
            // A header for focuser 3 names no focuser on this hub, so the block is dropped.
            bad[0] = "STATUS3";
            Send(bad);
            var overlong = new System.Collections.Generic.List<string>(Status2);
            // Twenty filler lines after the header make the block overlong, and the whole block is
            // dropped.
            overlong.InsertRange(1, new string[20]);
            for (int i = 1; i <= 20; i++) overlong[i] = "Filler   = " + i;
            Send(overlong.ToArray());
            Send("STATUS1", "Temp(C)  = NP", "Curr Pos = 000042", "Targ Pos = 000042", "IsMoving = 0", "IsHoming = 0", "IsHomed  = 0",
                "FFDetect = 0", "TmpProbe = 0", "RemoteIO = 0", "Hnd Ctlr = 0", "Reverse  = 0", "END");

            // The valid STATUS1 is waited on last. Focuser 2's position then still at 0 shows that
            // both earlier blocks were dropped, and the "NP" temperature reads as -274.
            WaitFor(() => hub.Focuser1.Status.CurrentPosSteps == 42);
            Assert.Equal(0, hub.Focuser2.Status.CurrentPosSteps);
            Assert.Equal(-274, hub.Focuser1.Status.CurrentTempC);
        }
    }
}
