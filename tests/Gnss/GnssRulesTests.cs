/*
 * Checks GNSS rules without a window. NMEA sentences go one at a time into a single NMEAstate, and
 * its fields carry over between Parse calls, so later assertions see what earlier sentences set.
 * The second test checks how stored epochs are averaged and how latitude and longitude convert to
 * UTM grid coordinates. The third follows a position's acceptability as the core's GPS unit is set
 * up, gets a fix, averages and stops. That test changes the global green RMS limit and restores it
 * in finally, so other tests see the value they started with.
 */
using System.Collections.Generic;
using penmapcore.net;
using penmapcore.net.GPSandWAAS.NMEA;
using Xunit;

namespace Tests.Gnss
{
    public class GnssRulesTests
    {
        [Fact]
        public void EachNmeaSentenceUsedIsReadAndABadChecksumIsNot()
        {
            NMEAstate s = new NMEAstate();
            // The expected values come from degrees-and-minutes fields: 5212.300000 N is 52 +
            // 12.3/60 = 52.205, and 00007.140000 W is -(7.14/60) = -0.119. Altitude 47.5 is the
            // 45.000 height plus the 2.5 separation, quality field 4 gives RTKFix, and the
            // correction age gives 1.0.
            Assert.Equal("GGA", s.Parse(NMEAsentence.Make("GPGGA,120000.00,5212.300000,N,00007.140000,W,4,09,0.9,45.000,M,2.5,M,1.0,")));
            Assert.Equal(52.205, s.Latitude, 6);
            Assert.Equal(-0.119, s.Longitude, 6);
            Assert.Equal(47.5, s.Altitude, 3);
            Assert.Equal(gpsquality.RTKFix, s.Quality);
            Assert.Equal(9, s.SatsUsed);
            Assert.Equal(1.0, s.CorrAge);

            Assert.Equal("GSA", s.Parse(NMEAsentence.Make("GPGSA,A,3,1,2,3,,,,,,,,,,1.6,0.9,1.3")));
            // Only the filled satellite slots after the mode and fix fields become UsedPRN, so the
            // blanks are dropped. VDOP is the last field (1.3) and FixDim comes from the 3.
            Assert.Equal(new List<int> { 1, 2, 3 }, s.UsedPRN);
            Assert.Equal(1.3, s.VDOP);
            Assert.Equal(3, s.FixDim);

            Assert.Equal("GSV", s.Parse(NMEAsentence.Make("GPGSV,2,1,05,01,52,041,31,02,19,082,32,03,56,123,33,04,23,164,34")));
            // This is message 1 of 2, so Sats stays empty until message 2 completes the set of 05
            // satellites.
            Assert.Empty(s.Sats);
            Assert.Equal("GSV", s.Parse(NMEAsentence.Make("GPGSV,2,2,05,05,60,205,35")));
            Assert.Equal(5, s.Sats.Count);
            // The used flags come from the GSA list 1, 2, 3 parsed above, so satellite 1 is used
            // and satellite 5 is not.
            Assert.True(s.Sats[0].used && !s.Sats[4].used);
            Assert.Equal(205, s.Sats[4].azimuth);

            Assert.Equal("RMC", s.Parse(NMEAsentence.Make("GPRMC,120001.00,V,,,,,0.0,0.0,141226,,,N")));
            // Status V marks the RMC sentence invalid, even though it parses.
            Assert.False(s.RMCvalid);

            Assert.Equal(2.7, s.RMS2D, 6);   // no GST yet: HDOP 0.9 times 3 m
            Assert.Equal("GST", s.Parse(NMEAsentence.Make("GPGST,120001.00,0.1,0.1,0.1,0.0,0.03,0.04,0.05")));
            // 0.05 agrees with the root sum of squares of the 0.03 and 0.04 error fields:
            // sqrt(0.0009 + 0.0016) = 0.05.
            Assert.Equal(0.05, s.RMS2D, 6);

            Assert.Equal("PSTND", s.Parse(NMEAsentence.Make("PSTND,INFO,StandIn,R1,2.0,42,ANT,0.1")));
            // The serial is read from the field after StandIn and R1, so it is the string "42",
            // not a number.
            Assert.Equal("42", s.Info.Serial);

            // The trailing *00 does not match the sentence, so Parse returns null. Quality 1 in
            // that sentence is never applied, which is why the state still reads RTKFix.
            Assert.Null(s.Parse("$GPGGA,120000.00,5212.3,N,00007.1,W,1,09,0.9,45.0,M,0.0,M,,*00"));
            Assert.Equal(gpsquality.RTKFix, s.Quality);
        }

