using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EvdeRex.ClientApp;
using EvdeRex.ClientApp.International;
using EvdeRex.Core;
using Stubs.Relay;
using Talribex.T_Controls;
using Talribex.T_Tools;
using Xunit;
using static EvdeRex.Core.GeneralSettings;

namespace EvdeRex.Tests
{
    /// <summary>
    /// The far end of a stream that the test plays: what arrives is collected by a reader thread.
    /// </summary>
    abstract class StreamPeer
    {
        /// <summary>
        /// Locked on every access because the reader thread adds to it concurrently.
        /// </summary>
        private readonly List<byte> received = new List<byte>();
        public bool Closed { get; private set; }

        protected void StartReading(Stream stream)
        {
            // Background thread, so a Read that never returns does not keep the test process
            // alive.
            new Thread(() =>
            {
                var buffer = new byte[1024];
                try
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        lock (received) received.AddRange(buffer.Take(read));
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                // Set on end of stream or when the stream fails or is disposed, that is, when the
                // other side has closed.
                Closed = true;
            }) { IsBackground = true }.Start();
        }

        public byte[] Received(int count)
        {
            Ui.Pump(5000, () => { lock (received) return received.Count >= count; });
            lock (received)
            {
                // Returns all bytes collected, not just count, and clears them, so the next call
                // sees only later bytes.
                var ret = received.ToArray();
                received.Clear();
                return ret;
            }
        }

        public string Text(string until)
        {
            var text = new StringBuilder();
            Ui.Pump(5000, () =>
            {
                lock (received)
                {
                    // Latin-1 maps each byte to exactly one char, so any byte decodes without loss
                    // and decoding chunk by chunk never splits a character.
                    text.Append(Encoding.GetEncoding("iso-8859-1").GetString(received.ToArray()));
                    received.Clear();
                }
                // The check runs on all text gathered so far, so an "until" split across two reads
                // is still found.
                return text.ToString().Contains(until);
            });
            // Returns everything gathered, which can run past "until".
            return text.ToString();
        }
    }

    /// <summary>
    /// The serial device: a pty pair made by socat; the client opens Port, the test plays the
    /// device on the other end.
    /// </summary>
    sealed class SerialDevice : StreamPeer, IDisposable
    {
        /// <summary>
        /// A unique folder per instance keeps parallel devices from sharing link names.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pty_" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;
        private readonly FileStream device;
        public string Port { get { return Path.Combine(folder, "client"); } }

        public SerialDevice()
        {
            Directory.CreateDirectory(folder);
            var deviceEnd = Path.Combine(folder, "device");
            // raw and echo=0 pass bytes unchanged and keep written data from coming back as
            // received data; the two links name the ends of the pty pair.
            socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", Port, deviceEnd)) { UseShellExecute = false });
            // The links exist only once socat has made the ptys; opening earlier would fail.
            Ui.Pump(5000, () => File.Exists(Port) && File.Exists(deviceEnd));
            device = new FileStream(deviceEnd, FileMode.Open, FileAccess.ReadWrite);
            StartReading(device);
        }

