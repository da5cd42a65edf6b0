using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GalsaNor;
using PEFolders;

namespace penmapcore.net
{
  /// <summary>
  /// What the point manager keeps between its openings: the filter, the three shown columns and
  /// their widths, the sort, the map scale choice and the selected entry.
  /// </summary>
  public static class PointManGlobal
  {
    public static int PtMan_Mode = 0;
    public static int PtMan_V1 = 0;
    public static int PtMan_V2 = 1;
    public static int PtMan_V3 = 2;
    public static int PtMan_V4 = 3;
    public static int PtMan_V5 = 4;
    public static int PtMan_V6 = 5;
    public static int c1w = 80;
    public static int c2w = 80;
    public static int c3w = 80;
    public static int sortedcolumn = 0;
    public static bool sortednormal = true;
    public static int entryindex = -1;
    public static int mapzoomscaleindex = 0;
    public static bool addextra = false;
  }

  /// <summary>
  /// What the area manager keeps between its openings: the table, its filter and match column,
  /// the three shown columns with their widths and the sort.
  /// </summary>
  public static class AreaManGlobal
  {
    public static string dbname = "";
    public static string matchname = "";
    public static int filtmode = 0;
    public static string c1name = "";
    public static string c2name = "";
    public static string c3name = "";
    public static int c1w = 80;
    public static int c2w = 80;
    public static int c3w = 80;
    public static int sortedcolumn = 0;
    public static bool sortednormal = true;
  }

  /// <summary>
  /// The point manager's edits of one node of the survey.
  /// </summary>
  public class PointManTools
  {
    intaface iface;
    // the points of point codes among the listed points, with their graphic
    Dictionary<int, int> pointcodes = new Dictionary<int, int>();

    public PointManTools(intaface iface)
    {
      this.iface = iface;
    }

    public void CreateNode()
    {
      // a new point typed as "name,easting,northing,level", offered at the view's centre
      coord c = global.t.centre;
      string init = (iface.st.WRAP.NODE_Count + 1).ToString() + "," + c.xformatted() + "," + c.yformatted() + "," + c.zformatted();
      string text = iface.AskText(init);
      if (text == null) return;
      string[] f = text.Split(',');
      if (f.Length < 3) return;
      double e = primitives.getdouble(f[1], double.NaN), n = primitives.getdouble(f[2], double.NaN);
      if (double.IsNaN(e) || double.IsNaN(n)) return;
      iface.st.AddNamedNode(new coord(e, n, f.Length > 3 ? primitives.getdouble(f[3], 0.0) : 0.0), f[0].Trim(), "", "Keyed", true);
      iface.RedrawMap(RedrawMapMode.full, 0);
    }

    public bool DeleteNode(int index)
    {
      // the point goes (its coordinate made invalid, a point code's point with its graphic) and
      // can be put back by undelete; the survey has changed, as by a measured point
      if (!iface.st.IsLiveNode(index)) return false;
      exchange.Points(iface.st, pointcodes);
      int gi = pointcodes.ContainsKey(index) ? pointcodes[index] : -1;
      graphics g = gi >= 0 ? iface.st.WRAP.GFX_GetData(gi) : null;
      coord c = iface.st.WRAP.NODE_Get(index);
      coord was = new coord(c);
      nodeinfo ni = iface.st.NodeInfo(index);
      c.copyfrom(coord.Invalid);
      ni.deleted = true;
      if (g != null) g.valid = false;
      iface.st.RecordDelete(index, gi);
      undelete.Add(delegate { c.copyfrom(was); ni.deleted = false; if (g != null) g.valid = true; iface.st.RecordDelete(index, gi); });
      return true;
    }

    public void EditNode(int index)
    {
      bool changed = false;
      EditPointNumber(index);
      EditPointCodeAndNotes(index, ref changed);
    }

    public void EditPointNumber(int index)
    {
      if (!iface.st.IsLiveNode(index)) return;
      string text = iface.AskText(iface.st.NodeInfo(index).name);
      if (text == null || text.Trim().Length == 0) return;
      iface.st.NodeInfo(index).name = text.Trim();
      iface.st.RecordNode(index);
    }

    public void EditPointCodeAndNotes(int index, ref bool changed)
    {
      if (!iface.st.IsLiveNode(index)) return;
      string text = iface.AskText(iface.st.NodeInfo(index).code);
      if (text == null || text == iface.st.NodeInfo(index).code) return;
      iface.st.NodeInfo(index).code = text;
      iface.st.RecordNode(index);
      changed = true;
    }

    /// <summary>
    /// Starts the receiver's RTX correction at the point's known position; the user is told why
    /// when it can't (no receiver, no subscription).
    /// </summary>
    public void DoRTXInit(int index)
    {
      if (!iface.st.IsLiveNode(index)) return;
      string why = iface.gpsunit == null ? GalsaNor.AATools.GetTrText("_NTRIP_ConnNOT") : iface.gpsunit.InitRTX(iface.st.coordAtIndex(index));
      if (why.Length > 0) iface.messx_SimpleWarning(why, "RTX");
    }

    public ListViewItem GetDescription(int index, bool all, PointManColumn v1, PointManColumn v2, PointManColumn v3, PointManColumn v4, PointManColumn v5, PointManColumn v6)
    {
      // index counts the survey's points, those of point codes among them; all false keeps only
      // the measured ones (GNSS, TS)
      List<int> points = exchange.Points(iface.st, pointcodes);
      if (index < 0 || index >= points.Count) return null;
      int ni = points[index];
      if (!all && !IsMeasured(ni)) return null;
      return Item(ni, v1, v2, v3, v4, v5, v6);
    }

