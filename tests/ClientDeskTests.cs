using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using EvdeRex.ClientApp;
using EvdeRex.ClientApp.International;
using EvdeRex.Core;
using Talribex.T_Controls;
using Xunit;
using static EvdeRex.Core.GeneralSettings;

namespace EvdeRex.Tests
{
    /// <summary>
    /// Classes in one xUnit collection never run in parallel, and all of these share registry
    /// settings and the site file.
    /// </summary>
    [Collection("registry")]
    public class ClientStartTests
    {
        [UiFact]
        public void UnknownArgumentAndSecondInstanceAreRefused()
        {
            // Main is not public, so it is called through reflection with a real argument array.
            var main = typeof(Client_form).Assembly.GetType("EvdeRex.ClientApp.Program").GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            using (var dialogs = new Dialogs())
            {
                // The valid first argument passes, and only the unknown one is reported, as the
                // single text.
                main.Invoke(null, new object[] { new[] { "/english", "/bogus" } });
                Assert.Equal("Unknown command: /bogus", dialogs.Texts.Single());

                // The mutex is held on another thread because a mutex is reentrant: taken on the
                // test thread, Main would acquire it again and see no second instance. The two
                // events keep the hold and the release around the call.
                var held = new ManualResetEvent(false);
                var release = new ManualResetEvent(false);
                var owner = new Thread(() =>
                {
                    using (var mutex = new Mutex(true, @"Global\" + Application.ProductName))
                    {
                        held.Set();
                        release.WaitOne();
                        // The mutex is released by its owning thread before disposal, so it is not
                        // left abandoned.
                        mutex.ReleaseMutex();
                    }
                });
                owner.Start();
                held.WaitOne();
                main.Invoke(null, new object[] { new[] { "/german" } });
                release.Set();
                owner.Join();
                Assert.EndsWith(Strings.ALREADY_RUNNING, dialogs.Texts.Last());
            }
        }
    }

    [Collection("registry")]
    public sealed class ClientDeskTests : IDisposable
    {
        private readonly Dialogs dialogs = new Dialogs();
        private readonly Client_form form;
        private readonly string siteFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "plants.dat");

        public ClientDeskTests()
        {
            // Every test starts from cleared registry settings.
            GeneralSettingsTests.ClearRegistry();
            // An empty site list, so only the first-run test shows the warning while the splash
            // is up (two UI threads race in Mono's X11 driver).
            new ArchiveDataSet().WriteXml(siteFile);
            // The culture is set before the form is built.
            Program.globalCultureInfo = new CultureInfo("en-US");
            form = new Client_form(false, false, -1, IPAddress.Loopback);
            Ui.Pump(300);
        }

        public void Dispose()
        {
            // Every form here gets askSureClosing false before it goes, including ones a test left
            // refusing to close.
            Ui.SetField(form, "askSureClosing", false);
            form.Dispose();
            dialogs.Dispose();
            Ui.Pump(300);
        }

        private T Get<T>(string name) { return Ui.Field<T>(form, name); }

        [UiFact]
        public void FirstRunWarnsWritesTheSiteListAndShowsOffline()
        {
            // Deleting the site file makes this a first run. The constructor writes the file
            // again, as asserted below.
            File.Delete(siteFile);
            // A language with no status texts of its own shows the English ones.
            Program.globalCultureInfo = new CultureInfo("fr-FR");
            // The first-run warning opens while the splash is up: the splash waits meanwhile.
            Client_form first;
            using (new OtherLoopsHeld())
                first = new Client_form(false, false, -1, IPAddress.Loopback);
            using (first)
            {
                Ui.Pump(300);
                Assert.Equal(Strings.WARN_NOXMLFOUND, dialogs.Texts.First());
                Assert.True(File.Exists(siteFile));
                Assert.Equal("Offline", Ui.Field<StepLabel>(first, "steplabel_status").Text);
                Assert.Equal(Strings.LABEL_CONNECT, Ui.Field<T_Button>(first, "Button_connect").Text);
                Ui.SetField(first, "askSureClosing", false);
            }
        }

        [UiFact]
        public void DockedClosingWhileLinkedAsksEachTime()
        {
            using (var docked = new Client_form(false, false, -1, IPAddress.Loopback, true))
            {
                Ui.Pump(300);
                // The state is forced to CONNECTED_OUT so that closing happens while linked.
                Ui.SetField(docked, "clientState", Enum_clientState.CONNECTED_OUT);
                // There is one refusal per Close: the question is asked every time, and the form
                // stays visible.
                dialogs.Answer("No", "No");
                docked.Close();
                docked.Close();
                Assert.Equal(2, dialogs.Texts.Count(t => t == Strings.QUESTION_CLOSE));
                Assert.True(docked.Visible);
                Ui.SetField(docked, "askSureClosing", false);
            }
        }

        [UiFact]
        public void SiteListAddEditPickSaveAndRemove()
        {
            Ui.Call(form, "button_plants_AddElement_Click", null, EventArgs.Empty);
            var grid = Get<DataGridView>("plantsDataGridView");
            grid.Rows[0].Selected = true;
            Ui.Call(form, "plantsDataGridView_Click", grid, EventArgs.Empty);
            var phone = Get<TextBoxRestricted>("tb_phoneNumber");
            var pin = Get<TextBoxWithRules>("tb_pin");
            // A newly added site starts with the pin 000000.
            Assert.Equal("000000", pin.Text);
            Get<TextBox>("tb_name").Text = "Plant A";
            phone.Text = "12 34";
            // The spaces make the number invalid.
            Assert.False(phone.IsValid);
            phone.Text = "00393471234567";
            pin.Text = "1234";
            // The number and the pin are copied into tb_numToCall and tb_remotePassword as they
            // are typed.
            Assert.Equal("00393471234567", Get<TextBoxRestricted>("tb_numToCall").Text);
            Assert.Equal("1234", Get<TextBoxWithRules>("tb_remotePassword").Text);

            // Validation pushes the edited texts into the bound row before the save writes the
            // site file.
            form.ValidateChildren();
            Ui.Call(form, "Button_Save_Click", null, EventArgs.Empty);
            var saved = new ArchiveDataSet();
            saved.ReadXml(siteFile);
            var row = saved.Plants.Single();
            Assert.Equal("Plant A", row.Name);
            Assert.Equal("1234", row.Pin);

            grid.Rows[0].Selected = true;
            // "No" keeps the row; only "Yes" removes it.
            dialogs.Answer("No");
            Ui.Call(form, "button_plants_RemoveElement_Click", null, EventArgs.Empty);
            Assert.Equal(1, Get<BindingSource>("plantsBindingSource").Count);
            dialogs.Answer("Yes");
            Ui.Call(form, "button_plants_RemoveElement_Click", null, EventArgs.Empty);
            Assert.Equal(0, Get<BindingSource>("plantsBindingSource").Count);
        }

        [UiFact]
        public void ClearAllItemsEmptiesTheList()
        {
            var sites = Get<ArchiveDataSet>("archiveDataSet");
            // The rows go straight into the data set, past the UI.
            for (int i = 0; i < 3; i++)
                sites.Plants.AddPlantsRow("00390612345" + i, "Site " + i, null, "1234");
            dialogs.Answer("Yes");
            Get<ToolStripMenuItem>("clearAllItemsToolStripMenuItem").PerformClick();
            Assert.Equal(0, Get<BindingSource>("plantsBindingSource").Count);
            // The reminder shows that clearing the list does not save it to the file.
            Assert.Equal(Strings.REMEMBER_TO_SAVE, dialogs.Texts.Last());
        }

        [UiFact]
        public void HideShowSpeedCountersAndClosingAsks()
        {
            Get<ToolStripMenuItem>("hideToolStripMenuItem").PerformClick();
            Assert.False(form.Visible);
            Get<ToolStripMenuItem>("showToolStripMenuItem").PerformClick();
            Assert.True(form.Visible);

            Get<ToolStripMenuItem>("connectionSpeedToolStripMenuItem").PerformClick();
            Assert.True(Get<GroupBox>("groupBox_counter").Visible);
            Get<TextBox>("tb_data_rec").Text = "5 pks - 10 bytes";
            Get<ToolStripMenuItem>("resetSpeedCountersToolStripMenuItem").PerformClick();
            Assert.Equal("-", Get<TextBox>("tb_data_rec").Text);
            Assert.Equal("-", Get<TextBox>("tb_send_speed").Text);

            dialogs.Answer("No");
            form.Close();
            Ui.Pump(200);
            Assert.Equal(Strings.QUESTION_CLOSE, dialogs.Texts.Last());
            Assert.True(form.Visible);
        }

        [UiFact]
        public void ExportDataImportRebindsTheSiteList()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<book><Plants><PhoneNumber>005</PhoneNumber><Name>Imported</Name></Plants></book>");
            dialogs.On<ExportData_form>(f =>
            {
                Ui.SetField(f, "importFilename", file);
                // The answer is queued before the import asks its question. Here "No" merges.
                dialogs.Answer("No");
                Ui.Call(f, "but_import_Click", null, EventArgs.Empty);
            });
            Get<ToolStripMenuItem>("exportDataToolStripMenuItem").PerformClick();
            Assert.Equal("Imported", ((System.Data.DataRowView)Get<BindingSource>("plantsBindingSource")[0])["Name"]);
            Assert.Equal(Strings.REMEMBER_TO_SAVE, dialogs.Texts.Last());
        }

