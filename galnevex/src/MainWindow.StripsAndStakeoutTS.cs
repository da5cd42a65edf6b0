/*
 * Handles the main window's coding buttons, the upper point-number strip, the table manager
 * toggle, the epoch cancel button, the canvas drawing and slider menu items, and the screen
 * updates for total-station stakeout events. Most handlers call Transient_Kill first, and the
 * coding handlers also return early while In_GrabSuspend is set. Shared state lives in
 * pm_interface, in global flags such as mainButtonMode, pnformat, pointnumberactive and
 * pointnumberstriptop, and in codecommentmode. Service_StakeOutEvent_TS turns each event into a
 * stake stage and into text on MB_N1 and MB_N3 through SetStakeoutButton and the line and vertical
 * helpers. The two reset methods detach the event handler and put the window back into search
 * mode.
 */
using penmapcore.net;
using GalsaNor;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace galnevex
{
public partial class MainWindow : AAForm
{

/// <summary>
/// Runs only while coding is active, and the index checks keep escodeindex within escodes, so an
/// empty list or a negative index returns with nothing changed.
/// </summary>
void ButtonCodeGFX_Click(object sender, EventArgs e)
{
if (In_GrabSuspend) return;
Transient_Kill(TransientKillSource.general);

if (pm_interface.codingactive)
    {
    if (pm_interface.escodeindex < 0) return;

    if (pm_interface.escodeindex >= pm_interface.escodes.Count) return;

    try
    {
    // A code that has already started is handled by its current graphic type, and one that has not
    // started goes to CodeChangeGraphic. For a started line or arc, only the piped poly and piped
    // arc feature types react, by asking the interface to toggle between poly and arc; other
    // feature types have no effect.
    escode escodetemp1 = pm_interface.ESCODE_GetCurrentCode();

    /* UPGRADE - Check if in graphic continue *already* mode */
    if (escodetemp1.Started)
        {
        // Are we in a *multi* graphic

        switch (escodetemp1.CurrentGraphic)
            {
            case escodetype.graphic_arc:
            case escodetype.graphic_line:
            case escodetype.obsolete_line: // Remember a vector group is a special case, you need to select the lines and ACTION them
                switch (escodetemp1.FeatureType)
                    {
                    case escodefeature.Piped_poly:
                    case escodefeature.Piped_arc:
                        pm_interface.ESCODE_RequestPolyArcToggle();
                        break;
                    default:
                        break;
                    }
                break;

            // A started block, image, text or ellipse graphic can't be switched from here, so a
            // message is shown, with both strings looked up by key through AATools.GetTrText.
            case escodetype.graphic_blk_annotation:
            case escodetype.graphic_blk_embedded:
            case escodetype.graphic_image:
            case escodetype.graphic_text:
            case escodetype.graphic_ellipse:
                SimpleMessBox(sender, AATools.GetTrText("_messx8"), AATools.GetTrText("_Notavail"));
                break;

            default:
                break;
            }
        }
    else
        {
        CodeChangeGraphic(sender);
        }
    }
catch
    {

    }
    }
}


/// <summary>
/// Picks one action in a fixed priority: a pending section replace, then a pending area split, then
/// the continue-linestring function when the button carries function 100, and only otherwise
/// closing the current code. Each earlier branch returns, so with both replace and split pending,
/// only PerformSectionReplace runs on this click.
/// </summary>
void ButtonCodeEnd_Click(object sender, EventArgs e)
{
if (In_GrabSuspend) return;

/* Section Replacing*/

if (penmapcore.net.global.ReplaceSectionPending)
    {
    // This branch and the split branch return without calling Transient_Kill, unlike the two later
    // paths.
    PerformSectionReplace();
    return;
    }

/* Splitting area */
if (penmapcore.net.global.SplitPending)
    {
    PerformAreaSplit();
    return;
    }

/* Continue Linestring  */

if (ButtonCodeEnd.ButtonFunction == 100) // its this button
    {
    Transient_Kill(TransientKillSource.general);
    pm_interface.ESCODE_RequestExtend(); // Not an auto-close action, so leave coding in place
    return;
    }

/* Is anything being coded that needs closing... */
Transient_Kill(TransientKillSource.general);
// Reached only when no replace, split or continue function applies.
pm_interface.ESCODE_EndClose();
}


/// <summary>
/// Toggles CloseOnEnd on the code at escodeindex, and SetCurrentCodeButton then redraws the button
/// to show the new state. Nothing happens while a section replace or split is pending, when coding
/// is inactive, or when the index is out of range. A second right-click restores the original
/// value.
/// </summary>
void ButtonCodeEnd_RightClick(object sender, EventArgs e)
    {
    if (In_GrabSuspend) return;

    Transient_Kill(TransientKillSource.general);

    /* Splitting area */
    if (penmapcore.net.global.ReplaceSectionPending || penmapcore.net.global.SplitPending)
        { // n/a
        return;
        }

    if (pm_interface.codingactive)
        {
        if (pm_interface.escodeindex < 0) return;

        if (pm_interface.escodeindex >= pm_interface.escodes.Count) return;

        try
            {
            escode escodetemp1 = pm_interface.escodes[pm_interface.escodeindex];
            escodetemp1.CloseOnEnd = !escodetemp1.CloseOnEnd;
            SetCurrentCodeButton();
            }
        catch
            {

            }
        }
    }

void ButtonCodeGIS_Click(object sender, EventArgs e)
{
if (In_GrabSuspend) return;
Transient_Kill(TransientKillSource.general);

/* Section Replacing*/
if ((penmapcore.net.global.ReplaceSectionPending) || (penmapcore.net.global.SplitPending))
    { // n/a
    return;
    }

// Adding GIS data is blocked while a section replace or area split is pending, the same checks the
// end-button handlers make.
pm_interface.ESCODE_AddGIS();
}


#region "Slider buttons"

/// <summary>
/// Pan mode is toggled only when DC_Zin and DC_Zin2 share the same Left position; otherwise the
/// handler returns before transients are cleared. SetFeatureZoomButtons runs after the flip so the
/// buttons show the new FeaturePanMode.
/// </summary>
void FeatureZoom_RightClick(object sender, EventArgs e)
{

/* Its the scroll up/down condition */
if (DC_Zin.Left != DC_Zin2.Left) return;

Transient_Kill(TransientKillSource.general);
FeaturePanMode = !FeaturePanMode;
SetFeatureZoomButtons();
}

#endregion


#region "Main Top Strip Functions"

/*
These are buttons that often change...
*/

void SetUpperStripDisplay()
{
// Can be called from a thread other than the UI thread. In that case it calls itself again through
// Invoke, which waits for the call to finish, and returns, so the controls are touched only on the
// thread that owns them.
if (InvokeRequired)
    { // We need to use a delegate to access the correct control thread (onresize call this).
    SetUpperStripDisplayCallback call = new SetUpperStripDisplayCallback(SetUpperStripDisplay);
    Invoke(call);
    return;
    }

/* This is for the pointname format etc functions */

PNStrip_Number.Visible = global.visiblenumbersystem;


// Decides which strip is in front. In the feature-measuring and stakeout-search modes the
// point-number strip is shown only when a number format is set (pnformat above zero) and
// pointnumberstriptop is true; with pnformat 0 or the flag off, TopStrip comes forward. The
// colours show the numbering state: white text and black button text when pointnumberactive is
// set, red on both when it is not.
switch (global.mainButtonMode)
    {
    // In this mode neither strip is brought forward; only the colours change.
    case MainButtonMode.measuring_jobs: // Not visible, but update in case
        PNStrip_Number.ForeColor = global.pointnumberactive ? (Color.White) : (Color.Red);
        ButtonPointNumber.ForeColor = global.pointnumberactive ? (Color.Black) : (Color.Red);
        break;

    case MainButtonMode.measuring_features:
    case MainButtonMode.measuring_features2:
    case MainButtonMode.stakeout_search:
    case MainButtonMode.stakeout_search_t:

        if ((global.pnformat > 0) && (global.pointnumberstriptop)) // Also not if blank:
            {
            PNStrip.BringToFront();

            PNStrip_Number.ForeColor = global.pointnumberactive ? (Color.White) : (Color.Red);
            ButtonPointNumber.ForeColor = global.pointnumberactive ? (Color.Black) : (Color.Red);
            }
        else
            {
            TopStrip.BringToFront();
            }
        break;
    default:
        TopStrip.BringToFront();
        break;
    }
}

/// <summary>
/// Update the comment symbol in the strip comment button - from code|comment|note
/// </summary>
void  Update_PNStrip_Comment_Icon()
{
// codecommentmode picks the pencil image: modes 1, 2 and 3 each have their own image name, and any
// other value, including 0, uses the plain one. Nothing changes when BIS is null.
if (BIS != null)
    {
    switch (codecommentmode)
        {
        case 1:
            PNStrip_Comment.image = BIS.GetImageFromNameIfAvailable("#B_PENCIL_C1");
            break;
        case 2:
            PNStrip_Comment.image = BIS.GetImageFromNameIfAvailable("#B_PENCIL_C2");
            break;
        case 3:
            PNStrip_Comment.image = BIS.GetImageFromNameIfAvailable("#B_PENCIL_C3");
            break;
        default:
            PNStrip_Comment.image = BIS.GetImageFromNameIfAvailable("#B_PENCIL");
            break;
        }

    PNStrip_Comment.RefreshQuick();
    }
}

/// <summary>
/// Update the text in the strip button - from code|comment|note|monument
/// Also updates the bottom button if used and defaulted to comment|note
/// </summary>

void Update_PNStrip_Comment_Display()
{
// Fetches the text that matches codecommentmode from the point system: modes 1 to 3 pass that
// number to GetNote, and any other value reads the code; each call passes -1 as its last argument.
// The icon is refreshed afterwards even when there is no point system.
if (penmapcore.net.global.thestore.pointsystem != null)
    {
    string t = "";

    switch (codecommentmode)
        {
        case 1:
            t = penmapcore.net.global.thestore.pointsystem.GetNote(1, -1); // Comment
            break;
        case 2:
            t = penmapcore.net.global.thestore.pointsystem.GetNote(2, -1); // Note
            break;
        case 3:
            t = penmapcore.net.global.thestore.pointsystem.GetNote(3, -1); // Monument note
            break;
        default:
            t = penmapcore.net.global.thestore.pointsystem.GetCode(-1);
            break;
        }

    // The same text and mode are also passed on to the bottom point-code button.
    PNStrip_Comment.Text = t;

    /* Special case - the bottom comment button default to note or comment if its a C|N option */
    UpdatePointCodeButton(t, codecommentmode);
    }

Update_PNStrip_Comment_Icon();
}

void PNStrip_Comment_RightClick(object sender, EventArgs e)
{
// The mode from before the dialog is kept in pp, so the display is refreshed if the mode differs
// when the handler finishes.
int pp = codecommentmode;

Transient_Kill(TransientKillSource.general);

if (penmapcore.net.global.thestore.pointsystem != null)
    {
    // Only point systems that support a code plus three notes open the dialog. For any other point
    // system the mode is forced back to 0, the code view.
    if (penmapcore.net.global.thestore.pointsystem.supportsCodePlus3Notes) // Lookups or all stored Codes-plus3notes
        {
        Form_C3N formA = new Form_C3N(pm_interface, codecommentmode);

        if (penmapcore.net.global.Show_Dialog(formA) == DialogResult.OK)
            {
            penmapcore.net.global.thestore.pointsystem.PutCode(formA.Code);
            penmapcore.net.global.thestore.pointsystem.PutNotes(formA.notes);

            // The dialog's dmode is accepted only as 1, 2 or 3; any other value, such as -1 or 4,
            // becomes 0. Cancelling the dialog leaves the code, the notes and the mode as they
            // were.
            switch (formA.dmode)
                { // 0,1,2,3
                case 1:
                case 2:
                case 3:
                    codecommentmode = formA.dmode;
                    break;
                default:
                    codecommentmode = 0;
                    break;
                }

            // Two handlers
            Update_PNStrip_Comment_Display();
            }
        }
    else
        codecommentmode = 0;

    /* Selected a different mode of code|comment|note|mon */

    if (codecommentmode != pp)
        Update_PNStrip_Comment_Display();

    Update_PNStrip_Comment_Icon();
    }
}

/// <summary>
/// In the listed modes, and only when a number format is set, this toggles pointnumberactive, and
/// SetUpperStripDisplay then recolours the number strip and the number button. With pnformat 0 the
/// flag is left as it is.
/// </summary>
void PNStrip_Number_RightClick(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);

switch (global.mainButtonMode) // NOTE: These events only respond in certain modes where visible new numberbutton or old numberbutton... sector
    {
    case MainButtonMode.measuring_features:
    case MainButtonMode.measuring_features2:
    case MainButtonMode.stakeout_search:
    case MainButtonMode.stakeout_search_t:
    case MainButtonMode.measuring_jobs:
        if (global.pnformat > 0)
            {
            global.pointnumberactive = !global.pointnumberactive;
            SetUpperStripDisplay();
            }
        break;
    default: // Do nothing
        break;
    }
}

/// <summary>
/// The same toggle as the right-click, except that measuring_jobs is not among the accepted modes
/// and transients are not cleared first.
/// </summary>
void PNStrip_Number_DoubleClick(object sender, EventArgs e)
{
switch (global.mainButtonMode) // NOTE: These events only respond in certain modes where visible new numberbutton or old numberbutton... sector
    {
    case MainButtonMode.measuring_features:
    case MainButtonMode.measuring_features2:
    case MainButtonMode.stakeout_search:
    case MainButtonMode.stakeout_search_t:
        if (global.pnformat > 0)
            {
            global.pointnumberactive = !global.pointnumberactive;
            SetUpperStripDisplay();
            }
        break;
    default: // Do nothing
        break;
    }
}

/// <summary>
/// The sender is cast to ROOT_Button. ButtonFunction 901 turns the table manager on and 902 turns
/// it off, and either way the setting is saved under "TM_visible" in config before the button is
/// updated. Any other function does nothing, and a failing cast is caught and ignored.
/// </summary>
void TablesButton_RightClick(object sender, EventArgs e)
    {
    Transient_Kill(TransientKillSource.general);
    if (sender != null)
        {
        try
            {
            ROOT_Button mAA1A = (ROOT_Button)sender;
            switch (mAA1A.ButtonFunction)
                {
                case 901:// Show
                    global.useTableManager = true;
                    config.UpdateEntry("TM_visible", global.useTableManager);
                    UpdateTablesButton();
                    break;
                case 902:// Hide
                    global.useTableManager = false;
                    config.UpdateEntry("TM_visible", global.useTableManager);
                    UpdateTablesButton();
                    break;
                default:
                    break;
                }
            }
        catch
            {

            }
        }
    }

/// <summary>
/// Flips pointnumberstriptop, which SetUpperStripDisplay reads to choose between PNStrip and
/// TopStrip. For example, with pnformat 2 and the flag set, one right-click clears the flag and
/// brings TopStrip forward.
/// </summary>
void Logo_RightClick(object sender, EventArgs e)
{
switch (global.mainButtonMode) // These events only respond in certain modes where visible new numberbutton or old numberbutton... section
    {
    case MainButtonMode.measuring_features:
    case MainButtonMode.measuring_features2:
    case MainButtonMode.stakeout_search:
    case MainButtonMode.stakeout_search_t:
        if (global.pnformat > 0)
            {
            global.pointnumberstriptop = !global.pointnumberstriptop;
            SetUpperStripDisplay();
            }
        break;
    default: // Do nothing
        break;
    }
}

#endregion

#region "Event Cancels"

/// <summary>
/// The sender's ButtonID decides how averaging ends: ID 1 calls StopAveragingUseData, and any other
/// ID calls StopAveraging with a reason string. Both paths do nothing when gpsunit is null.
/// </summary>
void EpochButton_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);

