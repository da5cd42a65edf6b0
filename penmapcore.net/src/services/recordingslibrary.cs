using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace penmapcore.net
{
  /// <summary>
  /// A survey's recording (the .rec journal a survey can be repaired from): its name, time and
  /// size.
  /// </summary>
  public class recordinginfo
  {
    public string filename;
    public DateTime lastwrite;
    public long length;

    public recordinginfo(string filename)
    {
      this.filename = filename;
      FileInfo fi = new FileInfo(filename);
      if (fi.Exists)
      {
        lastwrite = fi.LastWriteTime;
        length = fi.Length;
      }
    }
  }

  /// <summary>
  /// One recording offered for a repair; backup marks a "_bak.rec".
  /// </summary>
  public class librarycard
  {
    public string filename;
    public recordinginfo info;
    public bool backup;

    public librarycard(string filename, recordinginfo info, bool backup)
    {
      this.filename = filename;
      this.info = info;
      this.backup = backup;
    }

    public override string ToString()
    {
      return SafePath.GetFileNameWithoutExtension(filename) + "  " + info.lastwrite.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }
  }

  /// <summary>
  /// The recordings of a folder, newest first.
  /// </summary>
  public class recordingslibrary
  {
    public List<librarycard> archives = new List<librarycard>();

    public recordingslibrary(string folder)
    {
      if (!Directory.Exists(folder)) return;
      foreach (string file in Directory.GetFiles(folder, "*.rec"))
      {
        archives.Add(new librarycard(file, new recordinginfo(file), file.ToLower().EndsWith("_bak.rec")));
      }
      archives.Sort(delegate(librarycard a, librarycard b) { return b.info.lastwrite.CompareTo(a.info.lastwrite); });
    }
  }
}
