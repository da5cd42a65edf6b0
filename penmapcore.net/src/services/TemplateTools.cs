using System;
using System.Collections.Generic;
using System.IO;
using GalsaNor;
using PEFolders;

namespace penmapcore.net
{
  /// <summary>
  /// Lists the survey templates ("template.&lt;name&gt;.txt" in the configfiles folder).
  /// </summary>
  public class TemplateTools
  {
    /// <summary>
    /// The entry put first by listtemplatefiles when asked: choosing it creates a new template.
    /// </summary>
    static string CreateEntry
    {
      get { return "[" + AATools.GetTrText("_gl_New", "New") + "]"; }
    }

    /// <summary>
    /// Fills the list (cleared first) with the template names in alphabetical order, or with the
    /// full file names in that order when fullnames is set. With createentry the list starts
    /// with CreateEntry.
    /// </summary>
    public void listtemplatefiles(ref List<string> list, bool createentry, bool fullnames)
    {
      if (list == null) list = new List<string>();
      list.Clear();
      SortedList<string, string> found = new SortedList<string, string>(StringComparer.OrdinalIgnoreCase);
      if (Directory.Exists(PE_folders.Folder_Configfiles))
      {
        foreach (string file in Directory.GetFiles(PE_folders.Folder_Configfiles, "template.*.txt"))
        {
          string name = SafePath.GetFileNameWithoutExtension(file).Substring(9);
          if (!found.ContainsKey(name)) found.Add(name, PE_folders.Folder_Configfiles + "\\" + SafePath.GetFileName(file));
        }
      }
      if (createentry) list.Add(CreateEntry);
      foreach (KeyValuePair<string, string> kv in found)
      {
        list.Add(fullnames ? kv.Value : kv.Key);
      }
    }
  }
}
