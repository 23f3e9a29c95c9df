using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RWTools.Tests
{
    /// <summary>The program started as Main starts it, on its own UI thread.</summary>
    static class Ui
    {
        /// <summary>
        /// Set by the static constructor once the form is shown or the 60-second wait runs out.
        /// </summary>
        public static frmRW Main;

        static Ui()
        {
            //the program joins ApplicationBase and file names as the exe's own domain gives it: with a separator at the end
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AppDomain.CurrentDomain, null);
            setup.ApplicationBase = setup.ApplicationBase.TrimEnd('/') + "/";
            // A fresh parameter sheet is copied beside the program and cfg.bin is deleted, so no
            // cfg.bin from an earlier run is read.
            File.Copy(Path.Combine(Drive.Root, "config/parameter.xls"), setup.ApplicationBase + "config/parameter.xls", true);
            File.Delete(setup.ApplicationBase + "cfg.bin");
            ManualResetEvent ready = new ManualResetEvent(false);
            Exception error = null;
            frmRW form = null;
            Thread thread = new Thread(() =>
            {
                // Errors while building the form are caught here and rethrown on the test thread,
                // instead of ending the process.
                try
                {
                    FunConfigParam.Create().readConfigXML();
                    form = new frmRW();
                }
                catch (Exception ex)
                {
                    error = ex;
                    ready.Set();
                    return;
                }
                // ready is signalled only once the window is shown, so the message loop is running
                // before any Invoke.
                form.Shown += (s, e) => ready.Set();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive after the tests end.
            thread.IsBackground = true;
            thread.Start();
            // If 60 seconds pass without a signal, Main may be null or a form that is not yet
            // shown.
            ready.WaitOne(TimeSpan.FromSeconds(60));
            if (error != null)
                throw new Exception(error.ToString());
            Main = form;
        }

        public static T Run<T>(Func<T> f)
        {
            // Invoke blocks until the delegate has run on the UI thread and returns its result.
            return (T)Main.Invoke(f);
        }

        public static void Run(Action a)
        {
            Main.Invoke(a);
        }

        public static T Find<T>(string name) where T : Control
        {
            // Searches child controls at any depth. First throws if no control has that name.
            return Run(() => (T)Main.Controls.Find(name, true).First());
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string name, params object[] args)
        {
            Run(() => owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner, args));
        }

        public static void Click(string button)
        {
            Button b = Find<Button>(button);
            Run(() => b.PerformClick());
        }

        /// <summary>Runs a UI action while answering the message boxes it raises; returns how many there were.</summary>
        public static int Answer(DialogResult answer, Action action)
        {
            HashSet<Form> answered = new HashSet<Form>();
            // The timer posts to the UI thread every 300 ms. While a modal box is open, that box's
            // own loop runs these posts, so the box gets the answer and the blocked click can
            // return. Disposing the timer stops it once action ends.
            using (new System.Threading.Timer(_ => Main.BeginInvoke((Action)(() =>
            {
                // Boxes are matched by a type name containing MessageBox. The HashSet counts each
                // box once, even if the timer sees it twice.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    f.DialogResult = answer;
                    answered.Add(f);
                }
            })), null, 300, 300))
            {
                action();
            }
            return answered.Count;
        }

        public static void Click(string button, DialogResult answer)
        {
            Answer(answer, () => Click(button));
        }

        public static string Log
        {
            get { return Find<TextBox>("tbLog").Text; }
        }

        public static void ClearLog()
        {
            TextBox log = Find<TextBox>("tbLog");
            Run(() => log.Clear());
        }

        /// <summary>
        /// Checks the condition on the UI thread every 100 ms and returns false if the time runs
        /// out.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                if (Run(condition))
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        public static void Connect(string port)
        {
            // btnConnect toggles, so an open connection is closed first and then opened again on
            // the new port.
            if (CommuncateManager.Create().getConnect() > 0)
                Click("btnConnect");
            TextBox tbPort = Find<TextBox>("tbPort");
            Run(() => tbPort.Text = port);
            Click("btnConnect");
        }
    }

    /// <summary>The drive stand-in of stubs/ on a socat pseudo-terminal pair.</summary>
    class Drive : IDisposable
    {
        Process socat, drive;
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>What the stand-in printed: one line a request it answered.</summary>
        public List<string> Requests = new List<string>();
        public string Port { get { return Path.Combine(dir, "ttyRW"); } }

        public static string Root
        {
            get
            {
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(root, "stubs")))
                    root = Path.GetDirectoryName(root.TrimEnd('/'));
                return root;
            }
        }

        public Drive(params string[] registers)
        {
            string stubs = Root;
            Directory.CreateDirectory(dir);
            // socat links two raw pseudo-terminals. The stub opens ttyDRIVE and the program opens
            // ttyRW.
            socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0}/ttyDRIVE pty,raw,echo=0,link={0}/ttyRW", dir)) { UseShellExecute = false });
            // Waits up to 5 seconds (50 × 100 ms) for the ttyRW link to appear.
            for (int i = 0; i < 50 && !File.Exists(Port); i++)
                Thread.Sleep(100);
            drive = Process.Start(new ProcessStartInfo("mono", Path.Combine(stubs, "stubs/bin/DriveStub/DriveStub.exe") + " " + dir + "/ttyDRIVE " + string.Join(" ", registers))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            // Reading and dropping the first output line makes the constructor wait until the stub
            // has printed it.
            drive.StandardOutput.ReadLine();
            new Thread(() =>
            {
                string line;
                while ((line = drive.StandardOutput.ReadLine()) != null)
                    lock (Requests) Requests.Add(line);
            }) { IsBackground = true }.Start();
        }

        public int Count(string request)
        {
            // Matching is by prefix, so "06 2000 7 " counts writes of 7 to register 2000 whatever
            // the rest of the line holds.
            lock (Requests)
                return Requests.Count(r => r != null && r.StartsWith(request));
        }

        public void Set(string register)
        {
            drive.StandardInput.WriteLine(register);
            // The pause gives the stub time to apply the change before the test checks.
            Thread.Sleep(200);
        }

        public void Stop()
        {
            if (!drive.HasExited)
                drive.Kill();
            drive.WaitForExit();
        }

        public void Dispose()
        {
            // The stub is stopped first, then the program disconnects if it is connected, and only
            // then does socat end.
            Stop();
            if (CommuncateManager.Create().getConnect() > 0)
                Ui.Click("btnConnect");
            socat.Kill();
            socat.WaitForExit();
        }
    }
}
