/*
 * Handles the events raised by the TCP link, the virtual serial port, the CAN codec, the
 * disclaimer checker and the two timers, and routes state changes through SetState, which keeps
 * the client state and the controls in step. When the TCP side reports a connection,
 * tcpConnection_Connected picks one of two data paths from the interface-mode setting. In clear
 * mode, serial bytes go straight to TCP and TCP bytes straight to serial. In CAN mode, both
 * directions pass through a fresh CAN_codec, and the codec's output events feed the two links.
 * Most handlers marshal their work to the UI thread through ControlExtensions.UIThreadInvoke
 * before touching controls or clientState, and entering DISCONNECTED unhooks every data path so
 * the next connection is wired from scratch.
 */
#region NAMESPACES
using EvdeRex.ClientApp.International;
using EvdeRex.ClientApp.Remote;
using EvdeRex.Core;
using EvdeRex.Log;
using Talribex.T_Controls;
using Talribex.T_Tools;
using System;
using System.IO.Ports;
using System.Net;
#endregion

namespace EvdeRex.ClientApp
{
    public sealed partial class Client_form
    {
        /// <summary>
        /// Called on data from SERIAL
        /// </summary>
        private void tcpSerial_DataReceivedTCPCom_Clear(object sender, GenericDataArgs<byte[]> e)
        {
            // Shares its lock with the CAN-mode serial handler, so serial chunks are forwarded to
            // the TCP link one at a time and in arrival order.
            lock (threadLocker_fromSerial)
            {
                connection_tcp.SendData(e.Data);
            }
        }
        /// <summary>
        /// Called on data from TCP
        /// </summary>
        private void tcpConnection_DataReceivedEvent_Clear(object sender, GenericDataArgs<byte[]> e)
        {            
            // The TCP-to-serial direction in clear mode takes no lock before writing to the serial
            // port.
            connection_serialPort.SendData(e.Data);
        }

        //===============================================        
        private void tcpSerial_DataReceivedTCPCom_toDecode(object sender, Talribex.T_Tools.GenericDataArgs<byte[]> e)
        {
            lock (threadLocker_fromSerial)
            {
                // In CAN mode, serial bytes are not forwarded directly. The codec takes them, and
                // whatever it produces comes back through CanCodec_TCPDataToSendEvent or
                // CanCodec_SerialDataToSendEvent.
                codec_CAN.SerialDataReceived(e.Data);
            }
        }        
        private void tcpConnection_DataReceivedEvent_toDecode(object sender, Talribex.T_Tools.GenericDataArgs<byte[]> e)
        {
            // TCP input uses a different lock from serial input. Calls from the same direction are
            // serialized, but a serial chunk and a TCP chunk can reach the codec at the same time.
            lock (threadLocker_fromTCP)
            {
                codec_CAN.TCPDataReceived(e.Data);
            }
        }

        private void CanCodec_TCPDataToSendEvent(object sender, Talribex.T_Tools.GenericDataArgs<byte[]> e)
        {
            // Codec output for the TCP side is sent in every client state.
            connection_tcp.SendData(e.Data);
        }
        private void CanCodec_SerialDataToSendEvent(object sender, Talribex.T_Tools.GenericDataArgs<byte[]> e)
        {
            // Codec output for the serial side is dropped until the state is ONLINE, which only
            // tcpConnection_DirectEvent sets.
            if (clientState == Enum_clientState.ONLINE)
            {
                connection_serialPort.SendData(e.Data);
            }
        }
        //------------