        [UiFact]
        public void AboutAndRemoteLabelOpenTheirDialogs()
        {
            string aboutTitle = null;
            dialogs.On<About_Box>(f => { aboutTitle = f.Text; f.Close(); });
            Get<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick();
            Assert.Equal(Strings.ABOUT_THE_SOFTWARE, aboutTitle);

            bool opened = false;
            dialogs.On<HiddenPasswordMenu>(f => { opened = true; f.Close(); });
            var label = Get<Label>("label_remote");
            // Nine presses do not open the menu; the tenth does.
            for (int i = 0; i < 9; i++)
                Ui.Call(form, "label_remote_MouseDown", label, null);
            Assert.False(opened);
            Ui.Call(form, "label_remote_MouseDown", label, null);
            Assert.True(opened);
        }
    }

    [Collection("registry")]
    public class ExportDataTests
    {
        private static string Temp(string name, string text = null)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            if (text != null) File.WriteAllText(path, text);
            return path;
        }

        private static ArchiveDataSet Sites()
        {
            var sites = new ArchiveDataSet();
            sites.Plants.AddPlantsRow("001", "Old", null, "1111");
            return sites;
        }

        /// <summary>
        /// There are two rows. 001 matches the existing site and has no pin; 002 is new, with pin
        /// 2222.
        /// </summary>
        private const string Book = "<book><Plants><PhoneNumber>001</PhoneNumber><Name>New</Name></Plants><Plants><PhoneNumber>002</PhoneNumber><Pin>2222</Pin></Plants></book>";

