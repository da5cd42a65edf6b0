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

        public static List<string> SurveyFileExtensionList(bool all)
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public void SetWmsZoomAndCenter(bool redraw)
        {
            throw new NotImplementedException();
        }

        public void mousedownLeft(int x, int y)
        {
            throw new NotImplementedException();
        }

        public void mousemove(int x, int y)
        {
            throw new NotImplementedException();
        }

        public void mouseup(int x, int y)
        {
            throw new NotImplementedException();
        }

        public void Request_Mouse_Coord_for_Nearest_backgroundgraphic()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_id_node()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_id_graphic()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_id_measure()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_id_orthogonal()
        {
            throw new NotImplementedException();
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
            // The share buttons (#20) send the survey to the share account.
            if (function == M_buttonbarfunc.share || function == M_buttonbarfunc.hishare || function == M_buttonbarfunc.s_hishare)
            {
                respond_menu_share();
                return;
            }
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
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public void respond_menu_getpolypath()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_snaptopolypath()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_splitdistance()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_replacesection()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_splitarea2()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_clipboardadd(bool all)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_exportdxf(bool silent)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_exportnodebase()
        {
            throw new NotImplementedException();
        }

        public bool allow_respond_menu_exportshape()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_exportshape(string path)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_exportshapesilent(string path)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_report()
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public void respond_menu_importdxf(string filename)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_importpoints()
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public void respond_menu_geophysics()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The tolerance limits of a GNSS position (elevation mask, the RMS limits of a green and
        /// of an amber position, the tilt tolerance); OK applies them within their limits and
        /// saves them.
        /// </summary>
        public void respond_menu_tollim()
        {
            form_tollim f = new form_tollim();
            if (global.Show_Dialog(f) != DialogResult.OK) return;
            ApplyToleranceLimits(f.values[0], f.values[1], f.values[2], f.values[3]);
        }

        /// <summary>
        /// The elevation mask stays within 0 to 90 degrees, the RMS limits and the tilt tolerance
        /// within 0.001 to 100 m, and the amber limit not below the green one.
        /// </summary>
        public static void ApplyToleranceLimits(double elevmask, double green, double amber, double tilt)
        {
            global.gpselevmask = Math.Max(0, Math.Min(90, elevmask));
            global.gpsmaxrms_green = Math.Max(0.001, Math.Min(100, green));
            global.gpsmaxrms_amber = Math.Max(global.gpsmaxrms_green, Math.Min(100, amber));
            global.gpscoll_tiltTolerance = Math.Max(0.001, Math.Min(100, tilt));
            global.savePenmap7gpsQuality();
            global.savePenmap7gpsCollect();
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
            throw new NotImplementedException();
        }

        public bool saveunv(string filename)
        {
            throw new NotImplementedException();
        }

        public FileDialogResult OpenDialog(string folder, string filter, int filterindex)
        {
            throw new NotImplementedException();
        }

        public rboxrec GetDbackObjectBounds(int index)
        {
            throw new NotImplementedException();
        }

        public void GenerateDescriptions(bool all)
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public bool ESCODE_EndSplitAreaMk2(ref int removesection, ref int gfxindex)
        {
            throw new NotImplementedException();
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

        /// <summary>
        /// The GIS table and field the search looks in (settings GPN_table, GPN_field); empty
        /// when none is chosen.
        /// </summary>
        public string GPN_Table = "";
        public string GPN_Field = "";

        /// <summary>
        /// Picks the GIS table of the survey, then its field, that the search uses. Without GIS
        /// tables it says so; a cancel keeps the present choice.
        /// </summary>
        public void SelectSetupGISfield()
        {
            System.Collections.ArrayList tables = new System.Collections.ArrayList();
            foreach (DataTable t in gismain.dataSet.Tables) tables.Add(t.TableName);
            if (tables.Count == 0)
            {
                global.Show_Dialog(new messageboxblue(GalsaNor.AATools.GetTrText("_P_search", "Search"), GalsaNor.AATools.GetTrText("_gl_noGIStables", "The survey has no GIS tables.")));
                return;
            }
            Form_GeneralChoose ft = new Form_GeneralChoose(tables, GalsaNor.AATools.GetTrText("_gl_table", "Table"), 9F, Math.Max(0, tables.IndexOf(GPN_Table)));
            if (global.Show_Dialog(ft) != DialogResult.OK || ft.selection < 0) return;
            DataTable table = gismain.dataSet.Tables[(string)tables[ft.selection]];
            System.Collections.ArrayList fields = new System.Collections.ArrayList();
            foreach (DataColumn c in table.Columns) fields.Add(c.ColumnName);
            if (fields.Count == 0) return;
            Form_GeneralChoose ff = new Form_GeneralChoose(fields, table.TableName, 9F, Math.Max(0, fields.IndexOf(GPN_Field)));
            if (global.Show_Dialog(ff) != DialogResult.OK || ff.selection < 0) return;
            GPN_Table = table.TableName;
            GPN_Field = (string)fields[ff.selection];
        }

        public void GPN_TableSelectionStore_WriteSettings()
        {
            config.UpdateEntry("GPN_table", GPN_Table);
            config.UpdateEntry("GPN_field", GPN_Field);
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

        public bool GPSnotbusy
        {
            get { throw new NotImplementedException(); }
        }

        public bool GPSvalidForProduct
        {
            get { throw new NotImplementedException(); }
        }

        public bool GPSvalidInProduct(gpsmanufacturer manu, gpsmodel model)
        {
            throw new NotImplementedException();
        }

        public void SetGPSdevice(gpsmanufacturer manu, gpsmodel model, string portname, comparams cp, BrimetoPrecisionSDKparams trm, int caller)
        {
            throw new NotImplementedException();
        }

        public bool canI(rootfunc function)
        {
            throw new NotImplementedException();
        }

        public PosAcceptability ReturnAcceptabilityOfPosition()
        {
            throw new NotImplementedException();
        }

        public gpsnode ReturnCurrentGPSnode()
        {
            throw new NotImplementedException();
        }

        public void GPS_Respond_AcceptClick(gpsnode node, bool sensoruse, bool sensoradd, bool sensoruseref, double sensorreflevel, double sensorvalue)
        {
            throw new NotImplementedException();
        }

        public void GPS_Respond_AcceptClick()
        {
            throw new NotImplementedException();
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

        public void SendGetInstrumentInfoSignal(object sender, List<string> values, List<string> items)
        {
            throw new NotImplementedException();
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

        public double SensorGetValue()
        {
            throw new NotImplementedException();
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
        /// The program, its version, the licence and the memory.
        /// </summary>
        public void respond_menu_about()
        {
            int pc = 100, avail = 0, vtot = 0, vavail = 0;
            GetMemory(ref pc, ref avail, ref vtot, ref vavail);
            model m = currentmodel;
            string text = "Penmap encore " + typeof(intaface).Assembly.GetName().Version.ToString() + "\r\n"
                + GalsaNor.AATools.GetTrText("_P_licence", "Licence") + ": " + (m == model.UNKNOWN ? GalsaNor.AATools.GetTrText("_P_nolicence", "No licence key") : m.ToString());
            if (DealerVersionString.Length > 0) text += "\r\n" + DealerVersionString;
            text += "\r\n" + GalsaNor.AATools.GetTrText("_gl_memory", "Memory") + ": " + avail.ToString() + " Mb (" + pc.ToString() + "%)";
            global.Show_Dialog(new messageboxblue(GalsaNor.AATools.GetTrText("_gl_about", "About"), text));
        }

        /// <summary>
        /// Shares the survey: without a share account the account set-up is asked for (the
        /// SEND_RIGHTCLICK signal); otherwise the survey is saved when changed or not yet on disk,
        /// and its .pdt file is uploaded into the account's folder. The result shows on the top
        /// strip.
        /// </summary>
        public void respond_menu_share()
        {
            ShareConfig.Load();
            if (!ShareConfig.UseCloud || ShareConfig.Mode == PMWDwrap.CloudMode.UnSet || ShareConfig.URL.Length == 0)
            {
                SendGeneralSignal(this, GeneralSignal.SEND_RIGHTCLICK);
                return;
            }
            string file = PDTfilename(global.lastfilename);
            if (global.lastfilename.Length == 0 || global.modified || !File.Exists(file))
            {
                if (!savesurvey(false, true)) return;
                file = PDTfilename(global.lastfilename);
            }
            string error;
            if (ShareUpload(ShareConfig, file, out error))
            {
                SendTopMessageStripEvent(GalsaNor.AATools.GetTrText("_gl_shared", "Shared") + ": " + Path.GetFileName(file), false, 5, true);
            }
            else
            {
                global.Show_Dialog(new messageboxblue("SHARE", GalsaNor.AATools.GetTrText("_gl_Failed", "Failed") + ": " + error));
            }
        }

        /// <summary>
        /// Uploads the file into the account's folder (made when missing), over WebDAV or FTP (true
        /// when the server lists it afterwards), or copies it there on a BrimetoMobile device;
        /// else false with the reason.
        /// </summary>
        public static bool ShareUpload(SHAREconfig account, string file, out string error)
        {
            error = "";
            PMWDwrap.CloudIO cloud;
            switch (account.Mode)
            {
                case PMWDwrap.CloudMode.WebDAV: cloud = new PMWDwrap.CloudIOWebDAV(); break;
                case PMWDwrap.CloudMode.FTP: cloud = new PMWDwrap.CloudIOFTP(); break;
                case PMWDwrap.CloudMode.BrimetoMobile:
                    // The device's storage is a folder of this machine.
                    try
                    {
                        string target = account.URL + (account.Folder.Length > 0 ? "\\" + account.Folder : "");
                        Directory.CreateDirectory(target);
                        File.Copy(file, target + "\\" + Path.GetFileName(file), true);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                        return false;
                    }
                default:
                    error = account.Mode.ToString() + ": " + GalsaNor.AATools.GetTrText("_gl_notsupported", "not supported");
                    return false;
            }
            try
            {
                if (cloud.Connect(account.URL, account.UserID, account.Password) != 0)
                {
                    error = cloud.ErrorMessage;
                    return false;
                }
                string folder = account.Folder.Trim('/');
                if (folder.Length > 0)
                {
                    if (!cloud.Exists(folder) && !cloud.CreateFolder(folder))
                    {
                        error = cloud.ErrorMessage;
                        return false;
                    }
                    cloud.ChangeFolder(folder);
                }
                string name = Path.GetFileName(file);
                cloud.UploadFile(cloud.Folder + name, file);
                if (!cloud.Exists(name))
                {
                    error = name + " " + cloud.ErrorMessage;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
            finally
            {
                cloud.Disconnect();
            }
        }

        /// <summary>
        /// The machine's memory in Mb (from /proc/meminfo where there is one, else what the
        /// runtime knows): physical available, and as virtual the physical plus swap; the
        /// percentage is the physical memory used.
        /// </summary>
        public void GetMemory(ref int memorypercent, ref int availablephysical, ref int totalvirtual, ref int availablevirtual)
        {
            try
            {
                Dictionary<string, long> kb = new Dictionary<string, long>();
                if (File.Exists("/proc/meminfo"))
                {
                    foreach (string line in File.ReadAllLines("/proc/meminfo"))
                    {
                        string[] parts = line.Split(new char[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        long v;
                        if (parts.Length >= 2 && long.TryParse(parts[1], out v)) kb[parts[0]] = v;
                    }
                }
                if (!kb.ContainsKey("MemTotal") || !kb.ContainsKey("MemAvailable"))
                {
                    long used = GC.GetTotalMemory(false) / 1024;
                    kb["MemTotal"] = Math.Max(used, Environment.WorkingSet / 1024);
                    kb["MemAvailable"] = kb["MemTotal"] - used;
                }
                long total = kb["MemTotal"], avail = kb["MemAvailable"];
                long swaptotal = kb.ContainsKey("SwapTotal") ? kb["SwapTotal"] : 0;
                long swapfree = kb.ContainsKey("SwapFree") ? kb["SwapFree"] : 0;
                memorypercent = total > 0 ? (int)((total - avail) * 100 / total) : 100;
                availablephysical = (int)(avail / 1024);
                totalvirtual = (int)((total + swaptotal) / 1024);
                availablevirtual = (int)((avail + swapfree) / 1024);
            }
            catch (Exception ex)
            {
                primitives.diagnostic("GetMemory: " + ex.Message);
            }
        }

        /// <summary>
        /// The shutter sound of a timed screen capture.
        /// </summary>
        public void Noise()
        {
            Sound(oursounds.beep);
        }
    }
}
