using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace penmapcore.net
{
    /// <summary>
    /// The survey's own files. "name.pdn" holds the whole survey as text, one record a line, its
    /// fields split by tabs (a tab, line break or backslash inside a text is written \t, \n, \\):
    /// <code>
    /// PENMAP SURVEY	1
    /// UNITS	metric
    /// NEXT	&lt;point number&gt;	&lt;code&gt;	&lt;note 1&gt;	&lt;note 2&gt;	&lt;note 3&gt;
    /// CODES	&lt;the code file the survey's codes came from, empty if none&gt;
    /// LAYER	&lt;name&gt;	&lt;1 visible / 0 hidden&gt;
    /// NODE	&lt;point number&gt;	&lt;x&gt;	&lt;y&gt;	&lt;z&gt;	&lt;1 free / 0 in a graphic&gt;	&lt;code&gt;	&lt;note 1&gt;	&lt;note 2&gt;	&lt;note 3&gt;
    ///      	&lt;method&gt;	&lt;time, ISO 8601, empty if unknown&gt;	&lt;1 deleted / 0&gt;   (files without them read as "", unknown, 0)
    /// GFX	&lt;G plain / P polymix / T text / S symbol&gt;	&lt;graphic&gt;	&lt;layer index&gt;	&lt;1 valid / 0&gt;	&lt;node,node,...&gt;
    /// ELEM	&lt;polymixtype&gt;	&lt;node,node,...&gt;     (an element of the GFX before it)
    /// TEXT	&lt;text&gt;	&lt;height&gt;	&lt;rotation&gt;     (of the text GFX before it)
    /// SYMBOL	&lt;symbol name&gt;	&lt;height&gt;	&lt;width&gt;	&lt;rotation&gt;     (of the symbol GFX before it)
    /// RESECT	&lt;station node&gt;	&lt;ResectionType&gt;	&lt;station x,y,z&gt;	&lt;instrument height&gt;	&lt;orientation, radians&gt;	&lt;scale&gt;
    ///      	&lt;residual&gt;	&lt;order made&gt;	&lt;backsight x,y,z&gt;	&lt;known points x,y,z;x,y,z;...&gt;   (a total-station set-up)
    /// </code>
    /// Nodes and graphics are numbered in the order of their lines, from 0; numbers use '.' as
    /// the decimal point. "name.rec", beside the project, is the recording: the same header, then
    /// the records in the order the work was done, with "ADDTO	&lt;graphic&gt;	&lt;node&gt;" when a node
    /// joins a graphic, a GFX line with the graphic's number after its fields when a graphic was
    /// changed (it replaces that graphic), a NODE line with the node's number after its fields
    /// when its number, code or notes were edited (they replace the node's), "UNDO" when the
    /// newest entry was taken back, and after a delete or an undelete (or a stake-out's move of
    /// the node) "DELNODE	&lt;node&gt;	&lt;x,y,z&gt;	&lt;1 deleted / 0&gt;" and "VALID	&lt;graphic&gt;	&lt;1 valid / 0&gt;";
    /// a survey is repaired by replaying it. Unknown records are skipped, so later versions may
    /// add their own.
    /// </summary>
    public static class surveyfile
    {
        public const string Header = "PENMAP SURVEY\t1";

        public static string UnitsLine()
        {
            return "UNITS\t" + global.distanceunit.ToString();
        }

        static string N(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        static double D(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static string Esc(string s)
        {
            if (s == null) return "";
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "").Replace("\n", "\\n");
        }

        public static string Unesc(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static string Join(List<int> nodes)
        {
            List<string> l = new List<string>();
            foreach (int n in nodes) l.Add(n.ToString(CultureInfo.InvariantCulture));
            return string.Join(",", l.ToArray());
        }

        static List<int> Split(string s)
        {
            List<int> l = new List<int>();
            foreach (string p in s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) l.Add(int.Parse(p, CultureInfo.InvariantCulture));
            return l;
        }

        public static string NodeLine(store st, int i)
        {
            coord c = st.WRAP.NODE_Get(i);
            nodedata d = st.WRAP.NODE_Data(i);
            return "NODE\t" + Esc(d.id) + "\t" + N(c.x) + "\t" + N(c.y) + "\t" + N(c.z) + "\t" + (st.WRAP.NODE_IsFree(i) ? "1" : "0")
                + "\t" + Esc(d.code) + "\t" + Esc(d.notes[0]) + "\t" + Esc(d.notes[1]) + "\t" + Esc(d.notes[2])
                + "\t" + Esc(d.method) + "\t" + (d.time == DateTime.MinValue ? "" : d.time.ToString("o", CultureInfo.InvariantCulture)) + "\t" + (d.deleted ? "1" : "0");
        }

        static string C(coord c)
        {
            return N(c.x) + "," + N(c.y) + "," + N(c.z);
        }

        static coord C(string s)
        {
            string[] p = s.Split(',');
            return new coord(D(p[0]), D(p[1]), D(p[2]));
        }

        public static string ResectionLine(int stationnode, resnode r)
        {
            List<string> known = new List<string>();
            foreach (coord k in r.knownpoints) known.Add(C(k));
            return "RESECT\t" + stationnode.ToString(CultureInfo.InvariantCulture) + "\t" + r.TypeOfResection.ToString() + "\t" + C(r.station) + "\t" + N(r.instht)
                + "\t" + N(r.orientation) + "\t" + N(r.scale) + "\t" + N(r.residual) + "\t" + r.made.ToString(CultureInfo.InvariantCulture)
                + "\t" + C(r.backsight) + "\t" + string.Join(";", known.ToArray());
        }

        /// <summary>
        /// The recording's lines of a delete or undelete: node ni's coordinate and deleted flag,
        /// graphic gi's validity (-1: none).
        /// </summary>
        public static List<string> DeleteLines(store st, int ni, int gi)
        {
            List<string> lines = new List<string>();
            if (ni >= 0) lines.Add("DELNODE\t" + ni.ToString(CultureInfo.InvariantCulture) + "\t" + C(st.WRAP.NODE_Get(ni)) + "\t" + (st.WRAP.NODE_Data(ni).deleted ? "1" : "0"));
            if (gi >= 0) lines.Add("VALID\t" + gi.ToString(CultureInfo.InvariantCulture) + "\t" + (st.WRAP.GFX_GetData(gi).valid ? "1" : "0"));
            return lines;
        }

        public static List<string> GraphicLines(graphics g)
        {
            List<string> lines = new List<string>();
            string kind = g is graphicspolymix ? "P" : g is graphicstext ? "T" : g is graphicssymbol ? "S" : "G";
            lines.Add("GFX\t" + kind + "\t" + g.id.ToString() + "\t" + g.layerindex.ToString(CultureInfo.InvariantCulture) + "\t" + (g.valid ? "1" : "0") + "\t" + Join(g.nodes) + "\t" + Esc(g.codename));
            graphicstext gt = g as graphicstext;
            if (gt != null) lines.Add("TEXT\t" + Esc(gt.text) + "\t" + N(gt.height) + "\t" + N(gt.rotation));
            graphicssymbol gs = g as graphicssymbol;
            if (gs != null) lines.Add("SYMBOL\t" + Esc(gs.symbolname) + "\t" + N(gs.height) + "\t" + N(gs.width) + "\t" + N(gs.rotation));
            graphicspolymix pm = g as graphicspolymix;
            if (pm != null)
            {
                foreach (polymixelement e in pm.pmelist) lines.Add("ELEM\t" + e.pmtype.ToString() + "\t" + Join(e.nodelist));
            }
            return lines;
        }

        public static string LayerLine(layerrec l)
        {
            return "LAYER\t" + Esc(l.name) + "\t" + (l.visible ? "1" : "0");
        }

        public static string NextLine(ESCode_PointSystem ps)
        {
            return "NEXT\t" + Esc(ps.GetCurrentPointID().ToString()) + "\t" + Esc(ps.GetCode(-1)) + "\t" + Esc(ps.GetNote(1, -1)) + "\t" + Esc(ps.GetNote(2, -1)) + "\t" + Esc(ps.GetNote(3, -1));
        }

        /// <summary>
        /// The whole survey as the lines of a .pdn.
        /// </summary>
        public static List<string> Lines(store st)
        {
            List<string> lines = new List<string>();
            lines.Add(Header);
            lines.Add(UnitsLine());
            lines.Add(NextLine(st.pointsystem));
            lines.Add("CODES\t" + Esc(st.FileName_Codes));
            foreach (layerrec l in st.layers) lines.Add(LayerLine(l));
            for (int i = 0; i < st.WRAP.NODE_Count; i++) lines.Add(NodeLine(st, i));
            for (int i = 0; i < st.WRAP.GFX_ListCount; i++) lines.AddRange(GraphicLines(st.WRAP.GFX_GetData(i)));
            foreach (KeyValuePair<int, resnode> kv in st.resections) lines.Add(ResectionLine(kv.Key, kv.Value));
            return lines;
        }

        public static void Write(store st, string filename)
        {
            File.WriteAllLines(filename, Lines(st).ToArray(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Reads a .pdn or a recording into the (emptied) store. False when the file is not a
        /// survey or a record of it cannot be read; the store then holds what was read before.
        /// </summary>
        public static bool Read(store st, string filename)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filename, Encoding.UTF8);
            }
            catch (Exception e)
            {
                primitives.diagnostic("surveyfile.Read " + filename + ": " + e.Message);
                return false;
            }
            if (lines.Length == 0 || !lines[0].StartsWith("PENMAP SURVEY\t")) return false;
            graphics last = null;
            try
            {
                for (int li = 1; li < lines.Length; li++)
                {
                    string[] f = lines[li].Split('\t');
                    switch (f[0])
                    {
                        case "UNITS":
                            break;
                        case "NEXT":
                            st.pointsystem.SetCurrentPointID(new PNholder(Unesc(f[1])));
                            st.pointsystem.PutCode(Unesc(f[2]));
                            for (int n = 1; n <= 3; n++) st.pointsystem.PutNote(n, Unesc(f[2 + n]));
                            break;
                        case "CODES":
                            st.FileName_Codes = Unesc(f[1]);
                            break;
                        case "LAYER":
                            layerrec l = new layerrec();
                            l.name = Unesc(f[1]);
                            l.visible = f.Length < 3 || f[2] != "0";
                            st.layers.Add(l);
                            break;
                        case "NODE":
                            int ni = f.Length > 13 ? int.Parse(f[13], CultureInfo.InvariantCulture) : st.WRAP.NODE_Add(new coord(D(f[2]), D(f[3]), D(f[4])), f[5] == "1");
                            nodedata d = st.WRAP.NODE_Data(ni);
                            d.id = Unesc(f[1]);
                            d.code = Unesc(f[6]);
                            for (int n = 0; n < 3; n++) d.notes[n] = Unesc(f[7 + n]);
                            if (f.Length < 13) break;
                            d.method = Unesc(f[10]);
                            if (f[11] != "") d.time = DateTime.Parse(f[11], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                            d.deleted = f[12] == "1";
                            break;
                        case "GFX":
                            last = f[1] == "P" ? new graphicspolymix() : f[1] == "T" ? new graphicstext() : f[1] == "S" ? new graphicssymbol() : new graphics();
                            last.id = (graphic)Enum.Parse(typeof(graphic), f[2]);
                            last.layerindex = int.Parse(f[3], CultureInfo.InvariantCulture);
                            if (last.layerindex >= 0 && last.layerindex < st.layers.Count) last.layer = st.layers[last.layerindex];
                            last.valid = f[4] == "1";
                            last.nodes = Split(f[5]);
                            if (f.Length > 6) last.codename = Unesc(f[6]);
                            if (f.Length > 7) st.WRAP.GFX_Replace(last, int.Parse(f[7], CultureInfo.InvariantCulture));
                            else st.WRAP.GFX_Add(last);
                            break;
                        case "TEXT":
                            graphicstext gt = (graphicstext)last;
                            gt.text = Unesc(f[1]);
                            gt.height = D(f[2]);
                            gt.rotation = D(f[3]);
                            break;
                        case "SYMBOL":
                            graphicssymbol gs = (graphicssymbol)last;
                            gs.symbolname = Unesc(f[1]);
                            gs.height = D(f[2]);
                            gs.width = D(f[3]);
                            gs.rotation = D(f[4]);
                            break;
                        case "ELEM":
                            polymixelement e = new polymixelement();
                            e.pmtype = (polymixtype)Enum.Parse(typeof(polymixtype), f[1]);
                            e.nodelist = Split(f[2]);
                            ((graphicspolymix)last).pmelist.Add(e);
                            break;
                        case "ADDTO":
                            // As store.AddNode: into the last element of a polymix.
                            graphics g = st.WRAP.GFX_GetData(int.Parse(f[1], CultureInfo.InvariantCulture));
                            int node = int.Parse(f[2], CultureInfo.InvariantCulture);
                            graphicspolymix gp = g as graphicspolymix;
                            if (gp != null && gp.pmelist.Count > 0) gp.pmelist[gp.pmelist.Count - 1].nodelist.Add(node);
                            else g.nodes.Add(node);
                            break;
                        case "UNDO":
                            st.RemoveNewestNode();
                            break;
                        case "DELNODE":
                            int dn = int.Parse(f[1], CultureInfo.InvariantCulture);
                            st.WRAP.NODE_Get(dn).copyfrom(C(f[2]));
                            st.WRAP.NODE_Data(dn).deleted = f[3] == "1";
                            break;
                        case "VALID":
                            st.WRAP.GFX_GetData(int.Parse(f[1], CultureInfo.InvariantCulture)).valid = f[2] == "1";
                            break;
                        case "RESECT":
                            resnode r = new resnode();
                            r.TypeOfResection = (ResectionType)Enum.Parse(typeof(ResectionType), f[2]);
                            r.station = C(f[3]);
                            r.instht = D(f[4]);
                            r.orientation = D(f[5]);
                            r.scale = D(f[6]);
                            r.residual = D(f[7]);
                            r.made = int.Parse(f[8], CultureInfo.InvariantCulture);
                            r.backsight = C(f[9]);
                            foreach (string k in f[10].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) r.knownpoints.Add(C(k));
                            st.resections[int.Parse(f[1], CultureInfo.InvariantCulture)] = r;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                primitives.diagnostic("surveyfile.Read " + filename + ": " + e.Message);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// What a node carries besides its coordinates: point number, code and three notes.
    /// </summary>
    public class nodedata
    {
        public string id = "";
        public string code = "";
        public string[] notes = new string[] { "", "", "" };
        public string method = "";
        public DateTime time = DateTime.MinValue;
        public bool deleted;

        public void Clear()
        {
            id = "";
            code = "";
            notes = new string[] { "", "", "" };
        }
    }
}
