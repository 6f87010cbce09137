using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace EvdeRex.Tests
{
    /// <summary>
    /// A test that makes windows: its class is built, run and disposed on a thread of its own that
    /// ends with it, as the program makes its form on Main's thread. No pool thread, where the
    /// splash runs its loop, then owns a test's windows or a WinForms synchronization context.
    /// </summary>
    [XunitTestCaseDiscoverer("EvdeRex.Tests.UiFactDiscoverer", "EvdeRex.Tests")]
    public sealed class UiFactAttribute : FactAttribute { }

    public sealed class UiFactDiscoverer : FactDiscoverer
    {
        public UiFactDiscoverer(IMessageSink sink) : base(sink) { }

        protected override IXunitTestCase CreateTestCase(ITestFrameworkDiscoveryOptions options, ITestMethod method, IAttributeInfo attribute)
        {
            return new UiTestCase(DiagnosticMessageSink, options.MethodDisplayOrDefault(), options.MethodDisplayOptionsOrDefault(), method);
        }
    }

    public sealed class UiTestCase : XunitTestCase
    {
        [Obsolete("Called by the de-serializer")]
        public UiTestCase() { }

        public UiTestCase(IMessageSink sink, TestMethodDisplay display, TestMethodDisplayOptions options, ITestMethod method)
            : base(sink, display, options, method) { }

        public override Task<RunSummary> RunAsync(IMessageSink sink, IMessageBus bus, object[] arguments, ExceptionAggregator aggregator, CancellationTokenSource cancellation)
        {
            // Continuations go back to the runner's threads, never inline on this one.
            var result = new TaskCompletionSource<RunSummary>(TaskCreationOptions.RunContinuationsAsynchronously);
            var thread = new Thread(() =>
            {
                // Mono's WindowsFormsSynchronizationContext posts through one control, made on the
                // first thread that touches the class, which ends with its test: none is installed.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                try { result.SetResult(base.RunAsync(sink, bus, arguments, aggregator, cancellation).GetAwaiter().GetResult()); }
                catch (Exception e) { result.SetException(e); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return result.Task;
        }
    }

    /// <summary>
    /// Reaches the designer fields and handlers of the forms, and runs their message loop.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object target, string name)
        {
            var type = target as Type ?? target.GetType();
            for (; type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(target is Type ? null : target);
            }
            throw new MissingFieldException(name);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }

        public static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Fresh client settings pointing at a relay on loopback and a serial port, and a site
        /// list, so no first-run warning shows while the splash is up (two UI threads race in
        /// Mono's X11 driver).
        /// </summary>
        public static void ClientSettings(int relayPort, string serialPort, string localId)
        {
            var siteFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "plants.dat");
            if (!System.IO.File.Exists(siteFile))
                new EvdeRex.ClientApp.ArchiveDataSet().WriteXml(siteFile);
            GeneralSettingsTests.ClearRegistry();
            EvdeRex.Core.GeneralSettings.Init(EvdeRex.Core.GeneralSettings.Enum_EvdeRex_settingsInitMode.PC_CLIENT);
            EvdeRex.Core.GeneralSettings.Save(EvdeRex.Core.GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_URI, "127.0.0.1");
            EvdeRex.Core.GeneralSettings.Save(EvdeRex.Core.GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT, relayPort);
            EvdeRex.Core.GeneralSettings.Save(EvdeRex.Core.GeneralSettings.Enum_EvdeRex_settings.CLIENT__COM__NAME, serialPort);
            EvdeRex.Core.GeneralSettings.Save(EvdeRex.Core.GeneralSettings.Enum_EvdeRex_settings.CLIENT__LOCAL_ID, localId);
        }

        public static void Pump(int milliseconds, Func<bool> until = null)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds && (until == null || !until()))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// While it lives, the message loops of other threads (the splash's) stop at their next
    /// message; when it ends they go on, and their forms are gone before it returns. So this thread
    /// never pumps while the splash does: Mono's X11 driver handles a window's exposes and timers
    /// on whichever loop reads them, and two loops at once race.
    /// </summary>
    sealed class OtherLoopsHeld : IMessageFilter, IDisposable
    {
        private readonly Thread owner = Thread.CurrentThread;
        private readonly ManualResetEvent released = new ManualResetEvent(false);
        private readonly List<Form> held = new List<Form>();

        public OtherLoopsHeld()
        {
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Mono runs the filters under a lock that this thread's loop takes too: the other
            // loop waits in a call of its own, outside that lock.
            var control = Control.FromHandle(m.HWnd);
            if (Thread.CurrentThread != owner && control != null)
            {
                var form = control.FindForm();
                if (form != null)
                    lock (held) held.Add(form);
                control.BeginInvoke(new Action(() => released.WaitOne()));
            }
            return false;
        }

        public void Dispose()
        {
            Application.RemoveMessageFilter(this);
            released.Set();
            SpinWait.SpinUntil(() => { lock (held) return held.All(f => f.IsDisposed); }, 10000);
        }
    }

    /// <summary>
    /// Answers the message boxes that open on this thread while it lives: each one is clicked on the
    /// next queued button text (the first button when the queue is empty) and its text is kept.
    /// Forms of other types can be handled by a callback.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Queue<string> answers = new Queue<string>();
        private readonly Dictionary<string, Action<Form>> handlers = new Dictionary<string, Action<Form>>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Dialogs(params string[] answers)
        {
            foreach (var a in answers) this.answers.Enqueue(a);
            timer.Tick += (s, e) => Tick();
            timer.Start();
        }

        public Dialogs On<T>(Action<T> handler) where T : Form
        {
            handlers[typeof(T).Name] = f => handler((T)f);
            return this;
        }

        public void Answer(params string[] more)
        {
            foreach (var a in more) answers.Enqueue(a);
        }

        private void Tick()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible) continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Texts.Add(Ui.Field<string>(form, "msgbox_text"));
                    var buttons = Ui.Field<Button[]>(form, "buttons").Where(b => b != null).ToList();
                    var wanted = answers.Count > 0 ? answers.Dequeue() : null;
                    (buttons.FirstOrDefault(b => b.Text == wanted) ?? buttons[0]).PerformClick();
                    return;
                }
                Action<Form> handler;
                if (handlers.TryGetValue(form.GetType().Name, out handler) && form.Modal)
                {
                    handlers.Remove(form.GetType().Name);
                    // Run from the form's message loop, not inside this tick, so the handler may
                    // open message boxes of its own.
                    form.BeginInvoke(new Action(() => handler(form)));
                    return;
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
