using System;

namespace Solvarix.MapView.Core
{
    /// <summary>
    /// Geographic position in degrees (WGS84).
    /// </summary>
    public class Coordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }

        public Coordinate() { }

        public Coordinate(double latitude, double longitude) : this(latitude, longitude, 0.0) { }

        public Coordinate(double latitude, double longitude, double altitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
        }

        public Coordinate(Coordinate c) : this(c.Latitude, c.Longitude, c.Altitude) { }
    }

    /// <summary>
    /// A point with double coordinates. A struct, so a field of this type is usable unassigned.
    /// </summary>
    public struct PointD
    {
        public double X;
        public double Y;

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Screen rectangle of a tile, filled by the host's transform.
    /// </summary>
    public class GRect
    {
        public long X, Y, Width, Height;

        public long Left { get { return X; } }
        public long Top { get { return Y; } }
        public long Right { get { return X + Width; } }
        public long Bottom { get { return Y + Height; } }

        public override string ToString()
        {
            return "{X=" + X + ",Y=" + Y + ",Width=" + Width + ",Height=" + Height + "}";
        }
    }

    /// <summary>
    /// Latitude/longitude box grown by Add; its size in metres on the sphere of Web Mercator.
    /// </summary>
    public class GeographicBoundingBox
    {
        private const double MetersPerDegree = 6378137.0 * Math.PI / 180.0;

        public double MinLatitude = double.MaxValue, MaxLatitude = double.MinValue;
        public double MinLongitude = double.MaxValue, MaxLongitude = double.MinValue;

        public void Add(double latitude, double longitude)
        {
            MinLatitude = Math.Min(MinLatitude, latitude);
            MaxLatitude = Math.Max(MaxLatitude, latitude);
            MinLongitude = Math.Min(MinLongitude, longitude);
            MaxLongitude = Math.Max(MaxLongitude, longitude);
        }

        /// <summary>
        /// East-west extent at the middle latitude.
        /// </summary>
        public double WidthMeters
        {
            get { return (MaxLongitude - MinLongitude) * MetersPerDegree * Math.Cos((MinLatitude + MaxLatitude) / 2 * Math.PI / 180.0); }
        }

        public double HeightMeters
        {
            get { return (MaxLatitude - MinLatitude) * MetersPerDegree; }
        }
    }

    /// <summary>
    /// Request from the map control to its host: a transform of a tile (the host fills
    /// Descriptor.ExternalDrawingRectangle for UserToBBoxCalc) or a zoom step (ZoomUp; ZoomSet to
    /// Zoom).
    /// </summary>
    public class ExternalTransformsEventArgs : EventArgs
    {
        public TransformsType Type;
        public Descriptor Descriptor;
        public int Zoom;
        public int Value;

        public ExternalTransformsEventArgs(TransformsType type, Descriptor descriptor)
        {
            Type = type;
            Descriptor = descriptor;
        }

        public ExternalTransformsEventArgs(TransformsType type, int zoom, int value)
        {
            Type = type;
            Zoom = zoom;
            Value = value;
        }
    }
}
