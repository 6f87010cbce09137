using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.IO;

namespace EvdeRex.Core
{
    /// <summary>
    /// Wire-protocol codes and separators shared by server, client, monitor and manager. Both ends
    /// must hold the same values.
    /// </summary>
    public static class Constants
    {
        // socket static
        public const int c_SOCKET_RECEIVE_BUFFER_SIZE = 4096;
        public const int c_TCP_SERVER_SENDING_BUFFER_SIZE = 4096;
        public const int c_TCP_CLIENT_SENDING_BUFFER_SIZE = 4096;
        public const string c_DNS1_ADDRESS = "208.67.222.222";
        public const string c_DNS2_ADDRESS = "208.67.220.220";
        public const Boolean c_TCP_SERVER_DONT_USE_NAGLE = false;
        public const Boolean c_TCP_CLIENT_DONT_USE_NAGLE = false;
        public const string SERVER_URL = "relay.example";
        public const string c_DEFAULT_EVDEREX_IP = "203.0.113.10";
        
        // app
        public const string c_appName = "VALTATRO VnD";
        /// <summary>
        /// Evaluated once, on first use of Constants, relative to the entry assembly's folder.
        /// Assembly.GetEntryAssembly() must not be null at that point.
        /// </summary>
        public static string c_CONNECTIONS_LOG_DIRECTORY = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Log_details");

        // security
        public const string c_SUPERPIPPO_CODE = "<SUPERUSER_CODE>";
        /// <summary>
        /// Registry path segments below HKEY_LOCAL_MACHINE, consumed in order by
        /// GeneralSettings.Read and Write.
        /// </summary>
        public static readonly string[] c_REGISTRYLOCATION = new string[] { "SOFTWARE", "VALTATRO", "VnD" };

        // common protocol codes
        public const string c_SETUP_TYPE_PC = "PC";                             // PC
        public const string c_SETUP_MODE_P2P = "PP";                            // "point to point" connection
        public const string c_SETUP_MODE_BRIDGED = "BR";                        // "bridged" connection
        public const string c_SETUP_MODE_BUS = "BS";                            // "bus" connection
        public const string c_SETUP_MODE_BUS_LISTENER = "BSL";                  // "bus" connection (LISTENER)
        public const string c_SETUP_MODE_BUS_SPEAKER = "BSS";                   // "bus" connection (SPEAKER)

        public const string c_SETUP_DIRECTION_IN = "IN";                        // IN    (pc client is initiating connection)

        public const string c_SETUP_DIRECTION_OUT = "OUT";                      // OUT   (pc client is waiting)
        public const string c_SETUP_DIRECTION_TEST = "TEST";                    // TEST  (pc client made a test, so waiting for another test in order to start tranfer data)
        public const string c_SETUP_TEST_ARG_DAYTEST = "DAY";                   // TEST's direction argument value (if empty using default/legacy full test)
        public const string c_SETUP_TEST_ARG_AUTOWHITELIST_INSERT = "ON";       // TEST's direction argument value (to instert the device into whitelist)
        public const string c_SETUP_TEST_ARG_AUTOWHITELIST_REMOVE = "OFF";      // TEST's direction argument value (to remove the device from whitelist)
        
        /// <summary>
        /// Setup lines end at carriage return. Fields within a line are split on a single space.
        /// </summary>
        public const char c_DATA_SETUP_END_CHAR = '\r';
        public const string c_DATA_SETUP_END_STRING = "\r";
        public const string c_DATA_SETUP_COMMANDS_SEPARATOR_STRING = " ";       // split for attribute "key / value"
        /// <summary>
        /// Separates arguments inside a field, for example a TEST direction followed by "/" and
        /// DAY, ON or OFF.
        /// </summary>
        public const char c_DATA_SETUP_TYPE_IDENTIFIER_SEPARATOR_ARGUMENTS = '/';       // split for attibute arguments
        public const char c_DATA_SETUP_COMMANDS_SEPARATOR_CHAR = ' ';

