/*
 * Gathers a Hybrid3DTransformation element's children into an optional Helmert2DTransformation, an
 * optional Approx1DTransformation and a list of CommonPointPair entries. Each child is parsed by
 * its own type's Load. Child order does not matter, and children with any other name are skipped.
 */
using System.Collections.Generic;
using System.Xml;

namespace solvarix.core.formats.alrinor
{
  public class Hybrid3DTransformation
  {
    Helmert2DTransformation helmert2DTransformation = null;
    Approx1DTransformation approx1DTransformation = null;
    /// <summary>
    /// Load empties this list before reading, so pairs from an earlier Load do not pile up.
    /// </summary>
    List<CommonPointPair> commonPointPairs = new List<CommonPointPair>();

    #region properies
    public Helmert2DTransformation Helmert2DTransformation
    {
      get
      {
        return helmert2DTransformation;
      }
      set
      {
        helmert2DTransformation = value;
      }
    }

    public Approx1DTransformation Approx1DTransformation
    {
      get
      {
        return approx1DTransformation;
      }
      set
      {
        approx1DTransformation = value;
      }
    }
    public List<CommonPointPair> CommonPointPairs
    {
      get
      {
        return commonPointPairs;
      }
      set
      {
        commonPointPairs = value;
      }
    }

    #endregion

    #region Methods
    /// <summary>
    /// The two transformations are not reset first, so one loaded earlier survives a Load whose
    /// element lacks that child. If a child name repeats, the last one read wins.
    /// </summary>
    public bool Load(XmlNode node)
    {
      if (node.Name != "Hybrid3DTransformation")
        return false;
      commonPointPairs.Clear();

      int i;
      for (i = 0; i < node.ChildNodes.Count; i++)
      {
        XmlNode node2 = node.ChildNodes[i];
        if (node2.Name == "Helmert2DTransformation")
        {
          Helmert2DTransformation = new Helmert2DTransformation();
          // A Helmert2DTransformation that fails to load aborts the whole Load with false and
          // leaves the partly filled object as it is. A failing Approx1DTransformation is only set
          // back to null, and a failing CommonPointPair is left out of the list.
          if (Helmert2DTransformation.Load(node2) == false)
            return false;
        }
        else if (node2.Name == "Approx1DTransformation")
        {
          Approx1DTransformation = new Approx1DTransformation();
          if (Approx1DTransformation.Load(node2) == false)
            Approx1DTransformation = null;
        }
        else if (node2.Name == "CommonPointPair")
        {
          CommonPointPair commonPointPair = new CommonPointPair();
          if (commonPointPair.Load(node2))
          {
            CommonPointPairs.Add(commonPointPair);
          }
        }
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
