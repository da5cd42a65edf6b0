using System;
using System.Collections.Generic;
using System.Drawing;
using solvarix.core.formats.alrinor;

namespace penmapcore.net
{
    /// <summary>
    /// The current position of the surveyor (intaface.Location) and its geographic form:
    /// Coordinates hold x, y, z (grid, or latitude and longitude in radians and height).
    /// </summary>
    public class Location
    {
        public LocationQuality Quality = LocationQuality.Invalid;
        public coord Coordinates = coord.Invalid;
        Location geographic;

        public Location Geographic
        {
            get
            {
                if (geographic == null) geographic = new Location();
                return geographic;
            }
        }

        public bool HasAnyValidPosition()
        {
            return Quality != LocationQuality.Invalid && Coordinates.IsValid();
        }
    }

    /// <summary>
    /// The survey's coordinate system (intaface.CoordinateSystem): the grid that GNSS positions
    /// (WGS84, degrees) are given in. System is the one chosen from a coordinate system file
    /// (HeXML: ellipsoid, datum transformation from WGS84 as a Helmert 3D of shifts in m,
    /// rotations in radians and a scale factor, transverse Mercator or UTM projection, angles of
    /// the projection in degrees); while none is chosen, UTM on WGS84 in the zone of the first
    /// position (32 north, where the background map control starts, before any). Heights pass
    /// unchanged. DeriveWGS84FromCoord gives radians; CoordFromWGS84 takes the receiver's degrees.
    /// </summary>
    public class CoordinateSystem
    {
        public CoordinateSystemHexagon System;
        public string FileName = "";
        int zone;
        bool south;

        /// <summary>
        /// The system chosen last (config "coordsystem"), else the default.
        /// </summary>
        public CoordinateSystem()
        {
            string f = "";
            if (config.FindEntry("coordsystem", ref f) && global::System.IO.File.Exists(f)) Load(f);
        }

        /// <summary>
        /// Takes the system of a HeXML file; false (the system unchanged) when the file holds
        /// none that this core projects (transverse Mercator or UTM).
        /// </summary>
        public bool Load(string filename)
        {
            HeXML h = new HeXML();
            if (!h.LoadFromFile(filename) || h.Hexagon == null || h.Hexagon.CoordinateSystem == null) return false;
            CoordinateSystemHexagon cs = h.Hexagon.CoordinateSystem;
            if (!(cs.Projection is TransverseMercatorProjection) && !(cs.Projection is UTMProjection)) return false;
            System = cs;
            FileName = filename;
            return true;
        }

        public coord CoordFromWGS84(earthcoord e)
        {
            if (System == null && zone == 0)
            {
                zone = (int)Math.Floor((e.lon + 180.0) / 6.0) + 1;
                south = e.lat < 0;
            }
            double a, f, lon0, lat0, k0, fe, fn;
            Params(out a, out f, out lon0, out lat0, out k0, out fe, out fn);
            double phi = e.lat * Math.PI / 180, lam = e.lon * Math.PI / 180;
            Datum(ref phi, ref lam, 1);
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            double sin = Math.Sin(phi), cos = Math.Cos(phi), tan = Math.Tan(phi);
            double N = a / Math.Sqrt(1 - e2 * sin * sin), T = tan * tan, C = ep2 * cos * cos, A = cos * (lam - lon0);
            double x = fe + k0 * N * (A + (1 - T + C) * Math.Pow(A, 3) / 6 + (5 - 18 * T + T * T + 72 * C - 58 * ep2) * Math.Pow(A, 5) / 120);
            double y = fn + k0 * (M(a, e2, phi) - M(a, e2, lat0) + N * tan * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * Math.Pow(A, 4) / 24
                + (61 - 58 * T + T * T + 600 * C - 330 * ep2) * Math.Pow(A, 6) / 720));
            return new coord(x, y, double.IsNaN(e.alt) ? 0 : e.alt);
        }

