/*
 * Runs the main window's point-manager and table-manager dialogs, the point-number and code strip,
 * suspend and hibernate, the tool panel and the first-use wizard, as one part of the MainWindow
 * class. Each dialog's result is turned into work on the shared pm_interface object, mostly
 * through node indexes and GeneralSignal messages. Most menu and button handlers call
 * Transient_Kill first, which dismisses any open tool panel before the click takes effect.
 * Hibernate saves or discards the survey, backs up and clears it, and closes instruments, then
 * leaves the actual minimising to DoSuspend. DoSuspend waits two seconds on a one-shot timer
 * before calling Minim.
 */
using penmapcore.net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using V_Tools;

using Microsoft.WindowsCE.Forms;
using GalsaNor;
using DalroRo;

using System.IO;
using penmapcore;
using penmapcore.net;


namespace galnevex
{
public partial class MainWindow : GalsaNor.AAForm
{
    /// <summary>
    /// Shows the point manager and, only if it closes with OK, acts on its exitmode using
    /// fp.nodeidx as the chosen node. Exit modes not listed fall to the default case and do
    /// nothing. callsource is handed to the form and, for exitmode 10, cast back to
    /// M_buttonbarfunc, so it must hold a value of that enum when that mode can occur.
    /// </summary>
    void RunPointManager(int callsource, int filter)
    {
        bool pmdesktop = true;
        Form_PointManager fp = new Form_PointManager(pmdesktop, callsource, filter);
        DialogResult result = penmapcore.net.@global.Show_Dialog(fp);
        if (result == DialogResult.OK)
        {
            switch (fp.exitmode)
            {
                case 1:
                {
                    if (!pm_interface.st.IsValidNodeIndex(fp.nodeidx))
                    {
                        break;
                    }
                    // Zooms the map to a square centred on the chosen node. distval is the
                    // half-width of that square. It comes from the current zoom scale index and
                    // whether distances are metric.
                    penmapcore.net.freenode fn = pm_interface.st.GetAnyFreenode(fp.nodeidx);
                    coord min =new coord(fn.c);
                    coord max = new coord(fn.c);
                    // Stays at 150 when mapzoomscaleindex is outside 0 to 3. Example: index 2 with
                    // metric units gives 150, so a node at (1000, 2000) produces the box (850,
                    // 1850) to (1150, 2150).
                    double distval = 150.0;
                    switch (PointManGlobal.mapzoomscaleindex)
                    {
                        case 0:
                            distval = (penmapcore.net.@global.distanceunit == distunittype.metric) ? 5.0 : 12.5;
                            break;
                        case 1:
                            distval = (penmapcore.net.@global.distanceunit == distunittype.metric) ? 25 : 125;
                            break;
                        case 2:
                            distval = (penmapcore.net.@global.distanceunit == distunittype.metric) ? 150 : 660;
                            break;
                        case 3:
                            distval = (penmapcore.net.@global.distanceunit == distunittype.metric) ? 500 : 1320;
                            break;
                    }

                    min.x = min.x - distval;
                    max.x = max.x + distval;
                    min.y = min.y - distval;
                    max.y = max.y + distval;

                    // The zoom box has to be set before the WMS zoom is updated and the free nodes
                    // are redrawn, so both of those steps use the new view.
                    pm_interface.setzoomtocoordpair(min, max);
                    pm_interface.SetWmsZoomAndCenter(false);
                    pm_interface.RedrawMap(RedrawMapMode.ACTIVATE_FREENODES, 42);

                    // Places the temporary capture cursor on the node's pixel position. This
                    // happens only when the client panel's graphics and the temp cursor both
                    // exist; otherwise the zoom alone stands.
                    System.Drawing.Graphics cg = penmapcore.net.@global.intface.GetClientPanelGraphics();
                    if ((cg != null) && (pm_interface.pm_tempcursor != null))
                    {
                        pm_interface.pm_tempcursor.Mode = cursormode.capturepointtemp;
                        System.Drawing.Point pos = global.t.UserToPixelXY(fn.c.x, fn.c.y);
                        pm_interface.pm_tempcursor.firstposition(cg, pm_interface.img, pos.X, pos.Y);
                    }
                    break;
                }
                case 2:
                    {
                        // Mode 2 creates a new node through PointManTools. Nothing is refreshed
                        // here afterwards.
                        PointManTools PMT = new PointManTools(this.pm_interface);
                        PMT.CreateNode();
                        break;
                    }
                case 3:
                    {
                        PointManTools PMT = new PointManTools(this.pm_interface);
                        PMT.EditNode(fp.nodeidx);
                        this.pm_interface.SendGeneralSignal(this, GeneralSignal.REFRESH_SCREEN);
                        break;
                    }
                case 4:
                    {
                        PointManTools PMT = new PointManTools(this.pm_interface);
                        // The node is deleted only when its index is still valid. The screen is
                        // refreshed in either case.
                        if (this.pm_interface.st.IsValidNodeIndex(fp.nodeidx))
                        {
                            bool retval = PMT.DeleteNode(fp.nodeidx);
                        }
                        this.pm_interface.SendGeneralSignal(this, GeneralSignal.REFRESH_SCREEN);
                        break;
                    }

                case 5:
                    // The stake button held the map's drawing back until its stake-out is handled here.
                    pm_interface.Renderinhibit_special_process = false;
                    // The render-inhibit flag is cleared before the index check, so drawing
                    // resumes even when no stakeout starts.
                    if (pm_interface.st.IsValidNodeIndex(fp.nodeidx))
                        StartStakeout(fp.nodeidx, false);
                    break;

                case 6:
                    // Offers to restore the most recently deleted item when the undelete list is
                    // not empty. Choice 0, the first button, confirms the restore.
                    if (penmapcore.net.undelete.Count > 0)
                    {
                        int rid = pm_interface.messx_2Choice(this, AATools.GetTrText("_messx52"), AATools.GetTrText("_messx53"), AATools.GetTrText("_messx54"));
                        if (rid == 0)
                            penmapcore.net.undelete.UndeleteLastItem();
                    }
                    else
                        MessageBox.Show(AATools.GetTrText("_messx64"));
                    this.pm_interface.SendGeneralSignal(this, GeneralSignal.REFRESH_SCREEN);
                    break;

                case 7:
                    {
                        // Point edit menu. With a visible number system, four choices are offered
                        // and index 0 means edit point number. Without it, three choices are
                        // offered and shifted up by one, so both paths share the switch below.
                        if (!this.pm_interface.st.IsValidNodeIndex(fp.nodeidx))
                            break;
                        bool refreshscreen = true;
                        int rid = -1;
                        if (penmapcore.net.@global.visiblenumbersystem)
                            rid = pm_interface.messx_4Choice(this,
                                AATools.GetTrText("$_PointNumber"),
                                AATools.GetTrText("Form_C3N"),
                                AATools.GetTrText("$_resec"),
                                AATools.GetTrText("_gl_Cancel"),
                                AATools.GetTrText("_H_Sedit"));
                        else
                        {
                            // Maps the three-button result onto the four-button numbering.
                            // Example: picking "$_resec", index 1, becomes rid 2 and starts a
                            // resection. Cancel, index 2, becomes rid 3, which no case handles.
                            switch (this.pm_interface.messx_3Choice(this,
                                AATools.GetTrText("Form_C3N"),
                                AATools.GetTrText("$_resec"),
                                AATools.GetTrText("_gl_Cancel"),
                                AATools.GetTrText("_H_Sedit")))
                            {
                                case 0:
                                    rid = 1;
                                    break;
                                case 1:
                                    rid = 2;
                                    break;
                                case 2:
                                    rid = 3;
                                    break;
                                default:
                                    rid = -1;
                                    break;
                            }
                        }
                        switch (rid)
                        {
                            case 0:
                                {
                                    PointManTools pmt = new PointManTools(pm_interface);
                                    pmt.EditPointNumber(fp.nodeidx);
                                    break;
                                }
                            case 1:
                            {
                                    PointManTools pmt = new PointManTools(pm_interface);
                                    bool ok = true;
                                    pmt.EditPointCodeAndNotes(fp.nodeidx, ref ok);
                                    break;
                            }
                            case 2:
                                {
                                    // A resection skips the REFRESH_SCREEN signal. The full redraw
                                    // below still runs for every choice, including cancel.
                                    refreshscreen = false;
                                    pm_interface.Send_TSResectionEvent(fp.isfixed, fp.nodeidx);
                                    break;
                                }
                        }
                        pm_interface.RedrawMap(RedrawMapMode.FULL, 43);
                        if (!refreshscreen)
                            break;
                        this.pm_interface.SendGeneralSignal(this, GeneralSignal.REFRESH_SCREEN);
                        break;
                    }
                case 8:
                    // Mode 8 starts a stakeout on the same node as mode 5, but passes true instead
                    // of false. It also leaves the render-inhibit flag as it is.
                    if (pm_interface.st.IsValidNodeIndex(fp.nodeidx))
                        StartStakeout(fp.nodeidx, true);
                    break;

                case 9:
                    {
                        PointManTools pmt = new PointManTools(pm_interface);
                        pmt.DoRTXInit(fp.nodeidx);
                        break;
                    }

                case 10:
                    // Passes the chosen node index back to the button-bar function that opened the
                    // manager.
                    this.pm_interface.ResultFromPointManager((M_buttonbarfunc)callsource, fp.nodeidx);
                    break;

                default:
                    break;

            }
            // Runs after every OK result, including right after an undelete, so deleted items can
            // only be restored within this single dialog session. A cancelled dialog leaves the
            // undelete list untouched.
            penmapcore.net.undelete.clear();
        }
    }




