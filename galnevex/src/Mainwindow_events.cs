/*
 * Routes presses on the main button bar and the top strip to the handlers that do the work, and
 * scrolls the bar when the user swipes across it. MainButton_Click sorts each press by the numeric
 * function code of the button into fixed ranges, one handler per range. MainButton_MouseDown and
 * MainButton_MouseUp share downname and dragstartX: the press stores where it started, and the
 * release turns the distance dragged into a new MainScrollPos. That position is clamped to the
 * current list before SetMainButtonImages redraws the bar.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Text;
using penmapcore.net;
using penmapcore.net.HelpUserForm;
using Macro;
using InFlight;
using GalsaNor;

#region MainWindow.GUI

namespace galnevex
{
    public partial class MainWindow
    {
        /// <summary>
        /// The numeric ranges do not overlap, so the order of the tests does not matter. A code
        /// outside every range does nothing beyond the Transient_Kill call.
        /// </summary>
        private void MainButton_Click(object sender, EventArgs e)
        {
            // All functional events are triggered with a button bar button via this event
            Transient_Kill(TransientKillSource.general);
            // The sender must be a ROOT_ClearButton or this cast throws; its ButtonFunction is
            // also read as an M_buttonbarfunc for the handlers.
            ROOT_ClearButton clickedbutton = (ROOT_ClearButton)sender;
            M_buttonbarfunc thisbutton = (M_buttonbarfunc)clickedbutton.ButtonFunction;
            // Codes 600 to 849 are not handled in this window but are passed on through
            // pm_interface as a main button event.
            if (clickedbutton.ButtonFunction >= 600 && clickedbutton.ButtonFunction <= 849)
            {
                pm_interface.BroadcastMainButtonEvent(thisbutton);
            }
            else if (clickedbutton.ButtonFunction >= 870 && clickedbutton.ButtonFunction <= 899)
            {
                ReactSTAKEOUTCONTROL(sender, thisbutton);
            }
            else if (clickedbutton.ButtonFunction >= 900 && clickedbutton.ButtonFunction <= 999)
            {
                ReactMCONTROL(sender, thisbutton);
            }
            else if (clickedbutton.ButtonFunction == 1)
            {
                // GPS and total station presses are dropped, not queued, while pm_interface
                // reports that device as busy.
                if (pm_interface.GPSnotbusy) ReactGPSButton(sender);
            }
            else if (clickedbutton.ButtonFunction >= 50 && clickedbutton.ButtonFunction <= 99)
            {
                if (pm_interface.TSnotbusy) DelayedReactTOTSTN(sender, thisbutton);
            }
            else if (clickedbutton.ButtonFunction >= 100 && clickedbutton.ButtonFunction <= 149)
            {
                // The method handler also gets the button's latch state, so it can act on whether
                // the button is latched.
                ReactMETHOD(sender, thisbutton, clickedbutton.Latched);
            }
            else if (clickedbutton.ButtonFunction >= 500 && clickedbutton.ButtonFunction <= 599)
            {
                // An entry of the home bar's misc toolbox closes it (and gives the map its taps back)
                // before its job starts.
                pm_interface.killtoolbytype(toolboxtypes.MiscToolBox);
                ReactMISC(sender, thisbutton);
            }
        }

        #region special event handlers for multibutton main bar scroll mode
        /// <summary>
        /// Only in slider mode does this store the name of the pressed control and the X where the
        /// press began, which MainButton_MouseUp measures the swipe from. If the sender is not a
        /// Control, the name is reset and dragstartX keeps its old value.
        /// </summary>
        private void MainButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (MainSliderMode)
            {
                try
                {
                    Control MB = (Control)sender;
                    downname = MB.Name;
                    dragstartX = e.X;
                }
                catch
                {
                    downname = "";
                }
            }
        }

        /// <summary>
        /// Stakeout modes never scroll. In the other named modes, a list no longer than MB_Visible
        /// is pinned at position 0. Modes not named here, such as ENTRYNAV, skip that capacity
        /// test. Any exception during the swipe is swallowed.
        /// </summary>
        private void MainButton_MouseUp(object sender, MouseEventArgs e)
        {
            // if the main button bar contains fewer than button capacity switches, slide is disabled
            bool forcereturn = false;
            if ((penmapcore.net.global.mainButtonMode == MainButtonMode.STAKEPOINT ||
                 penmapcore.net.global.mainButtonMode == MainButtonMode.STAKEPOINT_CONT))
            {
                return;
            }
            else if ((penmapcore.net.global.mainButtonMode == MainButtonMode.HOME))
            {
                if (this.MB_ActualHome <= this.MB_Visible) forcereturn = true;
            }
            else if ((penmapcore.net.global.mainButtonMode == MainButtonMode.SURVEY ||
                 penmapcore.net.global.mainButtonMode == MainButtonMode.TOTSTN))
            {
                if (this.MB_ActualCollect <= this.MB_Visible) forcereturn = true;
            }
            else if ((penmapcore.net.global.mainButtonMode == MainButtonMode.METHOD ||
                 penmapcore.net.global.mainButtonMode == MainButtonMode.MISC ||
                 penmapcore.net.global.mainButtonMode == MainButtonMode.POINTMAN))
            {
                if (this.MB_ActualModal <= this.MB_Visible) forcereturn = true;
            }
            if (forcereturn)
            {
                this.MainScrollPos = 0;
                return;
            }

            if (MainSliderMode)
            {
                try
                {
                    if (SliderPartial)
                    {
                        // swipe is mapped in button width quantities
                        int k = e.X - this.dragstartX;
                        Control MB = (Control)sender;
                        if (k > MB_1.Width * 2 / 3)
                        {
                            // left swipe
                            if (MainScrollPos > 0)
                            {
                                MainScrollPos -= (k + MB_1.Width / 2) / MB_1.Width;
                                if (MainScrollPos < 0) MainScrollPos = 0;
                                SetMainButtonImages();
                            }
                        }
                        else if (k < -(MB_1.Width * 2 / 3))
                        {
                            // right swipe
                            MainScrollPos -= (k - MB_1.Width / 2) / MB_1.Width;
                            if (MainScrollPos + MB_Visible > this.currentMain.Count) MainScrollPos = this.currentMain.Count - MB_Visible;
                            SetMainButtonImages();
                        }
                    }
                    else
                    {
                        // swipe is mapped in full bar quantities
                        int k = e.X - this.dragstartX;
                        Control MB = (Control)sender;
                        if (k > 25)
                        {
                            // left swipe
                            if (MainScrollPos > 0)
                            {
                                MainScrollPos -= MB_Visible;
                                if (MainScrollPos < 0) MainScrollPos = 0;
                                SetMainButtonImages();
                            }
                        }
                        else if (k < -25)
                        {
                            // right swipe
                            MainScrollPos += MB_Visible;
                            if (MainScrollPos + MB_Visible > this.currentMain.Count) MainScrollPos = this.currentMain.Count - MB_Visible;
                            SetMainButtonImages();
                        }
                    }
                }
                catch
                {
                }
            }

        }
        #endregion



        /// <summary>
        /// Handles the top strip buttons. The logo goes to its own click handler, the point and
        /// table managers first clear transients, and any other value is ignored.
        /// </summary>
        public void ReactTCONTROL(object sender, T_buttonbarfunc funct)
        {
            switch (funct)
            {
                case T_buttonbarfunc.TOPSTRIP_LOGO:
                    this.TopStrip_Logo_Click(sender, new EventArgs());
                    break;
                case T_buttonbarfunc.POINTMANAGER:
                    this.Transient_Kill(TransientKillSource.general);
                    penmapcore.net.PointManGlobal.entryindex = -1;

                    this.RunPointManager(0, -1);
                    break;
                case T_buttonbarfunc.TABLEMANAGER:
                    this.Transient_Kill(TransientKillSource.general);
                    this.RunTableManager();
                    break;
                default:
                    break;
            }
        }

    }
}

#endregion
