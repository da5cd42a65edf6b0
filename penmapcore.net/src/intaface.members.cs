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
    /// What intaface hands out, and the commands the windows call, in sections: map and survey;
    /// editing, import/export, managers and background maps; feature codes, templates and GIS;
    /// GNSS; total station and sensors; stake-out and methods; properties, licence, share and
    /// external programs.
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
            // the deletions of the survey that goes can't be put back into the next one
            undelete.clear();
            escodes.Clear();
            escodeindex = -1;
            st.Clear(false, false);
            if (redraw)
            {
                zoomlimits();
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

        // ---- map and survey ----

        /// <summary>
        /// The endings of a survey's files in its .pdt (see onefile), as one2many takes them: with
        /// all, every member (the empty ending matches every name), so that a container unpacked
        /// and packed again loses nothing; else the survey, its info and its thumbnail.
        /// </summary>
        public static List<string> SurveyFileExtensionList(bool all)
        {
            if (all) return new List<string> { "" };
            return new List<string> { ".pdn", onefile.InfoSuffix, onefile.ThumbnailSuffix, CodesSuffix, GISSuffix, SymbolsSuffix, PointStylesSuffix };
        }

        /// <summary>
        /// The members of a .pdt that hold the survey's own code library, its GIS tables and
        /// records, its symbols and its point styles.
        /// </summary>
        const string CodesSuffix = "_CODES.txt", GISSuffix = "_GIS.xml", SymbolsSuffix = "_SYMBOLS.sdn", PointStylesSuffix = "_POINTSTYLES.txt";

        enum canvasmousemode { node, zoomwindow, pan }
        canvasmousemode canvasmode = canvasmousemode.node;
        Point pendown;
        bool penisdown;
        bool pendragged;
        transform panfrom;

        /// <summary>
        /// The info of the survey in memory (description, tags), saved with it.
        /// </summary>
        public PenmapInfo surveyinfo = new PenmapInfo();

        System.Windows.Forms.Timer autosavetimer;
        public const int AutoSaveSeconds = 60;

        /// <summary>
        /// Enters a point at canvas pixel x, y with the point system's number, code and notes.
        /// While a line or area code is current, the point is its graphic's next node (the
        /// graphic is made, on the code's layer and under its name, with the first point); under a
        /// point code it is that code's point; else it is a free point.
        /// </summary>
        public int EnterNodeAt(int x, int y)
        {
            return EnterNodeAt(global.t.PixelToUser(x, y));
        }

        /// <summary>
        /// Enters a point at the survey coordinate c (the methods' points), as a tap does. Under
        /// a point code the point is coded as a measured one is (ESCODE_AddNode).
        /// </summary>
        public int EnterNodeAt(coord c)
        {
            escode ec = ESCODE_GetCurrentCode();
            graphics g = null;
            if (codingactive && ec != null && ec.Valid && ec.FeatureType == escodefeature.point) return st.WRAP.GFX_GetData(ESCODE_AddNode(c)).nodes[0];
            if (ec != null && ec.Valid && (ec.FeatureType == escodefeature.line || ec.FeatureType == escodefeature.area))
            {
                if (ec.GFXindex < 0 || st.WRAP.GFX_GetData(ec.GFXindex) == null)
                {
                    g = new graphics();
                    g.id = ec.FeatureType == escodefeature.area ? graphic.area : graphic.line;
                    g.codename = ec.Name;
                    g.layerindex = st.EnsureLayer(ec.Definition != null && ec.Definition.LayerName != "" ? ec.Definition.LayerName : ec.Name);
                    ec.GFXindex = st.AddGraphic(g);
                }
                g = st.WRAP.GFX_GetData(ec.GFXindex);
                ec.Started = true;
                ec.PointsPlaced++;
                ec.CanUndo = true;
                ec.CanRedo = false;
            }
            int ni = st.AddNode(c, g);
            RedrawMap(RedrawMapMode.addition, 0);
            return ni;
        }

        /// <summary>
        /// The graphic a section is cut along: the last one shown while it is still a line or
        /// area of two nodes or more, else the newest such graphic; -1 when there is none.
        /// </summary>
        int SectionGraphic()
        {
            if (SectionOK(LastSectionViewIndex)) return LastSectionViewIndex;
            for (int gi = st.WRAP.GFX_ListCount - 1; gi >= 0; gi--)
            {
                if (SectionOK(gi)) return gi;
            }
            return -1;
        }

        bool SectionOK(int gi)
        {
            graphics g = st.WRAP.GFX_GetData(gi);
            return g != null && g.valid && !(g is graphicstext) && g.AllNodes().Count >= 2;
        }

        /// <summary>
        /// A survey's file beside name with another ending: "C:\p\site.pdt" and "_INFO.xml"
        /// give "C:\p\site_INFO.xml".
        /// </summary>
        public static string SurveySibling(string name, string suffix)
        {
            string folder = SafePath.GetDirectoryName(name);
            return (folder == "" ? "" : folder + "\\") + SafePath.GetFileNameWithoutExtension(name) + suffix;
        }

        /// <summary>
        /// The view as "west,north,east,south" (PenmapInfo.ViewAsString).
        /// </summary>
        string ViewString()
        {
            coord nw = global.t.PixelToUser(0, 0);
            coord se = global.t.PixelToUser(global.t.width, global.t.height);
            System.Globalization.CultureInfo ic = System.Globalization.CultureInfo.InvariantCulture;
            return nw.x.ToString("R", ic) + "," + nw.y.ToString("R", ic) + "," + se.x.ToString("R", ic) + "," + se.y.ToString("R", ic);
        }

        /// <summary>
        /// Writes the survey's members beside pdt and packs them into it: the .pdn, the code
        /// library (_CODES.txt), GIS (_GIS.xml), symbols (_SYMBOLS.sdn) and point styles
        /// (_POINTSTYLES.txt), with withinfo the _INFO.xml, with thumbnail a
        /// _THUMB.jpg of the canvas.
        /// </summary>
        bool WriteSurveyContainer(string pdt, bool withinfo, bool thumbnail)
        {
            try
            {
                string folder = SafePath.GetDirectoryName(pdt);
                if (folder != "") Directory.CreateDirectory(folder);
                List<string> many = new List<string>();
                string pdn = SurveySibling(pdt, ".pdn");
                surveyfile.Write(st, pdn);
                many.Add(pdn);
                st.SaveCodes(SurveySibling(pdt, CodesSuffix));
                many.Add(SurveySibling(pdt, CodesSuffix));
                gismain.WriteData(SurveySibling(pdt, GISSuffix));
                many.Add(SurveySibling(pdt, GISSuffix));
                symbol.Write(st.symbols, SurveySibling(pdt, SymbolsSuffix));
                many.Add(SurveySibling(pdt, SymbolsSuffix));
                pointstyles.Save(SurveySibling(pdt, PointStylesSuffix));
                many.Add(SurveySibling(pdt, PointStylesSuffix));
                if (withinfo)
                {
                    string infofile = SurveySibling(pdt, onefile.InfoSuffix);
                    surveyinfo.ViewAsString = ViewString();
                    surveyinfo.LastModified = DateTime.Now;
                    surveyinfo.Save(infofile);
                    many.Add(infofile);
                }
                if (thumbnail && canvas != null && canvas.bitmap != null && canvas.Width > 0 && canvas.Height > 0)
                {
                    string thumbfile = SurveySibling(pdt, onefile.ThumbnailSuffix);
                    int w = 120;
                    int h = Math.Max(1, canvas.bitmap.Height * w / Math.Max(1, canvas.bitmap.Width));
                    using (Bitmap thumb = new Bitmap(w, h))
                    {
                        using (Graphics g = Graphics.FromImage(thumb))
                        {
                            lock (canvas.bitmap)
                            {
                                g.DrawImage(canvas.bitmap, new Rectangle(0, 0, w, h));
                            }
                        }
                        // Through a stream: GDI+ would take the backslashes of the name literally.
                        using (FileStream fs = new FileStream(thumbfile, FileMode.Create, FileAccess.Write))
                        {
                            thumb.Save(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                    }
                    many.Add(thumbfile);
                }
                return new onefile().many2one(pdt, many, true, true);
            }
            catch (Exception e)
            {
                primitives.diagnostic("WriteSurveyContainer " + pdt + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the survey of a .pdt (its members unpacked beside it while they are read) or of
        /// a bare .pdn into into, and with info its _INFO.xml, code library, GIS, symbols and point
        /// styles. False when it holds no readable survey.
        /// </summary>
        bool ReadSurveyFile(string path, store into, PenmapInfo info)
        {
            bool pdt = !path.EndsWith(".pdn", StringComparison.OrdinalIgnoreCase);
            List<string> many = pdt ? new onefile().one2many(path, SurveyFileExtensionList(false)) : null;
            bool ok = (!pdt || (many != null && many.Exists(f => f.EndsWith(".pdn", StringComparison.OrdinalIgnoreCase))))
                && surveyfile.Read(into, pdt ? SurveySibling(path, ".pdn") : path);
            if (ok && info != null)
            {
                // the survey opened (not one read to be combined) brings its info, codes and GIS
                info.Load(SurveySibling(path, onefile.InfoSuffix));
                if (File.Exists(SurveySibling(path, CodesSuffix))) into.codebank = new escodedefbank(new List<string>(File.ReadAllLines(SurveySibling(path, CodesSuffix))));
                gismain = new GISmain();
                if (File.Exists(SurveySibling(path, GISSuffix))) gismain.ReadData(SurveySibling(path, GISSuffix));
                into.symbols = symbol.Read(SurveySibling(path, SymbolsSuffix));
                if (File.Exists(SurveySibling(path, PointStylesSuffix))) pointstyles.Load(SurveySibling(path, PointStylesSuffix));
            }
            if (many != null)
            {
                foreach (string f in many)
                {
                    try { File.Delete(f); } catch { }
                }
            }
            return ok;
        }

        void StartAutoSaveTimer()
        {
            autosavetimer = new System.Windows.Forms.Timer();
            autosavetimer.Interval = AutoSaveSeconds * 1000;
            autosavetimer.Tick += delegate { autosave(); };
            autosavetimer.Enabled = true;
            // The window gone, nothing is left to back up.
            canvas.Disposed += delegate { autosavetimer.Enabled = false; };
        }

        void StartPowerTimer()
        {
            System.Windows.Forms.Timer powertimer = new System.Windows.Forms.Timer();
            powertimer.Interval = 5000;
            powertimer.Tick += delegate { CheckPower(); };
            powertimer.Enabled = true;
            canvas.Disposed += delegate { powertimer.Enabled = false; };
        }

        [System.Runtime.InteropServices.DllImport("coredll.dll")]
        static extern uint GetSystemPowerStatusEx2(byte[] status, uint length, bool update);

        int aclinestatus = -1;
        int batterypercent = -1;

        /// <summary>
        /// Reads the handheld's power status (every 5 s while the window is there): the window
        /// hears BATTERY_ONLINE when the handheld comes onto the AC line, BATTERY_OFFLINE when it
        /// leaves it, and BATTERY_STATUS_UPDATE_SIGNAL when the battery's charge changes.
        /// </summary>
        public void CheckPower()
        {
            // SYSTEM_POWER_STATUS_EX2: ACLineStatus is its first byte (1 online), BatteryLifePercent its third.
            byte[] status = new byte[64];
            if (GetSystemPowerStatusEx2(status, (uint)status.Length, true) == 0) return;
            if (status[0] != aclinestatus)
            {
                aclinestatus = status[0];
                SendGeneralSignal(this, aclinestatus == 1 ? GeneralSignal.BATTERY_ONLINE : GeneralSignal.BATTERY_OFFLINE);
            }
            if (status[2] != batterypercent)
            {
                batterypercent = status[2];
                SendGeneralSignal(this, GeneralSignal.BATTERY_STATUS_UPDATE_SIGNAL);
            }
        }

        /// <summary>
        /// Writes a backup of a changed survey into the autosave folder, unless autosave is off
        /// or inhibited (global.AutoSaveInhibitCounter). The backup list (primitives.backuplistname)
        /// keeps the two newest as "backup|survey" lines; the start offers them after a crash.
        /// Returns true when a backup was written.
        /// </summary>
        public bool autosave()
        {
            if (!AutoSave || !global.allowautosave || !global.modified || global.AutoSaveInhibited) return false;
            string real = global.lastfilename ?? "";
            string name = real == "" ? "Untitled" : SafePath.GetFileNameWithoutExtension(real);
            string backup = PEFolders.PE_folders.Folder_AutoSaveList + "\\" + name + "_bak.pdt";
            if (!WriteSurveyContainer(backup, true, false)) return false;
            List<string> list = primitives.ReadTextListFromFile(primitives.backuplistname);
            list.RemoveAll(l => string.Compare(primitives.SplitLineTextAtBar(l)[0], backup, StringComparison.OrdinalIgnoreCase) == 0);
            list.Insert(0, backup + "|" + real);
            if (list.Count > 2) list.RemoveRange(2, list.Count - 2);
            System.Collections.ArrayList al = new System.Collections.ArrayList(list);
            primitives.WriteTextListToFile(primitives.backuplistname, ref al);
            return true;
        }

        /// <summary>
        /// The survey pdt was saved: its backups are no longer needed.
        /// </summary>
        void DropBackup(string pdt)
        {
            List<string> list = primitives.ReadTextListFromFile(primitives.backuplistname);
            int before = list.Count;
            list.RemoveAll(delegate(string l)
            {
                List<string> parts = primitives.SplitLineTextAtBar(l);
                if (parts.Count < 2 || string.Compare(parts[1].Replace('\\', '/'), pdt.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase) != 0) return false;
                try { File.Delete(parts[0]); } catch { }
                return true;
            });
            if (list.Count == before) return;
            if (list.Count == 0)
            {
                try { File.Delete(primitives.backuplistname); } catch { }
                return;
            }
            System.Collections.ArrayList al = new System.Collections.ArrayList(list);
            primitives.WriteTextListToFile(primitives.backuplistname, ref al);
        }

        /// <summary>
        /// The first survey of the session is open: the window leaves its start-up bar for Home.
        /// </summary>
        void SignalFirstSurvey()
        {
            if (global.mainButtonMode == MainButtonMode.normal) SendGeneralSignal(this, GeneralSignal.SWITCHTO_MAINDWINDOW);
        }

        /// <summary>
        /// Saves the survey as global.lastfilename's .pdt: the survey (.pdn, codes, GIS), with withinfo its
        /// _INFO.xml (description, tags, the view, date) and a _THUMB.jpg of the map, packed by
        /// onefile. A survey without a name asks for one unless silent. The recording starts
        /// again from what was saved, and the survey heads the recent list.
        /// </summary>
        public bool savesurvey(bool withinfo, bool silent)
        {
            if (string.IsNullOrEmpty(global.lastfilename))
            {
                if (silent) return false;
                string name = AskText("");
                if (name == null || name.Trim() == "") return false;
                global.lastfilename = PEFolders.PE_folders.Folder_MyPenmap + "\\" + name.Trim() + ".pdt";
            }
            string pdt = PDTfilename(global.lastfilename);
            global.lastfilename = pdt;
            if (!WriteSurveyContainer(pdt, withinfo, true))
            {
                if (!silent) MessageBox.Show(GalsaNor.AATools.GetTrText("_saveerr", "The survey could not be saved") + ": " + pdt);
                return false;
            }
            global.modified = false;
            global.addrecent(pdt);
            DropBackup(pdt);
            st.StartRecording(SurveySibling(pdt, ".rec"));
            return true;
        }

        /// <summary>
        /// Lets the user pick a survey in the survey folder and loads it, after asking whether a
        /// modified survey in memory is saved first. Returns 0 when nothing
        /// was opened, 1 when the survey was loaded, 2 when only its recording can be used
        /// (filename then names the recording to repair from).
        /// </summary>
        public int loadsurvey(bool askname, ref string filename)
        {
            string name = filename;
            if (askname || string.IsNullOrEmpty(name))
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.InitialDirectory = PEFolders.PE_folders.Folder_MyPenmap;
                    dlg.Filter = "Penmap (*.pdt)|*.pdt|Penmap (*.pdn)|*.pdn";
                    if (dlg.ShowDialog() != DialogResult.OK) return 0;
                    name = dlg.FileName;
                }
            }
            if (!asktosave()) return 0;
            string repairname = "";
            switch (TestIfRepairNeeded(name, ref repairname, false))
            {
                case DialogResult.OK:
                    filename = repairname;
                    return 2;
                case DialogResult.No:
                    return 0;
            }
            filename = name;
            return loadsurveynamedPDNorPDT(name, false) ? 1 : 0;
        }

        /// <summary>
        /// As at the exit, a modified survey in memory is offered to be saved: Yes saves it, No
        /// drops its changes, Cancel keeps it. False when it is kept (Cancel or a failed save).
        /// </summary>
        public bool asktosave()
        {
            if (!global.modified) return true;
            DialogResult ask = MessageBox.Show(GalsaNor.AATools.GetTrText("_messx35", "The survey has changed.") + "\n" + PDTfilename(global.lastfilename) + "\n" + GalsaNor.AATools.GetTrText("_savechanges", "Save the changes?"), GalsaNor.AATools.GetTrText("_gl_Save", "Save"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            // No drops the changes for good: their recording would bring them back at the next open.
            if (ask == DialogResult.No && st.RecordingFile != "") { File.Delete(st.RecordingFile); st.RecordingFile = ""; }
            return !(ask == DialogResult.Cancel || (ask == DialogResult.Yes && !savesurvey(true, false)));
        }

        /// <summary>
        /// Loads a survey from its .pdt (or a bare .pdn): the survey replaces the one in memory,
        /// the view is the one its info saved (else it fits the survey). A survey loaded from
        /// the autosave folder is a backup: it gets no recording and no recent entry.
        /// </summary>
        public bool loadsurveynamedPDNorPDT(string filename, bool silent)
        {
            PenmapInfo info = new PenmapInfo();
            string folder = SafePath.GetDirectoryName(filename);
            WipeAll(false);
            if (!ReadSurveyFile(filename, st, info))
            {
                WipeAll(true);
                if (!silent) MessageBox.Show(GalsaNor.AATools.GetTrText("_loaderr", "The survey could not be read") + ": " + filename);
                return false;
            }
            surveyinfo = info;
            global.lastfilename = PDTfilename(filename);
            global.modified = false;
            bool backup = string.Compare(folder, PEFolders.PE_folders.Folder_AutoSaveList, StringComparison.OrdinalIgnoreCase) == 0;
            if (!backup)
            {
                PEFolders.PE_folders.Folder_MyPenmap = folder;
                global.addrecent(global.lastfilename);
                st.StartRecording(SurveySibling(global.lastfilename, ".rec"));
            }
            if (info.ViewAsString != "" && info.ParseView(info.ViewAsString) && st.WRAP.NODE_Count > 0)
            {
                setzoomtocoordpair(info.NorthWest, info.SouthEast);
            }
            else
            {
                zoomlimits();
            }
            RedrawMap(RedrawMapMode.full, 0);
            SendPointNumberUpdate(this, EventArgs.Empty);
            SignalFirstSurvey();
            return true;
        }

        /// <summary>
        /// Checks a survey before it is opened: Yes when its .pdt holds a readable survey (Cancel
        /// when the recording beside it is not readable), OK when only the recording can be used
        /// or it holds entries past the saved survey, which it starts as a copy of: the program
        /// ended without a save (repairname names it), No when neither is there (told unless silent).
        /// </summary>
        public DialogResult TestIfRepairNeeded(string filename, ref string repairname, bool silent)
        {
            string rec = SurveySibling(filename, ".rec");
            bool recok = File.Exists(rec) && surveyfile.Read(new store(this), rec);
            bool pdtok = false;
            int saved = 0;
            if (File.Exists(filename))
            {
                if (filename.EndsWith(".pdn", StringComparison.OrdinalIgnoreCase))
                {
                    pdtok = true;
                    saved = File.ReadAllLines(filename).Length;
                }
                else
                {
                    try
                    {
                        using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(filename))
                        {
                            foreach (System.IO.Compression.ZipArchiveEntry e in zip.Entries)
                            {
                                if (!e.FullName.EndsWith(".pdn", StringComparison.OrdinalIgnoreCase)) continue;
                                pdtok = true;
                                using (StreamReader r = new StreamReader(e.Open())) while (r.ReadLine() != null) saved++;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        primitives.diagnostic("TestIfRepairNeeded " + filename + ": " + e.Message);
                    }
                }
            }
            if (pdtok && recok && File.ReadAllLines(rec).Length > saved) pdtok = false;
            if (pdtok) return (File.Exists(rec) && !recok) ? DialogResult.Cancel : DialogResult.Yes;
            if (recok)
            {
                repairname = rec;
                return DialogResult.OK;
            }
            if (!silent) MessageBox.Show(GalsaNor.AATools.GetTrText("_loaderr", "The survey could not be read") + ": " + filename);
            return DialogResult.No;
        }

        /// <summary>
        /// Rebuilds the survey in memory by replaying the recording of card; gotfilename is the
        /// survey's name (the recording's, less a "_bak").
        /// </summary>
        public bool repairsurvey(librarycard card, string folder, ref string gotfilename, bool silent)
        {
            WipeAll(false);
            if (!surveyfile.Read(st, card.filename))
            {
                WipeAll(true);
                if (!silent) MessageBox.Show(GalsaNor.AATools.GetTrText("_RecordingsInvalid", "The recording could not be read") + ": " + card.filename);
                return false;
            }
            // The survey's code library, GIS, symbols and point styles are those of its newest
            // save: its .pdt, or its autosave backup where that is newer (a save drops the backup).
            string pdt = SurveySibling(card.filename, ".pdt");
            string backup = PEFolders.PE_folders.Folder_AutoSaveList + "\\" + SafePath.GetFileNameWithoutExtension(pdt) + "_bak.pdt";
            if (File.Exists(backup) && (!File.Exists(pdt) || File.GetLastWriteTimeUtc(backup) > File.GetLastWriteTimeUtc(pdt))) pdt = backup;
            store kept = new store(this);
            if (File.Exists(pdt) && ReadSurveyFile(pdt, kept, surveyinfo)) { st.codebank = kept.codebank; st.symbols = kept.symbols; }
            // The recording keeps the numbering of its start: the next point takes a free number.
            if (!st.pointsystem.ID_Available(st.pointsystem.GetCurrentPointID())) st.pointsystem.getnextfreeID(false, true);
            string name = SafePath.GetFileNameWithoutExtension(card.filename);
            if (name.EndsWith("_bak", StringComparison.OrdinalIgnoreCase)) name = name.Substring(0, name.Length - 4);
            gotfilename = name;
            global.modified = true;
            zoomlimits();
            return true;
        }

        /// <summary>
        /// Starts a new survey named filename (its folder and name, without ending): the store
        /// is emptied, the template's code library, GIS tables and layers become the survey's
        /// (ApplyTemplate), and the empty survey is saved at once with the comments and tags in
        /// its info. A modified survey in memory is first offered to be saved (asktosave); Cancel
        /// starts none.
        /// </summary>
        public void NewProject(string filename, string comments, string tags, TemplateInfo template)
        {
            if (!asktosave()) return;
            WipeAll(false);
            surveyinfo = new PenmapInfo();
            surveyinfo.Description = comments ?? "";
            surveyinfo.Tags = tags ?? "";
            ApplyTemplate(template);
            string folder = SafePath.GetDirectoryName(filename);
            if (folder != "") PEFolders.PE_folders.Folder_MyPenmap = folder;
            global.lastfilename = PDTfilename(filename);
            zoomlimits();
            savesurvey(true, true);
            RedrawMap(RedrawMapMode.full, 0);
            SendPointNumberUpdate(this, EventArgs.Empty);
            SignalFirstSurvey();
        }

        /// <summary>
        /// Empties the survey, which from now on is named filename.
        /// </summary>
        public void ClearSurvey(string filename, bool redraw)
        {
            WipeAll(redraw);
            surveyinfo = new PenmapInfo();
            global.lastfilename = filename ?? "";
            global.modified = false;
        }

        /// <summary>
        /// Removes files a load or save left unpacked beside the survey (filename, else the
        /// current one): the members that its .pdt holds (SurveyFileExtensionList).
        /// </summary>
        public void ClearSurplus(string filename)
        {
            string name = string.IsNullOrEmpty(filename) ? global.lastfilename : filename;
            if (string.IsNullOrEmpty(name) || !File.Exists(PDTfilename(name))) return;
            foreach (string ext in SurveyFileExtensionList(false))
            {
                try { File.Delete(SurveySibling(name, ext)); } catch { }
            }
        }

        /// <summary>
        /// Deletes leftovers of interrupted saves (".pdt.new") in the survey folder.
        /// </summary>
        public void CleanupOldFiles()
        {
            string folder = PEFolders.PE_folders.Folder_MyPenmap;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return;
            foreach (string f in Directory.GetFiles(folder, "*.pdt.new"))
            {
                try { File.Delete(f); } catch { }
            }
        }

        /// <summary>
        /// Ends the session cleanly: autosave stops and the crash backups go, since nothing is
        /// left to restore. error tells what could not be closed (enigma: for no known reason).
        /// </summary>
        public bool CloseDown(ref string error, ref bool enigma)
        {
            if (autosavetimer != null) autosavetimer.Enabled = false;
            try
            {
                foreach (string line in primitives.ReadTextListFromFile(primitives.backuplistname))
                {
                    List<string> parts = primitives.SplitLineTextAtBar(line);
                    if (parts.Count > 0 && File.Exists(parts[0])) File.Delete(parts[0]);
                }
                if (File.Exists(primitives.backuplistname)) File.Delete(primitives.backuplistname);
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The coordinate system choice: the coordinate system files (HeXML, *.xml) in the folder
        /// "Coordinate systems" of My Penmap are offered; the one chosen becomes the survey's (see
        /// ChangeCoordSystem). ask first asks whether to change; redraw redraws the map after.
        /// </summary>
        public void SelectNewCoordSystem(bool ask, bool redraw)
        {
            if (ask && MessageBox.Show(GalsaNor.AATools.GetTrText("_csask", "Choose a new coordinate system?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes) return;
            string folder = Path.Combine(PEFolders.PE_folders.Folder_MyPenmap, "Coordinate systems");
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            FileDialogResult fdr = OpenDialog(folder, "HeXML|*.xml", 0);
            if (fdr.Dialogresult != DialogResult.OK) return;
            if (!ChangeCoordSystem(fdr.FileName))
            {
                show_top_messagetimed(GalsaNor.AATools.GetTrText("_csbad", "No coordinate system to use in") + " " + SafePath.GetFileName(fdr.FileName), 5000, true);
                return;
            }
            show_top_messagetimed(GalsaNor.AATools.GetTrText("_csnew", "Coordinate system") + ": " + CoordinateSystem.System.Name, 5000, false);
            if (redraw) RedrawMap(RedrawMapMode.full, 0);
        }

        /// <summary>
        /// Makes the system of the file the survey's, also for later starts: the GNSS points
        /// (method GNSS) are projected anew from their WGS84 position in the old system; points
        /// keyed, entered or measured otherwise keep their coordinates. False (nothing changed)
        /// when the file holds no system this core projects.
        /// </summary>
        public bool ChangeCoordSystem(string filename)
        {
            CoordinateSystem cs = new CoordinateSystem();
            if (!cs.Load(filename)) return false;
            for (int i = 0; i < st.WRAP.NODE_Count; i++)
            {
                if (st.IsLiveNode(i) && st.NodeInfo(i).method == "GNSS") st.WRAP.NODE_Get(i).copyfrom(cs.DeriveCoordFromWGS84(CoordinateSystem.DeriveWGS84FromCoord(st.WRAP.NODE_Get(i))));
            }
            CoordinateSystem = cs;
            config.UpdateEntry("coordsystem", filename);
            global.modified = true;
            return true;
        }

        /// <summary>
        /// The coordinate system may change while no GNSS point is being collected and no line
        /// or area of a code is being measured; else the top strip says why not.
        /// </summary>
        public bool OKtoSelectCoordSystem()
        {
            if (GPSnotbusy && !ESCODE_SomethingIsRunning()) return true;
            show_top_messagetimed(GalsaNor.AATools.GetTrText("_csbusy", "Finish the measurement before changing the coordinate system"), 5000, true);
            return false;
        }

        /// <summary>
        /// True while the window is in a working mode (collecting, staking out, a tool), whose
        /// map is drawn in action colours; false at Home and before a survey is open.
        /// </summary>
        public bool AboveThreshold()
        {
            return AboveThresholdTest(global.mainButtonMode);
        }

        public bool AboveThresholdTest(MainButtonMode mode)
        {
            return mode != MainButtonMode.HOME && mode != MainButtonMode.home && mode != MainButtonMode.normal && mode != MainButtonMode.NO_MODE;
        }

        /// <summary>
        /// Section views are offered while they are allowed and the survey has a line or area
        /// to cut the section along.
        /// </summary>
        public bool AllowSectionViewModes
        {
            get { return global.AllowSectionViews && SectionGraphic() >= 0; }
        }

        /// <summary>
        /// Coding works in plan only: the coding buttons follow enable (off in a section view).
        /// </summary>
        public void SetSectionPlanEnables(bool enable)
        {
            if (TopSelectionEnable_Event != null) TopSelectionEnable_Event(this, new MultiPurposeEventArgs(enable, 0));
        }

        /// <summary>
        /// The plan/section picker: 2 the plan; 3, 4 and 5 the section (heights along the
        /// distance) of the last section graphic, else of the newest line or area.
        /// </summary>
        public void zoomplansection(int mode)
        {
            if (mode == 2 || !AllowSectionViewModes)
            {
                SectionViewIndex = -1;
            }
            else
            {
                SectionViewIndex = SectionGraphic();
                LastSectionViewIndex = SectionViewIndex;
            }
            SetSectionPlanEnables(!ValidSectionViewIndex);
            RedrawMap(RedrawMapMode.full, 0);
        }

        /// <summary>
        /// Scales the view about its centre: 2 shows everything twice as large.
        /// </summary>
        public void zoomfactor(double factor)
        {
            lastview = new transform(global.t);
            global.t.scale.scalefactor *= factor;
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// The next drag on the canvas draws the window to zoom to; a tap zooms in twice about
        /// the tapped point.
        /// </summary>
        public void zoomwind()
        {
            canvasmode = canvasmousemode.zoomwindow;
        }

        public void zoomdouble()
        {
            zoomfactor(2.0);
        }

        public void zoomhalf()
        {
            zoomfactor(0.5);
        }

        /// <summary>
        /// The next drag on the canvas moves the map with the pen.
        /// </summary>
        public void zoompan()
        {
            canvasmode = canvasmousemode.pan;
        }

        public void zoomfivetimes()
        {
            zoomfactor(5.0);
        }

        /// <summary>
        /// Brings the background map (WMS) to the survey view: its centre, and the zoom whose
        /// 256-pixel tiles show at least 256 canvas pixels wide (the map places each tile on the
        /// view itself, BackgroundMapTransforms). Nothing while no background map is shown.
        /// </summary>
        public void SetWmsZoomAndCenter(bool redraw, int caller)
        {
            if (WMS == null) return;
            earthcoord e = CoordinateSystem.DeriveWGS84FromCoord(global.t.PixelToUser(global.t.width / 2, global.t.height / 2));
            double worldpixels = 2 * Math.PI * 6378137.0 * Math.Cos(e.lat) * global.t.scale.scalefactor / 256.0;
            WMS.Zoom = worldpixels >= 1 ? (int)Math.Floor(Math.Log(worldpixels, 2)) : 0;
            WMS.Center = new Solvarix.MapView.Core.Coordinate(primitives.RadiansToDegrees(e.lat), primitives.RadiansToDegrees(e.lon));
            if (redraw) RedrawMap(RedrawMapMode.normal, caller);
        }

        public void SetWmsZoomAndCenter(bool redraw)
        {
            SetWmsZoomAndCenter(redraw, 0);
        }

        /// <summary>
        /// The pen went down on the canvas. With no zoom pending and no tool open the window is
        /// told (a long press opens the canvas menu).
        /// </summary>
        public void mousedownLeft(int x, int y)
        {
            pendown = new Point(x, y);
            penisdown = true;
            pendragged = false;
            panfrom = new transform(global.t);
            if (canvasmode == canvasmousemode.node && MBmodal == null && MouseDownIdleEvent != null)
            {
                MouseDownIdleEvent(this, new MultiPurposeEventArgs(true, 0));
            }
        }

        /// <summary>
        /// A drag pans the map live, or shows the zoom window being drawn.
        /// </summary>
        public void mousemove(int x, int y)
        {
            if (!penisdown) return;
            if (Math.Abs(x - pendown.X) + Math.Abs(y - pendown.Y) > 4) pendragged = true;
            if (!pendragged) return;
            if (MethodPenMove(x, y)) return;
            if (canvasmode == canvasmousemode.pan)
            {
                global.t.centre = new coord(panfrom.centre.x - (x - pendown.X) / panfrom.scale.scalefactor,
                    panfrom.centre.y + (y - pendown.Y) / panfrom.scale.scalefactor, 0.0);
                RedrawMap(RedrawMapMode.normal, 0);
            }
            else if (canvasmode == canvasmousemode.zoomwindow && canvas != null && canvas.bitmapgraphics != null)
            {
                RedrawMap(RedrawMapMode.normal, 0);
                using (Pen p = new Pen(Color.Black, 1))
                {
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    lock (canvas.bitmap)
                    {
                        canvas.bitmapgraphics.DrawRectangle(p, Math.Min(x, pendown.X), Math.Min(y, pendown.Y), Math.Abs(x - pendown.X), Math.Abs(y - pendown.Y));
                    }
                }
                canvas.RefreshAll();
            }
        }

        /// <summary>
        /// The pen came up: a zoom window is applied (a tap zooms in twice about it), a pan ends,
        /// and otherwise a tap enters a point there (see EnterNodeAt).
        /// </summary>
        public void mouseup(int x, int y)
        {
            if (EditToolTap(x, y)) return;
            if (!penisdown) return;
            penisdown = false;
            if (MouseUpEvent != null) MouseUpEvent(this, new MultiPurposeEventArgs(true, 0));
            canvasmousemode mode = canvasmode;
            canvasmode = canvasmousemode.node;
            switch (mode)
            {
                case canvasmousemode.zoomwindow:
                    lastview = new transform(global.t);
                    if (pendragged)
                    {
                        setzoomtocoordpair(global.t.PixelToUser(pendown.X, pendown.Y), global.t.PixelToUser(x, y));
                    }
                    else
                    {
                        global.t.centre = global.t.PixelToUser(x, y);
                        global.t.scale.scalefactor *= 2.0;
                    }
                    RedrawMap(RedrawMapMode.normal, 0);
                    break;
                case canvasmousemode.pan:
                    if (pendragged) lastview = panfrom;
                    RedrawMap(RedrawMapMode.normal, 0);
                    break;
                default:
                    if (!pendragged && StakeTap(x, y)) break;
                    if (!pendragged && !ValidSectionViewIndex && MBmodal == null && NonModalMethod == null) EnterNodeAt(x, y);
                    else if (!ValidSectionViewIndex && MBmodal == null) MethodPenUp(x, y, pendragged);
                    break;
            }
        }

        /// <summary>
        /// The next tap on the canvas identifies the nearest point: its number, code and
        /// coordinates go to the window (SendCoords and the top message).
        /// </summary>
        public void respond_menu_id_node()
        {
            StartTool(edittool.id_node);
        }

        /// <summary>
        /// The next tap on the canvas identifies the nearest line or area: it is drawn
        /// highlighted and its kind, layer and node count go to the top message.
        /// </summary>
        public void respond_menu_id_graphic()
        {
            StartTool(edittool.id_graphic);
        }

        /// <summary>
        /// The next pen stroke measures: the measure picker shows the distance and bearing from
        /// where the pen went down (snapped to a point within reach) to where it is.
        /// </summary>
        public void respond_menu_id_measure()
        {
            StartTool(edittool.id_measure);
            SendGeneralSignal(this, GeneralSignal.SHOW_MEASURE_PICKER_HEIGHT);
        }

        /// <summary>
        /// The next pen stroke measures orthogonally: where the pen goes down picks the baseline
        /// (the nearest edge of a line or area), then the picker shows the pen's chainage from
        /// its start, the distance to its end and the offset (right of the baseline positive).
        /// </summary>
        public void respond_menu_id_orthogonal()
        {
            StartTool(edittool.id_orthogonal);
            SendGeneralSignal(this, GeneralSignal.SHOW_ORTHOPHOTO_PICKER);
        }

        /// <summary>
        /// Back to entering points with the pen.
        /// </summary>
        public void respond_menu_normal()
        {
            canvasmode = canvasmousemode.node;
        }

        /// <summary>
        /// The point picked in the point manager for the button that opened it: MEASURE adds it
        /// to the measuring (as a tap on it would), DIRECTION measures to it from the current
        /// position (the map's centre without one), PLOT centres the map on it.
        /// </summary>
        public void ResultFromPointManager(M_buttonbarfunc source, int nodeindex)
        {
            if (!st.IsLiveNode(nodeindex)) return;
            coord c = st.coordAtIndex(nodeindex);
            switch (source)
            {
                case M_buttonbarfunc.DIRECTION:
                    respond_menu_id_measure();
                    toolcoords.Add(Location.HasAnyValidPosition() ? new coord(Location.Coordinates) : new coord(global.t.centre));
                    goto case M_buttonbarfunc.MEASURE;
                case M_buttonbarfunc.MEASURE:
                    if (EditTool != edittool.id_measure) respond_menu_id_measure();
                    toolcoords.Add(c);
                    SendGeneralSignalPlus(this, GeneralSignalPlus.InfoPicker_Measure, Measure(toolcoords[0], c));
                    break;
                case M_buttonbarfunc.PLOT:
                    global.t.centre = new coord(c);
                    RedrawMap(RedrawMapMode.full, 0);
                    break;
            }
        }

        // ---- editing, import/export, managers, background maps ----

        public void BroadcastMainButtonEvent(M_buttonbarfunc function)
        {
            if (function >= M_buttonbarfunc.totstn_connect && function <= M_buttonbarfunc.totstn_goto)
            {
                TSbutton(function);
                return;
            }
            // The share buttons send the survey to the share account, also while they show
            // the progress of a share (Share_Idle to Share_UploadFailed).
            if (function >= M_buttonbarfunc.share && function <= M_buttonbarfunc.Share_UploadFailed)
            {
                respond_menu_share();
                return;
            }
            // the symbol adjustment's finish button
            if (function == M_buttonbarfunc.ElementEdit_Finish && MBmodal is MBmodal_SymAdjust)
            {
                MBmodal.Close(false);
                return;
            }
            // The buttons of the home, collect and stake bars (MainWindow's MainHomeSet,
            // MainCollectSet, MainStakeSet) start the method or tool they name; the empty slots
            // do nothing, and a button whose tool this core lacks says so on the top strip.
            switch (function)
            {
                case M_buttonbarfunc.prepolar:
                case M_buttonbarfunc.c_polar:
                case M_buttonbarfunc.s_prepolar:
                    respond_menu_bearnode();
                    return;
                case M_buttonbarfunc.prebilateration:
                case M_buttonbarfunc.prebilateration2D:
                case M_buttonbarfunc.c_bilateration:
                case M_buttonbarfunc.c_bilateration2D:
                case M_buttonbarfunc.s_prebilateration:
                case M_buttonbarfunc.s_prebilateration2D:
                    respond_menu_bilatnode();
                    return;
                case M_buttonbarfunc.transform:
                case M_buttonbarfunc.s_transform:
                    respond_menu_gpscalib();
                    return;
                case M_buttonbarfunc.p_measuring:
                    respond_menu_id_measure();
                    return;
                case M_buttonbarfunc.p_ortho:
                    respond_menu_id_orthogonal();
                    return;
                // stake-point and stake-out open the point manager (MainWindow.RunPointManager with
                // the button as the call source), whose stake button starts the stake-out
                case M_buttonbarfunc.prestakepoint:
                case M_buttonbarfunc.c_stakepoint:
                case M_buttonbarfunc.s_stakeout:
                    SendGeneralSignalPlus(this, GeneralSignalPlus.PointManager_PickPoint, (int)function);
                    return;
                // the home bar's more: the misc toolbox, a modal bar of the misc menus
                // (MainWindow.ReactMISC), which the logo closes
                case M_buttonbarfunc.c_more_collect:
                    MBmodal = new MBmodal_parent(this, toolboxcategory.OLV, toolboxtypes.MiscToolBox, "");
                    MainModalEventArgs misc = new MainModalEventArgs();
                    misc.buts.AddRange(new M_buttonbarfunc[] { M_buttonbarfunc.MISC0_EDIT, M_buttonbarfunc.MC3_IDFUNCT,
                        M_buttonbarfunc.MC4_SETTINGS, M_buttonbarfunc.MISC_WORKSPACE, M_buttonbarfunc.MC1_EXPORT_MENU,
                        M_buttonbarfunc.MC0_INSTRUMENT_SETUP, M_buttonbarfunc.MC4_STAKEOUT });
                    SendMainModalStateEvent(misc);
                    return;
                // the plot slots open the window's own plots (MainWindow.PresentSkyplot and the like);
                // the e-bubble, as the window opens it, only for a receiver with a tilt sensor
                case M_buttonbarfunc.p_ebubs:
                    if (gpsunit == null || !gpsunit.supportsBubble) break;
                    goto case M_buttonbarfunc.p_skyplot;
                case M_buttonbarfunc.p_skyplot:
                case M_buttonbarfunc.p_posplot:
                case M_buttonbarfunc.p_rtkplot:
                    SendGeneralSignalPlus(this, GeneralSignalPlus.GNSSPlotButton, function);
                    return;
                case M_buttonbarfunc.default_button:
                case M_buttonbarfunc.blank:
                case M_buttonbarfunc.stakedefault:
                case M_buttonbarfunc.sc_default:
                    return;
            }
            show_top_messagetimed(GalsaNor.AATools.GetTrText("_notavail", "Not available") + ": " + function.ToString(), 3000, false);
        }

        public void respond_menu_deleteitem(bool ask)
        {
            StartTool(edittool.delete);
            EditToolAsk = ask;
        }

        public void respond_menu_offsets()
        {
            StartTool(edittool.offsets);
        }

        public void respond_menu_getpolypath()
        {
            StartTool(edittool.polypath);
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

        /// <summary>
        /// The points as text: the export templates (ExportTemplateTools) are offered first, the
        /// one chosen becomes the current one (global.ExportTemplateName) and writes the file, its
        /// fields with its separator and decimals; "[None]" writes the plain node base (CSV); the
        /// last entry asks the window to make, edit or delete a template.
        /// </summary>
        public void respond_menu_exportnodebase()
        {
            List<string> names = new List<string>();
            new ExportTemplateTools().listtemplatefiles(ref names, false, true);
            names[0] = "[" + GalsaNor.AATools.GetTrText("_gl_None", "None") + "]";
            names.Add(GalsaNor.AATools.GetTrText("_ExpTemplates", "Templates: new, edit, delete"));
            Form_GeneralChoose fgc = new Form_GeneralChoose(names, GalsaNor.AATools.GetTrText("_ExpTemplate", "Export template"), 9f, Math.Max(0, names.IndexOf(global.ExportTemplateName)));
            if (global.Show_Dialog(fgc) != DialogResult.OK || fgc.selection < 0) return;
            if (fgc.selection == names.Count - 1)
            {
                SendGeneralSignal(this, GeneralSignal.EXPORT_CREATEEDITTEMPLATE);
                return;
            }
            global.ExportTemplateName = fgc.selection == 0 ? "" : names[fgc.selection];
            global.saveExportTemplateName();
            if (global.ExportTemplateName == "")
            {
                ExportFile(ExportPath("_nodes.csv"), exchange.WriteCSV, false);
                return;
            }
            FormExp_Text.ExpTemplate t = FormExp_Text.ExpTemplate.Load(PEFolders.PE_folders.Folder_Configfiles + "\\export." + global.ExportTemplateName + ".txt");
            ExportFile(ExportPath("_nodes." + FormExp_Text.ExpTemplate.FileTypes[t.FileType].ToLower()), delegate(string f, List<exchangeitem> items) { exchange.WriteTemplate(f, st, t); }, false);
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

        public void respond_menu_importshapeforeground()
        {
            ImportFile(ImportPick("SHP|*.shp"), exchange.ReadShape, "SHP");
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

        /// <summary>
        /// After the window was resized. This core's toolboxes stand in the main button bar
        /// (MBmodal), which the window lays out itself; none is a window of its own that could be
        /// minimised, so there is nothing to arrange.
        /// </summary>
        public void arrangeminimisedtools()
        {
        }

        /// <summary>
        /// Drops the background data shown under the survey. This core keeps none beside the
        /// store yet (background maps add theirs here), so the exit finds nothing to drop.
        /// </summary>
        public void clearbackgrounddata()
        {
        }

        /// <summary>
        /// Adds the survey of path (a .pdt or .pdn) to the one in memory: its layers, nodes and
        /// graphics are appended, the name and state of the survey in memory stay. The exit uses
        /// it to show a copy of the survey just saved.
        /// </summary>
        public void Combine(string path, bool redraw, bool zoom)
        {
            store other = new store(this);
            bool ok = ReadSurveyFile(path, other, null);
            global.thestore = st;
            if (!ok) return;
            int nodebase = st.WRAP.NODE_Count;
            for (int i = 0; i < other.WRAP.NODE_Count; i++)
            {
                int ni = st.WRAP.NODE_Add(other.WRAP.NODE_Get(i), other.WRAP.NODE_IsFree(i));
                nodedata from = other.WRAP.NODE_Data(i), to = st.WRAP.NODE_Data(ni);
                to.id = from.id;
                to.code = from.code;
                to.notes = (string[])from.notes.Clone();
            }
            for (int i = 0; i < other.WRAP.GFX_ListCount; i++)
            {
                graphics g = other.WRAP.GFX_GetData(i);
                if (g.layerindex >= 0 && g.layerindex < other.layers.Count) g.layerindex = st.EnsureLayer(other.layers[g.layerindex].name);
                g.nodes = g.nodes.ConvertAll(n => n + nodebase);
                graphicspolymix pm = g as graphicspolymix;
                if (pm != null)
                {
                    foreach (polymixelement e in pm.pmelist) e.nodelist = e.nodelist.ConvertAll(n => n + nodebase);
                }
                if (g.layerindex >= 0 && g.layerindex < st.layers.Count) g.layer = st.layers[g.layerindex];
                st.WRAP.GFX_Add(g);
            }
            // The recording goes on from the combined survey.
            if (st.RecordingFile != "") st.StartRecording(st.RecordingFile);
            if (zoom) zoomlimits();
            if (redraw) RedrawMap(RedrawMapMode.full, 0);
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

        public void GenerateDescriptions(bool all)
        {
            // the point manager's descriptions of the points (all, or the measured ones), one a line
            PointManTools pmt = new PointManTools(this);
            List<string> lines = new List<string>();
            for (int i = 0; i < st.WRAP.NODE_Count; i++)
            {
                ListViewItem lvi = pmt.GetDescription(i, all, PointManColumn.name, PointManColumn.code, PointManColumn.method, PointManColumn.eastings, PointManColumn.northings, PointManColumn.level);
                if (lvi == null) continue;
                List<string> cols = new List<string>();
                for (int c = 0; c < 6; c++) cols.Add(lvi.SubItems[c].Text);
                lines.Add(string.Join("\t", cols.ToArray()));
            }
            ExportFile(ExportPath("_descriptions.txt"), delegate(string f, List<exchangeitem> items) { File.WriteAllLines(f, lines.ToArray()); }, false);
        }

        // ---- feature codes, templates, GIS ----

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
                    if (g != null)
                    {
                        g.valid = false;
                        st.RecordGraphic(ec.GFXindex);
                    }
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

        /// <summary>
        /// Takes back the newest entered point (of the current code's graphic or a free one).
        /// </summary>
        public void ESCODE_UndoRequested()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (st.UndoEntry())
            {
                // a point entered on the map (the store's journal)
                if (ec != null)
                {
                    if (ec.PointsPlaced > 0) ec.PointsPlaced--;
                    ec.CanUndo = st.CanUndo;
                    ec.CanRedo = st.CanRedo;
                }
                RedrawMap(RedrawMapMode.full, 0);
                return;
            }
            // else the last node the code's graphic took
            if (ec == null) return;
            ec.Undo();
            Send_ESChange_Event();
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// Puts back the point the last undo took.
        /// </summary>
        public void ESCODE_RedoRequested()
        {
            escode ec = ESCODE_GetCurrentCode();
            if (st.RedoEntry())
            {
                if (ec != null)
                {
                    ec.PointsPlaced++;
                    ec.CanUndo = st.CanUndo;
                    ec.CanRedo = st.CanRedo;
                }
                RedrawMap(RedrawMapMode.addition, 0);
                return;
            }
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
            graphics placed = st.WRAP.GFX_GetData(gi);
            // a text code's point asks for its words (adjust-after-place: and its rotation); an
            // adjust-after-place symbol is adjusted first, its GIS record follows (AdjGISreturn)
            if (placed is graphicstext) TextAdjust(gi, ec.Definition != null && ec.Definition.AdjustAfterPlace);
            if (placed is graphicssymbol && ec.Definition.AdjustAfterPlace)
            {
                RedrawMap(RedrawMapMode.full, 0);
                new MBmodal_SymAdjust(this, gi, ec).Present();
            }
            else if (!ec.Started && ec.HasGIS && ec.LastGFXindex >= 0) ESCODE_AddGIS();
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
            if (ec.LastGFXindex >= 0) st.REA_AddGIS(ec.LastGFXindex, ec);
            else SendGISpresentEvent1(this, ec, ec.GISname, -1, true, true, false, new List<int>());
        }

        public bool ESCODE_EndReplaceSectionMk2(ref bool removeswap, ref int removegfxindex)
        {
            // the graphic's section is replaced by the run the current code placed
            escode ec = ESCODE_GetCurrentCode();
            graphics g = st.WRAP.GFX_GetData(global.ReplaceSectionData.GFXindex);
            if (ec == null || g == null) return false;
            List<int> nodes = ReplacedSection(g.nodes, g.id == graphic.area, global.ReplaceSectionData, ec.Placed);
            if (nodes == null) return false;
            g.nodes = nodes;
            st.RecordGraphic(global.ReplaceSectionData.GFXindex);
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
            g.nodes = parts[0];
            st.RecordGraphic(global.ReplaceSectionData.GFXindex);
            graphics g2 = new graphics();
            g2.id = graphic.area;
            g2.nodes = parts[1];
            st.SetGraphicLayer(g2, g.layer == null ? "" : g.layer.name);
            gfxindex = st.AddGraphic(g2);
            removesection = global.ReplaceSectionData.GFXindex;
            RedrawMap(RedrawMapMode.full, 0);
            return true;
        }

        /// <summary>
        /// The template's files (in the configfiles folder) become the survey's: its code
        /// library (.txt), its symbols (.sdn), its point styles (.txt), its GIS tables (.xsd,
        /// empty) and its layers (.lay, a layer name at the start of each line, before any '|'
        /// or ',').
        /// </summary>
        public void ApplyTemplate(TemplateInfo template)
        {
            gismain = new GISmain();
            st.codebank = new escodedefbank();
            st.FileName_Codes = "";
            st.symbols = new List<symbol.defsymbol>();
            st.FileName_Template = template == null ? "" : template.fullfilename;
            if (template == null) return;
            string folder = PEFolders.PE_folders.Folder_Configfiles + "\\";
            if (template.codefilename != "") st.LoadCodes(folder + template.codefilename + ".txt");
            if (template.symfilename != "") st.LoadSymbols(folder + template.symfilename + ".sdn");
            pointstyles.Load(folder + template.pointfilename + ".txt");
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

        // ---- GNSS ----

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
            GPS_DeviceParent next;
            bool sdk = ((int)model >= (int)gpsmodel.GENESIS_CPT7600 && (int)model <= (int)gpsmodel.SPECTRA_MS160_INTEGRATED_RECEIVER)
                || model == gpsmodel.CARLSON_BRX6 || model == gpsmodel.SPECTRA_SP90M;
            // the same receiver: the same driver on the same port (a receiver with no driver
            // stays so only while it has no port to be driven on)
            if (gpsunit != null && gpsunit.GPS_manufacturer() == manu && gpsunit.GPS_model() == model
                && (old != null ? old.PortName == portname : (manu == gpsmanufacturer.None || sdk || string.IsNullOrEmpty(portname))))
            {
                if (old != null) old.Comms = cp;
                return;
            }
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
                foreach (GPS_DisplayParent client in gpsunit.DisplayClients)
                {
                    gpsunit.RemoveDisplayClient(client);
                    next.AddDisplayClient(client);
                }
            }
            else
            {
                next.elevmask = global.gpselevmask;
                // the correction service last chosen
                if (global.gps_lastconfig >= 0) next.ChangedRealTimeConfig(global.gps_lastconfig, next.CorrXlist.GetConfigName(next.CorrXlist.GetIndex(global.gps_lastconfig)), next.CorrParams.mode);
            }
            gpsunit = next;
        }

        /// <summary>
        /// Whether the program offers the function at all (both receiver starts here); whether the
        /// licence lets it run is the caller's next check (global.texthint, set only by a key).
        /// </summary>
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

        // ---- total station and sensors ----

        public bool TSnotbusy
        {
            get { return !tsbusy; }
        }

        /// <summary>
        /// True while the total station is being set up (the set-up dialog is open): the TS
        /// picker then offers neither the measure mode nor stop.
        /// </summary>
        public bool InTSresection
        {
            get { return TSunit != null && tssetupopen; }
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

        // ---- stake-out and methods ----

        // ---- properties, licence, share, external programs ----

        /// <summary>
        /// The program, its version, the licence (with the dealer text and the days left where
        /// the start set them), the memory and the survey open.
        /// </summary>
        public void respond_menu_about()
        {
            int pc = 100, avail = 0, vtot = 0, vavail = 0;
            GetMemory(ref pc, ref avail, ref vtot, ref vavail);
            model m = currentmodel;
            string text = "Penmap encore " + typeof(intaface).Assembly.GetName().Version.ToString() + "\r\n"
                + GalsaNor.AATools.GetTrText("_P_licence", "Licence") + ": " + (m == model.UNKNOWN ? GalsaNor.AATools.GetTrText("_P_nolicence", "No licence key") : m.ToString());
            if (DealerVersionString.Length > 0) text += "\r\n" + DealerVersionString;
            if (DaysRemainString.Length > 0) text += "\r\n" + DaysRemainString;
            text += "\r\n" + GalsaNor.AATools.GetTrText("_gl_memory", "Memory") + ": " + avail.ToString() + " Mb (" + pc.ToString() + "%)";
            if (!string.IsNullOrEmpty(global.lastfilename)) text += "\r\n\r\n" + global.lastfilename;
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
                SendTopMessageStripEvent(GalsaNor.AATools.GetTrText("_gl_shared", "Shared") + ": " + Path.GetFileName(file), true, 5000, false);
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
        /// A short beep (the timed screen capture announces each shot with it).
        /// </summary>
        public void Noise()
        {
            Sounds.PlayBeep(oursounds.beep);
        }
    }
}
