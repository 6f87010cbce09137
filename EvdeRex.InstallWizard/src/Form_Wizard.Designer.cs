using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace EvdeRex.InstallWizard {
    partial class Form_Wizard {
        /// <summary>
        /// Gets the component container
        /// </summary>
        private IContainer components;

        /// <summary>
        ///  Disposes resources
        /// </summary>
        /// <param name="disposing">true if resources has to be disposed</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            // ReSharper disable once RedundantBaseQualifier
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Wizard));
            this.panel_1_intro = new System.Windows.Forms.Panel();
            this.lbl_intro = new System.Windows.Forms.Label();
            this.lbl_presentation = new System.Windows.Forms.Label();
            this.progress_install = new System.Windows.Forms.ProgressBar();
            this.panel_2_check = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.lbl_ports = new System.Windows.Forms.Label();
            this.lbl_checkResult = new System.Windows.Forms.Label();
            this.lbl_com0com = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lbl_osVersionBits = new System.Windows.Forms.Label();
            this.lbl_osVersion = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbl_frameworkResult = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.butt_cancel = new System.Windows.Forms.Button();
            this.butt_next = new System.Windows.Forms.Button();
            this.panel_3_install = new System.Windows.Forms.Panel();
            this.button_warningDemo = new System.Windows.Forms.Button();
            this.lbl_workingsetup = new System.Windows.Forms.Label();
            this.lbl_install_intro = new System.Windows.Forms.Label();
            this.eventLog1 = new System.Diagnostics.EventLog();
            this.lbl_buttons = new System.Windows.Forms.Label();
            this.panel_administrative = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lbl_warningReboot = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel_1_intro.SuspendLayout();
            this.panel_2_check.SuspendLayout();
            this.panel_3_install.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            this.panel_administrative.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_1_intro
            // 
            resources.ApplyResources(this.panel_1_intro, "panel_1_intro");
            this.panel_1_intro.Controls.Add(this.lbl_intro);
            this.panel_1_intro.Controls.Add(this.lbl_presentation);
            this.panel_1_intro.ForeColor = System.Drawing.Color.Black;
            this.panel_1_intro.Name = "panel_1_intro";
            // 
            // lbl_intro
            // 
            resources.ApplyResources(this.lbl_intro, "lbl_intro");
            this.lbl_intro.Name = "lbl_intro";
            // 
            // lbl_presentation
            // 
            resources.ApplyResources(this.lbl_presentation, "lbl_presentation");
            this.lbl_presentation.Name = "lbl_presentation";
            // 
            // progress_install
            // 
            resources.ApplyResources(this.progress_install, "progress_install");
            this.progress_install.Name = "progress_install";
            this.progress_install.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // panel_2_check
            // 
            resources.ApplyResources(this.panel_2_check, "panel_2_check");
            this.panel_2_check.Controls.Add(this.label10);
            this.panel_2_check.Controls.Add(this.lbl_ports);
            this.panel_2_check.Controls.Add(this.lbl_checkResult);
            this.panel_2_check.Controls.Add(this.lbl_com0com);
            this.panel_2_check.Controls.Add(this.label7);
            this.panel_2_check.Controls.Add(this.lbl_osVersionBits);
            this.panel_2_check.Controls.Add(this.lbl_osVersion);
            this.panel_2_check.Controls.Add(this.label4);
            this.panel_2_check.Controls.Add(this.label5);
            this.panel_2_check.Controls.Add(this.lbl_frameworkResult);
            this.panel_2_check.Controls.Add(this.label3);
            this.panel_2_check.Controls.Add(this.label2);
            this.panel_2_check.ForeColor = System.Drawing.Color.Black;
            this.panel_2_check.Name = "panel_2_check";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // lbl_ports
            // 
            resources.ApplyResources(this.lbl_ports, "lbl_ports");
            this.lbl_ports.Name = "lbl_ports";
            // 
            // lbl_checkResult
            // 
            resources.ApplyResources(this.lbl_checkResult, "lbl_checkResult");
            this.lbl_checkResult.Name = "lbl_checkResult";
            // 
            // lbl_com0com
            // 
            resources.ApplyResources(this.lbl_com0com, "lbl_com0com");
            this.lbl_com0com.Name = "lbl_com0com";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lbl_osVersionBits
            // 
            resources.ApplyResources(this.lbl_osVersionBits, "lbl_osVersionBits");
            this.lbl_osVersionBits.Name = "lbl_osVersionBits";
            // 
            // lbl_osVersion
            // 
            resources.ApplyResources(this.lbl_osVersion, "lbl_osVersion");
            this.lbl_osVersion.Name = "lbl_osVersion";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lbl_frameworkResult
            // 
            resources.ApplyResources(this.lbl_frameworkResult, "lbl_frameworkResult");
            this.lbl_frameworkResult.Name = "lbl_frameworkResult";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // butt_cancel
            // 
            resources.ApplyResources(this.butt_cancel, "butt_cancel");
            this.butt_cancel.Name = "butt_cancel";
            this.butt_cancel.UseVisualStyleBackColor = true;
            this.butt_cancel.Click += new System.EventHandler(this.butt_cancel_Click);
            // 
            // butt_next
            // 
            resources.ApplyResources(this.butt_next, "butt_next");
            this.butt_next.Name = "butt_next";
            this.butt_next.UseVisualStyleBackColor = true;
            this.butt_next.Click += new System.EventHandler(this.butt_panel_next_Click);
            // 
            // panel_3_install
            // 
            resources.ApplyResources(this.panel_3_install, "panel_3_install");
            this.panel_3_install.Controls.Add(this.progress_install);
            this.panel_3_install.Controls.Add(this.button_warningDemo);
            this.panel_3_install.Controls.Add(this.lbl_workingsetup);
            this.panel_3_install.Controls.Add(this.lbl_install_intro);
            this.panel_3_install.ForeColor = System.Drawing.Color.Black;
            this.panel_3_install.Name = "panel_3_install";
            // 
            // button_warningDemo
            // 
            resources.ApplyResources(this.button_warningDemo, "button_warningDemo");
            this.button_warningDemo.Name = "button_warningDemo";
            this.button_warningDemo.UseVisualStyleBackColor = true;
            this.button_warningDemo.Click += new System.EventHandler(this.button_warningDemo_Click);
            // 
            // lbl_workingsetup
            // 
            resources.ApplyResources(this.lbl_workingsetup, "lbl_workingsetup");
            this.lbl_workingsetup.Name = "lbl_workingsetup";
            // 
            // lbl_install_intro
            // 
            resources.ApplyResources(this.lbl_install_intro, "lbl_install_intro");
            this.lbl_install_intro.Name = "lbl_install_intro";
            // 
            // eventLog1
            // 
            this.eventLog1.SynchronizingObject = this;
            // 
            // lbl_buttons
            // 
            resources.ApplyResources(this.lbl_buttons, "lbl_buttons");
            this.lbl_buttons.ForeColor = System.Drawing.Color.Black;
            this.lbl_buttons.Name = "lbl_buttons";
            // 
            // panel_administrative
            // 
            resources.ApplyResources(this.panel_administrative, "panel_administrative");
            this.panel_administrative.Controls.Add(this.label6);
            this.panel_administrative.Controls.Add(this.label8);
            this.panel_administrative.Name = "panel_administrative";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Maroon;
            this.label6.Name = "label6";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Maroon;
            this.label8.Name = "label8";
            // 
            // lbl_warningReboot
            // 
            resources.ApplyResources(this.lbl_warningReboot, "lbl_warningReboot");
            this.lbl_warningReboot.ForeColor = System.Drawing.Color.Maroon;
            this.lbl_warningReboot.Name = "lbl_warningReboot";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = global::EvdeRex.InstallWizard.Properties.Resources.LOGO;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.Controls.Add(this.lbl_warningReboot);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbl_buttons);
            this.Controls.Add(this.panel_3_install);
            this.Controls.Add(this.butt_cancel);
            this.Controls.Add(this.panel_2_check);
            this.Controls.Add(this.panel_administrative);
            this.Controls.Add(this.panel_1_intro);
            this.Controls.Add(this.butt_next);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "Form_Wizard";
            this.panel_1_intro.ResumeLayout(false);
            this.panel_1_intro.PerformLayout();
            this.panel_2_check.ResumeLayout(false);
            this.panel_2_check.PerformLayout();
            this.panel_3_install.ResumeLayout(false);
            this.panel_3_install.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
            this.panel_administrative.ResumeLayout(false);
            this.panel_administrative.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Panel panel_1_intro;
        private Label lbl_presentation;
        private Panel panel_2_check;
        private Button butt_cancel;
        private Button butt_next;
        private Label label2;
        private Label lbl_frameworkResult;
        private Label label3;
        private Label lbl_osVersion;
        private Label label5;
        private Label lbl_osVersionBits;
        private Label label4;
        private Label lbl_com0com;
        private Label label7;
        private Label lbl_checkResult;
        private Label lbl_intro;
        private Panel panel_3_install;
        private Label lbl_install_intro;
        private Label lbl_workingsetup;
        private EventLog eventLog1;
        private Label lbl_buttons;
        private Panel panel_administrative;
        private Label label6;
        private Label label8;
        private Label label10;
        private Label lbl_ports;
        private PictureBox pictureBox1;
        private Label lbl_warningReboot;
        private Button button_warningDemo;
        private ProgressBar progress_install;
    }
}
