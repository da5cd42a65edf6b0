/*
 * Handles the main window's zoom bar, its zoom-special and start-up pickers, the exit sequence,
 * undo and redo, the GNSS collect button and several right-click menus on the button bars. Each
 * picker follows one pattern: a Do method raises the auto-save inhibit counter and shows the
 * picker, and the matching _Event method hides and finishes the picker, acts on the chosen number
 * in e.an_int, and lowers the counter again. GNSS collection state is shared through
 * penmapcore.net.global.gpscoll_count: -1 means idle and 0 means continuous collection has
 * started, and the GPS button toggles on that value. Exit runs either after a 3 s timer or
 * straight away, and ends in ExitRequested2.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using PEToolbox;
using penmapcore.net;
using System.Collections.Generic;

using PEFolders;

using GalsaNor;




namespace galnevex
{
    public partial class MainWindow: AAForm
    {
        /// <summary>
        /// Routes a zoom-bar press to the matching map zoom call. Most cases first clear transient
        /// state with Transient_Kill, but ZM_ALL, ZM_HALF and ZM_PREVIOUS do not. The nearest, all,
        /// half, previous and quickdraw cases also refresh the node-visibility button. The two
        /// latch values do nothing here.
        /// </summary>
        public void ReactZOOM(object sender, T_buttonbarfunc funct)
        {
            switch (funct)
            {

                case T_buttonbarfunc.ZM_SPECAILPICKER: Transient_Kill(TransientKillSource.general); DoZSpecialPicker(this); break;

                case T_buttonbarfunc.ZM_NEAREST: Transient_Kill(TransientKillSource.general); pm_interface.zoomwind(); UpdateNodesVisibiltyButton(); break;
                case T_buttonbarfunc.ZM_EXISTING: Transient_Kill(TransientKillSource.general); 
                   MessageBox.Show(AATools.GetTrText("_messBx053")); break;

                case T_buttonbarfunc.ZM_ALL: pm_interface.zoomlimits(); UpdateNodesVisibiltyButton(); break;
                case T_buttonbarfunc.ZM_DOUBLE: Transient_Kill(TransientKillSource.general); pm_interface.zoomdouble(); break;
                case T_buttonbarfunc.ZM_HALF: pm_interface.zoomhalf(); UpdateNodesVisibiltyButton(); break;
                case T_buttonbarfunc.ZM_PAN: Transient_Kill(TransientKillSource.general); pm_interface.zoompan(); break;
                case T_buttonbarfunc.ZM_PREVIOUS: pm_interface.zoomlast(); UpdateNodesVisibiltyButton(); break;
                case T_buttonbarfunc.ZM_FIVETIMES: Transient_Kill(TransientKillSource.general); pm_interface.zoomfivetimes(); break;
                case T_buttonbarfunc.ZM_QUICKDRAW_LATCH_OFF:
                case T_buttonbarfunc.ZM_QUICKDRAW_LATCH_ON:
                    break;
                case T_buttonbarfunc.ZM_QUICKDRAW:

                    // Toggles the quickdraw level against the current scale. Example: scale 500
                    // and level 400 gives 500 >= 400, so the level becomes 1000. On the next press
                    // 500 < 1000, so the level drops back to 500. Then 500 >= 500 sets it to 1000
                    // again.
                    if (penmapcore.net.global.t.scale.scalefactor >= penmapcore.net.global.quickdraw_level)
                    {
                        penmapcore.net.global.quickdraw_level = 2.0d * penmapcore.net.global.t.scale.scalefactor;
                    }
                    else
                    {
                        penmapcore.net.global.quickdraw_level = 1.0d * penmapcore.net.global.t.scale.scalefactor;
                    }
                    // Redraws so the new quickdraw level takes effect at once, then refreshes the
                    // node-visibility button.
                    pm_interface.RedrawMap(RedrawMapMode.normal, 34);
                    UpdateNodesVisibiltyButton();
                    break;
            }
        }

        /// <summary>
        /// Shows the zoom-special picker anchored to the calling control. Any exception while
        /// building or showing it is swallowed.
        /// </summary>
        public void DoZSpecialPicker(object sender)
        {
            try
            {
                // Raises the auto-save inhibit while the picker is open. ZSpecialPicker_Event
                // lowers it again when a choice comes back.
                global.AutoSaveInhibit_CounterChange("", true, 9);

                Picker_ZSpecial f1 = new Picker_ZSpecial(new Picker_BasicParent.PickerBasic_EventHandler(ZSpecialPicker_Event), ESCODE0.Bottom, MB_1.Top);
                f1.Present(CanvasPanel, (Control)(sender));
            }
            catch { }

        }
        /// <summary>
        /// Receives the zoom-special choice. It closes the picker, zooms, restores the bar button
        /// and releases the auto-save inhibit taken in DoZSpecialPicker.
        /// </summary>
        void ZSpecialPicker_Event(object sender, MultiPurposeEventArgs e)
        {

            Picker_ZSpecial p;
            // The sender is expected to be the picker itself. A failed cast or close is ignored so
            // that the zoom and the inhibit release below still run.
            try
            {
                p = (Picker_ZSpecial)sender;
                p.Hide();
                p.Finish();
            }
            catch { }

            int ev = (int)e.an_int;
            // Choice 1 zooms to the survey limits, and choices 2 to 5 pass their own number to
            // zoomplansection. Any other value zooms nothing but still restores the buttons.
            switch (ev)
            {
                case 1: pm_interface.zoomlimits(); break;
                case 2: pm_interface.zoomplansection(2); break;
                case 3: pm_interface.zoomplansection(3); break;
                case 4: pm_interface.zoomplansection(4); break;
                case 5: pm_interface.zoomplansection(5); break;

            }

            // In the three feature-related modes the whole feature zoom button set is rebuilt. In
            // any other mode only button TB_4 gets the special-picker image and function back.
            switch (penmapcore.net.global.mainButtonMode)
            {

                case MainButtonMode.Normal:
                case MainButtonMode.FeatureExtend:
                case MainButtonMode.FeatureSelect:

                    SetFeatureZoomButtons();

                    break;
                default:
                    CanvasPanel.SetChildImageAndFunction("TB_4", (Bitmap)GetImageFromTButtonType(T_buttonbarfunc.ZM_SPECAILPICKER), (int)T_buttonbarfunc.ZM_SPECAILPICKER); 
                    break;
            }

            // Releases the inhibit whatever the choice was, so the counter stays balanced with
            // DoZSpecialPicker.
            global.AutoSaveInhibit_CounterChange("", false, 8);
        }



        /// <summary>
        /// Shows the start-up logo picker. The picker is told to assume an existing project unless
        /// the start mode is Normal or CommandLine.
        /// </summary>
        public void DoLogoPicker(object sender)
        {
            try
            {
                bool assume_existing = false;
                if (startMode != StartUp.StartMode.Normal && startMode != StartUp.StartMode.CommandLine)
                {
                    assume_existing = true;
                }
                // Raises the auto-save inhibit; LogoPicker_Event lowers it once a choice is
                // handled.
                global.AutoSaveInhibit_CounterChange("", true, 7);
                Picker_Logo f1 = new Picker_Logo(new Picker_BasicParent.PickerBasic_EventHandler(LogoPicker_Event), ESCODE0.Bottom, MB_1.Top, assume_existing);
                f1.Present(CanvasPanel, (Control)(sender));
            }
            catch { }

        }
        /// <summary>
        /// Carries out the logo picker choice. The choices are 1 new project, 2 load survey, 3
        /// about, 4 delayed exit, 5 recent survey and 6 immediate exit. The auto-save inhibit is
        /// lowered at the end whatever the choice.
        /// </summary>
        void LogoPicker_Event(object sender, MultiPurposeEventArgs e)
        {

            Picker_Logo p;
            try
            {
                p = (Picker_Logo)sender;
                p.Hide();
                p.Finish();
            }
            catch { }

            int ev = (int)e.an_int;
            switch (ev)
            {
                case 1:

                    // Clears the remembered project folder before the new-project form opens.
                    PE_folders.Folder_MyPenmap = "";


                    bool assume_existing = false;
                    // Unlike DoLogoPicker, only the Normal start mode counts as not existing here,
                    // so a CommandLine start also assumes an existing project.
                    if (startMode != StartUp.StartMode.Normal)
                    {
                        assume_existing = true;
                    }

                    Form_NewProject f2 = new Form_NewProject(pm_interface, "", assume_existing);

                    if (penmapcore.net.global.Show_Dialog(f2) == DialogResult.OK)
                    {
                        // The project path is the chosen target folder, a backslash and the
                        // project name. Example: folder C:\Surveys with name Site1 gives
                        // C:\Surveys\Site1.
                        pm_interface.NewProject(((Form_NewProject)f2).targetfolder + @"\" + ((Form_NewProject)f2).projname, ((Form_NewProject)f2).comments, ((Form_NewProject)f2).tags, ((Form_NewProject)f2).ti);
                    }


                    Focus();
                    break;

                case 2: 

                  string new5 = "";
                  // loadsurvey passes back, through new5, the name it worked with. Only result 2
                  // leads to a repair of that survey; results 0 and 1 need no further action.
                  switch (pm_interface.loadsurvey(false, ref new5))
                    {

                        case 0: 
                            break;


                        case 1:
                            break;


                        case 2:

                            RepairSub(false, new5);

                            break;

                    }
                    break;

                case 3:

                    pm_interface.respond_menu_about();

                    break;

                case 4:

                    // Exit is refused while the instrument code reports a running job. Otherwise
                    // the 3 s exit timer starts, or the program hibernates.
                    if (pm_interface.ESCODE_SomethingIsRunning())
                    {
                        MessageBox.Show(AATools.GetTrText("_messx230"));
                    }
                    else
                    {
                        StartPrimaryExitTimer();
                    }
                    break;

                case 5:
                    // With an empty recent list the form is not opened and an error text is shown
                    // instead.
                    if (penmapcore.net.global.recentlist.Count > 0)
                    {
                        Form_RecentSurveys f3 = new Form_RecentSurveys();


                        if (penmapcore.net.global.Show_Dialog(f3) == DialogResult.OK)
                        {

                            // The selection is bounds-checked against the recent list, so a
                            // negative value, or one past the end, loads nothing.
                            if (((Form_RecentSurveys)f3).selection >= 0 && ((Form_RecentSurveys)f3).selection < penmapcore.net.global.recentlist.Count)
                            {
                                string fn = penmapcore.net.global.recentlist[((Form_RecentSurveys)f3).selection];
                                // The survey's own directory becomes the current project folder
                                // before it is loaded.
                                string folder = penmapcore.net.SafePath.GetDirectoryName(fn);
                                PE_folders.Folder_MyPenmap = folder;

                                // As Load Project: a changed survey is offered to be saved first,
                                // and one whose recording holds more than its save is repaired.
                                if (pm_interface.loadsurvey(false, ref fn) == 2) RepairSub(false, fn);
                            }

                            Focus();
                        }
                    }
                    else
                    {
                        MessageBox.Show(AATools.GetTrText("_err008"));

                    }
                    break;

                // Runs the exit sequence at once, without the timer delay and without the inhibit
                // or auto-save memory that StartPrimaryExitTimer sets up.
                case 6: ExitRequested2(); break;
            }

            penmapcore.net.global.AutoSaveInhibit_CounterChange("", false, 6);
        }



        /// <summary>
        /// Lets ExitRequested2 re-enter itself on the UI thread when called from another thread.
        /// </summary>
        private delegate void ExitRequestedCallback();

        /// <summary>
        /// Shuts the program down. It shows the exit panel, asks about unsaved changes, saves if
        /// asked, closes the instruments and then kills the process. If closing fails or is
        /// declined, it restores the window to working order instead.
        /// </summary>
        private void ExitRequested2()
        {
            // Window controls may only be touched on the thread that owns them, so a call from
            // another thread is marshalled through Invoke and runs this same method there.
            if (InvokeRequired)
            {
                ExitRequestedCallback d = new ExitRequestedCallback(ExitRequested2);
                this.Invoke(d);
            }
            else
            {
                // Brings the exit panel to the front and paints it at once, so it is visible
                // before the long shutdown steps below.
                panel_exit.Show();
                panel_exit.BringToFront();
                panel_exit.Refresh();
                try
                {
                    // Stops status updates during shutdown. A failure to stop them is reported,
                    // but shutdown goes on.
                    statustimer.Enabled = false;
                }
                catch (System.Exception exce)
                {
                    MessageBox.Show(AATools.GetTrText("_messBx055") + " " + AATools.GetTrText("_gl_Exception") + " " + exce.Message);
                }

                string error = "";
                string forJohann = "";
 
                // Set by CloseDown together with error; when true, a second explanatory message
                // follows the error text.
                bool enigma = false;
                bool OK_failed_to_close = false;


                if (global.modified)
                {
                    // Warn use he has modified stuff and could lose it.


                    DialogResult ask = DialogResult.Retry;

                    try
                    {

                        forJohann = AATools.GetTrText("_messx35");

                        if (penmapcore.net.global.lastfilename != null && penmapcore.net.global.lastfilename.Length > 0)
                        {
                            forJohann = AATools.GetTrText("_messx35");
                            // When a survey file name is known, the dialog's second text becomes
                            // that name as formatted by PDTfilename, replacing the translated
                            // text.
                            forJohann = pm_interface.PDTfilename(penmapcore.net.global.lastfilename);
                        }


                        form_Exitbox exb = new form_Exitbox();

                        exb.SetMessage(AATools.GetTrText("_messx35"), forJohann, global.modified);

                        pm_interface.Sound(oursounds.JOBS_ARE_DONE);

                        ask = penmapcore.net.global.Show_Dialog(exb);
                        exb.Dispose();
                        exb = null;

                        Focus();

                    }
                    catch
                    {
                    }


                    // Cancel aborts the exit. Retry saves, processes waiting instruments and
                    // closes down. Any other result also aborts the exit and restores the
                    // auto-save setting remembered in StartPrimaryExitTimer.
                    switch (ask)
                    {
                        case DialogResult.Cancel:
                            // exit was aborted
                            OK_failed_to_close = true;
                            // Clears the total station's resection index when a unit is attached.
                            if (pm_interface.TSunit != null)
                            {
                                pm_interface.TSunit.ResectionIndex = -1;
                            }
                            break;
                        case DialogResult.Retry:
                            // save 

                            pm_interface.savesurvey(true, penmapcore.net.global.SilentExit);
                            if (pm_interface.TSunit != null)
                            {
                                pm_interface.TSunit.ResectionIndex = -1;
                            }

                            pm_interface.ProcessWaitingInstruments();
                            // CloseDown returns true on success; its result is inverted into the
                            // failure flag, and it may fill error and enigma.
                            OK_failed_to_close = !pm_interface.CloseDown(ref error, ref enigma);
                            break;

                        default:

                            OK_failed_to_close = true;
                            pm_interface.AutoSave = memAutoSaveEnabled;
                            break;
                    }

                }
                else
                {
                    // With no unsaved changes there is nothing to ask, so instruments are
                    // processed and closed straight away.
                    pm_interface.ProcessWaitingInstruments();
                    OK_failed_to_close = !pm_interface.CloseDown(ref error, ref enigma);

                }


                // An empty string means CloseDown reported no problem.
                if (error != "")
                {
                    MessageBox.Show(error);
                    if (enigma)
                    {
                        MessageBox.Show(AATools.GetTrText("_messBx056"));
                    }
                }


                // On failure the exit panel is removed, status updates resume and the inhibit is
                // lowered again, so normal work can go on.
                if (OK_failed_to_close)
                {
                    // don't unlock!
                    panel_exit.SendToBack();
                    panel_exit.Hide();
                    MessageBox.Show(AATools.GetTrText("_messBx057"));
                    statustimer.Enabled = true;
                    global.AutoSaveInhibit_CounterChange("Shutdown", false, 600);
                }
                else
                {
                    
                    // Clears surplus data and old files and signals a launchpad reload before the
                    // process ends.
                    pm_interface.ClearSurplus("");

                    pm_interface.CleanupOldFiles();

                    primitives.diagnostic("ExitRequested2: LaunchpadReload");

                    pm_interface.SendGeneralSignal(this, GeneralSignal.LaunchpadReload);

                    // Process.Kill ends the process at once, so no form-closing handlers run after
                    // this point.
                    System.Diagnostics.Process id = System.Diagnostics.Process.GetCurrentProcess();
                    id.Kill();
                }

            }

        }



        /// <summary>
        /// Begins a delayed exit, or hibernates instead when HibernateOnExit is set. It remembers
        /// the auto-save setting, raises the auto-save inhibit, shows a wait cursor and starts a
        /// one-shot 3000 ms timer whose tick runs the exit.
        /// </summary>
        private void StartPrimaryExitTimer()
        {
            System.Diagnostics.Trace.WriteLine("StartPrimaryExitTimer: HibernateOnExit=" + global.HibernateOnExit);
            if (global.HibernateOnExit)
            {
                DoHibernatePenmap();
                return;
            }
            // Stored so ExitRequested2 can restore auto-save if the user declines the exit.
            memAutoSaveEnabled = global.allowautosave;
            global.AutoSaveInhibit_CounterChange("", true, 5);
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            Timer t = new Timer();
            // The timer is disabled while its interval and handler are set, and enabled only once
            // both are ready.
            t.Enabled = false;
            t.Interval = 3000;
            t.Tick += new EventHandler(tt_Tick);
            t.Enabled = true;
        }


        /// <summary>
        /// One-shot handler for the exit timer. It stops, unhooks and disposes its own timer so it
        /// can fire only once, restores the cursor, and then requests the exit. Each step is
        /// guarded on its own, so one failure does not skip the rest.
        /// </summary>
        private void tt_Tick(object sender, System.EventArgs e)
        {

            Timer t = null;


            try
            {
                t = (Timer)sender;
            }
            catch { }

            try
            {
                t.Enabled = false;
            }
            catch { }

            try
            {
                t.Tick -= tt_Tick;
            }
            catch { }

            try
            {

                t.Dispose();
            }
            catch { }
            try { Cursor.Current = Cursors.Default; }
            catch { }


            try
            {
                ExitRequested();
            }
            catch (System.Exception)
            {
            }


        }


        /// <summary>
        /// Undo goes to the open modal toolbox when it keeps its own undo history. In that case the
        /// global undo is not used, even when the toolbox has nothing to undo. Only without such a
        /// toolbox does the instrument-level undo run.
        /// </summary>
        private void UR_UNDO_Click(object sender, System.EventArgs e)
        {
            bool newmethod = false;
            Transient_Kill(TransientKillSource.general);
            if(pm_interface.MBmodal != null)
            {
                if(pm_interface.MBmodal.HasUndoRedo)
                {
                    newmethod = true;
                    if (pm_interface.MBmodal.UndoAvailable)
                    {
                        pm_interface.MBmodal.ExecUndo();
                    }
                }
            }
            if (!newmethod)
            {
                pm_interface.ESCODE_UndoRequested();
            }
        }

        /// <summary>
        /// Redo follows the same routing as undo: the modal toolbox's own history when it has one,
        /// otherwise the instrument-level redo.
        /// </summary>
        private void UR_REDO_Click(object sender, System.EventArgs e)
        {
            bool newmethod = false;
            Transient_Kill(TransientKillSource.general);

            if (pm_interface.MBmodal != null)
            {
                if (pm_interface.MBmodal.HasUndoRedo)
                {
                    newmethod = true;
                    if (pm_interface.MBmodal.RedoAvailable)
                    {
                        pm_interface.MBmodal.ExecRedo();
                    }
                }
            }
            if (!newmethod)
            {
                pm_interface.ESCODE_RedoRequested();
            }

        }


        /// <summary>
        /// Starts averaging epochs in the given mode when a GNSS unit is attached. Without one it
        /// does nothing.
        /// </summary>
        public void StartEpochCollection(CollectionMode mode)
        {
            if (pm_interface.gpsunit != null)
            {
                pm_interface.gpsunit.StartAveraging(mode);
            }
        }

        /// <summary>
        /// Marks collection idle by setting the count to -1, stops averaging, resets the main-bar
        /// process buttons and redraws only the overlays.
        /// </summary>
        public void StopEpochCollection()
        {
            penmapcore.net.global.gpscoll_count = -1;
            if (pm_interface.gpsunit != null) { pm_interface.gpsunit.StopAveraging("StopEpochCollection"); }

            SetMB_Process(false, false, false);

            pm_interface.RedrawMap(RedrawMapMode.overlays, 35);

        }

        /// <summary>
        /// Sets the count to 0 before starting, so the GPS button's next press, seeing a count of 0
        /// or more, stops continuous collection instead of starting it again. The track latch is
        /// switched on even when no GNSS unit is attached.
        /// </summary>
        public void StartGPSContinuous(ContinuousMode mode)
        {
            penmapcore.net.global.gpscoll_count = 0;

            SetMainLatch(M_buttonbarfunc.GPS_TRACK, true);

            if (pm_interface.gpsunit != null)
            {
                pm_interface.gpsunit.StartContinuous(mode);
            }
        }

        /// <summary>
        /// Sets the count back to -1 so the next GPS press starts collection again, and releases
        /// the track latch.
        /// </summary>
        public void StopGPSContinuous()
        {
            penmapcore.net.global.gpscoll_count = -1;
            if (pm_interface.gpsunit != null) { pm_interface.gpsunit.StopContinuous(); }

            SetMainLatch(M_buttonbarfunc.GPS_TRACK, false);
        }

        /// <summary>
        /// Acts on a GPS button press according to the collection mode. Mode 1 starts epoch
        /// collection, modes 2 to 4 toggle continuous collection, and mode 5 starts tape averaging.
        /// Any other mode checks the current position and accepts it. With no receiver present, any
        /// mode just turns GPS on.
        /// </summary>
        public void ReactGPSButton(object sender)
        {
            int mode = penmapcore.net.global.gpscoll_mode;

            switch (penmapcore.net.global.mainButtonMode)
            {

                // In these three modes any mode of 2 or higher becomes 0, which falls to the
                // default branch and accepts the current position instead of collecting.
                case MainButtonMode.Observeonly:
                case MainButtonMode.Pathtracing:
                case MainButtonMode.Pathclosing:
                    if (mode >= 2)
                    {
                        mode = 0;
                    }
                    break;
            }


            // Folds every negative satellite count into -1, so the "GPS not present" case below
            // catches them all.
            if (satcount < 0)
            {
                satcount = -1;
            }

            switch (mode)
            {

                case 1:


                    switch (satcount)
                    {
                        case -1: // GPS not present

                             if (pm_interface.gpsunit != null) { pm_interface.gpsunit.ShowOnMap = true; }
                            TURN_GPS_ON(false);
                            return;
                     
                            


                        default:


                            // Starts epoch collection only when idle; a press while collecting is
                            // ignored here.
                            if (penmapcore.net.global.gpscoll_count < 0)
                            {
                                StartEpochCollection(CollectionMode.UseColl);
                            }
                            break;

                    }
                    break;

                case 2:
                    switch (satcount)
                    {
                        case -1: // GPS not present

                            TURN_GPS_ON(false);
                            return;
                           

                        default:

                            // Toggles on the shared count: -1 starts continuous collection, and 0
                            // or more stops it. Modes 3 and 4 below work the same way with Track
                            // and UseColl.
                            if (penmapcore.net.global.gpscoll_count < 0)
                            {


                                StartGPSContinuous(ContinuousMode.Contin);
                            }
                            else
                            {
                                StopGPSContinuous();
                            }


                            break;
                    }
                    break;

                case 3:
                    switch (satcount)
                    {
                        case -1: // GPS not present

                            TURN_GPS_ON(false);
                            return;
                           

                        default:

                            if (penmapcore.net.global.gpscoll_count < 0)
                            {

                                StartGPSContinuous(ContinuousMode.Track);
                            }
                            else
                            {
                                StopGPSContinuous();
                            }


                            break;
                    }

                    break;

                case 4:

                    switch (satcount)
                    {
                        case -1: // GPS not present

                            TURN_GPS_ON(false);
                            return;
                            

                        default:


                            if (penmapcore.net.global.gpscoll_count < 0)
                            {
                                StartGPSContinuous(ContinuousMode.UseColl);
                            }
                            else
                            {
                                StopGPSContinuous();
                            }

                            break;

                    }
                    break;

                case 5:
                    switch (satcount)
                    {
                        case -1: // GPS not present

                            if (pm_interface.gpsunit != null) { pm_interface.gpsunit.ShowOnMap = true; }
                            TURN_GPS_ON(false);
                            return;
                            

                        default:

                            if (penmapcore.net.global.gpscoll_count < 0)
                            {
                                StartEpochCollection(CollectionMode.TapeAvg);
                            }
                            break;
                    }
                    break;

                default: // weird value


                    // A present receiver with 0 to 3 satellites gets a warning message and no fix
                    // is taken; 4 or more go on to the checks below.
                    switch (satcount)
                    {
                        case -1: // GPS not present

                            TURN_GPS_ON(false);
                            return;


                        case 0:
                        case 1:
                        case 2:
                        case 3:

                            SimpleMessBox(sender, AATools.GetTrText("_messx4"), AATools.GetTrText("_messx5"));
                            return;

                    }


                    // When the RTCM online transformation is enabled but has no initialised data,
                    // the user is asked what to do. Answer 0 switches it off in the settings, the
                    // transformation and the GNSS unit; answer 1 abandons the press.
                    if (pm_interface.st.UseRTCMOnlineTrafo)
                    {

                        if (pm_interface.rtcmOnlineTransformation == null || (pm_interface.rtcmOnlineTransformation != null && !pm_interface.rtcmOnlineTransformation.Initialised))
                        {

                            int res1 = pm_interface.messx_2Choice(sender, AATools.GetTrText("Picker_Feature.but_disable"), AATools.GetTrText("_PleaseWait"), AATools.GetTrText("_RTCM_OT"), AATools.GetTrText("_RTCM_nodata"), "#AS_BAD");

                            switch (res1)
                            {
                                case 0:
                                    pm_interface.st.UseRTCMOnlineTrafo = false;
                                    if (pm_interface.rtcmOnlineTransformation != null)
                                    {
                                        pm_interface.rtcmOnlineTransformation.UseRTCMOnlineTrafo = false;
                                    }
                                    if (pm_interface.gpsunit != null)
                                    {
                                        pm_interface.gpsunit.RTCMOnlineTransformationEnabled = false;
                                    }
                                    break;
                                case 1:
                                    return;
                            }
                        }
                    }


                    PosAcceptability posacceptable = PosAcceptability.Yes;


                    // Path closing skips the position checks and always takes the graphic accept
                    // path.
                    if (penmapcore.net.global.mainButtonMode == MainButtonMode.Pathclosing)
                    {
                        posacceptable = PosAcceptability.Graphic;
                    } 
                    else
                    {
                        posacceptable = pm_interface.ReturnAcceptabilityOfPosition();
                    }



                    gpsnode stakenode = pm_interface.ReturnCurrentGPSnode();


                    switch (posacceptable)
                    {

                        // These results leave silently; Dubious and No also sound the error tone.
                        case PosAcceptability.GpsCollecting:
                        case PosAcceptability.OldPoint:
                        case PosAcceptability.PointExistsAlready:
                        case PosAcceptability.PointIsInSnails:
                        case PosAcceptability.GraphicPlusShell:

                            return;


                        case PosAcceptability.Dubious:
                        case PosAcceptability.No:

                            pm_interface.Sound(oursounds.Error);

                            return;

                        case PosAcceptability.BadRMS:
                        case PosAcceptability.TiltTooBig:
                        case PosAcceptability.TiltAndRMSTooBig:

                            // Reads the sensor value now, so that the same reading is passed to
                            // the accept call if the user accepts below.
                            double o1 = pm_interface.SensorGetValue();


                            string tiltmess = "";

                            string combomess = "";

                            string rmsscan = "";
                            string rmstol = "";
                            string tiltscan = "";
                            string tilttol = "";


                            double tilt;

                            switch (posacceptable)
                            {
                                case PosAcceptability.BadRMS:

                                    primitives.DisplayDistance(stakenode.grec.rms2D, out rmsscan, penmapcore.net.global.distanceunit);
                                    primitives.DisplayDistance(penmapcore.net.global.gpsmaxrms_green, out rmstol, penmapcore.net.global.distanceunit);
                                    combomess = "RMS: " + rmsscan + " > " + rmstol + " " + primitives.getunitsShort(penmapcore.net.global.distanceunit);

                                    break;

                                case PosAcceptability.TiltTooBig:

                                    // Tilt is the length of the X and Y tilt vector. Example:
                                    // TiltX 0.03 and TiltY 0.04 give sqrt(0.0009 + 0.0016) = 0.05.
                                    tilt = Math.Sqrt(stakenode.grec.TiltX * stakenode.grec.TiltX + stakenode.grec.TiltY * stakenode.grec.TiltY);
                                    primitives.DisplayDistance(tilt, out tiltscan, penmapcore.net.global.distanceunit);
                                    primitives.DisplayDistance(penmapcore.net.global.gpscoll_tiltTolerance, out tilttol, penmapcore.net.global.distanceunit);
                                    combomess = "Tilt: " + tiltscan + " > " + tilttol + " " + primitives.getunitsShort(penmapcore.net.global.distanceunit);
                                    break;

                                case PosAcceptability.TiltAndRMSTooBig:

                                    primitives.DisplayDistance(stakenode.grec.rms2D, out rmsscan, penmapcore.net.global.distanceunit);
                                    primitives.DisplayDistance(penmapcore.net.global.gpsmaxrms_green, out rmstol, penmapcore.net.global.distanceunit);
                                    combomess = "RMS: " + rmsscan + " > " + rmstol + " " + primitives.getunitsShort(penmapcore.net.global.distanceunit);

                                    tilt = Math.Sqrt(stakenode.grec.TiltX * stakenode.grec.TiltX + stakenode.grec.TiltY * stakenode.grec.TiltY);
                                    primitives.DisplayDistance(tilt, out tiltscan, penmapcore.net.global.distanceunit);
                                    primitives.DisplayDistance(penmapcore.net.global.gpscoll_tiltTolerance, out tilttol, penmapcore.net.global.distanceunit);
                                    tiltmess = "Tilt: " + tiltscan + " > " + tilttol + " " + primitives.getunitsShort(penmapcore.net.global.distanceunit);


                                    break;
                            }

                            // The first line holds the RMS or tilt text; the second line is filled
                            // only in the combined case and is otherwise left empty after the
                            // newline.
                            combomess = combomess + "\n" + tiltmess;

                            // Answer 0 accepts the node with the global sensor settings and the
                            // reading taken above. Answer 1 breaks out without an accept call, and
                            // any other answer returns.
                            switch (pm_interface.messx_2Choice(sender, AATools.GetTrText("_messx22"), AATools.GetTrText("_messx23"), AATools.GetTrText("_messx24"), combomess, "#AS_BAD"))
                            {


                                case 1: // no sensor restrictions

                                    break;
                                default: // yes

                                    return;
                                case 0: // sensor restrictions apply

                                    pm_interface.GPS_Respond_AcceptClick(stakenode, penmapcore.net.global.Sensor_Use, penmapcore.net.global.Sensor_Add, penmapcore.net.global.Sensor_UseRef, penmapcore.net.global.Sensor_RefLevel, o1);
                                    return;


                            }

                            break;



                        case PosAcceptability.Graphic:

                            // The graphic accept uses the overload without a node or sensor
                            // arguments.
                            pm_interface.GPS_Respond_AcceptClick();

                            break;

                        default:

                            return;
                    }


                    break;
            }
        }







        /// <summary>
        /// Finds the first home-bar entry that is either map show or map scale and swaps its
        /// function for the other one. Example: MAP_SHOW at index 3 becomes MAP_SCALE at index 3.
        /// Only the first match is changed, because both cases return.
        /// </summary>
        private void MAPSCALC_RightClick(object sender, System.EventArgs e)
        {
            Transient_Kill(TransientKillSource.general);
            for (int i = 0; i < MainHome.Count; i++)
            {
                MainButtonContent item = MainHome[i];
                switch (item.Function)
                {
                    case M_buttonbarfunc.MAP_SHOW:

                        MAPSCALC_UpdateButton(M_buttonbarfunc.MAP_SHOW, M_buttonbarfunc.MAP_SCALE, i);
                        return;

                    case M_buttonbarfunc.MAP_SCALE:

                        MAPSCALC_UpdateButton(M_buttonbarfunc.MAP_SCALE, M_buttonbarfunc.MAP_SHOW, i);

                        return;
                }
            }
        }

        /// <summary>
        /// Looks up the on-screen button that still carries the old function. If none is shown, the
        /// button is left unchanged.
        /// </summary>
        private void MAPSCALC_UpdateButton(M_buttonbarfunc oldfunc, M_buttonbarfunc newfunc, int foundat)
        {
            List<M_buttonbarfunc> tag = new List<M_buttonbarfunc>(1);
            tag.Add(oldfunc);
            GalsaNor.DALNEDOR_RectButton butt = FindMainButton(tag);
            if (butt != null)
            {
                ChangeMainButton(butt, newfunc, foundat);
            }
        }



        /// <summary>
        /// Reworks the stake-out buttons, but only in the Verify and WarpToTarget stages. N1 gets
        /// stake entry 11 or entry 1, depending on whether the verify button should be offered. N4
        /// always gets entry 1 and N5 always gets entry 11.
        /// </summary>
        private void STAKEPOINT_ContextMenu(object sender, System.EventArgs e)
        {

            if (pm_interface.StakeObject != null)
            {
                switch (pm_interface.StakeObject.Stakestage)
                {
                    case StakeOutStage.Verify:

                    case StakeOutStage.WarpToTarget:
                        break;
                    default: return;
                }

                // A new 5 pt font is created only when the size differs, so repeated clicks do not
                // replace the font each time.
                if (MB_N1.Font.Size != 5.0f)
                {
                    MB_N1.Font = new Font("Tahoma", 5.0f, FontStyle.Regular);
                }

                ((ROOT_Button)(MB_N1)).ContentAlign = HorizontalAlignment.Center;



                if (pm_interface.StakeObject.PresentVerifyButton)
                {
                    MB_N1.Text = GetTextFromMButtonType(MainStake[11].Function);
                    ((ROOT_Button)(MB_N1)).SetImageAndFunction(MainStake[11].BitMap, (int)MainStake[11].Function);
                }
                else
                {
                    MB_N1.Text = GetTextFromMButtonType(MainStake[1].Function);
                    ((ROOT_Button)(MB_N1)).SetImageAndFunction(MainStake[1].BitMap, (int)MainStake[1].Function);
                }



                ((ROOT_Button)(MB_N4)).ContentAlign = HorizontalAlignment.Center;
                MB_N4.Text = GetTextFromMButtonType(MainStake[1].Function);
                ((ROOT_Button)(MB_N4)).SetImageAndFunction(MainStake[1].BitMap, (int)MainStake[1].Function);


                ((ROOT_Button)(MB_N5)).ContentAlign = HorizontalAlignment.Center;
                MB_N5.Text = GetTextFromMButtonType(MainStake[11].Function);
                ((ROOT_Button)(MB_N5)).SetImageAndFunction(MainStake[11].BitMap, (int)MainStake[11].Function);



            }



        }



        /// <summary>
        /// Opens snap-to-polypath only when GPS is idle and the main bar is in Normal mode. Grab
        /// handling is suspended first.
        /// </summary>
        void SNAP_RightClick(object sender, System.EventArgs e)
        {
            Transient_Kill(TransientKillSource.general);




            if (pm_interface.GPSnotbusy)
            {
                if (penmapcore.net.global.mainButtonMode == MainButtonMode.Normal)
                {
                    In_GrabSuspend = true;
                    pm_interface.respond_menu_snaptopolypath();
                }

            }
        }


        /// <summary>
        /// Switches extend mode on for the feature-extend button and off for the feature-select
        /// button. The sender is either the button itself or a context-menu intercept whose
        /// SourceControl is the button. Functions other than these two change nothing.
        /// </summary>
        void EXTEND_RightClick(object sender, System.EventArgs e)
        {
            Transient_Kill(TransientKillSource.general);
            try
            {
                DALNEDOR_RectButton temp = null;


                try
                {
                    temp = (DALNEDOR_RectButton)sender;
                }
                catch
                {
                    SOL_contextMenuIntercept sci = (SOL_contextMenuIntercept)sender;
                    temp = (DALNEDOR_RectButton)sci.SourceControl;
                }
                switch (temp.ButtonFunction)
                {
                    case (int)T_buttonbarfunc.FEATURE_EXTEND:

                        SetExtendMode(true);

                        break;

                    case (int)T_buttonbarfunc.FEATURE_SELECT:

                        SetExtendMode(false);

                        break;
                }

            }
            catch
            {

                try
                {
                    DALNEDOR_RectButton temp2 = (DALNEDOR_RectButton)sender;
                    switch (temp2.ButtonFunction)
                    {
                        case (int)T_buttonbarfunc.FEATURE_EXTEND:
                            SetExtendMode(true);
                            break;

                        case (int)T_buttonbarfunc.FEATURE_SELECT:
                            SetExtendMode(false);
                            break;
                    }

                }
                catch { };
            }

        }

        /// <summary>
        /// Acts only while the modal toolbox is a symbol adjustment. The height and width entries
        /// show the typed value in a message box, and the rotation entry applies the entered angle.
        /// </summary>
        private void SYMADJUST_RightClick(object sender, System.EventArgs e)
        {
            if (pm_interface.MBmodal!=null)
            {
                if (pm_interface.MBmodal.Category == toolboxcategory.ADJUSTMENTS && pm_interface.MBmodal.Toolboxtype==toolboxtypes.SYMADJUST)
                {
                    // Yes we are modal and we are a symadjust


                    ROOT_Button tb=null;
                    try
                    {
                        tb = (ROOT_Button)sender;
                        if (tb != null)
                        {


                            MBmodal_SymAdjust symo = (MBmodal_SymAdjust)pm_interface.MBmodal;

                            switch (tb.ButtonFunction)
                            {
                                case (int)M_buttonbarfunc.scaleHi: // scale H

                                    form_keypad7 f3 = new form_keypad7("Height scale", "", Keypadtype.ADJUST_FACTOR, false);
                                    if (penmapcore.net.global.Show_Dialog(f3) == DialogResult.OK)
                                    {
                                        MessageBox.Show(f3.outputstring);


                                    }
                                    break;

                                case (int)M_buttonbarfunc.ScaleWide: // scale W

                                    form_keypad7 f4 = new form_keypad7("Width scale", "", Keypadtype.ADJUST_FACTOR, false);
                                    if (penmapcore.net.global.Show_Dialog(f4) == DialogResult.OK)
                                    {
                                        MessageBox.Show(f4.outputstring);

                                    }
                                    break;

                                case (int)M_buttonbarfunc.ElipseRot: // scale rot

                                    double current = 0d;
                                    string blank = "";
                                    // The rotation keypad starts from 0, formatted in the current
                                    // angle unit. The result is read back in degrees, whatever
                                    // unit was shown.
                                    primitives.DisplayAngle(current, ref blank, penmapcore.net.global.angleunit);
                                    form_keypad7angle f2 = new form_keypad7angle("Rotation", blank, penmapcore.net.global.angleunit, true);

                                    if (penmapcore.net.global.Show_Dialog(f2) == DialogResult.OK)
                                    {
                                        current = f2.outputindegrees;

                                        symo.UpdateRotation(f2.outputindegrees);
                                    }

                                    break;

                            }
                        }
                    }
                    catch
                    {
                    }


                }

            }

            return;



        }

        /// <summary>
        /// Opens the polar method picker only when GPS is idle; otherwise the click just clears
        /// transient state.
        /// </summary>
        private void POLAR_RightClick(object sender, System.EventArgs e)
        {
            Transient_Kill(TransientKillSource.general);
            if (pm_interface.GPSnotbusy)
            {      
                DoPolarMethodPicker(this);            
            }
        }

        /// <summary>
        /// Opens the GNSS method picker only when GPS is idle.
        /// </summary>
        private void GPS_RightClick(object sender, System.EventArgs e)
        {
           
            Transient_Kill(TransientKillSource.general);
            if (pm_interface.GPSnotbusy)
            {
                DoGNSSMethodPicker(this);
            }
        }

        /// <summary>
        /// Opens the bilateration method picker only when GPS is idle.
        /// </summary>
        private void BILAT_RightClick(object sender, System.EventArgs e)
        {
            Transient_Kill(TransientKillSource.general);
            if (pm_interface.GPSnotbusy)
            {
                DoBilaterationMethodPicker(this);
            }
        }

    }
}
