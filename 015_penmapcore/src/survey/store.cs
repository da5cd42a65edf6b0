using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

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
            pointsystem = new ESCode_PointSystem();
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
            WRAP.NODE_Add(c, true);
            if (redraw) owner.RedrawMap(RedrawMapMode.addition, 0);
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

        // Point numbers, node kinds and resections of the survey (area #14; resections #18).
        public void WipePointNumberData()
        {
            throw new NotImplementedException();
        }

        public point NodeTypeAtIndex(int index)
        {
            throw new NotImplementedException();
        }

        public void SendNodeIndex(int index)
        {
            throw new NotImplementedException();
        }

        public void GenerateTestPattern(int count)
        {
            throw new NotImplementedException();
        }

        public void REA_AddGIS(int gfxindex, escode code)
        {
            throw new NotImplementedException();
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
            if (!IsValidNodeIndex(stationnode)) stationnode = WRAP.NODE_Add(r.station, true);
            r.made = resections.Count == 0 ? 1 : resections.Count + 1;
            foreach (resnode o in resections.Values) r.made = Math.Max(r.made, o.made + 1);
            resections[stationnode] = r;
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
        /// Draws the survey with the view of iface: areas filled, lines, then every node as a
        /// small cross.
        /// </summary>
        public void Draw(Graphics g, intaface iface)
        {
            using (Brush areabrush = new SolidBrush(Color.FromArgb(255, 200, 230, 200)))
            using (Pen areapen = new Pen(Color.DarkGreen, 1))
            using (Pen linepen = new Pen(Color.Blue, 2))
            using (Pen nodepen = new Pen(Color.Red, 1))
            {
                for (int gi = 0; gi < WRAP.GFX_ListCount; gi++)
                {
                    graphics gfx = WRAP.GFX_GetData(gi);
                    if (gfx == null || !gfx.valid) continue;
                    foreach (KeyValuePair<List<int>, bool> run in gfx.Runs())
                    {
                        PointF[] pts = ScreenPoints(run.Key, iface);
                        if (pts.Length < 2) continue;
                        if (run.Value && pts.Length > 2)
                        {
                            g.FillPolygon(areabrush, pts);
                            g.DrawPolygon(areapen, pts);
                        }
                        else
                        {
                            g.DrawLines(linepen, pts);
                        }
                    }
                }
                for (int ni = 0; ni < WRAP.NODE_Count; ni++)
                {
                    coord c = WRAP.NODE_Get(ni);
                    if (!c.IsValid()) continue;
                    PointF p = iface.SurveyToScreen(c);
                    g.DrawLine(nodepen, p.X - 3, p.Y, p.X + 3, p.Y);
                    g.DrawLine(nodepen, p.X, p.Y - 3, p.X, p.Y + 3);
                }
            }
        }

        PointF[] ScreenPoints(List<int> nodes, intaface iface)
        {
            List<PointF> pts = new List<PointF>();
            foreach (int ni in nodes)
            {
                coord c = coordAtIndex(ni);
                if (c.IsValid()) pts.Add(iface.SurveyToScreen(c));
            }
            return pts.ToArray();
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
        List<graphics> gfx = new List<graphics>();

        public bool PausedState;

        public void Clear()
        {
            nodes.Clear();
            freeflags.Clear();
            gfx.Clear();
        }

        public int NODE_Count
        {
            get { return nodes.Count; }
        }

        public int NODE_FreenodeCount
        {
            get { return freeflags.FindAll(f => f).Count; }
        }

        public int NODE_Add(coord c, bool free)
        {
            nodes.Add(new coord(c));
            freeflags.Add(free);
            return nodes.Count - 1;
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

        // The recording's report and survey units (area #14).
        public List<string> Report
        {
            get { throw new NotImplementedException(); }
        }

        public void SURVEYUNITS_New()
        {
            throw new NotImplementedException();
        }

        public graphics GFX_GetData(int index)
        {
            if (index < 0 || index >= gfx.Count) return null;
            return gfx[index];
        }
    }
}
