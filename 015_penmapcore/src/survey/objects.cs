using System;
using System.Collections.Generic;
using System.Drawing;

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
    /// The survey's coordinate system (intaface.CoordinateSystem): a UTM grid on WGS84, in
    /// solvarix.core's UTM parameters. Its zone is the one the GNSS receiver grids its positions
    /// in (GPS_NMEA.ToGrid); before any position came in, zone 32 north, where the background
    /// map control starts.
    /// </summary>
    public class CoordinateSystem
    {
        const double a = 6378137.0, f = 1 / 298.257223563, k0 = 0.9996;

        public solvarix.core.formats.alrinor.UTMProjection Projection = new solvarix.core.formats.alrinor.UTMProjection("UTM");

        public CoordinateSystem()
        {
            SetUTMZone(32, false);
        }

        public void SetUTMZone(int zone, bool south)
        {
            Projection.ZoneNumber = zone;
            Projection.Hemisphere = south ? solvarix.core.formats.alrinor.HemisphereType.south : solvarix.core.formats.alrinor.HemisphereType.north;
            Projection.Lambda0 = (zone - 1) * 6 - 180 + 3;
            Projection.Scale0 = k0;
        }

        double FalseNorthing
        {
            get { return Projection.Hemisphere == solvarix.core.formats.alrinor.HemisphereType.south ? 10000000.0 : 0.0; }
        }

        /// <summary>
        /// A grid coordinate as WGS84 latitude and longitude (radians), height kept.
        /// </summary>
        public earthcoord DeriveWGS84FromCoord(coord c)
        {
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            double M = (c.y - FalseNorthing) / k0;
            double mu = M / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double phi1 = mu + (3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + (151 * e1 * e1 * e1 / 96) * Math.Sin(6 * mu) + (1097 * Math.Pow(e1, 4) / 512) * Math.Sin(8 * mu);
            double sin = Math.Sin(phi1), cos = Math.Cos(phi1), tan = Math.Tan(phi1);
            double N1 = a / Math.Sqrt(1 - e2 * sin * sin), R1 = a * (1 - e2) / Math.Pow(1 - e2 * sin * sin, 1.5);
            double T1 = tan * tan, C1 = ep2 * cos * cos, D = (c.x - 500000.0) / (N1 * k0);
            double lat = phi1 - (N1 * tan / R1) * (D * D / 2 - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * ep2) * Math.Pow(D, 4) / 24
                + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * ep2 - 3 * C1 * C1) * Math.Pow(D, 6) / 720);
            double lon = (D - (1 + 2 * T1 + C1) * D * D * D / 6 + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * ep2 + 24 * T1 * T1) * Math.Pow(D, 5) / 120) / cos;
            return new earthcoord(lat, primitives.DegreesToRadians(Projection.Lambda0) + lon, double.IsNaN(c.z) ? 0 : c.z);
        }

        /// <summary>
        /// WGS84 latitude and longitude (radians) as a grid coordinate of this system.
        /// </summary>
        public coord DeriveCoordFromWGS84(earthcoord e)
        {
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            double phi = e.lat, dl = e.lon - primitives.DegreesToRadians(Projection.Lambda0);
            double sin = Math.Sin(phi), cos = Math.Cos(phi), tan = Math.Tan(phi);
            double N = a / Math.Sqrt(1 - e2 * sin * sin);
            double T = tan * tan, C = ep2 * cos * cos, A = cos * dl;
            double M = a * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256) * phi
                - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(2 * phi)
                + (15 * e2 * e2 / 256 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(4 * phi)
                - (35 * e2 * e2 * e2 / 3072) * Math.Sin(6 * phi));
            double x = k0 * N * (A + (1 - T + C) * A * A * A / 6 + (5 - 18 * T + T * T + 72 * C - 58 * ep2) * Math.Pow(A, 5) / 120) + 500000.0;
            double y = k0 * (M + N * tan * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * Math.Pow(A, 4) / 24
                + (61 - 58 * T + T * T + 600 * C - 330 * ep2) * Math.Pow(A, 6) / 720)) + FalseNorthing;
            return new coord(x, y, e.alt);
        }
    }

    /// <summary>
    /// The transformation a GNSS correction stream sends (RTCM); area #17.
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
    /// Initialises an RTX correction from a known GNSS node (area #17).
    /// </summary>
    public class RTXManager
    {
        intaface iface;

        public RTXManager(intaface iface)
        {
            this.iface = iface;
        }

        public void DrawAvailableGNSSNodes()
        {
            throw new NotImplementedException();
        }

        public void GetCoordinateForInit()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A client of the total station's measurements (area #18).
    /// </summary>
    public class tbox_totstn
    {
    }
}
