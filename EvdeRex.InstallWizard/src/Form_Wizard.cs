using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using EvdeRex.InstallWizard.Properties;

namespace EvdeRex.InstallWizard {
    public sealed partial class Form_Wizard : Form {
        private const string TEMP_FILENAME = "temp_evderex_wiz_setup.exe";
        private readonly bool is64BitOperatingSystem;
        private Enum_panelSequence actualPanel;
        /// <summary>
        /// Index 0 is the framework, 1 is the virtual port pair, and 2 is a supported OS. They are
        /// filled on the check panel and read by EndCheck and both install panels.
        /// </summary>
        private readonly bool[] _checks = new bool[3];
        private Process installer;
        private bool isXP;
        private Enum_OS theOS;

        public Form_Wizard() {
            // Set before InitializeComponent so the component resources load in this culture.
            if (Program.globalCultureInfo != null) {
                Thread.CurrentThread.CurrentCulture = Program.globalCultureInfo;
                Thread.CurrentThread.CurrentUICulture = Program.globalCultureInfo;
            }

            InitializeComponent();

            // Header
            lbl_intro.Text = Text = Application.ProductName;
            // For a product name such as "X Wizard", this passes "X Client" and "X " to the format
            // string.
            lbl_presentation.Text = string.Format(EvdeRex.InstallWizard.Strings.Strings.PRESENTATION, Application.ProductName.Replace("Wizard", "Client"), Application.ProductName.Replace("Wizard", ""));

            // Puts the form to its minimum size.
            Size = MinimumSize;
            // Tells if this Operating System is 64bits. Useful to run the com0com setup later.
            bool is64BitProcess = (IntPtr.Size == 8);
            // A 64-bit process can only run on a 64-bit OS. A 32-bit process is on a 64-bit OS
            // only under WOW64. This choice later selects COM0COM_64 or COM0COM_32.
            is64BitOperatingSystem = is64BitProcess || InternalCheckIsWow64();

            // Puts the panels to the currect possition.
            foreach (Control ctl in Controls) {
                if (ctl is Panel) {
                    ctl.Location = new Point(10, 10);
                }
            }

            // Without administrator rights only the error panel is shown, and DoThings hides Next
            // there, so the wizard can only be closed.
            if (IsAdministrator()) {
                GotoPanel(Enum_panelSequence.P1_INTRO);
            } else {
                GotoPanel(Enum_panelSequence.P_ERROR_ADMINISTRATIVE);
            }
        }

        /// <summary>
        /// A delegate is needed to call things on the install end event.
        /// </summary>
        public delegate void ExitProcedureDelegate();

