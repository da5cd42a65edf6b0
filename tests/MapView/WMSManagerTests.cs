/*
 * Drives the map control end to end against a local MapServer and checks what reaches the server,
 * the tile cache folder and the host bitmap. Each test calls Show to build a fresh form with the
 * control in a 512x512 panel, then Render to start drawing into the shared host bitmap. Pump runs
 * the message loop until a condition holds or a timeout expires. The map data folder points at a
 * per-instance temp directory, so caches and packs land there and Dispose deletes it. Assertions
 * compare server.Requests, the cached PNG files and host pixels against Background.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MapServerStub;
using Solvarix.MapView.Core;
using Solvarix.MapView.WindowsForms;
using Xunit;

namespace Tests.MapView
{
    /// <summary>Solvarix.MapView's map control against the tile/WMS stand-in stubs/MapServer on 127.0.0.1.</summary>
    public class WMSManagerTests : IDisposable
    {
        private const double Lat = 50.92, Lon = 11.58;
        private static readonly Color Background = Color.FromArgb(0xc9, 0xe9, 0xcb);
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder and
        /// inherits no cached tiles.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mapview" + Guid.NewGuid().ToString("N"));
        private readonly MapServer server = new MapServer(0);
        /// <summary>
        /// Same size as the panel in Show, so the view centre falls on pixel 256.
        /// </summary>
        private readonly Bitmap host = new Bitmap(512, 512);
        private readonly Graphics hostGraphics;
        private Form form;
        private WMSManager wms;
        private int tilesLoaded;

        public WMSManagerTests()
        {
            PEFolders.PE_folders.Map_DataDir = dir;
            hostGraphics = Graphics.FromImage(host);
        }

        public void Dispose()
        {
            // The form owns the panel and the control, so disposing it tears both down before the
            // server goes away.
            if (form != null) form.Dispose();
            hostGraphics.Dispose();
            server.Dispose();
            PEFolders.PE_folders.Map_DataDir = "";
            Directory.Delete(dir, true);
        }

        private MapProvider TileLayer()
        {
            // {SERVER} is filled from Servers, so the tile test expects every path to start with
            // /a/, /b/ or /c/.
            return new MapProvider { Name = "osm", Url = server.BaseUrl + "{SERVER}/tile/{ZOOM}/{X}/{Y}.png", Servers = "abc", MinZoomLevel = 2, MaxZoomLevel = 15, Copyright = "(c) test" };
        }

        private MapProvider WmsLayer()
        {
            return new MapProvider { Name = "wms", Type = providerType.GetMap, CRS = "EPSG:3857", Url = server.BaseUrl + "wms?SERVICE=WMS&VERSION=1.1.1&REQUEST=GetMap&LAYERS=base&FORMAT=image/png", MinZoomLevel = 2, MaxZoomLevel = 15 };
        }

        /// <summary>The host's sequence: control on a 512x512 panel, layer, show, zoom, centre.</summary>
        private void Show(MapProvider layer, bool allowInternet, int zoom)
        {
            // Some tests call Show several times, so the earlier form is dropped and the tile
            // counter restarts from zero.
            if (form != null) form.Dispose();
            tilesLoaded = 0;
            wms = new WMSManager();
            wms.MapConfig.Set("AllowInternetAccess", allowInternet);
            // This counts every loaded tile, including placeholders served with internet access
            // off.
            wms.OnTileLoaded += (img, desc, toLoad, bytes) => tilesLoaded++;
            form = new Form { ClientSize = new Size(600, 600) };
            Panel panel = new Panel { Size = new Size(512, 512) };
            form.Controls.Add(panel);
            panel.Controls.Add(wms);
            form.Show();
            // FitParent runs after form.Show, so the panel already has its size. The layer is set
            // before OnShow, and zoom before centre, matching the host's order.
            wms.FitParent();
            wms.CurrentLayer = layer;
            wms.OnShow();
            wms.Zoom = zoom;
            wms.Center = new Coordinate(Lat, Lon);
        }

        private void Render()
        {
            // The control keeps the host's graphics and draws into it as tiles arrive.
            wms.Render(true, hostGraphics, host, 0);
        }

        /// <summary>
        /// Returns done() once more after the loop, so a condition met exactly at the timeout still
        /// counts. DoEvents lets the control's UI-thread callbacks run between checks.
        /// </summary>
        private static bool Pump(Func<bool> done, int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        private bool Covered()
        {
            // Samples every 4th pixel on both axes (128x128 points). A single exact ARGB match
            // with Background means that part is undrawn.
            for (int x = 0; x < host.Width; x += 4)
                for (int y = 0; y < host.Height; y += 4)
                    if (host.GetPixel(x, y).ToArgb() == Background.ToArgb()) return false;
            return true;
        }

        private string[] Cached()
        {
            string cache = wms.MapConfig.GetString("TileCacheFolder");
            // A cache folder that does not exist counts as empty, so offline tests can assert no
            // files.
            return Directory.Exists(cache) ? Directory.GetFiles(cache, "*.png", SearchOption.AllDirectories) : new string[0];
        }

        /// <summary>Tiles the control loads for its view at zoom (its tile range around the centre).</summary>
        private static int TilesInView(int zoom)
        {
            double tx = Descriptor.LongitudeToTileX(zoom, Lon), ty = Descriptor.LatitudeToTileY(zoom, Lat);
            // floor(t+1) - floor(t-1) is always 2, so each axis spans 3 tiles and the result is
            // always 9. For example, tx = 5.3 gives floor(6.3) - floor(4.3) + 1 = 6 - 4 + 1 = 3.
            return ((int)Math.Floor(tx + 1) - (int)Math.Floor(tx - 1) + 1) * ((int)Math.Floor(ty + 1) - (int)Math.Floor(ty - 1) + 1);
        }

        /// <summary>Waits until the control has cached n tiles and its loader has finished with a last draw.</summary>
        private void WaitForDownloads(int n)
        {
            bool loaderDone = false;
            // |= latches true once the static lastRenderCaller is 4 while exactly n tiles are
            // cached. The handler is added on every call and never removed.
            wms.OnWMSdraw += () => loaderDone |= WMSManager.lastRenderCaller == 4 && Cached().Length == n;
            Render();
            Assert.True(Pump(() => loaderDone, 20000), "tiles did not arrive: " + Cached().Length + " of " + n);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Area_comes_from_the_server_into_the_cache_and_onto_the_control(bool getMap)
        {
            Show(getMap ? WmsLayer() : TileLayer(), true, 12);
            WaitForDownloads(TilesInView(12));

            Assert.True(Pump(Covered, 5000), "tiles are not drawn");
            // Equality means each tile in view was requested exactly once, with no duplicates or
            // retries.
            Assert.Equal(TilesInView(12), server.Requests.Count);
            if (getMap)
                Assert.All(server.Requests, r => Assert.Contains("SRS=EPSG:3857&BBOX=", r));
            else
                Assert.All(server.Requests, r => Assert.Matches("^/[abc]/tile/12/", r));
        }

        [Fact]
        public void Host_placed_rows_reach_the_eastern_world_edge()
        {
            // Zoom 2 (4 tiles a side) centred at 170 E: the view's tile range runs past x = 3.
            Show(TileLayer(), true, 2);
            wms.Center = new Coordinate(0, 170);
            double tx = Descriptor.LongitudeToTileX(2, 170);
            // Only UserToBBoxCalc is handled. Columns are offset from tx and rows from row 2, 256
            // px per tile, so the centre tile starts at pixel 256.
            wms.OnWMStransforms += args =>
            {
                if (args.Type != TransformsType.UserToBBoxCalc) return;
                GRect r = args.Descriptor.ExternalDrawingRectangle;
                r.X = (long)(256 + (args.Descriptor.X - tx) * 256);
                r.Y = (long)(256 + (args.Descriptor.Y - 2) * 256);
                r.Width = r.Height = 256;
            };
            // Six tiles must be cached before the loader's last draw.
            WaitForDownloads(6);

            Assert.True(Pump(() => host.GetPixel(100, 100).ToArgb() != Background.ToArgb(), 5000), "rows are not drawn");
        }

        [Fact]
        public void Offline_pack_of_the_view_shows_without_a_server()
        {
            Show(TileLayer(), true, 12);
            long done = 0, total = 0;
            // Counts tiles for zooms 12 to 13 before the pack is built. The progress callback
            // keeps only the last (done, total) pair, and both must equal TotalTiles.
            MapPackDetails details = wms.MapPackDetails(12, 13);
            Assert.True(wms.GenerateMapPack("area", DateTime.MinValue, 12, 13, (d, t) => { done = d; total = t; }));
            Assert.True(File.Exists(Path.Combine(dir, "Maps", "area.pack")));
            Assert.True(details.TotalTiles > 0);
            Assert.Equal(details.TotalTiles, done);
            Assert.Equal(details.TotalTiles, total);

            // Without the server or the cache, the pack is the only source left for the view at
            // zoom 12.
            server.Dispose();
            Directory.Delete(wms.MapConfig.GetString("TileCacheFolder"), true);
            Show(TileLayer(), false, 12);
            Render();

            Assert.True(Pump(Covered, 10000), "the pack's tiles are not shown");
            // Pack tiles are drawn straight from the pack and are not copied into the cache
            // folder.
            Assert.Empty(Cached());
        }

        [Fact]
        public void Zoom_up_down_and_set_keep_the_centre_and_follow_the_host()
        {
            Show(TileLayer(), false, 10);
            wms.Zoom = 11;
            Assert.Equal(Lat, wms.Center.Latitude, 6);
            Assert.Equal(Lon, wms.Center.Longitude, 6);
            // Zoom is clamped to the layer's range: 20 becomes 15 and 0 becomes 2, and the centre
            // is kept.
            wms.Zoom = 20;
            Assert.Equal(15, wms.Zoom);
            wms.Zoom = 0;
            Assert.Equal(2, wms.Zoom);
            Assert.Equal(Lon, wms.Center.Longitude, 6);

            // The host shows the map at zoom 10.7: a tile of zoom z is 256 * 2^(10.7 - z) pixels wide.
            List<string> requests = new List<string>();
            wms.OnWMStransforms += args =>
            {
                if (args.Type == TransformsType.UserToBBoxCalc)
                {
                    Descriptor d = args.Descriptor;
                    // Scales tiles to a host zoom of 10.7. At d.Zoom 10, size = 256 * 2^0.7 ≈
                    // 415.9, which truncates to 415 px. At zoom 11, 256 * 2^-0.3 ≈ 207.9 gives 207
                    // px.
                    double size = 256 * Math.Pow(2, 10.7 - d.Zoom);
                    d.ExternalDrawingRectangle.X = (long)(256 + (d.X - Descriptor.LongitudeToTileX(d.Zoom, Lon)) * size);
                    d.ExternalDrawingRectangle.Y = (long)(256 + (d.Y - Descriptor.LatitudeToTileY(d.Zoom, Lat)) * size);
                    d.ExternalDrawingRectangle.Width = d.ExternalDrawingRectangle.Height = (long)size;
                }
                else
                {
                    // Every other transform request is recorded as type and zoom.
                    requests.Add(args.Type + " " + args.Zoom);
                }
            };
            foreach (int zoom in new[] { 9, 10, 11, 10 })
            {
                wms.Zoom = zoom;
                Render();
            }
            // Stepping zoom through 9, 10, 11, 10 yields only two ZoomUp requests with zoom 0,
            // then ZoomSet 10.
            Assert.Equal(new[] { "ZoomUp 0", "ZoomUp 0", "ZoomSet 10" }, requests);
        }

        [Fact]
        public void Transforms_round_trip_through_the_view()
        {
            foreach (string crs in new[] { "EPSG:4326", "EPSG:3857" })
            {
                MapProvider layer = TileLayer();
                layer.CRS = crs;
                Show(layer, false, 12);
                PointD user = layer.Transform(TransformsType.GeographicToUser, new PointD(Lon, Lat), 12);
                // The centre coordinate must map within half a pixel of 256, the middle of the 512
                // px view.
                PointD centre = layer.Transform(TransformsType.UserToPixel, user, 12);
                Assert.InRange(centre.X, 255.5, 256.5);
                Assert.InRange(centre.Y, 255.5, 256.5);
                PointD geo = layer.Transform(TransformsType.UserToGeographic, user, 12);
                Assert.Equal(Lon, geo.X, 9);
                Assert.Equal(Lat, geo.Y, 9);
                // The bottom-left pixel (0, 511) must survive PixelToUser then UserToPixel to six
                // decimal places.
                PointD corner = layer.Transform(TransformsType.UserToPixel, layer.Transform(TransformsType.PixelToUser, new PointD(0, 511), 12), 12);
                Assert.Equal(0, corner.X, 6);
                Assert.Equal(511, corner.Y, 6);
            }
            // In EPSG:3857, longitude 180 on the equator projects to x ≈ 20037508.34 m, half the
            // Web Mercator world width.
            PointD edge = WmsLayer().Transform(TransformsType.GeographicToUser, new PointD(180, 0), 0);
            Assert.Equal(20037508.34, edge.X, 2);
        }

        [Fact]
        public void Nothing_is_downloaded_with_internet_access_off()
        {
            Show(TileLayer(), false, 12);
            Render();

            // Placeholders still raise OnTileLoaded, so the count reaches nine without any
            // download.
            Assert.True(Pump(() => tilesLoaded == TilesInView(12), 10000), "placeholders did not arrive");
            // Always runs the full 300 ms, giving any late request time to reach the server before
            // the empty checks.
            Pump(() => false, 300);
            Assert.Empty(server.Requests);
            Assert.Empty(Cached());
        }
    }
}
