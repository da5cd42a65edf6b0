/*
 * Drives the main window's GNSS tools through its picker event handlers, with the rig's receiver
 * switched on after UseStandIn. Each dialog a handler opens is answered by a callback registered
 * on the rig before the call, because the handler shows the dialog modally and does not return
 * until it closes. Private fields and click handlers are reached through Reflect. Results that
 * arrive from the receiver asynchronously are polled with GnssRig.Wait under timeouts. The last
 * test calls the static status and smoothness mappings directly.
 */
using System;
using System.Windows.Forms;
using galnevex;
using GalsaNor;
using penmapcore.net;
using Xunit;

namespace Tests.Gnss
{
    /// <summary>
    /// The GNSS tools through the main window's pickers against the stand-in receiver: base
    /// station, tilt calibration, RTX init, the transformation choice.
    /// </summary>
    public class GnssToolsTests
    {
        [Fact]
        public void BaseStationStartsAtThePositionKeyedIn()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                // UseStandIn comes before TurnOnGPS so that the GPS is started on the receiver the
                // rig supplies.
                rig.UseStandIn();
                rig.TurnOnGPS();
                // The answer is registered before Call at the picker event, because the base setup
                // dialog opens inside that call.
                rig.AnswerNamed("form_BaseSetup", f =>
                {
                    TextBox[] boxes = Reflect.Field<TextBox[]>(f, "boxes");
                    Assert.StartsWith("52.2050", boxes[0].Text);   // offered: the present position
                    // Latitude 52.1, longitude 0.2 and height 40.5 are the values checked later on
                    // the current node's WGS84 record.
                    boxes[0].Text = "52.1";
                    boxes[1].Text = "0.2";
                    boxes[2].Text = "40.5";
                    f.DialogResult = DialogResult.OK;
                });
                rig.Call("InstSetupPicker_Event", null, new InstSetupPicker_EventArgs(InstSetupfunc.gnssbasesetup));
                // GGA quality 7 (manual input): fixed at the position given, so the RTK panel's solution reads fixed
                Assert.True(GnssRig.Wait(() => rig.Core.gpsunit.outqual == gpsquality.RTKFix, 6000), rig.Core.gpsunit.outqual + " " + string.Join("|", rig.Left));
                rig.Window.PresentRTKplot();
                Label solution = Reflect.Field<Label>(Reflect.Field<RTKplot>(rig.Window, "rtkplot"), "LL_FixTypeValue");
                // The expected text is the translated quality name followed by " 3D". The wait
                // gives the RTK panel up to 3 s to refresh.
                Assert.True(GnssRig.Wait(() => solution.Text == AATools.GetTrText("_gpsqual_11") + " 3D", 3000), solution.Text);
                // The null check is part of the predicate because the current node may not exist
                // yet when the wait begins. The 1e-9 tolerance compares the keyed latitude exactly
                // in practice.
                Assert.True(GnssRig.Wait(() => rig.Core.gpsunit.CurrentNode != null && Math.Abs(rig.Core.gpsunit.CurrentNode.grec.wgs84.lat - 52.1) < 1e-9, 3000));
                Assert.Equal(40.5, rig.Core.gpsunit.CurrentNode.grec.wgs84.alt, 3);
            }
        }

        [Fact]
        public void TiltSensorIsCalibratedFromTheGnssPicker()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                rig.TurnOnGPS();
                string before = null, after = null, mag = null;
                // This dialog is matched by its type rather than by its name. The texts are
                // captured inside the callback and asserted only after the picker call returns.
                rig.Answer<Form_TrmR10_TiltCalibration>(f =>
                {
                    Control tilt = Reflect.Field<Control>(f, "label_calibstatus1");
                    // The Wait result is ignored here. Whether the status reached the expected
                    // text is checked afterwards through the captured before value.
                    GnssRig.Wait(() => tilt.Text == AATools.GetTrText("$_calib_missing"), 4000);
                    before = tilt.Text;
                    Reflect.Call(f, "but_TiltSensorCalibration_Click", f, EventArgs.Empty);
                    // The first wait covers the calibration run. The status label is then given
                    // another 3 s to read OK.
                    GnssRig.Wait(() => Reflect.Field<PictureBox>(f, "pictureBox1").Visible, 6000);
                    GnssRig.Wait(() => tilt.Text == AATools.GetTrText("$_calib_ok"), 3000);
                    after = tilt.Text;
                    mag = Reflect.Field<Control>(f, "label_calibstatus2").Text;
                    f.DialogResult = DialogResult.OK;
                });
                rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.calibration));
                Assert.Empty(rig.Left);
                Assert.Equal(AATools.GetTrText("$_calib_missing"), before);
                Assert.Equal(AATools.GetTrText("$_calib_ok"), after);
                // The second status label still reads missing after the tilt calibration, so only
                // the first status changes.
                Assert.Equal(AATools.GetTrText("$_calib_missing"), mag);
            }
        }

        [Fact]
        public void RtxInitFromAGnssPointIsRefusedWithoutSubscription()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                rig.TurnOnGPS();
                // Collection mode 0 and a 5 m green limit let one press of the GPS button store a
                // point.
                global.gpscoll_mode = 0;
                global.gpsmaxrms_green = 5.0;
                GnssRig.Wait(() => Reflect.Field<int>(rig.Window, "satcount") == 9, 4000);
                rig.Window.ReactGPSButton(null);
                // The test waits until exactly one GPS point is stored, so that the point manager
                // has a node to offer.
                Assert.True(GnssRig.Wait(() => rig.Core.GPSpointsStored == 1, 3000));
                bool picked = false;
                rig.AnswerNamed("Form_PointManager", f =>
                {
                    picked = true;
                    // Setting the public nodeidx field to the first point node, then pressing OK,
                    // picks that point as the user would.
                    f.GetType().GetField("nodeidx").SetValue(f, rig.Core.st.PointNodes()[0]);
                    Reflect.Call(f, "buttonOK_Click", f, EventArgs.Empty);
                });
                string told = "";
                rig.AnswerNamed("form_messx", f =>
                {
                    // The texts of all the message's controls are joined with '|' so that Contains
                    // can search them as a single string.
                    foreach (Control c in f.Controls) told += c.Text + "|";
                    f.Close();
                });
                rig.Call("GNSSPicker_Event", null, new GNSSPicker_EventArgs(GNSSfunc.rtxinit));
                // Pumping for 500 ms gives the message dialog time to appear and be answered
                // before the assertions run.
                rig.Pump(500);
                Assert.True(picked);
                Assert.Contains("not subscribed", told);
            }
        }

        [Fact]
        public void RtcmTransformationChosenMakesTheGpsButtonAskWhileNoneHasCome()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                rig.TurnOnGPS();
                // Choice 0 selects the first option offered. That option turns the RTCM online
                // transformation on in both the survey settings and the GPS unit.
                rig.AnswerNamed("form_messx", f => { f.GetType().GetField("choice").SetValue(f, 0); f.Close(); });
                rig.Call("InstSetupPicker_Event", null, new InstSetupPicker_EventArgs(InstSetupfunc.transformation));
                Assert.True(rig.Core.st.UseRTCMOnlineTrafo && rig.Core.gpsunit.RTCMOnlineTransformationEnabled);

                // The GPS button asks; "disable" turns it off everywhere, and the point is stored.
                rig.AnswerNamed("form_messx", f => { f.GetType().GetField("choice").SetValue(f, 0); f.Close(); });
                global.gpscoll_mode = 0;
                global.gpsmaxrms_green = 5.0;
                GnssRig.Wait(() => Reflect.Field<int>(rig.Window, "satcount") == 9, 4000);
                rig.Window.ReactGPSButton(null);
                Assert.True(GnssRig.Wait(() => rig.Core.GPSpointsStored == 1, 3000));
                // Both flags are off after the stored point, which shows that the answer to the
                // GPS button's question disabled the transformation everywhere.
                Assert.False(rig.Core.st.UseRTCMOnlineTrafo || rig.Core.rtcmOnlineTransformation.UseRTCMOnlineTrafo);
            }
        }

        [Fact]
        public void CalibrationStatesAndTiltResponseMapAsTheScreensRead()
        {
            string tilt = "MISSING";
            // CalibrationStatus reads the split sentence fields and keeps the tilt state in the
            // ref string between calls. The MAG sentence at 234 and 236 is the same, yet it gives
            // 104 and then 101, because the TILT,EXPIRED call in between changed tilt.
            Assert.Equal(1, GPS_NMEA.CalibrationStatus("PSTND,CALSTAT,TILT,MISSING".Split(','), ref tilt));
            Assert.Equal(104, GPS_NMEA.CalibrationStatus("PSTND,CALSTAT,MAG,MISSING,MISSING".Split(','), ref tilt));
            Assert.Equal(8, GPS_NMEA.CalibrationStatus("PSTND,CALSTAT,TILT,EXPIRED".Split(','), ref tilt));
            Assert.Equal(101, GPS_NMEA.CalibrationStatus("PSTND,CALSTAT,MAG,MISSING,MISSING".Split(','), ref tilt));
            Assert.Equal(3, GPS_NMEA.CalibrationStatus("PSTND,CALSTAT,TILT,OK".Split(','), ref tilt));
            // With tilt OK, a MAG line of OK,MISSING gives 102 and OK,OK gives 100.
            Assert.Equal(102, GPS_NMEA.CalibrationStatus("PSTND,CALSTAT,MAG,OK,MISSING".Split(','), ref tilt));
            Assert.Equal(100, GPS_NMEA.CalibrationStatus("PSTND,CALSTAT,MAG,OK,OK".Split(','), ref tilt));

            // Smoothness 0 and 10 both map to 0xff, while 5 is passed through unchanged.
            Assert.Equal(0xff, GPS_DeviceParent.MapTrmR10Smoothness(0));
            Assert.Equal(5, GPS_DeviceParent.MapTrmR10Smoothness(5));
            Assert.Equal(0xff, GPS_DeviceParent.MapTrmR10Smoothness(10));
        }
    }
}
