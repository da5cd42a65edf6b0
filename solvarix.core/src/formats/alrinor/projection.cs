/*
 * Defines sets of projection parameters, each of which reads its own XML element through a virtual
 * Load. ProjectionBase carries a name and a type tag. Each subclass sets TypeName in its
 * constructor, checks for its own element name, and fills its parameters from attributes through
 * ConvertType. A missing or unparseable attribute falls back to 0.0, or to 1.0 for scale0. Only
 * ProjectionBase has a parameterless constructor, so every subclass needs a name when it is
 * created.
 */
using System.Xml;

namespace solvarix.core.formats.alrinor
{
  /// <summary>
  /// Can be used on its own: an instance created directly keeps an empty TypeName, and its Load
  /// rejects every element.
  /// </summary>
  public class ProjectionBase
  {
    string name = "";
    string typeName = "";

    /// <summary>
    /// Both constructors set the name through the Name property; the parameterless one leaves it
    /// empty.
    /// </summary>
    public ProjectionBase()
    {
      Name = "";
    }
    public ProjectionBase(string name)
    {
      Name = name;
    }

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

    public string TypeName
    {
      get
      {
        return typeName;
      }
      set
      {
        typeName = value;
      }
    }

    /// <summary>
    /// Returns false in the base class. Each subclass overrides it to accept exactly one element
    /// name.
    /// </summary>
    public virtual bool Load(XmlNode node)
    {
      return false;
    }
    public virtual bool Save(XmlDocument xmldoc, XmlNode xmlroot)
    {
      return false;
    }



  }

  /// <summary>
  /// The constructor fixes TypeName to "TransverseMercator". Load never changes Name or TypeName.
  /// </summary>
  public class TransverseMercatorProjection : ProjectionBase
  {
    double falseE;
    double falseN;
    double lambda0;
    double phi0;
    double zoneWidth;
    /// <summary>
    /// Defaults to 1.0 both here and in Load, unlike the other parameters, which default to 0.0.
    /// </summary>
    double scale0 = 1.0;

    public double FalseE
    {
      get
      {
        return falseE;
      }
      set
      {
        falseE = value;
      }
    }

    public double FalseN
    {
      get
      {
        return falseN;
      }
      set
      {
        falseN = value;
      }
    }

    public double Lambda0
    {
      get
      {
        return lambda0;
      }
      set
      {
        lambda0 = value;
      }
    }

    public double Phi0
    {
      get
      {
        return phi0;
      }
      set
      {
        phi0 = value;
      }
    }

    public double ZoneWidth
    {
      get
      {
        return zoneWidth;
      }
      set
      {
        zoneWidth = value;
      }
    }

    public double Scale0
    {
      get
      {
        return scale0;
      }
      set
      {
        scale0 = value;
      }
    }

    public TransverseMercatorProjection(string name)
    {
      Name = name;
      TypeName = "TransverseMercator";
    }

