namespace EvdeRex.Core
{
    public static class EvdeRex_ConsoleCommands
    {
        #region Comandi Spediti alla console dalla console

        /// <summary>
        /// Comando di verifica sul Client il codice comandi Sipek
        /// </summary>
        private const string c_console_PASSWORD = "C_PSW";
        /// <summary>
        /// Comando di verifica sul Client 
        /// </summary>
        private const string c_console_CODE = "C_CODE";
        /// <summary>
        /// Comando per disconnettere un singolo Client
        /// </summary>
        private const string c_console_COMMAND_REMOVE_SINGLE_CONNECTION = "C_DISCSING";
        /// <summary>
        /// Comando per disconnettere tutti i client
        /// </summary>
        private const string c_console_COMMAND_REMOVE_ALL_CONNECTIONS = "C_DISCALL";
        /// <summary>
        /// Comando per il logout di una sola bridge
        /// </summary>
        private const string c_console_COMMAND_REMOVE_SINGLE_BRIDGE = "C_REMBRIDGE";
        /// <summary>
        /// Comando per il logout di tutte le bridges
        /// </summary>
        private const string c_console_COMMAND_REMOVE_ALL_BRIDGES = "C_BRIREMALL";
        /// <summary>
        /// Comando per la disconnesione di un client P2P
        /// </summary>
        private const string c_console_COMMAND_REMOVE_SINGLE_P2P = "C_P2PREM";
        /// <summary>
        /// Comando per la disconnesione di tutti i client P2P
        /// </summary>
        private const string c_console_COMMAND_REMOVE_ALL_P2P = "C_P2PREMALL";
        /// <summary>
        /// Comando per la disconnesione di un utente bus da mobile
        /// </summary>
        private const string c_console_COMMAND_REMOVE_SINGLE_BUS = "C_BUSREM";
        /// <summary>
        /// Comando per la disconnesione di tutti gli utenti bus da mobile
        /// </summary>
        private const string c_console_COMMAND_REMOVE_ALL_BUS = "C_BUSREMALL";
        /// <summary>
        /// Comando per inviare tutti i dati ad un client collegato
        /// </summary>
        private const string c_console_GETINFO_SEND_ALL = "C_SENDALL";
        /// <summary>
        /// Comando per farsi inviare le info del server
        /// </summary>
        private const string c_console_GETINFO_SERVER_INFO = "C_SVRINFO";
        /// <summary>
        /// Comando per inviare le info delle interfacce bus
        /// </summary>
        private const string c_console_GETINFO_BUS_INFO = "C_BUSINFO";
        /// <summary>
        /// Comando per farsi inviare le info di connessione
        /// </summary>
        private const string c_console_GETINFO_CONNECTION_INFO = "C_CONNINFO";


        #endregion

        #region Comandi spediti dal server alla console

        /// <summary>
        /// Comando luàanciato dal service dopo l'avvenuata connessione.
        /// </summary>
        private const string c_server_HELO = "S_ALOHA";
        /// <summary>
        /// Comando di richiesta come password per la connessione della console
        /// </summary>
        private const string c_server_ASK_CODE = "S_CODE";
        /// <summary>
        /// Comando che informa il client Console di un aggiunta di una bridge
        /// </summary>
        private const string c_server_BRIDGE_ADD = "S_BRIADD";
        /// <summary>
        /// Comando che informa la console della rimozione di una Bridge
        /// </summary>
        private const string c_server_BRIDGE_REMOVE = "S_BRIREM";
        /// <summary>
        /// Comando che informa la console dell'aggiunta di un client P2P
        /// </summary>
        private const string c_server_P2P_ADD = "S_P2PADD";
        /// <summary>
        /// Comando che informa la console della rimozione di un client P2P
        /// </summary>
        private const string c_server_P2P_REMOVE = "S_P2PREM";
        /// <summary>
        /// Comando che informa la console dell'aggiunta di un utente BUS su un mobile
        /// </summary>
        private const string c_server_BUS_ADD = "S_BUSADD";
        /// <summary>
        /// Comando che informa la console della rimozione di un utente BUS su un mobile
        /// </summary>
        private const string c_server_BUS_REMOVE = "S_BUSREM";
        /// <summary>
        /// Comando che informa un client EvdeRex Console dell'avvenuto aggiornamento di una bridge su service
        /// </summary>
        private const string c_server_CONNECTION_UPDATED = "S_CONNUPD";
        /// <summary>
        /// Comando che informa un client EvdeRex console della cancellazione di una connessione bridge su service
        /// </summary>
        private const string c_server_CONNECTION_DESTROYED = "S_CONNDE";
        /// <summary>
        /// Comando che risponde alla richiesta di INFO SERVER
        /// </summary>
        private const string c_server_REPLY_SERVER_INFO_ANS = "S_SERVERINFOANS";
        /// <summary>
        /// Comando che risponde alla richiesta di INFO delle bridge
        /// </summary>
        private const string c_server_REPLY_CONNECTION_INFO_ANS = "S_CONNINFOANS";
        /// <summary>
        /// Comando che risponde alla richiesta di INFO interfacce bus
        /// </summary>
        private const string c_server_REPLY_BUS_INFO_ANS = "S_BUSINFOANS";
        /// <summary>
        /// Comando lanciato quando il GSm cambia di stato
        /// </summary>
        private const string c_server_GSM_WORKING_STATUS = "S_GSMWSTAT";
        /// <summary>
        /// Comando inviato dal gsm quando effettua una qualsiasi operazione
        /// </summary>
        private const string c_server_GSM_ACTIVITY_INFO = "S_GSMACTINFO";
        
