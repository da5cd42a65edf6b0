using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace penmapcore.net
{
    /// <summary>
    /// The survey store: its nodes (every measured or entered point) and its graphics (lines and
    /// areas over those nodes), held in WRAP; the code banks and the point system.
    /// </summary>
    public partial class store
    {
        /// <summary>Pole height of the rover and height of the instrument, in survey units.</summary>
        public static double staffht;
        public static double theoht;

        intaface owner;

        public mapwrap.net.surveywrap WRAP = new mapwrap.net.surveywrap();
        public ESCode_PointSystem pointsystem = new ESCode_PointSystem();
        public escodedefbank codebank = new escodedefbank();
        public escodedefbank SOFcodebank = new escodedefbank();
        public List<layerrec> layers = new List<layerrec>();
        public List<symbol.defsymbol> symbols = new List<symbol.defsymbol>();
        public bool UseRTCMOnlineTrafo;
        public int lastgfxrendered = -1;
        public int lastnoderendered = -1;

        public string FileName_Codes = "";
        public string FileName_Layer = "";
        public string FileName_SOFcodes = "";
        public string FileName_Schema = "";
        public string FileName_Symbol = "";
        public string FileName_Template = "";

        public store(intaface owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Empties the survey: nodes and graphics; the code definitions too unless keepcodes.
        /// </summary>
        public void Clear(bool keepcodes, bool keeplayers)
        {
            WRAP.Clear();
            // What follows is no longer the recorded survey; a load or save starts a recording.
            RecordingFile = "";
            pointsystem = new ESCode_PointSystem();
            undoable.Clear();
            redoable.Clear();
            lastgfxrendered = -1;
            lastnoderendered = -1;
            resections.Clear();
            if (!keepcodes) codebank = new escodedefbank();
            if (!keeplayers) layers.Clear();
        }

        public void ClearESDEFS()
        {
            SOFcodebank = new escodedefbank();
        }

        /// <summary>
        /// Loads the code definitions (their script, one line each) of file in folder; a missing
        /// file leaves the bank empty.
        /// </summary>
        public void LoadNamedSOF_ESDEFS(string filename, string folder)
        {
            string path = folder + "\\" + filename;
            if (!File.Exists(path)) return;
            SOFcodebank = new escodedefbank(new List<string>(File.ReadAllLines(path)));
            FileName_SOFcodes = path;
        }

        public bool IsValidNodeIndex(int index)
        {
            return index >= 0 && index < WRAP.NODE_Count;
        }

        public coord coordAtIndex(int index)
        {
            if (!IsValidNodeIndex(index)) return coord.Invalid;
            return new coord(WRAP.NODE_Get(index));
        }

        /// <summary>
        /// Adds a point that belongs to no graphic.
        /// </summary>
        public void Addfreenode(coord c, bool redraw)
        {
            AddNode(c, null);
            if (redraw) owner.RedrawMap(RedrawMapMode.addition, 0);
        }

        /// <summary>
        /// The recording (.rec) the store appends its work to; empty while none is kept.
        /// </summary>
        public string RecordingFile = "";

        // The entries that undo can take back (newest last), and those it took back.
        List<int> undoable = new List<int>();
        List<KeyValuePair<coord, KeyValuePair<nodedata, graphics>>> redoable = new List<KeyValuePair<coord, KeyValuePair<nodedata, graphics>>>();

        public bool CanUndo
        {
            get { return undoable.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoable.Count > 0; }
        }

        /// <summary>
        /// Rewrites the recording as the survey now stands; later work is appended to it.
        /// </summary>
        public void StartRecording(string recfile)
        {
            RecordingFile = recfile;
            WRAP.Report.Clear();
            WRAP.Report.AddRange(surveyfile.Lines(this));
            try
            {
                File.WriteAllLines(recfile, WRAP.Report.ToArray());
            }
            catch (Exception e)
            {
                primitives.diagnostic("StartRecording " + recfile + ": " + e.Message);
            }
        }

        void Record(string line)
        {
            WRAP.Report.Add(line);
            if (RecordingFile == "") return;
            try
            {
                File.AppendAllText(RecordingFile, line + Environment.NewLine);
            }
            catch (Exception e)
            {
                primitives.diagnostic("Record " + RecordingFile + ": " + e.Message);
            }
        }

        /// <summary>
        /// Records a delete or undelete (or a move) of node ni and graphic gi (-1: none) as they
        /// now stand; the survey has changed.
        /// </summary>
        public void RecordDelete(int ni, int gi)
        {
            foreach (string line in surveyfile.DeleteLines(this, ni, gi)) Record(line);
            modified();
        }

        /// <summary>
        /// Records graphic gi anew as it now stands (its kind, validity or nodes were changed).
        /// </summary>
        public void RecordGraphic(int gi)
        {
            List<string> lines = surveyfile.GraphicLines(WRAP.GFX_GetData(gi));
            lines[0] += "\t" + gi.ToString();
            foreach (string line in lines) Record(line);
            modified();
        }

        /// <summary>
        /// Records node ni anew as it now stands (its number, code or notes were edited).
        /// </summary>
        public void RecordNode(int ni)
        {
            Record(surveyfile.NodeLine(this, ni) + "\t" + ni.ToString());
            modified();
        }

        void modified()
        {
            global.modified = true;
        }

        /// <summary>
        /// The method (TS, GNSS, stake) of the points an instrument or stake-out stores, and
        /// stake-out's third note of them (empty: the point system's), set while it stores them.
        /// </summary>
        public string NodeMethod = "", NodeNote = "";

        /// <summary>
        /// Enters a point at c: it takes the point system's number, code and notes (NodeNote for the
        /// third when set) and NodeMethod, and the next free number becomes current. With gfx it
        /// becomes the graphic's next node (of its last element for a polymix), else it is a free
        /// point. Returns the node's index.
        /// </summary>
        public int AddNode(coord c, graphics gfx)
        {
            return AddNode(c, gfx, null);
        }

        int AddNode(coord c, graphics gfx, nodedata given)
        {
            int ni = WRAP.NODE_Add(c, gfx == null);
            nodedata d = WRAP.NODE_Data(ni);
            if (given != null)
            {
                d.id = given.id;
                d.code = given.code;
                d.notes = (string[])given.notes.Clone();
                d.method = given.method;
                d.time = given.time;
                pointsystem.SetCurrentPointID(new PNholder(given.id));
            }
            else
            {
                d.id = pointsystem.GetCurrentPointID().ToString();
                d.code = pointsystem.GetCode(-1);
                for (int n = 0; n < 3; n++) d.notes[n] = pointsystem.GetNote(n + 1, -1);
                if (NodeNote != "") d.notes[2] = NodeNote;
                d.method = NodeMethod;
                d.time = DateTime.Now;
            }
            pointsystem.getnextfreeID(false, true);
            Record(surveyfile.NodeLine(this, ni));
            if (gfx != null)
            {
                graphicspolymix pm = gfx as graphicspolymix;
                if (pm != null && pm.pmelist.Count > 0) pm.pmelist[pm.pmelist.Count - 1].nodelist.Add(ni);
                else gfx.nodes.Add(ni);
                int gi = GraphicIndex(gfx);
                if (gi >= 0) Record("ADDTO\t" + gi.ToString() + "\t" + ni.ToString());
            }
            undoable.Add(ni);
            if (given == null) redoable.Clear();
            modified();
            owner.SendPointNumberUpdate(this, EventArgs.Empty);
            return ni;
        }

        int GraphicIndex(graphics g)
        {
            for (int i = 0; i < WRAP.GFX_ListCount; i++)
            {
                if (WRAP.GFX_GetData(i) == g) return i;
            }
            return -1;
        }

        /// <summary>
        /// Adds a graphic (its layer taken from its layer index) and returns its index.
        /// </summary>
        public int AddGraphic(graphics g)
        {
            if (g.layerindex >= 0 && g.layerindex < layers.Count) g.layer = layers[g.layerindex];
            int gi = WRAP.GFX_Add(g);
            foreach (string line in surveyfile.GraphicLines(g)) Record(line);
            modified();
            return gi;
        }

        /// <summary>
        /// The layer of that name, added when the survey has none yet; returns its index.
        /// </summary>
        public int EnsureLayer(string name)
        {
            int li = GetLayerIndex(name);
            if (li >= 0) return li;
            layerrec l = new layerrec();
            l.name = name;
            layers.Add(l);
            Record(surveyfile.LayerLine(l));
            return layers.Count - 1;
        }

        /// <summary>
        /// Drops the newest node from the graphic it ended and from the store.
        /// </summary>
        public graphics RemoveNewestNode()
        {
            int ni = WRAP.NODE_Count - 1;
            if (ni < 0) return null;
            graphics from = null;
            for (int gi = WRAP.GFX_ListCount - 1; gi >= 0 && from == null; gi--)
            {
                graphics g = WRAP.GFX_GetData(gi);
                if (g.nodes.Remove(ni)) from = g;
                graphicspolymix pm = g as graphicspolymix;
                if (pm != null)
                {
                    foreach (polymixelement e in pm.pmelist)
                    {
                        if (e.nodelist.Remove(ni)) from = g;
                    }
                }
            }
            WRAP.NODE_RemoveLast();
            return from;
        }

        /// <summary>
        /// Takes back the newest entered point: it leaves the survey (and its graphic) and its
        /// number becomes current again. False when there is nothing to undo.
        /// </summary>
        public bool UndoEntry()
        {
            if (undoable.Count == 0) return false;
            int ni = undoable[undoable.Count - 1];
            undoable.RemoveAt(undoable.Count - 1);
            if (ni != WRAP.NODE_Count - 1) return false;
            coord c = new coord(WRAP.NODE_Get(ni));
            nodedata d = WRAP.NODE_Data(ni);
            graphics g = RemoveNewestNode();
            redoable.Add(new KeyValuePair<coord, KeyValuePair<nodedata, graphics>>(c, new KeyValuePair<nodedata, graphics>(d, g)));
            pointsystem.SetCurrentPointID(new PNholder(d.id));
            Record("UNDO");
            modified();
            owner.SendPointNumberUpdate(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Puts back the point the last undo took, with its number, code and notes.
        /// </summary>
        public bool RedoEntry()
        {
            if (redoable.Count == 0) return false;
            KeyValuePair<coord, KeyValuePair<nodedata, graphics>> r = redoable[redoable.Count - 1];
            redoable.RemoveAt(redoable.Count - 1);
            AddNode(r.Key, r.Value.Value, r.Value.Key);
            return true;
        }

        /// <summary>
        /// The node ni as a free node.
        /// </summary>
        public freenode GetAnyFreenode(int ni)
        {
            freenode fn = new freenode();
            fn.c = coordAtIndex(ni);
            return fn;
        }

        /// <summary>
        /// The index of the layer of that name, -1 when the survey has none.
        /// </summary>
        public int GetLayerIndex(string name)
        {
            return layers.FindIndex(l => l.name == name);
        }

        public void ReplaceGraphic(graphics g, int index)
        {
            WRAP.GFX_Replace(g, index);
        }

        // Point numbers and node kinds of the survey.
        /// <summary>
        /// Forgets the point numbers, codes and notes of every node and starts numbering at 1.
        /// </summary>
        public void WipePointNumberData()
        {
            for (int i = 0; i < WRAP.NODE_Count; i++) WRAP.NODE_Data(i).Clear();
            pointsystem.SetCurrentPointID(new PNholder(1));
            modified();
        }

        /// <summary>
        /// The kind of node index: a point of no graphic is a detail point, others are vertices.
        /// </summary>
        public point NodeTypeAtIndex(int index)
        {
            if (!IsValidNodeIndex(index)) return point.Unknown;
            return WRAP.NODE_IsFree(index) ? point.Detail : point.Vertex;
        }

        /// <summary>
        /// Places the existing node index into the code being measured (section replace).
        /// </summary>
        public void SendNodeIndex(int index)
        {
            // an existing node placed into the code being measured
            escode ec = owner.ESCODE_GetCurrentCode();
            if (ec == null || !IsValidNodeIndex(index)) return;
            ec.Placed.Add(index);
            ec.PointsPlaced++;
            ec.Started = true;
        }

        /// <summary>
        /// The developer's test pattern: count rows of ten free points and a closed area around
        /// them, placed right of what the survey holds, then the view fits all.
        /// </summary>
        public void GenerateTestPattern(int count)
        {
            rboxrec box = GetExtents();
            double x0 = box == null ? 0.0 : box.maxcoord.x + 10.0;
            double y0 = box == null ? 0.0 : box.mincoord.y;
            for (int r = 0; r < count; r++)
            {
                for (int i = 0; i < 10; i++) AddNode(new coord(x0 + i * 2.0, y0 + r * 2.0, 0.0), null);
            }
            graphics area = new graphics();
            area.id = graphic.area;
            AddGraphic(area);
            AddNode(new coord(x0 - 1.0, y0 - 1.0, 0.0), area);
            AddNode(new coord(x0 + 19.0, y0 - 1.0, 0.0), area);
            AddNode(new coord(x0 + 19.0, y0 + count * 2.0 - 1.0, 0.0), area);
            AddNode(new coord(x0 - 1.0, y0 + count * 2.0 - 1.0, 0.0), area);
            owner.zoomlimits();
        }

        /// <summary>
        /// The GIS record of graphic gfxindex in code's table (after its symbol was adjusted):
        /// the record it has, else a new one for it.
        /// </summary>
        public void REA_AddGIS(int gfxindex, escode code)
        {
            foreach (GISmain.tablepick tp in owner.gismain.REA_GIS_find_matching(gfxindex))
            {
                if (tp.tablename != code.GISname) continue;
                owner.SendGISpresentEvent1(owner, null, tp.tablename, tp.row, true, true, false, tp.gfxindices);
                return;
            }
            code.LastGFXindex = gfxindex;
            owner.SendGISpresentEvent1(owner, code, code.GISname, -1, true, true, false, new List<int> { gfxindex });
        }

        /// <summary>
        /// The total-station set-ups of the survey, by the index of their station's node.
        /// </summary>
        public SortedDictionary<int, resnode> resections = new SortedDictionary<int, resnode>();

        /// <summary>
        /// The set-up whose station is the node of that index; null when it is none.
        /// </summary>
        public resnode GetResectionNode(int index)
        {
            resnode r;
            return resections.TryGetValue(index, out r) ? r : null;
        }

        /// <summary>
        /// The node index of the latest set-up's station, -1 when the survey has none.
        /// </summary>
        public int GetLastResectionIndex()
        {
            int last = -1;
            foreach (KeyValuePair<int, resnode> kv in resections)
            {
                if (last < 0 || kv.Value.made >= resections[last].made) last = kv.Key;
            }
            return last;
        }

        /// <summary>
        /// Keeps a set-up: on the node stationnode when it stands on one, else on a new free node
        /// at its station. Returns the station's node index.
        /// </summary>
        public int AddResection(resnode r, int stationnode)
        {
            if (!IsValidNodeIndex(stationnode))
            {
                stationnode = WRAP.NODE_Add(r.station, true);
                // a point of the survey: it takes the next number, as any new point
                WRAP.NODE_Data(stationnode).id = pointsystem.GetCurrentPointID().ToString();
                pointsystem.getnextfreeID(false, true);
                owner.SendPointNumberUpdate(this, EventArgs.Empty);
                Record(surveyfile.NodeLine(this, stationnode));
            }
            r.made = resections.Count == 0 ? 1 : resections.Count + 1;
            foreach (resnode o in resections.Values) r.made = Math.Max(r.made, o.made + 1);
            resections[stationnode] = r;
            Record(surveyfile.ResectionLine(stationnode, r));
            modified();
            return stationnode;
        }

        /// <summary>
        /// The box around all nodes, null for an empty survey.
        /// </summary>
        public rboxrec GetExtents()
        {
            List<int> all = new List<int>();
            for (int i = 0; i < WRAP.NODE_Count; i++) all.Add(i);
            return BoundsOfNodes(all);
        }

        /// <summary>
        /// The box around the nodes of the given graphics, null when they have none.
        /// </summary>
        public rboxrec GetBoundsForGraphics(List<int> gfxindices)
        {
            List<int> nodes = new List<int>();
            foreach (int gi in gfxindices)
            {
                graphics g = WRAP.GFX_GetData(gi);
                if (g != null) nodes.AddRange(g.AllNodes());
            }
            return BoundsOfNodes(nodes);
        }

        rboxrec BoundsOfNodes(List<int> nodes)
        {
            rboxrec box = null;
            foreach (int ni in nodes)
            {
                coord c = coordAtIndex(ni);
                if (!c.IsValid()) continue;
                if (box == null)
                {
                    box = new rboxrec(c.x, c.y, c.x, c.y);
                    continue;
                }
                box.mincoord.x = Math.Min(box.mincoord.x, c.x);
                box.mincoord.y = Math.Min(box.mincoord.y, c.y);
                box.maxcoord.x = Math.Max(box.maxcoord.x, c.x);
                box.maxcoord.y = Math.Max(box.maxcoord.y, c.y);
            }
            return box;
        }

        /// <summary>
        /// Draws the survey with the view of iface: graphics of visible layers (areas filled,
        /// then lines) unless global.showgraphics is off, then, with nodes, every node as a
        /// small cross, with its point number while global.visiblenumbersystem is on. Nodes show
        /// only at scales at or above global.quickdraw_level.
        /// </summary>
        public void Draw(Graphics g, intaface iface, bool nodes)
        {
            if (global.showgraphics)
            {
                for (int pass = 0; pass < 2; pass++)
                {
                    for (int gi = 0; gi < WRAP.GFX_ListCount; gi++)
                    {
                        graphics gfx = WRAP.GFX_GetData(gi);
                        if (gfx == null || !gfx.valid || !LayerVisible(gfx)) continue;
                        // Areas first, so lines and points stay on top of their fill.
                        if ((pass == 0) != (gfx.id != graphic.line)) continue;
                        gfx.draw(g, global.t, this, false, false);
                    }
                }
            }
            lastgfxrendered = WRAP.GFX_ListCount - 1;
            if (!nodes || global.t.scale.scalefactor < global.quickdraw_level) return;
            using (Pen nodepen = new Pen(Color.Red, 1))
            using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
            {
                for (int ni = 0; ni < WRAP.NODE_Count; ni++)
                {
                    coord c = WRAP.NODE_Get(ni);
                    if (!c.IsValid()) continue;
                    PointF p = iface.SurveyToScreen(c);
                    g.DrawLine(nodepen, p.X - 3, p.Y, p.X + 3, p.Y);
                    g.DrawLine(nodepen, p.X, p.Y - 3, p.X, p.Y + 3);
                    if (global.visiblenumbersystem && WRAP.NODE_Data(ni).id != "")
                    {
                        g.DrawString(WRAP.NODE_Data(ni).id, font, Brushes.Black, p.X + 4, p.Y + 2);
                    }
                }
            }
            lastnoderendered = WRAP.NODE_Count - 1;
        }

        public void Draw(Graphics g, intaface iface)
        {
            Draw(g, iface, true);
        }

        /// <summary>
        /// Draws the section along graphic gfxindex into rect: the distance along its nodes
        /// across, their heights up (exaggerated to fill the height), as a profile line with the
        /// nodes marked and the heights of its lowest and highest node written.
        /// </summary>
        public void DrawSection(Graphics g, int gfxindex, Rectangle rect)
        {
            graphics gfx = WRAP.GFX_GetData(gfxindex);
            if (gfx == null) return;
            List<int> nodes = gfx.AllNodes();
            List<double> dist = new List<double>();
            List<double> ht = new List<double>();
            coord last = null;
            double d = 0.0;
            foreach (int ni in nodes)
            {
                coord c = coordAtIndex(ni);
                if (!c.IsValid()) continue;
                if (last != null) d += Math.Sqrt((c.x - last.x) * (c.x - last.x) + (c.y - last.y) * (c.y - last.y));
                dist.Add(d);
                ht.Add(c.z);
                last = c;
            }
            if (dist.Count < 2) return;
            double zmin = Math.Min(ht.Min(), ht.Max() - 0.001), zmax = ht.Max();
            float margin = 16f;
            float w = Math.Max(1f, rect.Width - 2 * margin), h = Math.Max(1f, rect.Height - 2 * margin);
            PointF[] pts = new PointF[dist.Count];
            for (int i = 0; i < pts.Length; i++)
            {
                pts[i] = new PointF(rect.Left + margin + (float)(dist[i] / Math.Max(d, 0.001) * w),
                                    rect.Bottom - margin - (float)((ht[i] - zmin) / (zmax - zmin) * h));
            }
            using (Pen linepen = new Pen(Color.Blue, 2))
            using (Pen nodepen = new Pen(Color.Red, 1))
            using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
            {
                g.DrawLines(linepen, pts);
                foreach (PointF p in pts) g.DrawRectangle(nodepen, p.X - 2, p.Y - 2, 4, 4);
                g.DrawString(zmax.ToString("F3", System.Globalization.CultureInfo.InvariantCulture), font, Brushes.Black, rect.Left + 2, rect.Top + 2);
                g.DrawString(zmin.ToString("F3", System.Globalization.CultureInfo.InvariantCulture), font, Brushes.Black, rect.Left + 2, rect.Bottom - margin + 2);
            }
        }

        bool LayerVisible(graphics gfx)
        {
            if (gfx.layerindex < 0 || gfx.layerindex >= layers.Count) return true;
            return layers[gfx.layerindex].visible;
        }
    }

    /// <summary>
    /// A graphic's node runs for drawing: each with true when it closes into an area.
    /// </summary>
    public partial class graphics
    {
        public virtual List<KeyValuePair<List<int>, bool>> Runs()
        {
            List<KeyValuePair<List<int>, bool>> runs = new List<KeyValuePair<List<int>, bool>>();
            runs.Add(new KeyValuePair<List<int>, bool>(nodes, id == graphic.area));
            return runs;
        }

        public virtual List<int> AllNodes()
        {
            return new List<int>(nodes);
        }
    }

    public partial class graphicspolymix
    {
        public override List<KeyValuePair<List<int>, bool>> Runs()
        {
            List<KeyValuePair<List<int>, bool>> runs = new List<KeyValuePair<List<int>, bool>>();
            foreach (polymixelement pme in pmelist)
            {
                runs.Add(new KeyValuePair<List<int>, bool>(pme.nodelist, pme.pmtype == polymixtype.Stream_Closed));
            }
            return runs;
        }

        public override List<int> AllNodes()
        {
            List<int> all = new List<int>(nodes);
            foreach (polymixelement pme in pmelist) all.AddRange(pme.nodelist);
            return all;
        }
    }
}

namespace mapwrap.net
{
    using penmapcore.net;

    /// <summary>
    /// The store's lists: nodes (coordinates, free or in a graphic) and graphics.
    /// </summary>
    public class surveywrap
    {
        List<coord> nodes = new List<coord>();
        List<bool> freeflags = new List<bool>();
        List<nodedata> data = new List<nodedata>();
        List<graphics> gfx = new List<graphics>();
        List<string> report = new List<string>();

        public bool PausedState;

        public void Clear()
        {
            nodes.Clear();
            freeflags.Clear();
            data.Clear();
            gfx.Clear();
            report.Clear();
        }

        public int NODE_Count
        {
            get { return nodes.Count; }
        }

        /// <summary>
        /// The count of node records (a "freenode" is any node's record, as GetAnyFreenode
        /// hands out): the callers walk node indices up to it.
        /// </summary>
        public int NODE_FreenodeCount
        {
            get { return nodes.Count; }
        }

        public int NODE_Add(coord c, bool free)
        {
            nodes.Add(new coord(c));
            freeflags.Add(free);
            data.Add(new nodedata());
            return nodes.Count - 1;
        }

        /// <summary>
        /// The point number, code and notes of node index.
        /// </summary>
        public nodedata NODE_Data(int index)
        {
            return data[index];
        }

        public bool NODE_IsFree(int index)
        {
            return freeflags[index];
        }

        /// <summary>
        /// Drops the newest node (an undone entry).
        /// </summary>
        public void NODE_RemoveLast()
        {
            int i = nodes.Count - 1;
            nodes.RemoveAt(i);
            freeflags.RemoveAt(i);
            data.RemoveAt(i);
        }

        public coord NODE_Get(int index)
        {
            return nodes[index];
        }

        public int GFX_ListCount
        {
            get { return gfx.Count; }
        }

        public int GFX_Add(graphics g)
        {
            gfx.Add(g);
            return gfx.Count - 1;
        }

        public void GFX_Replace(graphics g, int index)
        {
            gfx[index] = g;
        }

        /// <summary>
        /// The recording of this session: the lines written to the survey's .rec, oldest first.
        /// </summary>
        public List<string> Report
        {
            get { return report; }
        }

        /// <summary>
        /// The survey units changed: the recording notes the new unit from here on.
        /// </summary>
        public void SURVEYUNITS_New()
        {
            report.Add(surveyfile.UnitsLine());
        }

        public graphics GFX_GetData(int index)
        {
            if (index < 0 || index >= gfx.Count) return null;
            return gfx[index];
        }
    }
}
