// Stand-in for the relay server, which is another program of the product and not part of these
// sources. It speaks the client's setup-line protocol: a PC client (DEVICE_TYPE "PC") is joined
// to a device (any other DEVICE_TYPE) by number, then bytes are piped both ways.
// Usage: mono RelayServer.exe PORT [PASSWORD] [CUSTOMER]   (listens on 127.0.0.1)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Relay
{
    public sealed class RelayServer : IDisposable
    {
        static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

        sealed class Peer
        {
            public TcpClient Tcp;
            public string[] Fields;
            public List<byte> Pending = new List<byte>();
            public Peer Other;
            public string Type { get { return Fields[0]; } }
            public string Number { get { return Fields[1]; } }
            public string CallType { get { return Fields.Length > 3 ? Fields[3] : "-"; } }
            public string NumberToCall { get { return Fields.Length > 5 ? Fields[5] : "-"; } }
        }

        readonly TcpListener listener;
        readonly string password;
        readonly string customer;
        readonly List<Peer> waiting = new List<Peer>();

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public RelayServer(int port, string password, string customer)
        {
            this.password = password;
            this.customer = customer;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (var relay = new RelayServer(args.Length > 0 ? int.Parse(args[0]) : 55066, args.Length > 1 ? args[1] : "1234", args.Length > 2 ? args[2] : "Test customer#2099-12-31"))
            {
                Console.WriteLine("Relay listening on 127.0.0.1:{0}", relay.Port);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var tcp = listener.AcceptTcpClient();
                    new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient tcp)
        {
            var peer = new Peer { Tcp = tcp };
            try
            {
                var line = ReadLine(peer);
                if (line == null) return;
                peer.Fields = line.Split(' ');
                Console.WriteLine("< {0}", line);
                if (peer.Fields.Length < 3 || peer.Fields[2] != password)
                {
                    Send(peer, "ERR_MSG Wrong·password");
                    return;
                }
                if (peer.Type == "PC")
                {
                    Send(peer, "INFO_CUST " + customer.Replace(' ', '·'));
                    if (peer.CallType == "TEST")
                    {
                        Send(peer, "INF_MSG Server·test·passed§" + peer.Number);
                        return;
                    }
                    if (peer.CallType == "IN")
                        Send(peer, "INFO_WB");
                }
                lock (waiting)
                    if (!Match(peer))
                        waiting.Add(peer);
                Relay(peer);
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (waiting) waiting.Remove(peer);
                tcp.Close();
                lock (waiting)
                    if (peer.Other != null) peer.Other.Tcp.Close();
            }
        }

        /// <summary>
        /// Joins a newcomer to a waiting peer (the caller holds the lock): a PC calling IN wants
        /// the device whose number it names; a PC waiting OUT wants a device that names it.
        /// </summary>
        bool Match(Peer peer)
        {
            var other = waiting.FirstOrDefault(w => Fits(w, peer) || Fits(peer, w));
            if (other == null) return false;
            waiting.Remove(other);
            peer.Other = other;
            other.Other = peer;
            var pc = peer.Type == "PC" ? peer : other;
            var device = pc == peer ? other : peer;
            Send(pc, "INFO_DEV " + device.Type + "§" + device.Number);
            Send(pc, "DIRECT");
            Send(device, "DIRECT");
            if (device.Pending.Count > 0)
                pc.Tcp.GetStream().Write(device.Pending.ToArray(), 0, device.Pending.Count);
            return true;
        }

        static bool Fits(Peer pc, Peer device)
        {
            if (pc.Type != "PC" || device.Type == "PC") return false;
            return pc.CallType == "IN" ? pc.NumberToCall == device.Number : device.NumberToCall == pc.Number;
        }

        /// <summary>
        /// Reads the peer until it closes. Once joined, bytes go to the other side; before that a
        /// PC's RECALL lines are answered INFO_WB again and a device's bytes are kept for later.
        /// </summary>
        void Relay(Peer peer)
        {
            var stream = peer.Tcp.GetStream();
            var buffer = new byte[4096];
            var line = new List<byte>();
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (waiting)
                {
                    if (peer.Other != null)
                        peer.Other.Tcp.GetStream().Write(buffer, 0, read);
                    else if (peer.Type != "PC")
                        peer.Pending.AddRange(buffer.Take(read));
                    else
                        for (int i = 0; i < read; i++)
                        {
                            if (buffer[i] != '\r') { line.Add(buffer[i]); continue; }
                            if (Latin1.GetString(line.ToArray()).Trim('\n') == "RECALL")
                                Send(peer, "INFO_WB");
                            line.Clear();
                        }
                }
            }
        }

        static string ReadLine(Peer peer)
        {
            var stream = peer.Tcp.GetStream();
            var line = new List<byte>();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0) return null;
                if (b == '\r') return Latin1.GetString(line.ToArray()).Trim('\n');
                line.Add((byte)b);
            }
        }

        static void Send(Peer peer, string line)
        {
            var bytes = Latin1.GetBytes(line + "\r");
            peer.Tcp.GetStream().Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Stop();
            lock (waiting)
                foreach (var peer in waiting.ToList())
                    peer.Tcp.Close();
        }
    }
}
