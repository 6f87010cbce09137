using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Talribex.T_Controls;
using System.Net;
using Talribex.T_Tools;
using System.Text;

namespace EvdeRex.ClientApp
{
    static class Program
    {
        #region costanti
        private const string CMD_ITALIAN = "/italian";
        private const string CMD_ENGLISH = "/english";
        private const string CMD_GERMAN = "/german";
        private const string CMD_PRERELEASE = "/getprerelease";
        private const string CMD_FORCE_UPDATE = "/forcelatestupdate";
        private const string CMD_MULTI = "/multi";
        private const string CMD_REMOTE = "/remote";
        private const string CMD_FORCE_NIC = "/fnic";
        #endregion

        public static CultureInfo globalCultureInfo;

        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool forcePrerelease = false;
            bool multiinstance = false;
            bool forceupdate = false;
            int portNumber = -1;
            IPAddress forcedNic = IPAddress.Loopback;

            // Starts as the thread's culture; a language switch only replaces this field.
            // ServerSetup_form applies it to its own thread when it is built.
            globalCultureInfo = Thread.CurrentThread.CurrentCulture;
            T_StringTools.EncodingMode = Encoding.GetEncoding("iso-8859-1");

            if (args.Length > 0)
            {
                // Arguments are handled left to right, so a later language switch overrides an
                // earlier one. Any unknown argument ends the program before the single-instance
                // mutex is taken.
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case CMD_ITALIAN:
                            Program.globalCultureInfo = new CultureInfo("it-IT");
                            break;
                        case CMD_ENGLISH:
                            Program.globalCultureInfo = new CultureInfo("en-US");
                            break;
                        case CMD_GERMAN:
                            Program.globalCultureInfo = new CultureInfo("de-DE");
                            break;
                        case CMD_PRERELEASE:
                            forcePrerelease = true;
                            break;
                        case CMD_MULTI:
                            multiinstance = true;
                            break;
                        case CMD_FORCE_UPDATE:
                            forceupdate = true;
                            break;
                        case CMD_REMOTE:
                            try
                            {
                                // ++i takes the next argument as the port. If there is none, or it
                                // is not an int (including overflow), a message is shown and the
                                // program ends. Without /remote, portNumber stays -1.
                                portNumber = int.Parse(args[++i]);
                            }
                            catch (Exception)
                            {
                                T_messageBox.Show(string.Format("Not valid argument for {0}", CMD_REMOTE), false);
                                return;
                            }
                            break;
                        case CMD_FORCE_NIC:
                            // Unlike /remote, a missing or unparsable address does not stop the
                            // start.
                            if (++i >= args.Length || !IPAddress.TryParse(args[i], out forcedNic)) { forcedNic = IPAddress.Loopback; } //impossibile decodificare, meglio utilizzare loopback
                            break;
                        default:
                            T_messageBox.Show(string.Format("Unknown command: {0}", args[i]), false);
                            return;
                    }
                }
            }

            // The Global\ prefix makes the mutex visible across all sessions on the machine.
            // WaitOne(0) does not wait, and the mutex is held until Run returns and the using
            // block ends.
            using (var mutex = new System.Threading.Mutex(false, @"Global\" + Application.ProductName))
            {
                //in questa modalità (solo per Test!!) si consente anche multiple instance!!! 
                if (multiinstance == false && (mutex.WaitOne(0, false) == false)) //permetto solo l'istanza singola. risorsa gia' accuisita!
			    {
				    T_messageBox.Show(string.Format("{0} " + International.Strings.ALREADY_RUNNING , Application.ProductName), "Oooops!", false);
				    return;
			    }

			    Application.EnableVisualStyles();
			    Application.SetCompatibleTextRenderingDefault(false);
                try
                {
                    // An exception that escapes the message loop is shown as a warning, and then
                    // the program ends, releasing the mutex.
                    Application.Run(new Client_form(forcePrerelease, forceupdate, portNumber, forcedNic, false));
                }
                catch (Exception ex)
                {
                    T_messageBox.Show(string.Format("{0}", ex.Message), International.Strings.LABEL_WARNING,
                        T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Warning, false);
                }
            }
        }
    }
}
