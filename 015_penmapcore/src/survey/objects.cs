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
    /// The survey's coordinate system (intaface.CoordinateSystem); area #17.
    /// </summary>
    public class CoordinateSystem
    {
        /// <summary>
        /// The survey's grid: UTM on WGS84 (as the GNSS driver's GPS_NMEA.ToGrid makes it), zone
        /// ZoneNumber of the northern or (South) southern hemisphere, as solvarix.core's
        /// UTMProjection names them.
        /// </summary>
        public int ZoneNumber = 31;
        public bool South;

        /// <summary>
        /// The WGS84 position (radians, height kept) of a grid coordinate: the inverse of the
        /// transverse Mercator of the zone.
        /// </summary>
        public earthcoord DeriveWGS84FromCoord(coord c)
        {
            const double a = 6378137.0, f = 1 / 298.257223563, k0 = 0.9996;
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            double lon0 = ((ZoneNumber - 1) * 6 - 180 + 3) * Math.PI / 180;
            double x = c.x - 500000.0, y = South ? c.y - 10000000.0 : c.y;
            double mu = y / k0 / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            double phi1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu)
                + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + (151 * Math.Pow(e1, 3) / 96) * Math.Sin(6 * mu) + (1097 * Math.Pow(e1, 4) / 512) * Math.Sin(8 * mu);
            double sin = Math.Sin(phi1), cos = Math.Cos(phi1), tan = Math.Tan(phi1);
            double C1 = ep2 * cos * cos, T1 = tan * tan;
            double N1 = a / Math.Sqrt(1 - e2 * sin * sin), R1 = a * (1 - e2) / Math.Pow(1 - e2 * sin * sin, 1.5);
            double D = x / (N1 * k0);
            double lat = phi1 - (N1 * tan / R1) * (D * D / 2 - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * ep2) * Math.Pow(D, 4) / 24
                + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * ep2 - 3 * C1 * C1) * Math.Pow(D, 6) / 720);
            double lon = lon0 + (D - (1 + 2 * T1 + C1) * Math.Pow(D, 3) / 6
                + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * ep2 + 24 * T1 * T1) * Math.Pow(D, 5) / 120) / cos;
            return new earthcoord(lat, lon, c.z);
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