        private void GotoPanel(Enum_panelSequence enum_panelSequence) {
            // Makes all Panels invisible
            foreach (Control control in Controls) {
                if (control is Panel) {
                    control.Visible = false;
                }
            }

            // I know, this switch seems unnefficient but it's the best way to make changes. Don't cry! :'(
            switch (enum_panelSequence) {
                case (Enum_panelSequence.P1_INTRO):
                    lbl_buttons.Text = EvdeRex.InstallWizard.Strings.Strings.NEXT_TO_CONTINUE;
                    panel_1_intro.Visible = true;
                    break;
                case (Enum_panelSequence.P2_CHECK_SYSTEM):
                    lbl_buttons.Text = string.Empty;
                    lbl_checkResult.Text = EvdeRex.InstallWizard.Strings.Strings.ANALYZING__;
                    lbl_com0com.Text = "-";
                    lbl_frameworkResult.Text = "-";
                    panel_2_check.Visible = true;
                    break;
                case (Enum_panelSequence.P3_INSTALL_COM0COM):
                    lbl_buttons.Text = string.Empty;
                    lbl_install_intro.Text = EvdeRex.InstallWizard.Strings.Strings.VM_INSTALL;
                    lbl_workingsetup.Text = string.Empty;
                    panel_3_install.Visible = true;
                    break;
                // Both install steps and the end step reuse panel_3_install and only change its
                // texts.
                case (Enum_panelSequence.P3_INSTALL_FRAMEWORK):
                    lbl_buttons.Text = string.Empty;
                    lbl_install_intro.Text = EvdeRex.InstallWizard.Strings.Strings.FW_INSTALL;
                    lbl_workingsetup.Text = string.Empty;
                    panel_3_install.Visible = true;
                    break;
                case (Enum_panelSequence.P4_END):
                    lbl_install_intro.Text = EvdeRex.InstallWizard.Strings.Strings.FINISHED;
                    lbl_workingsetup.Text = string.Format(EvdeRex.InstallWizard.Strings.Strings.PERFECT, Application.ProductName.Replace("Wizard", ""));
                    lbl_buttons.Text = EvdeRex.InstallWizard.Strings.Strings.CLICK_CLOSE;
                    butt_cancel.Text = EvdeRex.InstallWizard.Strings.Strings.CLOSE_LABEL;
                    butt_next.Visible = false;
                    panel_3_install.Visible = true;
                    break;
                case (Enum_panelSequence.P_ERROR_ADMINISTRATIVE):
                    panel_administrative.Visible = true;
                    break;
            }

            // Paints the reset labels before DoThings runs its registry and WMI checks, which
            // block the UI thread until they finish.
            Refresh();
            // Must be set before DoThings runs. The skip path (actualPanel + 1) and ExitProcedure
            // both read it to know which panel is current.
            actualPanel = enum_panelSequence;

            DoThings(enum_panelSequence);
        }

        private void DoThings(Enum_panelSequence enum_panelSequence) {
            // Hidden on every panel change; only the com0com panel shows it again.
            button_warningDemo.Visible = false;

            switch (enum_panelSequence) {
                case (Enum_panelSequence.P2_CHECK_SYSTEM): {
                    // System and framework checking.
                    if (CheckFramework()) {
                        // Has framework!
                        lbl_frameworkResult.ForeColor = Color.Green;
                        lbl_frameworkResult.Text = EvdeRex.InstallWizard.Strings.Strings.YES;
                        _checks[0] = true;
                    } else {
                        // don't has Framework :(
                        lbl_frameworkResult.ForeColor = Color.Red;
                        lbl_frameworkResult.Text = EvdeRex.InstallWizard.Strings.Strings.NO;
                        lbl_warningReboot.Visible = true;
                    }
                    
                    // OS Checks
                    lbl_osVersion.Text = CheckOS();
                    lbl_osVersionBits.Text = is64BitOperatingSystem ? "64 bit" : "32 bit";

                    // Virtual port check.
                    if (CheckSerialPorts()) {
                        // Has virtual port!
                        lbl_com0com.ForeColor = Color.Green;
                        lbl_com0com.Text = EvdeRex.InstallWizard.Strings.Strings.YES;
                        _checks[1] = true;
                    } else {
                        // don't has virtual port :(
                        lbl_com0com.ForeColor = Color.Red;
                        lbl_com0com.Text = EvdeRex.InstallWizard.Strings.Strings.NO;
                        // Just to check if something went bad and has no number of ports...
                        lbl_com0com.Text = CheckSerialPorts() ? EvdeRex.InstallWizard.Strings.Strings.YES : EvdeRex.InstallWizard.Strings.Strings.NO;
                        _checks[1] = false;
                    }
                    EndCheck(enum_panelSequence);
                    break;
                }
                case (Enum_panelSequence.P3_INSTALL_COM0COM): {
                    button_warningDemo.Visible = true;
                    // When the component is already present, this advances straight away.
                    // GotoPanel is re-entered from inside this call, so the next panel's DoThings
                    // runs before this one returns.
                    if (_checks[1]) {
                        // Has it, so skip this.
                        butt_panel_next_Click(this, EventArgs.Empty);
                    } else {
                        butt_next.Visible = false;
                        progress_install.Visible = true;
                        lbl_workingsetup.Text = EvdeRex.InstallWizard.Strings.Strings.WAIT_VM_INSTALL + EvdeRex.InstallWizard.Strings.Strings.WARNING_MESSAGE;

                        // Do things!
                        InstallSoftware(is64BitOperatingSystem ? Enum_fileToSetup.COM0COM_64 : Enum_fileToSetup.COM0COM_32);
                    }
                    break;
                }
                case (Enum_panelSequence.P3_INSTALL_FRAMEWORK): {
                    if (_checks[0]) {
                        // Has it, so skip this.
                        butt_panel_next_Click(this, EventArgs.Empty);
                    } else {
                        butt_next.Visible = false;
                        progress_install.Visible = true;
                        lbl_workingsetup.Text = EvdeRex.InstallWizard.Strings.Strings.WAIT_FW_INSTALL;

                        // Do things!
                        InstallSoftware(Enum_fileToSetup.FRAMEWORK);
                    }
                    break;
                }
                case (Enum_panelSequence.P_ERROR_ADMINISTRATIVE): {
                    butt_next.Visible = false;
                    lbl_buttons.Text = string.Empty;
                    butt_cancel.Text = EvdeRex.InstallWizard.Strings.Strings.CLOSE_LABEL;
                    break;
                }
            }
        }

