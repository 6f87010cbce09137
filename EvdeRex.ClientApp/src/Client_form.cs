/*
 * Builds the client window and wires its parts. The constructor shows a splash, loads the
 * phonebook from a file next to the executable, creates the TCP link, the virtual serial port and
 * the timers, subscribes the TCP events, and starts a TCP remote-control listener when a remote
 * port is given. The connect button toggles: from DISCONNECTED it opens the serial port and then
 * either listens for an incoming link or calls the server or a typed host. From any other state it
 * closes the TCP connection. Closing while a link is active hides the window to the tray unless
 * reallyCloseFlag is set, and selecting a phonebook row fills the number and pin used for calls.
 */
#region NAMESPACES

#region .NET
using System;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Globalization;
using System.IO.Ports;
using System.IO;
using System.Drawing;
#endregion

#region LOCAL
using EvdeRex.ClientApp.Remote;
using EvdeRex.Core;
using EvdeRex.Core.Update;
using EvdeRex.Log;
using Talribex.T_Controls;
using Talribex.T_Tools;
using EvdeRex.ClientApp.International;
using EvdeRex.ClientApp.Properties;
using EvdeRex.PhoneNumberValidator;
#endregion

#endregion NAMESPACES

namespace EvdeRex.ClientApp
{
    public sealed partial class Client_form : Form_MDI_childSpecial
    {

        #region CONSTANTS

        /// <summary>
        /// Tick period of the packet counter timer, in milliseconds.
        /// </summary>
        private const int CONST_COUNTER_UPDATE_TIMEOUT = 500;
        /// <summary>
        /// Converts bytes per tick to bits per second: 8 bits times (1000 / 500 = 2 ticks a second)
        /// gives 16. It must change whenever CONST_COUNTER_UPDATE_TIMEOUT changes.
        /// </summary>
        private const int CONST_COUNTER_RATE = 16;
        /// <summary>
        /// Phonebook file name; xmlFile places it in the executable's folder.
        /// </summary>
        private const string CONST_XML_PHONEBOOK_FILE = "plants.dat";

        #endregion

        #region MEMBERS

        /// <summary>
        /// True when the form is hosted in an MDI parent. In that case there is no hiding, tray
        /// icon or update menu, and closing exits instead of hiding.
        /// </summary>
        private readonly bool IsDockedMDI;
        /// <summary>
        /// Ticks once a second and drives the ring-attempt countdown.
        /// </summary>
        private readonly System.Windows.Forms.Timer attemptTimer;
        private readonly bool canGetPrerelease;
        private readonly bool mustForceUpdate;
        /// <summary>
        /// Status texts indexed by Enum_clientState value, so their order must follow the enum's.
        /// </summary>
        private readonly String[] STATE_STRINGS;

        private VSerial connection_serialPort;
        private PCSockets connection_tcp;
        
        /// <summary>
        /// Non-null only from a CAN-mode connection until the next disconnect or the next
        /// clear-mode connection.
        /// </summary>
        private CAN_codec codec_CAN;

