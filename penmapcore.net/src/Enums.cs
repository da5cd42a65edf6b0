/*
 * Defines the named numbers that the program's window, stake-out, GNSS, total-station and GIS code
 * pass to each other: mostly enums, plus two static classes of constants, with no logic of their
 * own. Many enums give one value several names, so callers that use different spellings compile to
 * the same number. Enum.ToString on such a value returns one of its names, and which one is not
 * guaranteed, so text round-trips should not depend on a particular alias. A member with no
 * initializer takes the previous value plus one, so inserting a member in an implicitly numbered
 * enum shifts every later value. A field of any of these types starts at 0, which is the member
 * that holds 0, or an unnamed value where no member does.
 */
using System;

namespace penmapcore.net
{
    /// <summary>
    /// Top-strip and zoom button functions. MainWindow.TopButton_Click dispatches on the number:
    /// 10-24 zoom (ReactZOOM), 900-999 top-strip control (ReactTCONTROL). The names at the end are
    /// the spellings the image lookup uses for the same functions.
    /// </summary>
    public enum T_buttonbarfunc
    {
        /// <summary>
        /// NONE holds 0, so a default T_buttonbarfunc is NONE. The zoom functions take 10-21 and
        /// 23. The numbers 22 and 24 lie inside the 10-24 zoom range, but no member holds them.
        /// </summary>
        NONE = 0,
        ZM_SPECAILPICKER = 10,
        ZM_NEAREST = 11,
        ZM_EXISTING = 12,
        ZM_ALL = 13,
        ZM_DOUBLE = 14,
        ZM_HALF = 15,
        ZM_PAN = 16,
        ZM_PREVIOUS = 17,
        ZM_FIVETIMES = 18,
        ZM_QUICKDRAW_LATCH_OFF = 19,
        ZM_QUICKDRAW_LATCH_ON = 20,
        ZM_QUICKDRAW = 21,
        /// <summary>
        /// ZOOM_ZOOMBOX is not a value of its own: it is ZM_NEAREST (11). A switch on this type can
        /// carry only one of the two as a case label, because duplicate constant labels do not
        /// compile, and 11 may print as either name.
        /// </summary>
        ZOOM_ZOOMBOX = ZM_NEAREST,
        ZOOM_ZOOMCURSOR = 23,
        // The nodes button (TB_2) shows and toggles the quick-draw state (ReactZOOM).
        NODES = ZM_QUICKDRAW,
        /// <summary>
        /// TRASH to FEATURE_SELECT take 31-36. That lies outside both the 10-24 and the 900-999
        /// ranges, so a range test that picks the zoom or top-strip branch takes in none of them.
        /// </summary>
        TRASH = 31,
        UNDO = 32,
        PLAN = 33,
        SECTION = 34,
        FEATURE_EXTEND = 35,
        FEATURE_SELECT = 36,
        /// <summary>
        /// The values 900-902 are the only ones in the 900-999 range. Every member after
        /// TABLEMANAGER is an alias of an earlier member, so the enum has no new numbers after 902.
        /// </summary>
        TOPSTRIP_LOGO = 900,
        POINTMANAGER = 901,
        TABLEMANAGER = 902,
        // TB_1 of the stake-out and main-work bars: the table manager, else the point manager,
        // as TM and PM on the home bar.
        tableManagementOn = TABLEMANAGER,
        tableManagementOff = POINTMANAGER,
        HOME = TOPSTRIP_LOGO,
        PM = POINTMANAGER,
        TM = TABLEMANAGER,
        /// <summary>
        /// These aliases resolve to ZM_ values: ZOOM_ZOOMIN 14, ZOOM_ZOOMOUT 15, ZOOM_ZOOMPAN 16,
        /// ZOOM_ZOOMEXT 13, ZOOM_ZOOMLAST 17, ZOOM_5xZOOMIN 18 and ZOOM_ZOOMPLANSECTION 10. All of
        /// them pass a 10-24 test exactly as the ZM_ names do.
        /// </summary>
        ZOOM_ZOOMIN = ZM_DOUBLE,
        ZOOM_ZOOMOUT = ZM_HALF,
        ZOOM_ZOOMPAN = ZM_PAN,
        ZOOM_ZOOMEXT = ZM_ALL,
        ZOOM_ZOOMLAST = ZM_PREVIOUS,
        ZOOM_5xZOOMIN = ZM_FIVETIMES,
        ZOOM_ZOOMPLANSECTION = ZM_SPECAILPICKER,
    }

    /// <summary>
    /// Numbered implicitly from normal (0) in declaration order: TOTSTN 1, SURVEY 2, POINTMAN 3,
    /// STAKEPOINT_CONT 4, STAKEPOINT 5, HOME 6, METHOD 7, MISC 8, ENTRYNAV 9 and NO_MODE 10. A
    /// default field of this type is therefore normal, not HOME or NO_MODE.
    /// </summary>
    public enum MainButtonMode
    {
        normal,
        TOTSTN,
        SURVEY,
        POINTMAN,
        STAKEPOINT_CONT,
        STAKEPOINT,
        HOME,
        METHOD,
        MISC,
        ENTRYNAV,
        NO_MODE,
        CollectionCodes,
        MainWork,
        RTK,
        PointNumberCoding,
        SurveyInspect,
        Measure,
        autoedit,
        manual,
        pointcollect,
        measuring_jobs,
        measuring_features,
        measuring_features2,
        /// <summary>
        /// The digits in these names are not their values: Modal_4 is 23, Modal_5 24, Modal_2 27,
        /// Modal_7 30 and Clip_9 31.
        /// </summary>
        Modal_4,
        Modal_5,
        Disabled_0,
        Disabled_1,
        Modal_2,
        Modal_3,
        Modal_6,
        Modal_7,
        Clip_9,
        LowEnd,
        /// <summary>
        /// None (33) and none (58) are two different values, as are normal (0) and Normal (43). C#
        /// names are case-sensitive, so a test against one spelling never matches the other.
        /// </summary>
        None,
        junction7,
        Resection,
        RadAngEDM,
        CarryBackSight,
        CarryForeSight,
        Tilt,
        junction,
        Full_Plus,
        Landscape_Full_Plus,
        Normal,
        FeatureExtend,
        FeatureSelect,
        Observeonly,
        Pathtracing,
        Pathclosing,
        collectbase,
        fieldwork,
        path,
        traverse,
        collectclassic,
        collectrover1,
        collectrover2,
        basedynamic,
        baseprocessing,
        none,
        single,
        menu,
        workspace,
        python,
        calc,
        interchange,
        smart,
        MAPMODE,
        STAKINGMODE,
        MAINMODE,
        MAPMODE_INSERT_R,
        MAPMODE_INSERT_L,
        Checkpoint,
        Linework,
        // Other files' spellings of HOME and SURVEY: the same modes.
        Home = HOME,
        Survey = SURVEY,
        // The names the bar's reader (MainWindow.SetMainButtonImages) and the callers of
        // SetMainButtons give the modes that SetMainButtons stores: home and the main map, collect
        // and measure, the modal bars (a toolbox over the main map or over collecting), and the
        // GNSS and total-station stake-out bars.
        home = HOME,
        Main = HOME,
        collect = SURVEY,
        Collection = SURVEY, // ChangeTotStnButton's name of the collect bar
        measure = TOTSTN,
        edit = METHOD,
        Modal = METHOD,
        mark = MISC,
        stake = POINTMAN,
        CollectModal = POINTMAN,
        // The logo's spellings of the modal bars: it closes the toolbox there.
        Toolbox = METHOD,
        Virtual = POINTMAN,
        priority = ENTRYNAV,
        /// <summary>
        /// tsstakeout, RoadService, StakeGPS, Demandstake and stakeout_search are all STAKEPOINT
        /// (5). TStstakeout, Stakeout, StakeTS, DemandstakeTS and stakeout_search_t are all
        /// STAKEPOINT_CONT (4). A comparison with any one of these names therefore matches the
        /// whole group.
        /// </summary>
        tsstakeout = STAKEPOINT,
        RoadService = STAKEPOINT,
        StakeGPS = STAKEPOINT,
        Demandstake = STAKEPOINT,
        stakeout_search = STAKEPOINT,
        TStstakeout = STAKEPOINT_CONT,
        Stakeout = STAKEPOINT_CONT,
        StakeTS = STAKEPOINT_CONT,
        DemandstakeTS = STAKEPOINT_CONT,
        stakeout_search_t = STAKEPOINT_CONT,
    }

