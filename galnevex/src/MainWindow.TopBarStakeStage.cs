/*
 * Drives the main window's top button bar and the two stakeout indicator controls (BO_Stakeout,
 * BN_Stakeout) from the current top-button mode and the stakeout stage held in
 * pm_interface.StakeObject. SetTopButtons and the two Update*Button methods re-enter themselves on
 * the UI thread through Invoke before touching any control. UpdateStakeStage writes a new stage
 * into the shared StakeObject, sets presentation and GPS update rate, and calls
 * SetTopButtons(StakeoutMode), which reads that stage back to choose which indicators to show.
 * TopButton_Click routes clicks by numeric function ranges. The populate methods fill icon and
 * button lists in a fixed order, so entries are found by position.
 */
using System;
using System.Media;
using GalsaNor;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using penmapcore.net;

namespace galnevex
{
	/// <summary>
	/// This is the main screen control for the application.
	/// </summary>
	public partial class MainWindow : AAForm
	{
		/// <summary>
		/// Function to set the buttons on the main window. If not on the current view thread, invoke the callback.
		/// </summary>
		/// <param name="newmode">New mode.</param>
		public void SetTopButtons(TopButtonMode newmode, int RequestID = 0)
		{
			// When called off the UI thread, the method re-runs itself through Invoke with the
			// same arguments, so the else branch is the only place where fields and controls
			// change.
			if (InvokeRequired)
			{
				SetTopButtonsCallback b = new SetTopButtonsCallback(SetTopButtons);

				// If Invoke throws, the exception is discarded and the request is dropped; neither
				// mode field nor any control changes for that call.
				try
				{
					// for compact version, we don't want the application to crash if window is in process of closing.
					Invoke(b, new object[] { newmode, RequestID });
				}
				catch { }
			}
			else
			{
				// Nested SetTopButtons(NodesMode) calls below overwrite both fields. For example,
				// SetTopButtons(StakeoutMode) at stage PositionCorrection first stores
				// StakeoutMode, then the nested call moves it to the backup, so it returns with
				// topButtonMode = NodesMode and topButtonModeBackup = StakeoutMode.
				topButtonModeBackup = topButtonMode;
				topButtonMode = newmode;

				// Both indicators are hidden up front, so any branch that does not call Show
				// leaves them hidden; the explicit Hide calls in later branches repeat this.
				BO_Stakeout.Hide();
				BN_Stakeout.Hide();

                switch (newmode)
				{
					case TopButtonMode.StakeoutMode:
                    case TopButtonMode.StakeoutReviewMode:
                        {
                            #region Stakemode
                            // StakeObject is read without a null check here, so it has to be set
                            // whenever a stakeout mode is requested, or this line throws.
                            switch (pm_interface.StakeObject.Stakestage)
                            {
                                case StakeOutStage.PositionCorrection:
                            {
                                // The nested NodesMode call runs SetNoMode and SetNodeSelectMode,
                                // and it also hides both indicators. For that reason the Show
                                // calls come after it; placed before it, they would be undone.
                                SetNoMode();
                                SetTopButtons(TopButtonMode.NodesMode);
                                BO_Stakeout.Show();
                                // Position correction uses a fixed limit of 1.0 in cut/fill mode,
                                // while the vertical stages below use global.stakeout_Vlimit with
                                // CutFillMode off.
                                BO_Stakeout.ErrorLimit = 1.0;
                                BO_Stakeout.CutFillMode = true;
                                
                                BN_Stakeout.Show();

                                break;
                            }
                                // Locating a nearby point only switches to zoom mode; no node
                                // selection is set up.
                                case StakeOutStage.LocateNearby:
                                    BO_Stakeout.Hide();
                                    BN_Stakeout.Hide();
                                
                                    SetZoomMode();
                                    break;
                                case StakeOutStage.Offset2:
                                    // SuspendLayout and ResumeLayout around SetNoMode batch the
                                    // control changes it makes into a single layout pass.
                                    SuspendLayout();
                                    SetNoMode();
                                    ResumeLayout();
                                    break;
                                // Offset and line measuring use node selection with both
                                // indicators hidden.
                                case StakeOutStage.OffsetMeasure:
                                    SetNoMode();
                                    SetTopButtons(TopButtonMode.NodesMode);

                                    BO_Stakeout.Hide();
                                    BN_Stakeout.Hide();
                                    break;
                                case StakeOutStage.LineMeasure:
                                    SetNoMode();
                                    SetTopButtons(TopButtonMode.NodesMode);

                                    BO_Stakeout.Hide();
                                    BN_Stakeout.Hide();
                                    break;
                                // These stages show the indicators only when UseVertical is set.
                                // Otherwise both stay hidden from the earlier Hide, and no mode
                                // method runs, so the top bar keeps whatever mode it already had.
                                case StakeOutStage.OffsetMeasureTwo:
                                case StakeOutStage.LineMeasureTwo :
                                        if (pm_interface.StakeObject.UseVertical)
                                        {
                                            BO_Stakeout.Show();
                                            BO_Stakeout.ErrorLimit = global.stakeout_Vlimit;
                                            BO_Stakeout.CutFillMode = false;
                                            BN_Stakeout.Show();
                                        }
                                        break;
                                    // MapLocate sets node selection and then zoom mode last, so
                                    // zoom mode is the one left active.
                                    case StakeOutStage.MapLocate:
                                    SetNoMode();
                                    SetTopButtons(TopButtonMode.NodesMode);

                                    BO_Stakeout.Hide();
                                    BN_Stakeout.Hide();
                                    SetZoomMode();
                                    break;
                                case StakeOutStage.MapOffset:
                                    // With vertical checking, MapOffset gets node selection plus
                                    // the vertical indicators; without it, the result is the same
                                    // as LocateNearby: zoom mode, no indicators.
                                    if (pm_interface.StakeObject.UseVertical)
                                    {
                                        SetNoMode();
                                        SetTopButtons(TopButtonMode.NodesMode);

                                        BO_Stakeout.Show();
                                        BO_Stakeout.ErrorLimit = global.stakeout_Vlimit;
                                        BO_Stakeout.CutFillMode = false;
                                        BN_Stakeout.Show();
                                    }
                                    else
                                    {
                                        BO_Stakeout.Hide();
                                        BN_Stakeout.Hide();
                                        SetZoomMode();
                                    }
                                    break;
                            // Stages not listed, such as Init and Complete, only hide the
                            // indicators and keep the current top-bar mode.
                            default:
                                
                                BO_Stakeout.Hide();
                                BN_Stakeout.Hide();

                                break;
                            }
                            #endregion
                            break;
                        }

					// Survey modes, live or review, hide the stakeout indicators and use zoom
					// mode.
					case TopButtonMode.SurveyMode:
                    case TopButtonMode.SurveyReviewMode:
					{
                        BO_Stakeout.Hide();
                        BN_Stakeout.Hide();

                        SetZoomMode();
						break;
					}

					// Coding modes, live or review, switch to the code button layout.
					case TopButtonMode.CodingMode:
                    case TopButtonMode.CodingReviewMode:
					{
                        BO_Stakeout.Hide();
                        BN_Stakeout.Hide();
                        SetCodeMode();
                        break;
					}

                    // This case is reached both directly and through the nested calls above. It
                    // leaves the indicators alone because the Hide at the top of this call has
                    // already hidden them.
                    case TopButtonMode.NodesMode :
                    {
                        SetNoMode();
                        SetNodeSelectMode();
                        break;
					}

					default:
					{
                        BO_Stakeout.Hide();
                        BN_Stakeout.Hide();
						SetNoMode();
						break;
					}
				}

                // The coding GUI is shown only for a coding mode while collection is not in
                // CollectionCodes. For example, CodingMode with SurveyCollectionMode =
                // CollectionCodes gives false, so the GUI is hidden.
                bool codemode = newmode == TopButtonMode.CodingMode || newmode == TopButtonMode.CodingReviewMode;

                if (codemode && global.SurveyCollectionMode == MainButtonMode.CollectionCodes)
                {
                    codemode = false;
                }

                pm_interface.ESCODE_CodingGUIshowing(codemode);

                // Only RequestID 5 acts here, turning both undo states off. The default 0, which
                // all nested calls pass, does nothing.
                switch (RequestID)
				{
					case 5:
						SetUndoState(false, false);
						break;
				}
			}
		}

