using System;
using System.IO;

namespace penmapcore.net
{
  /// <summary>
  /// Sets the last-write time of a file or of a folder (the launcher dates an unpacked ".pbz"
  /// folder like its package). Done through System.IO, which sets the same file time that the
  /// device's SetFileTime did.
  /// </summary>
  public static class Win32Setfiletime
  {
    /// <summary>
    /// Returns false when neither a file nor a folder of that name exists.
    /// </summary>
    public static bool setLastWrite(string path, DateTime time)
    {
      if (File.Exists(path))
      {
        File.SetLastWriteTime(path, time);
        return true;
      }
      if (Directory.Exists(path))
      {
        Directory.SetLastWriteTime(path, time);
        return true;
      }
      return false;
    }
  }
}