    /// <summary>
    /// Numbered from normal (0): alternate2 is 1, StakeoutMode 2, StakeoutReviewMode 3, NodesMode
    /// 4, SurveyMode 5, SurveyReviewMode 6, CodingMode 7, CodingReviewMode 8 and Stakeout_TS 14. A
    /// default value is normal.
    /// </summary>
    public enum TopButtonMode
    {
        normal,
        alternate2,
        StakeoutMode,
        StakeoutReviewMode,
        NodesMode,
        SurveyMode,
        SurveyReviewMode,
        CodingMode,
        CodingReviewMode,
        /// <summary>
        /// stakeout_search (9) and stakeout_search_t (10) share names with MainButtonMode members
        /// but not values. A cast between the two enums keeps only the number:
        /// MainButtonMode.stakeout_search is 5, which as a TopButtonMode is SurveyMode.
        /// </summary>
        stakeout_search,
        stakeout_search_t,
        NormalGPS,
        NormalTS,
        Stakeout,
        Stakeout_TS,
        // Other files' spellings: home and the main map show the zoom bar (SurveyMode), collecting
        // the coding bar (CodingMode); a modal tool over either is its review mode.
        Home = SurveyMode,
        Main = SurveyMode,
        map = SurveyMode,
        CollectMain = CodingMode,
        collect = CodingMode,
        Modal = SurveyReviewMode,
        CollectModal = CodingReviewMode,
    }

    /// <summary>
    /// Markers in MainWindow.currentMain beside the real button indexes: 999 a blank slot, 1000 the
    /// more button, 2000 the back button.
    /// </summary>
    public enum MainButton
    {
        /// <summary>
        /// Real button indexes share MainWindow.currentMain with these markers. An index must
        /// therefore stay below 999, or it would read as the blank marker or one of the other
        /// markers.
        /// </summary>
        BlankButton = 999,
        MoreButton = 1000,
        BackButton = 2000,
    }

