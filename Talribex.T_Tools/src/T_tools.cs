using System;
using System.Text;

namespace Talribex.T_Tools
{
    public static class T_tools
    {
        /// <summary>
        /// Disposes the object when it is IDisposable, then sets the reference to null.
        /// </summary>
        public static void Destroy<T>(ref T obj) where T : class
        {
            var disposable = obj as IDisposable;
            if (disposable != null)
                disposable.Dispose();
            obj = null;
        }

        /// <summary>
        /// Asks the user a Yes/No question; true when the answer is Yes.
        /// </summary>
        public static bool WarningMessageAccepted(string question, string title = "Warning")
        {
            return Talribex.T_Controls.Utility.T_WarningMessageAccepted(question, title);
        }
    }

    public static class T_StringTools
    {
        /// <summary>
        /// Encoding used to turn text lines into bytes and back.
        /// </summary>
        public static Encoding EncodingMode { get; set; } = Encoding.GetEncoding("iso-8859-1");
    }
}
