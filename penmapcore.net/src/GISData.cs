using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// What a control of the GIS editor stands for (kept in its Tag): the table column it edits,
    /// its kind, and for instrument fields the measurement that fills it.
    /// </summary>
    public class buttgisinfo
    {
        public DataTable dt;
        public DataColumn dc;
        public int columnindex = -1;
        public string columnstring = "";
        public string caption = "";
        public GIScontroltype gistype;
        public bool iscombobox;
        public bool fromEdit;
        public PropertyCollection pc;
        public GIScallType calltype;
        public GISdatabaseType dbtype;
        public Button displaytextbutton;
        public bool instrumentFire;

        public buttgisinfo(DataTable dt, DataColumn dc, int columnindex, GIScontroltype gistype)
        {
            this.dt = dt;
            this.dc = dc;
            this.columnindex = columnindex;
            this.gistype = gistype;
        }

        public buttgisinfo(DataTable dt, DataColumn dc, int columnindex, GIScontroltype gistype, bool fromEdit)
            : this(dt, dc, columnindex, gistype)
        {
            this.fromEdit = fromEdit;
        }

        public buttgisinfo(DataTable dt, DataColumn dc, int columnindex, string columnstring, GIScontroltype gistype)
            : this(dt, dc, columnindex, gistype)
        {
            this.columnstring = columnstring;
        }

        public buttgisinfo(GIScontroltype gistype, int columnindex, bool iscombobox)
        {
            this.gistype = gistype;
            this.columnindex = columnindex;
            this.iscombobox = iscombobox;
        }

        public buttgisinfo(GIScontroltype gistype, int columnindex, bool iscombobox, PropertyCollection pc)
            : this(gistype, columnindex, iscombobox)
        {
            this.pc = pc;
        }

        public buttgisinfo(int columnindex, PropertyCollection pc, GIScallType calltype, GISdatabaseType dbtype, Button displaytextbutton, bool instrumentFire)
        {
            this.columnindex = columnindex;
            this.pc = pc;
            this.calltype = calltype;
            this.dbtype = dbtype;
            this.displaytextbutton = displaytextbutton;
            this.instrumentFire = instrumentFire;
        }

        public buttgisinfo(string caption, GIScontroltype gistype, int columnindex)
        {
            this.caption = caption;
            this.gistype = gistype;
            this.columnindex = columnindex;
        }

        public buttgisinfo(string caption, GIScontroltype gistype, int columnindex, bool iscombobox)
            : this(caption, gistype, columnindex)
        {
            this.iscombobox = iscombobox;
        }
    }

    /// <summary>
    /// A named value.
    /// </summary>
    public class nameobj
    {
        public string name;
        public object obj;

        public nameobj(string name, object obj)
        {
            this.name = name;
            this.obj = obj;
        }
    }

    /// <summary>
    /// One part of a snap route: nodes of a graphic.
    /// </summary>
    public class partholder
    {
        /// <summary>The route's nodes through one graphic, in order.</summary>
        public List<int> nodes = new List<int>();
    }

    /// <summary>
    /// The values of one table row (str) with the row's index.
    /// </summary>
    public class stringsplusindex
    {
        public List<string> str = new List<string>();
        public int index = -1;

        public stringsplusindex(List<string> str, int index)
        {
            this.str = str;
            this.index = index;
        }
    }

    /// <summary>
    /// A field value the program fills in itself (date, length, ...).
    /// </summary>
    public class PenmapGeneratedField
    {
        public string ColumnName = "";
        public string Value = "";
    }

    /// <summary>
    /// A field of an editor page with its rank on the page.
    /// </summary>
    public class MyListType
    {
        public string ColumnName;
        public int PageNo;
        public int Rank;

        public MyListType(string columnName, int pageNo, int rank)
        {
            ColumnName = columnName;
            PageNo = pageNo;
            Rank = rank;
        }
    }

    /// <summary>
    /// Orders MyListType entries by rank, lowest first.
    /// </summary>
    public class RankGenerator : IComparer
    {
        public int Compare(object x, object y)
        {
            return ((MyListType)x).Rank.CompareTo(((MyListType)y).Rank);
        }
    }

    /// <summary>
    /// An entry of a GIS pick list: the text shown and the value behind it.
    /// </summary>
    public class ComboboxItem
    {
        public string Text = "";
        public object Value;

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// A tree of values of a GIS column, as form_TreePick shows it.
    /// </summary>
    public class GIStreelist
    {
        public string tablename = "";
        public string columnname = "";
        /// <summary>The entries, each a path of levels joined by '^'.</summary>
        public List<string> paths = new List<string>();
        /// <summary>The layer each entry names, "" when none.</summary>
        public Dictionary<string, string> layers = new Dictionary<string, string>();

        public GIStreelist(string table, string column, string definition)
        {
            tablename = table;
            columnname = column;
            foreach (string raw in definition.Split(';'))
            {
                string e = raw.Trim();
                if (e.Length == 0) continue;
                string layer = "";
                int eq = e.IndexOf('=');
                if (eq >= 0)
                {
                    layer = e.Substring(eq + 1).Trim();
                    e = e.Substring(0, eq).Trim();
                }
                // every level of an entry is an entry too
                string[] levels = e.Split('^');
                for (int i = 1; i <= levels.Length; i++)
                {
                    string p = string.Join("^", levels, 0, i);
                    if (!paths.Contains(p)) paths.Add(p);
                }
                layers[e] = layer;
            }
        }

        public List<string> AllPaths()
        {
            return paths;
        }

        /// <summary>
        /// The entries directly under parent ("" for the roots), in order.
        /// </summary>
        public List<string> Children(string parent)
        {
            List<string> c = new List<string>();
            foreach (string p in paths)
            {
                int last = p.LastIndexOf('^');
                string up = last < 0 ? "" : p.Substring(0, last);
                if (up == parent) c.Add(p);
            }
            return c;
        }

        public string Layer(string path)
        {
            string l;
            return layers.TryGetValue(path, out l) ? l : "";
        }

        public void Populate(TreeNodeCollection nodes, string parent)
        {
            foreach (string p in Children(parent))
            {
                TreeNode n = new TreeNode(p.Substring(p.LastIndexOf('^') + 1));
                n.Tag = p;
                nodes.Add(n);
                Populate(n.Nodes, p);
            }
        }

        /// <summary>
        /// The child indexes from the roots to the entry; entry may be a full path or its last
        /// level alone. Empty when the tree has no such entry.
        /// </summary>
        public List<int> Route(string entry)
        {
            string target = null;
            foreach (string p in paths)
            {
                if (string.Compare(p, entry, StringComparison.OrdinalIgnoreCase) == 0) target = p;
            }
            if (target == null)
            {
                foreach (string p in paths)
                {
                    if (target == null && string.Compare(p.Substring(p.LastIndexOf('^') + 1), entry, StringComparison.OrdinalIgnoreCase) == 0) target = p;
                }
            }
            List<int> route = new List<int>();
            if (target == null) return route;
            string[] levels = target.Split('^');
            string parent = "";
            for (int i = 0; i < levels.Length; i++)
            {
                string p = string.Join("^", levels, 0, i + 1);
                route.Add(Children(parent).IndexOf(p));
                parent = p;
            }
            return route;
        }
    }

    public class FileDialogResult
    {
        public DialogResult Dialogresult = DialogResult.Cancel;
        public string FileName = "";
    }

    /// <summary>
    /// Rows of an instrument's information table: names (Items) and values (SubItems).
    /// </summary>
    public class InstrumentInfos
    {
        public List<string> Items = new List<string>();
        public List<string> SubItems = new List<string>();
    }

    /// <summary>
    /// A client that the GIS editor tells when a record changed.
    /// </summary>
    public interface corecontrol
    {
        void remote_GIS_update();
    }
}
