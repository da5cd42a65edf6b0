/*
 * Reads the quick-key table from the settings into three parallel lists, where the entries at one
 * index make up one key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace penmapcore.net
{
  /// <summary>
  /// Hardware keys that fire a button-bar function, from the settings entries
  /// "QuickKey&lt;n&gt;=keycode,keyvalue,function" (numbers, n counting from 0).
  /// </summary>
  public class QuickKeys
  {
    public List<Keys> KeyCode = new List<Keys>();
    public List<int> KeyValue = new List<int>();
    public List<M_buttonbarfunc> ButtonFunction = new List<M_buttonbarfunc>();

    public int Count
    {
      get { return KeyCode.Count; }
    }

    public void Load()
    {
      KeyCode.Clear();
      KeyValue.Clear();
      ButtonFunction.Clear();
      // Entries are read from QuickKey0 upward, and the first missing number ends the table, so a
      // gap hides every entry after it.
      for (int n = 0; ; n++)
      {
        string entry = "";
        if (!config.FindEntry("QuickKey" + n.ToString(CultureInfo.InvariantCulture), ref entry)) break;
        string[] parts = entry.Split(',');
        int code = 0, value = 0, funct = 0;
        // An entry without exactly three numeric parts is skipped without ending the loop, which
        // keeps the three lists the same length.
        if (parts.Length != 3 || !primitives.getint(parts[0], ref code) || !primitives.getint(parts[1], ref value) || !primitives.getint(parts[2], ref funct)) continue;
        KeyCode.Add((Keys)code);
        KeyValue.Add(value);
        ButtonFunction.Add((M_buttonbarfunc)funct);
      }
    }
  }
}
