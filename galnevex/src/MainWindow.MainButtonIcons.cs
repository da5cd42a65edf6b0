/*
 * Chooses the picture for a button-bar button from its function value, as part of the main window.
 * Most values resolve to a named image through BIS.GetImageFromNameIfAvailable. A few values
 * depend on live state: GPS uses the gpsicons array, the receiver mode and satcount; the
 * calibration values index calibrationicons by a count; the lock-capable save values animate by
 * stepping the prismSearchCounter field. Because satcount and prismSearchCounter can change here,
 * repeated calls are what move the animation on. Null comes back when BIS is null or the value is
 * not handled.
 */
using System.Drawing;
using penmapcore.net;

namespace galnevex
{
    public partial class MainWindow : GalsaNor.AAForm
    {
        #region Icons
        /// <summary>
        /// Returns the image for one function value. The caller must accept null, which is returned
        /// both when BIS is unset and for any value without a case. Paths differ in what they hand
        /// back: the counted-satellite GPS path returns a fresh Clone on each call, while the other
        /// gpsicons and calibrationicons paths return the shared array entries themselves.
        /// </summary>
        Image GetImageFromMButtonType(M_buttonbarfunc mbf)
        {
            // Checked once for the whole switch, so no case needs its own null check on BIS. The
            // GPS and calibration cases never call BIS, yet they still yield null when it is
            // unset.
            if (BIS != null)
            {
                // Used only by the GPS case, which builds its result in several steps before
                // returning. Every other case returns straight from its own branch.
                Image rv = null;
                switch (mbf)
                {
                    // GPS icons are laid out in gpsicons by receiver mode, three per mode for
                    // satellite bands: 0-2 default, 3-5 DGPS, 6-8 Fixed, 9-11 Float, 12-14 PPP,
                    // 15-17 Estimated. Entries 18-23 are the versions without a count, so the
                    // array needs at least 24 entries.
                    case M_buttonbarfunc.GPS:
                        // With no GPS unit attached, the result is entry 18 whatever the satcount.
                        // That is also the entry used for an unknown mode when the count is -1.
                        if (@global.intface.gpsunit == null)
                        {
                            return gpsicons[18];
                        }
                        // A satcount of -1 picks a mode-only icon (19-23) and skips the satellite
                        // bands and the overlay. The entry is returned uncloned, so the caller
                        // gets the shared array object.
                        if (satcount == -1)
                        {
                            switch (@global.intface.gpsunit.Mode)
                            {
                                case CollectionMode.DGPS:
                                    return gpsicons[19];
                                case CollectionMode.Fixed:
                                    return gpsicons[20];
                                case CollectionMode.Float:
                                    return gpsicons[21];
                                case CollectionMode.PPP:
                                    return gpsicons[22];
                                case CollectionMode.Estimated:
                                    return gpsicons[23];
                                // Any mode other than the five listed falls back to the same entry
                                // as having no unit.
                                default:
                                    return gpsicons[18];
                            }
                        }
                        // A satcount of -2 is turned into 0 in the field itself, not only in a
                        // local copy. The current call therefore draws the lowest band with a 0
                        // overlay, and later calls also start from 0 unless something else updates
                        // satcount.
                        if (satcount == -2)
                        {
                            satcount = 0;
                        }
                        // Every mode has three bands: below 4, a middle range, and the rest. Each
                        // branch clones its entry, so the overlay below works on a copy and the
                        // gpsicons slot is not replaced. For example, DGPS with 7 satellites gives
                        // gpsicons[4], and with 12 it gives gpsicons[5].
                        switch (@global.intface.gpsunit.Mode)
                        {
                            case CollectionMode.DGPS:
                                if (satcount < 4)
                                    rv = (Image)gpsicons[3].Clone();
                                else if (satcount < 10)
                                    rv = (Image)gpsicons[4].Clone();
                                else
                                    rv = (Image)gpsicons[5].Clone();
                                break;
                            // Fixed has a wider middle band than the other modes: up to 19
                            // satellites stay on entry 7. For example, 12 satellites gives
                            // gpsicons[7] here, where DGPS would already give entry 5.
                            case CollectionMode.Fixed:
                                if (satcount < 4)
                                    rv = (Image)gpsicons[6].Clone();
                                else if (satcount < 20)
                                    rv = (Image)gpsicons[7].Clone();
                                else
                                    rv = (Image)gpsicons[8].Clone();
                                break;
                            // Float uses the same 4 and 10 limits as DGPS, mapped onto entries 9
                            // to 11.
                            case CollectionMode.Float:
                                if (satcount < 4)
                                    rv = (Image)gpsicons[9].Clone();
                                else if (satcount < 10)
                                    rv = (Image)gpsicons[10].Clone();
                                else
                                    rv = (Image)gpsicons[11].Clone();
                                break;
                            // PPP uses the same 4 and 10 limits, mapped onto entries 12 to 14.
                            case CollectionMode.PPP:
                                if (satcount < 4)
                                    rv = (Image)gpsicons[12].Clone();
                                else if (satcount < 10)
                                    rv = (Image)gpsicons[13].Clone();
                                else
                                    rv = (Image)gpsicons[14].Clone();
                                break;
                            // Estimated uses the same 4 and 10 limits, mapped onto entries 15 to
                            // 17.
                            case CollectionMode.Estimated:
                                if (satcount < 4)
                                    rv = (Image)gpsicons[15].Clone();
                                else if (satcount < 10)
                                    rv = (Image)gpsicons[16].Clone();
                                else
                                    rv = (Image)gpsicons[17].Clone();
                                break;
                            // A mode not named above falls into entries 0 to 2 with the common 4
                            // and 10 limits. Any count below 4, including 0 after the -2 reset,
                            // picks entry 0.
                            default:
                                if (satcount < 4)
                                    rv = (Image)gpsicons[0].Clone();
                                else if (satcount < 10)
                                    rv = (Image)gpsicons[1].Clone();
                                else
                                    rv = (Image)gpsicons[2].Clone();
                                break;
                        }
                        // A satcount of 99 still picks an icon by the bands above (99 is in the
                        // top band for every mode) but gets no overlay. Every other count, 0
                        // included, is passed by ref so UpdateImageWithSatelliteInfo may replace
                        // or alter rv before it is returned.
                        if (satcount != 99)
                        {
                            UpdateImageWithSatelliteInfo(ref rv);
                        }
                        // This return ends the GPS case. Control cannot fall through into TS
                        // because every path above returns.
                        return rv;
                    // From here on, most cases are a plain lookup by name. Whatever
                    // GetImageFromNameIfAvailable returns, including a missing image, passes
                    // straight through to the caller.
                    case M_buttonbarfunc.TS:
                        return BIS.GetImageFromNameIfAvailable("#M_TS");
                    case M_buttonbarfunc.TS_Connected:
                        return BIS.GetImageFromNameIfAvailable("#M_TSCON");
                    // Both calibration values share one mapping from calcount to calibrationicons.
                    // Counts 0 to 7 map to the same index, and -1 shares index 0, so the array
                    // needs at least 8 entries.
                    case M_buttonbarfunc.Cal:
                    case M_buttonbarfunc.Cal_NoCollect:
                        switch (calcount)
                        {
                            case -1:
                                return calibrationicons[0];
                            case 0:
                                return calibrationicons[0];
                            case 1:
                                return calibrationicons[1];
                            case 2:
                                return calibrationicons[2];
                            case 3:
                                return calibrationicons[3];
                            case 4:
                                return calibrationicons[4];
                            case 5:
                                return calibrationicons[5];
                            case 6:
                                return calibrationicons[6];
                            case 7:
                                return calibrationicons[7];
                            // The default catches both counts above 7 and negatives other than -1.
                            // So 12 shows index 7, but -5 also shows index 7, not index 0.
                            default:
                                return calibrationicons[7];
                        }
                    // Uses the same table as the calibration case, but is driven by
                    // calcountTarget. The two counters can therefore show different fill levels at
                    // the same time.
                    case M_buttonbarfunc.CalTarget:
                        switch (calcountTarget)
                        {
                            case -1:
                                return calibrationicons[0];
                            case 0:
                                return calibrationicons[0];
                            case 1:
                                return calibrationicons[1];
                            case 2:
                                return calibrationicons[2];
                            case 3:
                                return calibrationicons[3];
                            case 4:
                                return calibrationicons[4];
                            case 5:
                                return calibrationicons[5];
                            case 6:
                                return calibrationicons[6];
                            case 7:
                                return calibrationicons[7];
                            default:
                                return calibrationicons[7];
                        }
                    // Shares its image name with ConstructSF_HeigenD further down.
                    case M_buttonbarfunc.HVD_NoCollect:
                        return BIS.GetImageFromNameIfAvailable("#R_HVD");
                    // The plain value and its _sk variant always show the same picture, and so do
                    // the other _sk pairs below.
                    case M_buttonbarfunc.TSDRSave:
                    case M_buttonbarfunc.TSDRSave_sk:
                        return BIS.GetImageFromNameIfAvailable("#M_TS_DR_SAVE");
                    case M_buttonbarfunc.TSPRSave:
                    case M_buttonbarfunc.TSPRSave_sk:
                        // The prism-signal check is guarded by the null test. With no TSunit the
                        // plain save image is shown, the same as when there is no signal.
                        if (pm_interface.TSunit != null && pm_interface.TSunit.PrismSignal)
                        {
                            return BIS.GetImageFromNameIfAvailable("#M_TS_PROK_SAVE");
                        }
                        return BIS.GetImageFromNameIfAvailable("#M_TS_PR_SAVE");
                    // TSLKDR shows a fixed image and does not touch prismSearchCounter, unlike the
                    // lock-capable save case that follows.
                    case M_buttonbarfunc.TSLKDR:
                        return BIS.GetImageFromNameIfAvailable("#M_TS_LK_MEAS");
                    // The order of the checks matters. LockedToTarget wins over PrismSignal, which
                    // wins over LockToTargetEnabled. Only the third state animates, and only the
                    // first two reset the counter.
                    case M_buttonbarfunc.TSPRSaveLK:
                    case M_buttonbarfunc.TSPRSaveLK_sk:
                        if (pm_interface.TSunit != null)
                        {
                            if (pm_interface.TSunit.LockedToTarget)
                            {
                                // Setting the counter to 0 means the next search animation starts
                                // at frame 1, since the increment happens before the frame is
                                // chosen.
                                prismSearchCounter = 0;
                                return BIS.GetImageFromNameIfAvailable("#M_TS_LK_SAVE");
                            }
                            else if (pm_interface.TSunit.PrismSignal)
                            {
                                // Same reset as for a locked target, so that finding a signal also
                                // restarts the animation.
                                prismSearchCounter = 0;
                                return BIS.GetImageFromNameIfAvailable("#M_TS_PROK_SAVE");
                            }
                            else if (pm_interface.TSunit.LockToTargetEnabled)
                            {
                                // Each call while searching moves one frame on, so the pace of the
                                // animation is set by how often the caller asks for the icon. From
                                // 0 the sequence is 1,2,3,4,5,6 and then back to 1, because 7 is
                                // pulled back to 1 before the switch.
                                prismSearchCounter++;
                                if (prismSearchCounter > 6)
                                {
                                    prismSearchCounter = 1;
                                }
                                // After the wrap, values 1 to 6 each name one frame. A counter
                                // that was negative before the increment reaches the default case,
                                // which shows frame 1.
                                switch (prismSearchCounter)
                                {
                                    case 1:
                                        return BIS.GetImageFromNameIfAvailable("#M_TS_AL_1");
                                    case 2:
                                        return BIS.GetImageFromNameIfAvailable("#M_TS_AL_2");
                                    case 3:
                                        return BIS.GetImageFromNameIfAvailable("#M_TS_AL_3");
                                    case 4:
                                        return BIS.GetImageFromNameIfAvailable("#M_TS_AL_4");
                                    case 5:
                                        return BIS.GetImageFromNameIfAvailable("#M_TS_AL_5");
                                    case 6:
                                        return BIS.GetImageFromNameIfAvailable("#M_TS_AL_6");
                                    default:
                                        return BIS.GetImageFromNameIfAvailable("#M_TS_AL_1");
                                }
                            }
                            else
                            {
                                // Reached when TSunit exists but is neither locked, nor has a
                                // signal, nor has lock enabled. The counter is left as it is, so a
                                // later search resumes from the same frame.
                                return BIS.GetImageFromNameIfAvailable("#M_TS_PR_SAVE");
                            }
                        }
                        // Reached only when TSunit is null. It shows the same image as the
                        // no-signal state, and the counter is left unchanged.
                        return BIS.GetImageFromNameIfAvailable("#M_TS_PR_SAVE");
                    case M_buttonbarfunc.TSDRLoop:
                        return BIS.GetImageFromNameIfAvailable("#M_TS_DR_MEAS");
                    // Uses the same signal test as the save case above, but picks the measure
                    // images instead.
                    case M_buttonbarfunc.TSPRLoop:
                        if (pm_interface.TSunit != null && pm_interface.TSunit.PrismSignal)
                        {
                            return BIS.GetImageFromNameIfAvailable("#M_TS_PROK_MEAS");
                        }
                        return BIS.GetImageFromNameIfAvailable("#M_TS_PR_MEAS");
                    // The wait values show fixed images, and none of them reads unit state.
                    case M_buttonbarfunc.TSDRWait:
                        return BIS.GetImageFromNameIfAvailable("#M_TS_DR_WAIT");
                    case M_buttonbarfunc.TSPRWait:
                        return BIS.GetImageFromNameIfAvailable("#M_TS_PR_WAIT");
                    case M_buttonbarfunc.TSLKWait:
                        return BIS.GetImageFromNameIfAvailable("#M_TS_LK_WAIT");

                    // hidden point measurement icons
                    case M_buttonbarfunc.TSDRHInvert:
                        // Two separate hidden-point values map to two different image names.
                        return BIS.GetImageFromNameIfAvailable("#M_TS_HIDDENPOINT2");
                    case M_buttonbarfunc.TSDRRodMeasure:
                        return BIS.GetImageFromNameIfAvailable("#M_TS_HIDDENPOINT3");

                    // Several unrelated values below share one picture, as with these two snap
                    // values. Changing a shared name changes every button that uses it.
                    case M_buttonbarfunc.Co_Snap:
                    case M_buttonbarfunc.CN_Snap:
                        return BIS.GetImageFromNameIfAvailable("#M_SNAP");
                    case M_buttonbarfunc.GPSSave:
                        // The picture depends on the global collection mode at the moment of the
                        // call. Any mode other than Survey shows the same image as Co_Snap.
                        if (@global.SurveyCollectionMode == MainButtonMode.Survey)
                        {
                            return BIS.GetImageFromNameIfAvailable("#M_SNAPSR");
                        }
                        else
                        {
                            return BIS.GetImageFromNameIfAvailable("#M_SNAP");
                        }
                    // The loop value and its _sk variant share one image.
                    case M_buttonbarfunc.GPSLoop:
                    case M_buttonbarfunc.GPSLoop_sk:
                        return BIS.GetImageFromNameIfAvailable("#M_GPSX");
                    case M_buttonbarfunc.Normal:
                        return BIS.GetImageFromNameIfAvailable("#M_NORMAL");
                    case M_buttonbarfunc.EraseLast:
                        return BIS.GetImageFromNameIfAvailable("#M_DELETE_BLUE");
                    case M_buttonbarfunc.Extend_Horz:
                        return BIS.GetImageFromNameIfAvailable("#M_EXTENDH");
                    case M_buttonbarfunc.Extend_Plan:
                        return BIS.GetImageFromNameIfAvailable("#M_EXTENDS");
                    case M_buttonbarfunc.WALK:
                        return BIS.GetImageFromNameIfAvailable("#M_WALK");
                    case M_buttonbarfunc.FREE:
                        return BIS.GetImageFromNameIfAvailable("#M_FREE");
                    // Each POLAR value has a BILAT counterpart below with a matching suffix, and
                    // the two families are resolved the same way.
                    case M_buttonbarfunc.POLAR:
                        return BIS.GetImageFromNameIfAvailable("#M_POLAR");
                    case M_buttonbarfunc.POLAR_SnapFire:
                        return BIS.GetImageFromNameIfAvailable("#M_POLAR_SNAPFIRE");
                    case M_buttonbarfunc.POLAR_SelectFire:
                        return BIS.GetImageFromNameIfAvailable("#M_POLAR_GPSFIRE");
                    case M_buttonbarfunc.POLAR_LastFire:
                        return BIS.GetImageFromNameIfAvailable("#M_POLAR_LASTFIRE");
                    case M_buttonbarfunc.BILAT:
                        return BIS.GetImageFromNameIfAvailable("#M_BILAT");
                    case M_buttonbarfunc.BILAT_SnapFire:
                        return BIS.GetImageFromNameIfAvailable("#M_BILAT_SNAPFIRE");
                    case M_buttonbarfunc.BILAT_SelectFire:
                        return BIS.GetImageFromNameIfAvailable("#M_BILAT_GPSFIRE");
                    case M_buttonbarfunc.BILAT_LastFire:
                        return BIS.GetImageFromNameIfAvailable("#M_BILAT_LASTFIRE");
                    // Shares its image with KeyIn_CP further down.
                    case M_buttonbarfunc.KEYIN:
                        return BIS.GetImageFromNameIfAvailable("#M_ENTERDATA");
                    case M_buttonbarfunc.CHAIN:
                        return BIS.GetImageFromNameIfAvailable("#M_CHAIN");
                    case M_buttonbarfunc.CONSTRUCT:
                        return BIS.GetImageFromNameIfAvailable("#M_CONSTR");
                    case M_buttonbarfunc.FreeHand:
                        return BIS.GetImageFromNameIfAvailable("#M_FREEHAND");
                    case M_buttonbarfunc.WorkSpace:
                        return BIS.GetImageFromNameIfAvailable("#M_WORKSPACE");
                    case M_buttonbarfunc.Setup:
                        return BIS.GetImageFromNameIfAvailable("#M_SETUP");
                    case M_buttonbarfunc.Gyoshu:
                        // Only the Checkpoint mode changes this button. Every other mode value
                        // shows the plain collect image.
                        if (@global.SurveyCollectionMode == MainButtonMode.Checkpoint)
                        {
                            return BIS.GetImageFromNameIfAvailable("#M_COLLECTP");
                        }
                        else
                        {
                            return BIS.GetImageFromNameIfAvailable("#M_COLLECT");
                        }
                    case M_buttonbarfunc.Kijun:
                        return BIS.GetImageFromNameIfAvailable("#M_STAKEOUT");
                    case M_buttonbarfunc.Hensyu:
                        return BIS.GetImageFromNameIfAvailable("#M_EDIT");
                    // Two values share the query image.
                    case M_buttonbarfunc.QueryID:
                    case M_buttonbarfunc.PickSend_GFXInfo:
                        return BIS.GetImageFromNameIfAvailable("#M_QUERYID");
                    // Both menu values, and Traverse_Settings below, show the same settings image.
                    case M_buttonbarfunc.Menu:
                    case M_buttonbarfunc.MainMenu:
                        return BIS.GetImageFromNameIfAvailable("#M_SETTINGS");
                    case M_buttonbarfunc.Export:
                        return BIS.GetImageFromNameIfAvailable("#M_EXPORT");
                    case M_buttonbarfunc.Maps:
                        return BIS.GetImageFromNameIfAvailable("#M_MAPS");
                    case M_buttonbarfunc.MainMenu_Geometry:
                        return BIS.GetImageFromNameIfAvailable("#T_EYE");

                    // The share states run from idle through saving and exporting to an upload
                    // stage.
                    case M_buttonbarfunc.Share_Idle:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_IDLE");
                    case M_buttonbarfunc.Share_Saving:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_SAVING");
                    case M_buttonbarfunc.Share_Exporting:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_EXPORTING");
                    // Upload progress is shown in steps of twenty. Each odd ten-percent value
                    // reuses the image below it, so 10 shows the 0 image, 30 the 20 image, 90 the
                    // 80 image, and Done shows the 100 image.
                    case M_buttonbarfunc.Share_Upload0:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_0");
                    case M_buttonbarfunc.Share_Upload10:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_0");
                    case M_buttonbarfunc.Share_Upload20:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_20");
                    case M_buttonbarfunc.Share_Upload30:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_20");
                    case M_buttonbarfunc.Share_Upload40:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_40");
                    case M_buttonbarfunc.Share_Upload50:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_40");
                    case M_buttonbarfunc.Share_Upload60:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_60");
                    case M_buttonbarfunc.Share_Upload70:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_60");
                    case M_buttonbarfunc.Share_Upload80:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_80");
                    case M_buttonbarfunc.Share_Upload90:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_80");
                    case M_buttonbarfunc.Share_Upload100:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_100");
                    case M_buttonbarfunc.Share_UploadDone:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_100");
                    // A failed upload shows the same image as 0 percent.
                    case M_buttonbarfunc.Share_UploadFailed:
                        return BIS.GetImageFromNameIfAvailable("#AC_SHARE_UPLOAD_0");

                    // The calculation command and the manual-feature edit value share one image.
                    case M_buttonbarfunc.cmd_Calc:
                    case M_buttonbarfunc.ManualFeature_Edit:
                        return BIS.GetImageFromNameIfAvailable("#M_CALC");
                    case M_buttonbarfunc.Toggle:
                        return BIS.GetImageFromNameIfAvailable("#M_TOGGLE");
                    case M_buttonbarfunc.More:
                        return BIS.GetImageFromNameIfAvailable("#M_MORE");
                    case M_buttonbarfunc.Back:
                        return BIS.GetImageFromNameIfAvailable("#M_BACK");
                    // NodeOFF has its own image. The NodeOFF_Skd value further down shows the
                    // cancel image instead.
                    case M_buttonbarfunc.NodeOFF:
                        return BIS.GetImageFromNameIfAvailable("#SL_NODEOFF");
                    // Every Node1 variant listed here shows the same node image. The _Sp2, _J_Skd
                    // and _S_Skd forms are absent from this list and fall to the cancel group
                    // below.
                    case M_buttonbarfunc.Node1:
                    case M_buttonbarfunc.Node1_FO:
                    case M_buttonbarfunc.Node1_Snap:
                    case M_buttonbarfunc.Node1_Spl:
                    case M_buttonbarfunc.Node1_DRSV:
                    case M_buttonbarfunc.Node1_GPSV:
                    case M_buttonbarfunc.Node1_J:
                    case M_buttonbarfunc.Node1_S:
                        return BIS.GetImageFromNameIfAvailable("#SP_NODE1");
                    // The same grouping applies to the Node2 variants. Node2_JLink is included
                    // here, while Node2_J_Skd is in the cancel group.
                    case M_buttonbarfunc.Node2:
                    case M_buttonbarfunc.Node2_FO:
                    case M_buttonbarfunc.Node2_Spl:
                    case M_buttonbarfunc.Node2_DRSV:
                    case M_buttonbarfunc.Node2_GPSV:
                    case M_buttonbarfunc.Node2_JLink:
                    case M_buttonbarfunc.Node2_S:
                        return BIS.GetImageFromNameIfAvailable("#SP_NODE2");
                    // Two Node3 values share an image, and NodeId_Node3 further down uses it too.
                    case M_buttonbarfunc.Node3:
                    case M_buttonbarfunc.Node3_GFX:
                        return BIS.GetImageFromNameIfAvailable("#SP_NODE3");
                    case M_buttonbarfunc.ERASE_Inv:
                        return BIS.GetImageFromNameIfAvailable("#CN_ERASE");

                    // Confirm-style values from many modes share the OK image. Further OK groups
                    // appear below, so one image name serves a large number of functions.
                    case M_buttonbarfunc.ENT_Y:
                    case M_buttonbarfunc.BI_SelectEnter:
                    case M_buttonbarfunc.CO_CHAINMao:
                    case M_buttonbarfunc.PO_SelectEnter:
                    case M_buttonbarfunc.DE_CDSel:
                    case M_buttonbarfunc.TempDM:
                    case M_buttonbarfunc.CollectMode:
                    case M_buttonbarfunc.Roam_Select:
                        return BIS.GetImageFromNameIfAvailable("#M_OK");

                    // Text-area and symbol editing each have their own move, resize and rotate
                    // images under separate name prefixes.
                    case M_buttonbarfunc.TextArea_Move:
                        return BIS.GetImageFromNameIfAvailable("#TA_MOVE");
                    case M_buttonbarfunc.TextArea_Resize:
                        return BIS.GetImageFromNameIfAvailable("#TA_RESIZE");
                    case M_buttonbarfunc.TextArea_Rotate:
                        return BIS.GetImageFromNameIfAvailable("#TA_ROTATE");
                    case M_buttonbarfunc.TextArea_Edit:
                        return BIS.GetImageFromNameIfAvailable("#TA_EDIT");
                    case M_buttonbarfunc.Symbol_Move:
                        return BIS.GetImageFromNameIfAvailable("#SA_MOVE");
                    case M_buttonbarfunc.Symbol_Height:
                        return BIS.GetImageFromNameIfAvailable("#SA_HEIGHT");
                    case M_buttonbarfunc.Symbol_Width:
                        return BIS.GetImageFromNameIfAvailable("#SA_WIDTH");
                    case M_buttonbarfunc.Symbol_Resize:
                        return BIS.GetImageFromNameIfAvailable("#SA_RESIZE");
                    case M_buttonbarfunc.Symbol_Rotate:
                        return BIS.GetImageFromNameIfAvailable("#SA_ROTATE");

                    // The vertical value and its pick variant share one image.
                    case M_buttonbarfunc.PO_Horz:
                        return BIS.GetImageFromNameIfAvailable("#PO_HORZ");
                    case M_buttonbarfunc.PO_Vert:
                    case M_buttonbarfunc.PO_Vert_Pick:
                        return BIS.GetImageFromNameIfAvailable("#PO_VERT");
                    case M_buttonbarfunc.PO_Dist:
                        return BIS.GetImageFromNameIfAvailable("#PO_DIST");

                    // Each of the two distance values has its own image.
                    case M_buttonbarfunc.Bilat_Distance1:
                        return BIS.GetImageFromNameIfAvailable("#BI_DIST1");
                    case M_buttonbarfunc.Bilat_Distance2:
                        return BIS.GetImageFromNameIfAvailable("#BI_DIST2");

                    // The CO and SO chain and offset values map to separate images by prefix.
                    case M_buttonbarfunc.CO_Chain:
                        return BIS.GetImageFromNameIfAvailable("#CO_CHAIN");
                    case M_buttonbarfunc.SO_Chain:
                        return BIS.GetImageFromNameIfAvailable("#SO_CHAIN");
                    case M_buttonbarfunc.CO_Offset:
                        return BIS.GetImageFromNameIfAvailable("#CO_OFFSET");
                    case M_buttonbarfunc.SO_Offset:
                        return BIS.GetImageFromNameIfAvailable("#SO_OFFSET");

                    // DispEdit_EN shares its image with the stake-out snap mode. The remaining
                    // display-edit values each have their own image.
                    case M_buttonbarfunc.DispEdit_EN:
                    case M_buttonbarfunc.StakeOutMode_Snap:
                        return BIS.GetImageFromNameIfAvailable("#DE_ENL");
                    case M_buttonbarfunc.DispEdit_DMS:
                        return BIS.GetImageFromNameIfAvailable("#DE_DMS");
                    case M_buttonbarfunc.DispEdit_Deg:
                        return BIS.GetImageFromNameIfAvailable("#DE_DECIMAL");
                    case M_buttonbarfunc.DispEdit_WGS84:
                        return BIS.GetImageFromNameIfAvailable("#DE_TO_WGS84");
                    case M_buttonbarfunc.DispEdit_Plane:
                        return BIS.GetImageFromNameIfAvailable("#DE_TO_LOCAL");
                    case M_buttonbarfunc.DispEdit_PlaneDms:
                        return BIS.GetImageFromNameIfAvailable("#DE_LOCAL_DMS");
                    case M_buttonbarfunc.DispEdit_PlaneDeg:
                        return BIS.GetImageFromNameIfAvailable("#DE_LOCAL_DECIMAL");
                    // Gives a blank picture, as opposed to the null returned by the default case.
                    // Shared with NodeId_Blank.
                    case M_buttonbarfunc.Blank:
                        return BIS.GetImageFromNameIfAvailable("#M_BLANK");

                    // The numbered manual-feature values each map to their own construction image.
                    // The _Alt variants reuse the image of their base number.
                    case M_buttonbarfunc.ManualFeature_Para:
                        return BIS.GetImageFromNameIfAvailable("#CN_PARALLEL");
                    case M_buttonbarfunc.ManualFeature_Para1:
                    case M_buttonbarfunc.ManualFeature_Para1_Alt:
                        return BIS.GetImageFromNameIfAvailable("#CN_PARALLELOFFSET");
                    case M_buttonbarfunc.ManualFeature_Para2:
                    case M_buttonbarfunc.ManualFeature_Para2_Alt:
                        return BIS.GetImageFromNameIfAvailable("#CN_PARALLELTHRO");
                    case M_buttonbarfunc.ManualFeature_Para3:
                        return BIS.GetImageFromNameIfAvailable("#CN_PARALLELPERP");
                    case M_buttonbarfunc.ManualFeature_Para4:
                        return BIS.GetImageFromNameIfAvailable("#CN_PARALLELPERPOFF");
                    case M_buttonbarfunc.ManualFeature_Para5:
                        return BIS.GetImageFromNameIfAvailable("#CN_PARALLELPERPTHRO");
                    case M_buttonbarfunc.ManualFeature_Para6:
                        return BIS.GetImageFromNameIfAvailable("#CN_PARALLELPERPMID");
                    case M_buttonbarfunc.ManualFeature_Para7:
                        return BIS.GetImageFromNameIfAvailable("#CN_ANGLED");
                    case M_buttonbarfunc.ManualFeature_Para8:
                    case M_buttonbarfunc.ManualFeature_Para8_Alt:
                        return BIS.GetImageFromNameIfAvailable("#CN_ANGLEDOFFSET");
                    case M_buttonbarfunc.ManualFeature_Para9:
                    case M_buttonbarfunc.ManualFeature_Para9_Alt:
                        return BIS.GetImageFromNameIfAvailable("#CN_ANGLEDANGLE");
                    case M_buttonbarfunc.ManualFeature_Para10:
                        return BIS.GetImageFromNameIfAvailable("#CN_ANGLEDTHROUGH");
                    case M_buttonbarfunc.ManualFeature_Para11:
                        return BIS.GetImageFromNameIfAvailable("#CN_ANGLEDMIDDLE");
                    case M_buttonbarfunc.ManualFeature_Para12:
                        return BIS.GetImageFromNameIfAvailable("#CN_BEARING");
                    case M_buttonbarfunc.ManualFeature_Para13:
                        return BIS.GetImageFromNameIfAvailable("#CN_BEARINGANGLE");

                    // Label and split-area values are resolved by name with the other SA_ images.
                    case M_buttonbarfunc.TextArea_Label:
                        return BIS.GetImageFromNameIfAvailable("#SA_LABELAREA");
                    case M_buttonbarfunc.TextFreeHand_Label:
                        return BIS.GetImageFromNameIfAvailable("#SA_LABELLINE");
                    case M_buttonbarfunc.PolygonArea_SplitArea:
                        return BIS.GetImageFromNameIfAvailable("#SA_SPLITAREA");

                    //circle calculation
                    case M_buttonbarfunc.cmd_Circle_rad3pt_a1:
                        // The two 3-point radius steps a1 and a2 share one image. The d step and
                        // the centre-point step each have their own.
                        return BIS.GetImageFromNameIfAvailable("#CN_CIRCLE1");
                    case M_buttonbarfunc.cmd_Circle_rad3pt_a2:
                        return BIS.GetImageFromNameIfAvailable("#CN_CIRCLE1");
                    case M_buttonbarfunc.cmd_Circle_rad3pt_d:
                        return BIS.GetImageFromNameIfAvailable("#CN_CIRCLE2");
                    case M_buttonbarfunc.cmd_Circle_center_pt:
                        return BIS.GetImageFromNameIfAvailable("#CN_CIRCLE3");
                    case M_buttonbarfunc.cmd_Circle_radctr_all:
                        return BIS.GetImageFromNameIfAvailable("#CN_CIRCLERAD");

                    // A second group of finish and execute values that show the OK image.
                    case M_buttonbarfunc.ManualFeature_Para16:
                    case M_buttonbarfunc.ManualFeature_Para17:
                    case M_buttonbarfunc.CircularCurve_Execute:
                    case M_buttonbarfunc.ManualSearch_NodeFeature:
                    case M_buttonbarfunc.StakeOut_ReverseShow:
                    case M_buttonbarfunc.ElementEdit_Finish:
                    case M_buttonbarfunc.ElementEdit_FinishP:
                        return BIS.GetImageFromNameIfAvailable("#M_OK");

                    // Many cancel, skip and none values share the cancel image. This case spells
                    // the name "#M_Cancel", while other cases use "#M_CANCEL". Both are passed
                    // unchanged to GetImageFromNameIfAvailable.
                    case M_buttonbarfunc.BI_JustDistCancel:
                    case M_buttonbarfunc.ENT_N:
                    case M_buttonbarfunc.Backskip:
                    case M_buttonbarfunc.Done:
                    case M_buttonbarfunc.CN_Snap_Skd:
                    case M_buttonbarfunc.NodeOFF_Skd:
                    case M_buttonbarfunc.Select_Alrinor:
                    case M_buttonbarfunc.All_Part:
                    case M_buttonbarfunc.EndFig_Skd:
                    case M_buttonbarfunc.Node1_J_Skd:
                    case M_buttonbarfunc.Node2_J_Skd:
                    case M_buttonbarfunc.Node1_Sp2:
                    case M_buttonbarfunc.Node2_Sp2:
                    case M_buttonbarfunc.Node1_S_Skd:
                    case M_buttonbarfunc.Node2_S_Skd:
                    case M_buttonbarfunc.None:
                        return BIS.GetImageFromNameIfAvailable("#M_Cancel");

                    // Each base-connection check value has its own image.
                    case M_buttonbarfunc.ConnectBase_CheckCMR:
                        return BIS.GetImageFromNameIfAvailable("#BSS_CMR");
                    case M_buttonbarfunc.ConnectBase_CheckCMRP:
                        return BIS.GetImageFromNameIfAvailable("#BSS_CMRP");
                    case M_buttonbarfunc.ConnectBase_CheckIP:
                        return BIS.GetImageFromNameIfAvailable("#BSS_RTCM");
                    case M_buttonbarfunc.ConnectBase_CheckAlrinor:
                        return BIS.GetImageFromNameIfAvailable("#BSS_ALRINOR");

                    // Pole side and in/out settings each have their own image. STS_L is also used
                    // by BoundaryOpening_SwapEnabled.
                    case M_buttonbarfunc.Setting_LeftPole:
                        return BIS.GetImageFromNameIfAvailable("#STS_L");
                    case M_buttonbarfunc.Setting_RightPole:
                        return BIS.GetImageFromNameIfAvailable("#STS_R");
                    case M_buttonbarfunc.Setting_IN:
                        return BIS.GetImageFromNameIfAvailable("#STS_IN");
                    case M_buttonbarfunc.Setting_OUT:
                        return BIS.GetImageFromNameIfAvailable("#STS_OUT");
                    // Single-letter commands map to SO_ images. cmd_E_or_Element uses its own
                    // image rather than sharing cmd_E's.
                    case M_buttonbarfunc.cmd_N:
                        return BIS.GetImageFromNameIfAvailable("#SO_N");
                    case M_buttonbarfunc.cmd_S:
                        return BIS.GetImageFromNameIfAvailable("#SO_S");
                    case M_buttonbarfunc.cmd_E:
                        return BIS.GetImageFromNameIfAvailable("#SO_E");
                    case M_buttonbarfunc.cmd_W:
                        return BIS.GetImageFromNameIfAvailable("#SO_W");
                    case M_buttonbarfunc.cmd_F:
                        return BIS.GetImageFromNameIfAvailable("#SO_F");
                    case M_buttonbarfunc.cmd_C:
                        return BIS.GetImageFromNameIfAvailable("#SO_C");
                    case M_buttonbarfunc.cmd_E_or_Element:
                        return BIS.GetImageFromNameIfAvailable("#SO_X");
                    case M_buttonbarfunc.cmd_D:
                        return BIS.GetImageFromNameIfAvailable("#SO_D");
                    case M_buttonbarfunc.cmd_A:
                        return BIS.GetImageFromNameIfAvailable("#SO_A");
                    // The command values and their element-capture counterparts share images in
                    // pairs: node, line, point and DTM.
                    case M_buttonbarfunc.cmd_Node:
                    case M_buttonbarfunc.elementCapture_DrawnNode:
                        return BIS.GetImageFromNameIfAvailable("#SO_NODE");
                    // Going to the top and going to the bottom show the same image, which
                    // Chain_GotoStart also uses.
                    case M_buttonbarfunc.cmd_GotoTop:
                    case M_buttonbarfunc.cmd_GotoBottom:
                        return BIS.GetImageFromNameIfAvailable("#SO_SOF");
                    case M_buttonbarfunc.cmd_SWPN:
                        return BIS.GetImageFromNameIfAvailable("#SO_WPN");
                    case M_buttonbarfunc.cmd_Line:
                    case M_buttonbarfunc.elementCapture_DrawnLine:
                        return BIS.GetImageFromNameIfAvailable("#SO_LINE");
                    case M_buttonbarfunc.cmd_PV:
                    case M_buttonbarfunc.elementCapture_DrawnPV:
                        return BIS.GetImageFromNameIfAvailable("#SC_POINTVER");
                    case M_buttonbarfunc.cmd_DTM:
                    case M_buttonbarfunc.elementCapture_DTM:
                        return BIS.GetImageFromNameIfAvailable("#SO_DTM");
                    // Shows the OK image, like the other confirm groups.
                    case M_buttonbarfunc.cmd_Available:
                        return BIS.GetImageFromNameIfAvailable("#M_OK");

                    // Each delete value maps to its own DL_ image.
                    case M_buttonbarfunc.Delete_Node:
                        return BIS.GetImageFromNameIfAvailable("#DL_NODE");
                    case M_buttonbarfunc.Delete_RNode:
                        return BIS.GetImageFromNameIfAvailable("#DL_RNODE");
                    case M_buttonbarfunc.Delete_FNode:
                        return BIS.GetImageFromNameIfAvailable("#DL_FNODE");
                    case M_buttonbarfunc.Delete_GFX:
                        return BIS.GetImageFromNameIfAvailable("#DL_GFX");
                    case M_buttonbarfunc.Delete_RGFX:
                        return BIS.GetImageFromNameIfAvailable("#DL_RGFX");
                    case M_buttonbarfunc.Delete_FGFX:
                        return BIS.GetImageFromNameIfAvailable("#DL_FGFX");
                    case M_buttonbarfunc.Delete_GIS:
                        return BIS.GetImageFromNameIfAvailable("#DL_GIS");

                    // The construction result states show the same R_ images that the traverse
                    // states below reuse for bad, good and uncalculated.
                    case M_buttonbarfunc.ConstructSF_Heigen:
                        return BIS.GetImageFromNameIfAvailable("#R_HV");
                    case M_buttonbarfunc.ConstructSF_HeigenD:
                        return BIS.GetImageFromNameIfAvailable("#R_HVD");
                    case M_buttonbarfunc.ConstructSF_NG:
                        return BIS.GetImageFromNameIfAvailable("#R_BAD");
                    case M_buttonbarfunc.ConstructSF_OK:
                        return BIS.GetImageFromNameIfAvailable("#R_GOOD");
                    case M_buttonbarfunc.ConstructSF_Uncalc:
                        return BIS.GetImageFromNameIfAvailable("#R_UNCALC");
                    case M_buttonbarfunc.ConstructSF_EraseLast:
                        return BIS.GetImageFromNameIfAvailable("#R_SNAP");

                    // Traverse_Start and Traverse_End have their own images, and the other
                    // traverse values reuse existing ones.
                    case M_buttonbarfunc.Traverse_Start:
                        return BIS.GetImageFromNameIfAvailable("#TV_START");
                    case M_buttonbarfunc.Traverse_End:
                        return BIS.GetImageFromNameIfAvailable("#TV_END");
                    case M_buttonbarfunc.Traverse_Settings:
                        return BIS.GetImageFromNameIfAvailable("#M_SETTINGS");
                    case M_buttonbarfunc.Traverse_Bad:
                        return BIS.GetImageFromNameIfAvailable("#R_BAD");
                    case M_buttonbarfunc.Traverse_Good:
                        return BIS.GetImageFromNameIfAvailable("#R_GOOD");
                    case M_buttonbarfunc.Traverse_Uncalc:
                        return BIS.GetImageFromNameIfAvailable("#R_UNCALC");

                    // The two swap states reuse images from other groups, one of the pole settings
                    // and the uncalculated result.
                    case M_buttonbarfunc.BoundaryOpening_SwapEnabled:
                        return BIS.GetImageFromNameIfAvailable("#STS_L");
                    case M_buttonbarfunc.BoundaryOpening_SwapDisabled:
                        return BIS.GetImageFromNameIfAvailable("#R_UNCALC");

                    // Graphic-info, manual-search and node-id buttons share the snap, edit, info
                    // and OK images across groups.
                    case M_buttonbarfunc.GfxInfo_Snap:
                        return BIS.GetImageFromNameIfAvailable("#M_SNAP");
                    case M_buttonbarfunc.GfxInfo_Edit:
                        return BIS.GetImageFromNameIfAvailable("#ID_EDIT");
                    case M_buttonbarfunc.GfxInfo_Info:
                        return BIS.GetImageFromNameIfAvailable("#M_INFO");
                    case M_buttonbarfunc.GfxInfo_Cancel:
                        return BIS.GetImageFromNameIfAvailable("#M_CANCEL");

                    // The chain add-distance value shares its image with WorkSpace_AddDist.
                    case M_buttonbarfunc.Chain_GotoStart:
                        return BIS.GetImageFromNameIfAvailable("#SO_SOF");
                    case M_buttonbarfunc.Chain_AddDistance:
                        return BIS.GetImageFromNameIfAvailable("#WK_ADD_DIST");

                    // Pick has its own image here. The rest of the manual-search values reuse the
                    // edit, info and OK images.
                    case M_buttonbarfunc.ManualSearch_Pick:
                        return BIS.GetImageFromNameIfAvailable("#ID_PICK");
                    case M_buttonbarfunc.ManualSearch_Edit:
                        return BIS.GetImageFromNameIfAvailable("#ID_EDIT");
                    case M_buttonbarfunc.ManualSearch_Info:
                        return BIS.GetImageFromNameIfAvailable("#M_INFO");
                    case M_buttonbarfunc.ManualSearch_Finish:
                        return BIS.GetImageFromNameIfAvailable("#M_OK");

                    // The node-id values reuse the images of the main Node1, Node2 and Node3
                    // groups and of Blank, info, OK and snap.
                    case M_buttonbarfunc.NodeId_Node1:
                        return BIS.GetImageFromNameIfAvailable("#SP_NODE1");
                    case M_buttonbarfunc.NodeId_Node2:
                        return BIS.GetImageFromNameIfAvailable("#SP_NODE2");
                    case M_buttonbarfunc.NodeId_Node3:
                        return BIS.GetImageFromNameIfAvailable("#SP_NODE3");
                    case M_buttonbarfunc.NodeId_Blank:
                        return BIS.GetImageFromNameIfAvailable("#M_BLANK");
                    case M_buttonbarfunc.NodeId_Info:
                        return BIS.GetImageFromNameIfAvailable("#M_INFO");
                    case M_buttonbarfunc.NodeId_Finish:
                        return BIS.GetImageFromNameIfAvailable("#M_OK");
                    case M_buttonbarfunc.NodeId_Snap:
                        return BIS.GetImageFromNameIfAvailable("#M_SNAP");

                    // The two distance values have their own images. The perpendicular-start value
                    // falls back to OK.
                    case M_buttonbarfunc.GfxInfo_NodeDistance:
                        return BIS.GetImageFromNameIfAvailable("#ID_DISTNODE");
                    case M_buttonbarfunc.GfxInfo_GfxDistance:
                        return BIS.GetImageFromNameIfAvailable("#ID_DISTGFX");
                    case M_buttonbarfunc.GfxInfo_Angle:
                        return BIS.GetImageFromNameIfAvailable("#ID_ANG1");
                    case M_buttonbarfunc.GfxInfo_AnglePerpStart:
                        return BIS.GetImageFromNameIfAvailable("#M_OK");

                    // Shares its image with KEYIN.
                    case M_buttonbarfunc.KeyIn_CP:
                        return BIS.GetImageFromNameIfAvailable("#M_ENTERDATA");

                    // Line and label variants of the polyline steps share images in pairs for
                    // start, continue, finish, OK and cancel.
                    case M_buttonbarfunc.PolyLine_Start:
                    case M_buttonbarfunc.PolyLine_LabelStart:
                        return BIS.GetImageFromNameIfAvailable("#PLO_START");
                    case M_buttonbarfunc.PolyLine_Continue:
                    case M_buttonbarfunc.PolyLine_LabelContinue:
                        return BIS.GetImageFromNameIfAvailable("#PLO_CONT");
                    case M_buttonbarfunc.PolyLine_Finish:
                    case M_buttonbarfunc.PolyLine_LabelFinish:
                        return BIS.GetImageFromNameIfAvailable("#PLO_END");
                    // Solid and dotted point values use the horizontal and vertical images.
                    case M_buttonbarfunc.PolyLine_SolidPoint:
                        return BIS.GetImageFromNameIfAvailable("#PLO_HORZ");
                    case M_buttonbarfunc.PolyLine_DotteredPoint:
                        return BIS.GetImageFromNameIfAvailable("#PLO_VERT");
                    case M_buttonbarfunc.PolyLine_LineOk:
                    case M_buttonbarfunc.PolyLine_LabelOk:
                        return BIS.GetImageFromNameIfAvailable("#M_OK");
                    case M_buttonbarfunc.PolyLine_LineCancel:
                    case M_buttonbarfunc.PolyLine_LabelCancel:
                        return BIS.GetImageFromNameIfAvailable("#M_CANCEL");
                    // The jump values and the return value each have their own image.
                    case M_buttonbarfunc.PolyLine_JumpIn:
                        return BIS.GetImageFromNameIfAvailable("#PLO_JUMPLINK");
                    case M_buttonbarfunc.PolyLine_JumpMinus:
                        return BIS.GetImageFromNameIfAvailable("#PLO_JUMPMINUS");
                    case M_buttonbarfunc.PolyLine_JumpPlus:
                        return BIS.GetImageFromNameIfAvailable("#PLO_JUMPPLUS");
                    case M_buttonbarfunc.PolyLine_Return:
                        return BIS.GetImageFromNameIfAvailable("#GB_BACK");

                    // Workspace editing has its own end and close images, and reuses the
                    // add-distance and cancel images.
                    case M_buttonbarfunc.WorkSpace_AddDist:
                        return BIS.GetImageFromNameIfAvailable("#WK_ADD_DIST");
                    case M_buttonbarfunc.WorkSpace_End:
                        return BIS.GetImageFromNameIfAvailable("#WK_END");
                    case M_buttonbarfunc.WorkSpace_Close:
                        return BIS.GetImageFromNameIfAvailable("#WK_CLOSE");
                    case M_buttonbarfunc.WorkSpace_Cancel:
                        return BIS.GetImageFromNameIfAvailable("#M_CANCEL");

                    // Basic-edit values map to CB_ images, except cancel, finish and erase, which
                    // reuse shared images.
                    case M_buttonbarfunc.CollectBasicEdit_FGFX:
                        return BIS.GetImageFromNameIfAvailable("#CB_FGFX");
                    case M_buttonbarfunc.CollectBasicEdit_GFX:
                        return BIS.GetImageFromNameIfAvailable("#CB_GFX");
                    case M_buttonbarfunc.CollectBasicEdit_RGFX:
                        return BIS.GetImageFromNameIfAvailable("#CB_RGFX");
                    case M_buttonbarfunc.CollectBasicEdit_Cancel:
                        return BIS.GetImageFromNameIfAvailable("#M_CANCEL");
                    case M_buttonbarfunc.CollectBasicEdit_Finish:
                        return BIS.GetImageFromNameIfAvailable("#M_OK");
                    case M_buttonbarfunc.CollectBasicEdit_EraseLast:
                        return BIS.GetImageFromNameIfAvailable("#CN_ERASE");

                    // Any function value without a case gets null, the same result as an unset
                    // BIS. A newly added enum value shows no picture until it is given a case
                    // here.
                    default:
                        return null;
                } // switch
            } // if BIS != null
            else
                return null;
        }
        #endregion
    }
}
