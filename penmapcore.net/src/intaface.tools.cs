using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The identify and edit tools: a tool chosen from the ID or edit picker takes the next
    /// taps on the map (EditToolTap) and acts on the node or graphic tapped.
    /// </summary>
    public partial class intaface
    {
        public enum edittool
        {
            none,
            id_node,
            id_graphic,
            id_measure,
            id_orthogonal,
            delete,
            offsets,
            polypath,
            splitdistance,
            replacesection,
            splitarea,
            clipboard,
            gfxselect,
            backgroundgraphic,
        }

        public edittool EditTool = edittool.none;
        public bool EditToolAsk;
        List<coord> toolcoords = new List<coord>();
        List<int> toolnodes = new List<int>();

        /// <summary>
        /// A tap is taken this many pixels about a node or line.
        /// </summary>
        public const int TapTolerance = 15;

        void StartTool(edittool tool)
        {
            // a tool still running ends first (its overlay closes)
            EndTool();
            EditTool = tool;
            SendTopMessageStripEvent(GalsaNor.AATools.GetTrText("_TapMap", "Tap the map"), true, 3000, false);
        }

        /// <summary>
        /// Ends the running tool and closes its overlay.
        /// </summary>
        public void EndTool()
        {
            if (EditTool == edittool.id_measure) SendGeneralSignal(this, GeneralSignal.CLOSE_MEASURE_PICKER);
            if (EditTool == edittool.id_orthogonal) SendGeneralSignal(this, GeneralSignal.CLOSE_ORTHOPHOTO_PICKER);
            EditTool = edittool.none;
            toolcoords.Clear();
            toolnodes.Clear();
        }

        #region picking
        /// <summary>
        /// The live node nearest the canvas point within the tap tolerance, -1 for none; points
        /// only, vertices of graphics only, or both.
        /// </summary>
        public int NearestNode(int x, int y, bool points, bool vertices)
        {
            coord c = global.t.PixelToUser(x, y);
            double best = global.t.ScaleToUser(TapTolerance);
            int bi = -1;
            for (int i = 0; i < st.WRAP.NODE_Count; i++)
            {
                bool free = st.WRAP.NODE_IsFree(i);
                if ((free && !points) || (!free && !vertices) || !st.IsLiveNode(i)) continue;
                coord n = st.coordAtIndex(i);
                if (!n.IsValid()) continue;
                double d = Math.Sqrt((n.x - c.x) * (n.x - c.x) + (n.y - c.y) * (n.y - c.y));
                if (d <= best)
                {
                    best = d;
                    bi = i;
                }
            }
            return bi;
        }

        /// <summary>
        /// The live graphic with a segment (or, for an area, its inside) nearest the canvas point
        /// within the tap tolerance, -1 for none.
        /// </summary>
        public int NearestGraphic(int x, int y)
        {
            coord c = global.t.PixelToUser(x, y);
            double best = global.t.ScaleToUser(TapTolerance);
            int bi = -1;
            foreach (int gi in st.LiveGraphics())
            {
                foreach (exchangeitem it in exchange.FromGraphic(st, gi))
                {
                    double d = DistanceToRun(c, it.coords, it.closed);
                    if (it.closed && Inside(c, it.coords)) d = Math.Min(d, best);
                    if (d < best || (d == best && bi < 0))
                    {
                        best = d;
                        bi = gi;
                    }
                }
            }
            return bi;
        }

        static double DistanceToSegment(coord p, coord a, coord b)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            double len2 = dx * dx + dy * dy;
            double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.x - a.x) * dx + (p.y - a.y) * dy) / len2));
            double ex = a.x + t * dx - p.x, ey = a.y + t * dy - p.y;
            return Math.Sqrt(ex * ex + ey * ey);
        }

        static double DistanceToRun(coord p, List<coord> run, bool closed)
        {
            double best = double.MaxValue;
            int n = run.Count;
            for (int i = 0; i + 1 < n + (closed ? 1 : 0); i++) best = Math.Min(best, DistanceToSegment(p, run[i], run[(i + 1) % n]));
            if (n == 1) best = DistanceToSegment(p, run[0], run[0]);
            return best;
        }

        static bool Inside(coord p, List<coord> ring)
        {
            bool inside = false;
            for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
            {
                if (((ring[i].y > p.y) != (ring[j].y > p.y)) && (p.x < (ring[j].x - ring[i].x) * (p.y - ring[i].y) / (ring[j].y - ring[i].y) + ring[i].x)) inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// The tapped place: a node's coordinate when one is within the tolerance, else the
        /// canvas point in survey units.
        /// </summary>
        coord SnappedCoord(int x, int y)
        {
            int ni = NearestNode(x, y, true, true);
            return ni >= 0 ? new coord(st.coordAtIndex(ni)) : global.t.PixelToUser(x, y);
        }
        #endregion

        /// <summary>
        /// A tap on the map while a tool runs; false when no tool runs (the tap is the map's).
        /// </summary>
        public bool EditToolTap(int x, int y)
        {
            if (EditTool == edittool.none) return false;
            switch (EditTool)
            {
                case edittool.id_node:
                    {
                        int ni = NearestNode(x, y, true, true);
                        if (ni >= 0)
                        {
                            EndTool();
                            ShowLines(NodeDetails(ni), GalsaNor.AATools.GetTrText("_IDnode", "Node"));
                        }
                        break;
                    }
                case edittool.id_graphic:
                    {
                        int gi = NearestGraphic(x, y);
                        if (gi >= 0)
                        {
                            EndTool();
                            ShowLines(GraphicDetails(gi), GalsaNor.AATools.GetTrText("_IDgraphic", "Graphic"));
                        }
                        break;
                    }
                case edittool.id_measure:
                    {
                        // the first tap fixes the start; each later tap measures from it
                        toolcoords.Add(SnappedCoord(x, y));
                        SendGeneralSignalPlus(this, GeneralSignalPlus.InfoPicker_Measure, Measure(toolcoords[0], toolcoords[toolcoords.Count - 1]));
                        break;
                    }
                case edittool.id_orthogonal:
                    {
                        // two taps give the base line A-B; each later tap its chainages and offset
                        toolcoords.Add(SnappedCoord(x, y));
                        if (toolcoords.Count >= 3) SendGeneralSignalPlus(this, GeneralSignalPlus.InfoPicker_Orthogonal, Orthogonal(toolcoords[0], toolcoords[1], toolcoords[toolcoords.Count - 1]));
                        break;
                    }
                case edittool.delete:
                    {
                        int ni = NearestNode(x, y, true, false);
                        int gi = ni < 0 ? NearestGraphic(x, y) : -1;
                        if (ni < 0 && gi < 0) break;
                        EndTool();
                        if (EditToolAsk && messx_2Choice(null, GalsaNor.AATools.GetTrText("_Delete", "Delete"), GalsaNor.AATools.GetTrText("_Cancel", "Cancel"), GalsaNor.AATools.GetTrText("_Delete", "Delete")) != 0) break;
                        if (ni >= 0) new PointManTools(this).DeleteNode(ni);
                        else DeleteGraphic(gi);
                        RedrawMap(RedrawMapMode.full, 0);
                        break;
                    }
                case edittool.offsets:
                    {
                        int gi = NearestGraphic(x, y);
                        if (gi < 0) break;
                        EndTool();
                        string text = AskText("2.0");
                        if (text == null) break;
                        foreach (string f in text.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            double d = primitives.getdouble(f, double.NaN);
                            if (!double.IsNaN(d) && d != 0) AddOffsetGraphic(gi, d);
                        }
                        RedrawMap(RedrawMapMode.full, 0);
                        break;
                    }
                case edittool.polypath:
                    {
                        int ni = NearestNode(x, y, false, true);
                        if (ni < 0) break;
                        toolnodes.Add(ni);
                        if (toolnodes.Count < 2) break;
                        int a = toolnodes[0], b = toolnodes[1];
                        EndTool();
                        List<int> path = FindPath(a, b);
                        if (path == null)
                        {
                            SendTopMessageStripEvent(GalsaNor.AATools.GetTrText("_NoPath", "No path"), true, 3000, false);
                            break;
                        }
                        st.AddGraphic(NewLine(path, LayerOfNode(a)));
                        SendTopMessageStripEvent(exchange.Length(st.CoordsOf(path), false).ToString("F3", CultureInfo.InvariantCulture) + " " + GetSurveyUnitSuffix(), true, 5000, false);
                        RedrawMap(RedrawMapMode.full, 0);
                        break;
                    }
                case edittool.splitdistance:
                    {
                        int gi = NearestGraphic(x, y);
                        if (gi < 0 || st.WRAP.GFX_GetData(gi).id == graphic.area) break;
                        EndTool();
                        string text = AskText("");
                        if (text == null) break;
                        double d = primitives.getdouble(text, double.NaN);
                        if (!double.IsNaN(d)) SplitLineAtDistance(gi, d);
                        RedrawMap(RedrawMapMode.full, 0);
                        break;
                    }
                case edittool.replacesection:
                case edittool.splitarea:
                    {
                        // two nodes of one graphic: the section between them is replaced (or the
                        // area split) by what is measured next, from the first to the second; the
                        // window asks which graphics hold both (Request_PolyGraphics_...)
                        int ni = NearestNode(x, y, false, true);
                        if (ni < 0) break;
                        toolnodes.Add(ni);
                        if (toolnodes.Count < 2) break;
                        ReplaceSectionSpec spec = new ReplaceSectionSpec();
                        spec.StartNodeIndex = toolnodes[0];
                        spec.EndNodeIndex = toolnodes[1];
                        bool split = EditTool == edittool.splitarea;
                        EndTool();
                        if (spec.StartNodeIndex == spec.EndNodeIndex)
                        {
                            SendTopMessageStripEvent(GalsaNor.AATools.GetTrText("_Notavail", "Not available"), true, 3000, false);
                            break;
                        }
                        SendGeneralSignalPlus(this, split ? GeneralSignalPlus.PolyGraphics_SelectGFXsection : GeneralSignalPlus.PolyGraphics_SelectFinished, spec);
                        break;
                    }
                case edittool.gfxselect:
                    {
                        // one of the graphics offered by addgfxselectortool
                        int gi = NearestGraphic(x, y);
                        if (gi < 0 || !gfxselect.Contains(gi)) break;
                        EndTool();
                        gfxselectspec.GFXindex = gi;
                        SendGeneralSignalPlus(this, gfxselectsignal, gfxselectspec);
                        break;
                    }
                case edittool.backgroundgraphic:
                    {
                        int gi = NearestGraphic(x, y);
                        if (gi < 0 || !BackgroundGraphics().Contains(gi)) break;
                        EndTool();
                        ShowLines(GraphicDetails(gi), GalsaNor.AATools.GetTrText("_IDgraphic", "Graphic"));
                        break;
                    }
                case edittool.clipboard:
                    {
                        int ni = NearestNode(x, y, true, false);
                        int gi = ni < 0 ? NearestGraphic(x, y) : -1;
                        if (ni < 0 && gi < 0) break;
                        EndTool();
                        CopyToClipboard(ni >= 0 ? new List<exchangeitem> { exchange.FromNode(st, ni) } : exchange.FromGraphic(st, gi));
                        break;
                    }
            }
            return true;
        }

        #region tool work
        void ShowLines(List<string> lines, string title)
        {
            Form_GeneralChoose fgc = new Form_GeneralChoose(lines, title, 9f, true);
            global.Show_Dialog(fgc);
        }

        /// <summary>
        /// A line of text from the keyboard, null on cancel.
        /// </summary>
        internal string AskText(string init)
        {
            form_popkeyboard kb = new form_popkeyboard(init, "");
            if (global.Show_Dialog(kb) != DialogResult.OK) return null;
            return kb.backstring;
        }

        public List<string> NodeDetails(int ni)
        {
            nodeinfo info = st.NodeInfo(ni);
            coord c = st.coordAtIndex(ni);
            List<string> l = new List<string>();
            l.Add(GalsaNor.AATools.GetTrText("_PMV1", "Name") + ": " + info.name);
            l.Add(GalsaNor.AATools.GetTrText("_PMV2", "Code") + ": " + info.code);
            l.Add(GalsaNor.AATools.GetTrText("_PMV3", "Method") + ": " + info.method);
            l.Add(GalsaNor.AATools.GetTrText("$_Easting", "Easting") + ": " + c.xformatted());
            l.Add(GalsaNor.AATools.GetTrText("$_Northing", "Northing") + ": " + c.yformatted());
            l.Add(GalsaNor.AATools.GetTrText("$_Level", "Level") + ": " + c.zformatted());
            return l;
        }

        public List<string> GraphicDetails(int gi)
        {
            graphics g = st.WRAP.GFX_GetData(gi);
            List<string> l = new List<string>();
            l.Add(GalsaNor.AATools.GetTrText("_Layer", "Layer") + ": " + (g.layer == null ? "" : g.layer.name));
            foreach (exchangeitem it in exchange.FromGraphic(st, gi))
            {
                l.Add(GalsaNor.AATools.GetTrText("_Nodes", "Nodes") + ": " + it.coords.Count);
                if (it.closed)
                {
                    LineAreaInfo la = trig.REAGetPolygonData(it.coords);
                    l.Add(GalsaNor.AATools.GetTrText("_Perimeter", "Perimeter") + ": " + la.Perimeter.ToString("F3", CultureInfo.InvariantCulture));
                    l.Add(GalsaNor.AATools.GetTrText("_Area", "Area") + ": " + la.Area.ToString("F3", CultureInfo.InvariantCulture));
                }
                else
                {
                    l.Add(GalsaNor.AATools.GetTrText("_Length", "Length") + ": " + exchange.Length(it.coords, false).ToString("F3", CultureInfo.InvariantCulture));
                }
            }
            return l;
        }

        /// <summary>
        /// Distance and bearing (radians clockwise from grid north) from a to b.
        /// </summary>
        public static MeasureDisplay Measure(coord a, coord b)
        {
            MeasureDisplay md = new MeasureDisplay();
            double dx = b.x - a.x, dy = b.y - a.y;
            md.distance = Math.Sqrt(dx * dx + dy * dy);
            double brg = Math.Atan2(dx, dy);
            if (brg < 0) brg += 2 * Math.PI;
            md.bearing = brg;
            return md;
        }

        /// <summary>
        /// p against the base line a-b: chain1 along it from a, chain2 back from b, offset square
        /// to it (right of a-b positive); mode good when the foot lies between a and b.
        /// </summary>
        public static OrthogonalDisplay Orthogonal(coord a, coord b, coord p)
        {
            OrthogonalDisplay od = new OrthogonalDisplay();
            double dx = b.x - a.x, dy = b.y - a.y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            if (len == 0) return od;
            double ux = dx / len, uy = dy / len;
            od.chain1 = (p.x - a.x) * ux + (p.y - a.y) * uy;
            od.chain2 = len - od.chain1;
            od.offset = (p.x - a.x) * uy - (p.y - a.y) * ux;
            od.mode = od.chain1 >= 0 && od.chain1 <= len ? OrthoMode.good : OrthoMode.big;
            return od;
        }

        /// <summary>
        /// The graphic goes (a point code's point with its node, as the point manager deletes it);
        /// undelete brings it back. The survey has changed.
        /// </summary>
        public void DeleteGraphic(int gi)
        {
            graphics g = st.WRAP.GFX_GetData(gi);
            if (g == null || !g.valid) return;
            if (exchange.PointCode(g) != null) { new PointManTools(this).DeleteNode(g.nodes[0]); return; }
            g.valid = false;
            st.RecordDelete(-1, gi);
            undelete.Add(delegate { g.valid = true; st.RecordDelete(-1, gi); });
        }

        graphics NewLine(List<int> nodes, layerrec layer)
        {
            graphics g = new graphics();
            g.id = graphic.line;
            g.nodes.AddRange(nodes);
            st.SetGraphicLayer(g, layer == null ? "" : layer.name);
            return g;
        }

        layerrec LayerOfNode(int ni)
        {
            foreach (int gi in st.LiveGraphics())
            {
                graphics g = st.WRAP.GFX_GetData(gi);
                if (g.AllNodes().Contains(ni)) return g.layer;
            }
            return null;
        }

        /// <summary>
        /// Adds a line parallel to graphic gi at distance d (right of its direction positive), its
        /// vertices on the bisectors of the corners.
        /// </summary>
        public int AddOffsetGraphic(int gi, double d)
        {
            graphics g = st.WRAP.GFX_GetData(gi);
            List<coord> run = st.CoordsOf(g.nodes);
            bool closed = g.id == graphic.area;
            List<coord> off = OffsetRun(run, d, closed);
            if (off == null) return -1;
            return st.AddGraphicOfCoords(g.id, off, g.layer == null ? "" : g.layer.name, "Offset");
        }

        public static List<coord> OffsetRun(List<coord> run, double d, bool closed)
        {
            int n = run.Count;
            if (n < 2) return null;
            List<coord> off = new List<coord>();
            for (int i = 0; i < n; i++)
            {
                // unit normals (to the right) of the segments before and after vertex i
                double nx1 = 0, ny1 = 0, nx2 = 0, ny2 = 0;
                bool hasprev = i > 0 || closed, hasnext = i < n - 1 || closed;
                if (hasprev) Normal(run[(i - 1 + n) % n], run[i], out nx1, out ny1);
                if (hasnext) Normal(run[i], run[(i + 1) % n], out nx2, out ny2);
                if (!hasprev) { nx1 = nx2; ny1 = ny2; }
                if (!hasnext) { nx2 = nx1; ny2 = ny1; }
                double bx = nx1 + nx2, by = ny1 + ny2;
                double dot = (bx * nx1 + by * ny1);
                if (Math.Abs(dot) < 1e-12) return null;
                double k = d / dot;
                off.Add(new coord(run[i].x + bx * k, run[i].y + by * k, run[i].z));
            }
            return off;
        }

        static void Normal(coord a, coord b, out double nx, out double ny)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            if (len == 0) { nx = 0; ny = 0; return; }
            nx = dy / len;
            ny = -dx / len;
        }

        /// <summary>
        /// The shortest run of nodes from a to b along the live graphics' segments, null when they
        /// are not joined.
        /// </summary>
        public List<int> FindPath(int a, int b)
        {
            Dictionary<int, List<int>> adj = new Dictionary<int, List<int>>();
            foreach (int gi in st.LiveGraphics())
            {
                foreach (KeyValuePair<List<int>, bool> run in st.WRAP.GFX_GetData(gi).Runs())
                {
                    List<int> r = run.Key;
                    for (int i = 0; i + 1 < r.Count + (run.Value ? 1 : 0); i++)
                    {
                        int p = r[i], q = r[(i + 1) % r.Count];
                        if (!adj.ContainsKey(p)) adj[p] = new List<int>();
                        if (!adj.ContainsKey(q)) adj[q] = new List<int>();
                        adj[p].Add(q);
                        adj[q].Add(p);
                    }
                }
            }
            // nodes at the same place join the graphics
            List<int> keys = new List<int>(adj.Keys);
            foreach (int p in keys)
                foreach (int q in keys)
                    if (p < q && SamePlace(p, q)) { adj[p].Add(q); adj[q].Add(p); }
            if (!adj.ContainsKey(a) || !adj.ContainsKey(b)) return null;

            Dictionary<int, double> dist = new Dictionary<int, double>();
            Dictionary<int, int> prev = new Dictionary<int, int>();
            List<int> open = new List<int>();
            dist[a] = 0;
            open.Add(a);
            while (open.Count > 0)
            {
                open.Sort(delegate(int u, int v) { return dist[u].CompareTo(dist[v]); });
                int cur = open[0];
                open.RemoveAt(0);
                if (cur == b) break;
                foreach (int nb in adj[cur])
                {
                    double nd = dist[cur] + Dist(cur, nb);
                    if (!dist.ContainsKey(nb) || nd < dist[nb])
                    {
                        dist[nb] = nd;
                        prev[nb] = cur;
                        if (!open.Contains(nb)) open.Add(nb);
                    }
                }
            }
            if (!dist.ContainsKey(b)) return null;
            List<int> path = new List<int>();
            for (int cur = b; ; cur = prev[cur])
            {
                if (path.Count == 0 || !SamePlace(path[path.Count - 1], cur)) path.Add(cur);
                if (cur == a) break;
            }
            path.Reverse();
            return path;
        }

        bool SamePlace(int p, int q)
        {
            return Dist(p, q) < 1e-6;
        }

        double Dist(int p, int q)
        {
            coord a = st.coordAtIndex(p), b = st.coordAtIndex(q);
            return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        /// <summary>
        /// Splits line gi at distance d along it from its first node into two lines (a new node
        /// where d falls inside a segment); false when d is not inside the line.
        /// </summary>
        public bool SplitLineAtDistance(int gi, double d)
        {
            graphics g = st.WRAP.GFX_GetData(gi);
            List<coord> run = st.CoordsOf(g.nodes);
            double total = exchange.Length(run, false);
            if (d <= 0 || d >= total) return false;
            double walked = 0;
            for (int i = 0; i + 1 < run.Count; i++)
            {
                double seg = Math.Sqrt((run[i + 1].x - run[i].x) * (run[i + 1].x - run[i].x) + (run[i + 1].y - run[i].y) * (run[i + 1].y - run[i].y));
                if (walked + seg < d)
                {
                    walked += seg;
                    continue;
                }
                double t = (d - walked) / seg;
                List<int> first = g.nodes.GetRange(0, i + 1);
                List<int> second = g.nodes.GetRange(i + 1, g.nodes.Count - i - 1);
                int split;
                if (t >= 1 - 1e-9) split = g.nodes[i + 1];
                else split = st.AddNamedNode(new coord(run[i].x + t * (run[i + 1].x - run[i].x), run[i].y + t * (run[i + 1].y - run[i].y), run[i].z + t * (run[i + 1].z - run[i].z)), "", "", "Split", false);
                if (first[first.Count - 1] != split) first.Add(split);
                if (second[0] != split) second.Insert(0, split);
                g.nodes = first;
                st.RecordGraphic(gi);
                graphics rest = NewLine(second, g.layer);
                rest.codename = g.codename;
                st.AddGraphic(rest);
                return true;
            }
            return false;
        }

        void CopyToClipboard(List<exchangeitem> items)
        {
            StringBuilder sb = new StringBuilder();
            foreach (exchangeitem it in items)
            {
                foreach (coord c in it.coords)
                    sb.Append(it.point ? it.name + "," : "").Append(c.ToString()).Append(it.point ? "," + it.code : "").Append("\r\n");
            }
            // the window puts what it is sent on the clipboard
            if (SendCoords != null) SendCoords(this, new MultiPurposeEventArgs(true, 0, sb.ToString()));
            SendTopMessageStripEvent(GalsaNor.AATools.GetTrText("_Copied", "Copied") + " " + items.Count, true, 3000, false);
        }

        /// <summary>
        /// Section replacement: the graphic of spec with its nodes from the start to the end node
        /// (walked backwards when reversewind) replaced by the run placed, which goes from the
        /// start node to the end node. Returns the new node list, null when the run is too short.
        /// </summary>
        public static List<int> ReplacedSection(List<int> nodes, bool closed, ReplaceSectionSpec spec, List<int> placed)
        {
            if (placed.Count < 2) return null;
            List<int> ring = new List<int>(nodes);
            if (spec.reversewind) ring.Reverse();
            int s = ring.IndexOf(spec.StartNodeIndex), e = ring.IndexOf(spec.EndNodeIndex);
            if (s < 0 || e < 0 || s == e) return null;
            List<int> result = new List<int>();
            if (closed)
            {
                // keep from the end node round to the start node, then the new run inside
                for (int i = e; ; i = (i + 1) % ring.Count)
                {
                    result.Add(ring[i]);
                    if (i == s) break;
                }
                result.AddRange(placed.GetRange(1, placed.Count - 2));
                return result;
            }
            if (s > e)
            {
                int t = s; s = e; e = t;
                placed = new List<int>(placed);
                placed.Reverse();
            }
            result.AddRange(ring.GetRange(0, s));
            result.AddRange(placed);
            result.AddRange(ring.GetRange(e + 1, ring.Count - e - 1));
            return result;
        }

        /// <summary>
        /// Area split: the ring cut along the run placed (from the start node to the end node)
        /// into the part from the start round to the end and the part from the end round to the
        /// start. Null when the run is too short.
        /// </summary>
        public static List<List<int>> SplitRing(List<int> nodes, ReplaceSectionSpec spec, List<int> placed)
        {
            if (placed.Count < 2) return null;
            int s = nodes.IndexOf(spec.StartNodeIndex), e = nodes.IndexOf(spec.EndNodeIndex);
            if (s < 0 || e < 0 || s == e) return null;
            List<int> inner = placed.GetRange(1, placed.Count - 2);
            List<int> a = new List<int>(), b = new List<int>();
            for (int i = s; ; i = (i + 1) % nodes.Count)
            {
                a.Add(nodes[i]);
                if (i == e) break;
            }
            List<int> back = new List<int>(inner);
            back.Reverse();
            a.AddRange(back);
            for (int i = e; ; i = (i + 1) % nodes.Count)
            {
                b.Add(nodes[i]);
                if (i == s) break;
            }
            b.AddRange(inner);
            return new List<List<int>> { a, b };
        }
        #endregion
    }
}