    /// <summary>
    /// Lists GIS tables using the given filter flags and stops with a message when none qualify.
    /// Otherwise it opens the area manager on those tables.
    /// </summary>
    void RunTableManager()
    {
        List<string> atables = pm_interface.gismain.GIS_GetAvailableTableNames(true, true, true, true, false);
        if (atables.Count < 1)
        {
            MessageBox.Show("No suitable tables found", "Not available");
            return;
        }

        Form_AreaManager fp = new Form_AreaManager(false, 0, pm_interface, atables);
        DialogResult result = penmapcore.net.@global.Show_Dialog(fp);
        if (result == DialogResult.OK)
        {
            // Its stake button (exitmode 5) held the map's drawing back, as the point manager's does.
            if (fp.exitmode == 5)
            {
                pm_interface.Renderinhibit_special_process = false;
                if (pm_interface.st.IsValidNodeIndex(fp.nodeidx))
                    StartStakeout(fp.nodeidx, false);
            }
        }
    }

    /// <summary>
    /// Writes the export only when unvexok approves. A failed save shows a message, and a
    /// successful one returns focus to this window.
    /// </summary>
    void Export_Unv()
    {
        if (pm_interface.unvexok())
        {
            if (!pm_interface.saveunv(""))
                MessageBox.Show(AATools.GetTrText("_messBx062"));
            else
                Focus();
        }
    }

