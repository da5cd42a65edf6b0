/*
 * Drives the start-up flow of the main window: it offers a restore of a backed-up survey, then the
 * start-up picker with its choices of new, recent, direct recent, existing or repair, and it
 * rebuilds surveys from recordings when one is damaged. Each picker takes an autosave inhibit when
 * it is presented and gives it back in its event handler. Paths that end without an open survey
 * come back to the start-up picker through a short one-shot timer, so the current handler ends
 * first. Beside this the file answers requests for GNSS correction settings, draws the progress
 * button, loads and saves button-bar slots in the config, and zooms to a GIS node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Collections.Generic;
using Microsoft.WindowsCE.Forms;


using penmapcore.net;


namespace galnevex
{
    public partial class MainWindow : GalsaNor.AAForm 
    {

        /// <summary>
        /// Asks the user for GSM correction settings. Only when the dialog returns OK and the
        /// request carries a handler to reply to are the settings written into the request and
        /// passed back; on cancel the reply handler is never called.
        /// </summary>
        void pm_interface_GSMParameterWanted_Event(object sender, WantGSMParameterEventArgs e)
        {

            Form_GNSS_GSM dlog = new Form_GNSS_GSM(pm_interface, e);
            if ((@global.Show_Dialog(dlog) == DialogResult.OK) && (e.desthandler!=null))
            {
                // handle answer
                e.parameters.mode = gpscorrmode.GSM;
                // The dialog's settings are copied into the request's own GSM block, and the
                // top-level UseInternal flag then follows the GSM one, so the two always agree
                // after a reply.
                e.parameters.GSM.CopyFrom(dlog.GParams);
                e.parameters.UseInternal = e.parameters.GSM.UseInternal;
                e.desthandler(this, e);
            }
        }


        /// <summary>
        /// Replies at once with the mode set to SBAS and the request's other settings left as they
        /// came.
        /// </summary>
        void pm_interface_SBASParameterWanted_Event(object sender, WantSBASParameterEventArgs e)
        {
            // no user interface, because SBAS correction unit is local

            if (e.desthandler != null) 
            {
                e.parameters.mode = gpscorrmode.SBAS;
                e.desthandler(this, e);
            }
        }


        /// <summary>
        /// Asks for RTX correction settings. The dialog is told whether a GPS unit exists and is
        /// running.
        /// </summary>
        void pm_interface_RTXParameterWanted_Event(object sender, WantRTXParameterEventArgs e)
        {

            bool gpscorruptransmit = false;

            if ((@global.intface.gpsunit != null) && (@global.intface.gpsunit.Running))
            {
                // Stays false when there is no GPS unit or it is stopped; only a present, running
                // unit sets it.
                gpscorruptransmit = true;
            }

            Form_GNSS_RTX dlog = new Form_GNSS_RTX(pm_interface, e, gpscorruptransmit);
            if ((@global.Show_Dialog(dlog) == DialogResult.OK) && (e.desthandler!=null))
            {
                // handle answer
                e.parameters.mode = gpscorrmode.RTX;
                // A chained assignment: the dialog's RTX UseInternal value is stored both in the
                // request's RTX block and in the top-level flag.
                e.parameters.UseInternal = e.parameters.RTX.UseInternal = dlog.Params.RTX.UseInternal;
                e.desthandler(this, e);
            }
        }



        /// <summary>
        /// Shows the restore picker, whose choice comes back through RestoreStartPicker_Event;
        /// restore0 and restore1 are passed to the picker as its two entries.
        /// </summary>
        public void RestorePick(object sender, string restore0, string restore1)
        {
            {
                try
                {
                    // Taken here and released in both branches of RestoreStartPicker_Event, so
                    // autosave stays held while the user chooses.
                    global.AutoSaveInhibit_CounterChange("", true, 21);


                    Picker_RestoreStart picker = new Picker_RestoreStart(RestoreStartPicker_Event, ESCODE0.Bottom, MB_1.Top, restore0, restore1 );
                    picker.Present(CanvasPanel, (Control)sender);
                }
                catch { };

            }
            return;
        }

        /// <summary>
        /// Closes the restore picker, then acts on the choice: 1 or 2 restores the matching entry
        /// of backups; anything else goes on with the launcher's new or open, else to the normal
        /// start-up picker.
        /// </summary>
        private void RestoreStartPicker_Event(object sender, MultiPurposeEventArgs e)
        {
            // The picker is hidden and finished before acting on the choice; a sender that is not
            // a restore picker throws and is skipped, and the choice is still handled.
            try
            {
                Picker_RestoreStart sourcecall = (Picker_RestoreStart)sender;
                sourcecall.Hide();
                sourcecall.Finish();
            }            
            catch { };


            switch (e.an_int)
            {
                // Entry 1 reads backups[0] and entry 2 reads backups[1]. Each entry is split at
                // its bar: part 0 is the file loaded and part 1 is the survey name, which is kept
                // as lastfilename and used to find the recording.
                case 1:
                case 2:

                    List<string> backup0 = primitives.SplitLineTextAtBar(backups[e.an_int - 1]);
                    // The backup list is released once the chosen entry is split; nothing below
                    // reads it again.
                    backups.Clear();
                    backups = null;
                    // A survey whose recording holds more than its save is repaired from the
                    // recording, as the other opens do: the recording holds at least what the
                    // backup holds, and the repair saves it.
                    string rec = "";
                    // With an empty survey name no repair test is made and the backup is simply
                    // loaded. Only an OK answer from the test leads to the repair, which receives
                    // the recording name filled into rec.
                    if (backup0[1] != "" && pm_interface.TestIfRepairNeeded(backup0[1], ref rec, true) == DialogResult.OK)
                    {
                        // Points the project folder at the survey's folder first, so the repair's
                        // output names are built in the same folder.
                        PEFolders.PE_folders.Folder_MyPenmap = SafePath.GetDirectoryName(backup0[1]);
                        RepairSub(true, rec);
                    }
                    else
                    {
                        pm_interface.loadsurveynamedPDNorPDT(backup0[0], false);
                        @global.lastfilename = backup0[1];
                        // The restored survey is recorded under its own name, as a load records it.
                        if (backup0[1] != "") pm_interface.st.StartRecording(intaface.SurveySibling(backup0[1], ".rec"));
                        // Marked modified because the survey now holds backup content that has not
                        // been saved under its own name.
                        @global.modified = true;
                    }
                    Focus();
                    global.AutoSaveInhibit_CounterChange("", false, 20);
                    return;

                default:

                    // When the launcher asked for a new survey or an open, that request is carried
                    // out straight away instead of showing the start-up picker; choice 1 is new
                    // and choice 5 opens startOpenFile.
                    if (startMode == StartUp.StartMode.LaunchpadNew)
                        StartUpPicker_Event(this, new MultiPurposeEventArgs(true, 1));
                    else if (startMode == StartUp.StartMode.LaunchpadOpen)
                        StartUpPicker_Event(this, new MultiPurposeEventArgs(true, 5, startOpenFile));
                    else
                        StartUpPick(sender);
                    // Released after the next step has begun. On the StartUpPick path the start-up
                    // picker has already taken its own inhibit, so autosave is never left free
                    // between the two pickers.
                    global.AutoSaveInhibit_CounterChange("", false, 19);
                    return;

            }
        }

        /// <summary>
        /// Presents the start-up picker under the canvas; its choice arrives at
        /// StartUpPicker_Event, which gives back the "PickerStartup" inhibit taken here.
        /// </summary>
        public void StartUpPick(object sender)
        {
            {
                try
                {
                    @global.AutoSaveInhibit_CounterChange("PickerStartup", true, 18);

                    Picker_StartUp picker = new Picker_StartUp(StartUpPicker_Event, ESCODE0.Bottom, MB_1.Top);
                    // Mono's Controls.Add measures every child's anchor distances afresh from where
                    // it stands; a bar hidden while the window grew still stands at its design place
                    // (the picker may come after the growth), so the panel's layout is held over it.
                    CanvasPanel.SuspendLayout();
                    picker.Present(CanvasPanel, (Control)sender);
                    CanvasPanel.ResumeLayout();
                    return;
                }
                catch (Exception ex)
                {
                    // If presenting fails the message is shown and no picker appears.
                    MessageBox.Show(GalsaNor.AATools.GetTrText("_gl_Exception") + ex.Message);
                }
            }
            return;
        }






        /// <summary>
        /// Carries out a start-up choice coming from the picker, the launcher or the restore
        /// handler. The value e.an_int selects it: 0 exit, 1 new, 2 recent list, 3 existing, 4
        /// repair, 5 direct open of e.a_string. Any other value only resets the cursor and releases
        /// the inhibit.
        /// </summary>
        public void StartUpPicker_Event(object sender, MultiPurposeEventArgs e)
        {

          // Calls from another thread are sent to the UI thread and run there in full; an
          // exception during that call is swallowed.
          if (this.InvokeRequired)
          {
              StartUpPicker_Event_Callback pu = new StartUpPicker_Event_Callback(StartUpPicker_Event);
              try { this.Invoke(pu, new object[] { sender, e }); }
              catch { }


          }
          else
          {

            try
            {
                // Direct calls pass the window as sender, so the cast gives null and no picker is
                // hidden.
                Picker_StartUp sourcecall = sender as Picker_StartUp;
                if (sourcecall != null)
                {
                    sourcecall.Hide();
                    sourcecall.Finish();
                }
            }            
            catch { };



            switch (e.an_int)
            {
                case 0:
                    //exit
                    StartPrimaryExitTimer();

                    break;

                case 1:
                    {//new
                        // Diagnostic marks at the start and end let a launcher-started new project
                        // be traced.
                        primitives.LaunchpadDiagnostic("StartUpPicker_Event New Project");

                        FreshRestart = false;
                        Cursor.Current = Cursors.Default;
                        PEFolders.PE_folders.Folder_MyPenmap = "";
                        bool nostartup = false;
                        // Any start other than the default comes from the launcher, and the
                        // new-project dialog is told so through nostartup.
                        if (this.startMode != StartUp.StartMode.Default)
                        {

                            nostartup = true;
                        }



                        Form_NewProject projdial = new Form_NewProject(this.pm_interface, "", nostartup);
                        if (@global.Show_Dialog(projdial) == DialogResult.OK)
                        {


                            // The project path is the chosen folder and the project name joined
                            // with a backslash, for example folder "D:\Work" and name "Bridge"
                            // give "D:\Work\Bridge".
                            this.pm_interface.NewProject(projdial.targetfolder + "\\" + projdial.projname, projdial.comments, projdial.tags, projdial.ti);
                            Focus();


                        }
                        else
                        {
                            // Cancelling the new-project dialog returns to the start-up picker
                            // after the timer delay.
                            RePresentStartupPicker();
                        }

                        primitives.LaunchpadDiagnostic("StartUpPicker_Event New Project Done");


                    }
                    break;

                case 2:
                    {//Recents

                        // With an empty recent list the user only sees the message, and the picker
                        // is not shown again.
                        if (@global.recentlist.Count > 0)
                        {
                            Form_RecentSurveys projdial;
                            projdial = new Form_RecentSurveys();
                            if (@global.Show_Dialog(projdial) == DialogResult.OK)
                            {
                                // A selection outside the list opens nothing; only Focus runs.
                                if ((projdial.selection >= 0) && (projdial.selection < @global.recentlist.Count))
                                {
                                    string lastpdt = @global.recentlist[projdial.selection];
                                    string last_Project_Folder = SafePath.GetDirectoryName(lastpdt);
                                    PEFolders.PE_folders.Folder_MyPenmap = last_Project_Folder;


                                    string repairzfilename = "";
                                    // The project folder is set to the survey's folder before the
                                    // test, so any repair writes beside the survey. Yes and Cancel
                                    // open the file, No returns to the picker, and OK repairs from
                                    // the recording named in repairzfilename. Any other result
                                    // does nothing.
                                    DialogResult check = pm_interface.TestIfRepairNeeded(lastpdt, ref repairzfilename, false);
                                    switch (check)
                                    {
                                        case DialogResult.Yes:      // PDT is fine
                                        case DialogResult.Cancel:   // PDT is fine but recording is damaged

                                            // Both PDT and REC are fine, OPEN IT
                                            pm_interface.loadsurveynamedPDNorPDT(lastpdt, false);
                                            break;

                                        case DialogResult.No:
                                            // Try again using FileSelector       
                                            RePresentStartupPicker(); 

                                            break;

                                        case DialogResult.OK:   // recording could not be used ie VERSION STONEWALL
                                            RepairSub(true, repairzfilename);
                                            break;


                                    }
                                }
                                Focus();
                            }
                            else
                            {
                                RePresentStartupPicker();
                            }
                        }
                        else
                        {
                            MessageBox.Show(GalsaNor.AATools.GetTrText("_err008"));
                        }

                    }
                    break;

                // Same handling as the recent list, except that the path comes straight from
                // e.a_string with no dialog and no range check; the spinner is stopped after each
                // outcome.
                case 5:
                    {//RECENTDIRECT
                        FreshRestart = false;

                        string lastpdt = e.a_string;
                        string last_Project_Folder = SafePath.GetDirectoryName(lastpdt);
                        PEFolders.PE_folders.Folder_MyPenmap = last_Project_Folder;
                        string repairzfilename = "";
                        DialogResult check = pm_interface.TestIfRepairNeeded(lastpdt, ref repairzfilename, false);
                        switch (check)
                        {
                            case DialogResult.Yes:      // PDT is fine and Recording is fine
                            case DialogResult.Cancel:   // PDT is fine but Recording is damaged

                                // Both PDT and REC are fine, OPEN IT
                                pm_interface.loadsurveynamedPDNorPDT(lastpdt, false);
                                break;

                            case DialogResult.No:
                                // Try again using FileSelector                                
                                RePresentStartupPicker(); 
                                break;


                            case DialogResult.OK:   // recording could not be used ie VERSION STONEWALL                                
                                RepairSub(true, repairzfilename);
                                break;


                        }

                        DalroRo.PM_SpinnerBox.Stop();
                        Focus();
                    }
                    break;

                // loadsurvey returning 0 goes back to the picker, and 2 repairs from the recording
                // whose name it fills into dummy; any other result is left as it stands.
                case 3:
                    {//existing
                        string dummy = "";
                        switch (pm_interface.loadsurvey(false, ref dummy))
                        {
                            case 0:
                                RePresentStartupPicker();
                                break;

                            case 2:
                                RepairSub(true, dummy);
                                break;

                        }




                    }
                    break;
                case 4:
                    { //REPAIR
                        // An empty name makes RepairSub ask for a folder and list its recordings.
                        RepairSub( true, "");                        
                    }
                    break;

            }
            // Reached after every choice, including the ones that re-present the picker; that
            // picker is shown only after the timer, so this release comes before the new picker's
            // own hold.
            Cursor.Current = Cursors.Default;

            global.AutoSaveInhibit_CounterChange("PickerStartup", false, 17);

          }
        }




        /// <summary>
        /// Rebuilds a survey from a recording. A name of an existing file repairs that one
        /// recording, reloads the result and removes the _bak.pdt beside it. An empty or missing
        /// name asks for a folder and lets the user choose among the recordings found there. When
        /// fromstartup is set, each failed path returns to the start-up picker; every call in this
        /// file passes true.
        /// </summary>
        void RepairSub( bool fromstartup, string repairname)
        {
            bool recorddamaged = false;
            if ((repairname != "") && File.Exists(repairname))
            {
                recorddamaged = true;
            }


            if (recorddamaged) // if single record needed
            {
                recordinginfo ri = new recordinginfo(repairname);
                // The card is flagged when the recording name ends in "_bak.rec", compared without
                // regard to case.
                librarycard lc = new librarycard(repairname, ri, repairname.ToLower().EndsWith("_bak.rec"));




                // These two names appear only in the failure message. For "D:\s\Road.rec" with the
                // project folder "D:\s" they are "D:\s\Road_bak.pdt" and "D:\s\Road_bak.rec".
                string targetpdt = PEFolders.PE_folders.Folder_MyPenmap + "\\" + Path.GetFileNameWithoutExtension(repairname) + "_bak.pdt";
                string targetrec = Path.GetDirectoryName(repairname) + "\\" + Path.GetFileNameWithoutExtension(repairname) + "_bak.rec";
                try
                {
                    // RECOVER TO: targetpdt
                    string gotfilename = "";
                    if (pm_interface.repairsurvey(lc, Path.GetDirectoryName(repairname), ref gotfilename, false))
                    {
                        // Without a name from the repair, the base is lastfilename's name or else
                        // "Recover", followed by the first free number. For example, if Road_0.pdt
                        // and Road_1.pdt exist, the result is Road_2.pdt.
                        string usename = gotfilename;
                        if (usename == "")
                        {
                            usename = SafePath.GetFileNameWithoutExtension(@global.lastfilename);
                            if (usename == "")
                            {
                                usename = "Recover";
                            }
                            int num = 0;
                            
                            while (File.Exists(PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_" + num + ".pdt"))
                            {
                                num++;
                            }

                            @global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_" + num + ".pdt";
                        }
                        else
                        {
                            @global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + ".pdt";
                        }

                        // This path is the same as lastfilename, including any "_num" suffix added
                        // above. The reload therefore looks for the file just saved.
                        var pdtname = @global.lastfilename;
                        bool OpenGot = true;
                        try
                        {
                            // Saves under lastfilename, clears the survey held in memory and loads
                            // the saved file back. WipeAll runs even when the save returned false;
                            // the && then skips the load and OpenGot stays false, so the failure
                            // message is shown.
                            OpenGot = OpenGot && pm_interface.savesurvey(true, true);
                            pm_interface.WipeAll(true);
                            OpenGot = OpenGot && pm_interface.loadsurveynamedPDNorPDT(pdtname, false);
                        }
                        catch
                        {
                            OpenGot = false;
                        }




                        // Built from usename without any "_num" suffix, so in the numbered case it
                        // names the base's _bak.pdt, not one for the numbered file.
                        targetpdt = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_bak.pdt";
                        if (OpenGot)
                        {
                                    try
                                    {
                                        // A delete that fails, for example because the file is in
                                        // use, is ignored; the survey is already open.
                                        File.Delete(targetpdt);
                                    }
                                    catch
                                    { }
                        }
                        else
                        {
                            MessageBox.Show(GalsaNor.AATools.GetTrText("Picker_RestoreStart.clickLabel1") + "\n\n" +
                                GalsaNor.AATools.GetTrText("_newproj1") + ": " + targetpdt + "\n" +
                                GalsaNor.AATools.GetTrText("_Recording") + ": " + targetrec, GalsaNor.AATools.GetTrText("_rr07"),
                            MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {
                        //FAIL

                        MessageBox.Show(GalsaNor.AATools.GetTrText("Picker_RestoreStart.clickLabel1") + "\n\n" +
                            GalsaNor.AATools.GetTrText("_newproj1") + ": " + targetpdt + "\n" +
                            GalsaNor.AATools.GetTrText("_Recording") + ": " + targetrec, GalsaNor.AATools.GetTrText("_rr07"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                        if (fromstartup)
                        {
                            RePresentStartupPicker();
                        }
                    }
                }
                catch
                {
                    MessageBox.Show(GalsaNor.AATools.GetTrText("Picker_RestoreStart.clickLabel1") + "\n\n" +
                        GalsaNor.AATools.GetTrText("_newproj1") + ": " + targetpdt + "\n" +
                        GalsaNor.AATools.GetTrText("_Recording") + ": " + targetrec, GalsaNor.AATools.GetTrText("_rr07"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    if (fromstartup)
                    {
                        RePresentStartupPicker();
                    }

                }

            }
            else
            {
                // allon recording library
                string repairingpath = "";
                // The folder dialog starts in the current project folder. Any result other than OK
                // leaves the path empty, and nothing is scanned.
                Form_FolderSelector folderdlog = new Form_FolderSelector(PEFolders.PE_folders.Folder_MyPenmap, false);
                if (@global.Show_Dialog(folderdlog) == DialogResult.OK)
                {
                    repairingpath = folderdlog.currentdir;
                }
                if (repairingpath != "")
                {

                    recordingslibrary aRecordingLibrary = new recordingslibrary(repairingpath);
                    if (aRecordingLibrary.archives.Count > 0)
                    {
                        // Lists the recordings found in the folder for the user to choose.
                        Form_GeneralChoose ffc = new Form_GeneralChoose(aRecordingLibrary.archives, GalsaNor.AATools.GetTrText("_RecordingsFound"), 10f, false);
                        if (@global.Show_Dialog(ffc) == DialogResult.OK)
                        {
                            if ((ffc.selection >= 0) && (ffc.selection < aRecordingLibrary.archives.Count))
                            {
                                string gotfilename = "";
                                // The last argument is true here, while the single-recording path
                                // passes false.
                                if (pm_interface.repairsurvey(aRecordingLibrary.archives[ffc.selection], repairingpath, ref gotfilename, true))
                                {
                                    string usename = gotfilename;
                                    if (usename == "")
                                    {
                                        usename = SafePath.GetFileNameWithoutExtension(@global.lastfilename);
                                        if (usename == "")
                                        {
                                            usename = "Recover";
                                        }
                                        int num = 0;
                                        
                                        while (File.Exists(PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_" + num + ".pdt"))
                                        {
                                            num++;
                                        }

                                        @global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_" + num + ".pdt";
                                    }
                                    else
                                    {
                                        @global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + ".pdt";
                                    }

                                    // In this path the survey is only saved and not reloaded; the
                                    // user is told to restart. When the save fails no message
                                    // shows and the picker is not shown again.
                                    if (pm_interface.savesurvey(true, false))
                                    {
                                        
                                        MessageBox.Show(GalsaNor.AATools.GetTrText("_RecordingsRestart"));

                                    }
                                }
                                else
                                {
                                    if (fromstartup)
                                    {
                                        RePresentStartupPicker();
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(GalsaNor.AATools.GetTrText("_RecordingsInvalid"));
                                if (fromstartup)
                                {
                                    RePresentStartupPicker();
                                }
                            }
                        }
                        else
                        {
                            if (fromstartup)
                            {
                                RePresentStartupPicker();
                            }
                        }
                    }
                    else
                    {
                        // This message is plain text and is not passed through translation like
                        // the others.
                        MessageBox.Show("No recordings or backups found");
                        if (fromstartup)
                        {
                            RePresentStartupPicker();
                        }
                    }
                }
                else
                {
                    if (fromstartup)
                    {
                        RePresentStartupPicker();
                    }
                }
            }
        }



        /// <summary>
        /// Shares the same two paths as RepairSub. In the single-recording path it saves the
        /// repaired survey without reloading it, and asks for a restart with an untranslated
        /// message. It does not compute or delete the _bak names, and a failed save here returns to
        /// the picker.
        /// </summary>
        void RepairSubOriginal(bool fromstartup, string repairname)
        {
            bool recorddamaged = false;
            if ((repairname != "") && File.Exists(repairname))
            {
                recorddamaged = true;
            }


            if (recorddamaged) // if single record needed
            {
                recordinginfo ri = new recordinginfo(repairname);
                librarycard lc = new librarycard(repairname, ri, repairname.ToLower().EndsWith("_bak.rec"));


                string gotfilename = "";
                // Repairs the single recording in its own folder, with the last argument false.
                if (pm_interface.repairsurvey(lc, Path.GetDirectoryName(repairname), ref gotfilename, false))
                {
                    string usename = gotfilename;
                    // Same naming as RepairSub: with no name from the repair, the base from
                    // lastfilename or "Recover" takes the first free number.
                    if (usename == "")
                    {
                        usename = SafePath.GetFileNameWithoutExtension(@global.lastfilename);
                        if (usename == "")
                        {
                            usename = "Recover";
                        }
                        int num = 0;
                        
                        while (File.Exists(PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_" + num + ".pdt"))
                        {
                            num++;
                        }

                        @global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_" + num + ".pdt";
                    }
                    else
                    {
                        @global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + ".pdt";
                    }

                    if (pm_interface.savesurvey(true, false))
                    {

                        MessageBox.Show("Saved!  Please re-start Penmap");

                    }
                    else
                    {
                        //FAIL
                        if (fromstartup)
                        {
                            RePresentStartupPicker();
                        }
                    }
                }
                else
                {
                    //FAIL
                    if (fromstartup)
                    {
                        RePresentStartupPicker();
                    }
                }
            }
            else
            {
                // allon recording library
                string repairingpath = "";
                // With no usable single recording, a folder is chosen and its recordings are
                // listed, as in RepairSub.
                Form_FolderSelector folderdlog = new Form_FolderSelector(PEFolders.PE_folders.Folder_MyPenmap, false);
                if (@global.Show_Dialog(folderdlog) == DialogResult.OK)
                {
                    repairingpath = folderdlog.currentdir;
                }
                if (repairingpath != "")
                {

                    recordingslibrary aRecordingLibrary = new recordingslibrary(repairingpath);
                    if (aRecordingLibrary.archives.Count > 0)
                    {
                        Form_GeneralChoose ffc = new Form_GeneralChoose(aRecordingLibrary.archives, GalsaNor.AATools.GetTrText("_RecordingsFound"), 10f, false);
                        if (@global.Show_Dialog(ffc) == DialogResult.OK)
                        {
                            if ((ffc.selection >= 0) && (ffc.selection < aRecordingLibrary.archives.Count))
                            {
                                string gotfilename = "";
                                if (pm_interface.repairsurvey(aRecordingLibrary.archives[ffc.selection], repairingpath, ref gotfilename, true))
                                {
                                    string usename = gotfilename;
                                    if (usename == "")
                                    {
                                        usename = SafePath.GetFileNameWithoutExtension(@global.lastfilename);
                                        if (usename == "")
                                        {
                                            usename = "Recover";
                                        }
                                        int num = 0;
                                        
                                        while (File.Exists(PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_" + num + ".pdt"))
                                        {
                                            num++;
                                        }

                                        @global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + "_" + num + ".pdt";
                                    }
                                    else
                                    {
                                        @global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + usename + ".pdt";
                                    }

                                    if (pm_interface.savesurvey(true, false))
                                    {

                                        MessageBox.Show(GalsaNor.AATools.GetTrText("_RecordingsRestart"));

                                    }
                                }
                                else
                                {
                                    if (fromstartup)
                                    {
                                        RePresentStartupPicker();
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(GalsaNor.AATools.GetTrText("_RecordingsInvalid"));
                                if (fromstartup)
                                {
                                    RePresentStartupPicker();
                                }
                            }
                        }
                        else
                        {
                            if (fromstartup)
                            {
                                RePresentStartupPicker();
                            }

                        }
                    }
                    else
                    {
                        MessageBox.Show("No recordings or backups found");
                        if (fromstartup)
                        {
                            RePresentStartupPicker();
                        }
                    }
                }
                else
                {
                    if (fromstartup)
                    {
                        RePresentStartupPicker();
                    }
                }

            }

        }


        /// <summary>
        /// Shows the start-up picker again after 300 ms on the UI message loop. The handler that
        /// calls this can then finish its own steps, such as Focus and the inhibit release, before
        /// the new picker appears.
        /// </summary>
        public void RePresentStartupPicker()
        {
            System.Windows.Forms.Timer represtimer = new System.Windows.Forms.Timer();
            // The timer is set up while disabled and started only once the tick handler is
            // attached.
            represtimer.Enabled = false;
            represtimer.Interval = 300;
            represtimer.Tick += new EventHandler(represtimer_Tick);
            represtimer.Enabled = true;
        }

        private void represtimer_Tick(object sender, EventArgs e)
        {
            // Stops and unhooks the timer, so each call presents the picker exactly once.
            System.Windows.Forms.Timer sourcecall = (System.Windows.Forms.Timer)sender;
            sourcecall.Enabled = false;
            sourcecall.Tick -= new EventHandler(represtimer_Tick);


            StartUpPick(this);
        }


        /// <summary>
        /// Runs ReactTOTSTN for funct about 200 ms later. The function is held in the static
        /// TSfunct, so two calls within the delay both act on the one made last.
        /// </summary>
        public void DelayedReactTOTSTN(object sender, M_buttonbarfunc funct)
        {
            MainWindow.TSfunct = funct;

            System.Windows.Forms.Timer restimer = new System.Windows.Forms.Timer();
            restimer.Enabled = false;
            restimer.Interval = 200;
            restimer.Tick += new EventHandler(ReactTOTSTN_Tick);
            restimer.Enabled = true;
        }

        private void ReactTOTSTN_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer sourcecall = (System.Windows.Forms.Timer)sender;
            sourcecall.Enabled = false;
            sourcecall.Tick -= new EventHandler(ReactTOTSTN_Tick);
            // The timer, not the original sender, is passed on as the sender.
            ReactTOTSTN(sender, MainWindow.TSfunct);
        }



        /// <summary>
        /// Shows or hides the progress button from any thread. a_bool shows it; b_bool is passed to
        /// SetMB_Process, and its second argument is forced false while a running GPS unit is in
        /// ftable mode. an_int selects the image.
        /// </summary>
        public void UpdateMB_PROGRESS(MultiPurposeEventArgs fe)
        {
            if (this.InvokeRequired)
            {
                UpdateMB_PROGRESScallback pu = new UpdateMB_PROGRESScallback(UpdateMB_PROGRESS);
                try { this.Invoke(pu, new object[] { fe }); }
                catch { }
            }
            else
            {
                try
                {
                    if (fe.a_bool)
                    {
                        if ((@global.intface.gpsunit != null) && @global.intface.gpsunit.Running && (@global.intface.gpsunit.Mode == CollectionMode.ftable))
                        {
                            this.SetMB_Process(true, false, fe.b_bool);
                        }
                        else
                        {
                            this.SetMB_Process(true, fe.b_bool, fe.b_bool);
                        }
                        // Values 1 to 10 select "#P_10" to "#P_100" in steps of ten, so 3 gives
                        // "#P_30"; zero, negative values and values above 10 select "#P_00".
                        switch (fe.an_int)
                        {
                            case 1:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_10");
                                break;
                            case 2:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_20");
                                break;
                            case 3:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_30");
                                break;
                            case 4:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_40");
                                break;
                            case 5:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_50");
                                break;
                            case 6:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_60");
                                break;
                            case 7:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_70");
                                break;
                            case 8:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_80");
                                break;
                            case 9:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_90");
                                break;
                            case 10:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_100");
                                break;
                            default:
                                MB_PROGRESS.image = BIS.GetImageFromNameIfAvailable("#P_00");
                                break;
                        }

                        this.MB_PROGRESS.Text = fe.a_string;
                        // Refreshed at once so that the new text and image paint without waiting
                        // for the message loop.
                        MB_PROGRESS.Refresh();
                    }
                    else
                    {
                        // Hiding clears every flag.
                        SetMB_Process(false, false, false);
                    }
                }
                catch { }
            }
        }



        void pm_interface_MainWinProgressSet(object sender, MultiPurposeEventArgs fe)
        {
            // Progress events from the interface go through UpdateMB_PROGRESS, which moves them
            // onto the UI thread when needed.
            UpdateMB_PROGRESS(fe);
          
        }



        /// <summary>
        /// Fills the first maxbutts slots from the config keys "C_but0", "C_but1" and so on. A
        /// missing key gives function 0, and buts must be at least maxbutts long.
        /// </summary>
        public void loadcollect(ref M_buttonbarfunc[] buts)
        {
            for (int j = 0; j < global.maxbutts; j++)
            {
                int sp = 0;
                if (!config.FindEntry("C_but" + j.ToString(), ref sp))
                {
                    sp = 0;
                }
                buts[j] = (M_buttonbarfunc)sp;
            }
        }



        /// <summary>
        /// Writes each slot as its integer value under the same keys that loadcollect reads.
        /// </summary>
        public void savecollect(M_buttonbarfunc[] buts)
        {
            // Config saving is held off while the entries are written. The flag is cleared
            // afterwards only if it was clear on entry, so a caller that already held it still
            // holds it.
            bool oldinhibit = config.inhibitsave;
            if (!oldinhibit)
            {
                config.inhibitsave = true;
            }

            for (int j = 0; j < global.maxbutts; j++)
            {
                int something = (int)buts[j];
                config.UpdateEntry("C_but" + j.ToString(), something);
            }

            if (!oldinhibit)
            {
                config.inhibitsave = false;
            }
        }



        private void pm_interface_RedrawForceEvent(object sender, EventArgs fe)
        {

            // The window is brought to the front before the redraw, so the forced repaint is
            // visible.
            BringToFront();
            this.Refresh();
        }



        /// <summary>
        /// Zooms the map to a square around the stored node at GISzoomnodeindex, then puts the
        /// temporary cursor in cross mode on that node.
        /// </summary>
        private void ZoomAfterGIS()
        {
            // Half-width of the square by zoom level: 2 gives 5, 3 gives 2.5, 4 gives 20, and any
            // other level gives 10.
            double num = 10.0;
            switch (@global.GISzoomlevel)
            {
                case 2:
                    num = 5.0;
                    break;
                case 3:
                    num = 2.5;
                    break;
                case 4:
                    num = 20.0;
                    break;
                default:
                    num = 10.0;
                    break;
            }
            coord now = @global.thestore.coordAtIndex(@global.GISzoomnodeindex);
            // For a node at E 1000, N 2000 with level 3 the box runs from 997.5, 1997.5 to 1002.5,
            // 2002.5.
            @global.intface.setzoomtocoordpair(new coord(now.E - num, now.N - num, 0.0), new coord(now.E + num, now.N + num, 0.0), 2.0);
            // The quick-draw level is capped at the new scale factor and never raised here.
            if (@global.quickdraw_level > @global.t.scale.scalefactor)
            {
                @global.quickdraw_level = @global.t.scale.scalefactor;
            }
            @global.intface.SetWmsZoomAndCenter( false, 4 );
            @global.intface.RedrawMap(RedrawMapMode.visible_only, 18);
            // The cursor is only placed when both the panel graphics and the temporary cursor
            // exist.
            Graphics ck5graph = @global.intface.GetClientPanelGraphics();

            if ((ck5graph != null) && (@global.intface.pm_tempcursor != null))
            {
                @global.intface.pm_tempcursor.Mode = cursormode.crossmode;
                Point position = @global.t.UserToPixelXY(now.x, now.y);
                @global.intface.pm_tempcursor.firstposition(ck5graph, @global.intface.img, position.X, position.Y);
            }
        }

    }
}
