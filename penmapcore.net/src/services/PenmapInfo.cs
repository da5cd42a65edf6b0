using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace penmapcore.net
{
  /// <summary>
  /// The metadata of a project, kept as "&lt;name&gt;_INFO.xml" beside the project file or inside
  /// the .pdt container (see onefile). It holds the description, the space-separated tags, the
  /// saved map view, the linked background map folder and the date of the last change:
  /// <code>
  /// &lt;PenmapInfo&gt;
  ///   &lt;Description&gt;Site survey&lt;/Description&gt;
  ///   &lt;Tags&gt;road north&lt;/Tags&gt;
  ///   &lt;View&gt;1000,2100,1500,2000&lt;/View&gt;
  ///   &lt;BackgroundDmapDir&gt;Area&lt;/BackgroundDmapDir&gt;
  ///   &lt;LastModified&gt;2024-05-01T10:00:00.0000000&lt;/LastModified&gt;
  /// &lt;/PenmapInfo&gt;
  /// </code>
  /// The view is "west,north,east,south" in survey units with a '.' decimal point: the north-west
  /// corner and then the south-east corner.
  /// </summary>
  public class PenmapInfo
  {
    const string RootName = "PenmapInfo";

    public string Description = "";
    public string Tags = "";
    public string ViewAsString = "";
    public string BackgroundDmapDir = "";
    public DateTime LastModified = DateTime.MinValue;

    /// <summary>
    /// The project's file in the Brimeto cloud, kept as BrimetoWorkOrderRemoteId and BrimetoFileId;
    /// never null, empty when the project has none.
    /// </summary>
    public PMWDwrap.BrimetoCloudInfo BrimetoCloudInfo = new PMWDwrap.BrimetoCloudInfo();

    /// <summary>
    /// Corners of the view, set by ParseView.
    /// </summary>
    public coord NorthWest = new coord();
    public coord SouthEast = new coord();

    /// <summary>
    /// The tags one by one: "road  north" gives "road" and "north".
    /// </summary>
    public List<string> TagsAsList
    {
      get
      {
        return new List<string>((Tags ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
      }
    }

    public void Clear()
    {
      Description = "";
      Tags = "";
      ViewAsString = "";
      BackgroundDmapDir = "";
      LastModified = DateTime.MinValue;
      BrimetoCloudInfo.Empty();
      NorthWest = new coord();
      SouthEast = new coord();
    }

    /// <summary>
    /// Reads the info file. False (and everything cleared) when it is missing or not an info file.
    /// </summary>
    public bool Load(string filename)
    {
      Clear();
      if (string.IsNullOrEmpty(filename) || !File.Exists(filename)) return false;
      try
      {
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
          return Load(fs);
        }
      }
      catch (Exception e)
      {
        primitives.diagnostic("PenmapInfo.Load " + filename + ": " + e.Message);
        Clear();
        return false;
      }
    }

    /// <summary>
    /// Reads the info from a stream, such as the entry of a .pdt container.
    /// </summary>
    public bool Load(Stream stream)
    {
      Clear();
      try
      {
        XmlDocument doc = new XmlDocument();
        doc.Load(stream);
        XmlElement root = doc.DocumentElement;
        if (root == null || root.Name != RootName) return false;
        Description = Text(root, "Description");
        Tags = Text(root, "Tags");
        ViewAsString = Text(root, "View");
        BackgroundDmapDir = Text(root, "BackgroundDmapDir");
        BrimetoCloudInfo.WorkOrderRemoteId = Text(root, "BrimetoWorkOrderRemoteId");
        BrimetoCloudInfo.FileId = Text(root, "BrimetoFileId");
        string modified = Text(root, "LastModified");
        if (modified != "")
        {
          DateTime.TryParse(modified, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out LastModified);
        }
        return true;
      }
      catch (XmlException)
      {
        Clear();
        return false;
      }
    }

    static string Text(XmlElement root, string name)
    {
      XmlNode node = root.SelectSingleNode(name);
      return node == null ? "" : node.InnerText;
    }

    /// <summary>
    /// Writes the info file, replacing any earlier one. False when it cannot be written.
    /// </summary>
    public bool Save(string filename)
    {
      try
      {
        XmlDocument doc = new XmlDocument();
        doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
        XmlElement root = doc.CreateElement(RootName);
        doc.AppendChild(root);
        Add(root, "Description", Description);
        Add(root, "Tags", Tags);
        Add(root, "View", ViewAsString);
        Add(root, "BackgroundDmapDir", BackgroundDmapDir);
        Add(root, "BrimetoWorkOrderRemoteId", BrimetoCloudInfo.WorkOrderRemoteId);
        Add(root, "BrimetoFileId", BrimetoCloudInfo.FileId);
        Add(root, "LastModified", LastModified == DateTime.MinValue ? "" : LastModified.ToString("o", CultureInfo.InvariantCulture));
        doc.Save(filename);
        return true;
      }
      catch (Exception e)
      {
        primitives.diagnostic("PenmapInfo.Save " + filename + ": " + e.Message);
        return false;
      }
    }

    static void Add(XmlElement root, string name, string value)
    {
      XmlElement el = root.OwnerDocument.CreateElement(name);
      el.InnerText = value ?? "";
      root.AppendChild(el);
    }

    /// <summary>
    /// Reads a view "west,north,east,south" into NorthWest and SouthEast and keeps it as
    /// ViewAsString. "1000,2100,1500,2000" gives NorthWest (1000, 2100) and SouthEast (1500, 2000).
    /// False, with nothing changed, unless it is four numbers.
    /// </summary>
    public bool ParseView(string view)
    {
      if (string.IsNullOrEmpty(view)) return false;
      string[] parts = view.Split(',');
      if (parts.Length != 4) return false;
      double[] v = new double[4];
      for (int i = 0; i < 4; i++)
      {
        if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
      }
      NorthWest = new coord();
      NorthWest.x = v[0];
      NorthWest.y = v[1];
      SouthEast = new coord();
      SouthEast.x = v[2];
      SouthEast.y = v[3];
      ViewAsString = view;
      return true;
    }
  }
}