        public earthcoord DeriveWGS84FromCoord(coord c)
        {
            double a, f, lon0, lat0, k0, fe, fn;
            Params(out a, out f, out lon0, out lat0, out k0, out fe, out fn);
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2), r = Math.Sqrt(1 - e2), e1 = (1 - r) / (1 + r);
            double mu = (M(a, e2, lat0) + (c.y - fn) / k0) / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double p1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + 151 * Math.Pow(e1, 3) / 96 * Math.Sin(6 * mu) + 1097 * Math.Pow(e1, 4) / 512 * Math.Sin(8 * mu);
            double sin = Math.Sin(p1), cos = Math.Cos(p1), tan = Math.Tan(p1);
            double C = ep2 * cos * cos, T = tan * tan, N = a / Math.Sqrt(1 - e2 * sin * sin);
            double R = a * (1 - e2) / Math.Pow(1 - e2 * sin * sin, 1.5), D = (c.x - fe) / (N * k0);
            double phi = p1 - N * tan / R * (D * D / 2 - (5 + 3 * T + 10 * C - 4 * C * C - 9 * ep2) * Math.Pow(D, 4) / 24
                + (61 + 90 * T + 298 * C + 45 * T * T - 252 * ep2 - 3 * C * C) * Math.Pow(D, 6) / 720);
            double lam = lon0 + (D - (1 + 2 * T + C) * Math.Pow(D, 3) / 6 + (5 - 2 * C + 28 * T - 3 * C * C + 8 * ep2 + 24 * T * T) * Math.Pow(D, 5) / 120) / cos;
            Datum(ref phi, ref lam, -1);
            return new earthcoord(phi, lam, c.z);
        }

        /// <summary>
        /// WGS84 latitude and longitude in radians (as DeriveWGS84FromCoord gives them) as a grid
        /// coordinate of this system.
        /// </summary>
        public coord DeriveCoordFromWGS84(earthcoord e)
        {
            return CoordFromWGS84(new earthcoord(e.lat * 180 / Math.PI, e.lon * 180 / Math.PI, e.alt));
        }

        /// <summary>
        /// The UTM zone used while no system is chosen (the receiver's zone).
        /// </summary>
        public void SetUTMZone(int zone, bool south)
        {
            this.zone = zone;
            this.south = south;
        }

        // meridian arc from the equator to latitude phi
        static double M(double a, double e2, double phi)
        {
            return a * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256) * phi
                - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(2 * phi)
                + (15 * e2 * e2 / 256 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(4 * phi) - 35 * e2 * e2 * e2 / 3072 * Math.Sin(6 * phi));
        }

        void Params(out double a, out double f, out double lon0, out double lat0, out double k0, out double fe, out double fn)
        {
            Ellipsoid el = System == null ? null : System.Ellipsoid;
            a = el == null ? 6378137.0 : el.SemiMajorAxis;
            f = el == null ? 1 / 298.257223563 : 1 / el.ReciprocFlattening;
            TransverseMercatorProjection tm = System == null ? null : System.Projection as TransverseMercatorProjection;
            UTMProjection utm = System == null ? null : System.Projection as UTMProjection;
            int z = utm != null ? utm.ZoneNumber : zone == 0 ? 32 : zone;
            lon0 = (tm != null ? tm.Lambda0 : z * 6 - 183) * Math.PI / 180;
            lat0 = tm != null ? tm.Phi0 * Math.PI / 180 : 0;
            k0 = tm != null ? tm.Scale0 : 0.9996;
            fe = tm != null ? tm.FalseE : 500000.0;
            fn = tm != null ? tm.FalseN : (utm != null ? utm.Hemisphere == HemisphereType.south : south) ? 10000000.0 : 0;
        }

        // The datum transformation: dir 1 from WGS84 to the system's ellipsoid, -1 back.
        void Datum(ref double phi, ref double lam, int dir)
        {
            Helmert3DTransformation h = System == null || System.DatumTransformation == null ? null : System.DatumTransformation.Helmert3DTransformation;
            if (h == null) return;
            Ellipsoid el = System.Ellipsoid;
            double wa = 6378137.0, wf = 1 / 298.257223563, la = el == null ? wa : el.SemiMajorAxis, lf = el == null ? wf : 1 / el.ReciprocFlattening;
            double[] p = ToXYZ(phi, lam, dir > 0 ? wa : la, dir > 0 ? wf : lf);
            double[] o = { h.RotationOriginalX, h.RotationOriginalY, h.RotationOriginalZ };
            double x = p[0] - o[0], y = p[1] - o[1], z = p[2] - o[2], rx = dir * h.RotationX, ry = dir * h.RotationY, rz = dir * h.RotationZ;
            double s = dir > 0 ? h.Scale : 1 / h.Scale;
            double X = o[0] + dir * h.ShiftdX + s * (x - rz * y + ry * z), Y = o[1] + dir * h.ShiftdY + s * (rz * x + y - rx * z), Z = o[2] + dir * h.ShiftdZ + s * (-ry * x + rx * y + z);
            double a = dir > 0 ? la : wa, e2 = (dir > 0 ? lf : wf) * (2 - (dir > 0 ? lf : wf)), pr = Math.Sqrt(X * X + Y * Y);
            lam = Math.Atan2(Y, X);
            phi = Math.Atan2(Z, pr * (1 - e2));
            for (int i = 0; i < 6; i++)
            {
                double N = a / Math.Sqrt(1 - e2 * Math.Sin(phi) * Math.Sin(phi));
                phi = Math.Atan2(Z + e2 * N * Math.Sin(phi), pr);
            }
        }

        static double[] ToXYZ(double phi, double lam, double a, double f)
        {
            double e2 = f * (2 - f), N = a / Math.Sqrt(1 - e2 * Math.Sin(phi) * Math.Sin(phi));
            return new double[] { N * Math.Cos(phi) * Math.Cos(lam), N * Math.Cos(phi) * Math.Sin(lam), N * (1 - e2) * Math.Sin(phi) };
        }
    }

    /// <summary>
    /// The transformation a GNSS correction stream sends (RTCM).
    /// </summary>
    public class RTCMOnlineTransformation
    {
        public bool Initialised;
        public bool UseRTCMOnlineTrafo;
    }

    /// <summary>
    /// The temporary cursor drawn over the canvas to show a position (a point zoomed to, the
    /// GIS feature's node): crossmode a cross over the whole canvas, capturepointtemp a ringed
    /// cross at the point.
    /// </summary>
    public class tempcursor
    {
        public cursormode Mode;

        /// <summary>
        /// Shows the cursor at canvas pixel x, y on the panel graphics g; img is the canvas
        /// buffer under it (left as it is, so the next redraw removes the cursor).
        /// </summary>
        public void firstposition(Graphics g, Bitmap img, int x, int y)
        {
            using (Pen pen = new Pen(Color.Magenta, 1))
            {
                if (Mode == cursormode.crossmode)
                {
                    int w = img == null ? 2000 : img.Width, h = img == null ? 2000 : img.Height;
                    g.DrawLine(pen, 0, y, w, y);
                    g.DrawLine(pen, x, 0, x, h);
                }
                else
                {
                    g.DrawEllipse(pen, x - 8, y - 8, 16, 16);
                    g.DrawLine(pen, x - 12, y, x + 12, y);
                    g.DrawLine(pen, x, y - 12, x, y + 12);
                }
            }
        }
    }

    /// <summary>
    /// Initialises an RTX correction from a known GNSS node.
    /// </summary>
    public class RTXManager
    {
        intaface iface;
        int available;

        public RTXManager(intaface iface)
        {
            this.iface = iface;
        }

        /// <summary>
        /// Counts the survey's GNSS points (those RTX can start from) and redraws the map.
        /// </summary>
        public void DrawAvailableGNSSNodes()
        {
            available = 0;
            foreach (int ni in iface.st.PointNodes())
            {
                if (iface.st.NodeInfo(ni).method == "GNSS") available++;
            }
            iface.RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// Opens the point manager on the GNSS points (filter 3); the point picked starts RTX
        /// (PointManTools.DoRTXInit). With no GNSS point the user is told.
        /// </summary>
        public void GetCoordinateForInit()
        {
            if (available == 0)
            {
                iface.messx_Simple(GalsaNor.AATools.GetTrText("_rtx_nopoints", "No GNSS point to start RTX from"), "RTX");
                return;
            }
            iface.SendGeneralSignalPlus(this, GeneralSignalPlus.PointManager_PreRunFocusOn, 3);
        }
    }

    /// <summary>
    /// A client of the total station's measurements.
    /// </summary>
    public class tbox_totstn
    {
    }
}