        private void tcpConnection_WaitEvent(object sender, EventArgs e)
        {
            // A wait command from the server turns this client into the listening side. The state
            // becomes WAITING, and StartHostConnection listens for the client named in
            // tb_numToCall.
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                SetState(Enum_clientState.WAITING);
                // On the UI thread, since it reads text boxes.
                StartHostConnection();
            }));
        }
        private void tcpConnection_DisconnectedEvent(object sender, EventArgs e)
        {
            // In the incoming states TRYING_CONNECTION_IN, WAITING and CONNECTED_IN, a dropped
            // socket does not change the state here, because tcpConnection_DisconnectRequestEvent
            // re-arms the listener for those states. Every other state moves to DISCONNECTED.
            if (clientState != Enum_clientState.TRYING_CONNECTION_IN &&
                 clientState != Enum_clientState.WAITING &&
                 clientState != Enum_clientState.CONNECTED_IN)
            {
                ControlExtensions.UIThreadInvoke(new Action(() =>
                {
                    SetState(Enum_clientState.DISCONNECTED);
                }));
            }
        }        
        private void tcpConnection_RedirectEvent(object sender, Talribex.T_Tools.GenericDataArgs<String> e)
        {
            IPAddress ip;
            // An address parses as is and a host name is resolved; if neither works, ip stays null
            // and is passed to CallTo as it is.
            Talribex_network.GetResolvedConnectionIPAddress(e.Data, out ip);
            // Only the host changes on a redirect. The port is again the configured server data
            // port, and the mode, number and password are read from the form once more.
            connection_tcp.CallTo(ip, GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT), checkReqMode(), this.tb_numToCall.Text, this.tb_remotePassword.Text);
        }
        private void tcpConnection_DisconnectRequestEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // For the incoming states, a disconnect request re-arms the listener: the state
                // drops back to TRYING_CONNECTION_IN and StartHostConnection listens again. In any
                // other state, the remote controller gets a server-connection error and the client
                // goes DISCONNECTED.
                if (clientState == Enum_clientState.TRYING_CONNECTION_IN ||
                    clientState == Enum_clientState.WAITING ||
                    clientState == Enum_clientState.CONNECTED_IN)
                {
                    SetState(Enum_clientState.TRYING_CONNECTION_IN);
                    StartHostConnection();
                }
                else
                {
                    SendToRemoteControl(EvdeRex_RemoteResponse.ERROR_SERVER_CONNECTION);
                    SetState(Enum_clientState.DISCONNECTED);
                }
            }));
        }
        private void connection_tcp_ConnectionFailEvent(object sender, EventArgs e)
        {
            // On a failed connection, the configured server URI is checked for a disclaimer. Any
            // disclaimer reported comes back through Disclaimer_Event, which disconnects and shows
            // it.
            disclaimer.CheckForDisclaimer(GeneralSettings.GetVal<String>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_URI));
        }
        private void tcpConnection_DirectEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // The direct command is the point where data may flow. ONLINE starts the counters,
                // links the serial port and opens the codec's serial output.
                SetState(Enum_clientState.ONLINE);
            }));
        }
        private void tcpConnection_Connected(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // An outgoing attempt becomes CONNECTED_OUT; any other prior state, which is the
                // listener side, becomes CONNECTED_IN.
                this.SetState(clientState == Enum_clientState.TRYING_CONNECTION_OUT ? Enum_clientState.CONNECTED_OUT : Enum_clientState.CONNECTED_IN);

                // All four data handlers are unhooked before one pair is hooked again, so no
                // handler from an earlier session is attached twice. A new delegate can unhook an
                // older one because delegates to the same method and target compare equal.
                connection_tcp.DataReceivedEvent -= new GenericDataHandler<byte[]>(tcpConnection_DataReceivedEvent_toDecode);
                connection_serialPort.DataReceivedFromTCPComEvent -= new GenericDataHandler<byte[]>(tcpSerial_DataReceivedTCPCom_toDecode);
                connection_tcp.DataReceivedEvent -= new GenericDataHandler<byte[]>(tcpConnection_DataReceivedEvent_Clear);
                connection_serialPort.DataReceivedFromTCPComEvent -= new GenericDataHandler<byte[]>(tcpSerial_DataReceivedTCPCom_Clear);

                // In CAN mode, a new codec is built for each connection. Its two output events are
                // hooked, and then both inputs are routed to it.
                if (GeneralSettings.GetVal<GeneralSettings.Enum_InterfaceMode>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE) == GeneralSettings.Enum_InterfaceMode.CAN)
                {

                    codec_CAN = new CAN_codec();
                    codec_CAN.SerialDataToSendEvent += new GenericDataHandler<byte[]>(CanCodec_SerialDataToSendEvent);
                    codec_CAN.TCPDataToSendEvent += new GenericDataHandler<byte[]>(CanCodec_TCPDataToSendEvent);
                    connection_tcp.DataReceivedEvent += new GenericDataHandler<byte[]>(tcpConnection_DataReceivedEvent_toDecode);
                    connection_serialPort.DataReceivedFromTCPComEvent += new GenericDataHandler<byte[]>(tcpSerial_DataReceivedTCPCom_toDecode);
                }

                else
                {
                    // Clear mode first unhooks and destroys any codec left from an earlier CAN
                    // session, then wires the serial port and TCP directly to each other.
                    if (codec_CAN != null)
                    {
                        codec_CAN.SerialDataToSendEvent -= new GenericDataHandler<byte[]>(CanCodec_SerialDataToSendEvent);
                        codec_CAN.TCPDataToSendEvent -= new GenericDataHandler<byte[]>(CanCodec_TCPDataToSendEvent);
                        T_tools.Destroy(ref codec_CAN);
                    }
                    connection_tcp.DataReceivedEvent += new GenericDataHandler<byte[]>(tcpConnection_DataReceivedEvent_Clear);
                    connection_serialPort.DataReceivedFromTCPComEvent += new GenericDataHandler<byte[]>(tcpSerial_DataReceivedTCPCom_Clear);
                }
            }));
        }

        private void tcpConnection_BridgingEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // Bridging only updates the status display and does not touch the data wiring.
                SetState(Enum_clientState.CONNECTING_REMOTE);
            }));
        }
        private void tcpConnection_CustomerNameEvent(object sender, GenericDataArgs<string> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // The server sends spaces as a replacement character and separates fields with a
                // divider. After decoding, field 0 is the customer name, which is saved to
                // settings without the last flag and shown; field 1, when present, fills the
                // expiry box. A one-field payload leaves the expiry box as it was.
                String str = e.Data.Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_SPACE_REPLACEMENT, ' ');
                String[] res = str.Split(Constants.c_DATA_ANSWER_INFO_MESSAGE_ARGS_DIVIDER.ToCharArray());
                if (res.Length > 0)
                {
                    GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__ACTUAL_CUSTOMER, res[0], false);
                    tb_customerNameInfo.Text = res[0];
                }
                if (res.Length > 1)
                    tb_deviceExpiryInfo.Text = String.Format(res[1]);
            }));
        }
        private void tcpConnection_DeviceInfoReceivedEvent(object sender, GenericDataArgs<string> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // Device info can span lines. The virtual CR marker becomes "\r\n", because a
                // multiline TextBox needs both characters to break a line.
                this.tb_deviceType.Text = e.Data.Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_SPACE_REPLACEMENT, ' ').Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_VIRTUAL_CR.ToString(), "\r\n");
            }));
        }
        private void tcpConnection_WarningReceivedEvent(object sender, GenericDataArgs<string> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // Warning, info and error messages share the same decoding, but they turn the
                // virtual CR into a single '\n', unlike the "\r\n" used for the device box.
                String str = e.Data.Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_SPACE_REPLACEMENT, ' ').Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_VIRTUAL_CR, '\n');
                // MessageBoxShow sends the text to the remote controller instead of opening a box
                // when NoPopUpOnGui is set.
                MessageBoxShow(Strings.LABEL_WARNING + " - " + str, Strings.SERVER_ANSWER, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Warning);
            }));
        }
        private void tcpConnection_InfoReceivedEvent(object sender, GenericDataArgs<string> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                String str = e.Data.Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_SPACE_REPLACEMENT, ' ').Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_VIRTUAL_CR, '\n');
                MessageBoxShow(str, Strings.SERVER_ANSWER, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Information);
            }));
        }
        private void tcpConnection_ErrorReceivedEvent(object sender, Talribex.T_Tools.GenericDataArgs<string> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                String str = e.Data.Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_SPACE_REPLACEMENT, ' ').Replace(Constants.c_DATA_ANSWER_INFO_MESSAGE_VIRTUAL_CR, '\n');
                MessageBoxShow(Strings.LABEL_ERROR + " - " + str, Strings.SERVER_ANSWER, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Error);
            }));
        }

        private void attemptTimer_Tick(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // The timer ticks once a second, so attemptTimeout counts seconds down. When it
                // reaches zero, NextAttempt either re-rings and refills the count or, after the
                // last attempt, closes the connection.
                if (--attemptTimeout > 0)
                    debug_tb_attemptTimeout.Text = attemptTimeout.ToString();
                else
                    this.NextAttempt();
            }));
        }
        private void packetCounterTimer_Tick(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                if (connection_tcp != null)
                {
                    this.tb_data_rec.Text = String.Format("{0} pks - {1} bytes", connection_tcp.PacketsReceived, connection_tcp.ByteReceived);
                    this.tb_data_sent.Text = String.Format("{0} pks - {1} bytes", connection_tcp.PacketsSent, connection_tcp.ByteSent);
                    // Speed is the bytes moved since the previous tick multiplied by
                    // CONST_COUNTER_RATE. For example, 200 bytes received in one 500 ms tick shows
                    // 200 * 16 = 3200 bps, which is 400 bytes a second times 8 bits.
                    this.tb_send_speed.Text = String.Format("{0} bps", (connection_tcp.ByteSent - old_sent_data) * CONST_COUNTER_RATE);
                    this.tb_rec_speed.Text = String.Format("{0} bps", (connection_tcp.ByteReceived - old_rec_data) * CONST_COUNTER_RATE);
                    // The snapshots are updated only after both speeds have been computed, so the
                    // next tick measures only its own interval.
                    old_rec_data = connection_tcp.ByteReceived;
                    old_sent_data = connection_tcp.ByteSent;
                }
            }));
        }

        #region BRIDGING

        private void disclaimer_MessagePresenceEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // The info icon appears once the disclaimer checker reports stored messages.
                // Clicking it lists them through infoPicture_Click.
                infoPicture.Visible = true;
            }));
        }

        private void Disclaimer_Event(object sender, GenericDataArgs<String[]> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // A disclaimer ends the session. The remote controller is told first, then the
                // state goes DISCONNECTED, and the message shows with e.Data[0] as the caption and
                // e.Data[1] as the text.
                SendToRemoteControl(EvdeRex_RemoteResponse.ERROR_SERVER_CONNECTION);
                SetState(Enum_clientState.DISCONNECTED);
                MessageBoxShow(e.Data[1], e.Data[0], T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Stop);
            }));
        }

        #endregion

        /// <summary>
        /// Stores the new state and shows its text and colour in the step label by the enum's
        /// integer value, so Enum_clientState order must match STATE_STRINGS. It then runs the side
        /// effects for that state and sets the enablement of the menus, group boxes and connect
        /// button. Calling it with the current state, as the remote-control handlers do, runs every
        /// effect again.
        /// </summary>
        private void SetState(Enum_clientState newState)
        {
            clientState = newState;
            this.steplabel_status.Show((int)newState);

            // The menus and both group boxes are usable only in DISCONNECTED; every other state
            // leaves isClosable false.
            bool isClosable = false;
            bool is_connection_button_enabled = true;

            switch (newState)
            {
                case Enum_clientState.DISCONNECTED:
                    packetCounterTimer.Stop();
                    old_sent_data = old_rec_data = 0;
                    ResetSpeedBoxes();
                    isClosable = true;
                    //===
                    connection_tcp.DataReceivedEvent -= new GenericDataHandler<byte[]>(tcpConnection_DataReceivedEvent_toDecode);
                    // With every data path unhooked and the codec destroyed, no bytes cross
                    // between serial and TCP once disconnected, and the next Connected event
                    // rewires from scratch.
                    connection_serialPort.DataReceivedFromTCPComEvent -= new GenericDataHandler<byte[]>(tcpSerial_DataReceivedTCPCom_toDecode);
                    connection_tcp.DataReceivedEvent -= new GenericDataHandler<byte[]>(tcpConnection_DataReceivedEvent_Clear);
                    connection_serialPort.DataReceivedFromTCPComEvent -= new GenericDataHandler<byte[]>(tcpSerial_DataReceivedTCPCom_Clear);
                    if (codec_CAN != null)
                    {
                        codec_CAN.SerialDataToSendEvent -= new GenericDataHandler<byte[]>(CanCodec_SerialDataToSendEvent);
                        codec_CAN.TCPDataToSendEvent -= new GenericDataHandler<byte[]>(CanCodec_TCPDataToSendEvent);
                        T_tools.Destroy(ref codec_CAN);
                    }
                    //===
                    connection_serialPort.Stop();
                    tb_deviceExpiryInfo.Text = String.Empty;
                    tb_deviceType.Text = String.Empty;
                    this.Button_connect.Text = Strings.LABEL_CONNECT;
                    // While a remote controller's TCP link is up, the connect button stays
                    // disabled even when idle.
                    if (IsRemoteConnected)
                        is_connection_button_enabled = false;
                    // Stops any ring-attempt countdown left running by an outgoing call.
                    EndAttempts();
                    SendToRemoteControl(EvdeRex_RemoteResponse.STATUS_DISCONNECTED);
                    break;
                case Enum_clientState.TRYING_CONNECTION_IN:
                case Enum_clientState.TRYING_CONNECTION_OUT:
                    this.Button_connect.Text = Strings.LABEL_CANCEL;
                    this.ResetDataBoxes();
                    SendToRemoteControl(EvdeRex_RemoteResponse.STATUS_CONNECTING_SERVER);
                    break;
                case Enum_clientState.CONNECTED_IN:
                case Enum_clientState.CONNECTED_OUT:
                    this.Button_connect.Text = Strings.LABEL_DISCONNECT;
                    SendToRemoteControl(EvdeRex_RemoteResponse.STATUS_WAITING_REMOTE);
                    break;
                case Enum_clientState.WAITING:
                    this.Button_connect.Text = Strings.LABEL_DISCONNECT;
                    break;
                case Enum_clientState.ONLINE:
                    // Resets the TCP counters and the speed snapshots together, so the first speed
                    // reading starts from zero. The attempt timer stops because the call
                    // succeeded. Only now is the serial port linked; StartWithoutLinkEvent had
                    // opened it without linking.
                    packetCounterTimer.Start();
                    ResetSpeedBoxes();
                    connection_tcp.ResetCounters();
                    EndAttempts();
                    connection_serialPort.Link();
                    SendToRemoteControl(EvdeRex_RemoteResponse.STATUS_ONLINE);
                    break;
                default:
                    break;
            }

            optionsToolStripMenuItem.Enabled = serverOptionsToolStripMenuItem.Enabled = clientOptionsToolStripMenuItem.Enabled = softwareUpdateToolStripMenuItem.Enabled = isClosable;
            // A connected remote controller overrides isClosable and keeps both group boxes
            // disabled.
            this.groupBox_PB.Enabled = this.groupBox_connection.Enabled = (IsRemoteConnected) ? false : isClosable;           
            this.Button_connect.Enabled = is_connection_button_enabled;
        }

        private void ResetSpeedBoxes()
        {
            old_sent_data = old_rec_data = 0;
            this.tb_send_speed.Text = this.tb_rec_speed.Text = "-";
        }

        private void ResetDataBoxes()
        {
            if (connection_tcp != null)
                connection_tcp.ResetCounters();
            // Both counter boxes show "-" until the packet timer next writes them.
            this.tb_data_rec.Text = this.tb_data_sent.Text = "-";
        }
    }
}
