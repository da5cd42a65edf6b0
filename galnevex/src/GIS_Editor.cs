/*
 * Provides a data-entry form for the GIS attributes of mapped features, built on the intaface
 * object given to its two-argument constructor. That constructor sizes the form from the host
 * client rectangle, removes the diameter tab and subscribes to the pop-up and map-redraw events,
 * which closeme unsubscribes again. Each Present overload stores the chosen graphics indexes in
 * PMgraphics, rebuilds the highlight list higfx, rescales the layout metrics, runs the InVeKoS
 * schlag update when the template name contains "INVEKOS", and then calls populatewindow. After
 * each map redraw, intface_RedrawMapEndEvent paints the highlighted graphics and a red circle at
 * one stored end coordinate. UpdateFromList and UpdateFromEmptyList build new, unattached rows for
 * a named table in intface.gismain.dataSet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
    public partial class GIS_Editor : AAForm
    {
        private const string COLLECTIONMETHOD = "COLLECTION METHOD";
        private const string ADVANCEDTYPE = "ADVANCED TYPE";
        private const string SPECIALFIELDLIST = "SPECIAL FIELD LIST";
        private const string LISTINFILE = "FILENAMELIST";
        private const string AplButtonProperties = "BUTTON PROPERTIES";
        private const string HEIGHT = "Height";
        private const string AplProperties = "APL PROPERTIES";
        private const string LabelKey = "LabelKey";
        private const string RANK = "RANK";
        private const string PAGE = "PAGE NO";
        private const string PAGEPROPERTIES = "Page Properties";
        private const string ORIGIN = "Origin";
        private const string BOLD = "BOLD";
        private const string ITALIC = "ITALIC";
        private const string HEADING = "HEADING";
        private const string UNDERLINE = "UNDERLINE";
        private const string LINEONLY = "LINEONLY";
        private const string RADIOBUTTON = "RADIO BUTTON LIST";

        /// <summary>
        /// Created in the two-argument constructor inside the components container, kept disabled
        /// by Present and the pop-up handlers, and disposed explicitly in closeme.
        /// </summary>
        private InputPanel inputPanel1;
        /// <summary>
        /// Copied from the constructor's setreadonly argument.
        /// </summary>
        private bool ReadOnlyMode;
        private bool leafFound;
        private bool foundCheckedNode;
        private buttgisinfo displaytextcontrol;
        private IContainer components;
        private TabControl tabControl_hidden;
        private TabControl tabControl1;
        private TabPage tab_main;
        private TextBoxPop textBox_hidden;
        private Panel panel_main;
        private TabPage tab_img;
        private ComboBox comboBox_imglist;
        private mini_canvas canvas;
        private Button button_Capture;
        private Button button_View;
        private TabPage tab_sketch;
        private ComboBox comboBox_sketchlist;
        private mini_canvas canvas_sk;
        private Button button_Capturesketch;
        private Button button_Viewsketch;
        private TabPage tab_fingerprints;
        private ComboBox comboBox_fprint;
        private mini_canvas canvas_fp;
        private Button button_Capturefp;
        private Button button_Viewfp;
        private TabPage diamPage;
        private Panel panel_laser;
        private pmBitButton ManualEntry;
        private AALabel label6;
        private pmBitButton clear;
        private pmBitButton Minus;
        private pmBitButton Plus;
        private AALabel DiamLabel2;
        private AALabel label2;
        private pmBitButton diamcancel1;
        private pmBitButton diamok1;
        private AALabel Diamlabel;
        private AALabel label7;
        private AALabel label5;
        private pmBitButton diam_butt;
        private Panel panel_manual;
        private pmBitButton diam_ok;
        private pmBitButton diam_cancel;
        private pmBitButton btnFlip;
        private Button diamButt1;
        private Button lsrBtn;
        private AALabel label1;
        private Button diamButt2;
        private Button circButt;
        private AALabel label3;
        private AALabel label4;
        private AALabel label_texthelper;
        private pmBitButton button_endkeyboard;
        private MainMenu mainMenu1;
        private MenuItem menuItem_ACCEPT;
        private MenuItem menuItem_CANCEL;
        private Panel panel_helper;
        private AALabel LL_BadMessage;
        private TabPage tab_info;
        private AALabel LL_area;
        private AALabel LL_perimeter;
        private AALabel LL_length;
        private AALabel LL_areaVal;
        private AALabel LL_perimeterVal;
        private AALabel LL_lengthVal;
        private AALabel LL_gfxindexVal;
        private AALabel LL_gfxindex;
        private AALabel LL_dbtypeVal;
        private AALabel LL_dbtype;
        private AALabel LL_centroidVal;
        private AALabel LL_centroid;
        private AALabel LL_statusVal;
        private AALabel LL_status;
        private TabPage tab_xfile;
        private ComboBox comboBox_XFlist;
        private mini_canvas canvas_XF;
        private Button button_XFbrowse;
        private Button button_XFview;
        private AALabel aaLabel1;

        /// <summary>
        /// The pop-up handlers set inPopper to true on entry and back to false before they return,
        /// so this reads true only while one of those handlers is running.
        /// </summary>
        public bool InPopper
        {
            get { return inPopper; }
        }

        static int tracer() 
        {
            @global.GIStracer += 1;
            if (@global.spareTestFlag)
                MessageBox.Show(@global.GIStracer.ToString());
            return @global.GIStracer;
        }
        List<string> AlwaysEnabledNames = new List<string>();

        /// <summary>
        /// Node indexes of the highlighted graphics' start and end; -1 means no node, and the
        /// redraw handler then draws no circle for that end.
        /// </summary>
        int startnodeindex = -1;
        int endnodeindex = -1;
        coord StartCoord = new coord();
        coord EndCoord = new coord();
        /// <summary>
        /// Chooses which end gets the red circle on redraw: true for StartCoord and startnodeindex,
        /// false for EndCoord and endnodeindex.
        /// </summary>
        bool highlightStart = true;

        int tracea = tracer();
        int traceb = tracer();
        /// <summary>
        /// Graphics objects painted over the map after each redraw; BuildHighlight refills it from
        /// PMgraphics, and an empty list turns the redraw overlay off.
        /// </summary>
        private List<graphics> higfx = new List<graphics>();

        int tracec = tracer();
        /// <summary>
        /// Holds the global highlight pen thickness as it was when the form was built.
        /// BuildHighlight sets the global to 3, and closeme writes this value back.
        /// </summary>
        float memhighlightpenthickness = @global.hilitepenthickness;
        int tracez = tracer();

        string lastTreeLayer = "";

        int tracee = tracer();
        int tracef = tracer();
        int traceg = tracer();
        coord calculatedcentroid = new coord();
        int traceh = tracer();
        escodefeature featuretype = escodefeature.NONE;
        int tracei = tracer();
        /// <summary>
        /// Indexes into intface.st.WRAP's graphics list for the feature being edited;
        /// BuildHighlight skips negative or out-of-range entries.
        /// </summary>
        List<int> PMgraphics = new List<int>(1);
        int tracej = tracer();
        GISstatusmodes statusmode = GISstatusmodes.STATUSOK;
        int tracek = tracer();
        int tracel = tracer();
        int zlevel;
        public string pickedtable = "";
        public int irow = -1;//-1 means new record, create the GfxGroupIndex 
        int tracem = tracer();
        public DataSet dataSet = new DataSet(); //Contains all tables we need.
        int tracen = tracer();
        int traceo = tracer();
        int tracep = tracer();
        /// <summary>
        /// Starting page size only; adjustsizes replaces both values with panel_main's client size.
        /// </summary>
        int maxpageheight = 165;
        int maxpagewidth = 240;
        int currentdatapage = 1;
        int traceq = tracer();
        /// <summary>
        /// Stays true until a Present overload has finished populatewindow.
        /// </summary>
        bool insetup = true;
        float fontsize = 8f;
        string fontname = "Tahoma";
        /// <summary>
        /// Layout metrics in unscaled units; adjustsizes multiplies them by intface.multipliers to
        /// suit the device's display.
        /// </summary>
        int comboht = 22;
        int labelht = 24;
        int mainht = 20;
        int textht = 21;
        int ystep = 22;
        int xspace = 2;
        int labelwd = 95;
        int mainwd = 70;
        int xstart = 2;
        int titleyStart = 1;
        int titlextart = 5;
        int ystart = 26;
        /// <summary>
        /// Row being edited in pickedtable; the DataRow and escode overloads of Present always set
        /// it to -1.
        /// </summary>
        int editrow = -1;
        int savedrow = -1;
        penmapcore.net.intaface intface = null;
        int tracey = tracer();
        bool PreExisting = false;
        int traces = tracer();
        /// <summary>
        /// Present clears these to "" and -1 whenever the incoming table or row differs from the
        /// one stored.
        /// </summary>
        string current_pickedtable = "";
        int current_editrow = -1;
        double calculatedarea = 0d;
        double calculatedperimeter = 0d;
        double calculatedlength = 0d;
        int iconWidth = 22;
        int iconHeight = 22;
        public penmapcore.net.corecontrol cc_client;
        public bool modal = false;
        protected bool nocomboresponse = false;
        protected bool silentfinish = false; //When GIS_Editor is used through accessor interface
        private bool inPopper = false;
        private bool PopActive = false;
        ImageList ilist = new ImageList();
        private DataRow inDR = null;   //Only GIS_EditorInterface is used to set the inDR, 
        private DataRow retDR = null;   //Only GIS_EditorInterface is used as the return DR.
        ToolBarButton tb1 = new ToolBarButton();
        ToolBarButton tb2 = new ToolBarButton();
        bool showpartspage = false;
        bool dataonly = false;
        bool automatic_close = false;
        bool reporterrors = false;
        string pp = "pampage";
        Microsoft.Drawing.IImage photo_img = null;
        Microsoft.Drawing.IImage XF_img = null;

        int tracet = tracer();
        Image sketch_img = null;
        Image fprint_img = null;
        FontStyle fontstyle = new FontStyle();
        int nameseq = 1;
        int pagecounter = 1;
        Button lastphotobut = null;
        Button lastsketchbut = null;
        Button lastfprintbut = null;
        Button lastxfilebut = null;
        int tabIndexImage = 0;
        int tabIndexSketch = 0;
        int tabIndexFp = 0;
        int tabIndexXF = 0;
        bool photab = true;
        bool sketab = true;
        bool fpttab = true;
        bool xftab = false;
        /// <summary>
        /// Ten slots, zeroed by clearavArray in the constructor; arrayAvCount starts at -1.
        /// </summary>
        double[] avArray = new double[10];
        int arrayAvCount = -1;
        int currentTabPage = 0;
        int traceu = tracer();
        bool averageButtpress = false;
        buttgisinfo ColumnCallingTabPage = null;
        int tracev = tracer();


        #region GIS_EDITOR METHODS
        private InVeKoS invekos;

        /// <summary>
        /// Only builds the designer controls. intface and inputPanel1 stay null here, and Present,
        /// adjustsizes and closeme dereference both, so those methods need the two-argument
        /// constructor.
        /// </summary>
        public GIS_Editor()
        {
            InitializeComponent();
        }

        public GIS_Editor(intaface iface, bool setreadonly)
        {
            ReadOnlyMode = setreadonly;
            if (@global.spareTestFlag)
                MessageBox.Show("Trace1");

            // Layout is held off while the designer controls are created and the two debug labels
            // are toggled, then resumed once.
            SuspendLayout();

            if (@global.spareTestFlag)
                MessageBox.Show("Trace2");

            InitializeComponent();
            if (@global.spareTestFlag)
                MessageBox.Show("Trace3");
            // The graphics-index label and its value show only when @global.GeneralDebug is set.
            LL_gfxindexVal.Visible = @global.GeneralDebug;
            if (@global.spareTestFlag)
                MessageBox.Show("Trace4");
            LL_gfxindex.Visible = @global.GeneralDebug;
            if (@global.spareTestFlag)
                MessageBox.Show("Trace5");

            ResumeLayout();

            if (@global.spareTestFlag)
                MessageBox.Show("Trace6");

            intface = iface; //Our non visual base class essentially.
            // Passing components puts the panel in the form's container; closeme disposes it
            // directly.
            inputPanel1 = new InputPanel(components);
            inputPanel1.EnabledChanged += new EventHandler(inputPanel1_EnabledChanged);

            if (@global.spareTestFlag)
                MessageBox.Show("Trace7");

            clearavArray();


            if (@global.spareTestFlag)
                MessageBox.Show("Trace8");
            panel_main.Tag = pp;
            if (@global.spareTestFlag)
                MessageBox.Show("Trace9");

            intface = iface; //Our non visual base class essentially.

            if (@global.spareTestFlag)
                MessageBox.Show("Trace10");

            // IndexOf returns -1 when diamPage is not in tabControl1, so the removal is skipped in
            // that case.
            int n = tabControl1.TabPages.IndexOf(diamPage);

            if (@global.spareTestFlag)
                MessageBox.Show("Trace11");

            if (n >= 0)
                tabControl1.TabPages.RemoveAt(n);
            if (@global.spareTestFlag)
                MessageBox.Show("Trace12");

            Top = 0;
            Rectangle f = intface.GetFormClientRectangle();
            // Leaves a strip 24 scaled units high below the form; for example, a client height of
            // 294 with a height multiplier of 1.0 gives 270, and 588 with a multiplier of 2.0
            // gives 540.
            int h = (int)(f.Height - (24.0f * intface.multipliers.Height));
            Height = h;
            if (@global.spareTestFlag)
                MessageBox.Show("Trace13");

            // All five handlers are removed in closeme. Removing with a new delegate instance
            // works because delegates with the same target and method compare equal.
            intface.NumBoxPoppedEvent
                         += new intaface.NumBoxPoppedHandler(intface_NumBoxPoppedEvent);

            intface.TextBoxPoppedEvent
                         += new intaface.TextBoxPoppedHandler(intface_TextBoxPoppedEvent);

            intface.PoppedBoxEndedEvent
                         += new intaface.PoppedBoxEnded(intface_PoppedBoxEndedEvent);

            intface.RedrawSurveyEndEvent +=
                new penmapcore.net.intaface.RedrawSurveyEndEventHandler(intface_RedrawSurveyEndEvent);

            intface.RedrawMapEndEvent +=
                new penmapcore.net.intaface.RedrawMapEndEventHandler(intface_RedrawMapEndEvent);
            if (@global.spareTestFlag)
                MessageBox.Show("Trace14");

        }
        /// <summary>
        /// Builds the next copy name for a file leaf by adding or raising a "_(n)" suffix placed
        /// before the extension. For example, "photo.jpg" becomes "photo_(2).jpg", "photo_(2).jpg"
        /// becomes "photo_(3).jpg", "readme" becomes "readme_(2)", and ".cfg" becomes ".cfg_(2)".
        /// Only suffixes from "_(2)" to "_(998)" are recognised, so "x_(1).jpg" gives
        /// "x_(1)_(2).jpg" and "x_(999).jpg" gives "x_(999)_(2).jpg".
        /// </summary>
        public string NextCopyName(string startleaf)
        {
            bool looking = false;
            string leafbase = "";
            string leafext = "";
            string trystring = "";
            string appendage = "";
            //strip extension first.
            int dot = startleaf.LastIndexOf('.');
            // A dot at index 0 is not treated as an extension separator, so a name such as ".cfg"
            // falls through to the no-extension branch.
            if (dot > 0)
            {
                leafbase = startleaf.Substring(0, dot);
                leafext = startleaf.Substring(dot);
                if (leafbase.EndsWith(")"))
                {
                    // Tries k from 2 through 998. After the first match, looking is true and the
                    // remaining passes do nothing, so only that match decides the result.
                    for (int k = 2; k < 999; k++)
                    {
                        if (!looking)
                        {
                            appendage = "_(" + k.ToString() + ")";
                            if (leafbase.EndsWith(appendage))
                            {
                                // Strips the matched suffix and appends the next number, for
                                // example "a_(7)" with ".txt" becomes "a_(8).txt".
                                trystring = leafbase.Substring(0, leafbase.Length - appendage.Length);
                                int j = k + 1;
                                trystring = trystring + "_(" + j.ToString() + ")" + leafext;
                                looking = true;
                            }
                        }
                    }
                }
                // Runs when the base does not end in ")" or its bracketed suffix is outside the
                // 2-998 range; the suffix is added in front of the extension.
                if (!looking)
                {
                    trystring = leafbase + "_(2)" + leafext;
                    looking = true;
                }
            }
            // Reached only when the leaf has no dot after its first character; the suffix then
            // goes at the very end.
            if (!looking)
            {
                trystring = startleaf + "_(2)";
            }


            return trystring;

        }
        void intface_RedrawMapEndEvent(object sender, EventArgs fe)
        {
            if (higfx.Count > 0)
            {
                Graphics g = intface.GetClientPanelGraphics();
                if (g != null)
                {
                    foreach (penmapcore.net.graphics gg in higfx)
                    {
                        gg.draw(g, @global.t, intface.st, true, true);
                    }
                    {
                        // The circle radius is the value 6.0 passed through @global.t.ScaleToUser,
                        // the same transform the graphics are drawn with.
                        double radius = @global.t.ScaleToUser(6.0);
                        if (highlightStart)
                        {
                            if (startnodeindex >= 0)
                            {
                                @global.GISzoomnodeindex = startnodeindex;
                                primitives.PaintLinkCircle(g, StartCoord.x, StartCoord.y, radius,
                                                 @global.t, System.Drawing.Color.Red, 4.0f, true);
                            }

                        }
                        else
                        {
                            if (endnodeindex >= 0)
                            {
                                @global.GISzoomnodeindex = endnodeindex;
                                primitives.PaintLinkCircle(g, EndCoord.x, EndCoord.y, radius,
                                                 @global.t, System.Drawing.Color.Red, 4.0f, true);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing on a survey redraw. It is subscribed so that closeme's matching
        /// unsubscription has a handler to remove.
        /// </summary>
        void intface_RedrawSurveyEndEvent(object sender, EventArgs fe)
        {
        }
        /// <summary>
        /// Translates the Accept and Cancel menu texts via AATools.GetTrText. It returns false
        /// without doing anything when the menu items have not been created yet.
        /// </summary>
        protected override bool AdditionalManualTranslation()
        {
            if (menuItem_ACCEPT != null)
            {
                menuItem_ACCEPT.Text = AATools.GetTrText("_gl_Accept");
                menuItem_CANCEL.Text = AATools.GetTrText("_gl_Cancel");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the form out of the way while a numeric pop-up box is shown. Clearing TopMost has
        /// its own try, so a failure there still lets the input panel be disabled and the form
        /// hidden. Those two steps share one try, so if disabling fails, Hide is skipped.
        /// </summary>
        void intface_NumBoxPoppedEvent(object sender, EventArgs fe)
        {
            inPopper = true;

            try { TopMost = false; }
            catch { }
            try
            {
                inputPanel1.Enabled = false;
                Hide();
            }
            catch { }
            inPopper = false;
        }

        /// <summary>
        /// Like the numeric case, but also sends the form to the back and sets PopActive. Each step
        /// sits in its own try, so one failure does not stop the rest.
        /// </summary>
        void intface_TextBoxPoppedEvent(object sender, EventArgs fe)
        {
            inPopper = true;

            try
            { 
                TopMost = false;
                SendToBack();
            }
            catch { }
            try { inputPanel1.Enabled = false; }
            catch { }
            try { Hide(); }
            catch { }
            try { PopActive = true; }
            catch { }
            inPopper = false;
        }

        /// <summary>
        /// Brings the form back when a pop-up box ends. The input panel is kept disabled, and
        /// PopActive is left as it is.
        /// </summary>
        void intface_PoppedBoxEndedEvent(object sender, EventArgs fe)
        {
            try
            {    
                TopMost = true;
            }
            catch { }
            try
            {    
                Show();
                BringToFront();
                inputPanel1.Enabled = false;
            }
            catch { }
            inPopper = false;
        }

        /// <summary>
        /// When enable is true, raises the helper panel with its end-keyboard button and helper
        /// label. When false, sends the panel behind and moves focus to textBox_hidden. Both cases
        /// repaint the form.
        /// </summary>
        void setPanelEnable(bool enable)
        {
            if (enable)
            {
                panel_helper.BringToFront();
                button_endkeyboard.Show();
                button_endkeyboard.BringToFront();
                button_endkeyboard.Refresh();
                label_texthelper.Show();
                label_texthelper.BringToFront();
                label_texthelper.Refresh();
            }
            else
            {
                panel_helper.SendToBack();
                textBox_hidden.Focus();
            }
            Invalidate();
            Refresh();
        }

        void EndingPop()
        {
        }

        /// <summary>
        /// Tears the form down in a fixed order. It releases the input panel and image resources,
        /// restores the global highlight pen thickness and unhooks the five intface handlers, each
        /// unhook in its own try. It then sets the dialog result and closes the form when it is not
        /// modal. GIS_CLOSING is signalled in every case, last.
        /// </summary>
        public void closeme()
        {
            inputPanel1.Dispose();
            // The images are held as Microsoft.Drawing.IImage, so they are cast to IDisposable to
            // be released; the fields are nulled even when already null.
            if (photo_img != null)
                ((IDisposable)photo_img).Dispose();
            photo_img = null;
            if (XF_img != null)
                ((IDisposable)XF_img).Dispose();
            XF_img = null;
            @global.hilitepenthickness = memhighlightpenthickness;
            try
            {
                intface.RedrawMapEndEvent -= new penmapcore.net.intaface.RedrawMapEndEventHandler(intface_RedrawMapEndEvent);
            }
            catch { }
            try
            {
                intface.RedrawSurveyEndEvent -= new penmapcore.net.intaface.RedrawSurveyEndEventHandler(intface_RedrawSurveyEndEvent);
            }
            catch { }
            try
            {
                intface.TextBoxPoppedEvent -= new penmapcore.net.intaface.TextBoxPoppedHandler(intface_TextBoxPoppedEvent);
            }
            catch { }
            try
            {
                intface.NumBoxPoppedEvent -= new penmapcore.net.intaface.NumBoxPoppedHandler(intface_NumBoxPoppedEvent);
            }
            catch { }
            try
            {
                intface.PoppedBoxEndedEvent -= new penmapcore.net.intaface.PoppedBoxEnded(intface_PoppedBoxEndedEvent);
            }
            catch { }

            // For a form shown modally, setting DialogResult is what ends the dialog. Close and
            // the refresh-strip event are used only for the non-modal case.
            this.DialogResult = DialogResult.OK;
            if (!modal)
            {
                Close();
                intface.SendRefreshStripEvent();
            }
            intface.SendGeneralSignal(null, GeneralSignal.GIS_CLOSING);
        }

        public void set_cc_client(corecontrol client) 
        {
            if (@global.spareTestFlag)
            MessageBox.Show("Trace9");

            cc_client = client;
            if (@global.spareTestFlag)
                MessageBox.Show("Trace10");
            
        }

       
        public void clear_cc_client() 
        {
            cc_client = null;
        }

        /// <summary>
        /// Calls remote_GIS_update only while a client is set; after clear_cc_client it does
        /// nothing.
        /// </summary>
        public void update_cc_client() 
        {
            if (cc_client != null) 
            {
                cc_client.remote_GIS_update();
            }
        }

        /// <summary>
        /// Zeroes all ten slots of avArray; it does not reset arrayAvCount.
        /// </summary>
        void clearavArray()
        {
            for (int k = 0; k <= 9; k++)
                avArray[k] = 0.0;
        }

        /// <summary>
        /// Rebuilds higfx from PMgraphics and forces a map redraw in highlight mode. Only indexes
        /// from 0 to GFX_ListCount - 1 are looked up, and only non-null, valid graphics are kept.
        /// For example, PMgraphics {5, -1, 900} with 100 graphics looks up only index 5. The global
        /// pen thickness is set to 3 here and restored in closeme.
        /// </summary>
        void BuildHighlight()
        {
            graphics gfx;
            higfx.Clear();
            foreach (int g in PMgraphics)
            {
                if (g >= 0)
                {
                    if (g < intface.st.WRAP.GFX_ListCount)
                    {
                        gfx = intface.st.WRAP.GFX_GetData(g);
                        if (gfx != null && gfx.valid)
                            higfx.Add(gfx);
                    }
                }
            }
             penmapcore.net.@global.hilitepenthickness = 3;
             intface.RedrawMap(penmapcore.net.RedrawMapMode.GIS_CURRENT_GFX_HIGHLIGHT);
        }

        /// <summary>
        /// Opens the form for an escode's table with no row index (editrow -1). Graphics go into
        /// PMgraphics and their ends are found before BuildHighlight, and layout is scaled before
        /// populatewindow. A non-empty gfxlist means dataonly is false and, when esc carries a
        /// Datarow, silentfinish becomes true. That value is returned to the caller.
        /// </summary>
        public bool Present(escode esc,
                            List<int> gfxlist,
                            escodefeature FeatureType)
        {
            this.invekos = new InVeKoS(this.intface);
            @global.GISlastzoomend = false;
            @global.GISzoomlevel = this.zlevel;
            penmapcore.net.@global.GISzoomnodeindex = -1; 
            featuretype = FeatureType; //To keep track of point, line, or polygon for area calculations.
            int row = -1;
            bool auto = true;
            // When esc or its Datarow is null, silentfinish keeps whatever value it already had
            // (false on a new form).
            if ((esc != null) && (esc.Datarow != null))
                this.silentfinish = (gfxlist.Count > 0);
            this.inDR = esc.Datarow;
            dataonly = (gfxlist.Count < 1);
            showpartspage = false;
            label_texthelper.Hide(); //insures helper panel is hidden.
            button_endkeyboard.Hide();
            inputPanel1.Enabled = false;

            // Forgets the previously edited table when a different one is opened; row is -1, so
            // current_editrow is also reset unless it was already -1.
            if (esc.GISname != current_pickedtable)
            {
                current_pickedtable = "";
            }

            if (row != current_editrow)
            {
                current_editrow = -1;
            }
            PMgraphics.Clear();
            if (gfxlist != null)
            {
                if (gfxlist.Count > 0)
                {
                    foreach (int g in gfxlist)
                    {
                        PMgraphics.Add(g);
                    }
                }
                GetGraphicEnds();
            }
            BuildHighlight();
            this.automatic_close = auto;
            this.Text = esc.GISname;
            reporterrors = false;
            adjustsizes();
            this.pickedtable = esc.GISname;
            this.editrow = row;

            // The InVeKoS update runs only when the template file name contains "INVEKOS" in any
            // letter case.
            if (this.intface.st.FileName_Template.ToUpper().Contains("INVEKOS"))
            {
                long origbetnum = -1;
                long origschlagnum = -1;
                // editrow is -1 here, so the schlag is found from esc.Datarow and updated together
                // with the graphics list.
                if (this.editrow < 0)
                {
                    // calc visible
                    if (this.invekos.GetCurrentBetriebAndSchlag(esc.Datarow, ref origbetnum, ref origschlagnum))
                    {
                        this.invekos.UpdateSchlag(esc.Datarow, gfxlist, origschlagnum);
                    }
                }
                else
                {
                    // calc automatic
                    DataTable dt = this.intface.gismain.dataSet.Tables[this.pickedtable];
                    if (this.invekos.GetCurrentBetriebAndSchlag(dt, this.editrow,
                        ref origbetnum, ref origschlagnum))
                    {
                        this.invekos.UpdateSchlag(origschlagnum);
                    }
                }
            }

            populatewindow();
            insetup = false;
            return silentfinish;
        }
        /// <summary>
        /// Same sequence as the escode overload, but takes the DataRow and table name directly. The
        /// InVeKoS lookup here always goes through the table with editrow -1, and the incoming row
        /// and gfxlist are not passed to it.
        /// </summary>
        public bool Present(DataRow DRR,
                    string table_name,
                    List<int> gfxlist,
                    escodefeature FeatureType)
        {
            this.invekos = new InVeKoS(this.intface);
            @global.GISlastzoomend = false;
            @global.GISzoomlevel = this.zlevel;
            penmapcore.net.@global.GISzoomnodeindex = -1; 
            featuretype = FeatureType; //To keep track of point, line, or polygon for area calculations.
            int row = -1;
            bool auto = true;
            // silentfinish becomes true only when a row is given and gfxlist is non-empty; with no
            // row it keeps its previous value.
            if (DRR != null)
                silentfinish = (gfxlist.Count > 0);
            this.inDR = DRR;
            dataonly = (gfxlist.Count < 1);
            showpartspage = false;
            label_texthelper.Hide(); //insures helper panel is hidden.
            button_endkeyboard.Hide();
            inputPanel1.Enabled = false;

            if (table_name != current_pickedtable)
            {
                current_pickedtable = "";
            }

            if (row != current_editrow)
            {
                current_editrow = -1;
            }
            PMgraphics.Clear();
            if (gfxlist != null)
            {
                if (gfxlist.Count > 0)
                {
                    foreach (int g in gfxlist)
                    {
                        PMgraphics.Add(g);
                    }
                }
                GetGraphicEnds();
            }
            BuildHighlight();
            this.automatic_close = auto;
            this.Text = table_name;
            reporterrors = false;
            adjustsizes();
            this.pickedtable = table_name;
            this.editrow = row;

            if (this.intface.st.FileName_Template.ToUpper().Contains("INVEKOS"))
            {
                DataTable dt = this.intface.gismain.dataSet.Tables[this.pickedtable];
                long origbetnum = -1;
                long origschlagnum = -1;
                if (this.invekos.GetCurrentBetriebAndSchlag(dt, this.editrow,
                    ref origbetnum, ref origschlagnum))
                {
                    this.invekos.UpdateSchlag(origschlagnum);
                }
            }

            populatewindow();
            insetup = false;
            return silentfinish;
        }

        /// <summary>
        /// Opens the form for a given table and row, with the caller choosing auto-close, the parts
        /// page, data-only mode and whether the record already exists. Unlike the other overloads
        /// it does not touch inDR or silentfinish. It always returns false, so the user must accept
        /// the changes.
        /// </summary>
        public bool Present(string picked_table, int i_row, 
                            List<int> gfxlist,
                            bool auto_close, bool partspage,
                            bool getdataonly, escodefeature FeatureType, bool Exists)
        {
            this.invekos = new InVeKoS(this.intface);
            @global.GISlastzoomend = false;
            @global.GISzoomlevel = this.zlevel;
            penmapcore.net.@global.GISzoomnodeindex = -1; 
            // PreExisting is set only by this overload.
            PreExisting = Exists;
            featuretype = FeatureType; //To keep track of point, line, or polygon for area calculations.
            dataonly = getdataonly;
            showpartspage = partspage;
            label_texthelper.Hide(); //insures helper panel is hidden.
            button_endkeyboard.Hide();
            inputPanel1.Enabled = false;

            if (picked_table != current_pickedtable)
            {
                current_pickedtable = "";
            }

            if (i_row != current_editrow)
            {
                current_editrow = -1;
            }
            PMgraphics.Clear();
            if (gfxlist != null)
            {
                if (gfxlist.Count > 0)
                {
                    foreach (int g in gfxlist)
                    {
                        PMgraphics.Add(g);
                    }
                }
                GetGraphicEnds();
            }
            BuildHighlight();

            automatic_close = auto_close;
            this.Text = picked_table;
            reporterrors = false;
            adjustsizes();


            this.pickedtable = picked_table;
            this.editrow = i_row;

            if (this.intface.st.FileName_Template.ToUpper().Contains("INVEKOS"))
            {
                DataTable dt = this.intface.gismain.dataSet.Tables[this.pickedtable];
                long origbetnum = -1;
                long origschlagnum = -1;
                if (this.invekos.GetCurrentBetriebAndSchlag(dt, this.editrow,
                    ref origbetnum, ref origschlagnum))
                {
                    this.invekos.UpdateSchlag(origschlagnum);
                }
            }

            populatewindow();
            insetup = false;
            return false; 
            //True=Exit after main menu acknowledgement.  
            //False=Manual interactive user must accept changes before exit.
            // Return value does NOT get set in this function.
        }

        void PlaceDialog()
        {
        }

 

        /// <summary>
        /// Sets layout sizes for the current display. The page size is read from panel_main, and
        /// the fixed bases are multiplied by intface.multipliers. mainwd fills the rest of the page
        /// width after two gaps, the label column and a 14-unit margin. For example, with width 240
        /// and multipliers of 1, xspace is 2, labelwd is 95 and mainwd is 240 - 4 - 95 - 14 = 127.
        /// It needs panel_main already sized and intface set.
        /// </summary>
        void adjustsizes()
        {
            maxpagewidth = panel_main.ClientSize.Width;
            maxpageheight = panel_main.ClientSize.Height;

            ystep = (int)(22.0f * intface.multipliers.Height);
            ystart = (int)(((float)ystart) * intface.multipliers.Height);
            xspace = (int)(2.0f * intface.multipliers.Width);
            labelht = (int)(22.0f * intface.multipliers.Height);
            textht = (int)(21.0f * intface.multipliers.Height);
            comboht = (int)(22.0f * intface.multipliers.Height);
            mainht = (int)(20.0f * intface.multipliers.Height);
            titleyStart = (int)(((float)titleyStart) * intface.multipliers.Height);
            titlextart = (int)(((float)titlextart) * intface.multipliers.Width);
            iconWidth = (int)(22.0f * intface.multipliers.Width);
            iconHeight = (int)(22.0f * intface.multipliers.Height);
            labelwd = (int)(((float)labelwd) * intface.multipliers.Width);
            // The casts truncate, so with a multiplier of 1.5, 21 scales to 31 and 22 scales to
            // 33.
            mainwd = (int)(maxpagewidth - (xspace * 2) - labelwd) - (int)(14.0f * intface.multipliers.Width);
        }

        /// <summary>
        /// Builds a new row for tablename from name/value pairs. The row is not added to the table;
        /// the caller gets it unattached. It returns null when backfields has three or fewer
        /// entries, tablename is null or empty, or no table matches. Table names are compared
        /// case-insensitively and the first match is used. Columns 0 to 2 are never filled. For
        /// each remaining column, an exact name match is tried first.
        /// </summary>
        public DataRow UpdateFromList(List<nameobj> backfields, string tablename)
        {
            if (backfields != null &&
                backfields.Count > 3 &&
                tablename != null &&
                tablename != "")
            {
                bool found = false;
                DataTable dta = null;
                //Get the correct table out of our dataSet.
                foreach (DataTable dt in intface.gismain.dataSet.Tables)
                {
                    if (!found)
                    {
                        if (dt.TableName.ToUpper() == tablename.ToUpper())
                        {
                            dta = dt;
                            found = true;
                        }
                    }
                }
                if (found)
                {
                    DataRow dr = dta.NewRow();
                    // Marks columns filled by an exact match, so the truncated-name pass touches
                    // only the columns still empty.
                    bool[] isloaded = new bool[dta.Columns.Count];
                    int l, k;
                    for (l = 0; l < dta.Columns.Count; l++)
                        isloaded[l] = false;

                    for (k = 3; k < dta.Columns.Count; k++)
                    {
                        foreach (nameobj n in backfields)
                        {
                            // Every matching entry is assigned, so when a name repeats in
                            // backfields the last one wins. A value the column rejects is ignored,
                            // and the column keeps the new row's default.
                            if (n.name == dta.Columns[k].ColumnName)
                            {
                                isloaded[k] = true;
                                try { dr[k] = n.obj; }
                                catch (Exception) { }
                            }
                        }
                    }
                    // Second pass for unfilled columns, comparing entries against the column name
                    // cut to 10 characters; for example, column "DESCRIPTION1" matches an entry
                    // named "DESCRIPTIO".
                    for (int t = 3; t < dta.Columns.Count; t++)
                    {
                        if (isloaded[t] == false)
                        {
                            string s = dta.Columns[t].ColumnName;
                            if (s.Length > 10)
                                s = s.Substring(0, 10);
                            foreach (nameobj n in backfields)
                            {
                                if (n.name == s)
                                {
                                    isloaded[t] = true;
                                    try { dr[t] = n.obj; }
                                    catch (Exception) { }
                                }
                            }
                        }
                    }
                    return dr;
                }    
            }
            return null; //something was wrong; 
        }

        /// <summary>
        /// Finds tablename case-insensitively, as UpdateFromList does, and returns a new unattached
        /// row without copying anything from backfields. An empty backfields list is accepted; a
        /// null list, a null or empty name, or an unknown table gives null.
        /// </summary>
        public DataRow UpdateFromEmptyList(List<nameobj> backfields, string tablename)
        {
            if (backfields != null &&
                tablename != null &&
                tablename != "")
            {
                bool found = false;
                DataTable dta = null;
                //Get the correct table out of our dataSet.
                foreach (DataTable dt in intface.gismain.dataSet.Tables)
                {
                    if (!found)
                    {
                        if (dt.TableName.ToUpper() == tablename.ToUpper())
                        {
                            dta = dt;
                            found = true;
                        }
                    }
                }
                if (found)
                {
                    DataRow dr = dta.NewRow();
                    bool[] isloaded = new bool[dta.Columns.Count];
                    int k;
                    for (k = 0; k < dta.Columns.Count; k++)
                        isloaded[k] = false;
                    return dr;
                }
            }
            return null; //something was wrong; 
        }


        #endregion
    }
}
