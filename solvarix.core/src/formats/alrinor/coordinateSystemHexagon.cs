/*
 * Reads a CoordinateSystem XML element into one settings object. Three attributes give the name,
 * the coordinate-system type and the residual-distribution kind, and the two kinds are mapped from
 * fixed strings to enum values. Each recognised child element creates a fresh part object and
 * passes its subtree to that part's own Load. The Projection child is routed by the name of its
 * first child to one of four projection classes. The parts are kept in plain fields behind get/set
 * properties, so callers can also build or replace them directly.
 */
using System.Xml;

namespace solvarix.core.formats.alrinor
{
  /// <summary>
  /// Coordinate-system definition read from a CoordinateSystem element, with optional ellipsoid,
  /// datum, projection and projected-transformation parts.
  /// </summary>
  public class CoordinateSystemHexagon
  {
    string name = "";
    /// <summary>
    /// Wgs84 is what a new, unloaded instance reports; Load always overwrites it through one of the
    /// switch branches.
    /// </summary>
    CoordinateSystemType coordinateSystemType = CoordinateSystemType.Wgs84;
    ResidualDistrKindType residualDistributionKind;
    /// <summary>
    /// The parts start as null and stay null unless Load finds the matching child or a caller sets
    /// them, so code that reads them must handle null.
    /// </summary>
    Ellipsoid ellipsoid = null;
    DatumTransformation datumTransformation = null;

    ProjectionBase projection = null;

    ProjectedTransformation projectedTransformation = null;
    GeoidModel geoidModel = null;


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
    public CoordinateSystemType CoordinateSystemType
    {
      get
      {
        return coordinateSystemType;
      }
      set
      {
        coordinateSystemType = value;
      }
    }
    public ResidualDistrKindType ResidualDistributionKind
    {
      get
      {
        return residualDistributionKind;
      }
      set
      {
        residualDistributionKind = value;
      }
    }
    public Ellipsoid Ellipsoid
    {
      get
      {
        return ellipsoid;
      }
      set
      {
        ellipsoid = value;
      }
    }
    public DatumTransformation DatumTransformation
    {
      get
      {
        return datumTransformation;
      }
      set
      {
        datumTransformation = value;
      }
    }
    public ProjectionBase Projection
    {
      get
      {
        return projection;
      }
      set
      {
        projection = value;
      }
    }
    public ProjectedTransformation ProjectedTransformation
    {
      get
      {
        return projectedTransformation;
      }
      set
      {
        projectedTransformation = value;
      }
    }
    public GeoidModel GeoidModel
    {
      get
      {
        return geoidModel;
      }
      set
      {
        geoidModel = value;
      }
    }

    /// <summary>
    /// Returns false only when the element name does not match; a child that fails to load still
    /// leaves true.
    /// </summary>
    public bool Load(XmlNode node)
    {
      if (node.Name != "CoordinateSystem")
        return false;
      // Name is set before the child loop, but the projection constructors below read the
      // attribute again instead of using this property.
      Name = ConvertType.SaveValue(node.Attributes.GetNamedItem("name"));
      string strCoordinateSystemType = ConvertType.SaveValue(node.Attributes.GetNamedItem("type"));
      // Matching is exact and case-sensitive, so a value such as "WGS84" or "2Step" goes to the
      // default branch.
      switch (strCoordinateSystemType)
      {
        case "wgs84":
          CoordinateSystemType = CoordinateSystemType.Wgs84;
          break;
        case "1step":
          CoordinateSystemType = CoordinateSystemType.OneStep;
          break;
        case "2step":
          CoordinateSystemType = CoordinateSystemType.TwoStep;
          break;
        default:
          // Any unknown or missing type, including an empty one, becomes Classic, not the Wgs84
          // field default.
          CoordinateSystemType = CoordinateSystemType.Classic;
          break;
      }
      string strResidualDistributionKind = ConvertType.SaveValue(node.Attributes.GetNamedItem("residualDistributionKind"));
      // The stored strings contain spaces and symbols, for example "distribution with
      // 1/distance^2", and each must appear in exactly this form.
      switch(strResidualDistributionKind)
      {
        case "multi quadratic distribution":
          ResidualDistributionKind = ResidualDistrKindType.MultiQuadratic;
          break;
        case "distribution with 1/distance":
          ResidualDistributionKind = ResidualDistrKindType.OnePerDistance;
          break;
        case "distribution with 1/distance^2":
          ResidualDistributionKind = ResidualDistrKindType.OnePerDistance2;
          break;
        case "distribution with 1/distance^(3/2)":
          ResidualDistributionKind = ResidualDistrKindType.OnePerDistance32;
          break;
        default:
          // Text must match exactly; anything else means no residual distribution.
          ResidualDistributionKind = ResidualDistrKindType.NoDistribution;
          break;
      }
      int i;
      // ChildNodes also holds text, comment and whitespace nodes. Their names match none of the
      // branches, so they are skipped. A part whose element is missing keeps the value it had
      // before this call, so reloading an existing instance can mix old and new parts.
      for (i = 0; i < node.ChildNodes.Count; i++)
      {
        XmlNode node2 = node.ChildNodes[i];
        // If the same child element appears more than once, the last one wins.
        if (node2.Name == "Ellipsoid")
        {
          // A new object is made each time, so a repeated element replaces the earlier part
          // instead of merging into it.
          Ellipsoid = new Ellipsoid();
          Ellipsoid.Load(node2);
        }
        else if (node2.Name == "DatumTransformation")
        {
          DatumTransformation = new DatumTransformation();
          DatumTransformation.Load(node2);
        }
        else if (node2.Name == "Projection")
        {
          // The name is read from the CoordinateSystem element; it may be empty.
          string name = ConvertType.SaveValue(node.Attributes.GetNamedItem("name"));
          {
            // If Projection has no children, the type stays empty and reaches the default branch.
            // A leading whitespace text node gives the name "#text" and has the same effect.
            string strProjectionType = "";
            // Only the first child of Projection decides the projection type.
            if(node2.FirstChild!= null)
              strProjectionType = node2.FirstChild.Name;
            // The local name declared above hides the name field, so handing it to a projection
            // does not change this object's Name.
            switch(strProjectionType)
            {
              case "TransverseMercatorProjection":
                Projection = new TransverseMercatorProjection(name);
                // Each projection loads from the inner element, for example the UTMProjection
                // node, and not from the Projection wrapper.
                Projection.Load(node2.FirstChild);
                break;
              case "UTMProjection":
                Projection = new UTMProjection(name);
                Projection.Load(node2.FirstChild);
                break;
              case "LambertConformalConicProjection":
                Projection = new LambertConformalConicProjection(name);
                Projection.Load(node2.FirstChild);
                break;
              case "MercatorProjection":
                Projection = new MercatorProjection(name);
                Projection.Load(node2.FirstChild);
                break;
              default:
                // An unknown projection type clears any projection set before.
                Projection = null;
                break;
            }
          }
        }
        else if (node2.Name == "ProjectedTransformation")
        {
          ProjectedTransformation = new ProjectedTransformation();
          ProjectedTransformation.Load(node2);
        }
      }
      return true;
    }

    public bool Save(XmlDocument xmldoc, XmlNode xmlroot)
    {
      return false;
    }



  }
}