        /// <summary>
        /// Uses the same Invoke re-entry as SetTopButtons and resets zoom mode only in Stakeout or
        /// MainWork; in any other main mode it does nothing.
        /// </summary>
        private void UpdateNodesVisibiltyButton()
        {
            if (InvokeRequired)
            {
                UpdateNodesVisibiltyButtonCallback b = new UpdateNodesVisibiltyButtonCallback(UpdateNodesVisibiltyButton);

                try
                {
                    Invoke(b);
                }
                catch { }
            }
            else
            {
                switch (global.mainButtonMode)
                {
                    case MainButtonMode.Stakeout :
                    case MainButtonMode.MainWork:
                        SetZoomMode();
                        break;
                }
            }
        }

        /// <summary>
        /// Re-enters itself on the UI thread like the other updaters. In Stakeout or MainWork it
        /// sets child TB_1's image and function code to match global.useTableManager; other modes
        /// leave TB_1 unchanged.
        /// </summary>
        private void UpdateTablesButton()
        {
            if (InvokeRequired)
            {
                UpdateTablesButtonCallback b = new UpdateTablesButtonCallback(UpdateTablesButton);

                try
                {
                    Invoke(b);
                }
                catch { }
            }
            else
            {
                switch (global.mainButtonMode)
                {
                    case MainButtonMode.Stakeout:
                    case MainButtonMode.MainWork:

                        if (global.useTableManager)
                        {
                            // The enum value is passed both as the image key and as the integer
                            // function code, so TB_1's icon and its click behaviour stay paired.
                            CanvasPanel.SetChildImageAndFunction("TB_1", GetImageFromTButtonType(T_buttonbarfunc.tableManagementOn), (int)T_buttonbarfunc.tableManagementOn);
                        }
                        else
                        {
                            CanvasPanel.SetChildImageAndFunction("TB_1", GetImageFromTButtonType( T_buttonbarfunc.tableManagementOff), (int)T_buttonbarfunc.tableManagementOff);
                        }
                        break;
                }


            }
        }

