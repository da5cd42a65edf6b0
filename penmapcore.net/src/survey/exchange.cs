/*
 * Converts a survey to and from a common list of exchange items, and writes or reads that list in
 * several file formats. FromStore, FromNode and FromGraphic flatten the store's points and graphic
 * runs into items. Each writer takes such a list, and each reader returns one that ToStore adds
 * back to the store. Point codes travel as points that carry their code, so the exports, the
 * template writer and the report list the same points. All numbers are written and parsed with the
 * invariant culture, so a decimal point is used whatever the machine's settings are.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace penmapcore.net
{
    /// <summary>
    /// One thing that goes through an export or import: a point (name, code, one coordinate) or a
    /// line on a layer, closed when it is an area (its first vertex is not repeated at the end).
    /// </summary>
    public class exchangeitem
    {
        /// <summary>
        /// True for a point, whose only coordinate used is coords[0]. False for a line or area,
        /// which needs two or more coordinates before ToStore keeps it.
        /// </summary>
        public bool point;
        /// <summary>
        /// Marks an area. Writers close it in their own way (a DXF flag, or a repeated first vertex
        /// in UNV and shapefiles), so the item never stores its first vertex twice.
        /// </summary>
        public bool closed;
        public string name = "";
        public string code = "";
        /// <summary>
        /// Used by the writers only for lines and areas; a point's grouping travels in its code
        /// instead.
        /// </summary>
        public string layer = "";
        public List<coord> coords = new List<coord>();
    }

    /// <summary>
    /// The survey's exports and imports: DXF (R12 ASCII), CSV node base, ESRI shapefile (PointZ,
    /// PolyLineZ, PolygonZ with dBase attributes), UNV (I-DEAS universal file, datasets 2411
    /// nodes and 82 trace lines) and the survey report.
    /// </summary>
    public static class exchange
    {
        /// <summary>
        /// Shared invariant format, so coordinates always use a decimal point and no group
        /// separators.
        /// </summary>
        static readonly NumberFormatInfo inv = NumberFormatInfo.InvariantInfo;

        #region store
        /// <summary>
        /// The survey's live points and graphics as exchange items.
        /// </summary>
        public static List<exchangeitem> FromStore(store st)
        {
            List<exchangeitem> items = new List<exchangeitem>();
            // Points come first, in the order PointNodes gives them, followed by every run of
            // every live graphic.
            foreach (int ni in st.PointNodes()) items.Add(FromNode(st, ni));
            foreach (int gi in st.LiveGraphics())
            {
                foreach (exchangeitem it in FromGraphic(st, gi))
                {
                    // Runs that yield no coordinates are dropped, so every item from here carries
                    // at least one coordinate.
                    if (it.coords.Count > 0) items.Add(it);
                }
            }
            return items;
        }

        /// <summary>
        /// One point as an exchange item.
        /// </summary>
        public static exchangeitem FromNode(store st, int ni)
        {
            exchangeitem it = new exchangeitem();
            it.point = true;
            it.name = st.NodeInfo(ni).name;
            it.code = st.NodeInfo(ni).code;
            it.coords.Add(st.coordAtIndex(ni));
            return it;
        }

        /// <summary>
        /// The code (without its number) of a point code's point, null for any other graphic.
        /// </summary>
        public static string PointCode(graphics g)
        {
            // Only a point graphic with exactly one node counts. Its code is the VisibleName of an
            // escodedef built from the graphic's code name. Null tells callers that the graphic is
            // an ordinary line or area.
            return g.id == graphic.point && g.nodes.Count == 1 ? new escodedef() { Name = g.codename }.VisibleName : null;
        }

        /// <summary>
        /// The survey's points in index order: its live free nodes and the live points of point
        /// codes, which pointcodes (emptied first) maps to their graphic.
        /// </summary>
        public static List<int> Points(store st, Dictionary<int, int> pointcodes)
        {
            // Starts from the free nodes. The point-code nodes are appended and the whole list is
            // sorted afterwards, so both kinds interleave by node index.
            List<int> nodes = st.PointNodes();
            // Cleared first, so a reused dictionary keeps no entries from an earlier call.
            pointcodes.Clear();
            foreach (int gi in st.LiveGraphics())
            {
                graphics g = st.WRAP.GFX_GetData(gi);
                // A point code whose node is no longer live is skipped. When two graphics share a
                // node, the later one in LiveGraphics wins in pointcodes.
                if (PointCode(g) != null && st.IsLiveNode(g.nodes[0])) { nodes.Add(g.nodes[0]); pointcodes[g.nodes[0]] = gi; }
            }
            nodes.Sort();
            return nodes;
        }

        /// <summary>
        /// One graphic's runs as exchange items.
        /// </summary>
        public static List<exchangeitem> FromGraphic(store st, int gi)
        {
            List<exchangeitem> items = new List<exchangeitem>();
            graphics g = st.WRAP.GFX_GetData(gi);
            // Each run is a node list with its closed flag, so one graphic may give several items.
            foreach (KeyValuePair<List<int>, bool> run in g.Runs())
            {
                exchangeitem it = new exchangeitem();
                it.closed = run.Value;
                // A graphic without a layer gets an empty layer, which the writers turn into their
                // default: layer 0 in DXF, NONE in UNV.
                it.layer = g.layer == null ? "" : g.layer.name;
                it.coords = st.CoordsOf(run.Key);
                // a point code's point goes as a point with that code
                if (PointCode(g) != null) { it = FromNode(st, run.Key[0]); it.code = PointCode(g); }
                items.Add(it);
            }
            return items;
        }

        /// <summary>
        /// Adds the items to the survey: points as free nodes, lines and areas as graphics.
        /// </summary>
        public static void ToStore(store st, List<exchangeitem> items, string method)
        {
            foreach (exchangeitem it in items)
            {
                // Points use only their first coordinate, and a line or area with fewer than two
                // coordinates is dropped without notice. closed picks an area graphic and open
                // picks a line. method is passed on with every node and graphic added.
                if (it.point)
                    st.AddNamedNode(it.coords[0], it.name, it.code, method, true);
                else if (it.coords.Count > 1)
                    st.AddGraphicOfCoords(it.closed ? graphic.area : graphic.line, it.coords, it.layer, method);
            }
        }
        #endregion

        #region DXF
        /// <summary>
        /// Writes one DXF group as two lines: the code right-aligned in three columns, then the
        /// value, each ended by CR LF. Example: code 8 with value WALL gives "  8" and "WALL".
        /// </summary>
        static void Group(StringBuilder sb, int code, string value)
        {
            sb.Append(code.ToString().PadLeft(3)).Append("\r\n").Append(value).Append("\r\n");
        }

        /// <summary>
        /// Writes a coordinate as groups 10, 20 and 30. The R format keeps every digit, so a value
        /// reads back exactly. A missing level (NaN) is written as 0.
        /// </summary>
        static void GroupXYZ(StringBuilder sb, coord c)
        {
            Group(sb, 10, c.x.ToString("R", inv));
            Group(sb, 20, c.y.ToString("R", inv));
            Group(sb, 30, (double.IsNaN(c.z) ? 0.0 : c.z).ToString("R", inv));
        }

        /// <summary>
        /// Trims the name and replaces each character of the listed set with an underscore; null or
        /// blank gives the default. Example: " KERB/EDGE " gives "KERB_EDGE".
        /// </summary>
        static string DxfLayer(string name, string dflt)
        {
            if (name == null || name.Trim().Length == 0) return dflt;
            StringBuilder sb = new StringBuilder();
            foreach (char ch in name.Trim()) sb.Append("<>/\\\":;?*|=`".IndexOf(ch) >= 0 ? '_' : ch);
            return sb.ToString();
        }

        /// <summary>
        /// Writes points as POINT with a TEXT of the point name beside it (layer = code, else
        /// POINTS), lines and areas as 3D POLYLINE (areas closed) on their layers, with the layer
        /// table.
        /// </summary>
        public static void WriteDXF(string path, List<exchangeitem> items, double textheight)
        {
            // The layer table must come before the entities, so a first pass gathers every layer
            // name in the order the items first use it, skipping duplicates.
            List<string> layers = new List<string>();
            foreach (exchangeitem it in items)
            {
                // Points go on a layer named by their code. The entity pass below computes the
                // same name again with the same default, so the table and the entities agree.
                string ln = it.point ? DxfLayer(it.code, "POINTS") : DxfLayer(it.layer, "0");
                if (!layers.Contains(ln)) layers.Add(ln);
            }
            // Layer 0 is always in the table, inserted first when no item uses it.
            if (!layers.Contains("0")) layers.Insert(0, "0");

            StringBuilder sb = new StringBuilder();
            // A minimal header whose only variable is the drawing version, AC1009, the R12 marker.
            Group(sb, 0, "SECTION"); Group(sb, 2, "HEADER");
            Group(sb, 9, "$ACADVER"); Group(sb, 1, "AC1009");
            Group(sb, 0, "ENDSEC");
            Group(sb, 0, "SECTION"); Group(sb, 2, "TABLES");
            // Group 70 of the table gives the number of layer entries that follow.
            Group(sb, 0, "TABLE"); Group(sb, 2, "LAYER"); Group(sb, 70, layers.Count.ToString());
            foreach (string ln in layers)
            {
                // Every layer gets the same flags, the same color number and the CONTINUOUS
                // linetype.
                Group(sb, 0, "LAYER"); Group(sb, 2, ln); Group(sb, 70, "0"); Group(sb, 62, "7"); Group(sb, 6, "CONTINUOUS");
            }
            Group(sb, 0, "ENDTAB");
            Group(sb, 0, "ENDSEC");
            Group(sb, 0, "SECTION"); Group(sb, 2, "ENTITIES");
            foreach (exchangeitem it in items)
            {
                if (it.point)
                {
                    string ln = DxfLayer(it.code, "POINTS");
                    // The point and its name label sit at the same coordinate, which is how
                    // ReadDXF pairs them again.
                    Group(sb, 0, "POINT"); Group(sb, 8, ln); GroupXYZ(sb, it.coords[0]);
                    // A point without a name gets no TEXT and reads back unnamed.
                    if (it.name.Length > 0)
                    {
                        Group(sb, 0, "TEXT"); Group(sb, 8, ln); GroupXYZ(sb, it.coords[0]);
                        // Group 40 carries the text height passed in, and group 1 carries the
                        // label itself.
                        Group(sb, 40, textheight.ToString("R", inv)); Group(sb, 1, it.name);
                    }
                    continue;
                }
                string layer = DxfLayer(it.layer, "0");
                // Group 66 with value 1 says vertices follow. The polyline's own location is a
                // zero placeholder, and the real positions come from the VERTEX entities.
                Group(sb, 0, "POLYLINE"); Group(sb, 8, layer); Group(sb, 66, "1");
                GroupXYZ(sb, new coord(0, 0, 0));
                // Flag 8 marks a 3D polyline. 9 adds bit 1, which closes an area back to its first
                // vertex without repeating it.
                Group(sb, 70, it.closed ? "9" : "8");
                foreach (coord c in it.coords)
                {
                    // Each VERTEX is flagged 32 as a 3D polyline vertex, to match the polyline
                    // flag.
                    Group(sb, 0, "VERTEX"); Group(sb, 8, layer); GroupXYZ(sb, c); Group(sb, 70, "32");
                }
                // SEQEND ends the vertex list; ReadDXF adds a polyline only when it reaches one.
                Group(sb, 0, "SEQEND"); Group(sb, 8, layer);
            }
            Group(sb, 0, "ENDSEC");
            Group(sb, 0, "EOF");
            // R12 text is in the Windows code page (ANSI_1252): a "Brücke" is not written as "Br?cke"
            File.WriteAllText(path, sb.ToString(), Encoding.GetEncoding(1252));
        }

        /// <summary>
        /// Reads the ENTITIES of a DXF: POINT (a TEXT at the same place names it; layer POINTS
        /// means no code), LINE, POLYLINE with its VERTEXes and LWPOLYLINE (bit 1 of 70 closes).
        /// </summary>
        public static List<exchangeitem> ReadDXF(string path)
        {
            // Read in the same code page WriteDXF uses, so names with accented letters come back
            // as written.
            string[] lines = File.ReadAllLines(path, Encoding.GetEncoding(1252));
            List<KeyValuePair<int, string>> groups = new List<KeyValuePair<int, string>>();
            // Pairs lines into (code, value) groups. Reading stops at the first code line that is
            // not an integer, and an odd last line is ignored.
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code;
                if (!int.TryParse(lines[i].Trim(), out code)) break;
                groups.Add(new KeyValuePair<int, string>(code, lines[i + 1].Trim()));
            }

            List<exchangeitem> items = new List<exchangeitem>();
            List<KeyValuePair<coord, string>> texts = new List<KeyValuePair<coord, string>>();
            bool inentities = false;
            exchangeitem poly = null;
            int gx = 0;
            while (gx < groups.Count)
            {
                KeyValuePair<int, string> g = groups[gx];
                // Only groups after the ENTITIES section name are used. Group 0 values before it,
                // in the header and tables, are skipped one group at a time.
                if (g.Key == 2 && g.Value == "ENTITIES") inentities = true;
                if (g.Key != 0 || !inentities)
                {
                    gx++;
                    continue;
                }
                string type = g.Value;
                // ENDSEC closes the entities section, so any later section is skipped.
                if (type == "ENDSEC") inentities = false;
                // the entity's groups run to the next group 0
                int end = gx + 1;
                while (end < groups.Count && groups[end].Key != 0) end++;
                // Every entity starts from these defaults, so a missing group reads as layer 0,
                // empty text or a zero coordinate.
                string layer = "0", text = "";
                double x = 0, y = 0, z = 0, x2 = 0, y2 = 0, z2 = 0, elev = 0;
                int flags = 0;
                List<coord> lwcoords = new List<coord>();
                for (int k = gx + 1; k < end; k++)
                {
                    string v = groups[k].Value;
                    switch (groups[k].Key)
                    {
                        case 8: layer = v; break;
                        case 1: text = v; break;
                        // In an LWPOLYLINE each group 10 starts a new vertex and the following 20
                        // fills in its y. The z of all its vertices comes from group 38
                        // afterwards. Example: 10=1, 20=2, 10=3, 20=4 with 38=5 gives (1,2,5) and
                        // (3,4,5).
                        case 10: x = primitives.getdouble(v, 0); if (type == "LWPOLYLINE") lwcoords.Add(new coord(x, 0, 0)); break;
                        case 20: y = primitives.getdouble(v, 0); if (type == "LWPOLYLINE" && lwcoords.Count > 0) lwcoords[lwcoords.Count - 1].y = y; break;
                        case 30: z = primitives.getdouble(v, 0); break;
                        case 11: x2 = primitives.getdouble(v, 0); break;
                        case 21: y2 = primitives.getdouble(v, 0); break;
                        case 31: z2 = primitives.getdouble(v, 0); break;
                        case 38: elev = primitives.getdouble(v, 0); break;
                        // Flags are read from group 70 of any entity but are used only for the
                        // closed bit of polylines.
                        case 70: flags = primitives.getint(v, 0); break;
                    }
                }
                switch (type)
                {
                    case "POINT":
                        exchangeitem pt = new exchangeitem();
                        pt.point = true;
                        // Layer POINTS is the layer WriteDXF gives points without a code, so it
                        // reads back as an empty code.
                        pt.code = layer == "POINTS" ? "" : layer;
                        pt.coords.Add(new coord(x, y, z));
                        items.Add(pt);
                        break;
                    case "TEXT":
                        // Texts are kept aside and matched to points only after all entities are
                        // read, so a TEXT may come before or after its POINT.
                        texts.Add(new KeyValuePair<coord, string>(new coord(x, y, z), text));
                        break;
                    case "LINE":
                        exchangeitem ln = new exchangeitem();
                        ln.layer = layer;
                        ln.coords.Add(new coord(x, y, z));
                        // A LINE gives an open two-vertex item from its start (10, 20, 30) and end
                        // (11, 21, 31).
                        ln.coords.Add(new coord(x2, y2, z2));
                        items.Add(ln);
                        break;
                    case "LWPOLYLINE":
                        exchangeitem lw = new exchangeitem();
                        lw.layer = layer;
                        lw.closed = (flags & 1) != 0;
                        foreach (coord c in lwcoords) c.z = elev;
                        lw.coords = lwcoords;
                        items.Add(lw);
                        break;
                    case "POLYLINE":
                        // A POLYLINE only opens an item. Its own coordinates are ignored, and the
                        // VERTEX entities that follow fill it.
                        poly = new exchangeitem();
                        poly.layer = layer;
                        poly.closed = (flags & 1) != 0;
                        break;
                    case "VERTEX":
                        // A VERTEX outside any polyline is ignored.
                        if (poly != null) poly.coords.Add(new coord(x, y, z));
                        break;
                    case "SEQEND":
                        // The polyline is added only when SEQEND arrives, so one that is cut off
                        // before it is lost.
                        if (poly != null) items.Add(poly);
                        poly = null;
                        break;
                }
                // Jumps to the next group 0, where the following entity starts.
                gx = end;
            }

            // a text at a point's place is its name
            foreach (exchangeitem it in items)
            {
                if (!it.point) continue;
                foreach (KeyValuePair<coord, string> t in texts)
                {
                    // Matching uses x and y within 1e-6 and ignores z. The first text found wins,
                    // and a point with no text at its place stays unnamed.
                    if (Math.Abs(t.Key.x - it.coords[0].x) < 1e-6 && Math.Abs(t.Key.y - it.coords[0].y) < 1e-6)
                    {
                        it.name = t.Value;
                        break;
                    }
                }
            }
            return items;
        }
        #endregion

        #region CSV
        /// <summary>
        /// Quotes a field only when it holds a separator, a quote or a line break, doubling any
        /// inner quotes. Example: WALL;N gives "WALL;N", and 1"A gives "1""A".
        /// </summary>
        static string CsvField(string s)
        {
            if (s.IndexOfAny(new char[] { ',', ';', '\t', '"', '\r', '\n' }) < 0) return s;
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Writes the points as the CSV node base: a header line, then name, easting, northing,
        /// level and code, one point a line.
        /// </summary>
        public static void WriteCSV(string path, List<exchangeitem> items)
        {
            List<string> lines = new List<string>();
            // The header line fails ReadCSV's number test on its second field, so reading this
            // file back skips it.
            lines.Add("Name,Easting,Northing,Level,Code");
            foreach (exchangeitem it in items)
            {
                // Lines and areas are left out; the node base holds points only.
                if (!it.point) continue;
                coord c = it.coords[0];
                // Coordinates are written with four decimals, so 1234.56789 is written as
                // 1234.5679. A missing level is written as 0.0000.
                lines.Add(CsvField(it.name) + "," + c.x.ToString("F4", inv) + "," + c.y.ToString("F4", inv) + "," + (double.IsNaN(c.z) ? 0.0 : c.z).ToString("F4", inv) + "," + CsvField(it.code));
            }
            // UTF-8 without a byte order mark, so the file starts directly with the header's first
            // field.
            File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>
        /// The points (as WriteCSV takes them) by an export template: a header of its field names
        /// when it has one, then a line a point, its fields split by its separator, coordinates
        /// with its decimals.
        /// </summary>
        public static void WriteTemplate(string path, store st, FormExp_Text.ExpTemplate t)
        {
            List<string> lines = new List<string>();
            // Field names are joined as they stand and are not quoted, even with a comma
            // separator.
            if (t.Header) lines.Add(string.Join(t.Separator, t.Fields.ToArray()));
            // Decimals picks the F format, so 3 gives F3 and 12.34567 is written as 12.346.
            string dec = "F" + t.Decimals.ToString(inv);
            Dictionary<int, int> pointcodes = new Dictionary<int, int>();
            // Points fills pointcodes, so each point-code node can be traced back to its graphic
            // to get its code.
            List<int> nodes = Points(st, pointcodes);
            // the points of point codes with their code (as FromStore takes them)
            List<string> codes = nodes.ConvertAll(delegate(int ni) { return pointcodes.ContainsKey(ni) ? PointCode(st.WRAP.GFX_GetData(pointcodes[ni])) : st.NodeInfo(ni).code; });
            // codes[k] belongs to nodes[k], because both lists are in the same order.
            for (int k = 0; k < nodes.Count; k++)
            {
                int ni = nodes[k];
                nodedata d = st.WRAP.NODE_Data(ni);
                coord c = st.coordAtIndex(ni);
                List<string> values = new List<string>();
                foreach (string f in t.Fields)
                {
                    // Columns follow the template's field order. An unknown field name gives an
                    // empty value, so the later columns keep their place.
                    switch (f)
                    {
                        case "PointNumber": values.Add(st.NodeInfo(ni).name); break;
                        case "Code": values.Add(codes[k]); break;
                        case "East": values.Add(c.x.ToString(dec, inv)); break;
                        case "North": values.Add(c.y.ToString(dec, inv)); break;
                        case "Height": values.Add((double.IsNaN(c.z) ? 0.0 : c.z).ToString(dec, inv)); break;
                        case "Note1": values.Add(d.notes[0]); break;
                        case "Note2": values.Add(d.notes[1]); break;
                        case "Note3": values.Add(d.notes[2]); break;
                        // A node time still at DateTime.MinValue counts as no time and gives an
                        // empty field.
                        case "Date": values.Add(d.time == DateTime.MinValue ? "" : d.time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); break;
                        default: values.Add(""); break;
                    }
                }
                // Quoting applies only with a comma separator, by the same rule as WriteCSV.
                if (t.Separator == ",") values = values.ConvertAll(CsvField);
                lines.Add(string.Join(t.Separator, values.ToArray()));
            }
            File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Splits on sep outside double quotes. Inside quotes a doubled quote is one literal quote,
        /// and the enclosing quotes are dropped. Each field is trimmed, and the last field is
        /// always added, so "a,b," gives three fields and an empty line gives one. Example:
        /// "P,1",10,20 gives P,1 then 10 then 20.
        /// </summary>
        static List<string> CsvSplit(string line, char sep)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else sb.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == sep) { fields.Add(sb.ToString().Trim()); sb.Length = 0; }
                else sb.Append(ch);
            }
            fields.Add(sb.ToString().Trim());
            return fields;
        }

        /// <summary>
        /// Reads points from a CSV or text file: name, easting, northing, level (optional) and
        /// code (optional), separated by comma, semicolon or tab; lines whose easting or northing
        /// is not a number (a header) are skipped.
        /// </summary>
        public static List<exchangeitem> ReadCSV(string path)
        {
            List<exchangeitem> items = new List<exchangeitem>();
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0) continue;
                // the separator is found outside quoted fields (a code "WALL;N" in a comma file)
                string bare = System.Text.RegularExpressions.Regex.Replace(line, "\"[^\"]*\"", "");
                // The separator is chosen for each line: tab first, then semicolon, then comma.
                // Example: P1,100.5,200.25,"WALL;N" leaves P1,100.5,200.25, once the quoted part
                // is removed, so comma is chosen.
                char sep = bare.IndexOf('\t') >= 0 ? '\t' : (bare.IndexOf(';') >= 0 ? ';' : ',');
                List<string> f = CsvSplit(line, sep);
                // Fewer than three fields cannot hold a name, an easting and a northing.
                if (f.Count < 3) continue;
                double e, n, z = 0.0;
                // Numbers need a decimal point. A field such as 100,5 does not parse, so that line
                // is skipped, just as a header line is.
                if (!double.TryParse(f[1], NumberStyles.Float, inv, out e) || !double.TryParse(f[2], NumberStyles.Float, inv, out n)) continue;
                // A level that is missing or does not parse stays 0, since TryParse sets its
                // output to 0 on failure.
                if (f.Count > 3) double.TryParse(f[3], NumberStyles.Float, inv, out z);
                exchangeitem it = new exchangeitem();
                it.point = true;
                it.name = f[0];
                // Fields after the fifth are ignored.
                it.code = f.Count > 4 ? f[4] : "";
                it.coords.Add(new coord(e, n, z));
                items.Add(it);
            }
            return items;
        }
        #endregion

        #region shapefile
        /// <summary>
        /// One .dbf column: its name (at most 10 characters are written), its type letter (C or N
        /// here), its width in bytes and its decimals.
        /// </summary>
        class dbffield
        {
            public string name;
            public char type;
            public int length;
            public int decimals;
            public dbffield(string name, char type, int length, int decimals)
            {
                this.name = name; this.type = type; this.length = length; this.decimals = decimals;
            }
        }

        static void WriteBE(BinaryWriter w, int v)
        {
            // Writes the high byte first, as the shapefile header's file code, file length and
            // record headers need; BinaryWriter itself writes the low byte first. Example: 50
            // gives 00 00 00 32.
            w.Write((byte)(v >> 24)); w.Write((byte)(v >> 16)); w.Write((byte)(v >> 8)); w.Write((byte)v);
        }

        static int ReadBE(byte[] b, int at)
        {
            // The reverse of WriteBE: four bytes from at, high byte first.
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        static double Z(coord c)
        {
            // A missing level (NaN) is written as 0 in every shapefile field.
            return double.IsNaN(c.z) ? 0.0 : c.z;
        }

        /// <summary>
        /// Twice the signed area of a ring: positive when it runs anticlockwise.
        /// </summary>
        public static double SignedArea2(List<coord> ring)
        {
            // Shoelace sum. Example: the square (0,0), (1,0), (1,1), (0,1) gives 0 + 1 + 1 + 0 =
            // 2, anticlockwise, and the reverse order gives -2. The modulo closes the ring, so the
            // first vertex need not be repeated.
            double a = 0.0;
            for (int i = 0; i < ring.Count; i++)
            {
                coord p = ring[i], q = ring[(i + 1) % ring.Count];
                a += p.x * q.y - q.x * p.y;
            }
            return a;
        }

        /// <summary>
        /// Writes the 100-byte header shared by .shp and .shx; only the length in 16-bit words
        /// differs between them. The bounding box covers x, y and z of every coordinate of every
        /// shape, starting from the first one. With no coordinates it stays all zero.
        /// </summary>
        static void WriteShpHeader(BinaryWriter w, int filewords, int shapetype, List<coord> all)
        {
            double minx = 0, miny = 0, maxx = 0, maxy = 0, minz = 0, maxz = 0;
            for (int i = 0; i < all.Count; i++)
            {
                coord c = all[i];
                if (i == 0) { minx = maxx = c.x; miny = maxy = c.y; minz = maxz = Z(c); }
                minx = Math.Min(minx, c.x); maxx = Math.Max(maxx, c.x);
                miny = Math.Min(miny, c.y); maxy = Math.Max(maxy, c.y);
                minz = Math.Min(minz, Z(c)); maxz = Math.Max(maxz, Z(c));
            }
            // The file code and the file length are big-endian, and the five words between them
            // are zeros.
            WriteBE(w, 9994);
            for (int i = 0; i < 5; i++) WriteBE(w, 0);
            WriteBE(w, filewords);
            // Version and shape type follow, little-endian.
            w.Write(1000);
            w.Write(shapetype);
            w.Write(minx); w.Write(miny); w.Write(maxx); w.Write(maxy);
            // The measure range is written as zero, because no measures are stored.
            w.Write(minz); w.Write(maxz); w.Write(0.0); w.Write(0.0);
        }

        /// <summary>
        /// Writes one shapefile (.shp, .shx, .dbf) of shapetype 11 (PointZ, one coordinate a
        /// record), 13 (PolyLineZ) or 15 (PolygonZ, rings clockwise and closed), with the records'
        /// attribute rows.
        /// </summary>
        static void WriteShapefile(string shppath, int shapetype, List<List<coord>> shapes, List<dbffield> fields, List<string[]> rows)
        {
            // Each record's content is built in memory first, because the record header and the
            // .shx entry need its length before anything is written.
            List<byte[]> contents = new List<byte[]>();
            List<coord> all = new List<coord>();
            foreach (List<coord> s in shapes)
            {
                all.AddRange(s);
                MemoryStream ms = new MemoryStream();
                BinaryWriter w = new BinaryWriter(ms);
                w.Write(shapetype);
                if (shapetype == 11)
                {
                    // PointZ content is x, y, z and a zero measure, 36 bytes counting the type.
                    w.Write(s[0].x); w.Write(s[0].y); w.Write(Z(s[0])); w.Write(0.0);
                }
                else
                {
                    // A copy, so reversing and closing the ring leaves the item's own list as it
                    // was.
                    List<coord> pts = new List<coord>(s);
                    if (shapetype == 15)
                    {
                        // Rings are turned clockwise (negative SignedArea2) and closed by
                        // repeating the first vertex, so each ring ends where it starts.
                        if (SignedArea2(pts) > 0) pts.Reverse();
                        pts.Add(pts[0]);
                    }
                    double minx = double.MaxValue, miny = double.MaxValue, maxx = double.MinValue, maxy = double.MinValue, minz = double.MaxValue, maxz = double.MinValue;
                    foreach (coord c in pts)
                    {
                        minx = Math.Min(minx, c.x); maxx = Math.Max(maxx, c.x);
                        miny = Math.Min(miny, c.y); maxy = Math.Max(maxy, c.y);
                        minz = Math.Min(minz, Z(c)); maxz = Math.Max(maxz, Z(c));
                    }
                    w.Write(minx); w.Write(miny); w.Write(maxx); w.Write(maxy);
                    // One part, starting at point 0, since every item is a single run.
                    w.Write(1);
                    w.Write(pts.Count);
                    w.Write(0);
                    foreach (coord c in pts) { w.Write(c.x); w.Write(c.y); }
                    // The z range and the z values follow the x,y pairs, and no measure block
                    // comes after them.
                    w.Write(minz); w.Write(maxz);
                    foreach (coord c in pts) w.Write(Z(c));
                }
                w.Flush();
                contents.Add(ms.ToArray());
            }

            // Lengths count 16-bit words. The header is 100 bytes, which is 50 words, and each
            // record adds a 4-word header to its content. Example: two PointZ records of 36 bytes
            // (18 words) give 50 + 2 × 22 = 94 words in .shp and 50 + 4 × 2 = 58 in .shx.
            int shpwords = 50, shxwords = 50 + 4 * contents.Count;
            foreach (byte[] b in contents) shpwords += 4 + b.Length / 2;
            using (BinaryWriter shp = new BinaryWriter(File.Create(shppath)))
            using (BinaryWriter shx = new BinaryWriter(File.Create(Path.ChangeExtension(shppath, ".shx"))))
            {
                WriteShpHeader(shp, shpwords, shapetype, all);
                WriteShpHeader(shx, shxwords, shapetype, all);
                int offset = 50;
                for (int i = 0; i < contents.Count; i++)
                {
                    // Record numbers start at 1.
                    WriteBE(shp, i + 1);
                    WriteBE(shp, contents[i].Length / 2);
                    shp.Write(contents[i]);
                    // Each .shx entry holds the record's offset in words and its content length.
                    // offset then moves past the 4-word header and the content. Example: PointZ
                    // entries sit at 50, then 72.
                    WriteBE(shx, offset);
                    WriteBE(shx, contents[i].Length / 2);
                    offset += 4 + contents[i].Length / 2;
                }
            }
            // The rows must be in the same order as the shapes, one row for each record.
            WriteDBF(Path.ChangeExtension(shppath, ".dbf"), fields, rows);
        }

        /// <summary>
        /// Writes a dBase III table: character fields left-aligned, numbers right-aligned.
        /// </summary>
        static void WriteDBF(string path, List<dbffield> fields, List<string[]> rows)
        {
            // Each record starts with a one-byte deletion flag, hence 1 plus the field widths.
            // Example: NAME and CODE at 32 each give 65.
            int reclen = 1;
            foreach (dbffield f in fields) reclen += f.length;
            Encoding enc = Encoding.GetEncoding(1252);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                DateTime now = DateTime.Now;
                // The type byte 3 comes first, then the year since 1900, the month and day of
                // writing, the record count, and the header length. The header length is 32 bytes
                // plus 32 for each field plus the 0x0D terminator, so two fields give 97.
                w.Write((byte)3);
                w.Write((byte)(now.Year - 1900)); w.Write((byte)now.Month); w.Write((byte)now.Day);
                w.Write(rows.Count);
                w.Write((short)(32 + 32 * fields.Count + 1));
                w.Write((short)reclen);
                w.Write(new byte[20]);
                foreach (dbffield f in fields)
                {
                    byte[] name = new byte[11];
                    // Names longer than 10 characters are cut, and the eleventh byte stays zero.
                    Encoding.ASCII.GetBytes(f.name, 0, Math.Min(10, f.name.Length), name, 0);
                    w.Write(name);
                    w.Write((byte)f.type);
                    w.Write(new byte[4]);
                    w.Write((byte)f.length);
                    w.Write((byte)f.decimals);
                    w.Write(new byte[14]);
                }
                w.Write((byte)0x0D);
                foreach (string[] row in rows)
                {
                    // A space marks the record as not deleted.
                    w.Write((byte)' ');
                    for (int i = 0; i < fields.Count; i++)
                    {
                        string v = row[i] ?? "";
                        // Values are cut to the field width and then padded: numbers on the left,
                        // text on the right. Example: 12.500 in the 18-wide AREA field is written
                        // after 12 spaces.
                        if (v.Length > fields[i].length) v = v.Substring(0, fields[i].length);
                        v = fields[i].type == 'N' ? v.PadLeft(fields[i].length) : v.PadRight(fields[i].length);
                        // Code page 1252 gives one byte for each character, so the padded width is
                        // also the byte width.
                        w.Write(enc.GetBytes(v));
                    }
                }
                // 0x1A ends the file after the last record.
                w.Write((byte)0x1A);
            }
        }

        /// <summary>
        /// Writes the survey as up to three shapefiles in folder: basename_points (PointZ, NAME
        /// and CODE), basename_lines (PolyLineZ, LAYER) and basename_areas (PolygonZ, LAYER, AREA);
        /// a kind the survey lacks gives no file. Returns the .shp files written.
        /// </summary>
        public static List<string> WriteShapes(string folder, string basename, List<exchangeitem> items)
        {
            List<string> written = new List<string>();
            List<List<coord>> pts = new List<List<coord>>(), lines = new List<List<coord>>(), areas = new List<List<coord>>();
            List<string[]> ptrows = new List<string[]>(), linerows = new List<string[]>(), arearows = new List<string[]>();
            foreach (exchangeitem it in items)
            {
                if (it.point)
                {
                    pts.Add(it.coords);
                    ptrows.Add(new string[] { it.name, it.code });
                }
                else if (it.closed && it.coords.Count > 2)
                {
                    areas.Add(it.coords);
                    // AREA holds the area from trig.REAGetPolygonData with three decimals, in the
                    // 18-wide numeric column.
                    arearows.Add(new string[] { it.layer, trig.REAGetPolygonData(it.coords).Area.ToString("F3", inv) });
                }
                else if (it.coords.Count > 1)
                {
                    lines.Add(it.coords);
                    linerows.Add(new string[] { it.layer });
                }
            }
            // Files are named from basename with a suffix for the kind, joined to folder with a
            // backslash.
            string b = folder + "\\" + basename;
            // A kind with no items writes no file and is left out of the returned list.
            if (pts.Count > 0)
            {
                WriteShapefile(b + "_points.shp", 11, pts, new List<dbffield> { new dbffield("NAME", 'C', 32, 0), new dbffield("CODE", 'C', 32, 0) }, ptrows);
                written.Add(b + "_points.shp");
            }
            if (lines.Count > 0)
            {
                WriteShapefile(b + "_lines.shp", 13, lines, new List<dbffield> { new dbffield("LAYER", 'C', 64, 0) }, linerows);
                written.Add(b + "_lines.shp");
            }
            if (areas.Count > 0)
            {
                WriteShapefile(b + "_areas.shp", 15, areas, new List<dbffield> { new dbffield("LAYER", 'C', 64, 0), new dbffield("AREA", 'N', 18, 3) }, arearows);
                written.Add(b + "_areas.shp");
            }
            return written;
        }

        /// <summary>
        /// The rows of a dBase table as column name to value.
        /// </summary>
        public static List<Dictionary<string, string>> ReadDBF(string path)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            // No .dbf gives no rows, and ReadShape then uses its defaults for every record.
            if (!File.Exists(path)) return rows;
            byte[] b = File.ReadAllBytes(path);
            // Record count, header length and record length are read little-endian from their
            // places in the header.
            int count = BitConverter.ToInt32(b, 4);
            int headlen = BitConverter.ToInt16(b, 8);
            int reclen = BitConverter.ToInt16(b, 10);
            List<dbffield> fields = new List<dbffield>();
            // Field descriptors take 32 bytes each from byte 32, up to the 0x0D terminator or the
            // header length.
            for (int at = 32; at + 32 <= headlen && b[at] != 0x0D; at += 32)
            {
                string name = Encoding.ASCII.GetString(b, at, 11).TrimEnd('\0', ' ');
                // Byte 11 is the type, byte 16 the width and byte 17 the decimals, as WriteDBF
                // writes them.
                fields.Add(new dbffield(name, (char)b[at + 11], b[at + 16], b[at + 17]));
            }
            Encoding enc = Encoding.GetEncoding(1252);
            for (int r = 0; r < count; r++)
            {
                // Records start after the header, each reclen bytes long. A file that is cut short
                // stops the reading at the last whole record.
                int at = headlen + r * reclen;
                if (at + reclen > b.Length) break;
                Dictionary<string, string> row = new Dictionary<string, string>();
                // Skips the deletion flag, so deleted records are still returned.
                int fa = at + 1;
                foreach (dbffield f in fields)
                {
                    // Values are trimmed, which removes the padding WriteDBF adds.
                    row[f.name] = enc.GetString(b, fa, f.length).Trim();
                    fa += f.length;
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Reads a shapefile (its .dbf beside it gives NAME, CODE and LAYER): points (types 1, 11,
        /// 21), lines (3, 13, 23: one item a part) and polygons (5, 15, 25: one closed item a ring,
        /// the repeated last vertex dropped).
        /// </summary>
        public static List<exchangeitem> ReadShape(string shppath)
        {
            List<exchangeitem> items = new List<exchangeitem>();
            byte[] b = File.ReadAllBytes(shppath);
            List<Dictionary<string, string>> rows = ReadDBF(Path.ChangeExtension(shppath, ".dbf"));
            // Records start after the 100-byte header. rec counts records, so the matching .dbf
            // row can be taken.
            int at = 100, rec = 0;
            // The header gives the length in words, hence the doubling. The loop is bounded by the
            // smaller of that length and the actual file size.
            int filelen = Math.Min(b.Length, ReadBE(b, 24) * 2);
            while (at + 8 <= filelen)
            {
                int contentlen = ReadBE(b, at + 4) * 2;
                int c = at + 8;
                int type = BitConverter.ToInt32(b, c);
                // A record without a matching row gets an empty row, so name, code and layer stay
                // null.
                Dictionary<string, string> row = rec < rows.Count ? rows[rec] : new Dictionary<string, string>();
                string name, code, layer;
                row.TryGetValue("NAME", out name);
                row.TryGetValue("CODE", out code);
                row.TryGetValue("LAYER", out layer);
                // Only types 11, 13 and 15 carry z; the other types are read with level 0.
                bool hasz = type == 11 || type == 13 || type == 15;
                if (type == 1 || type == 11 || type == 21)
                {
                    exchangeitem it = new exchangeitem();
                    it.point = true;
                    // A point with no NAME is named by its record number, counting from 1.
                    it.name = name ?? (rec + 1).ToString();
                    it.code = code ?? "";
                    // x is at 4, y at 12 and, for PointZ, z at 20 bytes past the shape type.
                    it.coords.Add(new coord(BitConverter.ToDouble(b, c + 4), BitConverter.ToDouble(b, c + 12), hasz ? BitConverter.ToDouble(b, c + 20) : 0.0));
                    items.Add(it);
                }
                else if (type == 3 || type == 5 || type == 13 || type == 15 || type == 23 || type == 25)
                {
                    // Poly records hold the type (4 bytes), the box (32), the part count at 36 and
                    // the point count at 40, then the part start indices, then x,y pairs of 16
                    // bytes each.
                    int nparts = BitConverter.ToInt32(b, c + 36);
                    int npoints = BitConverter.ToInt32(b, c + 40);
                    int pstart = c + 44 + 4 * nparts;
                    // The z block follows the x,y pairs and a 16-byte z range. Example: 1 part and
                    // 3 points give pstart = c + 48 and zstart = c + 112.
                    int zstart = pstart + 16 * npoints + 16;
                    // z is read only when the record's content is long enough to hold it.
                    bool zpresent = hasz && zstart + 8 * npoints <= c + contentlen;
                    for (int p = 0; p < nparts; p++)
                    {
                        int first = BitConverter.ToInt32(b, c + 44 + 4 * p);
                        // A part runs from its own start index to the next part's; the last part
                        // runs to the point count.
                        int last = p + 1 < nparts ? BitConverter.ToInt32(b, c + 44 + 4 * (p + 1)) : npoints;
                        exchangeitem it = new exchangeitem();
                        it.layer = layer ?? "";
                        it.closed = type == 5 || type == 15 || type == 25;
                        for (int k = first; k < last; k++)
                        {
                            it.coords.Add(new coord(BitConverter.ToDouble(b, pstart + 16 * k), BitConverter.ToDouble(b, pstart + 16 * k + 8), zpresent ? BitConverter.ToDouble(b, zstart + 8 * k) : 0.0));
                        }
                        if (it.closed && it.coords.Count > 1)
                        {
                            coord f0 = it.coords[0], fl = it.coords[it.coords.Count - 1];
                            // The closing vertex is dropped only when its x and y repeat the first
                            // exactly, so closed items are held without it.
                            if (f0.x == fl.x && f0.y == fl.y) it.coords.RemoveAt(it.coords.Count - 1);
                        }
                        items.Add(it);
                    }
                }
                // Advances by the 8-byte record header plus the content, so unknown or null shapes
                // are passed over while still using up a .dbf row.
                at += 8 + contentlen;
                rec++;
            }
            return items;
        }
        #endregion

        #region UNV
        /// <summary>
        /// Example: 1234.5 gives 1.2345000000000000D+03, padded on the left to 25 columns.
        /// </summary>
        static string UnvD(double v)
        {
            // FORTRAN 1PD25.16
            string s = v.ToString("0.0000000000000000E+00", inv).Replace('E', 'D');
            return s.PadLeft(25);
        }

        static string I10(int v)
        {
            // An integer right-aligned in ten columns.
            return v.ToString().PadLeft(10);
        }

        /// <summary>
        /// Writes an I-DEAS universal file: dataset 2411 with every node (labels from 1), then one
        /// dataset 82 trace line for each line (identification = its layer) and area (closed by
        /// repeating its first node).
        /// </summary>
        public static void WriteUNV(string path, List<exchangeitem> items)
        {
            List<string> o = new List<string>();
            // Each dataset is framed by -1 lines before and after it, with the dataset number on
            // the line after the opening one.
            o.Add("    -1");
            o.Add("  2411");
            // Labels run from 1 across all items in item order, so labels[i] holds item i's
            // labels.
            int label = 0;
            List<List<int>> labels = new List<List<int>>();
            foreach (exchangeitem it in items)
            {
                List<int> ls = new List<int>();
                foreach (coord c in it.coords)
                {
                    label++;
                    ls.Add(label);
                    // A 2411 record is two lines. The first holds the label, two coordinate-system
                    // numbers and a fourth number that differs between points and line nodes. The
                    // second holds x, y and z in D notation.
                    o.Add(I10(label) + I10(1) + I10(1) + I10(it.point ? 11 : 8));
                    o.Add(UnvD(c.x) + UnvD(c.y) + UnvD(Z(c)));
                }
                labels.Add(ls);
            }
            o.Add("    -1");
            int trace = 0;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].point) continue;
                // A copy, so closing an area leaves the labels kept for the item unchanged.
                List<int> ls = new List<int>(labels[i]);
                // An area repeats its first label. Example: an area with labels 2, 3, 4 becomes 2,
                // 3, 4, 2 with a count of 4.
                if (items[i].closed) ls.Add(ls[0]);
                trace++;
                o.Add("    -1");
                o.Add("    82");
                // The header holds the trace number counting from 1, the label count, and a third
                // number that differs between areas and lines.
                o.Add(I10(trace) + I10(ls.Count) + I10(items[i].closed ? 4 : 8));
                // The identification line holds the layer, or NONE when the layer is empty;
                // ReadUNV reads NONE back as no layer.
                o.Add(items[i].layer.Length > 0 ? items[i].layer : "NONE");
                StringBuilder sb = new StringBuilder();
                for (int k = 0; k < ls.Count; k++)
                {
                    sb.Append(I10(ls[k]));
                    // Eight labels go on each line, and the last line may be shorter. Example: ten
                    // labels give one line of eight and one of two.
                    if (k % 8 == 7 || k == ls.Count - 1)
                    {
                        o.Add(sb.ToString());
                        sb.Length = 0;
                    }
                }
                o.Add("    -1");
            }
            File.WriteAllLines(path, o.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Reads datasets 2411 (or 15) and 82 of a universal file: the nodes no trace line uses
        /// are points named by their labels; a trace line whose last node is its first is an area;
        /// a node 0 in a trace line starts a new line.
        /// </summary>
        public static List<exchangeitem> ReadUNV(string path)
        {
            string[] lines = File.ReadAllLines(path);
            // nodes keeps the last coordinate given for each label. order keeps the labels in
            // first-seen order, so points come out in file order.
            Dictionary<int, coord> nodes = new Dictionary<int, coord>();
            List<int> order = new List<int>();
            List<exchangeitem> traces = new List<exchangeitem>();
            List<List<int>> tracelabels = new List<List<int>>();
            int i = 0;
            // Scans for a -1 line and reads the dataset number from the line after it. Only 2411,
            // 15 and 82 are handled; every other dataset is skipped to its closing -1.
            while (i < lines.Length)
            {
                if (lines[i].Trim() != "-1" || i + 1 >= lines.Length)
                {
                    i++;
                    continue;
                }
                string ds = lines[i + 1].Trim();
                i += 2;
                if (ds == "2411")
                {
                    // Two lines for each node until the closing -1: the label in the first ten
                    // columns, then three 25-column numbers whose D exponent is turned into E so
                    // that double.TryParse accepts it.
                    while (i + 1 < lines.Length && lines[i].Trim() != "-1")
                    {
                        int lab = primitives.getint(lines[i].Substring(0, Math.Min(10, lines[i].Length)).Trim(), 0);
                        string cl = lines[i + 1].Replace('D', 'E');
                        double[] v = new double[3];
                        // A short coordinate line leaves the missing values at 0.
                        for (int k = 0; k < 3 && 25 * k < cl.Length; k++)
                            double.TryParse(cl.Substring(25 * k, Math.Min(25, cl.Length - 25 * k)).Trim(), NumberStyles.Float, inv, out v[k]);
                        if (!nodes.ContainsKey(lab)) order.Add(lab);
                        nodes[lab] = new coord(v[0], v[1], v[2]);
                        i += 2;
                    }
                }
                else if (ds == "15")
                {
                    while (i < lines.Length && lines[i].Trim() != "-1")
                    {
                        // Dataset 15 puts one node on each line, with the label in the first field
                        // and x, y, z in the fifth to seventh.
                        string[] f = lines[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (f.Length >= 7)
                        {
                            int lab = primitives.getint(f[0], 0);
                            if (!nodes.ContainsKey(lab)) order.Add(lab);
                            nodes[lab] = new coord(primitives.getdouble(f[4], 0), primitives.getdouble(f[5], 0), primitives.getdouble(f[6], 0));
                        }
                        i++;
                    }
                }
                else if (ds == "82")
                {
                    // The label count is the second ten-column field of the header line; a short
                    // or missing line gives 0.
                    int count = i < lines.Length ? primitives.getint(lines[i].Substring(Math.Min(10, lines[i].Length), Math.Min(10, Math.Max(0, lines[i].Length - 10))).Trim(), 0) : 0;
                    string id = i + 1 < lines.Length ? lines[i + 1].Trim() : "";
                    i += 2;
                    List<int> labs = new List<int>();
                    // Labels are gathered from the following lines until count is reached or the
                    // dataset ends, taking a whole line at a time.
                    while (i < lines.Length && lines[i].Trim() != "-1" && labs.Count < count)
                    {
                        foreach (string f in lines[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) labs.Add(primitives.getint(f, 0));
                        i++;
                    }
                    List<int> run = new List<int>();
                    // A trailing 0 sends the last run through the same path as a 0 inside the
                    // list, which ends one line and starts the next.
                    labs.Add(0);
                    foreach (int lab in labs)
                    {
                        if (lab != 0)
                        {
                            run.Add(lab);
                            continue;
                        }
                        // A run of a single node is not a line and is dropped.
                        if (run.Count > 1)
                        {
                            exchangeitem it = new exchangeitem();
                            it.layer = id == "NONE" ? "" : id;
                            // More than two labels with the last equal to the first make an area,
                            // which is stored without the repeat. Example: 2, 3, 4, 2 gives a
                            // closed item on 2, 3, 4, and 1, 2, 0, 3, 4 gives two open lines.
                            it.closed = run.Count > 2 && run[0] == run[run.Count - 1];
                            if (it.closed) run.RemoveAt(run.Count - 1);
                            traces.Add(it);
                            // Labels are kept and turned into coordinates only after the whole
                            // file is read, so a trace line may use nodes defined later in the
                            // file.
                            tracelabels.Add(new List<int>(run));
                        }
                        run.Clear();
                    }
                }
                // to the end of the dataset
                while (i < lines.Length && lines[i].Trim() != "-1") i++;
                // Steps past the closing -1 to the line where the next dataset may start.
                i++;
            }

            List<int> used = new List<int>();
            for (int t = 0; t < traces.Count; t++)
            {
                foreach (int lab in tracelabels[t])
                {
                    // A label with no node gives no coordinate but still counts as used.
                    if (nodes.ContainsKey(lab)) traces[t].coords.Add(new coord(nodes[lab]));
                    used.Add(lab);
                }
            }
            List<exchangeitem> items = new List<exchangeitem>();
            foreach (int lab in order)
            {
                // A node that any trace line uses is not also returned as a point.
                if (used.Contains(lab)) continue;
                exchangeitem it = new exchangeitem();
                it.point = true;
                it.name = lab.ToString();
                it.coords.Add(new coord(nodes[lab]));
                items.Add(it);
            }
            // Points come first, then the lines and areas in file order.
            items.AddRange(traces);
            return items;
        }
        #endregion

        #region report
        /// <summary>
        /// Length of a run of coordinates (closed: back to the first).
        /// </summary>
        public static double Length(List<coord> coords, bool closed)
        {
            double len = 0.0;
            int n = coords.Count;
            // The bound gives n - 1 segments when open and n when closed, with the modulo taking
            // the last segment back to the first vertex. Example: the unit square gives 3 open and
            // 4 closed.
            for (int i = 0; i + 1 < n + (closed ? 1 : 0); i++)
            {
                coord p = coords[i], q = coords[(i + 1) % n];
                // Horizontal distance only; z is ignored.
                len += Math.Sqrt((q.x - p.x) * (q.x - p.x) + (q.y - p.y) * (q.y - p.y));
            }
            return len;
        }

        /// <summary>
        /// The survey report: the points with their coordinates, then each line with its length
        /// and each area with its perimeter and area.
        /// </summary>
        public static List<string> Report(store st, string title)
        {
            List<string> r = new List<string>();
            r.Add(title);
            // The second line holds the time the report was made.
            r.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            r.Add("");
            // the points of point codes too, as the exports list them
            List<exchangeitem> items = FromStore(st);
            List<exchangeitem> pts = items.FindAll(it => it.point);
            r.Add("Points: " + pts.Count);
            r.Add("Name\tCode\tEasting\tNorthing\tLevel");
            foreach (exchangeitem it in pts)
            {
                coord c = it.coords[0];
                // Coordinates use the coord's own formatting rather than a set number of decimals.
                r.Add(it.name + "\t" + it.code + "\t" + c.xformatted() + "\t" + c.yformatted() + "\t" + c.zformatted());
            }
            r.Add("");
            // Lines and areas are numbered separately, each from 1, in the order FromStore gives
            // them.
            int nl = 0, na = 0;
            foreach (exchangeitem it in items)
            {
                if (it.point) continue;
                if (it.closed)
                {
                    na++;
                    LineAreaInfo la = trig.REAGetPolygonData(it.coords);
                    // Perimeter and area come from trig.REAGetPolygonData and are shown with three
                    // decimals.
                    r.Add("Area " + na + " (" + it.layer + "): perimeter " + la.Perimeter.ToString("F3", inv) + ", area " + la.Area.ToString("F3", inv));
                }
                else
                {
                    nl++;
                    // A line's length is its open horizontal length from Length, next to its node
                    // count.
                    r.Add("Line " + nl + " (" + it.layer + "): " + it.coords.Count + " nodes, length " + Length(it.coords, false).ToString("F3", inv));
                }
            }
            return r;
        }
        #endregion
    }
}
