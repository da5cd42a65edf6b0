using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using GalsaNor;
using PEFolders;
using Solvarix.MapView.Core;
using Solvarix.MapView.WindowsForms;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: editing tools and background maps.
    /// </summary>
    public partial class intaface
    {
        // the graphics addgfxselectortool offers, and what it answers with
        List<int> gfxselect = new List<int>();
        ReplaceSectionSpec gfxselectspec;
        GeneralSignalPlus gfxselectsignal;

        // RedrawMap is drawing the background map (it draws the survey over it itself)
        bool wmsdrawing;

        #region GIS rows and background graphics
        /// <summary>
        /// The graphics a GIS record points at (its second column, "3,7"); none for a row that
        /// is not there.
        /// </summary>
        public List<int> GISRowGraphics(string tablename, int row)
        {
            List<int> gfx = new List<int>();
            DataTable t = gismain.GetDataTable(tablename);
            if (t == null || row < 0 || row >= t.Rows.Count || t.Rows[row].RowState == DataRowState.Deleted) return gfx;
            foreach (string p in t.Rows[row][1].ToString().Split(','))
            {
                int g;
                if (int.TryParse(p.Trim(), out g)) gfx.Add(g);
            }
            return gfx;
        }

        /// <summary>
        /// The live graphics that records of the background (imported) GIS tables describe.
        /// </summary>
        List<int> BackgroundGraphics()
        {
            List<int> gfx = new List<int>();
            List<int> live = st.LiveGraphics();
            foreach (string name in gismain.GIS_GetAvailableTableNames(false, true, true, true, true))
            {
                for (int r = 0; r < gismain.GetDataTable(name).Rows.Count; r++)
                {
                    foreach (int g in GISRowGraphics(name, r))
                        if (live.Contains(g) && !gfx.Contains(g)) gfx.Add(g);
                }
            }
            return gfx;
        }

        /// <summary>
        /// The next tap picks the nearest background graphic and shows it; a survey without
        /// background GIS records says so.
        /// </summary>
        public void Request_Mouse_Coord_for_Nearest_backgroundgraphic()
        {
            if (BackgroundGraphics().Count == 0)
            {
                SendTopMessageStripEvent(AATools.GetTrText("_NoBackgroundGfx", "No background graphics in this survey"), true, 3000, false);
                return;
            }
            StartTool(edittool.backgroundgraphic);
        }

        /// <summary>
        /// The bounds of a record of the area manager's background table (its graphics); an
        /// invalid box when it has none.
        /// </summary>
        public rboxrec GetDbackObjectBounds(int index)
        {
            rboxrec box = st.GetBoundsForGraphics(GISRowGraphics(AreaManGlobal.dbname, index));
            return box ?? new rboxrec(double.NaN, double.NaN, double.NaN, double.NaN);
        }
        #endregion

        #region texts and symbols; menus without a module here
        /// <summary>
        /// The live texts (T) or placed symbols of the survey, and their names for a list: the
        /// text or symbol name with its point number.
        /// </summary>
        List<int> Placed<T>(List<string> names) where T : graphics
        {
            List<int> found = new List<int>();
            foreach (int gi in st.LiveGraphics())
            {
                graphics g = st.WRAP.GFX_GetData(gi);
                if (!(g is T) || g.nodes.Count == 0) continue;
                found.Add(gi);
                names.Add((g is graphicstext ? ((graphicstext)(object)g).text : ((graphicssymbol)(object)g).symbolname) + " (" + st.NodeInfo(g.nodes[0]).name + ")");
            }
            return found;
        }

        /// <summary>
        /// Edit > adjust text: the text chosen from the survey's texts is adjusted (TextAdjust);
        /// a survey without texts says so.
        /// </summary>
        public void respond_menu_textadjust()
        {
            List<string> names = new List<string>();
            List<int> texts = Placed<graphicstext>(names);
            if (texts.Count == 0)
            {
                messx_Simple(AATools.GetTrText("_NoTexts", "This survey holds no texts to adjust."), AATools.GetTrText("_TextAdjust", "Text"));
                return;
            }
            Form_GeneralChoose fgc = new Form_GeneralChoose(names, AATools.GetTrText("_TextAdjust", "Text"), 9f);
            if (global.Show_Dialog(fgc) != System.Windows.Forms.DialogResult.OK || fgc.selection < 0) return;
            TextAdjust(texts[fgc.selection], true);
        }

        /// <summary>
        /// The words of text gfxindex on the keyboard, with rotation its rotation on the angle pad.
        /// </summary>
        public void TextAdjust(int gfxindex, bool rotation)
        {
            graphicstext gt = st.WRAP.GFX_GetData(gfxindex) as graphicstext;
            if (gt == null) return;
            form_popkeyboard kb = new form_popkeyboard(gt.text, "");
            if (global.Show_Dialog(kb) == System.Windows.Forms.DialogResult.OK) gt.text = kb.backstring;
            if (rotation)
            {
                string shown = "";
                primitives.DisplayAngle(gt.rotation, ref shown, global.angleunit);
                form_keypad7angle ka = new form_keypad7angle(AATools.GetTrText("_gl_Angle", "Rotation"), shown, global.angleunit, true);
                if (global.Show_Dialog(ka) == System.Windows.Forms.DialogResult.OK) gt.rotation = ka.outputindegrees;
            }
            global.modified = true;
            RedrawMap(RedrawMapMode.full, 0);
        }

        /// <summary>
        /// Edit > adjust symbol: the symbol chosen from the survey's placed symbols gets the
        /// symbol adjustment (MBmodal_SymAdjust); a survey without placed symbols says so.
        /// </summary>
        public void respond_menu_symboladjust()
        {
            List<string> names = new List<string>();
            List<int> symbols = Placed<graphicssymbol>(names);
            if (symbols.Count == 0)
            {
                messx_Simple(AATools.GetTrText("_NoSymbols", "This survey holds no placed symbols to adjust."), AATools.GetTrText("_SymbolAdjust", "Symbol"));
                return;
            }
            Form_GeneralChoose fgc = new Form_GeneralChoose(names, AATools.GetTrText("_SymbolAdjust", "Symbol"), 9f);
            if (global.Show_Dialog(fgc) != System.Windows.Forms.DialogResult.OK || fgc.selection < 0) return;
            new MBmodal_SymAdjust(this, symbols[fgc.selection], null).Present();
        }

        // No terrain model or geophysics device is served: the menus say so.

        public void respond_menu_DTM()
        {
            messx_Simple(AATools.GetTrText("_NoDTM", "No terrain model (DTM) module is installed."), AATools.GetTrText("_Notavail", "Not available"));
        }

        public void respond_menu_geophysics()
        {
            messx_Simple(AATools.GetTrText("_NoGeophysics", "No geophysics device is supported."), AATools.GetTrText("_Notavail", "Not available"));
        }

        /// <summary>
        /// The symbol library of the survey: the symbol files (.sdn) of the configfiles folder
        /// are offered, the one chosen gives the survey its symbols; none installed says so.
        /// </summary>
        public void respond_menu_gfxsymbol()
        {
            List<string> files = FilesForFilter(PE_folders.Folder_Configfiles, "SDN|*.sdn", 0);
            if (files.Count == 0)
            {
                messx_Simple(AATools.GetTrText("_NoSymbolLib", "No symbol library is installed."), AATools.GetTrText("_Symbols", "Symbols"));
                return;
            }
            List<string> names = new List<string>();
            foreach (string f in files) names.Add(SafePath.GetFileNameWithoutExtension(f) + " (" + symbol.Read(f).Count + ")");
            Form_GeneralChoose fgc = new Form_GeneralChoose(names, AATools.GetTrText("_Symbols", "Symbols"), 9f, Math.Max(0, files.FindIndex(f => string.Compare(f, st.FileName_Symbol, StringComparison.OrdinalIgnoreCase) == 0)));
            if (global.Show_Dialog(fgc) != System.Windows.Forms.DialogResult.OK || fgc.selection < 0) return;
            st.LoadSymbols(files[fgc.selection]);
            global.modified = true;
        }

        /// <summary>
        /// A text changed in a picker: the survey is drawn again with it.
        /// </summary>
        public void remote_textadjust2(int gfxindex, graphicstext text, object source)
        {
            RedrawMap(RedrawMapMode.full, 0);
        }
        #endregion

        #region shapes and layers
        /// <summary>
        /// The shape files of the import folder; the one chosen is added to the survey.
        /// </summary>
        public void respond_menu_shapelist()
        {
            string folder = PE_folders.Folder_Import;
            List<string> files = FilesForFilter(folder, "SHP|*.shp", 0);
            if (files.Count == 0)
            {
                messx_Simple(AATools.GetTrText("_NoShapes", "No shape files in") + "\r\n" + folder, AATools.GetTrText("_ShapeList", "Shapes"));
                return;
            }
            List<string> names = new List<string>();
            foreach (string f in files) names.Add(SafePath.GetFileName(f));
            Form_GeneralChoose fgc = new Form_GeneralChoose(names, AATools.GetTrText("_ShapeList", "Shapes"), 9f);
            if (global.Show_Dialog(fgc) != System.Windows.Forms.DialogResult.OK || fgc.selection < 0) return;
            ImportFile(files[fgc.selection], exchange.ReadShape, "SHP");
        }

        /// <summary>
        /// The survey's layers, each shown or hidden: a choice turns it over, until Cancel.
        /// </summary>
        public void addlayertoolbox()
        {
            if (st.layers.Count == 0)
            {
                messx_Simple(AATools.GetTrText("_NoLayers", "This survey has no layers."), AATools.GetTrText("_Layers", "Layers"));
                return;
            }
            int last = 0;
            while (true)
            {
                List<string> names = new List<string>();
                foreach (layerrec l in st.layers) names.Add((l.visible ? "[x] " : "[  ] ") + (l.name.Length > 0 ? l.name : "-"));
                Form_GeneralChoose fgc = new Form_GeneralChoose(names, AATools.GetTrText("_Layers", "Layers"), 9f, last);
                if (global.Show_Dialog(fgc) != System.Windows.Forms.DialogResult.OK || fgc.selection < 0) break;
                last = fgc.selection;
                st.layers[last].visible = !st.layers[last].visible;
                RedrawMap(RedrawMapMode.full, 0);
            }
        }
        #endregion

        #region section replacement
        /// <summary>
        /// The live graphics holding both nodes of spec: lines and areas when the new section is
        /// collected next (replacement), areas only for a split. With reversewind the nodes may
        /// come in either order along the graphic, else the start first.
        /// </summary>
        public List<int> Request_PolyGraphics_ContainingStartEndNodes(ReplaceSectionSpec spec, bool reversewind, bool collectfirst)
        {
            List<int> polys = new List<int>();
            foreach (int gi in st.LiveGraphics())
            {
                graphics g = st.WRAP.GFX_GetData(gi);
                if (g.id != graphic.area && (g.id != graphic.line || !collectfirst)) continue;
                int s = g.nodes.IndexOf(spec.StartNodeIndex), e = g.nodes.IndexOf(spec.EndNodeIndex);
                if (s < 0 || e < 0 || (!reversewind && s > e)) continue;
                polys.Add(gi);
            }
            return polys;
        }

        /// <summary>
        /// Several graphics hold the section: the user picks one, from a list on the panel
        /// (global.usePanelGFXselect) or by a tap on the map; returnsignal then carries spec
        /// with it.
        /// </summary>
        public void addgfxselectortool(List<int> gfxindices, GeneralSignalPlus returnsignal, ReplaceSectionSpec spec)
        {
            if (global.usePanelGFXselect)
            {
                List<string> names = new List<string>();
                foreach (int gi in gfxindices)
                {
                    List<string> details = GraphicDetails(gi);
                    names.Add(st.WRAP.GFX_GetData(gi).id.ToString() + "  " + details[0] + "  " + details[details.Count - 1]);
                }
                Form_GeneralChoose fgc = new Form_GeneralChoose(names, AATools.GetTrText("_SelectGraphic", "Graphic"), 9f, 0);
                if (global.Show_Dialog(fgc) != System.Windows.Forms.DialogResult.OK || fgc.selection < 0) return;
                spec.GFXindex = gfxindices[fgc.selection];
                SendGeneralSignalPlus(this, returnsignal, spec);
                return;
            }
            StartTool(edittool.gfxselect);
            gfxselect = new List<int>(gfxindices);
            gfxselectspec = spec;
            gfxselectsignal = returnsignal;
        }

        /// <summary>
        /// The section of an area between its two nodes runs two ways round: the user chooses
        /// the one to replace (by their lengths); then the replacement is collected. A line has
        /// one way.
        /// </summary>
        public void respond_selectroute(ReplaceSectionSpec spec)
        {
            graphics g = st.WRAP.GFX_GetData(spec.GFXindex);
            if (g == null) return;
            if (g.id == graphic.area)
            {
                List<int> ring = g.nodes;
                int s = ring.IndexOf(spec.StartNodeIndex), e = ring.IndexOf(spec.EndNodeIndex);
                List<int> forward = new List<int>();
                for (int i = s; ; i = (i + 1) % ring.Count)
                {
                    forward.Add(ring[i]);
                    if (i == e) break;
                }
                double one = exchange.Length(st.CoordsOf(forward), false);
                double two = exchange.Length(st.CoordsOf(ring), true) - one;
                int choice = messx_2Choice(null, "1: " + one.ToString("F3", CultureInfo.InvariantCulture) + " " + GetSurveyUnitSuffix(),
                    "2: " + two.ToString("F3", CultureInfo.InvariantCulture) + " " + GetSurveyUnitSuffix(), AATools.GetTrText("_SelectRoute", "Section to replace"));
                if (choice != 0 && choice != 1) return;
                spec.reversewind = choice == 1;
            }
            SendGeneralSignalPlus(this, GeneralSignalPlus.PolyGraphics_ConfirmEscodeResult, spec);
        }
        #endregion

        #region background maps
        /// <summary>
        /// The background map layers the user may show, one a line in the map data folder:
        /// name|url|servers|type (tile or getmap)|crs|min zoom|max zoom|copyright. A tile url
        /// holds {X}, {Y}, {ZOOM} (and {SERVER}, one letter of servers); a GetMap url is the
        /// request without SRS, BBOX, WIDTH and HEIGHT. Lines starting with # are notes.
        /// </summary>
        public static string MapLayersFile
        {
            get { return PE_folders.Folder_MapApplicationData + "\\MapLayers.txt"; }
        }

        public static List<MapProvider> MapLayers()
        {
            List<MapProvider> layers = new List<MapProvider>();
            if (!File.Exists(MapLayersFile)) return layers;
            foreach (string line in File.ReadAllLines(MapLayersFile))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string[] f = line.Split('|');
                if (f.Length < 2) continue;
                MapProvider mp = new MapProvider();
                mp.Name = f[0].Trim();
                mp.Url = f[1].Trim();
                if (f.Length > 2) mp.Servers = f[2].Trim();
                if (f.Length > 3 && f[3].Trim().ToLower() == "getmap") mp.Type = providerType.GetMap;
                if (f.Length > 4 && f[4].Trim().Length > 0) mp.CRS = f[4].Trim();
                if (f.Length > 5) mp.MinZoomLevel = (int)primitives.getdouble(f[5], mp.MinZoomLevel);
                if (f.Length > 6) mp.MaxZoomLevel = (int)primitives.getdouble(f[6], mp.MaxZoomLevel);
                if (f.Length > 7) mp.Copyright = f[7].Trim();
                layers.Add(mp);
            }
            return layers;
        }

        /// <summary>
        /// Chooses the background map shown under the survey, or none.
        /// </summary>
        public void respond_menu_backgroundmaps()
        {
            string title = AATools.GetTrText("form_backgroundDmaps", "Background maps");
            List<MapProvider> layers = MapLayers();
            if (layers.Count == 0)
            {
                messx_Simple(AATools.GetTrText("_NoMapLayers", "No background maps are set up; they are listed in") + "\r\n" + MapLayersFile, title);
                return;
            }
            List<string> names = new List<string>();
            names.Add(AATools.GetTrText("_None", "None"));
            int current = 0;
            foreach (MapProvider mp in layers)
            {
                names.Add(mp.Name);
                if (WMS != null && WMS.CurrentLayer != null && WMS.CurrentLayer.Name == mp.Name) current = names.Count - 1;
            }
            Form_GeneralChoose fgc = new Form_GeneralChoose(names, title, 9f, current);
            if (global.Show_Dialog(fgc) != System.Windows.Forms.DialogResult.OK || fgc.selection < 0) return;
            ShowBackgroundMap(fgc.selection == 0 ? null : layers[fgc.selection - 1]);
        }

        /// <summary>
        /// Shows layer under the survey (null: no background map). The map control stays hidden
        /// on the canvas: it draws into the canvas buffer as its tiles arrive.
        /// </summary>
        public void ShowBackgroundMap(MapProvider layer)
        {
            if (canvas == null) return;
            if (layer == null)
            {
                if (WMS != null)
                {
                    canvas.Controls.Remove(WMS);
                    WMS.Dispose();
                    WMS = null;
                }
                RedrawMap(RedrawMapMode.full, 0);
                return;
            }
            if (WMS == null)
            {
                WMS = new WMSManager();
                WMS.Visible = false;
                canvas.Controls.Add(WMS);
                // tiles arriving on the loader thread are drawn through the control's handle
                IntPtr handle = WMS.Handle;
                WMS.FitParent();
                WMS.OnWMStransforms += new WMSManager.WMStransformsHandler(BackgroundMapTransforms);
                WMS.OnWMSdraw += new WMSManager.WMSdrawHandler(BackgroundMapDrawn);
            }
            WMS.ClearCachedTiles();
            WMS.CurrentLayer = layer;
            WMS.OnShow();
            RedrawMap(RedrawMapMode.full, 0);
        }

        void DrawBackgroundMap()
        {
            SetWmsZoomAndCenter(false, 0);
            wmsdrawing = true;
            try
            {
                WMS.Render(true, canvas.bitmapgraphics, canvas.bitmap, 20);
            }
            catch (Exception ex)
            {
                primitives.diagnostic("background map: " + ex.Message);
            }
            finally
            {
                wmsdrawing = false;
            }
        }

        /// <summary>
        /// The canvas point of a tile corner (tile units at zoom) in the survey's view.
        /// </summary>
        public System.Drawing.PointF TileCornerOnCanvas(double x, double y, int zoom)
        {
            earthcoord e = new earthcoord(primitives.DegreesToRadians(Descriptor.TileYToLatitude(zoom, y)), primitives.DegreesToRadians(Descriptor.TileXToLongitude(zoom, x)), 0);
            coord c = CoordinateSystem.DeriveCoordFromWGS84(e);
            return global.t.UserToPixelF(c.x, c.y);
        }

        /// <summary>
        /// The map control asks where a tile goes on the canvas, or for a finer or coarser zoom
        /// (then it is drawn again at that zoom).
        /// </summary>
        void BackgroundMapTransforms(ExternalTransformsEventArgs args)
        {
            switch (args.Type)
            {
                case TransformsType.UserToBBoxCalc:
                    {
                        Descriptor d = args.Descriptor;
                        System.Drawing.PointF tl = TileCornerOnCanvas(d.X, d.Y, d.Zoom), br = TileCornerOnCanvas(d.X + 1, d.Y + 1, d.Zoom);
                        d.ExternalDrawingRectangle.X = (long)Math.Round(tl.X);
                        d.ExternalDrawingRectangle.Y = (long)Math.Round(tl.Y);
                        d.ExternalDrawingRectangle.Width = (long)Math.Round(br.X - tl.X);
                        d.ExternalDrawingRectangle.Height = (long)Math.Round(br.Y - tl.Y);
                        break;
                    }
                case TransformsType.ZoomUp:
                    WMS.Zoom = WMS.Zoom + 1;
                    WMS.Render(true, canvas.bitmapgraphics, canvas.bitmap, 21);
                    break;
                case TransformsType.ZoomSet:
                    WMS.Zoom = args.Zoom;
                    WMS.Render(true, canvas.bitmapgraphics, canvas.bitmap, 22);
                    break;
            }
        }

        /// <summary>
        /// The map control drew its last arrived tiles into the canvas buffer: the survey goes
        /// over them again.
        /// </summary>
        void BackgroundMapDrawn()
        {
            if (wmsdrawing || canvas == null || canvas.IsDisposed || canvas.bitmapgraphics == null) return;
            lock (canvas.bitmap)
            {
                if (ValidSectionViewIndex) return;
                st.Draw(canvas.bitmapgraphics, this, true);
            }
            canvas.RefreshAll();
        }
        #endregion
    }
}
