/*
 * Downloads an XML notice file into the temp folder on a BackgroundWorker, with a timer that
 * cancels the worker and marks the attempt failed if the download runs too long. InitMessages
 * parses per-language message items into Messages and raises MessagePresenceEvent.
 * CheckForDisclaimer compares a server name in the file with the caller's and raises
 * DisclaimerEvent with either a title and text pair or an error pair. Both share one temp file,
 * one timer and the worker field, so each new call replaces the worker seen by the completion and
 * timeout handlers. IsNetworkAvailable is a separate static check for a usable physical interface.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.IO;
using Talribex.T_Tools;
using System.Xml;
using EvdeRex.ClientApp.International;
using System.Timers;
using EvdeRex.Log;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace EvdeRex.ClientApp
{
    internal class DisclaimerAndNotice : IDisposable
    {
        /// <summary>
        /// Milliseconds, the unit System.Timers.Timer takes; the download gets this long before the
        /// timeout handler cancels the worker.
        /// </summary>
        private const int DOWNLOAD_TIMEOUT = 2000;
        private const string DISCLAIMER_URL = "http://www.notices.example/FTP/comnetdisclaimer.xml";
        public readonly char[] MESSAGETITLE_SEPARATOR = { '§' };

        /// <summary>
        /// Carries two strings, title then text, of either a disclaimer or an error label and
        /// warning. It is raised from DoWork on the worker thread, so UI handlers must marshal, for
        /// example with UIThread.
        /// </summary>
        internal event GenericDataHandler<string[]> DisclaimerEvent;

        /// <summary>
        /// Raised on the worker thread, and only when parsing produced at least one item.
        /// </summary>
        internal event EventHandler MessagePresenceEvent;
        
        /// <summary>
        /// False before any download has been parsed, and when parsing found no items.
        /// </summary>
        public bool HasMessages { get { return _messages != null && _messages.Count > 0; } }

        public List<string[]> Messages { get { return _messages; } }

        /// <summary>
        /// Both download kinds write and delete this same path.
        /// </summary>
        private readonly string tempFileName;
        private System.Timers.Timer downloadTimeout;
        /// <summary>
        /// True only when the worker completed before the timeout and its DoWork set Result to
        /// true; the timeout handler sets it back to false.
        /// </summary>
        private bool wellDone = false;
        private BackgroundWorker worker;
        private List<string[]> _messages;

        /// <summary>
        /// Setting the culture here affects only the calling thread; AnalyzeDisclaimerFileName sets
        /// it again on the worker thread.
        /// </summary>
        internal DisclaimerAndNotice()
        {
            if (Program.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentCulture = Program.globalCultureInfo;
                Thread.CurrentThread.CurrentUICulture = Program.globalCultureInfo;
            }

            // Created stopped; InitMessages and CheckForDisclaimer start it right before the
            // worker.
            downloadTimeout = new System.Timers.Timer(DOWNLOAD_TIMEOUT);
            downloadTimeout.Elapsed += downloadTimeout_Elapsed;

            // Path.GetFileName takes the last segment of the URL, so the file keeps the name it
            // has on the server.
            tempFileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(DISCLAIMER_URL));
            wellDone = false;
        }

        /// <summary>
        /// Any exception from the delete, the download or the parse is logged and becomes Result
        /// false. The early return leaves Result unset, which RunWorkerCompleted never reads
        /// because it skips cancelled runs.
        /// </summary>
        private void worker_DownloadMessages_DoWork(object sender, DoWorkEventArgs e)
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    if (File.Exists(tempFileName))
                        File.Delete(tempFileName);
                    client.DownloadFile(DISCLAIMER_URL, tempFileName);
                    // Past the timeout the download counts as failed: nothing is analysed or raised.
                    if (((BackgroundWorker)sender).CancellationPending)
                        return;
                    AnalyzeMessageFileName(tempFileName);
                    e.Result = true;
                }
                catch (Exception exc)
                {
                    TLogger.Error(exc.Message);
                    e.Result = false;
                }
            }
        }

        /// <summary>
        /// e.Argument is the server name passed to RunWorkerAsync by CheckForDisclaimer. Unlike the
        /// messages variant, a failure here also raises DisclaimerEvent so the caller learns of it.
        /// </summary>
        private void worker_DownloadDisclaimer_DoWork(object sender, DoWorkEventArgs e)
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    if (File.Exists(tempFileName))
                        File.Delete(tempFileName);
                    client.DownloadFile(DISCLAIMER_URL, tempFileName);
                    if (((BackgroundWorker)sender).CancellationPending)
                        return;
                    AnalyzeDisclaimerFileName(tempFileName, e.Argument as string);
                    e.Result = true;
                }
                catch (Exception exc)
                {
                    e.Result = false;
                    TLogger.Error(exc.Message);
                    // invoke "no way" event, unless the timeout has already declared failure
                    if (DisclaimerEvent != null && !((BackgroundWorker)sender).CancellationPending)
                    {
                        DisclaimerEvent.Invoke(this, new GenericDataArgs<string[]>(new string[] { Strings.LABEL_ERROR, Strings.WARN_CHECK_INTERNET }));
                    }
                }
            }
        }


        /// <summary>
        /// Skips cancelled runs, leaving wellDone as the timeout set it. Every DoWork path that is
        /// not cancelled assigns Result, so the cast to bool holds.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (worker.CancellationPending == false)
            {
                downloadTimeout.Stop();
                wellDone = (bool)e.Result;
            }
        }

        /// <summary>
        /// If the worker has already finished, RunWorkerCompleted stops the timer. CancelAsync only
        /// sets CancellationPending; a running DownloadFile is not interrupted, and the DoWork
        /// checks after it discard the result.
        /// </summary>
        void downloadTimeout_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!worker.IsBusy)
                return;
            downloadTimeout.Stop();
            worker.CancelAsync();
            wellDone = false;
        }

        public void Dispose()
        {
            T_tools.Destroy(ref worker);
            T_tools.Destroy(ref downloadTimeout);
        }

        /// <summary>
        /// The timer starts before the worker, so the timeout also covers the time the worker waits
        /// to be scheduled.
        /// </summary>
        internal void InitMessages()
        {
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DownloadMessages_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.WorkerSupportsCancellation = true;
            downloadTimeout.Start();
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// serverURL arrives in DoWork as e.Argument and is compared with the servername node of
        /// the file.
        /// </summary>
        internal void CheckForDisclaimer(string serverURL)
        {
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DownloadDisclaimer_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.WorkerSupportsCancellation = true;
            downloadTimeout.Start();
            worker.RunWorkerAsync(serverURL);
        }

        /// <summary>
        /// Expects /data/&lt;language&gt;/message/item, each item holding title and text children.
        /// </summary>
        private void AnalyzeMessageFileName(string fileName)
        {
            List<string[]> completeMessages = new List<string[]>();
            XmlNode langMessages = null;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            // Reset first so that a missing language node leaves an empty list and HasMessages
            // false.
            _messages = new List<string[]>();
            string langNode;
            // Without Program.globalCultureInfo the thread's culture decides. Any language but
            // Italian or German uses English.
            switch ((Program.globalCultureInfo ?? Thread.CurrentThread.CurrentUICulture).TwoLetterISOLanguageName)
            {
                case "it":
                    langNode = "/data/italian";
                    break;
                case "de":
                    langNode = "/data/german";
                    break;
                default:
                    langNode = "/data/english";
                    break;
            }
            if (doc.DocumentElement != null)
                langMessages = doc.DocumentElement.SelectSingleNode(langNode);
            if (langMessages != null)
            {
                // Each pass reassigns _messages to the same list, which collects items from every
                // message node.
                foreach (XmlNode node in langMessages.ChildNodes.Cast<XmlNode>().Where(node => node.Name == "message"))
                {
                    foreach (XmlNode item in node.ChildNodes)
                    {
                        // Only item children are added; a missing title or text stays null, and a
                        // literal backslash-n in the XML becomes a real newline.
                        string[] arrayOfStrings = new string[2];
                        if (item.Name == "item")
                        {
                            arrayOfStrings[0] = arrayOfStrings[1] = null;
                            foreach (XmlNode field in item.ChildNodes)
                            {
                                if (field.Name == "title")
                                    arrayOfStrings[0] = field.InnerText.Replace(@"\n", "\n");
                                else if (field.Name == "text")
                                    arrayOfStrings[1] = field.InnerText.Replace(@"\n", "\n");
                            }
                            completeMessages.Add(arrayOfStrings);
                        }
                    }
                    _messages = completeMessages;
                }
            }
            // Example: under an English culture, data/english/message/item with title A and text
            // B\nC yields Messages holding one pair, A and B, newline, C, and raises the event.
            if (_messages.Count > 0 && MessagePresenceEvent != null)
                MessagePresenceEvent.Invoke(this, EventArgs.Empty);
        }

        private void AnalyzeDisclaimerFileName(string fileName, string servername)
        {
            bool goodNews = false;
            XmlNode langDisclaimer = null;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            // Runs on the worker thread, so the culture is set again here; the language chosen
            // below depends on it.
            if (Program.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentCulture = Program.globalCultureInfo;
                Thread.CurrentThread.CurrentUICulture = Program.globalCultureInfo;
            }
            if (doc.DocumentElement != null)
            {
                // The check runs only when the node exists. For example, file srvA against
                // argument srvB raises the wrong-server warning and returns without any
                // disclaimer.
                XmlNode nameDisclaimer = doc.DocumentElement.SelectSingleNode("/data/servername");
                if (nameDisclaimer != null)
                {
                    string xmlServerName = nameDisclaimer.InnerText;
                    if (xmlServerName != servername)
                    {
                        // invoke "no way" event
                        if (DisclaimerEvent != null)
                        {
                            DisclaimerEvent.Invoke(this, new GenericDataArgs<string[]>(new string[] { Strings.LABEL_ERROR, Strings.WARN_WRONG_SERVER_NAME }));
                        }
                        return;
                    }
                }
            }
            // if servername is OK
            if (doc.DocumentElement != null)
                langDisclaimer = doc.DocumentElement.SelectSingleNode(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "it" ? "/data/italian" : "/data/english");
            if (langDisclaimer != null)
            {
                // Each disclaimer child raises its own event, so a file with two disclaimers
                // produces two events.
                foreach (XmlNode item in langDisclaimer.ChildNodes)
                {
                    if (item.Name == "disclaimer")
                    {
                        // Set even with no subscriber, so the error below is never raised when a
                        // disclaimer exists.
                        goodNews = true;
                        string[] arrayOfStrings = new string[2];
                        // invoke "disclaimer found" event
                        if (DisclaimerEvent != null)
                        {
                            arrayOfStrings[0] = arrayOfStrings[1] = null;
                            foreach (XmlNode field in item.ChildNodes)
                            {
                                if (field.Name == "title")
                                    arrayOfStrings[0] = field.InnerText.Replace(@"\n", "\n");
                                else if (field.Name == "text")
                                    arrayOfStrings[1] = field.InnerText.Replace(@"\n", "\n");
                            }
                            DisclaimerEvent.Invoke(this, new GenericDataArgs<string[]>(arrayOfStrings));
                        }
                    }
                }
            }
            // A missing language node or a file with no disclaimers reports the same warning as a
            // failed download.
            if (!goodNews && DisclaimerEvent != null)
                DisclaimerEvent.Invoke(this, new GenericDataArgs<string[]>(new string[] {Strings.LABEL_ERROR, Strings.WARN_CHECK_INTERNET}));
        }

        public static bool IsNetworkAvailable()
        {
            return IsNetworkAvailable(0);
        }
        
        /// <summary>
        /// Returns true at the first interface that passes every filter, and false when none does
        /// or the OS reports no network at all. The public overload passes 0.
        /// </summary>
        private static bool IsNetworkAvailable(long minimumSpeed)
        {
            if (NetworkInterface.GetIsNetworkAvailable() == false)
                return false;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // discard because of standard reasons
                if ((ni.OperationalStatus != OperationalStatus.Up) ||
                    (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) ||
                    (ni.NetworkInterfaceType == NetworkInterfaceType.Tunnel))
                    continue;

                // Absolutely discard virtual cards (virtual box, virtual pc, etc)
                if ((ni.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) || (ni.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) || ni.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                    continue;

                // discard "noname" adapters like vmware
                if (ni.Speed < minimumSpeed)
                    continue;

                return true;
            }
            return false;
        }

    }
}
