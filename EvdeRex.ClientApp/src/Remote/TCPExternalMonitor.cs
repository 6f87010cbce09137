using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EvdeRex.Core;
using EvdeRex.Log;
using Talribex.T_Controls;
using Talribex.T_Tools;

namespace EvdeRex.ClientApp.Remote
{
    /// <summary>
    /// Remote control over TCP: one controller at a time sends text lines ending '\n'. It must
    /// send "PASSWORD p" first; the other commands are accepted only after that.
    /// </summary>
    class TCPExternalMonitor : IDisposable
    {
        public event EventHandler RemoteConnectionRequestedEvent;
        public event EventHandler RemoteConnectionGrantedEvent;
        public event EventHandler RemoteDisconnectedEvent;
        public event GenericDataHandler<ConnectionRequestsDataArgs> ConnectionCommandRequestedEvent;
        public event EventHandler AnswerCommandRequestedEvent;
        public event EventHandler DisconnectionRequestedEvent;
        public event EventHandler TestEvent;
        public event GenericDataHandler<SerialConfig> SerialConfigCommandRequestedEvent;
        public event GenericDataHandler<bool> ShowEvent;
        public event EventHandler CloseAppEvent;
        public event GenericDataHandler<string> ErrorSocketEvent;

        private readonly IPAddress address;
        private readonly int port;
        private TcpListener listener;
        private TcpClient controller;
        private StreamWriter writer;
        private volatile bool authenticated;
        private volatile bool noPopUpOnGui;

        /// <summary>
        /// True from accept until the finally block in Serve clears it, including before
        /// authentication.
        /// </summary>
        public bool IsTCPConnected { get { return controller != null; } }
        public bool IsAuthenticated { get { return authenticated; } }

        /// <summary>
        /// Set by "NOPOPUP ON": server messages go to the controller instead of message boxes.
        /// </summary>
        public bool NoPopUpOnGui { get { return noPopUpOnGui; } }

        public TCPExternalMonitor(IPAddress address, int port)
        {
            this.address = address;
            this.port = port;
        }

        public void StartListener()
        {
            try
            {
                listener = new TcpListener(address, port);
                listener.Start();
            }
            catch (SocketException ex)
            {
                listener = null;
                ErrorSocketEvent?.Invoke(this, new GenericDataArgs<string>(ex.Message));
                return;
            }
            // The accept thread keeps its own listener even after Dispose clears the field.
            var accepting = listener;
            new Thread(() => AcceptLoop(accepting)) { IsBackground = true, Name = "Remote control" }.Start();
        }

        /// <summary>
        /// Tells the controller the status or error by its name.
        /// </summary>
        public void ExternalResponse(EvdeRex_RemoteResponse response)
        {
            WriteLine(response.ToString());
        }

        public void SendMessage(T_MsgBoxIcon icon, string text)
        {
            // Line breaks are removed so the message stays one protocol line: "a\r\nb" becomes "a
            // b".
            WriteLine(string.Format("MESSAGE {0} {1}", icon, text.Replace("\n", " ").Replace("\r", string.Empty)));
        }

        public void Dispose()
        {
            var l = listener;
            // The field is cleared before Stop so the accept loop does not report the resulting
            // SocketException as an error.
            listener = null;
            if (l != null) l.Stop();
            var c = controller;
            // Closing the client ends the read in Serve, and its finally block does the cleanup.
            if (c != null) c.Close();
        }

