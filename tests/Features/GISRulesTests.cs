/*
 * Checks the rules behind coding and GIS work, with each fact building its own objects and shared
 * state restored afterwards. The code bank test parses the fixture codes into pages, then rebuilds
 * the bank from its own script to prove the script round-trips. The field tests run the fixture
 * schema through GISmain for compulsory, visible, control-type, default and row-adding rules. The
 * generated-value test measures a 30-40-50 triangle drawn first as an area and then as a line. The
 * dBASE test writes files to the temp folder and always deletes them, and the laser test swaps
 * global.inst2 and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using penmapcore.net;
using Xunit;

namespace Tests.Features
{
    /// <summary>
    /// The rules the coding and GIS jobs rest on: the code bank's script, the kinds of fields and
    /// their checks, generated values and the dBASE lists.
    /// </summary>
    public class GISRulesTests
    {
        [Fact]
        public void CodeBankScriptRoundTripsWithTheFavouritesPageFirstAndSharedWithItsCodes()
        {
            escodedefbank bank = new escodedefbank(new List<string>(FeatureFixture.Codes));
            Assert.Equal(new List<string> { escodeGlobals.favourites, "Roads" }, bank.GetPageNames(true));
            // Assert.Same shows that favourites holds the very definition object from the Roads
            // page rather than a copy, so a change to one is seen in both.
            Assert.Same(bank.GetList("Roads").List.First(d => d.Name == "TREE#*~2"), bank.GetList(escodeGlobals.favourites).List[0]);
            Assert.Equal(2.5, bank.GetCode("TREE#*~2").CircleRadius);
            Assert.Equal(4, bank.getmaxnumber());
            // The script made from a parse of the bank's own script must match it exactly, so
            // GetScript and the string constructor must agree on format.
            Assert.Equal(bank.GetScript(), new escodedefbank(bank.GetScript()).GetScript());

            escodedefbank made = new escodedefbank();
            made.AddCode(new escodedef("WALL#*~1", "Walls", "", escodefeature.line, escodetype.poly, "", "", false), "Build");
            made.GetList(escodeGlobals.favourites).Add(made.GetCode("WALL#*~1"));
            // Favourites is Bank[0] even though the first code was added to the "Build" page.
            Assert.Equal(escodeGlobals.favourites, made.Bank[0].Name);
            // RemoveCode also takes the code off the favourites page, which is why Bank[0] is
            // empty afterwards.
            Assert.True(made.RemoveCode("WALL#*~1"));
            Assert.Empty(made.Bank[0].List);
        }

        [Fact]
        public void FieldKindsCompulsoryChecksDefaultsAndCalculations()
        {
            GISmain gis = new GISmain();
            gis.dataSet = FeatureFixture.Schema();
            DataTable trees = gis.GetDataTable("Trees");
            Assert.True(gis.GIS_field_compulsory(trees.Columns["Species"]));
            Assert.False(gis.GIS_field_compulsory(trees.Columns["Girth"]));
            Assert.False(gis.GIS_field_visible(trees.Columns["PM_GFX"]));
            Assert.True(gis.GIS_field_visible(trees.Columns["Note"]));

            // a field's data type is the control that stores it; attachments and radio groups by their Type
            Assert.Equal(GIScontroltype.CheckBox, gis.GIS_whichtype(trees.Columns["Protected"]));
            Assert.Equal(GIScontroltype.DoubleValueBox, gis.GIS_whichtype(trees.Columns["Girth"]));
            Assert.Equal(GIScontroltype.DateTimePicker, gis.GIS_whichtype(trees.Columns["Surveyed"]));
            Assert.Equal(GIScontroltype.ShowHideOption, gis.GIS_whichtype(trees.Columns["Health"]));
            Assert.Equal(GIScontroltype.photo, gis.GIS_whichtype(trees.Columns["Photo"]));
            Assert.Equal(GIScontroltype.danstring, gis.GIS_whichtype(trees.Columns["Note"]));
            // calculations and generated values get the calculate button and the generated field
            Assert.Equal(GIScontroltype.PECALC_DECLENGTHUNIT, gis.GIS_whichtype("multiply"));
            Assert.Equal(GIScontroltype.PECALC_DECLENGTHUNIT, gis.GIS_whichtype("Area Rectangle"));
            Assert.Equal(GIScontroltype.PECHANGEBY_AREA, gis.GIS_whichtype("PECHANGEBY_AREA"));

            trees.Columns["Note"].ExtendedProperties["DEFAULT"] = "LAST";
            // With DEFAULT set to "LAST" and no rows yet, the default is the empty string.
            Assert.Equal("", gis.GIS_getdefaultvalue(trees.Columns["Note"], trees, 12));
            DataRow r = trees.NewRow();
            r["Note"] = "gate";
            // The new row gets index 0 and PM_ID "1", with graphics 4 and 7 linked to it.
            Assert.Equal(0, gis.WRAP_GIS_AddRow(trees, r, new List<int> { 4, 7 }));
            // Once a row holding "gate" has been added, "LAST" returns that row's value.
            Assert.Equal("gate", gis.GIS_getdefaultvalue(trees.Columns["Note"], trees, 12));
            Assert.Equal("1", r["PM_ID"]);
            // Graphic 7 belongs to exactly one record, whose gfxindices are the list the row was
            // added with, while graphic 47 belongs to none.
            GISmain.tablepick found = gis.REA_GIS_find_matching(7).Single();
            Assert.Equal(new List<int> { 4, 7 }, found.gfxindices);
            Assert.Empty(gis.REA_GIS_find_matching(47));
        }

        [Fact]
        public void GeneratedValuesMeasureTheRecordsGraphics()
        {
            intaface iface = new intaface(null);
            // The nodes (0,0), (30,0) and (30,40) form a right triangle with legs 30 and 40 and
            // hypotenuse 50. The test expects later nodes at a+1 and a+2.
            int a = iface.st.WRAP.NODE_Add(new coord(0, 0, 0), false);
            iface.st.WRAP.NODE_Add(new coord(30, 0, 0), false);
            iface.st.WRAP.NODE_Add(new coord(30, 40, 0), false);
            graphics area = new graphics();
            area.id = graphic.area;
            area.nodes.AddRange(new int[] { a, a + 1, a + 2 });
            graphics line = new graphics();
            line.id = graphic.line;
            line.nodes.AddRange(new int[] { a, a + 1, a + 2 });
            int ai = iface.st.WRAP.GFX_Add(area);
            int li = iface.st.WRAP.GFX_Add(line);

            DataRow row = null;
            List<PenmapGeneratedField> generated = null;
            InVeKoS inv = new InVeKoS(iface);
            inv.UpdatePenmapGeneratedValue(new List<int> { ai }, null, ref row, ref generated);
            Func<string, string> value = n => generated.Single(g => g.ColumnName == n).Value;
            // Read as an area the triangle gives 0.5*30*40 = 600, and its closed perimeter is
            // 30+40+50 = 120.
            Assert.Equal("600", value("PECHANGEBY_AREA"));
            Assert.Equal("120", value("PECHANGEBY_LENGTH"));
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), value("PECHANGEBY_CREATEDON"));
            // The same row and generated list are passed by ref and filled again for the line
            // graphic.
            inv.UpdatePenmapGeneratedValue(new List<int> { li }, null, ref row, ref generated);
            // An open line has no area, and its length runs only 30+40 = 70 over its 3 nodes.
            Assert.Equal("0", value("PECHANGEBY_AREA"));
            Assert.Equal("70", value("PECHANGEBY_LENGTH"));
            Assert.Equal("3", value("PECHANGEBY_COUNT"));
        }

        [Fact]
        public void DbfReaderSkipsDeletedRecordsAndTypesItsFields()
        {
            string file = Path.Combine(Path.GetTempPath(), "a16owners.dbf");
            // The fixture writes three owners, and the reader must return only Council and
            // Private, so "Gone" is the one treated as deleted.
            FeatureFixture.WriteDbf(file, new string[] { "Council", "Gone", "Private" }, 1);
            try
            {
                DataSet ds = new DataSet();
                DataTable t = new DBFreader(ds, file, "owners").ReadRawDBFfile();
                // The reader adds its table to the given DataSet under the given name.
                Assert.Same(t, ds.Tables["owners"]);
                Assert.Equal("OWNER", t.Columns[0].ColumnName);
                Assert.Equal(new object[] { "Council", "Private" }, t.Rows.Cast<DataRow>().Select(x => x[0]).ToArray());

                // The same path is reused, so the finally block removes the typed file as well.
                File.WriteAllBytes(file, TypedDbf());
                DataTable typed = new DBFreader(new DataSet(), file, "typed").ReadRawDBFfile();
                Assert.Equal(typeof(double), typed.Columns["AREA"].DataType);
                Assert.Equal(12.5, typed.Rows[0]["AREA"]);
                Assert.Equal(true, typed.Rows[0]["OK"]);
                Assert.Equal(new DateTime(2024, 3, 9), typed.Rows[0]["SEEN"]);
                // The blank second record reads back as DBNull, not zero.
                Assert.Equal(DBNull.Value, typed.Rows[1]["AREA"]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// dBASE III: AREA N(6,2), OK L(1), SEEN D(8); two records, the second blank.
        /// </summary>
        static byte[] TypedDbf()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((byte)3);
            w.Write(new byte[] { 124, 3, 9 });
            w.Write(2);
            // The header length is a 32-byte file header, three 32-byte field descriptors and one
            // terminator byte: 32+96+1 = 129.
            w.Write((short)(32 + 3 * 32 + 1));
            // The record length is one deletion-flag byte plus the field widths 6, 1 and 8, giving
            // 16.
            w.Write((short)(1 + 6 + 1 + 8));
            // Pads the file header to 32 bytes: 1+3+4+2+2 = 12 bytes so far, plus 20.
            w.Write(new byte[20]);
            foreach (var f in new[] { Tuple.Create("AREA", 'N', 6, 2), Tuple.Create("OK", 'L', 1, 0), Tuple.Create("SEEN", 'D', 8, 0) })
            {
                byte[] fd = new byte[32];
                Encoding.ASCII.GetBytes(f.Item1).CopyTo(fd, 0);
                // In each descriptor the name starts at byte 0, the type sits at byte 11, the
                // width at byte 16 and the decimals at byte 17.
                fd[11] = (byte)f.Item2;
                fd[16] = (byte)f.Item3;
                fd[17] = (byte)f.Item4;
                w.Write(fd);
            }
            // 0x0D ends the field descriptors.
            w.Write((byte)0x0D);
            // The leading space marks the record as not deleted, followed by " 12.50" in 6
            // characters, "T" for OK and SEEN as yyyyMMdd, 16 bytes in all.
            w.Write(Encoding.ASCII.GetBytes("  12.50T20240309"));
            w.Write(Encoding.ASCII.GetBytes("                "));
            // 0x1A marks the end of the file.
            w.Write((byte)0x1A);
            return ms.ToArray();
        }

        [Fact]
        public void LaserToolWithoutAReadingGivesTheEditorBackWithNoValueAndTheSensorsReadingOtherwise()
        {
            using (System.Windows.Forms.Form f = new System.Windows.Forms.Form())
            {
                intaface iface = new intaface(f);
                // global.inst2 is static and shared, so it is saved here and restored in the
                // finally block.
                instrum old = global.inst2;
                List<GISsensorEventArgs> got = new List<GISsensorEventArgs>();
                iface.GISsensorEvent += (s, e) => got.Add(e);
                buttgisinfo info = new buttgisinfo(null, null, 3, GIScontroltype.diameterbutton);
                try
                {
                    // no second instrument, then one on a port that is not there
                    global.inst2 = null;
                    // With no second instrument, the width tool raises an event carrying no button
                    // info.
                    iface.addGISwidthtool(true, info);
                    global.inst2 = primitives.getrangefinderinst(primitives.GetInstrumentKey("Laser rangefinder"));
                    global.inst2.settings.port = "/nonexistent/rf";
                    // A rangefinder on a port that does not exist likewise raises an event without
                    // button info.
                    iface.addGISsepDisttool(true, info);
                    // the main sensor's reading is the value itself
                    iface.sensor = Sensor.Create(iface, SensorModel.SIMULATOR);
                    // The simulator sensor's reading becomes the value, and the event carries the
                    // caller's button info.
                    iface.addGISheighttool(false, info);
                }
                finally
                {
                    global.inst2 = old;
                }
                // Exactly three events arrive, in the order the tools were called.
                Assert.Equal(3, got.Count);
                Assert.Null(got[0].displaytextbuttoninfo);
                Assert.Null(got[1].displaytextbuttoninfo);
                Assert.Same(info, got[2].displaytextbuttoninfo);
                Assert.InRange(got[2].val, 1.7, 2.3);
            }
        }
    }
}
