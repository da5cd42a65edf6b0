/*
 * Handles events from pm_interface for the main window. It opens a GIS_Editor for either a coded
 * feature or a picked table row. It shows a coloured top message label that hides itself later,
 * refreshes the top strip, the point-number strip and the battery icon, and keeps button latch
 * state in step. Handlers that check InvokeRequired re-enter themselves through Invoke with a
 * matching private delegate, so their real work runs on the form's thread. messagetimer and the
 * message handler form a loop: a message with a positive an_int arms the timer, and its tick sends
 * an empty message back through the same handler to take the label down. statustimer polls,
 * redrawing the strip when stripmaybecompromised is set and recomputing the battery icon every few
 * dozen ticks. Latch changes are written both to the visible buttons and to the stored MainStake,
 * MainHome, MainCollect and MainModal lists, so a later mode refresh keeps them.
 */
using System;
using GalsaNor;
using System.Windows.Forms;
using System.Drawing;
using penmapcore.net;

namespace galnevex
{
    public partial class MainWindow : AAForm
    {
        #region EVENT_HANDLERS


        #region GIS_editor                

        /// <summary>
        /// Opens a GIS_Editor for the feature described by fe, then zooms or redraws the map and
        /// briefly raises the window. With fe.esc set, the editor is built from a code entry with
        /// modal set to true and may stay hidden when Present reports a silent result. Without it,
        /// the editor is filled from a picked table or row, with modal set to false, and is always
        /// shown. Unlike most handlers here it does not check InvokeRequired.
        /// </summary>
        private void pm_interface_GISpresentEvent(object sender, GISpresentEventArgs fe)
        {
            #region branch
            // fe.esc chooses the path: non-null is a code-driven edit, null is a picked-table
            // edit.
            if (fe.esc != null)
            {
                #region escode branch

                // Any exception in the code-driven path ends the remaining steps at that point and
                // is caught below. Later steps such as resetting the cursor, redrawing and
                // clearing the message strip are then skipped.
                try
                {
                    // With global.spareTestFlag set, numbered message boxes (Step1 to Step12 here,
                    // StepA to StepF in the other path) show how far the handler got. Each box
                    // blocks until it is dismissed.
                    if (global.spareTestFlag)
                        MessageBox.Show("Step1");

                    // Becomes the result of Present; it decides whether ShowMeControl displays the
                    // editor.
                    bool okwassilent = false;

                    if (global.spareTestFlag)
                        MessageBox.Show("Step2");
                    // fe.isreadonly is given at construction, so read-only mode is fixed for this
                    // editor instance.
                    GIS_Editor pickededitor = new GIS_Editor(pm_interface, fe.isreadonly);

                    // Background fields are applied only when more than three are present. With
                    // null or three or fewer, the editor starts from fe.esc alone.
                    if (fe.backfields != null && fe.backfields.Count > 3)
                        pickededitor.UpdateFromBackground(fe.backfields, fe.esc );

                    if (global.spareTestFlag)
                        MessageBox.Show("Step3");

                    pickededitor.set_cc_client(fe.client);

                    if (global.spareTestFlag)
                        MessageBox.Show("Step4");
                    // The wait cursor covers Present and SetAreaAndPerimeter and is set back to
                    // Default before the editor is shown.
                    Cursor.Current = Cursors.WaitCursor;
                    if (global.spareTestFlag)
                        MessageBox.Show("Step5");
                    okwassilent = pickededitor.Present(fe.esc, fe.gfxlist, fe.FeatureType);

                    // ignore_silent on the code entry overrides a silent result, so the editor is
                    // shown anyway.
                    if (fe.esc.ignore_silent)
                        okwassilent = false;

                    if (global.spareTestFlag)
                        MessageBox.Show("Step6");

                    // Area and perimeter are computed after Present, so they use the graphics list
                    // Present loaded.
                    pickededitor.SetAreaAndPerimeter();

                    if (global.spareTestFlag)
                        MessageBox.Show("Step7");
                    Cursor.Current = Cursors.Default;

                    if (global.spareTestFlag)
                        MessageBox.Show("Step8");
                    // modal is set before ShowMeControl so the editor is shown as modal here; the
                    // picked-table path sets it false.
                    pickededitor.modal = true;

                    if (global.spareTestFlag)
                        MessageBox.Show("Step9");
                    // ShowMeControl gets the negation of the silent result. For example, Present
                    // returning true with ignore_silent false passes false, and the editor is not
                    // displayed.
                    pickededitor.ShowMeControl(!okwassilent );

                    if (global.spareTestFlag)
                        MessageBox.Show("Step10");
                    // TopMost is raised only long enough to bring the form forward and repaint it,
                    // then restored to its earlier value so the window's usual stacking is kept.
                    bool wastop = this.TopMost;
                    this.TopMost = true;
                    this.BringToFront();
                    this.Refresh();
                    this.TopMost = wastop;

                    // When the last GIS action asked for a zoom and the stored node index is zero
                    // or more, ZoomAfterGIS replaces the plain redraw. Otherwise the chart and map
                    // are redrawn and cleared, and any redraw failure is ignored.
                    if (global.GISlastzoomend && global.GISzoomnodeindex >= 0)
                    {
                        ZoomAfterGIS();
                    }
                    else
                    {
                        try
                        {
                            // This path passes 19 as the second argument; the picked-table path
                            // passes 20.
                            pm_interface.RedrawMap(RedrawMapMode.ChartThenMap_then_clear, 19);
                        }
                        catch
                        {

                        }
                    }

                    // Clears the top message strip by sending empty text with both flags false and
                    // zero.
                    pm_interface.SendTopMessageStripEvent("", false, 0, false);
                    if (global.spareTestFlag)
                        MessageBox.Show("Step11");
                    // Asks the interface for the current code after the editor step, whether the
                    // editor was shown or skipped.
                    pm_interface.ESCODE_GetCurrentCode();
                    if (global.spareTestFlag)
                        MessageBox.Show("Step12");

                }
                catch (Exception x)
                {
                    // The exception is shown only in test mode; otherwise it is dropped silently.
                    if (global.spareTestFlag)
                        MessageBox.Show("Exx:" + x.Message);
                }
                #endregion
            }
            else
            {
                if (global.spareTestFlag)
                    MessageBox.Show("StepA");

                // The picked-table path builds its own editor with the same read-only rule.
                GIS_Editor pickededitor = new GIS_Editor(pm_interface, fe.isreadonly);
                // Stays null unless background fields are present; its value decides which Present
                // overload runs.
                System.Data.DataRow pickedrow = null;

                if (fe.backfields != null && fe.backfields.Count > 3)
                {
                    // UpdateFromList loads the background fields against fe.pickedtable and
                    // returns a row, which becomes pickedrow.
                    pickedrow = pickededitor.UpdateFromList(fe.backfields, fe.pickedtable);
                    pickededitor.UpdateFromList(fe.backfields, fe.pickedtable);
                }

                if (global.spareTestFlag)
                    MessageBox.Show("StepB");

                pickededitor.set_cc_client(fe.client);
                Cursor.Current = Cursors.WaitCursor;
                if (global.spareTestFlag)
                    MessageBox.Show("StepC");

                // Without a row, Present takes the table, the row index and the display options
                // (automatic close, parts page, data only, pre-existing). With a row, a shorter
                // overload uses that row directly.
                if (pickedrow == null)
                    pickededitor.Present(
                        fe.pickedtable,
                        fe.i_row,
                        fe.gfxlist,
                        fe.automatic_close,
                        fe.partspage,
                        fe.dataonly,
                        fe.FeatureType,
                        fe.preexist);
                else
                    pickededitor.Present(pickedrow, fe.pickedtable, fe.gfxlist, fe.FeatureType);

                pickededitor.SetAreaAndPerimeter();

                if (global.spareTestFlag)
                    MessageBox.Show("StepD");
                Cursor.Current = Cursors.Default;
                // Non-modal here, and ShowMeControl is always passed true, so this path has no
                // silent result.
                pickededitor.modal = false;
                if (global.spareTestFlag)
                    MessageBox.Show("StepE");
                pickededitor.ShowMeControl(true);

                // Same zoom rule as the code-driven path. Here a RedrawMap exception is not caught
                // and leaves the handler before the window is raised.
                if (global.GISlastzoomend && global.GISzoomnodeindex >= 0)
                {
                    ZoomAfterGIS();
                }
                else
                {
                    pm_interface.RedrawMap(RedrawMapMode.ChartThenMap_then_clear, 20);

                }

                if (global.spareTestFlag)
                    MessageBox.Show("StepF");

                bool wastop = this.TopMost;
                this.TopMost = true;
                this.BringToFront();
                this.Refresh();
                this.TopMost = wastop;

            }
            #endregion
        }

