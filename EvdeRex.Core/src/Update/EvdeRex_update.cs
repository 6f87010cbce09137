using System;
using System.Collections.Generic;
using System.ComponentModel;
using Talribex.T_Tools;
using static Talribex.T_Tools.Talribex_network;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Application = System.Windows.Forms.Application;

namespace EvdeRex.Core.Update
{
    public class EvdeRex_update : IDisposable
    {
        private readonly FtpClient client = new FtpClient();
        /// <summary>
        /// Percorso dove si trova il programma
        /// </summary>
        #region installPath
        internal const string INSTALL_PATH_REGISTRY_KEY_NAME = "InstPath";
        public static string GetAppPath(string code)
        {
            string retVal = null;
            RegistryKey rk = Registry.LocalMachine;
            try
            {
                // Each parent key is closed once its child is open, and the last one once read.
                foreach (string s in Constants.c_REGISTRYLOCATION)
                    using (RegistryKey parent = rk)
                        rk = rk.OpenSubKey(s);
                using (RegistryKey parent = rk)
                    rk = rk.OpenSubKey(code);
                if (rk != null)
                    using (rk)
                        retVal = (string)rk.GetValue(INSTALL_PATH_REGISTRY_KEY_NAME);
            }
            catch
            {
                retVal = null;
            }
            return retVal;

        }

        #endregion

        #region appName

        internal const string APP_NAME_REGISTRY_KEY_NAME = "ProdName";

        private static string GetAppName(string code)
        {
            string retVal = null;
            RegistryKey rk = Registry.LocalMachine;
            try
            {
                // Each parent key is closed once its child is open, and the last one once read.
                foreach (string s in Constants.c_REGISTRYLOCATION)
                    using (RegistryKey parent = rk)
                        rk = rk.OpenSubKey(s);
                using (RegistryKey parent = rk)
                    rk = rk.OpenSubKey(code);
                if (rk != null)
                    using (rk)
                        retVal = (string)rk.GetValue(APP_NAME_REGISTRY_KEY_NAME);
            }
            catch
            {
                retVal = null;
            }
            return retVal;

        }
        #endregion

        #region event_handlers

        private GenericDataHandler<bool> updateDoneEvent;
        /// <summary>
        /// Aggiornamento effettuato.
        /// </summary>
        /// <returns>Il valore restituito è il risultato dell'aggiornamento (true se l'aggiornamento è andato a buon fine)</returns>
        public event GenericDataHandler<bool> UpdateDoneEvent
        {
            add { updateDoneEvent += value; }
            remove { updateDoneEvent -= value; }
        }

        private GenericDataHandler<Enum_updateMessage> updateMessageEvent;
        /// <summary>
        /// Invio degli stati intermedi dell'aggiornamento.
        /// </summary>
        /// <returns>Il valore restituito da questo evento è il messaggio di stato dell'aggiornamento</returns>
        public event GenericDataHandler<Enum_updateMessage> UpdateMessageEvent
        {
            add { updateMessageEvent += value; }
            remove { updateMessageEvent -= value; }
        }

        private EventHandler updateStartEvent;
        /// <summary>
        /// Evento che avvisa l'utente di elaborazioni in corso.
        /// </summary>
        public event EventHandler UpdateStartEvent
        {
            add { updateStartEvent += value; }
            remove { updateStartEvent -= value; }
        }

        /// <summary>
        /// Evento che comunica la percentuale di avanzamento di un aggiornamento.
        /// </summary>
        public event GenericDataHandler<int> PercentUpdateEvent
        {
            add { client.TransferPercentEvent += value; }
            remove { client.TransferPercentEvent -= value; }
        }

        #endregion

        public string SetDownloadDestinationFolder { set { downloadDestinationFolder = value; } }
        public string LastException = "No exception";
        /// <summary>
        /// Costruttore per l'istanza della classe di aggiornamento
        /// </summary>
        /// <param name="appCode">Codice dell'applicazione che si vuole aggiornare</param>
        /// <param name="prerelease">True se si vogliono cercare versioni preliminari</param>
        /// <param name="force">True se si deve forzare l'aggiornamento</param>
        public EvdeRex_update(string appCode, bool prerelease, bool force = false)
        {
            SetUpdateVars(appCode);

            this.downloadPrerelease = prerelease;
            this.forceLast = force;
            
            bgw = new BackgroundWorker();
            bgw.DoWork += bgw_DoWork;
            bgw.RunWorkerCompleted += bgw_RunWorkerCompleted;
            bgw.WorkerSupportsCancellation = true;

        }