    /// <summary>
    /// GENERAL is 0, so that SETNO_GENERAL_COMMS | GENERAL is SETNO_GENERAL_COMMS.
    /// </summary>
    public enum GeneralSignal
    {
        /// <summary>
        /// Values run 0-205 one by one, then PointParametersChanged takes 207. The enum has no
        /// [Flags], and OR-ing two nonzero members gives a third signal: clearcoordcallbacks (1) |
        /// points_changed (2) is 3, which is COMPLETION_OVERWRITE. Only OR with GENERAL leaves a
        /// signal as it was.
        /// </summary>
        GENERAL = 0,
        clearcoordcallbacks = 1,
        points_changed = 2,
        COMPLETION_OVERWRITE = 3,
        SETNO_GENERAL_COMMS = 4,
        SETNO_GENERAL = 5,
        ALIGN_EXIT = 6,
        CollectModeChanged = 7,
        Calibrate_Busy = 8,
        Calibrate_OK = 9,
        Calibrate_Error = 10,
        Calibrate_Terminate = 11,
        Hide = 12,
        Show = 13,
        Brimeto_SDK_KeyUpdate = 14,
        REFRESH_SCREEN = 15,
        STOP_RUNNING_GPS = 16,
        I28_LAUNCHPAD_RELOAD = 17,
        TOOL_PANEL_HIDE = 18,
        TOOL_PANEL_BUTTTON_OK = 19,
        TOOL_PANEL_BUTTTON_CANCEL = 20,
        TOOL_PANEL_BUTTTON_SELECT = 21,
        GPS_BUBBLE_CONFIG = 22,
        neglectAnteLastTSpoint = 23,
        createWalkCloseNonSquareNewPoint = 24,
        createWalkCloseNewPoint = 25,
        newFeatureSet = 26,
        clearFeatureCode = 27,
        removeFeatureCode = 28,
        alterFeatureCode = 29,
        redrawEscodes = 30,
        ERASECONTROLVERTICES = 31,
        SETMAPLAYERCOUNTS = 32,
        PLAYMP3 = 33,
        STOPMP3 = 34,
        LVC_CLOSE = 35,
        LVD_READY = 36,
        LVD_STALE = 37,
        LVD_MARGINAL = 38,
        LVD_GOOD = 39,
        LVD_OPEN = 40,
        LVD_COMPLETE = 41,
        LVD_DESIGN = 42,
        /// <summary>
        /// The LVD_ signals take consecutive values 36-43 in this order, from READY to ZERO.
        /// </summary>
        LVD_ZERO = 43,
        prompt_info_signal = 44,
        prompt_info_space = 45,
        clear_message_signal = 46,
        DISTANCEUNITS_CHANGE = 47,
        ZOOM_TO_SELECTION = 48,
        MENU_ADDNEW = 49,
        MENU_EDITATTRIBUTES = 50,
        MENU_MOVEITEMS = 51,
        MENU_EDITVERTICES = 52,
        MENU_OVERWRITEGEOMETRY = 53,
        /// <summary>
        /// MENUTOP_CONFIG (54) to MENUTOP_GEOMEDIAGCPSETTINGS (96) form one unbroken block of 43
        /// values. MENU_DELETENODENEW and the PGN_ signals continue from 97 to 109.
        /// </summary>
        MENUTOP_CONFIG = 54,
        MENUTOP_LISTFILTER = 55,
        MENUTOP_MAPTOOLS = 56,
        MENUTOP_MAPTRANSFER = 57,
        MENUTOP_SELECTIONTOOLS = 58,
        MENUTOP_SETTINGS = 59,
        MENUTOP_SHARING = 60,
        MENUTOP_SNAPTO = 61,
        MENUTOP_EDITMODEONOFF = 62,
        MENUTOP_NEXTEDITTYPE = 63,
        MENUTOP_TIGERTOOL = 64,
        MENUTOP_CADTOOL = 65,
        MENUTOP_ENABLELEVELLING = 66,
        MENUTOP_INVERTPNDIRECTION = 67,
        MENUTOP_ENABLEEBUBBLE = 68,
        MENUTOP_AUTOCROP = 69,
        MENUTOP_EXPORTARGCS = 70,
        MENUTOP_EXPORTCAD = 71,
        MENUTOP_EXPORTSHAPEFILE = 72,
        MENUTOP_EXPORTKML = 73,
        MENUTOP_EXPORTIMAGE = 74,
        MENUTOP_IMPORTIMAGE = 75,
        MENUTOP_ACTIVATEDOWNLOAD = 76,
        MENUTOP_LOADTAGGEDIMAGES = 77,
        MENUTOP_CONNECTPNSERVER = 78,
        MENUTOP_USESECONDARYCS = 79,
        MENUTOP_CALIBRATIONSETTINGS = 80,
        MENUTOP_CALIBRATIONACTIONS = 81,
        MENUTOP_AIRPHOTOSHIFTING = 82,
        MENUTOP_TOGGLEQUALITYLIMITS = 83,
        MENUTOP_SHOWFLAG = 84,
        MENUTOP_USECOMPASS = 85,
        MENUTOP_TOGGLERANGEDIAL = 86,
        MENUTOP_EXPORTZIP = 87,
        MENUTOP_OVERLAY = 88,
        MENUTOP_CLOUDOPTION = 89,
        MENUTOP_TSQUALITY = 90,
        MENUTOP_COGOCALCULATOR = 91,
        MENUTOP_COGOINVERSE = 92,
        MENUTOP_GEOMEDIASTRIPSETTINGS = 93,
        MENUTOP_GEOMEDIAGRIDSETTINGS = 94,
        MENUTOP_GEOMEDIAORPHOTOSETTINGS = 95,
        MENUTOP_GEOMEDIAGCPSETTINGS = 96,
        MENU_DELETENODENEW = 97,
        MENU_DELETEVERTEX = 98,
        PGN_NEW = 99,
        PGN_VERTEX = 100,
        PGN_CHOPLINE = 101,
        PGN_LINE = 102,
        PGN_PAUSESTART = 103,
        PGN_RESUMESTART = 104,
        PGN_RESUMENEW = 105,
        PGN_RESUMEVERTEX = 106,
        PGN_RESUMECHOPLINE = 107,
        PGN_RESUMELINE = 108,
        PGN_GOTOSTART = 109,
        SHOWPOINTCIRCLES = 110,
        SHOWPOINTLINES = 111,
        EXPORT_CREATEEDITTEMPLATE = 112,
        CHANGE_TEXT_ON_2D3D = 113,
        DELETEITEM_CALL = 114,
        ALLOW_DELETE_SIGNAL = 115,
        DENY_DELETE_SIGNAL = 116,
        ZOOM_SET_NAVUNIT_DEF = 117,
        ZOOM_SET_NODE_ICONS = 118,
        UNDO_UPDATE_DISPLAY = 119,
        CODING_ONOFF = 120,
        PNCOMMENT_BUT_ESCODE = 121,
        MESSAGELEVEL_CHANGE = 122,
        BATTERY_ONLINE = 123,
        BATTERY_OFFLINE = 124,
        USB_UPGRADE = 125,
        SEND_RIGHTCLICK = 126,
        EXPORT_FAILED = 127,
        CAD_FILE_FAILUE_WARN = 128,
        /// <summary>
        /// The SHARING_ signals form one unbroken block from 129 to 145.
        /// </summary>
        SHARING_INVERT = 129,
        SHARING_AUTOTHIN = 130,
        SHARING_SIDE5 = 131,
        SHARING_SIDE0 = 132,
        SHARING_SIDE30 = 133,
        SHARING_SIDE60 = 134,
        SHARING_GSIZE0 = 135,
        SHARING_GSIZE1 = 136,
        SHARING_GSIZE2 = 137,
        SHARING_POLYON = 138,
        SHARING_POLYOFF = 139,
        SHARING_BACKONON = 140,
        SHARING_BACKONOFF = 141,
        SHARING_BACKONOFF2 = 142,
        SHARING_DENSITY = 143,
        SHARING_SMOOTH0 = 144,
        SHARING_SMOOTH1 = 145,
        DRAW_AUTORERENDER = 146,
        POINTMANAGERDISPLAY = 147,
        PointManager_Display = 148,
        SWITCHTO_MAINDWINDOW = 149,
        LOGO_CLICK = 150,
        MISC_BUTTON_nocallback = 151,
        PTCODE_REFRESH_NEW = 152,
        PREVIOUS_CODE = 153,
        NEXT_CODE = 154,
        PNCOMMENT_BUT_CODE = 155,
        PNCOMMENT_BUT_COMMENT = 156,
        PNCOMMENT_LABEL = 157,
        VDM_REPAINTMODAL = 158,
        CALLBACK_FOR_GPSANTHT = 159,
        CLIPBOARD_DELETE_CALLBACK = 160,
        CLIPBOARD_ADD_CALLBACK = 161,
        CLOUDSTATUS_UPDATE = 162,
        GPS_TURNOFF = 163,
        GPS_TURNON = 164,
        GPS_NOFIX_ICON = 165,
        MAINCASERELOAD = 166,
        CODECOMMENT_COMMENT_MODE = 167,
        CODECOMMENT_CODE_MODE = 168,
        PN_DISPLAY_SET_DEFAULTSIZE = 169,
        PN_DISPLAY_SET_HALFBIGSIZE = 170,
        UPDATE_MAIN_DISPLAY = 171,
        BATTERY_STATUS_UPDATE_SIGNAL = 172,
        BASECORR_OFF_CHANGE = 173,
        BASECORR_NET_CHANGE = 174,
        BASECORR_OTHERNET_CHANGE = 175,
        BASECORR_INF_CHANGE = 176,
        STAKEOUT_RESUME = 177,
        STAKEOUT_RESTART = 178,
        STAKEOUT_ADJUSTING = 179,
        STAKEOUT_RUN_ACTIVE = 180,
        STAKEOUT_RUN_INACTIVE = 181,
        LEVELLING_ON_REQUEST = 182,
        CHECK_POINT_UNIQUE_ENTRY = 183,
        CHECK_POINT_NONUNIQUE_ENTRY = 184,
        ZOOM_TO_OFFLINEWMSSCALE = 185,
        CLOSE_EBUBBLE = 186,
        SHOW_EBUBBLECONFIG = 187,
        SHOW_MEASURE_PICKER_HEIGHT = 188,
        CLOSE_MEASURE_PICKER = 189,
        SHOW_ORTHOPHOTO_PICKER = 190,
        CLOSE_ORTHOPHOTO_PICKER = 191,
        SHOW_MAP_PICKER = 192,
        RELOAD_WMS_PICK_FORM = 193,
        PREVIOUS_POINT = 194,
        REACT_GPSBUTTON = 195,
        REACT_TOTSBUTTON = 196,
        SYNC_CLICK_TIGHTNESS = 197,
        SYNC_CURSOR_PN_NUMBER = 198,
        EscodeStarted = 199,
        pin_label_clicked = 200,
        staff_height_edited_by_user = 201,
        LaunchpadReload = 202,
        GIS_CLOSING = 203,
        HIDE_INSTANT = 204,
        SHOW_INSTANT = 205,
        /// <summary>
        /// BubblePicker_end is CLOSE_EBUBBLE (186), a second name and not a new signal. Because the
        /// next member is set to 207 explicitly, it does not take 187, which it would take with no
        /// initializer, and so it does not coincide with SHOW_EBUBBLECONFIG.
        /// </summary>
        BubblePicker_end = CLOSE_EBUBBLE,
        PointParametersChanged = 207,
    }

