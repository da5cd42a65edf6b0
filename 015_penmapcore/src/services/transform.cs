using System;
using System.Drawing;

namespace penmapcore.net
{
  /// <summary>
  /// The map view's transform between survey coordinates (x east, y north, metres) and canvas
  /// pixels (x right, y down): origin is the survey point at the canvas's top left, and
  /// scale.scalefactor the pixels per metre.
  /// </summary>
  public class transform
  {
    public class scaling
    {
      public double scalefactor = 1.0;
    }

    public scaling scale = new scaling();
    public double originx;
    public double originy;

    public Point UserToPixelXY(double x, double y)
    {
      return new Point((int)Math.Round((x - originx) * scale.scalefactor), (int)Math.Round((originy - y) * scale.scalefactor));
    }

    /// <summary>
    /// A length on the screen (pixels) in survey units.
    /// </summary>
    public double ScaleToUser(double pixels)
    {
      return pixels / scale.scalefactor;
    }

    public double getpixelsperinch(Graphics g)
    {
      return g.DpiX;
    }
  }

  /// <summary>
  /// A map projection of the survey, named by its type.
  /// </summary>
  public class projection
  {
    public projectiontype ID;
    public string Name = "";
  }
}
