using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using EvdeRex.Log;
using NLog.Config;
using NLog.Targets;
using Talribex.T_Controls;
using Talribex.T_Tools;
using Xunit;
using static Talribex.T_Tools.Talribex_network;

namespace EvdeRex.Tests
{
    public class TextBoxTests
    {
        [UiFact]
        public void RulesColourInvalidTextAndRestrictedReversesThem()
        {
            using (var form = new Form())
            {
                // ValidSet is a pattern the text must match; InvalidSet is one it must not
                // contain, so the space in "ab c" fails.
                var box = new TextBoxWithRules { ValidSet = "^[0-9]+$", MessageError = "digits" };
                var restricted = new TextBoxRestricted { InvalidSet = "[^\\w]" };
                form.Controls.Add(box);
                form.Controls.Add(restricted);
                box.Text = "12";
                Assert.True(box.IsValid);
                box.Text = "1a";
                Assert.False(box.IsValid);
                Assert.Equal(box.ErrorBackColor, box.BackColor);
                // AllowEmpty lets empty text pass although it fails ValidSet, and the normal
                // colour returns.
                box.AllowEmpty = true;
                box.Text = "";
                Assert.True(box.IsValid);
                Assert.Equal(box.NormalBackColor, box.BackColor);

                restricted.Text = "abc1";
                Assert.True(restricted.IsValid);
                restricted.Text = "ab c";
                Assert.False(restricted.IsValid);
                restricted.CheckActive = false;
                Assert.True(restricted.IsValid);
            }
        }

        [UiFact]
        public void PasswordBoxShowsTextOnlyWhileInvalid()
        {
            using (var form = new Form())
            {
                var box = new TextBoxWithRules_password { ValidSet = "^.{4,}$" };
                form.Controls.Add(box);
                box.Text = "ab";
                Assert.False(box.IsValid);
                // The text stays readable while invalid and is masked once valid.
                Assert.False(box.UseSystemPasswordChar);
                box.Text = "abcd";
                Assert.True(box.IsValid);
                Assert.True(box.UseSystemPasswordChar);
                box.Enabled = false;
                box.Text = "abcdef";
                Assert.Equal(box.DisabledForeColor, box.ForeColor);
            }
        }

        [UiFact]
        public void ContainerValidationSearchesNestedContainers()
        {
            using (var form = new Form())
            {
                var inner = new UserControl();
                var box = new TextBoxWithRules { ValidSet = "^x$" };
                inner.Controls.Add(box);
                var group = new GroupBox();
                var grouped = new TextBoxWithRules { ValidSet = "^x$", Text = "x" };
                group.Controls.Add(grouped);
                // An empty Panel must not count as a failure, while boxes nested in a UserControl
                // or a GroupBox are each checked.
                form.Controls.Add(new Panel());
                form.Controls.Add(inner);
                form.Controls.Add(group);
                box.Text = "x";
                Assert.True(Utility.CheckControlsValidation(form));
                box.Text = "y";
                Assert.False(Utility.CheckControlsValidation(form));
                box.Text = "x";
                grouped.Text = "y";
                Assert.False(Utility.CheckControlsValidation(form));
            }
        }

