using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using galnevex;
using GalsaNor;
using penmapcore.net;
using Xunit;

namespace Tests.Gnss
{
    /// <summary>
    /// The GNSS jobs through the main window and the core against the stand-in receiver and
    /// caster (stubs/GnssReceiver, stubs/NtripCaster).
    /// </summary>
    public class GnssJobsTests
    {
        [Fact]
        public void ReceiverChosenInItsFormIsTestedAndSaved()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                InstrumentInfos info = null;
                rig.Core.GeneralSignalPlus_Event += delegate (object s, GeneralSignalPlusEventArgs e)
                {
                    if (e.Signal == GeneralSignalPlus.CalibrationOpenTable) info = (InstrumentInfos)e.data;
                };
                rig.Answer<Form_TableView>(f => f.DialogResult = DialogResult.OK);
                // A first start has no receiver stored: the form says so first.
                rig.AnswerMessageBox();
                rig.Answer<Form_GNSS_Receiver>(f =>
                {
                    f.localmake = gpsmanufacturer.GENERIC_NMEA;
                    f.localmodel = gpsmodel.GenericNMEA;
                    f.theportname = rig.Link;
                    GnssRig.Call(f, "but_test_Click", f, EventArgs.Empty);
                    GnssRig.Call(f, "but_ok_Click", f, EventArgs.Empty);
                });
                // The GPS button with no receiver yet opens the receiver form.
                rig.Call("TurnOnGPS", false);
                Assert.Empty(rig.Left);

                Assert.NotNull(info);
                Assert.Equal("StandIn", info.SubItems[info.Items.IndexOf("Manufacturer")]);
                Assert.Equal("STANDIN_ANT", info.SubItems[info.Items.IndexOf("Type")]);
                Assert.Equal(rig.Link, global.gps7_portname);
                Assert.IsType<GPS_NMEA>(rig.Core.gpsunit);
                Assert.False(rig.Core.gpsunit.Running);

                rig.TurnOnGPS();
                Assert.True(rig.Core.gpsunit.Running);
                Assert.Equal(gpsquality.autonomous, rig.Core.gpsunit.outqual);
            }
        }

        [Fact]
        public void SkyPositionAndRtkPlotsShowTheReceiversFix()
        {
            using (GnssRig rig = new GnssRig(true, false))
            {
                rig.UseStandIn();
                rig.TurnOnGPS();
                Assert.True(rig.Core.gpsunit.HasValidPosition(), rig.Core.gpsunit.GetType().Name + " " + rig.Core.gpsunit.Running + " " + rig.Core.gpsunit.outqual + " " + ((GPS_NMEA)rig.Core.gpsunit).PortName + " " + System.IO.File.Exists(rig.Link));
                rig.Window.PresentSkyplot();
                rig.Window.PresentPosplot();
                rig.Window.PresentRTKplot();
                SkyPlot sky = GnssRig.Field<SkyPlot>(rig.Window, "skyplot");
                PosPlot pos = GnssRig.Field<PosPlot>(rig.Window, "posplot");
                RTKplot rtk = GnssRig.Field<RTKplot>(rig.Window, "rtkplot");
                Label pdop = GnssRig.Field<Label>(sky, "label_pdop");
                Label v2d = GnssRig.Field<Label>(pos, "label_V2d");
                Assert.True(GnssRig.Wait(() => pdop.Text.Contains("1.6") && v2d.Text.StartsWith("1.5"), 6000), pdop.Text + " / " + v2d.Text);
                Assert.Equal(11, sky.sats.Count);
                Assert.StartsWith("1.5", GnssRig.Field<Label>(rtk, "LL_2dValue").Text);
            }
        }
    }
}
