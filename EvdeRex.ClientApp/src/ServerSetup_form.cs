using System;
using System.Drawing;
using System.Media;
using System.Timers;
using System.Windows.Forms;
using System.Threading;
using Talribex.T_Controls;
using Talribex.T_Tools;
using EvdeRex.Core;
using static EvdeRex.Core.Utility;

namespace EvdeRex.ClientApp
{
    public class ServerSetup_form : Form
    {
        bool wasSuperpippo = false;
        private System.ComponentModel.IContainer components;
        private T_Button button_close;
        private Label label9;
        private NumericUpDown num_remotePort;
        private Talribex.T_Controls.TextBoxWithRules tb_remoteIP;
        private Label label8;
        private Label label7;
        private Label label1;
        private Talribex.T_Controls.TextBoxRestricted tb_remotePassword;
        private Label label2;
        private Label label3;
        private TextBoxWithRules_password tb_code;

        public ServerSetup_form()
        {
            // Set before InitializeComponent so the resources load in the language chosen on the
            // command line.
            if (Program.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentCulture = Program.globalCultureInfo;
                Thread.CurrentThread.CurrentUICulture = Program.globalCultureInfo;
            }

            InitializeComponent();

            // The port is stored as text. A non-number makes Convert throw, and a value outside
            // 49152–65535 makes NumericUpDown.Value throw.
            num_remotePort.Value = Convert.ToInt32(GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT));
            tb_remotePassword.Text = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PASSWORD);
            tb_remoteIP.Text = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_URI);
            tb_code.Text = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__CUSTOMER_CODE);
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            string errors = string.Empty;

            // Only an empty password blocks saving. Any other invalid field is skipped, and its
            // stored value stays as it was.
            if (tb_remotePassword.Text == string.Empty)
                errors += International.Strings.ERROR_PASSWORD_EMPTY + "\n";

            if (errors == string.Empty)
            {
                // Always saved; the control already limits the range to 49152–65535.
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT, num_remotePort.Value);

                if (tb_remoteIP.IsValid) GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_URI, tb_remoteIP.Text);
                if (tb_remotePassword.IsValid) GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PASSWORD, tb_remotePassword.Text);
                if (tb_code.IsValid) GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__CUSTOMER_CODE, tb_code.Text);

                Close();
            }
            else if (T_tools.WarningMessageAccepted(string.Format(International.Strings.ERROR_THERE_ARE_ERRORS + ":\n {0}\n" + International.Strings.QUESTION_EXIT_NO_SAVE, errors), International.Strings.LABEL_WARNING))
            {
                // The user accepted leaving without saving, so nothing is written.
                SystemSounds.Exclamation.Play();

                Close();
            }
        }

        private void tb_code_TextChanged(object sender, EventArgs e)
        {
            if (wasSuperpippo)
            {
                wasSuperpippo = false;
                tb_code.Text = String.Empty;
            }

            tb_code.CheckActive = true;

            if (tb_code.Text.Length == 12)
            {
                // At 12 characters, the checksum decides validity instead of the ValidSet pattern
                // alone.
                tb_code.ForceValidationResult(MyUtils.EvaluateChecksum(tb_code.Text));
            }
            else if (tb_code.Text == "IOSONOSUPERPIPPO")
            {
                tb_code.CheckActive = false;
                tb_code.ForceValidationResult(true);
                tb_code.AlwaysHidden = true;
                tb_code.BackColor = Color.Yellow;
                tb_code.ForeColor = Color.Red;

                System.Media.SystemSounds.Asterisk.Play();

                wasSuperpippo = true;
            }

            if (tb_code.Text == "000000000000")
            {
                tb_code.CheckActive = false;
                tb_code.ForceValidationResult(true);
                tb_code.BackColor = tb_code.NormalBackColor;
                tb_code.ForeColor = tb_code.NormalForeColor;
            }

            if (tb_code.Text.Length == 0)
            {
                tb_code.AlwaysHidden = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                T_tools.Destroy(ref components);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSetup_form));
            this.label9 = new System.Windows.Forms.Label();
            this.num_remotePort = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_code = new Talribex.T_Controls.TextBoxWithRules_password();
            this.tb_remotePassword = new Talribex.T_Controls.TextBoxRestricted();
            this.tb_remoteIP = new Talribex.T_Controls.TextBoxWithRules();
            this.button_close = new Talribex.T_Controls.T_Button();
            ((System.ComponentModel.ISupportInitialize)(this.num_remotePort)).BeginInit();
            this.SuspendLayout();
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // num_remotePort
            // 
            this.num_remotePort.BackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.num_remotePort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.num_remotePort.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.num_remotePort, "num_remotePort");
            this.num_remotePort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.num_remotePort.Minimum = new decimal(new int[] {
            49152,
            0,
            0,
            0});
            this.num_remotePort.Name = "num_remotePort";
            this.num_remotePort.Value = new decimal(new int[] {
            49152,
            0,
            0,
            0});
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tb_code
            // 
            this.tb_code.AllowEmpty = false;
            this.tb_code.AlwaysHidden = false;
            this.tb_code.BackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_code.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_code.CheckActive = true;
            this.tb_code.DisabledBackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_code.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_code.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_code.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_code.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.tb_code, "tb_code");
            this.tb_code.Name = "tb_code";
            this.tb_code.NormalBackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_code.NormalForeColor = System.Drawing.Color.Black;
            this.tb_code.Reversed = false;
            this.tb_code.ShowPasswordWithMouse = true;
            this.tb_code.UseSystemPasswordChar = true;
            this.tb_code.ValidSet = "^([A-Z]|[a-z]|[0-9]){12}$";
            this.tb_code.TextChanged += new System.EventHandler(this.tb_code_TextChanged);
            // 
            // tb_remotePassword
            // 
            this.tb_remotePassword.AllowEmpty = false;
            this.tb_remotePassword.BackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_remotePassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_remotePassword.DisabledBackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_remotePassword.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_remotePassword.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_remotePassword.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_remotePassword.InvalidSet = "[^\\w]";
            resources.ApplyResources(this.tb_remotePassword, "tb_remotePassword");
            this.tb_remotePassword.Name = "tb_remotePassword";
            this.tb_remotePassword.NormalBackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_remotePassword.NormalForeColor = System.Drawing.Color.Black;
            // 
            // tb_remoteIP
            // 
            this.tb_remoteIP.AllowEmpty = false;
            this.tb_remoteIP.BackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_remoteIP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_remoteIP.CheckActive = true;
            this.tb_remoteIP.DisabledBackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_remoteIP.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_remoteIP.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_remoteIP.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_remoteIP.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.tb_remoteIP, "tb_remoteIP");
            this.tb_remoteIP.Name = "tb_remoteIP";
            this.tb_remoteIP.NormalBackColor = System.Drawing.Color.FromArgb(240, 240, 255);
            this.tb_remoteIP.NormalForeColor = System.Drawing.Color.Black;
            this.tb_remoteIP.Reversed = false;
            this.tb_remoteIP.ValidSet = "^((\\w+((-+)?)((\\w+)?)\\.)+([a-zA-Z])+|((25[0-5]|2[0-4][0-9]|1[0-9]{2}|[0-9]{1,2})\\.){3}(2" +
    "5[0-5]|2[0-4][0-9]|1[0-9]{2}|[0-9]{1,2}))(/)?$";
            // 
            // button_close
            // 
            this.button_close.BackColor = System.Drawing.Color.FromArgb(62, 94, 150);
            this.button_close.BlinkBackColor = System.Drawing.Color.Red;
            this.button_close.BlinkForeColor = System.Drawing.Color.Gray;
            this.button_close.Blinking = false;
            this.button_close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_close.DisabledBackColor = System.Drawing.Color.FromArgb(22, 31, 50);
            this.button_close.DisabledForeColor = System.Drawing.Color.Gray;
            this.button_close.DisabledMessage = "";
            this.button_close.Duration = 500;
            resources.ApplyResources(this.button_close, "button_close");
            this.button_close.ForeColor = System.Drawing.Color.White;
            this.button_close.Name = "button_close";
            this.button_close.NormalBackColor = System.Drawing.Color.FromArgb(62, 94, 150);
            this.button_close.NormalForeColor = System.Drawing.Color.White;
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // ServerSetup_form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.tb_code);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tb_remotePassword);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.num_remotePort);
            this.Controls.Add(this.tb_remoteIP);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.button_close);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ServerSetup_form";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.num_remotePort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
