using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The core engine object that the main window and the launcher talk to: it owns the survey
    /// store, draws it onto the main window's canvas and hands out the devices, the stake-out and
    /// the modal toolboxes.
    /// </summary>
    public partial class intaface
    {
        Form parentform;
        SOL_MainPanel canvas;
        Panel topstrip;

        // The view before the last zoom.
        transform lastview;

        bool hibernatemode;
        bool maximode;

        public store st;
        public List<escode> escodes = new List<escode>();
        public int escodeindex = -1;
        public bool codingactive;
        public SizeF multipliers = new SizeF(1.0f, 1.0f);
        public Form launchpad;
        public int MainbuttonHeight;
        public int TopbuttonHeight;
        public Size escodesize = new Size(0, 0);
        public bool AutoSave = true;
        public bool constructrepeat;
        public string nonfeaturePointCode = "";
        public int SectionViewIndex = -1;
        public int LastSectionViewIndex = -1;

        /// <summary>
        /// The main window's intaface: takes over its canvas (drawn from the survey store) and top
        /// strip; scale is the form's autoscale dimensions, 96 dpi giving multipliers of 1.
        /// </summary>
        public intaface(Form owner, SOL_MainPanel canvas, Panel topStrip, SizeF scale)
        {
            parentform = owner;
            this.canvas = canvas;
            this.topstrip = topStrip;
            if (scale.Width > 0 && scale.Height > 0)
            {
                multipliers = new SizeF(scale.Width / 96f, scale.Height / 96f);
            }
            global.intface = this;
            NewSurveyStore();
            // The receiver of the settings (a new one on a first start: the GPS button then asks).
            SetGPSdevice(global.gps7_manu, global.gps7_model, global.gps7_portname, new comparams(global.gps7_portBT, global.gps7_baud,
                global.gps7_parity, global.gps7_data, global.gps7_stop, global.gps7_flow), new BrimetoPrecisionSDKparams(global.TrmPSDK_GNSS), 0);
            ShareConfig.Load();
            if (canvas != null)
            {
                canvas.Resize += new EventHandler(canvas_Resize);
                pm_tempcursor = new tempcursor();
                StartAutoSaveTimer();
                StartPowerTimer();
            }
        }

        /// <summary>
        /// The launcher's intaface: no canvas, but the message boxes, the store and the statics.
        /// </summary>
        public intaface(Form owner)
        {
            parentform = owner;
            global.intface = this;
            NewSurveyStore();
        }

        void NewSurveyStore()
        {
            st = new store(this);
            global.thestore = st;
        }

        void canvas_Resize(object sender, EventArgs e)
        {
            RedrawMap(RedrawMapMode.normal, 0);
        }

        public Control shellmain
        {
            get { return canvas; }
        }

        public Control shelltopstrip
        {
            get { return topstrip; }
        }

        public bool HibernateMode
        {
            get { return hibernatemode; }
            set { hibernatemode = value; }
        }

        public bool MaxiMode
        {
            get { return maximode; }
            set { maximode = value; }
        }

        public bool Renderinhibit_special_process
        {
            get { return canvas != null && canvas.RenderInhibit_Process; }
            set { if (canvas != null) canvas.RenderInhibit_Process = value; }
        }

        public bool Renderinhibit_form_parent
        {
            get { return canvas != null && canvas.RenderInhibit_FormParent; }
        }

        /// <summary>
        /// Loads at start: a new empty survey, the view fitted to it, then the survey drawn.
        /// </summary>
        public void firstload()
        {
            st.Clear(true, true);
            zoomlimits();
        }

        /// <summary>
        /// Fits the view to everything the store holds and shows it; an empty survey shows 100 m
        /// about the origin.
        /// </summary>
        public void zoomlimits()
        {
            rboxrec box = st.GetExtents();
            if (box == null)
            {
                box = new rboxrec(-50.0, -50.0, 50.0, 50.0);
            }
            else
            {
                box.enlargebypercent(10.0);
            }
            setzoomforareafit(GetClearClientRectangle(), box);
            RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// The canvas area free of the bars, in canvas pixels.
        /// </summary>
        public Rectangle GetClearClientRectangle()
        {
            if (canvas == null) return new Rectangle(0, 0, 0, 0);
            return canvas.ClientRectangle;
        }

        public Rectangle GetFormClientRectangle()
        {
            if (parentform == null) return new Rectangle(0, 0, 0, 0);
            return parentform.ClientRectangle;
        }

        /// <summary>
        /// Centres the view on box and scales it so that box fills rect.
        /// </summary>
        public void setzoomforareafit(Rectangle rect, rboxrec box)
        {
            lastview = new transform(global.t);
            global.t.FitBox(rect, box);
        }

        /// <summary>
        /// A survey coordinate in canvas pixels.
        /// </summary>
        public PointF SurveyToScreen(coord c)
        {
            return global.t.UserToPixelF(c.x, c.y);
        }

        /// <summary>
        /// Draws what the store holds into the canvas buffer (areas, then lines, then points) over
        /// the background map when one is shown, and shows it. Nothing is drawn while rendering
        /// is inhibited.
        /// </summary>
        public void RedrawMap(RedrawMapMode mode, int caller)
        {
            if (canvas == null || canvas.IsDisposed) return;
            if (canvas.RenderInhibit_Process || canvas.RenderInhibit_FormParent) return;
            Graphics g = canvas.bitmapgraphics;
            if (g == null) return;
            global.t.width = canvas.Width;
            global.t.height = canvas.Height;
            // These only put the buffer on the screen again.
            if (mode != RedrawMapMode.RepaintImmediately && mode != RedrawMapMode.Invalidate && mode != RedrawMapMode.TransferImage)
            {
                lock (canvas.bitmap)
                {
                    g.Clear(canvas.BackColor);
                    if (WMS != null && !ValidSectionViewIndex) DrawBackgroundMap();
                    if (ValidSectionViewIndex) st.DrawSection(g, SectionViewIndex, GetClearClientRectangle());
                    else st.Draw(g, this, mode != RedrawMapMode.RedrawMode_GraphicsOnly);
                }
            }
            canvas.RefreshAll();
            if (RedrawMapEndEvent != null) RedrawMapEndEvent(this, EventArgs.Empty);
        }

        public void RedrawMap(RedrawMapMode mode)
        {
            RedrawMap(mode, 0);
        }

        public Graphics GetClientPanelGraphics()
        {
            if (canvas == null) return null;
            return canvas.panelgraphics;
        }

        public bool RotatedMap
        {
            get { return false; }
        }

        /// <summary>
        /// Diagnostics go to the core's log when all diagnostics are on.
        /// </summary>
        public bool AllowDiag()
        {
            return global.AllDiagnostics;
        }

        public void Opendiag()
        {
        }

        public void Closediag()
        {
        }

        public void WriteDiag(string text)
        {
            primitives.diagnostic(text);
        }
    }
}
