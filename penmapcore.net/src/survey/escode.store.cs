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
                LastGFXindex = st.AddGraphic(pg);
                st.AddNode(c, pg);
                PointsPlaced++;
                CanUndo = false;
                CanRedo = false;
                return LastGFXindex;
            }
            if (GFXindex < 0)
            {
                GFXindex = st.AddGraphic(NewGraphic(graphic.line));
                PointsPlaced = 0;
            }
            graphics g = st.WRAP.GFX_GetData(GFXindex);
            st.AddNode(c, g);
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
            // a point of a text or symbol code carries the code's text or symbol
            if (kind == graphic.point && CurrentGraphic == escodetype.text)
            {
                graphicstext gt = new graphicstext();
                gt.text = CurrentPointCode != "" ? CurrentPointCode : (Definition == null ? Name : Definition.VisibleName);
                if (Definition != null && Definition.HasTextParams)
                {
                    gt.height = Definition.TextHeight > 0 ? Definition.TextHeight : 1;
                    gt.rotation = Definition.TextRotation;
                }
                g = gt;
            }
            else if (kind == graphic.point && CurrentGraphic == escodetype.symbol && Definition != null)
            {
                graphicssymbol gs = new graphicssymbol();
                gs.symbolname = Definition.SymbolName;
                gs.height = Definition.SafeSymbolHeight;
                gs.width = Definition.SafeSymbolWidth;
                gs.rotation = Definition.SafeSymbolRotation;
                g = gs;
            }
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
                foreach (coord c in outline) g.nodes.Add(st.AddNamedNode(c, "", "", "", false));
                g.id = graphic.area;
            }
            else if (close || CloseOnEnd || FeatureType == escodefeature.area || FeatureType == escodefeature.Boundary)
            {
                g.id = graphic.area;
            }
            if (g.nodes.Count < (g.id == graphic.area ? 3 : 2))
            {
                g.valid = false;
                st.RecordGraphic(gi);
                LastGFXindex = -1;
                return -1;
            }
            st.RecordGraphic(gi);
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
            iface.st.RecordGraphic(GFXindex);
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
            iface.st.RecordGraphic(GFXindex);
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
            iface.st.RecordGraphic(gfxindex);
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
            if (GFXindex < 0) GFXindex = st.AddGraphic(NewGraphic(graphic.line));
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
            st.RecordGraphic(GFXindex);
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

        /// <summary>
        /// Takes the symbols of a symbol file (.sdn) as the survey's.
        /// </summary>
        public void LoadSymbols(string path)
        {
            symbols = symbol.Read(path);
            FileName_Symbol = path;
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
        /// Draws the graphic in view t with its kind's style: an area filled light green with a
        /// dark green edge, a line blue; highlighted, a thick orange outline over it; withnodes,
        /// a small square on each of its nodes.
        /// </summary>
        public virtual void draw(Graphics g, transform t, store st, bool highlight, bool withnodes)
        {
            if (!valid) return;
            using (Brush areabrush = new SolidBrush(Color.FromArgb(255, 200, 230, 200)))
            using (Pen areapen = new Pen(Color.DarkGreen, 1))
            using (Pen linepen = new Pen(Color.Blue, 2))
            using (Pen hilitepen = new Pen(Color.Orange, Math.Max(3f, global.hilitepenthickness * 2f)))
            {
                foreach (KeyValuePair<List<int>, bool> run in Runs())
                {
                    List<PointF> pl = new List<PointF>();
                    foreach (int ni in run.Key)
                    {
                        coord c = st.coordAtIndex(ni);
                        if (c.IsValid()) pl.Add(t.UserToPixelF(c.x, c.y));
                    }
                    PointF[] pts = pl.ToArray();
                    if (withnodes)
                    {
                        foreach (PointF p in pts) g.DrawRectangle(areapen, p.X - 2, p.Y - 2, 4, 4);
                    }
                    if (pts.Length < 2) continue;
                    bool closed = run.Value && pts.Length > 2;
                    if (closed)
                    {
                        g.FillPolygon(areabrush, pts);
                        g.DrawPolygon(areapen, pts);
                    }
                    else
                    {
                        g.DrawLines(linepen, pts);
                    }
                    if (highlight)
                    {
                        if (closed) g.DrawPolygon(hilitepen, pts);
                        else g.DrawLines(hilitepen, pts);
                    }
                }
            }
        }
    }

    public partial class graphicstext
    {
        /// <summary>
        /// The text at its point, its height in the view's scale (6 pixels at least), turned by
        /// its rotation.
        /// </summary>
        public override void draw(Graphics g, transform t, store st, bool highlight, bool withnodes)
        {
            if (!valid || nodes.Count == 0) return;
            coord c = st.coordAtIndex(nodes[0]);
            if (!c.IsValid()) return;
            PointF p = t.UserToPixelF(c.x, c.y);
            PointF top = t.UserToPixelF(c.x, c.y + height);
            float px = Math.Max(6f, Math.Abs(top.Y - p.Y) + Math.Abs(top.X - p.X));
            System.Drawing.Drawing2D.Matrix was = g.Transform;
            using (Font font = new Font(FontFamily.GenericSansSerif, px, GraphicsUnit.Pixel))
            {
                g.TranslateTransform(p.X, p.Y);
                g.RotateTransform((float)rotation);
                g.DrawString(text, font, highlight ? Brushes.Orange : Brushes.DarkBlue, 0, -px);
                g.Transform = was;
            }
        }
    }

    public partial class graphicssymbol
    {
        /// <summary>
        /// The strokes of its symbol (store.symbols) round its point, scaled to its width and
        /// height and turned by its rotation; a symbol the survey lacks shows as a square.
        /// </summary>
        public override void draw(Graphics g, transform t, store st, bool highlight, bool withnodes)
        {
            if (!valid || nodes.Count == 0) return;
            coord c = st.coordAtIndex(nodes[0]);
            if (!c.IsValid()) return;
            symbol.defsymbol ds = st.symbols.Find(x => string.Compare(x.name, symbolname, StringComparison.OrdinalIgnoreCase) == 0);
            List<List<PointF>> strokes = ds != null ? ds.strokes : new List<List<PointF>> { new List<PointF> { new PointF(-0.5f, -0.5f), new PointF(0.5f, -0.5f), new PointF(0.5f, 0.5f), new PointF(-0.5f, 0.5f), new PointF(-0.5f, -0.5f) } };
            double r = rotation * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
            using (Pen pen = new Pen(highlight ? Color.Orange : Color.DarkGreen, 2))
            {
                foreach (List<PointF> stroke in strokes)
                {
                    List<PointF> pl = new List<PointF>();
                    foreach (PointF sp in stroke)
                    {
                        double x = sp.X * width, y = sp.Y * height;
                        pl.Add(t.UserToPixelF(c.x + x * cos + y * sin, c.y - x * sin + y * cos));
                    }
                    if (pl.Count > 1) g.DrawLines(pen, pl.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// The point numbers, point codes and notes of the survey's points (store.pointsystem): the
    /// current values are those the next entered point takes; node -1 asks for them, a node
    /// index for that node's own.
    /// </summary>
    public partial class ESCode_PointSystem
    {
        public bool supportsCodePlus3Notes = true;
        public PointFormat currentformat = PointFormat.bookcollect_J;

        PNholder currentid = new PNholder(1);
        string currentcode = "";
        string[] currentnotes = new string[] { "", "", "" };

        static nodedata NodeData(int node)
        {
            store st = global.thestore;
            if (st == null || !st.IsValidNodeIndex(node)) return null;
            return st.WRAP.NODE_Data(node);
        }

        /// <summary>
        /// Note 1, 2 or 3 of node (-1: the current one).
        /// </summary>
        public string GetNote(int noteindex, int node)
        {
            if (noteindex < 1 || noteindex > 3) return "";
            if (node < 0) return currentnotes[noteindex - 1];
            nodedata d = NodeData(node);
            return d == null ? "" : d.notes[noteindex - 1];
        }

        public void PutNote(int noteindex, string note)
        {
            if (noteindex < 1 || noteindex > 3) return;
            currentnotes[noteindex - 1] = note ?? "";
        }

        public void PutNotes(List<string> notes)
        {
            for (int i = 0; i < 3; i++) currentnotes[i] = (notes != null && i < notes.Count && notes[i] != null) ? notes[i] : "";
        }

        public string GetCode(int node)
        {
            if (node < 0) return currentcode;
            nodedata d = NodeData(node);
            return d == null ? "" : d.code;
        }

        public void PutCode(string code)
        {
            currentcode = code ?? "";
        }

        /// <summary>
        /// The point number the strip shows: the current one for -1, else the node's.
        /// </summary>
        public string getdisplaystrip(int node)
        {
            if (node < 0) return currentid.ToString();
            nodedata d = NodeData(node);
            return d == null ? "" : d.id;
        }

        public int getdisplaymaxlength()
        {
            // the longest point number of the survey
            store st = global.thestore;
            int max = 0;
            for (int i = 0; st != null && i < st.WRAP.NODE_Count; i++) max = Math.Max(max, st.NodeInfo(i).name.Length);
            return max;
        }

        public PNholder GetCurrentPointID()
        {
            return currentid;
        }

        public void SetCurrentPointID(PNholder id)
        {
            if (id != null && id.HasValidValue) currentid = id;
        }

        /// <summary>
        /// True when no point of the survey has that number yet.
        /// </summary>
        public bool ID_Available(PNholder id)
        {
            store st = global.thestore;
            if (id == null || !id.HasValidValue) return false;
            if (st == null) return true;
            string s = id.ToString();
            for (int i = 0; i < st.WRAP.NODE_Count; i++)
            {
                if (string.Compare(st.WRAP.NODE_Data(i).id, s, StringComparison.OrdinalIgnoreCase) == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// The next number after the current one that no point has: numbers count up; a text
        /// counts up its trailing digits ("A9" gives "A10", "A" gives "A1"); numeric starts over
        /// from 1 for a text. With set it becomes current.
        /// </summary>
        public PNholder getnextfreeID(bool numeric, bool set)
        {
            PNholder next = currentid;
            for (int guard = 0; guard < 1000000; guard++)
            {
                next = Increment(next, numeric);
                if (ID_Available(next)) break;
            }
            if (set) currentid = next;
            return next;
        }

        static PNholder Increment(PNholder id, bool numeric)
        {
            if (!id.HasValidValue) return new PNholder(1);
            if (!id.IsAlphaNumeric) return new PNholder(id.NumericID + 1);
            if (numeric) return new PNholder(1);
            string s = id.AlphanumID;
            int k = s.Length;
            while (k > 0 && char.IsDigit(s[k - 1])) k--;
            long n = 0;
            if (k < s.Length) long.TryParse(s.Substring(k), out n);
            return new PNholder(s.Substring(0, k) + (n + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Asks for the current point number on the pop-up keyboard; a number that a point
        /// already has is refused with a message.
        /// </summary>
        public void editdata()
        {
            form_popkeyboard kb = new form_popkeyboard(currentid.ToString(), "");
            if (global.Show_Dialog(kb) != System.Windows.Forms.DialogResult.OK) return;
            PNholder id = new PNholder(kb.backstring);
            if (!id.HasValidValue) return;
            if (!ID_Available(id))
            {
                System.Windows.Forms.MessageBox.Show(GalsaNor.AATools.GetTrText("_pnused", "Point number in use") + ": " + id.ToString());
                return;
            }
            currentid = id;
        }
    }
}