        public void Write(byte[] data)
        {
            device.Write(data, 0, data.Length);
            // FileStream buffers writes; without Flush the bytes could stay in the buffer.
            device.Flush();
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException if socat has already exited.
            try { socat.Kill(); } catch (InvalidOperationException) { }
            device.Dispose();
            // Recursive, so the two links are removed with the folder.
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// A plain TCP peer: a device on the relay, a remote controller, or a fake server.
    /// </summary>
    sealed class Peer : StreamPeer, IDisposable
    {
        public readonly TcpClient Tcp;

        public Peer(TcpClient tcp)
        {
            Tcp = tcp;
            StartReading(tcp.GetStream());
        }

        public static Peer Connect(int port, string setupLine)
        {
            var peer = new Peer(new TcpClient("127.0.0.1", port));
            peer.Send(setupLine + "\r");
            return peer;
        }

        public void Send(string text) { Send(Encoding.GetEncoding("iso-8859-1").GetBytes(text)); }
        public void Send(byte[] data) { Tcp.GetStream().Write(data, 0, data.Length); }

        public void Dispose() { Tcp.Close(); }
    }

    /// <summary>
    /// Tests in one xUnit collection do not run in parallel, so they never share the settings store
    /// at the same time.
    /// </summary>
    [Collection("registry")]
    public class PCSocketsTests
    {
        public PCSocketsTests()
        {
            GeneralSettingsTests.ClearRegistry();
            Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
            Save(Enum_EvdeRex_settings.CLIENT__LOCAL_ID, "PC_1", true);
            Save(Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PASSWORD, "pw", true);
            // This is the password the listener checks: a peer sending 5678 is granted and one
            // sending 0000 is refused.
            Save(Enum_EvdeRex_settings.CLIENT__LOCAL_PASSWORD, "5678", true);
            Save(Enum_EvdeRex_settings.CLIENT__CUSTOMER_CODE, "", true);
        }

        [Fact]
        public void SetupLineForEachMode()
        {
            // A null or empty number or pin is written as "-"; in OUTCOMING_TCP_DIRECT the peer
            // password replaces the server password.
            Assert.Equal("PC PC_1 pw IN BR 0039111 1234 -\r", PCSockets.BuildSetupLine(Enum_clientMode.BRIDGED, "0039111", "1234"));
            Assert.Equal("PC PC_1 pw OUT BR - - -\r", PCSockets.BuildSetupLine(Enum_clientMode.CALLED, "", ""));
            Assert.Equal("PC PC_1 pw TEST BR - - -\r", PCSockets.BuildSetupLine(Enum_clientMode.TEST, "", null));
            Assert.Equal("PC PC_1 pw IN PP 7 - -\r", PCSockets.BuildSetupLine(Enum_clientMode.P2P, "7", ""));
            Assert.Equal("PC PC_1 pw IN BS bus - -\r", PCSockets.BuildSetupLine(Enum_clientMode.BUS, "bus", ""));
            Assert.Equal("PC PC_1 pw IN BSL bus - -\r", PCSockets.BuildSetupLine(Enum_clientMode.BUS_LISTENER, "bus", ""));
            Assert.Equal("PC PC_1 pw IN BSS bus - -\r", PCSockets.BuildSetupLine(Enum_clientMode.BUS_SPEAKER, "bus", ""));
            Assert.Equal("PC PC_1 peerpw IN PP - peerpw -\r", PCSockets.BuildSetupLine(Enum_clientMode.OUTCOMING_TCP_DIRECT, "", "peerpw"));
        }

        [Fact]
        public void ServerAnswersReachTheirEventsAndDataFlowsOnlyAfterDirect()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var events = new List<string>();
            var data = new List<byte>();
            using (var socket = new PCSockets())
            {
                socket.CommandConnectedReceivedEvent += (s, e) => { lock (events) events.Add("connected"); };
                socket.BridgingEvent += (s, e) => { lock (events) events.Add("bridging"); };
                socket.CommandWaitReceivedEvent += (s, e) => { lock (events) events.Add("wait"); };
                socket.CommandRedirectReceivedEvent += (s, e) => { lock (events) events.Add("redirect " + e.Data); };
                socket.ErrorReceivedEvent += (s, e) => { lock (events) events.Add("error " + e.Data); };
                socket.WarningReceivedEvent += (s, e) => { lock (events) events.Add("warning " + e.Data); };
                socket.InfoReceivedEvent += (s, e) => { lock (events) events.Add("info " + e.Data); };
                socket.CustomerInfoReceivedEvent += (s, e) => { lock (events) events.Add("customer " + e.Data); };
                socket.DeviceInfoReceivedEvent += (s, e) => { lock (events) events.Add("device " + e.Data); };
                socket.CommandDirectReceivedEvent += (s, e) => { lock (events) events.Add("direct"); };
                socket.DataReceivedEvent += (s, e) => { lock (data) data.AddRange(e.Data); };
                socket.DisconnectRequestEvent += (s, e) => { lock (events) events.Add("far end closed"); };
                socket.DisconnectedEvent += (s, e) => { lock (events) events.Add("disconnected"); };

                socket.CallTo(IPAddress.Loopback, ((IPEndPoint)server.LocalEndpoint).Port, Enum_clientMode.BRIDGED, "0039111", "1234");
                using (var fake = new Peer(server.AcceptTcpClient()))
                {
                    Assert.Equal("PC PC_1 pw IN BR 0039111 1234 -\r", Encoding.ASCII.GetString(fake.Received(30)));
                    // Lines end with \r. "junk" must raise no event, and "AB" after DIRECT must
                    // arrive as data, not as a command, since data flows only after DIRECT.
                    fake.Send("INFO_WB\rWAIT\rREDIRECT 10.0.0.9\rERR_MSG e·1\rWAR_MSG w\rINF_MSG i\rINFO_CUST c#d\rINFO_DEV x§y\rjunk\rDIRECT\rAB");
                    Ui.Pump(5000, () => { lock (data) return data.Count == 2; });
                    socket.SendData(new byte[] { 1, 2, 3 });
                    Assert.Equal(new byte[] { 1, 2, 3 }, fake.Received(3));
                    Assert.Equal(3, socket.ByteSent);
                    Assert.Equal(2, socket.ByteReceived);
                }
                // Disposing the fake peer closes its end; the socket must report the close.
                Ui.Pump(5000, () => { lock (events) return events.Contains("far end closed"); });
            }
            server.Stop();
            // INFO_WB raises both "connected" and "bridging". A close by the far end raises only
            // the disconnect request here, not "disconnected".
            Assert.Equal(new[] { "connected", "bridging", "wait", "redirect 10.0.0.9", "error e·1", "warning w", "info i", "customer c#d", "device x§y", "direct", "far end closed" }, events);
            Assert.Equal(new byte[] { 65, 66 }, data);
        }

        [Fact]
        public void ClosingByUsAndFailingToConnectRaiseDisconnected()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            var events = new List<string>();
            using (var socket = new PCSockets())
            {
                socket.ConnectionFailEvent += (s, e) => { lock (events) events.Add("fail"); };
                socket.DisconnectRequestEvent += (s, e) => { lock (events) events.Add("far end closed"); };
                socket.DisconnectedEvent += (s, e) => { lock (events) events.Add("disconnected"); };
                socket.CallTo(IPAddress.Loopback, port, Enum_clientMode.TEST, "", "");
                using (var fake = new Peer(server.AcceptTcpClient()))
                {
                    // Waits for the setup line so the connection is fully up before we close it.
                    fake.Received(10);
                    socket.CloseConnection();
                    Ui.Pump(5000, () => fake.Closed);
                    Assert.True(fake.Closed);
                }
                server.Stop();
                // The pause lets late events arrive, so the assert also proves that closing by us
                // raises no "far end closed".
                Ui.Pump(300);
                Assert.Equal(new[] { "disconnected" }, events);
                events.Clear();
                // The listener is stopped, so this connect to the same port fails and must raise
                // "fail" and then "disconnected".
                socket.CallTo(IPAddress.Loopback, port, Enum_clientMode.TEST, "", "");
                Ui.Pump(5000, () => { lock (events) return events.Count == 2; });
                Assert.Equal(new[] { "fail", "disconnected" }, events);
            }
        }

