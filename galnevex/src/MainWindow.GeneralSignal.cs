/*
 * Receives general signals from the pm_interface object and turns each one into a change on this
 * form: button images and functions, top and upper strip displays, map redraws, GPS and
 * total-station state, pickers, and the stakeout flow. Signals raised off the UI thread are first
 * marshalled onto it, so every branch runs on the form's thread. A long group of signals is
 * accepted and ignored here. Some branches send further signals through
 * pm_interface.SendGeneralSignal, and the stakeout branches read and change shared state held in
 * pm_interface.StakeObject and PointManGlobal. FindTSButton scans MainModal for the total-station
 * button function that the REACT_TOTSBUTTON branch acts on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
    public partial class MainWindow : AAForm
    {
		/// <summary>
		/// Event handler for general signals. When called off the UI thread it re-invokes itself
		/// through Control.Invoke. On the UI thread it switches on e.Signal and calls the matching
		/// form method or pm_interface routine. The sender is passed on only by SEND_RIGHTCLICK and
		/// SYNC_CURSOR_PN_NUMBER; the other branches that call click handlers pass this form as the
		/// sender.
		/// </summary>
		private void pm_interface_GeneralSignal_Event(object sender, GeneralSignalEventArgs e)
        {
            // InvokeRequired is true when the signal arrives on a thread other than the one that
            // created the form. The delegate below points back at this same method, so the second
            // pass takes the else branch.
            if (this.InvokeRequired)
            {
                // The callback delegate has the same signature as this handler, so sender and e
                // pass through unchanged.
                GeneralSignal_Event_Callback callback = new GeneralSignal_Event_Callback(this.pm_interface_GeneralSignal_Event);
                try
                {
                    // Control.Invoke blocks the signalling thread until the UI thread has run the
                    // handler. Any exception thrown inside the handled case comes back through
                    // Invoke, and the empty catch below discards it, together with failures of
                    // Invoke itself.
                    this.Invoke(callback, new object[] { sender, e });
                }
                catch
                {
                }
            }
            else
            {
                // Each case maps one signal to its action. A signal with no case here falls out of
                // the switch and nothing happens.
                switch (e.Signal)
                {
                    // Every signal in this group reaches the shared break with no action. They are
                    // listed so they end the switch at once; this form has nothing to do for them.
                    case GeneralSignal.ERASECONTROLVERTICES:
                    case GeneralSignal.SETMAPLAYERCOUNTS:
                    case GeneralSignal.PLAYMP3:
                    case GeneralSignal.STOPMP3:
                    case GeneralSignal.LVC_CLOSE:
                    case GeneralSignal.LVD_READY:
                    case GeneralSignal.LVD_STALE:
                    case GeneralSignal.LVD_MARGINAL:
                    case GeneralSignal.LVD_GOOD:
                    case GeneralSignal.LVD_OPEN:
                    case GeneralSignal.LVD_COMPLETE:
                    case GeneralSignal.LVD_DESIGN:
                    case GeneralSignal.LVD_ZERO:
                    case GeneralSignal.prompt_info_signal:
                    case GeneralSignal.prompt_info_space:
                    case GeneralSignal.clear_message_signal:
                    case GeneralSignal.DISTANCEUNITS_CHANGE:
                    case GeneralSignal.ZOOM_TO_SELECTION:
                    case GeneralSignal.MENU_ADDNEW:
                    case GeneralSignal.MENU_EDITATTRIBUTES:
                    case GeneralSignal.MENU_MOVEITEMS:
                    case GeneralSignal.MENU_EDITVERTICES:
                    case GeneralSignal.MENU_OVERWRITEGEOMETRY:
                    case GeneralSignal.MENUTOP_CONFIG:
                    case GeneralSignal.MENUTOP_LISTFILTER:
                    case GeneralSignal.MENUTOP_MAPTOOLS:
                    case GeneralSignal.MENUTOP_MAPTRANSFER:
                    case GeneralSignal.MENUTOP_SELECTIONTOOLS:
                    case GeneralSignal.MENUTOP_SETTINGS:
                    case GeneralSignal.MENUTOP_SHARING:
                    case GeneralSignal.MENUTOP_SNAPTO:
                    case GeneralSignal.MENUTOP_EDITMODEONOFF:
                    case GeneralSignal.MENUTOP_NEXTEDITTYPE:
                    case GeneralSignal.MENUTOP_TIGERTOOL:
                    case GeneralSignal.MENUTOP_CADTOOL:
                    case GeneralSignal.MENUTOP_ENABLELEVELLING:
                    case GeneralSignal.MENUTOP_INVERTPNDIRECTION:
                    case GeneralSignal.MENUTOP_ENABLEEBUBBLE:
                    case GeneralSignal.MENUTOP_AUTOCROP:
                    case GeneralSignal.MENUTOP_EXPORTARGCS:
                    case GeneralSignal.MENUTOP_EXPORTCAD:
                    case GeneralSignal.MENUTOP_EXPORTSHAPEFILE:
                    case GeneralSignal.MENUTOP_EXPORTKML:
                    case GeneralSignal.MENUTOP_EXPORTIMAGE:
                    case GeneralSignal.MENUTOP_IMPORTIMAGE:
                    case GeneralSignal.MENUTOP_ACTIVATEDOWNLOAD:
                    case GeneralSignal.MENUTOP_LOADTAGGEDIMAGES:
                    case GeneralSignal.MENUTOP_CONNECTPNSERVER:
                    case GeneralSignal.MENUTOP_USESECONDARYCS:
                    case GeneralSignal.MENUTOP_CALIBRATIONSETTINGS:
                    case GeneralSignal.MENUTOP_CALIBRATIONACTIONS:
                    case GeneralSignal.MENUTOP_AIRPHOTOSHIFTING:
                    case GeneralSignal.MENUTOP_TOGGLEQUALITYLIMITS:
                    case GeneralSignal.MENUTOP_SHOWFLAG:
                    case GeneralSignal.MENUTOP_USECOMPASS:
                    case GeneralSignal.MENUTOP_TOGGLERANGEDIAL:
                    case GeneralSignal.MENUTOP_EXPORTZIP:
                    case GeneralSignal.MENUTOP_OVERLAY:
                    case GeneralSignal.MENUTOP_CLOUDOPTION:
                    case GeneralSignal.MENUTOP_TSQUALITY:
                    case GeneralSignal.MENUTOP_COGOCALCULATOR:
                    case GeneralSignal.MENUTOP_COGOINVERSE:
                    case GeneralSignal.MENUTOP_GEOMEDIASTRIPSETTINGS:
                    case GeneralSignal.MENUTOP_GEOMEDIAGRIDSETTINGS:
                    case GeneralSignal.MENUTOP_GEOMEDIAORPHOTOSETTINGS:
                    case GeneralSignal.MENUTOP_GEOMEDIAGCPSETTINGS:
                    case GeneralSignal.MENU_DELETENODENEW:
                    case GeneralSignal.MENU_DELETEVERTEX:
                    case GeneralSignal.PGN_NEW:
                    case GeneralSignal.PGN_VERTEX:
                    case GeneralSignal.PGN_CHOPLINE:
                    case GeneralSignal.PGN_LINE:
                    case GeneralSignal.PGN_PAUSESTART:
                    case GeneralSignal.PGN_RESUMESTART:
                    case GeneralSignal.PGN_RESUMENEW:
                    case GeneralSignal.PGN_RESUMEVERTEX:
                    case GeneralSignal.PGN_RESUMECHOPLINE:
                    case GeneralSignal.PGN_RESUMELINE:
                    case GeneralSignal.PGN_GOTOSTART:
                        break;

                    // Turns off both foreground and background graphics. It redraws only if at
                    // least one of them was on before. Example: showgraphics true and
                    // showbackgroundgraphics false sets the flag, clears both, and asks for one
                    // graphics-only redraw. If both were already false, no redraw is requested.
                    case GeneralSignal.SHOWPOINTCIRCLES:
                        {
                            bool RenderActionIsNeeded = false;
                            if (global.showgraphics)
                            {
                                RenderActionIsNeeded = true;
                            }
                            if (global.showbackgroundgraphics)
                            {
                                RenderActionIsNeeded = true;
                            }
                            // Both flags are cleared whether or not a redraw follows, so sending
                            // this signal again leaves the same state and causes no further
                            // redraw.
                            global.showgraphics = false;
                            global.showbackgroundgraphics = false;
                            if (RenderActionIsNeeded)
                            {
                                this.pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.RedrawMode_GraphicsOnly, 5);
                            }
                            break;
                        }
                    // Restores both graphics flags from their _MEM copies and redraws only when a
                    // restored value differs from the current one. Example: showgraphics false
                    // with showgraphics_MEM true sets the flag, restores true, and redraws. When
                    // both pairs already match, nothing is redrawn.
                    case GeneralSignal.SHOWPOINTLINES:
                        {
                            bool RenderActionIsNeeded = false;
                            if (global.showgraphics != global.showgraphics_MEM)
                            {
                                RenderActionIsNeeded = true;
                            }
                            if (global.showbackgroundgraphics != global.showbackgroundgraphics_MEM)
                            {
                                RenderActionIsNeeded = true;
                            }
                            // Copying from the _MEM fields undoes SHOWPOINTCIRCLES only if those
                            // fields still hold the earlier settings. This branch never writes
                            // them.
                            global.showgraphics = global.showgraphics_MEM;
                            global.showbackgroundgraphics = global.showbackgroundgraphics_MEM;
                            if (RenderActionIsNeeded)
                            {
                                this.pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.RedrawMode_GraphicsOnly, 6);
                            }
                            break;
                        }
                    case GeneralSignal.EXPORT_CREATEEDITTEMPLATE:
                        this.EXPORT_CreateEditTemplate();
                        break;

                    case GeneralSignal.CHANGE_TEXT_ON_2D3D:
                        this.Set_2D3D_Button();
                        break;

                    case GeneralSignal.DELETEITEM_CALL:
                        // Passes true to pm_interface's delete-item menu responder, which carries
                        // out the deletion.
                        this.pm_interface.respond_menu_deleteitem(true);
                        break;

                    // The toolbar child "TB_4" gets both a new image and a new function id. The id
                    // is the T_buttonbarfunc value cast to int, so the image and the behaviour
                    // stay paired.
                    case GeneralSignal.ALLOW_DELETE_SIGNAL:
                        this.CanvasPanel.SetChildImageAndFunction("TB_4", (Bitmap)this.GetImageFromTButtonType(T_buttonbarfunc.TRASH), (int)T_buttonbarfunc.TRASH);
                        break;

                    // The same "TB_4" slot goes back to the undo image and function while deletion
                    // is denied.
                    case GeneralSignal.DENY_DELETE_SIGNAL:
                        this.CanvasPanel.SetChildImageAndFunction("TB_4", (Bitmap)this.GetImageFromTButtonType(T_buttonbarfunc.UNDO), (int)T_buttonbarfunc.UNDO);
                        break;

                    case GeneralSignal.ZOOM_SET_NAVUNIT_DEF:
                        this.SetZoomMode();
                        break;

                    case GeneralSignal.ZOOM_SET_NODE_ICONS:
                        this.UpdateNodesVisibiltyButton();
                        break;

                    case GeneralSignal.UNDO_UPDATE_DISPLAY:
                        // Both arguments are false here. The meaning of the flags lies in
                        // SetUndoState.
                        this.SetUndoState(false, false);
                        break;

                    case GeneralSignal.CODING_ONOFF:
                        // Acts only when coding is not already active. A signal received while
                        // coding is active is ignored. The form changes state and refreshes the
                        // code button before it sends PNCOMMENT_BUT_ESCODE, which is handled below
                        // in the point-code group.
                        if (!pm_interface.codingactive)
                        {
                            this.SignalStateChange(true);
                            this.SetCurrentCodeButton();
                            pm_interface.SendGeneralSignal(this, GeneralSignal.PNCOMMENT_BUT_ESCODE);
                        }
                        break;

                    case GeneralSignal.MESSAGELEVEL_CHANGE:
                        this.SetMainButtonImages();
                        break;

                    case GeneralSignal.BATTERY_ONLINE:
                        try
                        {
                            // Attaching contextMenu1 gives the battery strip its right-click menu
                            // while a battery is online. Any exception from the assignment is
                            // swallowed.
                            this.TopStrip_battery.ContextMenu = this.contextMenu1;
                        }
                        catch
                        {
                        }
                        break;

                    case GeneralSignal.BATTERY_OFFLINE:
                        try
                        {
                            // Setting the menu to null removes the battery strip's context menu
                            // while offline.
                            this.TopStrip_battery.ContextMenu = null;
                        }
                        catch
                        {
                        }
                        break;

                    case GeneralSignal.USB_UPGRADE:
                        this.KeyUpgradeSequence();
                        break;

                    case GeneralSignal.SEND_RIGHTCLICK:
                        this.SHARE_RightClick(sender, new EventArgs());
                        break;

                    case GeneralSignal.EXPORT_FAILED:
                        // The text comes from the translation table through AATools.GetTrText with
                        // "!" added. The box is modal and blocks this handler until the user
                        // dismisses it.
                        MessageBox.Show(AATools.GetTrText("_gl_Failed") + "!");
                        break;

                    case GeneralSignal.CAD_FILE_FAILUE_WARN:
                        // Adds pm_interface.ACAD_ExportName to the translated failure text so the
                        // user sees which export failed.
                        MessageBox.Show(AATools.GetTrText("_gl_Failed") + " :" + pm_interface.ACAD_ExportName);
                        break;

                    case GeneralSignal.SHARING_INVERT:
                        // Each SHARING_ case below calls SHARE_UpdateButtonRemote with the
                        // M_buttonbarfunc value written in that case. That updates the sharing
                        // button state when the change came from elsewhere.
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_INVERT);
                        break;

                    case GeneralSignal.SHARING_AUTOTHIN:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_AUTOTHIN);
                        break;

                    case GeneralSignal.SHARING_SIDE5:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_SIDE5);
                        break;

                    case GeneralSignal.SHARING_SIDE0:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_SIDE5);
                        break;

                    case GeneralSignal.SHARING_SIDE30:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_SIDE30);
                        break;

                    case GeneralSignal.SHARING_SIDE60:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_SIDEKM);
                        break;

                    case GeneralSignal.SHARING_GSIZE0:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_GSIZE0);
                        break;

                    case GeneralSignal.SHARING_GSIZE1:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_GSIZE1);
                        break;

                    case GeneralSignal.SHARING_GSIZE2:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_GSIZE2);
                        break;

                    case GeneralSignal.SHARING_POLYON:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_POLYON);
                        break;

                    case GeneralSignal.SHARING_POLYOFF:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_POLYOFF);
                        break;

                    case GeneralSignal.SHARING_BACKONON:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_BACKONON);
                        break;

                    case GeneralSignal.SHARING_BACKONOFF:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_BACKONOFF);
                        break;

                    case GeneralSignal.SHARING_BACKONOFF2:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_BACKONOFF2);
                        break;

                    case GeneralSignal.SHARING_DENSITY:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_DENSITY);
                        break;

                    case GeneralSignal.SHARING_SMOOTH0:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_SMOOTH0);
                        break;

                    case GeneralSignal.SHARING_SMOOTH1:
                        this.SHARE_UpdateButtonRemote(M_buttonbarfunc.SHARING_SMOOTH1);
                        break;

                    case GeneralSignal.DRAW_AUTORERENDER:
                        // Redraws in NODataRead mode, which the mode name suggests draws without
                        // reading data again. The second argument is passed as given.
                        this.pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.RedrawMode_NODataRead, 7);
                        break;

                    case GeneralSignal.POINTMANAGERDISPLAY:
                        {
                        // Writes a trace line when the signal arrives and then opens the point
                        // manager. The stakeout branch below raises this same signal after it has
                        // set PointManGlobal.PtMan_Mode.
                        System.Diagnostics.Trace.WriteLine("MainWindow GeneralSignal.PointManager_Display received");
                        this.RunPointManager(1, -1);
                        break;
                        }
                        case GeneralSignal.SWITCHTO_MAINDWINDOW:
                        // Returns the form to its home view.
                        this.SwitchToHome();
                        break;

                    case GeneralSignal.LOGO_CLICK:
                        // Runs the logo click handler directly, with this form as the sender, so
                        // the signal behaves like a tap on the logo.
                        this.TopStrip_Logo_Click(this, new EventArgs());
                        break;

                    case GeneralSignal.MISC_BUTTON_nocallback:
                        // Calls the MISC button reaction directly with
                        // M_buttonbarfunc.MISC_BUTTON, standing in for a button press.
                        this.ReactMISC(this, M_buttonbarfunc.MISC_BUTTON);
                        break;

                    case GeneralSignal.PTCODE_REFRESH_NEW:
                    case GeneralSignal.PREVIOUS_CODE:
                    case GeneralSignal.NEXT_CODE:
                    case GeneralSignal.PNCOMMENT_BUT_CODE:
                    case GeneralSignal.PNCOMMENT_BUT_ESCODE:
                    case GeneralSignal.PNCOMMENT_BUT_COMMENT:
                    case GeneralSignal.PNCOMMENT_LABEL:
                        // All point-code and comment signals go to one routine together with the
                        // signal value, and that routine decides which action fits each one.
                        this.pm_interface.ESCODE_ManagePointCode(e.Signal);
                        break;
                    case GeneralSignal.VDM_REPAINTMODAL:
                        // Redraws only the modal layer, leaving the map layers as they are.
                        this.pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.RedrawMode_ModalOnly, 8);
                        break;

                    case GeneralSignal.CALLBACK_FOR_GPSANTHT:
                        // Refreshes the antenna-height display after the GPS antenna height has
                        // been set.
                        this.update_AntHt_display();
                        break;
                    case GeneralSignal.CLIPBOARD_DELETE_CALLBACK:
                        // Adds the right-click entry for a modal delete, then restores the last
                        // section view when section views are allowed. A stored index of -1 is
                        // skipped, so SectionViewIndex keeps its value. The modal-only redraw
                        // comes last so it uses the restored index.
                        AddRightClickToModalDelete();
                        if (global.AllowSectionViews && (pm_interface.LastSectionViewIndex != -1))
                        {
                            pm_interface.SectionViewIndex = pm_interface.LastSectionViewIndex;
                        }
                        this.pm_interface.RedrawMap(RedrawMapMode.RedrawMode_ModalOnly, 9);
                        break;

                    case GeneralSignal.CLIPBOARD_ADD_CALLBACK:
                        // Same order as the delete callback, but the right-click entry added is
                        // the clipboard-add one.
                        AddRightClickToModalClipBoardAdd();
                        if (global.AllowSectionViews && (pm_interface.LastSectionViewIndex != -1))
                        {
                            pm_interface.SectionViewIndex = pm_interface.LastSectionViewIndex;
                        }
                        this.pm_interface.RedrawMap(RedrawMapMode.RedrawMode_ModalOnly, 10);
                        break;

                    case GeneralSignal.CLOUDSTATUS_UPDATE:
                        // The cloud status is shown in the modal layer, so a modal-only redraw is
                        // enough.
                        this.pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.RedrawMode_ModalOnly, 11);
                        break;
                        
                    case GeneralSignal.GPS_TURNOFF:
                        this.TurnOffGPS();
                        break;
                        
                    case GeneralSignal.GPS_TURNON:
                        this.TURN_GPS_ON(true);
                        break;
                        
                    case GeneralSignal.GPS_NOFIX_ICON:
                        // Marks GPS as off before changing the satellite button to -1, so later
                        // code that checks GPS_ON sees no fix.
                        this.GPS_ON = false;
						this.ChangeSatButton(-1);
                        break;

                    case GeneralSignal.MAINCASERELOAD:

                        // Brings this form in front of the others in its z-order.
                        this.BringToFront();

                        break;

                    case GeneralSignal.CODECOMMENT_COMMENT_MODE:

                        // Sets codecommentmode to 0 and then refreshes the comment icon to match.
                        // The CODE_MODE case below does the same.
                        codecommentmode = 0;

                        Update_PNStrip_Comment_Icon();

                        break;

                    case GeneralSignal.CODECOMMENT_CODE_MODE:

                        codecommentmode = 0;

                        Update_PNStrip_Comment_Icon();

                        break;

                    case GeneralSignal.PN_DISPLAY_SET_DEFAULTSIZE:
                        {

                            // false selects the default point-number display font and true, in the
                            // next case, the half-big size, as the signal names say.
                            this.UpdatePNDisplayFont(false);

                            break;

                        }
                    case GeneralSignal.PN_DISPLAY_SET_HALFBIGSIZE:
                        {

                            this.UpdatePNDisplayFont(true);

                            break;

                        }
                    case GeneralSignal.UPDATE_MAIN_DISPLAY:
                        {

                            // Refreshes the upper strip from the current state.
                            SetUpperStripDisplay();

                            break;

                        }
                    case GeneralSignal.BATTERY_STATUS_UPDATE_SIGNAL:
                        {

                            // Refreshes the battery display.
                            this.UpdateBatteryDisplay();

                            break;

                        }
                    case GeneralSignal.BASECORR_OFF_CHANGE:
                        {

                            // Each BASECORR_ case passes the matching streamtype to
                            // ChangeBaseCorrButton, which sets the base-correction button.
                            this.ChangeBaseCorrButton(streamtype.base_correction_none);

                            break;

                        }
                    case GeneralSignal.BASECORR_NET_CHANGE:
                        {

                            this.ChangeBaseCorrButton(streamtype.base_correction_net);

                            break;

                        }
                    case GeneralSignal.BASECORR_OTHERNET_CHANGE:
                        {

                            this.ChangeBaseCorrButton(streamtype.base_correction_othernet);

                            break;

                        }
                    case GeneralSignal.BASECORR_INF_CHANGE:
                        {

                            this.ChangeBaseCorrButton(streamtype.base_correction_inf);

                            break;

                        }
                    case GeneralSignal.STAKEOUT_RESUME:
                    case GeneralSignal.STAKEOUT_RESTART:
                    case GeneralSignal.STAKEOUT_ADJUSTING:
                        {

                            // Acts only if a stakeout object exists. Otherwise all three signals
                            // do nothing. SHOWPOINTLINES is sent first to restore the graphics
                            // flags saved in the _MEM fields.
                            if (null != pm_interface.StakeObject)
                            {

                                this.pm_interface.SendGeneralSignal(this, GeneralSignal.SHOWPOINTLINES);

                                // This branch is taken when the stakeout was started from the
                                // point manager and no SOFeature_escode is set. It ends the
                                // stakeout and returns to the point manager. Any other combination
                                // goes to the staking pane below.
                                if ((true == pm_interface.StakeObject.FromPointManager)
                                    && (null == this.pm_interface.SOFeature_escode))
                                {
                                    //////////////////////////////////////////////////////////////////////
                                    // obtain data then kill stakeout from point manager stream
                                    //////////////////////////////////////////////////////////////////////
                                    pm_interface.StakeObject.FromPointManager = false;
                                    // Removing a handler through a new delegate instance works
                                    // because delegates compare equal when target and method
                                    // match. Clearing stakeouttarget to -1 before StopAndCleanup
                                    // means the stopped object keeps no target.
                                    pm_interface.StakeObject.StakeOutEvent -=
                                        new Stakeout.StakeoutEventHandler(this.StakeObject_StakeOutEvent);
                                    pm_interface.StakeObject.stakeouttarget = -1;
                                    pm_interface.StakeObject.StopAndCleanup(0);

                                    // A non-negative entryindex is the point manager entry to go
                                    // back to. A negative value only zooms and goes home.
                                    if (PointManGlobal.entryindex >= 0)
                                    {
                                        // Render inhibit is saved and forced on while zooming and
                                        // switching home, then set back to its saved value, so
                                        // those two steps run with special render processing held
                                        // off.
                                        bool holdval4 = pm_interface.Renderinhibit_special_process;
                                        pm_interface.Renderinhibit_special_process = true;

                                        this.pm_interface.zoomstakelast();
                                        this.SwitchToHome();

                                        pm_interface.Renderinhibit_special_process = holdval4;

                                        // Sets the last rendered node to one before the entry. For
                                        // example, entryindex 12 gives lastnoderendered 11. The
                                        // point manager is then reopened in mode 1 through its
                                        // signal, and a graphics-only redraw follows.
                                        this.pm_interface.st.lastnoderendered = PointManGlobal.entryindex - 1;
                                        PointManGlobal.PtMan_Mode = 1;
                                        pm_interface.SendGeneralSignal(this, GeneralSignal.POINTMANAGERDISPLAY);
                                        pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.RedrawMode_GraphicsOnly, 12);

                                    }
                                    else
                                    {
                                        // With no entry to go back to, the view only zooms to the
                                        // last stake and returns home.
                                        this.pm_interface.zoomstakelast();
                                        this.SwitchToHome();

                                    }

                                }
                                else
                                {
                                    //////////////////////////////////////////////////////////////////////
                                    // navigate to staking pane
                                    //////////////////////////////////////////////////////////////////////
                                    bool isgnss = pm_interface.StakeObject.IsGNSS;

                                    // The four active stages ask the user to continue, restart or
                                    // cancel. Every other stage counts as ended and is reset at
                                    // once, with no prompt.
                                    switch (pm_interface.StakeObject.Stakestage)
                                    {
                                        case StakeOutStage.STAGE_BEGUN:
                                        case StakeOutStage.STAGE_PAUSED:
                                        case StakeOutStage.STAGE_ACQUIRING_FIX:
                                        case StakeOutStage.STAGE_LOCKED_STAKE:
                                            //////////////////////////////////////////
                                            // if in active staking stage
                                            //////////////////////////////////////////

                                            switch (pm_interface.messx_3Choice(this,
                                                AATools.GetTrText("_StakeMess1"),
                                                AATools.GetTrText("_StakeMess2"),
                                                AATools.GetTrText("_StakeMess3"),
                                                AATools.GetTrText("_StakeTitle")))
                                            {
                                                case 0: // ok

                                                    // Continuing does nothing else for GNSS. For a total
                                                    // station, tracking restarts only when a TSunit
                                                    // exists.
                                                    if ((false == isgnss)
                                                        && (null != pm_interface.TSunit))
                                                    {

                                                        pm_interface.TSunit.RestartTracking();
                                                    }

                                                    break;

                                                case 1: // restart

                                                    // The reset follows the stakeout type, and the
                                                    // stakeout event handler is then added again so this
                                                    // form keeps receiving stakeout events.
                                                    if (isgnss)
                                                    {

                                                        this.ResetGPSstakeout();

                                                    }
                                                    else
                                                    {

                                                        this.ResetTSstakeout();

                                                    }

                                                    pm_interface.StakeObject.StakeOutEvent +=
                                                        new Stakeout.StakeoutEventHandler(this.StakeObject_StakeOutEvent);
                                                    break;

                                                case 2: // cancel

                                                    // Cancel detaches this form from stakeout events,
                                                    // stops with argument 0, and returns to the home
                                                    // view zoomed to the last stake.
                                                    pm_interface.StakeObject.StakeOutEvent -= new Stakeout.StakeoutEventHandler(this.StakeObject_StakeOutEvent);
                                                    pm_interface.StakeObject.StopAndCleanup(0);

                                                    this.pm_interface.zoomstakelast();
                                                    this.SwitchToHome();
                                                    break;

                                            }

                                            break;

                                        default:
                                            //////////////////////////////////////////
                                            // if staking has ended
                                            //////////////////////////////////////////
                                            pm_interface.StakeObject.StakeOutEvent -= new Stakeout.StakeoutEventHandler(this.StakeObject_StakeOutEvent);
                                            // The ended path stops with argument 2, which differs
                                            // from the 0 used by cancel.
                                            pm_interface.StakeObject.StopAndCleanup(2);

                                            // SuspendLayout and ResumeLayout wrap the button
                                            // rebuild, so the form lays out once at the end
                                            // instead of after each button change.
                                            SuspendLayout();

                                            // The stage goes back to not running before the
                                            // buttons are rebuilt for the stakeout type.
                                            UpdateStakeStage(StakeOutStage.STAGE_NOT_RUNNING);

                                            if (isgnss)
                                            {

                                                this.SetMainButtons(penmapcore.net.MainButtonMode.StakeGPS);

                                            }
                                            else
                                            {

                                                this.SetMainButtons(penmapcore.net.MainButtonMode.StakeTS);

                                            }

                                            // The stakeout object is switched to GNSS or
                                            // total-station mode using the flag read before
                                            // cleanup.
                                            pm_interface.StakeObject.SetMode(isgnss);

                                            // Resets the main button scroll position so the
                                            // rebuilt button bar starts at its first button.
                                            MainScrollPos = 0;

                                            if (isgnss)
                                            {

                                                this.SetTopButtons(penmapcore.net.TopButtonMode.NormalGPS);

                                            }
                                            else
                                            {

                                                this.SetTopButtons(penmapcore.net.TopButtonMode.NormalTS);

                                            }

                                            // Images are set after both button modes are chosen
                                            // and before ResizeButtons, so the resize works on the
                                            // final set of buttons.
                                            this.SetMainButtonImages();
                                            this.ResizeButtons();

                                            // The handler was removed near the start of this path,
                                            // so adding it here leaves this path's subscription
                                            // where it was instead of stacking a second one.
                                            pm_interface.StakeObject.StakeOutEvent += new Stakeout.StakeoutEventHandler(this.StakeObject_StakeOutEvent);

                                            ResumeLayout();

                                            // The zoom comes after ResumeLayout, once the form has
                                            // its final layout.
                                            this.pm_interface.zoomstakelast();
                                            break;
                                    }

                                }

                            }

                            break;

                        }
                    case GeneralSignal.STAKEOUT_RUN_ACTIVE:
                        {
                            // Kills any non-modal method before setting the stake buttons. An
                            // active run gets the GPS stake buttons and an inactive run the TS
                            // stake buttons, and the upper strip is refreshed after either.
                            this.pm_interface.killNonModalMethod();
                            this.SetMainButtons(penmapcore.net.MainButtonMode.StakeGPS);
                            this.SetUpperStripDisplay();

                            break;

                        }
                    case GeneralSignal.STAKEOUT_RUN_INACTIVE:
                        {
                            this.pm_interface.killNonModalMethod();
                            this.SetMainButtons(penmapcore.net.MainButtonMode.StakeTS);
                            this.SetUpperStripDisplay();

                            break;

                        }
                    case GeneralSignal.LEVELLING_ON_REQUEST:
                        {

                            // Shows the levelling view on request.
                            ShowLevelling();

                            break;

                        }
                    case GeneralSignal.CHECK_POINT_UNIQUE_ENTRY:
                        {

                            // A unique entry sets the canvas context menu with false and a
                            // non-unique one with true.
                            this.SetCanvasContextMenu(false);

                            break;

                        }
                    case GeneralSignal.CHECK_POINT_NONUNIQUE_ENTRY:
                        {

                            this.SetCanvasContextMenu(true);

                            break;

                        }
                    case GeneralSignal.ZOOM_TO_OFFLINEWMSSCALE:
                        {

                            // The air photo layer is redrawn first. Its current scale factor is
                            // then kept as quickdraw_level before the WMS zoom and centre are set,
                            // and a graphics-only redraw finishes the change.
                            pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.RedrawMode_AirPhoto, 13);
                            global.quickdraw_level = global.t.scale.scalefactor;
                            pm_interface.SetWmsZoomAndCenter(false, 5);
                            pm_interface.RedrawMap(penmapcore.net.RedrawMapMode.RedrawMode_GraphicsOnly, 14);

                            break;

                        }
                    case GeneralSignal.CLOSE_EBUBBLE:
                        {

                            // Closes the electronic bubble.
                            this.CloseBubble();

                            break;

                        }
                    case GeneralSignal.SHOW_EBUBBLECONFIG:
                        {

                            this.ShowEBubbleSettings();

                            break;

                        }
                    case GeneralSignal.SHOW_MEASURE_PICKER_HEIGHT:
                        {

                            // Each picker is shown with this form as owner, and a matching signal
                            // closes it.
                            this.PresentMeasurePicker(this);

                            break;

                        }
                    case GeneralSignal.CLOSE_MEASURE_PICKER:
                        {

                            this.CloseMeasurePicker();

                            break;

                        }
                    case GeneralSignal.SHOW_ORTHOPHOTO_PICKER:
                        {

                            this.PresentOrthogonalPicker(this);

                            break;

                        }
                    case GeneralSignal.CLOSE_ORTHOPHOTO_PICKER:
                        {

                            this.CloseOrthogonalPicker();

                            break;

                        }
                    case GeneralSignal.SHOW_MAP_PICKER:
                        {

                            // Starts the picker through its event handler with
                            // MultiPurposeEventArgs(true, 1).
                            this.StartUpPicker_Event(this, new MultiPurposeEventArgs(true, 1));

                            break;

                        }
                    case GeneralSignal.RELOAD_WMS_PICK_FORM:
                        {
              
                            // Calls pm_interface.firstload to reload the WMS pick form.
                            this.pm_interface.firstload();
                            break;

                        }
                    case GeneralSignal.PREVIOUS_POINT:
                        {

                            // Goes to the previous point through the point-number button's
                            // right-click handler.
                            this.PointNumberButton_RightClick(this, new EventArgs());

                            break;

                        }
                    case GeneralSignal.REACT_GPSBUTTON:
                        {

                            // Runs the GPS button reaction with this form as the source.
                            this.ReactGPSButton(this);

                            break;

                        }
                    case GeneralSignal.REACT_TOTSBUTTON:
                        {

                            // FindTSButton returns the first total-station function on the main
                            // buttons, and it is kept in TSfunct before ReactTOTSTN uses it. If no
                            // such button exists, the enum's default value is passed.
                            TSfunct = FindTSButton();

                            this.ReactTOTSTN(this, TSfunct);

                            break;

                        }
                    case GeneralSignal.SYNC_CLICK_TIGHTNESS:
                        {

                            // Recomputes the touch search radius in pixels. When
                            // GetClientPanelGraphics returns null, searchradius keeps its old
                            // value.
                            System.Drawing.Graphics g = global.intface.GetClientPanelGraphics();

                            if (null != g)
                            {

                                double touch_rad = 0;
                                double miliradius = 0;

                                // Stylus and touch each have their own radius setting. The chosen
                                // setting is divided by 1000 and treated as metres, so 5 becomes
                                // 0.005 metres.
                                if (global.searchStylusUsed)
                                {
                                    miliradius = global.searchRadiusStylus / 1000.0;
                                }
                                else
                                {
                                    miliradius = global.searchRadiusTouch / 1000.0;
                                }

                                // The metre value is converted into the current survey units and
                                // then scaled by the panel's pixels per inch to give
                                // global.searchradius.
                                touch_rad = primitives.ConvertToSurveyUnits(miliradius, penmapcore.net.distunittype.METRE);
                                global.searchradius = global.t.getpixelsperinch(g) * touch_rad;
                                
                            }

                            break;
                        }
                    case GeneralSignal.SYNC_CURSOR_PN_NUMBER:
                        {

                            // Passes the original sender through to the point-number click
                            // handler.
                            PNStrip_Number_Click(sender, new EventArgs());

                            break;

                        }
                }

            }

        }

        /// <summary>
        /// Scans MainModal in order and returns the Function of the first button whose value lies
        /// between TS_GENERAL and TS_TILTSENSOR inclusive. The range test depends on the
        /// total-station members being declared together in M_buttonbarfunc. An empty MainModal, or
        /// one with no total-station button, gives default(M_buttonbarfunc), the enum's zero value,
        /// so callers cannot tell "not found" from a member whose value is zero.
        /// </summary>
        private M_buttonbarfunc FindTSButton()
        {

            foreach (MainButtonContent mbc1 in MainModal)
            {

                if ((mbc1.Function >= M_buttonbarfunc.TS_GENERAL)
                    && (mbc1.Function <= M_buttonbarfunc.TS_TILTSENSOR))
                {

                    return (mbc1.Function);

                }

            }

            return default(M_buttonbarfunc);

        }
    }
}
