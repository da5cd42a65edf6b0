/*
 * Reads a ProjectedTransformation element in the same way DatumTransformation reads its own: it
 * takes the name attribute and, when the first child is a Hybrid3DTransformation, loads it and
 * returns its result.
 */
using System.Xml;

namespace solvarix.core.formats.alrinor
{
  public class ProjectedTransformation
  {

    string name = "";

    Hybrid3DTransformation hybrid3DTransformation = null;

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

    public Hybrid3DTransformation Hybrid3DTransformation
    {
      get
      {
        return hybrid3DTransformation;
      }
      set
      {
        hybrid3DTransformation = value;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// A childless element returns false before its name is checked or read. A first child of
    /// another name returns true without creating or clearing Hybrid3DTransformation.
    /// </summary>
    public bool Load(XmlNode node)
    {
      if (node.FirstChild == null)
        return false;
      if (node.Name != "ProjectedTransformation")
        return false;

      Name = ConvertType.SaveValue(node.Attributes.GetNamedItem("name"));

      XmlNode node2 = node.FirstChild;
      if (node2.Name == "Hybrid3DTransformation")
      {
        Hybrid3DTransformation = new Hybrid3DTransformation();
        return Hybrid3DTransformation.Load(node2);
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