        #endregion

        #region penmap_message_handler

        private delegate void pm_interface_TopMessageEventCallback(object sender, MultiPurposeEventArgs fe);
        /// <summary>
        /// Shows or hides message_label. When fe.a_bool is true, the label gets a colour scheme and
        /// the text, and its font shrinks until the text fits. A positive fe.an_int then arms
        /// messagetimer, whose Interval is in milliseconds, to hide the label later. When fe.a_bool
        /// is false, the timer stops and the label is cleared, hidden and sent back, and
        /// RefreshStrip restores the window.
        /// </summary>
        private void pm_interface_TopMessageEvent(object sender, MultiPurposeEventArgs fe)
        {
            #region branch
            // Off the UI thread, the same method is re-entered through Invoke, which blocks the
            // caller until the UI thread has run it.
            if (this.InvokeRequired)
            {

                pm_interface_TopMessageEventCallback simonsays = new pm_interface_TopMessageEventCallback(pm_interface_TopMessageEvent);
                this.Invoke(simonsays, new object[] { sender, fe });


            }
            else
            {

                #region actual content
                if (fe.a_bool)
                {
                    // fe.b_bool picks a light coral background with black text; otherwise a pale
                    // green background (RGB 204, 255, 204) with dark green text.
                    if (fe.b_bool)
                    {
                        message_label.BackColor = Color.LightCoral;
                        message_label.ForeColor = Color.Black;
                    }
                    else
                    {
                        message_label.BackColor = Color.FromArgb(204, 255, 204); ;
                        message_label.ForeColor = Color.DarkGreen;
                    }

                    string textit = "";
                    bool finished = false;
                    // Null text is treated as empty, so the checks below never see null.
                    if (fe.a_string == null)
                        textit = "";
                    else
                        textit = fe.a_string;
                    // Empty text or a single space sets finished now. Font fitting and the
                    // fallback font are then both skipped, and the label keeps its current font.
                    if (textit.Length < 1 || textit == " ")    //fussy...
                    {
                        finished = true;
                    }
                    message_label.Text = textit;
                    #region mess around with font size
                    try
                    {
                        if (!finished)
                        {
                            // Text is measured with the client panel's Graphics, not the label's
                            // own. If that is null, finished stays false and the 9 point fallback
                            // below is used.
                            System.Drawing.Graphics pc = pm_interface.GetClientPanelGraphics();
                            if (pc != null)
                            {
                                // Tries Tahoma 14, 12, 10, 9 and then 8 point, stopping at the
                                // first size whose measured text is strictly narrower and shorter
                                // than the label. The default case also ends the loop, so at most
                                // five fonts are tried and 8 point is kept even if it still
                                // overflows. For example, text measuring 300 pixels wide at 12
                                // point and 250 at 10 point, in a 280 pixel label, ends on 10
                                // point.
                                for (int i = 0; !finished; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Each step disposes the label's current font before
                                            // assigning the next size.
                                            message_label.Font.Dispose();
                                            message_label.Font = new System.Drawing.Font("Tahoma", 14, FontStyle.Regular);

                                            break;
                                        case 1:
                                            message_label.Font.Dispose();
                                            message_label.Font = new System.Drawing.Font("Tahoma", 12, FontStyle.Regular);

                                            break;
                                        case 2:
                                            message_label.Font.Dispose();
                                            message_label.Font = new System.Drawing.Font("Tahoma", 10, FontStyle.Regular);

                                            break;
                                        case 3:
                                            message_label.Font.Dispose();
                                            message_label.Font = new System.Drawing.Font("Tahoma", 9, FontStyle.Regular);

                                            break;
                                        default:
                                            message_label.Font.Dispose();
                                            message_label.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Regular);

                                            finished = true;
                                            break;
                                    }
                                    SizeF sf = pc.MeasureString(textit, message_label.Font);
                                    if (sf.Width < message_label.Width && sf.Height < message_label.Height)
                                    {
                                        finished = true;
                                    }

                                }
                            }
                            else
                                finished = false;
                        }
                    }
                    catch
                    {
                        // Any failure while measuring or creating fonts leaves finished false, so
                        // the fallback font below is applied.
                        finished = false;
                    }
                    // Fallback when fitting could not run or failed: Tahoma 9 point regardless of
                    // text length.
                    if (!finished)
                    {
                        message_label.Font.Dispose();
                        message_label.Font = new System.Drawing.Font("Tahoma", 9, FontStyle.Regular);

                    }
                    #endregion
                    // Shown and brought to the front so the message sits above the other top-strip
                    // controls.
                    message_label.Show();
                    message_label.BringToFront();

                    // The timer is disabled before being re-armed, so a new message restarts the
                    // countdown instead of keeping the old one. With an_int zero or less, the
                    // message stays until a hide message arrives.
                    messagetimer.Enabled = false;
                    messagetimer.Tick += new System.EventHandler(this.messagetimer_Tick);
                    if (fe.an_int > 0)
                    {
                        messagetimer.Interval = fe.an_int;
                        messagetimer.Enabled = true;
                    }

                    message_label.Refresh();
                }
                else
                {
                    // Hide path: the countdown is stopped first, so a pending tick cannot hide a
                    // later message.
                    messagetimer.Enabled = false;
                    // Removal uses a new delegate for the same method, which delegate equality
                    // matches against the subscribed one. The empty catch ignores any failure.
                    try { messagetimer.Tick -= new System.EventHandler(this.messagetimer_Tick); }
                    catch { }

                    message_label.Text = "";
                    message_label.Hide();
                    message_label.SendToBack();
                    // After the label is hidden, the window is re-maximised and brought forward to
                    // restore the strip.
                    RefreshStrip();

                }

