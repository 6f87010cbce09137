namespace EvdeRex.Core
{
    /// <summary>
    /// Keeps both directions of the protocol as pairs of encode and decode methods. A new command
    /// needs a constant, a case in the encoder and a case in the matching decoder. Without all
    /// three it round-trips to null or UNKNOWN. Client-to-service strings start with "C_" and
    /// service-to-client ones with "S_", so the two sets cannot collide.
    /// </summary>
    public static class EvdeRex_SMSClientCommands
    {

        #region comandi spediti dall'SMSClient al Service

        /// <summary>
        /// Comando di invio del codice di chiusura al Service
        /// </summary>
        private const string c_smsClient_PASSWORD = "C_PSW";
        /// <summary>
        /// Comando di invio SMS dall'SMS sender al service
        /// </summary>
        private const string c_smsClient_COMMAND_SEND_SMS = "C_SENDSMS";
        /// <summary>
        /// Comando di invio di un update di un animo remoto
        /// </summary>
        private const string c_smsClient_COMMAND_SEND_SENDER_UPDATE = "C_SENDINFOUPDATE";

        #endregion


        #region comandi spediti dal Service all'SMSClient

        /// <summary>
        /// Comando di inizio trasmissione
        /// </summary>
        private const string c_server_HELO = "S_ALOHA";
        /// <summary>
        /// comando di eseguito inviato da SMSClient
        /// </summary>
        private const string c_server_SMSSENT = "S_SMSSENT";
        /// <summary>
        /// comando di eseguito inviato da SMSClient
        /// </summary>
        private const string c_server_SMSSENDING = "S_SMSSENDING";
        /// <summary>
        /// comando di errore GSM da inviare ad SMSClient
        /// </summary>
        private const string c_server_GSMERROR = "S_GSMERR";
        /// <summary>
        /// comando di errore GSM da inviare ad SMSClient
        /// </summary>
        private const string c_server_GSMERROREND = "S_GSMEREND";
        /// <summary>
        /// comando di errore GSM da inviare ad SMSClient
        /// </summary>
        private const string c_server_GSMFATALERROR = "S_FATERR";
        /// <summary>
        /// comando di invio dell'SMS rimanenti in queue
        /// </summary>
        private const string c_server_SMSREMAINIGQUEUE = "S_REMQUE";
        /// <summary>
        /// comando di invio del numero degli SMS mandati dall'avviamento
        /// </summary>
        private const string c_server_TOTALSMSSENT = "S_TOTSENT";



        #endregion
        /// <summary>
        /// Decodifica il comando di un SMSClient in comandi noti al service
        /// </summary>
        public static string EvdeRex_GetCommandToServiceString(Enum_EvdeRex_CommandSMSClientToServiceCode code)
        {
            switch (code)
            {
                case Enum_EvdeRex_CommandSMSClientToServiceCode.PASSWORD:
                    return c_smsClient_PASSWORD;
                case Enum_EvdeRex_CommandSMSClientToServiceCode.SEND_SMS:
                    return c_smsClient_COMMAND_SEND_SMS;
                case Enum_EvdeRex_CommandSMSClientToServiceCode.SEND_SENDER_STATUS_UPDATE:
                    return c_smsClient_COMMAND_SEND_SENDER_UPDATE;
                default:
                    // Any code without a wire string, including UNKNOWN, returns null. A caller
                    // that builds a message from this result must check for null first.
                    return null;
            }
        }
        /// <summary>
        /// Decodifica il comando del service in quelli accettati da un client
        /// </summary>
        public static Enum_EvdeRex_CommandSMSClientToServiceCode EvdeRex_DecodeCommandToServiceString(string str)
        {
            // Matching is exact and case-sensitive, with no trimming. A trailing newline or space,
            // a lowercase variant, or a null string all fall to default and yield UNKNOWN instead
            // of throwing. The case labels are constants, so giving two of them the same value
            // stops compilation.
            switch (str)
            {
                case c_smsClient_PASSWORD:
                    return Enum_EvdeRex_CommandSMSClientToServiceCode.PASSWORD;
                case c_smsClient_COMMAND_SEND_SMS:
                    return Enum_EvdeRex_CommandSMSClientToServiceCode.SEND_SMS;
                case c_smsClient_COMMAND_SEND_SENDER_UPDATE:
                    return Enum_EvdeRex_CommandSMSClientToServiceCode.SEND_SENDER_STATUS_UPDATE;
                default:
                    return Enum_EvdeRex_CommandSMSClientToServiceCode.UNKNOWN;
            }
        }



        /// <summary>
        /// Decodifica le stringhe dei comandi da spedire all'SMSClient
        /// </summary>
        public static string EvdeRex_GetCommandToSMSClientString(Enum_EvdeRex_CommandServiceToSMSClientCode code)
        {
            // Every value handled here must have a counterpart case in the decoder below.
            switch (code)
            {
                case Enum_EvdeRex_CommandServiceToSMSClientCode.HELO:
                    return c_server_HELO;
                case Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_SENT:
                    return c_server_SMSSENT;
                case Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_SENDING:
                    return c_server_SMSSENDING;
                case Enum_EvdeRex_CommandServiceToSMSClientCode.GSM_ERROR:
                    return c_server_GSMERROR;
                case Enum_EvdeRex_CommandServiceToSMSClientCode.GSM_ERROR_END:
                    return c_server_GSMERROREND;
                case Enum_EvdeRex_CommandServiceToSMSClientCode.GSM_FATAL_ERROR:
                    return c_server_GSMFATALERROR;
                case Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_REMAINIG_IN_QUEUE:
                    return c_server_SMSREMAINIGQUEUE;
                case Enum_EvdeRex_CommandServiceToSMSClientCode.TOTAL_SMS_SENT:
                    return c_server_TOTALSMSSENT;
                
                default:
                    // As in the other encoder, a code outside the eight mapped values returns
                    // null.
                    return null;
            }
        }
        /// <summary>
        /// Decodifica i codici arrivati dal Service
        /// </summary>
        public static Enum_EvdeRex_CommandServiceToSMSClientCode EvdeRex_DecodeCommandToSMSClientString(string str)
        {
            // Same rules as the client-to-service decoder: exact, case-sensitive match, and null
            // or any unrecognised text becomes UNKNOWN.
            switch (str)
            {
                case c_server_HELO:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.HELO;
                case c_server_SMSSENT:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_SENT;
                case c_server_SMSSENDING:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_SENDING;
                case c_server_GSMERROR:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.GSM_ERROR;
                case c_server_GSMERROREND:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.GSM_ERROR_END;
                case c_server_GSMFATALERROR:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.GSM_FATAL_ERROR;
                case c_server_SMSREMAINIGQUEUE:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.SMS_REMAINIG_IN_QUEUE;
                case c_server_TOTALSMSSENT:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.TOTAL_SMS_SENT;
                default:
                    return Enum_EvdeRex_CommandServiceToSMSClientCode.UNKNOWN;
            }
        }
    }
}
