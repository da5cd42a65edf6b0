/*
 * Checks the stake object directly, on a core with no window. It covers Offsets for a point and
 * for a line picked by map taps, TakeGPSnode against the stake-out and verification limits, and
 * SurfaceHeight from nearby nodes. Nodes sit at round coordinates, so the expected offsets,
 * bearings, errors and heights follow by plain arithmetic. The globals a test changes are put back
 * in finally.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using penmapcore.net;
using Xunit;

namespace Tests.Stakeout
{
    /// <summary>
    /// The rules stake-out rests on: the signs of its offsets, the checks against the limits, the
    /// surface's level, and the walk closure's adjustment.
    /// </summary>
    public class StakeoutRulesTests
    {
        /// <summary>
        /// Builds a bare core from a null form and makes its stake object with
        /// EnsureStakeobject(true), the call the GNSS jobs use.
        /// </summary>
        static intaface Core()
        {
            intaface core = new intaface((Form)null);
            core.EnsureStakeobject(true);
            return core;
        }

        [Fact]
        public void OffsetsAreTheMoveStillToMakeAndAlongALineRightIsPositive()
        {
            intaface core = Core();
            core.st.Addfreenode(new coord(100, 200, 10), false);
            core.st.Addfreenode(new coord(0, 0, 0), false);
            core.st.Addfreenode(new coord(10, 0, 1), false);
            penmapcore.net.Stakeout so = core.StakeObject;
            // Node 0 is the target; Offsets(current) gives the move from the current position to
            // it.
            so.StartWithIndex(0, false);

            // From 97,204,10.5 to 100,200,10: xoff is 3 east, yoff is -4 (south) and zoff is -0.5.
            // dist is sqrt(9+16) = 5, and az is atan2(3, -4) = 143.13 degrees, measured from north
            // through east.
            StakeoutEventArgs e = so.Offsets(new coord(97, 204, 10.5));
            Assert.Equal(3, e.xoff, 9);
            Assert.Equal(-4, e.yoff, 9);
            Assert.Equal(-0.5, e.zoff, 9);      // cut
            Assert.True(e.go_east);
            Assert.False(e.go_north || e.go_up);
            Assert.Equal(5, e.dist, 9);
            Assert.Equal(143.13, e.az, 2);

            // Line 1 -> 2 (east): chainage from its start, offset right (south) positive; the
            // banner that asked for its points is down once both are tapped.
            bool banner = false;
            core.TopMessageEvent += (s, a) => banner = a.a_bool;
            so.StartLineDefine();
            // MapTap works in pixels of global.t, so a fixed 200 by 200 view at scale 10 is
            // swapped in for the taps; the shared view is put back in finally.
            transform view = global.t;
            global.t = new transform();
            global.t.width = global.t.height = 200;
            global.t.scale.scalefactor = 10;
            try
            {
                foreach (int ni in new[] { 1, 2 })
                {
                    System.Drawing.Point p = global.t.UserToPixelXY(core.st.coordAtIndex(ni).x, core.st.coordAtIndex(ni).y);
                    Assert.True(so.MapTap(p.X, p.Y));
                }
            }
            finally
            {
                global.t = view;
            }
            Assert.False(banner);
            // At 4,-2 the point is at chainage 4, 2 m right of the line. The line's level there is
            // 4 × (1 - 0)/10 = 0.4, above the point's 0.
            e = so.Offsets(new coord(4, -2, 0));
            Assert.Equal(4, e.xoff, 9);
            Assert.Equal(2, e.yoff, 9);
            Assert.Equal(0.4, e.zoff, 9);       // the line's level at chainage 4: fill
            Assert.Equal(0, e.az, 9);           // back to the line: north
            // At -1,3 the point is at chainage -1, before the line's start, and 3 m to its left,
            // so yoff is -3 and the way back is south, az 180.
            e = so.Offsets(new coord(-1, 3, 0));
            Assert.Equal(-1, e.xoff, 9);
            Assert.Equal(-3, e.yoff, 9);
            Assert.Equal(180, e.az, 9);
        }

        [Fact]
        public void APointFoundIsCheckedAgainstTheStakeoutOrTheVerificationLimits()
        {
            intaface core = Core();
            core.st.Addfreenode(new coord(100, 200, 10), false);
            List<StakeoutAcceptEventArgs> seen = new List<StakeoutAcceptEventArgs>();
            core.StakeoutAccept_Event += (s, a) => seen.Add(a);
            // Both limits are static globals, saved here and restored in finally.
            double h = global.stakeout_Hlimit, vh = global.verify_Hlimit;
            try
            {
                global.stakeout_Hlimit = 0.05;
                global.verify_Hlimit = 0.02;
                gpsnode n = new gpsnode();
                // The point is 3 cm east of and 1 cm above the target 100,200,10: within 0.05 for
                // stake-out, beyond 0.02 for verification.
                n.grec.newc = new coord(100.03, 200, 10.01);
                // No target: the point is not stake-out's.
                Assert.False(core.StakeObject.TakeGPSnode(n));
                core.StakeObject.StartWithIndex(0, false);
                Assert.True(core.StakeObject.TakeGPSnode(n));
                // VerifyMode is set before the restart, so the next take is checked against
                // verify_Hlimit and the stage becomes Verify.
                core.StakeObject.VerifyMode = true;
                core.StakeObject.StartWithIndex(0, false);
                Assert.True(core.StakeObject.TakeGPSnode(n));

                // seen[0] is the stake-out check, with h_err 0.03 ≤ 0.05; seen[1] is the
                // verification check, which fails because 0.03 > 0.02.
                Assert.True(seen[0].h_ok && seen[0].v_ok && seen[0].accept);
                Assert.Equal(0.03, seen[0].h_err, 9);
                Assert.Equal(0.01, seen[0].v_err, 9);
                Assert.Equal(stakeoutoptype.XY, seen[0].OpType);
                Assert.False(seen[1].h_ok || seen[1].accept);
                Assert.Equal(stakeoutoptype.SeverityVerification, seen[1].OpType);
                Assert.Equal(StakeOutStage.Verify, core.StakeObject.Stakestage);
            }
            finally
            {
                global.stakeout_Hlimit = h;
                global.verify_Hlimit = vh;
            }
        }

        [Fact]
        public void TheSurfaceIsThePlaneOfTheThreeNearestPointsLeavingStakedPointsOut()
        {
            intaface core = Core();
            core.st.Addfreenode(new coord(0, 0, 10), false);
            core.st.Addfreenode(new coord(10, 0, 11), false);
            core.st.Addfreenode(new coord(0, 10, 12), false);
            core.st.Addfreenode(new coord(100, 100, 50), false);
            // This node is nearest to 2,3 but is marked StakeMethod, so it must not be one of the
            // three points used.
            int staked = core.st.AddNode(new coord(2, 2, 99), null);
            core.st.WRAP.NODE_Data(staked).method = intaface.StakeMethod;
            // The three free nodes span z = 10 + 0.1x + 0.2y, so at 2,3 the height is 10 + 0.2 +
            // 0.6 = 10.8. The node at 100,100 is farther than all three.
            Assert.Equal(10 + 0.1 * 2 + 0.2 * 3, core.StakeObject.SurfaceHeight(new coord(2, 3, 0)), 9);
        }
    }
}