        [Fact]
        public void ListenerGrantsOnlyTheNamedPeerWithThePassword()
        {
            int port = Ui.FreePort();
            var events = new List<string>();
            var data = new List<byte>();
            using (var socket = new PCSockets())
            {
                socket.CommandConnectedReceivedEvent += (s, e) => { lock (events) events.Add("connected"); };
                socket.CommandDirectReceivedEvent += (s, e) => { lock (events) events.Add("direct"); };
                socket.DataReceivedEvent += (s, e) => { lock (data) data.AddRange(e.Data); };
                socket.StartListener(IPAddress.Loopback, port, "PEER");
                Thread.Sleep(300);
                // Right peer name but wrong password: expects ERR_MSG and then a closed
                // connection.
                using (var wrong = Peer.Connect(port, "PC PEER 0000 IN PP - - -"))
                {
                    Assert.StartsWith("ERR_MSG", wrong.Text("\r"));
                    Ui.Pump(3000, () => wrong.Closed);
                    Assert.True(wrong.Closed);
                }
                using (var peer = Peer.Connect(port, "PC PEER 5678 IN PP - - -"))
                {
                    Assert.Equal("DIRECT\r", peer.Text("\r"));
                    peer.Send("xyz");
                    Ui.Pump(5000, () => { lock (data) return data.Count == 3; });
                    socket.SendData(new byte[] { 9 });
                    Assert.Equal(new byte[] { 9 }, peer.Received(1));
                }
            }
            // The refused peer raised no event.
            Assert.Equal(new[] { "connected", "direct" }, events);
            Assert.Equal(Encoding.ASCII.GetBytes("xyz"), data);
        }