        private void AcceptLoop(TcpListener accepting)
        {
            try
            {
                while (true)
                {
                    var tcp = accepting.AcceptTcpClient();
                    // Only one controller at a time; any further connection is closed at once.
                    if (controller != null)
                    {
                        tcp.Close();
                        continue;
                    }
                    controller = tcp;
                    new Thread(() => Serve(tcp)) { IsBackground = true, Name = "Remote controller" }.Start();
                }
            }
            catch (SocketException ex)
            {
                if (listener != null)
                    ErrorSocketEvent?.Invoke(this, new GenericDataArgs<string>(ex.Message));
            }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient tcp)
        {
            try
            {
                var stream = tcp.GetStream();
                // No BOM, "\n" line ends to match the protocol, and every line is flushed straight
                // away.
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                var reader = new StreamReader(stream, Encoding.UTF8);
                RemoteConnectionRequestedEvent?.Invoke(this, EventArgs.Empty);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Words are split on spaces with empty entries dropped, so "  TEST  " gives
                    // ["TEST"]. A failed line is answered with an error, but the connection stays
                    // open.
                    if (!Execute(line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
                        ExternalResponse(EvdeRex_RemoteResponse.ERROR_WRONG_PARAMETERS);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                // State is reset so the next controller must authenticate again and starts with
                // pop-ups on. controller is cleared after the reset, so AcceptLoop only admits a
                // new one once it is clean.
                tcp.Close();
                writer = null;
                authenticated = false;
                noPopUpOnGui = false;
                controller = null;
                TLogger.Info("Remote controller left");
                // Not once disposed: the form that handles it is gone.
                if (listener != null)
                    RemoteDisconnectedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs one command line; false when it is unknown, malformed or not yet allowed.
        /// </summary>
        private bool Execute(string[] words)
        {
            if (words.Length == 0)
                return false;
            // Only the command word is case-insensitive. Arguments compare exactly, so "nopopup
            // on" fails and the password is case-sensitive.
            var command = words[0].ToUpperInvariant();
            if (!authenticated)
            {
                // Before authentication, every other line, including a wrong password, is rejected
                // without closing the session.
                if (command != "PASSWORD" || words.Length != 2 ||
                    words[1] != GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__TCP_MONITOR_PASSWORD))
                    return false;
                authenticated = true;
                TLogger.Info("Remote controller authenticated");
                RemoteConnectionGrantedEvent?.Invoke(this, EventArgs.Empty);
                return true;
            }
            // The commands without arguments act only when given alone.
            if (words.Length != 1 && (command == "ANSWER" || command == "DISCONNECT" || command == "TEST" || command == "SHOW" || command == "HIDE" || command == "CLOSE"))
                return false;
            switch (command)
            {
                case "CONNECT":
                    if (words.Length != 3) return false;
                    ConnectionCommandRequestedEvent?.Invoke(this, new GenericDataArgs<ConnectionRequestsDataArgs>(new ConnectionRequestsDataArgs(words[1], words[2])));
                    return true;
                case "ANSWER":
                    AnswerCommandRequestedEvent?.Invoke(this, EventArgs.Empty);
                    return true;
                case "DISCONNECT":
                    DisconnectionRequestedEvent?.Invoke(this, EventArgs.Empty);
                    return true;
                case "TEST":
                    TestEvent?.Invoke(this, EventArgs.Empty);
                    return true;
                case "SERIAL":
                    var config = ParseSerialConfig(words);
                    if (config == null) return false;
                    SerialConfigCommandRequestedEvent?.Invoke(this, new GenericDataArgs<SerialConfig>(config));
                    return true;
                case "SHOW":
                case "HIDE":
                    ShowEvent?.Invoke(this, new GenericDataArgs<bool>(command == "SHOW"));
                    return true;
                case "CLOSE":
                    CloseAppEvent?.Invoke(this, EventArgs.Empty);
                    return true;
                case "NOPOPUP":
                    if (words.Length != 2 || (words[1] != "ON" && words[1] != "OFF")) return false;
                    noPopUpOnGui = words[1] == "ON";
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// "SERIAL name baud" or "SERIAL name baud parity databits stopbits flowcontrol
        /// writetimeout", numbers as SerialConfig takes them; null when malformed.
        /// </summary>
        internal static SerialConfig ParseSerialConfig(string[] words)
        {
            // "SERIAL COM3 9600" gives the short form. Eight words give the full one. Any other
            // count, or any non-integer, gives null.
            if (words.Length < 3)
                return null;
            var numbers = new int[words.Length - 2];
            for (int i = 2; i < words.Length; i++)
                if (!int.TryParse(words[i], out numbers[i - 2]))
                    return null;
            if (numbers.Length == 1)
                return new SerialConfig(words[1], numbers[0]);
            if (numbers.Length == 6)
                return new SerialConfig(words[1], numbers[0], numbers[1], numbers[2], numbers[3], numbers[4], numbers[5]);
            return null;
        }

        private void WriteLine(string text)
        {
            // The field is copied because Serve can clear it at any moment. The lock serializes
            // writes coming from different threads, and a failure is only logged.
            var w = writer;
            if (w == null) return;
            try { lock (w) w.WriteLine(text); }
            catch (Exception ex) { TLogger.Info("Remote write failed: {0}", ex.Message); }
        }
    }
}
