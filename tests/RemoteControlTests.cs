using System;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using EvdeRex.ClientApp;
using EvdeRex.ClientApp.International;
using EvdeRex.ClientApp.Remote;
using Stubs.Relay;
using Talribex.T_Controls;
using Xunit;
using static EvdeRex.Core.GeneralSettings;

namespace EvdeRex.Tests
{
    /// <summary>
    /// The constructor saves settings to the registry key that GeneralSettingsTests deletes, so
    /// both classes share one collection.
    /// </summary>
    [Collection("registry")]
    public sealed class RemoteControlTests : IDisposable
    {
        private readonly RelayServer relay = new RelayServer(0, "1234", "Remote customer#2099-12-31");
        private readonly SerialDevice serial = new SerialDevice();
        private readonly Dialogs dialogs = new Dialogs();
        private readonly int port = Ui.FreePort();
        private readonly Client_form form;

        public RemoteControlTests()
        {
            Ui.ClientSettings(relay.Port, serial.Port, "PC_9");
            // Controllers authenticate with this password; see Controller.
            Save(Enum_EvdeRex_settings.CLIENT__TCP_MONITOR_PASSWORD, "remote1");
            // The asserted status and message texts are the English ones.
            Program.globalCultureInfo = new CultureInfo("en-US");
            form = new Client_form(false, false, port, IPAddress.Loopback);
            Ui.Pump(300);
        }

        public void Dispose()
        {
            // A controller that left is handled (its yellow or green label turns red) before the
            // form goes.
            var remote = Get<Label>("label_remote");
            Ui.Pump(3000, () => form.IsDisposed || (remote.BackColor != Color.Yellow && remote.BackColor != Color.Lime));
            Ui.SetField(form, "askSureClosing", false);
            form.Dispose();
            dialogs.Dispose();
            relay.Dispose();
            serial.Dispose();
            Ui.Pump(300);
        }

        private T Get<T>(string name) { return Ui.Field<T>(form, name); }

        private Peer Controller(bool authenticated = true)
        {
            var controller = new Peer(new TcpClient("127.0.0.1", port));
            // A connected controller turns the label yellow; the right password turns it lime.
            Ui.Pump(3000, () => Get<Label>("label_remote").BackColor == Color.Yellow);
            if (authenticated)
            {
                controller.Send("PASSWORD remote1\n");
                Ui.Pump(3000, () => Get<Label>("label_remote").BackColor == Color.Lime);
            }
            return controller;
        }

        private string Command(Peer controller, string command, string expected)
        {
            controller.Send(command + "\n");
            return controller.Text(expected);
        }

        [UiFact]
        public void ControllerIsLockedOutUntilThePasswordAndFreesTheFormWhenLeaving()
        {
            using (var controller = Controller(false))
            {
                Assert.Equal(Color.Yellow, Get<Label>("label_remote").BackColor);
                // Even an unauthenticated controller locks the call and connection groups.
                Assert.False(Get<GroupBox>("groupBox_PB").Enabled);
                Assert.False(Get<GroupBox>("groupBox_connection").Enabled);
                // Before the password, every command, a wrong PASSWORD included, gets
                // ERROR_WRONG_PARAMETERS and has no effect.
                Assert.Equal("ERROR_WRONG_PARAMETERS\n", Command(controller, "PASSWORD wrong", "\n"));
                Assert.Equal("ERROR_WRONG_PARAMETERS\n", Command(controller, "HIDE", "\n"));
                Assert.True(form.Visible);
                controller.Send("PASSWORD remote1\n");
                Ui.Pump(3000, () => Get<Label>("label_remote").BackColor == Color.Lime);
                Assert.Equal(Color.Lime, Get<Label>("label_remote").BackColor);
                Assert.Equal("ERROR_WRONG_PARAMETERS\n", Command(controller, "FLY away", "\n"));
            }
            // When the controller leaves, the label turns red and the groups are enabled again.
            Ui.Pump(3000, () => Get<Label>("label_remote").BackColor == Color.Red);
            Assert.Equal(Color.Red, Get<Label>("label_remote").BackColor);
            Assert.True(Get<GroupBox>("groupBox_PB").Enabled);
            Assert.True(Get<GroupBox>("groupBox_connection").Enabled);
        }

        [UiFact]
        public void ConnectDialsAndReportsEachStatus()
        {
            using (var controller = Controller())
            {
                // A short number, a two-character code and a missing code are each refused.
                Assert.Equal("ERROR_WRONG_PARAMETERS\n", Command(controller, "CONNECT 12 1234", "\n"));
                Assert.Equal("ERROR_WRONG_PARAMETERS\n", Command(controller, "CONNECT +393471234567 12", "\n"));
                Assert.Equal("ERROR_WRONG_PARAMETERS\n", Command(controller, "CONNECT +393471234567", "\n"));
                var text = Command(controller, "CONNECT +393471234567 1234", "STATUS_WAITING_REMOTE");
                Assert.Contains("STATUS_CONNECTING_SERVER\n", text);
                Assert.Equal("00393471234567", Get<TextBoxRestricted>("tb_numToCall").Text);
                // A device registering at the relay with the same number and code brings the call
                // online.
                using (var device = Peer.Connect(relay.Port, "GSM 00393471234567 1234 IN BR - - -"))
                {
                    Assert.Contains("STATUS_ONLINE\n", controller.Text("STATUS_ONLINE"));
                    Assert.Contains("STATUS_DISCONNECTED\n", Command(controller, "DISCONNECT", "STATUS_DISCONNECTED"));
                }
            }
        }