        [Fact]
        public void CanCodecTranslatesFramesAndDropsABadCrc()
        {
            var codec = new CAN_codec();
            var toTcp = new List<byte[]>();
            var toSerial = new List<byte[]>();
            codec.TCPDataToSendEvent += (s, e) => toTcp.Add(e.Data);
            codec.SerialDataToSendEvent += (s, e) => toSerial.Add(e.Data);

            // Worked mapping: serial frame {0x10, id 0x01 0x02, 0x40, length 3, 0x00, data 7 8 9,
            // zero padding to 14 bytes} becomes TCP frame {0x40, 0x01, 0x02, 3, 7, 8, 9, CRC},
            // that is 4 header bytes, the data, then one CRC byte.
            var serialFrame = new byte[] { 0x10, 0x01, 0x02, 0x40, 3, 0x00, 7, 8, 9, 0, 0, 0, 0, 0 };
            // A stray byte ahead of the frame is dropped, and the frame is split after 5 bytes so
            // nothing may be emitted until it is complete.
            codec.SerialDataReceived(new byte[] { 0xAA }.Concat(serialFrame.Take(5)).ToArray());
            Assert.Empty(toTcp);
            codec.SerialDataReceived(serialFrame.Skip(5).ToArray());
            var tcpFrame = toTcp.Single();
            Assert.Equal(new byte[] { 0x40, 0x01, 0x02, 3, 7, 8, 9 }, tcpFrame.Take(7).ToArray());
            // The CRC covers the 7 bytes before it (4 header bytes plus 3 data bytes).
            Assert.Equal(Markers.CalculateCRC(tcpFrame, 7), tcpFrame[7]);

            // The TCP side must also reassemble a frame split after its 4 header bytes.
            codec.TCPDataReceived(tcpFrame.Take(4).ToArray());
            Assert.Empty(toSerial);
            codec.TCPDataReceived(tcpFrame.Skip(4).ToArray());
            Assert.Equal(serialFrame, toSerial.Single());

            var bad = (byte[])tcpFrame.Clone();
            // Flipping every bit of the CRC byte guarantees it no longer matches.
            bad[7] ^= 0xFF;
            codec.TCPDataReceived(bad);
            // Still one frame: the frame with the bad CRC is dropped, not forwarded.
            Assert.Single(toSerial);
        }
    }

