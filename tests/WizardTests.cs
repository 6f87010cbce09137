using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvdeRex.InstallWizard;
using Microsoft.Win32;
using Xunit;
using WizardStrings = EvdeRex.InstallWizard.Strings.Strings;

namespace EvdeRex.Tests
{
    /// <summary>
    /// Shares the "registry" collection so it never runs alongside the other registry tests.
    /// </summary>
    [Collection("registry")]
    public sealed class WizardTests : IDisposable
    {
        /// <summary>
        /// A v4.0\Full subkey under this key makes the check report the framework as present.
        /// </summary>
        private const string FrameworkKey = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP";
        private readonly Dialogs dialogs = new Dialogs();
        private Process portPair;
        private Form_Wizard wizard;

        public WizardTests()
        {
            // Deleted both before and after each test. The false argument makes a missing key no
            // error.
            Registry.LocalMachine.DeleteSubKeyTree(FrameworkKey, false);
        }

        public void Dispose()
        {
            if (wizard != null) wizard.Dispose();
            dialogs.Dispose();
            if (portPair != null)
            {
                // socat is stopped before its /dev links are deleted.
                portPair.Kill();
                portPair.WaitForExit(5000);
                File.Delete("/dev/ttyVND0");
                File.Delete("/dev/ttyVND1");
            }
            Registry.LocalMachine.DeleteSubKeyTree(FrameworkKey, false);
            Ui.Pump(300);
        }

        private void WithFramework() { Registry.LocalMachine.CreateSubKey(FrameworkKey + "\\v4.0\\Full").Dispose(); }

        /// <summary>
        /// A virtual null-modem pair: a socat pty pair linked in /dev.
        /// </summary>
        private void WithPortPair()
        {
            // Two raw pty ends without echo, linked as /dev/ttyVND0 and /dev/ttyVND1. The wizard's
            // check lists them as the port pair.
            portPair = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=/dev/ttyVND0 pty,raw,echo=0,link=/dev/ttyVND1") { UseShellExecute = false });
            // The wizard must not check before both links exist.
            Ui.Pump(5000, () => File.Exists("/dev/ttyVND0") && File.Exists("/dev/ttyVND1"));
        }

        private T Get<T>(string name) { return Ui.Field<T>(wizard, name); }
        private string Panel { get { return Ui.Field<object>(wizard, "actualPanel").ToString(); } }
        /// <summary>
        /// Calls the button handler directly, so no real click is needed.
        /// </summary>
        private void Next() { Ui.Call(wizard, "butt_panel_next_Click", null, EventArgs.Empty); }

        /// <summary>
        /// A setup has finished once the next button is visible again and the progress bar is
        /// hidden.
        /// </summary>
        private ProcessStartInfo WaitSetup()
        {
            var setup = Get<Process>("installer");
            Ui.Pump(20000, () => Get<Button>("butt_next").Visible);
            Assert.True(Get<Button>("butt_next").Visible);
            Assert.False(Get<ProgressBar>("progress_install").Visible);
            return setup.StartInfo;
        }

        [UiFact]
        public void ChecksFindNothingSoBothSetupsRunThenTheEndCloses()
        {
            wizard = new Form_Wizard();
            wizard.Show();
            Assert.Equal("P1_INTRO", Panel);
            Next();
            Assert.Equal("P2_CHECK_SYSTEM", Panel);
            Assert.Equal(WizardStrings.NO, Get<Label>("lbl_frameworkResult").Text);
            Assert.Equal(WizardStrings.NO, Get<Label>("lbl_com0com").Text);
            Assert.Equal("64 bit", Get<Label>("lbl_osVersionBits").Text);
            // The OS label must contain PRETTY_NAME from /etc/os-release, with its quotes removed.
            Assert.Contains(File.ReadAllLines("/etc/os-release").First(l => l.StartsWith("PRETTY_NAME=")).Split('"')[1], Get<Label>("lbl_osVersion").Text);
            Assert.StartsWith(WizardStrings.PART_MISSING, Get<Label>("lbl_checkResult").Text);

            Next();
            Assert.Equal("P3_INSTALL_COM0COM", Panel);
            var driver = WaitSetup();
            Assert.Equal("/S", driver.Arguments);
            Assert.Equal("YES", driver.EnvironmentVariables["CNC_INSTALL_COMX_COMX_PORTS"]);
            Assert.Equal("YES", driver.EnvironmentVariables["CNC_INSTALL_START_MENU_SHORTCUTS"]);
            Assert.Equal(Path.GetTempPath() + "temp_evderex_wiz_setup.exe", driver.FileName);
            Assert.StartsWith("/S", File.ReadAllText(driver.FileName + ".installed"));
            Assert.Equal(WizardStrings.INSTALLED_VM, Get<Label>("lbl_workingsetup").Text);

            Next();
            Assert.Equal("P3_INSTALL_FRAMEWORK", Panel);
            Assert.Equal("/q", WaitSetup().Arguments);
            Assert.Equal(WizardStrings.INSTALLED_FW, Get<Label>("lbl_workingsetup").Text);

            Next();
            Assert.Equal("P4_END", Panel);
            Assert.False(Get<Button>("butt_next").Visible);
            Ui.Call(wizard, "butt_cancel_Click", null, EventArgs.Empty);
            Assert.False(wizard.Visible);
            Assert.Empty(dialogs.Texts);
        }

