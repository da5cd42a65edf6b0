using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using PEFolders;

namespace penmapcore.net
{
  /// <summary>
  /// Small helpers used all over the program: the diagnostics logs, number and unit formatting,
  /// text list files, angle conversion and safe drawing.
  /// </summary>
  public static partial class primitives
  {
    #region diagnostics
    static readonly object logLock = new object();

    /// <summary>
    /// The log files, in the program's data folder. diagnostic (errors and events of the main
    /// program) is always written; the launcher's and the total station's traces only while
    /// global.AllDiagnostics is on.
    /// </summary>
    static string diagnosticsname
    {
      get { return PE_folders.Folder_EncoreApplicationData + "\\diagnostics.txt"; }
    }
    static string launchpaddiagnosticsname
    {
      get { return PE_folders.Folder_EncoreApplicationData + "\\launchpad_diagnostics.txt"; }
    }
    static string tsdiagnosticsname
    {
      get { return PE_folders.Folder_EncoreApplicationData + "\\ts_diagnostics.txt"; }
    }

    /// <summary>
    /// The list of survey backups kept for a restore after a crash; lines "survey|name" (see
    /// SplitLineTextAtBar).
    /// </summary>
    public static string backuplistname
    {
      get { return PE_folders.Folder_AutoSaveList + "\\backuplist.txt"; }
    }

    public static void diagnostic(string text)
    {
      WriteLog(diagnosticsname, text);
    }

    public static void LaunchpadDiagnostic(string text)
    {
      if (global.AllDiagnostics) WriteLog(launchpaddiagnosticsname, text);
    }

    public static void tsdiagnostic(string text)
    {
      if (global.AllDiagnostics) WriteLog(tsdiagnosticsname, text);
    }

    /// <summary>
    /// Appends "yyyy-MM-dd HH:mm:ss.fff text" to the log; a log that cannot be written is skipped,
    /// because logging must never stop the program.
    /// </summary>
    static void WriteLog(string filename, string text)
    {
      try
      {
        lock (logLock)
        {
          string folder = SafePath.GetDirectoryName(filename);
          if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
          File.AppendAllText(filename, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + text + Environment.NewLine);
        }
      }
      catch
      {
      }
    }
    #endregion