    override public bool Load(XmlNode node)
    {
      if (node.Name != "TransverseMercatorProjection")
        return false;
      FalseE = ConvertType.ToDouble(node.Attributes.GetNamedItem("falseE"), 0.0);
      FalseN = ConvertType.ToDouble(node.Attributes.GetNamedItem("falseN"), 0.0);
      Lambda0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("lambda0"), 0.0);
      Phi0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("phi0"), 0.0);
      ZoneWidth = ConvertType.ToDouble(node.Attributes.GetNamedItem("zoneWidth"), 0.0);
      Scale0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("scale0"), 1.0);
      return true;
    }
  }

  /// <summary>
  /// Load reads only hemisphere and zoneNumber. lambda0, phi0, zoneWidth and scale0 keep whatever
  /// was set through their properties, with scale0 starting at 1.0.
  /// </summary>
  public class UTMProjection : ProjectionBase
  {
    HemisphereType hemisphere;
    /// <summary>
    /// Starts at 1, the same value Load uses when zoneNumber is missing or not an integer.
    /// </summary>
    int zoneNumber = 1;
    double lambda0;
    double phi0;
    double zoneWidth;
    double scale0 = 1.0;

    public HemisphereType Hemisphere
    {
      get
      {
        return hemisphere;
      }
      set
      {
        hemisphere = value;
      }
    }

    public int ZoneNumber
    {
      get
      {
        return zoneNumber;
      }
      set
      {
        zoneNumber = value;
      }
    }

    public double Lambda0
    {
      get
      {
        return lambda0;
      }
      set
      {
        lambda0 = value;
      }
    }

    public double Phi0
    {
      get
      {
        return phi0;
      }
      set
      {
        phi0 = value;
      }
    }

    public double ZoneWidth
    {
      get
      {
        return zoneWidth;
      }
      set
      {
        zoneWidth = value;
      }
    }

    public double Scale0
    {
      get
      {
        return scale0;
      }
      set
      {
        scale0 = value;
      }
    }

    public UTMProjection(string name)
    {
      Name = name;
      TypeName = "UTM";
    }

    override public bool Load(XmlNode node)
    {
      if (node.Name != "UTMProjection")
        return false;
      string strHemisphere = ConvertType.SaveValue(node.Attributes.GetNamedItem("hemisphere"));
      // Matching is case-sensitive: only "south" selects the southern hemisphere. Anything else,
      // including "South" or a missing attribute, gives north.
      switch(strHemisphere)
      {
        case "north":
          Hemisphere = HemisphereType.north;
          break;
        case "south":
          Hemisphere = HemisphereType.south;
          break;
        default:
          Hemisphere = HemisphereType.north;
          break;
      }
      // Parsed as an invariant-culture integer, so "33" gives 33, while "33.0" or "" falls back to
      // 1.
      ZoneNumber = ConvertType.ToInteger(node.Attributes.GetNamedItem("zoneNumber"), 1);
      return true;
    }
  }

  /// <summary>
  /// Holds a single phi in addition to phi0, so Load reads only one latitude beyond the origin.
  /// </summary>
  public class LambertConformalConicProjection : ProjectionBase
  {
    double falseE;
    double falseN;
    double lambda0;
    double phi0;
    double scale0 = 1.0;
    double phi; ///< Standard Parallel

    public double FalseE
    {
      get
      {
        return falseE;
      }
      set
      {
        falseE = value;
      }
    }

    public double FalseN
    {
      get
      {
        return falseN;
      }
      set
      {
        falseN = value;
      }
    }

    public double Lambda0
    {
      get
      {
        return lambda0;
      }
      set
      {
        lambda0 = value;
      }
    }

    public double Phi0
    {
      get
      {
        return phi0;
      }
      set
      {
        phi0 = value;
      }
    }

    public double Scale0
    {
      get
      {
        return scale0;
      }
      set
      {
        scale0 = value;
      }
    }

    public double Phi
    {
      get
      {
        return phi;
      }
      set
      {
        phi = value;
      }
    }

    public LambertConformalConicProjection(string name)
    {
      Name = name;
      TypeName = "LambertConformalConic";
    }

    /// <summary>
    /// Reads six attributes the same way as the transverse Mercator Load: scale0 defaults to 1.0,
    /// and every other value, phi included, defaults to 0.0. A missing attribute therefore cannot
    /// be told apart from an explicit 0.
    /// </summary>
    override public bool Load(XmlNode node)
    {
      if (node.Name != "LambertConformalConicProjection")
        return false;
      FalseE = ConvertType.ToDouble(node.Attributes.GetNamedItem("falseE"), 0.0);
      FalseN = ConvertType.ToDouble(node.Attributes.GetNamedItem("falseN"), 0.0);
      Lambda0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("lambda0"), 0.0);
      Phi0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("phi0"), 0.0);
      Scale0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("scale0"), 1.0);
      Phi = ConvertType.ToDouble(node.Attributes.GetNamedItem("phi"), 0.0);
      return true;
    }
  }
  /// <summary>
  /// Keeps only false easting, false northing and lambda0, with no scale or latitude parameters to
  /// load.
  /// </summary>
  public class MercatorProjection : ProjectionBase
  {
    double falseE;
    double falseN;
    double lambda0;

    public double FalseE
    {
      get
      {
        return falseE;
      }
      set
      {
        falseE = value;
      }
    }

    public double FalseN
    {
      get
      {
        return falseN;
      }
      set
      {
        falseN = value;
      }
    }

    public double Lambda0
    {
      get
      {
        return lambda0;
      }
      set
      {
        lambda0 = value;
      }
    }

    public MercatorProjection(string name)
    {
      Name = name;
      TypeName = "Mercator";
    }

    /// <summary>
    /// Accepts only an element named MercatorProjection, so a TransverseMercatorProjection element
    /// returns false and all three values stay unchanged.
    /// </summary>
    override public bool Load(XmlNode node)
    {
      if (node.Name != "MercatorProjection")
        return false;
      FalseE = ConvertType.ToDouble(node.Attributes.GetNamedItem("falseE"), 0.0);
      FalseN = ConvertType.ToDouble(node.Attributes.GetNamedItem("falseN"), 0.0);
      Lambda0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("lambda0"), 0.0);
      return true;
    }
  }
}
