using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: feature codes and GIS.
    /// </summary>
    public partial class intaface
    {
        /// <summary>
        /// The point code of the next point, as the point-number strip asks (the strip is told
        /// afterwards): while coding, the current feature code's point code, else the code of
        /// points measured without a feature code. Previous and next code step through the codes
        /// in use first; the strip's code and comment buttons switch what it shows.
        /// </summary>
        public void ESCODE_ManagePointCode(GeneralSignal signal)
        {
            switch (signal)
            {
                case GeneralSignal.PREVIOUS_CODE:
                case GeneralSignal.NEXT_CODE:
                    if (escodes.Count > 0)
                    {
                        int step = signal == GeneralSignal.NEXT_CODE ? 1 : escodes.Count - 1;
                        escodeindex = escodeindex < 0 ? 0 : (escodeindex + step) % escodes.Count;
                        Send_ESChange_Event();
                    }
                    break;
                case GeneralSignal.PNCOMMENT_BUT_CODE:
                    SendGeneralSignal(this, GeneralSignal.CODECOMMENT_CODE_MODE);
                    break;
                case GeneralSignal.PNCOMMENT_BUT_COMMENT:
                    SendGeneralSignal(this, GeneralSignal.CODECOMMENT_COMMENT_MODE);
                    break;
            }
            escode ec = codingactive ? ESCODE_GetCurrentCode() : null;
            st.pointsystem.PutCode(ec != null ? ec.CurrentPointCode : nonfeaturePointCode);
            SendPointNumberUpdate(this, EventArgs.Empty);
        }

        /// <summary>
        /// A feature chosen by its GIS record (the reference of the node and GIS selectors): a
        /// survey table, then one of its records by its values; its graphics are framed on the
        /// map and the record shown. Without tables or records it says so.
        /// </summary>
        public void SelectFromGIS(M_buttonbarfunc function)
        {
            ArrayList tables = new ArrayList(gismain.GIS_GetAvailableTableNames(true, false, true, true, true));
            if (tables.Count == 0)
            {
                messx_Simple(AATools.GetTrText("_gl_noGIStables", "The survey has no GIS tables."), AATools.GetTrText("_gl_GIS", "GIS"));
                return;
            }
            Form_GeneralChoose ft = new Form_GeneralChoose(tables, AATools.GetTrText("_gl_table", "Table"), 9F, 0);
            if (global.Show_Dialog(ft) != DialogResult.OK || ft.selection < 0) return;
            DataTable t = gismain.GetDataTable((string)tables[ft.selection]);
            ArrayList records = new ArrayList();
            List<int> rows = new List<int>();
            foreach (stringsplusindex r in gismain.GIS_GetSpecificForegroundData(t.TableName, gismain.GIS_GetDatafieldNames(t.TableName, false)))
            {
                records.Add(string.Join(" / ", r.str.ToArray()));
                rows.Add(r.index);
            }
            if (rows.Count == 0)
            {
                messx_Simple(AATools.GetTrText("_gl_norecords", "The table has no records."), t.TableName);
                return;
            }
            Form_GeneralChoose fr = new Form_GeneralChoose(records, t.TableName, 9F, 0);
            if (global.Show_Dialog(fr) != DialogResult.OK || fr.selection < 0) return;
            int row = rows[fr.selection];
            List<int> gfx = GISRowGraphics(t.TableName, row).FindAll(gi => st.WRAP.GFX_GetData(gi) != null);
            SendGISpresentEvent1(this, null, t.TableName, row, true, true, true, gfx);
        }

        /// <summary>
        /// Builds the GIS records the survey's graphics lack: each live graphic whose feature
        /// code has a GIS table and that no record of that table describes gets a new record with
        /// its fields' default values, its generated values (area, length, date...) and today in
        /// its dates without default. The top
        /// strip tells how many were made.
        /// </summary>
        public void respond_menu_buildGISGFX()
        {
            int made = 0;
            InVeKoS inv = new InVeKoS(this);
            for (int gi = 0; gi < st.WRAP.GFX_ListCount; gi++)
            {
                graphics g = st.WRAP.GFX_GetData(gi);
                if (g == null || !g.valid) continue;
                escodedef d = st.codebank.GetCode(g.codename);
                if (d == null || !d.HasGIS) continue;
                DataTable t = gismain.GetDataTable(d.GISname);
                if (t == null) continue;
                if (gismain.REA_GIS_find_matching(gi).Exists(tp => tp.tablename == t.TableName)) continue;
                List<int> gfx = new List<int> { gi };
                DataRow row = t.NewRow();
                List<PenmapGeneratedField> generated = null;
                inv.UpdatePenmapGeneratedValue(gfx, t, ref row, ref generated);
                foreach (DataColumn dc in t.Columns)
                {
                    if (dc.Ordinal < GISmain.SystemColumns) continue;
                    string v = gismain.GIS_getdefaultvalue(dc, t, -1);
                    string kind = primitives.FindProperty(dc, "ADVANCED TYPE").Trim();
                    PenmapGeneratedField f = generated.Find(x => x.ColumnName == kind);
                    if (f != null) v = f.Value;
                    // a date without default takes the day it was made, as the editor's picker
                    if (v == "" && dc.DataType == typeof(DateTime)) row[dc] = DateTime.Now;
                    if (v == "") continue;
                    try
                    {
                        row[dc] = Convert.ChangeType(v, dc.DataType, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // a default the column's type can't hold stays empty
                    }
                }
                gismain.WRAP_GIS_AddRow(t, row, gfx);
                made++;
            }
            if (made > 0) global.modified = true;
            SendTopMessageStripEvent(made.ToString(CultureInfo.InvariantCulture) + " " + AATools.GetTrText("_gl_GISrecordsmade", "GIS records made"), true, 3000, false);
            RedrawMap(RedrawMapMode.full, 0);
        }

        /// <summary>
        /// Measures a GIS field with the laser and hands it to the editor (GISsensorEvent): with
        /// aux the rangefinder (the second instrument, global.inst2) takes the shots the field
        /// needs, the top strip naming the target of each; else the height sensor's reading is the
        /// value. Without a reading the user is told and the event carries no button to fill.
        /// </summary>
        void GISsensortool(bool aux, buttgisinfo info, gissensortype type, string[] targets, Func<List<rangefinderreading>, double> value)
        {
            double val = double.NaN;
            if (!aux)
            {
                val = SensorGetValue();
            }
            else if (global.inst2 != null)
            {
                List<rangefinderreading> shots = new List<rangefinderreading>();
                foreach (string target in targets)
                {
                    SendTopMessageStripEvent(AATools.GetTrText("_gisAim", "Aim at") + " " + target, true, 5000, false);
                    rangefinderreading r = global.inst2.Measure();
                    if (r == null) break;
                    shots.Add(r);
                }
                if (shots.Count == targets.Length) val = value(shots);
            }
            GISsensorEventArgs e = new GISsensorEventArgs();
            e.thetype = type;
            e.val = val;
            if (double.IsNaN(val)) SendTopMessageStripEvent(AATools.GetTrText("_gisNoReading", "No reading from the instrument"), true, 5000, true);
            else e.displaytextbuttoninfo = info;
            if (GISsensorEvent != null) GISsensorEvent(this, e);
        }

        /// <summary>
        /// The shot's point from the instrument: east, north and up in metres.
        /// </summary>
        static double[] GISshotPoint(rangefinderreading r)
        {
            double az = primitives.DegreesToRadians(r.azimuth);
            return new double[] { r.hd * Math.Sin(az), r.hd * Math.Cos(az), r.sd * Math.Sin(primitives.DegreesToRadians(r.inclination)) };
        }

        /// <summary>
        /// The angle from the first shot's azimuth to the second's, -180 to 180 degrees.
        /// </summary>
        static double GISazimuthSpread(List<rangefinderreading> s)
        {
            double d = (s[1].azimuth - s[0].azimuth) % 360.0;
            if (d > 180.0) d -= 360.0;
            if (d < -180.0) d += 360.0;
            return d;
        }

        /// <summary>
        /// A height: shots at the foot and the top of the object, its height from the foot's
        /// horizontal distance and the two inclinations. The distance button asks the same tool
        /// for a horizontal distance: one shot.
        /// </summary>
        public void addGISheighttool(bool aux, buttgisinfo info)
        {
            if (info.gistype == GIScontroltype.secondarydistbuttton)
            {
                GISsensortool(aux, info, gissensortype.distance, new string[] { AATools.GetTrText("_gisTarget", "the target") }, s => s[0].hd);
                return;
            }
            GISsensortool(aux, info, gissensortype.distance, new string[] { AATools.GetTrText("_gisBase", "the foot"), AATools.GetTrText("_gisTop", "the top") },
                s => s[0].hd * (Math.Tan(primitives.DegreesToRadians(s[1].inclination)) - Math.Tan(primitives.DegreesToRadians(s[0].inclination))));
        }

        /// <summary>
        /// A width: shots at the left and right edges. A diameter (the diameter button) is that
        /// of the cylinder the two shots graze, twice the mean distance by the tangent of half
        /// the angle between them; else the horizontal distance between the two points.
        /// </summary>
        public void addGISwidthtool(bool aux, buttgisinfo info)
        {
            string[] edges = new string[] { AATools.GetTrText("_gisLeft", "the left edge"), AATools.GetTrText("_gisRight", "the right edge") };
            if (info.gistype == GIScontroltype.diameterbutton)
            {
                GISsensortool(aux, info, gissensortype.diamCyl, edges,
                    s => (s[0].hd + s[1].hd) * Math.Tan(primitives.DegreesToRadians(Math.Abs(GISazimuthSpread(s)) / 2.0)));
                return;
            }
            GISsensortool(aux, info, gissensortype.diamHor, edges, s =>
            {
                double[] a = GISshotPoint(s[0]), b = GISshotPoint(s[1]);
                return Math.Sqrt((b[0] - a[0]) * (b[0] - a[0]) + (b[1] - a[1]) * (b[1] - a[1]));
            });
        }

        /// <summary>
        /// The separation of two targets (a missing line): shots at both, the slope distance
        /// between their points.
        /// </summary>
        public void addGISsepDisttool(bool aux, buttgisinfo info)
        {
            GISsensortool(aux, info, gissensortype.distance,
                new string[] { AATools.GetTrText("_gisFirst", "the first target"), AATools.GetTrText("_gisSecond", "the second target") }, s =>
            {
                double[] a = GISshotPoint(s[0]), b = GISshotPoint(s[1]);
                return Math.Sqrt((b[0] - a[0]) * (b[0] - a[0]) + (b[1] - a[1]) * (b[1] - a[1]) + (b[2] - a[2]) * (b[2] - a[2]));
            });
        }

        /// <summary>
        /// The InVeKoS report of a field: the farm's fields (rows of the "Schlag" table) with
        /// their areas worked out again from their graphics, written to the export folder as
        /// survey_InVeKoS_farm_field.txt; the user is told where.
        /// </summary>
        public void GenerateInVeKoSReport(long betriebsnummer, long feldnummer)
        {
            InVeKoS inv = new InVeKoS(this);
            string file = ExportPath("_InVeKoS_" + betriebsnummer.ToString(CultureInfo.InvariantCulture) + "_" + feldnummer.ToString(CultureInfo.InvariantCulture) + ".txt");
            File.WriteAllLines(file, inv.ReportLines(betriebsnummer, feldnummer).ToArray());
            messx_Simple(file, "InVeKoS");
        }
    }
}
