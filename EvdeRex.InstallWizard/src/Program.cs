using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace EvdeRex.InstallWizard
{
    static class Program
    {
        public static CultureInfo globalCultureInfo;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // This is the culture of the starting thread, read before any form is created.
            globalCultureInfo = Thread.CurrentThread.CurrentCulture;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form_Wizard());
        }
    }

    /// <summary>
    /// The wizard's panels in order: Next goes to the following value.
    /// </summary>
    enum Enum_panelSequence
    {
        P1_INTRO,
        P2_CHECK_SYSTEM,
        P3_INSTALL_COM0COM,
        P3_INSTALL_FRAMEWORK,
        P4_END,
        P_ERROR_ADMINISTRATIVE
    }

    enum Enum_OS
    {
        XP,
        VISTA,
        WIN_7,
        WIN_8_AND_UP
    }

    enum Enum_fileToSetup
    {
        FRAMEWORK,
        COM0COM_32,
        COM0COM_64
    }

    internal static class SafeNativeMethods
    {
        /// <summary>
        /// The out value is true only for a 32-bit process on 64-bit Windows. A false return means
        /// the call failed, and the error is left for GetLastError.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Winapi)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool IsWow64Process(IntPtr hProcess, [MarshalAs(UnmanagedType.Bool)] out bool wow64Process);
    }
}
