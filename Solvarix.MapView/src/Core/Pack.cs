using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Solvarix.MapView.Core
{
    /// <summary>
    /// An offline map pack: every tile of a box over a zoom range in one zip file, which the tile
    /// manager loads from the Maps folder.
    /// </summary>
    public class Pack
    {
        public delegate void ProgressChanged(long tilesDone, long tilesTotal);
        public event ProgressChanged OnProgressChanged;

        /// <summary>
        /// Set to stop a running GeneratePack.
        /// </summary>
        public static bool Cancel;

        /// <summary>
        /// A copy of the layer, so changes to the pack's URL stay out of the live layer.
        /// </summary>
        public MapProvider Layer;

        public long NumTilesTotal;

        /// <summary>
        /// Tile range per zoom level, from the minimum zoom up.
        /// </summary>
        private List<Descriptor[]> boxes = new List<Descriptor[]>();

        public Pack(MapProvider layer)
        {
            Layer = layer.Clone();
        }

        public void CreateBoudingBoxesFromBounds(int minZoom, int maxZoom, double minLat, double maxLat, double minLon, double maxLon)
        {
            boxes.Clear();
            NumTilesTotal = 0;
            for (int z = minZoom; z <= maxZoom; z++)
            {
                int last = (1 << z) - 1;
                Descriptor topLeft = new Descriptor(Clip(Descriptor.LongitudeToTileX(z, minLon), last), Clip(Descriptor.LatitudeToTileY(z, maxLat), last), z);
                Descriptor bottomRight = new Descriptor(Clip(Descriptor.LongitudeToTileX(z, maxLon), last), Clip(Descriptor.LatitudeToTileY(z, minLat), last), z);
                boxes.Add(new Descriptor[] { topLeft, bottomRight });
                NumTilesTotal += (long)(bottomRight.X - topLeft.X + 1) * (bottomRight.Y - topLeft.Y + 1);
            }
        }

        private static int Clip(double tile, int last)
        {
            return Math.Max(0, Math.Min(last, (int)Math.Floor(tile)));
        }

        /// <summary>
        /// Writes the pack to path (".pack" added when missing). Tiles come from the cache when
        /// stored there at or after age, else from the server; a tile that cannot be had stops the
        /// pack with an exception. Cancel stops it without a file.
        /// </summary>
        public void GeneratePack(string path, DateTime age, int minZoom, int maxZoom, double minLat, double maxLat, double minLon, double maxLon)
        {
            if (!path.EndsWith(".pack", StringComparison.OrdinalIgnoreCase)) path += ".pack";
            CreateBoudingBoxesFromBounds(minZoom, maxZoom, minLat, maxLat, minLon, maxLon);
            primitives.checkDirectory(Path.GetDirectoryName(path));
            string tmp = path + ".tmp";
            long done = 0;
            try
            {
            using (ZipArchive zip = ZipFile.Open(tmp, ZipArchiveMode.Create))
            {
                foreach (Descriptor[] box in boxes)
                {
                    for (int x = box[0].X; x <= box[1].X && !Cancel; x++)
                    {
                        for (int y = box[0].Y; y <= box[1].Y && !Cancel; y++)
                        {
                            Descriptor desc = new Descriptor(x, y, box[0].Zoom);
                            byte[] data = Global.TileManager.GetTileBytes(Layer, desc, age);
                            if (data == null) throw new IOException("Tile " + desc + " could not be loaded");
                            using (Stream s = zip.CreateEntry(Global.TileManager.EntryName(Layer, desc), CompressionLevel.Optimal).Open())
                                s.Write(data, 0, data.Length);
                            done++;
                            if (OnProgressChanged != null) OnProgressChanged(done, NumTilesTotal);
                        }
                    }
                }
            }
            }
            catch (Exception)
            {
                File.Delete(tmp);
                throw;
            }
            if (Cancel)
            {
                File.Delete(tmp);
                return;
            }
            if (File.Exists(path)) File.Delete(path);
            File.Move(tmp, path);
            Global.TileManager.LoadMapPack(path);
        }
    }

    /// <summary>
    /// Estimate of a map pack of the current view.
    /// </summary>
    public class MapPackDetails
    {
        public string LayerName;
        public int MinZoom;
        public int MaxZoom;
        public GeographicBoundingBox BoundingBox;
        public long TotalTiles;
        /// <summary>
        /// Approximate size in kB.
        /// </summary>
        public long ProximitySize;
        public double Width;
        public double Height;
    }
}
