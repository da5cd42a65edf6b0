/*
 * Drives the main window through an EditingRig the way a user would. Picker events are raised by
 * name, map taps are given in survey coordinates, and forms the window opens are answered by
 * delegates queued with Answer, AnswerList or Type before the action that opens them. ImportSurvey
 * gives most tests the same start: three CSV points, plus a DXF with an open ROAD line and a
 * closed FIELD area. Geometry turns a store into sorted text so that two stores compare equal
 * whatever their item and node order. Several tests simulate a kill by rebuilding a fresh intaface
 * from the survey's recording and comparing survey lines, and private window members are reached
 * through Reflect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using galnevex;
using penmapcore.net;
using PEFolders;
using Xunit;

namespace Tests.Editing
{
    /// <summary>
    /// The editing jobs as a user runs them in the main window: imports and exports from the workspace
    /// and export pickers, identify, the edit tools, and the point manager.
    /// </summary>
    public class EditingJobTests
    {
        /// <summary>
        /// A header row and three points: 101 and 103 are coded TREE, and 102 is coded POST. Later
        /// asserts rely on these names, codes and positions.
        /// </summary>
        const string Csv = "Name,Easting,Northing,Level,Code\r\n101,1000.000,2000.000,50.000,TREE\r\n102,1030.500,2010.250,51.250,POST\r\n103,1012.000,2040.000,49.500,TREE\r\n";

        static void WriteDxf(string path, List<exchangeitem> items)
        {
            exchange.WriteDXF(path, items, 0.5);
        }

        /// <summary>
        /// Imports points.csv and a DXF of a road line and a field area, as the workspace picker
        /// does, then fits the view.
        /// </summary>
        static void ImportSurvey(EditingRig rig)
        {
            // The files go into Folder_Import because the list answers below pick them by file
            // name only.
            File.WriteAllText(PE_folders.Folder_Import + "\\points.csv", Csv);
            exchangeitem road = new exchangeitem { layer = "ROAD" };
            road.coords.AddRange(new coord[] { new coord(990, 1990, 50), new coord(1020, 2000, 50), new coord(1050, 2025, 50) });
            exchangeitem field = new exchangeitem { layer = "FIELD", closed = true };
            field.coords.AddRange(new coord[] { new coord(1000, 2050, 48), new coord(1040, 2050, 48), new coord(1040, 2080, 49), new coord(1000, 2080, 49) });
            WriteDxf(PE_folders.Folder_Import + "\\lines.dxf", new List<exchangeitem> { road, field });
            // AnswerList queues the entry to choose in the picker's list before Pick opens it. In
            // these tests, choice 3 reads CSV and choice 2 reads DXF.
            rig.AnswerList("points.csv");
            rig.Pick("WorkspacePicker_Event", 3);
            rig.AnswerList("lines.dxf");
            rig.Pick("WorkspacePicker_Event", 2);
            // The view is fitted to a box around all the data, so the taps given later fall on the
            // map.
            rig.Core.setzoomtocoordpair(new coord(960, 1960, 0), new coord(1080, 2110, 0));
        }

        static string Geometry(store st)
        {
            List<string> l = new List<string>();
            foreach (exchangeitem it in exchange.FromStore(st))
            {
                List<coord> cs = new List<coord>(it.coords);
                // the same ring whichever way round and wherever it starts
                if (it.closed && exchange.SignedArea2(cs) < 0) cs.Reverse();
                int first = 0;
                // The vertex with the least x, then the least y, becomes the start. For example, a
                // ring listed from (1040,2050) prints from (1000,2050), so an equal shape prints
                // equal text.
                for (int i = 1; i < cs.Count; i++) if (cs[i].x < cs[first].x || (cs[i].x == cs[first].x && cs[i].y < cs[first].y)) first = i;
                List<string> s = new List<string>();
                for (int i = 0; i < cs.Count; i++) s.Add(cs[(first + i) % cs.Count].ToString());
                // Each item is prefixed P for a point, or A or L with its layer. The sort that
                // follows removes the store's item order from the comparison.
                l.Add((it.point ? "P" : it.closed ? "A " + it.layer : "L " + it.layer) + " " + string.Join(";", s.ToArray()));
            }
            l.Sort();
            return string.Join("\n", l.ToArray());
        }

        [Fact]
        public void ExportsFromThePickerReadBackThroughTheWorkspacePickerToTheSameSurvey()
        {
            using (EditingRig rig = new EditingRig())
            {
                ImportSurvey(rig);
                store st = rig.Core.st;
                Assert.Equal(3, st.PointNodes().Count);
                // The two live graphics are the ROAD line and the FIELD area.
                Assert.Equal(2, st.LiveGraphics().Count);
                string before = Geometry(st);

                // Each export choice writes into Folder_Export under the base name survey, as the
                // file checks below expect.
                foreach (int choice in new int[] { 1, 2, 4, 7 })
                {
                    // the node base: no export template
                    if (choice == 4) rig.AnswerList("[None]");
                    rig.Pick("ExportPicker_Event", choice);
                }
                // Choice 5 opens a folder selector. The answer accepts only that form type and
                // returns false to let any other form pass.
                rig.Answer(delegate(Form f) { if (!(f is Form_FolderSelector)) return false; f.DialogResult = DialogResult.OK; return true; });
                rig.Pick("ExportPicker_Event", 5);
                string ex = PE_folders.Folder_Export + "\\survey";
                foreach (string s in new string[] { ".unv", ".dxf", "_nodes.csv", "_report.txt", "_points.shp", "_points.shx", "_points.dbf", "_lines.shp", "_areas.shp", "_areas.dbf" })
                    Assert.True(File.Exists(ex + s), s);
                // The field is 40 by 30, which gives a perimeter of 140 and an area of 1200.
                Assert.Contains("Area 1 (FIELD): perimeter 140.000, area 1200.000", File.ReadAllLines(ex + "_report.txt"));
                // Every export is copied into Folder_Import so that the workspace picker can read
                // each one back by name.
                foreach (string f in Directory.GetFiles(PE_folders.Folder_Export)) File.Copy(f, PE_folders.Folder_Import + "\\" + Path.GetFileName(f));

                // DXF and shapefiles carry everything; UNV all but the point names; the node base the points
                rig.Core.WipeAll(false);
                rig.AnswerList("survey.dxf");
                rig.Pick("WorkspacePicker_Event", 2);
                // The DXF brings back the same sorted geometry, and the first point keeps its name
                // 101.
                Assert.Equal(before, Geometry(st));
                Assert.Equal("101", st.NodeInfo(st.PointNodes()[0]).name);

                rig.Core.WipeAll(false);
                foreach (string shp in new string[] { "_points.shp", "_lines.shp", "_areas.shp" })
                {
                    rig.AnswerList(shp);
                    // Choice 9 reads one shapefile per pick, so the points, lines and areas are
                    // picked in turn.
                    rig.Pick("WorkspacePicker_Event", 9);
                }
                Assert.Equal(before, Geometry(st));
                Assert.Equal("TREE", st.NodeInfo(st.PointNodes()[0]).code);

                rig.Core.WipeAll(false);
                rig.AnswerList("survey.unv");
                rig.Pick("WorkspacePicker_Event", 1);
                Assert.Equal(before, Geometry(st));

                rig.Core.WipeAll(false);
                rig.AnswerList("survey_nodes.csv");
                rig.Pick("WorkspacePicker_Event", 3);
                // The node base holds only points, so the expected count is the geometry lines
                // less the two graphics: 5 - 2 = 3.
                Assert.Equal(before.Split('\n').Length - 2, st.PointNodes().Count);
                Assert.Equal("POST", st.NodeInfo(st.PointNodes()[1]).code);
            }
        }

        [Fact]
        public void IdentifyShowsTheTappedNodeAndGraphicAndTheMeasureAndOrthogonalOverlaysFollowTheTaps()
        {
            using (EditingRig rig = new EditingRig())
            {
                ImportSurvey(rig);
                List<string> node = new List<string>(), gfx = new List<string>();
                // node is filled from the list that the identify tap shows.
                rig.ReadList(node);
                rig.Pick("IDPicker_Event", 1);
                // The tap is half a metre from point 103 at (1012,2040) and still picks it.
                rig.Tap(1012.5, 2040);
                Assert.Contains("Name: 103", node);
                Assert.Contains("Code: TREE", node);
                rig.ReadList(gfx);
                rig.Pick("IDPicker_Event", 2);
                rig.Tap(1020, 2065);
                // The FIELD area reports 4 nodes, a perimeter of 40+30+40+30 = 140 and an area of
                // 40 × 30 = 1200.
                Assert.Equal(new List<string> { "Layer: FIELD", "Nodes: 4", "Perimeter: 140.000", "Area: 1200.000" }, gfx);

                rig.Pick("IDPicker_Event", 3);
                rig.Tap(1012, 2040);
                rig.Tap(1030.5, 2010.25);
                // measurepicker is a private field of the window, read by reflection.
                Form measure = Reflect.Field<Form>(rig.Window, "measurepicker");
                Assert.NotNull(measure);
                List<string> labels = new List<string>();
                foreach (Control c in EditingRig.All(measure)) labels.Add(c.Text);
                // The distance from 103 (1012,2040) to 102 (1030.5,2010.25) is sqrt(18.5² +
                // 29.75²) = 35.033.
                Assert.Contains("35.033 m", labels);

                rig.Pick("IDPicker_Event", 4);
                // Switching to choice 4 clears the measure window.
                Assert.Null(Reflect.Field<object>(rig.Window, "measurepicker"));
                rig.Tap(1012, 2040);
                rig.Tap(1030.5, 2010.25);
                rig.Tap(1040, 2050);
                Form ortho = Reflect.Field<Form>(rig.Window, "orthogonalpicker");
                labels.Clear();
                foreach (Control c in EditingRig.All(ortho)) labels.Add(c.Text);
                // Against the base 103 to 102, of length 35.033, the point (1040,2050) lies 220.5
                // / 35.033 = 6.294 m along the base and 35.033 - 6.294 = 28.739 m from its end.
                // Its signed offset is -1018 / 35.033 = -29.058 m.
                Assert.Contains("6.294 m", labels);
                Assert.Contains("28.739 m", labels);
                Assert.Contains("-29.058 m", labels);
            }
        }

        [Fact]
        public void EditToolsDeleteAndUndeleteOffsetSplitFindPathReplaceAndSplitArea()
        {
            using (EditingRig rig = new EditingRig())
            {
                ImportSurvey(rig);
                store st = rig.Core.st;

                // delete a point on the map; undelete (after the edits below) brings it back
                rig.Pick("EditPicker_Event", 1);
                rig.Tap(1012, 2040);
                // The tap at point 103 deletes it, leaving two points.
                Assert.Equal(2, st.PointNodes().Count);

                // offsets 2 m each side of the road, split it at 20 m, the path along it
                rig.Type("-2,2");
                rig.Pick("EditPicker_Event", 5);
                // (1040,2016.67) lies on the road's second segment: 2000 + 20 × 25/30 = 2016.67.
                rig.Tap(1040, 2016.67);
                // The two offset lines join the road and the field, which makes four graphics.
                Assert.Equal(4, st.LiveGraphics().Count);
                // Graphic 2 is the first offset line, and its second vertex lies 2 m from the line
                // of the road's first segment.
                Assert.Equal(2.0, DistanceToLine(st.coordAtIndex(st.WRAP.GFX_GetData(2).nodes[1]), new coord(990, 1990, 0), new coord(1020, 2000, 0)), 6);
                rig.Type("20");
                rig.Pick("EditPicker_Event", 7);
                // The road's first segment is sqrt(30² + 10²) = 31.62 m long, so a 20 m split
                // falls inside it and leaves graphic 0 with two nodes, 20 m long.
                rig.Tap(1035, 2012.5);
                graphics road = st.WRAP.GFX_GetData(0);
                Assert.Equal(2, road.nodes.Count);
                Assert.Equal(20.0, exchange.Length(st.CoordsOf(road.nodes), false), 6);
                rig.Pick("EditPicker_Event", 6);
                // The path runs from the road's start to its end over the split pieces. It has
                // four nodes, the split point among them, and the same length as the original
                // road.
                rig.Tap(990, 1990);
                rig.Tap(1050, 2025);
                graphics path = st.WRAP.GFX_GetData(st.WRAP.GFX_ListCount - 1);
                Assert.Equal(4, path.nodes.Count);
                Assert.Equal(exchange.Length(new List<coord> { new coord(990, 1990, 0), new coord(1020, 2000, 0), new coord(1050, 2025, 0) }, false), exchange.Length(st.CoordsOf(path.nodes), false), 6);

                // replace the field's section from (1000,2050) round to (1040,2080) by a run through
                // (1060,2050); the window's handler places the start node
                int fieldgi = 1;
                // the route chooser: the first way round, from the start node on
                AnswerTheFirstChoice(rig);
                rig.Pick("EditPicker_Event", 12);
                rig.Tap(1000, 2050);
                rig.Tap(1040, 2080);
                Assert.True(global.ReplaceSectionPending);
                // The run's new node is added and sent as if keyed, and ButtonCodeEnd_Click then
                // ends the run, which clears ReplaceSectionPending.
                st.SendNodeIndex(st.AddNamedNode(new coord(1060, 2050, 0), "", "", "Keyed", false));
                Reflect.Call(rig.Window, "ButtonCodeEnd_Click", null, EventArgs.Empty);
                Assert.False(global.ReplaceSectionPending);
                List<coord> ring = st.CoordsOf(st.WRAP.GFX_GetData(fieldgi).nodes);
                // The chosen way round passes (1040,2050). Replacing it with (1060,2050) gives a
                // trapezoid with parallel sides of 60 and 40 and a height of 30: (60 + 40) / 2 ×
                // 30 = 1500.
                Assert.Equal(4, ring.Count);
                Assert.Equal(1500.0, Math.Abs(exchange.SignedArea2(ring)) / 2.0, 6);

                // split the trapezoid along its diagonal from (1000,2050) to (1040,2080)
                rig.Pick("EditPicker_Event", 13);
                rig.Tap(1000, 2050);
                rig.Tap(1040, 2080);
                Assert.True(global.SplitPending);
                Reflect.Call(rig.Window, "ButtonCodeEnd_Click", null, EventArgs.Empty);
                Assert.False(global.SplitPending);
                double a1 = Math.Abs(exchange.SignedArea2(st.CoordsOf(st.WRAP.GFX_GetData(fieldgi).nodes))) / 2.0;
                double a2 = Math.Abs(exchange.SignedArea2(st.CoordsOf(st.WRAP.GFX_GetData(st.WRAP.GFX_ListCount - 1).nodes))) / 2.0;
                // The diagonal cuts off the triangle (1000,2050),(1060,2050),(1040,2080) of 60 ×
                // 30 / 2 = 900 and leaves 600. Min and max are compared, so either piece may keep
                // index fieldgi.
                Assert.Equal(600.0, Math.Min(a1, a2), 6);
                Assert.Equal(900.0, Math.Max(a1, a2), 6);

                // undelete from the point manager's right click: the point is back, the split stays
                UndeleteFromThePointManager(rig);
                Assert.Equal(3, st.PointNodes().Count);
                // The undelete brings back the point and leaves graphic 1's area unchanged.
                Assert.Equal(a1, Math.Abs(exchange.SignedArea2(st.CoordsOf(st.WRAP.GFX_GetData(fieldgi).nodes))) / 2.0, 6);
            }
        }

        [Fact]
        public void PointManagerListsSortsNumericallyAndFiltersMeasuredPoints()
        {
            using (EditingRig rig = new EditingRig())
            {
                ImportSurvey(rig);
                // Point 99, coded GNSSPT, is added with the last argument true. It is the only
                // point that filter 1 and the descriptions export pick out.
                rig.Core.st.AddNamedNode(new coord(1005, 2005, 50), "99", "GNSSPT", "GNSS", true);
                List<List<string>> seen = new List<List<string>>();
                Func<Form, List<string>> rows = delegate(Form f)
                {
                    List<string> r = new List<string>();
                    foreach (ListViewItem it in EditingRig.Find<ListView>(f).Items) r.Add(it.Text + "/" + it.SubItems[1].Text);
                    return r;
                };
                rig.Answer(delegate(Form f)
                {
                    if (f.GetType().Name != "Form_PointManager") return false;
                    // Activated (which runs dostuff from a timer) needs a window manager
                    Reflect.Call(f, "dostuff");
                    ListView lv = EditingRig.Find<ListView>(f);
                    seen.Add(rows(f));
                    // Column 0 is already the sort column, so clicking it reverses the order.
                    // Clicking column 1 sorts by code.
                    Reflect.Call(f, "listView1_ColumnClick", lv, new ColumnClickEventArgs(0));
                    seen.Add(rows(f));
                    Reflect.Call(f, "listView1_ColumnClick", lv, new ColumnClickEventArgs(1));
                    seen.Add(rows(f));
                    // the hidden "export descriptions" writes the measured points
                    Reflect.Call(f, "button_extra_Click", null, EventArgs.Empty);
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                // The sort state lives in static PointManGlobal fields, so it is set before
                // opening to start from names in ascending order.
                PointManGlobal.sortedcolumn = 0;
                PointManGlobal.sortednormal = true;
                Reflect.Call(rig.Window, "RunPointManager", 0, 0);
                // 99 sorts before 101, so names compare as numbers rather than as text.
                Assert.Equal(new List<string> { "99/GNSSPT", "101/TREE", "102/POST", "103/TREE" }, seen[0]);
                Assert.Equal(new List<string> { "103/TREE", "102/POST", "101/TREE", "99/GNSSPT" }, seen[1]);
                Assert.Equal(new List<string> { "99/GNSSPT", "102/POST", "101/TREE", "103/TREE" }, seen[2]);
                // Only the measured point reaches the descriptions file. Its line holds name,
                // code, GNSS and the coordinates to three places, separated by tabs.
                Assert.Equal(new string[] { "99\tGNSSPT\tGNSS\t1005.000\t2005.000\t50.000" }, File.ReadAllLines(PE_folders.Folder_Export + "\\survey_descriptions.txt"));

                // filter 1: measured points only
                rig.Answer(delegate(Form f)
                {
                    if (f.GetType().Name != "Form_PointManager") return false;
                    Reflect.Call(f, "dostuff");
                    seen.Add(rows(f));
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                Reflect.Call(rig.Window, "RunPointManager", 0, 1);
                Assert.Equal(new List<string> { "99/GNSSPT" }, seen[3]);
                // PtMan_Mode is static and is reset to 0 so that later tests do not open with the
                // filter.
                PointManGlobal.PtMan_Mode = 0;
            }
        }

        [Fact]
        public void ACsvImportIsUnsavedWork()
        {
            using (EditingRig rig = new EditingRig())
            {
                File.WriteAllText(PE_folders.Folder_Import + "\\points.csv", Csv);
                rig.AnswerList("points.csv");
                rig.Pick("WorkspacePicker_Event", 3);
                Assert.Equal(3, rig.Core.st.PointNodes().Count);
                // global.modified is static, and an import alone marks the work as unsaved.
                Assert.True(global.modified);
            }
        }

        /// <summary>Undelete from the point manager's right click, its question answered "Undelete".</summary>
        static void UndeleteFromThePointManager(EditingRig rig)
        {
            rig.Answer(delegate(Form f)
            {
                if (f.GetType().Name != "Form_PointManager") return false;
                // The right click asks its question through a choice box, which is answered by the
                // first-choice answer queued next.
                Reflect.Call(f, "button_delete_RightClick", null, EventArgs.Empty);
                return true;
            });
            AnswerTheFirstChoice(rig);
            Reflect.Call(rig.Window, "RunPointManager", 0, 0);
        }

        /// <summary>The next choice box the core shows is answered with its first button.</summary>
        static void AnswerTheFirstChoice(EditingRig rig)
        {
            rig.Answer(delegate(Form f)
            {
                // Returning false for every other form type leaves those forms to other answers.
                if (f.GetType().Name != "form_messx") return false;
                ((Button)f.Controls.Find("but_0", true)[0]).PerformClick();
                return true;
            });
        }

        [Fact]
        public void ImportsMapDeletesAndAnUndeleteComeBackFromTheRecordingAfterAKill()
        {
            using (EditingRig rig = new EditingRig())
            {
                // NewProject gives the survey a file and a recording under rig.Dir, which the
                // repair below reads.
                rig.Core.NewProject(rig.Dir + "\\Rec", "", "", new TemplateInfo());
                ImportSurvey(rig);
                store st = rig.Core.st;
                // point 103 and the road go, point 102 goes and comes back
                foreach (coord at in new coord[] { new coord(1012, 2040, 0), new coord(1015, 1998.333, 0), new coord(1030.5, 2010.25, 0) })
                {
                    rig.Pick("EditPicker_Event", 1);
                    rig.Tap(at.x, at.y);
                }
                // The undelete restores the last deletion, point 102, leaving two points and only
                // the field.
                UndeleteFromThePointManager(rig);
                Assert.Equal(2, st.PointNodes().Count);
                Assert.Single(st.LiveGraphics());

                // killed now: the next open rebuilds the survey from its recording as it stands
                string rec = "", got = "";
                // TestIfRepairNeeded fills rec with the recording's path and answers OK, meaning a
                // rebuild is due.
                Assert.Equal(DialogResult.OK, rig.Core.TestIfRepairNeeded(rig.Dir + "\\Rec.pdt", ref rec, true));
                intaface fresh = new intaface(new Form());
                Assert.True(fresh.repairsurvey(new librarycard(rec, new recordinginfo(rec), false), rig.Dir, ref got, true));
                // The first three lines of each survey's text are skipped, and the rest must match
                // line for line.
                Assert.Equal(surveyfile.Lines(st).GetRange(3, surveyfile.Lines(st).Count - 3), surveyfile.Lines(fresh.st).GetRange(3, surveyfile.Lines(fresh.st).Count - 3));
            }
        }

        [Fact]
        public void MapEditsAndALineDroppedOnTheWayHomeAreUnsavedWorkThatComesBackFromTheRecordingAfterAKill()
        {
            using (EditingRig rig = new EditingRig())
            {
                intaface core = rig.Core;
                core.NewProject(rig.Dir + "\\Edits", "", "", new TemplateInfo());
                ImportSurvey(rig);
                store st = core.st;
                // each edit below, made on a saved survey, is unsaved work, and a kill after it loses nothing
                Action killed = delegate
                {
                    Assert.True(global.modified);
                    string rec = "", got = "";
                    Assert.Equal(DialogResult.OK, core.TestIfRepairNeeded(rig.Dir + "\\Edits.pdt", ref rec, true));
                    intaface fresh = new intaface(new Form());
                    Assert.True(fresh.repairsurvey(new librarycard(rec, new recordinginfo(rec), false), rig.Dir, ref got, true));
                    // the fresh core made itself the program's; the window's goes on
                    global.intface = core;
                    Assert.Equal(surveyfile.Lines(st).GetRange(3, surveyfile.Lines(st).Count - 3), surveyfile.Lines(fresh.st).GetRange(3, surveyfile.Lines(fresh.st).Count - 3));
                    // Saving here clears modified, so each later call proves that its own edit set
                    // the flag again.
                    Assert.True(core.savesurvey(false, true));
                };
                // Saving the imported survey first means that only the edits below count as
                // unsaved work.
                Assert.True(core.savesurvey(false, true));

                // the road split at 20 m, then the path along it
                rig.Type("20");
                rig.Pick("EditPicker_Event", 7);
                rig.Tap(1035, 2012.5);
                killed();
                rig.Pick("EditPicker_Event", 6);
                rig.Tap(990, 1990);
                rig.Tap(1050, 2025);
                killed();

                // the field's section from (1000,2050) round to (1040,2080) replaced through (1060,2050), then the field split
                AnswerTheFirstChoice(rig);
                rig.Pick("EditPicker_Event", 12);
                rig.Tap(1000, 2050);
                rig.Tap(1040, 2080);
                st.SendNodeIndex(st.AddNamedNode(new coord(1060, 2050, 0), "", "", "Keyed", false));
                Reflect.Call(rig.Window, "ButtonCodeEnd_Click", null, EventArgs.Empty);
                killed();
                rig.Pick("EditPicker_Event", 13);
                rig.Tap(1000, 2050);
                rig.Tap(1040, 2080);
                Reflect.Call(rig.Window, "ButtonCodeEnd_Click", null, EventArgs.Empty);
                // Five graphics remain: the road, its split piece, the path, the field and the
                // piece split off it.
                Assert.Equal(5, st.LiveGraphics().Count);
                killed();

                // a line measured under a code, dropped on the way home
                core.escodes.Add(new escode(core, new escodedef("KERB", "Kerbs", "", escodefeature.line, 0, "K", false), 1));
                core.escodeindex = core.escodes.Count - 1;
                core.codingactive = true;
                core.ESCODE_AddNode(new coord(1060, 2000, 0));
                core.ESCODE_AddNode(new coord(1070, 2010, 0));
                Assert.True(core.savesurvey(false, true));
                // HomeWarn with 2 drops the line being measured. The graphic count stays at five,
                // and the drop is still unsaved work that the recording carries.
                Reflect.Call(rig.Window, "HomeWarn_Event", null, new galnevex.HomeWarn_EventArgs(2));
                Assert.Equal(5, st.LiveGraphics().Count);
                killed();
            }
        }

        [Fact]
        public void AnUndeleteIsUnsavedWorkOfItsOwnSurveyOnly()
        {
            using (EditingRig rig = new EditingRig())
            {
                rig.Core.NewProject(rig.Dir + "\\Und", "", "", new TemplateInfo());
                ImportSurvey(rig);
                rig.Pick("EditPicker_Event", 1);
                rig.Tap(1012, 2040);
                Assert.True(rig.Core.savesurvey(false, true));
                UndeleteFromThePointManager(rig);
                Assert.Equal(3, rig.Core.st.PointNodes().Count);
                // The undelete made after the save marks the survey as modified.
                Assert.True(global.modified);

                // a deletion in a survey that was left is not put back into the next one
                rig.Pick("EditPicker_Event", 1);
                rig.Tap(1012, 2040);
                Assert.True(rig.Core.savesurvey(false, true));
                rig.Core.NewProject(rig.Dir + "\\Next", "", "", new TemplateInfo());
                // In the new survey, UndeleteLastItem restores nothing from the earlier one: the
                // store stays empty and unmodified.
                penmapcore.net.undelete.UndeleteLastItem();
                Assert.Equal(0, rig.Core.st.WRAP.NODE_Count);
                Assert.False(global.modified);
            }
        }

        [Fact]
        public void TheMapsDeleteTakesAPointCodesPointWithItsCrossAndADeletedLineIsUnsavedWork()
        {
            using (EditingRig rig = new EditingRig())
            {
                rig.Core.NewProject(rig.Dir + "\\Del", "", "", new TemplateInfo());
                ImportSurvey(rig);
                store st = rig.Core.st;
                new escode(rig.Core, new escodedef("OAK#*~9", "Trees", "", escodefeature.point, escodetype.point, "", "", false), 1).AddNode(new coord(1025, 2030, 0));
                // The point code's node is the last one added, so its index is NODE_Count - 1.
                int oak = st.WRAP.NODE_Count - 1;
                Assert.True(rig.Core.savesurvey(false, true));
                rig.Pick("EditPicker_Event", 1);
                rig.Tap(1025, 2030);
                // The tap leaves the node no longer live and marks the survey as modified.
                Assert.False(st.IsLiveNode(oak));
                Assert.True(global.modified);

                Assert.True(rig.Core.savesurvey(false, true));
                rig.Pick("EditPicker_Event", 1);
                // (1015,1998.333) lies on the road's first segment, and the road, graphic 0, is
                // then flagged not valid.
                rig.Tap(1015, 1998.333);
                Assert.False(st.WRAP.GFX_GetData(0).valid);
                Assert.True(global.modified);
            }
        }

        [Fact]
        public void SectionReplaceOfALineAndSplitByDistanceGiveTheRightPieces()
        {
            // a line 1-2-3-4-5: the section between 4 and 2 (picked backwards) replaced by 4-9-2
            ReplaceSectionSpec spec = new ReplaceSectionSpec { StartNodeIndex = 4, EndNodeIndex = 2 };
            // Picked backwards from node 4 to node 2, the run 4-9-2 is laid in reversed, so the
            // line reads 1,2,9,4,5.
            Assert.Equal(new List<int> { 1, 2, 9, 4, 5 }, intaface.ReplacedSection(new List<int> { 1, 2, 3, 4, 5 }, false, spec, new List<int> { 4, 9, 2 }));
            // an area 1-2-3-4: from 1 to 3 forward (1-2-3) replaced by 1-7-8-3; backwards 1-4-3
            spec = new ReplaceSectionSpec { StartNodeIndex = 1, EndNodeIndex = 3 };
            // For an area, the result starts at end node 3, follows the kept side 3-4-1 and then
            // the new nodes 7 and 8. With reversewind the replaced side is 1-4-3, so the kept side
            // is 3-2-1.
            Assert.Equal(new List<int> { 3, 4, 1, 7, 8 }, intaface.ReplacedSection(new List<int> { 1, 2, 3, 4 }, true, spec, new List<int> { 1, 7, 8, 3 }));
            spec.reversewind = true;
            Assert.Equal(new List<int> { 3, 2, 1, 7, 8 }, intaface.ReplacedSection(new List<int> { 1, 2, 3, 4 }, true, spec, new List<int> { 1, 7, 8, 3 }));
            // A run of a single node gives null.
            Assert.Null(intaface.ReplacedSection(new List<int> { 1, 2, 3, 4 }, true, spec, new List<int> { 1 }));
            // the area 1-2-3-4 cut from 2 to 4 through 6
            spec = new ReplaceSectionSpec { StartNodeIndex = 2, EndNodeIndex = 4 };
            // Each part is one side of the ring between the start and end nodes, closed back
            // through the cut node 6.
            List<List<int>> parts = intaface.SplitRing(new List<int> { 1, 2, 3, 4 }, spec, new List<int> { 2, 6, 4 });
            Assert.Equal(new List<int> { 2, 3, 4, 6 }, parts[0]);
            Assert.Equal(new List<int> { 4, 1, 2, 6 }, parts[1]);

            intaface iface = ExchangeTests.NewCore();
            store st = ExchangeTests.MakeSurvey(iface);
            // the road of 3 vertices, (500000,5200000)-(500050,5200010)-(500080,5200060)
            double len = exchange.Length(st.CoordsOf(st.WRAP.GFX_GetData(0).nodes), false);
            st.WRAP.GFX_GetData(0).codename = "KERB";
            // Splitting at the full length returns false.
            Assert.False(iface.SplitLineAtDistance(0, len));
            // sqrt(50² + 10²) = 50.99 is the distance to the middle vertex, so graphic 0 keeps two
            // nodes and the rest becomes a new piece.
            Assert.True(iface.SplitLineAtDistance(0, Math.Sqrt(50 * 50 + 10 * 10)));
            Assert.Equal(2, st.WRAP.GFX_GetData(0).nodes.Count);
            // both pieces stay the code's lines
            Assert.Equal("KERB", st.WRAP.GFX_GetData(st.WRAP.GFX_ListCount - 1).codename);
            // The new piece starts at graphic 0's last node, so the two pieces share that node.
            Assert.Equal(st.WRAP.GFX_GetData(0).nodes[1], st.WRAP.GFX_GetData(st.WRAP.GFX_ListCount - 1).nodes[0]);
            Assert.True(iface.SplitLineAtDistance(0, 10));
            Assert.Equal(10.0, exchange.Length(st.CoordsOf(st.WRAP.GFX_GetData(0).nodes), false), 9);
            // After a second split at 10 m, FindPath from graphic 0's start to the end of the
            // earlier piece, now at GFX_ListCount - 2, covers the whole road's length.
            Assert.Equal(len, exchange.Length(st.CoordsOf(iface.FindPath(st.WRAP.GFX_GetData(0).nodes[0], st.WRAP.GFX_GetData(st.WRAP.GFX_ListCount - 2).nodes[1])), false), 9);
        }

        [Fact]
        public void TableManagerShowsTheInstrumentTableTheCoreSends()
        {
            using (EditingRig rig = new EditingRig())
            {
                InstrumentInfos infos = new InstrumentInfos();
                // Items and SubItems pair up by position. The #SECTION# row is expected as a
                // HeaderItem and the two others as SimpleItems.
                infos.Items.AddRange(new string[] { "#SECTION#", "Serial", "Firmware" });
                infos.SubItems.AddRange(new string[] { "Instrument", "123456", "2.1" });
                List<string> kinds = new List<string>();
                rig.Answer(delegate(Form f)
                {
                    if (f.GetType().Name != "Form_TableView") return false;
                    foreach (Control c in EditingRig.All(f)) if (c.GetType().Name == "SimpleItem" || c.GetType().Name == "HeaderItem") kinds.Add(c.GetType().Name);
                    f.DialogResult = DialogResult.OK;
                    return true;
                });
                using (Panel source = new Panel())
                {
                    rig.Core.SendGeneralSignalPlus(source, GeneralSignalPlus.CalibrationOpenTable, infos);
                    // Pump runs the window's messages so that the table form is shown and
                    // answered.
                    EditingRig.Pump(300);
                    Assert.True(source.Visible);
                }
                Assert.Equal(new List<string> { "HeaderItem", "SimpleItem", "SimpleItem" }, kinds);
            }
        }

        static double DistanceToLine(coord p, coord a, coord b)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            // Gives the perpendicular distance from p to the infinite line through a and b, as
            // |cross product| / |b - a|. For example, p (0,2) against a (0,0) and b (5,0) gives 10
            // / 5 = 2. If a equals b, the divisor is zero.
            return Math.Abs((p.x - a.x) * dy - (p.y - a.y) * dx) / Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
