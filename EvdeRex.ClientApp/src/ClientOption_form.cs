/*
 * Lets the user edit the client's connection settings: serial port parameters, interface mode,
 * write timeout, client ID, PIN and local IP address. The constructor fills each combo box from
 * VSerial lists or from the host's addresses. It then selects each stored GeneralSettings value
 * only when that value appears in the offered list, and finally calls SetSerialMode so the serial
 * controls are enabled or disabled to match the mode. The close button writes every field back to
 * GeneralSettings if a port is selected; otherwise it asks whether to leave without saving.
 */
using Talribex.T_Tools;
using System;
using System.Windows.Forms;
using EvdeRex.Core;
using System.Collections.Generic;
using System.Net;
namespace EvdeRex.ClientApp
{
    public partial class ClientOption_form : Form
    {
        /// <summary>
        /// Mode last applied by SetSerialMode; a mode combo with no selection (-1) is stored here
        /// as mode value 1.
        /// </summary>
        GeneralSettings.Enum_InterfaceMode serialMode;     
      

        public ClientOption_form()
        {
            Log.TLogger.Info("Client option window show");
            // The culture is set before InitializeComponent because the resource manager used
            // there picks localized texts and layout by the current UI culture.
            if (Program.globalCultureInfo != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = Program.globalCultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = Program.globalCultureInfo;
            }
            InitializeComponent();

            /* Init ComboBoxes */
            List<string> port_list = VSerial.GetPortsList();
            combo_portName.DataSource = port_list;

            List<int> speed_list = VSerial.GetSpeedList();
            combo_portSpeed.DataSource = speed_list;

            List<int> data_bits = VSerial.GetDataBits();
            combo_databits.DataSource = data_bits;

            List<string> stop_bits = VSerial.GetStopBits();
            combo_stopbit.DataSource = stop_bits;

            List<string> flow_control = VSerial.GetFlowControls();
            combo_flowcontrol.DataSource = flow_control;

            List<string> parity_modes = VSerial.GetParityModes();
            combo_parity.DataSource = parity_modes;

            List<string> talribexInt_modes = VSerial.GetTalribexInterfaceMode();
            // If binding or the selection below raises SelectedIndexChanged at index 0, the
            // handler writes defaults into the serial combos, so they must already be bound here;
            // the stored values selected after this then replace those defaults.
            combo_talribexInterfaceMode.DataSource = talribexInt_modes;


            /* Init Values to ComboBoxes*/
            if((int)GeneralSettings.GetVal< GeneralSettings.Enum_InterfaceMode>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE) >= (int)GeneralSettings.Enum_InterfaceMode.CAN 
                && (int)GeneralSettings.GetVal<GeneralSettings.Enum_InterfaceMode>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE) <= (int)GeneralSettings.Enum_InterfaceMode.RS485)
            {
                // The stored mode number is used directly as the combo index, so the order of
                // GetTalribexInterfaceMode must match Enum_InterfaceMode; the range check above
                // keeps out values with no entry.
                combo_talribexInterfaceMode.SelectedIndex = (GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE));
            }


            // Each stored value is selected only if it is among the offered items; otherwise the
            // combo keeps whatever binding selected.
            if (port_list.Contains(GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__NAME)))
            {
                combo_portName.SelectedItem = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__NAME);
            }
            if (speed_list.Contains(GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__SPEED)))
            {
                combo_portSpeed.SelectedItem = GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__SPEED);
            }
            if (data_bits.Contains(GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__DATABITS)))
            {
                combo_databits.SelectedItem = GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__DATABITS);
            }
            if (stop_bits.Contains(GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__STOPBIT)))
            {
                combo_stopbit.SelectedItem = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__STOPBIT);
            }
            if (flow_control.Contains(GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__HANDSHAKE)))
            {
                combo_flowcontrol.SelectedItem = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__HANDSHAKE);
            }
            if (parity_modes.Contains(GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__PARITY)))
            {
                combo_parity.SelectedItem = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__PARITY);
            }
            // The stored timeout is matched as text against the items, and its index is taken as
            // value / 100, so a stored 300 selects index 3; this lands on the matching entry only
            // if the items run in steps of 100 from 0.
            if (combo_writeTimeout.Items.Contains((GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__WRITETIMEOUT)).ToString()))
            {
                combo_writeTimeout.SelectedIndex = (GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__WRITETIMEOUT)) / 100;
            }
            else
            {
                // Any stored timeout not among the items falls back to the first entry.
                combo_writeTimeout.SelectedIndex = 0;
            }


            tb_clientID.Text = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_ID);
            tb_pin.Text = GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_PASSWORD);
            

            //IP adresy
            string hname = Dns.GetHostName();
            // Lists every address the local host name resolves to; these become the choices for
            // the local IP.
            IPHostEntry iphe = Dns.GetHostEntry(hname);

            combo_IPList.DataSource = iphe.AddressList;

            Log.TLogger.Info("Number of network cards found: {0}",iphe.AddressList.Length);

            //Vyberu tu co sem zadal jinak beru tu defaultni co jsem mel.
           
            IPAddress add;
            // The stored local IP is resolved to an address first; if that fails, the combo stays
            // on whatever binding selected.
            if (Talribex_network.GetResolvedConnectionIPAddress(GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_IP), out add))
            {
                foreach (IPAddress a in iphe.AddressList)
                {
                    // Compared with Equals, so the match is by address value rather than by
                    // reference.
                    if (a.Equals(add))
                    {
                        combo_IPList.SelectedItem = a;                       
                        break;
                    }
                }
                //toto se nastavi pokud to je localhost  
                if(IPAddress.IsLoopback(add))
                    combo_IPList.SelectedItem = add;
                
            }

           

          
            // Run last so the enabled state of the data bits, flow control, parity and stop bit
            // combos matches the final mode, including when the stored mode was out of range and
            // never selected.
            SetSerialMode();
        }


        private void button_close_Click(object sender, EventArgs e)
        {
            string error = string.Empty;
            // A selected port is the only condition checked before saving.
            if (combo_portName.SelectedIndex == -1)
                error += EvdeRex.ClientApp.International.Strings.ERROR_NO_COM_SELECTED + "\n";


            if (error == string.Empty)
            {
                Log.TLogger.Info("Saving data");
                //save data
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__NAME, combo_portName.Text, false);
                // Combo values are saved as their display text, while the constructor reads data
                // bits, speed and write timeout back as integers.
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__DATABITS, combo_databits.Text, false);
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__HANDSHAKE, combo_flowcontrol.Text, false);
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__PARITY, combo_parity.Text, false);
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__WRITETIMEOUT, combo_writeTimeout.Text, false);
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__SPEED, combo_portSpeed.Text, false);
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__STOPBIT, combo_stopbit.Text, false);
                // The mode is saved as the combo index, matching the constructor, which uses the
                // stored number directly as the index.
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__INTERFACE_MODE, combo_talribexInterfaceMode.SelectedIndex, false);
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_ID, tb_clientID.Text, false);


                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_PASSWORD,tb_pin.Text, false);                
                // The IP is saved as the address text shown in the combo, which the constructor
                // resolves again the next time the form opens.
                GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_IP, combo_IPList.Text, false);
                Close();

            }
            else
            {
                // If the user accepts the warning, the form closes without saving anything;
                // otherwise it stays open so the error can be corrected.
                if (T_tools.WarningMessageAccepted(EvdeRex.ClientApp.International.Strings.ERROR_THERE_ARE_ERRORS + ":\n" + error + EvdeRex.ClientApp.International.Strings.QUESTION_EXIT_NO_SAVE, EvdeRex.ClientApp.International.Strings.LABEL_WARNING))
                {
                    System.Media.SystemSounds.Exclamation.Play();
                    Close();
                }
            }

        }

       
    }
}
