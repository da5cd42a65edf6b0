using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Solvarix.MapView.WindowsForms;

namespace penmapcore.net
{
    /// <summary>
    /// What intaface hands out, and the commands the windows call. Members whose work belongs to
    /// a later area say which: #14 map and survey, #15 editing, import/export, managers and
    /// background maps, #16 feature codes, templates and GIS, #17 GNSS, #18 total station and
    /// sensors, #19 stake-out and methods, #20 properties, licence, share and external programs.
    /// </summary>
    public partial class intaface
    {
        /// <summary>
        /// What intaface.canI is asked about.
        /// </summary>
        public enum rootfunc
        {
            start_gps,
            start_gps_ht,
        }

        public GPS_DeviceParent gpsunit;
        public TS_DeviceParent TSunit;
        public TS_DeviceParent TSRFunit;
        public Sensor sensor;
        public Stakeout StakeObject;
        public MBmodal_parent MBmodal;
        public MBmodal_parent NonModalMethod;
        public MBmodal_presentation MB_modalpresentation;
        public GISmain gismain = new GISmain();
        public Location Location = new Location();
        public CoordinateSystem CoordinateSystem = new CoordinateSystem();
        public RTCMOnlineTransformation rtcmOnlineTransformation;
        public tempcursor pm_tempcursor;
        public WMSManager WMS;
        public SHAREconfig ShareConfig = new SHAREconfig();
        public string ACAD_ExportName = "";
        public escode SOFeature_escode;
        bool codingguishowing;
        public string GPSunitRTPrefix = "";
        int messlimittop;
        int messlimitbottom;

        /// <summary>
        /// The canvas buffer the temporary cursor draws over.
        /// </summary>
        public Bitmap img
        {
            get { return canvas == null ? null : canvas.bitmap; }
        }

        public Control shellcanvas
        {
            get { return canvas; }
        }

        /// <summary>
        /// True while a total station is set up on a known point for integrated surveying.
        /// </summary>
        public bool IntegratedSurveyActive
        {
            get
            {
                MBmodal_TSknown tk = MBmodal as MBmodal_TSknown;
                return tk != null && tk.IntegratedSurveyingMode;
            }
        }

        public bool ValidSectionViewIndex
        {
            get { return SectionViewIndex >= 0; }
        }

        /// <summary>
        /// The feature code being measured, null when none is.
        /// </summary>
        public escode ESCODE_GetCurrentCode()
        {
            if (escodeindex < 0 || escodeindex >= escodes.Count) return null;
            return escodes[escodeindex];
        }

        public bool ESCODE_SomethingIsRunning()
        {
            foreach (escode ec in escodes)
            {
                if (ec.Started) return true;
            }
            return false;
        }

        public List<string> ESCODE_GetNonCurrentCodeNames()
        {
            List<string> names = new List<string>();
            for (int i = 0; i < escodes.Count; i++)
            {
                if (i != escodeindex) names.Add(escodes[i].Name);
            }
            return names;
        }

        /// <summary>
        /// The window tells whether its coding buttons are showing.
        /// </summary>
        public void ESCODE_CodingGUIshowing(bool showing)
        {
            codingguishowing = showing;
        }

        /// <summary>
        /// True when a feature has been picked for stake-out.
        /// </summary>
        public bool SOFeature_Valid()
        {
            return SOFeature_escode != null && SOFeature_escode.Valid;
        }

        /// <summary>
        /// Closes the non-modal method (polar, bilateration, freehand...) if one is running.
        /// </summary>
        public void killNonModalMethod()
        {
            if (NonModalMethod == null) return;
            MBmodal_parent m = NonModalMethod;
            NonModalMethod = null;
            m.Close(false);
        }

        public void killtoolbycategory(toolboxcategory category)
        {
            if (MBmodal == null || MBmodal.Category != category) return;
            MBmodal_parent m = MBmodal;
            MBmodal = null;
            m.Close(false);
        }

