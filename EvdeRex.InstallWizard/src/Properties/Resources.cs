using System.Drawing;
using System.IO;

namespace EvdeRex.InstallWizard.Properties
{
    /// <summary>
    /// The logo (a blank placeholder: the art is not part of the sources) and the three setups the
    /// wizard installs, embedded in the exe (the setup stand-in, stubs/setup, stands for each).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap LOGO { get { return new Bitmap(120, 240); } }
        internal static byte[] dotNetFx40_Full_setup { get { return Setup(); } }
        internal static byte[] COM0COM_32 { get { return Setup(); } }
        internal static byte[] COM0COM_64 { get { return Setup(); } }

        private static byte[] Setup()
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Setup.exe"))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