        /// <summary>
        /// Imports file into a copy of sites, answering the questions; the form and the last message.
        /// </summary>
        private static Tuple<ExportData_form, string> Import(ArchiveDataSet sites, string file, params string[] answers)
        {
            using (var dialogs = new Dialogs(answers))
            {
                var form = new ExportData_form(sites, file);
                Ui.SetField(form, "importFilename", file);
                Ui.Call(form, "but_import_Click", null, EventArgs.Empty);
                // The form is disposed, but its ExportSuccessful and NewDataset are still read
                // afterwards.
                form.Dispose();
                return Tuple.Create(form, dialogs.Texts.LastOrDefault());
            }
        }

        [UiFact]
        public void ImportMergesByNumberOrReplacesAfterTwoConfirmations()
        {
            var file = Temp(".xml", Book);
            var sites = Sites();
            // "No" merges by number. 001 takes the new name but keeps its pin 1111, 002 is added,
            // and the passed data set is left unchanged.
            var merge = Import(sites, file, "No");
            Assert.True(merge.Item1.ExportSuccessful);
            Assert.Equal(Strings.JOB_DONE, merge.Item2);
            var merged = merge.Item1.NewDataset.Plants;
            Assert.Equal(2, merged.Rows.Count);
            Assert.Equal("New", merged.Single(r => r.PhoneNumber == "001").Name);
            Assert.Equal("1111", merged.Single(r => r.PhoneNumber == "001").Pin);
            Assert.Equal("Old", sites.Plants.Single().Name);

            // "Yes" followed by "No" still leaves 001 named New.
            Assert.Equal("New", Import(sites, file, "Yes", "No").Item1.NewDataset.Plants.Single(r => r.PhoneNumber == "001").Name);

            // Two "Yes" answers replace the list, so 001 loses its pin, which the book does not
            // have.
            var replaced = Import(sites, file, "Yes", "Yes").Item1.NewDataset.Plants;
            Assert.Equal(2, replaced.Rows.Count);
            Assert.Null(replaced.Single(r => r.PhoneNumber == "001").Pin);

            // Malformed XML is reported, and the import is not marked successful.
            var bad = Import(sites, Temp(".xml", "<book><unclosed></book>"), "No");
            Assert.False(bad.Item1.ExportSuccessful);
            Assert.Equal(Strings.ERROR_CANT_IMPORT, bad.Item2);
        }