        public void killtoolbytype(toolboxtypes toolboxtype)
        {
            if (MBmodal == null || MBmodal.Toolboxtype != toolboxtype) return;
            MBmodal_parent m = MBmodal;
            MBmodal = null;
            m.Close(false);
        }

        /// <summary>
        /// Creates the stake-out engine when there is none.
        /// </summary>
        public void EnsureStakeobject(bool gnss)
        {
            if (StakeObject == null) StakeObject = new Stakeout(this, gnss);
        }

        /// <summary>
        /// Empties the survey and shows the empty map.
        /// </summary>
        public void WipeAll(bool redraw)
        {
            escodes.Clear();
            escodeindex = -1;
            st.Clear(false, false);
            if (redraw)
            {
                zoomlimits();
                RedrawMap(RedrawMapMode.full, 0);
            }
        }

        /// <summary>
        /// Fits the view to the box of the two corners, enlarged by margin percent.
        /// </summary>
        public void setzoomtocoordpair(coord c1, coord c2, double margin)
        {
            rboxrec box = new rboxrec(Math.Min(c1.x, c2.x), Math.Min(c1.y, c2.y), Math.Max(c1.x, c2.x), Math.Max(c1.y, c2.y));
            box.enlargebypercent(margin);
            setzoomforareafit(GetClearClientRectangle(), box);
        }

        public void setzoomtocoordpair(coord c1, coord c2)
        {
            setzoomtocoordpair(c1, c2, 0.0);
        }