ROOT_ClearButton tt = (ROOT_ClearButton)sender;

if (tt.ButtonID == 1)
    {
    if (pm_interface.gpsunit != null)
        {
        pm_interface.gpsunit.StopAveragingUseData(); // Use last data - this is now safe and correct if there are any "lost epoch" counts, as long as they are below the minimum
        }
    }
else
    {
    if (pm_interface.gpsunit != null)
        {
        pm_interface.gpsunit.StopAveraging("Epoch cancel button");
        }
    }
}

#endregion

#region "Development/other"

void testmenu_boldsculpt_Click(object sender, EventArgs e)
{
// The sculpt length scales with the multipliers height: a height of 10 gives 40 here and in the
// plain sculpt option, and 120 in the two contour options. The bold and non-bold variants differ
// only in the last call.
Transient_Kill(TransientKillSource.general);

/* Overall lines */
CanvasPanel.SetChildrenSculptLen((int)(pm_interface.multipliers.Height * 4));

CanvasPanel.SetChildrenSculpt(true);
CanvasPanel.SetChildrenSculptBold(true);
}

void testmenu_sculpt_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);

/* Overall lines */
CanvasPanel.SetChildrenSculptLen((int)(pm_interface.multipliers.Height * 4));
CanvasPanel.SetChildrenSculpt(true);
CanvasPanel.SetChildrenSculptBold(false);
}