        #region Panel changing.
        private void butt_panel_next_Click(object sender, EventArgs e) {
            // Advances by the enum's numeric value, so the panel values must stay declared
            // consecutively in wizard order. Reordering or inserting enum members changes which
            // panel Next leads to, including the automatic skips in DoThings.
            GotoPanel(actualPanel + 1);
        }

        private void butt_cancel_Click(object sender, EventArgs e) {
            // No warnings if user just wants to close.
            if (butt_cancel.Text != EvdeRex.InstallWizard.Strings.Strings.CLOSE_LABEL) {
                DialogResult buttonCancel = MessageBox.Show(EvdeRex.InstallWizard.Strings.Strings.QUESTION_QUIT, EvdeRex.InstallWizard.Strings.Strings.QUESTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (buttonCancel == DialogResult.Yes) {
                    if (installer != null && !installer.HasExited) {
                        // Installer has not finished, so mention, confirm and kill if necessary.
                        DialogResult killProcessResult = MessageBox.Show(EvdeRex.InstallWizard.Strings.Strings.KILL_PROCESS_QUESTION, EvdeRex.InstallWizard.Strings.Strings.WARNING,
                                                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        // No closes the wizard and leaves the setup running, Cancel keeps the
                        // wizard open, and Yes kills the setup before closing.
                        switch (killProcessResult) {
                            case (DialogResult.No):
                                break;
                            case (DialogResult.Cancel):
                                return;
                            case (DialogResult.Yes):
                                installer.Kill();
                                installer.Dispose();
                                installer = null;
                                break;
                        }
                    }
                } else {
                    // Cancelled to quit (it's odd but happens...)
                    return;
                }
            }

            // Close application
            Close();
        }
        #endregion

        #region System Check
        /// <summary>
        /// Check OS Net. Framework version
        /// </summary>
        /// <returns>
        /// True if Microsoft .Net Framework 4.0 or later is installed.
        /// </returns>
        private bool CheckFramework() {
            // Any exception, including a null from OpenSubKey when the NDP key is absent, lands in
            // the catch and reports the framework as missing.
            try {
                // Opens registry tree and Catches sub-keys
                using var registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");
                var sub_keys = new List<string>(registryKey.GetSubKeyNames());

                // These subkeys (?) dissapeared from registry when upgrading, so it's not a valid .Net Framework check. The ToList() is to evaluate linq.
                var subKeysWithoutSubKeys =
                                (from directory in sub_keys
                                 let singleVersion = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\" + directory)
                                 let subVersions = SubKeyNamesThenClose(singleVersion)
                                 where subVersions.Contains("Client") && !subVersions.Contains("Full")
                                 select directory).ToList();

                // Removes them if contained in the original list of registry sub-keys.
                foreach (var item in subKeysWithoutSubKeys) {
                    // Subkeys that have "Client" but no "Full" are dropped, so they can't be the
                    // entry picked as the last version below.
                    sub_keys.Remove(item);
                }

                var clrVersions = sub_keys.ToArray();
                // Catches .Net documented CLR versions. Format is "vX.X.X" so we Remove "v" character catching the rest, and wait for minor version checking.
                double version = Convert.ToDouble(clrVersions[clrVersions.Length - 1].Remove(0, 1), CultureInfo.InvariantCulture);
                // Twerking to know the service pack number. Unused but... future!. =(
                using var lastVersion = registryKey.OpenSubKey(clrVersions[clrVersions.Length - 1]);
                var sp = Convert.ToInt32(lastVersion.GetValue("SP", 0));

                if (version >= 4.0) {
                    // No work to do!
                    return true;
                } else {
                    // Work to do! install Framework! nooo! ahem. Done in next panel.
                    return false;
                }
            } catch {
                return false;
            }

            List<string> SubKeyNamesThenClose(Microsoft.Win32.RegistryKey key) {
                using (key) return new List<string>(key.GetSubKeyNames());
            }
        }

        /// <summary>
        /// It checks the version of the Operating System avoiding identification of 
        /// incorrect names and backward compatibilities. 
        /// It catches the version first (more reliable), stores the result in the checks table.
        /// And catches the name of it. I'm not going to check it, so JIC.
        /// </summary>
        /// <returns>
        /// The name of the Operating System
        /// </returns>
        private string CheckOS() {
            using var os = new ManagementObjectSearcher("select * from win32_operatingsystem");
            using ManagementObjectCollection oses = os.Get();
            foreach (ManagementObject operationSystem in oses) {
                var version = new Version(operationSystem.GetPropertyValue("Version").ToString());

                // Examples: 6.0 gives VISTA, 6.1 gives WIN_7, 6.2 and 6.3 hit the default branch,
                // and 10.0 is forced to 2, which also lands on WIN_8_AND_UP.
                if (version.Major > 5) {
                    _checks[2] = true;
                    // Versions above 6.x (Windows 10 and later) belong to the newest group.
                    switch (version.Major > 6 ? 2 : version.Minor) {
                        case 0: {
                            theOS = Enum_OS.VISTA;
                            break;
                        }
                        case 1: {
                            theOS = Enum_OS.WIN_7;
                            break;
                        }
                        default: {
                            theOS = Enum_OS.WIN_8_AND_UP;
                            break;
                        }
                    }
                } else if (version.Major == 5 && version.Minor >= 1) {
                    // XP or Server 2003.
                    theOS = Enum_OS.XP;
                    _checks[2] = true;

                    isXP = true;
                } else {
                    // Versions below 5.1 leave the OS check false. EndCheck treats that as
                    // unsupported and hides Next.
                    _checks[2] = false;
                }

                // Only the first WMI result is used; the method returns from inside the loop.
                return operationSystem.GetPropertyValue("Caption").ToString();
            }

            // Reached only when WMI returns no objects. _checks[2] then keeps its prior value,
            // false on the first pass.
            return EvdeRex.InstallWizard.Strings.Strings.UNKNOWN;
        }

        /// <summary>
        /// It says me if the OS is Wow64-enabled...
        /// </summary>
        /// <returns>True if it IS.</returns>
        private static bool InternalCheckIsWow64() {
            // The native IsWow64Process call is only made on 5.1 and later. Older versions count
            // as not WOW64, so the OS is taken as 32-bit.
            if ((Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 1) ||
                Environment.OSVersion.Version.Major >= 6) {
                using (Process p = Process.GetCurrentProcess()) {
                    bool retVal;
                    // A failed native call is also treated as not WOW64.
                    if (!SafeNativeMethods.IsWow64Process(p.Handle, out retVal)) {
                        return false;
                    }
                    return retVal;
                }
            } else {
                return false;
            }
        }

        /// <summary>
        /// If the application has everything, makes the user clicks to continue.
        /// If not, makes the necessary changes. Changes the label message.
        /// </summary>
        /// <param name="sequencePosition">Currect panel</param>
        private void EndCheck(Enum_panelSequence sequencePosition) {
            if (sequencePosition == Enum_panelSequence.P2_CHECK_SYSTEM) {
                if (!_checks[2]) {
                    // OS incompatible!! Stop app!
                    lbl_checkResult.ForeColor = Color.Red;
                    lbl_checkResult.Text = string.Format(EvdeRex.InstallWizard.Strings.Strings.CANT_INSTALL, Application.ProductName.Replace("Wizard", ""));
                    butt_next.Visible = false;
                } else {
                    string description = string.Empty;
                    if (!_checks[0]) {
                        // Framework missing.
                        description += "\n    - Microsoft .Net Framework 4.0";
                    }
                    if (!_checks[1]) {
                        // com0com missing.
                        description += "\n    - Com0com virtual null modem cable driver";
                    }

                    // An empty description means the framework and the port pair were both found.
                    if (description != string.Empty) {
                        // Something missing, notify and click to continue things.
                        lbl_checkResult.Text = EvdeRex.InstallWizard.Strings.Strings.PART_MISSING + description + "\n\n" + EvdeRex.InstallWizard.Strings.Strings.INSTALL_NOW;
                        lbl_buttons.Text = EvdeRex.InstallWizard.Strings.Strings.NEXT_TO_CONTINUE;
                    } else {
                        // Nothing missing, notify and close.
                        lbl_checkResult.ForeColor = Color.Green;
                        lbl_checkResult.Text = string.Format(EvdeRex.InstallWizard.Strings.Strings.PERFECT_AFTER, Application.ProductName.Replace("Wizard", ""));
                        lbl_buttons.Text = EvdeRex.InstallWizard.Strings.Strings.CLICK_CLOSE;
                        butt_cancel.Text = EvdeRex.InstallWizard.Strings.Strings.CLOSE_LABEL;
                        butt_next.Visible = false;
                    }
                }
            }
        }
        #endregion

        #region Software installer
        /// <summary>
        /// Counts the number of virtual ports that Com0com has created.
        /// Useful to know if has been installed pre-configured or not.
        /// </summary>
        /// <returns>
        /// True if at least two virtual ports are present.
        /// </returns>
        private bool CheckSerialPorts() {
            using var m = new ManagementObjectSearcher("Select * from Win32_SerialPort");
            using ManagementObjectCollection ports = m.Get();
            int port_count = 0;
            var com0com_ports = new List<string>();
            foreach (ManagementObject obj in ports) {
                if (obj.GetPropertyValue("Name").ToString().ToUpper().Contains("COM0COM")) {
                    port_count++;
                    com0com_ports.Add(obj.GetPropertyValue("DeviceID").ToString());
                }
            }
            // Side effect: the port list label is rewritten on every call, including the repeat
            // call on the check panel.
            lbl_ports.Text = string.Join(" - ", com0com_ports.ToArray());


            // A null-modem pair has two ends, so a single matching port doesn't count as
            // installed.
            if (port_count >= 2) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With this method, I want to install the .net Framework 4.0 full setup, and Com0com setup, located in Resources.
        /// </summary>
        /// <param name="setup">
        /// What you want to install (.net (default), x64 or x86)
        /// </param>
        private void InstallSoftware(Enum_fileToSetup setup) {
            // Extract the 'what' resource in the temp folder.
            string setupFileToUse = CreateTempExeFromResource(setup);

            // Lets install things!

            if (installer != null) {
                // Unhooked before disposing, so a previous installer can't run ExitProcedure
                // against the panel the new install belongs to.
                installer.Exited -= installer_Exited;
                installer.Dispose();
                installer = null;
            }

            var installerStartInfo = new ProcessStartInfo();
            installer = new Process();

            switch (setup) {
                case Enum_fileToSetup.COM0COM_32:
                case Enum_fileToSetup.COM0COM_64:
                    // "/S" runs the com0com setup silently and "/q" does the same for the
                    // framework. Other setups get no arguments.
                    installerStartInfo.Arguments = "/S";
                    // These go only into the child's environment block, not into this process's
                    // own environment.
                    installerStartInfo.EnvironmentVariables["CNC_INSTALL_COMX_COMX_PORTS"] = "YES";
                    installerStartInfo.EnvironmentVariables["CNC_INSTALL_START_MENU_SHORTCUTS"] = "YES";
                    break;
            }

            // if FW, Install the framework.
            if (setup == Enum_fileToSetup.FRAMEWORK) {
                installerStartInfo.Arguments = "/q";
            }
            
            // ProcessStartInfo only passes EnvironmentVariables to the child when UseShellExecute
            // is false. With shell execute on, Start throws because of the variables set above.
            installerStartInfo.UseShellExecute = false;
            installerStartInfo.FileName = setupFileToUse;

            installer.Exited += installer_Exited;
            // Without this, Exited is never raised, and the install panel would keep Next hidden
            // forever.
            installer.EnableRaisingEvents = true;
            installer.StartInfo = installerStartInfo;
            installer.Start();
        }

        private void installer_Exited(object sender, EventArgs e) {
            // Exited fires on a worker thread, so Invoke moves ExitProcedure onto the UI thread
            // that owns the labels and buttons.
            Invoke(new ExitProcedureDelegate(ExitProcedure), null);
        }

        /// <summary>
        /// Page does this when installer process exits.
        /// </summary>
        private void ExitProcedure() {
            switch (actualPanel) {
                case Enum_panelSequence.P3_INSTALL_COM0COM:
                    lbl_workingsetup.Text = EvdeRex.InstallWizard.Strings.Strings.INSTALLED_VM;
                    // isXP is set only by CheckOS on the check panel, so XP users get the extra
                    // driver guide here.
                    if (isXP) {
                        lbl_workingsetup.Text += EvdeRex.InstallWizard.Strings.Strings.XP_DRIVER_GUIDE + EvdeRex.InstallWizard.Strings.Strings.WARNING_MESSAGE;
                    }
                    lbl_buttons.Text = EvdeRex.InstallWizard.Strings.Strings.NEXT_TO_CONTINUE;
                    break;
                case Enum_panelSequence.P3_INSTALL_FRAMEWORK:
                    lbl_workingsetup.Text = EvdeRex.InstallWizard.Strings.Strings.INSTALLED_FW;
                    lbl_buttons.Text = EvdeRex.InstallWizard.Strings.Strings.NEXT_TO_CONTINUE;
                    break;
            } 
            // Next comes back after either setup exits, so the user moves on manually.
            butt_next.Visible = true;
            progress_install.Visible = false;
        }
        #endregion

        #region Resources manager
        /// <summary>
        /// Exports the embedded resource to be able to launch the executable.
        /// </summary>
        /// <param name="setup">
        /// What will be exported.
        /// </param>
        /// <returns>
        /// The temp file full path
        /// </returns>
        private string CreateTempExeFromResource(Enum_fileToSetup setup) {
            // Every setup is written to the same fixed temp name, so each install overwrites the
            // file left by the previous one.
            string path = Path.GetTempPath() + TEMP_FILENAME;
            byte[] resource = null;

            switch (setup) {
                case Enum_fileToSetup.COM0COM_32:
                    resource = Properties.Resources.COM0COM_32;
                    break;
                case Enum_fileToSetup.COM0COM_64:
                    resource = Properties.Resources.COM0COM_64;
                    break;
                case Enum_fileToSetup.FRAMEWORK:
                    resource = Properties.Resources.dotNetFx40_Full_setup;
                    break;
            }

            // An empty resource yields an empty path instead of writing a zero-byte file.
            if (resource.Length != 0) {
                File.WriteAllBytes(path, resource);
                return path;
            }

            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Returns true if there are administrator rights. If not, false.
        /// </summary>
        public static bool IsAdministrator() {
            WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
            var windowsPrincipal = new WindowsPrincipal(windowsIdentity);
            return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        private void button_warningDemo_Click(object sender, EventArgs e) {
            // theOS comes from CheckOS; if that never matched, the enum's default value is passed.
            new WarningFormDemo(theOS).ShowDialog();
        }
    }
}
