/*
 * Lays out the main button bar from the current button mode and the staking state. The two
 * stakeout modes fill the fixed MB_N buttons from chosen MainStake entries and then choose a
 * big-button layout from the stake stage. Every other mode walks currentMain from MainScrollPos
 * across MB_Visible slots. For each slot it looks up an entry in MainHome, MainCollect or
 * MainModal and pushes its image, title, function and latch state into the CanvasPanel children
 * named "MB_1" onward, along with a context menu. It then sets the slider arrows, and finally lets
 * the open modal toolbox adjust the result. SetMainNoMode empties the list, rewinds the scroll
 * position and reruns the layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using GalsaNor;
using penmapcore.net;
using DalroRo;
using System.IO.Ports;
using SetKeyboardVisible;

namespace galnevex 
{
	public partial class MainWindow : GalsaNor.AAForm
	{
        #region SetMainButtonImages - configures mainbuttons according to button mode and what's visible on the map
        /// <summary>
        /// Rebuilds the visible main buttons from the state that is current at call time:
        /// global.mainButtonMode, currentMain, MainScrollPos, the stake stage and
        /// pm_interface.MBmodal. Callers must update those values before calling, because nothing
        /// here changes them.
        /// </summary>
        public void SetMainButtonImages()
        {
            int l_t1 = 0;
            int l_t3 = Environment.TickCount;

            // Both indexes are cleared before anything else, so a slot index from an earlier
            // layout never survives. Only the list-driven branch below sets them again, so in
            // either stakeout mode they stay -1.
            GPSbuttonIndex = -1;
            TOTSTNbuttonIndex = -1;

            // With an empty currentMain the method stops here, after the indexes were cleared. No
            // button is touched, so every button keeps its previous content, and PostSetMainImages
            // is not called either.
            if (currentMain.Count < 1) 
            {
                return;
            }

            // The two stakeout modes use fixed MainStake slots and the stake stage. Every other
            // mode is driven by the currentMain list.
            switch (global.mainButtonMode)
            {
                case MainButtonMode.tsstakeout:
                    // In the init and after_init stages only the alignment of MB_N1 and MB_N3
                    // changes and MB_N1 loses its context menu. MB_N2 and MB_N4 to MB_N7 keep
                    // whatever they showed before.
                    switch (pm_interface.StakeObject.Stakestage)
                    {
                        case StakeOutStage.init_Location:
                        case StakeOutStage.init_Scanpoint:
                        case StakeOutStage.init_Line:
                        case StakeOutStage.init_Bearing:
                        case StakeOutStage.after_init_Point:
                        case StakeOutStage.after_init_Line:
                            MB_N1.ContentAlign = HorizontalAlignment.Left;
                            MB_N1.ContextMenu = null;
                            MB_N3.ContentAlign = HorizontalAlignment.Left;
                            break;
                        default:
                            // When the stakeout feature is not valid, MB_N2, N4, N5, N6 and N7
                            // take MainStake entries 0, 1, 11, 2 and 17 in that order. MB_N2 gets
                            // the GPS right-click menu.
                            if (pm_interface.SOFeature_Valid() == false) 
                            {
                                MB_N2.Text = GetTextFromMButtonType(MainStake[0].Function);          
                                MB_N2.ForeColor = Color.Black;
                                MB_N2.ContentAlign = HorizontalAlignment.Center;
                                MB_N2.SetImageAndFunction(MainStake[0].BitMap, (int)MainStake[0].Function);
                                MB_N2.ContextMenu = SMI_GPS_RightClick;

                                MB_N4.ContentAlign = HorizontalAlignment.Center;
                                MB_N4.Text = GetTextFromMButtonType(MainStake[1].Function);
                                MB_N4.SetImageAndFunction(MainStake[1].BitMap, (int)MainStake[1].Function);

                                MB_N5.ContentAlign = HorizontalAlignment.Center;
                                MB_N5.Text = GetTextFromMButtonType(MainStake[11].Function);
                                MB_N5.SetImageAndFunction(MainStake[11].BitMap, (int)MainStake[11].Function);

                                MB_N6.ContentAlign = HorizontalAlignment.Center;
                                MB_N6.Text = GetTextFromMButtonType(MainStake[2].Function);
                                MB_N6.SetImageAndFunction(MainStake[2].BitMap, (int)MainStake[2].Function);

                                MB_N7.ContentAlign = HorizontalAlignment.Center;
                                MB_N7.Text = GetTextFromMButtonType(MainStake[17].Function);
                                MB_N7.SetImageAndFunction(MainStake[17].BitMap, (int)MainStake[17].Function);
                            }
                            else 
                            {
                                // When the feature is valid, only MB_N2 keeps its MainStake[0]
                                // function. MB_N4 to MB_N7 are blanked with no image, empty text
                                // and function 0.
                                MB_N2.Text = GetTextFromMButtonType(MainStake[0].Function);
                                MB_N2.ForeColor = Color.Black;
                                MB_N2.ContentAlign = HorizontalAlignment.Center;
                                MB_N2.SetImageAndFunction(MainStake[0].BitMap, (int)MainStake[0].Function);
                                MB_N2.ContextMenu = SMI_GPS_RightClick;

                                MB_N4.ContentAlign = HorizontalAlignment.Center;
                                MB_N4.Text = "";
                                MB_N4.SetImageAndFunction(null, 0);

                                MB_N5.ContentAlign = HorizontalAlignment.Center;
                                MB_N5.Text = "";
                                MB_N5.SetImageAndFunction(null, 0);

                                MB_N6.ContentAlign = HorizontalAlignment.Center;
                                MB_N6.Text = "";
                                MB_N6.SetImageAndFunction(null, 0);

                                MB_N7.ContentAlign = HorizontalAlignment.Center;
                                MB_N7.Text = "";
                                MB_N7.SetImageAndFunction(null, 0);
                            }

                            // The staking stage gets the NE big buttons. SuspendLayout and
                            // ResumeLayout bracket the call, so the form lays itself out once
                            // after the buttons change rather than after each change.
                            if (pm_interface.StakeObject.Stakestage == StakeOutStage.staking)
                            {
                                this.SuspendLayout();
                                Set_SO_BigButtonsNE();
                                this.ResumeLayout();
                            }
                            else
                                Set_SO_BigButtonsChooseMode();
                            break;
                    }
                    // Second pass on the same stage. The init and after_init stages apply no
                    // big-button layout. Staking applies the NE layout and every other stage
                    // applies the choose-mode layout.
                    switch (pm_interface.StakeObject.Stakestage)
                    {
                        case StakeOutStage.init_Location:
                            break;
                        case StakeOutStage.init_Scanpoint:
                            break;
                        case StakeOutStage.init_Line:
                            break;
                        case StakeOutStage.init_Bearing:
                            break;
                        case StakeOutStage.after_init_Point:
                            break;
                        case StakeOutStage.after_init_Line:
                            break;
                        case StakeOutStage.staking:
                            this.SuspendLayout();
                            Set_SO_BigButtonsNE();
                            this.ResumeLayout();
                            break;
                        default:
                            Set_SO_BigButtonsChooseMode();
                            break;
                    }
                    break;
                // Total-station stakeout follows the same pattern as GPS stakeout. The differences
                // are: MainStake[12] goes on MB_N2 with the total-station right-click menu, its
                // colour comes from ModifyTSbuttonTextColour, and MB_N7 uses entry 18 instead of
                // 17.
                case MainButtonMode.TStstakeout:
                    switch (pm_interface.StakeObject.Stakestage)
                    {
                        case StakeOutStage.init_Location:
                        case StakeOutStage.init_Scanpoint:
                        case StakeOutStage.init_Line:
                        case StakeOutStage.init_Bearing:
                        case StakeOutStage.after_init_Point:
                        case StakeOutStage.after_init_Line:
                            MB_N1.ContentAlign = HorizontalAlignment.Left;
                            MB_N1.ContextMenu = null;
                            MB_N3.ContentAlign = HorizontalAlignment.Left;
                            break;
                        default:
                            if (pm_interface.SOFeature_Valid() == false) 
                            {
                                // Only in this not-valid branch is the MB_N2 text passed through
                                // ModifyTSbuttonText.
                                MB_N2.Text = ModifyTSbuttonText(GetTextFromMButtonType(MainStake[12].Function)); 
                                MB_N2.ForeColor = ModifyTSbuttonTextColour();
                                MB_N2.ContentAlign = HorizontalAlignment.Center;
                                MB_N2.SetImageAndFunction(MainStake[12].BitMap, (int)MainStake[12].Function);
                                MB_N2.ContextMenu = SMI_TOTSTN_RightClick;

                                MB_N4.ContentAlign = HorizontalAlignment.Center;
                                MB_N4.Text = GetTextFromMButtonType(MainStake[1].Function);
                                MB_N4.SetImageAndFunction(MainStake[1].BitMap, (int)MainStake[1].Function);

                                MB_N5.ContentAlign = HorizontalAlignment.Center;
                                MB_N5.Text = GetTextFromMButtonType(MainStake[11].Function);
                                MB_N5.SetImageAndFunction(MainStake[11].BitMap, (int)MainStake[11].Function);

                                MB_N6.ContentAlign = HorizontalAlignment.Center;
                                MB_N6.Text = GetTextFromMButtonType(MainStake[2].Function);
                                MB_N6.SetImageAndFunction(MainStake[2].BitMap, (int)MainStake[2].Function);

                                MB_N7.ContentAlign = HorizontalAlignment.Center;
                                MB_N7.Text = GetTextFromMButtonType(MainStake[18].Function);
                                MB_N7.SetImageAndFunction(MainStake[18].BitMap, (int)MainStake[18].Function);
                            }
                            else 
                            {
                                // This branch uses the plain text of MainStake[12]. The colour
                                // still comes from ModifyTSbuttonTextColour, and the other four
                                // buttons are blanked.
                                MB_N2.Text = GetTextFromMButtonType(MainStake[12].Function);
                                MB_N2.ForeColor = ModifyTSbuttonTextColour();
                                MB_N2.ContentAlign = HorizontalAlignment.Center;
                                MB_N2.SetImageAndFunction(MainStake[12].BitMap, (int)MainStake[12].Function);
                                MB_N2.ContextMenu = SMI_TOTSTN_RightClick;

                                MB_N4.ContentAlign = HorizontalAlignment.Center;
                                MB_N4.Text = "";
                                MB_N4.SetImageAndFunction(null, 0);

                                MB_N5.ContentAlign = HorizontalAlignment.Center;
                                MB_N5.Text = "";
                                MB_N5.SetImageAndFunction(null, 0);

                                MB_N6.ContentAlign = HorizontalAlignment.Center;
                                MB_N6.Text = "";
                                MB_N6.SetImageAndFunction(null, 0);

                                MB_N7.ContentAlign = HorizontalAlignment.Center;
                                MB_N7.Text = "";
                                MB_N7.SetImageAndFunction(null, 0);
                            }

                            // While staking, the total-station mode uses the LRIO big buttons.
                            // There is no SuspendLayout/ResumeLayout pair around this call.
                            if (pm_interface.StakeObject.Stakestage == StakeOutStage.staking)
                            {
                                Set_SO_BigButtonsLRIO();
                            }
                            else
                                Set_SO_BigButtonsChooseMode();
                            break;
                    }
                    break;
                default:
                    // l_mainButtonPTR walks currentMain starting at the scroll position. l_mb
                    // counts slots from 0, while l_index names the child controls from 1. Example:
                    // with MainScrollPos 3 and MB_Visible 6, slots "MB_1" to "MB_6" show
                    // currentMain[3] to currentMain[8].
                    int l_mainButtonPTR = MainScrollPos;
                    int l_index = 1;
                    bool l_lat;
                    Bitmap l_bmp;
                    string l_title = "";

                    int l_buttonInUse = -1;

                    // Each pass handles one visible slot. The loop runs MB_Visible times whether
                    // or not currentMain has that many entries after the scroll position.
                    for (int l_mb = 0; l_mb < MB_Visible; l_mb++)
                    {
                        // A slot past the end of currentMain gets -1, which the switch below
                        // treats like BlankButton.
                        if (l_mainButtonPTR < currentMain.Count)
                        {
                            l_buttonInUse = currentMain[l_mainButtonPTR];
                        }
                        else
                        {
                            l_buttonInUse = -1;
                        }

                        // The image and latch state are reset each slot. That way a slot whose
                        // entry supplies no bitmap falls back to the image lookup further down
                        // instead of reusing the previous slot's image.
                        l_lat = false;
                        l_bmp = null;

                        M_buttonbarfunc l_btnFunc = M_buttonbarfunc.mainblank;
                        // Special values in currentMain (-1, blank, more, back) map straight to
                        // bar functions. Any other value is an index into the button table of the
                        // current mode.
                        switch (l_buttonInUse)
                        {
                            case -1:
                            case (int)MainButton.BlankButton:
                                l_btnFunc = M_buttonbarfunc.mainblank;
                                break;
                            case (int)MainButton.MoreButton:
                                l_btnFunc = M_buttonbarfunc.more;
                                // The More and Back images are loaded once into morebut and
                                // backbut, then reused on every later layout.
                                if (morebut == null) morebut = (Bitmap)GetImageFromMButtonType(M_buttonbarfunc.more);
                                l_bmp = morebut;
                                l_title = GetTextFromMButtonType(M_buttonbarfunc.more);
                                break;
                            case (int)MainButton.BackButton:
                                l_btnFunc = M_buttonbarfunc.back;
                                if (backbut == null) backbut = (Bitmap)GetImageFromMButtonType(M_buttonbarfunc.back);
                                l_bmp = backbut;
                                l_title = GetTextFromMButtonType(M_buttonbarfunc.back);
                                break;
                            default:
                                // home reads MainHome, collect and measure read MainCollect, and
                                // edit, mark, stake and priority read MainModal. Any mode not
                                // listed leaves the slot as mainblank with no bitmap.
                                switch (global.mainButtonMode)
                                {
                                    case MainButtonMode.home:
                                        l_btnFunc = MainHome[l_buttonInUse].Function;
                                        l_title = GetTextFromMButtonType(l_btnFunc);
                                        l_lat = MainHome[l_buttonInUse].Latched;
                                        l_bmp = MainHome[l_buttonInUse].BitMap;
                                        break;
                                    case MainButtonMode.collect:
                                    case MainButtonMode.measure:
                                        l_btnFunc = MainCollect[l_buttonInUse].Function;
                                        l_title = GetTextFromMButtonType(l_btnFunc);
                                        l_lat = MainCollect[l_buttonInUse].Latched;
                                        l_bmp = MainCollect[l_buttonInUse].BitMap;
                                        break;
                                    case MainButtonMode.edit:
                                    case MainButtonMode.mark:
                                    case MainButtonMode.stake:
                                    case MainButtonMode.priority:
                                        l_btnFunc = MainModal[l_buttonInUse].Function;
                                        l_title = GetTextFromMButtonType(l_btnFunc);
                                        l_lat = MainModal[l_buttonInUse].Latched;
                                        l_bmp = MainModal[l_buttonInUse].BitMap;
                                        break;
                                }
                                break;
                        }

                        // The zero-based slot holding the GPS stakeout function is recorded. If
                        // several slots hold it, the last one wins.
                        if (l_btnFunc == M_buttonbarfunc.SOGPS)
                        {
                            GPSbuttonIndex = l_mb;
                        }

                        // Any function in the inclusive range M_Start_StakeOut to M_End_StakeOut
                        // marks the total-station slot, again with the last match winning.
                        if (l_btnFunc >= M_buttonbarfunc.M_Start_StakeOut && l_btnFunc <= M_buttonbarfunc.M_End_StakeOut)
                        {
                            TOTSTNbuttonIndex = l_mb;
                        }

                        int l_tstart = Environment.TickCount;

                        ROOT_ClearButton l_b = null;
                        // An existing entry with a table bitmap uses that bitmap and the title
                        // picked above. Without a bitmap, both image and text are looked up from
                        // the function. Slots past the end of the list take the mainblank image
                        // with function 0, not latched, through the overload that takes no title.
                        if (l_mainButtonPTR < currentMain.Count)
                        {
                            if( l_bmp != null)
                                l_b = CanvasPanel.SetChildImageAndFunction("MB_" + l_index.ToString()
                                                , l_bmp
                                                , l_title
                                                , (int)l_btnFunc
                                                , l_lat);
                            else
                            l_b = CanvasPanel.SetChildImageAndFunction("MB_" + l_index.ToString()
                                                , (Bitmap)GetImageFromMButtonType(l_btnFunc)
                                                , GetTextFromMButtonType(l_btnFunc)
                                                , (int)l_btnFunc
                                                , l_lat);
                        }
                        else
                        {
                            l_b = CanvasPanel.SetChildImageAndFunction("MB_" + l_index.ToString()
                                                                        , (Bitmap)GetImageFromMButtonType(M_buttonbarfunc.mainblank)
                                                                        , 0
                                                                        , false);
                        }
                        // The returned control can be null, and the null check means no context
                        // menu is assigned in that case.
                        if (l_b != null)
                        {
                            // The menu is cleared first, so that a slot whose new function has no
                            // menu does not keep the one from its previous function.
                            l_b.ContextMenu = null;

                            GalsaNor.SOL_contextMenuIntercept.SOL_CMIEventHandler blank_eventhandler;

                            // PolyAdjust functions get a right-click intercept that forwards to
                            // the open modal toolbox, but only while that toolbox is the symbols
                            // adjust2seals one.
                            if (l_btnFunc >= M_buttonbarfunc.polyAdjust && l_btnFunc <= M_buttonbarfunc.polyAdjust_outerTol
                                && pm_interface.MBmodal != null && pm_interface.MBmodal.Category == toolboxcategory.symbols && pm_interface.MBmodal.Toolboxtype == toolboxtypes.symbols_adjust2seals)
                            {
                                blank_eventhandler = new GalsaNor.SOL_contextMenuIntercept.SOL_CMIEventHandler(pm_interface.MBmodal.RightClick);
                                l_b.ContextMenu = new GalsaNor.SOL_contextMenuIntercept(blank_eventhandler, l_b);
                            }

                            // The right-click menu is chosen from the slot's function. Functions
                            // not listed fall to the default case, which handles only the share
                            // range.
                            switch (l_btnFunc)
                            {
                                // The GPS stakeout button gets the same GPS menu that MB_N2 uses
                                // in GPS stakeout mode.
                                case M_buttonbarfunc.SOGPS:
                                    l_b.ContextMenu = SMI_GPS_RightClick;
                                    break;
                                case M_buttonbarfunc.tsstn2stake:
                                    l_b.ContextMenu = SMI_TOTSTN2_RightClick;
                                    break;
                                case M_buttonbarfunc.tsstn1stake:
                                case M_buttonbarfunc.tsstn1:
                                case M_buttonbarfunc.tsstn2:
                                case M_buttonbarfunc.tsstn3:
                                case M_buttonbarfunc.tsstn1Disclaim:
                                case M_buttonbarfunc.tsstn2Disclaim:
                                case M_buttonbarfunc.tsstn3Disclaim:
                                case M_buttonbarfunc.tsstn1stakeout:
                                case M_buttonbarfunc.tsstn2stakeout:
                                case M_buttonbarfunc.tsstn3stakeout:
                                case M_buttonbarfunc.tsstnMotor:
                                case M_buttonbarfunc.tsstnSearch:
                                    l_b.ContextMenu = SMI_TOTSTN_RightClick;
                                    break;
                                // The snap menu is attached only when polygon snapping is allowed.
                                // Otherwise the snap button has no menu.
                                case M_buttonbarfunc.snap:
                                    if (global.AllowPolysnap)
                                    {
                                        l_b.ContextMenu = SMIMULT_SNAP_RightClick;
                                    }
                                    break;
                                case M_buttonbarfunc.polar:
                                case M_buttonbarfunc.intersection1:
                                case M_buttonbarfunc.intersection2:
                                case M_buttonbarfunc.intersection3:
                                    l_b.ContextMenu = SMIMULT_POLAR_RightClick;
                                    break;
                                case M_buttonbarfunc.bilat:
                                case M_buttonbarfunc.arc:
                                case M_buttonbarfunc.arcend:
                                case M_buttonbarfunc.arccenter:
                                    l_b.ContextMenu = SMIMULT_BILAT_RightClick;
                                    break;
                                case M_buttonbarfunc.extend:
                                case M_buttonbarfunc.polyExtend:
                                    l_b.ContextMenu = SMIMULT_EXTEND_RightClick;
                                    break;
                                case M_buttonbarfunc.collect:
                                    l_b.ContextMenu = SMIMULT_COLLECT_RightClick;
                                    break;
                                case M_buttonbarfunc.edit:
                                    l_b.ContextMenu = SMIMULT_EDIT_RightClick;
                                    break;
                                case M_buttonbarfunc.mapscalc:
                                case M_buttonbarfunc.mapscalcArea:
                                    l_b.ContextMenu = SMIMULT_MAPSCALC_RightClick;
                                    break;

                                // The data-management buttons forward right clicks to the modal
                                // toolbox only while the file-management toolbox is open.
                                // Otherwise they stay without a menu.
                                case M_buttonbarfunc.data:
                                case M_buttonbarfunc.classes:
                                case M_buttonbarfunc.symbols:
                                case M_buttonbarfunc.layers:
                                case M_buttonbarfunc.styles:
                                    if (pm_interface.MBmodal != null && pm_interface.MBmodal.Category == toolboxcategory.datamgmt && pm_interface.MBmodal.Toolboxtype == toolboxtypes.datamgmt_FILEMGMT)
                                    {
                                        blank_eventhandler = new GalsaNor.SOL_contextMenuIntercept.SOL_CMIEventHandler(pm_interface.MBmodal.RightClick);
                                        l_b.ContextMenu = new GalsaNor.SOL_contextMenuIntercept(blank_eventhandler, l_b);
                                    }
                                    break;

                                // New-text buttons forward right clicks only while the
                                // note_text_new toolbox is the modal one.
                                case M_buttonbarfunc.textNew:
                                case M_buttonbarfunc.textNewRotate:
                                    if (pm_interface.MBmodal != null && pm_interface.MBmodal.Category == toolboxcategory.note && pm_interface.MBmodal.Toolboxtype == toolboxtypes.note_text_new)
                                    {
                                        blank_eventhandler = new GalsaNor.SOL_contextMenuIntercept.SOL_CMIEventHandler(pm_interface.MBmodal.RightClick);
                                        l_b.ContextMenu = new GalsaNor.SOL_contextMenuIntercept(blank_eventhandler, l_b);
                                    }
                                    break;

                                case M_buttonbarfunc.nodeSelect:
                                case M_buttonbarfunc.gisSelect:
                                    l_b.ContextMenu = SMI_SelectNodebyGIS_RightClick;
                                    break;

                                case M_buttonbarfunc.symadj:
                                case M_buttonbarfunc.scaleHi:
                                case M_buttonbarfunc.ScaleWide:
                                case M_buttonbarfunc.ElipseRot:
                                    l_b.ContextMenu = SMIMULT_SYMADJ_RightClick;
                                    break;

                                // The text, text box and text rotate buttons forward right clicks
                                // only while the note_text toolbox is the modal one.
                                case M_buttonbarfunc.textBox:
                                case M_buttonbarfunc.text:                                    
                                case M_buttonbarfunc.textRotate:
                                    if (pm_interface.MBmodal != null && pm_interface.MBmodal.Category == toolboxcategory.note && pm_interface.MBmodal.Toolboxtype == toolboxtypes.note_text)
                                    {
                                        blank_eventhandler = new GalsaNor.SOL_contextMenuIntercept.SOL_CMIEventHandler(pm_interface.MBmodal.RightClick);
                                        l_b.ContextMenu = new GalsaNor.SOL_contextMenuIntercept(blank_eventhandler, l_b);
                                    }
                                    break;

                                case M_buttonbarfunc.SOGPSgo_FORE:
                                    l_b.ContextMenu = this.SMI_TRA_Foresight_RightClick;
                                    break;
                                default:
                                    // Every function between share and shareLast, inclusive of
                                    // both ends, shares one right-click menu.
                                    if (l_btnFunc >= M_buttonbarfunc.share && l_btnFunc <= M_buttonbarfunc.shareLast)
                                    {
                                        l_b.ContextMenu = SMIMULT_SHARE_RightClick;
                                    }
                                    break;
                            }
                        }
                        int l_tend = Environment.TickCount;
                        l_t1 += l_tend - l_tstart;

                        l_index++;
                        l_mainButtonPTR++;
                    }

                    // In slider mode, mb1r means the list is scrolled away from its start, and
                    // mb6_8l means entries remain beyond the last visible slot. The total comes
                    // from the mode's actual button count, and priority mode is not listed, so its
                    // count stays 0.
                    if (MainSliderMode)
                    {
                        bool mb1r = false;
                        bool mb6_8l = false;
                        int scrollptr_c = MainScrollPos;
                        int mainbuttoncount = 0;
                        switch (global.mainButtonMode)
                        {
                            case MainButtonMode.home:
                                mainbuttoncount = MB_ActualHome;
                                break;
                            case MainButtonMode.collect:
                            case MainButtonMode.measure:
                                mainbuttoncount = MB_ActualCollect;
                                break;
                            case MainButtonMode.edit:
                            case MainButtonMode.mark:
                            case MainButtonMode.stake:
                                mainbuttoncount = MB_ActualModal;
                                break;
                        }
                        // Example: with 10 home buttons and 6 visible, scroll 0 gives mb1r false
                        // and mb6_8l true (10 > 6). Scroll 4 gives mb1r true and mb6_8l false,
                        // since 4 + 6 is not below 10.
                        if (scrollptr_c == 0)
                        {
                            mb1r = false; 
                            mb6_8l = (mainbuttoncount > MB_Visible);
                        }
                        else
                        {
                            mb1r = true;
                            mb6_8l =  ((scrollptr_c + MB_Visible) < mainbuttoncount);
                        }

                        // When SliderIndicatorFrom is set, MB_1 shows a left arrow when scrolled
                        // and the last visible slot shows a right arrow when more entries follow.
                        // The last visible slot is MB_8 when 8 are visible, otherwise MB_6.
                        if (SliderIndicatorFrom)
                        {
                            if (mb1r)
                            {
                                MB_1.Arrow = (int)Arrows.left;
                            }
                            else
                            {
                                MB_1.Arrow = (int)Arrows.blank;
                            }

                            if (mb6_8l)
                            {
                                if (MB_Visible == 8) MB_8.Arrow = (int)Arrows.right;
                                else MB_6.Arrow = (int)Arrows.right;
                            }
                            else
                            {
                                MB_6.Arrow = (int)Arrows.blank;
                                MB_8.Arrow = (int)Arrows.blank;
                            }
                        }
                        else
                        {
                            // When SliderIndicatorFrom is clear, the flags swap places. MB_1 shows
                            // left2 when more entries follow, and the last visible slot shows
                            // right2 when the list is scrolled.
                            if (mb6_8l)
                            {
                                MB_1.Arrow = (int)Arrows.left2;
                            }
                            else
                            {
                                MB_1.Arrow = (int)Arrows.blank;
                            }

                            if (mb1r)
                            {
                                if (MB_Visible == 8) MB_8.Arrow = (int)Arrows.right2;
                                else MB_6.Arrow = (int)Arrows.right2;
                            }
                            else
                            {
                                MB_6.Arrow = (int)Arrows.blank;
                                MB_8.Arrow = (int)Arrows.blank;
                            }

                        }
                    }
                    else
                    {
                        // Outside slider mode, all three arrow-bearing buttons are cleared,
                        // whatever MB_Visible is.
                        MB_1.Arrow = (int)Arrows.blank;
                        MB_6.Arrow = (int)Arrows.blank;
                        MB_8.Arrow = (int)Arrows.blank;
                    }

                    int t_s = Environment.TickCount;

                    break;
            }

            // The modal toolbox gets its hook after every mode's layout, stakeout modes included,
            // so any image change it makes is applied on top of the layout above.
            if (pm_interface.MBmodal != null)
            {
                pm_interface.MBmodal.PostSetMainImages();
            }
        }
        #endregion
 
        #region Empty the list of main buttons
        /// <summary>
        /// Clears the main button list, rewinds the scroll position to 0 and relays the bar. The
        /// scroll position is reset before the relayout so that SetMainButtonImages reads 0 rather
        /// than an offset from the old list.
        /// </summary>
        public void SetMainNoMode()
        {
            CreateMainList(null, 0);
            MainScrollPos = 0;
            SetMainButtonImages();
        }
        #endregion
    }
}
