/*
 * Holds the descriptive attributes of a CoordinateSystem XML element as strings, plus one numeric
 * rotation angle. Load first checks the element name, then copies each attribute through
 * ConvertType.SaveValue, so an absent attribute becomes an empty string rather than null. Only
 * rotationAngle is parsed as a number. Every field starts empty (or 0.0), and a successful Load
 * overwrites all of them, so values from an earlier Load never survive a later one.
 */
using System.Xml;

namespace solvarix.core.formats.alrinor
{
  /// <summary>
  /// None of the properties validates or transforms its value, so a caller may set any string
  /// directly, including null.
  /// </summary>
  public class CoordinateSystemLandXML
  {
    /// <summary>
    /// Every string field starts as an empty string, so an instance that was never loaded reports
    /// "" for each name, datum or code.
    /// </summary>
    string name = "";
    string horizontalDatum = "";
    string verticalDatum = "";
    string ellipsoidName = "";
    string desc = "";
    string epsgCode = "";
    string ogcWktCode = "";
    string horizontalCoordinateSystemName = "";
    string geocentricCoordinateSystemName = "";
    string fileLocation = "";
    /// <summary>
    /// The only numeric field. It stays 0.0 until Load reads a parseable rotationAngle attribute,
    /// and Load sets it back to 0.0 when that attribute is missing or unparseable.
    /// </summary>
    double rotationAngle = 0.0;
    string datum = "";
    string fittedCoordinateSystemName = "";
    string compoundCoordinateSystemName = "";
    string localCoordinateSystemName = "";
    string geographicCoordinateSystemName = "";
    string projectedCoordinateSystemName = "";
    string verticalCoordinateSystemName = "";
    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        name = value;
      }
    }
    public string HorizontalDatum
    {
      get
      {
        return horizontalDatum;
      }
      set
      {
        horizontalDatum = value;
      }
    }
    public string VerticalDatum
    {
      get
      {
        return verticalDatum;
      }
      set
      {
        verticalDatum = value;
      }
    }
    public string EllipsoidName
    {
      get
      {
        return ellipsoidName;
      }
      set
      {
        ellipsoidName = value;
      }
    }
    public string Desc
    {
      get
      {
        return desc;
      }
      set
      {
        desc = value;
      }
    }
    public string EpsgCode
    {
      get
      {
        return epsgCode;
      }
      set
      {
        epsgCode = value;
      }
    }
    public string OgcWktCode
    {
      get
      {
        return ogcWktCode;
      }
      set
      {
        ogcWktCode = value;
      }
    }
    public string HorizontalCoordinateSystemName
    {
      get
      {
        return horizontalCoordinateSystemName;
      }
      set
      {
        horizontalCoordinateSystemName = value;
      }
    }
    public string GeocentricCoordinateSystemName
    {
      get
      {
        return geocentricCoordinateSystemName;
      }
      set
      {
        geocentricCoordinateSystemName = value;
      }
    }
    public string FileLocation
    {
      get
      {
        return fileLocation;
      }
      set
      {
        fileLocation = value;
      }
    }
    public double RotationAngle
    {
      get
      {
        return rotationAngle;
      }
      set
      {
        rotationAngle = value;
      }
    }
    public string Datum
    {
      get
      {
        return datum;
      }
      set
      {
        datum = value;
      }
    }
    public string FittedCoordinateSystemName
    {
      get
      {
        return fittedCoordinateSystemName;
      }
      set
      {
        fittedCoordinateSystemName = value;
      }
    }
    public string CompoundCoordinateSystemName
    {
      get
      {
        return compoundCoordinateSystemName;
      }
      set
      {
        compoundCoordinateSystemName = value;
      }
    }
    public string LocalCoordinateSystemName
    {
      get
      {
        return localCoordinateSystemName;
      }
      set
      {
        localCoordinateSystemName = value;
      }
    }
    public string GeographicCoordinateSystemName
    {
      get
      {
        return geographicCoordinateSystemName;
      }
      set
      {
        geographicCoordinateSystemName = value;
      }
    }
    public string ProjectedCoordinateSystemName
    {
      get
      {
        return projectedCoordinateSystemName;
      }
      set
      {
        projectedCoordinateSystemName = value;
      }
    }
    public string VerticalCoordinateSystemName
    {
      get
      {
        return verticalCoordinateSystemName;
      }
      set
      {
        verticalCoordinateSystemName = value;
      }
    }

    /// <summary>
    /// Returns false without touching any field when the element is not named CoordinateSystem.
    /// Otherwise it overwrites all eighteen fields from the attributes and returns true. Attribute
    /// names are matched case-sensitively, so an attribute spelled Name instead of name is ignored
    /// and Name becomes "".
    /// </summary>
    public bool Load(XmlNode node)
    {
      if (node.Name != "CoordinateSystem")
        return false;

      // SaveValue turns a missing attribute, which is null from GetNamedItem, into "", so Load
      // never sets these string properties to null.
      Name = ConvertType.SaveValue(node.Attributes.GetNamedItem("name"));
      Desc = ConvertType.SaveValue(node.Attributes.GetNamedItem("desc"));
      EpsgCode = ConvertType.SaveValue(node.Attributes.GetNamedItem("epsgCode"));
      OgcWktCode = ConvertType.SaveValue(node.Attributes.GetNamedItem("ogcWktCode"));
      HorizontalDatum = ConvertType.SaveValue(node.Attributes.GetNamedItem("horizontalDatum"));
      VerticalDatum = ConvertType.SaveValue(node.Attributes.GetNamedItem("verticalDatum"));
      EllipsoidName = ConvertType.SaveValue(node.Attributes.GetNamedItem("ellipsoidName"));
      HorizontalCoordinateSystemName = ConvertType.SaveValue(node.Attributes.GetNamedItem("horizontalCoordinateSystemName"));
      GeocentricCoordinateSystemName = ConvertType.SaveValue(node.Attributes.GetNamedItem("geocentricCoordinateSystemName"));
      FileLocation = ConvertType.SaveValue(node.Attributes.GetNamedItem("fileLocation"));
      // A comma is turned into a dot before invariant-culture parsing, so rotationAngle="1,5"
      // gives 1.5. A missing, empty or unparseable value such as "1,234.5", which becomes
      // "1.234.5", falls back to 0.0.
      RotationAngle = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationAngle"), 0.0);
      Datum = ConvertType.SaveValue(node.Attributes.GetNamedItem("datum"));
      // Assigns the backing field instead of the property; the setter only stores the value, so
      // the result is the same.
      fittedCoordinateSystemName = ConvertType.SaveValue(node.Attributes.GetNamedItem("fittedCoordinateSystemName"));
      CompoundCoordinateSystemName = ConvertType.SaveValue(node.Attributes.GetNamedItem("compoundCoordinateSystemName"));
      LocalCoordinateSystemName = ConvertType.SaveValue(node.Attributes.GetNamedItem("localCoordinateSystemName"));
      GeographicCoordinateSystemName = ConvertType.SaveValue(node.Attributes.GetNamedItem("geographicCoordinateSystemName"));
      ProjectedCoordinateSystemName = ConvertType.SaveValue(node.Attributes.GetNamedItem("projectedCoordinateSystemName"));
      VerticalCoordinateSystemName = ConvertType.SaveValue(node.Attributes.GetNamedItem("verticalCoordinateSystemName"));

      // Also reached for a CoordinateSystem element with no attributes at all, which leaves every
      // string empty and the angle at 0.0.
      return true;
    }

    public bool Save(XmlDocument xmldoc, XmlNode xmlroot)
    {
      return false;
    }

  }
}
