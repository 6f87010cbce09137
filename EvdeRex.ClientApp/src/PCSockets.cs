using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EvdeRex.Core;
using EvdeRex.Log;
using Talribex.T_Tools;

namespace EvdeRex.ClientApp
{
    /// <summary>
    /// TCP link to the relay server, or to a peer client in the direct modes. Setup lines are
    /// exchanged until DIRECT; from then on every byte is data.
    /// </summary>
    class PCSockets : IDisposable
    {
        /// <summary>
        /// Every event except DisconnectedEvent from CloseConnection is raised on a background
        /// worker thread, so handlers that touch controls must marshal.
        /// </summary>
        public event EventHandler CommandConnectedReceivedEvent;
        public event EventHandler CommandDirectReceivedEvent;
        public event EventHandler CommandWaitReceivedEvent;
        public event EventHandler BridgingEvent;
        public event GenericDataHandler<string> CommandRedirectReceivedEvent;
        public event GenericDataHandler<string> CustomerInfoReceivedEvent;
        public event GenericDataHandler<string> DeviceInfoReceivedEvent;
        public event GenericDataHandler<string> ErrorReceivedEvent;
        public event GenericDataHandler<string> WarningReceivedEvent;
        public event GenericDataHandler<string> InfoReceivedEvent;
        public event GenericDataHandler<byte[]> DataReceivedEvent;
        /// <summary>
        /// The far end closed the link.
        /// </summary>
        public event EventHandler DisconnectRequestEvent;
        /// <summary>
        /// The link was closed by CloseConnection, or could not be made.
        /// </summary>
        public event EventHandler DisconnectedEvent;
        public event EventHandler ConnectionFailEvent;

        private readonly object locker = new object();
        private TcpClient client;
        private TcpListener listener;
        private int session;
        private int packetsReceived, byteReceived, packetsSent, byteSent;

        public bool IsConnected
        {
            get { var c = client; return c != null && c.Connected; }
        }

        public int PacketsReceived { get { return packetsReceived; } }
        public int ByteReceived { get { return byteReceived; } }
        public int PacketsSent { get { return packetsSent; } }
        public int ByteSent { get { return byteSent; } }

        public void ResetCounters()
        {
            packetsReceived = byteReceived = packetsSent = byteSent = 0;
        }

        /// <summary>
        /// Connects to ip:port, sends the setup line of the mode and reads the answers.
        /// </summary>
        public void CallTo(IPAddress ip, int port, Enum_clientMode mode, string number, string pin)
        {
            // Bumping the session closes any earlier link or listener. The thread keeps id to find
            // out later whether it has been superseded.
            int id = NewSession();
            var line = BuildSetupLine(mode, number, pin);
            new Thread(() =>
            {
                var tcp = new TcpClient();
                try
                {
                    lock (locker)
                    {
                        if (id != session) return;
                        // client is stored before Connect, so a CloseConnection during Connect
                        // closes this socket. Connect then throws, EndSession returns false, and
                        // no event fires.
                        client = tcp;
                    }
                    tcp.Connect(ip, port);
                    Write(tcp, T_StringTools.EncodingMode.GetBytes(line));
                }
                catch (Exception ex)
                {
                    tcp.Close();
                    // Fail and disconnect events are raised only if this attempt is still the
                    // current session.
                    if (!EndSession(id)) return;
                    TLogger.Info("Connection to {0}:{1} failed: {2}", ip, port, ex.Message);
                    ConnectionFailEvent?.Invoke(this, EventArgs.Empty);
                    DisconnectedEvent?.Invoke(this, EventArgs.Empty);
                    return;
                }
                // Raised once the setup line is written, before any answer is read.
                CommandConnectedReceivedEvent?.Invoke(this, EventArgs.Empty);
                ReadLoop(tcp, id, new List<byte>());
            }) { IsBackground = true, Name = "PCSockets call" }.Start();
        }

