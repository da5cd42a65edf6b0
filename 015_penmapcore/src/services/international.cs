using System;
using System.Collections.Generic;
using System.IO;
using PEFolders;

namespace penmapcore.net
{
  /// <summary>
  /// The core's texts in the chosen language. The language file is the one named in
  /// "settings\lang.txt" (for example "english.txt"), in the languages folder; its lines are
  /// "key=text". A key that the table lacks, or a missing table, shows as the key itself.
  /// </summary>
  public static class international
  {
    static Dictionary<string, string> table;

    public static string GetString(string key)
    {
      if (table == null) Load();
      string text;
      if (key != null && table.TryGetValue(key, out text)) return text;
      return key;
    }

    static void Load()
    {
      Dictionary<string, string> t = new Dictionary<string, string>();
      try
      {
        string langfile = PE_folders.Folder_Settings + "\\lang.txt";
        if (File.Exists(langfile))
        {
          string[] chosen = File.ReadAllLines(langfile);
          string file = chosen.Length > 0 ? PE_folders.Folder_Languages + "\\" + chosen[0].Trim() : "";
          if (file != "" && File.Exists(file))
          {
            foreach (string line in File.ReadAllLines(file))
            {
              int i = line.IndexOf('=');
              if (i > 0) t[line.Substring(0, i).Trim()] = line.Substring(i + 1);
            }
          }
        }
      }
      catch (Exception e)
      {
        primitives.diagnostic("international: " + e.Message);
      }
      table = t;
    }
  }
}
