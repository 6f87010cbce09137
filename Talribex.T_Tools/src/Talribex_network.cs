using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Talribex.T_Tools
{
    public static class Talribex_network
    {
        /// <summary>
        /// An address text is parsed as it is, a host name is resolved by DNS (IPv4 first).
        /// Returns false when neither gives an address.
        /// </summary>
        public static bool GetResolvedConnectionIPAddress(string hostOrAddress, out IPAddress address)
        {
            address = null;
            // Null, empty or whitespace input fails at once, without a DNS query.
            if (string.IsNullOrWhiteSpace(hostOrAddress))
                return false;
            // A literal IPv4 or IPv6 address never reaches DNS.
            if (IPAddress.TryParse(hostOrAddress, out address))
                return true;
            try
            {
                var list = Dns.GetHostAddresses(hostOrAddress);
                // IPv4 is preferred. An IPv6-only host gives its first address, and an empty list
                // leaves null, so the method returns false.
                address = list.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? list.FirstOrDefault();
            }
            catch (Exception)
            {
                // Any lookup failure, such as an unknown host or no network, comes back only as
                // false.
                address = null;
            }
            return address != null;
        }

        /// <summary>
        /// One name of an FTP folder listing.
        /// </summary>
        public class FtpDirectoryEntry
        {
            public string Name { get; set; }
            public bool IsDirectory { get; set; }
            public long Size { get; set; }
        }

        /// <summary>
        /// FTP client over FtpWebRequest, keeping a current folder on the server.
        /// </summary>
        public class FtpClient
        {
            private const int c_BLOCK_SIZE = 8192;
            private readonly List<string> currentPath = new List<string>();
            /// <summary>
            /// This is volatile because Abort runs on another thread while DownloadFiles loops. It
            /// is never reset, so later DownloadFiles calls on this client return before their
            /// first file.
            /// </summary>
            private volatile bool aborted;
            /// <summary>
            /// The request is kept so that Abort can cancel a blocking connect or read.
            /// </summary>
            private FtpWebRequest activeRequest;

            private string host;

            /// <summary>
            /// Server address as "ftp://name" (or "ftp://name:port"); setting it starts again from
            /// the server's root folder.
            /// </summary>
            public string Host
            {
                get { return host; }
                set
                {
                    host = value;
                    // The folder path is relative to the host, so a new host drops it.
                    currentPath.Clear();
                }
            }
            public string Username { get; set; }
            public string Password { get; set; }

            /// <summary>
            /// True once Abort has stopped a download.
            /// </summary>
            public bool Aborted { get { return aborted; } }

            /// <summary>
            /// Percentage (0-100) of the file being downloaded.
            /// </summary>
            public event GenericDataHandler<int> TransferPercentEvent;

            public List<FtpDirectoryEntry> ListDirectory()
            {
                var ret = new List<FtpDirectoryEntry>();
                using (var response = (FtpWebResponse)CreateRequest(string.Empty, WebRequestMethods.Ftp.ListDirectoryDetails).GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        var entry = ParseListLine(line);
                        // Lines the parser cannot read, and the "." and ".." entries, are left
                        // out.
                        if (entry != null && entry.Name != "." && entry.Name != "..")
                            ret.Add(entry);
                    }
                }
                return ret;
            }

            /// <summary>
            /// Enters a folder of the current one.
            /// </summary>
            public void ChangeDirectory(string folder)
            {
                // Segments are only appended. A leading '/' does not go back to the root (only
                // setting Host does), the empty parts of "a//b/" are dropped, and null throws.
                currentPath.AddRange(folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            }

            /// <summary>
            /// Downloads the named files of the current folder into a local folder.
            /// </summary>
            public void DownloadFiles(string destinationFolder, string[] fileNames)
            {
                Directory.CreateDirectory(destinationFolder);
                // One listing, taken before the loop, gives the sizes used for the percentages. A
                // name listed twice makes ToDictionary throw ArgumentException.
                var sizes = ListDirectory().ToDictionary(e => e.Name, e => e.Size);
                foreach (var name in fileNames)
                {
                    if (aborted)
                        return;
                    long size;
                    // A name missing from the listing keeps size 0, and its progress is then 100
                    // from the first block.
                    sizes.TryGetValue(name, out size);

                    var request = CreateRequest(name, WebRequestMethods.Ftp.DownloadFile);
                    // The request is published before GetResponse, so Abort can cancel the connect
                    // too.
                    activeRequest = request;
                    try
                    {
                        using (var response = request.GetResponse())
                        using (var input = response.GetResponseStream())
                        using (var output = File.Create(Path.Combine(destinationFolder, name)))
                        {
                            var block = new byte[c_BLOCK_SIZE];
                            long done = 0;
                            int read;
                            int lastPercent = -1;
                            while (!aborted && (read = input.Read(block, 0, block.Length)) > 0)
                            {
                                output.Write(block, 0, read);
                                done += read;
                                // Multiplying before dividing keeps whole percents. For example,
                                // with size 20000 the first 8192 bytes give 8192*100/20000 = 40. A
                                // file grown since the listing is capped at 100.
                                int percent = size > 0 ? (int)Math.Min(100, done * 100 / size) : 100;
                                // The event fires only when the whole percent changes, so at most
                                // 101 times per file. Starting from -1 makes the first block
                                // always report, while an empty file reports nothing.
                                if (percent != lastPercent)
                                {
                                    lastPercent = percent;
                                    TransferPercentEvent?.Invoke(this, new GenericDataArgs<int>(percent));
                                }
                            }
                        }
                    }
                    catch (WebException)
                    {
                        // After Abort, the WebException of the cancelled request is swallowed and
                        // the loop returns. Any other failure goes to the caller, and the
                        // remaining files are skipped.
                        if (!aborted)
                            throw;
                    }
                    finally
                    {
                        // The field is cleared so that a later Abort does not touch a finished
                        // request.
                        activeRequest = null;
                    }
                }
            }

            /// <summary>
            /// Stops the download in progress.
            /// </summary>
            public void Abort()
            {
                // The flag is set first, so a download between files stops at the top of the loop
                // even when no request is active.
                aborted = true;
                // A local copy is taken because the download thread may clear the field between
                // the check and the call.
                var request = activeRequest;
                if (request != null)
                    request.Abort();
            }

            private FtpWebRequest CreateRequest(string name, string method)
            {
                var uri = Host.TrimEnd('/') + "/" + string.Join("/", currentPath.Select(Uri.EscapeDataString));
                if (currentPath.Count > 0)
                    uri += "/";
                uri += Uri.EscapeDataString(name);
                var request = (FtpWebRequest)WebRequest.Create(uri);
                request.Method = method;
                // Credentials are built from the current Username and Password on each request.
                request.Credentials = new NetworkCredential(Username, Password);
                // Passive mode is used, with a new connection for each request.
                request.UsePassive = true;
                request.KeepAlive = false;
                return request;
            }

            /// <summary>
            /// Reads a Unix ("drwxr-xr-x 1 o g 0 Jan 01 00:00 name") or DOS
            /// ("01-01-20  12:00PM  &lt;DIR&gt;  name") listing line.
            /// </summary>
            private static FtpDirectoryEntry ParseListLine(string line)
            {
                var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // A Unix line has at least 9 fields and a 10-character mode such as drwxr-xr-x.
                // The size is field 4, and the name runs from field 8 to the end, so names with
                // spaces survive.
                if (parts.Length >= 9 && parts[0].Length == 10)
                {
                    int nameStart = IndexOfField(line, 8);
                    // A link line keeps " -> target" in its name and is not marked as a folder.
                    return new FtpDirectoryEntry { Name = line.Substring(nameStart), IsDirectory = parts[0][0] == 'd', Size = ParseSize(parts[4]) };
                }
                // In a DOS line, field 2 holds either <DIR> or the size, and the name runs from
                // field 3.
                if (parts.Length >= 4)
                {
                    int nameStart = IndexOfField(line, 3);
                    return new FtpDirectoryEntry { Name = line.Substring(nameStart), IsDirectory = parts[2] == "<DIR>", Size = ParseSize(parts[2]) };
                }
                return null;
            }

            private static long ParseSize(string text)
            {
                long size;
                // Text that is not a number, such as <DIR>, gives 0.
                return long.TryParse(text, out size) ? size : 0;
            }

            /// <summary>
            /// Returns where the field-th space-separated field starts, counting from 0. For
            /// example, field 3 of "01-01-20  12:00PM  &lt;DIR&gt;  my dir" is the index of "my".
            /// </summary>
            private static int IndexOfField(string line, int field)
            {
                int i = 0;
                for (int f = 0; f < field; f++)
                {
                    while (i < line.Length && line[i] == ' ') i++;
                    while (i < line.Length && line[i] != ' ') i++;
                }
                while (i < line.Length && line[i] == ' ') i++;
                return i;
            }
        }
    }
}