		/// <summary>
		/// A way of changing the main stakeout screen without relying too much on setmode.
		/// </summary>
		/// <param name="newstage">Current stakeout stage.</param>
		private void UpdateStakeStage(StakeOutStage newstage)
		{
            // the intaface holds the pointer to the stakeoutclass..
            if (pm_interface.StakeObject != null)
			{
                // Holds the stage stored before this call, so a repeat request for the same stage
                // can be skipped.
                StakeOutStage lastinterfacestage = pm_interface.StakeObject.Stakestage;

                // A request equal to the stored stage skips all presentation work, but lastStage
                // is still updated at the end.
                if (newstage != lastinterfacestage)
                {
                    // a copy is needed here.
                    pm_interface.StakeObject.Stakestage = newstage;
                
                    // GNSS and non-GNSS stakeouts set presentation differently. Only the GNSS
                    // branch changes the GPS update rate and calls ResizeButtons.
                    if (pm_interface.StakeObject.IsGNSS)
                    {
                        switch (pm_interface.StakeObject.Stakestage) 
                        {

                            case StakeOutStage.Complete: // 9 - complete
                                #region Completed stake
                                {
                                    // On completion the presentation is set with both flags true;
                                    // Init and LocateNearby below pass both false.
                                    SetStakeoutPresentation(true, true);
                                    break;
                                }
                                #endregion
                            // Node evaluation stages...						
                            case StakeOutStage.PositionCorrection: // 8
                                #region PositionCorrection
                                {
                                    // only set all the buttons once for these stages.
                                    // see if we've done it.
                                    if (lastStage != newstage)
                                    {
                                        SetTopButtons(TopButtonMode.StakeoutMode);
                                        // ResizeButtons follows SetTopButtons because
                                        // SetTopButtons has just changed which buttons are
                                        // present.
                                        ResizeButtons();
                                    }
                                    break;
                                    
                                }
                                #endregion

                            // Home screen...
                            case StakeOutStage.Init: // 0 
                            case StakeOutStage.LocateNearby: // 1
                                #region Locate And Init
                                {
                                    
                                    SetStakeoutPresentation(false, false);
                                    break;
                                }
                                #endregion

                            // point measure stages
                            case StakeOutStage.OffsetMeasure:// 2 
                            case StakeOutStage.LineMeasure: // 3
                                #region PointMeasure
                                {
                                    if (pm_interface.gpsunit != null)
                                    {
                                        // The flag is true only for the second stage of each pair.
                                        // Here, LineMeasure passes true and OffsetMeasure passes
                                        // false; the pairs below follow the same pattern.
                                        pm_interface.gpsunit.SetUpdateRate(pm_interface.StakeObject.Stakestage == StakeOutStage.LineMeasure);
                                    }

                                    // only set all the buttons once for these stages.
                                    // see if we've done it.
                                    if (lastStage != newstage)
                                    {
                                        SetTopButtons(TopButtonMode.StakeoutMode);
                                        ResizeButtons();
                                    }

                                    break;
                                    
                                }
                                #endregion

                                // point measure two stages
                            case StakeOutStage.OffsetMeasureTwo : //6
                            case StakeOutStage.LineMeasureTwo : // 7
                                #region PointMeasure
                                {
                                    if (pm_interface.gpsunit != null)
                                    {
                                        // LineMeasureTwo passes true and OffsetMeasureTwo passes
                                        // false, matching the pattern of the first measure pair.
                                        pm_interface.gpsunit.SetUpdateRate(pm_interface.StakeObject.Stakestage == StakeOutStage.LineMeasureTwo);
                                    }

                                    // only set all the buttons once for these stages.
                                    // see if we've done it.
                                    if (lastStage != newstage)
                                    {
                                        SetTopButtons(TopButtonMode.StakeoutMode);
                                        ResizeButtons();
                                    }

                                    break;
                                    
                                }
                                #endregion

                                // direct stakeout stages
                            case StakeOutStage.MapLocate : // 4 
                            case StakeOutStage.MapOffset : // 5
                                #region Direct Stakeout Stages...
                                {
                                    if (pm_interface.gpsunit != null)
                                    {
                                        // MapOffset passes true and MapLocate false. Unlike the
                                        // measure stages, these do not call ResizeButtons after
                                        // SetTopButtons.
                                        pm_interface.gpsunit.SetUpdateRate(pm_interface.StakeObject.Stakestage == StakeOutStage.MapOffset);
                                    }

                                    // only set all the buttons once for these stages.
                                    // see if we've done it.
                                    
                                    if (lastStage != newstage)
                                    {
                                        SetTopButtons(TopButtonMode.StakeoutMode);
                                    }
                                    break;
                                }
                                #endregion

                            // nothing at all implemented.
                            default:
                                {
                                    // Stages with no case here still get stored in StakeObject and
                                    // lastStage, but the screen does not change.
                                    break;
                                }

                        } // end of stage switch

                    }
                    else
                    {
                        switch (pm_interface.StakeObject.Stakestage)
                        {
                            case StakeOutStage.Complete://  9 = complete
                                {
                                    // For non-GNSS stakeouts, Complete, Init and LocateNearby all
                                    // set the presentation with TSsingleline as the second flag.
                                    SetStakeoutPresentation(true, TSsingleline);
                                    break;
                                }

                            // Home screen...
                            case StakeOutStage.Init: // 0 
                            case StakeOutStage.LocateNearby: // 1
                                {
                                    SetStakeoutPresentation(true, TSsingleline);
                                    break;
                                }

                            // point measure stages
                            case StakeOutStage.OffsetMeasure:// 2 
                            case StakeOutStage.LineMeasure: // 3
                                {
                                    // As in the GNSS branch, the buttons are rebuilt only when
                                    // lastStage differs, and no ResizeButtons call follows.
                                    if (lastStage != newstage)
                                    {
                                        SetTopButtons(TopButtonMode.StakeoutMode);
                                    }
                                    break;
                                }

                            case StakeOutStage.OffsetMeasureTwo: // 6
                            case StakeOutStage.LineMeasureTwo: // 7
                                {
                                    if (lastStage != newstage)
                                    {
                                        SetTopButtons(TopButtonMode.StakeoutMode);
                                    }
                                    break;
                                }

                            // direct stakeout stages
                            case StakeOutStage.MapLocate: // 4
                            case StakeOutStage.MapOffset: // 5
                                {
                                    if (lastStage != newstage)
                                    {
                                        SetTopButtons(TopButtonMode.StakeoutMode);
                                    }
                                    break;
                                }
                            default:
                                break;
                        } // end of stage switch
                    }
                }

                // Updated whenever StakeObject exists, even if the stage did not change; when
                // StakeObject is null, nothing at all changes.
                lastStage = newstage;
            }
		}


