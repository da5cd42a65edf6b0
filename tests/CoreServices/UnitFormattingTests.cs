/*
 * Checks how primitives formats distances and angles, including rounding that carries into the
 * next unit. For example, 3.999 in feet_inchAr shows as 4' 0" and 10.99999 in dms shows as
 * 11°00'00". It also checks that 90 in MGON gives 100.0000 and that NaN makes DisplayAngle return
 * false.
 */
using penmapcore.net;
using Xunit;

namespace Tests.CoreServices
{
    public class UnitFormattingTests
    {
        [Fact]
        public void DistancesAndAnglesCarryIntoTheNextUnit()
        {
            string text;
            primitives.DisplayDistance(12.3456, out text, distunittype.metric);
            Assert.Equal("12.346", text);
            primitives.DisplayDistance(3.999, out text, distunittype.feet_inchAr);
            Assert.Equal("4' 0\"", text);
            primitives.DisplayDistance(-1.5, out text, distunittype.feet_inchAr);
            Assert.Equal("-1' 6\"", text);

            string angle = "";
            Assert.True(primitives.DisplayAngle(10.99999, ref angle, angleunittype.dms));
            Assert.Equal("11°00'00\"", angle);
            Assert.True(primitives.DisplayAngle(90, ref angle, angleunittype.MGON));
            Assert.Equal("100.0000", angle);
            Assert.False(primitives.DisplayAngle(double.NaN, ref angle, angleunittype.dd));
        }
    }
}
