using System;
using System.Collections.Generic;

namespace penmapcore.net
{
  /// <summary>
  /// The set-up computations of a total station: bearings, the orientation from a backsight,
  /// resection from two or more known points, the polar reduction of a measurement to a
  /// coordinate and the hidden point of a two-prism pole. Angles are radians; Hz is the
  /// horizontal circle reading (clockwise), V the zenith angle, SD the slope distance.
  /// </summary>
  public static class tsgeometry
  {
    const double TWOPI = 2.0 * Math.PI;

    /// <summary>
    /// An angle brought into 0 .. 2 pi.
    /// </summary>
    public static double Normalise(double a)
    {
      a = a % TWOPI;
      if (a < 0) a += TWOPI;
      return a;
    }

    /// <summary>
    /// The grid bearing from one point to another (clockwise from grid north).
    /// </summary>
    public static double Bearing(coord from, coord to)
    {
      return Normalise(Math.Atan2(to.x - from.x, to.y - from.y));
    }

    public static double HorizontalDistance(totstnnode m)
    {
      return m.sd * Math.Sin(m.v);
    }

    public static double HeightDifference(totstnnode m)
    {
      return m.sd * Math.Cos(m.v);
    }

    /// <summary>
    /// The orientation of the horizontal circle on a known station: the bearing to the backsight
    /// less the circle reading taken on it. Bearing = Hz + orientation.
    /// </summary>
    public static double Orientation(coord station, coord backsight, double hzbacksight)
    {
      return Normalise(Bearing(station, backsight) - hzbacksight);
    }

    /// <summary>
    /// A measurement reduced to a coordinate from its set-up: the station, the instrument height
    /// above it, the orientation, and the prism height above the measured point.
    /// </summary>
    public static coord PolarReduce(coord station, double instht, double orientation, totstnnode m, double prismht)
    {
      double hd = HorizontalDistance(m);
      double b = orientation + m.hz;
      return new coord(station.x + hd * Math.Sin(b),
                       station.y + hd * Math.Cos(b),
                       station.z + instht + HeightDifference(m) - prismht);
    }

    /// <summary>
    /// The station and orientation from measurements (Hz, V, SD) on two or more known points,
    /// by a least-squares fit of the measured plan (rotation and shift, scale kept at one);
    /// the level from the mean of the measured height differences. The set-up's scale (the
    /// fitted scale, for a check) and the plan residual (root mean square, survey units) are
    /// filled in too. False when fewer than two points or they lie together.
    /// </summary>
    public static bool Resection(List<coord> known, List<totstnnode> obs, double instht, double prismht, resnode result)
    {
      int n = Math.Min(known.Count, obs.Count);
      if (n < 2) return false;
      double[] lx = new double[n];
      double[] ly = new double[n];
      double mlx = 0, mly = 0, mE = 0, mN = 0;
      for (int i = 0; i < n; i++)
      {
        double hd = HorizontalDistance(obs[i]);
        lx[i] = hd * Math.Sin(obs[i].hz);
        ly[i] = hd * Math.Cos(obs[i].hz);
        mlx += lx[i] / n;
        mly += ly[i] / n;
        mE += known[i].x / n;
        mN += known[i].y / n;
      }
      double s = 0, sa = 0, sb = 0;
      for (int i = 0; i < n; i++)
      {
        double x = lx[i] - mlx, y = ly[i] - mly, e = known[i].x - mE, nn = known[i].y - mN;
        s += x * x + y * y;
        sa += x * e + y * nn;
        sb += y * e - x * nn;
      }
      if (s < 1e-12) return false;
      double a = sa / s, b = sb / s;
      double w = Math.Atan2(b, a);
      double cw = Math.Cos(w), sw = Math.Sin(w);
      result.station = new coord(mE - (cw * mlx + sw * mly), mN - (cw * mly - sw * mlx), 0);
      result.orientation = Normalise(w);
      result.scale = Math.Sqrt(a * a + b * b);
      double z = 0, r2 = 0;
      for (int i = 0; i < n; i++)
      {
        z += (known[i].z + prismht - HeightDifference(obs[i]) - instht) / n;
        double de = result.station.x + cw * lx[i] + sw * ly[i] - known[i].x;
        double dn = result.station.y + cw * ly[i] - sw * lx[i] - known[i].y;
        r2 += (de * de + dn * dn) / n;
      }
      result.station.z = z;
      result.residual = Math.Sqrt(r2);
      result.instht = instht;
      return true;
    }

    /// <summary>
    /// The hidden point under a pole with two prisms: the point on the line from the upper prism
    /// through the lower one, at the given distance beyond the lower prism.
    /// </summary>
    public static coord HiddenPoint(coord upper, coord lower, double distancebeyondlower)
    {
      double dx = lower.x - upper.x, dy = lower.y - upper.y, dz = lower.z - upper.z;
      double l = Math.Sqrt(dx * dx + dy * dy + dz * dz);
      if (l < 1e-9) return coord.Invalid;
      double f = distancebeyondlower / l;
      return new coord(lower.x + dx * f, lower.y + dy * f, lower.z + dz * f);
    }

    /// <summary>
    /// The point a rangefinder held at the pole height over from aims at: its magnetic azimuth
    /// turned to grid by the grid-magnetic angle (degrees, declination less convergence).
    /// </summary>
    public static coord RangefinderReduce(coord from, rangefinderreading r, double gma, double poleht)
    {
      double b = (r.azimuth + gma) * Math.PI / 180.0;
      return new coord(from.x + r.hd * Math.Sin(b), from.y + r.hd * Math.Cos(b),
                       from.z + poleht + r.sd * Math.Sin(r.inclination * Math.PI / 180.0));
    }
  }
}