        /// <summary>
        /// Null unless a positive remote port was passed to the constructor. Readers go through
        /// null checks such as IsRemoteControlled and SendToRemoteControl.
        /// </summary>
        private TCPExternalMonitor remoteControl;
        private DisclaimerAndNotice disclaimer;
        private readonly String xmlFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), CONST_XML_PHONEBOOK_FILE);
        /// <summary>
        /// One lock per data direction, so input from each side is serialized without blocking the
        /// other side.
        /// </summary>
        private readonly object threadLocker_fromTCP = new object();
        private readonly object threadLocker_fromSerial = new object();
        private Enum_clientState clientState;
        private EvdeRex_update updater;
        private int attemptNo;
        /// <summary>
        /// Seconds left in the current ring attempt.
        /// </summary>
        private int attemptTimeout;
        private System.Windows.Forms.Timer packetCounterTimer;
        /// <summary>
        /// Byte counts at the previous counter tick. Each speed is the difference from these times
        /// CONST_COUNTER_RATE.
        /// </summary>
        private int old_rec_data;
        private int old_sent_data;
        /// <summary>
        /// Set when closing to run an update, so OnFormClosing neither asks nor hides.
        /// </summary>
        private bool updateCloseRequested;
        /// <summary>
        /// Counts mouse-downs on label_remote; the tenth opens the hidden menu and resets the
        /// count.
        /// </summary>
        private int hiddenMenuClickCounter;
        /// <summary>
        /// When true, a user close exits even while a link is active instead of hiding to the tray.
        /// </summary>
        private bool reallyCloseFlag;
        private System.ComponentModel.IContainer components;

        #endregion

        #region INSTRUMENTING

        /// <summary>
        /// Cleared for a remote close and for Windows shutdown, so closing does not wait for a
        /// Yes/No answer.
        /// </summary>
        private bool askSureClosing = true;

        #endregion

        #region CONSTRUCTOR & DESTRUCTOR

        /// <summary>
        /// remoteport &gt; 0 turns on remote control on remoteip, and docked hosts the form in an
        /// MDI parent. The splash stays up until setup finishes or throws, and the form is shown
        /// only after that.
        /// </summary>
        public Client_form(bool prerelease, bool forceUpdate, int remoteport, IPAddress remoteip, bool docked = false)
        {
            bool done = false;
            try
            {
                // The splash runs its own message loop on a pool thread and spins DoEvents until
                // done becomes true.
                System.Threading.ThreadPool.QueueUserWorkItem(x =>
                {
                    using (Splash splash = new Splash())
                    {
                        splash.TopMost = true;
                        splash.Show();
                        while (!done)
                            System.Windows.Forms.Application.DoEvents();
                        splash.Close();
                    }
                });
                // Gives the splash thread one second to appear before setup starts.
                System.Threading.Thread.Sleep(1000);

                canGetPrerelease = prerelease;
                mustForceUpdate = forceUpdate;
                IsDockedMDI = docked;                

                // The culture is applied before InitializeComponent, so the resource manager loads
                // the controls' texts in that language.
                if (Program.globalCultureInfo != null)
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = Program.globalCultureInfo;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = Program.globalCultureInfo;
                }

                InitializeComponent();
                this.Hide();                
                this.Refresh();
                this.SuspendLayout();

                this.notify_icon.Text = this.notify_icon.BalloonTipTitle = ProductName;
                this.Text = Application.ProductName;
                this.pict_sw_logo.BorderStyle = BorderStyle.None;
                this.pict_sw_logo.Top += 10;

                // On first run, a schema-only file is written so the ReadXml that follows has a
                // file to load, and the user is warned that the phonebook is new.
                if (!File.Exists(xmlFile))
                {
                    T_messageBox.Show(Strings.WARN_NOXMLFOUND, Strings.LABEL_WARNING);
                    this.archiveDataSet.WriteXmlSchema(this.xmlFile);
                }
                this.archiveDataSet.ReadXml(this.xmlFile);

                // Chooses the status texts from the two-letter language of CurrentCulture: IT and
                // DE have their own, and any other language gets English. Each array holds eight
                // entries in Enum_clientState order.
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToUpper())
                {
                    case "IT":
                        STATE_STRINGS = new string[] { "Offline", "In attesa di connessione in ingresso...", "Connessione al server...", "In attesa di connessione in ingresso...", "Negoziazione con il client...", "Client connesso - In attesa del dispositivo remoto...", "Negoziazione con il server in corso...", "ONLINE" };
                        break;
                    case "EN":
                    default:
                        STATE_STRINGS = new string[] { "Offline", "Waiting for incoming connection...", "Connecting to server...", "Waiting for incoming connection...", "Client negotiation...", "Connected - Waiting remote device...", "Server negotiation...", "ONLINE" };
                        break;
                    case "DE":
                        STATE_STRINGS = new string[] { "Offline", "Warten auf eingehende Verbindung...", "Verbindung mit dem Server...", "Warten auf eingehende Verbindung...", "Client Verhandlung...", "Angeschlossen - Warten auf Remote-Gerät...", "Server Verhandlung...", "ONLINE" };
                        break;
                }

                attemptTimer = new System.Windows.Forms.Timer() { Interval = 1000 };
                attemptTimer.Tick += new EventHandler(attemptTimer_Tick);

                TLogger.Info("Application start");

                // Must run after STATE_STRINGS is filled, because it loads those strings into the
                // step label.
                PrepareStepLabel();

                packetCounterTimer = new System.Windows.Forms.Timer() { Interval = CONST_COUNTER_UPDATE_TIMEOUT };
                packetCounterTimer.Tick += new EventHandler(packetCounterTimer_Tick);

                // Settings and the UI-thread marshalling helper are initialised before the TCP
                // link whose handlers use both.
                GeneralSettings.Init(GeneralSettings.Enum_EvdeRex_settingsInitMode.PC_CLIENT);
                ControlExtensions.Init(this);

                // These TCP events are subscribed once for the form's lifetime. Only the data
                // events are hooked and unhooked for each session, in the Connection handlers.
                connection_tcp = new PCSockets();
                connection_tcp.CommandConnectedReceivedEvent += new EventHandler(tcpConnection_Connected);
                connection_tcp.CommandDirectReceivedEvent += new EventHandler(tcpConnection_DirectEvent);
                connection_tcp.DisconnectRequestEvent += new EventHandler(tcpConnection_DisconnectRequestEvent);
                connection_tcp.ConnectionFailEvent += new EventHandler(connection_tcp_ConnectionFailEvent);
                connection_tcp.CommandRedirectReceivedEvent += new GenericDataHandler<string>(tcpConnection_RedirectEvent);
                connection_tcp.DisconnectedEvent += new EventHandler(tcpConnection_DisconnectedEvent);
                connection_tcp.CommandWaitReceivedEvent += new EventHandler(tcpConnection_WaitEvent);
                connection_tcp.BridgingEvent += new EventHandler(tcpConnection_BridgingEvent);
                connection_tcp.CustomerInfoReceivedEvent += new GenericDataHandler<string>(tcpConnection_CustomerNameEvent);
                connection_tcp.DeviceInfoReceivedEvent += new GenericDataHandler<string>(tcpConnection_DeviceInfoReceivedEvent);
                connection_tcp.ErrorReceivedEvent += new GenericDataHandler<string>(tcpConnection_ErrorReceivedEvent);
                connection_tcp.WarningReceivedEvent += new GenericDataHandler<string>(tcpConnection_WarningReceivedEvent);
                connection_tcp.InfoReceivedEvent += new GenericDataHandler<string>(tcpConnection_InfoReceivedEvent);

                connection_serialPort = new VSerial();

                // Checking the radio fires radio_bridged_CheckedChanged, so the connection box
                // starts in the PHONE layout.
                radio_bridged.Checked = true;

                // Sets the idle UI. connection_tcp and connection_serialPort must already exist,
                // since the DISCONNECTED branch uses both.
                SetState(Enum_clientState.DISCONNECTED);

                this.menu_strip.Renderer = new MyTalribexRenderer(Consts.TALRIBEX_COLOR, Brushes.SkyBlue, Color.White);

                if (remoteport > 0)
                {
                    // The socket-error handler is hooked before StartListener; the command
                    // handlers follow it.
                    remoteControl = new TCPExternalMonitor(remoteip, remoteport);
                    remoteControl.ErrorSocketEvent += new GenericDataHandler<string>(remoteControl_ErrorSocketEvent);                    
                    remoteControl.StartListener();

                    remoteControl.ConnectionCommandRequestedEvent += new GenericDataHandler<ConnectionRequestsDataArgs>(remoteControl_ConnectionCommandRequestedEvent);
                    remoteControl.AnswerCommandRequestedEvent += new EventHandler(remoteControl_AnswerCommandRequestedEvent);
                    remoteControl.DisconnectionRequestedEvent += new EventHandler(remoteControl_DisconnectionRequestedEvent);
                    remoteControl.TestEvent += new EventHandler(remoteControl_TestEvent);
                    remoteControl.RemoteConnectionGrantedEvent += new EventHandler(remoteControl_RemoteConnectionGrantedEvent);
                    remoteControl.RemoteConnectionRequestedEvent += new EventHandler(remoteControl_RemoteConnectionRequestedEvent);
                    remoteControl.RemoteDisconnectedEvent += new EventHandler(remoteControl_RemoteDisconnectedEvent);
                    remoteControl.SerialConfigCommandRequestedEvent += new GenericDataHandler<SerialConfig>(remoteControl_SerialConfigCommandRequestedEvent);
                    remoteControl.ShowEvent += new GenericDataHandler<bool>(remoteControl_ShowEvent);
                    remoteControl.CloseAppEvent += new EventHandler(remoteControl_CloseAppEvent);
                }

                // When docked, closing exits instead of hiding, the update and hide items are
                // removed, and the tray icon is destroyed.
                if (this.IsDockedMDI)
                {
                    reallyCloseFlag = true;
                    softwareUpdateToolStripMenuItem.Visible = false;
                    softwareUpdateToolStripMenuItem.Enabled = false;
                    hideToolStripMenuItem.Visible = false;
                    hideToolStripMenuItem.Enabled = false;
                    T_tools.Destroy(ref notify_icon);
                }

                // The attempt debug fields are taken off the form, but attemptTimer_Tick still
                // writes to debug_tb_attemptTimeout.
                this.Controls.Remove(debug_tb_attemptNo);
                this.Controls.Remove(debug_tb_attemptTimeout);
                this.Controls.Remove(debug_label_attempt);
                this.Controls.Remove(debug_label_attempt_no);
                this.Controls.Remove(debug_label_attempt_time);
            }
            finally
            {
                // Releases the splash thread's loop, also when setup throws.
                done = true;
            }

            // Resumes the layout suspended after InitializeComponent and shows the form once setup
            // is done.
            this.ResumeLayout();
            this.Show();
        }

        #endregion

        #region EVENTS MANAGEMENT
        #region MANAGEMENT

        /// <summary>
        /// Binds the phonebook and disables its edit boxes until a row is selected. It also
        /// restores the last customer name, checks for updates when not docked, and loads the
        /// disclaimer messages.
        /// </summary>
        private void ClientForm_Load(object sender, EventArgs e)
        {
            // The file is written again only if it is still missing here.
            if (!File.Exists(xmlFile))
            {
                this.archiveDataSet.WriteXml(xmlFile);
            }
            this.plantsBindingSource.DataSource = this.archiveDataSet;
            this.tb_name.Enabled = this.tb_note.Enabled = this.tb_phoneNumber.Enabled = this.tb_pin.Enabled = false;
            this.tb_customerNameInfo.Text = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__ACTUAL_CUSTOMER);

            if (!this.IsDockedMDI)
            {
                // A short-lived updater only checks the server, and any failure is ignored so
                // startup goes on. An available update is announced in a 5-second tray balloon.
                using (EvdeRex_update updater = new EvdeRex_update(Constants.APP_CODE_CLIENT, canGetPrerelease, mustForceUpdate))
                {
                    try
                    {
                        Version updateversion = null;
                        Enum_updateType result = updater.CheckUpdateOnServer(out updateversion);
                        if (result != Enum_updateType.NO_UPDATE)
                        {
                            notify_icon.BalloonTipText = String.Format(Strings.UPDATE_AVAILABLE, updateversion);
                            if (result == Enum_updateType.PRERELEASE)
                                notify_icon.BalloonTipText += " (prerelease)";
                            notify_icon.ShowBalloonTip(5000);
                        }
                    }
                    catch { }
                }
            }

            this.disclaimer = new DisclaimerAndNotice();
            this.disclaimer.DisclaimerEvent += Disclaimer_Event;
            this.disclaimer.MessagePresenceEvent += disclaimer_MessagePresenceEvent;
            // The handlers are attached before InitMessages, so any event it raises reaches the
            // form.
            this.disclaimer.InitMessages();
        }

        private void PrepareStepLabel()
        {
            // Colours are set by state index; ONLINE gets none here and keeps the label's default.
            steplabel_status.LoadStrings(STATE_STRINGS);
            steplabel_status.SetColor((int)Enum_clientState.DISCONNECTED, Color.Red);
            steplabel_status.SetColor((int)Enum_clientState.CONNECTED_IN, Color.Green);
            steplabel_status.SetColor((int)Enum_clientState.CONNECTING_REMOTE, Color.Green);
            steplabel_status.SetColor((int)Enum_clientState.CONNECTED_OUT, Color.Green);
            steplabel_status.SetColor((int)Enum_clientState.WAITING, System.Drawing.Color.Brown);
            steplabel_status.SetColor((int)Enum_clientState.TRYING_CONNECTION_IN, System.Drawing.Color.Blue);
            steplabel_status.SetColor((int)Enum_clientState.TRYING_CONNECTION_OUT, System.Drawing.Color.Blue);
        }

        private void Button_Save_Click(object sender, EventArgs e)
        {
            this.Refresh();
            TLogger.Info("User data saved");
            // EndEdit commits the row being edited, so its latest text is included in the XML that
            // is written.
            this.plantsBindingSource.EndEdit();
            this.archiveDataSet.WriteXml(this.xmlFile);
            this.Refresh();
        }

        private void button_plants_AddElement_Click(object sender, EventArgs e)
        {
            this.plantsBindingSource.AddNew();
            // A new row gets a six-digit default pin, and "000000" already matches tb_pin's rule
            // of four to eight digits.
            this.tb_pin.Text = "000000";
        }

        private void button_plants_RemoveElement_Click(object sender, EventArgs e)
        {
            // Asks once, then removes each selected row by its grid index.
            if (Talribex.T_Controls.Utility.T_WarningMessageAccepted(Strings.QUESTION_DO_YOU_WANT_REMOVE_ITEMS, Strings.LABEL_WARNING))
                foreach (var item in plantsDataGridView.SelectedRows)
                {
                    TLogger.Info("Removed {0}", tb_phoneNumber.Text);
                    plantsBindingSource.RemoveAt((item as DataGridViewRow).Index);
                }
        }

        private void Button_connect_Click(object sender, EventArgs e)
        {
            ConnectButtonClickFunction();
        }

        /// <summary>
        /// The toggle behind the connect button and the remote connect, answer and disconnect
        /// commands.
        /// </summary>
        private void ConnectButtonClickFunction(){
            if (clientState == Enum_clientState.DISCONNECTED)
            {
                // The network check comes before any port or socket work. A failed serial open is
                // reported only to a remote controller, as ERROR_SERIAL.
                if (!DisclaimerAndNotice.IsNetworkAvailable())
                {
                    MessageBoxShow(Strings.WARN_CHECK_INTERNET, Strings.LABEL_WARNING, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Warning);
                    return;
                }

                // The port is opened without linking; SetState(ONLINE) links it later. Each
                // failure path below stops the port again.
                if (connection_serialPort.StartWithoutLinkEvent(GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__NAME),
                      GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__SPEED),
                      GeneralSettings.GetVal<StopBits>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__STOPBIT),
                      GeneralSettings.GetVal<Handshake>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__HANDSHAKE),
                      GeneralSettings.GetVal<Parity>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__PARITY),
                      GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__WRITETIMEOUT),
                      GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__DATABITS),
                      IsRemoteControlled) == false)
                {
                    SendToRemoteControl(EvdeRex_RemoteResponse.ERROR_SERIAL);
                    return;
                }

                Enum_clientMode mode = checkReqMode();

                // Incoming direct mode listens locally for the client named in tb_numToCall
                // instead of calling out.
                if (mode == Enum_clientMode.INCOMING_TCP_DIRECT)
                {
                    if (StartHostConnection())
                    {
                        TLogger.Info("Trying connection in");
                        SetState(Enum_clientState.TRYING_CONNECTION_IN);
                    }
                    else
                        connection_serialPort.Stop();
                }
                else
                {
                    string host;
                    int port;

                    // Direct outgoing mode goes to the host and port typed in. An empty host
                    // silently does nothing but close the serial port opened above.
                    if (mode == Enum_clientMode.OUTCOMING_TCP_DIRECT)
                    {
                        if (String.IsNullOrWhiteSpace(tb_remoteHost.Text))
                        {
                            connection_serialPort.Stop();
                            return;
                        }
                        host = this.tb_remoteHost.Text;
                        port = (int)this.num_remotePort.Value;
                    }
                    else
                    {
                        // Every other mode calls the configured server on its data port.
                        host = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_URI);
                        port = GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT);
                    }

                    if (StartClientConnection(mode, host, port))
                    {
                        // The ring-attempt countdown runs only for server modes that place a call.
                        // CALLED and outgoing direct mode wait without re-ringing.
                        if (mode != Enum_clientMode.CALLED &&
                            mode != Enum_clientMode.INCOMING_TCP_DIRECT &&
                            mode != Enum_clientMode.OUTCOMING_TCP_DIRECT)
                            this.StartAttempts();

                        TLogger.Info("Trying connection out");
                        SetState(Enum_clientState.TRYING_CONNECTION_OUT);
                    }
                    else
                        connection_serialPort.Stop();
                }
            }
            else
            { 
                // From any state other than DISCONNECTED, including attempts still in progress,
                // the toggle closes the TCP connection.
                connection_tcp.CloseConnection();
            }
        }

        /// <summary>
        /// Listens on the configured local IP and server data port, naming tb_numToCall's text as
        /// the client to accept. An empty name warns the user. A local IP that does not resolve
        /// returns false with no message.
        /// </summary>
        private bool StartHostConnection()
        {
            if (!String.IsNullOrEmpty(tb_numToCall.Text))
            {
                IPAddress ip = null;
                if (Talribex_network.GetResolvedConnectionIPAddress(GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_IP), out ip))
                {
                    TLogger.Info("Starting listener on {0}:{1} from {2}", ip.ToString(), GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT), tb_numToCall.Text);
                    connection_tcp.StartListener(ip, GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT), tb_numToCall.Text);
                    return true;
                }
            }
            else
                MessageBoxShow(String.Format(Strings.WARN_NO_EMPTY, label_PhoneNumber.Text.TrimEnd(':')), Strings.LABEL_WARNING, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Validation only checks the boxes that the current layout shows, because a hidden box
        /// counts as valid. For example, in the BUS layout the password box is hidden, so only
        /// tb_numToCall must be valid. nocheck skips validation altogether.
        /// </summary>
        private bool StartClientConnection(Enum_clientMode mode, String hostname, int port, bool nocheck = false)
        {
            if (nocheck ||
                ((!tb_numToCall.Visible || tb_numToCall.IsValid) &&
                 (!tb_remotePassword.Visible || tb_remotePassword.IsValid)))
            {
                IPAddress ip = null;
                // A host that does not resolve is logged and reported as a DNS problem, and no
                // call is made.
                if (Talribex_network.GetResolvedConnectionIPAddress(hostname, out ip))
                {
                    connection_tcp.CallTo(ip, port, mode, tb_numToCall.Text, tb_remotePassword.Text);
                    return true;
                }
                else
                {
                    TLogger.Info("Error resolving host name: {0}", hostname);
                    MessageBoxShow(Strings.WARN_CHECK_DNS, Strings.LABEL_ERROR, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Error);
                    return false;
                }
            }

            // Invalid input goes to an authenticated remote controller as ERROR_WRONG_PARAMETERS;
            // a local warning appears only when there is none.
            if (!SendToRemoteControl(EvdeRex_RemoteResponse.ERROR_WRONG_PARAMETERS))
                MessageBoxShow(String.Format(Strings.WARN_CHECK_CONNECTION), Strings.LABEL_WARNING, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Warning);
            return false;
        }

        private void phoneNumberOrPin_TextChanged(object sender, EventArgs e)
        {
            // Copies the selected phonebook row into the call fields, except while a remote
            // controller is connected, so values it supplied are not overwritten.
            if (!IsRemoteConnected)
            {
                tb_numToCall.Text = tb_phoneNumber.Text;
                tb_remotePassword.Text = tb_pin.Text;
            }
        }

        private void radio_bridged_CheckedChanged(object sender, EventArgs e)
        {
            var chk = sender as RadioButton;

            // Unchecking also raises CheckedChanged, so only the radio that becomes checked
            // applies its layout.
            if (chk.Checked)
            {
                // The radio's Tag picks the layout: PHONE shows the number and pin, BUS shows only
                // a bus name, CALLED hides everything, TCP_IN shows the allowed client, and
                // TCP_OUT shows the host and password. Visibility also decides what
                // StartClientConnection validates.
                switch (chk.Tag as string)
                {
                    case "PHONE":
                        {
                            tb_numToCall.Visible = true;
                            tb_remotePassword.Visible = true;
                            tb_remotePassword.Enabled = true;
                            tb_remoteHost.Visible = false;
                            this.num_remotePort.Visible = false;
                            label_PhoneNumber.Visible = true;
                            label_PhoneNumber.Text = Strings.LABEL_CALL_TO;
                            label_pin.Visible = true;
                        }
                        break;
                    case "BUS":
                        {
                            tb_numToCall.Visible = true;
                            tb_remotePassword.Visible = false;
                            tb_remotePassword.Enabled = false;
                            tb_remoteHost.Visible = false;
                            this.num_remotePort.Visible = false;
                            label_PhoneNumber.Visible = true;
                            label_PhoneNumber.Text = Strings.LABEL_BUS_NAME;
                            label_pin.Visible = false;
                        }
                        break;
                    case "CALLED":
                        {
                            tb_numToCall.Visible = false;
                            tb_remotePassword.Visible = false;
                            tb_remotePassword.Enabled = false;
                            tb_remoteHost.Visible = false;
                            this.num_remotePort.Visible = false;
                            label_PhoneNumber.Visible = false;
                            label_pin.Visible = false;
                        }
                        break;
                    case "TCP_IN":
                        {
                            tb_numToCall.Visible = true;
                            tb_remotePassword.Visible = false;
                            tb_remotePassword.Enabled = false;
                            tb_remoteHost.Visible = false;
                            this.num_remotePort.Visible = false;
                            label_PhoneNumber.Visible = true;
                            label_PhoneNumber.Text = Strings.GRANTED_CLIENT;
                            label_pin.Visible = false;
                        }
                        break;

                    case "TCP_OUT":
                        {
                            tb_numToCall.Visible = false;
                            tb_remotePassword.Visible = true;
                            tb_remotePassword.Enabled = true;
                            tb_remoteHost.Visible = true;
                            this.num_remotePort.Visible = false;
                            label_PhoneNumber.Visible = true;
                            label_PhoneNumber.Text = "Server:";
                            label_pin.Visible = true;
                            label_pin.Text = "Password:";
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void notify_icon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.HideMe(false);
        }

        #endregion

        #region APPLICATION

        /// <summary>
        /// Closing by the user or by Windows hides to the tray while a link is active unless
        /// reallyCloseFlag is set. Other close reasons pass through to the base handler.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only user and shutdown closes are intercepted, and not when an update asked to
            // close.
            if ((e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.WindowsShutDown) && !updateCloseRequested)
            {
                if (e.CloseReason == CloseReason.WindowsShutDown)
                    askSureClosing = false;

                // With a link active and no forced close, the close is cancelled and the window
                // hides to the tray.
                if (!reallyCloseFlag && clientState != Enum_clientState.DISCONNECTED)
                {
                    e.Cancel = true;
                    this.HideMe(true);
                    return;
                }
                else
                {
                    // When idle or forced, the user must confirm, unless askSureClosing was
                    // cleared.
                    if (askSureClosing &&
                        T_messageBox.Show(Strings.QUESTION_CLOSE, Strings.LABEL_CLOSING, T_MsgBoxButtons.YesNo, T_MsgBoxIcon.Question) == DialogResult.No)
                    {
                        e.Cancel = true;
                        // Clears the flag so a later close with the link active still hides
                        // instead of exiting; docked, with no tray to hide to, it stays set.
                        reallyCloseFlag = this.IsDockedMDI;
                        return;
                    }
                }
            }
            // The counter timer is destroyed only when the close goes ahead; the cancelled paths
            // return before this line.
            T_tools.Destroy(ref packetCounterTimer);
            base.OnFormClosing(e);
        }

        private void Client_form_FormClosed(object sender, FormClosedEventArgs e)
        {            
            // Disposing the tray icon removes it from the notification area once the form has
            // closed.
            T_tools.Destroy(ref notify_icon);
        }

        private void Client_form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Raised from base.OnFormClosing, so it runs only when OnFormClosing did not cancel
            // first.
            T_tools.Destroy(ref updater);   
        }

        #endregion

        #region ELEMENTS

        private void plantsDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Adding rows reuses the removal handler to recompute the remove button's state.
            this.plantsDataGridView_RowsRemoved(null, null);
        }

        private void plantsDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // The remove button is enabled only while the grid has at least one row.
            this.button_removePlant.Enabled = (this.plantsDataGridView.Rows.Count == 0) ? false : true;
        }

        private void plantsDataGridView_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // The edit boxes follow the selection and are all disabled when no row is selected.
            bool flag = this.plantsDataGridView.SelectedRows.Count > 0;
            this.tb_name.Enabled = flag;
            this.tb_note.Enabled = flag;
            this.tb_phoneNumber.Enabled = flag;
            this.tb_pin.Enabled = flag;
        }

        private void plantsDataGridView_Click(object sender, EventArgs e)
        {
            // A click on the grid copies the current row's number and pin into the call fields and
            // updates the edit boxes.
            this.phoneNumberOrPin_TextChanged(this, null);
            this.plantsDataGridView_RowStateChanged(null, null);
        }
        #endregion

        #region SECRETARY

        private void label_remote_MouseDown(object sender, MouseEventArgs e)
        {
            // The pre-increment makes the tenth mouse-down open the hidden menu, and the count
            // then starts again from zero.
            if (++hiddenMenuClickCounter == 10)
            {
                hiddenMenuClickCounter = 0;
                using (var menu = new HiddenPasswordMenu())
                    menu.ShowDialog();
            }
        }

        private void infoPicture_Click(object sender, EventArgs e)
        {
            // Each message is an array with the caption at [0] and the text at [1], shown one box
            // after another.
            if (disclaimer.HasMessages)
            {                
                foreach (var item in disclaimer.Messages)                    
                    T_messageBox.Show(item[1], item[0], T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Information);                
            }
        }

        #endregion

        #endregion

        private void configureRemoteDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The configurator opens modelessly with the number currently in tb_numToCall.
            SMSConfigurator sms = new SMSConfigurator(this.tb_numToCall.Text);
            sms.Show();
        }
    }
}
