using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace Solvarix.MapView.Core
{
    /// <summary>
    /// Tile store: the disk cache (TileCacheFolder\layer\zoom\x\y.png), the offline map packs
    /// (zip files with the entries layer/zoom/x/y.png) and the download from the layer's server.
    /// </summary>
    public class TileManager
    {
        public static ITileImageProxy TileImageProxy;

        private const ulong MinFreeDiscSpace = 1024 * 1024;
        private string cacheFolder;
        /// <summary>
        /// Pack file of each packed tile, by entry name.
        /// </summary>
        private Dictionary<string, string> packedTiles = new Dictionary<string, string>();

        public TileManager()
        {
            cacheFolder = new Config().GetString("TileCacheFolder");
        }

        /// <summary>
        /// Indexes the tiles of a map pack; a file that is no pack is skipped.
        /// </summary>
        public void LoadMapPack(string file)
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(file))
                {
                    lock (packedTiles)
                    {
                        foreach (ZipArchiveEntry entry in zip.Entries)
                            packedTiles[entry.FullName] = file;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The tile from the cache or a map pack; null when neither holds it.
        /// </summary>
        public ITileImage LoadLocalBitmap(MapProvider layer, Descriptor desc)
        {
            if (layer == null || desc == null) return null;
            try
            {
                string path = CachePath(layer, desc);
                if (File.Exists(path))
                    return FromBytes(File.ReadAllBytes(path));

                string pack;
                string entryName = EntryName(layer, desc);
                lock (packedTiles)
                {
                    if (!packedTiles.TryGetValue(entryName, out pack)) return null;
                }
                using (ZipArchive zip = ZipFile.OpenRead(pack))
                using (Stream s = zip.GetEntry(entryName).Open())
                using (MemoryStream ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    return FromBytes(ms.ToArray());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Downloads the tile into the cache; false when it could not be had.
        /// </summary>
        public bool CacheTile(MapProvider layer, Descriptor desc)
        {
            return Download(layer, desc) != null;
        }

        /// <summary>
        /// The tile's bytes: from the cache when stored there at or after minAge, else downloaded.
        /// </summary>
        internal byte[] GetTileBytes(MapProvider layer, Descriptor desc, DateTime minAge)
        {
            string path = CachePath(layer, desc);
            if (File.Exists(path) && File.GetLastWriteTime(path) >= minAge)
                return File.ReadAllBytes(path);
            return Download(layer, desc);
        }

        internal string EntryName(MapProvider layer, Descriptor desc)
        {
            string name = layer.Name;
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            return name + "/" + desc.Zoom + "/" + desc.X + "/" + desc.Y + ".png";
        }

        private string CachePath(MapProvider layer, Descriptor desc)
        {
            return Path.Combine(cacheFolder, EntryName(layer, desc).Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Downloads a tile (only with AllowInternetAccess on and 1 MB free in the cache folder),
        /// checks that it is an image and stores it in the cache; null on failure.
        /// </summary>
        private byte[] Download(MapProvider layer, Descriptor desc)
        {
            if (layer == null || desc == null) return null;
            if (!new Config().GetBool("AllowInternetAccess")) return null;
            primitives.checkDirectory(cacheFolder);
            if (Global.GetAvailableDiscSpace(cacheFolder) < MinFreeDiscSpace) return null;
            string url = TileUrl(layer, desc);
            if (url == null) return null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 15000;
                request.ReadWriteTimeout = 15000;
                byte[] data;
                using (WebResponse response = request.GetResponse())
                using (Stream s = response.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    data = ms.ToArray();
                }
                System.Threading.Interlocked.Add(ref Global.TransferredBytes, data.Length);
                FromBytes(data).Dispose();
                string path = CachePath(layer, desc);
                primitives.checkDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, data);
                return data;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string TileUrl(MapProvider layer, Descriptor desc)
        {
            string url = layer.Url;
            if (layer.Servers.Length > 0)
                url = url.Replace("{SERVER}", layer.Servers[(desc.X + desc.Y) % layer.Servers.Length].ToString());
            if (layer.Type != providerType.GetMap)
                return url.Replace("{X}", desc.X.ToString()).Replace("{Y}", desc.Y.ToString()).Replace("{ZOOM}", desc.Zoom.ToString());

            // GetMap: the tile's corners in the layer's coordinate system.
            if (layer.Projection == projectionType.Unknown) return null;
            PointD min = layer.Transform(TransformsType.GeographicToUser, new PointD(Descriptor.TileXToLongitude(desc.Zoom, desc.X), Descriptor.TileYToLatitude(desc.Zoom, desc.Y + 1)), desc.Zoom);
            PointD max = layer.Transform(TransformsType.GeographicToUser, new PointD(Descriptor.TileXToLongitude(desc.Zoom, desc.X + 1), Descriptor.TileYToLatitude(desc.Zoom, desc.Y)), desc.Zoom);
            return url + (url.Contains("?") ? "&" : "?") + string.Format(CultureInfo.InvariantCulture,
                "SRS={0}&BBOX={1:R},{2:R},{3:R},{4:R}&WIDTH=256&HEIGHT=256", layer.CRS, min.X, min.Y, max.X, max.Y);
        }

        private static ITileImage FromBytes(byte[] data)
        {
            return TileImageProxy.FromStream(new MemoryStream(data));
        }
    }
}
