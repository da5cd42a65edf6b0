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
            if (function >= M_buttonbarfunc.totstn_connect && function <= M_buttonbarfunc.totstn_goto)
            {
                TSbutton(function);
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
            get { return !tsbusy; }
        }

        /// <summary>
        /// True while the total station runs on a set-up of the survey.
        /// </summary>
        public bool InTSresection
        {
            get { return TSunit != null && TSunit.Running && st.GetResectionNode(TSunit.ResectionIndex) != null; }
        }

        public bool TSvalidForProduct
        {
            get { return TSunit != null && TSvalidInProduct(TSunit.TS_manufacturer, TSunit.TS_model); }
        }

        /// <summary>
        /// Any make and model the instrument form offers; "none" and "unknown" are not.
        /// </summary>
        public bool TSvalidInProduct(tsmanufacturer manu, tsmodel model)
        {
            return manu != tsmanufacturer.None && manu != tsmanufacturer.unknown
                && model != tsmodel.NoTotalStation && model != tsmodel.unknown;
        }

        public void SetTSdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp, BrimetoPrecisionSDKparams trm, int caller)
        {
            SetTSdevice(manu, model, portname, cp, trm, intface_tsdetail.device);
        }

        public void SetTS_RFdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp, int caller)
        {
            SetTS_RFdevice(manu, model, portname, cp, intface_tsdetail.device);
        }

        /// <summary>
        /// Makes TSunit the instrument of that make, model and port (a running one of the same
        /// stays), or none for "no total station".
        /// </summary>
        public void SetTSdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp, BrimetoPrecisionSDKparams trm, intface_tsdetail detail)
        {
            TSunit = ChooseTSdevice(TSunit, manu, model, portname, cp);
        }

        public void SetTS_RFdevice(tsmanufacturer manu, tsmodel model, string portname, comparams cp, intface_tsdetail detail)
        {
            TSRFunit = ChooseTSdevice(TSRFunit, manu, model, portname, cp);
        }

        /// <summary>
        /// An instrument of that make and model, not connected, to read what it offers.
        /// </summary>
        public TS_DeviceParent LoadAnyTSForProperties(tsmanufacturer manu, tsmodel model)
        {
            TS_DeviceParent ts = NewTSdevice(manu, model, "", new comparams());
            return ts != null ? ts : new TS_DeviceParent(this, manu, model);
        }

        /// <summary>
        /// Shows what an instrument said about itself as a table: keys and texts pair by index.
        /// </summary>
        public void SendGetInstrumentInfoSignal(object sender, List<string> values, List<string> items)
        {
            InstrumentInfos info = new InstrumentInfos();
            info.Items.AddRange(values);
            info.SubItems.AddRange(items);
            LastInstrumentInfo = info;
            SendGeneralSignalPlus(sender, GeneralSignalPlus.CalibrationOpenTable, info);
        }

        /// <summary>
        /// The set-up functions of the total-station buttons.
        /// </summary>
        public void FireNewTS(M_buttonbarfunc function)
        {
            switch (function)
            {
                case M_buttonbarfunc.MA1_TOPO_SET_AR:
                case M_buttonbarfunc.BS2_REF_SET_AR:
                case M_buttonbarfunc.BS2_REF_SET_AR_INSTR:
                    addTSresectiontoolbox(-1);
                    break;
                case M_buttonbarfunc.MA1_TOPO_3D_TS:
                case M_buttonbarfunc.MA1_TOPO_3D_TS_L1:
                    addTStraversetoolbox();
                    break;
                default:
                    addTSsetupKnowntoolbox(-1);
                    break;
            }
        }

        /// <summary>
        /// A set-up of the survey by resection: index -1 makes a new one (the set-up dialog),
        /// another the set-up on that station node the current one again.
        /// </summary>
        public void addTSresectiontoolbox(int index)
        {
            TSsetupDialog(ResectionType.resection, index);
        }

        public void addTSsetupKnowntoolbox(int index)
        {
            TSsetupDialog(ResectionType.known, index);
        }

        public void addTStraversetoolbox()
        {
            TSsetupDialog(ResectionType.traverse, -1);
        }

        /// <summary>
        /// Before closing down: what the instruments still have in hand ends. A running total
        /// station stops (a hidden point waiting for the user's word is dropped) and the second
        /// instrument's port closes.
        /// </summary>
        public void ProcessWaitingInstruments()
        {
            foreach (TS_DeviceParent ts in new TS_DeviceParent[] { TSunit, TSRFunit })
            {
                if (ts == null) continue;
                ts.HiddenPointFirst = null;
                ts.HiddenPointPending = null;
                if (ts.Running) ts.StopTS();
            }
            CloseInstrumentPort(false);
        }

        /// <summary>
        /// Closes the port of the main instrument (all) or of the second one, the rangefinder.
        /// </summary>
        public void CloseInstrumentPort(bool all)
        {
            BaseTerm t = all ? (BaseTerm)global.inst : global.inst2;
            if (t != null) t.Close();
        }

        /// <summary>
        /// The reading of the depth/height sensor; NaN without one or without an answer.
        /// </summary>
        public double SensorGetValue()
        {
            if (sensor == null) sensor = Sensor.Create(this, global.Sensor_model);
            return sensor.GetValue();
        }

        /// <summary>
        /// Asks for the serial port and its speed of an instrument.
        /// </summary>
        public void primary_comms_dialog(ref CommPortSettings settings)
        {
            comparams cp = new comparams();
            foreach (baudratemodes b in Enum.GetValues(typeof(baudratemodes)))
            {
                if (b.ToString() == "_" + settings.baudrate.ToString(System.Globalization.CultureInfo.InvariantCulture)) cp.baud = b;
            }
            form_commsform f = new form_commsform(this, cp, settings.port, GalsaNor.AATools.GetTrText("_serconf"), "Port", commsform_mode.managedFixedSerialAndBT);
            if (global.Show_Dialog(f) != DialogResult.OK) return;
            settings.port = f.portnameback;
            settings.baudrate = f.new_settings.BaudRate;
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

        public void respond_menu_about()
        {
            throw new NotImplementedException();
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