    public class VSerialTests
    {
        [Fact]
        public void ARetryAfterAFailedOpenBuffersOnceLinked()
        {
            using (var device = new SerialDevice())
            using (var port = new VSerial())
            {
                var received = new List<byte>();
                port.DataReceivedFromTCPComEvent += (s, e) => { lock (received) received.AddRange(e.Data); };
                // Opening a missing path fails; the same instance must still open the real port
                // afterwards.
                Assert.False(port.StartWithoutLinkEvent(device.Port + ".gone", 9600, System.IO.Ports.StopBits.One, System.IO.Ports.Handshake.None, System.IO.Ports.Parity.None, 250, 8, true));
                Assert.True(port.StartWithoutLinkEvent(device.Port, 9600, System.IO.Ports.StopBits.One, System.IO.Ports.Handshake.None, System.IO.Ports.Parity.None, 250, 8, true));
                port.Link();

                var serial = Ui.Field<System.IO.Ports.SerialPort>(port, "serial_TCP");
                device.Write(new byte[] { 1, 2, 3 });
                // Waits until the bytes are at the port, so the handler finds them when raised.
                Ui.Pump(5000, () => serial.BytesToRead == 3);
                // Mono never raises the port's DataReceived itself: its own raiser is called, on a
                // thread of its own, as the port would (a read of nothing waits for data).
                var raise = typeof(System.IO.Ports.SerialPort).GetMethod("OnDataReceived", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(System.IO.Ports.SerialDataReceivedEventArgs) }, null);
                new Thread(() => raise.Invoke(serial, new object[] { null })) { IsBackground = true }.Start();
                Ui.Pump(5000, () => { lock (received) return received.Count == 3; });
                lock (received) Assert.Equal(new byte[] { 1, 2, 3 }, received);
            }
        }
    }

    [Collection("registry")]
    public sealed class ClientConnectionTests : IDisposable
    {
        /// <summary>
        /// The pin "1234" matches the calls below. The text before '#' is what the form shows as
        /// the customer name.
        /// </summary>
        private readonly RelayServer relay = new RelayServer(0, "1234", "Test customer#2099-12-31");
        private readonly SerialDevice serial = new SerialDevice();
        private readonly Dialogs dialogs = new Dialogs();
        private Client_form form;

        public ClientConnectionTests()
        {
            Ui.ClientSettings(relay.Port, serial.Port, "PC_7");
        }

        private void Start(Enum_InterfaceMode mode)
        {
            Save(Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE, (int)mode);
            // Fixes the culture so the status texts compared below are the English strings.
            Program.globalCultureInfo = new CultureInfo("en-US");
            form = new Client_form(false, false, -1, IPAddress.Loopback);
            Ui.Pump(300);
        }

        public void Dispose()
        {
            if (form != null)
            {
                Ui.SetField(form, "askSureClosing", false);
                form.Dispose();
            }
            dialogs.Dispose();
            relay.Dispose();
            serial.Dispose();
            Ui.Pump(300);
        }

        private T Get<T>(string name) { return Ui.Field<T>(form, name); }
        private string Status { get { return Get<StepLabel>("steplabel_status").Text; } }

        private void WaitStatus(string status)
        {
            Ui.Pump(10000, () => Status == status);
            Assert.Equal(status, Status);
        }

        private void Call(string number, string pin)
        {
            Get<TextBoxRestricted>("tb_numToCall").Text = number;
            Get<TextBoxWithRules>("tb_remotePassword").Text = pin;
            Ui.Call(form, "ConnectButtonClickFunction");
        }

        /// <summary>
        /// Writes to the serial device, then raises the port's handler (Mono never raises
        /// SerialPort.DataReceived itself).
        /// </summary>
        private void FromSerial(byte[] data)
        {
            serial.Write(data);
            // Gives the pty time to deliver the bytes to the port before the handler reads them.
            Thread.Sleep(200);
            // Raised directly with null sender and args, so the handler must not depend on them.
            Ui.Call(Get<object>("connection_serialPort"), "serial_TCP_DataReceived", null, null);
        }

        [UiFact]
        public void BridgedCallGoesOnlineBridgesBytesAndEndsWhenTheDeviceLeaves()
        {
            Start(Enum_InterfaceMode.RS232);
            Call("00393471234567", "1234");
            WaitStatus("Connected - Waiting remote device...");
            Assert.Equal("Test customer", Get<TextBox>("tb_customerNameInfo").Text);
            Assert.Equal("Test customer", GetVal<string>(Enum_EvdeRex_settings.CLIENT__ACTUAL_CUSTOMER));

            // Same number and pin as the call, so the relay bridges this device to the client.
            using (var device = Peer.Connect(relay.Port, "GSM 00393471234567 1234 IN BR - - -"))
            {
                Assert.Equal("DIRECT\r", device.Text("\r"));
                WaitStatus("ONLINE");
                Assert.Equal("GSM\r\n00393471234567", Get<TextBox>("tb_deviceType").Text);
                // Closing while online only hides the form, without the close question; the menu
                // item shows it again.
                form.Close();
                Assert.False(form.Visible);
                Assert.DoesNotContain(Strings.QUESTION_CLOSE, dialogs.Texts);
                Get<ToolStripMenuItem>("showToolStripMenuItem").PerformClick();

                device.Send("hello");
                Assert.Equal("hello", Encoding.ASCII.GetString(serial.Received(5)));
                FromSerial(Encoding.ASCII.GetBytes("world"));
                Assert.Equal("world", Encoding.ASCII.GetString(device.Received(5)));
                var tcp = Get<PCSockets>("connection_tcp");
                // The counters hold payload bytes only: setup, DIRECT and other protocol lines are
                // not counted.
                Assert.Equal(5, tcp.ByteReceived);
                Assert.Equal(5, tcp.ByteSent);
            }
            // The device leaving ends the call and closes the serial port.
            WaitStatus("Offline");
            Assert.False(Ui.Field<System.IO.Ports.SerialPort>(Get<object>("connection_serialPort"), "serial_TCP").IsOpen);
        }

        [UiFact]
        public void CanModeTranslatesFramesAndDisconnectGoesOffline()
        {
            Start(Enum_InterfaceMode.CAN);
            Call("00393471234567", "1234");
            WaitStatus("Connected - Waiting remote device...");
            using (var device = Peer.Connect(relay.Port, "CAN 00393471234567 1234 IN BR - - -"))
            {
                device.Text("\r");
                WaitStatus("ONLINE");
                // CRC over the first 6 bytes, stored at index 6; a 2-byte payload gives 4 + 2 + 1
                // = 7 bytes.
                var tcpFrame = new byte[] { 0x40, 0x05, 0x06, 2, 0xAB, 0xCD, 0 };
                tcpFrame[6] = (byte)Markers.CalculateCRC(tcpFrame, 6);
                device.Send(tcpFrame);
                // On the serial side the same 2 bytes follow the 6-byte header, padded with zeros
                // to 14 bytes.
                Assert.Equal(new byte[] { 0x10, 0x05, 0x06, 0x40, 2, 0x00, 0xAB, 0xCD, 0, 0, 0, 0, 0, 0 }, serial.Received(14));
                FromSerial(new byte[] { 0x10, 0x05, 0x06, 0x40, 1, 0x00, 0x42, 0, 0, 0, 0, 0, 0, 0 });
                // A 1-byte payload gives a 6-byte TCP frame: 4 header bytes, the data byte, the
                // CRC.
                var frame = device.Received(6);
                Assert.Equal(new byte[] { 0x40, 0x05, 0x06, 1, 0x42 }, frame.Take(5).ToArray());

                Ui.Call(form, "Button_connect_Click", null, EventArgs.Empty);
                WaitStatus("Offline");
                Ui.Pump(3000, () => device.Closed);
                Assert.True(device.Closed);
            }
        }

        [UiFact]
        public void AnswerModeWaitsUntilADeviceCallsThisClient()
        {
            Start(Enum_InterfaceMode.RS232);
            Get<RadioButton>("radio_answer").Checked = true;
            Ui.Call(form, "ConnectButtonClickFunction");
            WaitStatus("Server negotiation...");
            // The device names PC_7, the id passed at construction, as the client it calls.
            using (var device = Peer.Connect(relay.Port, "GSM 0039555 1234 IN BR PC_7 - -"))
            {
                device.Text("\r");
                WaitStatus("ONLINE");
            }
            WaitStatus("Offline");
        }

        [UiFact]
        public void ServerTestShowsTheServerAnswerAndAnUnreachableServerGoesBackOffline()
        {
            Start(Enum_InterfaceMode.RS232);
            Get<ToolStripMenuItem>("serverTestToolStripMenuItem").PerformClick();
            Ui.Pump(10000, () => dialogs.Texts.Any(t => t.StartsWith("Server test passed")));
            Assert.Contains("Server test passed\nPC_7", dialogs.Texts);
            WaitStatus("Offline");

            // With the relay gone, the call must end with the internet warning and go back to
            // Offline.
            relay.Dispose();
            Call("00393471234567", "1234");
            Ui.Pump(15000, () => dialogs.Texts.Contains(Strings.WARN_CHECK_INTERNET));
            Assert.Contains(Strings.WARN_CHECK_INTERNET, dialogs.Texts);
            WaitStatus("Offline");
        }

        [UiFact]
        public void AttemptsSendRecallTwiceThenClose()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // The data port points at a plain listener, so the test plays the server.
            Save(Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT, ((IPEndPoint)server.LocalEndpoint).Port);
            Start(Enum_InterfaceMode.RS232);
            Call("00393471234567", "1234");
            var accept = server.AcceptTcpClientAsync();
            Ui.Pump(5000, () => accept.IsCompleted);
            using (var fake = new Peer(accept.Result))
            {
                fake.Text("\r");
                // INFO_WB is what moves the status to waiting for the remote device.
                fake.Send("INFO_WB\r");
                WaitStatus("Connected - Waiting remote device...");
                // Each of the first two attempts must send RECALL; the third closes the connection
                // and goes offline.
                Ui.Call(form, "NextAttempt");
                Ui.Call(form, "NextAttempt");
                Assert.Equal("RECALL\rRECALL\r", fake.Text("RECALL\rRECALL\r"));
                Ui.Call(form, "NextAttempt");
                WaitStatus("Offline");
                Ui.Pump(3000, () => fake.Closed);
                Assert.True(fake.Closed);
            }
            server.Stop();
        }
    }
}