void testmenu_Plain_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);

// A length of 0 with sculpt and bold both off puts the canvas children back to plain drawing.
CanvasPanel.SetChildrenSculptLen(0);
CanvasPanel.SetChildrenSculpt(false);
CanvasPanel.SetChildrenSculptBold(false);
}

void testmenu_Contour_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
/* Overall lines */
CanvasPanel.SetChildrenSculptLen((int)(pm_interface.multipliers.Height * 12));
CanvasPanel.SetChildrenSculpt(true);
CanvasPanel.SetChildrenSculptBold(false);
}

void testmenu_boldcontoured_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
/* Overall lines */
CanvasPanel.SetChildrenSculptLen((int)(pm_interface.multipliers.Height * 12));
CanvasPanel.SetChildrenSculpt(true);
CanvasPanel.SetChildrenSculptBold(true);
}

void testmenuD0_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);

// The dilution handlers differ only in the value they pass to SetChildrenDilution: 0, 1, 2, 3, 5,
// 10, 20, 40 or 99.
CanvasPanel.SetChildrenDilution(0);
}

void testmenuD1_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general); CanvasPanel.SetChildrenDilution(1);
}

void testmenuD2_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
CanvasPanel.SetChildrenDilution(2);
}

void testmenuD3_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
CanvasPanel.SetChildrenDilution(3);
}

