/*
 * Keeps the main window's sensor controls in step with the GPS receiver and the total station. It
 * stops the GPS, cycles the quality label, shows and edits the pole or staff height, swaps
 * total-station functions on the button bars, forwards joystick and turn commands, and pushes GNSS
 * data into the RTK, position and sky plots and the method picker. HtDisp chooses between the GPS
 * and total-station paths. Edited heights are stored in global.RoverPoleHeight or store.staffht,
 * saved through config.UpdateEntry, and then drawn by update_AntHt_display. Every public method
 * checks InvokeRequired and re-runs itself on the UI thread with the same arguments before
 * touching any control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalsaNor;
using System.Windows.Forms;
using System.Drawing;


using penmapcore.net;

namespace galnevex
{
    public partial class MainWindow : AAForm  
    {
        /// <summary>
        /// Stops a running GPS unit and resets the satellite button. With no unit at all, it only
        /// shows a message and returns.
        /// </summary>
        private void TurnOffGPS()
        {
            if (pm_interface.gpsunit == null)
            {
                MessageBox.Show(AATools.GetTrText("_messBx060")); return;
            }
            if (pm_interface.gpsunit.Running)
            {
                // GPS_ON becomes the negation of StopGPS's result. A stop that returns false
                // leaves GPS_ON true and skips the button reset and the suspend below.
                GPS_ON = !pm_interface.gpsunit.StopGPS();
                // Both the location and its geographic copy are marked invalid even if the stop
                // failed.
                pm_interface.Location.Quality = pm_interface.Location.Geographic.Quality = LocationQuality.Invalid;
                if (!GPS_ON)
                { 
                    ChangeSatButton(-1);
                    // Suspend runs only after a successful stop and only when SuspendOnStop is
                    // set.
                    if (SuspendOnStop)
                        DoSuspend();
                }
            }
            else
            {
                // When the unit is not running, only the satellite button is reset and GPS_ON is
                // left as it is.
                ChangeSatButton(-1);
            }
        }
        private void OnOffLegacyGPS()
        {
        }
        /// <summary>
        /// Starts the GPS only if either GPS start permission is granted. With permission but
        /// global.texthint false, a message is shown instead. Without permission nothing happens
        /// and no message appears.
        /// </summary>
        private void TURN_GPS_ON(bool fromBTdiscoveryFinish)
        {
            if (pm_interface.canI(intaface.rootfunc.start_gps) || pm_interface.canI(intaface.rootfunc.start_gps_ht))
            {
                if (global.texthint)
                {
                    TurnOnGPS(fromBTdiscoveryFinish); 
                }
                else
                {
                    MessageBox.Show(international.GetString("aa_KeyNVal"));
                }
            }
        }


        /// <summary>
        /// Each click advances the quality label one step. In GPS mode it cycles through the
        /// display modes; in total-station mode it shows the theoretical height.
        /// </summary>
        private void clicklabel_quality_Click(object sender, EventArgs e)
        {
            // Any open transient UI is closed before the label changes.
            Transient_Kill(TransientKillSource.general);

            // The GPS branch also runs during an integrated survey, even when HtDisp is the
            // total-station mode.
            if (HtDisp == HtDisplayMode.gps || pm_interface.IntegratedSurveyActive)
            {
                if (GPSTOPSTRIP != null)
                {
                    // The label text and GPSTOPSTRIP.Mode advance together in the order LGM, HGM,
                    // PDOP, FIX, AGE, SO, then back to LGM. For example, a click in PDOP mode sets
                    // FIX and shows the _ts_fix text. SO or any unlisted mode falls to default and
                    // wraps back to LGM.
                    switch (GPSTOPSTRIP.Mode)
                    {
                        
                        case GPS_Display_config.LGM: clicklabel_quality.Text = AATools.GetTrText("_ts_hdop"); GPSTOPSTRIP.Mode = GPS_Display_config.HGM; 
                            break;
                        case GPS_Display_config.HGM: clicklabel_quality.Text = AATools.GetTrText("_ts_pdop"); GPSTOPSTRIP.Mode = GPS_Display_config.PDOP; 
                            break;
                        case GPS_Display_config.PDOP: clicklabel_quality.Text = AATools.GetTrText("_ts_fix"); GPSTOPSTRIP.Mode = GPS_Display_config.FIX; 
                            break;
                        case GPS_Display_config.FIX: clicklabel_quality.Text = AATools.GetTrText("_ts_age"); GPSTOPSTRIP.Mode = GPS_Display_config.AGE; 
                            break;
                        case GPS_Display_config.AGE: clicklabel_quality.Text = "SO"; GPSTOPSTRIP.Mode = GPS_Display_config.SO; 
                            break;
                        default: clicklabel_quality.Text = AATools.GetTrText("_ts_2D"); GPSTOPSTRIP.Mode = GPS_Display_config.LGM; 
                            break;
                    }

                    clicklabel_quality.Refresh();
                }
            }
            else if(HtDisp == HtDisplayMode.ts)
            {
                // The signal and the label rewrite happen only while a modal button set exists,
                // but the label is refreshed either way.
                if (pm_interface.MBmodal != null)
                 {
                     pm_interface.SendGeneralSignal(this, GeneralSignal.pin_label_clicked);  
                
                     string sbra;
                     // The theoretical height is formatted in the user's distance unit and shown
                     // in place of a quality reading.
                     primitives.DisplayDistance(store.theoht, out sbra, global.distanceunit);   //"Theoretical height" label
                     clicklabel_quality.Text = sbra; 
                
                }
                 clicklabel_quality.Refresh();
            }

        }

        /// <summary>
        /// Matches the signature of update_AntHt_display so that method can marshal itself to the
        /// UI thread.
        /// </summary>
        private delegate void update_AntHt_displayCallback();
        /// <summary>
        /// Draws the height label and its icon for the current HtDisp and writes the shown heights
        /// to config. Invoke is synchronous, so a worker-thread caller waits until the UI thread
        /// has finished.
        /// </summary>
        private void update_AntHt_display() //only really refreshes label anymore, source number choice and quality label are independent.
        {

            if (this.InvokeRequired)
            {
                update_AntHt_displayCallback d = new update_AntHt_displayCallback(update_AntHt_display);
                this.Invoke(d);
                return;
            }

            // Any exception while formatting, drawing or saving is swallowed. The label can then
            // stay stale and a config write can be skipped.
            try
            {
                switch (HtDisp)
                {
                    case HtDisplayMode.gps:
                        string sbra = "";
                        // The horizontal offset is shown instead of the pole height only when the
                        // offset is nonzero and the rover is flagged as a linear feature. The
                        // magnitude is displayed and the sign picks the icon. For example, an
                        // offset of -0.5 m shows 0.5 m with the left-offset icon.
                        if (global.RoverHorizontalOffset != 0 && global.RoverIsLinearFeature)
                        {
                            primitives.DisplayDistance(Math.Abs(global.RoverHorizontalOffset), out sbra, global.distanceunit); //Antenna height GPS display

                            if (global.RoverHorizontalOffset < 0)
                            {
                                TopStrip_AntHticon.Image = BIS.GetImageFromNameIfAvailable("#B_GNSS_OFFSET_LEFT");
                            }
                            else
                            {
                                TopStrip_AntHticon.Image = BIS.GetImageFromNameIfAvailable("#B_GNSS_OFFSET_RIGHT");
                            }
                        }
                        else
                        {
                            primitives.DisplayDistance(global.RoverPoleHeight, out sbra, global.distanceunit); //Antenna height GPS display   
                            TopStrip_AntHticon.Image = BIS.GetImageFromNameIfAvailable("#B_GPSHT");
                        }
                        
                        clicklabel_antht.Text = sbra;
                        clicklabel_antht.Refresh();
                        TopStrip_AntHticon.Refresh();
                        // The pole height is saved even when the offset is what is displayed.
                        config.UpdateEntry("GPS7_roverpoleht", global.RoverPoleHeight);
                        break;
                    case HtDisplayMode.ts:
                        // With no store, the total-station path displays and saves nothing.
                        if (global.thestore != null)
                        {
                            primitives.DisplayDistance(store.staffht, out sbra, global.distanceunit); //Antenna height TS display
                            clicklabel_antht.Text = sbra;
                            clicklabel_antht.Refresh();

                            if (pm_interface.IntegratedSurveyActive)// we are in the integrated survey situation
                            {
                                // During an integrated survey, the staff height is copied into the
                                // rover pole height so both sensors use one target height.
                                global.RoverPoleHeight = store.staffht; 
                                config.UpdateEntry("GPS7_roverpoleht", global.RoverPoleHeight);

                            }
                            else
                            {
                                //If integrated survey not active then show these buttons
                                primitives.DisplayDistance(store.theoht, out sbra, global.distanceunit);   //"Theoretical height" label
                                // Outside an integrated survey, the quality label shows the
                                // theoretical height, as in clicklabel_quality_Click.
                                clicklabel_quality.Text = sbra; clicklabel_quality.Refresh();
                            }
                            // Staff and theoretical heights are saved on every total-station
                            // redraw, not only after an edit.
                            config.UpdateEntry("inst_staffht", store.staffht);
                            config.UpdateEntry("inst_theoht", store.theoht);
                        }
                        break;  
                }
            }
            catch
            {
            }
        
        }

        /// <summary>
        /// Opens the height editor for the current HtDisp. Any mode other than GPS or total station
        /// returns without doing anything.
        /// </summary>
        private void clicklabel_antht_Click(object sender, EventArgs e)
        {
            Transient_Kill(TransientKillSource.general);

            switch (HtDisp)
            {
                default: return;
                case HtDisplayMode.gps:

                    // Height editing is refused with a message while the button bar is in
                    // junction7 mode.
                    if (global.mainButtonMode == MainButtonMode.junction7)
                    {
                        MessageBox.Show(AATools.GetTrText("_messBx070"));
                        return;
                    }

                    #region AntHeight

                    

                    String WGTXT = AATools.GetTrText("_PoleHt");
                    double WG = global.RoverPoleHeight;

                    String WGSTRING;
                    string BWSTRING = "";


                    // The current pole height is converted to display text in the user's unit to
                    // prefill the popup.
                    primitives.DisplayDistance(WG, out BWSTRING, global.distanceunit);

                    WGSTRING = BWSTRING;

                    bool GPSforAppropriateEscape = false;

                    // The active code's feature type sets GPSforAppropriateEscape. That flag is
                    // passed to the popup and is later stored as RoverIsLinearFeature. Only
                    // linearfivespec and both set it; with no current code it stays false.
                    escode codeIary = pm_interface.ESCODE_GetCurrentCode();
                    if (codeIary != null)
                    {
                        if (codeIary.FeatureType == escodefeature.linearfivespec || codeIary.FeatureType == escodefeature.both )
                        {
                            GPSforAppropriateEscape = true;
                        }
                    }


                    #region newAntHtPopup
                    // The popup's anchor is the battery icon's right edge and the antenna icon's
                    // bottom, converted to screen coordinates.
                    Point BR = new Point(TopStrip_battery.Right, TopStrip_AntHticon.Bottom);
                    form_AntennaSelect WGEDIT = new form_AntennaSelect(pm_interface, this.PointToScreen(BR), WGTXT, WGSTRING, global.distanceunit, false, false, GPSforAppropriateEscape);

                    WGEDIT.SetDistoEnabled(true);  
                    global.Show_Dialog(WGEDIT);


                    // On cancel, heights, offset and the linear flag are left unchanged.
                    if (WGEDIT.DialogResult == DialogResult.OK)
                    {
                        // The dialog returns metres, so values are stored without unit conversion.
                        global.RoverPoleHeight = (double)WGEDIT.outputAntennaHeightMetres;
                        global.RoverHorizontalOffset = (double)WGEDIT.outputHorizontalOffsetMetres;
                        // The linear flag follows the code active at edit time. A later code
                        // change does not alter it until the next edit.
                        global.RoverIsLinearFeature = GPSforAppropriateEscape;
                        config.UpdateEntry("GPS7_roverpoleht", global.RoverPoleHeight);
                        // Redraws the label so the new offset or pole height and the matching icon
                        // appear at once.
                        update_AntHt_display();
                    }
                    this.Focus();
                    // The height-changed event is raised whether the dialog was accepted or
                    // cancelled.
                    pm_interface.SendRoverAntHtChangedEvent(1);
                    return;
                    #endregion
                    #endregion

                case HtDisplayMode.ts:

                    #region backsight 

                   
                
                    // Staff height is edited through the distance keypad, prefilled with the
                    // current store.staffht in the user's unit.
                    String ssh = AATools.GetTrText("$_resstaff");
                    double sshf = store.staffht;
                    string sbra;
                    primitives.DisplayDistance(sshf, out sbra, global.distanceunit);
                    form_keypad7distance sedit = new form_keypad7distance(ssh, sbra, global.distanceunit, false, false );
                    sedit.SetDistoEnabled(true);  
                    global.Show_Dialog(sedit);

                

                    if (sedit.DialogResult == DialogResult.OK)
                    {
                        // The keypad returns metres, which become the stored staff height.
                        store.staffht = sedit.outputinmetres;

                            if (pm_interface.TSunit != null)
                            {
                                // The new height is pushed to the instrument object only when one
                                // exists.
                                pm_interface.TSunit.PrismHeightStored = store.staffht; 
                            }


                        

                        pm_interface.SendGeneralSignal(this, GeneralSignal.staff_height_edited_by_user);

                        // During an integrated survey, the rover pole height is set to the same
                        // value and saved, and listeners are told at once.
                        if (pm_interface.IntegratedSurveyActive)
                        {
                            global.RoverPoleHeight = store.staffht; 
                            config.UpdateEntry("GPS7_roverpoleht", global.RoverPoleHeight);
                            pm_interface.SendRoverAntHtChangedEvent(1);
                        }



                        // Prism_InUse is used as a 1-based index into the user prism list, and
                        // index 1 is skipped. For example, Prism_InUse 3 needs at least 3 items
                        // and writes Items[2].TargetHeight.
                        if (global.Prism_InUse > 1 && global.prismUserFile != null)
                        {
                            if (global.prismUserFile.PMPrismSelectionFile.PrismSelections.Items.Count >= global.Prism_InUse)
                            {
                                try
                                {
                                    global.prismUserFile.PMPrismSelectionFile.PrismSelections.Items[global.Prism_InUse - 1].TargetHeight = store.staffht;

                                    try 
                                    {
                                        // The updated list is written to UserPrisms.xml in the
                                        // settings folder. A failed save is ignored, and so is a
                                        // failure while setting the target height.
                                        string filepath = PEFolders.PE_folders.Folder_Settings + @"\UserPrisms.xml";
                                        global.prismUserFile.SaveToFile(filepath);   
                                    }
                                    catch (Exception) {}//attempt to save the prims file.
                                }
                                catch {}
                            }
                        }
                    }
                    this.Focus();
                    // Raised on both OK and cancel. After OK during an integrated survey,
                    // listeners get this event a second time.
                    pm_interface.SendRoverAntHtChangedEvent(1);
                    return;
                #endregion
            }
        }

        /// <summary>
        /// fe.a_bool carries the connection state. Each of the three updaters acts only in its own
        /// button mode, so calling all three is harmless.
        /// </summary>
        private void pm_interface_TotStnStateEvent(object sender, MultiPurposeEventArgs fe)
        {
            ChangeTotStnButton(fe.a_bool);
            ChangeResectionTotStnButton(fe.a_bool);
            ChangeStakeoutTotStnButton(fe.a_bool);
        }

        private delegate void ChangeStakeoutTotStnButtonCallback(bool connected);
        /// <summary>
        /// Runs only in Stakeout mode. Each MainStake entry whose function lies in the
        /// total-station range gets the function the instrument chooses for the connection state,
        /// or totstn_connect with no instrument. Every such entry is copied into the single button
        /// MB_N2, so with several matches the last one is what shows.
        /// </summary>
        public void ChangeStakeoutTotStnButton(bool connected)
        {
            if (this.InvokeRequired)
            {
                ChangeStakeoutTotStnButtonCallback d = new ChangeStakeoutTotStnButtonCallback(ChangeStakeoutTotStnButton);
                this.Invoke(d, new object[] { connected });
                return;
            }

            if (global.mainButtonMode == MainButtonMode.Stakeout)
            {
                // Without an instrument, the state is forced to disconnected.
                if (pm_interface.TSunit == null) connected = false;

                foreach (MainButtonContent MBC in MainStake)
                {
                    // The test depends on all total-station functions lying in one contiguous enum
                    // range from totstn_connect to totstn_goto.
                    if (MBC.Function >= M_buttonbarfunc.totstn_connect && MBC.Function <= M_buttonbarfunc.totstn_goto)
                    {
                        if (pm_interface.TSunit != null)
                        {
                            MBC.Function = pm_interface.TSunit.GetTSbuttonfunc(connected);
                        }
                        else MBC.Function = M_buttonbarfunc.totstn_connect;

                        // The bitmap is cleared before the new image for the updated function is
                        // loaded.
                        MBC.BitMap = null;
                        MBC.BitMap = (Bitmap)GetImageFromMButtonType(MBC.Function);
                        MBC.Text = ModifyTSbuttonText(GetTextFromMButtonType(MBC.Function));




                        if (MB_N2 != null)
                        {
                            MB_N2.ButtonFunction = (int)MBC.Function;
                            MB_N2.image = MBC.BitMap;
                            MB_N2.Text = MBC.Text;
                            MB_N2.ForeColor = ModifyTSbuttonTextColour();
                            // The listed functions attach the total-station right-click menu.
                            // totstn_down and every other function leave the button's current
                            // ContextMenu as it was.
                            switch (MBC.Function)
                            {
                                case M_buttonbarfunc.totstn_left:
                                case M_buttonbarfunc.totstn_right:
                                case M_buttonbarfunc.totstn_up:
                                case M_buttonbarfunc.totstn_parkscope:
                                case M_buttonbarfunc.totstn_scopehome:
                                case M_buttonbarfunc.totstn_search:
                                case M_buttonbarfunc.totstn_sendmlf:
                                case M_buttonbarfunc.totstn_recalldata:
                                case M_buttonbarfunc.totstn_fetchrecall:
                                case M_buttonbarfunc.totstn_fetchstore:
                                case M_buttonbarfunc.totstn_backsight:
                                    MB_N2.ContextMenu = SMI_TOTSTN_RightClick;
                                    break;
                                case M_buttonbarfunc.totstn_down:

                                    break;
                                default:
                                    break;
                            }
                            MB_N2.Refresh();
                        }
                    }
                }
            }
        }

        private delegate void ChangeResectionTotStnButtonCallback(bool connected);
        /// <summary>
        /// Runs only in Resection mode while a modal button set exists. Matching MainModal entries
        /// are updated the same way as in stakeout and copied to buttons by list position.
        /// </summary>
        public void ChangeResectionTotStnButton(bool connected)
        {
            if (this.InvokeRequired)
            {
                ChangeResectionTotStnButtonCallback d = new ChangeResectionTotStnButtonCallback(ChangeResectionTotStnButton);
                this.Invoke(d, new object[] { connected });
                return;
            }

            if (global.mainButtonMode == MainButtonMode.Resection && pm_interface.MBmodal != null)
            {
                if (pm_interface.TSunit == null) connected = false;

                // n counts every MainModal entry, not only total-station ones, so list position
                // maps to MB_1 to MB_8. For example, a total-station entry third in the list gets
                // n = 2 and goes to MB_3. Positions past 8 have no button.
                int n = 0;
                foreach (MainButtonContent MBC in MainModal)
                {
                    if (MBC.Function >= M_buttonbarfunc.totstn_connect && MBC.Function <= M_buttonbarfunc.totstn_goto)
                    {
                        if (pm_interface.TSunit != null)
                        {
                            MBC.Function = pm_interface.TSunit.GetTSbuttonfunc(connected);
                        }
                        else MBC.Function = M_buttonbarfunc.totstn_connect;

                        MBC.BitMap = null;
                        MBC.BitMap = (Bitmap)GetImageFromMButtonType(MBC.Function);
                        // Only the function and image are copied to the button below; the new text
                        // stays in the content entry.
                        MBC.Text = GetTextFromMButtonType(MBC.Function);



                        DALNEDOR_RectButton MB = null;
                  
                        switch(n)
                        {
                            case 0: MB = MB_1; break;
                            case 1: MB = MB_2; break;
                            case 2: MB = MB_3; break;
                            case 3: MB = MB_4; break;
                            case 4: MB = MB_5; break;
                            case 5: MB = MB_6; break;
                            case 6: MB = MB_7; break;
                            case 7: MB = MB_8; break;
                        }

                        

                        if (MB != null)
                        {
                            MB.ButtonFunction = (int)MBC.Function;
                            MB.image = MBC.BitMap;
                            switch (MBC.Function)
                            {
                                case M_buttonbarfunc.totstn_left:
                                case M_buttonbarfunc.totstn_right:
                                case M_buttonbarfunc.totstn_up:
                                case M_buttonbarfunc.totstn_parkscope:
                                case M_buttonbarfunc.totstn_scopehome:
                                case M_buttonbarfunc.totstn_search:
                                case M_buttonbarfunc.totstn_sendmlf:
                                case M_buttonbarfunc.totstn_recalldata:
                                case M_buttonbarfunc.totstn_fetchrecall:
                                case M_buttonbarfunc.totstn_fetchstore:
                                case M_buttonbarfunc.totstn_backsight:
                                    MB.ContextMenu = SMI_TOTSTN_RightClick;
                                    break;
                                case M_buttonbarfunc.totstn_down:

                                    break;
                                default:
                                    break;
                            }
                            MB.Refresh();
                        }
                    }
                    // Incremented outside the range test so n keeps following list position.
                    ++n;
                }
            }
        }

        /// <summary>
        /// Returns defaultstr unchanged, whether or not an instrument exists.
        /// </summary>
        string ModifyTSbuttonText(string defaultstr)
        {
            if (pm_interface.TSunit != null)
            {
                bool Connected = pm_interface.TSunit.Running;

                   return defaultstr;
            }
            else  return defaultstr;
        }
        /// <summary>
        /// Returns black in every case.
        /// </summary>
        Color ModifyTSbuttonTextColour()
        {
            if (pm_interface.TSunit != null)
            {
                bool Connected = pm_interface.TSunit.Running;

                   return Color.Black;
            }
            else  return Color.Black;
        }


        private delegate void ChangeTotStnButtonCallback(bool connected);
        /// <summary>
        /// Updates total-station buttons for the current button mode. Stakeout refreshes only
        /// entries already set to totstn_connect. The collection-style modes remap every
        /// total-station entry. junction7 and all other modes return unchanged.
        /// </summary>
        public void ChangeTotStnButton(bool connected)
        {

            if (this.InvokeRequired)
            {
                ChangeTotStnButtonCallback d = new ChangeTotStnButtonCallback(ChangeTotStnButton);
                this.Invoke(d, new object[] { connected });
                return;
            }



            if (pm_interface.TSunit == null) connected = false; //so can be called from system start up.

            switch (global.mainButtonMode)
            {
                default:
                    return;
                case MainButtonMode.Stakeout:

                    // In stakeout, only the connect entry is reloaded, and its image and text go
                    // to MB_N2. The function of each entry stays as it was.
                    foreach (MainButtonContent MBC in MainStake)
                    {
                        if (MBC.Function == M_buttonbarfunc.totstn_connect)
                        {
                            MBC.BitMap = null;
                            MBC.BitMap = (Bitmap)GetImageFromMButtonType(M_buttonbarfunc.totstn_connect);
                            MBC.Text = GetTextFromMButtonType(M_buttonbarfunc.totstn_connect);

                            MB_N2.image = MBC.BitMap;
                            MB_N2.Text = ModifyTSbuttonText(MBC.Text);
                            MB_N2.ForeColor = ModifyTSbuttonTextColour();
                            MB_N2.Refresh();
                        }
                    }
                    return;
                case MainButtonMode.Collection:
                case MainButtonMode.Resection:
                case MainButtonMode.RadAngEDM:
                case MainButtonMode.CarryBackSight:
                case MainButtonMode.CarryForeSight:
                case MainButtonMode.Tilt:
                case MainButtonMode.junction:
                    DALNEDOR_RectButton MB = null;

                    // Entries are remapped even when no button is updated, so the content list is
                    // ready when collection mode is shown.
                    foreach (MainButtonContent MBC in MainCollect)
                    {
                        if (MBC.Function >= M_buttonbarfunc.totstn_connect && MBC.Function <= M_buttonbarfunc.totstn_goto)
                        {
                            if (pm_interface.TSunit != null)
                            {
                                MBC.Function = pm_interface.TSunit.GetTSbuttonfunc(connected);
                            }
                            else MBC.Function = M_buttonbarfunc.totstn_connect;

                            MBC.BitMap = null;
                           
                            
                            MBC.BitMap = (Bitmap)GetImageFromMButtonType(MBC.Function);
                            MBC.Text = GetTextFromMButtonType(MBC.Function);


                            // A button is updated only while the current mode equals
                            // global.SurveyCollectionMode.
                            if (global.mainButtonMode == global.SurveyCollectionMode)
                            {
                                MB = null;
                                // TOTSTNbuttonIndex picks the button slot directly from 0 to 7.
                                // Any other value leaves MB null and skips the update, and every
                                // matching entry writes the same slot.
                                switch (TOTSTNbuttonIndex)
                                {
                                    case 0: MB = MB_1; break;
                                    case 1: MB = MB_2; break;
                                    case 2: MB = MB_3; break;
                                    case 3: MB = MB_4; break;
                                    case 4: MB = MB_5; break;
                                    case 5: MB = MB_6; break;
                                    case 6: MB = MB_7; break;
                                    case 7: MB = MB_8; break;
                                }



                                if (MB != null)
                                {
                                    MB.ButtonFunction = (int)MBC.Function;
                                    MB.image = MBC.BitMap;
                                    switch (MBC.Function)
                                    {
                                        case M_buttonbarfunc.totstn_left:
                                        case M_buttonbarfunc.totstn_right:
                                        case M_buttonbarfunc.totstn_up:
                                        case M_buttonbarfunc.totstn_parkscope:
                                        case M_buttonbarfunc.totstn_scopehome:
                                        case M_buttonbarfunc.totstn_search:
                                        case M_buttonbarfunc.totstn_sendmlf:
                                        case M_buttonbarfunc.totstn_recalldata:
                                        case M_buttonbarfunc.totstn_fetchrecall:
                                        case M_buttonbarfunc.totstn_fetchstore:
                                        case M_buttonbarfunc.totstn_backsight:
                                            MB.ContextMenu = SMI_TOTSTN_RightClick;
                                            break;
                                        case M_buttonbarfunc.totstn_down:

                                            break;
                                        default:
                                            break;
                                    }

                                    MB.Text = MBC.Text;
                                    MB.Refresh();
                                }
                            }
                        }
                    }
                    break;

                case MainButtonMode.junction7:
                    return;
            }
        }


        #region "TS ctrl code"

        /// <summary>
        /// Starts joystick movement with the given speeds, passed through unchanged. The command is
        /// dropped silently when there is no instrument or it is not running.
        /// </summary>
        public void OnJoystickStartRequested(double horizontalSpeed, double verticalSpeed)
        {
            if (this.InvokeRequired)
            {
                OnJoystickStartRequestedCallback d = new OnJoystickStartRequestedCallback(OnJoystickStartRequested);
                this.Invoke(d, new object[] { horizontalSpeed, verticalSpeed });
                return;
            }

            if (pm_interface.TSunit == null) return;
            if (!pm_interface.TSunit.Running) return; //Disable joystick if total station not running.
            pm_interface.TSunit.JoystickControl(JoystickCommand.start, horizontalSpeed, verticalSpeed);
        }


        /// <summary>
        /// Sends the joystick initialise command, with the same guards as the start command.
        /// </summary>
        public void OnJoystickInitialiseRequested(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnJoystickInitialiseRequestedCallback d = new OnJoystickInitialiseRequestedCallback(OnJoystickInitialiseRequested);
                this.Invoke(d, new object[] { sender, e });
                return;
            }

            if (pm_interface.TSunit == null) return;
            if (!pm_interface.TSunit.Running) return; //Disable joystick if total station not running.
            pm_interface.TSunit.JoystickControl(JoystickCommand.initialise, null, null);
        }



        /// <summary>
        /// Sends the brake-release command, with the same guards as the start command.
        /// </summary>
        public void OnJoystickReleaseRequested(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnJoystickReleaseRequestedCallback d = new OnJoystickReleaseRequestedCallback(OnJoystickReleaseRequested);
                this.Invoke(d, new object[] { sender, e });
                return;
            }

            if (pm_interface.TSunit == null) return;
            if (!pm_interface.TSunit.Running) return; //Disable joystick if total station not running.
            pm_interface.TSunit.JoystickControl(JoystickCommand.releaseBrake, null, null);
        }

        /// <summary>
        /// Sends the joystick stop command, with the same guards as the start command.
        /// </summary>
        public void OnJoystickStopRequested(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnJoystickStopRequestedCallback d = new OnJoystickStopRequestedCallback(OnJoystickStopRequested);
                this.Invoke(d, new object[] { sender, e });
                return;
            }

            if (pm_interface.TSunit == null) return;
            if (!pm_interface.TSunit.Running) return; //Disable joystick if total station not running.
            pm_interface.TSunit.JoystickControl(JoystickCommand.stop, null, null);
        }



        /// <summary>
        /// Turns the instrument to its current horizontal angle and a vertical angle of 90 degrees,
        /// waits, and then sends the joystick initialise command.
        /// </summary>
        public void OnHorizontalSightRequested(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnHorizontalSightRequestedCallback d = new OnHorizontalSightRequestedCallback(OnHorizontalSightRequested);
                this.Invoke(d, new object[] { sender, e });
                return;
            }

            if (pm_interface.TSunit == null) return;
            if (!pm_interface.TSunit.Running) return; //Disable total station controls if total station not running.

            //command to get horizontal
            double AzimuthInRads = primitives.DegreesToRadians(pm_interface.TSunit.CurrentHangle);
            // Both angles are converted from degrees to radians before TurnControl, which receives
            // radians.
            double VerAngleInRads = primitives.DegreesToRadians(90);
            // After marshalling, the half-second sleep below runs on the UI thread, so the window
            // does not respond for that time.
            pm_interface.TSunit.TurnControl(AzimuthInRads, VerAngleInRads, false);

            //wait half a second for operation to happen
            System.Threading.Thread.Sleep(500);

            //command to stop
            pm_interface.TSunit.JoystickControl(JoystickCommand.initialise, null, null);


        }
        #endregion

        #region RTKplot controls


        /// <summary>
        /// Passes the connection state to the RTK plot. Nothing happens when the plot is null, and
        /// any exception from the plot is swallowed. The plot forwarders below all follow this
        /// pattern.
        /// </summary>
        public void ChangeRTKplotConnect(bool isconnected)
        {
            if (this.InvokeRequired)
            {
                ChangeRTKplotConnectCallback d = new ChangeRTKplotConnectCallback(ChangeRTKplotConnect);
                this.Invoke(d, new object[] { isconnected });
                return;
            }

            if (rtkplot != null)
            {
                try
                {
                    rtkplot.UpdateConnection(isconnected);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Passes the GGA count and the input and output byte counts to the RTK plot unchanged.
        /// </summary>
        public void ChangeRTKplotSTATS(int gga, int inbytes, int outbytes)
        {
            if (this.InvokeRequired)
            {
                ChangeRTKplotSTATSCallback d = new ChangeRTKplotSTATSCallback(ChangeRTKplotSTATS);
                this.Invoke(d, new object[] { gga, inbytes, outbytes });
                return;
            }

            if (rtkplot != null)
            {
                try
                {
                    rtkplot.UpdateStats(gga, inbytes, outbytes);
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// Only the 1D and 2D values reach the RTK plot.
        /// </summary>
        public void ChangeRTKplotCombinedRMS(double RMS1D, double RMS2D, double RMS3D)
        {
            if (this.InvokeRequired)
            {
                ChangeRTKplotCombinedRMSCallback d = new ChangeRTKplotCombinedRMSCallback(ChangeRTKplotCombinedRMS);
                this.Invoke(d, new object[] { RMS1D, RMS2D, RMS3D });
                return;
            }

            if (rtkplot != null)
            {
                try
                {
                    rtkplot.Update1DRMS(RMS1D);
                    rtkplot.Update2DRMS(RMS2D);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Passes the correction age to the RTK plot unchanged.
        /// </summary>
        public void ChangeRTKplotRTKage(double RTKage)
        {
            if (this.InvokeRequired)
            {
                ChangeRTKplotRTKageCallback d = new ChangeRTKplotRTKageCallback(ChangeRTKplotRTKage);
                this.Invoke(d, new object[] { RTKage });
                return;
            }

            if (rtkplot != null)
            {
                try
                {
                    rtkplot.UpdateAge(RTKage);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Passes the fix quality and fix type to the RTK plot's solution display.
        /// </summary>
        public void ChangeRTKplotFixtype(gpsquality fixqual, int fixtype)
        {
            if (this.InvokeRequired)
            {
                ChangeRTKplotFixtypeCallback d = new ChangeRTKplotFixtypeCallback(ChangeRTKplotFixtype);
                this.Invoke(d, new object[] { fixqual, fixtype });
                return;
            }
            if (rtkplot != null)
            {
                try
                {
                    rtkplot.UpdateSolution(fixqual, fixtype);

                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Sends the same fix quality and type to the GNSS method picker instead of the RTK plot. A
        /// null picker skips the update.
        /// </summary>
        public void ChangeGNSSmethodFixtype(gpsquality fixqual, int fixtype)
        {
            if (this.InvokeRequired)
            {
                ChangeGNSSmethodFixtypeCallback d = new ChangeGNSSmethodFixtypeCallback(ChangeGNSSmethodFixtype);
                this.Invoke(d, new object[] { fixqual, fixtype });
                return;
            }
            if (gnsspicker != null)
            {
                try
                {
                    gnsspicker.UpdateSolution(fixqual, fixtype);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Passes the record's WGS84 and grid coordinates with the status text. A null grec throws
        /// inside the try and the update is skipped.
        /// </summary>
        public void ChangePosplot(gpsrec grec, string status)
        {
            if (this.InvokeRequired)
            {
                ChangePosplotCallback d = new ChangePosplotCallback(ChangePosplot);
                this.Invoke(d, new object[] { grec, status });
                return;

            }

            if (posplot != null)
            {
                try
                {
                    posplot.UpdatePosition(grec.wgs84, grec.newc, status);
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// Feeds the same 1D and 2D plot updates as the combined variant below.
        /// </summary>
        public void ChangePosplotRMS(double RMS1D, double RMS2D)
        {
            if (this.InvokeRequired)
            {
                ChangePosplotRMSCallback d = new ChangePosplotRMSCallback(ChangePosplotRMS);
                this.Invoke(d, new object[] { RMS1D, RMS2D });
                return;

            }

            if (posplot != null)
            {
                try
                {
                    posplot.Update1DRMS(RMS1D);
                    posplot.Update2DRMS(RMS2D);
                }
                catch
                {
                }
            }
        }



        /// <summary>
        /// Only the 1D and 2D values reach the position plot.
        /// </summary>
        public void ChangePosplotCombinedRMS(double RMS1D, double RMS2D, double RMS3D)
        {
            if (this.InvokeRequired)
            {
                ChangePosplotCombinedRMSCallback d = new ChangePosplotCombinedRMSCallback(ChangePosplotCombinedRMS);
                this.Invoke(d, new object[] { RMS1D, RMS2D, RMS3D });
                return;

            }

            if (posplot != null)
            {
                try
                {
                    posplot.Update1DRMS(RMS1D);
                    posplot.Update2DRMS(RMS2D);
                }
                catch
                {
                }
            }
        }



        /// <summary>
        /// Switches the position plot between static and roving display.
        /// </summary>
        public void ChangePosplotStatRov(bool isroving)
        {
            if (this.InvokeRequired)
            {
                ChangePosplotStotRovCallback d = new ChangePosplotStotRovCallback(ChangePosplotStatRov);
                this.Invoke(d, new object[] { isroving });
                return;

            }
            if (posplot != null)
            {
                try
                {
                    posplot.UpdateStatRov(isroving);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Passes the new PDOP to the sky plot unchanged.
        /// </summary>
        public void ChangeSkyplotPDOP(double newpdop)
        {
            if (this.InvokeRequired)
            {
                ChangeSkyplotPDOPCallback d = new ChangeSkyplotPDOPCallback(ChangeSkyplotPDOP);
                this.Invoke(d, new object[] { newpdop });
                return;
            }

            if (skyplot != null)
            {
                try
                {
                    skyplot.UpdatePDOP(newpdop);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Passes the satellite list and constellation type to the sky plot as given.
        /// </summary>
        public void ChangeConstellation(List<satrec> satlist, sattype stype)
        {
            if (this.InvokeRequired)
            {
                ChangeConstellationCallback d = new ChangeConstellationCallback(ChangeConstellation);
                this.Invoke(d, new object[] { satlist, stype });
                return;
            }

            if (skyplot != null)
            {
                try
                {
                    skyplot.UpdateSats(satlist, stype);
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
