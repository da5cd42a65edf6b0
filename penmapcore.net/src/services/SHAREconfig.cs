using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PEFolders;
using PMWDwrap;

namespace penmapcore.net
{
  /// <summary>
  /// A cloud service the program offers for sharing: its name, address and kind.
  /// </summary>
  public class SHAREservice
  {
    public string Name = "";
    public string URL = "";
    public CloudMode Mode = CloudMode.UnSet;

    public SHAREservice(string name, string url)
    {
      Name = name;
      URL = url;
    }

    public SHAREservice(string name, string url, CloudMode mode)
      : this(name, url)
    {
      Mode = mode;
    }
  }

  /// <summary>
  /// The cloud account the program shares its projects through, kept in share.txt in the
  /// settings folder as "name=value" lines.
  /// </summary>
  public class SHAREconfig
  {
    public string Name = "";
    public string UserID = "";
    public string Password = "";
    public string URL = "";
    public string Folder = "";
    public bool UseCloud = false;
    public bool IncludePMfiles = true;
    public CloudMode Mode = CloudMode.UnSet;

    public static string FileName
    {
      get { return PE_folders.Folder_Settings + "\\share.txt"; }
    }

    /// <summary>
    /// The services offered: a WebDAV server on this machine (its address the settings entry
    /// SHARE_WebDAV_URL, else port 8080), the BrimetoMobile device, whose storage is the
    /// BrimetoMobile folder of the documents folder, and an FTP server on this machine (its
    /// address the settings entry SHARE_FTP_URL, else port 21).
    /// </summary>
    public static List<SHAREservice> GetDefinedServices()
    {
      List<SHAREservice> services = new List<SHAREservice>();
      string webdav = "http://127.0.0.1:8080/";
      config.FindEntry("SHARE_WebDAV_URL", ref webdav);
      services.Add(new SHAREservice("WebDAV", webdav, CloudMode.WebDAV));
      services.Add(new SHAREservice("BrimetoMobile", PE_folders.Folder_MyDocuments + "\\BrimetoMobile", CloudMode.BrimetoMobile));
      string ftp = "ftp://127.0.0.1:21/";
      config.FindEntry("SHARE_FTP_URL", ref ftp);
      services.Add(new SHAREservice("FTP", ftp, CloudMode.FTP));
      return services;
    }

    public void CopyFrom(SHAREconfig c)
    {
      Name = c.Name;
      UserID = c.UserID;
      Password = c.Password;
      URL = c.URL;
      Folder = c.Folder;
      UseCloud = c.UseCloud;
      IncludePMfiles = c.IncludePMfiles;
      Mode = c.Mode;
    }

    /// <summary>
    /// A missing or unreadable file gives the empty account (no cloud).
    /// </summary>
    public void Load()
    {
      CopyFrom(new SHAREconfig());
      try
      {
        if (!File.Exists(FileName)) return;
        foreach (string line in File.ReadAllLines(FileName, Encoding.UTF8))
        {
          int k = line.IndexOf('=');
          if (k <= 0) continue;
          string value = line.Substring(k + 1);
          switch (line.Substring(0, k))
          {
            case "Name": Name = value; break;
            case "UserID": UserID = value; break;
            case "Password": Password = value; break;
            case "URL": URL = value; break;
            case "Folder": Folder = value; break;
            case "UseCloud": UseCloud = value == "1"; break;
            case "IncludePMfiles": IncludePMfiles = value == "1"; break;
            case "Mode":
              int mode = 0;
              if (primitives.getint(value, ref mode)) Mode = (CloudMode)mode;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        primitives.diagnostic("SHAREconfig.Load: " + ex.Message);
      }
    }

    public void Save()
    {
      try
      {
        string folder = SafePath.GetDirectoryName(FileName);
        if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
        StringBuilder sb = new StringBuilder();
        sb.Append("Name=").Append(Name).Append("\r\n");
        sb.Append("UserID=").Append(UserID).Append("\r\n");
        sb.Append("Password=").Append(Password).Append("\r\n");
        sb.Append("URL=").Append(URL).Append("\r\n");
        sb.Append("Folder=").Append(Folder).Append("\r\n");
        sb.Append("UseCloud=").Append(UseCloud ? "1" : "0").Append("\r\n");
        sb.Append("IncludePMfiles=").Append(IncludePMfiles ? "1" : "0").Append("\r\n");
        sb.Append("Mode=").Append(((int)Mode).ToString()).Append("\r\n");
        File.WriteAllText(FileName, sb.ToString(), Encoding.UTF8);
      }
      catch (Exception ex)
      {
        primitives.diagnostic("SHAREconfig.Save: " + ex.Message);
      }
    }
  }
}
