/*
 * Switches the main button bar between its modes and keeps the eight bar buttons MB_1 to MB_8 and
 * the stakeout slots MB_N1 to MB_N7 in step with the mode. SetMainButtons is the entry point: it
 * swaps which controls are shown, frees the images of the old mode's list and loads those of the
 * new one, and decides from the old and new mode whether the map must be redrawn. It then stores
 * the new mode in global.mainButtonMode and calls the matching SetMain helper, which rebuilds the
 * current list and resets the scroll position. Smaller helpers hide, disable or remember the
 * latched state of the eight buttons, and swap the function of one home bar entry in place from
 * any thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using mapwrap.net;
using InFlight;
using Macro;
using GalsaNor;
using penmapcore.net;
using penmapcore.net.pointsystem;
using penmapcore.net.suggestions;
using penmapcore.net.HelpUserForm;
using penmapcore.net.GPSandWAAS.NMEA;

namespace galnevex
{
    // This part has mainly main button stuff
    public partial class MainWindow
    {
        // assert a new state in main button list 
        public void SetMainStakeoutGPS_TS()
        {
            // The stakeout list is built with -1 where the other modes pass a button count.
            this.CreateMainList(this.MainStake, -1);

            MainScrollPos = 0;
            SetMainButtonImages();
            // When point numbering is on (pnformat above 0) and the current point ID is not
            // available, the next free ID becomes current and is shown in the number strip. The
            // second argument of getnextfreeID is true only for format 220. Each null check guards
            // one link of the chain, and any null just skips the advance.
            if (pm_interface.st != null)
            {
                if (penmapcore.net.global.pnformat > 0)
                {
                    if (pm_interface.st.pointsystem != null)
                    {
                        if (!pm_interface.st.pointsystem.ID_Available(pm_interface.st.pointsystem.GetCurrentPointID()))
                        {
                            // advance slightly
                            PNholder newid = pm_interface.st.pointsystem.getnextfreeID(false, (penmapcore.net.global.pnformat == 220));
                            pm_interface.st.pointsystem.SetCurrentPointID(newid);
                            PNStrip_setpointnumber(newid);
                        }
                    }
                }
            }
        }

        public void SetMainHomeMode()
        {
            // The home and collect lists are sized by MB_ActualHome and MB_ActualCollect, the same
            // counts MainButton_MouseUp compares with MB_Visible to decide whether scrolling is
            // possible.
            this.CreateMainList(this.MainHome, MB_ActualHome);
            MainScrollPos = 0;
            SetMainButtonImages();
        }

        public void SetMainCollectMode()
        {
            this.CreateMainList(this.MainCollect, MB_ActualCollect);
            MainScrollPos = 0;
            SetMainButtonImages();
            // In integrated survey, the GPS part of the top strip is switched on as the collect
            // bar opens.
            if (pm_interface.IntegratedSurveyActive)
            {
                this.ShowTopstripGPS(true, true);
            }
            // Same point ID check as in SetMainStakeoutGPS_TS, so collect mode also never starts
            // on an unavailable point ID.
            if (pm_interface.st != null)
            {
                if (penmapcore.net.global.pnformat > 0)
                {
                    if (pm_interface.st.pointsystem != null)
                    {
                        if (!pm_interface.st.pointsystem.ID_Available(pm_interface.st.pointsystem.GetCurrentPointID()))
                        {
                            // advance slightly
                            PNholder newid = pm_interface.st.pointsystem.getnextfreeID(false, (penmapcore.net.global.pnformat == 220));
                            pm_interface.st.pointsystem.SetCurrentPointID(newid);
                            PNStrip_setpointnumber(newid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The modal list gets the larger of MB_ActualCollect and the number of MainModal entries
        /// with a non-zero function. With MB_ActualCollect at 8 and 10 used entries it gets 10;
        /// with 5 used it still gets 8.
        /// </summary>
        public void SetMainModalMode()
        {
            int modalcount = MB_ActualCollect;
            int used = 0;
            foreach (MainButtonContent m in this.MainModal)
            {
                if (m.Function != 0) used++;
            }
            if (used > modalcount) modalcount = used;
            this.CreateMainList(this.MainModal, modalcount);
            MainScrollPos = 0;
            SetMainButtonImages();
        }

        /// <summary>
        /// Chooses for each side of the stakeout row whether the single slot (MB_N1 on the left,
        /// MB_N3 on the right) or the pair (MB_N4 and MB_N5, MB_N6 and MB_N7) is on top. Only
        /// z-order changes here; which slots are shown is set earlier in SetMainButtons.
        /// </summary>
        private void SetStakeoutPresentation(bool leftsingle, bool rightsingle)
        {
            base.SuspendLayout();
            if (leftsingle)
            {
                MB_N1.BringToFront();
            }
            else
            {
                MB_N4.BringToFront();
                MB_N5.BringToFront();
            }
            if (rightsingle)
            {
                MB_N3.BringToFront();
            }
            else
            {
                MB_N6.BringToFront();
                MB_N7.BringToFront();
            }
            base.ResumeLayout();
        }

        /// <summary>
        /// This overload also closes GUI panel toolboxes whenever the new mode is not the survey
        /// collection mode.
        /// </summary>
        public void SetMainButtons(MainButtonMode newmode)
        {
            SetMainButtons(newmode, false);
        }
        
        /// <summary>
        /// Order matters here. The control and image swap and the redraw decisions read
        /// global.mainButtonMode while it still holds the old mode, so the new mode is stored only
        /// after them. The per-mode setup then runs with the new mode in place. Calling with the
        /// current mode skips the swap but still redoes the setup and resets the scroll position to
        /// 0.
        /// </summary>
        public void SetMainButtons(MainButtonMode newmode, bool noToolboxKill)
        {
            try
            {
                // The alignment exit signal goes out first, and a failure while sending it is
                // ignored so the mode change still goes ahead.
                if (pm_interface != null)
                    pm_interface.SendGeneralSignal(this, GeneralSignal.ALIGN_EXIT);
            }
            catch { }

            // The lists are filled lazily on first use, judged by MainHome alone.
            if (this.MainHome.Count == 0)
            {
                this.populateMainLists();
            }
            bool surveyRedrawNeeded = false;
            // The 2D/3D toggle is shown only in total station, survey and point manager modes, and
            // it is updated even when the mode does not change.
            switch (newmode)
            {
                case MainButtonMode.TOTSTN:
                case MainButtonMode.SURVEY:
                case MainButtonMode.POINTMAN:
                    this.TopStrip_2D3D.Show();
                    break;
                default:
                    this.TopStrip_2D3D.Hide();
                    break;
            }
            if (newmode != penmapcore.net.global.mainButtonMode)
            {
                switch (newmode)
                {
                    case MainButtonMode.STAKEPOINT_CONT:
                    case MainButtonMode.STAKEPOINT:
                        // Stakeout modes replace the eight bar buttons with the MB_N slots, and in
                        // the giving-up stage only MB_N2 remains visible.
                        base.SuspendLayout();
                        MB_1.Hide();
                        MB_2.Hide();
                        MB_3.Hide();
                        MB_4.Hide();
                        MB_5.Hide();
                        MB_6.Hide();
                        MB_7.Hide();
                        MB_8.Hide();
                        StakeOutStage ss = this.pm_interface.StakeObject.Stakestage;
                        if (ss == StakeOutStage.GIVINGUP)
                        {
                            MB_N1.Hide();
                            MB_N2.Show();
                            MB_N3.Hide();
                            MB_N4.Hide();
                            MB_N5.Hide();
                            MB_N6.Hide();
                            MB_N7.Hide();
                        }
                        else
                        {
                            MB_N1.Show();
                            MB_N2.Show();
                            MB_N3.Show();
                            MB_N4.Show();
                            MB_N5.Show();
                            MB_N6.Show();
                            MB_N7.Show();
                        }
                        // Mono anchors a slot that was hidden while the window grew at its old place
                        // (showing it does not move it), so the slots take the row of the bar they
                        // replace, which MB_1 held while it was shown.
                        foreach (Control n in new Control[] { MB_N1, MB_N2, MB_N3, MB_N4, MB_N5, MB_N6, MB_N7 }) n.Top = MB_1.Top;
                        // Both stakeout modes get the paired layout on both sides during
                        // initialisation and find mode, and the single layout in every later
                        // stage.
                        switch (this.pm_interface.StakeObject.Stakestage)
                        {
                            case StakeOutStage.INITIALISATION:
                            case StakeOutStage.FIND_MODE:
                                if (newmode == MainButtonMode.STAKEPOINT)
                                {
                                    this.SetStakeoutPresentation(false, false);
                                }
                                else
                                {
                                    this.SetStakeoutPresentation(false, false);
                                }
                                break;
                            default:
                                this.SetStakeoutPresentation(true, true);
                                break;
                        }
                        base.ResumeLayout();
                        break;
                    default:
                        // Every other mode shows all eight bar buttons and hides every stakeout
                        // slot.
                        base.SuspendLayout();
                        MB_1.Show();
                        MB_2.Show();
                        MB_3.Show();
                        MB_4.Show();
                        MB_5.Show();
                        MB_6.Show();
                        MB_7.Show();
                        MB_8.Show();
                        this.MB_N1.Hide();
                        this.MB_N2.Hide();
                        this.MB_N3.Hide();
                        this.MB_N4.Hide();
                        this.MB_N5.Hide();
                        this.MB_N6.Hide();
                        this.MB_N7.Hide();
                        base.ResumeLayout();
                        break;
                }
                // Drops the cached images of the list the old mode used, so only the list being
                // shown holds bitmaps. Old modes without a case here, such as NO_MODE, drop
                // nothing.
                switch (penmapcore.net.global.mainButtonMode)
                {
                    case MainButtonMode.STAKEPOINT_CONT:
                    case MainButtonMode.STAKEPOINT:
                        foreach (MainButtonContent m in this.MainStake)
                        {
                            if (m.BitMap != null)
                            {
                                m.BitMap = null;
                            }
                        }
                        break;
               case MainButtonMode.HOME:
                        foreach (MainButtonContent m in this.MainHome)
                        {
                            if (m.BitMap != null)
                            {
                                m.BitMap = null;
                            }
                        }
                        break;
                    case MainButtonMode.SURVEY:
                    case MainButtonMode.TOTSTN:
                        foreach (MainButtonContent m in this.MainCollect)
                        {
                            if (m.BitMap != null)
                            {
                                m.BitMap = null;
                            }
                        }
                        break;
                    case MainButtonMode.METHOD:
                    case MainButtonMode.MISC:
                    case MainButtonMode.POINTMAN:
                    case MainButtonMode.ENTRYNAV:
                        foreach (MainButtonContent m in this.MainModal)
                        {
                            if (m.BitMap != null)
                            {
                                m.BitMap = null;
                            }
                        }
                        break;
                }
                // Loads image and text only for entries that have no image. A switch between two
                // modes that share a list, such as SURVEY and TOTSTN, drops and then reloads that
                // same list.
                switch (newmode)
                {
                    case MainButtonMode.STAKEPOINT_CONT:
                    case MainButtonMode.STAKEPOINT:
                        foreach (MainButtonContent m in this.MainStake)
                        {
                            if (m.BitMap == null)
                            {
                                m.BitMap = (Bitmap)GetImageFromMButtonType(m.Function);
                                m.Text = GetTextFromMButtonType(m.Function);
                            }
                        }
                        break;
                    case MainButtonMode.HOME:
                        foreach (MainButtonContent m in this.MainHome)
                        {
                            if (m.BitMap == null)
                            {
                                m.BitMap = (Bitmap)GetImageFromMButtonType(m.Function);
                                m.Text = GetTextFromMButtonType(m.Function);
                            }
                        }
                        break;
                    case MainButtonMode.SURVEY:
                    case MainButtonMode.TOTSTN:
                        foreach (MainButtonContent m in this.MainCollect)
                        {
                            if (m.BitMap == null)
                            {
                                m.BitMap = (Bitmap)GetImageFromMButtonType(m.Function);
                                m.Text = GetTextFromMButtonType(m.Function);
                            }
                        }
                        break;
                    case MainButtonMode.METHOD:
                    case MainButtonMode.MISC:
                    case MainButtonMode.POINTMAN:
                    case MainButtonMode.ENTRYNAV:
                        foreach (MainButtonContent m in this.MainModal)
                        {
                            if (m.BitMap == null)
                            {
                                m.BitMap = (Bitmap)GetImageFromMButtonType(m.Function);
                                m.Text = GetTextFromMButtonType(m.Function);
                            }
                        }
                        break;
                }
            }
            // surveyTransition marks a move from stakeout to the survey collection mode or to
            // home, or from survey or total station into STAKEPOINT. surveyRedrawNeeded marks a
            // move from home to the survey collection mode, or from home, survey or total station
            // to STAKEPOINT_CONT, or from survey or total station to home.
            bool surveyTransition = false;
            switch (penmapcore.net.global.mainButtonMode)
            {
                case MainButtonMode.STAKEPOINT_CONT:
                case MainButtonMode.STAKEPOINT:
                    if (newmode == penmapcore.net.global.SurveyCollectionMode)
                    {
                        surveyTransition = true;
                    }
                    else if (newmode == MainButtonMode.HOME)
                    {
                        surveyTransition = true;
                    }
                    break;
                case MainButtonMode.HOME:
                    if (newmode == penmapcore.net.global.SurveyCollectionMode)
                    {
                        surveyRedrawNeeded = true;
                    }
                    else if (newmode == MainButtonMode.STAKEPOINT_CONT)
                    {
                        surveyRedrawNeeded = true;
                    }
                    break;
                case MainButtonMode.SURVEY:
                case MainButtonMode.TOTSTN:
                    if (newmode == MainButtonMode.HOME)
                    {
                        surveyRedrawNeeded = true;
                    }
                    else if (newmode == MainButtonMode.STAKEPOINT_CONT)
                    {
                        surveyRedrawNeeded = true;
                    }
                    else if (newmode == MainButtonMode.STAKEPOINT)
                    {
                        surveyTransition = true;
                    }
                    break;
            }
            // From here on the new mode is current, so SetUpperStripDisplay and the per-mode setup
            // below see it.
            penmapcore.net.global.mainButtonMode = newmode;
            this.SetUpperStripDisplay();
            // GUI panel toolboxes stay open when the new mode is the survey collection mode or
            // when the caller passes noToolboxKill.
            if (((newmode != penmapcore.net.global.SurveyCollectionMode) && (!noToolboxKill)) && (pm_interface != null))
            {
                this.pm_interface.killtoolbycategory(toolboxcategory.GUIPANEL);
            }
            // HomeGISsuppress is cleared on every call and set again only for HOME.
            penmapcore.net.global.HomeGISsuppress = false;
            switch (newmode)
            {
                case MainButtonMode.STAKEPOINT_CONT:
                case MainButtonMode.STAKEPOINT:
                    this.SetMainStakeoutGPS_TS();
                    break;
                case MainButtonMode.NO_MODE:
                    this.SetMainNoMode();
                    break;
                case MainButtonMode.HOME:
                    penmapcore.net.global.HomeGISsuppress = true; 
                    this.SetMainHomeMode();
                    break;
                case MainButtonMode.SURVEY:
                case MainButtonMode.TOTSTN:
                    this.SetMainCollectMode();
                    break;
                case MainButtonMode.METHOD:
                case MainButtonMode.MISC:
                case MainButtonMode.POINTMAN:
                case MainButtonMode.ENTRYNAV:
                    this.SetMainModalMode();
                    break;
            }
            // The GUI reset redraw needs GIS to be both allowed and enabled. The stakeout
            // transition redraw below has no such condition and leaves the GUI unchanged.
            if (surveyRedrawNeeded && penmapcore.net.global.GISallow && penmapcore.net.global.GISenabled)
            {
                pm_interface.SendRedrawSurveyStart();
                this.pm_interface.RedrawMap(RedrawMapMode.GUI_RESET, 32);
            }
            if (surveyTransition)
            {
                pm_interface.RedrawMap(RedrawMapMode.NO_GUI_CHANGE, 33);
            }
        }

        /// <summary>
        /// Showing brings back only buttons that carry a non-zero function code, while hiding hides
        /// all eight regardless.
        /// </summary>
        private void MainButtonVisible(bool visible)
        {
            base.SuspendLayout();
            if (visible)
            {
                if (MB_1.ButtonFunction != 0) MB_1.Show();
                if (MB_2.ButtonFunction != 0) MB_2.Show();
                if (MB_3.ButtonFunction != 0) MB_3.Show();
                if (MB_4.ButtonFunction != 0) MB_4.Show();
                if (MB_5.ButtonFunction != 0) MB_5.Show();
                if (MB_6.ButtonFunction != 0) MB_6.Show();
                if (MB_7.ButtonFunction != 0) MB_7.Show();
                if (MB_8.ButtonFunction != 0) MB_8.Show();
            }
            else
            {
                MB_1.Hide();
                MB_2.Hide();
                MB_3.Hide();
                MB_4.Hide();
                MB_5.Hide();
                MB_6.Hide();
                MB_7.Hide();
                MB_8.Hide();
            }
            base.ResumeLayout();
        }

        /// <summary>
        /// Disabling saves the eight enabled states in enabledStore slots 1 to 8 before switching
        /// every button off. Enabling restores them only when none of the eight is enabled at that
        /// moment, so it does nothing if the buttons were already re-enabled another way.
        /// ResumeLayout also runs on that early return, keeping suspend and resume paired.
        /// </summary>
        private void MainButtonEnableAll(bool enable)
        {
            base.SuspendLayout();
            if (enable)
            {
                if (MB_1.Enabled || MB_2.Enabled || MB_3.Enabled || MB_4.Enabled || MB_5.Enabled || MB_6.Enabled || MB_7.Enabled || MB_8.Enabled)
                {
                    base.ResumeLayout();
                    return;
                }
                MB_1.Enabled = enabledStore[1];
                MB_2.Enabled = enabledStore[2];
                MB_3.Enabled = enabledStore[3];
                MB_4.Enabled = enabledStore[4];
                MB_5.Enabled = enabledStore[5];
                MB_6.Enabled = enabledStore[6];
                MB_7.Enabled = enabledStore[7];
                MB_8.Enabled = enabledStore[8];
            }
            else
            {
                enabledStore[1] = MB_1.Enabled;
                enabledStore[2] = MB_2.Enabled;
                enabledStore[3] = MB_3.Enabled;
                enabledStore[4] = MB_4.Enabled;
                enabledStore[5] = MB_5.Enabled;
                enabledStore[6] = MB_6.Enabled;
                enabledStore[7] = MB_7.Enabled;
                enabledStore[8] = MB_8.Enabled;
                MB_1.Enabled = false;
                MB_2.Enabled = false;
                MB_3.Enabled = false;
                MB_4.Enabled = false;
                MB_5.Enabled = false;
                MB_6.Enabled = false;
                MB_7.Enabled = false;
                MB_8.Enabled = false;
            }
            base.ResumeLayout();
        }

        /// <summary>
        /// With true, remembers the first latched button from MB_1 to MB_8 and leaves the backup as
        /// it was if none is latched. With false, replays a click on the remembered button and then
        /// forgets it, so a second false call does nothing.
        /// </summary>
        private void MainButtonSaveLatch(bool saveLatch)
        {
            if (saveLatch)
            {
                // for restore before popup
                if (MB_1.Latched)
                {
                    MB_LatchedBackup = MB_1;
                    return;
                }
                else if (MB_2.Latched)
                {
                    MB_LatchedBackup = MB_2;
                    return;
                }
                else if (MB_3.Latched)
                {
                    MB_LatchedBackup = MB_3;
                    return;
                }
                else if (MB_4.Latched)
                {
                    MB_LatchedBackup = MB_4;
                    return;
                }
                else if (MB_5.Latched)
                {
                    MB_LatchedBackup = MB_5;
                    return;
                }
                else if (MB_6.Latched)
                {
                    MB_LatchedBackup = MB_6;
                    return;
                }
                else if (MB_7.Latched)
                {
                    MB_LatchedBackup = MB_7;
                    return;
                }
                else if (MB_8.Latched)
                {
                    MB_LatchedBackup = MB_8;
                    return;
                }
            }
            else
            {
                if (MB_LatchedBackup != null)
                {
                    // The replayed click also runs Transient_Kill and dispatches on the button's
                    // function code, just as a real press would.
                    MainButton_Click(MB_LatchedBackup, EventArgs.Empty);  // restore before popup if needed
                    MB_LatchedBackup = null;
                }
            }
        }

        /// <summary>
        /// Writes newfunc into the MainHome entry at foundat. Only if the function actually changed
        /// does it reload the image and text and copy function, image and text onto MB. MB is
        /// refreshed either way, and foundat must be a valid MainHome index.
        /// </summary>
        private void ChangeMainButton(DALNEDOR_RectButton MB, M_buttonbarfunc newfunc, int foundat)
        {
            MainButtonContent MBC = MainHome[foundat];
            M_buttonbarfunc F = MBC.Function;
            MBC.Function = newfunc;
            if (F != newfunc)
            {
                MBC.BitMap = null;
                MBC.BitMap = (Bitmap)GetImageFromMButtonType(newfunc);
                MBC.Text = GetTextFromMButtonType(newfunc);
                MB.ButtonFunction = (int)newfunc;
                MB.image = MBC.BitMap;
                MB.Text = MBC.Text;
            }
            MB.Refresh();
        }

        // These functions monitor the operation of hot points, and update the appearance of the point survey button

        private delegate void SHARE_UpdateButtonRemotecallback(M_buttonbarfunc newfunc);
        /// <summary>
        /// Can be called from any thread: off the UI thread it calls itself again through Invoke,
        /// which waits for the UI thread, and any error is ignored. On the UI thread it finds a
        /// home bar entry holding one of the collect or hot point functions listed below and swaps
        /// in newfunc. Nothing changes if no entry, or no shown button, holds one of them.
        /// </summary>
        private void SHARE_UpdateButtonRemote(M_buttonbarfunc newfunc)
        {
            if (this.InvokeRequired)
            {
                SHARE_UpdateButtonRemotecallback d = new SHARE_UpdateButtonRemotecallback(SHARE_UpdateButtonRemote);
                try
                {
                    this.Invoke(d, new object[] { newfunc });
                }
                catch { }
            }
            else
            {
                try
                {
                    List<M_buttonbarfunc> r = new List<M_buttonbarfunc>(18);
                    r.Add(M_buttonbarfunc.COLLECT_GRID);
                    r.Add(M_buttonbarfunc.COLLECT_GRIDZERO);
                    r.Add(M_buttonbarfunc.COLLECT_MIDDLE);
                    r.Add(M_buttonbarfunc.COLLECT_SPIRIT);
                    r.Add(M_buttonbarfunc.COLLECT_SPIRIT);
                    r.Add(M_buttonbarfunc.COLLECT_ISOLATED);
                    r.Add(M_buttonbarfunc.HOTPOINT_GOAL);
                    r.Add(M_buttonbarfunc.POINTCOLLECT);
                    r.Add(M_buttonbarfunc.SURVEY_COLLECT_OBSTED);
                    r.Add(M_buttonbarfunc.SURVEY_COLLECT_ABAN);
                    r.Add(M_buttonbarfunc.SURVEY_STAKE);
                    r.Add(M_buttonbarfunc.SURVEY_COLLECT_GENERAL);
                    r.Add(M_buttonbarfunc.SURVEY_COLLECT_GAL);
                    r.Add(M_buttonbarfunc.SURVEY_COLLECT_PROP);
                    r.Add(M_buttonbarfunc.SURVEY_COLLECT_RDNC);
                    r.Add(M_buttonbarfunc.SURVEY_COLLECT_RDW);
                    r.Add(M_buttonbarfunc.SURVEY_COLLECT_WATER);
                    // The entry and the button are searched in different orders. FindInMainHome
                    // takes the lowest list position holding any listed function, while
                    // FindMainButton takes the first listed function that one of the eight buttons
                    // shows.
                    int g = FindInMainHome(r);
                    if (g >= 0)
                    {
                        DALNEDOR_RectButton b = this.FindMainButton(r);
                        if (b != null)
                        {
                            this.ChangeMainButton(b, newfunc, g);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns the index of the first MainHome entry whose function is in funcs, or -1 when
        /// there is none or funcs is empty.
        /// </summary>
        private int FindInMainHome(List<M_buttonbarfunc> funcs)
        {
            for (int i = 0; i < MainHome.Count; i++)
            {
                MainButtonContent mb = MainHome[i];
                foreach (M_buttonbarfunc f in funcs)
                {
                    if (f == mb.Function)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Tries the functions in list order and, for each, checks MB_1 to MB_8 in turn against its
        /// current ButtonFunction. Returns null when none of the eight shows any of them.
        /// </summary>
        private DALNEDOR_RectButton FindMainButton(List<M_buttonbarfunc> funcs)
        {
            foreach (M_buttonbarfunc f in funcs)
            {
                if (MB_1.ButtonFunction == (int)f) return MB_1;
                if (MB_2.ButtonFunction == (int)f) return MB_2;
                if (MB_3.ButtonFunction == (int)f) return MB_3;
                if (MB_4.ButtonFunction == (int)f) return MB_4;
                if (MB_5.ButtonFunction == (int)f) return MB_5;
                if (MB_6.ButtonFunction == (int)f) return MB_6;
                if (MB_7.ButtonFunction == (int)f) return MB_7;
                if (MB_8.ButtonFunction == (int)f) return MB_8;
            }
            return null;
        }

    }
}
