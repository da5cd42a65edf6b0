using System;

namespace penmapcore.net
{
  /// <summary>
  /// Path helpers that never throw and that split at both '\' and '/', so the program's CE style
  /// paths ("\My Documents\site.pdt") and cloud paths ("dir/p.tmp") give the same parts on every
  /// system. A null path counts as empty; a part that is not there comes back as "".
  /// </summary>
  public static class SafePath
  {
    static readonly char[] separators = { '\\', '/' };

    /// <summary>
    /// "C:\p\site.pdt" gives "site.pdt".
    /// </summary>
    public static string GetFileName(string path)
    {
      if (string.IsNullOrEmpty(path)) return "";
      int i = path.LastIndexOfAny(separators);
      return path.Substring(i + 1);
    }

    /// <summary>
    /// "C:\p\site.pdt" gives "site"; "C:\p.d\site" gives "site".
    /// </summary>
    public static string GetFileNameWithoutExtension(string path)
    {
      string name = GetFileName(path);
      int i = name.LastIndexOf('.');
      return i < 0 ? name : name.Substring(0, i);
    }

    /// <summary>
    /// "C:\p\site.pdt" gives "C:\p" (no separator at the end); a bare name gives "".
    /// </summary>
    public static string GetDirectoryName(string path)
    {
      if (string.IsNullOrEmpty(path)) return "";
      int i = path.LastIndexOfAny(separators);
      return i < 0 ? "" : path.Substring(0, i);
    }

    /// <summary>
    /// "C:\p\site.pdt" gives ".pdt" (with the dot); a name without one gives "".
    /// </summary>
    public static string GetExtension(string path)
    {
      string name = GetFileName(path);
      int i = name.LastIndexOf('.');
      return i < 0 ? "" : name.Substring(i);
    }
  }
}
