using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using brilaTro;
using Xunit;

namespace SmartMove.Tests
{
    // The installer's part for the tests: a private ApplicationData and registry, the data files
    // the program reads there, and the program's folder as the working folder.
    static class TestEnv
    {
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "smartmove-tests-" + Guid.NewGuid().ToString("N"));
        internal static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        internal static string IxviDor { get { return Path.Combine(Root, ".config", "ixviDor", "SmartMove"); } }

        static TestEnv()
        {
            Environment.SetEnvironmentVariable("HOME", Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, ".config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            string obvitec = Path.Combine(Root, ".config", "obvitecSmart", "SmartMove");
            Directory.CreateDirectory(IxviDor);
            Directory.CreateDirectory(obvitec);
            File.Copy(Path.Combine(Bin, "contactWords.txt"), Path.Combine(obvitec, "contactWords.txt"));
            File.Copy(Path.Combine(Bin, "phones.rup"), Path.Combine(obvitec, "phones.rup"));
            File.Copy(Path.Combine(Bin, "validDomains.txt"), Path.Combine(IxviDor, "validDomains.txt"));
            Directory.SetCurrentDirectory(Bin);
        }

        static FormMain last;

        internal static string NewFolder()
        {
            string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // A first start on a clean machine: no key file and no registry value, so onLoad stores a
        // trial key and lets the form live.
        internal static FormMain NewForm()
        {
            if (last != null)
                Close(last);
            if (Directory.Exists(IxviDor))
                File.Delete(Path.Combine(IxviDor, "gurtu.abc"));
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\ixviDor\SmartMove", false);
            FormMain form = last = new FormMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        // Closes the window as Exit does; the writers the program leaves open until the process
        // ends are closed too, so the next test's window can open the same files.
        internal static void Close(FormMain form)
        {
            last = null;
            try
            {
                if (!form.IsDisposed)
                    form.Close();
            }
            finally
            {
                Get<StreamWriter>(form, "errLog").Close();
                form._Spider.contactRule.fo.Close();
                Get<StreamWriter>(form._Spider, "rfo").Close();
                form.Dispose();
            }
        }

        internal static void Pump(Func<bool> until, int seconds = 90)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(until(), "timed out");
        }

        // Sets up the form's project for a crawl into a new data folder, starts it as the Start
        // button does and waits for onReady.
        internal static ProjectData Crawl(FormMain form, Action<ProjectData> setup)
        {
            ProjectData pd = Get<ProjectData>(form, "defProjectData");
            string dir = NewFolder();
            pd.dataFolder = dir;
            pd.projectName = Path.Combine(dir, "site.wrj");
            setup(pd);
            Call(form, "onStart");
            Pump(() => !form.spiderOn && !form._Spider.Busy);
            return pd;
        }

        internal static List<string> Rows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray())).ToList();
        }

        // Runs action while a timer on this thread answers the topmost other form that is open, as
        // a user at the screen would; returns the type, caption and texts of the forms it saw.
        internal static List<string> Answering(Action action, Action<Form> answer)
        {
            List<string> seen = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => !(o is FormMain) && o.Visible);
                if (f != null)
                {
                    StringBuilder sb = new StringBuilder(f.GetType().Name + ":" + f.Text);
                    foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                        if (fi.FieldType == typeof(string))
                            sb.Append("|" + fi.GetValue(f));
                    seen.Add(sb.ToString());
                    // answered after the tick returns, so that a dialog the answer opens gets
                    // its own tick
                    f.BeginInvoke((MethodInvoker)delegate { answer(f); });
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            return seen;
        }

        // Answers an open or save file dialog with path, typed and accepted as a user does; any
        // other window (a message box) is closed.
        internal static void AnswerFile(Form f, string path)
        {
            FieldInfo owner = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
            if (owner == null)
            {
                f.Close();
                return;
            }
            FileDialog dialog = (FileDialog)owner.GetValue(f);
            Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        }

        internal static T Get<T>(object o, string field)
        {
            FieldInfo fi = null;
            for (Type t = o.GetType(); fi == null; t = t.BaseType)
                fi = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)fi.GetValue(o);
        }

        internal static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }
    }

    // Serves fixed pages on 127.0.0.1, each request on its own thread, and records the paths asked
    // for; a path ending in Slow is answered after 1.5 s.
    class PageServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        internal readonly string Url;
        internal readonly List<string> Hits = new List<string>();
        internal string Slow = "";

        internal PageServer(Dictionary<string, string> pages)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            Thread t = new Thread(delegate()
            {
                while (true)
                {
                    HttpListenerContext c;
                    try { c = listener.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        string path = c.Request.Url.AbsolutePath, page;
                        lock (Hits) Hits.Add(path);
                        if (Slow != "" && path.EndsWith(Slow))
                            Thread.Sleep(1500);
                        bool found = pages.TryGetValue(path, out page);
                        byte[] body = Encoding.UTF8.GetBytes(found ? page : "not found");
                        c.Response.StatusCode = found ? 200 : 404;
                        c.Response.ContentType = "text/html";
                        c.Response.ContentLength64 = body.Length;
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    });
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
