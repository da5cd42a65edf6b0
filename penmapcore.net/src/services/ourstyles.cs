using System;
using System.Drawing;

namespace penmapcore.net
{
  /// <summary>
  /// The colour style of the program's bars: 0 light, 1 dark, 2 blue (the main window sets 2).
  /// </summary>
  public static class ourstyles
  {
    public static int stylemode = 0;

    /// <summary>
    /// Background colour of the button bars in the present style.
    /// </summary>
    public static Color BarRGB
    {
      get
      {
        switch (stylemode)
        {
          case 1: return Color.FromArgb(64, 64, 64);
          case 2: return Color.FromArgb(0, 84, 147);
          default: return Color.FromArgb(224, 224, 224);
        }
      }
    }
  }
}
