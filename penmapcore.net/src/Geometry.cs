using System;
using System.Collections.Generic;
using System.Globalization;

namespace penmapcore.net
{
    /// <summary>
    /// A grid coordinate: x is easting, y northing, z level. An invalid coordinate holds NaN.
    /// </summary>
    public class coord
    {
        public double x;
        public double y;
        public double z;

        public coord()
        {
        }

        public coord(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public coord(coord c)
        {
            copyfrom(c);
        }

        public static coord Invalid
        {
            get { return new coord(double.NaN, double.NaN, double.NaN); }
        }

        public double E
        {
            get { return x; }
            set { x = value; }
        }

        public double N
        {
            get { return y; }
            set { y = value; }
        }

        public bool IsValid()
        {
            return !(double.IsNaN(x) || double.IsNaN(y) || double.IsInfinity(x) || double.IsInfinity(y));
        }

        public void copyfrom(coord c)
        {
            x = c.x;
            y = c.y;
            z = c.z;
        }

        public string xformatted()
        {
            return x.ToString("F3", NumberFormatInfo.InvariantInfo);
        }

        public string yformatted()
        {
            return y.ToString("F3", NumberFormatInfo.InvariantInfo);
        }

        public string zformatted()
        {
            return z.ToString("F3", NumberFormatInfo.InvariantInfo);
        }

        public override string ToString()
        {
            return xformatted() + "," + yformatted() + "," + zformatted();
        }
    }

    /// <summary>
    /// A geographic position on the WGS84 ellipsoid: lat and lon in radians, alt in metres.
    /// </summary>
    public class earthcoord
    {
        public double lat;
        public double lon;
        public double alt;

        public earthcoord()
        {
        }

        public earthcoord(double lat, double lon, double alt)
        {
            this.lat = lat;
            this.lon = lon;
            this.alt = alt;
        }
    }

    /// <summary>
    /// A rectangle in grid coordinates, from its south-west (mincoord) to its north-east corner
    /// (maxcoord).
    /// </summary>
    public class rboxrec
    {
        public coord mincoord = new coord();
        public coord maxcoord = new coord();

        public rboxrec()
        {
        }

        public rboxrec(double west, double south, double east, double north)
        {
            mincoord = new coord(west, south, 0.0);
            maxcoord = new coord(east, north, 0.0);
        }

        /// <summary>
        /// True when both corners are valid and the box has no negative extent.
        /// </summary>
        public bool isvalidrect()
        {
            return mincoord.IsValid() && maxcoord.IsValid() && maxcoord.x >= mincoord.x && maxcoord.y >= mincoord.y;
        }

        /// <summary>
        /// Grows the box about its centre: 10 adds 10% of the width and of the height.
        /// </summary>
        public void enlargebypercent(double percent)
        {
            double dx = (maxcoord.x - mincoord.x) * percent / 200.0;
            double dy = (maxcoord.y - mincoord.y) * percent / 200.0;
            mincoord.x -= dx;
            mincoord.y -= dy;
            maxcoord.x += dx;
            maxcoord.y += dy;
        }
    }

    /// <summary>
    /// Perimeter, area and centroid of one polygon or line.
    /// </summary>
    public class LineAreaInfo
    {
        public double Perimeter;
        public double Area;
        public bool AreaValid;
        public coord Centroid = new coord();
    }

    /// <summary>
    /// Data for the measure picker; double.MinValue means "none".
    /// </summary>
    public class MeasureDisplay
    {
        public double distance = double.MinValue;
        /// <summary>Radians.</summary>
        public double bearing = double.MinValue;
    }

    /// <summary>
    /// Data for the orthogonal picker; double.MinValue means "none".
    /// </summary>
    public class OrthogonalDisplay
    {
        public OrthoMode mode = OrthoMode.none;
        public double chain1 = double.MinValue;
        public double chain2 = double.MinValue;
        public double offset = double.MinValue;
    }

    /// <summary>
    /// One satellite of a sky plot: azimuth and elevation in degrees.
    /// </summary>
    public class satrec
    {
        public double azimuth;
        public double elevation;
        public bool used;
        public sattype type;
        public int prn;
        /// <summary>Signal to noise, dB-Hz; NaN when not tracked.</summary>
        public double snr;
    }

