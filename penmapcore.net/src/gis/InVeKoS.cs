using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace penmapcore.net
{
    /// <summary>
    /// The parcel logic of the InVeKoS (IACS) template: farm (Betrieb) and field (Schlag) numbers
    /// of a GIS row, and the values the program fills in from a field's graphics.
    /// </summary>
    public class InVeKoS
    {
        intaface intface;

        public InVeKoS(intaface iface)
        {
            intface = iface;
        }

        /// <summary>
        /// The column of a parcel table whose name holds part (ignoring case), -1 if none.
        /// </summary>
        static int FindColumn(DataTable table, string part)
        {
            if (table == null) return -1;
            foreach (DataColumn dc in table.Columns)
            {
                if (dc.Ordinal >= GISmain.SystemColumns && dc.ColumnName.ToLower().Contains(part)) return dc.Ordinal;
            }
            return -1;
        }

        static bool ReadNumber(DataRow row, int column, ref long value)
        {
            if (row == null || column < 0) return false;
            long v;
            if (!long.TryParse(row[column].ToString().Trim(), out v)) return false;
            value = v;
            return true;
        }

        /// <summary>
        /// The farm (column "Betrieb...") and field ("Schlag...") numbers of a row; false when
        /// the row has not both.
        /// </summary>
        public bool GetCurrentBetriebAndSchlag(DataRow row, ref long betriebsnummer, ref long schlagnummer)
        {
            if (row == null) return false;
            long b = -1, s = -1;
            if (!ReadNumber(row, FindColumn(row.Table, "betrieb"), ref b)) return false;
            if (!ReadNumber(row, FindColumn(row.Table, "schlag"), ref s)) return false;
            betriebsnummer = b;
            schlagnummer = s;
            return true;
        }

        public bool GetCurrentBetriebAndSchlag(DataTable table, int row, ref long betriebsnummer, ref long schlagnummer)
        {
            if (table == null || row < 0 || row >= table.Rows.Count) return false;
            return GetCurrentBetriebAndSchlag(table.Rows[row], ref betriebsnummer, ref schlagnummer);
        }

        /// <summary>
        /// The area of the graphics in hectares (survey units taken as metres).
        /// </summary>
        double Hectares(List<int> gfxlist)
        {
            double area = 0;
            foreach (int gi in gfxlist)
            {
                graphics g = intface.st.WRAP.GFX_GetData(gi);
                if (g == null || !g.valid) continue;
                foreach (List<coord> poly in g.Exploded())
                {
                    if (g.id == graphic.area || g.id == graphic.polygons) area += trig.REAGetPolygonData(poly).Area;
                }
            }
            return area / 10000.0;
        }

        /// <summary>
        /// Writes the area of the field's graphics into the row's "Flaeche..." column.
        /// </summary>
        public void UpdateSchlag(DataRow row, List<int> gfxlist, long schlagnummer)
        {
            if (row == null || gfxlist == null) return;
            int col = FindColumn(row.Table, "flaeche");
            if (col < 0) col = FindColumn(row.Table, "fläche");
            if (col < 0) return;
            try
            {
                row[col] = Math.Round(Hectares(gfxlist), 4);
            }
            catch (ArgumentException)
            {
                row[col] = Math.Round(Hectares(gfxlist), 4).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Recalculates the area of every row of the "Schlag" table with that field number from
        /// its graphics.
        /// </summary>
        public void UpdateSchlag(long schlagnummer)
        {
            DataTable table = intface.gismain.GetDataTable("Schlag");
            if (table == null) return;
            int col = FindColumn(table, "schlag");
            foreach (DataRow row in table.Rows)
            {
                long s = -1;
                if (row.RowState == DataRowState.Deleted || !ReadNumber(row, col, ref s) || s != schlagnummer) continue;
                List<int> gfx = intface.GISRowGraphics(table.TableName, table.Rows.IndexOf(row));
                UpdateSchlag(row, gfx, schlagnummer);
            }
        }

        /// <summary>
        /// The report of field schlagnummer of farm betriebsnummer, tab-separated: a title line
        /// (farm, field, date), the "Schlag" table's data column names, then each field of the
        /// farm with its area worked out again from its graphics (the reported field marked "*"),
        /// and last the farm's total area in hectares.
        /// </summary>
        public List<string> ReportLines(long betriebsnummer, long schlagnummer)
        {
            List<string> lines = new List<string>();
            lines.Add("InVeKoS\tBetrieb\t" + betriebsnummer.ToString(CultureInfo.InvariantCulture) + "\tSchlag\t" + schlagnummer.ToString(CultureInfo.InvariantCulture)
                + "\t" + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            DataTable table = intface.gismain.GetDataTable("Schlag");
            if (table == null) return lines;
            List<string> head = new List<string> { "" };
            foreach (DataColumn dc in table.Columns)
            {
                if (dc.Ordinal >= GISmain.SystemColumns) head.Add(dc.ColumnName);
            }
            lines.Add(string.Join("\t", head.ToArray()));
            double total = 0;
            foreach (DataRow row in table.Rows)
            {
                long b = -1, s = -1;
                if (row.RowState == DataRowState.Deleted || !GetCurrentBetriebAndSchlag(row, ref b, ref s) || b != betriebsnummer) continue;
                List<int> gfx = intface.GISRowGraphics(table.TableName, table.Rows.IndexOf(row));
                UpdateSchlag(row, gfx, s);
                total += Hectares(gfx);
                List<string> values = new List<string> { s == schlagnummer ? "*" : "" };
                foreach (DataColumn dc in table.Columns)
                {
                    if (dc.Ordinal >= GISmain.SystemColumns) values.Add(Convert.ToString(row[dc], CultureInfo.InvariantCulture));
                }
                lines.Add(string.Join("\t", values.ToArray()));
            }
            lines.Add("ha\t" + Math.Round(total, 4).ToString(CultureInfo.InvariantCulture));
            return lines;
        }

        /// <summary>
        /// The values of the generated fields (PECHANGEBY_*) for the graphics of a record, one
        /// per generated type, named by the type: area and length of the graphics, their node
        /// count, the date (ON), time (AT) and date and time, and the user (BY).
        /// </summary>
        public void UpdatePenmapGeneratedValue(List<int> gfxlist, DataTable table, ref DataRow row, ref List<PenmapGeneratedField> generated)
        {
            if (generated == null) generated = new List<PenmapGeneratedField>();
            generated.Clear();
            double area = 0, length = 0;
            int count = 0;
            if (gfxlist != null)
            {
                foreach (int gi in gfxlist)
                {
                    graphics g = intface.st.WRAP.GFX_GetData(gi);
                    if (g == null || !g.valid) continue;
                    bool closed = g.id == graphic.area || g.id == graphic.polygons;
                    foreach (List<coord> run in g.Exploded())
                    {
                        count += run.Count;
                        if (closed) area += trig.REAGetPolygonData(run).Area;
                        for (int i = 1; i < run.Count; i++) length += Distance(run[i - 1], run[i]);
                        if (closed && run.Count > 2) length += Distance(run[run.Count - 1], run[0]);
                    }
                }
            }
            DateTime now = DateTime.Now;
            string user = Environment.UserName;
            string date = now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string time = now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            Add(generated, GIScontroltype.PECHANGEBY_AREA, area.ToString("0.###", CultureInfo.InvariantCulture));
            Add(generated, GIScontroltype.PECHANGEBY_LENGTH, length.ToString("0.###", CultureInfo.InvariantCulture));
            Add(generated, GIScontroltype.PECHANGEBY_COUNT, count.ToString(CultureInfo.InvariantCulture));
            Add(generated, GIScontroltype.PECHANGEBY_DATETIME, date + " " + time);
            foreach (string what in new string[] { "CREATED", "MODIFIED", "FILED", "DELETED", "SPLIT" })
            {
                AddNamed(generated, "PECHANGEBY_" + what + "BY", user);
                AddNamed(generated, "PECHANGEBY_" + what + "ON", date);
                AddNamed(generated, "PECHANGEBY_" + what + "AT", time);
            }
        }

        static double Distance(coord a, coord b)
        {
            return Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
        }

        static void Add(List<PenmapGeneratedField> list, GIScontroltype type, string value)
        {
            AddNamed(list, type.ToString(), value);
        }

        static void AddNamed(List<PenmapGeneratedField> list, string name, string value)
        {
            if (!Enum.IsDefined(typeof(GIScontroltype), name)) return;
            PenmapGeneratedField f = new PenmapGeneratedField();
            f.ColumnName = name;
            f.Value = value;
            list.Add(f);
        }
    }

    /// <summary>
    /// Reads a dBASE table file into a table of the data set, named tablename.
    /// </summary>
    public class DBFreader
    {
        DataSet dataset;
        string filename;
        string tablename;

        public DBFreader(DataSet ds, string file, string table)
        {
            dataset = ds;
            filename = file;
            tablename = table;
        }

        /// <summary>
        /// Reads the dBASE (III and later) file: its header, its field descriptors and its
        /// records (deleted ones skipped). Character fields come as trimmed text, numbers as
        /// double (with decimals) or long, logicals as bool, dates as DateTime; blanks as DBNull.
        /// The table is added to the data set and returned.
        /// </summary>
        public DataTable ReadRawDBFfile()
        {
            Encoding enc = Encoding.GetEncoding(28591);
            DataTable table = new DataTable(tablename);
            using (BinaryReader br = new BinaryReader(File.OpenRead(filename)))
            {
                byte[] header = br.ReadBytes(32);
                if (header.Length < 32) throw new InvalidDataException("not a dBASE file");
                int records = BitConverter.ToInt32(header, 4);
                int headerlength = BitConverter.ToInt16(header, 8);
                int recordlength = BitConverter.ToInt16(header, 10);
                List<char> types = new List<char>();
                List<int> lengths = new List<int>();
                List<int> decimals = new List<int>();
                while (br.BaseStream.Position < headerlength - 1)
                {
                    byte[] fd = br.ReadBytes(32);
                    if (fd.Length < 32 || fd[0] == 0x0D) break;
                    string name = enc.GetString(fd, 0, 11);
                    int nul = name.IndexOf('\0');
                    if (nul >= 0) name = name.Substring(0, nul);
                    char type = (char)fd[11];
                    types.Add(type);
                    lengths.Add(fd[16]);
                    decimals.Add(fd[17]);
                    Type t = typeof(string);
                    if (type == 'N' || type == 'F') t = fd[17] > 0 ? typeof(double) : typeof(long);
                    else if (type == 'L') t = typeof(bool);
                    else if (type == 'D') t = typeof(DateTime);
                    table.Columns.Add(name.Trim(), t);
                }
                br.BaseStream.Position = headerlength;
                for (int r = 0; r < records; r++)
                {
                    byte[] rec = br.ReadBytes(recordlength);
                    if (rec.Length < recordlength) break;
                    if (rec[0] == (byte)'*') continue;
                    DataRow row = table.NewRow();
                    int pos = 1;
                    for (int f = 0; f < types.Count; f++)
                    {
                        string text = enc.GetString(rec, pos, lengths[f]).Trim();
                        pos += lengths[f];
                        row[f] = FieldValue(types[f], decimals[f], text);
                    }
                    table.Rows.Add(row);
                }
            }
            table.AcceptChanges();
            dataset.Tables.Add(table);
            return table;
        }

        static object FieldValue(char type, int decimals, string text)
        {
            if (text.Length == 0) return DBNull.Value;
            switch (type)
            {
                case 'N':
                case 'F':
                    if (decimals > 0)
                    {
                        double d;
                        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)d : DBNull.Value;
                    }
                    long l;
                    return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? (object)l : DBNull.Value;
                case 'L':
                    if ("YyTt".IndexOf(text[0]) >= 0) return true;
                    if ("NnFf".IndexOf(text[0]) >= 0) return false;
                    return DBNull.Value;
                case 'D':
                    DateTime dt;
                    return DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? (object)dt : DBNull.Value;
            }
            return text;
        }
    }
}
