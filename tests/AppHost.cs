using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using SuperEmailSender;

namespace Tests
{
    /// <summary>
    /// Runs the program's main window on its own STA thread with a message loop, as
    /// Program.Main does, and answers the dialogs its handlers open, recording their texts.
    /// </summary>
    public sealed class AppHost : IDisposable
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static AppHost _current;
        public MainFrm Form { get; private set; }
        public readonly List<string> Dialogs = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        public string InputAnswer = "";

        public static string DataDir => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        /// <summary>Starts the window on empty data; the start-up worker finds no licence.</summary>
        public AppHost(bool freshData = true)
        {
            if (freshData && Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
            // MainFrm's static constructor makes these once a process; a fresh start needs them again.
            Directory.CreateDirectory(Path.Combine(DataDir, "segments"));
            Directory.CreateDirectory(Path.Combine(DataDir, "campaigns"));
            if (freshData)
            {
                // A fresh install has no settings file; Mono's Reset keeps the values of one left there.
                var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (Directory.Exists(local))
                    foreach (var dir in Directory.GetDirectories(local).SelectMany(d => Directory.GetDirectories(d, "Tests_*"))) File.Delete(Path.Combine(dir, "user.config"));
                SuperEmailSender.Properties.Settings.Default.Reset();
            }
            _current = this;
            var ready = new ManualResetEventSlim();
            UiThread.Invoke(() =>
            {
                Form = new MainFrm();
                Form.Shown += (s, e) => ready.Set();
                Form.Show();
            });
            if (!ready.Wait(60000)) throw new TimeoutException("main window did not show");
            WaitWorkers();
        }

        /// <summary>
        /// Passes the licence gate as the start-up worker does after the licence server's yes,
        /// by the test's own call: the limits a licence server sends, then the pages enabled.
        /// </summary>
        public AppHost Licensed(int limit = -1)
        {
            var json = JsonConvert.SerializeObject(new
            {
                UserId = 7, ConcurrentCampaigns = limit == -1 ? 5 : limit, MaxCampaigns = limit, MaxMultiThreads = 4, ListLimit = limit,
                ContactsPerList = limit == -1 ? 100000 : limit, ListActions = true, CreateListFromUnSent = true,
                SMTPCount = limit, SMTPRotation = limit == -1, PostalAPIEnabled = true, GoogleAPIEnabled = true,
                SMTPEnabled = true, TemplateRotation = true, SuppressList = true, RandomPause = true,
                CustomerHeaders = true, UnSubscribeFeature = true, OpenTracking = true, ClickTracking = true,
                OptinFeature = true, newUpdate = false, RemoveAds = true
            });
            object licence = JsonConvert.DeserializeObject(json);
            Call("LoadSettingsByLicense", licence);
            Call("DisableEnablePagesNoLicenseEntered", true, false);
            return this;
        }

        public T Get<T>(string name)
        {
            var f = typeof(MainFrm).GetField(name, All);
            if (f != null) return (T)f.GetValue(Form);
            return (T)typeof(MainFrm).GetProperty(name, All).GetValue(Form);
        }

        public void Ui(Action a) => Form.Invoke(a);
        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        /// <summary>Calls one of the window's own methods on its thread.</summary>
        public object Call(string method, params object[] args) =>
            Ui(() => typeof(MainFrm).GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(Form, args));

        /// <summary>Clicks a button as the user does, then waits for the workers it started.</summary>
        public void Click(string button)
        {
            Ui(() =>
            {
                var b = Get<Button>(button);
                // A button is clicked on its page, as the user sees it.
                for (Control c = b; c != null; c = c.Parent)
                    if (c is Telerik.WinControls.UI.RadPageViewPage page) Get<Telerik.WinControls.UI.RadPageView>("radPageViewMain").SelectedPage = page;
                b.PerformClick();
            });
            WaitWorkers();
        }

        public static void WaitFor(Func<bool> condition, int ms = 30000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not met");
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits until no background worker of the window is busy.</summary>
        public void WaitWorkers(int ms = 60000)
        {
            var workers = typeof(MainFrm).GetFields(All).Where(f => f.FieldType == typeof(BackgroundWorker))
                .Where(f => f.GetValue(Form) != null).ToList();
            Thread.Sleep(300);
            try { WaitFor(() => workers.All(w => !((BackgroundWorker)w.GetValue(Form)).IsBusy), ms); }
            catch (TimeoutException) { throw new TimeoutException("busy: " + string.Join(",", workers.Where(w => ((BackgroundWorker)w.GetValue(Form)).IsBusy).Select(w => w.Name))); }
            Thread.Sleep(300);
        }

        /// <summary>
        /// One message-loop thread serves every window of the test run, as Mono's Windows Forms
        /// expects one UI thread per process.
        /// </summary>
        private static class UiThread
        {
            private static Control _marshal;

            private static void Start()
            {
                var ready = new ManualResetEventSlim();
                var thread = new Thread(() =>
                {
                    _marshal = new Control();
                    _marshal.CreateControl();
                    var timer = new System.Windows.Forms.Timer { Interval = 150 };
                    timer.Tick += (s, e) => _current?.AnswerDialogs();
                    timer.Start();
                    ready.Set();
                    Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.Wait();
            }

            public static void Invoke(Action a)
            {
                lock (typeof(UiThread)) if (_marshal == null) Start();
                _marshal.Invoke(a);
            }
        }

        private void AnswerDialogs()
        {
            foreach (var f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == Form) continue;
                var text = f.GetType().GetField("msgbox_text", All)?.GetValue(f) as string;
                // Interaction.InputBox shows a plain Form with a text box; the program's own forms derive from RadForm.
                var input = f.GetType() == typeof(Form) ? f.Controls.OfType<TextBox>().FirstOrDefault() : null;
                if (text == null && input == null) continue;
                // Answered again at each tick while open: an answer given before the dialog's loop starts is lost.
                if (f.Tag as string != "answered")
                {
                    f.Tag = "answered";
                    lock (Dialogs) Dialogs.Add(text ?? f.Text);
                }
                f.BeginInvoke(new Action(() =>
                {
                    if (text == null) { input.Text = InputAnswer; f.DialogResult = InputAnswer.Length > 0 ? DialogResult.OK : DialogResult.Cancel; }
                    else f.DialogResult = Answer;
                }));
            }
        }

        public string LastDialog { get { lock (Dialogs) return Dialogs.LastOrDefault(); } }

        public void Dispose()
        {
            try { Form.Invoke(new Action(() => Form.Close())); } catch { }
        }
    }
}