    /// <summary>
    /// One GNSS position record: grid coordinate, WGS84 position, quality and tilt.
    /// </summary>
    public class gpsrec
    {
        public coord newc = new coord();
        public earthcoord wgs84 = new earthcoord();
        public double rms2D;
        public double TiltX;
        public double TiltY;

        public gpsrec()
        {
        }

        public gpsrec(gpsrec g)
        {
            newc = new coord(g.newc);
            wgs84 = new earthcoord(g.wgs84.lat, g.wgs84.lon, g.wgs84.alt);
            rms2D = g.rms2D;
            TiltX = g.TiltX;
            TiltY = g.TiltY;
        }
    }

    /// <summary>
    /// A point measured by GNSS.
    /// </summary>
    public class gpsnode
    {
        public gpsrec grec = new gpsrec();

        public gpsnode()
        {
        }

        public gpsnode(gpsnode g)
        {
            grec = new gpsrec(g.grec);
        }
    }

    /// <summary>
    /// A point measured by a total station: horizontal angle, vertical angle (radians) and slope
    /// distance.
    /// </summary>
    public class totstnnode
    {
        public double hz;
        public double v;
        public double sd;

        public totstnnode()
        {
        }

        public totstnnode(totstnnode t)
        {
            hz = t.hz;
            v = t.v;
            sd = t.sd;
        }
    }

    /// <summary>
    /// A point of the survey that belongs to no graphic.
    /// </summary>
    public class freenode
    {
        public coord c = new coord();
    }

    /// <summary>
    /// A total-station set-up: on a known point with a backsight, by resection, or carried on a
    /// traverse. The station and the instrument height above it, the orientation of the
    /// horizontal circle (bearing = Hz + orientation, radians), the backsight or known points
    /// used, and for a resection its fitted scale and plan residual.
    /// </summary>
    public class resnode
    {
        public ResectionType TypeOfResection;
        public coord station = coord.Invalid;
        public double instht;
        public double orientation;
        public coord backsight = coord.Invalid;
        public List<coord> knownpoints = new List<coord>();
        public double scale = 1;
        public double residual;
        /// <summary>Order in which the set-ups were made (the latest is the highest).</summary>
        public int made;
    }

    /// <summary>
    /// A point number, numeric or alphanumeric. Text that is a whole number is held as a number;
    /// other text as alphanumeric; empty text holds no value.
    /// </summary>
    public class PNholder
    {
        public bool HasValidValue;
        public bool IsAlphaNumeric;
        public long NumericID;
        public string AlphanumID = "";

        public PNholder()
        {
        }

        public PNholder(long id)
        {
            NumericID = id;
            HasValidValue = true;
        }

        public PNholder(string id)
        {
            id = (id == null) ? "" : id.Trim();
            if (id.Length == 0) return;
            HasValidValue = true;
            if (!long.TryParse(id, NumberStyles.None, CultureInfo.InvariantCulture, out NumericID))
            {
                IsAlphaNumeric = true;
                AlphanumID = id;
            }
        }

        public override string ToString()
        {
            if (!HasValidValue) return "";
            return IsAlphaNumeric ? AlphanumID : NumericID.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Tilt limits of a compensator: a reading beyond ValidLimit on either axis is not valid, one
    /// beyond MaxInclination is out of range (the bubble display's full scale). Defaults as
    /// MainWindow sets them: 0.05 and four times that.
    /// </summary>
    public class CompensatorReading
    {
        public double ValidLimit = 0.05;
        public double MaxInclination = 0.2;

        public void InitLimits(double validLimit, double maxInclination)
        {
            ValidLimit = validLimit;
            MaxInclination = maxInclination;
        }

        public bool OutOfRange(double trunnion, double sighting)
        {
            return Math.Abs(trunnion) > MaxInclination || Math.Abs(sighting) > MaxInclination;
        }

        public bool OutOfValid(double trunnion, double sighting)
        {
            return Math.Abs(trunnion) > ValidLimit || Math.Abs(sighting) > ValidLimit;
        }
    }
}