void testmenuD5_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
CanvasPanel.SetChildrenDilution(5);
}

void testmenuD10_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
CanvasPanel.SetChildrenDilution(10);
}

void testmenuD20_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
CanvasPanel.SetChildrenDilution(20);
}

void testmenuD40_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general); CanvasPanel.SetChildrenDilution(40);
}

void testmenuDopaque_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general); CanvasPanel.SetChildrenDilution(99);
}

void testmenu_scrollmanual_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
// The slider options set MainSliderMode and, when it is on, SliderIndicatorFrom and SliderPartial.
// They then rebuild the buttons for the current mode and resize them, so the new layout takes
// effect at once.
MainSliderMode = false;
SetMainButtons(global.mainButtonMode);
ResizeButtons();
}

void menuItem_dragfullB_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
MainSliderMode = true;
SliderIndicatorFrom = true;
SliderPartial = false; // Full Strength
SetMainButtons(global.mainButtonMode);
ResizeButtons();
}

void menuItem_dragpartB_Click(object sender, EventArgs e)
{
Transient_Kill(TransientKillSource.general);
MainSliderMode = true;
SliderIndicatorFrom = true;
SliderPartial = true; // Partial Strength
SetMainButtons(global.mainButtonMode);
ResizeButtons();
}
#endregion

