/*
 * Checks the geometry in tsgeometry directly, with no window: orientation, polar reduction,
 * resection and the dual-prism hidden point. Sight produces exact observations from a known
 * station, so the checks can expect the inputs back, and a resection can be tested on readings
 * with a known error added.
 */
using System;
using System.Collections.Generic;
using penmapcore.net;
using Xunit;

namespace Tests.TotalStation
{
    /// <summary>
    /// The rules the total-station jobs rest on: orientation, polar reduction, resection and the
    /// dual-prism hidden point.
    /// </summary>
    public class TSRulesTests
    {
        /// <summary>
        /// Degrees to radians; all the angles in tsgeometry are in radians.
        /// </summary>
        static double rad(double d) { return d * Math.PI / 180.0; }

        /// <summary>What an instrument at station (height ih, circle zero at bearing o) reads on p (prism ph).</summary>
        static totstnnode Sight(coord s, double ih, double o, coord p, double ph)
        {
            // dz runs from the instrument's trunnion axis (station plus ih) to the prism centre
            // (point plus ph), so it is the same height difference that PolarReduce has to undo.
            double de = p.x - s.x, dn = p.y - s.y, dz = (p.z + ph) - (s.z + ih);
            double hd = Math.Sqrt(de * de + dn * dn);
            totstnnode t = new totstnnode();
            // Hz is the bearing measured from north, less the bearing of the circle's zero,
            // normalised.
            t.hz = tsgeometry.Normalise(Math.Atan2(de, dn) - o);
            // v is a zenith angle: 90 degrees for a level sight, smaller when the target is
            // higher.
            t.v = Math.Atan2(hd, dz);
            t.sd = Math.Sqrt(hd * hd + dz * dz);
            return t;
        }

        [Fact]
        public void OrientationIsTheBacksightBearingLessItsCircleReadingWrappedToACircle()
        {
            coord s = new coord(0, 0, 0);
            // The bearing to (10,10) is 45, so 45 - 30 = 15. With a reading of 350 below, 45 - 350
            // = -305, which wraps to 55.
            Assert.Equal(rad(15), tsgeometry.Orientation(s, new coord(10, 10, 0), rad(30)), 9);
            Assert.Equal(rad(55), tsgeometry.Orientation(s, new coord(10, 10, 0), rad(350)), 9);
            Assert.Equal(rad(180), tsgeometry.Bearing(s, new coord(0, -5, 0)), 9);
        }

        [Fact]
        public void PolarReductionGivesThePointWithInstrumentAndPrismHeights()
        {
            coord s = new coord(1000, 2000, 50);
            totstnnode m = new totstnnode();
            m.hz = rad(52.5);                 // bearing 90 with the circle's zero at 37.5
            m.v = Math.Atan2(100, 1.25);      // 1.25 up from the trunnion axis to the prism
            m.sd = Math.Sqrt(100 * 100 + 1.25 * 1.25);
            // Bearing 37.5 + 52.5 = 90 points due east. The horizontal distance sd·sin v is 100,
            // so x = 1100 and y is unchanged.
            coord p = tsgeometry.PolarReduce(s, 1.55, rad(37.5), m, 1.8);
            Assert.Equal(1100, p.x, 6);
            Assert.Equal(2000, p.y, 6);
            Assert.Equal(51.0, p.z, 6);       // 50 + 1.55 + 1.25 - 1.8
        }

        [Fact]
        public void ResectionFromTwoPointsFindsStationOrientationAndLevelAndFromThreeReportsTheMisfit()
        {
            coord s = new coord(500, 800, 12);
            double o = rad(123.4);
            List<coord> known = new List<coord> { new coord(560, 850, 14), new coord(430, 790, 10.5), new coord(520, 700, 11) };
            List<totstnnode> obs = new List<totstnnode>();
            foreach (coord k in known) obs.Add(Sight(s, 1.6, o, k, 2.0));

            resnode r = new resnode();
            // With exact readings, two points give back the station, the orientation, a scale of 1
            // and no residual.
            Assert.True(tsgeometry.Resection(known.GetRange(0, 2), obs.GetRange(0, 2), 1.6, 2.0, r));
            Assert.Equal(500, r.station.x, 6);
            Assert.Equal(800, r.station.y, 6);
            Assert.Equal(12, r.station.z, 6);
            Assert.Equal(o, r.orientation, 9);
            Assert.Equal(1, r.scale, 9);
            Assert.Equal(0, r.residual, 6);

            // A third point measured 0.1 m long along its line: the fit spreads the misfit.
            obs[2].sd += 0.1;
            Assert.True(tsgeometry.Resection(known, obs, 1.6, 2.0, r));
            Assert.InRange(r.residual, 0.01, 0.1);
            Assert.InRange(Math.Abs(r.station.x - 500) + Math.Abs(r.station.y - 800), 0.0001, 0.1);

            // A single point is rejected, and so is the same point given twice.
            Assert.False(tsgeometry.Resection(known.GetRange(0, 1), obs.GetRange(0, 1), 1.6, 2.0, r));
            Assert.False(tsgeometry.Resection(new List<coord> { known[0], known[0] }, new List<totstnnode> { obs[0], obs[0] }, 1.6, 2.0, r));
        }

        [Fact]
        public void HiddenPointLiesOnThePoleBeyondTheLowerPrism()
        {
            coord h = tsgeometry.HiddenPoint(new coord(10, 20, 5), new coord(10.3, 20, 4.6), 1.0);
            Assert.Equal(10.9, h.x, 9);       // the pole leans 0.3 in 0.5: 0.6 per metre, 0.8 down
            Assert.Equal(20, h.y, 9);
            Assert.Equal(3.8, h.z, 9);
            // Coincident prisms give no pole direction, so the result is marked invalid.
            Assert.False(tsgeometry.HiddenPoint(new coord(1, 1, 1), new coord(1, 1, 1), 1).IsValid());
        }
    }
}
