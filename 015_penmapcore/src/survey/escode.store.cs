using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace penmapcore.net
{
    /// <summary>
    /// The members of a feature code that act on the survey store.
    /// </summary>
    public partial class escode
    {
        intaface iface;
        public escodedef Definition;
        public int UniqueID;
        public List<int> Section;

        public escode(intaface iface, escodedef def, int uniqueid)
        {
            this.iface = iface;
            Definition = def;
            UniqueID = uniqueid;
            if (def != null)
            {
                Name = def.Name;
                GISname = def.GISname;
                FeatureType = def.FeatureType;
                CurrentGraphic = def.DefaultGraphic;
                CurrentPointCode = def.DefaultPointCode;
            }
            Valid = def != null;
        }

        /// <summary>
        /// A code over an existing run of nodes (a section of a graphic).
        /// </summary>
        public escode(intaface iface, escodedef def, int uniqueid, List<int> section)
            : this(iface, def, uniqueid)
        {
            Section = section;
        }

        /// <summary>The graphic being measured by this code, -1 when none is open.</summary>
        public int GFXindex = -1;
        /// <summary>The last graphic this code made (for its GIS record).</summary>
        public int LastGFXindex = -1;
        List<int> redonodes = new List<int>();

        /// <summary>
        /// Nodes each graphic kind takes before it closes by itself: circles and rectangles.
        /// </summary>
        int NodesToFinish
        {
            get
            {
                switch (CurrentGraphic)
                {
                    case escodetype.circle1: return 1;
                    case escodetype.circle2:
                    case escodetype.rect2: return 2;
                    case escodetype.circle3:
                    case escodetype.rect3: return 3;
                }
                return 0;
            }
        }

        /// <summary>
        /// A measured or entered point under this code: a point code makes a point graphic of
        /// its own; a line or area code adds the node to the graphic it is measuring, opening one
        /// at the first node. Circles and rectangles close by themselves once they have their
        /// nodes. Returns the graphic's index.
        /// </summary>
        public int AddNode(coord c)
        {
            store st = iface.st;
            redonodes.Clear();
            if (FeatureType == escodefeature.point || FeatureType == escodefeature.NONE)
            {
                graphics pg = NewGraphic(graphic.point);
                pg.nodes.Add(st.WRAP.NODE_Add(c, false));
                LastGFXindex = st.WRAP.GFX_Add(pg);
                PointsPlaced++;
                CanUndo = false;
                CanRedo = false;
                return LastGFXindex;
            }
            int ni = st.WRAP.NODE_Add(c, false);
            if (GFXindex < 0)
            {
                GFXindex = st.WRAP.GFX_Add(NewGraphic(graphic.line));
                PointsPlaced = 0;
            }
            graphics g = st.WRAP.GFX_GetData(GFXindex);
            g.nodes.Add(ni);
            PointsPlaced++;
            Started = true;
            CanUndo = true;
            CanRedo = false;
            LastGFXindex = GFXindex;
            int gi = GFXindex;
            if (NodesToFinish > 0 && g.nodes.Count >= NodesToFinish) EndClose(true);
            return gi;
        }

        graphics NewGraphic(graphic kind)
        {
            graphics g = new graphics();
            g.id = kind;
            g.drawtype = CurrentGraphic;
            if (Definition != null)
            {
                g.layer.name = Definition.LayerName;
                g.layerindex = iface.st.GetLayerIndex(Definition.LayerName);
            }
            g.codename = Name;
            return g;
        }

        /// <summary>
        /// Ends the graphic being measured: an area code (or close-on-end) closes it into an
        /// area; circles and rectangles get their outline. A line of less than two nodes, or an
        /// area of less than three, is dropped. Returns the finished graphic's index, -1 if none.
        /// </summary>
        public int EndClose(bool close)
        {
            int gi = GFXindex;
            GFXindex = -1;
            Started = false;
            CanUndo = false;
            CanRedo = false;
            redonodes.Clear();
            store st = iface.st;
            graphics g = st.WRAP.GFX_GetData(gi);
            if (g == null) return -1;
            g.drawtype = CurrentGraphic;
            List<coord> outline = Outline(g);
            if (outline != null)
            {
                g.nodes.Clear();
                foreach (coord c in outline) g.nodes.Add(st.WRAP.NODE_Add(c, false));
                g.id = graphic.area;
            }
            else if (close || CloseOnEnd || FeatureType == escodefeature.area || FeatureType == escodefeature.Boundary)
            {
                g.id = graphic.area;
            }
            if (g.nodes.Count < (g.id == graphic.area ? 3 : 2))
            {
                g.valid = false;
                LastGFXindex = -1;
                return -1;
            }
            LastGFXindex = gi;
            return gi;
        }

        /// <summary>
        /// The outline of a circle or rectangle from its measured nodes, null for other graphics:
        /// circle1 round its centre with the code's radius, circle2 over a diameter, circle3
        /// through three points, rect2 a square on a side, rect3 a side and a point of the
        /// opposite side.
        /// </summary>
        List<coord> Outline(graphics g)
        {
            store st = iface.st;
            List<coord> p = new List<coord>();
            foreach (int ni in g.nodes) p.Add(st.coordAtIndex(ni));
            double cx, cy, r;
            switch (CurrentGraphic)
            {
                case escodetype.circle1:
                    if (p.Count < 1) return null;
                    return Circle(p[0].x, p[0].y, Definition == null ? 1.0 : Definition.SafeCircleRadius, p[0].z);
                case escodetype.circle2:
                    if (p.Count < 2) return null;
                    cx = (p[0].x + p[1].x) / 2;
                    cy = (p[0].y + p[1].y) / 2;
                    return Circle(cx, cy, Math.Sqrt((p[0].x - cx) * (p[0].x - cx) + (p[0].y - cy) * (p[0].y - cy)), p[0].z);
                case escodetype.circle3:
                    if (p.Count < 3) return null;
                    double ax = p[0].x, ay = p[0].y, bx = p[1].x, by = p[1].y, qx = p[2].x, qy = p[2].y;
                    double d = 2 * (ax * (by - qy) + bx * (qy - ay) + qx * (ay - by));
                    if (Math.Abs(d) < 1e-12) return null;
                    cx = ((ax * ax + ay * ay) * (by - qy) + (bx * bx + by * by) * (qy - ay) + (qx * qx + qy * qy) * (ay - by)) / d;
                    cy = ((ax * ax + ay * ay) * (qx - bx) + (bx * bx + by * by) * (ax - qx) + (qx * qx + qy * qy) * (bx - ax)) / d;
                    r = Math.Sqrt((ax - cx) * (ax - cx) + (ay - cy) * (ay - cy));
                    return Circle(cx, cy, r, p[0].z);
                case escodetype.rect2:
                case escodetype.rect3:
                    if (p.Count < 2) return null;
                    double sx = p[1].x - p[0].x, sy = p[1].y - p[0].y;
                    double len = Math.Sqrt(sx * sx + sy * sy);
                    if (len <= 0) return null;
                    // the unit normal to the left of the first side
                    double nx = -sy / len, ny = sx / len;
                    double w = len;
                    if (CurrentGraphic == escodetype.rect3)
                    {
                        if (p.Count < 3) return null;
                        w = (p[2].x - p[1].x) * nx + (p[2].y - p[1].y) * ny;
                    }
                    List<coord> rc = new List<coord>();
                    rc.Add(new coord(p[0]));
                    rc.Add(new coord(p[1]));
                    rc.Add(new coord(p[1].x + nx * w, p[1].y + ny * w, p[1].z));
                    rc.Add(new coord(p[0].x + nx * w, p[0].y + ny * w, p[0].z));
                    return rc;
            }
            return null;
        }

        static List<coord> Circle(double cx, double cy, double r, double z)
        {
            List<coord> cl = new List<coord>();
            const int steps = 36;
            for (int i = 0; i < steps; i++)
            {
                double a = 2 * Math.PI * i / steps;
                cl.Add(new coord(cx + r * Math.Cos(a), cy + r * Math.Sin(a), z));
            }
            return cl;
        }

        /// <summary>
        /// Takes back the last node of the graphic being measured; Redo puts it back.
        /// </summary>
        public void Undo()
        {
            graphics g = iface.st.WRAP.GFX_GetData(GFXindex);
            if (g == null || g.nodes.Count == 0) return;
            redonodes.Add(g.nodes[g.nodes.Count - 1]);
            g.nodes.RemoveAt(g.nodes.Count - 1);
            PointsPlaced--;
            CanUndo = g.nodes.Count > 0;
            CanRedo = true;
        }

        public void Redo()
        {
            graphics g = iface.st.WRAP.GFX_GetData(GFXindex);
            if (g == null || redonodes.Count == 0) return;
            g.nodes.Add(redonodes[redonodes.Count - 1]);
            redonodes.RemoveAt(redonodes.Count - 1);
            PointsPlaced++;
            CanUndo = true;
            CanRedo = redonodes.Count > 0;
        }

        /// <summary>
        /// Carries on measuring graphic gfxindex from one of its ends: from its first node when
        /// endnode is false (the graphic's nodes are turned round so that new nodes follow it).
        /// </summary>
        public void Extend(int gfxindex, bool endnode)
        {
            graphics g = iface.st.WRAP.GFX_GetData(gfxindex);
            if (g == null) return;
            if (!endnode) g.nodes.Reverse();
            g.id = graphic.line;
            GFXindex = gfxindex;
            LastGFXindex = gfxindex;
            PointsPlaced = g.nodes.Count;
            Started = true;
            CanUndo = true;
            redonodes.Clear();
        }

        /// <summary>
        /// Adds the nodes of a snapped route (parts of other graphics) to the graphic being
        /// measured, in order.
        /// </summary>
        public void AddSnapRoute(List<partholder> parts)
        {
            if (FeatureType == escodefeature.point || FeatureType == escodefeature.NONE) return;
            store st = iface.st;
            if (GFXindex < 0) GFXindex = st.WRAP.GFX_Add(NewGraphic(graphic.line));
            graphics g = st.WRAP.GFX_GetData(GFXindex);
            foreach (partholder ph in parts)
            {
                foreach (int ni in ph.nodes)
                {
                    if (g.nodes.Count > 0 && g.nodes[g.nodes.Count - 1] == ni) continue;
                    g.nodes.Add(ni);
                    PointsPlaced++;
                }
            }
            Started = g.nodes.Count > 0;
            LastGFXindex = GFXindex;
        }

        /// <summary>
        /// Changes the graphic the code draws; false for point codes, which draw no line.
        /// </summary>
        public bool processRequest_ChangeGraphic(escodetype newgraphic)
        {
            if (FeatureType == escodefeature.point || FeatureType == escodefeature.NONE) return false;
            CurrentGraphic = newgraphic;
            graphics g = iface.st.WRAP.GFX_GetData(GFXindex);
            if (g != null)
            {
                g.drawtype = newgraphic;
                if (NodesToFinish > 0 && g.nodes.Count >= NodesToFinish) EndClose(true);
            }
            return true;
        }
    }

    /// <summary>
    /// The survey's code library file: the script of escodedefbank, one line each.
    /// </summary>
    public partial class store
    {
        /// <summary>
        /// Takes the codes of a code file as the survey's; false when there is no such file.
        /// </summary>
        public bool LoadCodes(string path)
        {
            if (!File.Exists(path)) return false;
            codebank = new escodedefbank(new List<string>(File.ReadAllLines(path)));
            FileName_Codes = path;
            return true;
        }

        public void SaveCodes(string path)
        {
            File.WriteAllLines(path, codebank.GetScript().ToArray());
        }
    }

    public partial class graphics
    {
        /// <summary>
        /// The graphic's coordinates, one list per run of nodes.
        /// </summary>
        public List<List<coord>> Exploded()
        {
            List<List<coord>> runs = new List<List<coord>>();
            store st = global.thestore;
            foreach (KeyValuePair<List<int>, bool> run in Runs())
            {
                List<coord> cl = new List<coord>();
                foreach (int ni in run.Key) cl.Add(st.coordAtIndex(ni));
                runs.Add(cl);
            }
            return runs;
        }

        /// <summary>
        /// Draws the graphic through view t: its runs (closed ones as areas), highlighted in
        /// orange with the highlight pen's thickness, its nodes as small squares with withnodes.
        /// (Made real minimally by area #16, which highlights the feature of a GIS record; its
        /// styles are area #14's.)
        /// </summary>
        public void draw(Graphics g, transform t, store st, bool highlight, bool withnodes)
        {
            if (!valid) return;
            using (Pen pen = new Pen(highlight ? Color.Orange : Color.Blue, highlight ? global.hilitepenthickness : 1))
            {
                foreach (KeyValuePair<List<int>, bool> run in Runs())
                {
                    List<PointF> pts = new List<PointF>();
                    foreach (int ni in run.Key)
                    {
                        coord c = st.coordAtIndex(ni);
                        if (c.IsValid()) pts.Add(t.UserToPixelF(c.x, c.y));
                    }
                    if (pts.Count > 2 && run.Value) g.DrawPolygon(pen, pts.ToArray());
                    else if (pts.Count > 1) g.DrawLines(pen, pts.ToArray());
                    if (!withnodes) continue;
                    foreach (PointF p in pts) g.DrawRectangle(pen, p.X - 2, p.Y - 2, 4, 4);
                }
            }
        }
    }

    /// <summary>
    /// The point numbers, point codes and notes of the survey's points (store.pointsystem).
    /// Their work belongs to area #14.
    /// </summary>
    public partial class ESCode_PointSystem
    {
        public bool supportsCodePlus3Notes;
        public PointFormat currentformat = PointFormat.bookcollect_J;

        public string GetNote(int noteindex, int node)
        {
            throw new NotImplementedException();
        }

        public void PutNote(int noteindex, string note)
        {
            throw new NotImplementedException();
        }

        public void PutNotes(List<string> notes)
        {
            throw new NotImplementedException();
        }

        public string GetCode(int node)
        {
            throw new NotImplementedException();
        }

        public void PutCode(string code)
        {
            throw new NotImplementedException();
        }

        public string getdisplaystrip(int node)
        {
            throw new NotImplementedException();
        }

        public int getdisplaymaxlength()
        {
            throw new NotImplementedException();
        }

        public PNholder GetCurrentPointID()
        {
            throw new NotImplementedException();
        }

        public void SetCurrentPointID(PNholder id)
        {
            throw new NotImplementedException();
        }

        public bool ID_Available(PNholder id)
        {
            throw new NotImplementedException();
        }

        public PNholder getnextfreeID(bool numeric, bool set)
        {
            throw new NotImplementedException();
        }

        public void editdata()
        {
            throw new NotImplementedException();
        }
    }
}
