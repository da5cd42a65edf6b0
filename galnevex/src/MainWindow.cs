/*
 * Declares the fields, imported native functions and constructor of the application's main form, a
 * partial class deriving from GalsaNor.AAForm. The designer-style fields hold its buttons, picture
 * boxes, panels, labels and menu items. The other fields hold UI state: timers, picker and plot
 * panels, GPS display helpers, undo and redo flags, and the lists and arrays of M_buttonbarfunc
 * values that fill the main button bar. Field initializers run first, then the constructor builds
 * the controls with InitializeComponent and only afterwards calls SetFeatButAvailability. The two
 * coredll.dll imports tie the form to Windows CE.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using GalsaNor;
using penmapcore.net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using utility.net;
using TagLib;

namespace galnevex
{
    public partial class MainWindow : GalsaNor.AAForm
    {
        /// <summary>
        /// These match the Win32 nCmdShow values for the imported ShowWindow: 0 hides the window, 1
        /// shows it normally, 3 maximizes it, 5 shows it at its current size and position, and 6
        /// minimizes it.
        /// </summary>
        private const int SW_HIDE = 0x00;
        private const int SW_NORMAL = 0x01;
        private const int SW_MAXIMIZE = 0x03;
        private const int SW_SHOW = 0x05;
        private const int SW_MINIMIZED = 0x06;

        private bool TSsingleline = true;

        bool GrabSuspend;

        public int bugtrace = 0;

        /// <summary>
        /// Read once when the form object is created, because field initializers run before the
        /// constructor body; as a bool copy it does not follow later changes to GlobalConstructed.
        /// </summary>
        public bool gconst = penmapcore.net.@global.GlobalConstructed;

        private FormSplash fsplash;

        /// <summary>
        /// SystemIdleTimerReset is a Windows CE call that restarts the system idle countdown, so
        /// calling it periodically keeps the device from suspending for inactivity.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("CoreDll.dll", EntryPoint = "SystemIdleTimerReset")]
        private static extern void SystemIdleTimerReset();

        /// <summary>
        /// Windows Forms timers raise Tick on the UI thread through the message loop, so their
        /// handlers can touch controls directly but stall the interface if they run long.
        /// </summary>
        System.Windows.Forms.Timer idleclicktimer;
        System.Windows.Forms.Timer capturetimer;
        System.Windows.Forms.Timer messagetimer;
        System.Windows.Forms.Timer repeatpickertimer;
        System.Windows.Forms.Timer statustimer;

        int statusbarrel = 0;
        bool stripmaybecompromised = false;

        HtDisplayMode HtDisp;

        /// <summary>
        /// Windows resolves DLL names without regard to case, so coredll.dll here and CoreDll.dll
        /// above load the same library; the int result carries the Win32 BOOL telling whether the
        /// window was visible before the call.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        protected penmapcore.net.tbox_totstn TS_client;

        bool UndoRedoButtons;
        bool UndoRedoAvailable;
        /// <summary>
        /// UndoAvailable and RedoAvailable start false explicitly, so both undo and redo begin
        /// unavailable until something sets them.
        /// </summary>
        bool UndoAvailable = false;
        bool RedoAvailable = false;
        int codecommentmode;

        //settings controller flags
        public int zoomfunc;
        bool doneresize;

        int capturenumber;

        /// <summary>
        /// Picker and plot panel references start null; neither the field initializers nor the
        /// constructor create them.
        /// </summary>
        Picker_GNSS gnsspicker;
        Picker_VRS vrspicker;
        Picker_eBubble ebubblepicker;
        Picker_Measure measurepicker;
        Picker_Orthogonal orthogonalpicker;
        SkyPlot skyplot;
        PosPlot posplot;
        RTKplot rtkplot;

        penmapcore.net.intaface pm_interface;

        /// <summary>
        /// Unlike the Forms timers above, a System.Threading.Timer calls back on a thread-pool
        /// thread, so any callback that touches controls has to marshal to the UI thread first.
        /// </summary>
        System.Threading.Timer preventSleepTimer;

        MenuItem menuItem_dragfullB;
        MenuItem menuItem_dragpartB;

        penmapcore.net.buttonIconStore BIS;
        int countage = 0;
        bool GPS_ON = false;

        bool polardebug = false;    //enable for polar extvars dump

        bool afterminimise = false;		//in the event that already minimised, don't redo stuff

        bool MainSliderMode = true;
        bool SliderIndicatorFrom = true;
        bool SliderPartial = true;

        public int MainScrollPos = 0;

        /// <summary>
        /// ArrayList stores items as object, so readers must cast each entry back to its actual
        /// type.
        /// </summary>
        public ArrayList menunotes = new ArrayList();

        private string startOpenFile = "";
        bool FeaturePanMode = false;

        TopButtonMode topButtonMode;
        TopButtonMode topButtonModeBackup;

        int lastmousewas = 2;
        private string downname = "";
        private int dragstartX = -1;

        bool memAutoSaveEnabled = true;

        private bool SuspendOnStop = false;     //was a suspend done before the Decoder stopped occurring (and picked up with AppState.stopping routine)
        private bool FreshRestart = false;      //was a fresh restart done after the decoder autostopping situation just completed
        private bool ReqFreshRestart = false;   //is a fresh restart is required once this stuff has unfurled while minimised too

        StartUp.StartMode startMode;

        int repeatcapture = 1;
        int mainbuttonHeight;
        int topbuttonHeight;

        /// <summary>
        /// By the time this body runs, all field initializers have executed, so the lists,
        /// button-set arrays and GPS display objects already exist; InitializeComponent must come
        /// before SetFeatButAvailability because the designer controls are null until it creates
        /// them.
        /// </summary>
        public MainWindow() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            SetFeatButAvailability();
        }

        /// <summary>
        /// One intercept per right-click menu source; all start null, since nothing here constructs
        /// them.
        /// </summary>
        private GalsaNor.SOL_contextMenuIntercept CP_RightClick;
        private GalsaNor.SOL_contextMenuIntercept smi_logorightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_tablesbutrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_featurezoom;
        private GalsaNor.SOL_contextMenuIntercept smi_escoderightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_escodeGISrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_codeendrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_pnnumberrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_pncommentrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_gpsrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_totstnrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_totstn2rightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_symboladjrightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_snaprightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_extendrightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_polarrightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_bilaterationrightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_collectrightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_sharerightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_mapscalcrightclick;
        private GalsaNor.SOL_contextMenuIntercept smim_stakepointrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_pointnumberbutrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_pointcodebutrightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_transformationForesightRightclick;
        private GalsaNor.SOL_contextMenuIntercept smi_selectnodeGISRightClick;
        private GalsaNor.SOL_contextMenuIntercept smi_editRightClick;

        int lastmouse_x = 0;
        int lastmouse_y = 0;

        int idleclickcount = 0;

        protected List<string> backups = new List<string>();

        List<int> currentMain = new List<int>();

        /// <summary>
        /// Four empty lists at construction, one for each button bar layout the field names give
        /// (stake, home, collect, modal).
        /// </summary>
        List<MainButtonContent> MainStake = new List<MainButtonContent>();
        List<MainButtonContent> MainHome = new List<MainButtonContent>();
        List<MainButtonContent> MainCollect = new List<MainButtonContent>();
        List<MainButtonContent> MainModal = new List<MainButtonContent>();

        List<int> storedMain = new List<int>();
        /// <summary>
        /// Twelve entries. Seven of them (prepolar, prerotate, prebilateration, prebilateration2D,
        /// hishare, transform, premapscale) reappear with an s_ prefix in MainStakeSet. As a public
        /// array, callers can overwrite single entries or replace the whole array.
        /// </summary>
        public M_buttonbarfunc[] MainCollectSet = new M_buttonbarfunc[] { M_buttonbarfunc.default_button,
                M_buttonbarfunc.blank,
                M_buttonbarfunc.prepolar,
                M_buttonbarfunc.prerotate,
                M_buttonbarfunc.otherstart,
                M_buttonbarfunc.prebilateration,
                M_buttonbarfunc.prebilateration2D,
                M_buttonbarfunc.post_build_table,
                M_buttonbarfunc.hishare,
                M_buttonbarfunc.transform,
                M_buttonbarfunc.prestakepoint,
                M_buttonbarfunc.premapscale             };

        /// <summary>
        /// Nine entries, all with the c_ prefix, against twelve in MainCollectSet and twenty-three
        /// in MainStakeSet; since this array has no default_button entry, index 0 here is c_polar.
        /// </summary>
        public M_buttonbarfunc[] MainHomeSet = new M_buttonbarfunc[] { M_buttonbarfunc.c_polar,
                M_buttonbarfunc.c_rotate,
                M_buttonbarfunc.c_otherstart,
                M_buttonbarfunc.c_bilateration,
                M_buttonbarfunc.c_bilateration2D,
                M_buttonbarfunc.c_collect_mode,
                M_buttonbarfunc.c_more_collect,
                M_buttonbarfunc.c_stakepoint,
                M_buttonbarfunc.c_mapscalculate };

        /// <summary>
        /// This set covers the plot and picker panels, stake-out and the stake-out counterparts of
        /// the collect functions. Slot 12 is the total-station button of the total-station bar's
        /// middle button (ChangeStakeoutTotStnButton turns it to the instrument's function).
        /// </summary>
        public M_buttonbarfunc[] MainStakeSet = new M_buttonbarfunc[] { M_buttonbarfunc.default_button,
                M_buttonbarfunc.p_skyplot,
                M_buttonbarfunc.p_posplot,
                M_buttonbarfunc.p_monitor,
                M_buttonbarfunc.p_clicker,
                M_buttonbarfunc.p_ebubs,
                M_buttonbarfunc.p_measuring,
                M_buttonbarfunc.p_ortho,
                M_buttonbarfunc.p_rtkplot,
                M_buttonbarfunc.s_stakeout,
                M_buttonbarfunc.s_prepolar,
                M_buttonbarfunc.s_prerotate,
                M_buttonbarfunc.totstn_connect,
                M_buttonbarfunc.s_prebilateration,
                M_buttonbarfunc.s_prebilateration2D,
                M_buttonbarfunc.s_hishare,
                M_buttonbarfunc.s_transform,
                M_buttonbarfunc.s_premapscale,
                M_buttonbarfunc.stakedefault,
                M_buttonbarfunc.sc_default,
                M_buttonbarfunc.sc_complete,
                M_buttonbarfunc.sc_compcomp,
                M_buttonbarfunc.sc_profile        };

        /// <summary>
        /// Five, the same as the number of ESCODE buttons declared below (ESCODE0 to ESCODE4).
        /// </summary>
        int MaxCodes = 5;

        int Topstrip_MouseDownX = -1;

        /// <summary>
        /// The numbers are initial capacities only: both lists start with Count 0 and grow past 24
        /// or 8 if more bitmaps are added.
        /// </summary>
        List<Bitmap> gpsicons = new List<Bitmap>(24);
        List<Bitmap> calibrationicons = new List<Bitmap>(8);

        /// <summary>
        /// GPSbuttonIndex and TOTSTNbuttonIndex start at -1, which is never a valid list or array
        /// index, so no button position is assumed until one is assigned.
        /// </summary>
        int GPSbuttonIndex = -1;
        /// <summary>
        /// These display helpers are created by field initializers, so they exist before
        /// InitializeComponent builds any control; five of them receive null as their constructor
        /// argument.
        /// </summary>
        GPS_DisplayButton GPSBUTTON = new GPS_DisplayButton();
        GPS_DisplayTopStrip GPSTOPSTRIP = new GPS_DisplayTopStrip(null);
        GPS_Displayskyplot GPSSKYPLOT = new GPS_Displayskyplot(null);
        GPS_Displayposplot GPSPOSPLOT = new GPS_Displayposplot(null);
        GPS_DisplayRTKplot GPSRTKPLOT = new GPS_DisplayRTKplot(null);
        GPS_DisplayGNSSmethod GNSSMETHOD = new GPS_DisplayGNSSmethod(null);

        int TOTSTNbuttonIndex = -1;

        /// <summary>
        /// Counts start at -1 rather than 0, so even a first real count of zero differs from the
        /// stored value.
        /// </summary>
        int satcount = -1;
        int calcount = -1;
        int calcountTarget = -1;

        bool keyHandled = false;

        StakeOutStage lastStage = StakeOutStage.None;

        Bitmap morebut, backbut;

        DALNEDOR_RectButton MB_LatchedBackup;

        /// <summary>
        /// MB_Visible and MB_ActualModal take the default 0; only the home and collect values get
        /// explicit starting values, 10 and 12.
        /// </summary>
        int MB_Visible, MB_ActualModal, MB_ActualHome = 10, MB_ActualCollect = 12;

        /// <summary>
        /// mintimer is a sixth Windows Forms timer, declared apart from the five above, so its Tick
        /// also runs on the UI thread.
        /// </summary>
        System.Windows.Forms.Timer mintimer;

        private System.ComponentModel.IContainer components;
        private SOL_MainPanel CanvasPanel;
        public DALNEDOR_RectButton MB_2;
        public DALNEDOR_RectButton MB_1;
        public DALNEDOR_RectButton TB_1;
        public DALNEDOR_RectButton MB_6;
        public DALNEDOR_RectButton MB_5;
        public DALNEDOR_RectButton MB_4;
        public DALNEDOR_RectButton MB_3;
        public DALNEDOR_RectButton TB_7;
        public DALNEDOR_RectButton TB_6;
        public DALNEDOR_RectButton TB_5;
        public DALNEDOR_RectButton TB_4;
        public DALNEDOR_RectButton TB_3;
        public DALNEDOR_RectButton TB_2;
        private PictureBox TopStrip_battery;
        private PictureBox TopStrip_VRS;
        public DALNEDOR_RectButton MB_7;
        public DALNEDOR_RectButton MB_8;
        public DALNEDOR_RectButton ESCODE0;
        public DALNEDOR_RectButton ButtonCodeGIS;
        public DALNEDOR_RectButton ButtonCodeEnd;
        public DALNEDOR_RectButton ButtonCodeGFX;
        public DALNEDOR_RectButton ESCODE1;
        private ContextMenu contextMenu1;
        private MenuItem menuItem_dilution;
        private MenuItem testmenuD0;
        private MenuItem testmenuD1;
        private MenuItem testmenuD2;
        private MenuItem testmenuD3;
        private MenuItem testmenuD5;
        private MenuItem testmenuD10;
        private MenuItem menuItem9;
        private MenuItem testmenu_Plain;
        private MenuItem testmenu_sculpt;
        private MenuItem testmenu_boldsculpt;
        private MenuItem testmenuD20;
        private MenuItem testmenuD40;
        private MenuItem testmenuDopaque;
        private MenuItem testmenu_Contour;
        private MenuItem testmenu_boldcontoured;
        private MenuItem menuItem4;
        private MenuItem testmenu_scrollmanual;
        public DALNEDOR_RectButton DC_Zout;
        public DALNEDOR_RectButton DC_Zin;
        public DALNEDOR_RectButton ESCODE3;
        public DALNEDOR_RectButton ESCODE2;
        public DALNEDOR_RectButton ESCODE4;
        private PictureBox TopStrip_Logo;
        private PictureBox TopStrip_2D3D;
        public DALNEDOR_RectButton UR_REDO;
        public DALNEDOR_RectButton UR_UNDO;
        private ClickLabel clicklabel_quality;
        private ClickLabel clicklabel_antht;
        private MenuItem menuItem1;
        private MenuItem menuItem_5s;
        private MenuItem menuItem_15s;
        private MenuItem menuItem_60s;
        private MenuItem menuItem_3m;
        private MenuItem menuItem_30s;
        private Panel TopStrip;
        private Panel PNStrip;
        private MenuItem menuItem8;
        private AALabel message_label;
        /// <summary>
        /// MB_OK, MB_PROGRESS and MB_CANCEL are public like the other DALNEDOR_RectButton fields,
        /// so code outside the form can reach them.
        /// </summary>
        public DALNEDOR_RectButton MB_OK;
        public DALNEDOR_RectButton MB_PROGRESS;
        public DALNEDOR_RectButton MB_CANCEL;
        private PictureBox TopStrip_AntHticon;
        private PictureBox TopStrip_RMSicon;
        private MenuItem menuItem13;
        private MenuItem menuItem_undotoggle;
        private MenuItem menuItem12;
        private PictureBox pictureBox_L;
        private PictureBox pictureBox_R;
        private MenuItem menuItem2;
        private MenuItem menuItem_stripsquash;
        private MenuItem menuItem_stripgap;
        private MenuItem menuItem_stripblank;
        private MenuItem menuItem6;
        private MenuItem menuItem_cnrepeaton;
        private MenuItem menuItem_cnrepeatoff;
        private MenuItem menuItem_spx;
        public DALNEDOR_RectButton MB_N3;
        public DALNEDOR_RectButton MB_N2;
        public DALNEDOR_RectButton MB_N1;
        /// <summary>
        /// BO_Stakeout is the one DALNEDOR_ODbutton field and is private, while BN_Stakeout below
        /// is a public DALNEDOR_RectButton.
        /// </summary>
        private DALNEDOR_ODbutton BO_Stakeout;
        public DALNEDOR_RectButton BN_Stakeout;
        private PictureBox PNStrip_Logo;
        private ClickLabel PNStrip_Number;
        private SOL_O_PlainButton PNStrip_Comment;
        private MenuItem menuItemPS;
        private MenuItem menuItem_min;
        private MenuItem menuItem_sus;
        private MenuItem menuItem_end;
        private MenuItem menuItem_exitpart;
        private MenuItem menuItem_fullexit;
        public DALNEDOR_RectButton MB_N5;
        public DALNEDOR_RectButton MB_N4;
        public DALNEDOR_RectButton MB_N7;
        public DALNEDOR_RectButton MB_N6;
        private Panel panel_exit;
        private Label label_exit;
        public DALNEDOR_RectButton BI_T_OK;
        public DALNEDOR_RectButton BI_T_CANCEL;
        /// <summary>
        /// BN_T_SELECT is the only field of type DALNEDOR_RectButtonTwoLine; BI_T_OK and
        /// BI_T_CANCEL next to it are ordinary DALNEDOR_RectButton fields.
        /// </summary>
        public DALNEDOR_RectButtonTwoLine BN_T_SELECT;
        public DALNEDOR_RectButton DC_Zin2;
        public DALNEDOR_RectButton DC_Zout2;
        public DALNEDOR_RectButton ButtonPointCode;
        public DALNEDOR_RectButton ButtonPointNumber;
    }
}
