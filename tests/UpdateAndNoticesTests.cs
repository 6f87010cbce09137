using System;
using System.Collections.Generic;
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
using EvdeRex.Core.Update;
using Microsoft.Win32;
using Talribex.T_Controls;
using Xunit;
using static EvdeRex.Core.GeneralSettings;

namespace EvdeRex.Tests
{
    /// <summary>
    /// The notices site on loopback, reached through the proxy setting; every request gets the
    /// same XML.
    /// </summary>
    sealed class NoticesSite : IDisposable
    {
        /// <summary>
        /// The text holds a literal backslash-n, which the notices turn into a real line break.
        /// Italian has a single message and German has no disclaimer. The server name is what
        /// CheckForDisclaimer is compared against.
        /// </summary>
        public const string Xml = "<data><servername>127.0.0.1</servername>" +
            "<english><message><item><title>Notice</title><text>Line 1\\nLine 2</text></item><item><title>Second</title><text>Two</text></item></message>" +
            "<disclaimer><title>Service</title><text>Server down</text></disclaimer></english>" +
            "<italian><message><item><title>Avviso</title><text>Uno</text></item></message><disclaimer><title>Servizio</title><text>Fermo</text></disclaimer></italian>" +
            "<german><message><item><title>Hinweis</title><text>Eins</text></item></message></german></data>";
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint after
        /// Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly IWebProxy oldProxy = WebRequest.DefaultWebProxy;

        public NoticesSite()
        {
            listener.Start();
            // Pointing the default proxy at the listener sends every HTTP request here, whatever
            // host the URL names.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            new Thread(() =>
            {
                try
                {
                    // Serves one connection at a time. The loop only ends when Stop makes
                    // AcceptTcpClient throw, and the catches below absorb that.
                    while (true)
                        using (var tcp = listener.AcceptTcpClient())
                        {
                            var stream = tcp.GetStream();
                            var request = new StringBuilder();
                            // Reads the request byte by byte until the blank line that ends the
                            // headers. The request itself is never parsed.
                            while (!request.ToString().Contains("\r\n\r\n"))
                                request.Append((char)stream.ReadByte());
                            var body = Encoding.UTF8.GetBytes(Xml);
                            // HTTP/1.0 with a Content-Length. Disposing the client closes the
                            // connection, which also marks the end of the body.
                            var head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(body, 0, body.Length);
                        }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // The proxy is restored before the listener stops, so later requests are not sent to a
            // closed port.
            WebRequest.DefaultWebProxy = oldProxy;
            listener.Stop();
        }
    }

    /// <summary>
    /// Tests in one xUnit collection never run in parallel. These tests share the registry, the
    /// default proxy and the global culture.
    /// </summary>
    [Collection("registry")]
    public sealed class NoticesTests : IDisposable
    {
        private readonly NoticesSite site = new NoticesSite();

        public void Dispose() { site.Dispose(); }

        /// <summary>
        /// Set once the notices' current download has been handled (this handler runs after the
        /// notices' own), so none of it is on its way when the notices are disposed.
        /// </summary>
        private static ManualResetEventSlim Handled(DisclaimerAndNotice notices)
        {
            var handled = new ManualResetEventSlim();
            Ui.Field<System.ComponentModel.BackgroundWorker>(notices, "worker").RunWorkerCompleted += (s, e) => handled.Set();
            return handled;
        }

        [UiFact]
        public void NoticesFollowTheLanguageAndTheDisclaimerTheServerName()
        {
            // The Italian culture selects the italian section, which holds exactly one message.
            Program.globalCultureInfo = new CultureInfo("it-IT");
            using (var notices = new DisclaimerAndNotice())
            {
                Assert.False(notices.HasMessages);
                bool present = false;
                notices.MessagePresenceEvent += (s, e) => present = true;
                notices.InitMessages();
                var handled = Handled(notices);
                Ui.Pump(5000, () => present && handled.IsSet);
                Assert.Equal(new[] { "Avviso", "Uno" }, notices.Messages.Single());
            }
            Program.globalCultureInfo = new CultureInfo("en-US");
            using (var notices = new DisclaimerAndNotice())
            {
                var disclaimers = new List<string[]>();
                bool present = false;
                notices.DisclaimerEvent += (s, e) => { lock (disclaimers) disclaimers.Add(e.Data); };
                notices.MessagePresenceEvent += (s, e) => present = true;
                notices.InitMessages();
                Ui.Pump(5000, () => present);
                // Each message is a title and text pair, and m[1] is the text.
                Assert.Equal(new[] { "Line 1\nLine 2", "Two" }, notices.Messages.Select(m => m[1]));
                Ui.Pump(2500);

                // A matching server name yields the site's disclaimer. Any other name yields the
                // wrong-server-name error instead.
                notices.CheckForDisclaimer("127.0.0.1");
                Ui.Pump(5000, () => { lock (disclaimers) return disclaimers.Count == 1; });
                notices.CheckForDisclaimer("relay.other");
                var handled = Handled(notices);
                Ui.Pump(5000, () => { lock (disclaimers) return disclaimers.Count == 2 && handled.IsSet; });
                Assert.Equal(new[] { "Service", "Server down" }, disclaimers[0]);
                Assert.Equal(new[] { Strings.LABEL_ERROR, Strings.WARN_WRONG_SERVER_NAME }, disclaimers[1]);
            }
        }

        [UiFact]
        public void FormShowsTheNoticesAndTheDisclaimerOnAFailedConnection()
        {
            Program.globalCultureInfo = new CultureInfo("en-US");
            using (var serial = new SerialDevice())
            using (var dialogs = new Dialogs())
            {
                // Nothing listens on a free port, so the connect below fails and the disclaimer is
                // shown.
                Ui.ClientSettings(Ui.FreePort(), serial.Port, "PC_5");
                var form = new Client_form(false, false, -1, IPAddress.Loopback);
                var info = Ui.Field<PictureBox>(form, "infoPicture");
                Ui.Pump(5000, () => info.Visible);
                Assert.True(info.Visible);
                Ui.Call(form, "infoPicture_Click", info, EventArgs.Empty);
                // Each message text opens its own dialog, so the last two dialog texts are the two
                // messages.
                Assert.Equal(new[] { "Line 1\nLine 2", "Two" }, dialogs.Texts.Skip(dialogs.Texts.Count - 2));

                Ui.Field<TextBoxRestricted>(form, "tb_numToCall").Text = "00393471234567";
                Ui.Field<TextBoxWithRules>(form, "tb_remotePassword").Text = "1234";
                Ui.Call(form, "ConnectButtonClickFunction");
                Ui.Pump(10000, () => dialogs.Texts.Contains("Server down"));
                Assert.Contains("Server down", dialogs.Texts);
                Assert.Equal("Offline", Ui.Field<StepLabel>(form, "steplabel_status").Text);
                Ui.SetField(form, "askSureClosing", false);
                form.Dispose();
                Ui.Pump(300);
            }
        }
    }

    [Collection("registry")]
    public sealed class UpdateTests : IDisposable
    {
        private const string Folder = "ROCOM_VND_CLIENT";
        private readonly FtpServer ftp = new FtpServer(21, "UPDATE_USERNAME", "UPDATE_PASSWORD");
        private readonly byte[] setup = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(UpdateTests).Assembly.Location), "Setup.exe"));
        private readonly string destination = Path.Combine(Path.GetTempPath(), "upd_" + Guid.NewGuid().ToString("N"));