        /// <summary>
        /// Back to the view before the last zoom.
        /// </summary>
        public void zoomlast()
        {
            if (lastview == null) return;
            transform t = global.t;
            global.t = lastview;
            lastview = t;
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// A copy of the canvas inside rect.
        /// </summary>
        public Image CaptureImage(Rectangle rect)
        {
            if (canvas == null) return null;
            return canvas.bitmap.Clone(Rectangle.Intersect(rect, new Rectangle(0, 0, canvas.bitmap.Width, canvas.bitmap.Height)), canvas.bitmap.PixelFormat);
        }

        /// <summary>
        /// The canvas rows between which messages may be shown.
        /// </summary>
        public void SetMessLimits(int top, int bottom)
        {
            messlimittop = top;
            messlimitbottom = bottom;
        }

        public void Sound(oursounds sound)
        {
            Sounds.PlayBeep(sound);
        }

        public string GetSurveyUnitSuffix()
        {
            return primitives.getunitsShort(global.distanceunit);
        }

        /// <summary>
        /// The survey's .pdt container file for a survey named name.
        /// </summary>
        public string PDTfilename(string name)
        {
            return Path.ChangeExtension(name, ".pdt");
        }

        public string GPSmanuName(gpsmanufacturer manu)
        {
            return manu.ToString();
        }

        public string GPSmodelName(gpsmodel model)
        {
            return model.ToString();
        }

        public string TSmanuName(tsmanufacturer manu)
        {
            return manu.ToString();
        }

        public string TSmodelName(tsmodel model)
        {
            return model.ToString();
        }

        // ---- #14 map and survey ----

        /// <summary>
        /// The endings of a survey's files in its .pdt (see onefile), as one2many takes them: with
        /// all, every member (the empty ending matches every name), so that a container unpacked
        /// and packed again loses nothing; else the survey, its info and its thumbnail.
        /// </summary>
        public static List<string> SurveyFileExtensionList(bool all)
        {
            if (all) return new List<string> { "" };
            return new List<string> { ".pdn", onefile.InfoSuffix, onefile.ThumbnailSuffix };
        }

        public bool savesurvey(bool withinfo, bool silent)
        {
            throw new NotImplementedException();
        }

        public int loadsurvey(bool askname, ref string filename)
        {
            throw new NotImplementedException();
        }

        public bool loadsurveynamedPDNorPDT(string filename, bool silent)
        {
            throw new NotImplementedException();
        }

        public DialogResult TestIfRepairNeeded(string filename, ref string repairname, bool silent)
        {
            throw new NotImplementedException();
        }

        public bool repairsurvey(librarycard card, string folder, ref string gotfilename, bool silent)
        {
            throw new NotImplementedException();
        }

        public void NewProject(string filename, string comments, string tags, TemplateInfo template)
        {
            throw new NotImplementedException();
        }

        public void ClearSurvey(string filename, bool redraw)
        {
            throw new NotImplementedException();
        }

        public void ClearSurplus(string filename)
        {
            throw new NotImplementedException();
        }

        public void CleanupOldFiles()
        {
            throw new NotImplementedException();
        }

        public bool CloseDown(ref string error, ref bool enigma)
        {
            throw new NotImplementedException();
        }

        public void SelectNewCoordSystem(bool ask, bool redraw)
        {
            throw new NotImplementedException();
        }

        public bool OKtoSelectCoordSystem()
        {
            throw new NotImplementedException();
        }

        public bool AboveThreshold()
        {
            throw new NotImplementedException();
        }

        public bool AboveThresholdTest(MainButtonMode mode)
        {
            throw new NotImplementedException();
        }

        public bool AllowSectionViewModes
        {
            get { throw new NotImplementedException(); }
        }

        public void SetSectionPlanEnables(bool enable)
        {
            throw new NotImplementedException();
        }

        public void zoomplansection(int mode)
        {
            throw new NotImplementedException();
        }

        public void zoomfactor(double factor)
        {
            throw new NotImplementedException();
        }

        public void zoomwind()
        {
            throw new NotImplementedException();
        }

        public void zoomdouble()
        {
            throw new NotImplementedException();
        }

        public void zoomhalf()
        {
            throw new NotImplementedException();
        }

        public void zoompan()
        {
            throw new NotImplementedException();
        }

        public void zoomfivetimes()
        {
            throw new NotImplementedException();
        }

        public void SetWmsZoomAndCenter(bool redraw, int caller)
        {
            // the background map (when one is shown) follows the view's centre
            if (WMS == null) return;
            earthcoord ec = CoordinateSystem.DeriveWGS84FromCoord(global.t.centre);
            WMS.Center = new Solvarix.MapView.Core.Coordinate(ec.lat, ec.lon);
            if (redraw) RedrawMap(RedrawMapMode.full, caller);
        }

        public void SetWmsZoomAndCenter(bool redraw)
        {
            SetWmsZoomAndCenter(redraw, 0);
        }

        public void mousedownLeft(int x, int y)
        {
            // the map's own drag and pan are #14's; a tap is taken on mouse up
        }

        public void mousemove(int x, int y)
        {
            // the map's own drag and pan are #14's
        }

        public void mouseup(int x, int y)
        {
            EditToolTap(x, y);
        }

        public void Request_Mouse_Coord_for_Nearest_backgroundgraphic()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_id_node()
        {
            StartTool(edittool.id_node);
        }

        public void respond_menu_id_graphic()
        {
            StartTool(edittool.id_graphic);
        }

        public void respond_menu_id_measure()
        {
            StartTool(edittool.id_measure);
            SendGeneralSignal(this, GeneralSignal.SHOW_MEASURE_PICKER_HEIGHT);
        }

        public void respond_menu_id_orthogonal()
        {
            StartTool(edittool.id_orthogonal);
            SendGeneralSignal(this, GeneralSignal.SHOW_ORTHOPHOTO_PICKER);
        }

        public void respond_menu_normal()
        {
            throw new NotImplementedException();
        }

        public void ResultFromPointManager(M_buttonbarfunc source, int nodeindex)
        {
            throw new NotImplementedException();
        }

        // ---- #15 editing, import/export, managers, background maps ----

        public void BroadcastMainButtonEvent(M_buttonbarfunc function)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_snapnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_freenode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_freehandNEW()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_enterdatanode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_bearnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_bilatnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_chainnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_constructionnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_extend(bool fromend)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_walk()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_deleteitem(bool ask)
        {
            StartTool(edittool.delete);
            EditToolAsk = ask;
        }

        public void respond_menu_textadjust()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_symboladjust()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_offsets()
        {
            StartTool(edittool.offsets);
        }

        public void respond_menu_getpolypath()
        {
            StartTool(edittool.polypath);
        }

        public void respond_menu_snaptopolypath()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_splitdistance()
        {
            StartTool(edittool.splitdistance);
        }

        public void respond_menu_replacesection()
        {
            StartTool(edittool.replacesection);
        }

        public void respond_menu_splitarea2()
        {
            StartTool(edittool.splitarea);
        }

        public void respond_menu_clipboardadd(bool all)
        {
            if (all) CopyToClipboard(exchange.FromStore(st));
            else StartTool(edittool.clipboard);
        }

        public void respond_menu_exportdxf(bool silent)
        {
            // R12 DXF of the survey, named ACAD_ExportName when one is set
            string path = ACAD_ExportName.Length > 0 ? ACAD_ExportName : ExportPath(".dxf");
            ExportFile(path, delegate(string f, List<exchangeitem> items) { exchange.WriteDXF(f, items, 0.5); }, silent);
        }

        public void respond_menu_exportnodebase()
        {
            ExportFile(ExportPath("_nodes.csv"), exchange.WriteCSV, false);
        }

        public bool allow_respond_menu_exportshape()
        {
            return st.PointNodes().Count > 0 || st.LiveGraphics().Count > 0;
        }

        public void respond_menu_exportshape(string path)
        {
            ExportFile(path, delegate(string f, List<exchangeitem> items) { exchange.WriteShapes(f, ExportBaseName(), items); }, false);
        }

        public void respond_menu_exportshapesilent(string path)
        {
            ExportFile(path, delegate(string f, List<exchangeitem> items) { exchange.WriteShapes(f, ExportBaseName(), items); }, true);
        }

        public void respond_menu_report()
        {
            ExportFile(ExportPath("_report.txt"), delegate(string f, List<exchangeitem> items) { File.WriteAllLines(f, exchange.Report(st, ExportBaseName()).ToArray()); }, false);
        }

        public void respond_menu_DTM()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_gfxsymbol()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_importunv()
        {
            ImportFile(ImportPick("UNV|*.unv"), exchange.ReadUNV, "UNV");
        }

        public void respond_menu_importdxf(string filename)
        {
            ImportFile(filename ?? ImportPick("DXF|*.dxf"), exchange.ReadDXF, "DXF");
        }

        public void respond_menu_importpoints()
        {
            ImportFile(ImportPick("CSV|*.csv;*.txt"), exchange.ReadCSV, "CSV");
        }

        public void respond_menu_shapelist()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_backgroundmaps()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_importshapeforeground()
        {
            ImportFile(ImportPick("SHP|*.shp"), exchange.ReadShape, "SHP");
        }

        public void respond_menu_geophysics()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_tollim()
        {
            throw new NotImplementedException();
        }

        public void respond_selectroute(ReplaceSectionSpec spec)
        {
            throw new NotImplementedException();
        }

        public void addlayertoolbox()
        {
            throw new NotImplementedException();
        }

        public void addgfxselectortool(List<int> gfxindices, GeneralSignalPlus returnsignal, ReplaceSectionSpec spec)
        {
            throw new NotImplementedException();
        }

        public List<int> Request_PolyGraphics_ContainingStartEndNodes(ReplaceSectionSpec spec, bool reversewind, bool collectfirst)
        {
            throw new NotImplementedException();
        }

        public void remote_textadjust2(int gfxindex, graphicstext text, object source)
        {
            throw new NotImplementedException();
        }

        public void arrangeminimisedtools()
        {
            throw new NotImplementedException();
        }

        public void clearbackgrounddata()
        {
            throw new NotImplementedException();
        }

        public void Combine(string path, bool redraw, bool zoom)
        {
            throw new NotImplementedException();
        }

        public bool unvexok()
        {
            return allow_respond_menu_exportshape();
        }

        public bool saveunv(string filename)
        {
            return ExportFile(filename.Length > 0 ? filename : ExportPath(".unv"), exchange.WriteUNV, false);
        }

        public FileDialogResult OpenDialog(string folder, string filter, int filterindex)
        {
            // the device's way: a list of the folder's files that match the filter
            FileDialogResult fdr = new FileDialogResult();
            List<string> files = FilesForFilter(folder, filter, filterindex);
            List<string> names = files.ConvertAll(delegate(string f) { return SafePath.GetFileName(f); });
            Form_GeneralChoose fgc = new Form_GeneralChoose(names, GalsaNor.AATools.GetTrText("_Open", "Open"), 10f);
            if (global.Show_Dialog(fgc) == DialogResult.OK && fgc.selection >= 0 && fgc.selection < files.Count)
            {
                fdr.Dialogresult = DialogResult.OK;
                fdr.FileName = files[fgc.selection];
            }
            return fdr;
        }

        public rboxrec GetDbackObjectBounds(int index)
        {
            throw new NotImplementedException();
        }

        public void GenerateDescriptions(bool all)
        {
            // the point manager's descriptions of the points (all, or the measured ones), one a line
            PointManTools pmt = new PointManTools(this);
            List<string> lines = new List<string>();
            for (int i = 0; i < st.PointNodes().Count; i++)
            {
                ListViewItem lvi = pmt.GetDescription(i, all, PointManColumn.name, PointManColumn.code, PointManColumn.method, PointManColumn.eastings, PointManColumn.northings, PointManColumn.level);
                if (lvi == null) continue;
                List<string> cols = new List<string>();
                for (int c = 0; c < 6; c++) cols.Add(lvi.SubItems[c].Text);
                lines.Add(string.Join("\t", cols.ToArray()));
            }
            ExportFile(ExportPath("_descriptions.txt"), delegate(string f, List<exchangeitem> items) { File.WriteAllLines(f, lines.ToArray()); }, false);
        }

        // ---- #16 feature codes, templates, GIS ----

        public int ESCODE_ProvideUniqueID
        {
            get { throw new NotImplementedException(); }
        }

        public bool ESCODE_CanBeAborted(int index)
        {
            throw new NotImplementedException();
        }

        public void ESCODE_ChangingToHomeMenu(bool home)
        {
            throw new NotImplementedException();
        }

        public void ESCODE_ChangeState()
        {
            throw new NotImplementedException();
        }

        public void ESCODE_UndoRequested()
        {
            throw new NotImplementedException();
        }

        public void ESCODE_RedoRequested()
        {
            throw new NotImplementedException();
        }

        public void ESCODE_RequestPolyArcToggle()
        {
            throw new NotImplementedException();
        }

        public void ESCODE_RequestExtend()
        {
            throw new NotImplementedException();
        }

        public void ESCODE_StartExtend(int gfxindex, int nodeindex, bool endnode)
        {
            throw new NotImplementedException();
        }

        public void ESCODE_EndClose()
        {
            throw new NotImplementedException();
        }

        public void ESCODE_AddGIS()
        {
            throw new NotImplementedException();
        }

        public bool ESCODE_EndReplaceSectionMk2(ref bool removeswap, ref int removegfxindex)
        {
            // the graphic's section is replaced by the run the current code placed
            escode ec = ESCODE_GetCurrentCode();
            graphics g = st.WRAP.GFX_GetData(global.ReplaceSectionData.GFXindex);
            if (ec == null || g == null) return false;
            List<int> nodes = ReplacedSection(g.nodes, g.id == graphic.area, global.ReplaceSectionData, ec.Placed);
            if (nodes == null) return false;
            List<int> was = g.nodes;
            g.nodes = nodes;
            undelete.Add(delegate { g.nodes = was; });
            removeswap = false;
            removegfxindex = global.ReplaceSectionData.GFXindex;
            RedrawMap(RedrawMapMode.full, 0);
            return true;
        }

        public bool ESCODE_EndSplitAreaMk2(ref int removesection, ref int gfxindex)
        {
            // the area is cut along the run the current code placed: it keeps one part, the other
            // becomes a new area on its layer
            escode ec = ESCODE_GetCurrentCode();
            graphics g = st.WRAP.GFX_GetData(global.ReplaceSectionData.GFXindex);
            if (ec == null || g == null || g.id != graphic.area) return false;
            List<List<int>> parts = SplitRing(g.nodes, global.ReplaceSectionData, ec.Placed);
            if (parts == null) return false;
            List<int> was = g.nodes;
            g.nodes = parts[0];
            graphics g2 = new graphics();
            g2.id = graphic.area;
            g2.nodes = parts[1];
            st.SetGraphicLayer(g2, g.layer == null ? "" : g.layer.name);
            gfxindex = st.WRAP.GFX_Add(g2);
            removesection = global.ReplaceSectionData.GFXindex;
            undelete.Add(delegate { g.nodes = was; g2.valid = false; });
            RedrawMap(RedrawMapMode.full, 0);
            return true;
        }

        public void ESCODE_GraphicChanged(escodetype graphic)
        {
            throw new NotImplementedException();
        }

        public void ESCODE_ManagePointCode(GeneralSignal signal)
        {
            throw new NotImplementedException();
        }

        public void SOFeature_Start(int row, int page, bool anymode)
        {
            throw new NotImplementedException();
        }

        public escodefeature SOFeature_EnquireType(int row, int page)
        {
            throw new NotImplementedException();
        }

        public void SOFeature_Finish()
        {
            throw new NotImplementedException();
        }

        public void ProcessFeatureSave(List<string> names, bool silent)
        {
            throw new NotImplementedException();
        }

        public void SelectFromGIS(M_buttonbarfunc function)
        {
            throw new NotImplementedException();
        }

        public void SelectSetupGISfield()
        {
            throw new NotImplementedException();
        }

        public void GPN_TableSelectionStore_WriteSettings()
        {
            throw new NotImplementedException();
        }

        public void SendGISpresentEvent1(intaface iface, escode code, string tablename, int row, bool edit, bool show, bool zoom, List<int> gfxindices)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_addGIS()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_buildGISGFX()
        {
            throw new NotImplementedException();
        }

        public void addGISheighttool(bool aux, buttgisinfo info)
        {
            throw new NotImplementedException();
        }

        public void addGISwidthtool(bool aux, buttgisinfo info)
        {
            throw new NotImplementedException();
        }

        public void addGISsepDisttool(bool aux, buttgisinfo info)
        {
            throw new NotImplementedException();
        }

        public void GenerateInVeKoSReport(long betriebsnummer, long feldnummer)
        {
            throw new NotImplementedException();
        }

        // ---- #17 GNSS ----

        /// <summary>
        /// False while the receiver collects a point (averaging); the GPS button waits then.
        /// </summary>
        public bool GPSnotbusy
        {
            get { return gpsunit == null || !gpsunit.Busy; }
        }

        public bool GPSvalidForProduct
        {
            get { return gpsunit != null && GPSvalidInProduct(gpsunit.GPS_manufacturer(), gpsunit.GPS_model()); }
        }

        /// <summary>
        /// A make and model the program can drive: any make but "none" (None with an
        /// unclassified model is the new receiver that asks for its configuration).
        /// </summary>
        public bool GPSvalidInProduct(gpsmanufacturer manu, gpsmodel model)
        {
            return manu != gpsmanufacturer.none;
        }

        /// <summary>
        /// Makes gpsunit the receiver of that make and model on that port (caller: 0 start,
        /// 1 port, 2 advanced, 3 test, 4 receiver dialog closed). The receiver in place is kept
        /// when nothing changes, else stopped and replaced; its display clients go to the new
        /// one. Models of the vendor SDK have no driver here; every other make is read as NMEA
        /// from its serial port.
        /// </summary>
        public void SetGPSdevice(gpsmanufacturer manu, gpsmodel model, string portname, comparams cp, BrimetoPrecisionSDKparams trm, int caller)
        {
            GPS_NMEA old = gpsunit as GPS_NMEA;
            if (gpsunit != null && gpsunit.GPS_manufacturer() == manu && gpsunit.GPS_model() == model
                && (old == null || old.PortName == portname))
            {
                return;
            }
            GPS_DeviceParent next;
            bool sdk = ((int)model >= (int)gpsmodel.GENESIS_CPT7600 && (int)model <= (int)gpsmodel.SPECTRA_MS160_INTEGRATED_RECEIVER)
                || model == gpsmodel.CARLSON_BRX6 || model == gpsmodel.SPECTRA_SP90M;
            if (manu == gpsmanufacturer.none || model == gpsmodel.NoGPS)
            {
                next = new GPS_DeviceParent(this);
            }
            else if (manu == gpsmanufacturer.None || sdk || string.IsNullOrEmpty(portname))
            {
                next = new GPS_DeviceParent(this, manu, model);
            }
            else
            {
                next = new GPS_NMEA(this, manu, model, portname, cp);
            }
            if (gpsunit != null)
            {
                next.CorrParams.CopyFrom(gpsunit.CorrParams);
                next.elevmask = gpsunit.elevmask;
                next.ShowOnMap = gpsunit.ShowOnMap;
                if (gpsunit.Running)
                {
                    gpsunit.StopGPS();
                    if (GPSButtonOffEvent != null) GPSButtonOffEvent(this, EventArgs.Empty);
                }
                foreach (GPS_DisplayParent client in gpsunit.Clients())
                {
                    gpsunit.RemoveDisplayClient(client);
                    next.AddDisplayClient(client);
                }
            }
            else
            {
                next.elevmask = global.gpselevmask;
            }
            gpsunit = next;
        }

        public bool canI(rootfunc function)
        {
            return true;
        }

        /// <summary>
        /// Whether the receiver's position may be taken as a point now: No without a fix,
        /// GpsCollecting while a point is averaged, BadRMS above the quality limit
        /// (gpsmaxrms_green), else Graphic (taken into the survey).
        /// </summary>
        public PosAcceptability ReturnAcceptabilityOfPosition()
        {
            if (gpsunit == null || !gpsunit.HasValidPosition()) return PosAcceptability.No;
            if (gpsunit.Busy) return PosAcceptability.GpsCollecting;
            gpsnode node = gpsunit.CurrentNode;
            if (node == null) return PosAcceptability.No;
            if (node.grec.rms2D > global.gpsmaxrms_green) return PosAcceptability.BadRMS;
            return PosAcceptability.Graphic;
        }

        /// <summary>
        /// The receiver's last point; an empty point with no fix.
        /// </summary>
        public gpsnode ReturnCurrentGPSnode()
        {
            gpsnode node = (gpsunit == null) ? null : gpsunit.CurrentNode;
            return node ?? new gpsnode();
        }

        /// <summary>
        /// Takes node as a point although it is below the quality limits (the sensor values go
        /// with the point where the sensor is used).
        /// </summary>
        public void GPS_Respond_AcceptClick(gpsnode node, bool sensoruse, bool sensoradd, bool sensoruseref, double sensorreflevel, double sensorvalue)
        {
            if (node == null || double.IsNaN(node.grec.newc.x)) return;
            gpsnode n = new gpsnode(node);
            if (sensoruse)
            {
                double v = sensoruseref ? sensorreflevel - sensorvalue : sensorvalue;
                n.grec.newc.z += sensoradd ? v : -v;
            }
            GPS_StoreNode(n);
        }

        /// <summary>
        /// Takes the receiver's present position as a point.
        /// </summary>
        public void GPS_Respond_AcceptClick()
        {
            gpsnode node = (gpsunit == null) ? null : gpsunit.CurrentNode;
            if (node != null) GPS_StoreNode(node);
        }

        public void respond_menu_gnssbasesetup()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_gpscalib()
        {
            throw new NotImplementedException();
        }

        public void addTransformationtoolbox()
        {
            throw new NotImplementedException();
        }

        // ---- #18 total station and sensors ----

        public bool TSnotbusy
        {
            get { throw new NotImplementedException(); }
        }

        public bool InTSresection
        {
            get { throw new NotImplementedException(); }
        }

        public bool TSvalidForProduct
        {
            get { throw new NotImplementedException(); }
        }

        public bool TSvalidInProduct(tsmanufacturer manu, tsmodel model)
        {
            throw new NotImplementedException();
        }

        public void SetTSdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp, BrimetoPrecisionSDKparams trm, int caller)
        {
            throw new NotImplementedException();
        }

