/*
 * Drives the main window through EditingRig. A test queues answers for the dialogs a menu entry
 * will open, picks the entry by its picker event and index, then checks the core's state, its
 * drawn bitmap or the requests that reached a local MapServer. Survey loads a road line and a
 * field area with exchange.ToStore and zooms the view onto them, which fixes graphic indexes 0 and
 * 1 for the later checks. Pump waits on a condition while the message loop runs, for work done on
 * other threads. The last two tests call the coordinate system and the core's lookups directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MapServerStub;
using penmapcore.net;
using PEFolders;
using Xunit;

namespace Tests.Editing
{
    /// <summary>
    /// The workspace jobs in the main window: a background map from the stand-in tile
    /// server under the survey, the shape list and layers, the menus whose module is not here;
    /// then the grid and WGS84 rule and the graphics a section or record stands for.
    /// </summary>
    public class WorkspaceJobTests
    {
        // a survey in UTM zone 32 north, about 50.91 N 11.57 E
        static void Survey(EditingRig rig)
        {
            // The road stays open; the field is closed, a 40 by 30 rectangle with an area of 1200.
            exchangeitem road = new exchangeitem { layer = "ROAD" };
            road.coords.AddRange(new coord[] { new coord(680990, 5642990, 50), new coord(681020, 5643000, 50) });
            exchangeitem field = new exchangeitem { layer = "FIELD", closed = true };
            field.coords.AddRange(new coord[] { new coord(681000, 5643050, 48), new coord(681040, 5643050, 48), new coord(681040, 5643080, 49), new coord(681000, 5643080, 49) });
            // The road becomes graphic 0 and the field graphic 1, as the tests below rely on.
            exchange.ToStore(rig.Core.st, new List<exchangeitem> { road, field }, "DXF");
            // The view spans 120 by 150 metres around both features, so both are drawn.
            rig.Core.setzoomtocoordpair(new coord(680960, 5642960, 0), new coord(681080, 5643110, 0));
        }

        static bool Pump(Func<bool> done, int ms)
        {
            // Runs the message loop in 50 ms slices until done holds or ms milliseconds pass. It
            // then asks done once more, so a condition met in the last slice still counts. done
            // may keep state between calls, as the tile check does.
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms) EditingRig.Pump(50);
            return done();
        }

        [Fact]
        public void BackgroundMapFromTheStandInIsDrawnUnderTheSurveyAndNoneTakesItAway()
        {
            // The window is disposed before the server, at the end of the block.
            using (MapServer server = new MapServer(0))
            using (EditingRig rig = new EditingRig())
            {
                Directory.CreateDirectory(PE_folders.Folder_MapApplicationData);
                File.WriteAllText(intaface.MapLayersFile, "# test\r\nStand-in|" + server.BaseUrl + "{SERVER}/tile/{ZOOM}/{X}/{Y}.png|ab|tile|EPSG:3857|2|19|(c) test\r\n");
                try
                {
                    Survey(rig);
                    // Queues the name to choose in the list that workspace entry 6 opens.
                    rig.AnswerList("Stand-in");
                    rig.Pick("WorkspacePicker_Event", 6);
                    Assert.NotNull(rig.Core.WMS);
                    int seen = -1;
                    // True once the request count is above zero and unchanged since the previous
                    // call, meaning the tile requests have stopped growing; counts of 0, 3, 7, 7
                    // succeed on the fourth call.
                    Assert.True(Pump(delegate { int n = server.Requests.Count; bool still = n > 0 && n == seen; seen = n; return still; }, 15000), "no tiles asked for");
                    // A further second lets the fetched tiles be drawn into the bitmap.
                    EditingRig.Pump(1000);

                    // each row of tiles is drawn at the mean of where its first and last tile's
                    // top corners fall on the survey's view: the stand-in's grey tile edge is there
                    Bitmap img = rig.Core.img;
                    int zoom = rig.Core.WMS.Zoom;
                    Dictionary<int, List<int>> rows = new Dictionary<int, List<int>>();
                    // Copied to an array because the server may still add requests. After trimming
                    // slashes, each path splits as the template does, so parts 2, 3 and 4 hold the
                    // zoom, the x and the y file name.
                    foreach (string r in server.Requests.ToArray())
                    {
                        string[] s = r.Trim('/').Split('/');
                        int y = int.Parse(Path.GetFileNameWithoutExtension(s[4]));
                        // Tiles of other zoom levels are left out.
                        if (int.Parse(s[2]) != zoom) continue;
                        if (!rows.ContainsKey(y)) rows[y] = new List<int>();
                        rows[y].Add(int.Parse(s[3]));
                    }
                    bool edge = false;
                    int edges = 0;
                    foreach (KeyValuePair<int, List<int>> row in rows)
                    {
                        // Sorted so that Value[0] is the row's leftmost tile and the last value
                        // its rightmost.
                        rows[row.Key].Sort();
                        // Mean of the two rounded top edges, truncated: corners at 120 and 123
                        // give 121.
                        int top = (int)((Math.Round(rig.Core.TileCornerOnCanvas(row.Value[0], row.Key, zoom).Y) + Math.Round(rig.Core.TileCornerOnCanvas(row.Value[row.Value.Count - 1], row.Key, zoom).Y)) / 2);
                        // Rows too near the bitmap's top or bottom are skipped so that top - 1 and
                        // top + 1 stay inside it.
                        if (top < 2 || top > img.Height - 3) continue;
                        edges++;
                        for (int dy = -1; dy <= 1; dy++)
                        {
                            // the one-pixel edge, scaled with the tile, stays a grey
                            Color px = img.GetPixel(img.Width / 2, top + dy);
                            // Grey means red under 215 and the three channels within 8 of each
                            // other; a single such pixel in any row in view is enough.
                            if (px.R < 215 && Math.Abs(px.R - px.G) < 8 && Math.Abs(px.G - px.B) < 8) edge = true;
                        }
                    }
                    Assert.True(edges > 0, "no tile edge in view");
                    Assert.True(edge, "the tile's edge is not where its corner falls");
                    // the survey is drawn over it: the road's blue
                    Point p = global.t.UserToPixelXY(681005, 5642995);
                    Assert.Equal(Color.Blue.ToArgb(), img.GetPixel(p.X, p.Y).ToArgb());

                    // a WMS layer after the tile layer: its own images are asked for
                    File.AppendAllText(intaface.MapLayersFile, "WMS|" + server.BaseUrl + "wms?SERVICE=WMS&VERSION=1.1.1&REQUEST=GetMap&LAYERS=base&FORMAT=image/png||getmap|EPSG:3857|2|19|(c) wms\r\n");
                    rig.AnswerList("WMS");
                    rig.Pick("WorkspacePicker_Event", 6);
                    // BBOX is a GetMap parameter of the WMS standard, so a request holding it
                    // shows the WMS layer asked for its own image; Requests is locked while it is
                    // searched.
                    Assert.True(Pump(delegate { lock (server.Requests) return server.Requests.Exists(r => r.Contains("BBOX=")); }, 15000), "no WMS image asked for");

                    rig.AnswerList("None");
                    rig.Pick("WorkspacePicker_Event", 6);
                    // Choosing None leaves no background map.
                    Assert.Null(rig.Core.WMS);
                }
                finally
                {
                    // The layers file is removed so later tests start without these layers.
                    File.Delete(intaface.MapLayersFile);
                }
            }
        }

        [Fact]
        public void ShapeListAddsAShapeOfTheImportFolderAndLayersHideAndShow()
        {
            using (EditingRig rig = new EditingRig())
            {
                Survey(rig);
                store st = rig.Core.st;
                Directory.CreateDirectory(PE_folders.Folder_Export);
                // Exports the survey's shapes. The files ending in _areas are copied to the import
                // folder under the base name fields, keeping each extension so the .shp finds its
                // companion files.
                rig.Core.respond_menu_exportshape(PE_folders.Folder_Export);
                foreach (string f in Directory.GetFiles(PE_folders.Folder_Export, "*_areas.*"))
                    File.Copy(f, PE_folders.Folder_Import + "\\fields" + Path.GetExtension(f));
                // Workspace entry 5 lists the import folder's shapes, and fields.shp is chosen.
                rig.AnswerList("fields.shp");
                rig.Pick("WorkspacePicker_Event", 5);
                // The road, the field and the imported field.
                Assert.Equal(3, st.LiveGraphics().Count);
                // SignedArea2 gives twice the signed area, so half its absolute value is the area:
                // 40 × 30 = 1200, whichever way the ring runs.
                Assert.Equal(1200.0, Math.Abs(exchange.SignedArea2(st.CoordsOf(st.WRAP.GFX_GetData(2).nodes))) / 2.0, 6);

                // Held before the pick so its visible flag can be read afterwards.
                layerrec field = st.layers.Find(l => l.name == "FIELD");
                rig.AnswerList("FIELD");
                rig.AnswerList("ROAD");
                // The two layer names answer the list choices, and the general choice dialog is
                // answered by cancelling it.
                rig.Answer(delegate(Form f) { if (!(f is Form_GeneralChoose)) return false; f.DialogResult = DialogResult.Cancel; return true; });
                rig.Pick("WorkspacePicker_Event", 7);
                // Both chosen layers end up hidden.
                Assert.False(field.visible);
                Assert.False(st.layers.Find(l => l.name == "ROAD").visible);
            }
        }

        [Fact]
        public void MenusWhoseModuleIsNotHereSaySo()
        {
            using (EditingRig rig = new EditingRig())
            {
                List<string> said = new List<string>();
                // Four answers, one per menu below; each collects the message form's label texts
                // and closes the form with its button but_0.
                for (int i = 0; i < 4; i++)
                {
                    rig.Answer(delegate(Form f)
                    {
                        if (f.GetType().Name != "form_messx") return false;
                        foreach (Control c in EditingRig.All(f)) if (c is Label && c.Text.Length > 0) said.Add(c.Text);
                        ((Button)f.Controls.Find("but_0", true)[0]).PerformClick();
                        return true;
                    });
                }
                rig.Pick("EditPicker_Event", 2);
                rig.Pick("EditPicker_Event", 3);
                rig.Pick("SettingsPicker_Event", 2);
                // This click handler is called directly through reflection, with a null sender.
                Reflect.Call(rig.Window, "menuItem_spx_Click", null, EventArgs.Empty);
                // a survey without texts or placed symbols says so
                Assert.Contains(said, s => s.Contains("no texts"));
                Assert.Contains(said, s => s.Contains("no placed symbols"));
                Assert.Contains(said, s => s.Contains("DTM"));
                Assert.Contains(said, s => s.Contains("geophysics"));
            }
        }

        [Fact]
        public void GridAndWGS84AgreeWithTheReceiversGridAndRoundTrip()
        {
            // A default CoordinateSystem; the checks show it grids in UTM zone 32 north, as the
            // survey does.
            CoordinateSystem cs = new CoordinateSystem();
            coord c = new coord(681000, 5643000, 50);
            earthcoord e = cs.DeriveWGS84FromCoord(c);
            // the receiver grids in the zone of its longitude; zone 32 stays
            coord g = Tests.Gnss.GnssRig.ToGrid(primitives.RadiansToDegrees(e.lat), primitives.RadiansToDegrees(e.lon), 50);
            Assert.Equal(681000, g.x, 3);
            Assert.Equal(5643000, g.y, 3);
            // Latitude and longitude are compared to three decimals of a degree.
            Assert.Equal(50.9102, primitives.RadiansToDegrees(e.lat), 3);
            Assert.Equal(11.5747, primitives.RadiansToDegrees(e.lon), 3);

            cs.SetUTMZone(19, true);
            // After SetUTMZone(19, true), a grid point taken to WGS84 and back must return to
            // within four decimal places of a metre.
            coord back = cs.DeriveCoordFromWGS84(cs.DeriveWGS84FromCoord(new coord(320000, 6250000, 0)));
            Assert.Equal(320000, back.x, 4);
            Assert.Equal(6250000, back.y, 4);
        }

        [Fact]
        public void SectionGraphicsAndRecordGraphicsGiveWhatTheyStandFor()
        {
            using (EditingRig rig = new EditingRig())
            {
                Survey(rig);
                intaface core = rig.Core;
                store st = core.st;
                // Graphic 1 is the field area from Survey.
                graphics field = st.WRAP.GFX_GetData(1);
                // a line along two of the field's nodes
                int li = st.WRAP.GFX_Add(new graphics { id = graphic.line, nodes = new List<int> { field.nodes[0], field.nodes[1] } });
                // Start and end are the line's two nodes in reverse order.
                ReplaceSectionSpec spec = new ReplaceSectionSpec { StartNodeIndex = field.nodes[1], EndNodeIndex = field.nodes[0] };
                // With both flags set, the area and the line are found in index order; with the
                // second flag off only the area is found, and with the first off none is.
                Assert.Equal(new List<int> { 1, li }, core.Request_PolyGraphics_ContainingStartEndNodes(spec, true, true));
                Assert.Equal(new List<int> { 1 }, core.Request_PolyGraphics_ContainingStartEndNodes(spec, true, false));
                Assert.Empty(core.Request_PolyGraphics_ContainingStartEndNodes(spec, false, true));

                // a record of the area manager's table points at its graphics by their indexes
                DataTable t = new DataTable("PARCELS");
                // All columns hold strings, and GFX holds the graphic index a row points at.
                foreach (string c in new[] { "ID", "GFX", "STATUS", "NAME" }) t.Columns.Add(c);
                t.Rows.Add("1", "1", "1", "field");
                t.Rows.Add("2", "", "1", "none");
                core.gismain.dataSet.Tables.Add(t);
                // The static table name selects the table the lookups read; it is reset in the
                // finally block so other tests don't see it.
                AreaManGlobal.dbname = "PARCELS";
                try
                {
                    // Row 0 points at graphic 1, the field, so its box starts at x 681000 and
                    // reaches y 5643080 at the far corner.
                    rboxrec box = core.GetDbackObjectBounds(0);
                    Assert.Equal(681000, box.mincoord.x, 6);
                    Assert.Equal(5643080, box.maxcoord.y, 6);
                    // Row 1 has an empty GFX and row 5 does not exist; both give a box that is not
                    // valid.
                    Assert.False(core.GetDbackObjectBounds(1).isvalidrect());
                    Assert.False(core.GetDbackObjectBounds(5).isvalidrect());
                }
                finally
                {
                    AreaManGlobal.dbname = "";
                }
            }
        }
    }
}
