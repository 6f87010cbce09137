// Stand-in for System.Management (WMI), which Mono ships only as NotImplementedException. It
// answers the two queries the install wizard makes from what this Linux machine has:
//   win32_operatingsystem: Version and Caption of the running system (kernel version, os-release);
//   Win32_SerialPort: Name and DeviceID of the serial devices in /dev (ttyS*, ttyUSB*, ttyACM*),
//   a link to a pseudo-terminal (one end of a socat pty pair, the Linux virtual null-modem cable)
//   being named as the com0com emulator's ports are.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object GetPropertyValue(string propertyName)
        {
            object value;
            if (!properties.TryGetValue(propertyName, out value))
                throw new ManagementException("Not found");
            return value;
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        /// <summary>Nothing native is held here.</summary>
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>Nothing native is held here.</summary>
        public void Dispose() { }

        public ManagementObjectCollection Get()
        {
            var from = query.Split(' ').SkipWhile(w => !w.Equals("from", StringComparison.OrdinalIgnoreCase)).Skip(1).FirstOrDefault() ?? string.Empty;
            if (from.Equals("win32_operatingsystem", StringComparison.OrdinalIgnoreCase))
                return new ManagementObjectCollection(new List<ManagementObject> { OperatingSystem() });
            if (from.Equals("Win32_SerialPort", StringComparison.OrdinalIgnoreCase))
                return new ManagementObjectCollection(SerialPorts());
            throw new ManagementException("Invalid class");
        }

        private static ManagementObject OperatingSystem()
        {
            string caption = Environment.OSVersion.VersionString;
            if (File.Exists("/etc/os-release"))
            {
                var pretty = File.ReadAllLines("/etc/os-release").FirstOrDefault(l => l.StartsWith("PRETTY_NAME="));
                if (pretty != null)
                    caption = pretty.Substring("PRETTY_NAME=".Length).Trim('"');
            }
            return new ManagementObject(new Dictionary<string, object>
            {
                { "Version", Environment.OSVersion.Version.ToString() },
                { "Caption", caption },
            });
        }

        private static List<ManagementObject> SerialPorts()
        {
            var ports = new List<ManagementObject>();
            foreach (var device in Directory.GetFiles("/dev", "tty*").OrderBy(d => d))
            {
                var name = Path.GetFileName(device);
                var target = LinkTarget(device);
                string caption;
                if (target != null && target.StartsWith("/dev/pts/") && File.Exists(target))
                    caption = "com0com - serial port emulator (" + name + ")";
                else if (name.StartsWith("ttyS") || name.StartsWith("ttyUSB") || name.StartsWith("ttyACM"))
                    caption = "Communications Port (" + name + ")";
                else
                    continue;
                ports.Add(new ManagementObject(new Dictionary<string, object> { { "Name", caption }, { "DeviceID", device } }));
            }
            return ports;
        }

        /// <summary>
        /// The full path a symbolic link points to, or null for anything else.
        /// </summary>
        private static string LinkTarget(string path)
        {
            var buffer = new byte[4096];
            int length = readlink(path, buffer, buffer.Length);
            if (length <= 0)
                return null;
            var target = System.Text.Encoding.UTF8.GetString(buffer, 0, length);
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), target));
        }

        [Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);
    }
}