        [UiFact]
        public void ExportCopiesTheSiteFileAndAsksBeforeOverwriting()
        {
            var original = Temp(".dat", "first");
            var folder = Temp("");
            Directory.CreateDirectory(folder);
            var exported = Path.Combine(folder, "evderex_pc_client_phonebook.dat");
            using (var dialogs = new Dialogs())
            {
                using (var form = new ExportData_form(Sites(), original))
                {
                    Ui.SetField(form, "exportPath", folder);
                    Ui.Call(form, "butt_export_Click", null, EventArgs.Empty);
                }
                Assert.Equal("first", File.ReadAllText(exported));
                // The source is changed so that a refused overwrite shows: the exported copy must
                // still read "first".
                File.WriteAllText(original, "second");
                dialogs.Answer("No");
                using (var form = new ExportData_form(Sites(), original))
                {
                    Ui.SetField(form, "exportPath", folder);
                    Ui.Call(form, "butt_export_Click", null, EventArgs.Empty);
                }
                Assert.Equal(Strings.QUESTION_OVERWRITE_FILE, dialogs.Texts.Last());
                Assert.Equal("first", File.ReadAllText(exported));

                // A site file that is gone is reported, and the dialog stays open.
                dialogs.Answer("Yes");
                using (var form = new ExportData_form(Sites(), original + ".gone"))
                {
                    Ui.SetField(form, "exportPath", folder);
                    Ui.Call(form, "butt_export_Click", null, EventArgs.Empty);
                    Assert.False(form.IsDisposed);
                }
                Assert.Contains(Path.GetFileName(original) + ".gone", dialogs.Texts.Last());
                Assert.Equal("first", File.ReadAllText(exported));
            }
        }
    }

    [Collection("registry")]
    public class OptionsTests
    {
        public OptionsTests()
        {
            GeneralSettingsTests.ClearRegistry();
            // Init after clearing the registry loads the PC client defaults.
            Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
        }

        [UiFact]
        public void ClientOptionsLoadSaveAndReadBack()
        {
            using (var dialogs = new Dialogs("No"))
            {
                using (var form = new ClientOption_form())
                {
                    var mode = Ui.Field<ComboBox>(form, "combo_talribexInterfaceMode");
                    // The defaults are mode index 1 and speed 115200.
                    Assert.Equal(1, mode.SelectedIndex);
                    Assert.Equal("115200", Ui.Field<ComboBox>(form, "combo_portSpeed").Text);
                    // With no port selected, closing reports an error.
                    Ui.Field<ComboBox>(form, "combo_portName").SelectedIndex = -1;
                    Ui.Call(form, "button_close_Click", null, EventArgs.Empty);
                    Assert.Contains(Strings.ERROR_NO_COM_SELECTED, dialogs.Texts.Single());

                    Ui.Field<ComboBox>(form, "combo_portName").SelectedIndex = 0;
                    mode.SelectedIndex = 0;
                    Ui.Field<ComboBox>(form, "combo_portSpeed").SelectedItem = 9600;
                    Ui.Field<ComboBox>(form, "combo_parity").SelectedItem = "Even";
                    Ui.Field<TextBoxRestricted>(form, "tb_clientID").Text = "PC_TEST";
                    Ui.Call(form, "button_close_Click", null, EventArgs.Empty);
                }
                // Reading the settings again shows what was saved, as a restart would.
                Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
                Assert.Equal(Enum_InterfaceMode.CAN, GetVal<Enum_InterfaceMode>(Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE));
                Assert.Equal(9600, GetVal_int(Enum_EvdeRex_settings.CLIENT__COM__SPEED));
                Assert.Equal(System.IO.Ports.Parity.Even, GetVal<System.IO.Ports.Parity>(Enum_EvdeRex_settings.CLIENT__COM__PARITY));
                Assert.Equal("PC_TEST", GetVal<string>(Enum_EvdeRex_settings.CLIENT__LOCAL_ID));
                using (var form = new ClientOption_form())
                    Assert.Equal(0, Ui.Field<ComboBox>(form, "combo_talribexInterfaceMode").SelectedIndex);
            }
        }

        [UiFact]
        public void ServerOptionsValidateTheCodeAndPasswordThenSurviveARestart()
        {
            using (var dialogs = new Dialogs("No"))
            using (var form = new ServerSetup_form())
            {
                var code = Ui.Field<TextBoxWithRules_password>(form, "tb_code");
                // A valid code is the 11 characters followed by their ASCII checksum.
                code.Text = "ABCDEFGHIJK" + Core.Utility.MyUtils.CalculateASCIIChecksum("ABCDEFGHIJK");
                Assert.True(code.IsValid);
                // Whichever of Z and Y differs from the valid text is used, so the tampered code
                // is never the valid one.
                code.Text = "ABCDEFGHIJKZ" == code.Text ? "ABCDEFGHIJKY" : "ABCDEFGHIJKZ";
                Assert.False(code.IsValid);
                code.Text = "000000000000";
                Assert.True(code.IsValid);

                Ui.Field<TextBoxRestricted>(form, "tb_remotePassword").Text = "";
                Ui.Call(form, "button_close_Click", null, EventArgs.Empty);
                // An empty password gives exactly one message.
                Assert.Contains(Strings.ERROR_PASSWORD_EMPTY, dialogs.Texts.Single());

                Ui.Field<TextBoxRestricted>(form, "tb_remotePassword").Text = "secret9";
                var ip = Ui.Field<TextBoxWithRules>(form, "tb_remoteIP");
                // An octet of 256 makes the address invalid.
                ip.Text = "10.0.0.256";
                Assert.False(ip.IsValid);
                ip.Text = "10.0.0.226";
                Ui.Field<NumericUpDown>(form, "num_remotePort").Value = 50001;
                code.Text = "ABCDEFGHIJK" + Core.Utility.MyUtils.CalculateASCIIChecksum("ABCDEFGHIJK");
                Ui.Call(form, "button_close_Click", null, EventArgs.Empty);
            }
            Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
            Assert.Equal("10.0.0.226", GetVal<string>(Enum_EvdeRex_settings.CLIENT__SERVER_URI));
            Assert.Equal(50001, GetVal_int(Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT));
            Assert.Equal("secret9", GetVal<string>(Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PASSWORD));
            // Only the prefix is compared, because the saved code carries its checksum.
            Assert.StartsWith("ABCDEFGHIJK", GetVal<string>(Enum_EvdeRex_settings.CLIENT__CUSTOMER_CODE));
        }
    }

    [Collection("registry")]
    public class ClientDialogsTests
    {
        public ClientDialogsTests()
        {
            GeneralSettingsTests.ClearRegistry();
            Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
        }

        [UiFact]
        public void PasswordMenuChecksEachRuleThenSaves()
        {
            Save(Enum_EvdeRex_settings.CLIENT__TCP_MONITOR_PASSWORD, "old1");
            using (var dialogs = new Dialogs())
            using (var menu = new HiddenPasswordMenu())
            {
                Action<string, string, string> attempt = (o, n, r) =>
                {
                    menu.tb_old.Text = o; menu.tb_new.Text = n; menu.tb_repeat.Text = r;
                    menu.ChangePassword();
                };
                // Each attempt breaks one rule, in order: old password empty, old password wrong,
                // a space in the new one, a repeat that does not match. The last attempt succeeds.
                attempt("", "abcd", "abcd");
                attempt("bad", "abcd", "abcd");
                attempt("old1", "a b", "a b");
                attempt("old1", "abcd", "abce");
                attempt("old1", "abcd", "abcd");
                Assert.Equal(new[] { Strings.ERROR_PASSWORD_EMPTY, Strings.ERROR_INVALID_PASSWORD, Strings.ERROR_PASSWORD_BAD_FORMAT, Strings.ERROR_PASSWORD_NOT_MATCH, Strings.INFO_PASSWORD_CHANGED }, dialogs.Texts);
                // Reading again shows that only the successful attempt saved anything.
                Init(Enum_EvdeRex_settingsInitMode.PC_CLIENT);
                Assert.Equal("abcd", GetVal<string>(Enum_EvdeRex_settings.CLIENT__TCP_MONITOR_PASSWORD));
            }
        }

        [UiFact]
        public void SmsConfiguratorChecksTheNumberAndShowsTheCode()
        {
            Save(Enum_EvdeRex_settings.CLIENT__SERVER_URI, "relay.test");
            using (var sms = new SMSConfigurator("+393471234567"))
            {
                Assert.Null(sms.Warning);
                // The server name is shown with port 55066 added.
                Assert.Equal("relay.test:55066", sms.tb_sms.Text);
                Assert.NotNull(sms.pict_qrcode.Image);
                Assert.Equal(Strings.INFO_QRCODEHELPMESSAGE, sms.label_help.Text);
            }
            using (var sms = new SMSConfigurator("12"))
            {
                Assert.Equal(Strings.WARN_SMSWRONGNUMBER, sms.Warning);
                // With a number warning, no code image is made.
                Assert.Null(sms.pict_qrcode.Image);
            }
            using (var sms = new SMSConfigurator("3471234567"))
                Assert.Equal(Strings.WARN_SMSWRONGCOUNTRYCODE, sms.Warning);
            using (var sms = new SMSConfigurator("+390612345678"))
                Assert.Equal(Strings.WARN_PROBABLEWRONGNUMBER, sms.Warning);
        }
    }
}
