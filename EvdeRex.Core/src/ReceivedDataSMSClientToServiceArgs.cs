using System;
using System.Collections.Generic;
namespace EvdeRex.Core
{
    public class ReceivedDataSMSClientToServiceArgs : EventArgs
    {
        private string[] _data;
        private Enum_EvdeRex_CommandSMSClientToServiceCode _command;
        private object _senderSMSClient;

        /// <summary>
        /// Data del comando spedito, il primo è di solito il codice della bridge
        /// </summary>
        public string[] Data
        {
            get { return _data; }
        }
        /// <summary>
        /// Comando da eseguire, viene spedito dal client e identifica l'azione da compiere
        /// </summary>
        public Enum_EvdeRex_CommandSMSClientToServiceCode Command
        {
            get { return _command; }
        }
        /// <summary>
        /// Restituisce l'SMSClient che ha spedito il messaggio
        /// </summary>
        public object SenderSMSClient
        {
            get { return _senderSMSClient; }
        }

        
        /// <summary>
        /// Analizza i dati del comando e li inserisce all'interno dei campi private
        /// </summary>
        public ReceivedDataSMSClientToServiceArgs(object sender, string data)
        {
            //vengono separati i dati del comando
            this._senderSMSClient = sender;
            List<string> separatedData = new List<string>(data.Split(Constants.c_SMSCLIENT_COMMAND_SEPARATOR_CHAR));

            //se il data è diviso in due la stringa è composta da <comando>û<dati>
            if (separatedData.Count == 2)
            {
                this._command = EvdeRex_SMSClientCommands.EvdeRex_DecodeCommandToServiceString(separatedData[0]);
                this._data = separatedData[1].Split(Constants.c_SMSCLIENT_ARGS_SEPARATOR_CHAR);
            }
            else
                //c'è il comando ma non ci sono parametri
                if (separatedData.Count == 1)
                {
                    this._command = EvdeRex_SMSClientCommands.EvdeRex_DecodeCommandToServiceString(separatedData[0]);
                    this._data = null;
                }
                else
                {
                    this._command = Enum_EvdeRex_CommandSMSClientToServiceCode.UNKNOWN;
                    this._data = null;
                }
        }


    }
}
