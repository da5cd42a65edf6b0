using System;
using System.Collections.Generic;
using System.Drawing;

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
        /// <summary>
        /// The graphic the code's points go into, -1 before its first point.
        /// </summary>
        public int GFXindex = -1;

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

        // Coding in the field (area #16).
        public void AddSnapRoute(List<partholder> parts)
        {
            throw new NotImplementedException();
        }

        public bool processRequest_ChangeGraphic(escodetype newgraphic)
        {
            throw new NotImplementedException();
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
        public void draw(Graphics g, transform t, store st, bool highlight, bool withnodes)
        {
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
