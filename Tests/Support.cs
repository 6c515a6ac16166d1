using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Flix;
using NUnit.Framework;

[assembly: Apartment(ApartmentState.STA)]

namespace Tests
{
    /// <summary>
    /// Starts the listing/geocoder stand-in once for all tests and points the program's requests
    /// at it, as http_proxy does for the program.
    /// </summary>
    [SetUpFixture]
    public class Support
    {
        static Process server;
        internal static int Port;

        [OneTimeSetUp]
        public void StartServer()
        {
            Port = FreePort();
            string script = Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "..", "stubs", "listings", "server.py");
            server = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + Port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            server.BeginErrorReadLine();
            server.StandardOutput.ReadLine();
            UseProxy(Port);
        }

        /// <summary>
        /// A loopback port that nothing listens on.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        [OneTimeTearDown]
        public void StopServer()
        {
            server.Kill();
        }

        internal static void UseProxy(int port)
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        /// <summary>
        /// No database files, and the tables of a first start.
        /// </summary>
        internal static void NewDatabase()
        {
            foreach (string f in Directory.GetFiles(clsSupport.GetAppPath(), "FlixData*")) File.Delete(f);
            Restart();
            clsLanguage.CoreRef = null;
        }

        /// <summary>
        /// Empties the tables, as a new start of the program finds them, and loads the database.
        /// </summary>
        internal static void Restart()
        {
            clsDatabase.tbConfig.Reset();
            clsDatabase.tbMovies.Reset();
            clsDatabase.tbTheatres.Reset();
            clsDatabase.tbShowtimes.Reset();
            Assert.IsTrue(clsDatabase.LoadData());
        }

        internal static clsCore Settings(string Country, string PostCode, bool Posters)
        {
            clsCore core = new clsCore();
            core.Country = Country;
            core.PostCode = PostCode;
            core.Posters = Posters;
            core.LastUpdate = DateTime.Now;
            return core;
        }

        /// <summary>
        /// Shows a dialog modally, as the program does, runs act once it is up, and returns when
        /// act or the dialog closes it.
        /// </summary>
        internal static void WhileShown(Form dialog, Action act)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += delegate { t.Stop(); act(); };
            t.Start();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Runs act, which opens a showtimes dialog modally, and returns its rows as
        /// "name|day|times" once it is closed again.
        /// </summary>
        internal static string[] ShowTimesShownBy(Action act)
        {
            string[] rows = null;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    frmShowTimes s = f as frmShowTimes;
                    if (s == null) continue;
                    t.Stop();
                    rows = new string[s.lvShowTimes.Items.Count];
                    for (int i = 0; i < rows.Length; i++)
                    {
                        ListViewItem item = s.lvShowTimes.Items[i];
                        rows[i] = item.SubItems[0].Text + "|" + item.SubItems[1].Text + "|" + item.SubItems[2].Text;
                    }
                    s.Close();
                    return;
                }
            };
            t.Start();
            act();
            t.Stop();
            return rows;
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        internal static int CountOf<T>(Control parent)
        {
            int n = 0;
            foreach (Control c in parent.Controls) n += (c is T ? 1 : 0) + CountOf<T>(c);
            return n;
        }

        internal static void PumpUntil(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }

    /// <summary>
    /// A proxy of the tests' own in front of the listing stand-in, until it is disposed: every page
    /// goes through change(url, page) on its way to the program.
    /// </summary>
    class ChangedPages : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        internal ChangedPages(Func<string, string, string> change)
        {
            int port = Support.FreePort();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            new Thread(delegate ()
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    string url = context.Request.RawUrl;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Proxy = new WebProxy("http://127.0.0.1:" + Support.Port);
                    HttpWebResponse answer;
                    try { answer = (HttpWebResponse)request.GetResponse(); }
                    catch (WebException e) { answer = (HttpWebResponse)e.Response; }
                    context.Response.StatusCode = (int)answer.StatusCode;
                    context.Response.ContentType = answer.ContentType;
                    MemoryStream body = new MemoryStream();
                    using (answer) answer.GetResponseStream().CopyTo(body);
                    byte[] data = body.ToArray();
                    if (context.Response.ContentType.StartsWith("text/html"))
                        data = Encoding.UTF8.GetBytes(change(url, Encoding.UTF8.GetString(data)));
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            Support.UseProxy(port);
        }

        public void Dispose()
        {
            listener.Close();
            Support.UseProxy(Support.Port);
        }
    }
}
