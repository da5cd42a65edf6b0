/*
 * Runs the main window's total-station, rangefinder and sensor jobs end to end, each test through
 * WithStandIn or WithMainWindow. These write the needed settings, build and show the window, hand
 * it and its pm_interface object to the test, then put the settings and lang.txt back. A form that
 * a handler opens modally is driven by a When watcher. The watcher is a Forms timer, so it ticks
 * inside that modal loop, and it must be set up before the call that opens the form. Instruments
 * come from StandIns, which hands back the port each one listens on. The TS answers are worked
 * through in the assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using galnevex;
using penmapcore.net;
using PEFolders;
using Xunit;
using static Tests.Reflect;

namespace Tests.TotalStation
{
    /// <summary>
    /// The total-station, rangefinder and sensor jobs as the main window runs them (its
    /// instrument-setup picker handler, the bar's broadcast, the levelling signal), with the
    /// stand-in instruments named in the settings. The settings file and lang.txt are put back.
    /// </summary>
    public class TSMainWindowTests
    {
        /// <summary>
        /// Reply data for the "ts" instrument. Its station, heights and orientation match what
        /// KnownSetup enters, so assertions can expect the prisms back exactly: the first prism
        /// (1100,2000,51) is taken by the set-up's measure, and the second (1050,2080,49.3) is the
        /// next point fetched.
        /// </summary>
        const string TS = "{\"station\":[1000,2000,50],\"instht\":1.55,\"orientation\":37.5,\"prismht\":1.8," +
            "\"prisms\":[[1100,2000,51],[1050,2080,49.3],[960,1940,52.25]],\"tilt\":[0.004,-0.002]}";

        /// <summary>
        /// When a form of the type shows (within 10 s), act on it; a form left open after that
        /// is cancelled so that no modal loop waits for ever. Disposing the timer stops the wait.
        /// </summary>
        static Timer When(string type, Action<Form> act)
        {
            // A System.Windows.Forms.Timer raises Tick on the UI thread's message loop, and
            // ShowDialog keeps pumping that loop. So this polling goes on while the code under
            // test is blocked in a modal form.
            Timer t = new Timer();
            // Deadline for the form to appear. Once act has run it is pushed out by another 10 s,
            // which becomes the grace time for the form to close.
            DateTime end = DateTime.Now.AddSeconds(10);
            // Makes act run only once, on the first visible form of the type; later ticks only
            // watch that form for overstaying.
            bool done = false;
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Forms are matched by type name alone, so the type need not be reachable from
                    // the tests. Hidden forms of that type are skipped.
                    if (f.GetType().Name != type || !f.Visible) continue;
                    if (!done)
                    {
                        done = true;
                        end = DateTime.Now.AddSeconds(10);
                        act(f);
                    }
                    else if (DateTime.Now > end)
                    {
                        // In a modal form, setting DialogResult ends ShowDialog, so a form that
                        // act left open cannot hang the test.
                        f.DialogResult = DialogResult.Cancel;
                    }
                    // One matching form per tick is enough; returning here also keeps the timer
                    // alive while that form is still up.
                    return;
                }
                // Stops once the acted-on form has gone, or when no form came within the deadline,
                // so watchers do not pile up across tests.
                if (done || DateTime.Now > end) t.Dispose();
            };
            t.Start();
            return t;
        }

        /// <summary>
        /// The main window as StartUp.Main makes it, on settings that name the stand-ins, for act.
        /// </summary>
        static void WithMainWindow(Dictionary<string, string> settings, Action<MainWindow, intaface> act)
        {
            Directory.CreateDirectory(PE_folders.Folder_Settings);
            string lang = PE_folders.Folder_Settings + "\\lang.txt";
            bool haslang = File.Exists(lang);
            string cfg = config.FileName;
            // The whole settings file is kept as text, and null records that there was none, so
            // the finally block can restore it exactly or delete it.
            string oldcfg = File.Exists(cfg) ? File.ReadAllText(cfg) : null;
            // lang.txt is written only when missing, and haslang makes sure only a file made here
            // is deleted afterwards.
            if (!haslang) File.WriteAllText(lang, "English.txt\r\n");
            List<string> lines = new List<string>();
            // The test's keys are appended after the existing lines rather than replacing the
            // file, and config.Load reads the result before the window is built.
            if (oldcfg != null) lines.AddRange(File.ReadAllLines(cfg));
            foreach (KeyValuePair<string, string> kv in settings) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(cfg, lines.ToArray());
            config.Load();
            MainWindow mw = null;
            try
            {
                // The constructor gets an empty argument list, and the window is built inside a
                // FirstUse scope.
                using (new FirstUse()) mw = new MainWindow(new string[0]);
                mw.Show();
                // Lets the window handle the messages queued by Show before the test acts on it.
                Application.DoEvents();
                intaface pm = Field<intaface>(mw, "pm_interface");
                act(mw, pm);
                // An instrument the test left running is stopped before the window is hidden, so
                // its connection does not outlive the test.
                if (pm.TSunit != null && pm.TSunit.Running) pm.TSunit.StopTS();
            }
            finally
            {
                if (mw != null) mw.Hide();
                if (!haslang) File.Delete(lang);
                if (oldcfg != null) File.WriteAllText(cfg, oldcfg);
                else File.Delete(cfg);
                // Reloading config and then the global settings makes later tests see the restored
                // file, not the values this test wrote.
                config.Load();
                global.loadsettings();
            }
        }

        /// <summary>
        /// The main window on settings that name the total-station stand-in (the plain-serial
        /// instrument), for act.
        /// </summary>
        static void WithStandIn(Action<MainWindow, intaface> act)
        {
            using (StandIns s = new StandIns())
            {
                // Starts the "ts" instrument with the TS replies; the port it returns is written
                // into the settings below.
                string port = s.Start("ts", "ts", TS);
                // The licence flag a test sets in this process is taken back for the tests after it.
                try
                {
                    // The port is written both under the plain key and under the key built from
                    // the manufacturer and model numbers, so the instrument form finds it for the
                    // chosen model.
                    WithMainWindow(new Dictionary<string, string> { { "TS7_manu", ((int)tsmanufacturer.brimeto).ToString() },
                        { "TS7_model", ((int)tsmodel.brimeto_NetCom).ToString() }, { "TS7_port", port },
                        { "TS7_" + (int)tsmanufacturer.brimeto + "_" + (int)tsmodel.brimeto_NetCom + "_port", port } }, act);
                }
                finally { global.texthint = false; }
            }
        }

        /// <summary>
        /// The instrument the settings name, taken with OK in the instrument form.
        /// </summary>
        static void Configure(MainWindow mw)
        {
            // Registered before Pick because the picker handler opens the form modally and does
            // not return until it closes.
            When("Form_TotalStation", f => Call(f, "but_ok_Click", null, EventArgs.Empty));
            Pick(mw, InstSetupfunc.totstnsettings);
        }

        /// <summary>
        /// Raises the instrument-setup picker's handler directly, as if the user had picked f.
        /// </summary>
        static void Pick(MainWindow mw, InstSetupfunc f)
        {
            Call(mw, "InstSetupPicker_Event", null, new InstSetupPicker_EventArgs(f));
        }

        /// <summary>
        /// A known set-up made in the set-up dialog the picker opens (station node 0, backsight 1),
        /// behind the licence check (the flag set in this process).
        /// </summary>
        static void KnownSetup(MainWindow mw, intaface pm)
        {
            // Sets the flag that lets the set-up through the licence check; WithStandIn clears it
            // again afterwards.
            global.texthint = true;
            // Node 0 becomes the station and node 1 the backsight. These are the TS station and
            // first prism, so the measure below fits exactly.
            pm.st.Addfreenode(new coord(1000, 2000, 50), false);
            pm.st.Addfreenode(new coord(1100, 2000, 51), false);
            When("form_TSsetup", f =>
            {
                Field<ComboBox>(f, "CB_Station").SelectedIndex = 0;
                Field<ComboBox>(f, "CB_Target").SelectedIndex = 1;
                Field<TextBox>(f, "TB_InstHt").Text = "1.55";
                Field<TextBox>(f, "TB_PrismHt").Text = "1.8";
                // Measuring the backsight takes the instrument's first prism reading, which gives
                // the orientation of 37.5 checked later.
                Field<Button>(f, "BT_Measure").PerformClick();
                f.DialogResult = DialogResult.OK;
            });
            Pick(mw, InstSetupfunc.totstnknown);
        }

        [Fact]
        public void InstrumentFormChoosesTheStandInAndItsTestShowsItsInfoTable()
        {
            WithStandIn((mw, pm) =>
            {
                List<string> table = new List<string>();
                When("Form_TotalStation", f =>
                {
                    // Nested watcher: the test button opens a table-view form, which has to be
                    // answered before the OK below can run.
                    When("Form_TableView", tv => { tv.DialogResult = DialogResult.OK; });
                    Call(f, "but_test_Click", null, EventArgs.Empty);
                    Call(f, "but_ok_Click", null, EventArgs.Empty);
                });
                // Gathers the info rows that the test button sends out through the general signal,
                // to find the instrument's name among them.
                pm.GeneralSignalPlus_Event += (o, e) => { if (e.Signal == GeneralSignalPlus.CalibrationOpenTable) table.AddRange(((InstrumentInfos)e.data).SubItems); };
                Pick(mw, InstSetupfunc.totstnsettings);
                Assert.Contains("TS stand-in", table);
                Assert.Equal(tsmodel.brimeto_NetCom, global.ts7_model);
                // Taking OK has also built the matching instrument object.
                Assert.IsType<TS_PlainSerial>(pm.TSunit);
            });
        }

        [Fact]
        public void KnownStationSetUpFromThePickerThenTheCustomBarsSlotMeasuresPoints()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                // Settings > custom bar puts the total-station button in the collect bar's fourth slot.
                When("Form_Custom", f =>
                {
                    ComboBox cx = (ComboBox)f.Controls.Find("CX_but3", true)[0];
                    cx.SelectedIndex = cx.Items.IndexOf(GalsaNor.AATools.GetTrText("_mbf_totstn_connect", "totstn_connect"));
                    ((Button)f.AcceptButton).PerformClick();
                });
                // Opens the custom-bar form through the settings picker; the watcher above chooses
                // the total-station button for that slot and accepts.
                Call(mw, "SettingsPicker_Event", null, new MultiPurposeEventArgs(true, 4));
                KnownSetup(mw, pm);
                Assert.True(pm.TSunit.Running);
                Assert.Equal(37.5, primitives.RadiansToDegrees(pm.CurrentTSsetup.orientation), 4);
                // On the collect bar the slot follows the instrument that is set up: fetch and store.
                Call(mw, "ReactMISC", mw, M_buttonbarfunc.MA0_COLLECT);
                Assert.Equal((int)M_buttonbarfunc.totstn_fetchstore, mw.MB_4.ButtonFunction);
                Call(mw, "MainButton_Click", mw.MB_4, EventArgs.Empty);
                // The fetched point is stored as the newest node: the second TS prism.
                coord c = pm.st.coordAtIndex(pm.st.WRAP.NODE_Count - 1);
                Assert.Equal(1050, c.x, 3);
                Assert.Equal(2080, c.y, 3);
                Assert.Equal(49.3, c.z, 3);
            });
        }

        [Fact]
        public void TotalStationStakeOutsMiddleButtonMeasuresThePrismAndAcceptStoresTheStakePoint()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                KnownSetup(mw, pm);
                // The target is 2 cm east of the prism the stand-in gives next.
                int target = pm.st.AddNode(new coord(1050.02, 2080, 49.3), null);
                // With the receiver there too, the total station is chosen.
                When("form_messx", f => { foreach (Control b in f.Controls) if (b.Text == GalsaNor.AATools.GetTrText("_TotStn")) ((Button)b).PerformClick(); });
                // Starts the stake-out on the new node; with a receiver also set up, form_messx is
                // answered above with the total-station choice.
                mw.StartStakeout(target, false);
                // The banner that asked for a tap is down once the target is set.
                Assert.False(Field<Control>(mw, "message_label").Visible);
                // The stake bar's middle button follows the instrument that is set up: fetch and store.
                Assert.Equal((int)M_buttonbarfunc.totstn_fetchstore, mw.MB_N2.ButtonFunction);
                Call(mw, "MainButton_Click", mw.MB_N2, EventArgs.Empty);
                Control done = null;
                // The stake-out info panel is found among the canvas panel's controls, and the
                // last one found is used.
                foreach (Control c in Field<Control>(mw, "CanvasPanel").Controls) if (c is Info_Stakeout) done = c;
                Call(done, "BI_OK_Click", null, EventArgs.Empty);
                // The stake record goes into the third note of the newest node, starting with the
                // target's name and the east offset.
                Assert.StartsWith("STAKE " + pm.st.NodeInfo(target).name + " dE=-0.020", pm.st.WRAP.NODE_Data(pm.st.WRAP.NODE_Count - 1).notes[2]);
            });
        }

        [Fact]
        public void KnownStationDialogListsThePointsByTheirNames()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                // Licence flag set by hand here because KnownSetup, which normally sets it, is not
                // used.
                global.texthint = true;
                pm.st.AddNamedNode(new coord(1100, 2000, 51), "BS", "", "CSV", true);
                List<string> listed = new List<string>();
                When("form_TSsetup", f =>
                {
                    // The target list is read and then cancelled, so this test stores nothing.
                    foreach (object o in Field<ComboBox>(f, "CB_Target").Items) listed.Add(o.ToString());
                    f.DialogResult = DialogResult.Cancel;
                });
                Pick(mw, InstSetupfunc.totstnknown);
                // Only the named node is listed, as its name followed by its coordinates to three
                // decimals.
                Assert.Equal(new List<string> { "BS: 1100.000 2000.000 51.000" }, listed);
            });
        }

        [Fact]
        public void WithoutTheLicenceThePickersSetUpAndTheBarsConnectRefuseAsTheWindowsButton()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                resnode last = new resnode();
                last.station = new coord(1000, 2000, 50);
                // Adds a resection record at the station before the licence checks below.
                pm.st.AddResection(last, -1);
                List<string> said = new List<string>();
                // Disposing this watcher after Pick leaves no set-up form watcher for the
                // broadcast, so "set-up opened" in said means the picker let the dialog through.
                using (When("form_TSsetup", f => { said.Add("set-up opened"); f.DialogResult = DialogResult.Cancel; }))
                {
                    When("MessageBoxForm", f => { said.Add(Field<string>(f, "msgbox_text")); f.Close(); });
                    Pick(mw, InstSetupfunc.totstnknown);
                }
                When("MessageBoxForm", f => { said.Add(Field<string>(f, "msgbox_text")); f.Close(); });
                // The connect button's broadcast goes through the same licence check as the
                // picker, so two refusals are expected and the instrument stays stopped.
                pm.BroadcastMainButtonEvent(M_buttonbarfunc.totstn_connect);
                Assert.Equal(new List<string> { international.GetString("aa_KeyNVal"), international.GetString("aa_KeyNVal") }, said);
                Assert.False(pm.TSunit.Running);
            });
        }

        [Fact]
        public void ResectionFromTwoKnownPointsInThePickersDialog()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                global.texthint = true;
                pm.st.Addfreenode(new coord(1100, 2000, 51), false);
                pm.st.Addfreenode(new coord(1050, 2080, 49.3), false);
                When("form_TSsetup", f =>
                {
                    Field<TextBox>(f, "TB_InstHt").Text = "1.55";
                    Field<TextBox>(f, "TB_PrismHt").Text = "1.8";
                    ComboBox known = Field<ComboBox>(f, "CB_Target");
                    known.SelectedIndex = 0;
                    Field<Button>(f, "BT_Measure").PerformClick();
                    known.SelectedIndex = 1;
                    Field<Button>(f, "BT_Measure").PerformClick();
                    Field<Button>(f, "BT_Compute").PerformClick();
                    f.DialogResult = DialogResult.OK;
                });
                Pick(mw, InstSetupfunc.totstnresec);
                resnode r = pm.CurrentTSsetup;
                Assert.Equal(ResectionType.resection, r.TypeOfResection);
                Assert.Equal(1000, r.station.x, 3);
                Assert.Equal(2000, r.station.y, 3);
                Assert.Equal(50, r.station.z, 3);
            });
        }

        [Fact]
        public void TSPickerSwitchesLaserSearchesAndSetsHiddenPointAndPrism()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                // The instrument has to be started before the picker's laser and search commands.
                pm.TSunit.StartTS();
                Call(mw, "TSmethodPicker_Event", null, new TSmethodPicker_EventArgs(TSmethodfunc.laser));
                Assert.True(pm.TSunit.LaserIsOn);
                Call(mw, "TSmethodPicker_Event", null, new TSmethodPicker_EventArgs(TSmethodfunc.search));
                Assert.True(pm.TSunit.LockedToTarget);
                When("form_TSsettings", f =>
                {
                    foreach (Control c in f.Controls)
                    {
                        ComboBox cb = c as ComboBox;
                        // The hidden-point mode combo is found by whether its items contain
                        // Dualpoint.
                        if (cb != null && cb.Items.Contains(HiddenPointMode.Dualpoint)) cb.SelectedItem = HiddenPointMode.Dualpoint;
                    }
                    f.DialogResult = DialogResult.OK;
                });
                Call(mw, "TSmethodPicker_Event", null, new TSmethodPicker_EventArgs(TSmethodfunc.settings));
                Assert.Equal(HiddenPointMode.Dualpoint, pm.TSunit.HiddenPointSettings.Mode);
                When("form_PrismSelect", f =>
                {
                    // Every text box on the prism form gets the new height.
                    foreach (Control c in f.Controls) if (c is TextBox) c.Text = "2.1";
                    f.DialogResult = DialogResult.OK;
                });
                Call(mw, "TSmethodPicker_Event", null, new TSmethodPicker_EventArgs(TSmethodfunc.settingstop));
                Assert.Equal(2.1, pm.TSunit.PrismHeightStored, 6);
            });
        }

        [Fact]
        public void TSPickerAfterASetUpOffersMeasureModeAndStopAndStopEndsTheInstrument()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                KnownSetup(mw, pm);
                // Opens the TS picker on the canvas; after a set-up its off button is enabled.
                Call(mw, "DoNewTotStnfunctionPicker", mw);
                Control picker = null;
                foreach (Control c in Field<Control>(mw, "CanvasPanel").Controls) if (c is Picker_TS) picker = c;
                Assert.True(Field<Control>(picker, "But_Off").Enabled);
                // The measure-mode choice sets the read mode to single_repeat.
                Call(mw, "TSmethodPicker_Event", picker, new TSmethodPicker_EventArgs(TSmethodfunc.measuremode));
                Assert.Equal(TS_ReadMode.single_repeat, pm.TSunit.ReadMode);
                Call(mw, "TSmethodPicker_Event", null, new TSmethodPicker_EventArgs(TSmethodfunc.stop));
                Assert.False(pm.TSunit.Running);
            });
        }

        [Fact]
        public void LevellingShowsTheInstrumentsTilt()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                pm.TSunit.StartTS();
                string sighting = null;
                When("Levelling", f =>
                {
                    // A second timer reads the sighting label after 1.5 s, giving the levelling
                    // form time to receive the tilt before it is closed.
                    Timer later = new Timer();
                    later.Interval = 1500;
                    later.Tick += delegate
                    {
                        later.Dispose();
                        sighting = Field<Control>(f, "label_sighting_val").Text;
                        f.DialogResult = DialogResult.OK;
                    };
                    later.Start();
                });
                // The request is sent as a general signal, as the levelling button would send it,
                // and the form runs modally until the timer above sets OK.
                pm.SendGeneralSignal(mw, GeneralSignal.LEVELLING_ON_REQUEST);
                Assert.Contains("14", sighting);   // 0.004 degrees is 14.4"
            });
        }

        [Fact]
        public void HiddenPointOutOfToleranceIsStoredWhenThePanelIsAccepted()
        {
            WithStandIn((mw, pm) =>
            {
                Configure(mw);
                KnownSetup(mw, pm);
                // Dual-point mode needs two fetches, one for each prism on the pole.
                pm.TSunit.HiddenPointSettings.Mode = HiddenPointMode.Dualpoint;
                int before = pm.st.WRAP.NODE_Count;
                // These two fetches take the TS second and third prisms.
                pm.BroadcastMainButtonEvent(M_buttonbarfunc.totstn_fetchstore);
                pm.BroadcastMainButtonEvent(M_buttonbarfunc.totstn_fetchstore);
                Control panel = null;
                foreach (Control c in Field<Control>(mw, "CanvasPanel").Controls)
                {
                    if (c.GetType().Name == "Info_HiddenPoint") panel = c;
                }
                Assert.NotNull(panel);
                // Nothing is stored while the panel is open; only accepting it adds the point.
                Assert.Equal(before, pm.st.WRAP.NODE_Count);
                Call(panel, "BI_OK_Click", null, EventArgs.Empty);
                Assert.Equal(before + 1, pm.st.WRAP.NODE_Count);
            });
        }

        [Fact]
        public void OnAFreshInstallThePolarPickersRangefinderSetupChoosesTheRangefinder()
        {
            // Instrument2Key starts at 0; the form's choice must change it to 2, as checked at the
            // end.
            WithMainWindow(new Dictionary<string, string> { { "Instrument2Key", "0" } }, (mw, pm) =>
            {
                When("Form_Rangefinder", f =>
                {
                    GalsaNor.SOL_ListButton make = Field<GalsaNor.SOL_ListButton>(f, "but_make");
                    make.SelectedIndex = make.Items.IndexOf("Laser rangefinder");
                    // Raises the list button's event by hand with the new index, as a user's pick
                    // would.
                    make.SendSOL_ListButtonEvent(make.SelectedIndex, make.SelectedItem);
                    Call(f, "but_ok_Click", null, EventArgs.Empty);
                });
                // The polar picker's handler opens the rangefinder form, answered by the watcher
                // above.
                Call(mw, "PolarPicker_Event", null, new MultiPurposeEventArgs(true, 5));
                Assert.Equal((int)primitives.Instruments.LASER, global.ins2type);
                Assert.NotNull(global.inst2);
                string key = "";
                Assert.True(config.FindEntry("Instrument2Key", ref key));
                Assert.Equal("2", key);
            });
        }

        [Fact]
        public void RangefinderAndSensorSettingsThenTheirReadings()
        {
            using (StandIns s = new StandIns())
            {
                // Both instruments run at once, each on its own port, and their ports go into the
                // settings below.
                string rf = s.Start("rf", "rf", "{\"readings\":[[25,25,0,90]]}");
                string dep = s.Start("sensor", "sensor", "{\"readings\":[3.25]}");
                Dictionary<string, string> set = new Dictionary<string, string> { { "Instrument2Key", "2" },
                    { "Instrument2_port", rf }, { "RF_gma", "0" }, { "RF_poleht", "1.5" },
                    { "Sensor_model", ((int)SensorModel.HT100).ToString() }, { "Sensor_port", dep } };
                WithMainWindow(set, (mw, pm) =>
                {
                    When("Form_Rangefinder", f => Call(f, "but_ok_Click", null, EventArgs.Empty));
                    Call(mw, "DoRangefinderConfigure");
                    // With the station at height 10 and a pole height of 1.5, the expected z is 10
                    // + 1.5 = 11.5.
                    coord c = tsgeometry.RangefinderReduce(new coord(0, 0, 10), global.inst2.Measure(), global.RFgma, global.RFpoleht);
                    Assert.Equal(25, c.x, 6);
                    Assert.Equal(0, c.y, 6);
                    Assert.Equal(11.5, c.z, 6);

                    When("Form_Sensor", f => Call(f, "but_ok_Click", null, EventArgs.Empty));
                    Pick(mw, InstSetupfunc.depthsensorsettings);
                    Assert.Equal(SensorModel.HT100, global.Sensor_model);
                    // The sensor's single reading comes back unchanged through the main interface.
                    Assert.Equal(3.25, pm.SensorGetValue());
                });
            }
        }
    }
}