    /// <summary>
    /// Numbered 0-29 by position, from TRA_Foresight (0) to GNSSPlotButton (29). These numbers
    /// overlap GeneralSignal's: 0 is both TRA_Foresight and GENERAL. Only the type tells the two
    /// apart once a value is held as an int.
    /// </summary>
    public enum GeneralSignalPlus
    {
        TRA_Foresight,
        exporttempmemory,
        PolyGraphics_SelectFinished,
        PolyGraphics_SelectGFXsection,
        PolyGraphics_SelectionFinished,
        PolyGraphics_SelectedGFXsection,
        PolyGraphics_ConfirmEscodeResult,
        PolyGraphics_ReturnSnapRoute,
        AttSchemeRequestEdit_Event,
        AdjGISreturn,
        Walk_AcceptClose,
        EscodeExtend,
        PressToolPanel,
        UpdatePanelToolPanel,
        RHPanelOff,
        ProjectNewReturn,
        CalibrationButton,
        CalibrationTargetButton,
        CalibrationOpenTable,
        HiddenPointTollerance,
        mainbuttonlatch,
        PointManager_PreRunFocusOn,
        PointManager_PickPoint,
        InfoPicker_Measure,
        InfoPicker_Orthogonal,
        PickedGraphicTextChanged,
        LowEndDevice_SetMainLatchSave,
        ProjectDataViewImage,
        GNSSTiltCalibration,
        // a stake bar's plot slot (its function as data): the window's skyplot, position, RTK plot or e-bubble
        GNSSPlotButton,
    }

    /// <summary>
    /// Explicit values 0-31, with every member distinct. normal (0) and Normal (12) differ, and
    /// full (9), FULL (11) and Full (20) are three separate modes, so the exact spelling decides
    /// the value. A default value is normal.
    /// </summary>
    public enum RedrawMapMode
    {
        normal = 0,
        applystyle = 1,
        addition = 2,
        msHome = 3,
        GUI_RESET = 4,
        NO_GUI_CHANGE = 5,
        Complete = 6,
        NonDestructive = 7,
        Immediate = 8,
        full = 9,
        ACTIVATE_FREENODES = 10,
        FULL = 11,
        Normal = 12,
        convert_or_redraw = 13,
        redrawnormal = 14,
        RedrawMode_GraphicsOnly = 15,
        RedrawMode_NODataRead = 16,
        RedrawMode_ModalOnly = 17,
        RedrawMode_AirPhoto = 18,
        ChartThenMap_then_clear = 19,
        Full = 20,
        RealEverything = 21,
        TransferImage = 22,
        RedrawOnlyGIS = 23,
        ZoomToCenter = 24,
        visible_only = 25,
        overlays = 26,
        GIS_CURRENT_GFX_HIGHLIGHT = 27,
        RepaintImmediately = 28,
        quick = 29,
        withAll = 30,
        Invalidate = 31,
    }

    /// <summary>
    /// The names at the end are other files' spellings of the same values.
    /// </summary>
    public enum CollectionMode
    {
        /// <summary>
        /// Numbered by position: single 0, averaging 1, timedist 2, continuous 3, fixedtilt 4 and
        /// so on up to NONE 8 and Estimated 19. A default value is single, not NONE.
        /// </summary>
        single,
        averaging,
        timedist,
        continuous,
        fixedtilt,
        autotilt,
        TILT,
        TILTCOMP,
        NONE,
        AVTILTAVE,
        AVG_WHILE_TILTED,
        CONTDX,
        ftable,
        UseColl,
        TapeAvg,
        DGPS,
        Fixed,
        Float,
        PPP,
        Estimated,
        /// <summary>
        /// SINGLE, AVERAGE and CONTINUOUS are 0, 1 and 3. UseColl here is 13, a different number
        /// from ContinuousMode.UseColl.
        /// </summary>
        SINGLE = single,
        AVERAGE = averaging,
        CONTINUOUS = continuous,
    }

    /// <summary>
    /// Contin is 0, Track 1 and UseColl 2. Casting ContinuousMode.UseColl to CollectionMode gives
    /// timedist, because only the number carries over.
    /// </summary>
    public enum ContinuousMode
    {
        Contin,
        Track,
        UseColl,
    }

    public enum StakeOutStage
    {
        /// <summary>
        /// Numbered from GIVINGUP (0), so a default value is GIVINGUP. None is 22, Init 13,
        /// stakeout 35 and Initial 44, the last. Offset2 is 5; its digit is not its value.
        /// </summary>
        GIVINGUP,
        INITIALISATION,
        FIND_MODE,
        PositionCorrection,
        LocateNearby,
        Offset2,
        OffsetMeasure,
        LineMeasure,
        OffsetMeasureTwo,
        LineMeasureTwo,
        MapLocate,
        MapOffset,
        Complete,
        Init,
        mode7drive,
        init_Location,
        init_Scanpoint,
        init_Line,
        init_Bearing,
        after_init_Point,
        after_init_Line,
        staking,
        None,
        GPSSurfNav,
        VerifyInit,
        HomingSearch,
        Verify,
        HomingDirection,
        QuickSearch2,
        GoalSearch3,
        start,
        side_search,
        search,
        side_seek,
        seek,
        stakeout,
        final_solution,
        STAGE_BEGUN,
        STAGE_PAUSED,
        STAGE_ACQUIRING_FIX,
        STAGE_LOCKED_STAKE,
        STAGE_NOT_RUNNING,
        WarpToTarget,
        Running,
        Initial,
    }

    public enum StakeOutEventMode
    {
        /// <summary>
        /// Numbered from GPS_SurfNav (0) to final_crosshair (14). stakeout is 13 here but 35 in
        /// StakeOutStage, so the shared name carries no shared number.
        /// </summary>
        GPS_SurfNav,
        GPS_SurfNavAcquire,
        SearchMenu,
        SearchValue,
        GoalValue2,
        SearchValueAcquire1,
        GoalValueAcquire2,
        GoalValueAcquire2b,
        SearchValueAcquire2,
        search_enter,
        search_away,
        search_towards,
        seekmode_enter,
        stakeout,
        final_crosshair,
    }

    public enum stakeoutoptype
    {
        /// <summary>
        /// WaypointCheck holds 0 and is the default. Advanced_stakeout_points is 4.
        /// </summary>
        WaypointCheck,
        SeverityVerification,
        Walk,
        XY,
        Advanced_stakeout_points,
    }

    public enum PosAcceptability
    {
        /// <summary>
        /// Yes holds 0, so a value never assigned reads as Yes. No is 8, and the reasons after it
        /// run BadRMS 9, TiltTooBig 10 and TiltAndRMSTooBig 11. The reasons before No run from
        /// Graphic 1 to Dubious 7.
        /// </summary>
        Yes,
        Graphic,
        GpsCollecting,
        OldPoint,
        PointExistsAlready,
        PointIsInSnails,
        GraphicPlusShell,
        Dubious,
        No,
        BadRMS,
        TiltTooBig,
        TiltAndRMSTooBig,
    }

    public enum verifyacceptmode
    {
        /// <summary>
        /// PassOnly holds 0 and is the default. sta1 is 4.
        /// </summary>
        PassOnly,
        OverrideNew,
        OverrideOld,
        F_err,
        sta1,
    }

