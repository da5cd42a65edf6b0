using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace penmapcore.net
{
  /// <summary>
  /// The .pdt project file: a zip container holding the survey's many files ("site.pdn",
  /// "site_INFO.xml", "site_THUMB.jpg", ...). Inside, a file named after the project keeps only
  /// its ending behind a '*' ("*.pdn", "*_INFO.xml"), so that a renamed or downloaded .pdt
  /// unpacks under its own name: "new.pdt" gives "new.pdn" and "new_INFO.xml" beside it. Other
  /// files keep their own names.
  /// </summary>
  public class onefile
  {
    public const string InfoSuffix = "_INFO.xml";
    public const string ThumbnailSuffix = "_THUMB.jpg";

    /// <summary>
    /// Unpacks into the .pdt's folder the members whose name ends with one of the extensions
    /// (all of them when the list is null), replacing files of the same name. Returns the files
    /// written, or null when the file is not a container.
    /// </summary>
    public List<string> one2many(string pdtfile, List<string> extensions)
    {
      string folder = SafePath.GetDirectoryName(pdtfile);
      string basename = SafePath.GetFileNameWithoutExtension(pdtfile);
      List<string> many = new List<string>();
      try
      {
        using (ZipArchive zip = ZipFile.OpenRead(pdtfile))
        {
          foreach (ZipArchiveEntry entry in zip.Entries)
          {
            string name = MemberToName(entry.FullName, basename);
            if (!Wanted(name, extensions)) continue;
            string target = folder == "" ? name : folder + "\\" + name;
            using (Stream input = entry.Open())
            using (FileStream output = new FileStream(target, FileMode.Create, FileAccess.Write))
            {
              input.CopyTo(output);
            }
            File.SetLastWriteTime(target, entry.LastWriteTime.DateTime);
            many.Add(target);
          }
        }
      }
      catch (InvalidDataException)
      {
        return null;
      }
      return many;
    }

    /// <summary>
    /// Packs the files into the .pdt. An existing .pdt is replaced only with overwrite (else
    /// false is returned); with deletefiles the packed files are removed afterwards.
    /// </summary>
    public bool many2one(string pdtfile, List<string> many, bool deletefiles, bool overwrite)
    {
      if (File.Exists(pdtfile) && !overwrite) return false;
      string basename = SafePath.GetFileNameWithoutExtension(pdtfile);
      // Written under a second name first, so a failure leaves the old .pdt as it was.
      string newfile = pdtfile + ".new";
      using (FileStream fs = new FileStream(newfile, FileMode.Create, FileAccess.Write))
      using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create))
      {
        foreach (string file in many)
        {
          string name = SafePath.GetFileName(file);
          if (name.StartsWith(basename, StringComparison.OrdinalIgnoreCase)
              && (name.Length == basename.Length || name[basename.Length] == '.' || name[basename.Length] == '_'))
          {
            name = "*" + name.Substring(basename.Length);
          }
          ZipArchiveEntry entry = zip.CreateEntry(name, CompressionLevel.Optimal);
          entry.LastWriteTime = File.GetLastWriteTime(file);
          using (Stream output = entry.Open())
          using (FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read))
          {
            input.CopyTo(output);
          }
        }
      }
      if (File.Exists(pdtfile)) File.Delete(pdtfile);
      File.Move(newfile, pdtfile);
      if (deletefiles)
      {
        foreach (string file in many)
        {
          File.Delete(file);
        }
      }
      return true;
    }

    /// <summary>
    /// Reads the project's info and thumbnail without unpacking it. The info comes from the
    /// container, else from a "&lt;name&gt;_INFO.xml" beside it, else it is empty; the thumbnail is
    /// null when there is none. Returns true when an info was found.
    /// </summary>
    public bool PeekInfoAndThumbnail(string pdtfile, out Image thumbnail, out PenmapInfo info)
    {
      thumbnail = null;
      info = new PenmapInfo();
      bool found = false;
      string basename = SafePath.GetFileNameWithoutExtension(pdtfile);
      try
      {
        using (ZipArchive zip = ZipFile.OpenRead(pdtfile))
        {
          foreach (ZipArchiveEntry entry in zip.Entries)
          {
            string name = MemberToName(entry.FullName, basename);
            if (name.EndsWith(InfoSuffix, StringComparison.OrdinalIgnoreCase))
            {
              using (Stream s = entry.Open())
              {
                found = info.Load(s);
              }
            }
            else if (name.EndsWith(ThumbnailSuffix, StringComparison.OrdinalIgnoreCase))
            {
              // The image is read from a copy, so it stays usable after the container is closed.
              MemoryStream ms = new MemoryStream();
              using (Stream s = entry.Open())
              {
                s.CopyTo(ms);
              }
              ms.Position = 0;
              using (Image img = Image.FromStream(ms))
              {
                thumbnail = new Bitmap(img);
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        primitives.diagnostic("PeekInfoAndThumbnail " + pdtfile + ": " + e.Message);
      }
      if (!found)
      {
        string folder = SafePath.GetDirectoryName(pdtfile);
        found = info.Load((folder == "" ? "" : folder + "\\") + basename + InfoSuffix);
      }
      return found;
    }

    static string MemberToName(string member, string basename)
    {
      return member.StartsWith("*") ? basename + member.Substring(1) : member;
    }

    static bool Wanted(string name, List<string> extensions)
    {
      if (extensions == null) return true;
      foreach (string ext in extensions)
      {
        if (name.EndsWith(ext, StringComparison.OrdinalIgnoreCase)) return true;
      }
      return false;
    }
  }
}
