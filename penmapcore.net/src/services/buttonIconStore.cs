using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PEFolders;

namespace penmapcore.net
{
  /// <summary>
  /// The program's button and status images by name ("#M_OK"): each is a PNG of that name
  /// without the '#' in the icons folder of the stock folder, read once and kept. A name with no
  /// image gives null.
  /// </summary>
  public class buttonIconStore
  {
    readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();
    readonly object storeLock = new object();

    public static string Folder
    {
      get { return PE_folders.Folder_Stock + "\\icons"; }
    }

    public Bitmap GetImageFromNameIfAvailable(string name)
    {
      if (string.IsNullOrEmpty(name)) return null;
      lock (storeLock)
      {
        Bitmap bm;
        if (!images.TryGetValue(name, out bm))
        {
          string file = Folder + "\\" + name.TrimStart('#') + ".png";
          try
          {
            if (File.Exists(file))
            {
              // A copy, so that the file is not held open; read through a stream, whose path
              // takes the program's backslashes where the image decoder's would not.
              using (FileStream fs = File.OpenRead(file)) using (Bitmap fromfile = new Bitmap(fs)) bm = new Bitmap(fromfile);
            }
          }
          catch (Exception ex)
          {
            primitives.diagnostic("buttonIconStore " + file + ": " + ex.Message);
          }
          images[name] = bm;
        }
        return bm;
      }
    }

    public Icon GetIconFromNameIfAvailable(string name)
    {
      Bitmap bm = GetImageFromNameIfAvailable(name);
      return (bm == null) ? null : Icon.FromHandle(bm.GetHicon());
    }
  }
}
