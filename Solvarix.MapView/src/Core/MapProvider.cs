using System;

namespace Solvarix.MapView.Core
{
    /// <summary>
    /// A map layer. Tile layers: Url holds {X}, {Y} and {ZOOM} of the 256-pixel tile and may hold
    /// {SERVER}, which is replaced by one character of Servers. GetMap layers: Url is the WMS
    /// GetMap request without SRS, BBOX, WIDTH and HEIGHT, which are added per tile in CRS.
    /// The view fields are set by the map control; they place screen pixels for Transform.
    /// </summary>
    public class MapProvider
    {
        private const double EarthRadius = 6378137.0;

        public string Name = string.Empty;
        public string CRS = "EPSG:3857";
        public string Copyright = string.Empty;
        public string Url = string.Empty;
        public string Servers = string.Empty;
        public int MinZoomLevel;
        public int MaxZoomLevel = 18;
        public providerType Type = providerType.Tile;

        public PointD screenCenter;
        public int screenWidth;
        public int screenHeight;
        public float dpiScaleFactorX = 1.0f;
        public float dpiScaleFactorY = 1.0f;

        /// <summary>
        /// User coordinates of the layer: EPSG:4326 is the plane square (longitude, latitude in
        /// degrees), the Web Mercator codes are Mercator metres; other systems are unknown.
        /// </summary>
        public projectionType Projection
        {
            get
            {
                string crs = CRS.ToUpperInvariant();
                if (crs.EndsWith(":4326") || crs.EndsWith(":CRS84")) return projectionType.PlaneSquare;
                if (crs.EndsWith(":3857") || crs.EndsWith(":900913") || crs.EndsWith(":3785") || crs.EndsWith(":102100")) return projectionType.Mercator;
                return projectionType.Unknown;
            }
        }

        /// <summary>
        /// Converts p between screen pixels of the map control at zoom, user coordinates of the
        /// layer and geographic coordinates (X longitude, Y latitude).
        /// </summary>
        public PointD Transform(TransformsType type, PointD p, int zoom)
        {
            switch (type)
            {
                case TransformsType.PixelToUser:
                    return Transform(TransformsType.GeographicToUser, PixelToGeographic(p, zoom), zoom);
                case TransformsType.UserToPixel:
                    return GeographicToPixel(Transform(TransformsType.UserToGeographic, p, zoom), zoom);
                case TransformsType.GeographicToUser:
                    if (Projection == projectionType.Mercator)
                        return new PointD(EarthRadius * p.X * Math.PI / 180.0, EarthRadius * Math.Log(Math.Tan(Math.PI / 4 + p.Y * Math.PI / 360.0)));
                    return p;
                case TransformsType.UserToGeographic:
                    if (Projection == projectionType.Mercator)
                        return new PointD(p.X / EarthRadius * 180.0 / Math.PI, (2 * Math.Atan(Math.Exp(p.Y / EarthRadius)) - Math.PI / 2) * 180.0 / Math.PI);
                    return p;
                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        private PointD PixelToGeographic(PointD p, int zoom)
        {
            double tileX = (p.X - screenWidth / 2 + screenCenter.X) / (256.0 * dpiScaleFactorX);
            double tileY = (p.Y - screenHeight / 2 + screenCenter.Y) / (256.0 * dpiScaleFactorY);
            return new PointD(Descriptor.TileXToLongitude(zoom, tileX), Descriptor.TileYToLatitude(zoom, tileY));
        }

        private PointD GeographicToPixel(PointD p, int zoom)
        {
            double x = Descriptor.LongitudeToTileX(zoom, p.X) * 256.0 * dpiScaleFactorX;
            double y = Descriptor.LatitudeToTileY(zoom, p.Y) * 256.0 * dpiScaleFactorY;
            return new PointD(x - screenCenter.X + screenWidth / 2, y - screenCenter.Y + screenHeight / 2);
        }

        public MapProvider Clone()
        {
            return (MapProvider)MemberwiseClone();
        }
    }
}
