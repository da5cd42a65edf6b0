/*
 * Starts MainWindow with command-line switches and plays the user with a timer that answers each
 * modal dialog as it appears. The first test runs /C with only a language file present and follows
 * the first-use wizard into viewer mode and the new-project dialog. The second saves a one-point
 * survey, opens it with /O and calls the exit twice, once cancelled and once ending the window.
 * Both write to the real data folders, so each first takes a DataSnapshot and has it put every
 * file and directory back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galnevex;
using penmapcore.net;
using PEFolders;
using Xunit;

namespace Tests.Start
{
    public class StartTests
    {
        /// <summary>
        /// Searches the control tree depth first by Name; the first match wins, and null means no
        /// such control.
        /// </summary>
        static Control Find(Control c, string name)
        {
            foreach (Control k in c.Controls)
            {
                if (k.Name == name) return k;
                Control r = Find(k, name);
                if (r != null) return r;
            }
            return null;
        }

        /// <summary>
        /// Control.OnClick is protected, so it is invoked through reflection to raise Click on any
        /// control type.
        /// </summary>
        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The data folders the start writes to, with the files they hold now, so that the test
        /// can put them back.
        /// </summary>
        class DataSnapshot
        {
            /// <summary>
            /// Records the roots and every directory and file under them, files with their bytes,
            /// when the snapshot is made. A root absent then is never recorded, so PutBack deletes
            /// it if it appears.
            /// </summary>
            readonly string[] roots = { PE_folders.Folder_EncoreApplicationData, PE_folders.Folder_MyDocuments + "\\My Penmap", PE_folders.Folder_MyMosaics };
            readonly HashSet<string> dirs = new HashSet<string>();
            readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

            public DataSnapshot()
            {
                foreach (string root in roots.Where(Directory.Exists))
                {
                    dirs.Add(Path.GetFullPath(root));
                    foreach (string d in Directory.GetDirectories(root, "*", SearchOption.AllDirectories)) dirs.Add(Path.GetFullPath(d));
                    foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories)) files[Path.GetFullPath(f)] = File.ReadAllBytes(f);
                }
            }

            public void PutBack()
            {
                foreach (string root in roots.Where(Directory.Exists))
                {
                    foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                        if (!files.ContainsKey(Path.GetFullPath(f))) File.Delete(f);
                    // New directories are deleted longest path first, so children go before their
                    // parents, with the root last. Directory.Delete without recursion needs each
                    // to be empty, which the file pass above gives for new ones.
                    foreach (string d in Directory.GetDirectories(root, "*", SearchOption.AllDirectories).OrderByDescending(x => x.Length).Concat(new[] { root }))
                        if (!dirs.Contains(Path.GetFullPath(d))) Directory.Delete(d);
                }
                // Recorded files are written back only when they are missing or their content
                // differs.
                foreach (KeyValuePair<string, byte[]> kv in files)
                    if (!File.Exists(kv.Key) || !File.ReadAllBytes(kv.Key).SequenceEqual(kv.Value)) File.WriteAllBytes(kv.Key, kv.Value);
            }
        }

        [Fact]
        public void MainWindowWithSlashCStartsTheCoreInViewerModeAndAsksForTheNewProject()
        {
            DataSnapshot snapshot = new DataSnapshot();
            List<string> seen = new List<string>();
            List<string> languages = new List<string>();
            MainWindow mw = null;
            // A Windows Forms timer, ticking on the UI thread while the constructor's modal
            // dialogs run, answers them in place of the user.
            Timer user = new Timer();
            try
            {
                // A user who has been through the wizard once: the language is chosen. With no
                // licence key the program is in viewer mode, so the wizard comes again: the
                // language (preselected), no serial, viewer mode; then the new-project dialog
                // of /C, which the user cancels.
                Directory.CreateDirectory(PE_folders.Folder_Settings);
                File.WriteAllText(PE_folders.Folder_Settings + "\\lang.txt", "english.txt\r\n");
                DateTime deadline = DateTime.Now.AddSeconds(30);
                user.Interval = 200;
                user.Tick += delegate
                {
                    // The last visible modal form in OpenForms is taken as the dialog on top; with
                    // none showing, the tick does nothing.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                    if (top == null) return;
                    string name = top.GetType().Name;
                    // Past the deadline every page is left the way that ends the start.
                    if (DateTime.Now > deadline) { top.DialogResult = name == "Form_FU_0" ? DialogResult.OK : name.StartsWith("Form_FU") ? DialogResult.Ignore : DialogResult.Cancel; return; }
                    // Each page is acted on once: while it stays on top, later ticks skip it, and
                    // seen keeps the order in which pages were met.
                    if (seen.LastOrDefault() == name) return;
                    seen.Add(name);
                    switch (name)
                    {
                        case "Form_FU_0":
                            ComboBox cb = (ComboBox)Find(top, "CX_Language");
                            languages.AddRange(cb.Items.Cast<string>());
                            Click(Find(top, "BI_NEXT"));
                            break;
                        case "Form_FU_1": Click(Find(top, "BI_NEXT")); break;
                        case "Form_FU_2": Click(Find(top, "BN_Viewer")); break;
                        case "Form_NewProject":
                            ((MenuItem)top.GetType().GetField("menuItem_cancel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(top)).PerformClick();
                            break;
                    }
                };
                user.Start();

                // The constructor runs the whole start, dialogs included, before it returns; the
                // timer is stopped right after.
                mw = new MainWindow(new string[] { "/C", "x" });
                user.Stop();

                Assert.Equal(new List<string> { "Form_FU_0", "Form_FU_1", "Form_FU_2", "Form_NewProject" }, seen);
                Assert.Contains("English", languages);
                // Viewer mode: model UNKNOWN, no serial file written, and an empty store that
                // global.thestore and the core share.
                Assert.Equal(intaface.model.UNKNOWN, intaface.currentmodel);
                Assert.False(global.texthint);
                Assert.False(File.Exists(intaface.SerialFileName));
                Assert.NotNull(global.intface);
                Assert.Same(global.intface.st, global.thestore);
                Assert.Equal(0, global.thestore.WRAP.NODE_Count);
                Assert.Equal(0, global.thestore.WRAP.GFX_ListCount);
                Assert.Equal(FormWindowState.Maximized, mw.WindowState);
            }
            finally
            {
                user.Dispose();
                if (mw != null) mw.Dispose();
                // The data folders are restored whatever the outcome, after the timer and the
                // window are disposed.
                snapshot.PutBack();
            }
        }

        [Fact]
        public void AStartWithSlashOOpensTheSurveyAndItsExitEndsTheWindowWithoutALauncher()
        {
            DataSnapshot snapshot = new DataSnapshot();
            // A unique temp folder for the survey, deleted recursively in finally.
            string folder = Path.Combine(Path.GetTempPath(), "startO_" + Guid.NewGuid().ToString("N"));
            MainWindow mw = null;
            try
            {
                Directory.CreateDirectory(PE_folders.Folder_Settings);
                File.WriteAllText(PE_folders.Folder_Settings + "\\lang.txt", "english.txt\r\n");
                intaface core = new intaface(new Form());
                global.modified = false;
                core.NewProject(folder + "\\Site", "", "", new TemplateInfo());
                // One node is entered and the survey saved, giving a .pdt file with one point for
                // /O to open.
                core.EnterNodeAt(40, 60);
                Assert.True(core.savesurvey(true, true));

                // FirstUse is disposed as soon as the constructor returns, so it is in force only
                // while /O is handled.
                using (new FirstUse()) { mw = new MainWindow(new string[] { "/O", folder + "\\Site.pdt" }); }
                mw.Show();
                // DoEvents lets the shown window handle its pending messages before the loaded
                // file is checked.
                Application.DoEvents();
                Assert.Equal(folder + "\\Site.pdt", global.lastfilename);
                Assert.Equal(1, global.thestore.WRAP.NODE_Count);

                // Cancel in the exit box keeps the window and the point not saved yet.
                Reflect.Field<intaface>(mw, "pm_interface").EnterNodeAt(50, 70);
                // The second node and the modified flag make the exit ask first. The timer answers
                // the exit box with Cancel and any message box with OK.
                global.modified = true;
                using (Timer answer = new Timer { Interval = 100 })
                {
                    answer.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                            if (f.GetType().Name == "form_Exitbox") f.DialogResult = DialogResult.Cancel;
                            else if (f.GetType().Name == "MessageBoxForm") f.DialogResult = DialogResult.OK;
                    };
                    answer.Start();
                    // ExitRequested is private and is called by reflection, as the exit button
                    // would call it.
                    typeof(MainWindow).GetMethod("ExitRequested", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mw, null);
                }
                Assert.False(mw.IsDisposed);
                Assert.Equal(2, global.thestore.WRAP.NODE_Count);
                // With modified cleared, the second exit asks nothing and must dispose the window.
                global.modified = false;

                // No launcher to go back to: the exit closes the window (Application.Run ends).
                typeof(MainWindow).GetMethod("ExitRequested", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mw, null);
                Assert.True(mw.IsDisposed);
            }
            finally
            {
                // The shared InShutdown flag is set back to false, whatever state the exit left it
                // in.
                GalsaNor.SOL_global.InShutdown = false;
                if (mw != null) mw.Dispose();
                snapshot.PutBack();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
