using System;
using System.Collections.Generic;
using System.IO;
using PEFolders;

namespace penmapcore.net
{
  /// <summary>
  /// A survey template: "template.&lt;name&gt;.txt" in the configfiles folder, naming (without
  /// their extensions) the layer, symbol, GIS, code, point style and line style files a new
  /// survey starts with, and optionally a package of the preferences (IncludeConfig):
  /// <code>
  /// name=Roads
  /// layer=layer_empty
  /// symbol=symbol_empty
  /// gis=gis_roads
  /// codes=codes_roads
  /// points=pointstyles
  /// lines=linestyles
  /// config=template.Roads.cfg.pbz
  /// </code>
  /// Its package "template.&lt;name&gt;.txt.ptz" (CompressTemplate) holds the template file and
  /// every file it names; it unpacks into the configfiles folder.
  /// </summary>
  public class TemplateInfo
  {
    public string name = "";
    public string layfilename = "";
    public string symfilename = "";
    public string GISfilename = "";
    public string codefilename = "";
    public string pointfilename = "";
    public string linefilename = "";
    /// <summary>
    /// The preferences package in the configfiles folder, "" when the template has none.
    /// </summary>
    public string configfilename = "";

    string loadedfilename = "";

    /// <summary>
    /// The template file: the one loaded, or else the one of this name.
    /// </summary>
    public string fullfilename
    {
      get
      {
        if (loadedfilename != "") return loadedfilename;
        return PE_folders.Folder_Configfiles + "\\template." + name + ".txt";
      }
    }

    /// <summary>
    /// A template needs a name and its layer, symbol, GIS and code files.
    /// </summary>
    public bool iscomplete
    {
      get
      {
        return !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(layfilename) && !string.IsNullOrEmpty(symfilename)
          && !string.IsNullOrEmpty(GISfilename) && !string.IsNullOrEmpty(codefilename);
      }
    }

    void Clear()
    {
      name = layfilename = symfilename = GISfilename = codefilename = pointfilename = linefilename = configfilename = "";
      loadedfilename = "";
    }

    /// <summary>
    /// Loads the template of this name from the configfiles folder; false when there is none.
    /// </summary>
    public bool Load(string templatename)
    {
      if (string.IsNullOrEmpty(templatename))
      {
        Clear();
        return false;
      }
      return LoadFromFullFilename(PE_folders.Folder_Configfiles + "\\template." + templatename + ".txt");
    }

    /// <summary>
    /// Loads a template file; false (and everything cleared) when it cannot be read. The name
    /// comes from the file's "name=" line, else from its file name "template.&lt;name&gt;.txt".
    /// </summary>
    public bool LoadFromFullFilename(string filename)
    {
      Clear();
      if (!File.Exists(filename)) return false;
      foreach (string line in File.ReadAllLines(filename))
      {
        int i = line.IndexOf('=');
        if (i < 0) continue;
        string value = line.Substring(i + 1).Trim();
        switch (line.Substring(0, i).Trim().ToLower())
        {
          case "name": name = value; break;
          case "layer": layfilename = value; break;
          case "symbol": symfilename = value; break;
          case "gis": GISfilename = value; break;
          case "codes": codefilename = value; break;
          case "points": pointfilename = value; break;
          case "lines": linefilename = value; break;
          case "config": configfilename = value; break;
        }
      }
      if (name == "")
      {
        string file = SafePath.GetFileNameWithoutExtension(filename);
        name = file.StartsWith("template.", StringComparison.OrdinalIgnoreCase) ? file.Substring(9) : file;
      }
      loadedfilename = filename;
      return true;
    }

    /// <summary>
    /// Makes the template carry the present preferences: the settings folder is packed into
    /// "template.&lt;name&gt;.cfg.pbz" in the configfiles folder when the template is saved.
    /// </summary>
    public void IncludeConfig()
    {
      configfilename = "template." + name + ".cfg.pbz";
    }

    /// <summary>
    /// Writes "template.&lt;name&gt;.txt" (and the preferences package if included); false when it
    /// cannot be written.
    /// </summary>
    public bool Save()
    {
      try
      {
        loadedfilename = "";
        if (configfilename != "" && Directory.Exists(PE_folders.Folder_Settings))
        {
          GZipContainer.CompressDirectory(PE_folders.Folder_Settings, PE_folders.Folder_Configfiles + "\\" + configfilename, null);
        }
        List<string> lines = new List<string>();
        lines.Add("name=" + name);
        lines.Add("layer=" + layfilename);
        lines.Add("symbol=" + symfilename);
        lines.Add("gis=" + GISfilename);
        lines.Add("codes=" + codefilename);
        lines.Add("points=" + pointfilename);
        lines.Add("lines=" + linefilename);
        if (configfilename != "") lines.Add("config=" + configfilename);
        File.WriteAllLines(fullfilename, lines.ToArray());
        return true;
      }
      catch (Exception e)
      {
        primitives.diagnostic("TemplateInfo.Save " + name + ": " + e.Message);
        return false;
      }
    }

    /// <summary>
    /// The files the template names that exist in the configfiles folder, with their extensions:
    /// layer ".lay", symbol ".sdn", GIS ".xsd", codes, points and lines ".txt", and the
    /// preferences package.
    /// </summary>
    List<string> ReferencedFiles()
    {
      List<string> files = new List<string>();
      string folder = PE_folders.Folder_Configfiles + "\\";
      string[] names = { layfilename + ".lay", symfilename + ".sdn", GISfilename + ".xsd", codefilename + ".txt",
                         pointfilename + ".txt", linefilename + ".txt", configfilename };
      foreach (string n in names)
      {
        if (n == "" || n.StartsWith(".")) continue;
        if (File.Exists(folder + n) && !files.Contains(folder + n)) files.Add(folder + n);
      }
      return files;
    }

    /// <summary>
    /// Packs the template file and the files it names into "&lt;template file&gt;.ptz" and returns
    /// that name, or "" when it fails. The level is unused by this package form (the launcher
    /// passes 1).
    /// </summary>
    public string CompressTemplate(int level)
    {
      try
      {
        List<string> files = new List<string>();
        files.Add(fullfilename);
        files.AddRange(ReferencedFiles());
        string zipped = fullfilename + ".ptz";
        GZipContainer.CompressFiles(files, zipped, null);
        return zipped;
      }
      catch (Exception e)
      {
        primitives.diagnostic("CompressTemplate " + fullfilename + ": " + e.Message);
        return "";
      }
    }
  }
}