        [UiFact]
        public void AnswerAndTestActOnlyWhileOffline()
        {
            using (var controller = Controller())
            {
                // With popups off, the test result reaches the controller as MESSAGE and no dialog
                // opens.
                Command(controller, "NOPOPUP ON", "");
                var text = Command(controller, "TEST", "STATUS_DISCONNECTED");
                Assert.Contains("MESSAGE Information Server test passed PC_9", text);
                Assert.Contains("STATUS_DISCONNECTED", text);
                Assert.Empty(dialogs.Texts.Where(t => t.StartsWith("Server test")));

                Assert.Contains("STATUS_CONNECTING_SERVER", Command(controller, "ANSWER", "STATUS_CONNECTING_SERVER"));
                Ui.Pump(5000, () => Get<StepLabel>("steplabel_status").Text == "Server negotiation...");
                Assert.True(Get<RadioButton>("radio_answer").Checked);
                // While the form negotiates, TEST is ignored and the status text stays.
                Command(controller, "TEST", "");
                Ui.Pump(500);
                Assert.Equal("Server negotiation...", Get<StepLabel>("steplabel_status").Text);
                Assert.Contains("STATUS_DISCONNECTED", Command(controller, "DISCONNECT", "STATUS_DISCONNECTED"));
            }
        }

        [UiFact]
        public void SerialHideShowAndClose()
        {
            using (var controller = Controller())
            {
                Assert.Equal("ERROR_WRONG_PARAMETERS\n", Command(controller, "SERIAL /dev/ttyS1 fast", "\n"));
                Assert.Equal("ERROR_WRONG_PARAMETERS\n", Command(controller, "HIDE now", "\n"));
                Assert.True(form.Visible);
                // Parity 2, stop bits 2 and handshake 1 are the numeric values of Parity.Even,
                // StopBits.Two and Handshake.XOnXOff.
                controller.Send("SERIAL /dev/ttyUSB3 9600 2 7 2 1 300\n");
                // The monitor's thread saves the seven values in turn, each in memory and then in
                // the registry that Init reads back: wait for the last one there.
                var settings = string.Join("\\", EvdeRex.Core.Constants.c_REGISTRYLOCATION);
                Ui.Pump(3000, () => "300".Equals(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(settings)?.GetValue(Enum_EvdeRex_settings.CLIENT__COM__WRITETIMEOUT.ToString())));
                // Init reloads everything from the registry, so the asserts below check what was
                // stored, not what is in memory.
                Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
                Assert.Equal("/dev/ttyUSB3", GetVal<string>(Enum_EvdeRex_settings.CLIENT__COM__NAME));
                Assert.Equal(9600, GetVal_int(Enum_EvdeRex_settings.CLIENT__COM__SPEED));
                Assert.Equal(Parity.Even, GetVal<Parity>(Enum_EvdeRex_settings.CLIENT__COM__PARITY));
                Assert.Equal(7, GetVal_int(Enum_EvdeRex_settings.CLIENT__COM__DATABITS));
                Assert.Equal(StopBits.Two, GetVal<StopBits>(Enum_EvdeRex_settings.CLIENT__COM__STOPBIT));
                Assert.Equal(Handshake.XOnXOff, GetVal<Handshake>(Enum_EvdeRex_settings.CLIENT__COM__HANDSHAKE));
                Assert.Equal(300, GetVal_int(Enum_EvdeRex_settings.CLIENT__COM__WRITETIMEOUT));

                controller.Send("HIDE\n");
                Ui.Pump(3000, () => !form.Visible);
                Assert.False(form.Visible);
                controller.Send("SHOW\n");
                Ui.Pump(3000, () => form.Visible);
                Assert.True(form.Visible);

                // Closing drops the controller; nothing may then reach the disposed form.
                var thrown = new System.Collections.Generic.List<object>();
                // The handler sees exceptions from every thread and is removed in finally, since
                // the AppDomain outlives the test.
                UnhandledExceptionEventHandler record = (s, e) => thrown.Add(e.ExceptionObject);
                AppDomain.CurrentDomain.UnhandledException += record;
                try
                {
                    controller.Send("CLOSE\n");
                    Ui.Pump(3000, () => controller.Closed);
                    Ui.Pump(300);
                }
                finally { AppDomain.CurrentDomain.UnhandledException -= record; }
                Assert.True(form.IsDisposed);
                Assert.Empty(thrown);
                // CLOSE from a controller closes the form without the close question.
                Assert.Empty(dialogs.Texts.Where(t => t == Strings.QUESTION_CLOSE));
            }
        }

        [UiFact]
        public void APortAlreadyTakenShowsTheSocketError()
        {
            // Port 0 takes any free port, and holding it makes the form's listener fail to bind.
            var taken = new TcpListener(IPAddress.Loopback, 0);
            taken.Start();
            try
            {
                using (var second = new Client_form(false, false, ((IPEndPoint)taken.LocalEndpoint).Port, IPAddress.Loopback))
                {
                    Ui.Pump(500);
                    Assert.Contains(dialogs.Texts, t => t.Contains("in use"));
                    Ui.SetField(second, "askSureClosing", false);
                }
            }
            finally { taken.Stop(); }
        }
    }
}
