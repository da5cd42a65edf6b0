using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// The survey's GIS data (intaface.gismain): one table per GIS feature class in dataSet, whose
    /// rows point at the graphics they describe.
    /// </summary>
    public class GISmain
    {
        /// <summary>
        /// A row of a table matching a graphic.
        /// </summary>
        public class tablepick
        {
            public string tablename = "";
            public int row = -1;
            public List<int> gfxindices = new List<int>();
        }

        public DataSet dataSet = new DataSet();
        public GIStreestore TreeStore = new GIStreestore();

        public DataTable GetDataTable(string tablename)
        {
            if (!dataSet.Tables.Contains(tablename)) return null;
            return dataSet.Tables[tablename];
        }

        /// <summary>
        /// The first three columns of every table are the program's own: the record's id, the
        /// indexes of its graphics ("3,7") and its status ("1" drawn, "2" not drawn...).
        /// </summary>
        public const int SystemColumns = 3;

        /// <summary>
        /// Reads a GIS schema (.xsd, its columns' properties as msprop attributes) into the data
        /// set: its tables are added empty, next to those already there.
        /// </summary>
        public void LoadSchema(string xsdfile)
        {
            DataSet ds = new DataSet();
            ds.ReadXmlSchema(xsdfile);
            foreach (DataTable t in ds.Tables)
            {
                if (dataSet.Tables.Contains(t.TableName)) continue;
                DataTable copy = t.Clone();
                foreach (System.Collections.DictionaryEntry de in t.ExtendedProperties) copy.ExtendedProperties[de.Key] = de.Value;
                dataSet.Tables.Add(copy);
            }
        }

        /// <summary>
        /// Writes the tables with their schema and rows (what a survey keeps of its GIS).
        /// </summary>
        public void WriteData(string file)
        {
            dataSet.WriteXml(file, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Reads what WriteData wrote, in place of the present tables.
        /// </summary>
        public void ReadData(string file)
        {
            dataSet = new DataSet();
            dataSet.ReadXml(file, XmlReadMode.ReadSchema);
            dataSet.AcceptChanges();
        }

        bool IsBackground(DataTable t)
        {
            return primitives.FindProperty(t, "BACKGROUND").ToLower().Trim() == "true";
        }

        /// <summary>
        /// The names of the foreground (survey) and/or background (imported) tables whose
        /// feature is a point, line or area as asked; a table of no feature type always counts.
        /// </summary>
        public List<string> GIS_GetAvailableTableNames(bool foreground, bool background, bool points, bool lines, bool areas)
        {
            List<string> names = new List<string>();
            foreach (DataTable t in dataSet.Tables)
            {
                bool bg = IsBackground(t);
                if ((bg && !background) || (!bg && !foreground)) continue;
                switch (GIS_Get_Feature_Type(t.TableName))
                {
                    case escodefeature.point:
                        if (!points) continue;
                        break;
                    case escodefeature.line:
                        if (!lines) continue;
                        break;
                    case escodefeature.area:
                        if (!areas) continue;
                        break;
                }
                names.Add(t.TableName);
            }
            return names;
        }

        /// <summary>
        /// The field names of a table: its data fields, or with all the program's columns too.
        /// </summary>
        public List<string> GIS_GetDatafieldNames(string tablename, bool all)
        {
            List<string> names = new List<string>();
            DataTable t = GetDataTable(tablename);
            if (t == null) return names;
            foreach (DataColumn dc in t.Columns)
            {
                if (all || dc.Ordinal >= SystemColumns) names.Add(dc.ColumnName);
            }
            return names;
        }

        List<stringsplusindex> SpecificData(string tablename, List<string> columns, bool background)
        {
            List<stringsplusindex> rows = new List<stringsplusindex>();
            DataTable t = GetDataTable(tablename);
            if (t == null || IsBackground(t) != background) return rows;
            for (int r = 0; r < t.Rows.Count; r++)
            {
                if (t.Rows[r].RowState == DataRowState.Deleted) continue;
                List<string> values = new List<string>();
                foreach (string c in columns)
                {
                    values.Add(t.Columns.Contains(c) ? t.Rows[r][c].ToString() : "");
                }
                rows.Add(new stringsplusindex(values, r));
            }
            return rows;
        }

        /// <summary>
        /// The values of the named columns, row by row, of a survey table.
        /// </summary>
        public List<stringsplusindex> GIS_GetSpecificForegroundData(string tablename, List<string> columns)
        {
            return SpecificData(tablename, columns, false);
        }

        public List<stringsplusindex> GIS_GetSpecificBackgroundData(string tablename, List<string> columns)
        {
            return SpecificData(tablename, columns, true);
        }

        /// <summary>
        /// What a table describes, from its "FEATURE TYPE" property (point, line or area).
        /// </summary>
        public escodefeature GIS_Get_Feature_Type(string tablename)
        {
            DataTable t = GetDataTable(tablename);
            if (t == null) return escodefeature.NONE;
            string ft = primitives.FindProperty(t, "FEATURE TYPE").Trim().ToLower();
            switch (ft)
            {
                case "point":
                    return escodefeature.point;
                case "line":
                case "linear":
                    return escodefeature.line;
                case "area":
                case "polygon":
                    return escodefeature.area;
            }
            return escodefeature.NONE;
        }

        /// <summary>
        /// Marks a table as edited since the survey was saved (its "CHANGED" property).
        /// </summary>
        public void GIS_SetDataTableCHANGEDstate(string tablename, bool changed)
        {
            DataTable t = GetDataTable(tablename);
            if (t != null) t.ExtendedProperties["CHANGED"] = changed ? "true" : "false";
        }

        static string JoinIndices(List<int> gfxindices)
        {
            List<string> parts = new List<string>();
            if (gfxindices != null)
            {
                foreach (int g in gfxindices) parts.Add(g.ToString());
            }
            return string.Join(",", parts.ToArray());
        }

        /// <summary>
        /// The row describes these graphics (column 1).
        /// </summary>
        public void GIS_change_graphicindex_in_tablerow(List<int> gfxindices, string tablename, int row)
        {
            DataTable t = GetDataTable(tablename);
            if (t == null || row < 0 || row >= t.Rows.Count) return;
            t.Rows[row][1] = JoinIndices(gfxindices);
        }

        static bool PropertyTrue(DataColumn dc, string name)
        {
            string v = primitives.FindProperty(dc, name).Trim().ToLower();
            return v == "true" || v == "yes" || v == "1";
        }

        /// <summary>
        /// A field that must be filled before the record is accepted ("COMPULSORY" true).
        /// </summary>
        public bool GIS_field_compulsory(DataColumn dc)
        {
            return PropertyTrue(dc, "COMPULSORY");
        }

        /// <summary>
        /// A field kept in the record but not shown ("HIDDEN" true).
        /// </summary>
        public bool GIS_field_hidden(DataColumn dc)
        {
            return PropertyTrue(dc, "HIDDEN");
        }

        /// <summary>
        /// A field the editor lays out: every data field, none of the program's columns.
        /// </summary>
        public bool GIS_field_visible(DataColumn dc)
        {
            return dc.Ordinal >= SystemColumns;
        }

        /// <summary>
        /// A new record's value of a field: its "DEFAULT" property, "LAST" taking the value of
        /// the table's last row, else the column's default value.
        /// </summary>
        public string GIS_getdefaultvalue(DataColumn dc, DataTable table, int index)
        {
            string d = primitives.FindProperty(dc, "DEFAULT");
            if (d.Trim().ToUpper() == "LAST")
            {
                if (table == null || table.Rows.Count == 0) return "";
                return table.Rows[table.Rows.Count - 1][dc.Ordinal].ToString();
            }
            if (d.Length > 0) return d;
            if (dc.DefaultValue != null && dc.DefaultValue != DBNull.Value) return dc.DefaultValue.ToString();
            return "";
        }

        /// <summary>
        /// The kind of control a field gets: its "Type" property when it has one, else its data
        /// type.
        /// </summary>
        public GIScontroltype GIS_whichtype(DataColumn dc)
        {
            string t = primitives.FindProperty(dc, "Type").Trim();
            if (t.Length > 0) return GIS_whichtype(t);
            return GIS_whichtype(dc.DataType.Name);
        }

        /// <summary>
        /// The kind of control of a type name: .NET data types, the generated (PECHANGEBY_*) and
        /// calculated (PECALC_*, and the operations of calculation fields) types, the
        /// attachments, the laser-measured sizes; any other name is free text.
        /// </summary>
        public GIScontroltype GIS_whichtype(string typename)
        {
            string t = (typename ?? "").Trim();
            switch (t.ToLower())
            {
                case "string": return GIScontroltype.danstring;
                case "memo": return GIScontroltype.danmemo;
                case "boolean": case "bool": return GIScontroltype.gisbool;
                case "datetime": return GIScontroltype.danatetime;
                case "int16": case "short": return GIScontroltype.danshort;
                case "int32": case "integer": case "long": return GIScontroltype.danlong;
                case "byte": return GIScontroltype.danbyte;
                case "int64": return GIScontroltype.danint64;
                case "single": case "float": return GIScontroltype.danfloat;
                case "decimal": return GIScontroltype.dandecimal;
                case "double": return GIScontroltype.dandouble;
                case "photo": return GIScontroltype.photo;
                case "sketch": return GIScontroltype.sketch;
                case "fingerprint": return GIScontroltype.fingerprint;
                case "xfile": return GIScontroltype.file;
                case "radio button": return GIScontroltype.ShowHideOption;
                // the measured sizes (their value buttons hold a number or nothing)
                case "height": return GIScontroltype.HEIGHT_ADJUST;
                case "distance": case "diameter": return GIScontroltype.WIDTH_ADJUST;
                // the calculations of a "calculation" field (its ADVANCED TYPE "operation;columns;...")
                case "volume":
                case "area rectangle":
                case "area circle":
                case "diameter circle (from circumference)":
                case "sum":
                case "average":
                case "multiply":
                case "divide":
                case "subtract":
                case "accumulative total":
                case "cubic feet lumber":
                case "board feet":
                    return GIScontroltype.PECALC_DECLENGTHUNIT;
            }
            try
            {
                return (GIScontroltype)Enum.Parse(typeof(GIScontroltype), t.Replace(' ', '_'), true);
            }
            catch
            {
                return GIScontroltype.freeText;
            }
        }

        /// <summary>
        /// How a measured value is stored: as a floating number.
        /// </summary>
        public GISdatabaseType GIS_whichDataBasetype(string typename)
        {
            return GISdatabaseType.GISDBTYPE_FLOAT;
        }

        public DataRow WRAP_GIS_GetRow(DataTable table, int row)
        {
            if (table == null || row < 0 || row >= table.Rows.Count) return null;
            return table.Rows[row];
        }

        /// <summary>
        /// Adds a record for the graphics; an empty id gets the next number. Returns its row.
        /// </summary>
        public int WRAP_GIS_AddRow(DataTable table, DataRow row, List<int> gfxindices)
        {
            row[1] = JoinIndices(gfxindices);
            if (row[0] == DBNull.Value || row[0].ToString() == "")
            {
                long max = 0;
                foreach (DataRow r in table.Rows)
                {
                    long v;
                    if (r.RowState != DataRowState.Deleted && long.TryParse(r[0].ToString(), out v)) max = Math.Max(max, v);
                }
                row[0] = (max + 1).ToString();
            }
            table.Rows.Add(row);
            table.AcceptChanges();
            GIS_SetDataTableCHANGEDstate(table.TableName, true);
            return table.Rows.IndexOf(row);
        }

        /// <summary>
        /// A record was edited in place: the table is marked changed and the edit counted.
        /// </summary>
        public void WRAP_GIS_RowHasBeenReplaced(DataTable table, object[] oldvalues, object[] newvalues, int row)
        {
            if (table == null) return;
            GIS_SetDataTableCHANGEDstate(table.TableName, true);
        }

        /// <summary>
        /// The records (table and row) that describe graphic gfxindex.
        /// </summary>
        public List<tablepick> REA_GIS_find_matching(int gfxindex)
        {
            List<tablepick> found = new List<tablepick>();
            string key = gfxindex.ToString();
            foreach (DataTable t in dataSet.Tables)
            {
                if (t.Columns.Count < SystemColumns) continue;
                for (int r = 0; r < t.Rows.Count; r++)
                {
                    if (t.Rows[r].RowState == DataRowState.Deleted) continue;
                    string[] parts = t.Rows[r][1].ToString().Split(',');
                    if (Array.IndexOf(parts, key) < 0) continue;
                    tablepick tp = new tablepick();
                    tp.tablename = t.TableName;
                    tp.row = r;
                    foreach (string p in parts)
                    {
                        int g;
                        if (int.TryParse(p, out g)) tp.gfxindices.Add(g);
                    }
                    found.Add(tp);
                }
            }
            return found;
        }
    }

    /// <summary>
    /// The tree-structured pick lists of GIS fields.
    /// </summary>
    public class GIStreestore
    {
        /// <summary>
        /// The tree of a column: its "TREE" property, entries split by ';', each a path of
        /// levels joined by '^' and optionally "=layer" naming the layer its graphic goes to:
        /// "Trees^Oak^Mature=Oaks;Trees^Ash".
        /// </summary>
        List<GIStreelist> trees = new List<GIStreelist>();

        GIStreelist Tree(string tablename, string columnname)
        {
            int i = TreeIndex(tablename, columnname);
            return i < 0 ? null : trees[i];
        }

        public int GetRootItemCount(string tablename, string columnname)
        {
            GIStreelist t = Tree(tablename, columnname);
            return t == null ? 0 : t.Children("").Count;
        }

        /// <summary>
        /// The most entries any one level of the tree has under one parent.
        /// </summary>
        public int GetWidestBranch(string tablename, string columnname)
        {
            GIStreelist t = Tree(tablename, columnname);
            if (t == null) return 0;
            int widest = t.Children("").Count;
            foreach (string p in t.AllPaths()) widest = Math.Max(widest, t.Children(p).Count);
            return widest;
        }

        public void PopulateControl(string tablename, string columnname, ref TreeView control)
        {
            control.Nodes.Clear();
            GIStreelist t = Tree(tablename, columnname);
            if (t != null) t.Populate(control.Nodes, "");
        }

        /// <summary>
        /// The index of a column's tree (made from its property on first use), -1 if it has none.
        /// </summary>
        public int TreeIndex(string tablename, string columnname)
        {
            for (int i = 0; i < trees.Count; i++)
            {
                if (trees[i].tablename == tablename && trees[i].columnname == columnname) return i;
            }
            DataTable table = global.intface == null ? null : global.intface.gismain.GetDataTable(tablename);
            if (table == null || !table.Columns.Contains(columnname)) return -1;
            string def = primitives.FindProperty(table.Columns[columnname], "TREE");
            if (def.Length == 0) return -1;
            trees.Add(new GIStreelist(tablename, columnname, def));
            return trees.Count - 1;
        }

        public GIStreelist GetTreeAtIndex(int index)
        {
            if (index < 0 || index >= trees.Count) return null;
            return trees[index];
        }

        /// <summary>
        /// The child indexes from the roots down to the entry (a path, or only its last level).
        /// </summary>
        public List<int> GiveTreeRoute(string tablename, string columnname, string entry)
        {
            GIStreelist t = Tree(tablename, columnname);
            if (t == null) return new List<int>();
            return t.Route(entry);
        }
    }
}
