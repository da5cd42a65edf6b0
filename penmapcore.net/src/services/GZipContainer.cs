using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace penmapcore.net
{
  /// <summary>
  /// Packages of many files in one gzip stream: ".pbz" (a background map folder) and ".ptz" (a
  /// template with its files). Inside the gzip each file is a record: its path relative to the
  /// packed folder (UTF-8 string, '\' between folders), its length (Int64) and its bytes; an
  /// empty path ends the list.
  /// </summary>
  public static class GZipContainer
  {
    /// <summary>
    /// Packs every file of the folder and its subfolders into the archive (which is replaced).
    /// The progress, if given, gets the percent of files done.
    /// </summary>
    public static void CompressDirectory(string directory, string archive, Action<int> progress)
    {
      string root = directory.TrimEnd('\\', '/');
      List<string> files = new List<string>();
      List<string> names = new List<string>();
      foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
      {
        files.Add(file);
        names.Add(file.Substring(root.Length + 1).Replace('/', '\\'));
      }
      Write(files, names, archive, progress);
    }

    /// <summary>
    /// Packs the given files under their bare names into the archive (which is replaced).
    /// </summary>
    public static void CompressFiles(List<string> files, string archive, Action<int> progress)
    {
      List<string> names = new List<string>();
      foreach (string file in files)
      {
        names.Add(SafePath.GetFileName(file));
      }
      Write(files, names, archive, progress);
    }

    static void Write(List<string> files, List<string> names, string archive, Action<int> progress)
    {
      using (FileStream fs = new FileStream(archive, FileMode.Create, FileAccess.Write))
      using (GZipStream gz = new GZipStream(fs, CompressionMode.Compress))
      using (BinaryWriter bw = new BinaryWriter(gz, Encoding.UTF8))
      {
        for (int i = 0; i < files.Count; i++)
        {
          byte[] data = File.ReadAllBytes(files[i]);
          bw.Write(names[i]);
          bw.Write((long)data.Length);
          bw.Write(data);
          if (progress != null) progress((i + 1) * 100 / files.Count);
        }
        bw.Write("");
      }
    }

    /// <summary>
    /// Unpacks the archive into the folder (created if needed), with the subfolders it holds;
    /// files of the same name are replaced. With deleteArchive the archive is removed afterwards.
    /// Returns the files written.
    /// </summary>
    public static List<string> DecompressToDirectory(string archive, string directory, bool deleteArchive, Action<int> progress)
    {
      List<string> written = new List<string>();
      string root = directory.TrimEnd('\\', '/');
      Directory.CreateDirectory(root);
      long total = new FileInfo(archive).Length;
      using (FileStream fs = new FileStream(archive, FileMode.Open, FileAccess.Read))
      using (GZipStream gz = new GZipStream(fs, CompressionMode.Decompress))
      using (BinaryReader br = new BinaryReader(gz, Encoding.UTF8))
      {
        string name;
        while ((name = br.ReadString()) != "")
        {
          long length = br.ReadInt64();
          string target = root + "\\" + name;
          string folder = SafePath.GetDirectoryName(target);
          if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
          File.WriteAllBytes(target, br.ReadBytes((int)length));
          written.Add(target);
          if (progress != null && total > 0) progress((int)Math.Min(100, fs.Position * 100 / total));
        }
      }
      if (deleteArchive) File.Delete(archive);
      return written;
    }
  }
}
