using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using PEFolders;

namespace penmapcore.net
{
    /// <summary>
    /// Program-wide state that lives for the session only: the live interface and store, the
    /// modes the main window switches between, the dialog helper and the autosave inhibit counter.
    /// </summary>
    public static partial class global
    {
        /// <summary>
        /// The one live intaface; its constructors set it.
        /// </summary>
        public static intaface intface;
        public static store thestore;
        public static FormSplash fsplash;
        public static buttonIconStore ButtonIconStore = new buttonIconStore();
        public static bool GlobalConstructed = true;
        public static string pmdnver = "10.0";
        public static CultureInfo expCult = CultureInfo.InvariantCulture;

        #region start
        public static int startmode = 0;
        public static string startname = "";
        public static bool LoadAfterConfigUpdate = false;
        public static bool checkbuttons = false;
        public static bool smallenforced = false;
        public static bool useQVGA = false;
        public static bool KeepAlive = false;
        public static bool inhibitmainresize = false;
        public static bool AllowResizeRedraw = true;

        /// <summary>
        /// Must run before anything else of the core: reads the settings file into the settings,
        /// the user prism file and the quick keys.
        /// </summary>
        public static void earlyload(bool ondevice)
        {
            config.Load();
            loadsettings();
            string prismfile = PE_folders.Folder_Settings + "\\UserPrisms.xml";
            prismUserFile = File.Exists(prismfile) ? PrismUserFile.LoadFromFile(prismfile) : null;
            quickKeys.Load();
            tempdiags.Clear();
            AutoSaveInhibitCounter = 0;
        }

        /// <summary>
        /// Set once the licence has been checked: from then on the program keeps to the small
        /// (handheld) layout.
        /// </summary>
        public static void enforcesmall(bool on)
        {
            smallenforced = on;
        }
        #endregion

        #region dialogs
        /// <summary>
        /// Shows the form modally and gives its result.
        /// </summary>
        public static DialogResult Show_Dialog(Form form)
        {
            return form.ShowDialog();
        }

        public static DialogResult Show_Dialog(Form parent, Form form)
        {
            if (parent == null || parent.IsDisposed) return form.ShowDialog();
            return form.ShowDialog(parent);
        }
        #endregion

        #region autosave inhibit
        /// <summary>
        /// Autosave waits while the counter is above zero: each caller raises it before a dialog
        /// or command and lowers it afterwards, tagging the call with its own number. The calls are
        /// traced in tempdiags (the last hundred).
        /// </summary>
        public static int AutoSaveInhibitCounter = 0;
        public static List<string> tempdiags = new List<string>();
        static readonly object inhibitLock = new object();

        public static bool AutoSaveInhibited
        {
            get { return AutoSaveInhibitCounter > 0; }
        }

        public static void AutoSaveInhibit_CounterChange(string who, bool inhibit, int id)
        {
            lock (inhibitLock)
            {
                if (inhibit) AutoSaveInhibitCounter++;
                else if (AutoSaveInhibitCounter > 0) AutoSaveInhibitCounter--;
                tempdiags.Add(DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + " " + (inhibit ? "+" : "-") + id.ToString(CultureInfo.InvariantCulture)
                    + " " + who + " = " + AutoSaveInhibitCounter.ToString(CultureInfo.InvariantCulture));
                if (tempdiags.Count > 100) tempdiags.RemoveAt(0);
            }
        }

        public static void AutoSaveInhibit_CounterChange(string who, bool inhibit, mod_Inhibit id)
        {
            AutoSaveInhibit_CounterChange(who + id.ToString(), inhibit, 1000 + (int)id);
        }
        #endregion

        #region modes and session state
        public static MainButtonMode mainButtonMode = MainButtonMode.normal;
        public static MainButtonMode SurveyCollectionMode = MainButtonMode.SURVEY;
        public static int CollectionModeCount = 3;
        public static string lastfilename = "";
        public static bool modified = false;
        public static bool SilentExit = false;
        public static bool ToolPanelKilled = false;
        public static bool spareTestFlag = false;
        public static bool GeneralDebug = false;
        public static bool GPSdiag = false;
        public static bool TSdiag = false;
        public static int maxbutts = 12;
        public static int MB_Visible = 0;
        public static ButtonLayout buttonLayout = ButtonLayout.Right;

        public static bool SplitPending = false;
        public static bool ReplaceSectionPending = false;
        public static ReplaceSectionSpec ReplaceSectionData = new ReplaceSectionSpec();
        public static List<escode> EscodeTempStore = new List<escode>();
        public static bool FeatureCollect = false;

        public static bool pointnumberactive = true;
        public static bool pointnumberstriptop = false;
        public static bool visiblenumbersystem = true;
        public static bool usePanelGFXselect = false;
        public static bool Mode2D = true;
        public static bool showgraphics = true;
        public static bool showbackgroundgraphics = true;
        public static bool showgraphics_MEM = true;
        public static bool showbackgroundgraphics_MEM = true;
        public static double quickdraw_level = 0;
        public static double searchradius = 0;
        public static float hilitepenthickness = 2;
        public static rboxrec limits;
        public static projection current_projection;

        public static bool AllowSectionViews = true;
        public static bool AllowFeatureStakeout = true;
        public static bool AllowPolysnap = true;
        public static bool AllowSOFAny = true;
        public static bool AllowSOFMany = true;
        public static bool AllowConfigInTemplate = true;
        public static bool AllowTestOnExportPicker = false;
        public static bool BrandenburgAdditions = false;
        public static bool stakescalevalid = false;
        public static bool InIntegratedSurveyingMode = false;
        public static bool BubbleActive = false;

        // GNSS session
        public static int gpscoll_count = -1;
        public static int gps_lastconfig = -1;     // kept in the settings (loadsettings)
        public static bool gps7_allowSimulButt = false;
        public static double RoverHorizontalOffset = 0;
        public static bool RoverIsLinearFeature = false;
        public static int Prism_InUse = 0;
        public static PrismUserFile prismUserFile;
        public static QuickKeys quickKeys = new QuickKeys();
        public static instrum inst;
        public static instrum inst2;

        // GIS
        public static bool GISallow = true;
        public static bool GISenabled = true;
        public static bool HomeGISsuppress = false;
        public static int GISzoomnodeindex = -1;
        public static bool GISlastzoomend = false;
        public static int GISzoomlevel = 0;
        public static int GIStracer = 0;
        public static double ImageDirection = 0;
        #endregion
    }
}
