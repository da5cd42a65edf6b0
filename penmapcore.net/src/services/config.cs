using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using PEFolders;

namespace penmapcore.net
{
  /// <summary>
  /// The program's settings file, config.txt in the settings folder: one "key=value" line per
  /// entry, numbers in the invariant culture, true and false as 1 and 0, enums by number. A key
  /// that the file does not hold falls back to the defaults below (the collect bar C_but0 to
  /// C_but11). Every update writes the file at once, except while inhibitsave is set: the
  /// changes made meanwhile are written when it is cleared. Also reads the licence model from
  /// the key file in the key folder.
  /// </summary>
  public static class config
  {
    static readonly object configLock = new object();
    static Dictionary<string, string> entries;
    static bool dirty;
    static bool _inhibitsave;

    /// <summary>
    /// The collect bar's default buttons, in the order MainWindow.MainCollectSet lists them, but
    /// for its blank slot, which holds the Settings menu: no layout of MainWindow offers that.
    /// </summary>
    static readonly M_buttonbarfunc[] defaultCollect = new M_buttonbarfunc[] {
        M_buttonbarfunc.default_button, M_buttonbarfunc.MC4_SETTINGS, M_buttonbarfunc.prepolar,
        M_buttonbarfunc.prerotate, M_buttonbarfunc.otherstart, M_buttonbarfunc.prebilateration,
        M_buttonbarfunc.prebilateration2D, M_buttonbarfunc.post_build_table, M_buttonbarfunc.hishare,
        M_buttonbarfunc.transform, M_buttonbarfunc.prestakepoint, M_buttonbarfunc.premapscale };

    public static string FileName
    {
      get { return PE_folders.Folder_Settings + "\\config.txt"; }
    }

    /// <summary>
    /// The licence key the program keeps in the key folder.
    /// </summary>
    public static string KeyFileName
    {
      get { return PE_folders.Folder_Key + "\\penmap.key"; }
    }

    public static bool inhibitsave
    {
      get { return _inhibitsave; }
      set
      {
        _inhibitsave = value;
        if (!value && dirty) save();
      }
    }

    #region file
    /// <summary>
    /// Reads the file again; a missing or unreadable file gives no entries.
    /// </summary>
    public static void Load()
    {
      lock (configLock)
      {
        entries = new Dictionary<string, string>();
        dirty = false;
        try
        {
          if (!File.Exists(FileName)) return;
          foreach (string line in File.ReadAllLines(FileName, Encoding.UTF8))
          {
            int k = line.IndexOf('=');
            if (k <= 0) continue;
            entries[line.Substring(0, k).Trim()] = line.Substring(k + 1);
          }
        }
        catch (Exception ex)
        {
          primitives.diagnostic("config.Load: " + ex.Message);
        }
      }
    }

    static Dictionary<string, string> Entries
    {
      get
      {
        if (entries == null) Load();
        return entries;
      }
    }

    static void save()
    {
      lock (configLock)
      {
        try
        {
          string folder = SafePath.GetDirectoryName(FileName);
          if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
          List<string> keys = new List<string>(Entries.Keys);
          keys.Sort(StringComparer.Ordinal);
          StringBuilder sb = new StringBuilder();
          foreach (string key in keys) sb.Append(key).Append('=').Append(entries[key]).Append("\r\n");
          File.WriteAllText(FileName, sb.ToString(), Encoding.UTF8);
          dirty = false;
        }
        catch (Exception ex)
        {
          primitives.diagnostic("config.save: " + ex.Message);
        }
      }
    }

    static bool findtext(string key, out string text)
    {
      lock (configLock)
      {
        if (Entries.TryGetValue(key, out text)) return true;
      }
      if (key.StartsWith("C_but"))
      {
        int j;
        if (int.TryParse(key.Substring(5), NumberStyles.Integer, CultureInfo.InvariantCulture, out j) && j >= 0 && j < defaultCollect.Length)
        {
          text = ((int)defaultCollect[j]).ToString(CultureInfo.InvariantCulture);
          return true;
        }
      }
      text = null;
      return false;
    }

    static void update(string key, string text)
    {
      lock (configLock)
      {
        string old;
        if (Entries.TryGetValue(key, out old) && old == text) return;
        entries[key] = text;
        dirty = true;
      }
      if (!_inhibitsave) save();
    }
    #endregion

    #region FindEntry
    /// <summary>
    /// True, with the value set, when the key holds a value of the type; else false and the value
    /// unchanged.
    /// </summary>
    public static bool FindEntry(string key, ref string value)
    {
      string text;
      if (!findtext(key, out text)) return false;
      value = text;
      return true;
    }

    public static bool FindEntry(string key, ref int value)
    {
      string text;
      return findtext(key, out text) && primitives.getint(text, ref value);
    }

    public static bool FindEntry(string key, ref double value)
    {
      string text;
      return findtext(key, out text) && primitives.getdouble(text, ref value);
    }

    public static bool FindEntry(string key, ref bool value)
    {
      string text;
      if (!findtext(key, out text)) return false;
      text = text.Trim();
      if (text == "1" || string.Compare(text, "true", true, CultureInfo.InvariantCulture) == 0) value = true;
      else if (text == "0" || string.Compare(text, "false", true, CultureInfo.InvariantCulture) == 0) value = false;
      else return false;
      return true;
    }
    #endregion

    #region UpdateEntry
    public static void UpdateEntry(string key, string value)
    {
      update(key, value ?? "");
    }

    public static void UpdateEntry(string key, int value)
    {
      update(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void UpdateEntry(string key, double value)
    {
      update(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static void UpdateEntry(string key, bool value)
    {
      update(key, value ? "1" : "0");
    }

    /// <summary>
    /// Enums are kept by number.
    /// </summary>
    public static void UpdateEntry(string key, Enum value)
    {
      update(key, Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
    }
    #endregion

    /// <summary>
    /// Removes the key, or with prefix set every key that starts with it.
    /// </summary>
    public static void DeleteEntry(string key, bool prefix)
    {
      bool removed = false;
      lock (configLock)
      {
        foreach (string k in new List<string>(Entries.Keys))
        {
          if (prefix ? k.StartsWith(key, StringComparison.Ordinal) : k == key)
          {
            entries.Remove(k);
            removed = true;
          }
        }
        if (removed) dirty = true;
      }
      if (removed && !_inhibitsave) save();
    }

    /// <summary>
    /// Back to the default settings: the file is emptied and the program-wide settings are read
    /// again from the defaults.
    /// </summary>
    public static void selectDefault()
    {
      lock (configLock)
      {
        Entries.Clear();
        dirty = true;
      }
      save();
      global.loadsettings();
    }

    #region licence
    /// <summary>
    /// The licence model of the key file in the key folder; the key's custom user-defined values
    /// go to cud. Without a key file there is no licensed model (UNKNOWN) and cud is left empty.
    /// </summary>
    public static intaface.model getyek(bool a, bool b, bool c, bool d, bool e, List<string> cud)
    {
      if (cud != null) cud.Clear();
      if (!File.Exists(KeyFileName)) return intaface.model.UNKNOWN;
      return decodekey(KeyFileName, cud);
    }

    /// <summary>
    /// The maker's key format is not known here, so no key file gives a licensed model: every
    /// key reads as UNKNOWN and the start stays behind the licence check.
    /// </summary>
    static intaface.model decodekey(string keyfile, List<string> cud)
    {
      return intaface.model.UNKNOWN;
    }
    #endregion
  }
}