    /// <summary>
    /// The names at the end are other files' spellings of the same values.
    /// </summary>
    public enum escodetype
    {
        Generic = 0,
        Unset = 1,
        arc = 3,
        curvecircle = 4,
        line = 5,
        circle1 = 6,
        circle2 = 7,
        circle3 = 8,
        curve = 9,
        point = 10,
        poly = 11,
        symbol1 = 12,
        symbol2 = 13,
        text = 14,
        permstn = 15,
        rect2 = 16,
        rect3 = 17,
        shapefreehand = 18,
        graphic_arc = 19,
        graphic_line = 20,
        obsolete_line = 21,
        graphic_blk_annotation = 22,
        graphic_blk_embedded = 23,
        graphic_image = 24,
        graphic_text = 25,
        graphic_ellipse = 26,
        Line = 27,
        Area = 28,
        circle = 29,
        rectangle = 30,
        symbol = 31,
        // The creator (Form_FeatureCreator) names a code's text and symbol EDMtext and EDMsymbol,
        // the code library (Form_Features) and the code bar text and symbol: the same graphics.
        EDMtext = text,
        EDMsymbol = symbol,
        EDMsymbolTextHole = 42,
        Point = 43,
        noGraphic = 44,
        EllipseArc = 46,
        EllipseFull = 47,
        Rectangle = 49,
        EDMrectangle = 50,
        Polyline = 51,
        NO = Generic,
        POLY = poly,
        CURVE = curve,
        ARC = arc,
        CIRCLE1 = circle1,
        CIRCLE2 = circle2,
        CIRCLE3 = circle3,
        RECT2 = rect2,
        RECT3 = rect3,
        /// <summary>
        /// Arc is 3 and Arc_Complex is curvecircle (4). Circle is circle1 (6), not circle (29), and
        /// the two Circle_Circular names are 7 and 8.
        /// </summary>
        Arc = arc,
        Arc_Complex = curvecircle,
        Circle = circle1,
        Circle_Circular1 = circle2,
        Circle_Circular2 = circle3,
        Curve = curve,
        /// <summary>
        /// Polygon is poly (11), while Polyline (51) is a separate value. Symbol1 and Symbol2 are
        /// 12 and 13, but Symbol3 is text (14).
        /// </summary>
        Polygon = poly,
        Symbol1 = symbol1,
        Symbol2 = symbol2,
        Symbol3 = text,
        Permanent_Station = permstn,
        Rectangle_Rectangular1 = rect2,
        Rectangle_Rectangular2 = rect3,
    }

    /// <summary>
    /// The names at the end are other files' spellings of the same values.
    /// </summary>
    public enum escodefeature
    {
        /// <summary>
        /// NONE holds 0 and is the default. arcline (2) has no alias, so LINEAR and Line match only
        /// plain line (3).
        /// </summary>
        NONE = 0,
        point = 1,
        arcline = 2,
        line = 3,
        area = 4,
        Piped_poly = 5,
        Piped_arc = 6,
        Boundary = 7,
        linearfivespec = 8,
        both = 9,
        /// <summary>
        /// Inside this enum, the simple name point in an initializer names the member point (1),
        /// not the enum type point declared below. POINT, LINEAR and AREAL resolve to 1, 3 and 4.
        /// Unlike escodetype, Point and Line here are aliases, not values of their own.
        /// </summary>
        POINT = point,
        LINEAR = line,
        AREAL = area,
        Point = point,
        Line = line,
        Area = area,
    }

    public enum graphic
    {
        polygons,
        area,
        line,
        point,
    }

    public enum polymixtype
    {
        /// <summary>
        /// Stream is 0 and the default, Stream_Closed 1, Stream_Open 2.
        /// </summary>
        Stream,
        Stream_Closed,
        Stream_Open,
    }

    public enum point
    {
        /// <summary>
        /// Intersection holds 0 and is the default. Unknown is 5.
        /// </summary>
        Intersection,
        MarkorControl,
        Origo,
        Detail,
        Vertex,
        Unknown,
    }

    public enum gpsquality
    {
        /// <summary>
        /// Numbered by position: RTKFix 0, float_RTK 1, PPP 2, DGPS 3, AutonomousPlus 4,
        /// PhantomAutonomous 5, SBAS 6, CodeNonDiff 7, autonomous 8 and unknown 9. A default value
        /// is RTKFix, not unknown.
        /// </summary>
        RTKFix,
        float_RTK,
        PPP,
        DGPS,
        AutonomousPlus,
        PhantomAutonomous,
        SBAS,
        CodeNonDiff,
        autonomous,
        unknown,
        AUTO_SINGLE,
        AUTO_RTXFLOAT,
        simulation,
        gpsqualit_single,
        gpsqualit_float,
        gpsqualit_fixedhlh,
        gpsqualit_fixedha,
        gpsqualit_fixedAR,
        gpsqualit_fixedL1only,
        gpsqualit_fixedL5only,
        // the RTK panel's names of the fixes above (its texts _gpsqual_9 single, _13 float,
        // _11 fixed, RTX, _10 differential, SBAS)
        ngalocalslow = autonomous,
        /// <summary>
        /// These aliases take real 0, manual 1, waas 2, dif 3, sbas 6 and ngalocalslow 8. None of
        /// them adds a value.
        /// </summary>
        manual = float_RTK,
        real = RTKFix,
        waas = PPP,
        dif = DGPS,
        sbas = SBAS,
    }

    /// <summary>
    /// The names at the end are other files' spellings of the same values.
    /// </summary>
    public enum gpscorrmode
    {
        /// <summary>
        /// Values are explicit, 8 has no member, and none (0) is the default. NOCORR (3) and
        /// INVALID (4) are separate from none. SBAS is sbas (1).
        /// </summary>
        none = 0,
        sbas = 1,
        RTXMODE = 2,
        NOCORR = 3,
        INVALID = 4,
        NTRIP = 5,
        RADIO = 6,
        GSM = 7,
        RTX = 9,
        nok = 10,
        SBAS = sbas,
    }

    public enum gpsdoptype
    {
        /// <summary>
        /// pdop_code is 0 and the default; hdop is 1.
        /// </summary>
        pdop_code,
        hdop,
    }

    public enum streamtype
    {
        /// <summary>
        /// Numbered by position from RTCM (0) to RTCM30TAB (9). The four base_correction_ members
        /// take 5-8.
        /// </summary>
        RTCM,
        CMR,
        RTCM2,
        RTCM3,
        CMRp,
        base_correction_none,
        base_correction_net,
        base_correction_othernet,
        base_correction_inf,
        RTCM30TAB,
    }

    public enum GPS_Display_config
    {
        /// <summary>
        /// normalStrip 0, LGM 1, HGM 2, PDOP 3, FIX 4, AGE 5, SO 6, VertStDev 7. A default value is
        /// normal strip.
        /// </summary>
        normalStrip,
        LGM,
        HGM,
        PDOP,
        FIX,
        AGE,
        SO,
        VertStDev,
        // The quantities the top strip (MapDisplayHandlers' GPS_DisplayTopStrip) passes on and
        // MainWindow.ChangeTopStripDisplay shows, in the modes the quality label's tap cycles
        // through (MainWindow.clicklabel_quality_Click): the 2D RMS as a distance, the HDOP as
        // "(H) ...", the PDOP, the age of the corrections and the sensor's reading as "S:...".
        Rms2D = LGM,
        /// <summary>
        /// VRtiltDistance and Rms2D are both 1, and EllipseAxes and SensorStrength are both 6. A
        /// mode held as 6 cannot say which of the two names was used, and a switch can list only
        /// one of them. FIX (4) and VertStDev (7) have no alias.
        /// </summary>
        VRtiltDistance = LGM,
        Hdop = HGM,
        HorzStDev = HGM,
        Vdop = PDOP,
        Age = AGE,
        SensorStrength = SO,
        EllipseAxes = SO,
    }