    /// <summary>
    /// The strip-style, construct-repeat and geophysics menu handlers below each dismiss the tool
    /// panel before changing a single pm_interface setting.
    /// </summary>
    private void menuItem_stripgap_Click(object sender, EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        pm_interface.MB_modalpresentation = MBmodal_presentation.gapped;
    }

    private void menuItem_stripblank_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        pm_interface.MB_modalpresentation = MBmodal_presentation.blank;
    }

    private void menuItem_stripsquash_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        pm_interface.MB_modalpresentation = MBmodal_presentation.squashed;
    }

    private void menuItem_cnrepeaton_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        pm_interface.constructrepeat = true;
    }

    private void menuItem_cnrepeatoff_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        pm_interface.constructrepeat = false;
    }

    private void menuItem_spx_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        pm_interface.respond_menu_geophysics();
    }

    /// <summary>
    /// Lets the user edit the point number through the point system, then shows the result on the
    /// strip. With code-plus-three-notes support, the strip also shows the code or the note chosen
    /// by codecommentmode: 1 to 3 select a note, and any other value selects the code.
    /// </summary>
    private void PNStrip_Number_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        if ((penmapcore.net.@global.thestore != null) && (penmapcore.net.@global.thestore.pointsystem != null))
        {
            penmapcore.net.@global.thestore.pointsystem.editdata();
            string s = penmapcore.net.@global.thestore.pointsystem.getdisplaystrip(-1);
            PNStrip_setpointnumber(s);

            if (penmapcore.net.@global.thestore.pointsystem.supportsCodePlus3Notes)
            {
                switch (codecommentmode)
                {
                    case 1: s = penmapcore.net.@global.thestore.pointsystem.GetNote(1, -1); break;
                    case 2: s = penmapcore.net.@global.thestore.pointsystem.GetNote(2, -1); break;
                    case 3: s = penmapcore.net.@global.thestore.pointsystem.GetNote(3, -1); break;
                    default: s = penmapcore.net.@global.thestore.pointsystem.GetCode(-1); break;
                }
                // PNStrip_setCodeOrComment also writes this value back into the same code or note
                // slot it was just read from.
                PNStrip_setCodeOrComment(s);
            }
        }
    }

    /// <summary>
    /// Opens a pop-up keyboard to enter the code or note for the current point. The chosen style
    /// decides which keyboard form is used.
    /// </summary>
    private void PNStrip_Comment_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        if (penmapcore.net.@global.thestore != null)
        {
            string s = "";
            if (penmapcore.net.@global.thestore.pointsystem != null)
            {
                string source = "";
                // In note modes 1 to 3 the keyboard starts empty, and in code mode it starts with
                // the current code. The second argument labels the entry as "comm1" to "comm3" or
                // "codes". Without code-plus-notes support, both strings stay empty.
                if (penmapcore.net.@global.thestore.pointsystem.supportsCodePlus3Notes)
                {
                    switch (codecommentmode)
                    {
                        case 1: source = ""; break;
                        case 2: source = ""; break;
                        case 3: source = ""; break;
                        default:  source = penmapcore.net.@global.thestore.pointsystem.GetCode(-1); break;
                    }
                    switch (codecommentmode)
                    {
                        case 1: s = "comm1"; break;
                        case 2: s = "comm2"; break;
                        case 3: s = "comm3"; break;
                        default: s = "codes"; break;
                    }
                }

                bool gotstring = false;
                if (penmapcore.net.@global.PDA_popUseStandard)
                {
                    form_popkeyboardPDA fp = new form_popkeyboardPDA(source, s);
                    if (penmapcore.net.@global.Show_Dialog(fp) == DialogResult.OK)
                    {
                        source = fp.backstring;
                        gotstring = true;
                    }
                }
                else
                {
                    form_popkeyboard fp = new form_popkeyboard(source, s);
                    if (penmapcore.net.@global.Show_Dialog(fp) == DialogResult.OK)
                    {
                        source = fp.backstring;
                        gotstring = true;
                    }
                }
                
                // Nothing changes unless the keyboard closed with OK.
                if (gotstring)
                {
                    if (penmapcore.net.@global.thestore.pointsystem.supportsCodePlus3Notes)
                    {
                        switch (codecommentmode)
                        {
                            case 1: penmapcore.net.@global.thestore.pointsystem.PutNote(1, source); break;
                            case 2: penmapcore.net.@global.thestore.pointsystem.PutNote(2, source); break;
                            case 3: penmapcore.net.@global.thestore.pointsystem.PutNote(3, source); break;
                            default: penmapcore.net.@global.thestore.pointsystem.PutCode(source); break;
                        }
                    }
                    PNStrip_setCodeOrComment(source);
                    // The entered text also becomes the point code. It goes to the current feature
                    // code when coding is active and a current code exists. Otherwise it goes to
                    // nonfeaturePointCode, which is also where it goes whenever coding is
                    // inactive.
                    if (pm_interface.codingactive)
                    {
                        escode c = pm_interface.ESCODE_GetCurrentCode();
                        if (c != null)
                        {
                            c.CurrentPointCode = source;
                        }
                        else
                            pm_interface.nonfeaturePointCode = source;
                    }
                    else
                        pm_interface.nonfeaturePointCode = source;
                }
            }
        }
    }

    /// <summary>
    /// Shows a numeric point number by converting it to its decimal text.
    /// </summary>
    public void PNStrip_setpointnumber(long newpointnumber)
    {
        PNStrip_setpointnumber(newpointnumber.ToString());
    }

    /// <summary>
    /// Updates only the point-number part of the strip. The comment argument is passed as null.
    /// </summary>
    public void PNStrip_setpointnumber(string pointnumstring)
    {
        UpdatePNDisplay(pointnumstring, null, codecommentmode, UPNDfunc.setpointnumber);
    }

    /// <summary>
    /// A null holder, or one without a valid value, clears the number display to an empty string.
    /// Otherwise the alphanumeric or numeric form is shown, whichever the holder carries.
    /// </summary>
    public void PNStrip_setpointnumber(PNholder new_ID)
    {
        if (new_ID !=null)
        {
            if (new_ID.HasValidValue)
            {
                if (new_ID.IsAlphaNumeric)
                    PNStrip_setpointnumber(new_ID.AlphanumID);
                else
                    PNStrip_setpointnumber(new_ID.NumericID);
            }
            else
                PNStrip_setpointnumber("");
        }
        else
            PNStrip_setpointnumber("");
    }

    /// <summary>
    /// Stores the text in the code or note slot selected by codecommentmode, then shows it on the
    /// strip. When there is no store or point system, or notes are not supported, nothing is stored
    /// and the strip shows "..." instead of the given text.
    /// </summary>
    public void PNStrip_setCodeOrComment(string comment)
    {
        string cgg = "...";
        if ((penmapcore.net.@global.thestore != null) && (penmapcore.net.@global.thestore.pointsystem != null))
        {
            if (penmapcore.net.@global.thestore.pointsystem.supportsCodePlus3Notes)
            {
                switch (codecommentmode)
                {
                    case 1: penmapcore.net.@global.thestore.pointsystem.PutNote(1, comment); break;
                    case 2: penmapcore.net.@global.thestore.pointsystem.PutNote(2, comment); break;
                    case 3: penmapcore.net.@global.thestore.pointsystem.PutNote(3, comment); break;
                    default: penmapcore.net.@global.thestore.pointsystem.PutCode(comment); break;
                }
                cgg = comment;
            }
        }

        UpdatePNDisplay(null, cgg,codecommentmode, UPNDfunc.setcomment);
    
    }

    /// <summary>
    /// Toggles the polardebug flag and reports its new state in a message box.
    /// </summary>
    private void menuItemPS_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        polardebug = !polardebug;
        MessageBox.Show("Polar simulate = " + polardebug.ToString());
    }

    private void menuItem_min_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        DoSuspend();
    }

    /// <summary>
    /// Saves the survey before suspending. While the GPS is running, it sets SuspendOnStop and
    /// signals the GPS to stop instead of suspending now. DoSuspend runs directly only when no GPS
    /// unit exists or it is not running.
    /// </summary>
    private void menuItem_sus_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        pm_interface.savesurvey(true, penmapcore.net.@global.SilentExit);
        
        if (pm_interface.gpsunit != null)
        {
            if (pm_interface.gpsunit.Running)
            {
                SuspendOnStop = true;
                pm_interface.SendGeneralSignal(this, GeneralSignal.STOP_RUNNING_GPS);
            }
            else
                DoSuspend();
        }
        else
            DoSuspend();
    }

    /// <summary>
    /// Unsaved changes must be resolved before hibernating. msre starts as Yes, meaning save first.
    /// It changes only when allowExitWithoutSave lets the exit box ask the user.
    /// </summary>
    private void DoHibernatePenmap()
    {
        Transient_Kill(TransientKillSource.general);
        bool allowhibernate = false;
        bool skipsavecheck = false;

        if (penmapcore.net.@global.modified)
        {
            System.Windows.Forms.DialogResult msre = System.Windows.Forms.DialogResult.Yes;
            if (penmapcore.net.@global.allowExitWithoutSave)
            {
                // Any exception while showing the exit box is swallowed, and msre keeps its Yes
                // default, so the survey is then saved.
                try
                {
                    string ms = AATools.GetTrText("_messx35");
                    string fn = "";
                    // fn is filled only when a last file name exists. Otherwise the exit box gets
                    // an empty file name.
                    if ((penmapcore.net.@global.lastfilename != null) && (penmapcore.net.@global.lastfilename.Length > 0))
                    {
                        ms = AATools.GetTrText("_messx35");
                        fn = pm_interface.PDTfilename(penmapcore.net.@global.lastfilename);
                    }

                    penmapcore.net.form_Exitbox fe = new penmapcore.net.form_Exitbox();
                    fe.SetMessage(ms, fn, penmapcore.net.@global.modified);
                    pm_interface.Sound(oursounds.question);
                    msre = penmapcore.net.@global.Show_Dialog(fe);
                    fe.Dispose();
                    fe = null;
                    Focus();
                }
                catch
                {}
            }
            
            switch (msre)
            {
                // OK means leave without saving: the modified flag is cleared and hibernation goes
                // ahead.
                case System.Windows.Forms.DialogResult.OK:
                    allowhibernate = true;
                    penmapcore.net.@global.modified = false;
                    break;
                case System.Windows.Forms.DialogResult.Yes:
                {
                    // If saving fails, a warning asks whether to continue anyway, with No as the
                    // default button. Answering No ends here with no hibernation. Any other
                    // exit-box result, such as Cancel, also blocks it.
                    if (!pm_interface.savesurvey(true, penmapcore.net.@global.SilentExit))
                    {
                        skipsavecheck = true;
                        if (MessageBox.Show(AATools.GetTrText("_messx123"), AATools.GetTrText("_gl_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            break;
                        skipsavecheck = false;
                        allowhibernate = true;
                    }
                    else
                        allowhibernate = true;
                    break;
                }
                default: allowhibernate = false; break;
            }
        }
        else
            allowhibernate = true;

        // Hibernation steps run in this order: tidy files, signal the launchpad reload, remove any
        // existing backup list, take a full backup, then clear the survey and forget the last file
        // name.
        if (allowhibernate)
        {
            pm_interface.ClearSurplus("");
            pm_interface.CleanupOldFiles();

            primitives.diagnostic("DoHibernatePenmap: LaunchpadReload");
            pm_interface.SendGeneralSignal(this, GeneralSignal.I28_LAUNCHPAD_RELOAD);
            if (!skipsavecheck)
            {
                if (File.Exists(primitives.backuplistname))
                    File.Delete(primitives.backuplistname);
            }

            CopyTools ctools = new CopyTools();
            ctools.DoFullBackup(false);
            pm_interface.ClearSurvey(@global.lastfilename, true);


            // ReqFreshRestart is set once the survey has been cleared.
            ReqFreshRestart = true;
            penmapcore.net.@global.lastfilename = "";

            // Each instrument port is closed only when its instrument exists and is online. The
            // first instrument is closed with true and the second with false.
            if ((penmapcore.net.@global.inst != null) && (penmapcore.net.@global.inst.IsOnLine()))
            {
                pm_interface.CloseInstrumentPort(true);
            }

            if ((penmapcore.net.@global.inst2 != null) && (penmapcore.net.@global.inst2.IsOnLine()))
            {
                pm_interface.CloseInstrumentPort(false);
            }

            if ((pm_interface.TSRFunit != null) && (pm_interface.TSRFunit.Running))
            {
                pm_interface.TSRFunit.StopTS();
            }

            // ResectionIndex is reset to -1 whenever a TS unit exists, whether or not it was
            // running.
            if (pm_interface.TSunit != null)
            {
                if (pm_interface.TSunit.Running)
                {
                    pm_interface.TSunit.StopTS();
                }
                pm_interface.TSunit.ResectionIndex = -1;
            }

            // Minimising follows the same rule as the suspend menu: it waits for the GPS to stop
            // when it is running.
            if (pm_interface.gpsunit != null)
            {
                if (pm_interface.gpsunit.Running)
                {
                    SuspendOnStop = true;
                    pm_interface.SendGeneralSignal(this, GeneralSignal.STOP_RUNNING_GPS);
                }
                else
                    DoSuspend();
            }
            else
                DoSuspend();
        }
    }

    private void menuItem_exitpart_Click(object sender, System.EventArgs e)
    {
        Transient_Kill(TransientKillSource.general);
        // HibernateOnExit is only logged here; hibernation runs whatever its value.
        Trace.WriteLine("menuItem_exitpart_Click: HibernateOnExit=" + penmapcore.net.@global.HibernateOnExit.ToString());
        DoHibernatePenmap();
    }


    private void menuItem_fullexit_Click(object sender, System.EventArgs e)
    {
    }


    /// <summary>
    /// Minimises after a 2000 ms delay by starting a new timer on each call. The timer is stored in
    /// the mintimer field so the tick handler can stop and dispose it.
    /// </summary>
    private void DoSuspend()
    {
        mintimer = new System.Windows.Forms.Timer();
        mintimer.Enabled = false;
        mintimer.Interval = 2000;
        mintimer.Tick += new System.EventHandler(this.mintimer_Tick);
        mintimer.Enabled = true;
    }

    /// <summary>
    /// Stops the timer, unhooks this handler and disposes it before calling Minim, so the timer
    /// fires only once.
    /// </summary>
    private void mintimer_Tick(object sender, EventArgs e)
    {
        mintimer.Enabled = false;
        mintimer.Tick -= new System.EventHandler(this.mintimer_Tick);
        mintimer.Dispose();
        Minim();
    }



    /// <summary>
    /// In GPS height mode, this dismisses the tool panel and acts as a click on the antenna-height
    /// label. In any other mode, it sends the method picker a settingstop event without dismissing
    /// the panel, then repaints the icon.
    /// </summary>
    private void TopStrip_AntHticon_Click(object sender, System.EventArgs e)
    {
        if (HtDisp==HtDisplayMode.gps)
        {
            Transient_Kill(TransientKillSource.general);
            this.clicklabel_antht_Click(sender, e);
        }
        else
        {
            TSmethodPicker_EventArgs downe = new TSmethodPicker_EventArgs(TSmethodfunc.settingstop);
            this.TSmethodPicker_Event(this, downe);
            this.TopStrip_AntHticon.Invalidate();
        }
    }

/// <summary>
/// Scales the map zoom by 2.0, but only while a stake object exists and is in the mode7drive stage.
/// Otherwise the click only dismisses the tool panel.
/// </summary>
private void BN_Stakeout_Click(object sender, System.EventArgs e)
{
    Transient_Kill(TransientKillSource.general);
    if (pm_interface.StakeObject!=null)
    {
        if (pm_interface.StakeObject.Stakestage == StakeOutStage.mode7drive)
        {
            pm_interface.zoomfactor(2.0);
        }
    }
}

/// <summary>
/// Same as BN_Stakeout_Click, but scales the zoom by 0.5 under the same mode7drive condition.
/// </summary>
private void BO_Stakeout_Click(object sender, System.EventArgs e)
{
    Transient_Kill(TransientKillSource.general);
    if (pm_interface.StakeObject != null)
    {
        if (pm_interface.StakeObject.Stakestage == StakeOutStage.mode7drive)
        {
            pm_interface.zoomfactor(0.5);
        }

    }
}

private void MainWindow_Load(object sender, System.EventArgs e)
{
    return;
}


    /// <summary>
    /// Returns whether ToolPanelKilled was set while the kill ran. The flag is cleared before and
    /// after, so each call reports only its own effect. Only the general source sends the hide
    /// signal; zoom does nothing and so returns false. Exceptions from the kill are swallowed, and
    /// the flag is still read and reset afterwards.
    /// </summary>
    bool Transient_Kill(TransientKillSource sourcetype)
    {
        bool retval = false;
        penmapcore.net.@global.ToolPanelKilled = false;
        try
        {
            switch (sourcetype)
            {
                case TransientKillSource.general:
                    ToolPanel_Kill();
                    break;
                case TransientKillSource.zoom:
                    break;
            }
        }
        catch 
        {
        }
        retval = penmapcore.net.@global.ToolPanelKilled;
        penmapcore.net.@global.ToolPanelKilled = false;
        return retval;
    }



    void ToolPanel_Show(string seltext)
    {

        if (seltext.Contains("@#@"))
        {
            int spoint = seltext.IndexOf("@#@");
            string upper = seltext.Substring(0, spoint);
            string lower = "";
            spoint += 3;
            if (spoint < seltext.Length)
            {
                lower = seltext.Substring(spoint);
            }
            BN_T_SELECT.TextUpper = upper;
            BN_T_SELECT.TextLower= lower;
        }
        else
        {
            BN_T_SELECT.TextUpper = seltext;
            BN_T_SELECT.TextLower = " ";
        }

        // The three panel buttons are shown and brought to the front so they sit above the map
        // canvas, which is then refreshed.
        BI_T_OK.Show();
        BI_T_CANCEL.Show();
        BN_T_SELECT.Show();
        BI_T_OK.BringToFront();
        BI_T_CANCEL.BringToFront();
        BN_T_SELECT.BringToFront();
        CanvasPanel.Refresh();
    }

    /// <summary>
    /// Splits the text the same way as ToolPanel_Show, but only relabels the select button. It does
    /// not show the panel or bring it forward.
    /// </summary>
    void ToolPanel_Update(string seltext)
    {
        if (seltext.Contains("@#@"))
        {
            int spoint = seltext.IndexOf("@#@");
            string upper = seltext.Substring(0, spoint);
            string lower = "";
            spoint += 3;
            if (spoint < seltext.Length)
            {
                lower = seltext.Substring(spoint);
            }
            BN_T_SELECT.TextUpper = upper;
            BN_T_SELECT.TextLower = lower;
        }
        else
        {
            BN_T_SELECT.TextUpper = seltext;
            BN_T_SELECT.TextLower = " ";
        }

        BN_T_SELECT.Refresh();
    }

    /// <summary>
    /// Hides the three panel buttons and sends them behind the canvas, then refreshes the canvas.
    /// </summary>
    void ToolPanel_Hide()
    {
        BI_T_OK.Hide();
        BI_T_CANCEL.Hide();
        BN_T_SELECT.Hide();
        BI_T_OK.SendToBack();
        BI_T_CANCEL.SendToBack();
        BN_T_SELECT.SendToBack();
        CanvasPanel.Refresh();
    }

    /// <summary>
    /// Does not hide the controls directly. It sends TOOL_PANEL_HIDE through pm_interface, and only
    /// when pm_interface exists.
    /// </summary>
    void ToolPanel_Kill()
    {
        if (pm_interface != null)
            pm_interface.SendGeneralSignal(this, penmapcore.net.GeneralSignal.TOOL_PANEL_HIDE);
    }


    /// <summary>
    /// The three panel buttons each forward their press as a matching GeneralSignal.
    /// </summary>
    private void BI_T_OK_Click(object sender, EventArgs e)
{
    pm_interface.SendGeneralSignal(this, penmapcore.net.GeneralSignal.TOOL_PANEL_BUTTTON_OK);
}

private void BI_T_CANCEL_Click(object sender, EventArgs e)
{
    pm_interface.SendGeneralSignal(this, penmapcore.net.GeneralSignal.TOOL_PANEL_BUTTTON_CANCEL);
}

private void BN_T_SELECT_Click(object sender, EventArgs e)
{
    pm_interface.SendGeneralSignal(this, penmapcore.net.GeneralSignal.TOOL_PANEL_BUTTTON_SELECT);
}

    /// <summary>
    /// Runs the first-use wizard as a state machine. mode selects which form is shown, and each
    /// form's loop repeats until its result changes mode, so results not handled simply show the
    /// form again. A Retry sets prompt, which skips the remaining stages and restarts the outer
    /// loop at the mode just chosen.
    /// </summary>
    public static void FirstUseSequenceEx(Form parent)
    {
        // Skips the wizard entirely when the settings folder has lang.txt and texthint is set.
        if ((File.Exists(PEFolders.PE_folders.Folder_Settings+"\\lang.txt")) && (penmapcore.net.@global.texthint))
            return;

        int mode = 0;
        bool finished = false;
        bool clipenabled = false;

        while (!finished)
        {
            bool prompt = false;
            // Only the OK result leaves the first page. Every other result beeps and shows the
            // page again.
            while (mode == 0)
            {
                Form_FU_0 fu = new Form_FU_0();

                DialogResult rid = global.Show_Dialog(parent, fu);
                if (rid == DialogResult.OK)
                    mode = 1;
                else
                    penmapcore.net.Sounds.PlayBeep(penmapcore.net.oursounds.beep);

                clipenabled = fu.clipenabled;
            }
            
            // After the first page, texthint ends the wizard.
            if (penmapcore.net.@global.texthint)
                return;

            string part1="";
            string part2="";
            // part1 and part2 start from the first two entries of the serial file, but only when
            // it has more than one entry. The serial file is reloaded on every pass of the outer
            // loop.
            List<string> sarr = intaface.loadserialfile();
            if (sarr.Count > 1)
            {
                part1 = sarr[0];
                part2 = sarr[1];
            }

            if (!prompt)
            {
                while (mode == 1)
                {
                    Form_FU_1 fu1 = new Form_FU_1(sarr);
                    DialogResult rid = global.Show_Dialog(parent, fu1);
                    switch (rid)
                    {
                        // Retry goes back to the first page, and Ignore leaves the wizard. OK and
                        // Abort both keep the two parts from the form and move on to stage 2.
                        case DialogResult.Retry: mode = 0; prompt = true; break;
                        case DialogResult.Ignore: return;
                        case DialogResult.OK:
                        case DialogResult.Abort:
                            part1 = fu1.part1;
                            part2 = fu1.part2;
                            mode = 2;
                            break;
                    }
                }
            }

            if (!prompt)
            {
                while (mode == 2)
                {
                    Form_FU_2 fu2 = new Form_FU_2();
                    DialogResult rid = global.Show_Dialog(parent, fu2);
                    switch (rid)
                    {
                        // Retry here returns to stage 1 on the next pass, skipping the first page
                        // because mode is no longer 0.
                        case DialogResult.Retry: mode = 1; prompt = true; break;
                        case DialogResult.Ignore: return;
                        case DialogResult.OK:
                            mode = 3;
                            break;
                    }
                }
            }

            if (!prompt)
            {
                while (mode == 3)
                {
                    Form_FU_3 fu3 = new Form_FU_3(part1, part2, clipenabled);
                    DialogResult rid = global.Show_Dialog(parent, fu3);
                    if (rid == DialogResult.OK)
                    {
                        mode = 4;
                    }
                    else if (rid == DialogResult.Retry)
                    {
                        mode = 2;
                        prompt = true;
                    }
                }
            }
            if (!prompt)
            {
                while (mode == 4)
                {
                    Form_FU_4 fu4 = new Form_FU_4(clipenabled);
                    fu4.SetData(cud);

                    DialogResult rid = global.Show_Dialog(parent, fu4);
                    if (rid == DialogResult.OK)
                    {
                        mode = 5;
                    }
                    else if (rid == DialogResult.Retry)
                    {
                        mode = 3;
                        prompt = true;
                    }
                }
            }

            // fromlicense is reset on every pass. It is true only when stage 5 ends with OK and
            // stage 6 follows in the same pass. After Ignore, prompt forces a new pass, so stage 6
            // is shown with false.
            bool fromlicense = false;
            if (!prompt)
            {
                while (mode == 5)
                {
                    Form_FU_5 fu5 = new Form_FU_5(clipenabled);
                    fu5.SetCud(cud);
                    DialogResult rid = global.Show_Dialog(parent, fu5);

                    switch (rid)
                    {
                        case DialogResult.Retry: mode = 4; prompt = true; break;
                        case DialogResult.Ignore: mode = 6; prompt = true; break;
                        case DialogResult.OK: fromlicense = true; mode = 6; break;
                    }
                }
            }

            if (!prompt)
            {
                while (mode == 6)
                {
                    Form_FU_6 fu6 = new Form_FU_6(fromlicense);
                    DialogResult rid = global.Show_Dialog(parent, fu6);
                    if (rid == DialogResult.OK)
                    {
                        mode = 7;
                    }
                    else if (rid == DialogResult.Retry)
                    {
                        mode = 4;
                        prompt = true;
                    }
                }
            }

            if (!prompt)
            {
                while (mode == 7)
                {
                    // The wizard finishes only when the last page returns OK. Any other result
                    // shows that page again.
                    Form_FU_7 fu7 = new Form_FU_7();
                    DialogResult rid = global.Show_Dialog(parent, fu7);
                    if (rid == DialogResult.OK)
                    {
                        finished = true;
                        mode = 8;
                    }
                }
            }
        }
    }

}
}
