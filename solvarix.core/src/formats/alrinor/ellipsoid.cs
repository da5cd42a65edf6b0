/*
 * Reads an Ellipsoid element's name, semi-major axis and reciprocal flattening, filling in WGS
 * 1984 figures for any value that is missing.
 */
using System.Xml;

namespace solvarix.core.formats.alrinor
{
  public class Ellipsoid
  {
    string name = "";
    double semiMajorAxis;
    double reciprocFlattening;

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
    public double SemiMajorAxis
    {
      get
      {
        return semiMajorAxis;
      }
      set
      {
        semiMajorAxis = value;
      }
    }
    public double ReciprocFlattening
    {
      get
      {
        return reciprocFlattening;
      }
      set
      {
        reciprocFlattening = value;
      }
    }

    public bool Load(XmlNode node)
    {
      if (node.Name != "Ellipsoid")
        return false;
      Name = ConvertType.SaveValue(node.Attributes.GetNamedItem("name"));
      // An absent or empty name attribute becomes "WGS 1984". The numbers below default
      // independently, so a named element without them still gets 6378137 and 298.257224.
      if (Name == "")
        Name = "WGS 1984";
      {
        // These attribute names start with a capital letter, unlike name. A value that is missing,
        // or that fails to parse after commas become dots, yields the default.
        SemiMajorAxis = ConvertType.ToDouble(node.Attributes.GetNamedItem("SemiMajorAxis"), 6378137);
        ReciprocFlattening = ConvertType.ToDouble(node.Attributes.GetNamedItem("ReciprocFlattening"), 298.257224); ;
      }
      return true;
    }

    public bool Save(XmlDocument xmldoc, XmlNode xmlroot)
    {
      return false;
    }



  }
}