        [UiFact]
        public void PresentPartsAreSkipped()
        {
            WithFramework();
            wizard = new Form_Wizard();
            wizard.Show();
            Next();
            Assert.Equal(WizardStrings.YES, Get<Label>("lbl_frameworkResult").Text);
            Next();
            WaitSetup();
            Next();
            Assert.Equal("P4_END", Panel);
            wizard.Dispose();

            Registry.LocalMachine.DeleteSubKeyTree(FrameworkKey, false);
            WithPortPair();
            wizard = new Form_Wizard();
            wizard.Show();
            Next();
            Assert.Equal(WizardStrings.YES, Get<Label>("lbl_com0com").Text);
            Assert.Equal("/dev/ttyVND0 - /dev/ttyVND1", Get<Label>("lbl_ports").Text);
            Next();
            Assert.Equal("P3_INSTALL_FRAMEWORK", Panel);
            Assert.Equal("/q", WaitSetup().Arguments);
            wizard.Dispose();

            WithFramework();
            wizard = new Form_Wizard();
            // The wizard is never shown here. With both parts present, the check panel offers only
            // a close button.
            Next();
            Assert.Equal(string.Format(WizardStrings.PERFECT_AFTER, Application.ProductName.Replace("Wizard", "")), Get<Label>("lbl_checkResult").Text);
            Assert.False(Get<Button>("butt_next").Visible);
            Assert.Equal(WizardStrings.CLOSE_LABEL, Get<Button>("butt_cancel").Text);
        }

        [UiFact]
        public void CancelAsksAndWhileASetupRunsCanStopIt()
        {
            wizard = new Form_Wizard();
            wizard.Show();
            // Answering "No" to the quit question keeps the wizard open.
            dialogs.Answer("No");
            Ui.Call(wizard, "butt_cancel_Click", null, EventArgs.Empty);
            Assert.True(wizard.Visible);
            Assert.Equal(WizardStrings.QUESTION_QUIT, dialogs.Texts.Last());

            // A live process is put in the installer field. The existence of /proc/<pid> tells
            // whether it still runs.
            var running = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false });
            var alive = "/proc/" + running.Id;
            Ui.SetField(wizard, "installer", running);
            // "Yes" to quitting and "Cancel" to killing the running setup leaves both the wizard
            // and the process alive.
            dialogs.Answer("Yes", "Cancel");
            Ui.Call(wizard, "butt_cancel_Click", null, EventArgs.Empty);
            Assert.Equal(WizardStrings.KILL_PROCESS_QUESTION, dialogs.Texts.Last());
            Assert.True(wizard.Visible);
            Assert.True(Directory.Exists(alive));

            dialogs.Answer("Yes", "Yes");
            Ui.Call(wizard, "butt_cancel_Click", null, EventArgs.Empty);
            Ui.Pump(5000, () => !Directory.Exists(alive));
            Assert.False(Directory.Exists(alive));
            Assert.False(wizard.Visible);
        }

        [UiFact]
        public void WarningDemoShowsTheDetectedSystem()
        {
            wizard = new Form_Wizard();
            wizard.Show();
            Next();
            Next();
            string shown = null;
            // The demo form is read and closed as soon as it opens, so the click returns.
            dialogs.On<WarningFormDemo>(f => { shown = f.Text; f.Close(); });
            Ui.Call(wizard, "button_warningDemo_Click", null, EventArgs.Empty);
            Assert.Equal("Windows Security", shown);
            WaitSetup();
        }
    }
}
