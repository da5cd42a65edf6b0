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

        /// <summary>
        /// A new, empty survey named filename with the code library, GIS tables and layers of
        /// the template. (Made real by area #16 only as far as the template goes; the survey
        /// file itself is area #14's.)
        /// </summary>
        public void NewProject(string filename, string comments, string tags, TemplateInfo template)
        {
            WipeAll(false);
            ApplyTemplate(template);
            global.lastfilename = PDTfilename(filename);
            global.modified = true;
            zoomlimits();
            RedrawMap(RedrawMapMode.full, 0);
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

        int escodeuniqueid;

        /// <summary>
        /// A new number for each code taken into use.
        /// </summary>
        public int ESCODE_ProvideUniqueID
        {
            get { return ++escodeuniqueid; }
        }

        /// <summary>
        /// A code may always be given up: the graphic it is measuring is ended first, so no
        /// measured node is lost.
        /// </summary>
        public bool ESCODE_CanBeAborted(int index)
        {
            if (index < 0 || index >= escodes.Count) return false;
            if (escodes[index].Started) ESCODE_End(escodes[index], false);
            return true;
        }

        /// <summary>
        /// Going to the home menu while coding: with home the running graphics are ended (and
        /// their GIS records asked for), else they are dropped.
        /// </summary>
        public void ESCODE_ChangingToHomeMenu(bool home)
        {
            foreach (escode ec in escodes)
            {
                if (!ec.Started) continue;
                if (home)
                {
                    ESCODE_End(ec, false);
                }
                else
                {
                    graphics g = st.WRAP.GFX_GetData(ec.GFXindex);
                    if (g != null) g.valid = false;
                    ec.GFXindex = -1;
                    ec.Started = false;
                }
            }
            Send_ESChange_Event();
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// Coding switched on or off (codingactive): switching off ends what is being measured.
        /// </summary>
        public void ESCODE_ChangeState()
        {
            if (!codingactive)
            {
                foreach (escode ec in escodes)
                {
                    if (ec.Started) ESCODE_End(ec, false);
                }
            }
            Send_ESChange_Event();
        }

        public void ESCODE_UndoRequested()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null) return;
            ec.Undo();
            Send_ESChange_Event();
            RedrawMap(RedrawMapMode.normal, 0);
        }

        public void ESCODE_RedoRequested()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null) return;
            ec.Redo();
            Send_ESChange_Event();
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// A piped code switches between straight (poly) and arc runs.
        /// </summary>
        public void ESCODE_RequestPolyArcToggle()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null) return;
            ec.processRequest_ChangeGraphic(ec.CurrentGraphic == escodetype.arc ? escodetype.poly : escodetype.arc);
            Send_ESChange_Event();
        }

        /// <summary>
        /// Carries on the last graphic the current code made from its end.
        /// </summary>
        public void ESCODE_RequestExtend()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null || ec.Started || ec.LastGFXindex < 0) return;
            ESCODE_StartExtend(ec.LastGFXindex, -1, true);
        }

        public void ESCODE_StartExtend(int gfxindex, int nodeindex, bool endnode)
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null) return;
            if (ec.Started) ESCODE_End(ec, false);
            ec.Extend(gfxindex, endnode);
            Send_ESChange_Event();
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// A node measured or entered while a code is current: it goes to the code's graphic (a
        /// point code's own graphic); without a current code it is a free node. Point codes and
        /// graphics that close by themselves ask for their GIS record.
        /// </summary>
        public int ESCODE_AddNode(coord c)
        {
            escode ec = codingactive ? ESCODE_GetCurrentCode() : null;
            if (ec == null)
            {
                st.Addfreenode(c, true);
                return -1;
            }
            int gi = ec.AddNode(c);
            if (!ec.Started && ec.HasGIS && ec.LastGFXindex >= 0) ESCODE_AddGIS();
            Send_ESChange_Event();
            RedrawMap(RedrawMapMode.addition, 0);
            return gi;
        }

        void ESCODE_End(escode ec, bool close)
        {
            int gi = ec.EndClose(close);
            if (gi >= 0 && ec.HasGIS && ESCODE_GetCurrentCode() == ec) ESCODE_AddGIS();
        }

        /// <summary>
        /// The end (close) button: ends the graphic of the current code, closing it into an area
        /// when the code closes on end; then its GIS record is asked for.
        /// </summary>
        public void ESCODE_EndClose()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null || !ec.Started) return;
            ESCODE_End(ec, false);
            Send_ESChange_Event();
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// The GIS record of the current code's last graphic: a new record, or the record the
        /// graphic already has.
        /// </summary>
        public void ESCODE_AddGIS()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null || !ec.HasGIS) return;
            List<int> gfx = new List<int>();
            if (ec.LastGFXindex >= 0) gfx.Add(ec.LastGFXindex);
            if (ec.LastGFXindex >= 0)
            {
                foreach (GISmain.tablepick tp in gismain.REA_GIS_find_matching(ec.LastGFXindex))
                {
                    if (tp.tablename != ec.GISname) continue;
                    SendGISpresentEvent1(this, null, tp.tablename, tp.row, true, true, false, tp.gfxindices);
                    return;
                }
            }
            SendGISpresentEvent1(this, ec, ec.GISname, -1, true, true, false, gfx);
        }

        public bool ESCODE_EndReplaceSectionMk2(ref bool removeswap, ref int removegfxindex)
        {
            throw new NotImplementedException();
        }

        public bool ESCODE_EndSplitAreaMk2(ref int removesection, ref int gfxindex)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The code's graphic picked in GFXPickerArea.
        /// </summary>
        /// <summary>
        /// The template's files (in the configfiles folder) become the survey's: its code
        /// library (.txt), its GIS tables (.xsd, empty) and its layers (.lay, a layer name at the
        /// start of each line, before any '|' or ',').
        /// </summary>
        public void ApplyTemplate(TemplateInfo template)
        {
            gismain = new GISmain();
            st.codebank = new escodedefbank();
            st.FileName_Codes = "";
            st.FileName_Template = template == null ? "" : template.fullfilename;
            if (template == null) return;
            string folder = PEFolders.PE_folders.Folder_Configfiles + "\\";
            if (template.codefilename != "") st.LoadCodes(folder + template.codefilename + ".txt");
            if (template.GISfilename != "" && File.Exists(folder + template.GISfilename + ".xsd"))
            {
                gismain.LoadSchema(folder + template.GISfilename + ".xsd");
                st.FileName_Schema = folder + template.GISfilename + ".xsd";
            }
            if (template.layfilename != "" && File.Exists(folder + template.layfilename + ".lay"))
            {
                st.layers.Clear();
                foreach (string line in File.ReadAllLines(folder + template.layfilename + ".lay"))
                {
                    string name = line.Split('|', ',')[0].Trim();
                    if (name.Length == 0 || st.GetLayerIndex(name) >= 0) continue;
                    layerrec l = new layerrec();
                    l.name = name;
                    st.layers.Add(l);
                }
                st.FileName_Layer = folder + template.layfilename + ".lay";
            }
        }

        public void ESCODE_GraphicChanged(escodetype graphic)
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec == null) return;
            bool wasstarted = ec.Started;
            // a circle or rectangle that has its nodes already closes now
            if (ec.processRequest_ChangeGraphic(graphic) && wasstarted && !ec.Started && ec.HasGIS && ec.LastGFXindex >= 0) ESCODE_AddGIS();
            Send_ESChange_Event();
            RedrawMap(RedrawMapMode.normal, 0);
        }

        public void ESCODE_ManagePointCode(GeneralSignal signal)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The stake-out feature: code row of page of the stake-out code bank (codes_PMSOF.txt);
        /// -1 indexes clear it.
        /// </summary>
        public void SOFeature_Start(int row, int page, bool anymode)
        {
            escodedef def = SOFeature_Definition(row, page);
            SOFeature_escode = def == null ? null : new escode(this, def, ESCODE_ProvideUniqueID);
            Send_ESChange_Event();
        }

        escodedef SOFeature_Definition(int row, int page)
        {
            if (page < 0 || page >= st.SOFcodebank.Bank.Count) return null;
            List<escodedef> list = st.SOFcodebank.Bank[page].List;
            if (row < 0 || row >= list.Count) return null;
            return list[row];
        }

        public escodefeature SOFeature_EnquireType(int row, int page)
        {
            escodedef def = SOFeature_Definition(row, page);
            return def == null ? escodefeature.NONE : def.FeatureType;
        }

        public void SOFeature_Finish()
        {
            if (SOFeature_escode != null && SOFeature_escode.Started) SOFeature_escode.EndClose(false);
            SOFeature_escode = null;
            Send_ESChange_Event();
        }

        /// <summary>
        /// The code library edited in Form_Features (its script) becomes the survey's; with
        /// tofile it is also written to the code file the survey's codes came from (so new
        /// projects of the template get it). Codes in use take their new definitions.
        /// </summary>
        public void ProcessFeatureSave(List<string> names, bool tofile)
        {
            st.codebank = new escodedefbank(names);
            foreach (escode ec in escodes)
            {
                escodedef d = st.codebank.GetCode(ec.Name);
                if (d != null) ec.Definition = d;
            }
            if (tofile)
            {
                if (st.FileName_Codes == "") st.FileName_Codes = PEFolders.PE_folders.Folder_Configfiles + "\\codes_default.txt";
                st.SaveCodes(st.FileName_Codes);
            }
            global.modified = true;
            Send_ESChange_Event();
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

        /// <summary>
        /// Asks the window to show a GIS record: a new one for code, else row of tablename (-1
        /// new); read only unless edit; zoomed to its graphics with zoom.
        /// </summary>
        public void SendGISpresentEvent1(intaface iface, escode code, string tablename, int row, bool edit, bool show, bool zoom, List<int> gfxindices)
        {
            if (!show || GISpresentEvent == null) return;
            if (zoom && gfxindices != null && gfxindices.Count > 0)
            {
                rboxrec box = st.GetBoundsForGraphics(gfxindices);
                if (box != null) setzoomtocoordpair(box.mincoord, box.maxcoord, 20);
            }
            GISpresentEventArgs e = new GISpresentEventArgs();
            e.esc = code;
            e.isreadonly = !edit;
            e.pickedtable = code != null ? code.GISname : tablename;
            e.i_row = row;
            if (gfxindices != null) e.gfxlist = new List<int>(gfxindices);
            e.automatic_close = true;
            e.dataonly = e.gfxlist.Count == 0;
            e.FeatureType = code != null ? code.FeatureType : gismain.GIS_Get_Feature_Type(tablename);
            e.preexist = row >= 0;
            GISpresentEvent(iface ?? this, e);
        }

        /// <summary>
        /// Edit, add GIS: the record of the last graphic coded with a GIS table (the current
        /// code's, else the survey's latest), new or as it stands.
        /// </summary>
        public void respond_menu_addGIS()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (ec != null && ec.HasGIS && ec.LastGFXindex >= 0)
            {
                ESCODE_AddGIS();
                return;
            }
            for (int gi = st.WRAP.GFX_ListCount - 1; gi >= 0; gi--)
            {
                graphics g = st.WRAP.GFX_GetData(gi);
                if (g == null || !g.valid) continue;
                List<GISmain.tablepick> found = gismain.REA_GIS_find_matching(gi);
                if (found.Count > 0)
                {
                    SendGISpresentEvent1(this, null, found[0].tablename, found[0].row, true, true, false, found[0].gfxindices);
                    return;
                }
                escodedef d = st.codebank.GetCode(g.codename);
                if (d != null && d.HasGIS)
                {
                    escode c = new escode(this, d, ESCODE_ProvideUniqueID);
                    c.LastGFXindex = gi;
                    SendGISpresentEvent1(this, c, d.GISname, -1, true, true, false, new List<int> { gi });
                    return;
                }
            }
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