    [Flags]
    public enum GPS_Display_usage
    {
        /// <summary>
        /// Each member is one bit, so values combine with |. Post | Sensor is 9, which prints as
        /// "Post, Sensor"; test a bit with (value &amp; Sensor) != 0. No member holds 0, so a
        /// default value is the empty set and prints as "0".
        /// </summary>
        Post = 0x1,
        Rtk_generic = 0x2,
        GenericTop = 0x4,
        Sensor = 0x8,
        Vrs_generic = 0x10,
        VRS_Engine = 0x20,
        Generic = 0x40,
        /// <summary>
        /// All is 0x7F (127), the OR of the seven bits. A bit added later is not in All unless it
        /// is added to this line.
        /// </summary>
        All = Post | Rtk_generic | GenericTop | Sensor | Vrs_generic | VRS_Engine | Generic,
    }

    public enum GPS_Display_ID
    {
        /// <summary>
        /// positionplot 0, skyplot 1, topstrip 2, RTKplot 3, GNSSmethod 4.
        /// </summary>
        positionplot,
        skyplot,
        topstrip,
        RTKplot,
        GNSSmethod,
    }

    public enum gpsmanufacturer
    {
        /// <summary>
        /// none (0) and None (1) are separate values, and a default value is none. internal7 (8)
        /// and software (11) share names with gpsmodel members that are 2 and 3 there.
        /// </summary>
        none = 0,
        None = 1,
        GENERIC_NMEA = 2,
        brimeto = 3,
        javad = 4,
        unicore = 5,
        stonex = 6,
        hglis = 7,
        internal7 = 8,
        hemisphere = 9,
        F4TheNewGps = 10,
        software = 11,
        simulator = 12,
        botan = 13,
        embedded = 14,
        satlab = 15,
        COMPACT = 16,
    }

    /// <summary>
    /// The models that connect through the vendor SDK lie from GENESIS_CPT7600 to
    /// SPECTRA_MS160_INTEGRATED_RECEIVER (Program.cs tests that range); 0 is no receiver.
    /// </summary>
    public enum gpsmodel
    {
        /// <summary>
        /// NoGPS holds 0 and is the default. Values are explicit and do not follow the order of the
        /// names.
        /// </summary>
        NoGPS = 0,
        unclassified = 1,
        internal7 = 2,
        software = 3,
        hemisphere7 = 4,
        stonexS5 = 5,
        triumphLS = 6,
        Delta3G3TB = 7,
        alphaG3T = 8,
        atomos31 = 9,
        atomos41 = 10,
        brimeto300 = 11,
        brimeto301 = 12,
        brimeto302 = 13,
        brimeto303 = 14,
        brimeto305 = 15,
        brimeto306 = 16,
        brimeto307 = 17,
        brimeto308 = 18,
        brimeto309 = 19,
        brimeto312 = 20,
        brimeto313 = 21,
        brimeto314 = 22,
        brimeto316 = 23,
        /// <summary>
        /// The vendor-SDK range runs from 24 to 30 inclusive. The five members between them, at
        /// 25-29, fall inside; the members at 23 and 31 fall outside. Changing any value here
        /// changes what that range test takes in.
        /// </summary>
        GENESIS_CPT7600 = 24,
        brimeto310 = 25,
        brimeto311 = 26,
        brimeto315 = 27,
        brimeto317 = 28,
        brimeto319 = 29,
        SPECTRA_MS160_INTEGRATED_RECEIVER = 30,
        CARLSON_BRX6 = 31,
        SPECTRA_SP90M = 32,
        GenericNMEA = 33,
        hglis604 = 34,
        hglis607 = 35,
        hglis605 = 36,
        hglis606 = 37,
        hglis600 = 38,
        hglis601 = 39,
        hglis602 = 40,
        hglis603 = 41,
        hglis550 = 42,
        hglis551 = 43,
        hglis552 = 44,
        hglis553 = 45,
    }

    public enum tsmanufacturer
    {
        /// <summary>
        /// The upper-case and lower-case spellings at 2 and 9 are two separate values. None (0) is
        /// the default, and unknown is 1.
        /// </summary>
        None = 0,
        unknown = 1,
        BRIMETO = 2,
        NIKON = 3,
        TCPS = 4,
        geodimeter = 5,
        sokkia = 6,
        alrinor = 7,
        topcon = 8,
        brimeto = 9,
        foif = 10,
        brimeto_CU = 11,
        brimeto_PSDK = 12,
    }

    public enum tsmodel
    {
        /// <summary>
        /// NoTotalStation holds 0 and is the default. brimeto_CU is 26 here but 11 in
        /// tsmanufacturer.
        /// </summary>
        NoTotalStation = 0,
        unknown = 1,
        TTS4xx = 2,
        TTS5xx = 3,
        TTS7xx = 4,
        TTS33x = 5,
        TTS32x = 6,
        brimeto_S6DR_USB = 7,
        brimeto_S6DR_S = 8,
        brimeto_S6DRP_USB = 9,
        brimeto_S6DRP_USBPIPE = 10,
        alrinor_TM30 = 11,
        alrinor_TS30 = 12,
        geodimeter_System600 = 13,
        brimeto_NetCom = 14,
        sokkia_SetSeries = 15,
        topcon_IS = 16,
        topcon_ES = 17,
        TCPS_601 = 18,
        TCPS_602 = 19,
        TCPS_603 = 20,
        TCPS_604 = 21,
        TCPS_mmif = 22,
        TCPS_pdf = 23,
        TCPS_605 = 24,
        foif_TCPS901 = 25,
        brimeto_CU = 26,
        brimeto_TSS5 = 27,
    }

    /// <summary>
    /// The names at the end are other files' spellings of the same values.
    /// </summary>
    public enum TS_ReadMode
    {
        single,
        single_repeat,
        continuous,
        /// <summary>
        /// Semicontinuous is single (0), Controlled is single_repeat (1), and Continuous is
        /// continuous (2). The two spellings of continuous are one value here.
        /// </summary>
        Semicontinuous = single,
        Controlled = single_repeat,
        Continuous = continuous,
    }

    public enum TS_MeasureModeWF
    {
        /// <summary>
        /// DIST_AND_REDO_ON_FAIL is 0 and the default; ANGLES_ONLY is 3.
        /// </summary>
        DIST_AND_REDO_ON_FAIL,
        CONT_TRACKING_STD,
        CONT_FAST,
        ANGLES_ONLY,
    }

    /// <summary>
    /// The names at the end are other files' spellings of the same values.
    /// </summary>
    public enum TS_EDMmode
    {
        prism_sm,
        PrismMode,
        /// <summary>
        /// Robotic is prism_sm (0), so it differs from PrismMode (1).
        /// </summary>
        Robotic = prism_sm,
    }

    public enum JoystickCommand
    {
        /// <summary>
        /// start is 0 and the default; stop is 3.
        /// </summary>
        start,
        initialise,
        releaseBrake,
        stop,
    }

    /// <summary>
    /// The names at the end are other files' spellings of the same values.
    /// </summary>
    public enum HiddenPointMode
    {
        /// <summary>
        /// 1 has no member, and OFF is none (0), the default.
        /// </summary>
        none = 0,
        cr_prism = 2,
        fs_nocr_prism = 3,
        Dualpoint = 4,
        Singlepoint = 5,
        OFF = none,
    }

    public enum HiddenPointState
    {
        /// <summary>
        /// CROSS is 0 and the default; OFFPARA is 1.
        /// </summary>
        CROSS,
        OFFPARA,
    }

    public enum SpecialFunctions
    {
        T5600WeakSignal,
    }

    public enum ResectionType
    {
        /// <summary>
        /// known is 0 and the default; traverse is 2.
        /// </summary>
        known,
        resection,
        traverse,
    }

