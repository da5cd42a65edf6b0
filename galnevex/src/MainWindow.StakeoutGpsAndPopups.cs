/*
 * Turns stakeout events from the stakeout service into stake-screen changes, and opens and closes
 * the info popups, GPS plot views and pickers that follow from them. Events raised on another
 * thread are passed to the UI thread with Invoke. They are then routed by IsGPS to a TS or a GPS
 * handler, and the GPS handler switches on the event mode to set the stake stage and fill the big
 * buttons. Accept events choose a popup from the current stake stage. Each Present method calls
 * AutoSaveInhibit_CounterChange with true, and the matching button handler calls it with false,
 * closes the popup, and logs the point or sends a signal. The code picker handler adds, replaces,
 * disables or removes feature codes in pm_interface.escodes while keeping escodeindex and the code
 * buttons in step.
 */
using System;
using System.Windows.Forms;
using GalsaNor;
using System.Diagnostics;
using System.Globalization;
using penmapcore.net;

namespace galnevex {
	public partial class MainWindow : AAForm
		{

#region Stakeout Event handling code ------------------------------------------------------

        /// <summary>
        /// Updates the stake screen for one GPS stakeout event. Each mode sets the stake stage,
        /// then fills the big buttons MB_N1 and MB_N3 with formatted text and a variant number
        /// passed as the third argument to SetStakeoutButton. It is reached only through
        /// StakeObject_StakeOutEvent, on the UI thread and with a non-null StakeObject. The
        /// GPS_SurfNav and GPS_SurfNavAcquire modes return early, the others break, and a mode not
        /// listed changes nothing.
        /// </summary>
        private void Service_StakeOutEvent_GPS(StakeoutEventArgs fe) {
            /***
             // We do not need to manage diametric buttons between GPS / TS, since we already have the previous one,
             // which swaps around buttons or moves buttons in space, and, we have left TS specific buttons in place.
             *              */
            // At start, we have a selection of what to do, normal, cartesian, verify.

            String s = "";
            String cod;
            String cod2;
            // The local copy only feeds the switch; fe itself is still read for the offsets and
            // flags inside each case.
            StakeOutEventMode Mode = fe.eventmode;

            switch (Mode) {
                // Surface navigation hides all six numeric buttons so that only the vertical
                // indicators remain. SuspendLayout/ResumeLayout bracket the hides so the form lays
                // out once rather than once per Hide.
                case StakeOutEventMode.GPS_SurfNav:
                    // just reset vertical indicators
                    // the stake screen does not change, 
                    SuspendLayout();
                    MB_N1.Hide();
                    MB_N3.Hide();
                    MB_N4.Hide();
                    MB_N5.Hide();
                    MB_N6.Hide();
                    MB_N7.Hide();
                    UpdateStakeStage(StakeOutStage.GPSSurfNav);

                    ResumeLayout();
                    // Called after ResumeLayout, so the presentation change applies to the settled
                    // layout.
                    SetStakeoutPresentation(true, true); // No search for TS
                    return;

                // Acquire updates during surface navigation keep the GPSSurfNav stage and refresh
                // only the vertical indicators, leaving button visibility as the GPS_SurfNav case
                // left it.
                case StakeOutEventMode.GPS_SurfNavAcquire:
                    UpdateStakeStage(StakeOutStage.GPSSurfNav);
                    SetStakeOutVerticalIndicators(fe);
                    return;

                // Restores the north/east big-button layout. A Walk operation enters verification,
                // and any other operation type enters homing search; SearchValue and GoalValue2
                // branch on the same test.
                case StakeOutEventMode.SearchMenu:
                    SuspendLayout();
                    Set_SO_BigButtonsNE();
                    if (pm_interface.StakeObject.OperationType == stakeoutoptype.Walk) {
                        UpdateStakeStage(StakeOutStage.VerifyInit);
                    } else {
                        UpdateStakeStage(StakeOutStage.HomingSearch);
                    }
                    ResumeLayout();
                    SetStakeoutPresentation(true, true); // No search for TS
                    break;

                case StakeOutEventMode.SearchValue:
                    if (pm_interface.StakeObject.OperationType == stakeoutoptype.Walk) {
                        UpdateStakeStage(StakeOutStage.VerifyInit);
                    } else {
                        UpdateStakeStage(StakeOutStage.HomingSearch);
                    }
                    // The invariant culture keeps '.' as the decimal separator whatever the device
                    // locale, so an azimuth of 123.4 shows as "123.4°".
                    s = fe.az.ToString(NumberFormatInfo.InvariantInfo) + "°";
                    SetStakeoutButton(ref MB_N1, s, 7);
                    // this is a general textformat
                    s = fe.dist.ToString(NumberFormatInfo.InvariantInfo) +
                        pm_interface.StakeObject.Stakeunitssuffix;
                    SetStakeoutButton(ref MB_N3, s, 8);
                    SetStakeOutVerticalIndicators(fe);
                    break;

                case StakeOutEventMode.GoalValue2: // use backbutton instead of search to finish late search
                    if (pm_interface.StakeObject.OperationType == stakeoutoptype.Walk) {
                        UpdateStakeStage(StakeOutStage.Verify);
                    } else {
                        UpdateStakeStage(StakeOutStage.HomingDirection);
                    }
                    // Offsets above 1 show one decimal and smaller ones show three. For example,
                    // xoff -2.345 gives "2.3" and 0.4567 gives "0.457"; exactly 1 falls to the F3
                    // branch as "1.000". Math.Abs drops the sign, so direction is carried only by
                    // go_east choosing the button variant.
                    if (Math.Abs(fe.xoff) > 1) {
                        s = Math.Abs(fe.xoff).ToString("F1", NumberFormatInfo.InvariantInfo) +
                           pm_interface.StakeObject.Stakeunitssuffix;
                    } else {
                        s = Math.Abs(fe.xoff).ToString(
                            "F3", NumberFormatInfo.InvariantInfo) + pm_interface.StakeObject.Stakeunitssuffix;
                    }
                    // go_east picks between two MB_N3 variants. An XY operation on a rotated map
                    // uses the pair 14/13 instead of 5/6.
                    if (fe.go_east) {
                        if (pm_interface.StakeObject.OperationType == stakeoutoptype.XY &&
                            pm_interface.RotatedMap) {
                            SetStakeoutButton(ref MB_N3, s, 14);
                        } else {
                            SetStakeoutButton(ref MB_N3, s, 5);
                        }
                    } else {
                        if (pm_interface.StakeObject.OperationType == stakeoutoptype.XY &&
                            pm_interface.RotatedMap) {
                            SetStakeoutButton(ref MB_N3, s, 13);
                        } else {
                            SetStakeoutButton(ref MB_N3, s, 6);
                        }
                    }
                    // The y offset follows the same F1/F3 rule as x, but its direction comes from
                    // go_north and it goes to MB_N1.
                    if (Math.Abs(fe.yoff) > 1) {
                        s = Math.Abs(fe.yoff).ToString("F1", NumberFormatInfo.InvariantInfo) +
                            pm_interface.StakeObject.Stakeunitssuffix;
                    } else {
                        s = Math.Abs(fe.yoff).ToString(
                              "F3", NumberFormatInfo.InvariantInfo) + pm_interface.StakeObject.Stakeunitssuffix;
                    }
                    // An XY operation on a rotated map uses the pair 15/16 instead of 3/4.
                    if (fe.go_north) {
                        if (pm_interface.StakeObject.OperationType == stakeoutoptype.XY &&
                            pm_interface.RotatedMap) {
                            SetStakeoutButton(ref MB_N1, s, 15);
                        } else {
                            SetStakeoutButton(ref MB_N1, s, 3);
                        }
                    } else {
                        if (pm_interface.StakeObject.OperationType == stakeoutoptype.XY &&
                            pm_interface.RotatedMap) {
                            SetStakeoutButton(ref MB_N1, s, 16);
                        } else {
                            SetStakeoutButton(ref MB_N1, s, 4);
                        }
                    }
                    SetStakeOutVerticalIndicators(fe);
                    break;

                // Switches MB_N1 and MB_N3 to left alignment, gives them the image and function of
                // MainStake entries 9 and 10, and shows MB_N2. Later GoalValueAcquire2 events
                // overwrite the 99.9 line values with fe.xoff and fe.yoff in the non-rotated case.
                case StakeOutEventMode.SearchValueAcquire1: // add up arrow over the big buttons for the GPS phase

                    SuspendLayout();
                    MB_N1.ContentAlign = HorizontalAlignment.Left;
                    MB_N1.SetImageAndFunction(MainStake[9].BitMap, (int)MainStake[9].Function);
                    MB_N2.Show();
                    MB_N3.ContentAlign = HorizontalAlignment.Left;
                    MB_N3.SetImageAndFunction(MainStake[10].BitMap, (int)MainStake[10].Function);
                    SetStakeOutLineValues(99.9, 99.9);
                    UpdateStakeStage(StakeOutStage.QuickSearch2);
                    SetStakeoutPresentation(true, true); // No search for TS

                    ResumeLayout();
                    break;

                // For an XY operation on a rotated map, shows left/right and in/out offsets on
                // MB_N1 and MB_N3 with direction variants. Otherwise it hands the raw x/y offsets
                // to SetStakeOutLineValues. The stage stays QuickSearch2.
                case StakeOutEventMode.GoalValueAcquire2: // add up arrow over the big buttons for the GPS phase
                    UpdateStakeStage(StakeOutStage.QuickSearch2);
                    if (pm_interface.StakeObject.OperationType == stakeoutoptype.XY &&
                        pm_interface.RotatedMap) {
                        cod = "";
                        // Writes the whole event to the trace listeners, which helps when
                        // comparing the displayed values against the event.
                        Trace.WriteLine(fe.ToString());
                        if (Math.Abs(fe.leftright) > 1) {
                            cod = "F1";
                        } else {
                            cod = "F3";
                        }
                        s = Math.Abs(fe.leftright).ToString(
                            cod, NumberFormatInfo.InvariantInfo) + pm_interface.StakeObject.Stakeunitssuffix;
                        // A negative leftright selects variant 14. Zero and positive values select
                        // 13.
                        if (fe.leftright < 0) {
                            SetStakeoutButton(ref MB_N1, s, 14);
                        } else {
                            SetStakeoutButton(ref MB_N1, s, 13);
                        }

                        if (Math.Abs(fe.inout) > 1) {
                            cod = "F1";
                        } else {
                            cod = "F3";
                        }
                        // Unlike leftright, inout is formatted without Math.Abs, so -0.25 shows as
                        // "-0.250". The button variant comes from goOut rather than from the sign.
                        s = fe.inout.ToString(
                            cod, NumberFormatInfo.InvariantInfo) + pm_interface.StakeObject.Stakeunitssuffix;
                        if (fe.goOut) {
                            SetStakeoutButton(ref MB_N3, s, 15);
                        } else {
                            SetStakeoutButton(ref MB_N3, s, 16);
                        }
                    } else {
                        SetStakeOutLineValues(fe.xoff, fe.yoff);
                    }
                    SetStakeOutVerticalIndicators(fe);
                    break;
                // Produces the same display as GoalValueAcquire2, with its own locals cod2, but
                // moves the stage to GoalSearch3.
                case StakeOutEventMode.GoalValueAcquire2b: // add up arrow over the big buttons for the GPS phase
                    UpdateStakeStage(StakeOutStage.GoalSearch3);
                    if (pm_interface.StakeObject.OperationType == stakeoutoptype.XY &&
                        pm_interface.RotatedMap) {
                        cod2 = "";
                        Trace.WriteLine(fe.ToString());
                        if (Math.Abs(fe.leftright) > 1) {
                            cod2 = "F1";
                        } else {
                            cod2 = "F3";
                        }
                        s = Math.Abs(fe.leftright).ToString(
                            cod2, NumberFormatInfo.InvariantInfo) + pm_interface.StakeObject.Stakeunitssuffix;
                        if (fe.leftright < 0) {
                            SetStakeoutButton(ref MB_N1, s, 14);
                        } else {
                            SetStakeoutButton(ref MB_N1, s, 13);
                        }

                        if (Math.Abs(fe.inout) > 1) {
                            cod2 = "F1";
                        } else {
                            cod2 = "F3";
                        }
                        s = fe.inout.ToString(
                            cod2, NumberFormatInfo.InvariantInfo) + pm_interface.StakeObject.Stakeunitssuffix;
                        if (fe.goOut) {
                            SetStakeoutButton(ref MB_N3, s, 15);
                        } else {
                            SetStakeoutButton(ref MB_N3, s, 16);
                        }
                    } else {
                        SetStakeOutLineValues(fe.xoff, fe.yoff);
                    }
                    SetStakeOutVerticalIndicators(fe);
                    break;

                // Applies the same button setup, line values, stage and presentation as
                // SearchValueAcquire1.
                case StakeOutEventMode.SearchValueAcquire2: // add up arrow over the big buttons for the GPS phase

                    SuspendLayout();

                    MB_N1.ContentAlign = HorizontalAlignment.Left;
                    MB_N1.SetImageAndFunction(MainStake[9].BitMap, (int)MainStake[9].Function);
                    MB_N2.Show();
                    MB_N3.ContentAlign = HorizontalAlignment.Left;
                    MB_N3.SetImageAndFunction(MainStake[10].BitMap, (int)MainStake[10].Function);

                    SetStakeOutLineValues(99.9, 99.9);
                    UpdateStakeStage(StakeOutStage.QuickSearch2);
                    SetStakeoutPresentation(true, true); // No search for TS

                    ResumeLayout();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Entry point for the stake object's events. It re-enters itself on the UI thread when
        /// needed, ignores events while no stake object exists, and routes by IsGPS to the TS or
        /// GPS handler. The null check runs after marshalling, so it reads StakeObject on the UI
        /// thread.
        /// </summary>
        private void StakeObject_StakeOutEvent(Object sender, StakeoutEventArgs fe) {
            /// a stakeout service has elicited an event
            /// this function is process in the context of the
            /// thread where the event was raised.
            /// 
            if (this.InvokeRequired) { // true since the event has bubbled up from another thread, switch to UIthread
                // Invoke blocks the raising thread until the UI thread has run the handler. In the
                // re-entered call InvokeRequired is false, so the routing below runs exactly once.
                this.Invoke(new StakeObject_StakeOutEventCallback(StakeObject_StakeOutEvent), new object[] { sender, fe });
                return; // now this thread will die as normal.
            }

            if (pm_interface.StakeObject == null) { // no Stakeout object available
                return;
            }

            if (fe.IsGPS == false) {
                Service_StakeOutEvent_TS(fe);
            } else {
                Service_StakeOutEvent_GPS(fe);
            }
        }

#endregion Stakeout Event Handling Code

#region Individual main popup handling code (info popups)-------------------
							 
        /// <summary>
        /// Runs on the UI thread after the same Invoke re-entry. It picks the popup from
        /// StakeObject.Stakestage: the four homing and search stages get the stake-done popup, the
        /// two verify stages get the verify popup, and GPSSurfNav gets the surf-nav popup. Any
        /// other stage shows a plain message, and a null StakeObject does nothing.
        /// </summary>
        private void pm_interface_StakeoutAccept_Event(object sender, StakeoutAcceptEventArgs e) {
            if (this.InvokeRequired) { // true since the event has bubbled up from another thread, switch to UIthread
                this.Invoke(new pm_interface_StakeoutAccept_EventCallback
                    (pm_interface_StakeoutAccept_Event), new object[] { sender, e });
                return; // now this thread will die as normal.
            }

            if (pm_interface.StakeObject != null) {

                switch (pm_interface.StakeObject.Stakestage) {
                    case StakeOutStage.HomingSearch:
                    case StakeOutStage.HomingDirection:
                    case StakeOutStage.QuickSearch2:
                    case StakeOutStage.GoalSearch3:
                        PresentStakeDone(e);
                        break;

                    case StakeOutStage.VerifyInit:
                    case StakeOutStage.Verify:
                        PresentVerifyDone(e);
                        break;
                    // when stakeout == false, we are in readout mode
                    case StakeOutStage.GPSSurfNav:                        
                        PresentSurfNavAccept(e);
                        break;
                    default:
                        pm_interface.messx_Simple(AATools.GetTrText("_StakeMess4"), AATools.GetTrText("_StakeTitle2"));
                        break;
                }
            }
        }

        /// <summary>
        /// Raises the auto-save inhibit before showing the popup. Info_Stakeout_ButtonEvent lowers
        /// it again when the popup reports back.
        /// </summary>
        private void PresentStakeDone(StakeoutAcceptEventArgs e) {
            global.AutoSaveInhibit_CounterChange("", true, 52);
            Info_Stakeout f = new Info_Stakeout(Info_Stakeout_ButtonEvent,
                ESCODE0.Bottom, MB_1.Top, pm_interface.multipliers.Height);

            // SetData must come before Present so the popup has the accepted point's data when it
            // appears.
            f.SetData(e);
            f.Present(CanvasPanel, null);
        }

        /// <summary>
        /// Closes the stake-done popup, then acts on the choice. Accept logs the GPS node or the TS
        /// node with its coordinate, both with verifyacceptmode.sta1. On reject, a GPS point is
        /// left alone and a TS point triggers the neglectAnteLastTSpoint signal.
        /// </summary>
        private void Info_Stakeout_ButtonEvent(object sender, StakeoutAcceptEventArgs e) {
            try {
                Info_Stakeout l = (Info_Stakeout)sender;
                l.Hide();
                l.Finish();
            } catch { }

            // Placed after the try so the inhibit is lowered even when the cast, Hide or Finish
            // throws.
            global.AutoSaveInhibit_CounterChange("", false, 51);
            if (e.accept == true) {
                // accepting explicitly implies that we know it is not out of tolerance.
                // log the point that corresponds to the goal.
                // save the actual found point, together with the stakeout op-code.
                if (e.IsGps) {
                    pm_interface.remotelogStakeoutGPSpoint(e.node, e.OpType, verifyacceptmode.sta1);
                } else {
                    pm_interface.remotelogStakeoutTSpoint(e.tsnode, e.tsnodecoord, e.OpType, verifyacceptmode.sta1);
                }
                
            } else {
                if (e.IsGps) {
                    return;
                }

                // if you abort, you fouled the '*' point.
                pm_interface.SendGeneralSignal(this, GeneralSignal.neglectAnteLastTSpoint);
            }
        }

        /// <summary>
        /// The popup opens only when e.v_ok is true. Otherwise the user gets a message box and the
        /// inhibit counter is not touched, so no button handler runs to lower it.
        /// </summary>
        private void PresentSurfNavAccept(StakeoutAcceptEventArgs e) {
            if (e.v_ok == true) { // GPS is verified, if the Survey nav point has been accepted
                global.AutoSaveInhibit_CounterChange("", true, 50);
                Info_SurfNav f = new Info_SurfNav(Info_SurfNav_ButtonEvent,
                    ESCODE0.Bottom, MB_1.Top, pm_interface.multipliers.Height);

                f.SetData(e);
                f.Present(CanvasPanel, null);
            } else {
                MessageBox.Show(AATools.GetTrText("_messx122"));
            }
        }

        /// <summary>
        /// Closes the surf-nav popup and lowers the inhibit. An accepted GPS point is logged
        /// together with its averaged flag. A non-GPS event shows a message whether or not it was
        /// accepted.
        /// </summary>
        private void Info_SurfNav_ButtonEvent(object sender, StakeoutAcceptEventArgs e) {
            try {
                Info_SurfNav l = (Info_SurfNav)sender;
                l.Hide();
                l.Finish();
            } catch { }

            global.AutoSaveInhibit_CounterChange("", false, 49);
            if (e.IsGps) {
                if (e.accept == true) {
                    pm_interface.remotelogSurfNavGPSpoint(e.node, e.wasaveraged);
                }
            } else {
                    MessageBox.Show(AATools.GetTrText("_messx187"));
            }
        }

        /// <summary>
        /// Reads the stake object through penmapcore.net.global.intface rather than pm_interface
        /// and does nothing when it is null.
        /// </summary>
        private void PresentVerifyDone(StakeoutAcceptEventArgs e) {
            // called after an actual verification point has been accepted.
            // we must know if the acceptance was by tolerance or explicitly,

            if (penmapcore.net.global.intface.StakeObject != null) {
                // Stays true unless the target node is an Intersection, MarkorControl or Origo. In
                // those three cases Info_Verify receives false.
                bool verAcceptEnabled = true; // verification is not out in the open and therefore anytime verifyable
                // NodeTypeAtIndex is looked up separately for each of the three comparisons on the
                // same stakeouttarget index.
                if (penmapcore.net.global.intface.st.NodeTypeAtIndex(penmapcore.net.global.intface.StakeObject.stakeouttarget) == point.Intersection ||
                            penmapcore.net.global.intface.st.NodeTypeAtIndex(penmapcore.net.global.intface.StakeObject.stakeouttarget) == point.MarkorControl ||
                                penmapcore.net.global.intface.st.NodeTypeAtIndex(penmapcore.net.global.intface.StakeObject.stakeouttarget) == point.Origo) {
                    verAcceptEnabled = false; // in these cases, acceptance is done explicitly through editing, not on the actual verification points.
                }

                global.AutoSaveInhibit_CounterChange("", true, 48);
                Info_Verify f = new Info_Verify(Info_Verify_ButtonEvent,
                    ESCODE0.Bottom, MB_1.Top, pm_interface.multipliers.Height, verAcceptEnabled);
                f.SetData(e);
                f.Present(CanvasPanel, null);
            }
        }

        /// <summary>
        /// On accept, logs the point with e.veracceptmode from the popup, unlike the stake-done
        /// handler, which always passes sta1. A rejected verification logs nothing.
        /// </summary>
        private void Info_Verify_ButtonEvent(object sender, StakeoutAcceptEventArgs e) {
            try {
                Info_Verify l = (Info_Verify)sender;
                l.Hide();
                l.Finish();
            } catch { }

            global.AutoSaveInhibit_CounterChange("", false, 47);
            if (e.accept == true) {
                // accepting explicitly implies that we know it is not out of tolerance.
                // log the point that corresponds to the goal.
                // save the actual found point, together with the stakeout op-code.

                if (e.IsGps == true) {
                    pm_interface.remotelogStakeoutGPSpoint(e.node, e.OpType, e.veracceptmode);
                } else {
                    pm_interface.remotelogStakeoutTSpoint(e.tsnode, e.tsnodecoord, e.OpType, e.veracceptmode);
                }
            }
        }

        /// <summary>
        /// Shows the walk-close popup under the same inhibit pairing; Info_WalkClose_ButtonEvent
        /// lowers the counter.
        /// </summary>
        private void PresentWalkClose(WalkAcceptEventArgs e) {
            global.AutoSaveInhibit_CounterChange("", true, 46);
            Info_WalkClose f = new Info_WalkClose(Info_WalkClose_ButtonEvent,
                ESCODE0.Bottom, MB_1.Top, pm_interface.multipliers.Height);
            f.SetData(e);
            f.Present(CanvasPanel, null);
        }

        /// <summary>
        /// Only an accepted close sends a signal. RetainRightAngles true sends
        /// createWalkCloseNonSquareNewPoint, and false sends createWalkCloseNewPoint.
        /// </summary>
        private void Info_WalkClose_ButtonEvent(object sender, WalkAcceptEventArgs e) {
            try {
                Info_WalkClose l = (Info_WalkClose)sender;
                l.Hide();
                l.Finish();
            } catch { }

            global.AutoSaveInhibit_CounterChange("", false, 45);
            if (e.accept == true) {
                if (e.RetainRightAngles) {
                    pm_interface.SendGeneralSignal(this, GeneralSignal.createWalkCloseNonSquareNewPoint);
                } else {
                    pm_interface.SendGeneralSignal(this, GeneralSignal.createWalkCloseNewPoint);
                }
            }
        }

        /// <summary>
        /// Shows the hidden-point tolerance popup. Its button handler passes the decision to the TS
        /// unit.
        /// </summary>
        private void PresentHiddenPointTollerance(HiddenPointAcceptEventArgs e) {
            global.AutoSaveInhibit_CounterChange("", true, 44);
            Info_HiddenPoint f = new Info_HiddenPoint(Info_HiddenPointTollerance_ButtonEvent,
                ESCODE0.Bottom, MB_1.Top, pm_interface.multipliers.Height);
            f.SetData(e);
            f.Present(CanvasPanel, null);
        }

        /// <summary>
        /// Closes the popup and lowers the inhibit first. Without a TS unit the decision is
        /// dropped; otherwise it goes to AcceptHiddenPoint with true as the second argument.
        /// </summary>
        private void Info_HiddenPointTollerance_ButtonEvent(object sender, HiddenPointAcceptEventArgs e) {
            try {
                Info_HiddenPoint l = (Info_HiddenPoint)sender;
                l.Hide();
                l.Finish();
            } catch { }
                            
            global.AutoSaveInhibit_CounterChange("", false, 43);
            if (pm_interface.TSunit == null) {
                return;
            }
            pm_interface.TSunit.AcceptHiddenPoint(e.accept, true);
        }
        
        /// <summary>
        /// Keeps the plot in rtkplot and registers GPSRTKPLOT as a display client, so
        /// pm_interface.gpsunit must be set when this is called. RTKplot_ButtonEvent undoes both
        /// steps.
        /// </summary>
        public void PresentRTKplot() {
    	    global.AutoSaveInhibit_CounterChange("", true, 42);
            RTKplot l = new RTKplot(RTKplot_ButtonEvent,
                ESCODE0.Bottom, MB_1.Top);
            rtkplot = l;
            l.Present(CanvasPanel, null);
            pm_interface.gpsunit.AddDisplayClient(GPSRTKPLOT);

        }

        /// <summary>
        /// Finish, client removal and clearing rtkplot share one try, so a throw skips the
        /// remaining steps. The inhibit is lowered regardless.
        /// </summary>
        private void RTKplot_ButtonEvent(object sender, EventArgs e) {
            try {
                RTKplot rt = (RTKplot)sender;
                rt.Finish();
                pm_interface.gpsunit.RemoveDisplayClient(GPSRTKPLOT);
                rtkplot = null;

            } catch { }

            global.AutoSaveInhibit_CounterChange("", false, 41);
        }
        
        /// <summary>
        /// Follows the same pattern as PresentRTKplot, using the skyplot field and the GPSSKYPLOT
        /// client, and also passes the multipliers height.
        /// </summary>
        public void PresentSkyplot() {
            global.AutoSaveInhibit_CounterChange("", true, 40);
            SkyPlot l = new SkyPlot(SkyPlot_ButtonEvent,
                ESCODE0.Bottom, MB_1.Top, pm_interface.multipliers.Height);
            skyplot=l;
            l.Present(CanvasPanel, null);
            pm_interface.gpsunit.AddDisplayClient(GPSSKYPLOT);

        }

        /// <summary>
        /// Undoes PresentSkyplot: finishes the view, removes the GPSSKYPLOT client and clears
        /// skyplot before the inhibit is lowered.
        /// </summary>
        private void SkyPlot_ButtonEvent(object sender, EventArgs e) {
            try {
                SkyPlot lo = (SkyPlot)sender;
                lo.Finish();
                pm_interface.gpsunit.RemoveDisplayClient(GPSSKYPLOT);
                skyplot = null;

            } catch { }

            global.AutoSaveInhibit_CounterChange("", false, 39);
        }

        /// <summary>
        /// Follows the same pattern with the posplot field and the GPSPOSPLOT client.
        /// </summary>
        public void PresentPosplot() {
            global.AutoSaveInhibit_CounterChange("", true, 38);
            PosPlot l = new PosPlot(PosPlot_ButtonEvent,
                ESCODE0.Bottom, MB_1.Top);
            posplot = l;
            l.Present(CanvasPanel, null);
            pm_interface.gpsunit.AddDisplayClient(GPSPOSPLOT);
        }

        /// <summary>
        /// Undoes PresentPosplot in the same order as the other plot handlers.
        /// </summary>
        private void PosPlot_ButtonEvent(object sender, EventArgs e) {
            try {
                PosPlot lo = (PosPlot)sender;
                lo.Finish();
                pm_interface.gpsunit.RemoveDisplayClient(GPSPOSPLOT);
                posplot = null;
            } catch { }

            global.AutoSaveInhibit_CounterChange("", false, 37);
        }
        
 #endregion

#region Pickers for pins, codes and measure units-----------------------------------
        /// <summary>
        /// Acts only when a GPS unit exists and reports supportsBubble. The picker is built once
        /// and kept in ebubblepicker, and later calls just bring it to the front.
        /// </summary>
        private void PresentBubble(object sender) {
            if (global.intface.gpsunit != null && global.intface.gpsunit.supportsBubble) {
                if (ebubblepicker == null) {
                    penmapcore.net.CompensatorReading ec=new penmapcore.net.CompensatorReading();
                    double tilttol = global.gpscoll_tiltTolerance;
                    // A tilt tolerance of 0 is replaced by 0.05. The second limit is four times
                    // the tolerance, so 0.05 gives 0.2 and 0.1 gives 0.4.
                    if (tilttol == 0) {
                        tilttol=0.05; // default
                    }
                    double llevel = tilttol * 4;
                    
                    ec.InitLimits(tilttol,llevel);

                    Picker_eBubble p = new Picker_eBubble(eBubblePicker_Event, global.intface,ec);
                    p.Show();
                    ebubblepicker = p;
                }
            // Runs for both a newly built picker and one already open.
            ebubblepicker.BringToFront();
            }
        }

        /// <summary>
        /// Any event from the bubble picker closes it.
        /// </summary>
        private void eBubblePicker_Event(object sender, eBubblePicker_EventArgs e) {
            CloseBubble();
        }

        /// <summary>
        /// Hides and disposes the picker and returns focus to the main window, swallowing any
        /// error. The field is cleared outside the try, so the next PresentBubble always builds a
        /// fresh picker.
        /// </summary>
        private void CloseBubble() {
            try {
                Picker_eBubble fip = ebubblepicker;
                if (fip != null) {
                    fip.Hide();
                    fip.Dispose();
                }
                Focus();
            } catch {
            }

            ebubblepicker = null;
        }

        /// <summary>
        /// Sensor setup is applied only after OK and only while the GPS unit runs. If the tilt
        /// response maps to 0xff, the SetupSensor call is skipped.
        /// </summary>
        void ShowEBubbleSettings() {
            Form_TrmR10_TiltSettings fd = new Form_TrmR10_TiltSettings(pm_interface);
            if (global.Show_Dialog(fd) == DialogResult.OK) {
                if (pm_interface.gpsunit != null && pm_interface.gpsunit.Running) {
                    byte respon = GPS_DeviceParent.MapTrmR10Smoothness(global.gpscoll_tiltresponse);
                    if (respon != 0xff) {
                       pm_interface.gpsunit.SetupSensor(GPS_DeviceParent.SensorConfigType.Config_tilt, respon, null);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the measure picker once, positioned from this.Bottom minus MB_1.Height and from
        /// MB_1.Bottom. Later calls reuse it and bring it to the front.
        /// </summary>
        private void PresentMeasurePicker(object sender) {
            if (measurepicker == null) {
                Picker_Measure p = new Picker_Measure(this.Bottom - MB_1.Height, MB_1.Bottom);
                p.Show();
                measurepicker = p;
            }
            measurepicker.BringToFront();
        }

        /// <summary>
        /// Any event from the measure picker closes it through CloseMeasurePicker.
        /// </summary>
        private void MeasurePicker_Event(object sender, EventArgs e) {
            CloseMeasurePicker();
        }

        /// <summary>
        /// Uses the same close pattern as CloseBubble: hide, dispose and refocus under a swallowed
        /// try, then clear the field.
        /// </summary>
        private void CloseMeasurePicker() {
            try {
                Picker_Measure mp = measurepicker;
                if (mp != null) {
                    mp.Hide();
                    mp.Dispose();
                }
                Focus();
            } catch {
            }
            measurepicker = null;
        }

        
        /// <summary>
        /// Builds the orthogonal picker once, using the same placement rule as the measure picker.
        /// </summary>
        private void PresentOrthogonalPicker(object sender) {
            if (orthogonalpicker == null) {

                Picker_Orthogonal p = new Picker_Orthogonal(this.Bottom - MB_1.Height, MB_1.Bottom);
                p.Show();
                orthogonalpicker = p;
            }
            orthogonalpicker.BringToFront();
        }

        /// <summary>
        /// Any event from the orthogonal picker closes it.
        /// </summary>
        private void OrthogonalPicker_Event(object sender, EventArgs e) {
            CloseOrthogonalPicker();
        }

        /// <summary>
        /// Clears orthogonalpicker after the try, so a failed Dispose still lets
        /// PresentOrthogonalPicker build a new one.
        /// </summary>
        private void CloseOrthogonalPicker() {
            try {
                Picker_Orthogonal op = orthogonalpicker;
                if (op != null) {
                    op.Hide();
                    op.Dispose();
                }
                Focus();
            } catch {
            }
            orthogonalpicker = null;
        }

        /// <summary>
        /// Create a code selector
        /// </summary>
        /// param name="sender">pass on from this method, not used in UIs so far.</param>
        /// param name="mode">What mode is the picker selector in replace, search etc</param>
        /// param name="itemindex">if replacing, index of the escode object to modify through this picker</param>
        /// param name="tracer">What code is sketched for preview in the map on exit</param>
        public void SelectCode(object sender, CodePickerMode mode, int itemindex, int tracer) {
            // Raises the auto-save inhibit, which CodePicker_Event lowers at its end. sender is
            // cast to Control for Present, so a non-Control sender throws InvalidCastException
            // after the counter has been raised.
            global.AutoSaveInhibit_CounterChange("", true, 36);
            Picker_Feature p = new Picker_Feature(mode, CodePicker_Event, itemindex, tracer, MaxCodes,
                ESCODE0.Bottom, MB_1.Top);
            p.SetData(pm_interface.st.codebank);
            
            p.Present(CanvasPanel, (Control)sender);
        }

        /// <summary>
        /// This event handler processes the result from the code selector
        /// Most text modes are not suitable for selecting codes which require parameters.
        /// Some features are inconsistent since F2/3 has not support for modifying the code.
        /// This one works, however, only for the first code
        /// </summary>
        /// param name="sender">type Feature_Selector</param>
        /// param name="mode">Aborted/Accepted</param>
        private void CodePicker_Event(object sender, CodePicker_EventArgs e) {
            // Closes the picker unless it asked to stay open with preventclose. Errors from the
            // cast or Finish are swallowed.
            try {
                if (e.preventclose == false) {
                    Picker_Feature l = (Picker_Feature)sender;
                    l.Hide();
                    l.Finish();
                }

            } catch { }
            // With no code bank, no code is changed, but the map is still redrawn and the inhibit
            // lowered below.
            if (pm_interface.st.codebank != null) {
                // nothing must happen when abort is selected, clean up memory if in remote mode

                if (e.text != "" || e.remove == true || e.disable == true) {
                    escodedef ce = null;
                    escode oe;
                    int i;
                    escode f;

                    switch (e.mode) {
                        // Appends the new code and makes it current, as long as fewer than
                        // MaxCodes are held. At the limit the user gets a message that includes
                        // MaxCodes.
                        case CodePickerMode.addCode: 
                            if (pm_interface.escodes.Count < MaxCodes) {
                                ce = pm_interface.st.codebank.GetCode(e.text);
                                oe = new escode(pm_interface, ce, pm_interface.ESCODE_ProvideUniqueID);

                                pm_interface.escodes.Add(oe);
                                pm_interface.escodeindex = pm_interface.escodes.Count - 1;
                                SignalStateChange(true); // enable
                                SetCurrentCodeButton();
                                SetNonCurrentCodeButtons();
                                SetUndoState(oe.CanUndo, oe.CanRedo);
                                pm_interface.SendGeneralSignal(this, GeneralSignal.newFeatureSet);
                            } else {
                                MessageBox.Show(AATools.GetTrText("_messBx001") + " " + MaxCodes.ToString() + " " + AATools.GetTrText("_messBx002"));
                            }

                            break;
                        case CodePickerMode.alterCode:
                            // Disable has priority over remove, and remove over a new text.
                            // Disabling keeps the list but turns the state off and clears
                            // undo/redo.
                            if (e.disable == true) {
                                SignalStateChange(false);
                                SetCurrentCodeButton();
                                SetUndoState(false, false);
                                pm_interface.SendGeneralSignal(this, GeneralSignal.clearFeatureCode);
                            } else if (e.remove == true) {
                                // Walks from the end so each RemoveAt leaves the indexes still to
                                // visit unshifted. Only codes passing ESCODE_CanBeAborted go, and
                                // each removal resets escodeindex and sends a signal. For example,
                                // with three codes where index 1 cannot be aborted, 2 and 0 are
                                // removed and the survivor sits at index 0.
                                if (e.removeall == true) {
                                    for (i = pm_interface.escodes.Count - 1; i >= 0; i--) {
                                        if (pm_interface.ESCODE_CanBeAborted(i) == true) {
                                            pm_interface.escodes.RemoveAt(i);
                                            // After a removal the first remaining code becomes
                                            // current. An empty list sets escodeindex to -1 and
                                            // disables code entry.
                                            if (pm_interface.escodes.Count > 0) {
                                                pm_interface.escodeindex = 0;
                                                SignalStateChange(true); // stay enabled
                                            } else {
                                                pm_interface.escodeindex = -1;
                                                SignalStateChange(false); // disable
                                            }
                                            SetCurrentCodeButton();
                                            SetNonCurrentCodeButtons();
                                            pm_interface.SendGeneralSignal(this, GeneralSignal.removeFeatureCode);
                                        }
                                    }
                                } else { // remove just the pertinent code
                                    // Removes only the code at e.index, with the same
                                    // current-index and enable rules as the remove-all loop.
                                    if (pm_interface.ESCODE_CanBeAborted(e.index) == true) {
                                        pm_interface.escodes.RemoveAt(e.index);
                                        if (pm_interface.escodes.Count > 0) {
                                            pm_interface.escodeindex = 0;
                                            SignalStateChange(true); // stay enabled
                                        } else {
                                            pm_interface.escodeindex = -1;
                                            SignalStateChange(false); // disable
                                        }
                                        SetCurrentCodeButton();
                                        SetNonCurrentCodeButtons();
                                        pm_interface.SendGeneralSignal(this, GeneralSignal.removeFeatureCode);
                                    }
                                }
                            } else if (e.text != "") {

                                // Replacing removes the code at e.index and inserts the new one at
                                // the front as the current code. For example, [A,B,C] with e.index
                                // 2 and new text D becomes [D,A,B]. A code that cannot be aborted
                                // is left unchanged.
                                if (pm_interface.ESCODE_CanBeAborted(e.index) == true) {
                                    pm_interface.escodes.RemoveAt(e.index);

                                    ce = pm_interface.st.codebank.GetCode(e.text);
                                    f = new escode(pm_interface, ce, pm_interface.ESCODE_ProvideUniqueID);

                                    pm_interface.escodes.Insert(0, f);
                                    pm_interface.escodeindex = 0;
                                    SignalStateChange(true); // stay enabled
                                    SetCurrentCodeButton();
                                    SetNonCurrentCodeButtons();
                                    SetUndoState(f.CanUndo, f.CanRedo);
                                    pm_interface.SendGeneralSignal(this, GeneralSignal.alterFeatureCode);
                                }
                            }
                            break;
                    }
                }
            }


            // Runs whatever the picker result was, so the map is redrawn and the inhibit raised in
            // SelectCode is always lowered.
            pm_interface.RedrawMap(RedrawMapMode.Normal, 38);
            global.AutoSaveInhibit_CounterChange("", false, 35);
        }

#endregion
		}
}