#region "Gps Stakeout"
/*-------------------------
\\\ DESTROY STAKEOUT
-------------------------*/

void ResetGPSstakeout()
{
// Stops the running stakeout and returns the window to GPS search. The handler is removed before
// StopAndCleanup, so no event raised during cleanup reaches StakeObject_StakeOutEvent. Layout
// stays suspended while the stage, main and top buttons, images and sizes are rebuilt, the scroll
// position is reset to 0 and the view zooms to the last stake point; it is resumed once at the
// end.
if (pm_interface.StakeObject != null)
    {
    pm_interface.StakeObject.StakeOutEvent -= new Stakeout.StakeoutEventHandler(StakeObject_StakeOutEvent);
    pm_interface.StakeObject.StopAndCleanup(3);

    SuspendLayout();

    UpdateStakeStage(StakeOutStage.start); // titles

    SetMainButtons(MainButtonMode.stakeout_search);
    pm_interface.StakeObject.SetMode(true);// Search mode
    MainScrollPos = 0;
    SetTopButtons(TopButtonMode.stakeout_search);
    SetMainButtonImages();
    ResizeButtons();
    pm_interface.zoomstakelast();
    ResumeLayout();
    }
}

void ResetTSstakeout()
{
// Same steps as ResetGPSstakeout, but it enters total-station search, with SetMode(false) and the
// stakeout_search_t button sets.
if (pm_interface.StakeObject != null)
    {
    pm_interface.StakeObject.StakeOutEvent -= new Stakeout.StakeoutEventHandler(StakeObject_StakeOutEvent);
    pm_interface.StakeObject.StopAndCleanup(3);

    SuspendLayout();

    UpdateStakeStage(StakeOutStage.start);

    SetMainButtons(MainButtonMode.stakeout_search_t);
    pm_interface.StakeObject.SetMode(false);// Search mode
    MainScrollPos = 0;
    SetTopButtons(TopButtonMode.stakeout_search_t);
    SetMainButtonImages();
    ResizeButtons();
    pm_interface.zoomstakelast();
    ResumeLayout();
    }
}