    public enum rangefindermode
    {
        /// <summary>
        /// normal is 0 and the default; tracking is 3.
        /// </summary>
        normal,
        reflectorless,
        prism,
        tracking,
    }

    public enum distunittype
    {
        /// <summary>
        /// metric (0) and METRE (1) are separate values, and a default value is metric. feet is 2
        /// and feet_inchAr 3.
        /// </summary>
        metric = 0,
        METRE = 1,
        feet = 2,
        feet_inchAr = 3,
    }

    public enum toolboxtypes
    {
        /// <summary>
        /// Numbered by position from FreehandMetToolBox (0) to SYMADJUST (21). MyFiles_2 is 6 and
        /// polar1 is 8, so the digits in names are not values.
        /// </summary>
        FreehandMetToolBox,
        MiscToolBox,
        symbols_adjust2seals,
        datamgmt_FILEMGMT,
        note_text_new,
        note_text,
        MyFiles_2,
        ClipBoard,
        polar1,
        polar1track,
        polar1reflectorless,
        bilaterate1,
        bilaterate1reflectorless,
        bilaterate1prism,
        snapnode,
        freenode,
        chain1,
        construction1,
        walk1,
        extend1,
        snappolypath,
        SYMADJUST,
    }

    public enum toolboxcategory
    {
        /// <summary>
        /// GUIPANEL is 0 and the default; ADJUSTMENTS is 7.
        /// </summary>
        GUIPANEL,
        OLV,
        PointToolBox,
        symbols,
        datamgmt,
        note,
        MyFiles,
        ADJUSTMENTS,
    }

    public enum MBmodal_presentation
    {
        /// <summary>
        /// gapped is 0 and the default; squashed is 2.
        /// </summary>
        gapped,
        blank,
        squashed,
    }

    public enum mod_Inhibit
    {
        MainWindowDeactivate_StateMinimised,
        MWversion_PopupPickProperties,
        MWversion_PopupPickProperties_finish,
    }

    public enum CopyToolsRestoreMode
    {
        /// <summary>
        /// normal is 0 and the default; reset is 2.
        /// </summary>
        normal,
        old,
        reset,
    }

    /// <summary>
    /// Passed as an int to ROOT_Button.Arrow, which casts it to SOL_arrowpos: 0 none, 1 left,
    /// 2 right, 3 xleft, 4 xright.
    /// </summary>
    public enum Arrows
    {
        /// <summary>
        /// The int cast carries only the number. These five members must keep 0-4 in this order for
        /// left2 (3) and right2 (4) to land on xleft and xright.
        /// </summary>
        blank = 0,
        left = 1,
        right = 2,
        left2 = 3,
        right2 = 4,
    }

    public enum OT_ButtonFunction
    {
        button,
    }

    public enum Keypadtype
    {
        /// <summary>
        /// Numeric is 0 and the default; ADJUST_FACTOR is 6.
        /// </summary>
        Numeric,
        integer,
        integerpad,
        integer64pad,
        doublepad,
        UKBUTTONPAD,
        ADJUST_FACTOR,
    }

    public enum cursormode
    {
        capturepointtemp,
        crossmode,
    }

    /// <summary>
    /// Caller IDs of MainWindow.UpdatePNDisplay, which takes them as an int.
    /// </summary>
    public static class UPNDfunc
    {
        /// <summary>
        /// Being const, these are copied into each caller at compile time. Neither ID is 0, so 0
        /// names no caller.
        /// </summary>
        public const int setpointnumber = 1;
        public const int setcomment = 2;
    }

    public enum LocationQuality
    {
        /// <summary>
        /// The single member Invalid holds 0, so every default value of this type is Invalid.
        /// </summary>
        Invalid,
    }

    public static class ptnoFormat
    {
        /// <summary>
        /// Gives a shorter spelling of ESCode_PointSystem.PointFormat.PNTZERO. As a const it is
        /// fixed at compile time and can serve as a case label or attribute argument.
        /// </summary>
        public const ESCode_PointSystem.PointFormat PNTZERO = ESCode_PointSystem.PointFormat.PNTZERO;
    }

    public enum oursounds
    {
        /// <summary>
        /// Numbered by position from samsung (0) to ading (12).
        /// </summary>
        samsung,
        clippy,
        Bad,
        question,
        beep,
        bloop,
        JOBS_ARE_DONE,
        Error,
        trickalert,
        So_querybeep,
        bored,
        key_nonex,
        ading,
    }

    /// <summary>
    /// 0 means no type (callers test gistype != 0).
    /// </summary>
    public enum GIScontroltype
    {
        // A field's data type (dan*, gisbool) is the control that edits and stores it; a
        // calculation's button stores its result as a decimal box with a calculator does.
        GISTYPE_GEOCALC = DecimalValueBoxWithCalculator,
        /// <summary>
        /// Although GISTYPE_GEOCALC is declared first, it holds 61 through a forward reference,
        /// which C# allows among one enum's members. The first own value is therefore 2, and 1 has
        /// no member.
        /// </summary>
        secondarydistbuttton = 2,
        diameterbutton = 3,
        diam2 = 4,
        diam3 = 5,
        heightbutton = 6,
        PECHANGEBY_AREA = 7,
        PECHANGEBY_COUNT = 8,
        PECHANGEBY_CREATEDAT = 9,
        PECHANGEBY_CREATEDBY = 10,
        PECHANGEBY_CREATEDON = 11,
        PECHANGEBY_DATETIME = 12,
        PECHANGEBY_DELETEDAT = 13,
        PECHANGEBY_DELETEDBY = 14,
        PECHANGEBY_DELETEDON = 15,
        PECHANGEBY_FILEDBY = 16,
        PECHANGEBY_FILEDON = 17,
        PECHANGEBY_LENGTH = 18,
        PECHANGEBY_MODIFIEDBY = 19,
        PECHANGEBY_MODIFIEDON = 20,
        PECHANGEBY_SPLITBY = 21,
        PECHANGEBY_SPLITON = 22,
        PECALC_DBLLENGTHUNITS = 23,
        PECALC_DECLENGTHUNIT = 24,
        PECALC_DISTPIXELS = 25,
        PECALC_FLTLENGTHUNIT = 26,
        PECALC_INTCENTOKM = 27,
        PECALC_INTFTOKM = 28,
        PECALC_INTKMTOM = 29,
        PECALC_INTKMTOMILE = 30,
        PECALC_INTMILETOKM = 31,
        PECALC_INTMTOKM = 32,
        PECALC_INTPIXELSTODIST = 33,
        PECALC_INTPIXELSTODISTANY = 34,
        PECALC_INTPIXTOLENGTH = 35,
        PECALC_INTPIXTOLENGTHANY = 36,
        PECALC_INTTOCENTIMETRE = 37,
        PECALC_INTTOINCH = 38,
        PECALC_INTTOKM = 39,
        PECALC_INTTOMETRE = 40,
        PECALC_INTTOMILE = 41,
        PECALC_INTTOUSINCH = 42,
        PECALC_COORD = 43,
        /// <summary>
        /// The dan* and gisbool aliases take danatetime 68, gisbool 55, danshort 57, danlong 58,
        /// danbyte 56, danint64 59, danfloat 63, dandecimal 60 and dandouble 62. danstring (46) and
        /// danmemo (47) are values of their own. No member holds 44, 45 or 48-54.
        /// </summary>
        danatetime = DateTimePicker,
        gisbool = CheckBox,
        danstring = 46,
        danmemo = 47,
        danshort = ShortIntegerBox,
        danlong = IntegerValueBox,
        danbyte = BytevalueBox,
        danint64 = LongValueBox,
        danfloat = FloatValueBox,
        dandecimal = DecimalValueBox,
        dandouble = DoubleValueBox,
        /// <summary>
        /// The control values run unbroken from CheckBox (55) to file (89).
        /// </summary>
        CheckBox = 55,
        BytevalueBox = 56,
        ShortIntegerBox = 57,
        IntegerValueBox = 58,
        LongValueBox = 59,
        DecimalValueBox = 60,
        DecimalValueBoxWithCalculator = 61,
        DoubleValueBox = 62,
        FloatValueBox = 63,
        GETRELPATH = 64,
        HEIGHT_ADJUST = 65,
        WIDTH_ADJUST = 66,
        SingleChar = 67,
        DateTimePicker = 68,
        ShowHideOption = 69,
        RedDrawingPicker = 70,
        RedInkPicker = 71,
        BlueInkPicker = 72,
        FireNumericOutput = 73,
        TimeOutput = 74,
        StringOutput = 75,
        IntegerOutput = 76,
        DateOutput = 77,
        DecimalOutput = 78,
        TimeInSecondsBox = 79,
        DropdownMinuteTimes = 80,
        DropdownWithCalculation = 81,
        StringListPicker = 82,
        invisiblecontrol = 83,
        freeText = 84,
        PenMapGenerated = 85,
        photo = 86,
        sketch = 87,
        fingerprint = 88,
        file = 89,
    }