        public const string c_DATA_ANSWER_DIRECT = "DIRECT";                    // connected direct to other device, nothing to do for the server
        /// <summary>
        /// The trailing space is deliberate. The new port follows as the next space-separated
        /// field.
        /// </summary>
        public const string c_DATA_ANSWER_REDIRECT = "REDIRECT ";               // relocated to other port, client must communicate it to server before writing somthing in the com port
        public const string c_DATA_ANSWER_WAIT = "WAIT";                        // wait the answer of the other device
        public const string c_DATA_ANSWER_ERROR_MESSAGE = "ERR_MSG";            // error
        public const string c_DATA_ANSWER_WARNING_MESSAGE = "WAR_MSG";          // warning
        public const string c_DATA_ANSWER_INFO_MESSAGE = "INF_MSG";             // info
        public const string c_DATA_ANSWER_INFO_WAIT_BRIDGE = "INFO_WB";         // info - waiting bridge
        public const string c_DATA_ANSWER_INFO_CUSTOMER = "INFO_CUST";          // info - useful for a monitor session (customer message)
        public const string c_DATA_ANSWER_INFO_DEVICE = "INFO_DEV";             // info - useful for a monitor session (device message)
        /// <summary>
        /// Info text travels inside space-split setup lines, so spaces are swapped out on send and
        /// restored by the client.
        /// </summary>
        public const char   c_DATA_ANSWER_INFO_MESSAGE_SPACE_REPLACEMENT = '·'; // server replace the space with this char (to avoid of conflicts with connection strings), then client must retranslate it in ' ' char.
        public const string c_DATA_ANSWER_INFO_MESSAGE_ARGS_DIVIDER = "#";      // to split args
        /// <summary>
        /// The same character as c_DATA_SECURITY_ETX. Both readings cannot be told apart by
        /// character alone.
        /// </summary>
        public const char c_DATA_ANSWER_INFO_MESSAGE_VIRTUAL_CR = '§';          // used instead of '\n\r' line terminator (to avoid of conflicts with devices connected on serial port), server will use this char then client (end user pc/ios app) will translate it in Environment.Newline.
        public const string c_CLIENT_WAITING_COMMAND__RE_RING = "RECALL";       // response code of a calling with CALL PRINTING IDENTIFICATION, the device calling understand that is permitted to recall
        public const string c_CLIENT_WAITING_COMMAND__OK_AUTOWHITELIST = "OK";  // response code of a calling to insert this number in AIS whitelist.
        
        public const string c_DATA_ANSWER_PIN_START_STRING = "$";               // PIN code request from server
        public const string c_DATA_ANSWER_PIN_END_STRING = "? ";                // PIN code request from server

        /// <summary>
        /// The same character as c_CONSOLE_COMMAND_SEPARATOR_CHAR.
        /// </summary>
        public const string c_DATA_SECURITY_STX = "&";
        public const string c_DATA_SECURITY_ETX = "§";

        public const char c_CONSOLE_COMMAND_SEPARATOR_CHAR = '&';               // exe it#1~SERVER_LIFETIME$
        public const char c_CONSOLE_ARGS_SEPARATOR_CHAR = '%';
        public const char c_CONSOLE_ARGS_SUB_SEPARATOR_CHAR = '~';
        public const char c_CONSOLE_END_CHAR = '$';
        public const string c_CONSOLE_END_STRING = "$";

        // sms server management constant
        public const int c_SMSSERVER_CONNECTION_PORT = 3978;
        /// <summary>
        /// Non-ASCII separators. Both sides must encode text the same way or splitting fails.
        /// </summary>
        public const char c_SMSCLIENT_COMMAND_SEPARATOR_CHAR = 'û';
        public const char c_SMSCLIENT_ARGS_SEPARATOR_CHAR = 'ú';
        public const char c_SMSCLIENT_END_CHAR = 'ý';
        public const string c_SMSCLIENT_END_STRING = "ý";

        // voip
        public const int c_VOIP_MAX_CALLS = 50;
        public const double c_VOIP_CALL_TIMEOUT = 30000;

        // special customer ids
        public static Int32 c_SUPERPIPPO_ID = -2;
        public static Int32 c_UNKNOWN_CUSTOMER_ID = -1;

        public const SocketType c_SOCKET_TYPE = SocketType.Stream;
        public const ProtocolType c_PROTOCOL_TYPE = ProtocolType.Tcp;

        // custom application codes
        public const string APP_CODE_CLIENT = "CLIENT_PRES";
        public const string APP_CODE_MANAGER = "MANAGER_PRES";
        public const string APP_CODE_MONITOR = "MONITOR_PRES";
        public const string APP_CODE_SERVER = "SERVER_PRES";

        // special code
        public const string c_CLIENT_WANTED_UNKNOWN_CODE = "000000000000";
        public const string c_HELLO_CODE = "HELLO";

        // call setting
        public const int c_CLIENT_CALLS_MAX_ATTEMPTS = 3;
		public const int c_CLIENT_CALLS_ATTEMPT_DURATION = 30;

		// banned
		public const int C_CLIENT_BAN_THRESHOLD = 5; // non blacklistato se < 5 chiamate entro 30 minuti consecutivi