/// <summary>
/// Always writes the text, but replaces the image and function only when the button's function
/// differs from MainStake entry MainStakeSetIndex; otherwise a plain Refresh repaints the new text.
/// This file uses entries 9, 10 and 13 to 16.
/// </summary>
public void SetStakeoutButton(ref DALNEDOR_RectButton rb, string text, int MainStakeSetIndex)
{
rb.Text = text;
int i = (int)MainStake[MainStakeSetIndex].Function;
if (rb.ButtonFunction != i)
    {
    rb.SetImageAndFunction(MainStake[MainStakeSetIndex].BitMap, i);
    }
else
    {
    rb.Refresh();
    }
}

/// <summary>
/// Acts only when UseVertical is set. A NaN zoff blanks the text, shows the space image and sets
/// the gauge to NaN. Otherwise go_up picks the up or down image. A zoff above 1 is shown with two
/// decimals and smaller values with three, so 1.2345 reads "1.23" and 0.5 reads "0.500", each
/// followed by the unit suffix. The gauge gets -zoff when going up, so go_up with zoff 0.25 sets it
/// to -0.25.
/// </summary>
private void SetStakeOutVerticalIndicators(StakeoutEventArgs fe)
{
if (pm_interface.StakeObject != null)
    {
    if (pm_interface.StakeObject.UseVertical)
        {
        if (double.IsNaN(fe.zoff))
            {
            BN_Stakeout.Text = "  ";
            BN_Stakeout.image = GetImageFromMButtonType(M_buttonbarfunc.stakeout_space);
            BN_Stakeout.Refresh();
            BO_Stakeout.Value = double.NaN; // pressure gauge
            BO_Stakeout.Refresh();
            }
        else
            {
            if (fe.go_up)
                {
                BN_Stakeout.image = GetImageFromMButtonType(M_buttonbarfunc.stakeout_z_up);
                }
            else
                {
                BN_Stakeout.image = GetImageFromMButtonType(M_buttonbarfunc.stakeout_z_down);
                }

            if (fe.zoff > 1)
                BN_Stakeout.Text = fe.zoff.ToString("F2", NumberFormatInfo.InvariantInfo) + (pm_interface.StakeObject.Stakeunitssuffix);
            else
                BN_Stakeout.Text = fe.zoff.ToString("F3", NumberFormatInfo.InvariantInfo) + (pm_interface.StakeObject.Stakeunitssuffix);

            BN_Stakeout.Refresh();

            if (fe.go_up)
                BO_Stakeout.Value = -fe.zoff;
            else
                BO_Stakeout.Value = fe.zoff;

            BO_Stakeout.Refresh();
            }
        }
    }
}

