/*
 * Runs the program's settings dialogs end to end in-process. Each test wraps its work in
 * WithSettings, which snapshots the settings, backup-settings and key folders and rereads config
 * and the global settings both before and after the test. StartMain builds the main window, and
 * tests then call its handlers by name through Call while Answering fills in and closes the forms
 * that open, from a timer on the UI thread. Once the dialogs close, each test checks the effect in
 * global fields, in config reread from its file, in the serial and key files, or on a local WebDAV
 * server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galnevex;
using GalsaNor;
using penmapcore.net;
using PEFolders;
using Tests.PMWDwrap;
using Xunit;
using static Tests.Reflect;

namespace Tests.Settings
{
    /// <summary>
    /// Properties, licence and first use, share, battery: through MainWindow as StartUp starts it
    /// (with the settings a finished first-use wizard leaves), and the core beneath. Every file
    /// of the settings folder a test touches is put back.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// The files of a folder (null when there is no folder).
        /// </summary>
        static Dictionary<string, byte[]> Snapshot(string folder)
        {
            // A missing folder is recorded as null, which PutBack treats as a folder to remove
            // again.
            if (!Directory.Exists(folder)) return null;
            Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
            // Keys are full paths, so PutBack can compare them directly with Directory.GetFiles on
            // the same folder.
            foreach (string f in Directory.GetFiles(folder)) files[f] = File.ReadAllBytes(f);
            return files;
        }

        static void PutBack(string folder, Dictionary<string, byte[]> files)
        {
            // The folder did not exist before the test, so whatever the test created there goes,
            // contents included.
            if (files == null)
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                return;
            }
            // Files the test added are deleted first, then every saved file is rewritten with its
            // old bytes; only top-level files are compared.
            foreach (string f in Directory.GetFiles(folder)) if (!files.ContainsKey(f)) File.Delete(f);
            foreach (KeyValuePair<string, byte[]> kv in files) File.WriteAllBytes(kv.Key, kv.Value);
        }

        /// <summary>
        /// Runs body with no licence key and the settings read again from the file; the settings,
        /// their backup and the key folder are put back afterwards as they were.
        /// </summary>
        static void WithSettings(Action body)
        {
            // Created before the snapshot, so the settings folder always yields a dictionary while
            // the other two may yield null.
            Directory.CreateDirectory(PE_folders.Folder_Settings);
            string[] folders = { PE_folders.Folder_Settings, PE_folders.Folder_Backup_settings, PE_folders.Folder_Key };
            List<Dictionary<string, byte[]>> saved = folders.Select(Snapshot).ToList();
            // Every test starts without a licence key file, which the no-licence assertions in the
            // tests depend on.
            Assert.False(File.Exists(config.KeyFileName));
            try
            {
                // config is reloaded before global.loadsettings, in the same order as in finally.
                config.Load();
                global.loadsettings();
                body();
            }
            finally
            {
                // Files are put back before the reloads, so memory matches the restored files for
                // whatever runs next.
                for (int i = 0; i < folders.Length; i++) PutBack(folders[i], saved[i]);
                config.Load();
                global.loadsettings();
            }
        }

        /// <summary>
        /// Answers the dialogs a call opens: every 100 ms the newest visible form of a type the
        /// answers name is handed to its answer (once each, in order), for at most 20 s.
        /// </summary>
        static void Answering(Action call, params KeyValuePair<string, Action<Form>>[] answers)
        {
            // Answers are used strictly in order; a later answer for the same form type waits
            // until the earlier one has been taken.
            Queue<KeyValuePair<string, Action<Form>>> queue = new Queue<KeyValuePair<string, Action<Form>>>(answers);
            List<Form> answered = new List<Form>();
            DateTime end = DateTime.Now.AddSeconds(20);
            // A Windows Forms timer ticks on the UI thread inside whatever message loop is
            // running, including a modal dialog's, so it can reach forms opened by a call that
            // blocks.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                // Stops once the answers run out or after 20 s; any answers left over then fail
                // the Assert.Empty below.
                if (queue.Count == 0 || DateTime.Now > end) { t.Stop(); return; }
                // LastOrDefault picks the most recently opened visible form with that type name.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.GetType().Name == queue.Peek().Key);
                // Answered after the tick returns, so that a dialog the answer opens runs its
                // own loop with this timer still ticking.
                if (f != null) { Action<Form> a = queue.Dequeue().Value; answered.Add(f); f.BeginInvoke((MethodInvoker)delegate { a(f); }); }
            };
            t.Start();
            // Pump then runs the window's timers and queued messages for 600 ms before the
            // answered forms are disposed.
            try { call(); Pump(600); }
            finally
            {
                t.Stop();
                t.Dispose();
                // Answered forms are disposed even when the call throws, so none stays open into
                // the next test.
                foreach (Form f in answered) f.Dispose();
            }
            // Every answer must have found its form; one left unused means its dialog never
            // opened.
            Assert.Empty(queue);
        }

        /// <summary>
        /// Lets the window's timers run (the properties picker comes back 300 ms after a page).
        /// </summary>
        static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // DoEvents in a loop keeps messages and timers flowing without a blocking message
            // loop, and the 20 ms sleep keeps the loop from spinning.
            while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        static KeyValuePair<string, Action<Form>> On(string form, Action<Form> answer)
        {
            return new KeyValuePair<string, Action<Form>>(form, answer);
        }

        static Control Find(Control parent, string name)
        {
            // Searches all descendants and gives null when no control has the name, so callers
            // fail as soon as they use the result.
            return parent.Controls.Find(name, true).FirstOrDefault();
        }

        static void Click(Form f, string name)
        {
            ((Button)Find(f, name)).PerformClick();
        }

        /// <summary>
        /// A tap on a control that is not a Button.
        /// </summary>
        static void Tap(Control c)
        {
            // OnClick is protected on Control, so reflection is used to raise Click on controls
            // that have no PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The main window as StartUp.Main builds it after a finished first-use wizard.
        /// </summary>
        static MainWindow StartMain()
        {
            // The language choice is written into the settings folder, which WithSettings puts
            // back afterwards.
            File.WriteAllText(PE_folders.Folder_Settings + "\\lang.txt", "english.txt\r\n");
            MainWindow w;
            // The window is built inside the FirstUse scope, and FirstUse is disposed before the
            // window is shown.
            using (new FirstUse()) w = new MainWindow(new string[0]);
            w.Show();
            // One DoEvents lets the shown window handle its pending messages before the test
            // drives it.
            Application.DoEvents();
            return w;
        }

        [Fact]
        public void PropertiesTolerancesPageRefusesANegativeValueAndChangesAndRestoresTheLimit()
        {
            WithSettings(delegate
            {
                using (MainWindow w = StartMain())
                {
                    // A negative limit brings up a message box; after it is closed, the tolerances
                    // form is answered a second time with 0.02, so the refusal must not end the
                    // flow.
                    Answering(() => Call(w, "PropertiesPicker_Event", null, new MultiPurposeEventArgs(true, 5)),
                        On("FormProp_Tolerances", f => { Find(f, "TX_stakeout_Hlimit").Text = "-1"; Click(f, "but_ok"); }),
                        On("MessageBoxForm", f => f.Close()),
                        On("FormProp_Tolerances", f => { Find(f, "TX_stakeout_Hlimit").Text = "0.02"; Click(f, "but_ok"); }));
                    // The accepted value is in the global at once and, once config is reread, in
                    // the settings file too.
                    Assert.Equal(0.02, global.stakeout_Hlimit);
                    config.Load();
                    double v = 0;
                    // The second argument is the failure message, which shows the file's contents,
                    // or "no file".
                    Assert.True(config.FindEntry("stakeout_Hlimit", ref v), File.Exists(config.FileName) ? File.ReadAllText(config.FileName) : "no file");
                    Assert.Equal(0.02, v);

                    Answering(() => Call(w, "PropertiesPicker_Event", null, new MultiPurposeEventArgs(true, 5)),
                        On("FormProp_Tolerances", f => { Find(f, "TX_stakeout_Hlimit").Text = "0.05"; Click(f, "but_ok"); }));
                    // loadsettings rereads the saved settings, so 0.05 here shows the second
                    // change was saved and not only set in memory.
                    global.loadsettings();
                    Assert.Equal(0.05, global.stakeout_Hlimit);
                }
            });
        }

        [Fact]
        public void GeneralPageChangesTheUnitAndItsLibraryChoiceTakesACoordinateSystemThatReprojectsTheGnssPoints()
        {
            // had records whether the coordinate systems folder already existed, so that finally
            // removes only what this test made.
            string folder = Path.Combine(PE_folders.Folder_MyPenmap, "Coordinate systems");
            bool had = Directory.Exists(folder);
            // Returns the path of the file it writes, which the library chooser later lists as s14
            // GK3.xml.
            string file = Tests.Survey.CoordSystemTests.HeXML(folder, "s14 GK3", "", "", "<TransverseMercatorProjection falseE=\"3500000\" lambda0=\"9\" scale0=\"1\" />");
            try
            {
                WithSettings(delegate
                {
                    using (MainWindow w = StartMain())
                    {
                        intaface pm = global.intface;
                        // One point comes from a geographic position and the other from keyed grid
                        // coordinates, so the test can tell which of them a change of system
                        // reprojects.
                        int gnss = pm.st.AddNamedNode(pm.CoordinateSystem.CoordFromWGS84(new earthcoord(50, 9, 10)), "G", "", "GNSS", true);
                        int keyed = pm.st.AddNamedNode(new coord(1000, 2000, 5), "K", "", "Keyed", true);
                        Assert.Equal(5538630.70, pm.st.coordAtIndex(gnss).y, 1);   // UTM zone 32 of the first position
                        // The general page sets feet and ticks the library box, which opens the
                        // chooser; its list is set to the new file and the chooser is closed with
                        // OK.
                        Answering(() => Call(w, "PropertiesPicker_Event", null, new MultiPurposeEventArgs(true, 3)),
                            On("FormProp_General", f => { Field<ComboBox>(f, "CX_Distance").SelectedItem = "feet"; Field<CheckBox>(f, "CB_Library").Checked = true; Click(f, "but_ok"); }),
                            On("Form_GeneralChoose", f => { ListBox l = f.Controls.OfType<ListBox>().First(); l.SelectedIndex = l.Items.IndexOf("s14 GK3.xml"); f.DialogResult = DialogResult.OK; }));
                        Assert.Equal(distunittype.feet, global.distanceunit);
                        // The unit change is also appended as the last line of the WRAP report.
                        Assert.Equal("UNITS\tfeet", pm.st.WRAP.Report[pm.st.WRAP.Report.Count - 1]);
                        Assert.Equal("s14 GK3", pm.CoordinateSystem.System.Name);
                        // The GNSS point is recomputed in the new system, its height stays 10, and
                        // the keyed point keeps its numbers.
                        Assert.Equal(3500000, pm.st.coordAtIndex(gnss).x, 2);
                        Assert.Equal(5540847.04, pm.st.coordAtIndex(gnss).y, 1);
                        Assert.Equal(10, pm.st.coordAtIndex(gnss).z);
                        Assert.Equal(1000, pm.st.coordAtIndex(keyed).x);
                        Assert.Equal(2000, pm.st.coordAtIndex(keyed).y);
                        config.Load();
                        string chosen = "";
                        Assert.True(config.FindEntry("coordsystem", ref chosen));
                        // A freshly built CoordinateSystem picks up the saved choice, just as the
                        // next start would.
                        Assert.Equal("s14 GK3", new CoordinateSystem().System.Name);   // and on the next start
                    }
                });
            }
            finally
            {
                // Deletes only the test's file if the folder was there before, and otherwise the
                // whole folder.
                if (had) File.Delete(file); else Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DemoDaysCountFromTheFirstSerialEntryThroughAReentryAndAPreferencesReset()
        {
            WithSettings(delegate
            {
                // Both the write and creation times are set ten days back, so remdemodays(30)
                // gives 30 minus 10, which is 20.
                File.WriteAllLines(intaface.SerialFileName, new string[] { "PM-1", "R-1" });
                File.SetLastWriteTime(intaface.SerialFileName, DateTime.Now.AddDays(-10));
                File.SetCreationTime(intaface.SerialFileName, DateTime.Now.AddDays(-10));
                Assert.Equal(20, intaface.remdemodays(30));
                using (MainWindow w = StartMain())
                {
                    // Re-entering the serial rewrites its contents, yet the count below stays at
                    // 20, so it still runs from the first entry.
                    Answering(() => Call(w, "KeyUpgradeSequence"),
                        On("Form_FU_1", f => { Find(f, "TX_Part1").Text = "PM-2"; Find(f, "TX_Part2").Text = "R-2"; Tap(Find(f, "BI_NEXT")); }),
                        On("Form_FU_3", f => f.DialogResult = DialogResult.OK),
                        On("Form_FU_4", f => f.DialogResult = DialogResult.OK),
                        On("Form_FU_5", f => f.DialogResult = DialogResult.Ignore),
                        On("Form_FU_6", f => f.DialogResult = DialogResult.OK));
                }
                Assert.Equal(new List<string> { "PM-2", "R-2" }, intaface.loadserialfile());
                Assert.Equal(20, intaface.remdemodays(30));
                // A reset restore deletes the config file and leaves the demo count as it was.
                new CopyTools().DoFullRestore(CopyToolsRestoreMode.reset, null);
                Assert.Equal(20, intaface.remdemodays(30));
                Assert.False(File.Exists(config.FileName));
                // counted, yet without a key nothing is licensed
                global.checkbuttons = false;
                // With checkbuttons cleared first, a false afterwards shows validate did not set
                // it.
                MainWindow.validate();
                Assert.False(global.checkbuttons);
            });
        }

        [Fact]
        public void ToleranceLimitsAreAppliedWithinTheirBoundsAndSaved()
        {
            WithSettings(delegate
            {
                using (MainWindow w = StartMain())
                {
                    // Four values go in, of which 95, 0.01 and 0 are not kept as typed.
                    Answering(() => Call(w, "PropertiesPicker_Event", null, new MultiPurposeEventArgs(true, 12)),
                        On("form_tollim", f => { Find(f, "TX_0").Text = "95"; Find(f, "TX_1").Text = "0.03"; Find(f, "TX_2").Text = "0.01"; Find(f, "TX_3").Text = "0"; Click(f, "but_ok"); }));
                }
                global.loadsettings();
                // The saved values are 90 for the mask, 0.03 for both RMS limits and 0.001 for the
                // tilt tolerance, each held within its bounds.
                Assert.Equal(90, global.gpselevmask);
                Assert.Equal(0.03, global.gpsmaxrms_green);
                Assert.Equal(0.03, global.gpsmaxrms_amber);
                Assert.Equal(0.001, global.gpscoll_tiltTolerance);
            });
        }

        [Fact]
        public void PreferencesRoundTripThroughBackupAndRestore()
        {
            WithSettings(delegate
            {
                using (MainWindow w = StartMain())
                {
                    bool before = global.HibernateOnExit;
                    // Backup: the changed switch is saved and then backed up by the window.
                    Answering(() => Call(w, "PropertiesPicker_Event", null, new MultiPurposeEventArgs(true, 10)),
                        On("form_Properties", f => { ((CheckBox)Find(f, "CB_HibernateOnExit")).Checked = !before; Click(f, "BN_Backup"); }));
                    Assert.Equal(!before, global.HibernateOnExit);
                    // The backup copy holds the switched value as a key=value line, 1 for on and 0
                    // for off.
                    Assert.Contains("HibernateOnExit=" + (before ? "0" : "1"), File.ReadAllLines(PE_folders.Folder_Backup_settings + "\\config.txt"));

                    Answering(() => Call(w, "PropertiesPicker_Event", null, new MultiPurposeEventArgs(true, 10)),
                        On("form_Properties", f => { ((CheckBox)Find(f, "CB_HibernateOnExit")).Checked = before; Click(f, "but_ok"); }));
                    config.Load();
                    global.loadsettings();
                    Assert.Equal(before, global.HibernateOnExit);

                    // The restore the window asks for on Retry (it then restarts the program).
                    new CopyTools().DoFullRestore(CopyToolsRestoreMode.normal, null);
                    // The switched value is back after the restore, which shows the restore read
                    // the backup.
                    config.Load();
                    global.loadsettings();
                    Assert.Equal(!before, global.HibernateOnExit);
                }
            });
        }

        [Fact]
        public void KeyUpgradeWritesTheSerialButAnUnsignedKeyOrOneForAnotherSerialGivesNoLicence()
        {
            WithSettings(delegate
            {
                // Created here; if it did not exist before, WithSettings removes it afterwards.
                Directory.CreateDirectory(PE_folders.Folder_Key);
                using (MainWindow w = StartMain())
                {
                    // A serial with one part missing is refused; the page stays until both are given.
                    Answering(() => Call(w, "KeyUpgradeSequence"),
                        On("Form_FU_1", f => { Find(f, "TX_Part1").Text = "PM-1234"; Find(f, "TX_Part2").Text = ""; Tap(Find(f, "BI_NEXT")); }),
                        On("Form_FU_1", f => { Find(f, "TX_Part2").Text = "ABCD"; Tap(Find(f, "BI_NEXT")); }),
                        On("Form_FU_3", f => f.DialogResult = DialogResult.OK),
                        On("Form_FU_4", f => { Assert.Equal(AATools.GetTrText("_P_nolicence", "No licence key"), Find(f, "TX_Data").Text); f.DialogResult = DialogResult.OK; }),
                        On("Form_FU_5", f => f.DialogResult = DialogResult.Ignore),
                        On("Form_FU_6", f => f.DialogResult = DialogResult.OK));
                }
                // Only the completed pair is saved, the first part from the first try and the
                // second from the retry.
                Assert.Equal(new List<string> { "PM-1234", "ABCD" }, intaface.loadserialfile());

                // getyek is handed this list, and the check below shows it added nothing when it
                // returned UNKNOWN.
                List<string> cud = new List<string>();
                File.WriteAllLines(config.KeyFileName, new string[] { "model=GPS8LGEGFBA", "serial=PM-1234", "signature=" + Convert.ToBase64String(new byte[256]) });
                Assert.Equal(intaface.model.UNKNOWN, config.getyek(false, false, false, false, false, cud));
                Assert.Empty(cud);
                File.WriteAllLines(config.KeyFileName, new string[] { "model=GPS8LGEGFBA", "serial=PM-9999", "signature=AAAA" });
                Assert.Equal(intaface.model.UNKNOWN, intaface.currentmodel);
                // Even with a key file in place, validate still leaves checkbuttons false.
                global.checkbuttons = false;
                MainWindow.validate();
                Assert.False(global.checkbuttons);
            });
        }

        [Fact]
        public void StartPasswordIsAskedAndOnlyTheRightOneIsTaken()
        {
            WithSettings(delegate
            {
                // A start password is set in config so that VerifyPassword has something to ask
                // for.
                config.UpdateEntry("password", "abc");
                Form owner = new Form();
                intaface iface = new intaface(owner);
                // Starts true, so the first assertion proves VerifyPassword returned false.
                bool ok = true;
                // A near miss is typed first and refused; the exact password on the second call is
                // accepted.
                Answering(() => ok = primitives.VerifyPassword(iface),
                    On("form_popkeyboard", f => { f.Controls.OfType<TextBox>().First().Text = "abd"; Click(f, "but_ok"); }));
                Assert.False(ok);
                Answering(() => ok = primitives.VerifyPassword(iface),
                    On("form_popkeyboard", f => { f.Controls.OfType<TextBox>().First().Text = "abc"; Click(f, "but_ok"); }));
                Assert.True(ok);
            });
        }

        [Fact]
        public void ShareButtonAsksForTheAccountThenUploadsTheSurveyToItsFolder()
        {
            WithSettings(delegate
            {
                string survey = Path.Combine(Path.GetTempPath(), "share" + Guid.NewGuid().ToString("N") + ".pdt");
                File.WriteAllBytes(survey, LocalServer.Bytes(5000));
                // Saved so that finally can put it back after the test points it at the temp
                // survey.
                string lastfile = global.lastfilename;
                // This WebDAV server is built directly rather than as a fixture, and is disposed
                // together with the window.
                using (WebdavServer server = new WebdavServer())
                using (MainWindow w = StartMain())
                {
                    try
                    {
                        // With no account file, the share button goes to account set-up.
                        File.Delete(SHAREconfig.FileName);
                        // The WebDAV URL in config becomes the new account's URL, as the check on
                        // the account file below confirms.
                        config.UpdateEntry("SHARE_WebDAV_URL", server.Url);
                        // Without an account the share button opens the account set-up.
                        Answering(() => global.intface.BroadcastMainButtonEvent(M_buttonbarfunc.hishare),
                            On("Form_SHAREsetup", f =>
                            {
                                ((ComboBox)Find(f, "CX_ServiceName")).SelectedIndex = 1;
                                Find(f, "TX_UserID").Text = LocalServer.User;
                                Find(f, "TX_Password").Text = LocalServer.Pass;
                                Find(f, "TX_Folder").Text = "Projects";
                                // BI_OK is not a Button, so it is tapped.
                                Tap(Find(f, "BI_OK"));
                            }));
                        Assert.Contains("URL=" + server.Url, File.ReadAllLines(SHAREconfig.FileName));

                        // lastfilename is set to the survey path without its four-character .pdt
                        // ending, and modified is cleared.
                        global.lastfilename = survey.Substring(0, survey.Length - 4);
                        global.modified = false;
                        // Now that an account exists, the same button uploads the survey into the
                        // account's Projects folder without a dialog.
                        global.intface.BroadcastMainButtonEvent(M_buttonbarfunc.hishare);
                        Assert.Equal(File.ReadAllBytes(survey), File.ReadAllBytes(Path.Combine(server.Root, "Projects", Path.GetFileName(survey))));

                        string error;
                        SHAREconfig account = new SHAREconfig();
                        account.Load();
                        // The loaded account with a wrong password fails the upload and returns a
                        // non-empty error.
                        account.Password = "wrong";
                        Assert.False(intaface.ShareUpload(account, survey, out error));
                        Assert.NotEqual("", error);
                    }
                    finally
                    {
                        global.lastfilename = lastfile;
                        File.Delete(survey);
                    }
                }
            });
        }

        [Fact]
        public void AboutTellsTheLicenceAndTheCalculatorSaysWhenTheDesktopHasNone()
        {
            WithSettings(delegate
            {
                using (MainWindow w = StartMain())
                {
                    string about = null;
                    // The about text is taken from the box's first label, and it must name the
                    // missing licence and contain Mb.
                    Answering(() => Call(w, "LogoPicker_Event", null, new MultiPurposeEventArgs(true, 3)),
                        On("messageboxblue", f => { about = f.Controls.OfType<Label>().First().Text; f.Close(); }));
                    Assert.Contains(AATools.GetTrText("_P_nolicence", "No licence key"), about);
                    Assert.Contains("Mb", about);

                    // None of these calculator paths exists here, which the assertion confirms;
                    // the calculator button is then answered by a message box.
                    bool calculator = File.Exists("\\Windows\\MobileCalculator.exe") || File.Exists("\\Windows\\mscalc.exe") || File.Exists("\\Windows\\calc.exe");
                    Assert.False(calculator);
                    Answering(() => w.ReactMISC(w, M_buttonbarfunc.MC0_CALCULATOR),
                        On("MessageBoxForm", f => f.Close()));
                }
            });
        }

        [Fact]
        public void BatteryPickerShowsTheControllerBatteryAndCloses()
        {
            WithSettings(delegate
            {
                using (MainWindow w = StartMain())
                {
                    // BatteryPick shows a picker inside the window rather than a separate form, so
                    // it is found among w's controls without Answering.
                    Call(w, "BatteryPick", w);
                    Application.DoEvents();
                    Control picker = Find(w, "Picker_Battery");
                    Assert.True(picker.Visible);
                    // The controller battery label ends in a percent sign.
                    Assert.EndsWith("%", Find(picker, "LL_BAT_C").Text);
                    // BI_Close is not a Button, so it is tapped, after which the picker is hidden
                    // while still present among the window's controls.
                    Tap(Find(picker, "BI_Close"));
                    Application.DoEvents();
                    Assert.False(picker.Visible);
                }
            });
        }
    }
}