        #endregion

        /// <summary>
        /// Decodifica il comando di un client in comandi noti al service
        /// </summary>
        public static string EvdeRex_GetCommandToServiceString(Enum_EvdeRex_CommandConsoleToServiceCode code)
        {
            switch (code)
            {
                case Enum_EvdeRex_CommandConsoleToServiceCode.CODE:
                    return c_console_CODE;
                case Enum_EvdeRex_CommandConsoleToServiceCode.PASSWORD:
                    return c_console_PASSWORD;
                case Enum_EvdeRex_CommandConsoleToServiceCode.DISCONNECT_ALL:
                    return c_console_COMMAND_REMOVE_ALL_CONNECTIONS;
                case Enum_EvdeRex_CommandConsoleToServiceCode.DISCONNECT_SINGLE:
                    return c_console_COMMAND_REMOVE_SINGLE_CONNECTION;
                case Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_BRIDGE:
                    return c_console_COMMAND_REMOVE_SINGLE_BRIDGE;
                case Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_ALL_BRIDGES:
                    return c_console_COMMAND_REMOVE_ALL_BRIDGES;
                case Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_P2P:
                    return c_console_COMMAND_REMOVE_SINGLE_P2P;
                case Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_ALL_P2P:
                    return c_console_COMMAND_REMOVE_ALL_P2P;
                case Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_BUS:
                    return c_console_COMMAND_REMOVE_SINGLE_BUS;
                case Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_ALL_BUS:
                    return c_console_COMMAND_REMOVE_ALL_BUS;
                case Enum_EvdeRex_CommandConsoleToServiceCode.SEND_ME_ALL:
                    return c_console_GETINFO_SEND_ALL;
                case Enum_EvdeRex_CommandConsoleToServiceCode.SERVER_INFO:
                    return c_console_GETINFO_SERVER_INFO;
                case Enum_EvdeRex_CommandConsoleToServiceCode.CONNECTION_INFO:
                    return c_console_GETINFO_CONNECTION_INFO;
                case Enum_EvdeRex_CommandConsoleToServiceCode.BUS_INFO:
                    return c_console_GETINFO_BUS_INFO;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Decodifica il comando del service in quelli accettati da un client
        /// </summary>
        public static Enum_EvdeRex_CommandConsoleToServiceCode EvdeRex_DecodeCommandToServiceString(string str)
        {
            switch (str)
            {
                case c_console_CODE:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.CODE;
                case c_console_PASSWORD:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.PASSWORD;
                case c_console_COMMAND_REMOVE_ALL_CONNECTIONS:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.DISCONNECT_ALL;
                case c_console_COMMAND_REMOVE_SINGLE_CONNECTION:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.DISCONNECT_SINGLE;
                case c_console_COMMAND_REMOVE_SINGLE_BRIDGE:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_BRIDGE;
                case c_console_COMMAND_REMOVE_ALL_BRIDGES:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_ALL_BRIDGES;
                case c_console_COMMAND_REMOVE_SINGLE_P2P:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_P2P;
                case c_console_COMMAND_REMOVE_ALL_P2P:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_ALL_P2P;
                case c_console_COMMAND_REMOVE_SINGLE_BUS:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_BUS;
                case c_console_COMMAND_REMOVE_ALL_BUS:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.REMOVE_ALL_BUS;
                case c_console_GETINFO_SEND_ALL:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.SEND_ME_ALL;
                case c_console_GETINFO_SERVER_INFO:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.SERVER_INFO;
                case c_console_GETINFO_CONNECTION_INFO:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.CONNECTION_INFO;
                case c_console_GETINFO_BUS_INFO:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.BUS_INFO;
                default:
                    return Enum_EvdeRex_CommandConsoleToServiceCode.UNKNOWN;
            }
        }

        /// <summary>
        /// Decodifica le stringhe dei comandi da spedire alla console
        /// </summary>
        public static string EvdeRex_GetCommandToConsoleString(Enum_EvdeRex_CommandServiceToConsoleCode code)
        {
            switch (code)
            {
                case Enum_EvdeRex_CommandServiceToConsoleCode.HELO:
                    return c_server_HELO;
                case Enum_EvdeRex_CommandServiceToConsoleCode.ASK_PASSWORD:
                    return c_server_ASK_CODE;
                case Enum_EvdeRex_CommandServiceToConsoleCode.BRIDGE_ADD:
                    return c_server_BRIDGE_ADD;
                case Enum_EvdeRex_CommandServiceToConsoleCode.BRIDGE_REMOVE:
                    return c_server_BRIDGE_REMOVE;
                case Enum_EvdeRex_CommandServiceToConsoleCode.P2P_UPDATE:
                    return c_server_P2P_ADD;
                case Enum_EvdeRex_CommandServiceToConsoleCode.P2P_REMOVE:
                    return c_server_P2P_REMOVE;
                case Enum_EvdeRex_CommandServiceToConsoleCode.BUS_UPDATE:
                    return c_server_BUS_ADD;
                case Enum_EvdeRex_CommandServiceToConsoleCode.BUS_REMOVE:
                    return c_server_BUS_REMOVE;
                case Enum_EvdeRex_CommandServiceToConsoleCode.CONNECTION_UPDATED:
                    return c_server_CONNECTION_UPDATED;
                case Enum_EvdeRex_CommandServiceToConsoleCode.CONNECTION_DESTROYED:
                    return c_server_CONNECTION_DESTROYED;
                case Enum_EvdeRex_CommandServiceToConsoleCode.REPLY_SERVER_INFO_ANS:
                    return c_server_REPLY_SERVER_INFO_ANS;
                case Enum_EvdeRex_CommandServiceToConsoleCode.REPLY_CONNECTION_INFO_ANS:
                    return c_server_REPLY_CONNECTION_INFO_ANS;
                case Enum_EvdeRex_CommandServiceToConsoleCode.REPLY_BUS_INFO_ANS:
                    return c_server_REPLY_BUS_INFO_ANS;
                case Enum_EvdeRex_CommandServiceToConsoleCode.VOIP_WORKING_STATUS:
                    return c_server_GSM_WORKING_STATUS;
                case Enum_EvdeRex_CommandServiceToConsoleCode.VOIP_ACTIVITY_INFO:
                    return c_server_GSM_ACTIVITY_INFO;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Decodifica le stringhe dei comandi da convertire in codici di comando
        /// </summary>
        public static Enum_EvdeRex_CommandServiceToConsoleCode EvdeRex_DecodeCommandToConsoleString(string str)
        {
            switch (str)
            {
                case c_server_HELO:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.HELO;
                case c_server_ASK_CODE:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.ASK_PASSWORD;
                case c_server_BRIDGE_ADD:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.BRIDGE_ADD;
                case c_server_BRIDGE_REMOVE:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.BRIDGE_REMOVE;
                case c_server_P2P_ADD:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.P2P_UPDATE;
                case c_server_P2P_REMOVE:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.P2P_REMOVE;
                case c_server_BUS_ADD:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.BUS_UPDATE;
                case c_server_BUS_REMOVE:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.BUS_REMOVE;
                case c_server_CONNECTION_UPDATED:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.CONNECTION_UPDATED;
                case c_server_CONNECTION_DESTROYED:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.CONNECTION_DESTROYED;
                case c_server_REPLY_SERVER_INFO_ANS:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.REPLY_SERVER_INFO_ANS;
                case c_server_REPLY_CONNECTION_INFO_ANS:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.REPLY_CONNECTION_INFO_ANS;
                case c_server_REPLY_BUS_INFO_ANS:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.REPLY_BUS_INFO_ANS;
                case c_server_GSM_WORKING_STATUS:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.VOIP_WORKING_STATUS;
                case c_server_GSM_ACTIVITY_INFO:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.VOIP_ACTIVITY_INFO;
                default:
                    return Enum_EvdeRex_CommandServiceToConsoleCode.UNKNOWN;
            }
        }
    }
}
