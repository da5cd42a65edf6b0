/*
 * Builds a small survey in a core's store, turns it into exchange items with exchange.FromStore,
 * writes them through each export and reads them back. The exports are DXF, UNV, CSV, shapefiles,
 * a text template, a report and the survey file. SameGeometry is the shared check: it treats the
 * written items as expected and brings each closed ring read back to the same winding and first
 * vertex before comparing coordinates to three decimals. Each test writes to a fresh temporary
 * path named by a GUID and deletes it in a finally block, so runs never see each other's files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaNor;
using penmapcore.net;
using Xunit;

namespace Tests.Editing
{
    public class ExchangeTests
    {
        /// <summary>
        /// A survey of two coded points, a line of three vertices and a square area (anticlockwise).
        /// </summary>
        internal static store MakeSurvey(intaface iface)
        {
            store st = iface.st;
            // The store belongs to the core, so it is emptied first and holds only these four
            // features, which the count of 4 in the first test relies on.
            st.Clear(false, false);
            st.AddNamedNode(new coord(500100.125, 5200200.25, 101.5), "P1", "TREE", "GNSS", true);
            // P2 has an empty code; the CSV and template tests expect it back as an empty field.
            st.AddNamedNode(new coord(500110.5, 5200190.75, 99.25), "P2", "", "TS", true);
            st.AddGraphicOfCoords(graphic.line, new List<coord> { new coord(500000, 5200000, 100), new coord(500050, 5200010, 101), new coord(500080, 5200060, 102.5) }, "ROAD", "GNSS");
            // A 40 by 40 square listed anticlockwise, so its signed area is positive and its area
            // is 1600, the value the shapefile's AREA field must show.
            st.AddGraphicOfCoords(graphic.area, new List<coord> { new coord(500200, 5200200, 90), new coord(500240, 5200200, 91), new coord(500240, 5200240, 92), new coord(500200, 5200240, 93) }, "FIELD", "GNSS");
            return st;
        }

        internal static intaface NewCore()
        {
            // Each test gets its own core on a new form that is never shown, so stores are not
            // shared between tests.
            return new intaface(new Form());
        }

        /// <summary>
        /// Compares the expected items a with the items b read back, in the same order. names is
        /// off for formats that don't keep names, and z is off where heights aren't kept. A point's
        /// layer is never compared, only a line's or an area's.
        /// </summary>
        static void SameGeometry(List<exchangeitem> a, List<exchangeitem> b, bool names, bool z)
        {
            Assert.Equal(a.Count, b.Count);
            for (int i = 0; i < a.Count; i++)
            {
                Assert.Equal(a[i].point, b[i].point);
                Assert.Equal(a[i].closed, b[i].closed);
                if (names) Assert.Equal(a[i].name, b[i].name);
                if (!a[i].point) Assert.Equal(a[i].layer, b[i].layer);
                List<coord> bc = new List<coord>(b[i].coords);
                // a ring may come back walked the other way round, from another first vertex
                if (a[i].closed && Math.Sign(exchange.SignedArea2(a[i].coords)) != Math.Sign(exchange.SignedArea2(bc))) bc.Reverse();
                // Rotates the ring by moving its first vertex to the end until it starts where the
                // expected ring starts; a ring read back as B,C,D,A against A,B,C,D takes three
                // moves.
                if (a[i].closed) while (bc[0].x != a[i].coords[0].x || bc[0].y != a[i].coords[0].y) { bc.Add(bc[0]); bc.RemoveAt(0); }
                // Counts are checked after normalising, since reversing and rotating keep the
                // count.
                Assert.Equal(a[i].coords.Count, bc.Count);
                for (int k = 0; k < bc.Count; k++)
                {
                    // The third argument asks for equality to three decimal places, so rounding at
                    // the millimetre level in a format still passes.
                    Assert.Equal(a[i].coords[k].x, bc[k].x, 3);
                    Assert.Equal(a[i].coords[k].y, bc[k].y, 3);
                    if (z) Assert.Equal(a[i].coords[k].z, bc[k].z, 3);
                }
            }
        }

        [Fact]
        public void EachExportReadBackGivesTheSameGeometry()
        {
            intaface iface = NewCore();
            store st = MakeSurvey(iface);
            List<exchangeitem> items = exchange.FromStore(st);
            Assert.Equal(4, items.Count);
            string dir = Path.Combine(Path.GetTempPath(), "pmx" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                exchange.WriteDXF(dir + "/s.dxf", items, 0.5);
                // The DXF is read twice: once for the geometry and once for the first point's
                // code.
                SameGeometry(items, exchange.ReadDXF(dir + "/s.dxf"), true, true);
                Assert.Equal("TREE", exchange.ReadDXF(dir + "/s.dxf")[0].code);

                exchange.WriteUNV(dir + "/s.unv", items);
                // UNV is compared without names.
                SameGeometry(items, exchange.ReadUNV(dir + "/s.unv"), false, true);

                exchange.WriteCSV(dir + "/s.csv", items);
                List<exchangeitem> csv = exchange.ReadCSV(dir + "/s.csv");
                // The CSV holds only the points, so only the first two items are compared.
                SameGeometry(items.GetRange(0, 2), csv, true, true);
                Assert.Equal("TREE", csv[0].code);

                List<string> shps = exchange.WriteShapes(dir, "s", items);
                // One file per kind: points, line and area, in the order the items come back. This
                // is why shps[2] is the area's file.
                Assert.Equal(3, shps.Count);
                List<exchangeitem> back = new List<exchangeitem>();
                foreach (string f in shps) back.AddRange(exchange.ReadShape(f));
                SameGeometry(items, back, true, true);
                // outer rings of a shapefile run clockwise; the main file's length is in 16-bit words
                Assert.True(exchange.SignedArea2(back[3].coords) < 0);
                byte[] shp = File.ReadAllBytes(shps[2]);
                Assert.Equal(shp.Length, 2 * ((shp[24] << 24) | (shp[25] << 16) | (shp[26] << 8) | shp[27]));
                // Bytes 32 to 35 hold the shape type, little-endian; 15 is PolygonZ in the
                // shapefile standard, so the area keeps its heights.
                Assert.Equal(15, BitConverter.ToInt32(shp, 32));
                // The area's DBF record carries its area to three decimals: 40 by 40 gives
                // 1600.000.
                Assert.Equal("1600.000", exchange.ReadDBF(Path.ChangeExtension(shps[2], ".dbf"))[0]["AREA"]);

                // what an import reads becomes the survey's own again
                exchange.ToStore(st, exchange.ReadDXF(dir + "/s.dxf"), "DXF");
                // The store was not cleared, so the two imported points join the two already
                // there: 2 + 2 = 4.
                Assert.Equal(4, st.PointNodes().Count);
                // Graphics 0 and 1 are the survey's line and area, and 2 and 3 the imported ones,
                // so index 3 is the imported area.
                Assert.Equal(graphic.area, st.WRAP.GFX_GetData(3).id);
                Assert.Equal("FIELD", st.WRAP.GFX_GetData(3).layer.name);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PointsOfAPointCodeGoIntoTheCsvAndTemplateExportsWithTheirCode()
        {
            intaface iface = NewCore();
            store st = MakeSurvey(iface);
            // Adds a third point at (10, 20, 3) through a point code instead of AddNamedNode;
            // every export below must still give it the code OAK.
            new escode(iface, new escodedef("OAK#*~9", "Trees", "", escodefeature.point, escodetype.point, "", "", false), 1).AddNode(new coord(10, 20, 3));
            string dir = Path.Combine(Path.GetTempPath(), "pmx" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                exchange.WriteCSV(dir + "/s.csv", exchange.FromStore(st));
                List<exchangeitem> csv = exchange.ReadCSV(dir + "/s.csv");
                // Codes come in point order, and P2's empty code stays an empty string.
                Assert.Equal(new List<string> { "TREE", "", "OAK" }, csv.ConvertAll(it => it.code));
                Assert.Equal(20, csv[2].coords[0].y, 3);
                FormExp_Text.ExpTemplate t = new FormExp_Text.ExpTemplate();
                t.Fields = new List<string> { "Code", "East" };
                exchange.WriteTemplate(dir + "/s.txt", st, t);
                // A header of the field names, then one row per point with East to three decimals;
                // P2's empty code leaves its row starting with a comma.
                Assert.Equal(new string[] { "Code,East", "TREE,500100.125", ",500110.500", "OAK,10.000" }, File.ReadAllLines(dir + "/s.txt"));
                List<string> report = exchange.Report(st, "s");
                Assert.Equal("Points: 3", report[3]);
                // The part before the first tab is skipped; what follows starts with a tab, the
                // code and East.
                Assert.StartsWith("\tOAK\t10.000", report[7].Substring(report[7].IndexOf('\t')));
                // saved and read again, the point keeps its code
                surveyfile.Write(st, dir + "/s.pdn");
                store back = new store(iface);
                // Read returns true when the file was read into the new store on the same core.
                Assert.True(surveyfile.Read(back, dir + "/s.pdn"));
                // The third point, after P1 and P2.
                Assert.Equal("OAK", exchange.FromStore(back).FindAll(it => it.point)[2].code);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ACodeWithASemicolonComesBackFromTheCsvExport()
        {
            intaface iface = NewCore();
            store st = MakeSurvey(iface);
            // A code holding a semicolon must come back whole from the CSV, and the y checked
            // below shows that the columns after it did not shift.
            st.AddNamedNode(new coord(10, 20, 3), "P3", "WALL;N", "GNSS", true);
            string path = Path.Combine(Path.GetTempPath(), "pmx" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                exchange.WriteCSV(path, exchange.FromStore(st));
                List<exchangeitem> csv = exchange.ReadCSV(path);
                Assert.Equal(new List<string> { "TREE", "", "WALL;N" }, csv.ConvertAll(it => it.code));
                Assert.Equal(20, csv[2].coords[0].y, 3);
            }
            finally
            {
                // File.Delete does not throw when the file is missing, so the cleanup also runs if
                // writing failed.
                File.Delete(path);
            }
        }

        [Fact]
        public void NamesAndLayersWithUmlautsComeBackFromTheDxfAndUnvExports()
        {
            intaface iface = NewCore();
            store st = iface.st;
            st.Clear(false, false);
            // A name and a layer with non-ASCII letters, which DXF and UNV must keep through
            // writing and reading.
            st.AddNamedNode(new coord(1, 2, 3), "Brücke", "", "GNSS", true);
            st.AddGraphicOfCoords(graphic.line, new List<coord> { new coord(0, 0, 0), new coord(10, 0, 0) }, "Böschung", "GNSS");
            string path = Path.Combine(Path.GetTempPath(), "pmx" + Guid.NewGuid().ToString("N"));
            try
            {
                exchange.WriteDXF(path + ".dxf", exchange.FromStore(st), 0.5);
                List<exchangeitem> dxf = exchange.ReadDXF(path + ".dxf");
                // Item 0 is the point and item 1 the line.
                Assert.Equal("Brücke", dxf[0].name);
                Assert.Equal("Böschung", dxf[1].layer);
                exchange.WriteUNV(path + ".unv", exchange.FromStore(st));
                // UNV is checked for the layer only.
                Assert.Equal("Böschung", exchange.ReadUNV(path + ".unv")[1].layer);
            }
            finally
            {
                File.Delete(path + ".dxf");
                File.Delete(path + ".unv");
            }
        }
    }
}