        private void TopButton_Click(Object sender, EventArgs e)
		{
			// The sender is cast directly, so any sender that is not a ROOT_ClearButton throws
			// InvalidCastException.
			ROOT_ClearButton r = (ROOT_ClearButton)sender;
			T_buttonbarfunc channel = (T_buttonbarfunc)r.ButtonFunction;
			
            // Top control functions
			if (r.ButtonFunction >= 900 && r.ButtonFunction <= 999)
			{
				// need to call react tcontrol.
				ReactTCONTROL(sender, channel);
			}
			else
            // Zoom Functions
			if (r.ButtonFunction >= 10 && r.ButtonFunction <= 24)
			{
				ReactZOOM(sender, channel);
			}
        }

        #region icon population...
        /// <summary>
        /// Appends 24 images in a fixed order: six groups of red, C-green and E-green variants
        /// (single, avg, dist, time, tilt, tiltcomp), then the six plain icons. Every result is
        /// added, whatever it is, so positions never shift. Nothing is added when BIS is null, and
        /// a second call appends another 24.
        /// </summary>
        private void populateGPSiconStore()
        {
            if (BIS != null)
            {
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_SINGLE_RED"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_SINGLE_C_GREEN"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_SINGLE_E_GREEN"));

                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_AVG_RED"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_AVG_C_GREEN"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_AVG_E_GREEN"));

                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_DIST_RED"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_DIST_C_GREEN"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_DIST_E_GREEN"));

                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TIME_RED"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TIME_C_GREEN"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TIME_E_GREEN"));

                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TILT_RED"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TILT_C_GREEN"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TILT_E_GREEN"));

                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TILTCOMP_RED"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TILTCOMP_C_GREEN"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TILTCOMP_E_GREEN"));

                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_SINGLE"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_AVG"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_DIST"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TIME"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TILT"));
                gpsicons.Add(BIS.GetImageFromNameIfAvailable("#M_GPS_TILTCOMP"));
            }
        }