                #endregion
            }
            #endregion
        }
        #endregion
        #region timertick
        /// <summary>
        /// Disables itself and drops its handler so it fires once per message. It then sends an
        /// empty message with a false flag and zero back through pm_interface_TopMessageEvent to
        /// take the label down.
        /// </summary>
        private void messagetimer_Tick(object sender, System.EventArgs e)
        {
            messagetimer.Enabled = false;
            try { messagetimer.Tick -= new System.EventHandler(this.messagetimer_Tick); }
            catch { }

            MultiPurposeEventArgs newf = new MultiPurposeEventArgs(false, 0, "");
            pm_interface_TopMessageEvent(sender, newf);
        } 
        #endregion
        private delegate void RefreshStripCallback();
        /// <summary>
        /// Restores the main window to maximised and in front. TopMost is set only around the
        /// maximise, so the form does not stay above other windows afterwards.
        /// </summary>
        private void RefreshStrip()
        {
            #region branch
            if (this.InvokeRequired)
            {
                RefreshStripCallback simonsays = new RefreshStripCallback(RefreshStrip);
                this.Invoke(simonsays);
            }
            else
            {
                this.TopMost = true;
                this.WindowState = FormWindowState.Maximized;
                this.TopMost = false;
                this.BringToFront();
                this.Focus();
            }
            #endregion
        }

        #region battery and topstrip

        /// <summary>
        /// Returns the value from Tools.GetBatteryPercent unchanged, with no clamping to 100.
        /// </summary>
        private int GetMyBatteryPercent()
        {
            int x = -1;
            GalsaNor.Tools barebones_tools = new Tools();
            x = barebones_tools.GetBatteryPercent();
            return x;
        }
        /// <summary>
        /// Returns -1 when there is no GPS unit or it is not running; a running unit's reading
        /// above 100 is clamped to 100.
        /// </summary>
        private int GetGPSBattery1Percent()
        {
            int x = -1;
            if (pm_interface.gpsunit != null)
            {
                if (pm_interface.gpsunit.Running)
                {
                    x = pm_interface.gpsunit.Battery1Percent;
                    if (x > 100)
                        x = 100;
                }
            }
            return x;
        }
        /// <summary>
        /// Same rules as GetGPSBattery1Percent, using the unit's second battery.
        /// </summary>
        private int GetGPSBattery2Percent()
        {
            int x = -1;
            if (pm_interface.gpsunit != null)
            {
                if (pm_interface.gpsunit.Running)
                {
                    x = pm_interface.gpsunit.Battery2Percent;
                    if (x > 100)
                        x = 100;
                }

            }
            return x;
        }

        /// <summary>
        /// The clamp runs after the unit checks, so -1 for a missing or stopped total station
        /// passes through unchanged.
        /// </summary>
        private int GetTotStnBatteryPercent()
        {
            int x = -1;
            if (pm_interface.TSunit != null)
            {
                if (pm_interface.TSunit.Running)
                {
                    x = pm_interface.TSunit.GetBattery ;
                }
            }
            if (x > 100)
                x = 100;
            return x;
        }


        private delegate void ShowTopstripGPSCallback(bool show, bool fromGPS);
        /// <summary>
        /// Shows or hides the device status icons on the top strip. A hide request becomes a show
        /// for the other device when that one is running. Hiding from GPS while the total station
        /// runs shows the total-station view, and hiding from the total station while GPS runs
        /// shows the GPS view. Only when the other device is absent or stopped is everything
        /// hidden.
        /// </summary>
        private void ShowTopstripGPS(bool show, bool fromGPS)
        {
            #region branch
            if (this.InvokeRequired)
            {
                ShowTopstripGPSCallback simonsays = new ShowTopstripGPSCallback(ShowTopstripGPS);
                this.Invoke(simonsays, new object[] { show, fromGPS });
            }
            else
            {
                if (!show)
                {
                    if (fromGPS)
                    {
                        if (pm_interface.TSunit != null)
                        {
                            if (pm_interface.TSunit.Running)
                            {
                                show = true;
                                fromGPS = false;
                            }
                        }
                    }
                    else
                    {
                        if (pm_interface.gpsunit != null)
                        {
                            if (pm_interface.gpsunit.Running)
                            {
                                show = true;
                                fromGPS = true;
                            }
                        }


                    }
                }

                if (show)
                {
                    // The side picture boxes go behind so the status icons sit on top; the hide
                    // branch brings them forward again.
                    pictureBox_L.SendToBack();
                    pictureBox_R.SendToBack();

                    if (fromGPS)
                    {
                        TopStrip_RMSicon.Show();
                        clicklabel_quality.Show();
                        clicklabel_quality.BringToFront();
                        // An active integrated survey selects the total-station icons even when
                        // the GPS view is shown.
                        if (pm_interface.IntegratedSurveyActive)
                            SelectDeviceIcons(HtDisplayMode.ts);
                        else
                            SelectDeviceIcons(HtDisplayMode.gps);

                        
                    }
                    else
                    {
                        // On the total-station side, the RMS icon and quality label are shown only
                        // during resection in Modal_4 mode. During resection in another mode with
                        // an integrated survey active, they are left as they were. Every other
                        // case hides them.
                        if (pm_interface.TSunit != null)
                        {
                            if (pm_interface.TSunit.InResection)
                            {
                                if (global.mainButtonMode == MainButtonMode.Modal_4)
                                {
                                    TopStrip_RMSicon.Show();
                                    clicklabel_quality.Show();
                                    clicklabel_quality.BringToFront();

                                }
                                else
                                {
                                    if (pm_interface.IntegratedSurveyActive)
                                    {

                                    }
                                    else
                                    {
                                        TopStrip_RMSicon.Hide();
                                        clicklabel_quality.Hide();

                                    }
                                }
 
                            }
                            else
                            {
                                TopStrip_RMSicon.Hide();
                                clicklabel_quality.Hide();

                            }
                        }
                        else
                        {
                            TopStrip_RMSicon.Hide();
                            clicklabel_quality.Hide();

                        }
                        SelectDeviceIcons(HtDisplayMode.ts);



                    }
                    // The antenna-height icon and label show in both the GPS and total-station
                    // views.
                    TopStrip_AntHticon.Show();
                    clicklabel_antht.Show();

                }
                else
                {
                    TopStrip_RMSicon.Hide();
                    clicklabel_quality.Hide();
                    TopStrip_AntHticon.Hide();
                    clicklabel_antht.Hide();
                    pictureBox_L.BringToFront();
                    pictureBox_R.BringToFront();


                }

                // Runs after both show and hide: the window is restored, the antenna height is
                // re-read, and its icon is repainted.
                RefreshStrip();

                update_AntHt_display();

                TopStrip_AntHticon.Invalidate();
            }
            #endregion
        }
        #endregion
        #region pnstrip
        private delegate void UpdatePNDisplayCallback(string pn, string comment, int ccode, int a);
        /// <summary>
        /// Updates the point-number strip and its buttons. A null pn or comment leaves that part
        /// unchanged. CallerID is only passed on when the call is marshalled to the UI thread.
        /// </summary>
        private void UpdatePNDisplay(string pn, string comment, int ccode, int CallerID)
        {
            #region branch
            if (this.InvokeRequired)
            {
                UpdatePNDisplayCallback simonsays = new UpdatePNDisplayCallback(UpdatePNDisplay);
                this.Invoke(simonsays, new object[] { pn, comment, ccode, CallerID });
            }
            else
            {
                if (pn != null)
                {

                    PNStrip_Number.Text = pn;
                    PNStrip_Number.Refresh();
                    // With whole-number mode set the full number is shown. Otherwise numbers
                    // longer than nine characters keep only their last nine behind two dots. For
                    // example, 100000012345 becomes ..000012345.
                    if (global.nodeonlywholenumber)
                    {
                        ButtonPointNumber.Text = pn;

                    }
                    else
                    {
                        if (pn.Length > 9)
                        {
                            string pnitem = ".." + pn.Substring(pn.Length - 9);

                            ButtonPointNumber.Text = pnitem;
                        }
                        else
                        {
                            ButtonPointNumber.Text = pn;
                        }

                    }
                    ButtonPointNumber.Refresh();
                }
                if (comment != null)
                {
                    // An empty comment is shown as three dots, but the point-code button still
                    // gets the empty text.
                    if (comment == "")
                    {
                        PNStrip_Comment.Text = "...";
                    }
                    else
                    {
                        PNStrip_Comment.Text = comment;
                    }
                    UpdatePointCodeButton(comment, ccode);
                }
                // wanted decides whether PNStrip_Comment is visible. It stays false unless a point
                // system exists and supports code plus three notes, so otherwise the comment strip
                // is hidden even after its text was set above.
                bool wanted = false;
                if (global.thestore.pointsystem != null)
                {

                    ESCode_PointSystem.PointFormat actualformat = ESCode_PointSystem.PointFormat.bookcollect_J;
                    ESCode_PointSystem.PointFormat currentformat = ESCode_PointSystem.PointFormat.bookcollect_J;
                    actualformat = global.thestore.pointsystem.currentformat;
                    currentformat = (ESCode_PointSystem.PointFormat)global.pnformat;

                    if (global.thestore.pointsystem.supportsCodePlus3Notes)
                    {
                        wanted = true;
                        string actualitem;
                        // codecommentmode picks what fills the comment strip: 1 to 3 fetch that
                        // note, any other value fetches the code. The mode, not ccode, is then
                        // passed to UpdatePointCodeButton.
                        switch (codecommentmode)
                        {
                            case 1: actualitem = global.thestore.pointsystem.GetNote(1 , -1); break;
                            case 2: actualitem = global.thestore.pointsystem.GetNote(2 , -1); break;
                            case 3: actualitem = global.thestore.pointsystem.GetNote(3 , -1); break;
                            default: actualitem =global.thestore.pointsystem.GetCode (-1) ; break;

                        }
                        PNStrip_Comment.Text = actualitem;
                        UpdatePointCodeButton(actualitem, codecommentmode );
                    }
                }


                PNStrip_Comment.Visible = wanted;


                PNStrip_Comment.Refresh();
                ButtonPointCode.Refresh();
            }
            #endregion
        }

        private delegate void UpdatePNDisplayFontCallback(bool tinyfont);
        /// <summary>
        /// Tiny mode switches to 7 point only when the current size is above 7.3, and normal mode
        /// to 8 point only when it is below 7.9. Repeated calls with the same flag therefore create
        /// no new fonts.
        /// </summary>
        private void UpdatePNDisplayFont(bool tinyfont)
        {
            #region branch
            if (this.InvokeRequired)
            {
                UpdatePNDisplayFontCallback simonsays = new UpdatePNDisplayFontCallback(UpdatePNDisplayFont);
                this.Invoke(simonsays, new object[] { tinyfont });
            }
            else
            {
                if (tinyfont)
                {
                    if (PNStrip_Number.Font.Size > 7.3f)
                        PNStrip_Number.Font = new System.Drawing.Font("Tahoma", 7, FontStyle.Regular);
                }
                else
                {
                    if (PNStrip_Number.Font.Size < 7.9f)
                        PNStrip_Number.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Regular);
                }
                PNStrip_Number.Refresh();
            }
            #endregion

        }
        #endregion


        private delegate void UpdateBatteryDisplayCallback();
        private void UpdateBatteryDisplay()
        {
            #region body
            if (this.InvokeRequired)
            {
                UpdateBatteryDisplayCallback simonsays = new UpdateBatteryDisplayCallback(UpdateBatteryDisplay);
                this.Invoke(simonsays);
            }
            else
            {
                // Each reading is -1 when its source is absent or not running; only values of zero
                // or more take part below.
                int primary = -1; //we display lowest battery that is in use..
                int mine = GetMyBatteryPercent();
                int secondary = -1;
                int gps = GetGPSBattery1Percent();
                int gps2 = GetGPSBattery2Percent();
                int ts = GetTotStnBatteryPercent();

                // secondary is the lower of the two GPS batteries that report, or -1 if neither
                // does. For example, gps 80 with gps2 -1 gives 80, and gps 80 with gps2 40 gives
                // 40.
                if (gps >= 0)
                {
                    secondary = gps;
                    if (gps2 >= 0)
                    {
                        if (gps2 < gps)
                            secondary = gps2;
                    }
                }
                else
                {
                    if (gps2 >= 0)
                    {
                        secondary = gps2;
                    }
                }


                // When only one of secondary and ts reports, that one is used; in this branch at
                // most one of them can be zero or more.
                if (secondary >= 0 && ts >= 0)
                {
                    primary = Math.Min(secondary, ts);
                }
                else
                {
                    if (secondary >= 0)
                        primary = secondary;
                    if (ts >= 0)
                        primary = ts;
                }

                // The device's own battery replaces primary when it is lower, or when nothing else
                // reports. For example, with secondary 40 and ts -1, mine 60 leaves 40 and mine 30
                // gives 30.
                if (mine >= 0 && mine < primary)
                    primary = mine;
                else if (mine >= 0 && primary < 0)
                    primary = mine;



                // Thresholds are strict: above 75, 50, 25 and 10 pick the first four images and
                // anything lower the last. For example, 76 picks #B_BAT100, 75 picks #B_BAT75 and
                // 10 picks #B_BAT10. A primary of -1, when nothing reports, also falls to
                // #B_BAT10.
                if (primary > 75)
                {
                    TopStrip_battery.Image = BIS.GetImageFromNameIfAvailable("#B_BAT100");
                }
                else
                    if (primary > 50)
                    {
                        TopStrip_battery.Image = BIS.GetImageFromNameIfAvailable("#B_BAT75");
                    }
                    else
                        if (primary > 25)
                        {
                            TopStrip_battery.Image = BIS.GetImageFromNameIfAvailable("#B_BAT50");
                        }
                        else
                            if (primary > 10)
                            {
                                TopStrip_battery.Image = BIS.GetImageFromNameIfAvailable("#B_BAT25");
                            }
                            else
                            {
                                TopStrip_battery.Image = BIS.GetImageFromNameIfAvailable("#B_BAT10");
                            }
            }
            #endregion
        }

        #region statustimer
        /// <summary>
        /// Disables the timer while it works and re-enables it at the end. If any step throws, the
        /// empty catch leaves the timer disabled, and no further ticks arrive until something
        /// enables it again.
        /// </summary>
        private void statustimer_Tick(object sender, System.EventArgs e)
        {
            #region body
            try
            {
                statustimer.Enabled = false;

                    // Set elsewhere to ask for a strip refresh; it is cleared before RefreshStrip
                    // so one request gives one refresh.
                    if (stripmaybecompromised)
                    {
                        stripmaybecompromised = false;
                        RefreshStrip();
                    }
 

                // The post-increment compares the old value. Starting from 0, the battery update
                // runs on the tick where the counter read 36, which is 37 ticks after each reset.
                if (statusbarrel++ > 35)
                {
                    UpdateBatteryDisplay();
                    statusbarrel = 0;
                }
                statustimer.Enabled = true;
            }
            catch
            {
            }
            #endregion
        }
        #endregion

        #region modaltag
        /// <summary>
        /// Gives a button a right-click menu routed to mbp.RightClick only when its function is one
        /// of the listed MB_MYFILES_ or MB_ABLOCKS_ values. MB_MYFILES_LOAD and any other function
        /// return without touching the menu.
        /// </summary>
        private void AddDeleteCtxMenu(DALNEDOR_RectButton rb, MBmodal_parent mbp)
        {
            #region body
            switch (rb.ButtonFunction)
            {
                case (int)M_buttonbarfunc.MB_MYFILES_DEL:
                case (int)M_buttonbarfunc.MB_MYFILES_DELALL:
                case (int)M_buttonbarfunc.MB_MYFILES_COMP:
                case (int)M_buttonbarfunc.MB_MYFILES_DELCOMP:
                case (int)M_buttonbarfunc.MB_MYFILES_NEW:
                case (int)M_buttonbarfunc.MB_ABLOCKS_EDIT:
                case (int)M_buttonbarfunc.MB_ABLOCKS_DEL:


                    break;
                case (int)M_buttonbarfunc.MB_MYFILES_LOAD:
                default:
                    return;
            }
            // The old menu is cleared first, then a new SOL_contextMenuIntercept bound to this
            // button is attached.
            rb.ContextMenu = null;
            rb.ContextMenu = new SOL_contextMenuIntercept(mbp.RightClick, rb);

            #endregion
        }
        /// <summary>
        /// Same pattern for clipboard paste functions: only the listed MB_CLIPBOARD_ values get the
        /// intercepting menu, and others are left unchanged.
        /// </summary>
        private void AddClipBoardCtxMenu(DALNEDOR_RectButton rb, MBmodal_parent mbp)
        {
            #region body
            switch (rb.ButtonFunction)
            {
                case (int)M_buttonbarfunc.MB_CLIPBOARD_PASTEIN:
                case (int)M_buttonbarfunc.MB_CLIPBOARD_SELPASTEIN:
                case (int)M_buttonbarfunc.MB_CLIPBOARD_EDITPLPASTEIN:
                case (int)M_buttonbarfunc.MB_CLIPBOARD_EDITPYPASTEIN:
                case (int)M_buttonbarfunc.MB_CLIPBOARD_INTEGRATEPASTE:
                case (int)M_buttonbarfunc.MB_CLIPBOARD_INTEGRATEPASTE_PY:


                    rb.ContextMenu = null;
                    rb.ContextMenu = new SOL_contextMenuIntercept(mbp.RightClick, rb);

                    break;
                default:
                    return;
            }

            #endregion
        }
        /// <summary>
        /// Acts only when a modal toolbox is open in the MyFiles category with type MyFiles_2. Each
        /// of MB_1 to MB_8 is then passed through the function filter in AddDeleteCtxMenu.
        /// </summary>
        private void AddRightClickToModalDelete()
        {
            #region body
            if (pm_interface.MBmodal != null)
            {
                if (pm_interface.MBmodal.Category == toolboxcategory.MyFiles &&
                    pm_interface.MBmodal.Toolboxtype == toolboxtypes.MyFiles_2)
                {
                    MBmodal_parent mbp = pm_interface.MBmodal;




                    AddDeleteCtxMenu(MB_1, mbp);
                    AddDeleteCtxMenu(MB_2, mbp);
                    AddDeleteCtxMenu(MB_3, mbp);
                    AddDeleteCtxMenu(MB_4, mbp);
                    AddDeleteCtxMenu(MB_5, mbp);
                    AddDeleteCtxMenu(MB_6, mbp);
                    AddDeleteCtxMenu(MB_7, mbp);
                    AddDeleteCtxMenu(MB_8, mbp);




                }
            }
            #endregion
        }

        /// <summary>
        /// Acts only for the MyFiles category with the ClipBoard type, and only MB_2 and MB_3 are
        /// offered the clipboard menu.
        /// </summary>
        private void AddRightClickToModalClipBoardAdd()
        {
            #region body
            if (pm_interface.MBmodal != null)
            {
                if (pm_interface.MBmodal.Category == toolboxcategory.MyFiles &&
                    pm_interface.MBmodal.Toolboxtype == toolboxtypes.ClipBoard)
                {
                    MBmodal_parent mbp = pm_interface.MBmodal;

                    AddClipBoardCtxMenu(MB_2, mbp);
                    AddClipBoardCtxMenu(MB_3, mbp);



                }
            }
            #endregion
        }
        #endregion

        #region latching shared mainmode stuff

        /// <summary>
        /// In Modal_4 and Modal_5, the stored MainModal entries are unlatched too, so a later
        /// rebuild does not relatch them. In every mode, MB_1 to MB_8 are unlatched; the MB_N
        /// buttons are not touched. Any exception is ignored.
        /// </summary>
        public void UnLatchAllModal()
        {
            try
            {
                switch (global.mainButtonMode)
                {
                    case MainButtonMode.Modal_4:
                    case MainButtonMode.Modal_5:
                        foreach (MainButtonContent mbc in this.MainModal)
                        {
                            mbc.Latched = false;
                        }
                        break;
                }
                MB_1.Latch(false);
                MB_2.Latch(false);
                MB_3.Latch(false);
                MB_4.Latch(false);
                MB_5.Latch(false);
                MB_6.Latch(false);
                MB_7.Latch(false);
                MB_8.Latch(false);


            }
            catch { 
            }
        }
        
        /// <summary>
        /// Latches or unlatches every button whose function matches ID, and also updates the stored
        /// content lists so the latch survives a mode refresh. When called off the UI thread it
        /// re-enters through Invoke, and a failure there is ignored.
        /// </summary>
        public void SetMainLatch(M_buttonbarfunc ID, bool latch)
        {
            if (this.InvokeRequired)
            {
                SetMainLatch_Callback simonsays = new SetMainLatch_Callback(SetMainLatch);
                try { this.Invoke(simonsays, new object[] { ID, latch }); }
                catch { }
            }
            else
            {
                try
                {
                    // need to update mainbutton list content as well so if mode refreshes 
                    //the latch stays..
                    switch (global.mainButtonMode)
                    {
                        // In Disabled_0 nothing changes, neither the lists nor the visible
                        // buttons.
                        case MainButtonMode.Disabled_0:
                            return;

                        // In these modes all four stored lists are updated for every entry with
                        // this function. A mode not named in the switch updates only the visible
                        // buttons below.
                        case MainButtonMode.Disabled_1:
                        case MainButtonMode.Modal_2:
                        case MainButtonMode.Modal_3:
                        case MainButtonMode.Modal_4:
                        case MainButtonMode.Modal_5:
                        case MainButtonMode.Modal_6:
                        case MainButtonMode.Modal_7:
                        case MainButtonMode.Clip_9:
                            foreach (MainButtonContent mbc in this.MainStake)
                            {
                                if (mbc.Function == ID)
                                {
                                    mbc.Latched = latch;
                                }
                            }
                            foreach (MainButtonContent mbc in this.MainHome)
                            {
                                if (mbc.Function == ID)
                                {
                                    mbc.Latched = latch;
                                }
                            }
                            foreach (MainButtonContent mbc in this.MainCollect)
                            {
                                if (mbc.Function == ID)
                                {
                                    mbc.Latched = latch;
                                }
                            }
                            foreach (MainButtonContent mbc in this.MainModal)
                            {
                                if (mbc.Function == ID)
                                {
                                    mbc.Latched = latch;
                                }
                            }
                            break;
                    }

                    // Each visible button, the seven MB_N and the eight MB_, is checked on its
                    // own, so an ID found on several buttons latches all of them.
                    if (MB_N1.ButtonFunction == (int)ID)
                    {
                        MB_N1.Latch(latch);
                    }
                    if (MB_N2.ButtonFunction == (int)ID)
                    {
                        MB_N2.Latch(latch);
                    }
                    if (MB_N3.ButtonFunction == (int)ID)
                    {
                        MB_N3.Latch(latch);
                    }
                    if (MB_N4.ButtonFunction == (int)ID)
                    {
                        MB_N4.Latch(latch);
                    }
                    if (MB_N5.ButtonFunction == (int)ID)
                    {
                        MB_N5.Latch(latch);
                    }
                    if (MB_N6.ButtonFunction == (int)ID)
                    {
                        MB_N6.Latch(latch);
                    }
                    if (MB_N7.ButtonFunction == (int)ID)
                    {
                        MB_N7.Latch(latch);
                    }

                    if (MB_1.ButtonFunction == (int)ID)
                    {
                        MB_1.Latch(latch);
                    }
                    if (MB_2.ButtonFunction == (int)ID)
                    {
                        MB_2.Latch(latch);
                    }
                    if (MB_3.ButtonFunction == (int)ID)
                    {
                        MB_3.Latch(latch);
                    }
                    if (MB_4.ButtonFunction == (int)ID)
                    {
                        MB_4.Latch(latch);
                    }
                    if (MB_5.ButtonFunction == (int)ID)
                    {
                        MB_5.Latch(latch);
                    }
                    if (MB_6.ButtonFunction == (int)ID)
                    {
                        MB_6.Latch(latch);
                    }
                    if (MB_7.ButtonFunction == (int)ID)
                    {
                        MB_7.Latch(latch);
                    }
                    if (MB_8.ButtonFunction == (int)ID)
                    {
                        MB_8.Latch(latch);
                    }
                }
                catch
                {
                }

            }


        }

        /// <summary>
        /// Browse_NOFROMCLEAR clears all modal latches through UnLatchAllModal and ignores e.Latch.
        /// Any other ID is latched or unlatched through SetMainLatch.
        /// </summary>
        private void pm_interface_LatchButton_Event(object sender, intaface.LatchButton_EventArgs e)
        {
            M_buttonbarfunc buttoncode = e.ID;
            if (buttoncode == M_buttonbarfunc.Browse_NOFROMCLEAR)
            {
                UnLatchAllModal();
            }
            else
            {
                SetMainLatch(e.ID, e.Latch);
            }
        }
        #endregion


        #endregion
    }
}