/// <summary>
/// Used when chain and offset are invalid. It shows "--" and sets the gauge to 0 rather than NaN,
/// and it leaves the current image unchanged.
/// </summary>
private void SetStakeOutVerticalIndicatorsNull()
{
if (pm_interface.StakeObject != null)
    {
    if (pm_interface.StakeObject.UseVertical)
        {
        BN_Stakeout.Text = "--";
        BN_Stakeout.Refresh();
        BO_Stakeout.Value = 0.0;
        BO_Stakeout.Refresh();
        }
    }
}

/// <summary>
/// Picks one bold Tahoma size for MB_N1 and MB_N3 from the larger of the two magnitudes: 9 up to
/// 99.999, 8 up to 999.999 and 7 beyond that. For example, chain 150.2 with offset -3 gives size 8,
/// and chain 1200 gives size 7. New fonts are created only when MB_N1's current size differs, and
/// MB_N3 is set together with it.
/// </summary>
void SetStakeOutLineValues(double chain, double offset)
{
if (pm_interface.StakeObject != null)
    {
    if ((Math.Abs(chain) > 99.999) || (Math.Abs(offset) > 99.999))
        {
        if ((Math.Abs(chain) > 999.999) || (Math.Abs(offset) > 999.999))
            {
            if (MB_N1.Font.Size != 7f)
                {
                MB_N1.Font = new Font("Tahoma", 7f, FontStyle.Bold);
                MB_N3.Font = new Font("Tahoma", 7f, FontStyle.Bold);
                }
            }
        else
            {
            if (MB_N1.Font.Size != 8f)
                {
                MB_N1.Font = new Font("Tahoma", 8f, FontStyle.Bold);
                MB_N3.Font = new Font("Tahoma", 8f, FontStyle.Bold);
                }
            }
        }
    else
        {
        if (MB_N1.Font.Size != 9f)
            {
            MB_N1.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            MB_N3.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            }
        }

    // Both values are shown with three decimals and the unit suffix, on MainStake entries 9 and
    // 10.
    SetStakeoutButton(ref MB_N1, chain.ToString("F3", NumberFormatInfo.InvariantInfo) + (pm_interface.StakeObject.Stakeunitssuffix), 9);
    SetStakeoutButton(ref MB_N3, offset.ToString("F3", NumberFormatInfo.InvariantInfo) + (pm_interface.StakeObject.Stakeunitssuffix), 10);
    }
}

/// <summary>
/// Resets both fonts to size 9 so that "--" is drawn at the default size, then shows it on entries
/// 9 and 10.
/// </summary>
private void SetStakeOutLineNullValues()
{
if (pm_interface.StakeObject != null)
    {
    if (MB_N1.Font.Size != 9f)
        {
        MB_N1.Font = new Font("Tahoma", 9f, FontStyle.Bold);
        MB_N3.Font = new Font("Tahoma", 9f, FontStyle.Bold);
        }

    SetStakeoutButton(ref MB_N1, "--", 9);
    SetStakeoutButton(ref MB_N3, "--", 10);
    }
}

