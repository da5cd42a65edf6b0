/*
 * Reads a DatumTransformation element's name and, when its first child is a
 * Helmert3DTransformation element, builds and loads that child, returning the child's result.
 */
using System.Xml;

namespace solvarix.core.formats.alrinor
{
  public class DatumTransformation
  {

    string name = "";
    Helmert3DTransformation helmert3DTransformation = null;

    #region properies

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

    public Helmert3DTransformation Helmert3DTransformation
    {
      get
      {
        return helmert3DTransformation;
      }
      set
      {
        helmert3DTransformation = value;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Only the first child is examined, so a Helmert3DTransformation in a later position is
    /// ignored. A first child of another name returns true and leaves any earlier
    /// Helmert3DTransformation in place.
    /// </summary>
    public bool Load(XmlNode node)
    {
      if (node.FirstChild == null)
        return false;
      if (node.Name != "DatumTransformation")
        return false;

      Name = ConvertType.SaveValue(node.Attributes.GetNamedItem("name"));

      XmlNode node2 = node.FirstChild;
      if (node2.Name == "Helmert3DTransformation")
      {
        Helmert3DTransformation = new Helmert3DTransformation();
        return Helmert3DTransformation.Load(node2);
      }
      return true;
    }

    public bool Save(XmlDocument xmldoc, XmlNode xmlroot)
    {
      return false;
    }
    #endregion


  }
}
