/*
 * Keeps the user's prism list in an XML file that XmlSerializer reads and writes whole. The root
 * holds a selection file, which holds a list whose Items are the prism records, and this nesting
 * sets how the XML elements nest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace penmapcore.net
{
  /// <summary>
  /// The user's prisms (UserPrisms.xml in the settings folder): name, constant and the target
  /// height last used with each.
  /// </summary>
  public class PrismUserFile
  {
    public PrismSelectionFile PMPrismSelectionFile = new PrismSelectionFile();

    /// <summary>
    /// Any failure, such as a missing file or XML that does not match these classes, is logged and
    /// returns null, so callers must check the result.
    /// </summary>
    public static PrismUserFile LoadFromFile(string filename)
    {
      try
      {
        using (FileStream fs = File.OpenRead(filename))
        {
          return (PrismUserFile)new XmlSerializer(typeof(PrismUserFile)).Deserialize(fs);
        }
      }
      catch (Exception ex)
      {
        primitives.diagnostic("PrismUserFile.LoadFromFile " + filename + ": " + ex.Message);
        return null;
      }
    }

    public void SaveToFile(string filename)
    {
      using (FileStream fs = File.Create(filename))
      {
        new XmlSerializer(typeof(PrismUserFile)).Serialize(fs, this);
      }
    }
  }

  public class PrismSelectionFile
  {
    public PrismSelectionList PrismSelections = new PrismSelectionList();
  }

  public class PrismSelectionList
  {
    public List<PrismSelection> Items = new List<PrismSelection>();
  }

  public class PrismSelection
  {
    public string Name = "";
    public double Constant;
    public double TargetHeight;
  }
}
