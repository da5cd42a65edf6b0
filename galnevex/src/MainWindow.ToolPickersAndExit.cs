/*
 * Connects the main window's picker menus, the stakeout start, application exit and the GPS start
 * to the pm_interface core. Each picker follows the same path: an opener method calls
 * AutoSaveInhibit_CounterChange with true, builds a picker bounded by ESCODE0 and MB_1 with a
 * callback, and presents it over CanvasPanel next to the clicked control. The callback closes the
 * picker, switches on the integer it returned to run one pm_interface action or dialog, and then
 * calls AutoSaveInhibit_CounterChange with false. StartStakeout picks GNSS or total station and
 * sets up buttons and markers for it. ExitRequested saves or discards the survey, tears down
 * timers and event links, and then hides, disposes or kills the process.
 */
namespace galnevex
{
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using penmapcore.net;
using PEFolders;
using GalsaNor;

public partial class MainWindow : AAForm
{
//************** Here we coordinate all the menu items from the picker tabs ***************
// code, ID, Edit, Export, Workspace, Settings


public void CodeChangeGraphic(object sender)
{
    // picker for symbology change
    try
    {
        // Reads the escode selected by escodeindex; an out-of-range index throws, the empty catch
        // swallows it and the click does nothing.
        escode es = pm_interface.escodes[pm_interface.escodeindex];
        switch (es.FeatureType)
        {
            // Only linear and areal codes get the graphic picker; point codes and any other
            // feature type leave without opening a picker or touching the autosave counter.
            case escodefeature.LINEAR:
            case escodefeature.AREAL:
                // Called with true only once a picker is certain to open; GFXPicker_Event makes
                // the matching false call after the choice, so the pair spans the picker's life.
                @global.AutoSaveInhibit_CounterChange("", true, 34);
                // The picker is fitted between ESCODE0's bottom edge and MB_1's top edge, the same
                // bounds every picker here uses, and reports its result to GFXPicker_Event.
                GFXPickerArea gfpick = new GFXPickerArea(new GFXPickerParent.GFXPicker_EventHandler(GFXPicker_Event), ESCODE0.Bottom, MB_1.Top);      // previously SWITCH_LINETYPE 
                // sender must be a Control for the cast; if it is not, the cast throws inside the
                // try and no picker is shown.
                gfpick.Present(CanvasPanel, (Control)sender);
                break;
            case escodefeature.POINT:
            default: break;
        }     
    }
    catch
    {
    }
}

void GFXPicker_Event(object sender, GFXPicker_EventArgs e)
{
    // the escode current read is changed
    try
    {
        // The picker is closed in its own try, so a failed cast or Finish still lets the chosen
        // graphic below be applied and the counter released.
        GFXPickerParent parent = (GFXPickerParent)sender;
        parent.Finish();      
    }
    catch
    {
    }

    // Generic acts as "nothing chosen": only another graphic type is written to the current
    // escode, followed by a refresh of the code button.
    if (e.gfxsel != escodetype.Generic)
    {
        pm_interface.ESCODE_GraphicChanged(e.gfxsel);
        SetCurrentCodeButton();
    }

    // Runs whether or not a type was chosen, balancing the true call made in CodeChangeGraphic.
    @global.AutoSaveInhibit_CounterChange("", false, 33);
}

public void IDfunctionPick(object sender)
{
    // picker for ID selection
    try
    {
        // Counter called with true here and with false at the end of IDPicker_Event, after the
        // chosen action has run.
        @global.AutoSaveInhibit_CounterChange("", true, 32);
        Picker_ID idpick = new Picker_ID(new Picker_BasicParent.PickerBasic_EventHandler(IDPicker_Event), ESCODE0.Bottom, MB_1.Top);    // previously ID_PICK
        idpick.Present(CanvasPanel, (Control)sender);
    }
    catch
    {
    }
}


private void IDPicker_Event(object sender, MultiPurposeEventArgs e)
{
    // old code Hndl_RespondMessageBox
    try
    {
        Picker_ID parent = (Picker_ID)sender;
        parent.Finish();
    }
    catch
    {
    }


    // The picker's choice arrives in an_int: 1 to 4 go to the matching respond_menu_id_ handler
    // and 5 opens RunTableManager; 0 or any other value does nothing.
    int picked = e.an_int;
    switch (picked)
    {
        case 1:
            pm_interface.respond_menu_id_node();
            break;
        case 2:
            pm_interface.respond_menu_id_graphic();
            break;
        case 3:
            pm_interface.respond_menu_id_measure();
            break;
        case 4:
            pm_interface.respond_menu_id_orthogonal();
            break;
        case 5:
            RunTableManager();
            break;
        default:
            break;
    }
    // Called only after the chosen action returns, so the whole action runs between the true and
    // false counter calls.
    @global.AutoSaveInhibit_CounterChange("", false, 31);
}

public void EditfunctionPick(object sender)
{
    // picker for editting points etc, code fp_editpick
    try
    {
        long longx1 = 24;    // linework node ed
        long longx2 = 25;
        int lx = longx1.CompareTo(longx2);
        longx1 = 30;    // m2_editpick to edit cols 1
        lx = longx1.CompareTo(longx2);

        // Counter called with true; EditPicker_Event makes the matching false call once the edit
        // action has run.
        @global.AutoSaveInhibit_CounterChange("", true, 30);
        Picker_Edit editpick = new Picker_Edit(new Picker_BasicParent.PickerBasic_EventHandler(EditPicker_Event), ESCODE0.Bottom, MB_1.Top, @global.BrandenburgAdditions, false);     // previously EDIT_PICK
        editpick.Present(CanvasPanel, (Control)sender);
    }
    catch
    {
    }

}


// Picker_Edit responses
void EditPicker_Event(object sender, MultiPurposeEventArgs e)
{
    try
    {
        Picker_Edit parent = (Picker_Edit)sender;
        // Hidden before Finish, so the picker is no longer on screen while the chosen edit action
        // below runs.
        parent.Hide();
        parent.Finish();
    }
    catch
    {
    }

    // Values 8 to 11 have no case and, like 0, do nothing; 5, 6, 7 and 12 to 15 each call one
    // respond_menu_ action.
    int outnum = e.an_int;
    switch (outnum)
    {
        case 1:
            pm_interface.respond_menu_deleteitem(false);
            break;
        case 2:
            pm_interface.respond_menu_textadjust();
            break;
        case 3:
            pm_interface.respond_menu_symboladjust();
            break;
        case 4:
            pm_interface.respond_menu_addGIS();
            break;
        case 5:             // only for BtlnSpec
            pm_interface.respond_menu_offsets();
            break;
        case 6:
            pm_interface.respond_menu_getpolypath();
            break;
        case 7:
            pm_interface.respond_menu_splitdistance();
            break;
        case 12:
            // Section replacement is refused with a translated message while a replace or a split
            // is already pending, so a second one cannot start over the first.
            if (@global.ReplaceSectionPending || @global.SplitPending)
                MessageBox.Show(AATools.GetTrText("_Notavail"));
            else
                pm_interface.respond_menu_replacesection();
            break;
        case 13:
            pm_interface.respond_menu_splitarea2();
            break;
        case 14:
            pm_interface.respond_menu_clipboardadd(false);
            break;
        case 15:
            pm_interface.respond_menu_buildGISGFX();
            break;
        default:
            break;
    }
    // Balances the true call in EditfunctionPick; it runs for every value, including those that do
    // nothing.
    @global.AutoSaveInhibit_CounterChange("", false, 29);
}

public void ExportfunctionPick(object sender)
{
    // picker for export formats
    try
    {
        // Counter called with true; ExportPicker_Event makes the matching false call at its end.
        @global.AutoSaveInhibit_CounterChange("", true, 28);
        Picker_Export r_export = new Picker_Export(new Picker_BasicParent.PickerBasic_EventHandler(ExportPicker_Event), ESCODE0.Bottom, MB_1.Top);
        r_export.Present(CanvasPanel, (Control)sender);
    }
    catch
    {
    }
}


private void ExportPicker_Event(object sender, MultiPurposeEventArgs e)
{
    // old code Hndl_RespondMessageBox
    Picker_Export parent;
    try
    {
        parent = (Picker_Export)sender;
        parent.Hide();
        parent.Finish();
    }
    catch
    {
    }

    // 0 and 6 fall through without action; 8 to 10 are diagnostic and temporary-export entries
    // rather than file formats.
    int outnum = e.an_int;
    switch (outnum)
    {
        case 0: break;
        case 1:
            Export_Unv();  // old ImportUnvFloor        
            break;
        case 2:
            pm_interface.respond_menu_exportdxf(false);
            break;
        case 3:
            pm_interface.savesurvey(true, false);
            break;
        case 4:
            pm_interface.respond_menu_exportnodebase();
            break;
        case 5:
            // Shape export needs both permission from allow_respond_menu_exportshape and an
            // existing target folder; if GetTargetShapeFolder returns a path that does not exist,
            // break leaves without exporting.
            if (pm_interface.allow_respond_menu_exportshape())
            {
                string exppath = GetTargetShapeFolder(PE_folders.Folder_Export);
                if (Directory.Exists(exppath) == false) break;
                pm_interface.respond_menu_exportshape(exppath);
            }
            break;
        case 7:
            // session report
            pm_interface.respond_menu_report();
            break;
        case 8:
            // A diagnostics menu: 0 shows the WRAP report, 1 arms the exception timer, 2 shows the
            // autosave trace, 3 lists resource files; any other answer does nothing.
            switch (pm_interface.messx_5Choice(this, "Report", "Generate exception", "Trace", "Resources", "Cancel", "Recording"))
            {
                case 0:
                    Form_GeneralChoose fgc = new Form_GeneralChoose(pm_interface.st.WRAP.Report, "Recording", 9f, true);
                    fgc.ShowDialog();
                    break;
                case 1:
                    // Enabled is kept false until Tick is attached, then set true; timexgen_Tick
                    // first fires about 3000 ms later, after this menu and the picker have gone.
                    Timer timex = new Timer();
                    timex.Enabled = false;
                    timex.Interval = 3000;
                    timex.Tick += new EventHandler(timexgen_Tick);  // to basetypeguifuncs.cs
                    timex.Enabled = true;
                    break;
                case 2:
                    // Shows @global.tempdiags in a Form_GeneralChoose through @global.Show_Dialog,
                    // unlike case 0 which calls ShowDialog directly.
                    Form_GeneralChoose fgc2 = new Form_GeneralChoose(@global.tempdiags, "Autosave trace", 10f, false);
                    @global.Show_Dialog(fgc2);
                    break;
                case 3:
                    // Builds twelve lines, six pairs of a "--Name--" header then its file name,
                    // e.g. "--FileName_Codes--" followed by st.FileName_Codes.
                    List<string> tempstr2 = new List<string>();
                    tempstr2.Add("--FileName_Template--");
                    tempstr2.Add(pm_interface.st.FileName_Template);
                    tempstr2.Add("--FileName_Layer--");
                    tempstr2.Add(pm_interface.st.FileName_Layer);
                    tempstr2.Add("--FileName_Symbol--");
                    tempstr2.Add(pm_interface.st.FileName_Symbol);
                    tempstr2.Add("--FileName_Schema--");
                    tempstr2.Add(pm_interface.st.FileName_Schema);
                    tempstr2.Add("--FileName_Codes--");
                    tempstr2.Add(pm_interface.st.FileName_Codes);
                    tempstr2.Add("--FileName_SOFcodes--");
                    tempstr2.Add(pm_interface.st.FileName_SOFcodes);
                    Form_GeneralChoose fgc3 = new Form_GeneralChoose(tempstr2, "Resources", 10f, true);
                    @global.Show_Dialog(fgc3);
                    break;
                default: break;
            }
            break;
        case 9:
            // Only opens the import file dialog and shows its result and file name, e.g. "OK> "
            // plus the path; nothing is imported.
            FileDialogResult frx1 = pm_interface.OpenDialog(PE_folders.Folder_Import, AATools.GetTrText("_Filter26"), 1);
            MessageBox.Show(frx1.Dialogresult + "> " + frx1.FileName);

            break;
        case 10:
            // Target is a fixed "temporary" subfolder: an export folder X gives "X\temporary"; it
            // is created if missing and emptied before the silent shape export.
            string tempfold = PE_folders.FolderStandard_Export + "\\temporary";
            if (Directory.Exists(tempfold) == false) Directory.CreateDirectory(tempfold);
            string[] delfiles = Directory.GetFiles(tempfold);
            for (int k = 0; k < delfiles.Length; k++)
            {
                // Each delete has its own try, so a locked or vanished file skips only that file
                // and the others are still removed.
                try
                {
                    File.Delete(delfiles[k]);
                }
                catch
                {
                }
            }

            pm_interface.respond_menu_exportshapesilent(tempfold);

            break;
        default:
            break;
    }
    // Balances the true call in ExportfunctionPick after whichever export or diagnostic ran.
    @global.AutoSaveInhibit_CounterChange("", false, 27);
}

public void SettingsPick(object sender)
{
    // picker for settings and attributes
    try
    {
        // Counter called with true; SettingsPicker_Event makes the matching false call at its end.
        @global.AutoSaveInhibit_CounterChange("", true, 26);
        Picker_Settings r_settings = new Picker_Settings(new Picker_BasicParent.PickerBasic_EventHandler(SettingsPicker_Event), ESCODE0.Bottom, MB_1.Top);
        r_settings.Present(CanvasPanel, (Control)sender);
    }
    catch
    {
    }
}


private void SettingsPicker_Event(object sender, MultiPurposeEventArgs e)
{
    // old code Hndl_RespondMessageBox
    Picker_Settings parent;

    try
    {
        parent = (Picker_Settings)sender;
        parent.Hide();
        parent.Finish();
    }
    catch
    {
    }

    // 0 and 5 do nothing; 1 reopens properties through PropertiesPick with this window as sender.
    int outnum = e.an_int;
    switch (outnum)
    {
        case 0: break;
        case 1:
            PropertiesPick((object)this);   // rearranged Feb 15
            break;
        case 2:
            pm_interface.respond_menu_DTM();
            break;
        case 3:
            // selects the set used by the pmini
            pm_interface.respond_menu_gfxsymbol();
            break;
        case 4:
            // Form_Custom gets the current MainCollectSet; on OK the edited set is saved,
            // MainCollect emptied, the set reloaded by ref, the list rebuilt and quick keys
            // reloaded. savecollect must run before loadcollect, or the reload reads the previous
            // set.
            Form_Custom f4 = new Form_Custom(pm_interface);
            f4.SetData(MainCollectSet);
            if (@global.Show_Dialog(f4) == DialogResult.OK)
            {
                savecollect(f4.UsedSet);
                MainCollect.Clear();
                loadcollect(ref MainCollectSet);
                populateCollectList();

                @global.quickKeys.Load();
            }
            Focus(); // no forms displays from this button
            break;
        case 6:
            Form_Features f2 = new Form_Features();
            // AddCopyOnly is true while an escode is running, and is set before the dialog is
            // shown so the form can act on it.
            f2.AddCopyOnly = pm_interface.ESCODE_SomethingIsRunning();
            if (@global.Show_Dialog(f2) == DialogResult.OK)
            {
                // The script is taken and the form hidden before the three-way question: answer 0
                // saves with false, 1 with true, and any other answer discards the script.
                List<string> nstrings = f2.tempbank.GetScript();
                f2.Hide();
                switch (pm_interface.messx_3Choice(this,AATools.GetTrText("Form_Features_Mess1"), AATools.GetTrText("Form_Features_Mess2"), AATools.GetTrText("Form_Features_Mess3"), AATools.GetTrText("Form_Features_Title1")))
                {
                    case 0:
                        pm_interface.ProcessFeatureSave(nstrings, false);
                        break;
                    case 1:
                        pm_interface.ProcessFeatureSave(nstrings, true);
                        break;
                    default:
                        break;
                }
            }
            break;
        case 7:
            try
            {
                // gps7_allowSimulButt is set before form_Properties2 opens; exceptions from
                // building or showing the form are swallowed so the counter release below still
                // runs.
                @global.gps7_allowSimulButt = true;
                penmapcore.net.form_Properties2 tempform = new penmapcore.net.form_Properties2(pm_interface);
                DialogResult yzc = @global.Show_Dialog(tempform);
                Focus();
            }
            catch
            {
            }
            break;
        default:
            break;
    }
    // Balances the true call in SettingsPick.
    @global.AutoSaveInhibit_CounterChange("", false, 25);
}

public void WorkspacePick(object sender)
{
    // picker for import functions
    try
    {
        // Counter called with true; WorkspacePicker_Event makes the matching false call at its
        // end.
        @global.AutoSaveInhibit_CounterChange("", true, 24);
        Picker_Workspace r_other = new Picker_Workspace(new Picker_BasicParent.PickerBasic_EventHandler(WorkspacePicker_Event), ESCODE0.Bottom, MB_1.Top);
        r_other.Present(CanvasPanel, (Control)sender);
    }
    catch
    {
    }
}

private void WorkspacePicker_Event(object sender, MultiPurposeEventArgs e)
{
    // old code Hndl_RespondMessageBox, signals from picker - Workspace
    if (InvokeRequired)
    {
        // Off the UI thread the handler re-enters itself through Invoke, which blocks until the
        // UI-thread call has run the whole body, counter release included, so this call only
        // returns.
        WorkspacePicker_Event_Callback sd1 = new WorkspacePicker_Event_Callback(WorkspacePicker_Event);
        try
        {
            Invoke(sd1, new object[] { sender, e });
        }
        catch
        {
        }
        return;
    }

    Picker_Workspace parent;
    try
    {
        parent = (Picker_Workspace)sender;
        parent.Hide();
        parent.Finish();
    }
    catch
    {
    }

    // 0, 4 and 8 do nothing, as does any value above 9; case 2 passes null to
    // respond_menu_importdxf.
    int outnum = e.an_int;
    switch (outnum)
    {
        case 0: break;
        case 1:
            pm_interface.respond_menu_importunv();
            break;
        case 2:
            pm_interface.respond_menu_importdxf(null);
            break;
        case 3:
            pm_interface.respond_menu_importpoints();
            break;
        case 5:
            pm_interface.respond_menu_shapelist();
            break;
        case 6:
            pm_interface.respond_menu_backgroundmaps();
            break;
        case 7:
            pm_interface.addlayertoolbox();
            break;
        case 9:
            pm_interface.respond_menu_importshapeforeground();
            break;
        default:
            break;
    }
    @global.AutoSaveInhibit_CounterChange("", false, 23);
}

public void StartStakeout(int nodeindex, bool verifyMode)
{
    bool useGNSS = false;
    bool useTS = false;

    // Cleared before any check, so it stays false even when no instrument is chosen and the method
    // leaves without starting.
    @global.stakescalevalid = false;

    // GNSS counts as available whenever a gpsunit object exists.
    useGNSS = pm_interface.gpsunit != null;
    if (pm_interface.TSunit != null)
    {
        // A total station counts only when its ResectionIndex is a valid node in the store;
        // otherwise it is treated as absent.
        if (@global.thestore.IsValidNodeIndex(pm_interface.TSunit.ResectionIndex))
        {
            useTS = true;
        }
    }

    bool UseGPSActions = false;
    bool UseTSActions = false;

    // With both available the user chooses: 0 GNSS, 1 total station, and any other answer leaves
    // both flags false so neither block below runs. With one available it is used without asking;
    // with none nothing starts.
    if (useGNSS)
    {
        if (useTS)
        {
            switch (pm_interface.messx_3Choice(this, AATools.GetTrText("_GNSS"), AATools.GetTrText("_TotStn"), AATools.GetTrText("_Cancel"), AATools.GetTrText("_Stakeout")))
            {
                case 0: UseGPSActions = true; break;
                case 1: UseTSActions = true; break;
                default: break;
            }
        }
        else
        {
            UseGPSActions = true;
        }
    }
    else
    {
        if (useTS)
        {
            UseTSActions = true;
        }
    }
    if (UseGPSActions)
    {
        // Layout is suspended while mode, buttons and sizes change, and resumed before the stake
        // object starts and markers are drawn.
        SuspendLayout();
        pm_interface.EnsureStakeobject(true);
        // nodeindex 17 gives Running plus StartWithIndex(17) below; -1 gives Initial, and no node
        // is started.
        UpdateStakeStage(nodeindex >= 0 ? StakeOutStage.Running : StakeOutStage.Initial);
        SetMainButtons(MainButtonMode.Demandstake);
        pm_interface.StakeObject.SetMode(true);
        // VerifyMode is set only on this GNSS path; the total station path leaves it as it is.
        pm_interface.StakeObject.VerifyMode = verifyMode;
        pm_interface.StakeObject.StakeOutEvent += new Stakeout.StakeoutEventHandler(StakeObject_StakeOutEvent);
        MainScrollPos = 0;
        SetTopButtons(TopButtonMode.Stakeout);
        if (nodeindex < 0)      // nodeindex positive from point list manager use and mark navigatate from that
        {
            // Button images are reset here only when no node is given, whereas the total station
            // path always resets them.
            SetMainButtonImages();
        }
        ResizeButtons();    // these can get themselves out of sync
        ResumeLayout();
        if (nodeindex >= 0)     // do graphics mark navigation or graphic mark click, prodnodes frompointmanager is false
        {
            // Inside this block the condition holds, so FromPointManager is always set true.
            pm_interface.StakeObject.FromPointManager = nodeindex >= 0;
            pm_interface.StakeObject.StartWithIndex(nodeindex, true);
        }
        // Stakeout and verified markers are drawn first and the map invalidated after, so the
        // redraw shows them.
        pm_interface.DrawStakeoutMarkers();
        pm_interface.DrawVerifiedMarkers();
        pm_interface.RedrawMap(RedrawMapMode.Invalidate, 39);
        return;
    }
    if (UseTSActions)
    {
        SuspendLayout();
        // Total station path: EnsureStakeobject and SetMode both get false, and the TS button and
        // top strip modes are used.
        pm_interface.EnsureStakeobject(false);
        UpdateStakeStage(nodeindex >= 0 ? StakeOutStage.Running : StakeOutStage.Initial);
        SetMainButtons(MainButtonMode.DemandstakeTS);
        pm_interface.StakeObject.SetMode(false);
        pm_interface.StakeObject.StakeOutEvent += new Stakeout.StakeoutEventHandler(StakeObject_StakeOutEvent);
        MainScrollPos = 0;
        SetTopButtons(TopButtonMode.Stakeout_TS);
        SetMainButtonImages();
        ResizeButtons();
        // The stakeout total station button is set from whether the instrument is already running.
        ChangeStakeoutTotStnButton(pm_interface.TSunit.Running);
        ResumeLayout();
        if (nodeindex >= 0)     // do graphics mark navigation or graphic mark click, prodnodes frompointmanager is false
        {
            pm_interface.StakeObject.FromPointManager = nodeindex >= 0;
            pm_interface.StakeObject.StartWithIndex(nodeindex, true);
        }
        pm_interface.DrawStakeoutMarkers();
        pm_interface.DrawVerifiedMarkers();
        pm_interface.RedrawMap(RedrawMapMode.Invalidate, 40);
        return;
    }
}

public void SimpleMessBox(object sender, string message, string title)
{
    // Passes the call straight to messx_Simple with the same sender, message and title.
    pm_interface.messx_Simple(sender, message, title);
}



private void ExitRequested()
{
    // bugtrace records how far the shutdown got; each later step overwrites it with its own value.
    bugtrace = 99;
    if (InvokeRequired)
    {
        // Off the UI thread the method re-enters through Invoke, which blocks until the UI-thread
        // run ends; any exception from it is swallowed and this call returns.
        ExitRequestedCallback sd1 = new ExitRequestedCallback(ExitRequested);
        try
        {
            bugtrace = 1;
            Invoke(sd1);
        }
        catch
        {
        }
        bugtrace = 2;
        return;
    }

    try
    {
        bugtrace = 3;
        // Pending window messages are processed before shutdown begins.
        Application.DoEvents();
        bugtrace = 4;
        bool saveFailed = false;
        bugtrace = 5;
        try
        {
            // statustimer is stopped so its tick cannot run during shutdown; a failure only shows
            // a message and the exit carries on.
            statustimer.Enabled = false;
        }
        catch(Exception e)
        {
            MessageBox.Show(AATools.GetTrText("_messBx055") + " " + AATools.GetTrText("_gl_Exception") + " " + e.Message);
        }
        bugtrace = 6;

        string message = "";
        string message2 = "";
        string message3 = "";
        bool troubleExit = false;
        bool hasCrashed = false;
        bool exitCancelled = false;
        bugtrace = 7;
        if (@global.modified)
        {
            bugtrace = 8;
            // Defaults to Yes: when allowExitWithoutSave is false no box is shown and the survey
            // is saved before closing.
            DialogResult class_dr = DialogResult.Yes;
            if (@global.allowExitWithoutSave)
            {
                try
                {
                    message = AATools.GetTrText("_messx35");
                    // message2 gets the PDTfilename of the last file only when a last file name
                    // exists; otherwise the box shows message alone.
                    if (@global.lastfilename != null && @global.lastfilename.Length > 0)
                    {
                        message = AATools.GetTrText("_messx35");
                        message2 = pm_interface.PDTfilename(@global.lastfilename);
                    }

                    form_Exitbox exitbox = new form_Exitbox();
                    exitbox.SetMessage(message, message2, @global.modified);
                    pm_interface.Sound(oursounds.So_querybeep);
                    // The box's result picks the branch below; if building or showing it throws,
                    // the catch shows the error and class_dr stays Yes, so the survey is saved.
                    class_dr = @global.Show_Dialog(exitbox);

                    exitbox.Dispose();
                    exitbox = null;
                    Focus();  // we dont show a form but the following code does
                }
                catch (Exception f)
                {
                    MessageBox.Show("error d:" + f.Message);
                }
            }
            bugtrace = 9;

            switch (class_dr)
            {
                case DialogResult.OK:
                    // OK closes without saving: CloseDown runs first, then the .rec file next to
                    // the last file is deleted, ignoring failures.
                    troubleExit = !pm_interface.CloseDown(ref message3, ref hasCrashed);
                    if (@global.lastfilename != "")
                    {
                        // e.g. lastfilename "dir\job.pdt" gives "dir\job.rec".
                        string apname = Path.GetDirectoryName(@global.lastfilename) + @"\" + Path.GetFileNameWithoutExtension(@global.lastfilename) + ".rec";
                        try
                        {
                            File.Delete(apname);
                        
                        }
                        catch
                        {
                        }
                    }
                    @global.modified = false;
                    if (pm_interface.TSunit != null) pm_interface.TSunit.ResectionIndex = -1;
                    break;
                case DialogResult.Yes:
                    // Yes saves first; a failed save sets saveFailed, which later keeps the backup
                    // list file. Here modified and ResectionIndex are cleared before CloseDown,
                    // whereas OK clears them after.
                    if (!pm_interface.savesurvey(true, @global.SilentExit))
                        saveFailed = true;
                    @global.modified = false;
                    if (pm_interface.TSunit != null) pm_interface.TSunit.ResectionIndex = -1;
                    troubleExit = !pm_interface.CloseDown(ref message3, ref hasCrashed);
                    break;
                default:
                    // Any other result cancels: troubleExit and exitCancelled are both set so the
                    // window stays open, and AutoSave is restored from memAutoSaveEnabled.
                    troubleExit = true;
                    exitCancelled = true;
                    pm_interface.AutoSave = memAutoSaveEnabled;
                    break;
            }
            bugtrace = 10;
        }
        else
        {
            bugtrace = 11;
            try
            {
                // Unmodified survey: close down directly; an exception leaves troubleExit false,
                // so the exit still proceeds.
                troubleExit = !pm_interface.CloseDown(ref message3, ref hasCrashed);
            }
            catch (Exception)
            {
                bugtrace = 12;
            }

            bugtrace = 13;
        }
        bugtrace = 14;
        // message3 is filled by CloseDown; when hasCrashed is also set a second translated message
        // follows.
        if (message3 != "")
        {
            MessageBox.Show(message3);
            if (hasCrashed)
                MessageBox.Show(AATools.GetTrText("_messBx056"));

        }
        bugtrace = 15;

        // Outside Demo mode a false result from CloseDown is expected, so troubleExit is cleared
        // unless the user cancelled; in Demo mode a failed close also keeps the window open.
        if (startMode != StartUp.StartMode.Demo && !exitCancelled) troubleExit = false;       // on return from normal mode, we will have a result where this is true, so correct it
        if (troubleExit)
        {
            // Exit abandoned: the status timer stopped above is restarted and the autosave counter
            // called with false.
            MessageBox.Show(AATools.GetTrText("_messBx057"));
            statustimer.Enabled = true;

            @global.AutoSaveInhibit_CounterChange("", false, 22);
        }
        else
        {
            bugtrace = 16;
            // Store, background data and surplus are cleared and old files cleaned before the full
            // backup, then the last file's .pdt is combined.
            pm_interface.st.Clear(false, true);     // forge7,forge8
            bugtrace = 17;
            pm_interface.clearbackgrounddata();
            bugtrace = 18;
            pm_interface.ClearSurplus("");
            bugtrace = 19;
            pm_interface.CleanupOldFiles();    // cross-reference to the other one at the end
            bugtrace = 20;

            CopyTools dofullbackupres = new CopyTools();
            dofullbackupres.DoFullBackup(false);
            bugtrace = 21;

            if (@global.lastfilename != null && @global.lastfilename != "")    // we're going to the splash screen - show the previous file immediately. This is a copy and not the original file
            {
                // e.g. lastfilename "dir\job.rec" gives "dir\job.pdt", passed to Combine with
                // true, true.
                string combpath = Path.GetDirectoryName(@global.lastfilename) + @"\" + Path.GetFileNameWithoutExtension(@global.lastfilename) + ".pdt";
                pm_interface.Combine(combpath, true, true);
            }

            if (startMode != StartUp.StartMode.Demo && @global.intface.launchpad != null)
            {
                // Started by the launcher (outside Demo mode) the window only hides and returns so
                // the launcher carries on; clearing modified stops the exit question from being
                // asked again. A start of the program itself with arguments ends as a plain one.
                @global.modified = false;     // avoid exit query
                Hide();
                return; // let launcher go on
            }

            primitives.diagnostic("ExitRequested: LaunchpadReload");
            // Reached outside the launcher case; the LaunchpadReload signal goes out before any
            // teardown.
            pm_interface.SendGeneralSignal(this, GeneralSignal.LaunchpadReload);
            //*****************************
            // Disassociate IntPtrs held   
            //*****************************

            SOL_global.InShutdown = true;
            // InShutdown is set before the teardown steps below begin.
            try
            {
                bugtrace = 22;
                if (statustimer != null)
                {
                    // Tick is detached before Dispose, so no handler stays linked to the disposed
                    // timer.
                    statustimer.Tick -= new EventHandler(statustimer_Tick); // to basetypeguifuncs.cs
                    statustimer.Dispose();
                }
                if (!saveFailed)      // if tryUpdateMain had an issue saving it may have to work under new instructions
                {
                    // Runs only when saveFailed is false; a missing file is skipped by the Exists
                    // check.
                    if (File.Exists(primitives.backuplistname))
                        File.Delete(primitives.backuplistname);
                }
                bugtrace = 23;
            }
            catch
            {
                bugtrace = 24;
            }
            try
            {
                bugtrace = 25;
                // Every pm_interface event handler is detached so the core object holds no
                // delegates into this window once it is disposed; removal matches by target and
                // method although a new delegate is built. An exception shows a message and the
                // exit continues.
                pm_interface.ESChange_Event -= new penmapcore.net.intaface.ESChange_EventHandler(intaface_ESChange_Event);
                pm_interface.MainWinProgressSet -= new penmapcore.net.intaface.MainWinProgressSetHandler(pm_interface_MainWinProgressSet);
                pm_interface.EnableButton_Event -= new penmapcore.net.intaface.EnableButton_EventHandler(pm_interface_EnableButton_Event);
                pm_interface.LatchButton_Event -= new penmapcore.net.intaface.LatchButton_EventHandler(pm_interface_LatchButton_Event);
                pm_interface.ButtonText_Event -= new penmapcore.net.intaface.ButtonText_EventHandler(pm_interface_ButtonText_Event);
                pm_interface.TopSelectionEnable_Event -= new penmapcore.net.intaface.TopSelectionEnable_EventHandler(pm_interface_TopSelectionEnable_Event);
                pm_interface.TotStnStateEvent -= new penmapcore.net.intaface.TotalStationStateHandler(pm_interface_TotStnStateEvent);
                pm_interface.RoverAntHtChangedEvent -= new penmapcore.net.intaface.AntHtChangedEventHandler(pm_interface_AntHtChangedEvent);
                pm_interface.MainModalStateEvent -= new penmapcore.net.intaface.MainModalStateHandler(pm_interface_MainModalStateEvent);
                pm_interface.MainModalEnableEvent -= new penmapcore.net.intaface.MainModalEnableHandler(pm_interface_MainModalEnableEvent);
                pm_interface.RADIOchannelstreamWanted_Event -= new penmapcore.net.intaface.RADIOchannelstreamWanted_EventHandler(pm_interface_RADIOchannelstreamWanted_Event);
                pm_interface.NTRIPstreamWanted_Event -= new penmapcore.net.intaface.NTRIPstreamWanted_EventHandler(pm_interface_NTRIPstreamWanted_Event);
                pm_interface.GSMParameterWanted_Event -= new penmapcore.net.intaface.GSMParameterWanted_EventHandler(pm_interface_GSMParameterWanted_Event);
                pm_interface.SBASParameterWanted_Event -= new penmapcore.net.intaface.SBASParameterWanted_EventHandler(pm_interface_SBASParameterWanted_Event);
                pm_interface.RTXParameterWanted_Event -= new penmapcore.net.intaface.RTXParameterWanted_EventHandler(pm_interface_RTXParameterWanted_Event);
                pm_interface.NewSensorEvent -= new penmapcore.net.intaface.NewSensorEventHandler(pm_interface_NewSensorEvent);
                pm_interface.StakeoutAccept_Event -= new penmapcore.net.intaface.StakeoutAcceptEventHandler(pm_interface_StakeoutAccept_Event);
                pm_interface.GeneralSignal_Event -= new penmapcore.net.intaface.GeneralSignalEventHandler(pm_interface_GeneralSignal_Event);
                pm_interface.GeneralSignalPlus_Event -= new penmapcore.net.intaface.GeneralSignalPlusEventHandler(pm_interface_GeneralSignalPlus_Event);
                pm_interface.RefreshStripEvent -= new penmapcore.net.intaface.RefreshStripEventHandler(pm_interface_RefreshStripEvent);
                pm_interface.MouseDownIdleEvent -= new penmapcore.net.intaface.MouseDownIdleEventHandler(pm_interface_MouseDownIdleEvent);
                pm_interface.MouseCoordEvent -= new penmapcore.net.intaface.MouseCoordEventHandler(pm_interface_MouseCoordEvent);
                pm_interface.MouseUpEvent -= new penmapcore.net.intaface.MouseUpEventHandler(pm_interface_MouseUpEvent);
                pm_interface.GPSrunningEvent -= new penmapcore.net.intaface.GPSrunningEventHandler(pm_interface_GPSrunningEvent);
                pm_interface.TSResectionEvent -= new penmapcore.net.intaface.TSResectionEventHandler(pm_interface_TSResectionEvent);
                pm_interface.TopMessageEvent -= new penmapcore.net.intaface.TopMessageStripEvent(pm_interface_TopMessageEvent);
                pm_interface.GISpresentEvent -= new penmapcore.net.intaface.GISpresentEventHandler(pm_interface_GISpresentEvent);
                pm_interface.RedrawForceEvent -= new penmapcore.net.intaface.RedrawForceEventHandler(pm_interface_RedrawForceEvent);
                pm_interface.GPSButtonOffEvent -= new penmapcore.net.intaface.GPSButtonOffEventHandler(pm_interface_GPSButtonOffEvent);
                pm_interface.GPSStartEvent -= new penmapcore.net.intaface.GPSStartEventHandler(pm_interface_GPSStartEvent);
                pm_interface.PointNumberUpdate_Event -= new penmapcore.net.intaface.PointNumberEventHandler(pm_interface_PointNumberUpdate_Event);
                pm_interface.TSrunningEvent -= new penmapcore.net.intaface.TSrunningEventHandler(pm_interface_TSrunningEvent);
                pm_interface.PrismOffsetChangedEvent -= new intaface.SignalPrismOffsetChanged(pm_interface_PrismOffsetChanged_Event);
                pm_interface.SendCoords -= new intaface.SendCoordsEventHandler(pm_interface_SendCoords);   // Aug 09 disassociate

                bugtrace = 26;
            }
            catch (Exception ex)
            {
                bugtrace = 27;
                MessageBox.Show(AATools.GetTrText("_messBx059") + " " + ex.Message);
                bugtrace = 28;
            }
            try
            {
                bugtrace = 29;
                // Closediag is called only when pm_interface exists, and any exception from it is
                // ignored.
                if (pm_interface != null)
                    pm_interface.Closediag();
                bugtrace = 30;
            }
            catch (Exception)
            {
                bugtrace = 31;
            }

            bugtrace = 32;
            // Messages queued during the teardown are processed before the window goes.
            Application.DoEvents();

            //*****************************
            // Terminate execution
            //*****************************
            bugtrace = 33;
            Trace.WriteLine("ExitRequested Mode: " + startMode.ToString());
            // Demo mode ends the whole process; other modes only hide and dispose the window.
            if (startMode == StartUp.StartMode.Demo)
            {
                Process.GetCurrentProcess().Kill();     // Hide+ && Dispose did not seem to work, cpu=99 after termination
            }
            else
            {
                Hide();
                Dispose();
            }

            bugtrace = 34;
        }
    }
    catch (Exception)
    {
        // An exception anywhere above is swallowed, with only bugtrace set, so the method ends
        // without a message.
        bugtrace = 25;
    }
} // end ExitRequested


private void TurnOnGPS(bool fromBTdiscoveryFinish)
{
    // With no gpsunit object at all, the else branch sends control to DoNewGPSconfigure.
    if (pm_interface.gpsunit != null)
    {
        if (pm_interface.GPSvalidForProduct)
        {
            // A unit whose manufacturer is None and model unclassified is configured through
            // DoNewGPSconfigure instead of being started.
            if (pm_interface.gpsunit.GPS_manufacturer() == gpsmanufacturer.None && pm_interface.gpsunit.GPS_model() == gpsmodel.unclassified)    // a brand new receiver when in manufacturer mode
            {
                DoNewGPSconfigure();
                return;
            }
            else
            {
                // An already running receiver returns at once, so repeated calls do not re-add
                // display clients or restart it.
                if (pm_interface.gpsunit.Running) return;

                // When fromBTdiscoveryFinish is true the base or rover switch is skipped;
                // otherwise Linework mode passes false and every other mode true.
                if (!fromBTdiscoveryFinish)
                {
                    switch (@global.mainButtonMode)
                    {
                        case MainButtonMode.Linework:
                            pm_interface.gpsunit.SwitchToBaseOrRover(false);
                            break;

                        default:
                            pm_interface.gpsunit.SwitchToBaseOrRover(true);
                            break;

                    }
                }

                // Both display clients are added before StartGPS, so they are in place when the
                // receiver starts.
                pm_interface.gpsunit.AddDisplayClient(GPSBUTTON);   // assume existent
                pm_interface.gpsunit.AddDisplayClient(GPSTOPSTRIP);
                // GPS_ON holds StartGPS's result; the satellite button is changed, with -2, only
                // when the start succeeded.
                GPS_ON = pm_interface.gpsunit.StartGPS();

                if (GPS_ON)
                {
                    ChangeSatButton(-2);
                }
                if (pm_interface.StakeObject != null)
                {
                    // Set only when a stake object exists; without one nothing is requested.
                    pm_interface.StakeObject.RequestStartSelectNodeOnLine = true;       // do it when the first dispatcher happens
                }
                // Set after every start attempt, whether or not StartGPS succeeded.
                stripmaybecompromised = true;
            }
        }
        else
        {
            // Receiver exists but GPSvalidForProduct is false: only a translated message is shown
            // and nothing starts.
            MessageBox.Show(AATools.GetTrText("_messBx105"));
        }
    }
    else
    {
        // no gps unit - work it out from the expected stock - believed obsolescent
        DoNewGPSconfigure();
        return;
    }

} // end TurnOnGPS
}  // end class
}  // end namespace