        /// <summary>
        /// Waits on ip:port for the peer named grantedClient, whose setup line must carry this
        /// client's password.
        /// </summary>
        public void StartListener(IPAddress ip, int port, string grantedClient)
        {
            int id = NewSession();
            var tcpListener = new TcpListener(ip, port);
            lock (locker)
                listener = tcpListener;
            new Thread(() =>
            {
                try
                {
                    tcpListener.Start();
                    while (true)
                    {
                        var tcp = tcpListener.AcceptTcpClient();
                        var pending = new List<byte>();
                        // This blocks until the peer sends a whole line. Bytes after that line
                        // stay in pending and are handed to DataLoop.
                        var fields = ReadLine(tcp, pending)?.Split(Constants.c_DATA_SETUP_COMMANDS_SEPARATOR_CHAR);
                        // A peer is accepted only when its DEVICE_NUMBER equals grantedClient and
                        // its SERVER_PASSWORD field equals this client's CLIENT__LOCAL_PASSWORD.
                        if (fields != null &&
                            fields.Length > (int)Enum_EvdeRex_DataClientCommandElements.SERVER_PASSWORD &&
                            fields[(int)Enum_EvdeRex_DataClientCommandElements.DEVICE_NUMBER] == grantedClient &&
                            fields[(int)Enum_EvdeRex_DataClientCommandElements.SERVER_PASSWORD] == GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_PASSWORD))
                        {
                            lock (locker)
                            {
                                if (id != session) { tcp.Close(); return; }
                                client = tcp;
                                // Cleared under the lock before Stop, so CloseSockets will not
                                // stop it again. Only one peer is ever accepted per listener.
                                listener = null;
                            }
                            tcpListener.Stop();
                            // The listening side answers DIRECT itself and goes straight to data.
                            Write(tcp, T_StringTools.EncodingMode.GetBytes(Constants.c_DATA_ANSWER_DIRECT + Constants.c_DATA_SETUP_END_STRING));
                            CommandConnectedReceivedEvent?.Invoke(this, EventArgs.Empty);
                            CommandDirectReceivedEvent?.Invoke(this, EventArgs.Empty);
                            DataLoop(tcp, id, pending);
                            return;
                        }
                        TLogger.Info("Refused incoming connection");
                        // The refusal is sent on a best-effort basis. A failed write is ignored
                        // and the loop keeps accepting.
                        try { Write(tcp, T_StringTools.EncodingMode.GetBytes(Constants.c_DATA_ANSWER_ERROR_MESSAGE + " Refused" + Constants.c_DATA_SETUP_END_STRING)); }
                        catch (Exception) { }
                        tcp.Close();
                    }
                }
                catch (Exception ex)
                {
                    tcpListener.Stop();
                    if (!EndSession(id)) return;
                    TLogger.Info("Listener on {0}:{1} stopped: {2}", ip, port, ex.Message);
                    DisconnectedEvent?.Invoke(this, EventArgs.Empty);
                }
            }) { IsBackground = true, Name = "PCSockets listener" }.Start();
        }

