  /*
   * Shows a tiled map inside a Windows Forms control. It draws 256-pixel tiles around a centre
   * coordinate at one zoom level into an off-screen bitmap, then copies that bitmap onto a
   * caller-supplied surface or onto the control itself. Render picks one of three layout paths,
   * depending on whether an OnWMStransforms handler is attached and on the layer's type and CRS.
   * Each path works out the visible tile range, registers placeholder tiles in loadedTiles and
   * queues the missing ones for a background queue thread. That thread reads tiles from local
   * storage or falls back to an enlarged lower-zoom parent. When internet access is allowed, a
   * second loader thread downloads the missing tiles nearest the centre first and forces a
   * re-render after each one. The UI thread and both workers share loadedTiles, queuedTiles and
   * wishlist under locks, and nothing is drawn until OnShow or FitParent has created the
   * off-screen bitmap.
   */
  namespace Solvarix.MapView.WindowsForms {
    using Solvarix.MapView.Core;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using System.IO;

    public class WMSManager : UserControl
    {
        /// <summary>
        /// Lets Redraw re-enter itself on the UI thread through Invoke.
        /// </summary>
        private delegate void RedrawDelegate(Bitmap bmp);
        /// <summary>
        /// Static counter shared by every instance, raised once per Initialize call when the
        /// built-in OnTileLoaded handler is attached.
        /// </summary>
        public static int handler1=0;
        /// <summary>
        /// Holds the CallerID of the Render call that last raised OnWMSdraw: OnPaint passes 1,
        /// LoadTile 2, the loader thread 3 after a download and 4 when it exits.
        /// </summary>
        public static int lastRenderCaller = 0;
        /// <summary>
        /// Lets Render re-enter itself on the UI thread through Invoke with all four arguments.
        /// </summary>
        private delegate void RenderDelegate(bool overrideRepaintIntelligence, Graphics gr, Bitmap img, int CallerID);

        /// <summary>
        /// Static counter raised once per Initialize call when the built-in OnWMSdraw handler is
        /// attached.
        /// </summary>
        public static int handler2=0;
        /// <summary>
        /// preemptTile starts evicting only when more than this many tiles hold an image;
        /// placeholders without an image do not count.
        /// </summary>
        private const int numMaxTiles = 128;
        /// <summary>
        /// The keys read here are TileCacheFolder, DpiAwareRendering and AllowInternetAccess;
        /// CurrentMapLayer is written by the CurrentLayer setter, and AllowInternetAccess is
        /// switched off by the loader thread when disc space runs low.
        /// </summary>
        protected Config mapConfig = new Config();
        protected MapProvider currentLayer;
        public Config MapConfig { get { return this.mapConfig; } }
        /// <summary>
        /// Stays null until Brightness is first set to a value other than 1.0; drawImage applies it
        /// only when it is non-null.
        /// </summary>
        private ImageAttributes imageAttributes;
        /// <summary>
        /// Geographic centre; centerOsmSpace and screenCenter are derived from it again whenever
        /// Center or Zoom changes.
        /// </summary>
        protected Coordinate center = new Coordinate(50.91732, 11.56824, 0.0);
        protected bool positionInitialized;
        protected int zoom = 4;
        protected float brightness = 1.0f;
        /// <summary>
        /// Centre in world pixels at the current zoom; the Center getter divides it by 256 to get
        /// back to tile units.
        /// </summary>
        protected PointD centerOsmSpace = new PointD(0.0, 0.0);
        /// <summary>
        /// centerOsmSpace times the DPI factors, rounded; ToScreen and getTileRange measure
        /// everything relative to this point.
        /// </summary>
        protected PointD screenCenter;
        protected float dpiScaleFactorX = 1.0f;
        protected float dpiScaleFactorY = 1.0f;
        /// <summary>
        /// Draws onto offScreenBmp; it is recreated together with that bitmap in OnShow and
        /// FitParent.
        /// </summary>
        protected Graphics graphics;
        /// <summary>
        /// graphicsPM and bitmapPM are the target surface last passed to Render; the worker threads
        /// hand them back to Render when they trigger a repaint.
        /// </summary>
        protected Graphics graphicsPM;
        protected Bitmap bitmapPM;
        /// <summary>
        /// When minZoom and maxZoom are both zero, the Zoom setter accepts any value unclamped.
        /// </summary>
        private int minZoom;
        private int maxZoom;
        /// <summary>
        /// Non-null while the download thread runs; LoadTile checks and sets it under the wishlist
        /// lock, and Render holds back OnWMSdraw while it is set.
        /// </summary>
        private Thread loaderThread;
        /// <summary>
        /// -1 means no zoom request is pending, a value of 0 or more is the zoom at which ZoomUp
        /// was requested, and -2 means ZoomSet was just issued, which blocks the next ZoomUp.
        /// </summary>
        private int lastRequestedZoom=-1; //always start with -1 to init the first time
        private WindowsFormsImage offScreenBmp = null;
        /// <summary>
        /// Set when a tile has finished loading, so that a non-forced Render repaints even though
        /// zoom and centre are unchanged.
        /// </summary>
        private bool tilesFinished;
        /// <summary>
        /// Descriptors not found locally that wait for download; the lock on this list also guards
        /// creation of loaderThread.
        /// </summary>
        private List<Descriptor> wishlist = new List<Descriptor>();
        /// <summary>
        /// All known tiles by descriptor, including placeholders with a null image and state
        /// Disposed; a placeholder keeps a tile from being queued again on the next render.
        /// </summary>
        protected Dictionary<Descriptor, Tile> loadedTiles = new Dictionary<Descriptor, Tile>();
        /// <summary>
        /// lastZoom and lastRenderedPosition start at values no real view has, so the first
        /// non-forced Render always draws.
        /// </summary>
        private int lastZoom = int.MinValue;
        private Coordinate lastPosition = new Coordinate();
        private PointD lastRenderedPosition = new PointD(double.MaxValue, double.MaxValue);
        /// <summary>
        /// Cached control size and half size, set by FitParent and used by ToScreen, getTileRange
        /// and the visibility tests.
        /// </summary>
        protected int _halfWidth;
        protected int _halfHeight;
        protected int _width;
        protected int _height;
        protected int scaleLeft = 10;
        protected int lineHeight = 12;
        /// <summary>
        /// Background fill for the map and for tiles without an image; it also serves as the lock
        /// object around every fill made with it from any thread.
        /// </summary>
        private Brush backBrush = new SolidBrush(Color.FromArgb(0xc9, 0xe9, 0xcb));
        private Brush blackBrush = new SolidBrush(Color.Black);
        private Pen blackPen = new Pen(Color.Black);
        private Font fontSmall = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
        private Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);
        private Rectangle tileRect = new Rectangle(0, 0, 0x100, 0x100);
        /// <summary>
        /// FIFO read by queueProcessorEntryPoint; queueTile refuses a descriptor that is already
        /// queued.
        /// </summary>
        private Queue<Descriptor> queuedTiles = new Queue<Descriptor>();
        private Thread queueProcessor;
        private IContainer components;

        /// <summary>
        /// Assigns a new TileManager to the shared Global slot, then sets up the control and
        /// registers every file in the application's Maps folder as a map pack; nothing is loaded
        /// if that folder is missing.
        /// </summary>
        public WMSManager()
        {
            Solvarix.MapView.Core.Global.TileManager = new TileManager();
            TileManager.TileImageProxy = WindowsFormsImageProxy.Instance;
            InitializeComponent();
            this.Initialize();
            string mapDir = Path.Combine(Solvarix.MapView.Core.primitives.Folder_MapApplicationData, "Maps");
            if (Directory.Exists(mapDir))
            {
                string[] packs = Directory.GetFiles(mapDir);
                foreach (string packFilename in packs)
                {
                    Solvarix.MapView.Core.Global.TileManager.LoadMapPack(packFilename);
                }
            }
        }
        public MapProvider CurrentLayer
        {
            get
            {
                return this.currentLayer;
            }
            // Zoom limits come from the layer, but the current zoom is not re-clamped here; the
            // value must not be null, because its Name is read right after assignment.
            set
            {
                this.currentLayer = value;
                this.UpdateLayerMetrics();
                // Stores the layer's name so that the chosen layer is recorded in the
                // configuration.
                this.MapConfig.Set("CurrentMapLayer", this.CurrentLayer.Name);
                this.minZoom = this.currentLayer.MinZoomLevel;
                this.maxZoom = this.currentLayer.MaxZoomLevel;
            }
        }
        public Coordinate Center
        {
            // Converts the stored world-pixel centre back to tile units (divided by 256) and then
            // to latitude and longitude at the current zoom, so altitude is not carried over.
            get
            {
                return new Coordinate(Descriptor.TileYToLatitude(this.Zoom, this.centerOsmSpace.Y / 256.0), Descriptor.TileXToLongitude(this.Zoom, this.centerOsmSpace.X / 256.0));
            }
            // positionInitialized is set before the check, so even assigning the same object marks
            // the position as chosen.
            set
            {
                this.positionInitialized = true;
                // Only a reference comparison: a different Coordinate with equal values still
                // recomputes, while changing the existing object in place and assigning it again
                // does not.
                if (object.ReferenceEquals(center, value))
                {
                    return;
                }
                this.center = value;
                // The centre goes to tile coordinates at the current zoom, then to world pixels;
                // screenCenter then follows with the DPI factors.
                this.centerOsmSpace = Descriptor.ToWorld(Descriptor.LongitudeToTileX(this.Zoom, this.center.Longitude), Descriptor.LatitudeToTileY(this.Zoom, this.center.Latitude), this.Zoom, this.Zoom);
                this.screenCenter.X = Math.Round(this.centerOsmSpace.X * this.dpiScaleFactorX);
                this.screenCenter.Y = Math.Round(this.centerOsmSpace.Y * this.dpiScaleFactorY);


                this.UpdateLayerMetrics();
            }
        }
        /// <summary>
        /// Converts the top-left and bottom-right corners of the control into geographic
        /// coordinates and collects them in one box. Pixel offsets from the centre are divided by
        /// the DPI factors to turn device pixels into world pixels.
        /// </summary>
        public GeographicBoundingBox GeoBoundingBox {
            get {
                GeographicBoundingBox geo = new GeographicBoundingBox();
                PointD pt = new PointD();
                // Integer halves split odd sizes unevenly: for a width of 801 the left edge is 400
                // pixels from the centre and the right edge 401 (801 - 400), so the whole width is
                // covered.
                pt.X = centerOsmSpace.X + -(Width / 2) / dpiScaleFactorX;
                pt.Y = centerOsmSpace.Y + -(Height / 2) / dpiScaleFactorY;
                var routeBBoxLon = pt.X;
                var routeBBoxLat = pt.Y;
                Coordinate myPosition = new Coordinate(Descriptor.TileYToLatitude(Zoom, routeBBoxLat / 256.0), Descriptor.TileXToLongitude(Zoom, routeBBoxLon / 256.0));
                geo.Add(myPosition.Latitude, myPosition.Longitude);
                pt.X = centerOsmSpace.X + (Width - Width / 2) / dpiScaleFactorX;
                pt.Y = centerOsmSpace.Y + (Height - Height / 2) / dpiScaleFactorY;
                var vrpPositionLon = pt.X;
                var vrpPositionLat = pt.Y;
                myPosition = new Coordinate(Descriptor.TileYToLatitude(Zoom, vrpPositionLat / 256.0), Descriptor.TileXToLongitude(Zoom, vrpPositionLon / 256.0));
                geo.Add(myPosition.Latitude, myPosition.Longitude);
                return geo;
            }
        }

        public int Zoom
        {
            get
            {
                return this.zoom;
            }
            // Does nothing when the value equals the current zoom; otherwise it clamps the value,
            // recomputes the world and screen centre for the new zoom and pushes the metrics to
            // the layer.
            set
            {
                if (this.zoom != value)
                {
                    // The lookup tables are built on first use if they do not exist yet.
                    if (Descriptor.TilesPerColumn == null || Descriptor.TilesPerLine == null)
                    {
                        Descriptor.Init();
                    }
                    // Example with limits 1 to 18: a value of 20 gives zoom 18 and a value of 0
                    // gives zoom 1; with both limits at zero, 20 is kept.
                    if (this.minZoom == 0 && this.maxZoom == 0)
                    {
                        this.zoom = value;
                    }
                    else if (value < this.minZoom)
                    {
                        this.zoom = minZoom;
                    }
                    else if (value > this.maxZoom)
                    {
                        this.zoom = maxZoom;
                    }
                    else
                    {
                        this.zoom = value;
                    }
                    // The centre's world pixel position moves with the zoom.
                    this.centerOsmSpace = Descriptor.ToWorld(Descriptor.LongitudeToTileX(this.Zoom, this.center.Longitude), Descriptor.LatitudeToTileY(this.Zoom, this.center.Latitude), this.Zoom, this.Zoom);
                    this.screenCenter.X = Math.Round(this.centerOsmSpace.X * this.dpiScaleFactorX);
                    this.screenCenter.Y = Math.Round(this.centerOsmSpace.Y * this.dpiScaleFactorY);
                    this.UpdateLayerMetrics();
                }
            }
        }

        public float Brightness
        {
            get { return brightness; }
            // Builds a colour matrix that scales red, green and blue by the value and leaves alpha
            // alone, so 0.5 halves each channel; setting the starting value 1.0 creates no
            // attributes.
            set
            {
                if (brightness != value)
                {
                    brightness = value;
                    ColorMatrix cm = new ColorMatrix();
                    cm.Matrix00 = cm.Matrix11 = cm.Matrix22 = value;
                    imageAttributes = new ImageAttributes();
                    imageAttributes.SetColorMatrix(cm);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread, re-entering through Invoke when needed and skipping the call
        /// after disposal. It first copies the off-screen bitmap onto graphicsPM if one is stored,
        /// then draws bmp at the parent's origin; Parent must be set.
        /// </summary>
        public void Redraw(Bitmap bmp)
        {
            if (this.InvokeRequired)
            {
                if (!IsDisposed)
                    Invoke(new RedrawDelegate(Redraw), new object[] { bmp });
                return;
            }

            Graphics gr = this.Parent.CreateGraphics();
            if (this.graphicsPM != null){                graphicsPM.DrawImage(this.offScreenBmp.Img, 0, 0);}
            gr.DrawImage(bmp, 0, 0);
            gr.Dispose();
        }

        /// <summary>
        /// Entry point for every repaint, from OnPaint, LoadTile and the loader thread. A forced
        /// call (true) always draws. A non-forced call draws only if zoom or centre changed since
        /// the last non-forced draw, or a tile finished in between.
        /// </summary>
        public void Render(bool overrideRepaintInteligence, Graphics gr, Bitmap img, int CallerID)
        {
            // Nothing is drawn in the designer, or before OnShow or FitParent has created the
            // off-screen bitmap.
            if (this.Site != null && Site.DesignMode)
                return;
            if (this.offScreenBmp == null) return;
            // Worker-thread callers are moved to the UI thread; on a disposed control the call is
            // dropped.
            if (this.InvokeRequired)
            {
                if (!IsDisposed)
                    Invoke(new RenderDelegate(Render), new object[] { overrideRepaintInteligence, gr, img, CallerID });
                return;
            }

            if (!overrideRepaintInteligence)
            {
                // Skips when nothing moved and no tile finished; a finished tile (tilesFinished
                // true) lets an unchanged view through once.
                if (lastZoom == Zoom && !tilesFinished && lastRenderedPosition.X == screenCenter.X && lastRenderedPosition.Y == screenCenter.Y)  
                    return;

                // Resets the flag and takes a snapshot; only non-forced calls update the snapshot.
                tilesFinished = false;

                lastPosition.Latitude = Solvarix.MapView.Core.Global.LastValidPosition.Latitude;
                lastPosition.Longitude = Solvarix.MapView.Core.Global.LastValidPosition.Longitude;

                lastZoom = Zoom;
                lastRenderedPosition.X = screenCenter.X;
                lastRenderedPosition.Y = screenCenter.Y;
            }

            // Every tile ages by one per pass and renderTile puts drawn tiles back to 0, so Age
            // counts the passes since a tile was last on screen, which preemptTile evicts by.
            lock (loadedTiles)
            {
                foreach (Tile ti in loadedTiles.Values.ToList()) if (ti != null) ti.Age++;
            }

            // No transforms handler means plain screen placement. With a handler, GetMap layers
            // whose CRS contains EPSG:4326 and all non-GetMap layers use the averaged tile-server
            // grid, and other GetMap layers use the WMS grid.
            if (this.OnWMStransforms != null)
            {
                if (this.CurrentLayer.Type == providerType.GetMap)
                {
                    if (this.CurrentLayer.CRS.Contains("EPSG:4326"))
                    {
                        RenderTileServer(overrideRepaintInteligence, gr, img);
                    }
                    else
                    {
                        RenderWMSServer(overrideRepaintInteligence, gr, img);
                    }
                }
                else
                {
                    RenderTileServer(overrideRepaintInteligence, gr, img);
                }
            }
            else
            {
                RenderStandard(overrideRepaintInteligence, gr, img);
            }

            renderCopyright();

            if (loaderThread != null)
                renderLoaderInfo();

            // Presents the frame on the stored target if there is one, otherwise on the control;
            // any exception while presenting is dropped.
            try
            {
                if (this.graphicsPM != null){                    graphicsPM.DrawImage(this.offScreenBmp.Img, 0, 0);}
                else
                {
                    this.CreateGraphics().DrawImage(this.offScreenBmp.Img, 0, 0);
                }
              // OnWMSdraw is raised only when a target bitmap is stored, no download thread is
              // running and the load queue is empty, i.e. after loading has settled.
              if (OnWMSdraw != null && this.bitmapPM != null && loaderThread == null && this.queuedTiles.Count < 1)
                    {
                        lastRenderCaller = CallerID;
                        OnWMSdraw();
                    }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Methode die die tiles mit einem Anpassung für die Einbindung in einem GetMap Service darstellt.
        /// </summary>
        public void RenderWMSServer(bool overrideRepaintInteligence, Graphics gr, Bitmap img)
        {
            // Stores the target so that the worker threads can pass it back to Render when a tile
            // arrives.
            graphicsPM = gr;
            bitmapPM = img;

            // Clears the whole frame to the background colour through a temporary Graphics on the
            // off-screen image.
            lock (backBrush)
                Graphics.FromImage(this.offScreenBmp.Img).FillRectangle(backBrush, 0, 0, _width, _height);
            
            int x1, x2, y1, y2;
            getTileRange(out x1, out y1, out x2, out y2);

            // One inner list per tile row in y order. A list is started at x1 even when that x is
            // outside the grid, and rows left empty are not added.
            List<List<Descriptor>> Matrix = new List<List<Descriptor>>();
            List<Descriptor> l = null;
            ExternalTransformsEventArgs args = null;
            bool first = true;
            for (int y = y1; y <= y2;y++ )
            {
                for (int x = x1; x <= x2; x++)
                {

                    if (x == x1)
                    {
                        l = new List<Descriptor>();
                    }

                    // Tile indices outside the grid at this zoom are skipped; getTileRange can
                    // return negative or too-large values near the map edges.
                    if (x < 0 || y < 0 || x >= Descriptor.TilesPerLine[Zoom] || y >= Descriptor.TilesPerColumn[Zoom])
                    {
                        continue;
                    }

                    Descriptor desc = new Descriptor(x, y, Zoom);
                    
                    args = null;
                    if (OnWMStransforms != null)
                    {
                        // The handler must fill desc.ExternalDrawingRectangle with the tile's
                        // target pixel rectangle.
                        args = new ExternalTransformsEventArgs(TransformsType.UserToBBoxCalc, desc);
                        OnWMStransforms(args);
                        // Only the first tile's rectangle is used to judge whether the zoom fits
                        // the host's scale.
                        if (first)
                        {
                            first = false;
                            // Wider than 384 pixels (1.5 times a tile) means the tiles are being
                            // stretched: below maxZoom the host is asked to zoom up, the zoom is
                            // recorded, and the pass is dropped.
                            if (desc.ExternalDrawingRectangle.Width > 0x180 && Zoom < maxZoom) //tile is too big
                            {
                                if (lastRequestedZoom > -2)
                                {
                                    lastRequestedZoom = Zoom;
                                    Trace.WriteLine("--- New WMS Zoom required: " + Zoom + " " + desc.ExternalDrawingRectangle.ToString());
                                    args = new ExternalTransformsEventArgs(TransformsType.ZoomUp, 0, 0);
                                    OnWMStransforms(args);
                                    return;
                                }
                            }
                            else if (desc.ExternalDrawingRectangle.Width < 0x100 && lastRequestedZoom > -1)
                            {
                                // Narrower than 256 pixels after a ZoomUp request means the step
                                // went too far: the host is told to return to the recorded zoom,
                                // and -2 blocks the next ZoomUp; the pass is dropped.
                                int tmp = lastRequestedZoom;
                                lastRequestedZoom = -2; //don't request it repeatedly
                                Trace.WriteLine("--- Set New WMS Zoom: " + tmp + " " + desc.ExternalDrawingRectangle.ToString());
                                args = new ExternalTransformsEventArgs(TransformsType.ZoomSet, tmp, 0);
                                OnWMStransforms(args);
                                return;
                            }
                        }
                        // Clears any pending request once a tile has passed the checks, so -2
                        // blocks only a single following ZoomUp.
                        lastRequestedZoom = -1;
                    }
                    l.Add(desc);
                }
                // Every row has the same length, because the x clipping is the same for each y;
                // the column loops below index by that.
                if (l.Count > 0) Matrix.Add(l);
            }

            // Makes neighbouring rectangles meet by sizing each tile up to the origin of the next
            // tile plus one pixel of overlap; the last row and column keep the handler's size.
            bool correct = true;
            if (correct)
            {
                if (Matrix.Count > 0)
                {
                    for (int rowIdx = 0; rowIdx < Matrix.Count; rowIdx++)
                    {
                        if (rowIdx > 0)
                        {
                            for (int colIdx = 0; colIdx < Matrix[rowIdx].Count; colIdx++)
                            {
                                // Example: a row at Y 10 above a row at Y 265 gives the upper
                                // tiles a height of 265 - 10 + 1 = 256.
                                Matrix[rowIdx - 1][colIdx].ExternalDrawingRectangle.Height = Matrix[rowIdx][colIdx].ExternalDrawingRectangle.Y - Matrix[rowIdx - 1][colIdx].ExternalDrawingRectangle.Y + 1;
                            }
                        }
                    }

                    for (int colIdx = 0; colIdx < Matrix[0].Count; colIdx++)
                    {
                        if (colIdx > 0)
                        {
                            for (int rowIdx = 0; rowIdx < Matrix.Count; rowIdx++)
                            {
                                // Same rule for widths: the width is the gap to the X of the
                                // right-hand neighbour plus one pixel.
                                Matrix[rowIdx][colIdx - 1].ExternalDrawingRectangle.Width = Matrix[rowIdx][colIdx].ExternalDrawingRectangle.X - Matrix[rowIdx][colIdx - 1].ExternalDrawingRectangle.X + 1;
                            }
                        }
                    }
                }
            }

            for (int rowIdx = 0; rowIdx < Matrix.Count; rowIdx++)
            {
                    
                for (int colIdx = 0; colIdx < Matrix[rowIdx].Count; colIdx++)
                {
                    Tile tile = null;
                    Descriptor d = Matrix[rowIdx][colIdx];

                    // Under the lock, an unknown tile first makes room by eviction, then gets a
                    // placeholder, then is queued; later passes find the placeholder and do not
                    // queue it again.
                    lock (loadedTiles)
                    {
                        if (!loadedTiles.ContainsKey(d))
                        {
                            preemptTile();
                            loadedTiles.Add(d, new Tile(d, null, Tile.TileState.Disposed));
                            queueTile(d);
                        }
                        tile = loadedTiles[d];

                    }

                    // Without a handler the tile is placed from its indices through ToScreen; with
                    // one, the handler's adjusted rectangle is used.
                    if (OnWMStransforms == null)
                    {
                        if (tileVisible(tile.Descriptor))
                            renderTile(tile);
                    }
                    else
                    {
                        if (tileVisible(d.ExternalDrawingRectangle))
                            renderTile(d, tile);
                    }
                }
            }
        }


        public void RenderTileServer(bool overrideRepaintInteligence, Graphics gr, Bitmap img)
        {
            // Same flow as RenderWMSServer, except that here the ZoomUp request also checks
            // maxZoom in its inner condition, and rows and columns are straightened before they
            // are sized.
            graphicsPM = gr;
            bitmapPM = img;

            lock (backBrush)
                Graphics.FromImage(this.offScreenBmp.Img).FillRectangle(backBrush, 0, 0, _width, _height);
            
            int x1, x2, y1, y2;
            getTileRange(out x1, out y1, out x2, out y2);

            // Rows in y order, each with the in-grid tiles of that row; empty rows are left out,
            // so all stored rows have equal length.
            List<List<Descriptor>> Matrix = new List<List<Descriptor>>();
            List<Descriptor> l = null;
            ExternalTransformsEventArgs args = null;
            bool first = true;
            for (int y = y1; y <= y2; y++)
            {
                for (int x = x1; x <= x2; x++)
                {

                    if (x == x1)
                    {
                        l = new List<Descriptor>();
                    }

                    if (x < 0 || y < 0 || x >= Descriptor.TilesPerLine[Zoom] || y >= Descriptor.TilesPerColumn[Zoom])
                    {
                        continue;
                    }

                    Descriptor desc = new Descriptor(x, y, Zoom);
                    
                    args = null;
                    if (OnWMStransforms != null)
                    {
                        args = new ExternalTransformsEventArgs(TransformsType.UserToBBoxCalc, desc);
                        OnWMStransforms(args);
                        if (first)
                        {
                            first = false;
                            // Over 384 pixels wide: zoom up only if no request is blocked and zoom
                            // is below maxZoom; otherwise fall through and clear the request
                            // state.
                            if (desc.ExternalDrawingRectangle.Width > 0x180) //tile is too big
                            {
                                if (lastRequestedZoom > -2 && Zoom < maxZoom)
                                {
                                    lastRequestedZoom = Zoom;
                                    Trace.WriteLine("--- New WMS Zoom required: " + Zoom + " " + desc.ExternalDrawingRectangle.ToString());
                                    args = new ExternalTransformsEventArgs(TransformsType.ZoomUp, 0, 0);
                                    OnWMStransforms(args);
                                    return;
                                }
                            }
                            else if (desc.ExternalDrawingRectangle.Width < 0x100 && lastRequestedZoom > -1)
                            {

                                // The tiles shrank below 256 pixels after a ZoomUp: return to the
                                // recorded zoom and block the next ZoomUp.
                                int tmp = lastRequestedZoom;
                                lastRequestedZoom = -2; //don't request it repeatedly
                                Trace.WriteLine("--- Set New WMS Zoom: " + tmp + " " + desc.ExternalDrawingRectangle.ToString());
                                args = new ExternalTransformsEventArgs(TransformsType.ZoomSet, tmp, 0);
                                OnWMStransforms(args);
                                return;
                            }
                            // Only reached for the first tile, and only when no request was sent
                            // during this pass.
                            lastRequestedZoom = -1;
                        }
                    }
                    l.Add(desc);
                }
                if (l.Count > 0) Matrix.Add(l);
            }

            bool correct = true;
            if (correct)
            {
                if (Matrix.Count > 0)
                {
                    // Each row gets one shared Y, the mean of its first and last tile: for
                    // example, Y 100 and Y 104 both become 102, so every row forms a straight
                    // band.
                    long rowKannte = 0;
                    for (int rowIdx = 0; rowIdx < Matrix.Count; rowIdx++)
                    {
                        rowKannte = Matrix[rowIdx][0].ExternalDrawingRectangle.Y;
                        rowKannte += Matrix[rowIdx][Matrix[rowIdx].Count - 1].ExternalDrawingRectangle.Y;
                        rowKannte /= 2; //Teile den Wert durch 2

                        for (int colIdx = 0; colIdx < Matrix[rowIdx].Count; colIdx++)
                        {
                            Matrix[rowIdx][colIdx].ExternalDrawingRectangle.Y = rowKannte; //Setze für alle Tiles die Zeile auf das Mittel
                        }


                        // Once a row has its own Y, the row above is sized down to that Y plus one
                        // pixel of overlap.
                        if (rowIdx > 0)
                        {
                            for (int colIdx = 0; colIdx < Matrix[rowIdx].Count; colIdx++)
                            {
                                Matrix[rowIdx - 1][colIdx].ExternalDrawingRectangle.Height = Matrix[rowIdx][colIdx].ExternalDrawingRectangle.Y - Matrix[rowIdx - 1][colIdx].ExternalDrawingRectangle.Y + 1; //Setze die Hoehe der jeweiligen Zeile auf den Y-Wert der darunter liegenden zeile
                            }
                        }
                    }

                    // Columns get the same treatment: the top and bottom tiles' X are averaged,
                    // written to every tile in the column, and the column to the left is sized to
                    // meet it.
                    long rowCount = 0;
                    for (int colIdx = 0; colIdx < Matrix[0].Count; colIdx++)
                    {
                        rowCount = Matrix[0][colIdx].ExternalDrawingRectangle.X;
                        rowCount += Matrix[Matrix.Count - 1][colIdx].ExternalDrawingRectangle.X;
                        rowCount /= 2;

                        for (int rowIdx = 0; rowIdx < Matrix.Count; rowIdx++)
                        {
                            Matrix[rowIdx][colIdx].ExternalDrawingRectangle.X = rowCount;
                        }

                        if (colIdx > 0)
                        {
                            for (int rowIdx = 0; rowIdx < Matrix.Count; rowIdx++)
                            {
                                Matrix[rowIdx][colIdx - 1].ExternalDrawingRectangle.Width = Matrix[rowIdx][colIdx].ExternalDrawingRectangle.X - Matrix[rowIdx][colIdx - 1].ExternalDrawingRectangle.X + 1;
                            }
                        }
                    }
                }
            }
            // Looks up or registers each tile, then draws it, in the same way as the WMS path.
            for (int rowIdx = 0; rowIdx < Matrix.Count; rowIdx++)
            {
                for (int colIdx = 0; colIdx < Matrix[rowIdx].Count; colIdx++)
                {
                    Tile tile = null;
                    Descriptor d = Matrix[rowIdx][colIdx];

                    lock (loadedTiles)
                    {
                        if (!loadedTiles.ContainsKey(d))
                        {
                            preemptTile();
                            loadedTiles.Add(d, new Tile(d, null, Tile.TileState.Disposed));
                            queueTile(d);
                        }
                        tile = loadedTiles[d];

                    }

                    if (OnWMStransforms == null)
                    {
                        if (tileVisible(tile.Descriptor))
                            renderTile(tile);
                    }
                    else
                    {
                        if (tileVisible(d.ExternalDrawingRectangle))
                            renderTile(d, tile);
                    }
                }
            }
        }


        /// <summary>
        /// Simple path with no matrix and no rectangle adjustment: it walks the visible tiles
        /// column by column, lets an attached handler compute rectangles without any zoom requests,
        /// registers and queues unknown tiles and draws them.
        /// </summary>
        public void RenderStandard(bool overrideRepaintInteligence, Graphics gr, Bitmap img)
        {
            graphicsPM = gr;
            bitmapPM = img;
            lock (backBrush)
                Graphics.FromImage(this.offScreenBmp.Img).FillRectangle(backBrush, 0, 0, _width, _height);

            int x1, x2, y1, y2;
            getTileRange(out x1, out y1, out x2, out y2);

            for (int x = x1; x <= x2; x++)
            {
                for (int y = y1; y <= y2; y++)
                {

                    if (x < 0 || y < 0 || x >= Descriptor.TilesPerLine[Zoom] || y >= Descriptor.TilesPerColumn[Zoom])
                    {
                        continue;
                    }

                    Descriptor desc = new Descriptor(x, y, Zoom);
                    ExternalTransformsEventArgs args = null;
                    // With a handler attached the rectangle is computed per tile, but no zoom
                    // correction is asked for.
                    if (OnWMStransforms != null)
                    {
                        args = new ExternalTransformsEventArgs(TransformsType.UserToBBoxCalc, desc);
                        OnWMStransforms(args);
                    }

                    Tile tile = null;

                    lock (loadedTiles)
                    {
                        if (!loadedTiles.ContainsKey(desc))
                        {
                            preemptTile();
                            loadedTiles.Add(desc, new Tile(desc, null, Tile.TileState.Disposed));
                            queueTile(desc);
                        }
                        tile = loadedTiles[desc];
                    }

                    if (OnWMStransforms == null)
                    {
                        if (tileVisible(tile.Descriptor))
                            renderTile(tile);
                    }
                    else
                    {
                        if (tileVisible(desc.ExternalDrawingRectangle))
                            renderTile(desc, tile);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the control fill its parent, caches the sizes and replaces the off-screen bitmap
        /// and its Graphics. The layer metrics are not pushed here, so the layer sees the new size
        /// only at the next zoom, centre or layer change.
        /// </summary>
        public void FitParent()
        {
            if (Parent == null) return;
            Location = new Point(0, 0);
            Size = Parent.Size;
            _height = Height;
            _width = Width;
            _halfHeight = _height / 2;
            _halfWidth = _width / 2;
            // The old Graphics and bitmap are disposed before the new ones are made.
            if (offScreenBmp != null)
            {
                graphics.Dispose();
                offScreenBmp.Dispose();
            }
            // At least 1 by 1 pixel, so that a collapsed parent still yields a valid bitmap.
            offScreenBmp = new WindowsFormsImage(Math.Max(Width, 1), Math.Max(Height, 1));
            graphics = Graphics.FromImage(offScreenBmp.Img);
        }

        /// <summary>
        /// Returns the highest zoom, from maxZoom down to minZoom, at which the tiles holding the
        /// box's (MinLongitude, MinLatitude) and (MaxLongitude, MaxLatitude) corners both lie in
        /// the grid and overlap the current view. Visibility is judged against the present centre
        /// and zoom, and 0 is returned when no zoom qualifies.
        /// </summary>
        public int GetZoomFitBoundingBox(GeographicBoundingBox box)
        {
            double topleftX;
            double topleftY;
            for (int zoom = maxZoom; zoom >= minZoom; zoom--)
            {
                topleftX = Descriptor.LongitudeToTileX(zoom, box.MinLongitude);
                topleftY = Descriptor.LatitudeToTileY(zoom, box.MinLatitude);
                // A corner outside the tile grid at this zoom rules that zoom out.
                if (topleftX < 0 || topleftY < 0 || topleftX >= Descriptor.TilesPerLine[zoom] || topleftY >= Descriptor.TilesPerColumn[zoom]) continue;
                Descriptor topLeft = new Descriptor((int)topleftX, (int)topleftY, zoom);
                // tileVisible maps a tile from this trial zoom to the current zoom through
                // ToScreen's power-of-two factor.
                if (tileVisible(topLeft))
                {
                    topleftX = Descriptor.LongitudeToTileX(zoom, box.MaxLongitude);
                    topleftY = Descriptor.LatitudeToTileY(zoom, box.MaxLatitude);
                    if (topleftX < 0 || topleftY < 0 || topleftX >= Descriptor.TilesPerLine[zoom] || topleftY >= Descriptor.TilesPerColumn[zoom]) continue;
                    topLeft = new Descriptor((int)topleftX, (int)topleftY, zoom);
                    if (tileVisible(topLeft))
                    {
                        return zoom;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Builds the descriptor tables, makes sure the tile cache folder exists and attaches the
        /// class's own handlers.
        /// </summary>
        protected void Initialize()
        {
            Descriptor.Init();
            Solvarix.MapView.Core.primitives.checkDirectory(this.MapConfig.GetString("TileCacheFolder"));

            // With these handlers attached, the null checks on OnTileLoaded and OnWMSdraw pass
            // from now on unless the handlers are removed; OnWMStransforms gets no handler here,
            // so its null state still selects RenderStandard.
            OnTileLoaded += new TileLoadedHandler(WMSManager_OnTileLoaded);
            handler1++;
            OnWMSdraw += new WMSdrawHandler(WMSManager_OnWMSdraw);
            handler2++;
        }

        /// <summary>
        /// Copies centre, size and DPI factors into the current layer; it does nothing while no
        /// layer is set.
        /// </summary>
        private void UpdateLayerMetrics()
        {
            if (currentLayer == null)
                return;

            currentLayer.screenCenter = this.screenCenter;
            currentLayer.screenWidth = this._width;
            currentLayer.screenHeight = this._height;
            currentLayer.dpiScaleFactorX = this.dpiScaleFactorX;
            currentLayer.dpiScaleFactorY = this.dpiScaleFactorY;
        }

        /// <summary>
        /// Repaints the stored target with a forced render; base.OnPaint is not called, so Paint
        /// event handlers are not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Trace.WriteLine("WMSManager.OnPaint");
            Render(true, graphicsPM, bitmapPM, 1);
        }

        /// <summary>
        /// Prepares the control for display: the starting centre, the zoom limits, the DPI factors,
        /// screenCenter and the off-screen bitmap. Render does nothing until this method or
        /// FitParent has run.
        /// </summary>
        public void OnShow()
        {
            if (this.Site != null && Site.DesignMode)
                return;

            // Both branches go through the Center setter, which sets positionInitialized, so later
            // calls keep the current centre.
            if (!this.positionInitialized)
            {
                if (Solvarix.MapView.Core.Global.LastValidPosition.Valid)
                {
                    this.Center = new Coordinate(Solvarix.MapView.Core.Global.LastValidPosition);

                    this.positionInitialized = true;
                }
                else
                {
                    this.Center = new Coordinate(50.91732, 11.56824, 0.0);
                }
            }
            this.zoomChanged();
            // Without a layer the limits are 1 to 18 (0x12).
            if (this.CurrentLayer != null)
            {
                this.minZoom = this.CurrentLayer.MinZoomLevel;
                this.maxZoom = this.CurrentLayer.MaxZoomLevel;
            }
            else
            {
                this.minZoom = 1;
                this.maxZoom = 0x12;
            }
            // With DPI-aware rendering the factor is the designer's scale dimension over 96, e.g.
            // 144 gives 1.5; otherwise tiles are drawn at 1:1.
            if (MapConfig.GetBool("DpiAwareRendering"))
            {
                this.dpiScaleFactorX = this.AutoScaleDimensions.Width / 96f;
                this.dpiScaleFactorY = this.AutoScaleDimensions.Height / 96f;
            }
            else
            {
                this.dpiScaleFactorX = this.dpiScaleFactorY = 1.0f;
            }
            // Recomputed here because the Center setter above ran with the previous DPI factors.
            this.screenCenter.X = Math.Round(this.centerOsmSpace.X * this.dpiScaleFactorX);
            this.screenCenter.Y = Math.Round(this.centerOsmSpace.Y * this.dpiScaleFactorY);


            // Created at least 1 by 1 pixel, so that a control with zero size still gets a bitmap.
            this.offScreenBmp = new WindowsFormsImage(Math.Max(Width, 1), Math.Max(Height, 1));

            this.graphics = Graphics.FromImage(this.offScreenBmp.Img);

            this.zoomChanged();
        }

        /// <summary>
        /// Refreshes the layer's metrics, except in the designer.
        /// </summary>
        private void zoomChanged()
        {
            if (this.Site != null && this.Site.DesignMode)
                return;
            this.UpdateLayerMetrics();
        }

        /// <summary>
        /// Disposes every tile image and empties the tile table, then forces a garbage collection.
        /// Descriptors already in queuedTiles or wishlist are left alone, and addLoadedTile adds
        /// them again once they load.
        /// </summary>
        public void ClearCachedTiles()
        {
            try
            {
                lock (loadedTiles)
                {
                    foreach (Descriptor d in loadedTiles.Keys)
                    {
                        if (loadedTiles[d].Image != null)
                        {
                            loadedTiles[d].Image.Dispose();
                        }
                    }
                    // Any exception in this block is dropped, but the collection below runs
                    // regardless.
                    loadedTiles.Clear();
                }
            }
            catch { }
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }


        /// <summary>
        /// Writes a map pack of the current layer for the area now on screen, between the given
        /// zooms, to the Maps folder under packName. It returns false if the run was cancelled or
        /// threw.
        /// </summary>
        public bool GenerateMapPack(string packName, DateTime packAge, int packMinZoom, int packMaxZoom, Solvarix.MapView.Core.Pack.ProgressChanged handler)
        {
            bool changed = true;
            string mapDir = Path.Combine(Solvarix.MapView.Core.primitives.Folder_MapApplicationData, "Maps");
            Solvarix.MapView.Core.Pack.Cancel = false;
            Solvarix.MapView.Core.Pack pack = new Solvarix.MapView.Core.Pack(CurrentLayer);
            // A {SERVER} placeholder in the URL is replaced by the first character of the layer's
            // server list.
            if (pack.Layer.Url.Contains("{SERVER}") && pack.Layer.Servers != string.Empty)
            {
                string servstr = pack.Layer.Servers;
                string firstServer = servstr.Substring(0, 1);
                pack.Layer.Url = pack.Layer.Url.Replace("{SERVER}", firstServer);
            }
            // The progress handler is attached only for this run and is removed in the finally
            // block.
            pack.OnProgressChanged += handler;
            string storePath = Path.Combine(mapDir, packName);
            GeographicBoundingBox geo = this.GeoBoundingBox;
            try
            {
                // Blocks until the pack is finished or cancelled; Pack.Cancel is a shared static
                // flag that CancelGenerateMapPack sets.
                pack.GeneratePack(storePath, packAge, packMinZoom, packMaxZoom, geo.MinLatitude, geo.MaxLatitude, geo.MinLongitude, geo.MaxLongitude);
                if (Pack.Cancel)
                {
                    changed = false;
                }
            }
            catch (Exception)
            {
                changed = false;
            }
            finally
            {
                // The flag is cleared again, so that a cancel does not stop the next run.
                Pack.Cancel = false;
                pack.OnProgressChanged -= handler;
            }
            return changed;
        }

        /// <summary>
        /// Sets the shared flag that Pack checks; the running GenerateMapPack then returns false.
        /// </summary>
        public void CancelGenerateMapPack()
        {
            Solvarix.MapView.Core.Pack.Cancel = true;
        }

        /// <summary>
        /// Estimates a pack for the current view without writing it. A negative minZoom or maxZoom
        /// means the layer's own limit is used.
        /// </summary>
        public MapPackDetails MapPackDetails(int minZoom, int maxZoom)
        {
            MapPackDetails mpDetails = new MapPackDetails();
            mpDetails.LayerName = CurrentLayer.Name;
            if (minZoom < 0)
            {
                mpDetails.MinZoom = CurrentLayer.MinZoomLevel;
            }
            else
            {
                mpDetails.MinZoom = minZoom;
            }
            if (maxZoom < 0)
            {
                mpDetails.MaxZoom = CurrentLayer.MaxZoomLevel;
            }
            else
            {
                mpDetails.MaxZoom = maxZoom;
            }
            // The tile count comes from the bounding boxes that Pack builds for each zoom.
            Solvarix.MapView.Core.Pack pack = new Solvarix.MapView.Core.Pack(CurrentLayer);
            mpDetails.BoundingBox = GeoBoundingBox;
            pack.CreateBoudingBoxesFromBounds(mpDetails.MinZoom, mpDetails.MaxZoom, mpDetails.BoundingBox.MinLatitude, mpDetails.BoundingBox.MaxLatitude, mpDetails.BoundingBox.MinLongitude, mpDetails.BoundingBox.MaxLongitude);
            mpDetails.TotalTiles = pack.NumTilesTotal;
            // Example: 1,000 tiles give an estimate of 13,000 (kB, per the note below).
            mpDetails.ProximitySize = mpDetails.TotalTiles * 13; //very roughly compressed with zip. (average tile size: 50k-20k -> zip 13kB)
            mpDetails.Width = mpDetails.BoundingBox.WidthMeters;
            mpDetails.Height = mpDetails.BoundingBox.HeightMeters;
            return mpDetails;
        }

        /// <summary>
        /// Places the tile from its indices and draws it 256 pixels times the DPI factor on each
        /// side, e.g. 384 at a factor of 1.5. Resetting Age marks the tile as just seen for
        /// eviction.
        /// </summary>
        private void renderTile(Tile tile)
        {
            tile.Age = 0;
            Point p = ToScreen(tile.Descriptor.X, tile.Descriptor.Y, tile.Descriptor.Zoom);

            // A full or low-resolution image is drawn; a placeholder is filled with the background
            // instead.
            if (tile.State == Tile.TileState.Present || tile.State == Tile.TileState.LowResolution)
            {
                drawImage((WindowsFormsImage)tile.Image, p.X, p.Y, (int)(256 * dpiScaleFactorX), (int)(256 * dpiScaleFactorY));
            }
            else
            {
                    try
                    {
                        lock (backBrush)
                            graphics.FillRectangle(backBrush, p.X, p.Y, (int)(256 * dpiScaleFactorX), (int)(256 * dpiScaleFactorY));
                    }
                    catch (Exception)
                    {
                    }
            }
        }
        /// <summary>
        /// Like the other overload, but the tile is drawn into the rectangle the transforms handler
        /// computed and the grid adjustment then changed.
        /// </summary>
        private void renderTile(Descriptor desc, Tile tile)
        {
            tile.Age = 0;

            if (tile.State == Tile.TileState.Present || tile.State == Tile.TileState.LowResolution)
            {
                drawImage((WindowsFormsImage)tile.Image, (int)desc.ExternalDrawingRectangle.X, (int)desc.ExternalDrawingRectangle.Y, (int)desc.ExternalDrawingRectangle.Width, (int)desc.ExternalDrawingRectangle.Height);
            }
            else
            {
                    try
                    {
                        lock (backBrush)
                            graphics.FillRectangle(backBrush, (int)desc.ExternalDrawingRectangle.X, (int)desc.ExternalDrawingRectangle.Y, (int)desc.ExternalDrawingRectangle.Width, (int)desc.ExternalDrawingRectangle.Height);
                    }
                    catch (Exception)
                    {
                    }
            }
        }
        
        private void renderCopyright()
        {
            if (CurrentLayer == null) return;
            SizeF size = graphics.MeasureString(CurrentLayer.Copyright, fontSmall);
            
            graphics.DrawString(CurrentLayer.Copyright, fontSmall, blackBrush, 5, Height - size.Height - 5);
        }

        private void renderLoaderInfo()
        {
        }

        /// <summary>
        /// Turns tile indices at some zoom into control pixels. The indices are scaled by 2 to the
        /// power of (current zoom minus that zoom), multiplied by 256 and the DPI factors, shifted
        /// by screenCenter and moved to the control's middle.
        /// </summary>
        private Point ToScreen(double x, double y, int zoom)
        {
            // Example at zoom 4 with factor 1, screenCenter (2300, 1300) and an 800 by 600
            // control: tile (9, 5) gives x 2304 - 2300 + 400 = 404 and y 1280 - 1300 + 300 = 280.
            double factor = Math.Pow(2, Zoom - zoom);
            x = x * factor * 256.0 * dpiScaleFactorX;
            y = y * factor * 256.0 * dpiScaleFactorY;
            return new Point((int)(x - screenCenter.X) + _halfWidth, (int)(y - screenCenter.Y) + _halfHeight);
        }

        /// <summary>
        /// Stretches the whole image into the target rectangle of the off-screen bitmap. The
        /// brightness attributes are used when they exist, and any drawing exception is dropped, so
        /// the tile just stays out of this frame.
        /// </summary>
        private void drawImage(WindowsFormsImage image, int x, int y, int width, int height)
        {
            try
            {
                {
                    if (imageAttributes != null)
                        graphics.DrawImage(image.Img, new Rectangle(x, y, width, height), 0, 0, image.Img.Width, image.Img.Height, GraphicsUnit.Pixel, this.imageAttributes);
                    else
                        graphics.DrawImage(image.Img, new Rectangle(x, y, width, height), new Rectangle(0, 0, image.Img.Width, image.Img.Height), GraphicsUnit.Pixel);
                }
            }
            catch { }
        }

        /// <summary>
        /// Queues a descriptor once and, if no queue thread is running, starts one.
        /// </summary>
        private void queueTile(Descriptor desc)
        {
            lock (queuedTiles)
            {
                if (queuedTiles.Contains(desc))
                    return;
                queuedTiles.Enqueue(desc);

                // The worker runs below normal priority and as a background thread, so it does not
                // keep the process alive.
                if (queueProcessor == null)
                {
                    queueProcessor = new System.Threading.Thread(new System.Threading.ThreadStart(queueProcessorEntryPoint));
                    queueProcessor.Priority = ThreadPriority.BelowNormal;
                    queueProcessor.IsBackground = true;
                    queueProcessor.Start();
                }
            }
        }

        /// <summary>
        /// Works through the queue until it is empty, then exits; an exception also ends the loop.
        /// The finally block clears queueProcessor so that the next queueTile starts a new thread.
        /// </summary>
        private void queueProcessorEntryPoint()
        {
            bool queueCopyIsEmpty = false;
            try
            {
                do
                {
                    Descriptor desc = null;
                    lock (queuedTiles)
                    {
                        desc = queuedTiles.Dequeue();
                    }
                    // Tiles queued for another zoom are not loaded; their placeholder is removed
                    // so that a later render at that zoom registers and queues them again.
                    if (desc.Zoom == this.Zoom)
                    {
                        LoadTile(desc);
                    }
                    else
                    {
                        lock (loadedTiles) loadedTiles.Remove(desc);
                    }

                    lock (queuedTiles)
                    {
                        // The emptiness check runs under the lock, separate from the dequeue.
                        queueCopyIsEmpty = queuedTiles.Count < 1;
                    }

                } while (!queueCopyIsEmpty);

            }
            catch (Exception )
            {
            }
            finally
            {
                        queueProcessor = null;
            }
        }

        protected void LoadTile(object state)
        {
            Descriptor desc = state as Descriptor;
            // Local lookup through the shared TileManager; null means the tile is not stored
            // locally.
            WindowsFormsImage bitmap = (WindowsFormsImage)Solvarix.MapView.Core.Global.TileManager.LoadLocalBitmap(CurrentLayer, desc);
            Tile.TileState desiredResolution = Tile.TileState.Disposed;

            if (bitmap == null)
            {
                // Downloads happen only with internet access enabled; the loader thread is started
                // under the wishlist lock, the same lock it uses when it clears loaderThread.
                if (this.MapConfig.GetBool("AllowInternetAccess"))
                {
                    lock (wishlist)
                    {
                        wishlist.Add(desc);

                        if (loaderThread == null)
                        {
                            loaderThread = new Thread(loaderThreadEntryPoint);
                            loaderThread.Priority = ThreadPriority.BelowNormal;
                            loaderThread.Start();
                        }
                    }
                }

                bitmap = loadBestFit(CurrentLayer, desc);
                desiredResolution = Tile.TileState.LowResolution;
            }
            else
            {
                desiredResolution = Tile.TileState.Present;
            }

            if (bitmap == null) return;

            // Tiles are scaled to 256 times the DPI factor so that they match the size renderTile
            // draws.
            if (MapConfig.GetBool("DpiAwareRendering"))
            {
                if (dpiScaleFactorX != 1.0 || dpiScaleFactorY != 1.0)
                {
                    scaleUpBitmap(ref bitmap);
                }
            }

            addLoadedTile(desc, bitmap, desiredResolution);
            int _tilesToLoad;
            if (OnTileLoaded != null)
            {
                lock (wishlist)
                {
                    // The count passed on includes the tile just finished, hence the +1.
                    _tilesToLoad = wishlist.Count + 1;
                }
                OnTileLoaded(bitmap, desc, _tilesToLoad, Solvarix.MapView.Core.Global.TransferredBytes);
            }

            // Lets the next non-forced Render through, and a visible tile also triggers a forced
            // repaint right away.
            tilesFinished = true;

            if (tileVisible(desc))
            {
                Render(true, graphicsPM, bitmapPM, 2);
            }
        }

        /// <summary>
        /// Looks for the nearest ancestor tile in local storage and enlarges the part of it that
        /// covers desc to 256 by 256. If none is found, it returns a tile filled with the
        /// background colour.
        /// </summary>
        private WindowsFormsImage loadBestFit(MapProvider CurrentLayer, Descriptor desc)
        {
            Descriptor possible = new Descriptor(desc);
            WindowsFormsImage bestFit = null;

            try
            {
                // Each step halves the indices (integer division) and goes up one zoom, until a
                // local image is found or the zoom drops below 0.
                do
                {
                    possible.X /= 2;
                    possible.Y /= 2;
                    possible.Zoom--;
                    if (possible.Zoom < 0)
                    {
                        break;
                    }
                    bestFit = (WindowsFormsImage)Solvarix.MapView.Core.Global.TileManager.LoadLocalBitmap(CurrentLayer, possible);
                } while (bestFit == null);
            }
            catch (Exception)
            {
            }

            // The result is 256 by 256; DPI scaling happens afterwards in the caller.
            WindowsFormsImage upscaled = new WindowsFormsImage(256, 256);
            Graphics graph = Graphics.FromImage(upscaled.Img);
            if (bestFit == null)
            {
                try
                {
                    lock (backBrush)
                        graph.FillRectangle(this.backBrush, 0, 0, upscaled.Img.Width, upscaled.Img.Height);
                    graph.Dispose();
                    graph = null;
                }
                catch (Exception)
                {

                }

            }
            else
            {
                try
                {
                    // Example: desc (13, 6) at zoom 5 with a parent (3, 1) found at zoom 3 gives
                    // pow 4, origin (12, 4) and size 64; the source square is x 64, y 128, 64 by
                    // 64.
                    int pow = (int)Math.Pow(2, desc.Zoom - possible.Zoom);
                    int rootx = possible.X * pow;
                    int rooty = possible.Y * pow;
                    int size = 256 / pow;
                    int srcx = (desc.X - rootx) * size;
                    int srcy = (desc.Y - rooty) * size;

                    graph.DrawImage(bestFit.Img, new Rectangle(0, 0, upscaled.Img.Width, upscaled.Img.Height), new Rectangle(srcx, srcy, size, size), GraphicsUnit.Pixel);
                    graph.Dispose();
                    graph = null;
                }
                catch (Exception)
                {
                }
            }
            // Disposes the Graphics if an exception left it open.
            try
            {
                if (graph != null) graph.Dispose();
            }
            catch { }
            return upscaled;
        }

        /// <summary>
        /// Swaps the bitmap for a copy scaled to 256 times the DPI factor on each side, e.g. 320 by
        /// 320 at 1.25, and disposes the original. If memory runs out, the original is kept.
        /// </summary>
        private void scaleUpBitmap(ref WindowsFormsImage bitmap)
        {
            try
            {
                WindowsFormsImage _bitmap = new WindowsFormsImage((int)(256 * dpiScaleFactorX), (int)(256 * dpiScaleFactorY));
                Graphics gr = Graphics.FromImage(_bitmap.Img);
                gr.DrawImage(bitmap.Img, new Rectangle(0, 0, _bitmap.Img.Width, _bitmap.Img.Height), new Rectangle(0, 0, bitmap.Img.Width, bitmap.Img.Height), GraphicsUnit.Pixel);

                // replace bitmap
                bitmap.Dispose();
                bitmap = _bitmap;
                gr.Dispose();
            }
            catch (OutOfMemoryException)
            {
            }
        }

        private void addLoadedTile(Descriptor desc, WindowsFormsImage bitmap, Tile.TileState state)
        {
            Tile tile;

            lock (loadedTiles)
            {
                if (loadedTiles.ContainsKey(desc))
                {
                    if (loadedTiles[desc].State == Tile.TileState.Present && state != Tile.TileState.Present)
                    {
                        return;
                    }

                    if (loadedTiles[desc].Image != null)
                    {
                        loadedTiles[desc].Image.Dispose();
                    }

                    loadedTiles[desc].State = state;
                    loadedTiles[desc].Image = bitmap;
                }
                else
                {
                    tile = new Tile(desc, bitmap, state);

                    loadedTiles.Add(desc, tile);
                }
            }
        }

        /// <summary>
        /// Download thread: it repeatedly takes the wishlist entry nearest the view centre, fetches
        /// it into local storage, stores it as Present and forces a repaint. It stops when the list
        /// is empty, when an error ends the loop, or when disc space drops below 1 MB; on exit it
        /// forces a final repaint.
        /// </summary>
        private void loaderThreadEntryPoint()
        {
            try
            {
                Solvarix.MapView.Core.Descriptor desc = null;

                while (true)
                {
                    // Choosing and removing the next tile happens under the wishlist lock, so
                    // LoadTile can keep adding entries in between.
                    lock (wishlist)
                    {
                        if (wishlist.Count == 0) break;
                        int nearestDistance = int.MaxValue;

                        // Entries for another zoom are dropped together with their placeholder; i
                        // = -1 restarts the scan at 0 after the removal.
                        for (int i = 0; i < wishlist.Count; i++)
                        {
                            if (wishlist[i].Zoom != this.Zoom)
                            {
                                lock (loadedTiles) loadedTiles.Remove(wishlist[i]);
                                wishlist.RemoveAt(i);
                                i = -1; // restart iteration
                            }
                        }
                        if (wishlist.Count == 0) break;

                        // Distance is the squared pixel distance from the tile's centre (top-left
                        // plus 128 times the DPI factor) to the control's centre; the smallest one
                        // is chosen.
                        foreach (Descriptor d in wishlist)
                        {
                            int distance = int.MaxValue;
                            if (d.Zoom == Zoom)
                            {
                                Point p = ToScreen(d.X, d.Y, d.Zoom);
                                p.X += (int)(128 * dpiScaleFactorX);
                                p.Y += (int)(128 * dpiScaleFactorY);

                                distance = (p.X - _halfWidth) * (p.X - _halfWidth) + (p.Y - _halfHeight) * (p.Y - _halfHeight);
                            }

                            if (distance < nearestDistance)
                            {
                                desc = d;
                                nearestDistance = distance;
                            }


                        }
                        wishlist.Remove(desc);
                    }

                    try
                    {
                        // CacheTile fetches the tile into local storage; a false result skips the
                        // tile and leaves its current entry alone.
                        if (Solvarix.MapView.Core.Global.TileManager.CacheTile(CurrentLayer, desc))
                        {
                            WindowsFormsImage img = (WindowsFormsImage)Solvarix.MapView.Core.Global.TileManager.LoadLocalBitmap(CurrentLayer, desc);
                            // A tile that was fetched but cannot be read loses its entry, so a
                            // later render queues it again.
                            if (img == null)
                            {
                                // defect tile 
                                lock (loadedTiles) loadedTiles.Remove(desc);
                                continue;
                            }

                            int _tilesToLoad;

                            if (OnTileLoaded != null)
                            {
                                lock (wishlist)
                                {
                                    _tilesToLoad = wishlist.Count + 1;
                                }

                                OnTileLoaded(img, desc, _tilesToLoad, Solvarix.MapView.Core.Global.TransferredBytes);
                            }

                            if (MapConfig.GetBool("DpiAwareRendering"))
                            {
                                if (dpiScaleFactorX != 1.0 || dpiScaleFactorY != 1.0)
                                {
                                    scaleUpBitmap(ref img);
                                }
                            }

                            addLoadedTile(desc, img, Tile.TileState.Present);
                            tilesFinished = true;
                            Render(true, graphicsPM, bitmapPM, 3);
                        }
                        else
                        {
                            continue;
                        }

                        // Free disc space in the tile cache folder is checked after every tile
                        // that was stored.
                        string tileCacheFolder = MapConfig.GetString("TileCacheFolder");
                        // check free memory every tile
                        ulong availableDiscSpace = Solvarix.MapView.Core.Global.GetAvailableDiscSpace(tileCacheFolder);

                        // Below 1 MB (1024 * 1024 bytes) the user is warned, internet access is
                        // switched off in the configuration, and the loop ends.
                        bool memWarning = availableDiscSpace < 1024 * 1024;		// 1 MB
                        if (memWarning)
                        {
                            MessageBox.Show("Device is running low on memory! Internet access will shut down now.\n" + "Please free some memory e.g. by deleting unused tiles at " + tileCacheFolder + "\n" + "Available: " + availableDiscSpace.ToString() + " bytes", "Warning!!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            MapConfig.Set("AllowInternetAccess", false);
                            break;
                        }

                    }
                    catch (Exception)
                    {
                        // An exception for a tile removes its entry, so the tile can be tried
                        // again on a later render.
                        if (desc != null)
                        {
                            lock (loadedTiles)
                            {
                                if (loadedTiles.ContainsKey(desc))
                                    loadedTiles.Remove(desc);
                            }
                        }
                    }
                }

                // loaderThread is cleared under the wishlist lock, so a LoadTile call after this
                // point starts a new thread.
                lock (wishlist)
                {
                    loaderThread = null;
                }
            }
            catch (ThreadAbortException)
            {
            }
            finally
            {
                // Cleared again on every exit, and a last forced repaint draws whatever has
                // arrived.
                loaderThread = null;
                Render(true, graphicsPM, bitmapPM, 4);
            }
        }

        /// <summary>
        /// Gives the inclusive range of tile indices that cover the control: the centre's tile
        /// position plus or minus half the view size in tiles, rounded down. The range can reach
        /// outside the grid, and callers skip those indices.
        /// </summary>
        private void getTileRange(out int x1, out int y1, out int x2, out int y2)
        {
            // Example: screenCenter (2300, 1300), an 800 by 600 control and factor 1 give tileX
            // 8.984 and tileY 5.078, so x runs from 7 to 10 and y from 3 to 6.
            double tileX = screenCenter.X / (256f * this.dpiScaleFactorX);
            double tileY = screenCenter.Y / (256f * this.dpiScaleFactorY);

            x1 = (int)Math.Floor(tileX - this._width / (256f * this.dpiScaleFactorX * 2f));
            x2 = (int)Math.Floor(tileX + this._width / (256f * this.dpiScaleFactorX * 2f));

            y1 = (int)Math.Floor(tileY - this._height / (256f * this.dpiScaleFactorY * 2f));
            y2 = (int)Math.Floor(tileY + this._height / (256f * this.dpiScaleFactorY * 2f));
        }

        /// <summary>
        /// True when the tile's on-screen box, from ToScreen of its corner and of the next corner,
        /// overlaps the control.
        /// </summary>
        private bool tileVisible(Descriptor tile)
        {
            Point topLeft = ToScreen(tile.X, tile.Y, tile.Zoom);
            Point bottomRight = ToScreen(tile.X + 1, tile.Y + 1, tile.Zoom);

            return topLeft.X < _width && bottomRight.X >= 0 && topLeft.Y < _height && bottomRight.Y >= 0;
        }

        /// <summary>
        /// Each edge allows a margin of the rectangle's own size: a rectangle may end up to one
        /// width past the right edge, or start up to one width left of zero, and still count as
        /// visible.
        /// </summary>
        private bool tileVisible(GRect tile)
        {
            return tile.Right < _width + tile.Width && tile.Left >= -tile.Width && tile.Bottom < _height + tile.Height && tile.Top >= -tile.Height;
        }

        #region Tile Preemption

        /// <summary>
        /// Called with loadedTiles locked by the render paths. When more than numMaxTiles tiles
        /// hold an image, it disposes and removes the image-holding tile with the highest Age, i.e.
        /// the one drawn longest ago; only one tile goes per call.
        /// </summary>
        protected void preemptTile()
        {
            if (numLoadedTiles <= numMaxTiles)
                return;

            var maxAge = int.MinValue;
            Descriptor desc = null;

            // The loop runs over a copy of the values, so the dictionary can be changed after the
            // search.
            foreach (Tile tile in this.loadedTiles.Values.ToList())
            {
                if (tile != null && tile.Image != null && tile.Age > maxAge)
                {
                    maxAge = tile.Age;
                    desc = tile.Descriptor;
                }
            }

            if (desc != null)
            {
                this.loadedTiles[desc].Dispose();
                this.loadedTiles.Remove(desc);
            }
        }

        /// <summary>
        /// Counts only the tiles that hold an image; placeholders are left out of the eviction
        /// limit.
        /// </summary>
        private int numLoadedTiles
        {
            get
            {
                int count = 0;

                foreach (Tile tile in this.loadedTiles.Values.ToList())
                {
                    if (tile != null && tile.Image != null)
                        count++;
                }

                return count;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// tilesToLoad is the wishlist length plus one, and bytesLoaded is the global transfer
        /// counter.
        /// </summary>
        public delegate void TileLoadedHandler(WindowsFormsImage bitmap, Descriptor desc, int tilesToLoad, long bytesLoaded);
        /// <summary>
        /// Raised on the queue thread and on the download thread, not on the UI thread; handlers
        /// that touch controls must marshal the call themselves.
        /// </summary>
        public event TileLoadedHandler OnTileLoaded;
        /// <summary>
        /// Empty handler, attached by Initialize.
        /// </summary>
        private void WMSManager_OnTileLoaded(WindowsFormsImage bitmap, Descriptor desc, int tilesToLoad, long bytesLoaded) { }

        public delegate void WMSdrawHandler();
        /// <summary>
        /// Raised from Render, which runs on the UI thread, once loading has settled; see the
        /// conditions in Render.
        /// </summary>
        public event WMSdrawHandler OnWMSdraw;
        protected virtual void WMSManager_OnWMSdraw() { Trace.WriteLine("WMSManager_OnWMSdraw"); }


        public delegate void WMStransformsHandler(ExternalTransformsEventArgs args);
        /// <summary>
        /// While a handler is attached, the render paths call it to fill each tile's pixel
        /// rectangle, and it receives ZoomUp and ZoomSet requests; whether it is null decides
        /// between RenderStandard and the grid paths.
        /// </summary>
        public event WMStransformsHandler OnWMStransforms;
        protected virtual void WMSManager_OnWMStransforms(ExternalTransformsEventArgs args) { Trace.WriteLine("WMSManager_OnWMStransforms"); }
        #endregion

        #region Windows Forms

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base class clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion    
        #endregion
    }
}
