// The launcher's world for its tests: the settings a finished first-use wizard leaves (lang.txt),
// a projects folder of its own, and the local WebDAV server of the PMWDwrap tests. What it changes in
// the settings folder is put back when the tests are done.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PEFolders;
using penmapcore.net;
using Tests.PMWDwrap;
using static Tests.Reflect;

namespace Tests.Launcher
{
    public class LauncherFixture : IDisposable
    {
        public readonly WebdavServer Server = new WebdavServer();
        public readonly string Projects = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));

        private readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();
        private static readonly string[] Touched = { "lang.txt", "share.txt", "StarterConfig.txt", "tags.txt", "config.txt" };

        public LauncherFixture()
        {
            Directory.CreateDirectory(PE_folders.Folder_Settings);
            foreach (string name in Touched)
            {
                string file = Path.Combine(PE_folders.Folder_Settings, name);
                saved[file] = File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            string lang = Path.Combine(PE_folders.Folder_Settings, "lang.txt");
            if (!File.Exists(lang)) File.WriteAllText(lang, "english.txt\r\n");
            Directory.CreateDirectory(Projects);
            PE_folders.Folder_MyPenmap = Projects;
        }

        public void Dispose()
        {
            PE_folders.Folder_MyPenmap = "";
            foreach (KeyValuePair<string, byte[]> kv in saved)
            {
                if (kv.Value == null) File.Delete(kv.Key);
                else File.WriteAllBytes(kv.Key, kv.Value);
            }
            try { Directory.Delete(Projects, true); } catch { }
            Server.Dispose();
        }

        /// <summary>Empties the projects folder and the server; sets the account (null: none).</summary>
        public void Reset(SHAREconfig account)
        {
            foreach (string f in Directory.GetFiles(Projects)) File.Delete(f);
            foreach (string d in Directory.GetDirectories(Server.Root)) Directory.Delete(d, true);
            (account ?? new SHAREconfig()).Save();
        }

        public SHAREconfig WebdavAccount()
        {
            SHAREconfig c = new SHAREconfig();
            c.Name = "Local WebDAV";
            c.URL = Server.Url;
            c.UserID = LocalServer.User;
            c.Password = LocalServer.Pass;
            c.UseCloud = true;
            c.Mode = global::PMWDwrap.CloudMode.WebDAV;
            return c;
        }

        /// <summary>
        /// A project as a saved survey is: "name.pdt" packing the survey, its info and its
        /// thumbnail, last written minutesAgo minutes ago.
        /// </summary>
        public static string MakeProject(string folder, string name, string tags, string view, double minutesAgo)
        {
            Directory.CreateDirectory(folder);
            string tmp = Path.Combine(Path.GetTempPath(), "mkpdt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
            string pdn = Path.Combine(tmp, name + ".pdn");
            File.WriteAllText(pdn, "survey " + name + "\n");
            PenmapInfo info = new PenmapInfo();
            info.Tags = tags;
            info.Description = name + " site";
            info.ViewAsString = view;
            string xml = Path.Combine(tmp, name + onefile.InfoSuffix);
            info.Save(xml);
            string jpg = Path.Combine(tmp, name + onefile.ThumbnailSuffix);
            using (Bitmap bm = new Bitmap(32, 24)) bm.Save(jpg, ImageFormat.Jpeg);
            string pdt = Path.Combine(folder, name + ".pdt");
            new onefile().many2one(pdt, new List<string> { pdn, xml, jpg }, true, true);
            Directory.Delete(tmp, true);
            File.SetLastWriteTime(pdt, DateTime.Now.AddMinutes(-minutesAgo));
            return pdt;
        }

        public string CloudProjects
        {
            get
            {
                string dir = Path.Combine(Server.Root, "Projects");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // ---------- driving the UI ----------

        /// <summary>Pumps the UI thread until the condition holds or 20 s pass.</summary>
        public static bool PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>The launcher as Main makes it, shown, once its listing has ended.</summary>
        public static PenmapStart.MainForm Start()
        {
            PenmapStart.MainForm form;
            using (new FirstUse())
            {
                form = new PenmapStart.MainForm();
            }
            form.Show();
            Listed(form);
            return form;
        }

        public static void Listed(PenmapStart.MainForm form)
        {
            // Done when nothing has run for 300 ms: a finished job may still start a new listing.
            DateTime idle = DateTime.MaxValue;
            if (!PumpUntil(() =>
                {
                    bool busy = Field<bool>(form, "multiProcessRunning") || Field<Thread>(form, "localfilesThread") != null
                                || Field<Thread>(form, "cloudfilesThread") != null || Field<bool>(form, "uploadDownloadRunning");
                    if (busy) idle = DateTime.MaxValue;
                    else if (idle == DateTime.MaxValue) idle = DateTime.Now;
                    return !busy && DateTime.Now - idle > TimeSpan.FromMilliseconds(300);
                }))
                throw new TimeoutException("listing");
        }

        public static List<PenmapStart.ProjectInfoControl> Tiles(PenmapStart.MainForm form)
        {
            List<PenmapStart.ProjectInfoControl> tiles = new List<PenmapStart.ProjectInfoControl>();
            foreach (Control c in Field<DalroRo.PM_SmoothListbox>(form, "LB_Projects").Items)
            {
                if (c is PenmapStart.ProjectInfoControl) tiles.Add((PenmapStart.ProjectInfoControl)c);
            }
            return tiles;
        }

        public static PenmapStart.ProjectInfoControl Tile(PenmapStart.MainForm form, string name)
        {
            return Tiles(form).Find(t => t.Info.ProjectName == name);
        }

        /// <summary>
        /// Presses, in turn, the buttons of the message boxes that open, each by its (translated)
        /// text; returns the texts of the boxes' buttons seen, one line per box.
        /// </summary>
        public static List<string> Answer(params string[] buttons)
        {
            List<string> seen = new List<string>();
            int next = 0;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 30;
            t.Tick += delegate
            {
                // A plain MessageBox (an error the job shows) is closed, so the test fails instead of hanging.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box != null) { box.Close(); return; }
                if (next >= buttons.Length) { t.Stop(); return; }
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name != "form_messx" || !f.Visible) continue;
                    string line = "";
                    Button hit = null;
                    foreach (Control c in f.Controls)
                    {
                        if (!(c is Button)) continue;
                        line += c.Text + "|";
                        if (c.Text == buttons[next]) hit = (Button)c;
                    }
                    if (hit == null) continue;
                    seen.Add(line);
                    next++;
                    hit.PerformClick();
                    return;
                }
            };
            t.Start();
            return seen;
        }

        /// <summary>Acts once on the first visible form of the type that opens.</summary>
        public static void OnForm(string typename, Action<Form> act)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 30;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name != typename || !f.Visible) continue;
                    t.Stop();
                    act(f);
                    return;
                }
            };
            t.Start();
        }

        /// <summary>Fills the project properties dialog and presses its OK.</summary>
        public static void AnswerProperties(string tags, string comment)
        {
            OnForm("Form_ProjectProperties", f =>
            {
                Field<TextBox>(f, "textBox_tags").Text = tags;
                if (comment != null) Field<TextBox>(f, "textBox_comment").Text = comment;
                Field<MenuItem>(f, "menuItem_ok").PerformClick();
            });
        }

        public static string Tr(string key)
        {
            return GalsaNor.AATools.GetTrText(key);
        }
    }

    /// <summary>
    /// A window manager (openbox) on the tests' display while alive: the run's Xvfb has none, and
    /// without one no window is maximised. Started once it runs; stopped at the end.
    /// </summary>
    public sealed class WindowManager : IDisposable
    {
        private readonly Process wm;

        public WindowManager()
        {
            string ready = Path.Combine(Path.GetTempPath(), "wm-" + Guid.NewGuid().ToString("N"));
            wm = Process.Start(new ProcessStartInfo("openbox", "--sm-disable --startup \"touch " + ready + "\"") { UseShellExecute = false });
            // openbox ends at once when the display already has a window manager.
            if (!LauncherFixture.PumpUntil(() => File.Exists(ready) || wm.HasExited)) throw new TimeoutException("openbox");
            File.Delete(ready);
        }

        public void Dispose()
        {
            if (!wm.HasExited)
            {
                using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM " + wm.Id) { UseShellExecute = false }))
                {
                    kill.WaitForExit(5000);
                }
                wm.WaitForExit(5000);
            }
            wm.Dispose();
        }
    }
}