        [Fact]
        public void ButtonCaptionFollowsUiCulture()
        {
            // The UI culture belongs to the thread, so it is put back in finally for the tests
            // that follow.
            var old = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                Assert.Equal("Annulla", Utility.ButtonCaption.GetName(Utility.ButtonCaption.Enum_button.CANCEL));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                Assert.Equal("Nein", Utility.ButtonCaption.GetName(Utility.ButtonCaption.Enum_button.NO));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                // French has no caption of its own and falls back to English.
                Assert.Equal("Retry", Utility.ButtonCaption.GetName(Utility.ButtonCaption.Enum_button.RETRY));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = old;
            }
        }
    }

    public class FormsTests
    {
        [UiFact]
        public void AutoResetLabelGoesBackToDefaultText()
        {
            using (var form = new Form())
            {
                var label = new AutoResetLabel();
                form.Controls.Add(label);
                // The reset runs on a Windows Forms timer, which ticks only while the shown form's
                // messages are processed.
                form.Show();
                label.DefaultText = "Ready";
                label.ShowMessage("Saved");
                Assert.Equal("Saved", label.Text);
                Ui.Pump(6000, () => label.Text == "Ready");
                Assert.Equal("Ready", label.Text);

                // Disposed before its reset: the pending reset never ticks on it.
                label.ShowMessage("Again");
                var reset = Ui.Field<System.Windows.Forms.Timer>(label, "resetTimer");
                // Disposing the form disposes the label with it, and that must leave its timer
                // stopped.
                form.Dispose();
                Ui.Pump(6000, () => !reset.Enabled);
                Assert.False(reset.Enabled);
            }
        }

        [UiFact]
        public void MdiChildEnlargesToTheParentLessItsMenu()
        {
            using (var parent = new Form { IsMdiContainer = true, Size = new Size(800, 600) })
            {
                var menu = new MenuStrip();
                parent.Controls.Add(menu);
                parent.Show();
                var child = new Form_MDI_childSpecial { EnlargeAsMaximizeInMDI = true, MdiParent = parent, Size = new Size(200, 150) };
                var seen = new System.Collections.Generic.List<Size>();
                // Every size the Resize handler sees is kept, since the final Size is not the
                // enlarged one.
                child.Resize += (s, e) => seen.Add(child.Size);
                child.Show();
                Ui.Pump(200);
                child.WindowState = FormWindowState.Maximized;
                Ui.Pump(200);
                // Mono applies its own maximized bounds after the Resize handlers have run, so the
                // enlarged size is read as the handler left it.
                Assert.Equal(FormWindowState.Normal, child.WindowState);
                Assert.Contains(new Size(780, 555 - menu.Height), seen);
            }
        }
    }

    public class ToolsTests
    {
        [Fact]
        public void WatchdogFiresUnlessRefreshed()
        {
            using (var dog = new T_WatchDog(300))
            {
                int fired = 0;
                // The event may be raised on another thread, so the count uses Interlocked.
                dog.WatchDogEvent += (s, e) => Interlocked.Increment(ref fired);
                dog.Start();
                // Refreshing every 150 ms, half the 300 given to the constructor, must keep it
                // silent for 750 ms; 500 ms without a refresh must fire it.
                for (int i = 0; i < 5; i++)
                {
                    Thread.Sleep(150);
                    dog.Refresh();
                }
                Assert.Equal(0, fired);
                Thread.Sleep(500);
                Assert.True(fired >= 1);
                dog.Stop();
                var seen = fired;
                Thread.Sleep(500);
                Assert.Equal(seen, fired);
            }
        }

        [Fact]
        public void ReadWriteBufferIsAFifo()
        {
            var buffer = new ReadWriteBuffer(4);
            buffer.Write(new byte[] { 1, 2, 3 });
            // true reads without removing, so Count stays 3.
            Assert.Equal(new byte[] { 1, 2 }, buffer.Read(2, true));
            Assert.Equal(3, buffer.Count);
            buffer.Delete(1);
            // 2 bytes left plus 3 written is 5, over the capacity of 4, so the 6 is dropped and
            // the oldest bytes are kept.
            buffer.Write(new byte[] { 4, 5, 6 }, 3);
            Assert.Equal(4, buffer.Count);
            Assert.Equal(5, buffer[3]);
            Assert.Equal(new byte[] { 2, 3, 4, 5 }, buffer.ReadAvailable(false));
            Assert.Equal(0, buffer.Count);
        }

        [Fact]
        public void ResolvesAddressesAndNames()
        {
            IPAddress ip;
            Assert.True(GetResolvedConnectionIPAddress("127.0.0.1", out ip));
            Assert.Equal(IPAddress.Loopback, ip);
            Assert.True(GetResolvedConnectionIPAddress("localhost", out ip));
            // localhost may resolve to an IPv4 or an IPv6 loopback, so only loopback is checked.
            Assert.True(IPAddress.IsLoopback(ip));
            // The .invalid name is reserved and never resolves; the failure comes back as false.
            Assert.False(GetResolvedConnectionIPAddress("no-such-host.invalid", out ip));
        }

        [Fact]
        public void LoggerReachesNLogTarget()
        {
            var memory = new MemoryTarget { Layout = "${level}|${message}" };
            var config = new LoggingConfiguration();
            // All levels are routed, so the Trace output of TraceConnection is not filtered out.
            config.AddRuleForAllLevels(memory);
            var previous = NLog.LogManager.Configuration;
            // The NLog configuration is process-wide, so the previous one is put back in finally.
            NLog.LogManager.Configuration = config;
            try
            {
                TLogger.Warn("port {0} busy", 5);
                TLogger.TraceConnection("trace {0}", "x");
                Assert.Contains("Warn|port 5 busy", memory.Logs);
                Assert.Contains("Trace|trace x", memory.Logs);
            }
            finally
            {
                NLog.LogManager.Configuration = previous;
            }
        }
    }

    public sealed class FtpServer : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ftp_" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        private readonly Process process;

        /// <summary>
        /// Debian's pyftpdlib on 127.0.0.1:port (0: any free port) with one user.
        /// </summary>
        public FtpServer(int port, string user, string password)
        {
            Directory.CreateDirectory(Root);
            Port = port == 0 ? Ui.FreePort() : port;
            process = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -d {1} -u {2} -P {3}", Port, Root, user, password)) { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is drained with an empty handler so a full pipe cannot stall the
            // server.
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            var watch = Stopwatch.StartNew();
            // Waits up to 10 s for the port to accept; if it never does, the constructor returns
            // anyway and the client calls fail later.
            while (watch.ElapsedMilliseconds < 10000)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public void AddFile(string path, byte[] content)
        {
            var full = Path.Combine(Root, path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllBytes(full, content);
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited.
            try { process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }
    }

    public class FtpClientTests
    {
        [Fact]
        public void AbortStopsADownload()
        {
            using (var server = new FtpServer(0, "user", "pass"))
            {
                // 64 MiB keeps the transfer running long enough to abort it at the first reported
                // percent.
                server.AddFile("FOLDER/big.bin", new byte[64 * 1024 * 1024]);
                var client = new FtpClient { Host = "ftp://127.0.0.1:" + server.Port, Username = "user", Password = "pass" };
                client.ChangeDirectory("FOLDER");
                int lastPercent = 0;
                client.TransferPercentEvent += (s, e) => { lastPercent = e.Data; if (e.Data >= 1) client.Abort(); };
                client.DownloadFiles(Path.Combine(server.Root, "out"), new[] { "big.bin" });
                Assert.True(client.Aborted);
                Assert.True(lastPercent < 100);
            }
        }
    }
}