        [Fact]
        public void AveragedPointIsTheMeanOfItsEpochsAndTheGridIsUtm()
        {
            // Epochs at e = 1, 2, 6 give x means of (1+2+6)/3 = 3, y means of (10+20+60)/3 = 30,
            // and rms2D means of (0.1+0.2+0.6)/3 = 0.3.
            List<gpsrec> recs = new List<gpsrec>();
            foreach (double e in new double[] { 1, 2, 6 })
            {
                gpsrec r = new gpsrec();
                r.newc = new coord(e, 10 * e, 0);
                r.rms2D = e / 10;
                recs.Add(r);
            }
            gpsnode n = GPS_NMEA.Average(recs);
            Assert.Equal(3, n.grec.newc.x, 9);
            Assert.Equal(30, n.grec.newc.y, 9);
            Assert.Equal(0.3, n.grec.rms2D, 9);
            // An empty list yields null rather than a node.
            Assert.Null(GPS_NMEA.Average(new List<gpsrec>()));

            coord c = GnssRig.ToGrid(0, 3, 0);   // on the central meridian of zone 31
            // A point on the central meridian at the equator lands on the 500000 easting and the 0
            // northing.
            Assert.Equal(500000, c.x, 3);
            Assert.Equal(0, c.y, 3);
            Assert.Equal(5761038.2, GnssRig.ToGrid(52, 3, 0).y, 0);   // 0.9996 of the meridian arc to 52°
        }

        [Fact]
        public void PositionIsAcceptedOnlyWithAFixAndWithinTheRmsLimit()
        {
            using (GnssRig rig = new GnssRig(false, false))
            {
                // The core is built with a null argument, and the device is attached through
                // SetGPSdevice on the rig's link.
                intaface core = new intaface(null);
                double green = global.gpsmaxrms_green;
                try
                {
                    core.SetGPSdevice(gpsmanufacturer.GENERIC_NMEA, gpsmodel.GenericNMEA, rig.Link, new comparams(), new BrimetoPrecisionSDKparams(), 0);
                    // Before the GPS unit is started, no position is acceptable.
                    Assert.Equal(PosAcceptability.No, core.ReturnAcceptabilityOfPosition());
                    Assert.True(core.gpsunit.StartGPS());
                    // The assertion waits up to 8 s for the unit to report a valid position.
                    Assert.True(GnssRig.Wait(() => core.gpsunit.HasValidPosition(), 8000));
                    global.gpsmaxrms_green = 1.0;
                    // The same position is BadRMS at a 1.0 m limit and Graphic at 2.0 m, which
                    // places its RMS between 1 and 2 m.
                    Assert.Equal(PosAcceptability.BadRMS, core.ReturnAcceptabilityOfPosition());
                    global.gpsmaxrms_green = 2.0;
                    Assert.Equal(PosAcceptability.Graphic, core.ReturnAcceptabilityOfPosition());
                    core.gpsunit.StartAveraging(CollectionMode.UseColl);
                    // While averaging runs, GpsCollecting is reported instead of the RMS-based
                    // result.
                    Assert.Equal(PosAcceptability.GpsCollecting, core.ReturnAcceptabilityOfPosition());
                    core.gpsunit.StopAveraging("test");
                    Assert.True(core.gpsunit.StopGPS());
                    Assert.Equal(PosAcceptability.No, core.ReturnAcceptabilityOfPosition());
                }
                finally
                {
                    // The unit is stopped only if an assertion failed while it was running, and
                    // the green limit is always put back.
                    if (core.gpsunit.Running) core.gpsunit.StopGPS();
                    global.gpsmaxrms_green = green;
                }
            }
        }
    }
}
