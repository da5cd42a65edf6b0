/*
 * Drives the main window's top button strip and feature-coding controls: the battery and
 * home-warning pickers, the logo button's return to Home, the 2D/3D toggle, and the code,
 * undo/redo and zoom buttons. The pickers are paired with their event handlers through the shared
 * @global auto-save inhibit counter, raised when a picker opens and lowered when its event
 * arrives. Mode changes end in SwitchToHome, which resets the main and top button sets.
 * SetZoomMode, SetCodeMode, SetNodeSelectMode and SetNoMode each set which TB_ and code controls
 * are shown. SetCodeMode fills the code buttons from pm_interface's current and non-current escode
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using MapView;
using TagLibLight;

using penmapcore.net;
using PEFolders;
using PMWDCoreWrap;
using DalroRo;
using GalsaNor;

namespace galnevex
{
    public partial class MainWindow : AAForm
    {
        /// <summary>
        /// Opens the battery picker over CanvasPanel, anchored to the clicked control, with the
        /// device, both GPS and total-station battery percentages. It is placed using
        /// ESCODE0.Bottom and MB_1.Top. Any exception is shown to the user as a translated message
        /// rather than propagated.
        /// </summary>
        public void BatteryPick(object sender)
        {
            try
            {
                // Raises the auto-save inhibit while the picker is open; BatteryPicker_Event
                // lowers it again when the picker reports back.
                @global.AutoSaveInhibit_CounterChange("", true, 13);
                Picker_Battery zPB = new Picker_Battery(
                    BatteryPicker_Event, 
                    GetMyBatteryPercent(),
                    GetGPSBattery1Percent(), GetGPSBattery2Percent(),
                    GetTotStnBatteryPercent(), ESCODE0.Bottom, MB_1.Top);
                zPB.Present(CanvasPanel, (Control)sender);
            }
            catch (Exception ex) { MessageBox.Show(GalsaNor.AATools.GetTrText("_gl_Exception") + ex.Message); }
        }

        /// <summary>
        /// Called by the battery picker when it is done; it closes the picker and releases the
        /// auto-save inhibit taken in BatteryPick.
        /// </summary>
        private void BatteryPicker_Event(object sender, MultiPurposeEventArgs e)
        {            
            try
            {
                // The cast and close are wrapped so that a failure here still lets the inhibit
                // counter be lowered below.
                Picker_Battery zPB = (Picker_Battery)sender;
                zPB.Hide();
                zPB.Finish();
            }
            catch { }
            // Outside the try block so the counter is lowered even if the sender is not a
            // Picker_Battery.
            @global.AutoSaveInhibit_CounterChange("", false, 12);
        }

        /// <summary>
        /// Returns the UI to the Home button set: stops epoch and continuous GPS collection, drops
        /// any non-modal method and section view, resets main and top buttons and the scroll
        /// position, then redraws the map only when the Action colouring would change.
        /// </summary>
        private void SwitchToHome()
        {
            // don't ask, to change Action colouring if we've come from a modal mode
            bool forceactioncolours = pm_interface.AboveThreshold();
            // Both threshold values are read before any state changes, so the current result can
            // be compared with what Home mode would give.
            bool forcetoactioncolours = pm_interface.AboveThresholdTest(MainButtonMode.Home);

            StopEpochCollection();
            StopGPSContinuous();

            // Layout is suspended while the button sets and images are swapped so the form lays
            // out once on ResumeLayout instead of after each change.
            this.SuspendLayout();
            pm_interface.killNonModalMethod();
            // -1 clears the section view selection, so ValidSectionViewIndex-based icons fall back
            // to plan.
            pm_interface.SectionViewIndex = -1;
            SetMainButtons(MainButtonMode.Home);
            MainScrollPos = 0;
            SetTopButtons(TopButtonMode.Home);
            SetMainButtonImages();
            ResizeButtons();
            this.ResumeLayout();
            SetUpperStripDisplay();
            local_MainHomeEnable(true);
            // Called a second time after the upper strip display and home enable have run, so the
            // sizes reflect those later changes.
            ResizeButtons();

            // don't ask, to change Action colouring if we've come from a modal mode
            if (forceactioncolours != forcetoactioncolours)
            {
                // A full redraw only when the colouring decision differs; otherwise the map is
                // left as it is to avoid a complete redraw on every return to Home.
                pm_interface.RedrawMap(RedrawMapMode.Complete, 29);
            }
        }

        /// <summary>
        /// Signature used to re-enter Set_2D3D_Button on the UI thread through Control.Invoke.
        /// </summary>
        private delegate void Set_2D3D_Button_Callback();        

        private void Set_2D3D_Button()
        {
            // From a non-UI thread the call is marshalled through Invoke and this invocation
            // returns; an exception from Invoke, such as a missing window handle, is dropped and
            // the icon is left unchanged.
            if (this.InvokeRequired)
            {
                Set_2D3D_Button_Callback thedel = new Set_2D3D_Button_Callback(Set_2D3D_Button);
                try
                {
                    this.Invoke(thedel);
                }
                catch { }
                return;
            }
            TopStrip_2D3D.Image = BIS.GetImageFromNameIfAvailable(@global.Mode2D ? "#B_2D" : "#B_3D");
        }

        private void TopStrip_2D3D_Click(object sender, EventArgs e)
        {
            // Flips the global mode first so Set_2D3D_Button picks the icon for the new state.
            @global.Mode2D = !@global.Mode2D;        
            Set_2D3D_Button();
        }

        /// <summary>
        /// Handles the logo button: depending on the active main mode it stops stakeout, opens the
        /// logo picker, or closes a modal tool, and then either goes Home or redraws to the last
        /// rendered graphic.
        /// </summary>
        private void TopStrip_Logo_Click(object sender, EventArgs e)
        {
            // A true result means the click was used to dismiss a transient item, so nothing else
            // happens.
            if (Transient_Kill(TransientKillSource.general))
            { return; }

            // mbok is set when the current mode has been wound down and Home may be shown;
            // zoomtolast replaces the switch to Home with a redraw.
            bool mbok = false;
            bool zoomtolast = false;

            switch (@global.mainButtonMode)
            {
                case MainButtonMode.Stakeout:
                case MainButtonMode.RoadService:
                    if (pm_interface.StakeObject != null)
                    {
                        // The handler is detached before StopAndCleanup so
                        // StakeObject_StakeOutEvent does not handle anything the cleanup raises.
                        pm_interface.StakeObject.StakeOutEvent -= StakeObject_StakeOutEvent;
                        pm_interface.StakeObject.StopAndCleanup(1);
                        pm_interface.force_stakeautosave(true);
                        pm_interface.zoomstakelast();
                    }
                    mbok = true;
                    break;

                case MainButtonMode.Home:
                    // Home already shows the Home buttons, so the logo opens its picker and mbok
                    // stays false.
                    DoLogoPicker(sender);
                    break;

                case MainButtonMode.RTK:
                    mbok = true;
                    break;

                case MainButtonMode.PointNumberCoding:
                    mbok = true;
                    break;

                case MainButtonMode.Survey:
                    // Both branches allow Home; when coding is running, ESCODE is first told that
                    // the Home menu is being entered.
                    if (pm_interface.ESCODE_SomethingIsRunning())
                    {
                        pm_interface.ESCODE_ChangingToHomeMenu(true);
                        mbok = true;
                    }
                    else
                    {
                        mbok = true;
                    }
                    pm_interface.RedrawMap(RedrawMapMode.NonDestructive, 30);
                    break;

                case MainButtonMode.SurveyInspect:
                case MainButtonMode.Toolbox:
                case MainButtonMode.Virtual:
                case MainButtonMode.Measure:
                    if (pm_interface.MBmodal != null)
                    {
                        // Read before the modal is closed; when true, the logo leads to a redraw
                        // at the last graphic instead of to Home.
                        zoomtolast = pm_interface.MBmodal.inhibitLogoToHome;

                        int messres;
                        toolboxcategory rr = pm_interface.MBmodal.Category;
                        // An OLV tool is closed without asking, as though the user had picked the
                        // first choice.
                        if (rr == toolboxcategory.OLV)
                        {
                            messres = 1;
                        }
                        else
                        {
                            messres = pm_interface.messx_2Choice(this,
                                                    AATools.GetTrText("_Continue") + " " + pm_interface.MBmodal.Name,
                                                    AATools.GetTrText("_Abort") + " " + pm_interface.MBmodal.Name,
                                                    pm_interface.MBmodal.Name + " " + AATools.GetTrText("_active!"));
                        }

                        // Only choice 1 closes the modal tool; any other result leaves it running
                        // and mbok false, so the mode stays as it is.
                        switch (messres)
                        {
                            case 1:
                                // Cleared before the modal is shut down so grab suspension does
                                // not stay set after the tool has gone.
                                In_GrabSuspend = false;                                  
                               
                                pm_interface.MBmodal.CleanPrematureSearchExit();
                                // MBmodal is tested again after CleanPrematureSearchExit, so the
                                // forced close is skipped if it is null by then.
                                if (pm_interface.MBmodal != null)
                                {
                                    pm_interface.MBmodal.PrepareForExternalForcedClose();
                                    // PrepareForExternalForcedClose runs before Close so the tool
                                    // is set up for being closed from outside.
                                    pm_interface.MBmodal.Close(stakeoutexiting: true);
                                }
                                if (pm_interface.ESCODE_SomethingIsRunning())
                                {
                                    pm_interface.ESCODE_ChangingToHomeMenu(true);
                                    mbok = true;
                                }
                                else
                                {
                                    mbok = true;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;

                default:
                    // Modes not listed have no logo action, so the user hears the Bad sound and
                    // nothing changes.
                    pm_interface.Sound(oursounds.Bad);
                    break;
            }

            if (mbok)
            {
                if (zoomtolast)
                {
                    // Points the last rendered index at the final entry of the GFX list before an
                    // immediate redraw; with a count of 5 this gives 4, and with an empty list it
                    // gives -1.
                    pm_interface.st.lastgfxrendered = pm_interface.st.WRAP.GFX_ListCount - 1;
                    pm_interface.RedrawMap(RedrawMapMode.Immediate, 31);
                }
                else
                { 
                    SwitchToHome();
                }
            }
        }

        /// <summary>
        /// Shows the home-warning prompt over CanvasPanel, anchored to the sender, and raises the
        /// auto-save inhibit until HomeWarn_Event lowers it.
        /// </summary>
        public void DoHomeWarn(object sender)
        {
            @global.AutoSaveInhibit_CounterChange("", true, 11);
            HomeWarn HW = new HomeWarn(HomeWarn_Event);
            HW.Present(CanvasPanel, (Control)sender);
        }

        /// <summary>
        /// Closes the home-warning prompt and acts on the choice: 1 and 2 both go Home, telling
        /// ESCODE true or false respectively, while 3 or any other value stays in the current mode.
        /// </summary>
        private void HomeWarn_Event (object sender, HomeWarn_EventArgs e)
        {
            HomeWarn thesender;
            // Closing is wrapped so that a failed cast still lets the choice be handled and the
            // inhibit counter be lowered.
            try
            {
                thesender = (HomeWarn)sender;
                thesender.Finish();
            }
            catch { }
            bool go_home = false;

            switch (e.Choice)
            {
                case 1:
                    pm_interface.ESCODE_ChangingToHomeMenu(true);
                    go_home = true;
                    break;
                case 2:
                    pm_interface.ESCODE_ChangingToHomeMenu(false);
                    go_home = true;
                    break;
                case 3:
                    break;
            }

            if (go_home) { SwitchToHome(); }

            // Runs for every choice, matching the raise in DoHomeWarn.
            @global.AutoSaveInhibit_CounterChange("", false, 10);
        }

        /// <summary>
        /// Maps a top-bar function to its icon from the button image store; the result is null when
        /// BIS is null or when the function has no case here.
        /// </summary>
        private System.Drawing.Bitmap GetImageFromTButtonType(T_buttonbarfunc zbf)
        {
            if (BIS != null)
            {
                switch (zbf)
                {
                    case T_buttonbarfunc.NONE:
                        return BIS.GetImageFromNameIfAvailable("#T_UNKNOWN");

                    case T_buttonbarfunc.PM:
                        return BIS.GetImageFromNameIfAvailable("#T_PM");

                    case T_buttonbarfunc.TM:
                        return BIS.GetImageFromNameIfAvailable("#T_TM");

                    case T_buttonbarfunc.HOME:
                        return BIS.GetImageFromNameIfAvailable("#T_LOGO");

                    case T_buttonbarfunc.ZOOM_ZOOMCURSOR:
                        return BIS.GetImageFromNameIfAvailable("#T_ZOOMCURSOR");

                    case T_buttonbarfunc.ZOOM_ZOOMPAN:
                        return BIS.GetImageFromNameIfAvailable("#T_ZOOMPAN");

                    case T_buttonbarfunc.ZOOM_ZOOMEXT:
                        return BIS.GetImageFromNameIfAvailable("#T_ZOOMEXT");

                    case T_buttonbarfunc.ZOOM_ZOOMBOX:
                        return BIS.GetImageFromNameIfAvailable("#T_ZOOMBOX");

                    case T_buttonbarfunc.ZOOM_ZOOMOUT:
                        return BIS.GetImageFromNameIfAvailable("#T_ZOOMOUT");

                    case T_buttonbarfunc.ZOOM_ZOOMIN:
                        return BIS.GetImageFromNameIfAvailable("#T_ZOOMIN");

                    case T_buttonbarfunc.ZOOM_ZOOMLAST:
                        return BIS.GetImageFromNameIfAvailable("#T_ZOOMLAST");

                    case T_buttonbarfunc.ZOOM_5xZOOMIN:
                        return BIS.GetImageFromNameIfAvailable("#T_ZOOM5IN");

                    case T_buttonbarfunc.PLAN:
                        return BIS.GetImageFromNameIfAvailable("#T_PLAN");

                    case T_buttonbarfunc.SECTION:
                        return BIS.GetImageFromNameIfAvailable("#T_SECTION");

                    case T_buttonbarfunc.ZOOM_ZOOMPLANSECTION:
                        // The combined plan/section button shows the section icon while a valid
                        // section view index is set, otherwise the plan icon.
                        if (pm_interface.ValidSectionViewIndex)
                        { return BIS.GetImageFromNameIfAvailable("#T_SECTION"); }
                        else
                        { return BIS.GetImageFromNameIfAvailable("#T_PLAN"); }

                    case T_buttonbarfunc.NODES:
             			// Node icons show as visible once the display scale factor reaches the
             			// quick-draw level; for example, with a quick-draw level of 2, a scale
             			// factor of 2 gives the visible icon and 1.5 the invisible one.
             			if (@global.t.scale.scalefactor >= @global.quickdraw_level)
               				  return BIS.GetImageFromNameIfAvailable("#T_NODES_VISIBLE");
              				else
                				return BIS.GetImageFromNameIfAvailable("#T_NODES_INVISIBLE");

                }
            }            
            return null;            
        }

        /// <summary>
        /// Stores the coding active flag and notifies ESCODE only on an actual change, so repeated
        /// calls with the same value do not trigger ESCODE_ChangeState again.
        /// </summary>
        private void SignalStateChange(bool newactivestate)
        {
            if (pm_interface.codingactive != newactivestate)
            {
                pm_interface.codingactive = newactivestate;
                pm_interface.ESCODE_ChangeState();
            }
        }

        /// <summary>
        /// Sets up the current-code group of buttons for the active mode: point-number coding shows
        /// the point number and code buttons, while other modes show the current feature code with
        /// its graphic, end, GIS and undo/redo state.
        /// </summary>
        private void SetCurrentCodeButton()
        {

            // Virtual mode counts as point-number coding when its survey collection mode is
            // point-number coding.
            if (@global.mainButtonMode == MainButtonMode.PointNumberCoding
                || (@global.mainButtonMode == MainButtonMode.Virtual && @global.SurveyCollectionMode == MainButtonMode.PointNumberCoding))
            {
                ESCODE0.Hide();
                ButtonCodeGFX.Hide();
                ButtonCodeEnd.Hide();
                ButtonCodeGIS.Hide();

                if (@global.visiblenumbersystem)
                {
                    // The point number button is shown only when the number system is visible; the
                    // point code button is shown either way.
                    ButtonPointNumber.Show();
                }
                else
                {
                    ButtonPointNumber.Hide();
                }
                ButtonPointCode.Show();
            }
            else
            {
                ButtonPointNumber.Hide();
                ButtonPointCode.Hide();

                escode zcur = pm_interface.ESCODE_GetCurrentCode();
                // ESCODE0 is shown only in survey mode, directly or through Virtual; in other
                // modes its text and colour are still set but its visibility is not changed here.
                bool surveyvisible = @global.mainButtonMode == MainButtonMode.Survey || (@global.mainButtonMode == MainButtonMode.Virtual && @global.SurveyCollectionMode == MainButtonMode.Survey);
                if (zcur != null)
                {
                    if (zcur.Valid)
                    {
                        ESCODE0.Text = zcur.Name;
                        if (pm_interface.codingactive)
                        {
                            // Pale green marks coding as active; grey marks a valid code while
                            // coding is off.
                            ESCODE0.BackColor = System.Drawing.Color.PaleGreen;
                        }
                        else
                        {
                            ESCODE0.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
                        }

                        if (surveyvisible)
                        {
                            ESCODE0.Show(); ESCODE0.Refresh();
                        }

                        string gname = "";
                        switch (zcur.CurrentGraphic)
                        {
                            // Arcs and curve-circles share one icon.
                            case escodetype.arc:
                            case escodetype.curvecircle:
                                gname = "#CC_ARC";
                                break;
                            case escodetype.line:
                                gname = "#CC_LINE";
                                break;
                            case escodetype.circle1:
                                gname = "#CC_CIRCLE1";
                                break;
                            case escodetype.circle2:
                                gname = "#CC_CIRCLE2";
                                break;
                            case escodetype.circle3:
                                gname = "#CC_CIRCLE3";
                                break;
                            case escodetype.curve:
                                gname = "#CC_CURVE";
                                break;
                            case escodetype.point:
                                gname = "#CC_POINT";
                                break;
                            case escodetype.poly:
                                gname = "#CC_POLY";
                                break;
                            case escodetype.symbol1:
                                gname = "#CC_SYMBOL1";
                                break;
                            case escodetype.symbol2:
                                gname = "#CC_SYMBOL2";
                                break;
                            case escodetype.text:
                                gname = "#CC_TEXT";
                                break;
                            case escodetype.permstn:
                                gname = "#CC_PERMSTN";
                                break;
                            case escodetype.rect2:
                                gname = "#CC_RECT2";
                                break;
                            case escodetype.rect3:
                                gname = "#CC_RECT3";
                                break;
                            default:
                                break;
                        }

                        // Graphics with no icon name get a null image and function 0; every named
                        // icon gets function 1.
                        if (gname == "")
                        {
                            ButtonCodeGFX.SetImageAndFunction(null, 0);
                        }
                        else
                        {
                            ButtonCodeGFX.SetImageAndFunction(@global.ButtonIconStore.GetImageFromNameIfAvailable(gname), 1);
                        }
                        // if poly/curve with some issue, or arc ready for third point, then allow end
                        switch (zcur.CurrentGraphic)
                        {
                            case escodetype.poly:
                            case escodetype.curve:
                            case escodetype.arc:
                            case escodetype.curvecircle:
                                // For poly, curve, arc and curve-circle, the End button is only
                                // set for point and arcline feature types; other feature types
                                // leave it as it was.
                                switch (zcur.FeatureType)
                                {
                                    case escodefeature.point:
                                    case escodefeature.arcline:
                                        // With no points placed the button offers extend with
                                        // function 100; once points exist it offers close or end,
                                        // depending on CloseOnEnd, with function 1.
                                        if (zcur.PointsPlaced == 0)
                                        {
                                            ButtonCodeEnd.SetImageAndFunction(@global.ButtonIconStore.GetImageFromNameIfAvailable("#C_EXTEND"), 100);
                                        }
                                        else if (zcur.CloseOnEnd)
                                        {
                                            ButtonCodeEnd.SetImageAndFunction(@global.ButtonIconStore.GetImageFromNameIfAvailable("#C_CLOSECODE"), 1);
                                        }
                                        else
                                        {
                                            ButtonCodeEnd.SetImageAndFunction(@global.ButtonIconStore.GetImageFromNameIfAvailable("#C_ENDCODE"), 1);
                                        }
                                        ButtonCodeEnd.Show();
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                // none of the above, fall through to: fallback
                                ButtonCodeEnd.SetImageAndFunction(null, 1);
                                ButtonCodeEnd.Hide();
                                break;
                        }

                        // if code needs gis and not text then can attempt gis                        
                        if (zcur.HasGIS && zcur.CurrentGraphic != escodetype.text)
                        {
                            ButtonCodeGIS.SetImageAndFunction(@global.ButtonIconStore.GetImageFromNameIfAvailable("#C_GISCODE"), 1);
                            ButtonCodeGIS.Show();
                        }
                        else
                        {
                            ButtonCodeGIS.SetImageAndFunction(null, 1);
                            ButtonCodeGIS.Hide();
                        }

                        SetUndoState(zcur.CanUndo, zcur.CanRedo);
                        // Returning here skips the reset below, which applies only to a missing or
                        // invalid current code.
                        return;
                    }
                    else
                    {
                        // An invalid code shows the translated Feature placeholder in grey, the
                        // same as when there is no current code.
                        ESCODE0.Text = AATools.GetTrText("_Feature");
                        ESCODE0.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
                        if (surveyvisible)
                        {
                            ESCODE0.Show(); ESCODE0.Refresh();
                        }
                    }
                }
                else
                {
                    ESCODE0.Text = AATools.GetTrText("_Feature");
                    ESCODE0.BackColor = System.Drawing.Color.FromArgb(165, 165, 165);
                    if (surveyvisible)
                    {
                        ESCODE0.Show(); ESCODE0.Refresh();
                    }
                }

                // For a missing or invalid code the three code buttons are given no image and
                // function 0; they are not hidden here.
                ButtonCodeGFX.SetImageAndFunction(null, 0);
                ButtonCodeEnd.SetImageAndFunction(null, 0);
                ButtonCodeGIS.SetImageAndFunction(null, 0);
            }
        }

        /// <summary>
        /// Sets the undo/redo buttons and the ESCODE0 arrow; an open modal tool with its own
        /// undo/redo takes over the buttons and the arguments are then ignored.
        /// </summary>
        private void SetUndoState(bool canundo, bool canredo)
        {
            bool intercepted = false;

            if (pm_interface.MBmodal != null && pm_interface.MBmodal.HasUndoRedo)
            {
                // In the modal case, UndoAvailable, RedoAvailable and ESCODE0.Arrow are left
                // unchanged.
                intercepted = true;
                UR_UNDO.Enabled = pm_interface.MBmodal.UndoAvailable;
                UR_UNDO.Refresh();
                UR_REDO.Enabled = pm_interface.MBmodal.RedoAvailable;
                UR_REDO.Refresh();
            }

            if (!intercepted)
            { 
                UndoAvailable = canundo;
                RedoAvailable = canredo;
                // The arrow value follows the pair: undo and redo give 7, undo only 5, redo only
                // 6, and neither 0.
                if (canundo)
                {
                    if (canredo)
                    { ESCODE0.Arrow = 7; }
                    else
                    { ESCODE0.Arrow = 5; }
                }
                else
                {
                    if (canredo)
                    { ESCODE0.Arrow = 6; }
                    else
                    { ESCODE0.Arrow = 0; }
                }
                 UR_UNDO.Enabled = canundo;
                 UR_UNDO.Refresh();
                 UR_REDO.Enabled = canredo;
                 UR_REDO.Refresh();
            }
        }

        /// <summary>
        /// Fills one non-current code button from the names list: an index within the list sets
        /// salmon colour, the name and enablement, with visibility from isvis; an index past the
        /// end clears, hides and disables it.
        /// </summary>
        private void SetOneFeatBut(ref DALNEDOR_RectButton thebut, int nameindex, List<string> names, bool isvis)
        {
            if (names.Count > nameindex)
            {
                thebut.BackColor = System.Drawing.Color.LightSalmon;
                thebut.Text = names[nameindex];
                thebut.Visible = isvis;
                thebut.Enabled = true;
            }
            else
            {
                thebut.Text = "";
                thebut.Visible = false;
                thebut.Enabled = false;
            }
        }

        /// <summary>
        /// Fills ESCODE1 to ESCODE4 from the non-current code names in order; with two names,
        /// ESCODE1 and ESCODE2 get them and ESCODE3 and ESCODE4 are hidden and disabled.
        /// </summary>
        private void SetNonCurrentCodeButtons()
        {
            bool surveyvisible = @global.mainButtonMode == MainButtonMode.Survey || (@global.mainButtonMode == MainButtonMode.Virtual && @global.SurveyCollectionMode == MainButtonMode.Survey);
            List<string> names = pm_interface.ESCODE_GetNonCurrentCodeNames();
            // A null list leaves all four buttons as they were.
            if (names != null)
            {
                SetOneFeatBut(ref ESCODE1, 0, names, surveyvisible);
                SetOneFeatBut(ref ESCODE2, 1, names, surveyvisible);
                SetOneFeatBut(ref ESCODE3, 2, names, surveyvisible);
                SetOneFeatBut(ref ESCODE4, 3, names, surveyvisible);
            }
        }

        /// <summary>
        /// Assigns functions to the two pairs of feature zoom buttons: in pan mode the first pair
        /// is pan with extents or plan/section and the second is zoom out and in; otherwise the
        /// pairs swap.
        /// </summary>
        public void SetFeatureZoomButtons()
        {
            // When DC_Zin and DC_Zin2 do not share a left edge, pan mode is turned off before the
            // buttons are assigned.
            if (DC_Zin.Left != DC_Zin2.Left)
            {
                FeaturePanMode = false;            // in case changed by code
            }
            if (FeaturePanMode)
            {
                DC_Zout.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMPAN), (int)T_buttonbarfunc.ZOOM_ZOOMPAN);
                // The plan/section function replaces zoom-to-extents only when section view modes
                // are allowed; the same rule is used for DC_Zin2 below.
                if (pm_interface.AllowSectionViewModes)
                {
                    DC_Zin.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMPLANSECTION), (int)T_buttonbarfunc.ZOOM_ZOOMPLANSECTION);
                }
                else
                {
                    DC_Zin.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMEXT), (int)T_buttonbarfunc.ZOOM_ZOOMEXT);
                }
                DC_Zout2.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMOUT), (int)T_buttonbarfunc.ZOOM_ZOOMOUT);
                DC_Zin2.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMIN), (int)T_buttonbarfunc.ZOOM_ZOOMIN);
            }
            else
            {
                DC_Zout.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMOUT), (int)T_buttonbarfunc.ZOOM_ZOOMOUT);
                DC_Zin.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMIN), (int)T_buttonbarfunc.ZOOM_ZOOMIN);
                DC_Zout2.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMPAN), (int)T_buttonbarfunc.ZOOM_ZOOMPAN);
                if (pm_interface.AllowSectionViewModes)
                {
                    DC_Zin2.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMPLANSECTION), (int)T_buttonbarfunc.ZOOM_ZOOMPLANSECTION);
                }
                else
                {
                    DC_Zin2.SetImageAndFunction(GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMEXT), (int)T_buttonbarfunc.ZOOM_ZOOMEXT);
                }
            }
        }

        /// <summary>
        /// Clears the image and function of TB_1 to TB_7 and hides every coding control; the TB
        /// buttons' visibility is not changed here.
        /// </summary>
        private void SetNoMode()
        {
            CanvasPanel.SetChildImageAndFunction("TB_1", null, 0);
            CanvasPanel.SetChildImageAndFunction("TB_2", null, 0);
            CanvasPanel.SetChildImageAndFunction("TB_3", null, 0);
            CanvasPanel.SetChildImageAndFunction("TB_4", null, 0);
            CanvasPanel.SetChildImageAndFunction("TB_5", null, 0);
            CanvasPanel.SetChildImageAndFunction("TB_6", null, 0);
            CanvasPanel.SetChildImageAndFunction("TB_7", null, 0);

            ButtonPointNumber.Hide();
            ButtonPointCode.Hide();
            ESCODE0.Hide();
            ButtonCodeGFX.Hide();
            ButtonCodeEnd.Hide();
            ButtonCodeGIS.Hide();
            ESCODE1.Hide();
            ESCODE2.Hide();
            ESCODE3.Hide();
            ESCODE4.Hide();
        }

        /// <summary>
        /// Fills TB_1 to TB_7 with the zoom and view functions and hides all coding and feature
        /// zoom controls; of the TB buttons only TB_1 is shown here.
        /// </summary>
        private void SetZoomMode()
        {
            this.SuspendLayout();

            switch (@global.mainButtonMode)
            {
                // In Home, TB_1 opens the table manager or PM, depending on useTableManager; in
                // every other mode it is the logo that leads back Home.
                case MainButtonMode.Home:
                    if (@global.useTableManager)
                        CanvasPanel.SetChildImageAndFunction("TB_1", GetImageFromTButtonType(T_buttonbarfunc.TM), (int)T_buttonbarfunc.TM);
                    else
                        CanvasPanel.SetChildImageAndFunction("TB_1", GetImageFromTButtonType(T_buttonbarfunc.PM), (int)T_buttonbarfunc.PM);
                    break;
                default:
                    CanvasPanel.SetChildImageAndFunction("TB_1", GetImageFromTButtonType(T_buttonbarfunc.HOME), (int)T_buttonbarfunc.HOME);
                    break;
            }
            
            CanvasPanel.SetChildImageAndFunction("TB_2", GetImageFromTButtonType(T_buttonbarfunc.NODES), (int)T_buttonbarfunc.NODES);
            CanvasPanel.SetChildImageAndFunction("TB_3", GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMPAN), (int)T_buttonbarfunc.ZOOM_ZOOMPAN);
            if (pm_interface.AllowSectionViewModes)
            {
                CanvasPanel.SetChildImageAndFunction("TB_4", GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMPLANSECTION), (int)T_buttonbarfunc.ZOOM_ZOOMPLANSECTION);
            }
            else
            {
                CanvasPanel.SetChildImageAndFunction("TB_4", GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMEXT), (int)T_buttonbarfunc.ZOOM_ZOOMEXT);
            }
            CanvasPanel.SetChildImageAndFunction("TB_5", GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMBOX), (int)T_buttonbarfunc.ZOOM_ZOOMBOX);
            CanvasPanel.SetChildImageAndFunction("TB_6", GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMOUT), (int)T_buttonbarfunc.ZOOM_ZOOMOUT);
            CanvasPanel.SetChildImageAndFunction("TB_7", GetImageFromTButtonType(T_buttonbarfunc.ZOOM_ZOOMIN), (int)T_buttonbarfunc.ZOOM_ZOOMIN);

            ButtonPointNumber.Hide();
            ButtonPointCode.Hide();
            ESCODE0.Hide();
            ButtonCodeGFX.Hide();
            ButtonCodeEnd.Hide();
            ButtonCodeGIS.Hide();
            ESCODE1.Hide();
            ESCODE2.Hide();
            ESCODE3.Hide();
            ESCODE4.Hide();
            DC_Zout.Hide();
            DC_Zin.Hide();
            DC_Zout2.Hide();
            DC_Zin2.Hide();
            TB_1.Show();

            this.ResumeLayout();
        }

        /// <summary>
        /// Hides the TB strip and fills the coding row; the current code is set first, then the
        /// feature zoom buttons, then the non-current codes.
        /// </summary>
        private void SetCodeMode()
        {
            this.SuspendLayout();

            TB_1.Hide();
            TB_2.Hide();
            TB_3.Hide();
            TB_4.Hide();
            TB_5.Hide();
            TB_6.Hide();
            TB_7.Hide();

            SetCurrentCodeButton();
            SetFeatureZoomButtons();
            SetNonCurrentCodeButtons();

            this.ResumeLayout();
        }

        /// <summary>
        /// Hides TB_1 to TB_7 and leaves the coding controls as they are.
        /// </summary>
        private void SetNodeSelectMode()
        {
            this.SuspendLayout();
            TB_1.Hide();
            TB_2.Hide();
            TB_3.Hide();
            TB_4.Hide();
            TB_5.Hide();
            TB_6.Hide();
            TB_7.Hide();
            this.ResumeLayout();
        }

        /// <summary>
        /// Defaults the second argument to -1 for the two-argument SetTopButtons.
        /// </summary>
        public void SetTopButtons(TopButtonMode newmode)
        {
            SetTopButtons(newmode, -1);
        }
    }
}