    public enum GISdatabaseType
    {
        GISDBTYPE_FLOAT,
    }

    public enum GIScallType
    {
        /// <summary>
        /// GISCALLTYPE_DIST is 0 and the default; GISCALLTYPE_DIA is 3.
        /// </summary>
        GISCALLTYPE_DIST,
        GISCALLTYPE_FWWIDTH,
        GISCALLTYPE_HEIGHT,
        GISCALLTYPE_DIA,
    }

    public enum GISstatusmodes
    {
        /// <summary>
        /// EXISTING holds 0 and is the default. NOTSET is 3, not 0.
        /// </summary>
        EXISTING,
        EDITED,
        DELETED,
        NOTSET,
        DigitizeMode,
        BrowseMode,
        SearchMode,
        AllDigitized,
        STATUSOK,
        GMOD_DRAW,
        GMOD_DRAW_TYPE3,
        GMOD_DRAW_TYPE2,
        GMOD_NODRAW,
    }

    public enum gissensortype
    {
        /// <summary>
        /// distance is 0 and the default; diamCyl is 3.
        /// </summary>
        distance,
        taperAngle,
        diamHor,
        diamCyl,
    }

    public enum ButtonLayout
    {
        Right,
        Right_Rotation,
    }

    public enum sketchmode
    {
        /// <summary>
        /// SKT_SKETCH is 0 and the default; nosket is 3.
        /// </summary>
        SKT_SKETCH,
        SKT_FINGERPRINT,
        sket,
        nosket,
    }

    public enum projectiontype
    {
        GPSlocalgrid,
    }

    public enum TiltState
    {
        /// <summary>
        /// Explicit values 0-5, so a default value is SolutionNotAvailable. FullyLevelled, the
        /// highest, is 5.
        /// </summary>
        SolutionNotAvailable = 0,
        IncompatibleWithGNSS = 1,
        NotLevelled = 2,
        NoOffsets = 3,
        NeedsCalibration = 4,
        FullyLevelled = 5,
    }

    public enum BubbleStatusValue
    {
        /// <summary>
        /// OK holds 0, so a value never assigned reads as OK.
        /// </summary>
        OK = 0,
        OutOfRange = 1,
    }

    public enum OrthoMode
    {
        /// <summary>
        /// none is 0 and the default; big is 2.
        /// </summary>
        none = 0,
        good = 1,
        big = 2,
    }

    public enum sattype
    {
        /// <summary>
        /// Explicit values 0-7, with allsats (0) as the default. PDPsattype is 7.
        /// </summary>
        allsats = 0,
        GPSsattype = 1,
        GLONASSsattype = 2,
        GALILEOsattype = 3,
        SBASsattype = 4,
        BEIDOUsattype = 5,
        RTKsattype = 6,
        PDPsattype = 7,
    }

    public enum angleunittype
    {
        /// <summary>
        /// dms is 0 and the default; MGON is 2.
        /// </summary>
        dms,
        dd,
        MGON,
    }

    public enum displayangleunittype
    {
        displayangleunitidm,
        displayangleunitidd,
    }

    /// <summary>
    /// Form_PointManager casts its column choices 0-13 straight to this enum; the order is that of
    /// its column list (13 is the GPS fix status).
    /// </summary>
    public enum PointManColumn
    {
        /// <summary>
        /// Values are explicit, 0-14. A cast from an int is not range-checked: (PointManColumn)15
        /// is an unnamed value that Enum.IsDefined rejects. resection_type (14) lies past the 0-13
        /// choices.
        /// </summary>
        name = 0,
        code = 1,
        method = 2,
        heighttype = 3,
        date = 4,
        time = 5,
        verifydata = 6,
        eastings = 7,
        northings = 8,
        level = 9,
        confidence_east = 10,
        confidence_north = 11,
        confidence_level = 12,
        fixstatus = 13,
        resection_type = 14,
    }

    public enum TrmConnectionType
    {
        /// <summary>
        /// GnssRover is 0 and the default; BluetoothServer is 5.
        /// </summary>
        GnssRover,
        TCP,
        UDP,
        BluetoothClient,
        Bluetooth,
        BluetoothServer,
    }

    public enum commsform_mode
    {
        /// <summary>
        /// managedFixedSerialAndBT is 0 and the default; UF_recorder is 2.
        /// </summary>
        managedFixedSerialAndBT,
        managedFixedActiveOnly,
        UF_recorder,
    }

    public enum baudratemodes
    {
        /// <summary>
        /// Each member's value is its position, 0-2, not the number in its name: (int)_115200 is 1.
        /// </summary>
        _9600 = 0,
        _115200 = 1,
        _230400 = 2,
    }

    public enum databitmodes
    {
        /// <summary>
        /// Each of these one-member enums holds its single member at 0, so every value of the type
        /// that is not cast from some other int is that member.
        /// </summary>
        bit8,
    }

    public enum paritymodes
    {
        none,
    }

    public enum stopbitmodes
    {
        _1,
    }

    public enum handshakemodes
    {
        none,
    }

    /// <summary>
    /// 0 means none chosen; 1-5 are the choices of Form_GNSS_CorrDevice.selection.
    /// </summary>
    public enum GPS_CorrectionMode
    {
        /// <summary>
        /// A cast from an int keeps the number as it is: 3 gives CORRMODE_RADIOTX, and 6 gives an
        /// unnamed value.
        /// </summary>
        CORRMODE_UNKNOWN = 0,
        CORRMODE_NTRIP = 1,
        CORRMODE_NAPTAR = 2,
        CORRMODE_RADIOTX = 3,
        CORRMODE_INTERNAL_LBAND = 4,
        CORRMODE_RTX = 5,
    }

    public enum SensorModel
    {
        /// <summary>
        /// HT100 holds 0, so a value never assigned reads as HT100, not NONE (2).
        /// </summary>
        HT100,
        SIMULATOR,
        NONE,
    }

    public enum intface_tsdetail
    {
        /// <summary>
        /// device is 0 and the default; test is 2.
        /// </summary>
        device,
        advanced,
        test,
    }
}