/// <summary>
/// Updates the stake stage and the two main value buttons from a single total-station stakeout
/// event; event modes not listed below are ignored.
/// </summary>
void Service_StakeOutEvent_TS(StakeoutEventArgs fe)
{
string s = "";

switch (fe.eventmode)
    {
    case StakeOutEventMode.search_enter:
        /* This routine now ensures the LRIO buttons are correctly displayed for any image campaign/stakeout ! If Image is incorrect you cannot get the dialog (or little leds) visible.. */
        Set_SO_BigButtonsLRIO();
        // Advanced point stakeout uses the side search stage; every other operation type uses
        // plain search.
        stakeoutoptype etemp = pm_interface.StakeObject.OperationType;
        if (etemp == stakeoutoptype.Advanced_stakeout_points)
            UpdateStakeStage(StakeOutStage.side_search);
        else
            UpdateStakeStage(StakeOutStage.search);

        SetStakeoutPresentation(true, true); // Hit then miss strength 8-3
        break;

    case StakeOutEventMode.search_away:
    case StakeOutEventMode.search_towards:
        stakeoutoptype etemp3 = pm_interface.StakeObject.OperationType;
        if (etemp3 == stakeoutoptype.Advanced_stakeout_points)
            {
            // Moving towards the target keeps the search stage, and moving away switches to the
            // seek stage, or the side seek stage for advanced point stakeout.
            UpdateStakeStage((fe.eventmode == StakeOutEventMode.search_towards) ? StakeOutStage.side_search : StakeOutStage.side_seek);
            }
        else
            {
            UpdateStakeStage((fe.eventmode == StakeOutEventMode.search_towards) ? StakeOutStage.search : StakeOutStage.seek);
            }

        // With tracking on, left/right is a distance shown with three decimals and the unit
        // suffix; with tracking off, it is an angle shown with four decimals and a degree sign.
        // The sign only chooses MainStake entry 13 (negative) or 14, so -0.5 while tracking shows
        // "0.500" on entry 13.
        if (pm_interface.TSunit.IsTracking)
            {
            double dtemp5 = Math.Abs(fe.leftright);
            s = dtemp5.ToString("F3", NumberFormatInfo.InvariantInfo) + (pm_interface.StakeObject.Stakeunitssuffix);
            }
        else
            {
            s = Math.Abs(fe.leftright).ToString("F4", NumberFormatInfo.InvariantInfo) + "°";
            }
        if (fe.leftright < 0.0)
            {
            SetStakeoutButton(ref MB_N1, s, 13);
            }
        else
            {
            SetStakeoutButton(ref MB_N1, s, 14);
            }

        // A negative inout is shown as "--" on entry 15 and leaves the vertical indicators
        // untouched; otherwise goOut chooses entry 15 or 16.
        if (fe.inout >= 0.0)
            {
            s = fe.inout.ToString("F3", NumberFormatInfo.InvariantInfo) + (pm_interface.StakeObject.Stakeunitssuffix);
            if (fe.goOut)
                {
                SetStakeoutButton(ref MB_N3, s, 15);
                }
            else
                {
                SetStakeoutButton(ref MB_N3, s, 16);
                }
            SetStakeOutVerticalIndicators(fe);
            }
        else
            {
            s = "--";
            SetStakeoutButton(ref MB_N3, s, 15);
            }
        break;

    case StakeOutEventMode.seekmode_enter:
        // Prev was not left and right
        MB_N1.ContentAlign = HorizontalAlignment.Left;
        // Entering seek mode changes the button layout: both value buttons are left-aligned and
        // set directly to entries 9 and 10, and MB_N2 is shown.
        MB_N1.SetImageAndFunction(MainStake[9].BitMap, (int)MainStake[9].Function);
        MB_N2.Show(); // Some may turn this off so ensure its on
        MB_N3.ContentAlign = HorizontalAlignment.Left;
        MB_N3.SetImageAndFunction(MainStake[10].BitMap, (int)MainStake[10].Function);
        // 99.9 is below the 99.999 threshold, so this call sets the size 9 font and fills both
        // buttons before the first real values arrive.
        SetStakeOutLineValues(99.9, 99.9); // Allows correct button to show!

        UpdateStakeStage(StakeOutStage.stakeout);
        SetStakeoutPresentation(true, true); // Hit then miss strength 8-3
        break;

    case StakeOutEventMode.stakeout:
        UpdateStakeStage(StakeOutStage.stakeout);

        // Invalid chain and offset show "--" on both buttons and reset the vertical indicators.
        if (fe.ChainOffValid)
            {
            SetStakeOutLineValues(fe.xoff, fe.yoff);
            SetStakeOutVerticalIndicators(fe);
            }
        else
            {
            SetStakeOutLineNullValues();
            SetStakeOutVerticalIndicatorsNull();
            }
        break;

    // Shows the same values as the stakeout case, but under the final solution stage.
    case StakeOutEventMode.final_crosshair:
        UpdateStakeStage(StakeOutStage.final_solution);

        if (fe.ChainOffValid)
            {
            SetStakeOutLineValues(fe.xoff, fe.yoff);
            SetStakeOutVerticalIndicators(fe);
            }
        else
            {
            SetStakeOutLineNullValues();
            SetStakeOutVerticalIndicatorsNull();
            }
        break;

    default:
        break;
    }
}

#endregion

}
}