        public UpdateTests()
        {
            Directory.CreateDirectory(destination);
            // Another application's folder offers a higher version. The checks below must ignore
            // it.
            ftp.AddFile("OTHER_APP/x_99.0.0.0.exe", setup);
        }

        public void Dispose()
        {
            ftp.Dispose();
            Directory.Delete(destination, true);
        }

        /// <summary>
        /// Clears the folder first so each check sees only the names given here.
        /// </summary>
        private void Offer(params string[] names)
        {
            var folder = Path.Combine(ftp.Root, Folder);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            foreach (var name in names)
                ftp.AddFile(Folder + "/" + name, setup);
        }

        /// <summary>
        /// The update found on the server against the running version; the test host's
        /// ProductVersion is no version number, so the check below CheckUpdateOnServer is used.
        /// </summary>
        private static Tuple<bool, Version, bool> Check(bool prerelease, bool force = false)
        {
            using (var updater = new EvdeRex_update("CLIENT_PRES", prerelease, force))
                return (Tuple<bool, Version, bool>)Ui.Call(updater, "IsThereAnyUpdateOnServer");
        }

        [Fact]
        public void VersionChoiceStablePrereleaseForcedAndNone()
        {
            // A stable check picks 98 and skips "prerelease_" 99 and the .txt file's 100. A
            // prerelease check picks 99 and flags it in Item3.
            Offer("x_98.0.0.0.exe", "prerelease_x_99.0.0.0.exe", "notes_100.0.0.0.txt");
            Assert.Equal(Tuple.Create(true, new Version(98, 0, 0, 0), false), Check(false));
            Assert.Equal(Tuple.Create(true, new Version(99, 0, 0, 0), true), Check(true));
            Offer("x_0.1.0.0.exe");
            Assert.False(Check(false).Item1);
            Assert.Equal(Tuple.Create(true, new Version(0, 1, 0, 0), false), Check(false, true));
        }