        public void SetTS_RFdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp, int caller)
        {
            throw new NotImplementedException();
        }

        public void SetTSdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp, BrimetoPrecisionSDKparams trm, intface_tsdetail detail)
        {
            throw new NotImplementedException();
        }

        public void SetTS_RFdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp, intface_tsdetail detail)
        {
            throw new NotImplementedException();
        }

        public TS_DeviceParent LoadAnyTSForProperties(tsmanufacturer manu, tsmodel model)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shows an instrument's information table (names, then their values) in the window.
        /// </summary>
        public void SendGetInstrumentInfoSignal(object sender, List<string> values, List<string> items)
        {
            InstrumentInfos info = new InstrumentInfos();
            info.Items = values;
            info.SubItems = items;
            SendGeneralSignalPlus(sender, GeneralSignalPlus.CalibrationOpenTable, info);
        }

        public void FireNewTS(M_buttonbarfunc function)
        {
            throw new NotImplementedException();
        }

        public void addTSresectiontoolbox(int index)
        {
            throw new NotImplementedException();
        }

        public void addTSsetupKnowntoolbox(int index)
        {
            throw new NotImplementedException();
        }

        public void addTStraversetoolbox()
        {
            throw new NotImplementedException();
        }

        public void ProcessWaitingInstruments()
        {
            throw new NotImplementedException();
        }

        public void CloseInstrumentPort(bool all)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The depth/height sensor's reading; 0 with no sensor (none of the kinds reads yet).
        /// </summary>
        public double SensorGetValue()
        {
            return 0.0;
        }

        public void primary_comms_dialog(ref CommPortSettings settings)
        {
            throw new NotImplementedException();
        }

        // ---- #19 stake-out and methods ----

        public void zoomstakelast()
        {
            throw new NotImplementedException();
        }

        public void force_stakeautosave(bool force)
        {
            throw new NotImplementedException();
        }

        public void DrawStakeoutMarkers()
        {
            throw new NotImplementedException();
        }

        public void DrawVerifiedMarkers()
        {
            throw new NotImplementedException();
        }

        public void remotelogStakeoutGPSpoint(gpsnode node, stakeoutoptype optype, verifyacceptmode mode)
        {
            throw new NotImplementedException();
        }

        public void remotelogStakeoutTSpoint(totstnnode node, coord c, stakeoutoptype optype, verifyacceptmode mode)
        {
            throw new NotImplementedException();
        }

        public void remotelogSurfNavGPSpoint(gpsnode node, bool wasaveraged)
        {
            throw new NotImplementedException();
        }

        // ---- #20 properties, licence, share, external programs ----

        /// <summary>
        /// The about box: the program and its version, the licensed model and the serial.
        /// </summary>
        public void respond_menu_about()
        {
            List<string> serial = loadserialfile();
            string text = "Penmap " + typeof(intaface).Assembly.GetName().Version + DealerVersionString + "\n"
                + currentmodel + "\n" + (serial.Count > 0 ? serial[0] : "");
            messx_Simple(parentform, text, GalsaNor.AATools.GetTrText("Picker_Logo.but_about"));
        }

        public void respond_menu_share()
        {
            throw new NotImplementedException();
        }

        public void GetMemory(ref int memorypercent, ref int availablephysical, ref int totalvirtual, ref int availablevirtual)
        {
            throw new NotImplementedException();
        }

        public void Noise()
        {
            throw new NotImplementedException();
        }
    }
}