        private void populateGNSSCalibrationIconStore()
        {
            if (BIS != null)
            {
                // The loop index n picks #M_CALNODEn, so calibrationicons[n] holds node n's icon
                // for n from 0 to 7, provided the list started empty.
                for (int n = 0; n < 8; n++)
                {
                    switch (n)
                    {
                        case 0:
                            calibrationicons.Add(BIS.GetImageFromNameIfAvailable("#M_CALNODE0"));
                            break;
                        case 1:
                            calibrationicons.Add(BIS.GetImageFromNameIfAvailable("#M_CALNODE1"));
                            break;
                        case 2:
                            calibrationicons.Add(BIS.GetImageFromNameIfAvailable("#M_CALNODE2"));
                            break;
                        case 3:
                            calibrationicons.Add(BIS.GetImageFromNameIfAvailable("#M_CALNODE3"));
                            break;
                        case 4:
                            calibrationicons.Add(BIS.GetImageFromNameIfAvailable("#M_CALNODE4"));
                            break;
                        case 5:
                            calibrationicons.Add(BIS.GetImageFromNameIfAvailable("#M_CALNODE5"));
                            break;
                        case 6:
                            calibrationicons.Add(BIS.GetImageFromNameIfAvailable("#M_CALNODE6"));
                            break;
                        case 7:
                            calibrationicons.Add(BIS.GetImageFromNameIfAvailable("#M_CALNODE7"));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a MainButtonContent for every entry, including hidden ones, so MainHome positions
        /// match MainHomeSet. Only non-hidden entries are counted; for example, a set of [a,
        /// hidden, b] gives 3 entries and MB_ActualHome = 2.
        /// </summary>
        private void populateHomeList()
        {
            int actual = 0;
            foreach(M_buttonbarfunc entry in MainHomeSet)
            {
                MainHome.Add(new MainButtonContent(entry, false));

                if (entry != M_buttonbarfunc.hidden)
                {
                    actual++;
                }
            }

            MB_ActualHome = actual;
        }

        /// <summary>
        /// Follows the same rule as the home list: MainCollect keeps hidden entries, and
        /// MB_ActualCollect counts only the visible ones.
        /// </summary>
        private void populateCollectList()
        {
            int actual = 0;
            foreach (M_buttonbarfunc entry in MainCollectSet)
            {
                MainCollect.Add(new MainButtonContent(entry, false));
                if (entry != M_buttonbarfunc.hidden)
                {
                    actual++;
                }
            }

            MB_ActualCollect = actual;
        }

        /// <summary>
        /// Copies every stake entry, hidden ones included, but records no visible count.
        /// </summary>
        private void populateStakeList()
        {
            foreach (M_buttonbarfunc entry in MainStakeSet)
            {
                MainStake.Add(new MainButtonContent(entry, false));
            }
        }

        /// <summary>
        /// Each list is appended to, not cleared, so repeated calls add duplicate entries, and the
        /// Actual counts then reflect only the latest pass.
        /// </summary>
        private void populateMainLists()
        {
            populateHomeList();
            populateCollectList();
            populateStakeList();
        }
        #endregion
    }
}
