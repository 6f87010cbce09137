/*
 * Holds the helpers that the form's handlers share: hiding to the tray, forced closing, reading
 * the selected mode, the ring-attempt countdown, and reporting to the remote controller. It also
 * holds the handlers for the updater and for the TCP remote-control monitor. The connect, answer
 * and test commands act only while the client is DISCONNECTED, and they drive the same
 * ConnectButtonClickFunction that a click on the connect button runs. Answers go back through
 * SendToRemoteControl, which sends only to an authenticated controller. Most remote handlers
 * marshal to the UI thread before touching controls or clientState.
 */
#region NAMESPACES
using EvdeRex.ClientApp.International;
using EvdeRex.ClientApp.Remote;
using EvdeRex.Core;
using EvdeRex.Core.Update;
using EvdeRex.Log;
using EvdeRex.PhoneNumberValidator;
using Talribex.T_Controls;
using Talribex.T_Tools;
using System;
using System.Drawing;
#endregion

namespace EvdeRex.ClientApp
{
    public sealed partial class Client_form
    {
        /// <summary>
        /// Hide the Client
        /// </summary>
        /// <param name="hidden">If true the client will be hidden else it will be shown</param>
        private void HideMe(Boolean hidden)
        {
            // When docked in an MDI parent, the form neither hides nor shows here. Otherwise,
            // hiding also drops the taskbar button and shows a 5-second tray balloon, and showing
            // re-enables the tray's Hide item and brings the window to the front.
            if (!this.IsDockedMDI)
            {
                if (hidden)
                {
                    this.Hide();
                    this.notify_icon.BalloonTipText = Strings.TRY_HIDDEN;
                    this.notify_icon.BalloonTipTitle = Strings.PLEASE_NOTE;
                    this.notify_icon.ShowBalloonTip(5000);
                    this.hideToolStripMenuItem1.Enabled = false;
                }
                else
                {
                    this.Show();
                    this.hideToolStripMenuItem1.Enabled = true;
                    EvdeRex.Core.Utility.SetForegroundWindow(this.Handle.ToInt32());
                }

                ShowInTaskbar = !hidden;
            }
        }

        /// <summary>
        /// Close the Client
        /// </summary>
        /// <param name="really">True: close definitely. False: you can stop the closing operation</param>
        private void Close(bool really)
        {
            // Close(false) does nothing. With true, reallyCloseFlag is set so OnFormClosing exits
            // instead of hiding, and this.Close() then calls the parameterless Form.Close, not
            // this overload.
            if (really)
            {
                TLogger.Info("Closing application");
                reallyCloseFlag = true;
                this.Close();
            }
        }

        /// <summary>
        /// Returns the mode of the first checked radio, in this fixed order. If none of the seven
        /// tested radios is checked, which is the case when radio_TCPdirect_in is selected, the
        /// result is INCOMING_TCP_DIRECT.
        /// </summary>
        private Enum_clientMode checkReqMode()
        {
            if (radio_bridged.Checked)
                return Enum_clientMode.BRIDGED;

            if (radio_bus.Checked)
                return Enum_clientMode.BUS;

            if (radio_answer.Checked)
                return Enum_clientMode.CALLED;

            if (radio_listener.Checked)
                return Enum_clientMode.BUS_LISTENER;

            if (radio_p2p.Checked)
                return Enum_clientMode.P2P;

            if (radio_speaker.Checked)
                return Enum_clientMode.BUS_SPEAKER;

            if (radio_TCPdirect_out.Checked)
                return Enum_clientMode.OUTCOMING_TCP_DIRECT;

            return Enum_clientMode.INCOMING_TCP_DIRECT;
        }

        private void LockAll(Boolean locked)
        {            
            // Only the connect button is locked; the rest of the form stays usable during an
            // update.
            this.Button_connect.Enabled = !locked;
        }