    #region numbers
    /// <summary>
    /// Reads a number written with '.' or ',' as decimal point ("1,5" and "1.5" give 1.5);
    /// throws a FormatException when the text is not a number.
    /// </summary>
    public static double DoubleParse(string text)
    {
      return double.Parse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    public static decimal getdecimal(string text)
    {
      return decimal.Parse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The number in the text, or the default when it is not one.
    /// </summary>
    public static double getdouble(string text, double dflt)
    {
      double value = dflt;
      return getdouble(text, ref value) ? value : dflt;
    }

    /// <summary>
    /// True, with the value set, when the text is a number; else false and the value unchanged.
    /// </summary>
    public static bool getdouble(string text, ref double value)
    {
      double v;
      if (text == null || !double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return false;
      value = v;
      return true;
    }

    public static int getint(string text, int dflt)
    {
      int value = dflt;
      return getint(text, ref value) ? value : dflt;
    }

    public static bool getint(string text, ref int value)
    {
      int v;
      if (text == null || !int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return false;
      value = v;
      return true;
    }

    public static bool getint64(string text, ref long value)
    {
      long v;
      if (text == null || !long.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return false;
      value = v;
      return true;
    }

    /// <summary>
    /// Reads a date and time written in the device's culture or in the invariant one; throws a
    /// FormatException when it is neither.
    /// </summary>
    public static DateTime ParseDateTime(string text)
    {
      DateTime dt;
      if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt)) return dt;
      return DateTime.Parse(text, CultureInfo.InvariantCulture);
    }

    public static double DegreesToRadians(double degrees)
    {
      return degrees * Math.PI / 180.0;
    }

    public static double RadiansToDegrees(double radians)
    {
      return radians * 180.0 / Math.PI;
    }
    #endregion

    #region distance units
    /// <summary>
    /// Metres in one unit: feet (and feet with inches) are international feet.
    /// </summary>
    static double MetresPerUnit(distunittype unit)
    {
      switch (unit)
      {
        case distunittype.feet:
        case distunittype.feet_inchAr:
          return 0.3048;
        default:
          return 1.0;
      }
    }

    /// <summary>
    /// A length given in the unit, in the survey's unit (global.distanceunit): 1.0 METRE in a
    /// feet survey gives 3.2808...
    /// </summary>
    public static double ConvertToSurveyUnits(double value, distunittype unit)
    {
      return value * MetresPerUnit(unit) / MetresPerUnit(global.distanceunit);
    }

    /// <summary>
    /// A distance (already in the unit) as shown: metres with 3 decimals ("12.346"), feet with 2
    /// ("40.50"), feet and inches as "40' 6\"" (inches rounded, a negative value keeps its sign).
    /// </summary>
    public static void DisplayDistance(double value, out string text, distunittype unit)
    {
      text = FormatDistance(value, unit, 0);
    }

    public static string DisplayDistance(double value, distunittype unit)
    {
      return FormatDistance(value, unit, 0);
    }

    /// <summary>
    /// Like DisplayDistance with one decimal more ("12.3457", "40.500", inches with 1 decimal).
    /// </summary>
    public static void DisplayDistanceHigh(double value, ref string text, distunittype unit)
    {
      text = FormatDistance(value, unit, 1);
    }

    static string FormatDistance(double value, distunittype unit, int extra)
    {
      switch (unit)
      {
        case distunittype.feet:
          return value.ToString("F" + (2 + extra), CultureInfo.InvariantCulture);
        case distunittype.feet_inchAr:
          {
            double inches = Math.Round(Math.Abs(value) * 12.0, extra);
            int feet = (int)Math.Floor(inches / 12.0);
            inches -= feet * 12.0;
            return (value < 0 ? "-" : "") + feet + "' " + inches.ToString("F" + extra, CultureInfo.InvariantCulture) + "\"";
          }
        default:
          return value.ToString("F" + (3 + extra), CultureInfo.InvariantCulture);
      }
    }

    /// <summary>
    /// The unit's short sign: "m" or "ft".
    /// </summary>
    public static string getunitsShort(distunittype unit)
    {
      switch (unit)
      {
        case distunittype.feet:
        case distunittype.feet_inchAr:
          return "ft";
        default:
          return "m";
      }
    }

    /// <summary>
    /// The unit's name: "metres" or "feet".
    /// </summary>
    public static string getunits(distunittype unit)
    {
      switch (unit)
      {
        case distunittype.feet:
        case distunittype.feet_inchAr:
          return "feet";
        default:
          return "metres";
      }
    }
    #endregion

    #region angle units
    /// <summary>
    /// An angle in degrees as shown in the unit: dd "123.4583" (4 decimals), dms 123°45'30"
    /// (whole seconds), MGON the angle in gon "137.1759" (4 decimals); any other unit as dd.
    /// False (and "") when the value is not a number.
    /// </summary>
    public static bool DisplayAngle(double degrees, ref string text, angleunittype unit)
    {
      return FormatAngle(degrees, ref text, unit, 0);
    }

    /// <summary>
    /// Like DisplayAngle with one decimal more (tenths of a second for dms).
    /// </summary>
    public static bool DisplayAngleHigh(double degrees, ref string text, angleunittype unit)
    {
      return FormatAngle(degrees, ref text, unit, 1);
    }

    static bool FormatAngle(double degrees, ref string text, angleunittype unit, int extra)
    {
      text = "";
      if (double.IsNaN(degrees) || double.IsInfinity(degrees)) return false;
      switch (unit)
      {
        case angleunittype.dms:
          text = DegreesMinutesSeconds(degrees, extra);
          break;
        case angleunittype.MGON:
          text = (degrees * 400.0 / 360.0).ToString("F" + (4 + extra), CultureInfo.InvariantCulture);
          break;
        default:
          text = degrees.ToString("F" + (4 + extra), CultureInfo.InvariantCulture);
          break;
      }
      return true;
    }

    static string DegreesMinutesSeconds(double degrees, int decimals)
    {
      double scale = Math.Pow(10, decimals);
      double totalseconds = Math.Round(Math.Abs(degrees) * 3600.0 * scale) / scale;
      int d = (int)Math.Floor(totalseconds / 3600.0);
      int m = (int)Math.Floor((totalseconds - d * 3600.0) / 60.0);
      double sec = totalseconds - d * 3600.0 - m * 60.0;
      string secs = sec.ToString(decimals == 0 ? "00" : "00." + new string('0', decimals), CultureInfo.InvariantCulture);
      return (degrees < 0 ? "-" : "") + d + "°" + m.ToString("00") + "'" + secs + "\"";
    }

    /// <summary>
    /// A latitude or longitude in degrees as shown: displayangleunitidd decimal degrees with 7
    /// decimals "52.1234567", displayangleunitidm degrees and decimal minutes "52°07.40740'",
    /// any other display unit as degrees, minutes and seconds 52°07'24.444". False (and "")
    /// when the value is not a number.
    /// </summary>
    public static bool DisplayAngle(double degrees, ref string text, displayangleunittype unit)
    {
      text = "";
      if (double.IsNaN(degrees) || double.IsInfinity(degrees)) return false;
      switch (unit)
      {
        case displayangleunittype.displayangleunitidd:
          text = degrees.ToString("F7", CultureInfo.InvariantCulture);
          break;
        case displayangleunittype.displayangleunitidm:
          {
            double minutes = Math.Round(Math.Abs(degrees) * 60.0, 5);
            int d = (int)Math.Floor(minutes / 60.0);
            text = (degrees < 0 ? "-" : "") + d + "°" + (minutes - d * 60.0).ToString("00.00000", CultureInfo.InvariantCulture) + "'";
            break;
          }
        default:
          text = DegreesMinutesSeconds(degrees, 3);
          break;
      }
      return true;
    }

    /// <summary>
    /// The angle unit's short sign: "°" for dd, "gon" for MGON, "" for dms (its text carries its
    /// signs).
    /// </summary>
    public static string getunitsShort(angleunittype unit)
    {
      switch (unit)
      {
        case angleunittype.dms:
          return "";
        case angleunittype.MGON:
          return "gon";
        default:
          return "°";
      }
    }
    #endregion

    #region text lists and files
    /// <summary>
    /// "site.pdn|Site 2" gives "site.pdn" and "Site 2".
    /// </summary>
    public static List<string> SplitLineTextAtBar(string line)
    {
      return new List<string>((line ?? "").Split('|'));
    }

    /// <summary>
    /// The lines of a text file; an empty list when the file cannot be read.
    /// </summary>
    public static List<string> ReadTextListFromFile(string filename)
    {
      List<string> lines = new List<string>();
      try
      {
        if (File.Exists(filename)) lines.AddRange(File.ReadAllLines(filename));
      }
      catch (Exception e)
      {
        diagnostic("ReadTextListFromFile " + filename + ": " + e.Message);
      }
      return lines;
    }

    /// <summary>
    /// Adds the lines of a text file to the list; false when the file cannot be read.
    /// </summary>
    public static bool ReadTextListFromFile(string filename, ref ArrayList list)
    {
      if (list == null) list = new ArrayList();
      try
      {
        if (!File.Exists(filename)) return false;
        list.AddRange(File.ReadAllLines(filename));
        return true;
      }
      catch (Exception e)
      {
        diagnostic("ReadTextListFromFile " + filename + ": " + e.Message);
        return false;
      }
    }

    /// <summary>
    /// Writes the list, one entry a line, replacing the file; false when it cannot be written.
    /// </summary>
    public static bool WriteTextListToFile(string filename, ref ArrayList list)
    {
      try
      {
        List<string> lines = new List<string>();
        foreach (object o in list) lines.Add(o == null ? "" : o.ToString());
        File.WriteAllLines(filename, lines.ToArray());
        return true;
      }
      catch (Exception e)
      {
        diagnostic("WriteTextListToFile " + filename + ": " + e.Message);
        return false;
      }
    }

    /// <summary>
    /// The first folder of the list holding the file, as a full name; "" when none does.
    /// </summary>
    public static string LocateFile(string filename, List<string> paths)
    {
      foreach (string path in paths)
      {
        string full = path.TrimEnd('\\', '/') + "\\" + filename;
        if (File.Exists(full)) return full;
      }
      return "";
    }

    /// <summary>
    /// Opens a file (a photo, a document) with the program the system has for its type.
    /// </summary>
    public static void ShowMimeFile(string filename)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(filename);
        psi.UseShellExecute = true;
        System.Diagnostics.Process.Start(psi);
      }
      catch (Exception e)
      {
        diagnostic("ShowMimeFile " + filename + ": " + e.Message);
      }
    }

    /// <summary>
    /// A leaf name for a new capture (photo "PH_", sketch "SK_", fingerprint "FP_") made of the
    /// prefix and the time: "PH_20240501_101500".
    /// </summary>
    public static string captureleafname(string prefix)
    {
      return prefix + DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An extended property of a GIS column or table (from its schema), matched without regard to
    /// case; "" when it has none.
    /// </summary>
    public static string FindProperty(DataColumn column, string name)
    {
      return FindProperty(column.ExtendedProperties, name);
    }

    public static string FindProperty(DataTable table, string name)
    {
      return FindProperty(table.ExtendedProperties, name);
    }

    static string FindProperty(PropertyCollection properties, string name)
    {
      foreach (DictionaryEntry de in properties)
      {
        if (string.Compare(de.Key.ToString(), name, StringComparison.OrdinalIgnoreCase) == 0)
        {
          return de.Value == null ? "" : de.Value.ToString();
        }
      }
      return "";
    }
    #endregion

    #region drawing
    /// <summary>
    /// The font asked for, or the system's sans serif of that size and style when it is not
    /// installed.
    /// </summary>
    public static Font GetSafeFont(string name, float size, FontStyle style)
    {
      try
      {
        return new Font(name, size, style);
      }
      catch (ArgumentException)
      {
        return new Font(FontFamily.GenericSansSerif, size, style);
      }
    }

    /// <summary>
    /// Ellipses of no size are skipped (GDI+ refuses them).
    /// </summary>
    public static void SafeFillEllipse(Graphics g, Brush brush, Rectangle rect)
    {
      if (rect.Width > 0 && rect.Height > 0) g.FillEllipse(brush, rect);
    }

    public static void SafeDrawEllipse(Graphics g, Pen pen, int x, int y, int width, int height)
    {
      if (width > 0 && height > 0) g.DrawEllipse(pen, x, y, width, height);
    }

    /// <summary>
    /// A north arrow pointing up in the box (x, y, width, height): a head of headheight over a
    /// shaft of shaftwidth, filled in the fill colour and outlined in the line colour.
    /// </summary>
    public static void PaintNorthArrow(Graphics g, int x, int y, int width, int height, int shaftwidth, int headheight, Color line, Color fill)
    {
      int cx = x + width / 2;
      Point[] arrow = {
        new Point(cx, y),
        new Point(x + width, y + headheight),
        new Point(cx + shaftwidth / 2, y + headheight),
        new Point(cx + shaftwidth / 2, y + height),
        new Point(cx - shaftwidth / 2, y + height),
        new Point(cx - shaftwidth / 2, y + headheight),
        new Point(x, y + headheight)
      };
      using (SolidBrush brush = new SolidBrush(fill))
      using (Pen pen = new Pen(line))
      {
        g.FillPolygon(brush, arrow);
        g.DrawPolygon(pen, arrow);
      }
    }

    /// <summary>
    /// Draws the text with its top left at (x, y), in the named font of that size, outlined one pixel
    /// in the back colour.
    /// </summary>
    public static void DrawText(Graphics g, string text, int x, int y, int size, Color fore, Color back, string fontname)
    {
      using (Font font = GetSafeFont(fontname, size, FontStyle.Regular))
      using (SolidBrush backBrush = new SolidBrush(back))
      using (SolidBrush foreBrush = new SolidBrush(fore))
      {
        if (back != fore)
        {
          g.DrawString(text, font, backBrush, x - 1, y);
          g.DrawString(text, font, backBrush, x + 1, y);
          g.DrawString(text, font, backBrush, x, y - 1);
          g.DrawString(text, font, backBrush, x, y + 1);
        }
        g.DrawString(text, font, foreBrush, x, y);
      }
    }
    #endregion
  }
}