        /// <summary>
        /// Closes the link (or the listener) and raises DisconnectedEvent.
        /// </summary>
        public void CloseConnection()
        {
            // Running threads see a new session and stay silent, so DisconnectedEvent is raised
            // here exactly once, even when nothing was open.
            NewSession();
            DisconnectedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void SendData(byte[] data)
        {
            // client is read once into a local, so a concurrent close cannot null it between the
            // check and the write.
            var tcp = client;
            if (tcp == null) return;
            try
            {
                Write(tcp, data);
                // Counters grow only after a successful write. The text overload does not count.
                Interlocked.Increment(ref packetsSent);
                Interlocked.Add(ref byteSent, data.Length);
            }
            catch (Exception ex)
            {
                TLogger.Info("Send failed: {0}", ex.Message);
            }
        }

        public void SendData(string text)
        {
            var tcp = client;
            if (tcp == null) return;
            try { Write(tcp, T_StringTools.EncodingMode.GetBytes(text)); }
            catch (Exception ex) { TLogger.Info("Send failed: {0}", ex.Message); }
        }

        public void Dispose()
        {
            NewSession();
        }

        /// <summary>
        /// The setup line: fields in Enum_EvdeRex_DataClientCommandElements order, an empty field
        /// sent as "-".
        /// </summary>
        internal static string BuildSetupLine(Enum_clientMode mode, string number, string pin)
        {
            // The default password is the server data password. OUTCOMING_TCP_DIRECT sends the pin
            // instead, which the listening peer compares with its CLIENT__LOCAL_PASSWORD.
            string callType, connectionType, password = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PASSWORD);
            switch (mode)
            {
                case Enum_clientMode.CALLED: callType = Constants.c_SETUP_DIRECTION_OUT; break;
                case Enum_clientMode.TEST: callType = Constants.c_SETUP_DIRECTION_TEST; break;
                // Every mode other than CALLED and TEST is sent as the IN direction.
                default: callType = Constants.c_SETUP_DIRECTION_IN; break;
            }
            switch (mode)
            {
                case Enum_clientMode.P2P: connectionType = Constants.c_SETUP_MODE_P2P; break;
                case Enum_clientMode.BUS: connectionType = Constants.c_SETUP_MODE_BUS; break;
                case Enum_clientMode.BUS_LISTENER: connectionType = Constants.c_SETUP_MODE_BUS_LISTENER; break;
                case Enum_clientMode.BUS_SPEAKER: connectionType = Constants.c_SETUP_MODE_BUS_SPEAKER; break;
                case Enum_clientMode.OUTCOMING_TCP_DIRECT:
                    connectionType = Constants.c_SETUP_MODE_P2P;
                    password = pin;
                    break;
                default: connectionType = Constants.c_SETUP_MODE_BRIDGED; break;
            }
            var fields = new string[(int)Enum_EvdeRex_DataClientCommandElements.__ENUM_MAX];
            fields[(int)Enum_EvdeRex_DataClientCommandElements.DEVICE_TYPE] = Constants.c_SETUP_TYPE_PC;
            fields[(int)Enum_EvdeRex_DataClientCommandElements.DEVICE_NUMBER] = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_ID);
            fields[(int)Enum_EvdeRex_DataClientCommandElements.SERVER_PASSWORD] = password;
            fields[(int)Enum_EvdeRex_DataClientCommandElements.CALL_TYPE] = callType;
            fields[(int)Enum_EvdeRex_DataClientCommandElements.CONNECTION_TYPE] = connectionType;
            fields[(int)Enum_EvdeRex_DataClientCommandElements.NUMBER_TO_CALL] = number;
            fields[(int)Enum_EvdeRex_DataClientCommandElements.PIN_CODE] = pin;
            fields[(int)Enum_EvdeRex_DataClientCommandElements.SECURITY_CODE] = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__CUSTOMER_CODE);
            // A blank field becomes "-", so empty values still take a position and the field count
            // stays at __ENUM_MAX. For example, an empty pin is sent as "-".
            for (int i = 0; i < fields.Length; i++)
                if (string.IsNullOrWhiteSpace(fields[i]))
                    fields[i] = "-";
            return string.Join(Constants.c_DATA_SETUP_COMMANDS_SEPARATOR_STRING, fields) + Constants.c_DATA_SETUP_END_STRING;
        }

        /// <summary>
        /// Reads the server's answer lines until DIRECT, then the data.
        /// </summary>
        private void ReadLoop(TcpClient tcp, int id, List<byte> pending)
        {
            string line;
            while ((line = ReadLine(tcp, pending)) != null)
            {
                // The line is split into at most two parts, so the argument after the command may
                // itself contain the separator.
                var fields = line.Split(new[] { Constants.c_DATA_SETUP_COMMANDS_SEPARATOR_CHAR }, 2);
                // Checked after each read, so a line that arrives after the session was replaced
                // raises nothing.
                if (id != session) return;
                var argument = fields.Length > 1 ? fields[1] : string.Empty;
                switch (fields[0])
                {
                    case Constants.c_DATA_ANSWER_DIRECT:
                        CommandDirectReceivedEvent?.Invoke(this, EventArgs.Empty);
                        // Bytes that arrived with the DIRECT line are already in pending and go
                        // out first as data.
                        DataLoop(tcp, id, pending);
                        return;
                    case "REDIRECT":
                        CommandRedirectReceivedEvent?.Invoke(this, new GenericDataArgs<string>(argument));
                        break;
                    case Constants.c_DATA_ANSWER_WAIT:
                        CommandWaitReceivedEvent?.Invoke(this, EventArgs.Empty);
                        break;
                    case Constants.c_DATA_ANSWER_INFO_WAIT_BRIDGE:
                        BridgingEvent?.Invoke(this, EventArgs.Empty);
                        break;
                    case Constants.c_DATA_ANSWER_ERROR_MESSAGE:
                        ErrorReceivedEvent?.Invoke(this, new GenericDataArgs<string>(argument));
                        break;
                    case Constants.c_DATA_ANSWER_WARNING_MESSAGE:
                        WarningReceivedEvent?.Invoke(this, new GenericDataArgs<string>(argument));
                        break;
                    case Constants.c_DATA_ANSWER_INFO_MESSAGE:
                        InfoReceivedEvent?.Invoke(this, new GenericDataArgs<string>(argument));
                        break;
                    case Constants.c_DATA_ANSWER_INFO_CUSTOMER:
                        CustomerInfoReceivedEvent?.Invoke(this, new GenericDataArgs<string>(argument));
                        break;
                    case Constants.c_DATA_ANSWER_INFO_DEVICE:
                        DeviceInfoReceivedEvent?.Invoke(this, new GenericDataArgs<string>(argument));
                        break;
                    default:
                        TLogger.Info("Unknown server answer: {0}", string.Join(" ", fields));
                        break;
                }
            }
            // A null line means the far end closed or the read failed.
            Closed(id);
        }

        private void DataLoop(TcpClient tcp, int id, List<byte> pending)
        {
            // Leftover setup bytes are delivered as the first packet.
            if (pending.Count > 0)
                Received(pending.ToArray());
            var buffer = new byte[Constants.c_SOCKET_RECEIVE_BUFFER_SIZE];
            try
            {
                var stream = tcp.GetStream();
                int read;
                // Read returns 0 on an orderly close. id is checked after each read, so data read
                // after the session was replaced is dropped.
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0 && id == session)
                {
                    // Copied because buffer is reused by the next read.
                    var data = new byte[read];
                    Array.Copy(buffer, data, read);
                    Received(data);
                }
            }
            catch (Exception) { }
            // A read that throws because this side closed the socket ends here. Closed then finds
            // the session replaced and stays silent.
            Closed(id);
        }

        private void Received(byte[] data)
        {
            Interlocked.Increment(ref packetsReceived);
            Interlocked.Add(ref byteReceived, data.Length);
            DataReceivedEvent?.Invoke(this, new GenericDataArgs<byte[]>(data));
        }

        /// <summary>
        /// The far end went away: raises DisconnectRequestEvent unless the link was already
        /// closed by us.
        /// </summary>
        private void Closed(int id)
        {
            if (EndSession(id))
                DisconnectRequestEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads one '\r' line; null when the link closes.
        /// </summary>
        private static string ReadLine(TcpClient tcp, List<byte> pending)
        {
            var buffer = new byte[Constants.c_SOCKET_RECEIVE_BUFFER_SIZE];
            try
            {
                var stream = tcp.GetStream();
                while (true)
                {
                    // Lines already buffered are consumed before blocking on another read.
                    int end = pending.IndexOf((byte)Constants.c_DATA_SETUP_END_CHAR);
                    if (end >= 0)
                    {
                        // Trimming '\n' and spaces copes with "\r\n" endings. Blank lines are
                        // skipped.
                        var line = T_StringTools.EncodingMode.GetString(pending.GetRange(0, end).ToArray()).Trim('\n', ' ');
                        pending.RemoveRange(0, end + 1);
                        if (line.Length == 0) continue;
                        return line;
                    }
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read <= 0) return null;
                    for (int i = 0; i < read; i++) pending.Add(buffer[i]);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void Write(TcpClient tcp, byte[] data)
        {
            tcp.GetStream().Write(data, 0, data.Length);
        }

        /// <summary>
        /// Starts a new session, closing the link and listener of the previous one.
        /// </summary>
        private int NewSession()
        {
            lock (locker)
            {
                session++;
                CloseSockets();
                return session;
            }
        }

        /// <summary>
        /// Ends session id if it is still the current one; false when it was already replaced.
        /// </summary>
        private bool EndSession(int id)
        {
            lock (locker)
            {
                if (id != session) return false;
                // The bump makes every other thread's id check fail, so only one of the competing
                // close paths raises events.
                session++;
                CloseSockets();
                return true;
            }
        }

        private void CloseSockets()
        {
            // Called only while holding locker.
            if (client != null) { client.Close(); client = null; }
            if (listener != null) { listener.Stop(); listener = null; }
        }
    }
}
