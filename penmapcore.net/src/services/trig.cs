using System;
using System.Collections.Generic;

namespace penmapcore.net
{
  /// <summary>
  /// Plane geometry of survey coordinates.
  /// </summary>
  public static class trig
  {
    /// <summary>
    /// Perimeter (closed), area and centroid of a polygon. The area is valid from three points
    /// and a non-zero area on; otherwise the centroid is the mean of the points.
    /// </summary>
    public static LineAreaInfo REAGetPolygonData(List<coord> poly)
    {
      LineAreaInfo la = new LineAreaInfo();
      int n = (poly == null) ? 0 : poly.Count;
      if (n == 0) return la;
      double twicearea = 0, cx = 0, cy = 0, mx = 0, my = 0;
      for (int i = 0; i < n; i++)
      {
        coord a = poly[i];
        coord b = poly[(i + 1) % n];
        if (n > 1) la.Perimeter += Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
        double cross = a.x * b.y - b.x * a.y;
        twicearea += cross;
        cx += (a.x + b.x) * cross;
        cy += (a.y + b.y) * cross;
        mx += a.x;
        my += a.y;
      }
      la.Area = Math.Abs(twicearea / 2.0);
      la.AreaValid = n >= 3 && twicearea != 0;
      la.Centroid = new coord();
      if (la.AreaValid)
      {
        la.Centroid.x = cx / (3.0 * twicearea);
        la.Centroid.y = cy / (3.0 * twicearea);
      }
      else
      {
        la.Centroid.x = mx / n;
        la.Centroid.y = my / n;
      }
      return la;
    }
  }

  /// <summary>
  /// Number conversion of text typed in the field: '.' or ',' as decimal point.
  /// </summary>
  public static class convert
  {
    /// <summary>
    /// Throws a FormatException when the text is not a number.
    /// </summary>
    public static double ToDouble(string text)
    {
      return primitives.DoubleParse(text);
    }
  }
}
