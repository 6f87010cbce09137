using System.Globalization;
using System.Resources;

namespace EvdeRex.InstallWizard.Strings
{
    /// <summary>
    /// The wizard's texts (Strings.resx), in the current UI culture.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// The base name must match the namespace and file of the embedded Strings.resx. If either
        /// is renamed, every lookup throws MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("EvdeRex.InstallWizard.Strings.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// Each read looks the text up again in the current UI culture, so changing
        /// CurrentUICulture changes later texts. A culture without its own resource falls back to
        /// the neutral one, and a key that is missing gives null.
        /// </summary>
        private static string Get(string name) { return resourceManager.GetString(name, CultureInfo.CurrentUICulture); }

        /// <summary>
        /// Each property name must match a resx key exactly. A misspelt key gives null at run time,
        /// not a compile error.
        /// </summary>
        internal static string ANALYZING__ { get { return Get("ANALYZING__"); } }
        internal static string CANT_INSTALL { get { return Get("CANT_INSTALL"); } }
        internal static string CLICK_CLOSE { get { return Get("CLICK_CLOSE"); } }
        internal static string CLOSE_LABEL { get { return Get("CLOSE_LABEL"); } }
        internal static string FINISHED { get { return Get("FINISHED"); } }
        internal static string FW_INSTALL { get { return Get("FW_INSTALL"); } }
        internal static string INSTALLED_FW { get { return Get("INSTALLED_FW"); } }
        internal static string INSTALLED_VM { get { return Get("INSTALLED_VM"); } }
        internal static string INSTALL_NOW { get { return Get("INSTALL_NOW"); } }
        internal static string KILL_PROCESS_QUESTION { get { return Get("KILL_PROCESS_QUESTION"); } }
        internal static string NEXT_TO_CONTINUE { get { return Get("NEXT_TO_CONTINUE"); } }
        internal static string NO { get { return Get("NO"); } }
        internal static string PART_MISSING { get { return Get("PART_MISSING"); } }
        internal static string PERFECT { get { return Get("PERFECT"); } }
        internal static string PERFECT_AFTER { get { return Get("PERFECT_AFTER"); } }
        internal static string PRESENTATION { get { return Get("PRESENTATION"); } }
        internal static string QUESTION { get { return Get("QUESTION"); } }
        internal static string QUESTION_QUIT { get { return Get("QUESTION_QUIT"); } }
        internal static string UNKNOWN { get { return Get("UNKNOWN"); } }
        internal static string VM_INSTALL { get { return Get("VM_INSTALL"); } }
        internal static string WAIT_FW_INSTALL { get { return Get("WAIT_FW_INSTALL"); } }
        internal static string WAIT_VM_INSTALL { get { return Get("WAIT_VM_INSTALL"); } }
        internal static string WARNING { get { return Get("WARNING"); } }
        internal static string WARNING_MESSAGE { get { return Get("WARNING_MESSAGE"); } }
        internal static string XP_DRIVER_GUIDE { get { return Get("XP_DRIVER_GUIDE"); } }
        internal static string YES { get { return Get("YES"); } }
    }
}