    public ListViewItem GetFixedGNSSonlyDescription(int index, bool all, PointManColumn v1, PointManColumn v2, PointManColumn v3, PointManColumn v4, PointManColumn v5, PointManColumn v6)
    {
      List<int> points = iface.st.PointNodes();
      if (index < 0 || index >= points.Count) return null;
      int ni = points[index];
      if (iface.st.NodeInfo(ni).method != "GNSS") return null;
      return Item(ni, v1, v2, v3, v4, v5, v6);
    }

    public ListViewItem GetResectionDescription(int index, bool all, PointManColumn v1, PointManColumn v2, PointManColumn v3, PointManColumn v4, PointManColumn v5, PointManColumn v6)
    {
      // index counts the survey's points as GetDescription does; only set-up stations are listed
      List<int> points = iface.st.PointNodes();
      if (index < 0 || index >= points.Count) return null;
      int ni = points[index];
      if (iface.st.GetResectionNode(ni) == null) return null;
      return Item(ni, v1, v2, v3, v4, v5, v6);
    }

    public string[] GetDescriptionArray(int index, bool all, PointManColumn v1, PointManColumn v2, PointManColumn v3, PointManColumn v4, PointManColumn v5, PointManColumn v6)
    {
      if (!iface.st.IsValidNodeIndex(index)) return null;
      exchange.Points(iface.st, pointcodes);
      return new string[] { Column(index, v1), Column(index, v2), Column(index, v3), Column(index, v4), Column(index, v5), Column(index, v6) };
    }

    bool IsMeasured(int ni)
    {
      string m = iface.st.NodeInfo(ni).method;
      return m == "GNSS" || m == "TS";
    }

    /// <summary>
    /// The list line of node ni: the six columns, then the node index (column 6).
    /// </summary>
    ListViewItem Item(int ni, PointManColumn v1, PointManColumn v2, PointManColumn v3, PointManColumn v4, PointManColumn v5, PointManColumn v6)
    {
      ListViewItem lvi = new ListViewItem(Column(ni, v1));
      lvi.SubItems.Add(Column(ni, v2));
      lvi.SubItems.Add(Column(ni, v3));
      lvi.SubItems.Add(Column(ni, v4));
      lvi.SubItems.Add(Column(ni, v5));
      lvi.SubItems.Add(Column(ni, v6));
      lvi.SubItems.Add(ni.ToString());
      return lvi;
    }

    /// <summary>
    /// The columns of a total-station set-up on its station node ni: the instrument height, and
    /// the kind as the instrument set-up picker names it (the point manager tells a known
    /// station by that text). Empty for other nodes.
    /// </summary>
    string SetupColumn(int ni, PointManColumn col)
    {
      resnode r = iface.st.GetResectionNode(ni);
      if (r == null) return "";
      if (col == PointManColumn.heighttype) return r.instht.ToString("F3", CultureInfo.InvariantCulture) + iface.GetSurveyUnitSuffix();
      switch (r.TypeOfResection)
      {
        case ResectionType.known: return AATools.GetTrText("Picker_InstrumentSetup.But_KnownStn");
        case ResectionType.traverse: return AATools.GetTrText("Picker_InstrumentSetup.But_TStrav");
        default: return AATools.GetTrText("Picker_InstrumentSetup.But_TSresec");
      }
    }

    /// <summary>
    /// One column's text for node ni; what the survey does not record is empty.
    /// </summary>
    string Column(int ni, PointManColumn col)
    {
      nodeinfo info = iface.st.NodeInfo(ni);
      coord c = iface.st.coordAtIndex(ni);
      switch (col)
      {
        case PointManColumn.name: return info.name;
        case PointManColumn.code: return pointcodes.ContainsKey(ni) ? exchange.PointCode(iface.st.WRAP.GFX_GetData(pointcodes[ni])) : info.code;
        case PointManColumn.method: return info.method;
        case PointManColumn.date: return info.time == DateTime.MinValue ? "" : info.time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        case PointManColumn.time: return info.time == DateTime.MinValue ? "" : info.time.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        case PointManColumn.eastings: return c.IsValid() ? c.xformatted() : "";
        case PointManColumn.northings: return c.IsValid() ? c.yformatted() : "";
        case PointManColumn.level: return c.IsValid() ? c.zformatted() : "";
        case PointManColumn.heighttype: return SetupColumn(ni, col);
        case PointManColumn.resection_type: return SetupColumn(ni, col);
        default: return "";
      }
    }
  }

  /// <summary>
  /// The export templates, export.&lt;name&gt;.txt in the configfiles folder.
  /// </summary>
  public class ExportTemplateTools
  {
    const string prefix = "export.";
    const string suffix = ".txt";

    /// <summary>
    /// The template's name: "c:\x\export.KML.txt" gives "KML".
    /// </summary>
    public static string getshortname(string filename)
    {
      string name = SafePath.GetFileName(filename);
      if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) name = name.Substring(prefix.Length);
      if (name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)) name = name.Substring(0, name.Length - suffix.Length);
      return name;
    }

    /// <summary>
    /// The templates in alphabetical order of their names, as names or (fullpath) as file paths;
    /// addblank puts an empty entry (no template) first.
    /// </summary>
    public void listtemplatefiles(ref List<string> names, bool fullpath, bool addblank)
    {
      names.Clear();
      List<string> files = new List<string>();
      if (Directory.Exists(PE_folders.Folder_Configfiles)) files.AddRange(Directory.GetFiles(PE_folders.Folder_Configfiles, prefix + "*" + suffix));
      files.Sort(delegate(string a, string b) { return string.Compare(getshortname(a), getshortname(b), StringComparison.OrdinalIgnoreCase); });
      if (addblank) names.Add("");
      foreach (string f in files) names.Add(fullpath ? f : getshortname(f));
    }
  }
}