        /// <summary>
        /// Starts at attempt 1 with a full countdown, which attemptTimer_Tick then decrements once
        /// a second.
        /// </summary>
        private void StartAttempts(){ attemptNo = 1; attemptTimeout = Constants.c_CLIENT_CALLS_ATTEMPT_DURATION; attemptTimer.Start(); }
        private void NextAttempt()
        {
            // The pre-increment means that, with a maximum of 3, attempts 2 and 3 re-ring, and the
            // tick that would start attempt 4 closes the connection instead. The re-ring command
            // is sent only while the socket is connected, but the countdown is refilled either
            // way.
            if (++attemptNo <= Constants.c_CLIENT_CALLS_MAX_ATTEMPTS)
            {
                if (connection_tcp != null && connection_tcp.IsConnected)
                    connection_tcp.SendData(Constants.c_CLIENT_WAITING_COMMAND__RE_RING + Constants.c_DATA_SETUP_END_STRING);
                attemptTimeout = Constants.c_CLIENT_CALLS_ATTEMPT_DURATION;
            }
            else
                this.connection_tcp?.CloseConnection();
        }
        private void EndAttempts() { attemptTimer.Stop(); }
        private Boolean SendToRemoteControl(EvdeRex_RemoteResponse msg)
        {
            // Returns whether the message went out, so callers can fall back to a local box when
            // no authenticated controller is present, as StartClientConnection does.
            if (remoteControl != null && remoteControl.IsAuthenticated)
            {
                remoteControl.ExternalResponse(msg);
                return true;
            }
            return false;
        }        

        private void MessageBoxShow(String text, String caption, T_MsgBoxButtons buttons, T_MsgBoxIcon icon)
        {
            // NoPopUpOnGui is true only when remoteControl exists, so the else branch always has a
            // controller to send the icon and text to.
            if (!NoPopUpOnGui)
                T_messageBox.Show(text, caption, buttons, icon);
            else
                remoteControl.SendMessage(icon, text);
        }

        #region UPDATER ELEMENTS MANAGEMENT