        public EvdeRex_update()
        {
            bgw = new BackgroundWorker();
            bgw.DoWork += bgw_DoWork;
            bgw.RunWorkerCompleted += bgw_RunWorkerCompleted;
            bgw.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Ritorna il valore per lanciare l'evento di notifica della fine dell'aggiornamento
        /// </summary>
        void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (updateDoneEvent != null)
                updateDoneEvent(this, new GenericDataArgs<bool>(updateSuccessful));
        }

        #region backgroundWorker tasks

        void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                updateInfo = CheckUpdatePresenceOnServer();
            }
            catch (Exception ex)
            {
                LastException = ex.Message;
                SendUpdateMessage(Enum_updateMessage.NETWORK_ERROR);
                return;
            }
            if (updateInfo != null) /*Se il risultato è diverso da null, c'è un aggiornamento*/
            {
                string t = GetAppName(actual_app_code);
                /*Informo del nuovo update*/
                SendUpdateMessage(Enum_updateMessage.UPDATE_FOUND);
                DownloadUpdate(updateInfo.Item1);
                return;
            }

            /*Se il risultato è null, non c'è nessun aggiornamento*/
            SendUpdateMessage(Enum_updateMessage.NO_UPDATE_AVAILABLE);
        }

        #endregion
        private readonly bool downloadPrerelease;
        private readonly bool forceLast;
        private Tuple<string, Version> updateInfo;
        /// <summary>
        /// Verifica la presenza dell'applicativo sul computer locale
        /// </summary>
        public bool CheckApplicationPresenceOnComputer(string appCode)
        {
            string installPath = GetAppPath(appCode);
            return installPath != null ? Directory.Exists(installPath) : false;
        }

        /// <summary>
        /// Avvia l'aggiornamento di un programma
        /// </summary>
        public void UpdateApplication(string appCode)
        {
            SetUpdateVars(appCode);

            if (updateStartEvent != null)
                updateStartEvent(this, null);
            bgw.RunWorkerAsync();
        }

        public Enum_updateType CheckUpdateOnServer(out Version version)
        {
            Tuple<bool, Version, bool> t = IsThereAnyUpdateOnServer();

            /*Se t.Item1 è falso, non c'è nessun aggiornamento sul server, altrimenti continuo*/
            if (t.Item1)
            {
                version = t.Item2;
                /*Verifica se l'aggiornamento è più alto della versione corrente, altrimenti non scarico nulla*/
                if (System.Version.Parse(System.Windows.Forms.Application.ProductVersion) < version || forceLast)
                    return t.Item3 ? Enum_updateType.PRERELEASE : Enum_updateType.STABLE;
                
            }
            
            version = null;
            return Enum_updateType.NO_UPDATE;
        }
        public void Abort()
        {
            if (bgw.IsBusy)
            {
                bgw.CancelAsync();
                client.Abort();
            }
        }

        public Tuple<Version, Enum_updateType> CheckUpdatedVersionPresence()
        {
            Version update;
            Enum_updateType type = CheckUpdateOnServer(out update);

            return Tuple.Create(update, type);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                T_tools.Destroy(ref bgw);

                isDisposed = true;
                GC.SuppressFinalize(this);
            }
        }


        #region Private methods

        #region update-related methods

        /// <summary>
        /// Verifica la la presenza di un update sul server, in caso ne esistano, viene inviata la query
        /// di aggiornamento
        /// </summary>
        private Tuple<String, Version> CheckUpdatePresenceOnServer()
        {
            FtpDirectoryEntry temporaryFile = null;
            Version actualMaxVersion = null;
            FtpDirectoryEntry highestVersionFile = null;
            Version highestVersion = null;

            client.Host = "ftp://ftp.updates.example";
            client.Username = "UPDATE_USERNAME";
            client.Password = "UPDATE_PASSWORD";
            SendUpdateMessage(Enum_updateMessage.SEARCHING);
            List<FtpDirectoryEntry> directoryList = client.ListDirectory(); /*Venogno caricate tutte le cartelle di Root dal server ftp*/
            if (directoryList.Find(x => x.Name.Contains(actual_ftp_path)) != null)
            {

                /*Appena la cartella dell'applicazione viene trovata, verifico se esiste un aggiornamento, sempre che la versione sia più recente*/
                actualMaxVersion = Assembly.GetEntryAssembly().GetName().Version; /*Versione in esecuzione, mi serve per verificare se è presente un nuovo aggiornamento*/
                client.ChangeDirectory(actual_ftp_path); /*Goto the directory*/
                List<FtpDirectoryEntry> fileList = client.ListDirectory(); /*Load the last-update's filename*/
                if (fileList.Count > 0) /*Verifico che ci siano update, se non ce ue sono la cartella è senza senso*/
                {

                    highestVersion = new Version(); /*Versione più alta, usata per valutare l'update*/
                    /*Analizzo i file presents nella cartella, devo verificare quale sia l'update più in alto, quindi devo trovare la versione più alta*/
                    foreach (FtpDirectoryEntry item in fileList)
                    {

                        if (!item.IsDirectory && item.Name.EndsWith("exe"))
                            if (this.downloadPrerelease || !item.Name.StartsWith("prerelease_"))
                            {

                                Version temp;
                                string[] s = Path.GetFileNameWithoutExtension(item.Name).Split('_');
                                if (Version.TryParse(s[s.Length - 1], out temp))
                                {
                                    if (temp >= highestVersion)
                                    {
                                        highestVersion = temp;
                                        highestVersionFile = item;
                                    }
                                }
                            }

                    }
                    /*Verifico se l'update è maggiore della versione in esecuzione*/
                    if (highestVersion > actualMaxVersion || forceLast /*Se il forced è impostato per aggiornare non mi frega*/)
                    {
                        {
                            temporaryFile = highestVersionFile;
                            actualMaxVersion = highestVersion;
                        }
                    }

                }
            }
            else
            {
                SendUpdateMessage(Enum_updateMessage.ERROR);
            }


            if (temporaryFile != null)
                return new Tuple<string, Version>(temporaryFile.Name, actualMaxVersion);

            return null;
        }

        /// <summary>
        /// Metodo di download dell'aggiornamento, viene scaricato il file indicato nella cartella di destinazione impostata.
        /// </summary>
        /// <param name="FTPfile">È il file presente nel server FTP, il file da scaricare per essere eseguito e dopo installato</param>
        private void DownloadUpdate(String FTPfile)
        {

            try
            {
                updateSuccessful = false;
                SendUpdateMessage(Enum_updateMessage.DOWNLOADING);

                client.DownloadFiles(downloadDestinationFolder, new string[] { FTPfile });

                if (!client.Aborted)
                {
                    updateSuccessful = true;
                    lastDownloadedFile = Path.Combine(downloadDestinationFolder, FTPfile);
                    SendUpdateMessage(Enum_updateMessage.DONE);
                }
                else
                    SendUpdateMessage(Enum_updateMessage.ABORTED);
            }
            catch
            {
                SendUpdateMessage(Enum_updateMessage.ERROR);

            }
        }

        #endregion

        private Tuple<bool, Version, bool> IsThereAnyUpdateOnServer()
        {
            Tuple<string, Version> t = null;
            try
            {
                t = CheckUpdatePresenceOnServer();
            }
            catch
            {
            }

            if (t != null)
                return new Tuple<bool, Version, bool>(true, t.Item2, t.Item1.StartsWith("prerelease_"));
            else
                return new Tuple<bool, Version, bool>(false, null, false);
        }

        private void SendUpdateMessage(Enum_updateMessage msg)
        {
            if (updateMessageEvent != null)
                updateMessageEvent(this, new GenericDataArgs<Enum_updateMessage>(msg));
        }

        private void SetUpdateVars(string appCode)
        {
            actual_app_code = appCode;
            switch (appCode)
            {
                case Constants.APP_CODE_CLIENT:
                    actual_ftp_path = "ROCOM_VND_CLIENT";
                    break;
                case Constants.APP_CODE_SERVER:
                    actual_ftp_path = Constants.SERVER_FTP_FOLDER;
                    break;
                case Constants.APP_CODE_MANAGER:
                    actual_ftp_path = Constants.MANAGER_FTP_FOLDER;
                    break;
                case Constants.APP_CODE_MONITOR:
                    actual_ftp_path = Constants.MONITOR_FTP_FOLDER;
                    break;
                default:
                    actual_ftp_path = null;
                    actual_app_code = null;
                    break;
            }
        }

        #region private vars

        private BackgroundWorker bgw ; //Task parallelo dove verrà fatta l'analisi della versione e verrà scaricato l'aggiornamento nel caso ce ne sia uno
        private string actual_ftp_path; //percorso nel ftp dell'applicazione da aggiornare
        private string actual_app_code; //codice dell'applicazione da aggiornare
        private string downloadDestinationFolder = Path.GetTempPath();
        private string lastDownloadedFile;
        private bool updateSuccessful;
        private bool isDisposed;

        #endregion

        #endregion


        #region IDisposable Members
        /// <summary>
        /// Metodo Dispose della classe.
        /// Lanima il metodo di dispose della sottoclasse.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }


        #endregion




        public void LaunchSetup()
        {
            if (lastDownloadedFile != null)
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                Process process = new Process();
                startInfo.UseShellExecute = false;
                startInfo.FileName = lastDownloadedFile;
                startInfo.Arguments = "/noCheck";
                process.EnableRaisingEvents = true;
                process.StartInfo = startInfo;
                process.Start();
            }
        }
    }
}
