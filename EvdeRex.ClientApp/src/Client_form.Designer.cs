namespace EvdeRex.ClientApp
{
    public sealed partial class Client_form : Talribex.T_Controls.Form_MDI_childSpecial
    {
        private System.Windows.Forms.BindingSource plantsBindingSource;
        private Talribex.T_Controls.TextBoxRestricted tb_phoneNumber;
        private System.Windows.Forms.TextBox tb_name;
        private System.Windows.Forms.TextBox tb_note;                
        private System.Windows.Forms.DataGridView plantsDataGridView;
        private System.Windows.Forms.GroupBox groupBox_connection;

        private System.Windows.Forms.RadioButton radio_answer;
        private System.Windows.Forms.RadioButton radio_speaker;
        private System.Windows.Forms.RadioButton radio_listener;
        private System.Windows.Forms.RadioButton radio_bus;
        private System.Windows.Forms.RadioButton radio_p2p;
        private System.Windows.Forms.RadioButton radio_bridged;
        private System.Windows.Forms.MenuStrip menu_strip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serverOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clientOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon notify_icon;
        private System.Windows.Forms.ContextMenuStrip contextMenu_notifyIcon;
        private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;

        private Talribex.T_Controls.T_Button Button_connect;
        private Talribex.T_Controls.TextBoxRestricted tb_numToCall;
        private System.Windows.Forms.Label label_PhoneNumber;
        private Talribex.T_Controls.StepLabel steplabel_status;        
        private System.Windows.Forms.PictureBox button_newPlant;
        private System.Windows.Forms.PictureBox button_removePlant;
        private System.Windows.Forms.PictureBox button_savePlants;

        private System.Windows.Forms.RadioButton radio_TCPdirect_in;
        private System.Windows.Forms.ToolStripMenuItem modifyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem clearAllItemsToolStripMenuItem;
        private Talribex.T_Controls.TextBoxWithRules tb_pin;
        private System.Windows.Forms.Label label_pin;
        private Talribex.T_Controls.TextBoxWithRules tb_remotePassword;
        private System.Windows.Forms.ToolStripMenuItem softwareUpdateToolStripMenuItem;        
        private System.Windows.Forms.NumericUpDown num_remotePort;
        private System.Windows.Forms.TextBox tb_remoteHost;
        private System.Windows.Forms.RadioButton radio_TCPdirect_out;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.TextBox tb_deviceExpiryInfo;
        private System.Windows.Forms.TextBox tb_customerNameInfo;
        private System.Windows.Forms.TextBox tb_deviceType;
        private System.Windows.Forms.ToolStripMenuItem serverTestToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox_PB;
        private System.Windows.Forms.ProgressBar pb_update;
        private System.Windows.Forms.TextBox debug_tb_attemptNo;
        private System.Windows.Forms.TextBox debug_tb_attemptTimeout;
        private System.Windows.Forms.Label debug_label_attempt;
        private System.Windows.Forms.Label debug_label_attempt_no;
        private System.Windows.Forms.Label debug_label_attempt_time;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectionSpeedToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox_counter;
        private System.Windows.Forms.TextBox tb_send_speed;
        private System.Windows.Forms.TextBox tb_data_rec;
        private System.Windows.Forms.TextBox tb_data_sent;
        private System.Windows.Forms.TextBox tb_rec_speed;
        private ArchiveDataSet archiveDataSet;
        private System.Windows.Forms.ToolStripMenuItem resetSpeedCountersToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn plantIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn phoneNumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn noteDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pinDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripMenuItem exportDataToolStripMenuItem;
        private System.Windows.Forms.Label label_remote;
        private System.Windows.Forms.PictureBox infoPicture;
        private System.Windows.Forms.ToolStripMenuItem configureRemoteDeviceToolStripMenuItem;
        private System.Windows.Forms.PictureBox pict_sw_logo;

        public bool IsRemoteControlled
        {
            get { return remoteControl != null && remoteControl.IsAuthenticated; }            
        }

        public bool IsRemoteConnected
        {
            get { return remoteControl != null && remoteControl.IsTCPConnected; }
        }

        private void toolStripMenuItem1_Click(object sender, System.EventArgs e)
        {

        }

        public bool NoPopUpOnGui
        {
            get { return remoteControl != null && remoteControl.NoPopUpOnGui; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                Talribex.T_Tools.T_tools.Destroy(ref remoteControl);
                Talribex.T_Tools.T_tools.Destroy(ref updater);
                Talribex.T_Tools.T_tools.Destroy(ref connection_serialPort);
                Talribex.T_Tools.T_tools.Destroy(ref connection_tcp);
                Talribex.T_Tools.T_tools.Destroy(ref components);
                Talribex.T_Tools.T_tools.Destroy(ref disclaimer);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label phoneNumberLabel1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Client_form));
            System.Windows.Forms.Label nameLabel1;
            System.Windows.Forms.Label noteLabel1;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Label label10;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.debug_label_attempt = new System.Windows.Forms.Label();
            this.debug_label_attempt_no = new System.Windows.Forms.Label();
            this.debug_label_attempt_time = new System.Windows.Forms.Label();
            this.tb_name = new System.Windows.Forms.TextBox();
            this.plantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.archiveDataSet = new ArchiveDataSet();
            this.tb_note = new System.Windows.Forms.TextBox();
            this.plantsDataGridView = new System.Windows.Forms.DataGridView();
            this.plantIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.phoneNumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.noteDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pinDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox_connection = new System.Windows.Forms.GroupBox();
            this.label_pin = new System.Windows.Forms.Label();
            this.tb_remotePassword = new Talribex.T_Controls.TextBoxWithRules();
            this.radio_answer = new System.Windows.Forms.RadioButton();
            this.label_PhoneNumber = new System.Windows.Forms.Label();
            this.radio_bridged = new System.Windows.Forms.RadioButton();
            this.tb_numToCall = new Talribex.T_Controls.TextBoxRestricted();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tb_remoteHost = new System.Windows.Forms.TextBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.num_remotePort = new System.Windows.Forms.NumericUpDown();
            this.radio_TCPdirect_out = new System.Windows.Forms.RadioButton();
            this.radio_TCPdirect_in = new System.Windows.Forms.RadioButton();
            this.radio_p2p = new System.Windows.Forms.RadioButton();
            this.radio_speaker = new System.Windows.Forms.RadioButton();
            this.radio_bus = new System.Windows.Forms.RadioButton();
            this.radio_listener = new System.Windows.Forms.RadioButton();
            this.menu_strip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureRemoteDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectionSpeedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetSpeedCountersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serverOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serverTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notify_icon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenu_notifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tb_pin = new Talribex.T_Controls.TextBoxWithRules();
            this.tb_phoneNumber = new Talribex.T_Controls.TextBoxRestricted();
            this.steplabel_status = new Talribex.T_Controls.StepLabel();
            this.Button_connect = new Talribex.T_Controls.T_Button();
            this.tb_deviceExpiryInfo = new System.Windows.Forms.TextBox();
            this.tb_customerNameInfo = new System.Windows.Forms.TextBox();
            this.tb_deviceType = new System.Windows.Forms.TextBox();
            this.groupBox_PB = new System.Windows.Forms.GroupBox();
            this.button_savePlants = new System.Windows.Forms.PictureBox();
            this.groupBox_counter = new System.Windows.Forms.GroupBox();
            this.tb_send_speed = new System.Windows.Forms.TextBox();
            this.tb_data_rec = new System.Windows.Forms.TextBox();
            this.tb_data_sent = new System.Windows.Forms.TextBox();
            this.tb_rec_speed = new System.Windows.Forms.TextBox();
            this.button_removePlant = new System.Windows.Forms.PictureBox();
            this.button_newPlant = new System.Windows.Forms.PictureBox();
            this.pb_update = new System.Windows.Forms.ProgressBar();
            this.debug_tb_attemptNo = new System.Windows.Forms.TextBox();
            this.debug_tb_attemptTimeout = new System.Windows.Forms.TextBox();
            this.label_remote = new System.Windows.Forms.Label();
            this.infoPicture = new System.Windows.Forms.PictureBox();
            this.pict_sw_logo = new System.Windows.Forms.PictureBox();
            phoneNumberLabel1 = new System.Windows.Forms.Label();
            nameLabel1 = new System.Windows.Forms.Label();
            noteLabel1 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.plantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.archiveDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plantsDataGridView)).BeginInit();
            this.groupBox_connection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_remotePort)).BeginInit();
            this.menu_strip.SuspendLayout();
            this.contextMenu_notifyIcon.SuspendLayout();
            this.groupBox_PB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.button_savePlants)).BeginInit();
            this.groupBox_counter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.button_removePlant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_newPlant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_sw_logo)).BeginInit();
            this.SuspendLayout();
            // 
            // phoneNumberLabel1
            // 
            resources.ApplyResources(phoneNumberLabel1, "phoneNumberLabel1");
            phoneNumberLabel1.Name = "phoneNumberLabel1";
            // 
            // nameLabel1
            // 
            resources.ApplyResources(nameLabel1, "nameLabel1");
            nameLabel1.Name = "nameLabel1";
            // 
            // noteLabel1
            // 
            resources.ApplyResources(noteLabel1, "noteLabel1");
            noteLabel1.Name = "noteLabel1";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Name = "label5";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.BackColor = System.Drawing.Color.Transparent;
            label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.BackColor = System.Drawing.Color.Transparent;
            label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.BackColor = System.Drawing.Color.Transparent;
            label10.Name = "label10";
            // 
            // debug_label_attempt
            // 
            resources.ApplyResources(this.debug_label_attempt, "debug_label_attempt");
            this.debug_label_attempt.BackColor = System.Drawing.Color.Transparent;
            this.debug_label_attempt.ForeColor = System.Drawing.Color.Red;
            this.debug_label_attempt.Name = "debug_label_attempt";
            // 
            // debug_label_attempt_no
            // 
            resources.ApplyResources(this.debug_label_attempt_no, "debug_label_attempt_no");
            this.debug_label_attempt_no.BackColor = System.Drawing.Color.Transparent;
            this.debug_label_attempt_no.ForeColor = System.Drawing.Color.Red;
            this.debug_label_attempt_no.Name = "debug_label_attempt_no";
            // 
            // debug_label_attempt_time
            // 
            resources.ApplyResources(this.debug_label_attempt_time, "debug_label_attempt_time");
            this.debug_label_attempt_time.BackColor = System.Drawing.Color.Transparent;
            this.debug_label_attempt_time.ForeColor = System.Drawing.Color.Red;
            this.debug_label_attempt_time.Name = "debug_label_attempt_time";
            // 
            // tb_name
            // 
            resources.ApplyResources(this.tb_name, "tb_name");
            this.tb_name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_name.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.plantsBindingSource, "Name", true));
            this.tb_name.ForeColor = System.Drawing.Color.Black;
            this.tb_name.Name = "tb_name";
            // 
            // plantsBindingSource
            // 
            this.plantsBindingSource.DataMember = "Plants";
            this.plantsBindingSource.DataSource = this.archiveDataSet;
            // 
            // archiveDataSet
            // 
            this.archiveDataSet.DataSetName = "ArchiveDataSet";
            this.archiveDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // tb_note
            // 
            resources.ApplyResources(this.tb_note, "tb_note");
            this.tb_note.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_note.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_note.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.plantsBindingSource, "Note", true));
            this.tb_note.ForeColor = System.Drawing.Color.Black;
            this.tb_note.Name = "tb_note";
            // 
            // plantsDataGridView
            // 
            resources.ApplyResources(this.plantsDataGridView, "plantsDataGridView");
            this.plantsDataGridView.AllowUserToAddRows = false;
            this.plantsDataGridView.AllowUserToDeleteRows = false;
            this.plantsDataGridView.AllowUserToOrderColumns = true;
            this.plantsDataGridView.AllowUserToResizeRows = false;
            this.plantsDataGridView.AutoGenerateColumns = false;
            this.plantsDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(255)))));
            this.plantsDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.SkyBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.plantsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.plantsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.plantsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.plantIDDataGridViewTextBoxColumn,
            this.phoneNumberDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.noteDataGridViewTextBoxColumn,
            this.pinDataGridViewTextBoxColumn});
            this.plantsDataGridView.DataSource = this.plantsBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.SkyBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.plantsDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.plantsDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.plantsDataGridView.GridColor = System.Drawing.Color.Silver;
            this.plantsDataGridView.MultiSelect = false;
            this.plantsDataGridView.Name = "plantsDataGridView";
            this.plantsDataGridView.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.SkyBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.plantsDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.plantsDataGridView.RowHeadersVisible = false;
            this.plantsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.plantsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.plantsDataGridView.ShowEditingIcon = false;
            this.plantsDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.plantsDataGridView_RowsAdded);
            this.plantsDataGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.plantsDataGridView_RowsRemoved);
            this.plantsDataGridView.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.plantsDataGridView_RowStateChanged);
            this.plantsDataGridView.Click += new System.EventHandler(this.plantsDataGridView_Click);
            // 
            // plantIDDataGridViewTextBoxColumn
            // 
            this.plantIDDataGridViewTextBoxColumn.DataPropertyName = "PlantID";
            resources.ApplyResources(this.plantIDDataGridViewTextBoxColumn, "plantIDDataGridViewTextBoxColumn");
            this.plantIDDataGridViewTextBoxColumn.Name = "plantIDDataGridViewTextBoxColumn";
            this.plantIDDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // phoneNumberDataGridViewTextBoxColumn
            // 
            this.phoneNumberDataGridViewTextBoxColumn.DataPropertyName = "PhoneNumber";
            resources.ApplyResources(this.phoneNumberDataGridViewTextBoxColumn, "phoneNumberDataGridViewTextBoxColumn");
            this.phoneNumberDataGridViewTextBoxColumn.Name = "phoneNumberDataGridViewTextBoxColumn";
            this.phoneNumberDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // noteDataGridViewTextBoxColumn
            // 
            this.noteDataGridViewTextBoxColumn.DataPropertyName = "Note";
            resources.ApplyResources(this.noteDataGridViewTextBoxColumn, "noteDataGridViewTextBoxColumn");
            this.noteDataGridViewTextBoxColumn.Name = "noteDataGridViewTextBoxColumn";
            this.noteDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // pinDataGridViewTextBoxColumn
            // 
            this.pinDataGridViewTextBoxColumn.DataPropertyName = "Pin";
            resources.ApplyResources(this.pinDataGridViewTextBoxColumn, "pinDataGridViewTextBoxColumn");
            this.pinDataGridViewTextBoxColumn.Name = "pinDataGridViewTextBoxColumn";
            this.pinDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // groupBox_connection
            // 
            resources.ApplyResources(this.groupBox_connection, "groupBox_connection");
            this.groupBox_connection.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_connection.Controls.Add(this.label_pin);
            this.groupBox_connection.Controls.Add(this.tb_remotePassword);
            this.groupBox_connection.Controls.Add(this.radio_answer);
            this.groupBox_connection.Controls.Add(this.label_PhoneNumber);
            this.groupBox_connection.Controls.Add(this.radio_bridged);
            this.groupBox_connection.Controls.Add(this.tb_numToCall);
            this.groupBox_connection.Name = "groupBox_connection";
            this.groupBox_connection.TabStop = false;
            // 
            // label_pin
            // 
            resources.ApplyResources(this.label_pin, "label_pin");
            this.label_pin.Name = "label_pin";
            // 
            // tb_remotePassword
            // 
            resources.ApplyResources(this.tb_remotePassword, "tb_remotePassword");
            this.tb_remotePassword.AllowEmpty = false;
            this.tb_remotePassword.BackColor = System.Drawing.Color.NavajoWhite;
            this.tb_remotePassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_remotePassword.CheckActive = true;
            this.tb_remotePassword.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_remotePassword.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_remotePassword.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_remotePassword.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_remotePassword.ForeColor = System.Drawing.Color.Red;
            this.tb_remotePassword.Name = "tb_remotePassword";
            this.tb_remotePassword.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_remotePassword.NormalForeColor = System.Drawing.Color.Black;
            this.tb_remotePassword.Reversed = false;
            this.tb_remotePassword.ValidSet = "^([0-9]{4,8})$";
            // 
            // radio_answer
            // 
            resources.ApplyResources(this.radio_answer, "radio_answer");
            this.radio_answer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.radio_answer.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.radio_answer.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.radio_answer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SkyBlue;
            this.radio_answer.ForeColor = System.Drawing.Color.White;
            this.radio_answer.Name = "radio_answer";
            this.radio_answer.TabStop = true;
            this.radio_answer.Tag = "CALLED";
            this.radio_answer.UseVisualStyleBackColor = false;
            this.radio_answer.CheckedChanged += new System.EventHandler(this.radio_bridged_CheckedChanged);
            // 
            // label_PhoneNumber
            // 
            resources.ApplyResources(this.label_PhoneNumber, "label_PhoneNumber");
            this.label_PhoneNumber.Name = "label_PhoneNumber";
            // 
            // radio_bridged
            // 
            resources.ApplyResources(this.radio_bridged, "radio_bridged");
            this.radio_bridged.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.radio_bridged.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.radio_bridged.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.radio_bridged.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SkyBlue;
            this.radio_bridged.ForeColor = System.Drawing.Color.White;
            this.radio_bridged.Name = "radio_bridged";
            this.radio_bridged.TabStop = true;
            this.radio_bridged.Tag = "PHONE";
            this.radio_bridged.UseVisualStyleBackColor = false;
            this.radio_bridged.CheckedChanged += new System.EventHandler(this.radio_bridged_CheckedChanged);
            // 
            // tb_numToCall
            // 
            resources.ApplyResources(this.tb_numToCall, "tb_numToCall");
            this.tb_numToCall.AllowEmpty = false;
            this.tb_numToCall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_numToCall.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_numToCall.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_numToCall.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_numToCall.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_numToCall.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_numToCall.InvalidSet = "[^\\w]";
            this.tb_numToCall.Name = "tb_numToCall";
            this.tb_numToCall.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_numToCall.NormalForeColor = System.Drawing.Color.Black;
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.ForeColor = System.Drawing.Color.Black;
            this.textBox1.Name = "textBox1";
            // 
            // tb_remoteHost
            // 
            resources.ApplyResources(this.tb_remoteHost, "tb_remoteHost");
            this.tb_remoteHost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_remoteHost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_remoteHost.ForeColor = System.Drawing.Color.Black;
            this.tb_remoteHost.Name = "tb_remoteHost";
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.numericUpDown1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDown1.ForeColor = System.Drawing.Color.Black;
            this.numericUpDown1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            49152,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Value = new decimal(new int[] {
            49152,
            0,
            0,
            0});
            // 
            // num_remotePort
            // 
            resources.ApplyResources(this.num_remotePort, "num_remotePort");
            this.num_remotePort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.num_remotePort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.num_remotePort.ForeColor = System.Drawing.Color.Black;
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
            // radio_TCPdirect_out
            // 
            resources.ApplyResources(this.radio_TCPdirect_out, "radio_TCPdirect_out");
            this.radio_TCPdirect_out.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.radio_TCPdirect_out.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.radio_TCPdirect_out.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.radio_TCPdirect_out.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SkyBlue;
            this.radio_TCPdirect_out.ForeColor = System.Drawing.Color.White;
            this.radio_TCPdirect_out.Name = "radio_TCPdirect_out";
            this.radio_TCPdirect_out.TabStop = true;
            this.radio_TCPdirect_out.Tag = "TCP_OUT";
            this.radio_TCPdirect_out.UseVisualStyleBackColor = false;
            this.radio_TCPdirect_out.CheckedChanged += new System.EventHandler(this.radio_bridged_CheckedChanged);
            // 
            // radio_TCPdirect_in
            // 
            resources.ApplyResources(this.radio_TCPdirect_in, "radio_TCPdirect_in");
            this.radio_TCPdirect_in.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.radio_TCPdirect_in.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.radio_TCPdirect_in.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.radio_TCPdirect_in.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SkyBlue;
            this.radio_TCPdirect_in.ForeColor = System.Drawing.Color.White;
            this.radio_TCPdirect_in.Name = "radio_TCPdirect_in";
            this.radio_TCPdirect_in.TabStop = true;
            this.radio_TCPdirect_in.Tag = "TCP_IN";
            this.radio_TCPdirect_in.UseVisualStyleBackColor = false;
            this.radio_TCPdirect_in.CheckedChanged += new System.EventHandler(this.radio_bridged_CheckedChanged);
            // 
            // radio_p2p
            // 
            resources.ApplyResources(this.radio_p2p, "radio_p2p");
            this.radio_p2p.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.radio_p2p.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.radio_p2p.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.radio_p2p.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SkyBlue;
            this.radio_p2p.ForeColor = System.Drawing.Color.White;
            this.radio_p2p.Name = "radio_p2p";
            this.radio_p2p.TabStop = true;
            this.radio_p2p.Tag = "PHONE";
            this.radio_p2p.UseVisualStyleBackColor = false;
            this.radio_p2p.CheckedChanged += new System.EventHandler(this.radio_bridged_CheckedChanged);
            // 
            // radio_speaker
            // 
            resources.ApplyResources(this.radio_speaker, "radio_speaker");
            this.radio_speaker.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.radio_speaker.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.radio_speaker.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.radio_speaker.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SkyBlue;
            this.radio_speaker.ForeColor = System.Drawing.Color.White;
            this.radio_speaker.Name = "radio_speaker";
            this.radio_speaker.TabStop = true;
            this.radio_speaker.Tag = "BUS";
            this.radio_speaker.UseVisualStyleBackColor = false;
            this.radio_speaker.CheckedChanged += new System.EventHandler(this.radio_bridged_CheckedChanged);
            // 
            // radio_bus
            // 
            resources.ApplyResources(this.radio_bus, "radio_bus");
            this.radio_bus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.radio_bus.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.radio_bus.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.radio_bus.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SkyBlue;
            this.radio_bus.ForeColor = System.Drawing.Color.White;
            this.radio_bus.Name = "radio_bus";
            this.radio_bus.TabStop = true;
            this.radio_bus.Tag = "BUS";
            this.radio_bus.UseVisualStyleBackColor = false;
            this.radio_bus.CheckedChanged += new System.EventHandler(this.radio_bridged_CheckedChanged);
            // 
            // radio_listener
            // 
            resources.ApplyResources(this.radio_listener, "radio_listener");
            this.radio_listener.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.radio_listener.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.radio_listener.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.radio_listener.FlatAppearance.MouseDownBackColor = System.Drawing.Color.SkyBlue;
            this.radio_listener.ForeColor = System.Drawing.Color.White;
            this.radio_listener.Name = "radio_listener";
            this.radio_listener.TabStop = true;
            this.radio_listener.Tag = "BUS";
            this.radio_listener.UseVisualStyleBackColor = false;
            this.radio_listener.CheckedChanged += new System.EventHandler(this.radio_bridged_CheckedChanged);
            // 
            // menu_strip
            // 
            resources.ApplyResources(this.menu_strip, "menu_strip");
            this.menu_strip.AllowMerge = false;
            this.menu_strip.BackColor = System.Drawing.SystemColors.Control;
            this.menu_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.modifyToolStripMenuItem1,
            this.toolsToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menu_strip.Name = "menu_strip";
            // 
            // fileToolStripMenuItem
            // 
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // hideToolStripMenuItem
            // 
            resources.ApplyResources(this.hideToolStripMenuItem, "hideToolStripMenuItem");
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // modifyToolStripMenuItem1
            // 
            resources.ApplyResources(this.modifyToolStripMenuItem1, "modifyToolStripMenuItem1");
            this.modifyToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearAllItemsToolStripMenuItem});
            this.modifyToolStripMenuItem1.Name = "modifyToolStripMenuItem1";
            // 
            // clearAllItemsToolStripMenuItem
            // 
            resources.ApplyResources(this.clearAllItemsToolStripMenuItem, "clearAllItemsToolStripMenuItem");
            this.clearAllItemsToolStripMenuItem.Name = "clearAllItemsToolStripMenuItem";
            this.clearAllItemsToolStripMenuItem.Click += new System.EventHandler(this.clearAllItemsToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configureRemoteDeviceToolStripMenuItem,
            this.connectionSpeedToolStripMenuItem,
            this.resetSpeedCountersToolStripMenuItem,
            this.exportDataToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            // 
            // configureRemoteDeviceToolStripMenuItem
            // 
            resources.ApplyResources(this.configureRemoteDeviceToolStripMenuItem, "configureRemoteDeviceToolStripMenuItem");
            this.configureRemoteDeviceToolStripMenuItem.Name = "configureRemoteDeviceToolStripMenuItem";
            this.configureRemoteDeviceToolStripMenuItem.Click += new System.EventHandler(this.configureRemoteDeviceToolStripMenuItem_Click);
            // 
            // connectionSpeedToolStripMenuItem
            // 
            resources.ApplyResources(this.connectionSpeedToolStripMenuItem, "connectionSpeedToolStripMenuItem");
            this.connectionSpeedToolStripMenuItem.CheckOnClick = true;
            this.connectionSpeedToolStripMenuItem.Name = "connectionSpeedToolStripMenuItem";
            this.connectionSpeedToolStripMenuItem.CheckedChanged += new System.EventHandler(this.connectionSpeedToolStripMenuItem_CheckedChanged);
            // 
            // resetSpeedCountersToolStripMenuItem
            // 
            resources.ApplyResources(this.resetSpeedCountersToolStripMenuItem, "resetSpeedCountersToolStripMenuItem");
            this.resetSpeedCountersToolStripMenuItem.Name = "resetSpeedCountersToolStripMenuItem";
            this.resetSpeedCountersToolStripMenuItem.Click += new System.EventHandler(this.resetSpeedCountersToolStripMenuItem_Click);
            // 
            // exportDataToolStripMenuItem
            // 
            resources.ApplyResources(this.exportDataToolStripMenuItem, "exportDataToolStripMenuItem");
            this.exportDataToolStripMenuItem.Name = "exportDataToolStripMenuItem";
            this.exportDataToolStripMenuItem.Click += new System.EventHandler(this.exportDataToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serverOptionsToolStripMenuItem,
            this.clientOptionsToolStripMenuItem,
            this.softwareUpdateToolStripMenuItem,
            this.serverTestToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            // 
            // serverOptionsToolStripMenuItem
            // 
            resources.ApplyResources(this.serverOptionsToolStripMenuItem, "serverOptionsToolStripMenuItem");
            this.serverOptionsToolStripMenuItem.Name = "serverOptionsToolStripMenuItem";
            this.serverOptionsToolStripMenuItem.Click += new System.EventHandler(this.serverOptionsToolStripMenuItem_Click);
            // 
            // clientOptionsToolStripMenuItem
            // 
            resources.ApplyResources(this.clientOptionsToolStripMenuItem, "clientOptionsToolStripMenuItem");
            this.clientOptionsToolStripMenuItem.Name = "clientOptionsToolStripMenuItem";
            this.clientOptionsToolStripMenuItem.Click += new System.EventHandler(this.clientOptionsToolStripMenuItem_Click);
            // 
            // softwareUpdateToolStripMenuItem
            // 
            resources.ApplyResources(this.softwareUpdateToolStripMenuItem, "softwareUpdateToolStripMenuItem");
            this.softwareUpdateToolStripMenuItem.Name = "softwareUpdateToolStripMenuItem";
            this.softwareUpdateToolStripMenuItem.Click += new System.EventHandler(this.softwareUpdateToolStripMenuItem_Click);
            // 
            // serverTestToolStripMenuItem
            // 
            resources.ApplyResources(this.serverTestToolStripMenuItem, "serverTestToolStripMenuItem");
            this.serverTestToolStripMenuItem.Name = "serverTestToolStripMenuItem";
            this.serverTestToolStripMenuItem.Click += new System.EventHandler(this.serverTestToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // notify_icon
            // 
            this.notify_icon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            resources.ApplyResources(this.notify_icon, "notify_icon");
            this.notify_icon.ContextMenuStrip = this.contextMenu_notifyIcon;
            this.notify_icon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notify_icon_MouseDoubleClick);
            // 
            // contextMenu_notifyIcon
            // 
            resources.ApplyResources(this.contextMenu_notifyIcon, "contextMenu_notifyIcon");
            this.contextMenu_notifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showToolStripMenuItem,
            this.hideToolStripMenuItem1,
            this.exitToolStripMenuItem1});
            this.contextMenu_notifyIcon.Name = "contextMenu_notifyIcon";
            this.contextMenu_notifyIcon.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // showToolStripMenuItem
            // 
            resources.ApplyResources(this.showToolStripMenuItem, "showToolStripMenuItem");
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // hideToolStripMenuItem1
            // 
            resources.ApplyResources(this.hideToolStripMenuItem1, "hideToolStripMenuItem1");
            this.hideToolStripMenuItem1.Name = "hideToolStripMenuItem1";
            this.hideToolStripMenuItem1.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem1
            // 
            resources.ApplyResources(this.exitToolStripMenuItem1, "exitToolStripMenuItem1");
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // tb_pin
            // 
            resources.ApplyResources(this.tb_pin, "tb_pin");
            this.tb_pin.AllowEmpty = false;
            this.tb_pin.BackColor = System.Drawing.Color.NavajoWhite;
            this.tb_pin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_pin.CheckActive = true;
            this.tb_pin.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.plantsBindingSource, "Pin", true));
            this.tb_pin.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_pin.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_pin.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_pin.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_pin.ForeColor = System.Drawing.Color.Red;
            this.tb_pin.Name = "tb_pin";
            this.tb_pin.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_pin.NormalForeColor = System.Drawing.Color.Black;
            this.tb_pin.Reversed = false;
            this.tb_pin.ValidSet = "^([0-9]{4,8})$";
            this.tb_pin.TextChanged += new System.EventHandler(this.phoneNumberOrPin_TextChanged);
            // 
            // tb_phoneNumber
            // 
            resources.ApplyResources(this.tb_phoneNumber, "tb_phoneNumber");
            this.tb_phoneNumber.AllowEmpty = false;
            this.tb_phoneNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_phoneNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_phoneNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.plantsBindingSource, "PhoneNumber", true));
            this.tb_phoneNumber.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_phoneNumber.DisabledForeColor = System.Drawing.Color.Gray;
            this.tb_phoneNumber.ErrorBackColor = System.Drawing.Color.NavajoWhite;
            this.tb_phoneNumber.ErrorForeColor = System.Drawing.Color.Red;
            this.tb_phoneNumber.ForeColor = System.Drawing.Color.Black;
            this.tb_phoneNumber.InvalidSet = "[^\\w]";
            this.tb_phoneNumber.Name = "tb_phoneNumber";
            this.tb_phoneNumber.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_phoneNumber.NormalForeColor = System.Drawing.Color.Black;
            this.tb_phoneNumber.TextChanged += new System.EventHandler(this.phoneNumberOrPin_TextChanged);
            // 
            // steplabel_status
            // 
            resources.ApplyResources(this.steplabel_status, "steplabel_status");
            this.steplabel_status.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.steplabel_status.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.steplabel_status.Name = "steplabel_status";
            this.steplabel_status.UseCompatibleTextRendering = true;
            // 
            // Button_connect
            // 
            resources.ApplyResources(this.Button_connect, "Button_connect");
            this.Button_connect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.Button_connect.BlinkBackColor = System.Drawing.Color.Red;
            this.Button_connect.BlinkForeColor = System.Drawing.Color.Gray;
            this.Button_connect.Blinking = false;
            this.Button_connect.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(31)))), ((int)(((byte)(50)))));
            this.Button_connect.DisabledForeColor = System.Drawing.Color.Gray;
            this.Button_connect.DisabledMessage = "";
            this.Button_connect.Duration = 1000;
            this.Button_connect.ForeColor = System.Drawing.Color.White;
            this.Button_connect.Name = "Button_connect";
            this.Button_connect.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(94)))), ((int)(((byte)(150)))));
            this.Button_connect.NormalForeColor = System.Drawing.Color.White;
            this.Button_connect.UseVisualStyleBackColor = false;
            this.Button_connect.Click += new System.EventHandler(this.Button_connect_Click);
            // 
            // tb_deviceExpiryInfo
            // 
            resources.ApplyResources(this.tb_deviceExpiryInfo, "tb_deviceExpiryInfo");
            this.tb_deviceExpiryInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_deviceExpiryInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_deviceExpiryInfo.ForeColor = System.Drawing.Color.Black;
            this.tb_deviceExpiryInfo.Name = "tb_deviceExpiryInfo";
            this.tb_deviceExpiryInfo.ReadOnly = true;
            this.tb_deviceExpiryInfo.TabStop = false;
            // 
            // tb_customerNameInfo
            // 
            resources.ApplyResources(this.tb_customerNameInfo, "tb_customerNameInfo");
            this.tb_customerNameInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_customerNameInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_customerNameInfo.ForeColor = System.Drawing.Color.Black;
            this.tb_customerNameInfo.Name = "tb_customerNameInfo";
            this.tb_customerNameInfo.ReadOnly = true;
            this.tb_customerNameInfo.TabStop = false;
            // 
            // tb_deviceType
            // 
            resources.ApplyResources(this.tb_deviceType, "tb_deviceType");
            this.tb_deviceType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_deviceType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_deviceType.ForeColor = System.Drawing.Color.Black;
            this.tb_deviceType.Name = "tb_deviceType";
            this.tb_deviceType.ReadOnly = true;
            this.tb_deviceType.TabStop = false;
            // 
            // groupBox_PB
            // 
            resources.ApplyResources(this.groupBox_PB, "groupBox_PB");
            this.groupBox_PB.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_PB.Controls.Add(this.tb_pin);
            this.groupBox_PB.Controls.Add(label1);
            this.groupBox_PB.Controls.Add(this.button_savePlants);
            this.groupBox_PB.Controls.Add(this.groupBox_counter);
            this.groupBox_PB.Controls.Add(this.button_removePlant);
            this.groupBox_PB.Controls.Add(this.button_newPlant);
            this.groupBox_PB.Controls.Add(this.plantsDataGridView);
            this.groupBox_PB.Controls.Add(phoneNumberLabel1);
            this.groupBox_PB.Controls.Add(this.tb_note);
            this.groupBox_PB.Controls.Add(noteLabel1);
            this.groupBox_PB.Controls.Add(this.tb_name);
            this.groupBox_PB.Controls.Add(nameLabel1);
            this.groupBox_PB.Controls.Add(this.tb_phoneNumber);
            this.groupBox_PB.Name = "groupBox_PB";
            this.groupBox_PB.TabStop = false;
            // 
            // button_savePlants
            // 
            resources.ApplyResources(this.button_savePlants, "button_savePlants");
            this.button_savePlants.BackColor = System.Drawing.Color.Transparent;
            this.button_savePlants.ForeColor = System.Drawing.Color.Transparent;
            this.button_savePlants.Name = "button_savePlants";
            this.button_savePlants.TabStop = false;
            this.button_savePlants.Click += new System.EventHandler(this.Button_Save_Click);
            // 
            // groupBox_counter
            // 
            resources.ApplyResources(this.groupBox_counter, "groupBox_counter");
            this.groupBox_counter.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_counter.Controls.Add(label10);
            this.groupBox_counter.Controls.Add(label5);
            this.groupBox_counter.Controls.Add(this.tb_send_speed);
            this.groupBox_counter.Controls.Add(this.tb_data_rec);
            this.groupBox_counter.Controls.Add(label9);
            this.groupBox_counter.Controls.Add(this.tb_data_sent);
            this.groupBox_counter.Controls.Add(this.tb_rec_speed);
            this.groupBox_counter.Controls.Add(label8);
            this.groupBox_counter.Name = "groupBox_counter";
            this.groupBox_counter.TabStop = false;
            // 
            // tb_send_speed
            // 
            resources.ApplyResources(this.tb_send_speed, "tb_send_speed");
            this.tb_send_speed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_send_speed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_send_speed.ForeColor = System.Drawing.Color.Black;
            this.tb_send_speed.Name = "tb_send_speed";
            this.tb_send_speed.ReadOnly = true;
            // 
            // tb_data_rec
            // 
            resources.ApplyResources(this.tb_data_rec, "tb_data_rec");
            this.tb_data_rec.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_data_rec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_data_rec.ForeColor = System.Drawing.Color.Black;
            this.tb_data_rec.Name = "tb_data_rec";
            this.tb_data_rec.ReadOnly = true;
            // 
            // tb_data_sent
            // 
            resources.ApplyResources(this.tb_data_sent, "tb_data_sent");
            this.tb_data_sent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_data_sent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_data_sent.ForeColor = System.Drawing.Color.Black;
            this.tb_data_sent.Name = "tb_data_sent";
            this.tb_data_sent.ReadOnly = true;
            // 
            // tb_rec_speed
            // 
            resources.ApplyResources(this.tb_rec_speed, "tb_rec_speed");
            this.tb_rec_speed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.tb_rec_speed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_rec_speed.ForeColor = System.Drawing.Color.Black;
            this.tb_rec_speed.Name = "tb_rec_speed";
            this.tb_rec_speed.ReadOnly = true;
            // 
            // button_removePlant
            // 
            resources.ApplyResources(this.button_removePlant, "button_removePlant");
            this.button_removePlant.BackColor = System.Drawing.Color.Transparent;
            this.button_removePlant.ForeColor = System.Drawing.Color.Transparent;
            this.button_removePlant.Image = global::EvdeRex.ClientApp.Properties.Resources.FileDeleteIcon;
            this.button_removePlant.Name = "button_removePlant";
            this.button_removePlant.TabStop = false;
            this.button_removePlant.Click += new System.EventHandler(this.button_plants_RemoveElement_Click);
            // 
            // button_newPlant
            // 
            resources.ApplyResources(this.button_newPlant, "button_newPlant");
            this.button_newPlant.BackColor = System.Drawing.Color.Transparent;
            this.button_newPlant.ForeColor = System.Drawing.Color.Transparent;
            this.button_newPlant.Image = global::EvdeRex.ClientApp.Properties.Resources.FileNewIcon;
            this.button_newPlant.Name = "button_newPlant";
            this.button_newPlant.TabStop = false;
            this.button_newPlant.Click += new System.EventHandler(this.button_plants_AddElement_Click);
            // 
            // pb_update
            // 
            resources.ApplyResources(this.pb_update, "pb_update");
            this.pb_update.Name = "pb_update";
            // 
            // debug_tb_attemptNo
            // 
            resources.ApplyResources(this.debug_tb_attemptNo, "debug_tb_attemptNo");
            this.debug_tb_attemptNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.debug_tb_attemptNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.debug_tb_attemptNo.ForeColor = System.Drawing.Color.Red;
            this.debug_tb_attemptNo.Name = "debug_tb_attemptNo";
            this.debug_tb_attemptNo.ReadOnly = true;
            this.debug_tb_attemptNo.TabStop = false;
            // 
            // debug_tb_attemptTimeout
            // 
            resources.ApplyResources(this.debug_tb_attemptTimeout, "debug_tb_attemptTimeout");
            this.debug_tb_attemptTimeout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.debug_tb_attemptTimeout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.debug_tb_attemptTimeout.ForeColor = System.Drawing.Color.Red;
            this.debug_tb_attemptTimeout.Name = "debug_tb_attemptTimeout";
            this.debug_tb_attemptTimeout.ReadOnly = true;
            this.debug_tb_attemptTimeout.TabStop = false;
            // 
            // label_remote
            // 
            resources.ApplyResources(this.label_remote, "label_remote");
            this.label_remote.BackColor = System.Drawing.Color.White;
            this.label_remote.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_remote.Name = "label_remote";
            this.label_remote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_remote_MouseDown);
            // 
            // infoPicture
            // 
            resources.ApplyResources(this.infoPicture, "infoPicture");
            this.infoPicture.BackColor = System.Drawing.Color.Transparent;
            this.infoPicture.ForeColor = System.Drawing.Color.Transparent;
            this.infoPicture.Name = "infoPicture";
            this.infoPicture.TabStop = false;
            this.infoPicture.Click += new System.EventHandler(this.infoPicture_Click);
            // 
            // pict_sw_logo
            // 
            resources.ApplyResources(this.pict_sw_logo, "pict_sw_logo");
            this.pict_sw_logo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pict_sw_logo.Image = global::EvdeRex.ClientApp.Properties.Resources_custom.LOGO;
            this.pict_sw_logo.Name = "pict_sw_logo";
            this.pict_sw_logo.TabStop = false;
            this.pict_sw_logo.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // Client_form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.infoPicture);
            this.Controls.Add(this.label_remote);
            this.Controls.Add(this.debug_label_attempt);
            this.Controls.Add(this.debug_label_attempt_time);
            this.Controls.Add(this.debug_label_attempt_no);
            this.Controls.Add(this.debug_tb_attemptTimeout);
            this.Controls.Add(this.debug_tb_attemptNo);
            this.Controls.Add(this.num_remotePort);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.tb_remoteHost);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.radio_TCPdirect_out);
            this.Controls.Add(label4);
            this.Controls.Add(this.tb_deviceType);
            this.Controls.Add(label3);
            this.Controls.Add(this.tb_customerNameInfo);
            this.Controls.Add(label2);
            this.Controls.Add(this.tb_deviceExpiryInfo);
            this.Controls.Add(this.pb_update);
            this.Controls.Add(this.radio_TCPdirect_in);
            this.Controls.Add(this.groupBox_PB);
            this.Controls.Add(this.radio_listener);
            this.Controls.Add(this.radio_bus);
            this.Controls.Add(this.radio_speaker);
            this.Controls.Add(this.radio_p2p);
            this.Controls.Add(this.menu_strip);
            this.Controls.Add(this.Button_connect);
            this.Controls.Add(this.pict_sw_logo);
            this.Controls.Add(this.groupBox_connection);
            this.Controls.Add(this.steplabel_status);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "Client_form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Client_form_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Client_form_FormClosed);
            this.Load += new System.EventHandler(this.ClientForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.plantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.archiveDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plantsDataGridView)).EndInit();
            this.groupBox_connection.ResumeLayout(false);
            this.groupBox_connection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_remotePort)).EndInit();
            this.menu_strip.ResumeLayout(false);
            this.menu_strip.PerformLayout();
            this.contextMenu_notifyIcon.ResumeLayout(false);
            this.groupBox_PB.ResumeLayout(false);
            this.groupBox_PB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.button_savePlants)).EndInit();
            this.groupBox_counter.ResumeLayout(false);
            this.groupBox_counter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.button_removePlant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_newPlant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_sw_logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
