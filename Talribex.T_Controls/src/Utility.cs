using System;
using System.Windows.Forms;

namespace Talribex.T_Controls
{
    public static class Utility
    {
        /// <summary>
        /// Metodo che ricerca nel container ed in eventuali sotto containers i controlli validabili, e ne restituisce
        /// false in caso di almeno un controllo non valido
        /// </summary>
        /// <param name="control">Controllo contenitore da controllare</param>
        public static bool CheckControlsValidation(System.Windows.Forms.Control control)
        {
            // Depth first over the direct children. The search stops at the first invalid control.
            // A container with no validable controls, or with no controls at all, counts as valid.
            foreach (Control ctl in control.Controls)
            {
                var validable = ctl as IValidable;
                if (validable != null && !validable.IsValid) return false;

                // Recursion enters every child that holds controls, such as a GroupBox or Panel.
                if (ctl.HasChildren && !CheckControlsValidation(ctl)) return false;
            }

            return true;
        }

        /// <summary>
        /// Chiede all'utente di rispondere Sì  a una determinata domanda. 
        /// </summary>
        /// <param name="question">Il messaggio nella forma di un quesito</param>
        /// <param name="title">Titolo della finestra</param>
        /// <returns>True se risponde Sì</returns>
        public static bool T_WarningMessageAccepted(string question, string title = "Warning")
        {
            // Only an explicit Yes counts as acceptance; any other result gives false.
            DialogResult answer = T_messageBox.Show(question, title, T_MsgBoxButtons.YesNo, T_MsgBoxIcon.Warning, false);
            return (answer == DialogResult.Yes);
        }

        /// <summary>
        /// Button captions chosen by the UI language of the calling thread.
        /// </summary>
        public static class ButtonCaption
        {
            public enum Enum_button
            {
                OK,
                CANCEL,
                YES,
                NO,
                ABORT,
                RETRY,
                IGNORE
            }

            /// <summary>
            /// Once you programmatically created the buttons class, you need to update language setting.
            /// With this method you return the buttons name depending on current language setting. It accepts 
            /// CultureInfo.CurrentUICulture.TwoLetterISOLanguageName as IT, DE.
            /// 
            /// If it is not one of those it will return the English version.
            /// </summary>
            public static string GetName(Enum_button button)
            {
                // ToUpper lets the lower-case code match the cases; for example it-IT gives "it",
                // which becomes "IT".
                switch (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper())
                {
                    case "IT":
                        switch (button)
                        {
                            case Enum_button.OK: return "OK";
                            case Enum_button.CANCEL: return "Annulla";
                            case Enum_button.YES: return "Sì";
                            case Enum_button.NO: return "No";
                            case Enum_button.ABORT: return "Interrompi";
                            case Enum_button.RETRY: return "Riprova";
                            case Enum_button.IGNORE: return "Ignora";
                            // Reached only for values outside the enum, such as an int cast to
                            // Enum_button.
                            default: return string.Empty;
                        }

                    case "DE":
                        switch (button)
                        {
                            case Enum_button.OK: return "OK";
                            case Enum_button.CANCEL: return "Abbrechen";
                            case Enum_button.YES: return "Ja";
                            case Enum_button.NO: return "Nein";
                            case Enum_button.ABORT: return "Unterbreche";
                            case Enum_button.RETRY: return "Erneut versuchen";
                            case Enum_button.IGNORE: return "Ignorieren";
                            default: return string.Empty;
                        }

                    // Every other language, including the invariant culture, falls back to
                    // English.
                    default:
                        switch (button)
                        {
                            case Enum_button.OK: return "OK";
                            case Enum_button.CANCEL: return "Cancel";
                            case Enum_button.YES: return "Yes";
                            case Enum_button.NO: return "No";
                            case Enum_button.ABORT: return "Abort";
                            case Enum_button.RETRY: return "Retry";
                            case Enum_button.IGNORE: return "Ignore";
                            default: return string.Empty;
                        }
                }
            }
        }
    }
}