		// FTP
		public const string CLIENT_FTP_FOLDER = "VALTATRO_VND_CLIENT";
		public const string SERVER_FTP_FOLDER = "EVDEREX_SERVER";
		public const string MANAGER_FTP_FOLDER = "EVDEREX_MANAGER";
		public const string MONITOR_FTP_FOLDER = "EVDEREX_MONITOR";
    }

    /// <summary>
    /// Parses "command&amp;payload" text. Exactly one '&amp;' is required.
    /// </summary>
    public class ReceivedDataToConsoleArgs : EventArgs
    {
        private String _data = null;
        private Enum_EvdeRex_CommandServiceToConsoleCode _command = Enum_EvdeRex_CommandServiceToConsoleCode.UNKNOWN;
        public String Data { get { return _data; } }
        public Enum_EvdeRex_CommandServiceToConsoleCode Command { get { return _command; } }

        public ReceivedDataToConsoleArgs(String data)
        {
            String[] list = data.Split(new Char[] { Constants.c_CONSOLE_COMMAND_SEPARATOR_CHAR }); // ["[qualcosaaa]", "[dailo]"]

            // Any other count yields UNKNOWN with null Data. For example, "A&b&c" splits into 3
            // parts, and a payload containing '&' is rejected.
            if (list.Length == 2)
            {
                _data = list[1];
                _command = EvdeRex_ConsoleCommands.EvdeRex_DecodeCommandToConsoleString(list[0]);
            }
            else
            {
                _data = null;
                _command = Enum_EvdeRex_CommandServiceToConsoleCode.UNKNOWN;
            }
        }
    }

    /// <summary>
    /// The same "command&amp;payload" split as ReceivedDataToConsoleArgs. It also keeps a reference
    /// to the sending console.
    /// </summary>
    public class ReceivedDataConsoleToServiceArgs : EventArgs
    {
        private String _data = null;
        private Enum_EvdeRex_CommandConsoleToServiceCode _command = Enum_EvdeRex_CommandConsoleToServiceCode.UNKNOWN;
        private Object _senderConsole = null;
        public String Data { get { return _data; } }
        public Enum_EvdeRex_CommandConsoleToServiceCode Command { get { return _command; } }
        public Object SenderConsole { get { return _senderConsole; } }

        public ReceivedDataConsoleToServiceArgs(Object sender, String data)
        {
            _senderConsole = sender;

            String[] list = data.Split(new Char[] { Constants.c_CONSOLE_COMMAND_SEPARATOR_CHAR }); // ["[qualcosaaa]", "[dailo]"]

            if (list.Length == 2)
            {
                _data = list[1];
                _command = EvdeRex_ConsoleCommands.EvdeRex_DecodeCommandToServiceString(list[0]);
            }
            else
            {
                _data = null;
                _command = Enum_EvdeRex_CommandConsoleToServiceCode.UNKNOWN;
            }
        }
    }

    /// <summary>
    /// Parses SMS-client text into a command and an argument array.
    /// </summary>
    public class ReceivedDataToSMSClientArgs : EventArgs
    {
        private String[] _data = null;
        private Enum_EvdeRex_CommandServiceToSMSClientCode _command = Enum_EvdeRex_CommandServiceToSMSClientCode.UNKNOWN;
        public String[] Data { get { return _data; } }
        public Enum_EvdeRex_CommandServiceToSMSClientCode Command { get { return _command; } }

        public ReceivedDataToSMSClientArgs(String data)
        {
            // RemoveEmptyEntries drops leading, trailing or doubled separators, so "ûCMDû" counts
            // as one part.
            List<String> list = new List<string>(data.Split(new Char[] { Constants.c_SMSCLIENT_COMMAND_SEPARATOR_CHAR }, StringSplitOptions.RemoveEmptyEntries));

            if (list.Count == 2)
            {
                _command = EvdeRex_SMSClientCommands.EvdeRex_DecodeCommandToSMSClientString(list[0]);
                // Arguments are split without removing empties, so "aúúb" gives three items, the
                // middle one empty.
                _data = list[1].Split(new Char[] { Constants.c_SMSCLIENT_ARGS_SEPARATOR_CHAR });
            }
            else if (list.Count == 1)
            { // only command!
                _command = EvdeRex_SMSClientCommands.EvdeRex_DecodeCommandToSMSClientString(list[0]);
                _data = null;
            }
            else
            {
                // Three or more parts are rejected as UNKNOWN.
                _command = Enum_EvdeRex_CommandServiceToSMSClientCode.UNKNOWN;
                _data = null;
            }
        }
    }
}
