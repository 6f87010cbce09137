// Stand-in for the setup programs that this product launches (its own update setup, the .NET
// Framework and the virtual serial port driver setups), which are not part of these sources and
// would install nothing on Linux. It "installs" by writing <its path>.installed with the arguments
// and the driver setup's environment variables it was started with, then exits 0.
using System;
using System.IO;
using System.Reflection;

namespace Stubs.Setup
{
    public static class Setup
    {
        public static int Main(string[] args)
        {
            var record = string.Join(" ", args) + Environment.NewLine +
                "CNC_INSTALL_COMX_COMX_PORTS=" + Environment.GetEnvironmentVariable("CNC_INSTALL_COMX_COMX_PORTS") + Environment.NewLine +
                "CNC_INSTALL_START_MENU_SHORTCUTS=" + Environment.GetEnvironmentVariable("CNC_INSTALL_START_MENU_SHORTCUTS") + Environment.NewLine;
            File.WriteAllText(Assembly.GetEntryAssembly().Location + ".installed", record);
            Console.Write(record);
            return 0;
        }
    }
}
