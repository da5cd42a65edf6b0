using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace penmapcore.net
{
    public static class escodeGlobals
    {
        /// <summary>
        /// Name of the page that lists the favourite codes.
        /// </summary>
        public static string favourites = "Favourites";

        /// <summary>
        /// Marker between a code's visible name and its unique number: "KERB#*~42".
        /// </summary>
        public const string numbermarker = "#*~";
    }

    /// <summary>
    /// A feature-code definition: what a code draws (DefaultGraphic) on which layer, with which
    /// GIS table and point code, and the sizes its kind of graphic needs.
    /// </summary>
    public class escodedef
    {
        public string Name = "";
        public string LayerName = "";
        public string GISname = "";
        public escodefeature FeatureType;
        public escodetype DefaultGraphic;
        public string SymbolName = "";
        public string DefaultPointCode = "";
        public double SymbolHeight;
        public double SymbolWidth;
        public double SymbolRotation;
        public double CircleRadius;
        public double RectangleHeight;
        public double TextHeight;
        public double TextRotation;
        public bool HasTextParams;
        public bool AdjustAfterPlace;
        public bool Favourite;

        public escodedef()
        {
        }

        /// <summary>Circle.</summary>
        public escodedef(string name, string layer, string gis, escodefeature feature, double radius, string pointcode, bool fav)
            : this(name, layer, gis, feature, escodetype.circle, "", pointcode, fav)
        {
            CircleRadius = radius;
        }

        /// <summary>Rectangle.</summary>
        public escodedef(string name, string layer, string gis, escodefeature feature, string pointcode, double rectheight, bool fav)
            : this(name, layer, gis, feature, escodetype.rectangle, "", pointcode, fav)
        {
            RectangleHeight = rectheight;
        }

        /// <summary>Text; with nofixedsize the text takes no height and rotation of its own.</summary>
        public escodedef(string name, string layer, string gis, escodefeature feature, double height, double rotation, bool nofixedsize, bool adjustafterplace, string pointcode, bool fav)
            : this(name, layer, gis, feature, escodetype.text, "", pointcode, fav)
        {
            TextHeight = height;
            TextRotation = rotation;
            HasTextParams = !nofixedsize;
            AdjustAfterPlace = adjustafterplace;
        }

        /// <summary>Symbol.</summary>
        public escodedef(string name, string layer, string gis, escodefeature feature, string symbol, double height, double width, double rotation, bool adjustafterplace, string pointcode, bool fav)
            : this(name, layer, gis, feature, escodetype.symbol, symbol, pointcode, fav)
        {
            SymbolHeight = height;
            SymbolWidth = width;
            SymbolRotation = rotation;
            AdjustAfterPlace = adjustafterplace;
        }

        /// <summary>Any other graphic.</summary>
        public escodedef(string name, string layer, string gis, escodefeature feature, escodetype graphic, string symbol, string pointcode, bool fav)
        {
            Name = name ?? "";
            LayerName = layer ?? "";
            GISname = gis ?? "";
            FeatureType = feature;
            DefaultGraphic = graphic;
            SymbolName = symbol ?? "";
            DefaultPointCode = pointcode ?? "";
            Favourite = fav;
        }

        /// <summary>
        /// The name without its unique number: "KERB#*~42" shows as "KERB".
        /// </summary>
        public string VisibleName
        {
            get
            {
                int ix = Name.IndexOf(escodeGlobals.numbermarker, StringComparison.Ordinal);
                return (ix < 0) ? Name : Name.Substring(0, ix);
            }
        }

        /// <summary>
        /// The unique number after the marker, or 0 when the name has none.
        /// </summary>
        public int Number
        {
            get
            {
                int ix = Name.IndexOf(escodeGlobals.numbermarker, StringComparison.Ordinal);
                int n;
                if (ix < 0 || !int.TryParse(Name.Substring(ix + escodeGlobals.numbermarker.Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return 0;
                return n;
            }
        }

        public bool HasGIS
        {
            get { return GISname.Length > 0; }
        }

        // a text code keeps its height and rotation in TextHeight and TextRotation
        public double SafeSymbolHeight
        {
            get { double h = DefaultGraphic == escodetype.text ? TextHeight : SymbolHeight; return (h > 0) ? h : 1.0; }
        }

        public double SafeSymbolWidth
        {
            get { return (SymbolWidth > 0) ? SymbolWidth : 1.0; }
        }

        public double SafeSymbolRotation
        {
            get { double r = DefaultGraphic == escodetype.text ? TextRotation : SymbolRotation; return double.IsNaN(r) ? 0.0 : r; }
        }

        public double SafeCircleRadius
        {
            get { return (CircleRadius > 0) ? CircleRadius : 1.0; }
        }
    }

    /// <summary>
    /// A page of feature codes.
    /// </summary>
    public class escodedeflist
    {
        public string Name = "";
        public List<escodedef> List = new List<escodedef>();

        public escodedeflist(string name)
        {
            Name = name;
        }

        public void Add(escodedef def)
        {
            if (def != null) List.Add(def);
        }
    }

    /// <summary>
    /// The feature codes of a survey, by page. A code stands on its own page and, when it is a
    /// favourite, on the favourites page too, which is the first page.
    /// </summary>
    public class escodedefbank
    {
        public List<escodedeflist> Bank = new List<escodedeflist>();

        public escodedefbank()
        {
        }

        /// <summary>
        /// A copy whose pages can be edited without changing the original's.
        /// </summary>
        public escodedefbank(escodedefbank source)
        {
            if (source == null) return;
            foreach (escodedeflist page in source.Bank)
            {
                escodedeflist copy = new escodedeflist(page.Name);
                copy.List.AddRange(page.List);
                Bank.Add(copy);
            }
        }

        /// <summary>
        /// Reads the lines GetScript writes.
        /// </summary>
        public escodedefbank(List<string> script)
        {
            escodedeflist page = null;
            foreach (string raw in script)
            {
                string line = raw.Trim();
                if (line.Length == 0) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    page = GetList(line.Substring(1, line.Length - 2));
                    continue;
                }
                string[] f = line.Split('|');
                if (page == null || f.Length < 17) continue;
                escodedef d = new escodedef(f[0], f[1], f[2], (escodefeature)Enum.Parse(typeof(escodefeature), f[3]),
                    (escodetype)Enum.Parse(typeof(escodetype), f[4]), f[5], f[6], f[16] == "1");
                d.SymbolHeight = ParseDouble(f[7]);
                d.SymbolWidth = ParseDouble(f[8]);
                d.SymbolRotation = ParseDouble(f[9]);
                d.CircleRadius = ParseDouble(f[10]);
                d.RectangleHeight = ParseDouble(f[11]);
                d.TextHeight = ParseDouble(f[12]);
                d.TextRotation = ParseDouble(f[13]);
                d.HasTextParams = f[14] == "1";
                d.AdjustAfterPlace = f[15] == "1";
                page.Add(d);
            }
            if (Bank.Count == 0) return;
            // The favourites page comes first (Picker_Feature opens on Bank[0]) and holds the
            // same codes as the pages they stand on.
            escodedeflist fav = GetList(escodeGlobals.favourites);
            for (int i = 0; i < fav.List.Count; i++)
            {
                foreach (escodedeflist other in Bank)
                {
                    if (other == fav) continue;
                    escodedef same = other.List.Find(x => x.Name == fav.List[i].Name);
                    if (same != null) fav.List[i] = same;
                }
            }
        }

        private static double ParseDouble(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string Text(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The bank as lines: "[page]" then one line per code, fields split by '|'.
        /// </summary>
        public List<string> GetScript()
        {
            List<string> lines = new List<string>();
            foreach (escodedeflist page in Bank)
            {
                lines.Add("[" + page.Name + "]");
                foreach (escodedef d in page.List)
                {
                    lines.Add(string.Join("|", new string[] { d.Name, d.LayerName, d.GISname, d.FeatureType.ToString(), d.DefaultGraphic.ToString(),
                        d.SymbolName, d.DefaultPointCode, Text(d.SymbolHeight), Text(d.SymbolWidth), Text(d.SymbolRotation), Text(d.CircleRadius),
                        Text(d.RectangleHeight), Text(d.TextHeight), Text(d.TextRotation), d.HasTextParams ? "1" : "0", d.AdjustAfterPlace ? "1" : "0",
                        d.Favourite ? "1" : "0" }));
                }
            }
            return lines;
        }

        public List<string> GetPageNames(bool withfavourites)
        {
            List<string> names = new List<string>();
            foreach (escodedeflist page in Bank)
            {
                if (withfavourites || page.Name != escodeGlobals.favourites) names.Add(page.Name);
            }
            return names;
        }

        /// <summary>
        /// The page of that name; a missing page is added empty.
        /// </summary>
        public escodedeflist GetList(string name)
        {
            foreach (escodedeflist page in Bank)
            {
                if (page.Name == name) return page;
            }
            escodedeflist added = new escodedeflist(name);
            if (name == escodeGlobals.favourites) Bank.Insert(0, added);
            else Bank.Add(added);
            return added;
        }

        /// <summary>
        /// The code of that full name, or null.
        /// </summary>
        public escodedef GetCode(string name)
        {
            foreach (escodedeflist page in Bank)
            {
                foreach (escodedef d in page.List)
                {
                    if (d.Name == name) return d;
                }
            }
            return null;
        }

        public void AddCode(escodedef def, string page)
        {
            GetList(page).Add(def);
        }

        /// <summary>
        /// Removes the code of that full name from every page; false when no page held it.
        /// </summary>
        public bool RemoveCode(string name)
        {
            bool removed = false;
            foreach (escodedeflist page in Bank)
            {
                if (page.List.RemoveAll(d => d.Name == name) > 0) removed = true;
            }
            return removed;
        }

        /// <summary>
        /// The highest unique number of any code, 0 when there is none.
        /// </summary>
        public int getmaxnumber()
        {
            int max = 0;
            foreach (escodedeflist page in Bank)
            {
                foreach (escodedef d in page.List)
                {
                    max = Math.Max(max, d.Number);
                }
            }
            return max;
        }
    }

    /// <summary>
    /// A feature code being measured. Its constructors and the members that act on the survey
    /// come with intaface.
    /// </summary>
    public partial class escode
    {
        public string Name = "";
        public string GISname = "";
        public DataRow Datarow;
        public escodefeature FeatureType;
        public escodetype CurrentGraphic;
        public string CurrentPointCode = "";
        public bool Valid;
        public bool Started;
        public bool CloseOnEnd;
        public int PointsPlaced;
        public bool CanUndo;
        public bool CanRedo;
        /// <summary>
        /// Set when the GIS editor must be shown even where it could finish silently.
        /// </summary>
        public bool ignore_silent;

        public bool HasGIS
        {
            get { return !string.IsNullOrEmpty(GISname); }
        }
    }

    /// <summary>
    /// Which point-number formats a point system writes.
    /// </summary>
    public partial class ESCode_PointSystem
    {
        public enum PointFormat
        {
            bookcollect_J,
            PNTZERO,
        }
    }

    public class layerrec
    {
        public string name = "";
        public bool visible = true;
    }

    public class symbol
    {
        /// <summary>
        /// A symbol of the template's symbol file (.sdn), one a line: its name, then its strokes
        /// in a box of 1 by 1 round the point, "name|x,y x,y ...;x,y ..." ('.' decimals).
        /// </summary>
        public class defsymbol
        {
            public string name = "";
            public List<List<PointF>> strokes = new List<List<PointF>>();
        }

        /// <summary>
        /// The symbols of a symbol file; none for a missing or empty file.
        /// </summary>
        public static List<defsymbol> Read(string path)
        {
            List<defsymbol> list = new List<defsymbol>();
            if (!File.Exists(path)) return list;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('|');
                if (f[0].Trim().Length == 0) continue;
                defsymbol ds = new defsymbol();
                ds.name = f[0].Trim();
                for (int i = 1; i < f.Length; i++)
                {
                    foreach (string run in f[i].Split(';'))
                    {
                        List<PointF> stroke = new List<PointF>();
                        foreach (string xy in run.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] p = xy.Split(',');
                            stroke.Add(new PointF(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)));
                        }
                        if (stroke.Count > 0) ds.strokes.Add(stroke);
                    }
                }
                list.Add(ds);
            }
            return list;
        }

        /// <summary>
        /// Writes symbols as a symbol file that Read reads back.
        /// </summary>
        public static void Write(List<defsymbol> symbols, string path)
        {
            List<string> lines = new List<string>();
            foreach (defsymbol ds in symbols)
            {
                List<string> runs = new List<string>();
                foreach (List<PointF> stroke in ds.strokes)
                    runs.Add(string.Join(" ", stroke.ConvertAll(p => p.X.ToString("R", CultureInfo.InvariantCulture) + "," + p.Y.ToString("R", CultureInfo.InvariantCulture)).ToArray()));
                lines.Add(ds.name + "|" + string.Join(";", runs.ToArray()));
            }
            File.WriteAllLines(path, lines.ToArray());
        }
    }

    public class pointstyleobject
    {
        public string pointname = "";
    }

    /// <summary>
    /// The point styles a point code may draw with: the template's point style file (its
    /// "points=" entry, pointstyles*.txt in the configfiles folder), a style name a line.
    /// </summary>
    public static class pointstyles
    {
        public static List<pointstyleobject> stylelist = new List<pointstyleobject>();

        public static void Load(string path)
        {
            stylelist = new List<pointstyleobject>();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                pointstyleobject ps = new pointstyleobject();
                ps.pointname = line.Split('|', ',')[0].Trim();
                if (ps.pointname.Length > 0) stylelist.Add(ps);
            }
        }

        public static void Save(string path)
        {
            File.WriteAllLines(path, stylelist.ConvertAll(ps => ps.pointname).ToArray());
        }
    }

    /// <summary>
    /// A graphic of the survey: its kind (id), its layer and the indexes of its nodes. Drawing and
    /// exploding into coordinates come with the store.
    /// </summary>
    public partial class graphics
    {
        public graphic id;
        public bool valid = true;
        public int layerindex;
        public layerrec layer = new layerrec();
        public List<int> nodes = new List<int>();
        /// <summary>The graphic its code drew it as (poly, curve, arc, circle, rectangle...).</summary>
        public escodetype drawtype = escodetype.Unset;
        /// <summary>The full name of the code that made it.</summary>
        public string codename = "";
    }

    /// <summary>
    /// A polygon made of elements (streams of nodes, open or closed).
    /// </summary>
    public partial class graphicspolymix : graphics
    {
        public List<polymixelement> pmelist = new List<polymixelement>();

        public graphicspolymix()
        {
            id = graphic.polygons;
        }
    }

    /// <summary>
    /// A text placed on a point by a text code: its words, its height (survey units) and its
    /// rotation (degrees, clockwise from the x axis of the map).
    /// </summary>
    public partial class graphicstext : graphics
    {
        public string text = "";
        public double height = 1;
        public double rotation;
    }

    /// <summary>
    /// A symbol of the survey's symbols placed on a point by a symbol code: its name, its height
    /// and width (survey units) and its rotation (degrees, clockwise).
    /// </summary>
    public partial class graphicssymbol : graphics
    {
        public string symbolname = "";
        public double height = 1;
        public double width = 1;
        public double rotation;
    }

    public class polymixelement
    {
        public polymixtype pmtype;
        public List<int> nodelist = new List<int>();
    }

    /// <summary>
    /// A vertex of a polygon being edited.
    /// </summary>
    public class polypoint
    {
    }

    /// <summary>
    /// A section of graphic GFXindex from node StartNodeIndex to EndNodeIndex, walked backwards
    /// when reversewind.
    /// </summary>
    public class ReplaceSectionSpec
    {
        public int GFXindex = -1;
        public int StartNodeIndex = -1;
        public int EndNodeIndex = -1;
        public bool reversewind;

        public void CopyFrom(ReplaceSectionSpec r)
        {
            GFXindex = r.GFXindex;
            StartNodeIndex = r.StartNodeIndex;
            EndNodeIndex = r.EndNodeIndex;
            reversewind = r.reversewind;
        }
    }

    /// <summary>
    /// A symbol just adjusted, whose GIS record may be edited next.
    /// </summary>
    public class SymbolPostGIS
    {
        public int GFXindex = -1;
        public escode Escode;

        public SymbolPostGIS(int gfxindex, escode esc)
        {
            GFXindex = gfxindex;
            Escode = esc;
        }
    }
}
