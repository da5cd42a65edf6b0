/*
 * Exercises the core's plain data types with no window or device: the feature code bank and its
 * script form, point number parsing, the numeric ranges of the button functions, and the
 * compensator limits. Each test builds its objects from scratch and checks only returned values,
 * so the tests share no state and can run in any order.
 */
using System.Collections.Generic;
using penmapcore.net;
using Xunit;

namespace Tests.Core
{
    public class CoreTypesTests
    {
        [Fact]
        public void NewFeatureCodeNumberFollowsTheBanksHighestAndIsHiddenFromItsName()
        {
            var bank = new escodedefbank();
            // Two codes carry a number after the #*~ marker, 41 and 7. OLD has no marker, so it
            // shows that an unmarked name is left whole.
            bank.AddCode(new escodedef("KERB#*~41", "L", "", escodefeature.line, escodetype.poly, "", "", false), "Roads");
            bank.AddCode(new escodedef("TREE#*~7", "L", "", escodefeature.point, 1.5, "", true), "Nature");
            bank.AddCode(new escodedef("OLD", "L", "", escodefeature.point, escodetype.point, "", "", false), "Nature");

            // getmaxnumber gives the largest marker number over all pages, 41 rather than 7, and
            // VisibleName drops the #*~ part.
            Assert.Equal(41, bank.getmaxnumber());
            Assert.Equal("KERB", bank.GetCode("KERB#*~41").VisibleName);
            Assert.Equal("OLD", bank.GetCode("OLD").VisibleName);
        }

        [Fact]
        public void FeatureScriptReadsBackAsTheSameBank()
        {
            var bank = new escodedefbank();
            // For this constructor the asserts expect, after the round trip, a symbol as the
            // default graphic and the second size after the symbol name, 1.25, as SymbolWidth.
            var tree = new escodedef("TREE#*~7", "Veg", "Trees", escodefeature.point, "oak", 2.5, 1.25, 0.1, true, "T", true);
            bank.AddCode(tree, "Nature");
            // The same definition is also placed on the favourites page, so it has to survive the
            // script in two places.
            bank.GetList(escodeGlobals.favourites).Add(tree);
            bank.AddCode(new escodedef("NOTE#*~8", "Text", "", escodefeature.point, 0.4, 1.0, true, false, "", false), "Notes");

            // The bank is rebuilt from its own script. Equal scripts before and after show that
            // nothing was lost or added.
            var back = new escodedefbank(bank.GetScript());

            // Favourites come first, then the pages in the order their first code was added.
            Assert.Equal(new List<string> { escodeGlobals.favourites, "Nature", "Notes" }, back.GetPageNames(true));
            Assert.Equal(bank.GetScript(), back.GetScript());
            escodedef t = back.GetList(escodeGlobals.favourites).List[0];
            Assert.Equal(escodetype.symbol, t.DefaultGraphic);
            Assert.Equal(1.25, t.SymbolWidth);
            Assert.True(t.HasGIS && t.AdjustAfterPlace && t.Favourite);
            Assert.False(back.GetCode("NOTE#*~8").HasTextParams);
        }

        [Fact]
        public void PointNumberTextIsNumericOnlyWhenItIsAWholeNumber()
        {
            // Spaces around the digits are ignored, so " 1203 " is the whole number 1203, while
            // "A12" stays text. An empty string holds no value at all.
            var n = new PNholder(" 1203 ");
            Assert.True(n.HasValidValue && !n.IsAlphaNumeric);
            Assert.Equal(1203L, n.NumericID);

            var a = new PNholder("A12");
            Assert.True(a.HasValidValue && a.IsAlphaNumeric);
            Assert.Equal("A12", a.AlphanumID);

            Assert.False(new PNholder("").HasValidValue);
        }

        [Fact]
        public void ButtonFunctionsLieInTheRangesTheMainWindowDispatchesOn()
        {
            // The main window picks its action by the range a value falls in, so these bounds must
            // still hold when members are added or renumbered: 50-99 for TS, 100-149 for MA1,
            // 500-599 for MC4, 600-849 for prepolar, 870-899 for STK2, and 900-999 for the scroll
            // and PM values.
            Assert.Equal(1, (int)M_buttonbarfunc.GPS);
            // GPS is 1, so the default value 0 is not GPS.
            Assert.Equal(0, (int)default(M_buttonbarfunc));
            Assert.InRange((int)M_buttonbarfunc.TS_GENERAL, 50, 99);
            Assert.InRange((int)M_buttonbarfunc.TS_TILTSENSOR, 50, 99);
            Assert.InRange((int)M_buttonbarfunc.MA1_TOPO_SET_UP, (int)M_buttonbarfunc.TS_GENERAL, (int)M_buttonbarfunc.TS_TILTSENSOR);
            Assert.InRange((int)M_buttonbarfunc.MA1_METHOD_WALK, 100, 149);
            Assert.InRange((int)M_buttonbarfunc.MC4_SETTINGS, 500, 599);
            Assert.InRange((int)M_buttonbarfunc.prepolar, 600, 849);
            Assert.InRange((int)M_buttonbarfunc.Share_UploadDone, (int)M_buttonbarfunc.share, (int)M_buttonbarfunc.shareLast);
            Assert.InRange((int)M_buttonbarfunc.totstn_search, (int)M_buttonbarfunc.totstn_connect, (int)M_buttonbarfunc.totstn_goto);
            Assert.InRange((int)M_buttonbarfunc.STK2_NEXT_STAKEOUT_POINT, 870, 899);
            // MMB_SCROLL_FORWARD and more are one value, and so are ZM_DOUBLE and ZOOM_ZOOMIN.
            Assert.Equal(M_buttonbarfunc.MMB_SCROLL_FORWARD, M_buttonbarfunc.more);
            Assert.InRange((int)M_buttonbarfunc.MMB_SCROLL_FORWARD, 900, 999);
            Assert.Equal(T_buttonbarfunc.ZM_DOUBLE, T_buttonbarfunc.ZOOM_ZOOMIN);
            Assert.InRange((int)T_buttonbarfunc.ZM_QUICKDRAW, 10, 24);
            Assert.InRange((int)T_buttonbarfunc.PM, 900, 999);
        }

        [Fact]
        public void CompensatorReadingTellsInvalidFromOutOfRange()
        {
            var c = new CompensatorReading();
            // With a valid limit of 0.05 and a range limit of 0.2, each axis is judged by size.
            // The reading -0.06 passes 0.05, so it is invalid, yet stays within 0.2. The reading
            // 0.21 passes 0.2, so it is out of range.
            c.InitLimits(0.05, 0.2);
            Assert.False(c.OutOfValid(0.04, -0.04));
            Assert.True(c.OutOfValid(0.0, -0.06));
            Assert.False(c.OutOfRange(0.0, -0.06));
            Assert.True(c.OutOfRange(0.21, 0.0));
        }
    }
}