        [Fact]
        public void DownloadReportsProgressIntoTheChosenFolderAndLaunchesTheSetup()
        {
            Offer("x_98.0.0.0.exe");
            var messages = new List<Enum_updateMessage>();
            var percents = new List<int>();
            bool? done = null;
            using (var updater = new EvdeRex_update("CLIENT_PRES", false))
            {
                Assert.True(((Tuple<bool, Version, bool>)Ui.Call(updater, "IsThereAnyUpdateOnServer")).Item1);
                updater.UpdateMessageEvent += (s, e) => { lock (messages) messages.Add(e.Data); };
                updater.PercentUpdateEvent += (s, e) => { lock (percents) percents.Add(e.Data); };
                updater.UpdateDoneEvent += (s, e) => done = e.Data;
                updater.SetDownloadDestinationFolder = destination;
                updater.UpdateApplication("CLIENT_PRES");
                Ui.Pump(15000, () => done.HasValue);
                Assert.True(done);
                // The messages must arrive in exactly this order and nothing else.
                Assert.Equal(new[] { Enum_updateMessage.SEARCHING, Enum_updateMessage.UPDATE_FOUND, Enum_updateMessage.DOWNLOADING, Enum_updateMessage.DONE }, messages.ToArray());
                Assert.Equal(100, percents.Last());
                var file = Path.Combine(destination, "x_98.0.0.0.exe");
                Assert.Equal(setup, File.ReadAllBytes(file));
                updater.LaunchSetup();
                Ui.Pump(15000, () => File.Exists(file + ".installed") && new FileInfo(file + ".installed").Length > 0);
                Assert.StartsWith("/noCheck", File.ReadAllText(file + ".installed"));
            }
        }

        [Fact]
        public void AbortStopsTheDownloadAndAnUnreachableServerIsANetworkError()
        {
            // 64 MiB (67,108,864 bytes) is large enough that the download is still running when
            // the first percent of 1 or more arrives and aborts it.
            ftp.AddFile(Folder + "/x_98.0.0.0.exe", new byte[64 * 1024 * 1024]);
            var messages = new List<Enum_updateMessage>();
            bool? done = null;
            using (var updater = new EvdeRex_update("CLIENT_PRES", false))
            {
                updater.UpdateMessageEvent += (s, e) => { lock (messages) messages.Add(e.Data); };
                updater.PercentUpdateEvent += (s, e) => { if (e.Data >= 1) updater.Abort(); };
                updater.UpdateDoneEvent += (s, e) => done = e.Data;
                updater.SetDownloadDestinationFolder = destination;
                updater.UpdateApplication("CLIENT_PRES");
                Ui.Pump(30000, () => done.HasValue);
                Assert.False(done);
                Assert.Equal(Enum_updateMessage.ABORTED, messages.Last());
            }
            // With the FTP server gone, the next attempt must end in a network error.
            ftp.Dispose();
            messages.Clear();
            done = null;
            using (var updater = new EvdeRex_update("CLIENT_PRES", false))
            {
                updater.UpdateMessageEvent += (s, e) => { lock (messages) messages.Add(e.Data); };
                updater.UpdateDoneEvent += (s, e) => done = e.Data;
                updater.UpdateApplication("CLIENT_PRES");
                Ui.Pump(15000, () => done.HasValue);
                Assert.Equal(Enum_updateMessage.NETWORK_ERROR, messages.Last());
            }
        }

        [Fact]
        public void InstallPathComesFromTheRegistry()
        {
            GeneralSettingsTests.ClearRegistry();
            using (var updater = new EvdeRex_update())
            {
                Assert.Null(EvdeRex_update.GetAppPath("CLIENT_PRES"));
                Assert.False(updater.CheckApplicationPresenceOnComputer("CLIENT_PRES"));
                // The key path is the joined registry location plus the application name. Its
                // InstPath value is what GetAppPath returns.
                using (var key = Registry.LocalMachine.CreateSubKey(string.Join("\\", Constants.c_REGISTRYLOCATION) + "\\CLIENT_PRES"))
                    key.SetValue("InstPath", destination);
                Assert.Equal(destination, EvdeRex_update.GetAppPath("CLIENT_PRES"));
                Assert.True(updater.CheckApplicationPresenceOnComputer("CLIENT_PRES"));
            }
        }
    }
}
