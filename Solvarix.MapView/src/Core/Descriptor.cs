using System;

namespace Solvarix.MapView.Core
{
    /// <summary>
    /// Key of one 256-pixel tile of the Web Mercator grid (x right, y down, 2^zoom tiles a side).
    /// Two descriptors with the same X, Y and Zoom are equal.
    /// </summary>
    public class Descriptor
    {
        public const int MaxZoom = 30;

        public static int[] TilesPerLine;
        public static int[] TilesPerColumn;

        public int X;
        public int Y;
        public int Zoom;

        /// <summary>
        /// Where the host draws this tile on its screen.
        /// </summary>
        public GRect ExternalDrawingRectangle = new GRect();

        public Descriptor(int x, int y, int zoom)
        {
            X = x;
            Y = y;
            Zoom = zoom;
        }

        public Descriptor(Descriptor d) : this(d.X, d.Y, d.Zoom) { }

        public static void Init()
        {
            int[] perLine = new int[MaxZoom + 1];
            for (int z = 0; z <= MaxZoom; z++) perLine[z] = 1 << z;
            TilesPerLine = perLine;
            TilesPerColumn = (int[])perLine.Clone();
        }

        public override bool Equals(object obj)
        {
            Descriptor d = obj as Descriptor;
            return d != null && d.X == X && d.Y == Y && d.Zoom == Zoom;
        }

        public override int GetHashCode()
        {
            return (X * 397 ^ Y) * 31 + Zoom;
        }

        public override string ToString()
        {
            return Zoom + "/" + X + "/" + Y;
        }

        public static double TileXToLongitude(int zoom, double x)
        {
            return x / Math.Pow(2, zoom) * 360.0 - 180.0;
        }

        public static double TileYToLatitude(int zoom, double y)
        {
            double n = Math.PI - 2.0 * Math.PI * y / Math.Pow(2, zoom);
            return Math.Atan(Math.Sinh(n)) * 180.0 / Math.PI;
        }

        public static double LongitudeToTileX(int zoom, double longitude)
        {
            return (longitude + 180.0) / 360.0 * Math.Pow(2, zoom);
        }

        public static double LatitudeToTileY(int zoom, double latitude)
        {
            double lat = latitude * Math.PI / 180.0;
            return (1.0 - Math.Log(Math.Tan(lat) + 1.0 / Math.Cos(lat)) / Math.PI) / 2.0 * Math.Pow(2, zoom);
        }

        /// <summary>
        /// World pixel position of a (fractional) tile position of zoom fromZoom, at zoom toZoom.
        /// </summary>
        public static PointD ToWorld(double tileX, double tileY, int fromZoom, int toZoom)
        {
            double factor = Math.Pow(2, toZoom - fromZoom) * 256.0;
            return new PointD(tileX * factor, tileY * factor);
        }
    }
}