        private void updater_UpdateStartEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // While the update runs, the status label turns orange-red and the progress bar
                // restarts from zero. updater_UpdateDoneEvent hides the bar again and unlocks the
                // button.
                this.steplabel_status.ForeColor = Color.OrangeRed;
                LockAll(true);
                this.pb_update.Value = 0;
                this.pb_update.Visible = true;
            }));
        }

        private void updater_UpdateMessageEvent(object sender, Talribex.T_Tools.GenericDataArgs<Enum_updateMessage> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // Each of these eight updater messages maps to one localized status text; any
                // other value leaves the label as it is.
                switch (e.Data)
                {
                    case Enum_updateMessage.SEARCHING:
                        this.steplabel_status.Text = Strings.UPDATE_MSG_SEARCH;
                        break;
                    case Enum_updateMessage.ERROR:
                        this.steplabel_status.Text = Strings.UPDATE_MSG_ERROR;
                        break;
                    case Enum_updateMessage.DOWNLOADING:
                        this.steplabel_status.Text = Strings.UPDATE_MSG_DOWNLOADING;
                        break;
                    case Enum_updateMessage.DONE:
                        this.steplabel_status.Text = Strings.UPDATE_MSG_DONE;
                        break;
                    case Enum_updateMessage.ABORTED:
                        this.steplabel_status.Text = Strings.UPDATE_MSG_ABORTED;
                        break;
                    case Enum_updateMessage.NETWORK_ERROR:
                        this.steplabel_status.Text = Strings.UPDATE_MSG_NETWORK_ERROR;
                        break;
                    case Enum_updateMessage.UPDATE_FOUND:
                        this.steplabel_status.Text = Strings.UPDATE_MSG_UPDATE_FOUND;
                        break;
                    case Enum_updateMessage.NO_UPDATE_AVAILABLE:
                        this.steplabel_status.Text = Strings.UPDATE_MSG_NO_UPDATE_AVAILABLE;
                        break;
                }
            }));
        }

        private void updater_PercentUpdateEvent(object sender, Talribex.T_Tools.GenericDataArgs<int> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // The percentage goes straight to the progress bar, whose Value setter throws if
                // the number is outside the bar's Minimum to Maximum range.
                this.pb_update.Value = e.Data;
            }));
        }

        private void updater_UpdateDoneEvent(object sender, Talribex.T_Tools.GenericDataArgs<bool> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                LockAll(false);
                // e.Data reports whether an update is ready. Setup launches only if the user
                // accepts, and then updateCloseRequested makes OnFormClosing skip both the
                // question and the hide-to-tray path.
                if (e.Data && Talribex.T_Controls.Utility.T_WarningMessageAccepted(Strings.UPDATE_QUESTION_WANT_UPDATE, Strings.PLEASE_NOTE))
                {
                    this.updater.LaunchSetup();
                    updateCloseRequested = true;
                    this.Close(true);
                }
                // Puts back the DISCONNECTED text and colour in place of the updater's last
                // message.
                this.steplabel_status.Show((int)Enum_clientState.DISCONNECTED);
                this.pb_update.Visible = false;
            }));
        }

        #endregion

        #region REMOTE CONTROL

        private void remoteControl_RemoteDisconnectedEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // Red marks the remote controller as gone. The group boxes are re-enabled, and
                // then SetState(clientState) reapplies the enablement rules for the current state.
                label_remote.BackColor = Color.Red;
                groupBox_connection.Enabled = true;
                groupBox_PB.Enabled = true;
                SetState(clientState);
            }));
        }

        private void remoteControl_RemoteConnectionRequestedEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                this.label_remote.Visible = true;
                // Yellow marks a controller that has connected but has not yet been granted; lime
                // follows in the granted handler. The group boxes lock, and SetState reapplies the
                // button rules.
                this.label_remote.BackColor = Color.Yellow;
                this.groupBox_connection.Enabled = false;
                this.groupBox_PB.Enabled = false;
                SetState(clientState);
            }));
        }

        private void remoteControl_RemoteConnectionGrantedEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                label_remote.BackColor = Color.Lime;
            }));
        }

        private void remoteControl_DisconnectionRequestedEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // The disconnect command reuses the connect toggle, which closes the TCP
                // connection in any state other than DISCONNECTED.
                if (clientState != Enum_clientState.DISCONNECTED)
                    ConnectButtonClickFunction();
            }));
        }

        private void remoteControl_TestEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // The test command runs the server test by clicking its menu item, and only while
                // the client is idle.
                if(clientState == Enum_clientState.DISCONNECTED)
                    this.serverTestToolStripMenuItem.PerformClick();
            }));
        }

        private void remoteControl_ConnectionCommandRequestedEvent(object sender, Talribex.T_Tools.GenericDataArgs<ConnectionRequestsDataArgs> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {                
                if (clientState == Enum_clientState.DISCONNECTED)
                {
                    // The request fills the form as a user would. The pin goes in first so
                    // tb_remotePassword validates it, the number is written as
                    // pnd.FullNumber_with00, and checking radio_bridged switches to the PHONE
                    // layout so StartClientConnection validates both boxes. Then the connect
                    // toggle starts the call. Invalid input is answered with
                    // ERROR_WRONG_PARAMETERS instead.
                    PhoneNumberData pnd = new PhoneNumberData(e.Data.Number, false);
                    tb_remotePassword.Text = e.Data.Pin;
                    if (pnd.IsValid && tb_remotePassword.IsValid)
                    {
                        tb_numToCall.Text = pnd.FullNumber_with00;
                        this.radio_bridged.Checked = true;
                        ConnectButtonClickFunction();
                    }
                    else
                    {                        
                        SendToRemoteControl(EvdeRex_RemoteResponse.ERROR_WRONG_PARAMETERS);
                    }
                }
            }));
        }

        private void remoteControl_AnswerCommandRequestedEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                if (clientState == Enum_clientState.DISCONNECTED)
                {
                    this.radio_answer.Checked = true;
                    ConnectButtonClickFunction();
                }
            }));
        }

        private void remoteControl_SerialConfigCommandRequestedEvent(object sender, Talribex.T_Tools.GenericDataArgs<SerialConfig> e)
        {            
            // These serial settings are only stored. They take effect at the next connect, when
            // ConnectButtonClickFunction reads them to open the port.
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__SPEED, e.Data.Baudrate);
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__NAME, e.Data.Name);
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__DATABITS, e.Data.Databits);
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__PARITY, e.Data.Parity);
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__STOPBIT, e.Data.Stopbits);
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__HANDSHAKE, e.Data.FlowControl);
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__WRITETIMEOUT, e.Data.WriteTimeout);
            TLogger.Info("Serial port set to {0} at {1}", e.Data.Name, e.Data.Baudrate);
        }

        private void remoteControl_CloseAppEvent(object sender, EventArgs e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // A remote close skips the Yes/No question and forces a real close instead of
                // hiding to the tray.
                askSureClosing = false;
                Close(true);
            }));
        }

        private void remoteControl_ShowEvent(object sender, GenericDataArgs<bool> e)
        {
            ControlExtensions.UIThreadInvoke(new Action(() =>
            {
                // e.Data true shows the window and false hides it.
                this.HideMe(!e.Data);
            }));
        }        

        #endregion

        private void remoteControl_ErrorSocketEvent(object sender, GenericDataArgs<string> e)
        {
            // Shown as a local box whatever NoPopUpOnGui says.
            T_messageBox.Show(e.Data, Strings.LABEL_ERROR, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Error);
        }
    }
}
