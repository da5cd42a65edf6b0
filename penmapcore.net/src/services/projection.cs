using System;
using System.Drawing;

namespace penmapcore.net
{
  /// <summary>
  /// A map projection of the survey, named by its type.
  /// </summary>
  public class projection
  {
    public projectiontype ID;
    public string Name = "";
  }
}
