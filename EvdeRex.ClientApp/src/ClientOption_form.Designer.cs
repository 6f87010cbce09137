using Talribex.T_Tools;
namespace EvdeRex.ClientApp
{
    partial class ClientOption_form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void combo_talribexInterfaceMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(combo_talribexInterfaceMode.SelectedIndex == 0)
            {
                combo_flowcontrol.SelectedIndex = 0;
                combo_databits.SelectedItem = 8;
                combo_parity.SelectedIndex = 0;
                combo_stopbit.SelectedItem = "One";
            }
            SetSerialMode();
        }

        private void SetSerialMode()
        {
            //druh pripojeni 
            int index = combo_talribexInterfaceMode.SelectedIndex;
            if (index == -1)
                index = 1;
            serialMode = (Core.GeneralSettings.Enum_InterfaceMode)index;

            switch (serialMode)
            {
                case Core.GeneralSettings.Enum_InterfaceMode.CAN:
                    combo_talribexInterfaceMode.Enabled = true;

                    combo_databits.Enabled = combo_flowcontrol.Enabled = combo_parity.Enabled = combo_stopbit.Enabled = false;
                    break;
                case Core.GeneralSettings.Enum_InterfaceMode.RS485:                
                case Core.GeneralSettings.Enum_InterfaceMode.RS232:
                    combo_talribexInterfaceMode.Enabled = true;

                    combo_databits.Enabled = combo_flowcontrol.Enabled = combo_parity.Enabled = combo_stopbit.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

                T_tools.Destroy(ref components);
            }

            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientOption_form));
            this.label_comPortmode = new System.Windows.Forms.Label();
            this.combo_portName = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.combo_IPList = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.combo_flowcontrol = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.combo_stopbit = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.combo_databits = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.combo_parity = new System.Windows.Forms.ComboBox();
            this.combo_portSpeed = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.combo_talribexInterfaceMode = new System.Windows.Forms.ComboBox();
            this.tb_pin = new Talribex.T_Controls.TextBoxWithRules();
            this.tb_clientID = new Talribex.T_Controls.TextBoxRestricted();
            this.button_close = new Talribex.T_Controls.T_Button();
            this.combo_writeTimeout = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_comPortmode
            // 
            resources.ApplyResources(this.label_comPortmode, "label_comPortmode");
            this.label_comPortmode.Name = "label_comPortmode";
            // 
            // combo_portName
            // 
            this.combo_portName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_portName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_portName, "combo_portName");
            this.combo_portName.ForeColor = System.Drawing.Color.Black;
            this.combo_portName.FormattingEnabled = true;
            this.combo_portName.Name = "combo_portName";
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
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // combo_IPList
            // 
            this.combo_IPList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_IPList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_IPList, "combo_IPList");
            this.combo_IPList.ForeColor = System.Drawing.Color.Black;
            this.combo_IPList.FormattingEnabled = true;
            this.combo_IPList.Name = "combo_IPList";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // combo_flowcontrol
            // 
            this.combo_flowcontrol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_flowcontrol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_flowcontrol, "combo_flowcontrol");
            this.combo_flowcontrol.ForeColor = System.Drawing.Color.Black;
            this.combo_flowcontrol.FormattingEnabled = true;
            this.combo_flowcontrol.Name = "combo_flowcontrol";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // combo_stopbit
            // 
            this.combo_stopbit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_stopbit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_stopbit, "combo_stopbit");
            this.combo_stopbit.ForeColor = System.Drawing.Color.Black;
            this.combo_stopbit.FormattingEnabled = true;
            this.combo_stopbit.Name = "combo_stopbit";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // combo_databits
            // 
            this.combo_databits.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_databits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_databits, "combo_databits");
            this.combo_databits.ForeColor = System.Drawing.Color.Black;
            this.combo_databits.FormattingEnabled = true;
            this.combo_databits.Name = "combo_databits";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // combo_parity
            // 
            this.combo_parity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_parity, "combo_parity");
            this.combo_parity.ForeColor = System.Drawing.Color.Black;
            this.combo_parity.FormattingEnabled = true;
            this.combo_parity.Name = "combo_parity";
            // 
            // combo_portSpeed
            // 
            this.combo_portSpeed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_portSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_portSpeed, "combo_portSpeed");
            this.combo_portSpeed.ForeColor = System.Drawing.Color.Black;
            this.combo_portSpeed.FormattingEnabled = true;
            this.combo_portSpeed.Name = "combo_portSpeed";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // combo_talribexInterfaceMode
            // 
            this.combo_talribexInterfaceMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_talribexInterfaceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_talribexInterfaceMode, "combo_talribexInterfaceMode");
            this.combo_talribexInterfaceMode.ForeColor = System.Drawing.Color.Black;
            this.combo_talribexInterfaceMode.FormattingEnabled = true;
            this.combo_talribexInterfaceMode.Name = "combo_talribexInterfaceMode";
            this.combo_talribexInterfaceMode.SelectedIndexChanged += new System.EventHandler(this.combo_talribexInterfaceMode_SelectedIndexChanged);
            // 
            // tb_pin
            // 
            this.tb_pin.AllowEmpty = false;
            this.tb_pin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_pin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_pin.CheckActive = true;
            this.tb_pin.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_pin.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_pin.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_pin.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_pin.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.tb_pin, "tb_pin");
            this.tb_pin.Name = "tb_pin";
            this.tb_pin.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_pin.NormalForeColor = System.Drawing.Color.Black;
            this.tb_pin.Reversed = false;
            this.tb_pin.ValidSet = "^([0-9]{4,8})$";
            // 
            // tb_clientID
            // 
            this.tb_clientID.AllowEmpty = false;
            this.tb_clientID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_clientID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_clientID.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_clientID.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_clientID.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_clientID.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_clientID.ForeColor = System.Drawing.Color.Black;
            this.tb_clientID.InvalidSet = "[^\\w]";
            resources.ApplyResources(this.tb_clientID, "tb_clientID");
            this.tb_clientID.Name = "tb_clientID";
            this.tb_clientID.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_clientID.NormalForeColor = System.Drawing.Color.Black;
            // 
            // button_close
            // 
            this.button_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.button_close.BlinkBackColor = System.Drawing.Color.Red;
            this.button_close.BlinkForeColor = System.Drawing.Color.Gray;
            this.button_close.Blinking = false;
            this.button_close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_close.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(31)))), ((int)(((byte)(50)))));
            this.button_close.DisabledForeColor = System.Drawing.Color.Gray;
            this.button_close.DisabledMessage = "";
            this.button_close.Duration = 500;
            resources.ApplyResources(this.button_close, "button_close");
            this.button_close.ForeColor = System.Drawing.Color.White;
            this.button_close.Name = "button_close";
            this.button_close.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.button_close.NormalForeColor = System.Drawing.Color.White;
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // combo_writeTimeout
            // 
            this.combo_writeTimeout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.combo_writeTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combo_writeTimeout, "combo_writeTimeout");
            this.combo_writeTimeout.ForeColor = System.Drawing.Color.Black;
            this.combo_writeTimeout.FormattingEnabled = true;
            this.combo_writeTimeout.Items.AddRange(new object[] {
            resources.GetString("combo_writeTimeout.Items"),
            resources.GetString("combo_writeTimeout.Items1"),
            resources.GetString("combo_writeTimeout.Items2"),
            resources.GetString("combo_writeTimeout.Items3"),
            resources.GetString("combo_writeTimeout.Items4"),
            resources.GetString("combo_writeTimeout.Items5")});
            this.combo_writeTimeout.Name = "combo_writeTimeout";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // ClientOption_form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.combo_writeTimeout);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.combo_talribexInterfaceMode);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.combo_flowcontrol);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tb_pin);
            this.Controls.Add(this.combo_stopbit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.combo_IPList);
            this.Controls.Add(this.combo_databits);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tb_clientID);
            this.Controls.Add(this.combo_parity);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.combo_portSpeed);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label_comPortmode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.combo_portName);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ClientOption_form";
            this.ShowIcon = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Talribex.T_Controls.T_Button button_close;
        private System.Windows.Forms.Label label_comPortmode;
        private System.Windows.Forms.ComboBox combo_portName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Talribex.T_Controls.TextBoxRestricted tb_clientID;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox combo_IPList;
        private System.Windows.Forms.Label label1;
        private Talribex.T_Controls.TextBoxWithRules tb_pin;
        private System.Windows.Forms.ComboBox combo_parity;
        private System.Windows.Forms.ComboBox combo_portSpeed;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox combo_flowcontrol;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox combo_stopbit;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox combo_databits;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox combo_talribexInterfaceMode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox combo_writeTimeout;
        private System.Windows.Forms.Label label13;
    }
}
