/*
 * Calls the static geometry of intaface directly, without any window, using numbers small enough
 * to check by hand. Bilateration, polar, chain-offset, square and walk adjustment are each checked
 * against worked values to 6 decimals, including the cases that give no answer.
 */
using System.Collections.Generic;
using penmapcore.net;
using Xunit;

namespace Tests.Methods
{
    /// <summary>
    /// The geometry the measuring methods rest on.
    /// </summary>
    public class MethodRulesTests
    {
        static void Near(double x, double y, coord c)
        {
            Assert.Equal(x, c.x, 6);
            Assert.Equal(y, c.y, 6);
        }

        [Fact]
        public void BilaterationGivesTwoSolutionsLeftFirstOneWhereTheCirclesTouchNoneApart()
        {
            coord a = new coord(0, 0, 10), b = new coord(10, 0, 20);
            // On the base (0,0)→(10,0), along = (36 − 64 + 100)/20 = 3.6 and across = √(36 −
            // 12.96) = 4.8. The left, northern solution comes first. The level 13.6 = 10 +
            // 10·3.6/10 is interpolated along the base.
            List<coord> two = intaface.Bilaterate(a, 6, b, 8);
            Assert.Equal(2, two.Count);
            Near(3.6, 4.8, two[0]);
            Near(3.6, -4.8, two[1]);
            Assert.Equal(13.6, two[0].z, 6);
            // With 4 + 6 = 10 the circles touch, giving one point at (4, 0). 3 + 6 < 10 and 20 − 1
            // > 10 give none, and so do coincident centres.
            Assert.Single(intaface.Bilaterate(a, 4, b, 6));
            Near(4, 0, intaface.Bilaterate(a, 4, b, 6)[0]);
            Assert.Empty(intaface.Bilaterate(a, 3, b, 6));
            Assert.Empty(intaface.Bilaterate(a, 1, b, 20));
            Assert.Empty(intaface.Bilaterate(a, 5, new coord(0, 0, 0), 5));
        }

        [Fact]
        public void PolarBearingsRunClockwiseFromGridNorthAndChainOffsetsRightOfTheLine()
        {
            coord s = new coord(100, 200, 5);
            // Bearing 0 is +y and 90 is +x, and 225 gives −5√2 on both axes.
            Near(100, 210, intaface.Polar(s, 0, 10));
            Near(110, 200, intaface.Polar(s, 90, 10));
            Near(100 - 5 * System.Math.Sqrt(2), 200 - 5 * System.Math.Sqrt(2), intaface.Polar(s, 225, 10));
            coord a = new coord(0, 0, 0), b = new coord(0, 10, 0);
            // On a base heading north, chain 4 with offset 3 gives (3, 4), so a positive offset
            // goes right (east). Square puts −2 at b, on the left, and a zero-length base gives an
            // invalid coord.
            Near(3, 4, intaface.ChainOffset(a, b, 4, 3));
            Near(-2, 10, intaface.Square(a, b, -2));
            Assert.False(intaface.ChainOffset(a, a, 1, 1).IsValid());
        }

        [Fact]
        public void WalkAdjustmentEndsOnTheStartKeepingRightAnglesOrByTheCompassRule()
        {
            coord a = new coord(0, 0, 0), b = new coord(10, 0, 0);
            // From b the legs run 5 across, 9.96 along and 5.02 across, ending at (0.04, 0.02)
            // instead of on a.
            List<coord> walked = new List<coord> { new coord(10, -5, 0), new coord(0.04, -5, 0), new coord(0.04, 0.02, 0) };
            List<coord> square = intaface.WalkAdjust(a, b, walked, true);
            Near(0, 0, square[2]);
            // right angles kept: the legs run along and across a-b only
            Near(10, -5 - 0.02 * 5 / 10.02, square[0]);
            Assert.Equal(square[1].y, square[0].y, 9);
            Assert.Equal(0, square[1].x, 9);
            List<coord> compass = intaface.WalkAdjust(a, b, walked, false);
            Near(0, 0, compass[2]);
            // The compass rule shares the whole misclose (0.04, 0.02) by distance walked, 19.98 m
            // in all, so the first point moves by 5/19.98 of it.
            double total = 5 + 9.96 + 5.02;
            Near(10 - 0.04 * 5 / total, -5 - 0.02 * 5 / total, compass[0]);
        }
    }
}
