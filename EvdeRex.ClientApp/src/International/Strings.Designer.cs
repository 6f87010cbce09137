namespace EvdeRex.ClientApp.International {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Restituisce la classe ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvdeRex.ClientApp.International.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentCulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ABOUT_THE_SOFTWARE {
            get {
                return ResourceManager.GetString("ABOUT_THE_SOFTWARE", resourceCulture);
            }
        }
        
        internal static string ALREADY_RUNNING {
            get {
                return ResourceManager.GetString("ALREADY_RUNNING", resourceCulture);
            }
        }
        
        internal static string ERROR_CANT_IMPORT {
            get {
                return ResourceManager.GetString("ERROR_CANT_IMPORT", resourceCulture);
            }
        }
        
        internal static string ERROR_CHECKPARAMETERS {
            get {
                return ResourceManager.GetString("ERROR_CHECKPARAMETERS", resourceCulture);
            }
        }
        
        internal static string ERROR_INVALID_PASSWORD {
            get {
                return ResourceManager.GetString("ERROR_INVALID_PASSWORD", resourceCulture);
            }
        }
        
        internal static string ERROR_NO_COM_SELECTED {
            get {
                return ResourceManager.GetString("ERROR_NO_COM_SELECTED", resourceCulture);
            }
        }
        
        internal static string ERROR_PASSWORD_BAD_FORMAT {
            get {
                return ResourceManager.GetString("ERROR_PASSWORD_BAD_FORMAT", resourceCulture);
            }
        }
        
        internal static string ERROR_PASSWORD_EMPTY {
            get {
                return ResourceManager.GetString("ERROR_PASSWORD_EMPTY", resourceCulture);
            }
        }
        
        internal static string ERROR_PASSWORD_NOT_MATCH {
            get {
                return ResourceManager.GetString("ERROR_PASSWORD_NOT_MATCH", resourceCulture);
            }
        }
        
        internal static string ERROR_THERE_ARE_ERRORS {
            get {
                return ResourceManager.GetString("ERROR_THERE_ARE_ERRORS", resourceCulture);
            }
        }
        
        internal static string GRANTED_CLIENT {
            get {
                return ResourceManager.GetString("GRANTED_CLIENT", resourceCulture);
            }
        }
        
        internal static string INFO_PASSWORD_CHANGED {
            get {
                return ResourceManager.GetString("INFO_PASSWORD_CHANGED", resourceCulture);
            }
        }
        
        internal static string INFO_QRCODEHELPMESSAGE {
            get {
                return ResourceManager.GetString("INFO_QRCODEHELPMESSAGE", resourceCulture);
            }
        }
        
        internal static string JOB_DONE {
            get {
                return ResourceManager.GetString("JOB_DONE", resourceCulture);
            }
        }
        
        internal static string LABEL_BUS_NAME {
            get {
                return ResourceManager.GetString("LABEL_BUS_NAME", resourceCulture);
            }
        }
        
        internal static string LABEL_CALL_TO {
            get {
                return ResourceManager.GetString("LABEL_CALL_TO", resourceCulture);
            }
        }
        
        internal static string LABEL_CANCEL {
            get {
                return ResourceManager.GetString("LABEL_CANCEL", resourceCulture);
            }
        }
        
        internal static string LABEL_CLOSING {
            get {
                return ResourceManager.GetString("LABEL_CLOSING", resourceCulture);
            }
        }
        
        internal static string LABEL_CONNECT {
            get {
                return ResourceManager.GetString("LABEL_CONNECT", resourceCulture);
            }
        }
        
        internal static string LABEL_DISCONNECT {
            get {
                return ResourceManager.GetString("LABEL_DISCONNECT", resourceCulture);
            }
        }
        
        internal static string LABEL_ERROR {
            get {
                return ResourceManager.GetString("LABEL_ERROR", resourceCulture);
            }
        }
        
        internal static string LABEL_INFORMATION {
            get {
                return ResourceManager.GetString("LABEL_INFORMATION", resourceCulture);
            }
        }
        
        internal static string LABEL_WARNING {
            get {
                return ResourceManager.GetString("LABEL_WARNING", resourceCulture);
            }
        }
        
        internal static string PLEASE_NOTE {
            get {
                return ResourceManager.GetString("PLEASE_NOTE", resourceCulture);
            }
        }
        
        internal static string QUESTION_ARE_YOU_SURE {
            get {
                return ResourceManager.GetString("QUESTION_ARE_YOU_SURE", resourceCulture);
            }
        }
        
        internal static string QUESTION_CLEAN_ALL_DATA {
            get {
                return ResourceManager.GetString("QUESTION_CLEAN_ALL_DATA", resourceCulture);
            }
        }
        
        internal static string QUESTION_CLEAN_ALL_DATA_IN_IMPORT {
            get {
                return ResourceManager.GetString("QUESTION_CLEAN_ALL_DATA_IN_IMPORT", resourceCulture);
            }
        }
        
        internal static string QUESTION_CLOSE {
            get {
                return ResourceManager.GetString("QUESTION_CLOSE", resourceCulture);
            }
        }
        
        internal static string QUESTION_DO_YOU_WANT_REMOVE_ITEMS {
            get {
                return ResourceManager.GetString("QUESTION_DO_YOU_WANT_REMOVE_ITEMS", resourceCulture);
            }
        }
        
        internal static string QUESTION_EXIT_NO_SAVE {
            get {
                return ResourceManager.GetString("QUESTION_EXIT_NO_SAVE", resourceCulture);
            }
        }
        
        internal static string QUESTION_OVERWRITE_FILE {
            get {
                return ResourceManager.GetString("QUESTION_OVERWRITE_FILE", resourceCulture);
            }
        }
        
        internal static string REMEMBER_TO_SAVE {
            get {
                return ResourceManager.GetString("REMEMBER_TO_SAVE", resourceCulture);
            }
        }
        
        internal static string SERVER_ANSWER {
            get {
                return ResourceManager.GetString("SERVER_ANSWER", resourceCulture);
            }
        }
        
        internal static string TRY_HIDDEN {
            get {
                return ResourceManager.GetString("TRY_HIDDEN", resourceCulture);
            }
        }
        
        internal static string UNKNOWN {
            get {
                return ResourceManager.GetString("UNKNOWN", resourceCulture);
            }
        }
        
        internal static string UPDATE_AVAILABLE {
            get {
                return ResourceManager.GetString("UPDATE_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string UPDATE_FOLDERBROWSER_DESCRIPTION {
            get {
                return ResourceManager.GetString("UPDATE_FOLDERBROWSER_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string UPDATE_MSG_ABORTED {
            get {
                return ResourceManager.GetString("UPDATE_MSG_ABORTED", resourceCulture);
            }
        }
        
        internal static string UPDATE_MSG_DONE {
            get {
                return ResourceManager.GetString("UPDATE_MSG_DONE", resourceCulture);
            }
        }
        
        internal static string UPDATE_MSG_DOWNLOADING {
            get {
                return ResourceManager.GetString("UPDATE_MSG_DOWNLOADING", resourceCulture);
            }
        }
        
        internal static string UPDATE_MSG_ERROR {
            get {
                return ResourceManager.GetString("UPDATE_MSG_ERROR", resourceCulture);
            }
        }
        
        internal static string UPDATE_MSG_NETWORK_ERROR {
            get {
                return ResourceManager.GetString("UPDATE_MSG_NETWORK_ERROR", resourceCulture);
            }
        }
        
        internal static string UPDATE_MSG_NO_UPDATE_AVAILABLE {
            get {
                return ResourceManager.GetString("UPDATE_MSG_NO_UPDATE_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string UPDATE_MSG_SEARCH {
            get {
                return ResourceManager.GetString("UPDATE_MSG_SEARCH", resourceCulture);
            }
        }
        
        internal static string UPDATE_MSG_UPDATE_FOUND {
            get {
                return ResourceManager.GetString("UPDATE_MSG_UPDATE_FOUND", resourceCulture);
            }
        }
        
        internal static string UPDATE_QUESTION_WANT_UPDATE {
            get {
                return ResourceManager.GetString("UPDATE_QUESTION_WANT_UPDATE", resourceCulture);
            }
        }
        
        internal static string UPDATE_QUESTION_WHEN_UPDATE_PRESENT {
            get {
                return ResourceManager.GetString("UPDATE_QUESTION_WHEN_UPDATE_PRESENT", resourceCulture);
            }
        }
        
        internal static string WARN_CHECK_CONNECTION {
            get {
                return ResourceManager.GetString("WARN_CHECK_CONNECTION", resourceCulture);
            }
        }
        
        internal static string WARN_CHECK_DNS {
            get {
                return ResourceManager.GetString("WARN_CHECK_DNS", resourceCulture);
            }
        }
        
        internal static string WARN_CHECK_INTERNET {
            get {
                return ResourceManager.GetString("WARN_CHECK_INTERNET", resourceCulture);
            }
        }
        
        internal static string WARN_NO_EMPTY {
            get {
                return ResourceManager.GetString("WARN_NO_EMPTY", resourceCulture);
            }
        }
        
        internal static string WARN_NOXMLFOUND {
            get {
                return ResourceManager.GetString("WARN_NOXMLFOUND", resourceCulture);
            }
        }
        
        internal static string WARN_PROBABLEWRONGNUMBER {
            get {
                return ResourceManager.GetString("WARN_PROBABLEWRONGNUMBER", resourceCulture);
            }
        }
        
        internal static string WARN_SMSWRONGCOUNTRYCODE {
            get {
                return ResourceManager.GetString("WARN_SMSWRONGCOUNTRYCODE", resourceCulture);
            }
        }
        
        internal static string WARN_SMSWRONGNUMBER {
            get {
                return ResourceManager.GetString("WARN_SMSWRONGNUMBER", resourceCulture);
            }
        }
        
        internal static string WARN_WRONG_SERVER_NAME {
            get {
                return ResourceManager.GetString("WARN_WRONG_SERVER_NAME", resourceCulture);
            }
        }
    }
}
