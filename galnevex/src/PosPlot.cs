/*
 * Shows a GNSS fix on one screen: WGS84 latitude, longitude and elevation, projected northing,
 * easting and elevation, horizontal and vertical RMS accuracy, and a static or roving tag. The
 * owner pushes values in through UpdatePosition, Update1DRMS, Update2DRMS and UpdateStatRov, and
 * each of these catches its own exceptions. The OK button raises Posplot_ButtonEvent through the
 * handler field ah, which both the event accessors and the handler-taking constructor write to.
 * Both constructors call InitializeComponent first, so every label exists before any update can
 * reach it.
 */
using System;
using System.Windows.Forms;
using GalsaNor;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using penmapcore.net;

namespace galnevex
{
    /// <summary>
    /// Main screen to display current rover position
    /// </summary>
    public class PosPlot : SOL_ModalSelector
    {
        #region Delegates and Events
        /// <summary>
        /// Has the same signature as EventHandler, so any ordinary click-style handler can be
        /// added.
        /// </summary>
        public delegate void Posplot_ButtonEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Backing delegate for Posplot_ButtonEvent. It stays null until a handler is added, and
        /// only Send_Posplot_ButtonEvent invokes it.
        /// </summary>
        private Posplot_ButtonEventHandler ah;

        // declare the event 
        public virtual event Posplot_ButtonEventHandler Posplot_ButtonEvent
        {
            // explicit event implementation  
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { ah += value; }
            // On an instance member, Synchronized locks on this object, so add and remove cannot
            // interleave and lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { ah -= value; }
        }
        #endregion

        #region Controls
        /// <summary>
        /// Owns the AALabels created with it and is disposed in Dispose. The panels and the button
        /// are not created with it and are reached only through Controls.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AALabel label_title;
        private AALabel label1;
        private SOL_O_RoundRectButtonCol but_close;
        private AALabel label_proj;
        private AALabel label_wglat;
        private AALabel label_wglon;
        private AALabel label_wgelev;
        private AALabel label_pLev;
        private AALabel label_pE;
        private AALabel label_pN;
        private Panel panel1;
        private Panel panel2;
        private AALabel label_1d;
        private AALabel label_2d;
        private AALabel label_Vlat;
        private AALabel label_Vlon;
        private AALabel label_Velev;
        private AALabel label_VN;
        private AALabel label_VE;
        private AALabel label_VA;
        private AALabel label_V2d;
        private AALabel label_V1d;
        private AALabel LL_StatRov;
        #endregion

        #region Methods
        /// <summary>
        /// Initialise class
        /// </summary>
        public PosPlot()
        {
            // With this constructor, ah starts null and topref and bottomref are not set, so
            // pressing OK does nothing until a handler is added.
            InitializeComponent();
        }

        /// <summary>
        /// Instantiate with event handling and gps data
        /// </summary>
        public PosPlot(Posplot_ButtonEventHandler desthandler, int topRef, int bottomRef)
        {
            InitializeComponent();

            // A handler passed here is raised by the OK button just like one added through
            // Posplot_ButtonEvent.
            ah += desthandler;

            // topref and bottomref are not declared in this class. They are set after
            // InitializeComponent has built the controls.
            topref = topRef;
            bottomref = bottomRef;
        }

        /// <summary>
        /// Show this form above the main panel
        /// </summary>
        /// <param name="MainPanel"></param>
        /// <param name="Creator"></param>
        public override void Present(SOL_MainPanel MainPanel, Control Creator)
        {
            // Generic
            PresentGeneral(MainPanel, Creator);
        }

        /// <summary>
        /// Cause a button to send an event
        /// </summary>
        public virtual void Send_Posplot_ButtonEvent()
        {
            // Handlers receive no data beyond the sender, which is this screen.
            EventArgs LL = new EventArgs();
            // The null check avoids a NullReferenceException when OK is pressed and no handler has
            // been added.
            if (ah != null)
            {
                // A multicast call runs the handlers in the order they were added. If one throws,
                // the later ones are skipped and the exception reaches the button click.
                ah(this, LL);
            }
        }
        #endregion

        #region Callbacks
        private void but_close_Click(object sender, EventArgs e)
        {
            // The form does not close itself. Closing is left to whoever handles
            // Posplot_ButtonEvent.
            Send_Posplot_ButtonEvent();
        }
        #endregion

        #region UpdateMethods
        /// <summary>
        /// Formats one angle for display. It is shared by the latitude and longitude rows so both
        /// use the same failure text.
        /// </summary>
        private string latlon(double angle, displayangleunittype angleunit)
        {
            string sLat = "";
            // When DisplayAngle reports failure, "---" is shown in place of a partial or empty
            // string.
            if (!primitives.DisplayAngle(angle, ref sLat, angleunit))
                sLat = "---";
            return sLat;
        }
        /// <summary>
        /// When status is empty, wgs84 and ENL must be non-null. Labels are assigned one at a time,
        /// so an exception partway through leaves the earlier rows already holding new values.
        /// </summary>
        public void UpdatePosition(earthcoord wgs84, coord ENL, string status)
        {
            // Every failure during the update is swallowed, so a bad fix leaves the labels as they
            // were and never closes the screen.
            try
            {
                // Any non-empty status replaces all six position values with the status text. An
                // empty string is the only way to show real coordinates.
                if (status != "")
                {
                    // The accuracy labels label_V1d and label_V2d are not touched here. They keep
                    // whatever the RMS updates last wrote.
                    label_Vlat.Text = status;
                    label_Vlon.Text = status;
                    label_Velev.Text = status;
                    label_VN.Text = status;
                    label_VE.Text = status;
                    label_VA.Text = status;
                }
                else
                {
                    // Latitude and longitude are passed the same display unit type, so the two
                    // rows are formatted alike.
                    label_Vlat.Text = latlon(wgs84.lat, displayangleunittype.displayangleunitidm);
                    label_Vlon.Text = latlon(wgs84.lon, displayangleunittype.displayangleunitidm);
                    // The invariant format always uses '.' as the decimal separator with three
                    // decimals, whatever the device culture. For example, 12.3456 shows as
                    // "12.346".
                    label_Velev.Text = wgs84.alt.ToString("F3", NumberFormatInfo.InvariantInfo);
                    // Northing is the y component and easting is the x component. Swapping these
                    // calls would swap the rows.
                    label_VN.Text = ENL.yformatted();
                    label_VE.Text = ENL.xformatted();
                    // The z component fills the projected Elevation row, which sits beside
                    // label_pLev.
                    label_VA.Text = ENL.zformatted();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the Vertical row, which sits beside label_1d. The result of DisplayDistance is not
        /// checked, so whatever text it produced is shown with the unit.
        /// </summary>
        public void Update1DRMS(double RMS1d)
        {
            try
            {
                string text;
                primitives.DisplayDistance(RMS1d, out text, global.distanceunit);
                // The unit suffix comes from the same global.distanceunit used for formatting, so
                // the number and its unit always agree.
                label_V1d.Text = text + " " + primitives.getunitsShort(global.distanceunit);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the Horizontal row, which sits beside label_2d, using the same formatting as
        /// Update1DRMS.
        /// </summary>
        public void Update2DRMS(double RMS2d)
        {
            try
            {
                string text;
                primitives.DisplayDistance(RMS2d, out text, global.distanceunit);
                label_V2d.Text = text + " " + primitives.getunitsShort(global.distanceunit);
            }
            catch
            {
            }
        }

        /// <summary>
        /// True shows the roving text and false shows the static text. The tag starts empty until
        /// this method is first called.
        /// </summary>
        public void UpdateStatRov(bool isroving)
        {
            try
            {
                // The text is looked up through the translation table, so it follows the current
                // language.
                LL_StatRov.Text = isroving ? AATools.GetTrText("_gl_Roving") : AATools.GetTrText("_gl_Static");
            }
            catch
            {
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the component container first, then lets the base class release the controls
        /// and the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout(false) batch all the property changes into a single
        /// layout pass. Sizes are given at 96 DPI and rescaled by AutoScaleMode.Dpi, and the
        /// Controls.Add order sets the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_title = new AALabel(this.components);
            this.label1 = new AALabel(this.components);
            this.but_close = new SOL_O_RoundRectButtonCol();
            this.label_proj = new AALabel(this.components);
            this.label_wglat = new AALabel(this.components);
            this.label_wglon = new AALabel(this.components);
            this.label_wgelev = new AALabel(this.components);
            this.label_pLev = new AALabel(this.components);
            this.label_pE = new AALabel(this.components);
            this.label_pN = new AALabel(this.components);
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.label_1d = new AALabel(this.components);
            this.label_2d = new AALabel(this.components);
            this.label_Vlat = new AALabel(this.components);
            this.label_Vlon = new AALabel(this.components);
            this.label_Velev = new AALabel(this.components);
            this.label_VN = new AALabel(this.components);
            this.label_VE = new AALabel(this.components);
            this.label_VA = new AALabel(this.components);
            this.label_V2d = new AALabel(this.components);
            this.label_V1d = new AALabel(this.components);
            this.LL_StatRov = new AALabel(this.components);
            this.SuspendLayout();
            // 
            // label_title
            // 
            this.label_title.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label_title.ForeColor = Color.White;
            this.label_title.Location = new Point(3, 3);
            this.label_title.Name = "label_title";
            this.label_title.Size = new Size(224, 18);
            this.label_title.Text = "GNSS Position";
            this.label_title.TextAlign = ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.BackColor = Color.FromArgb(61, 61, 61);
            this.label1.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(60, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(110, 13);
            this.label1.Text = "GNSS Position";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // but_close
            // 
            this.but_close.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.but_close.BackColor = Color.FromArgb(61, 61, 61);
            this.but_close.BorderColour = Color.White;
            this.but_close.ForeColor = Color.White;
            this.but_close.Location = new Point(179, 177);
            this.but_close.Name = "but_close";
            this.but_close.Size = new Size(48, 36);
            this.but_close.TabIndex = 21;
            this.but_close.Text = "OK";
            this.but_close.Click += new EventHandler(this.but_close_Click);
            // 
            // label_proj
            // 
            this.label_proj.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            this.label_proj.ForeColor = Color.White;
            this.label_proj.Location = new Point(3, 98);
            this.label_proj.Name = "label_proj";
            this.label_proj.Size = new Size(224, 13);
            this.label_proj.Text = "--PROJECTION--";
            this.label_proj.TextAlign = ContentAlignment.TopCenter;
            // 
            // label_wglat
            // 
            this.label_wglat.BackColor = Color.FromArgb(61, 61, 61);
            this.label_wglat.ForeColor = Color.White;
            this.label_wglat.Location = new Point(3, 36);
            this.label_wglat.Name = "label_wglat";
            this.label_wglat.Size = new Size(73, 19);
            this.label_wglat.Text = "Latitude:";
            // 
            // label_wglon
            // 
            this.label_wglon.BackColor = Color.FromArgb(61, 61, 61);
            this.label_wglon.ForeColor = Color.White;
            this.label_wglon.Location = new Point(3, 55);
            this.label_wglon.Name = "label_wglon";
            this.label_wglon.Size = new Size(73, 19);
            this.label_wglon.Text = "Longitude:";
            // 
            // label_wgelev
            // 
            this.label_wgelev.BackColor = Color.FromArgb(61, 61, 61);
            this.label_wgelev.ForeColor = Color.White;
            this.label_wgelev.Location = new Point(3, 74);
            this.label_wgelev.Name = "label_wgelev";
            this.label_wgelev.Size = new Size(73, 19);
            this.label_wgelev.Text = "Elevation:";
            // 
            // label_pLev
            // 
            this.label_pLev.ForeColor = Color.White;
            this.label_pLev.Location = new Point(3, 149);
            this.label_pLev.Name = "label_pLev";
            this.label_pLev.Size = new Size(73, 19);
            this.label_pLev.Text = "Elevation:";
            // 
            // label_pE
            // 
            this.label_pE.ForeColor = Color.White;
            this.label_pE.Location = new Point(3, 130);
            this.label_pE.Name = "label_pE";
            this.label_pE.Size = new Size(73, 19);
            this.label_pE.Text = "Easting:";
            // 
            // label_pN
            // 
            this.label_pN.ForeColor = Color.White;
            this.label_pN.Location = new Point(3, 111);
            this.label_pN.Name = "label_pN";
            this.label_pN.Size = new Size(73, 19);
            this.label_pN.Text = "Northing:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel1.BackColor = Color.Gainsboro;
            this.panel1.Location = new Point(3, 169);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(224, 3);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel2.BackColor = Color.Gainsboro;
            this.panel2.Location = new Point(3, 94);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(224, 3);
            // 
            // label_1d
            // 
            this.label_1d.ForeColor = Color.White;
            this.label_1d.Location = new Point(3, 194);
            this.label_1d.Name = "label_1d";
            this.label_1d.Size = new Size(73, 19);
            this.label_1d.Text = "Vertical:";
            // 
            // label_2d
            // 
            this.label_2d.ForeColor = Color.White;
            this.label_2d.Location = new Point(3, 175);
            this.label_2d.Name = "label_2d";
            this.label_2d.Size = new Size(73, 19);
            this.label_2d.Text = "Horizontal:";
            // 
            // label_Vlat
            // 
            this.label_Vlat.BackColor = Color.FromArgb(61, 61, 61);
            this.label_Vlat.ForeColor = Color.White;
            this.label_Vlat.Location = new Point(82, 36);
            this.label_Vlat.Name = "label_Vlat";
            this.label_Vlat.Size = new Size(145, 19);
            // 
            // label_Vlon
            // 
            this.label_Vlon.BackColor = Color.FromArgb(61, 61, 61);
            this.label_Vlon.ForeColor = Color.White;
            this.label_Vlon.Location = new Point(82, 55);
            this.label_Vlon.Name = "label_Vlon";
            this.label_Vlon.Size = new Size(145, 19);
            // 
            // label_Velev
            // 
            this.label_Velev.BackColor = Color.FromArgb(61, 61, 61);
            this.label_Velev.ForeColor = Color.White;
            this.label_Velev.Location = new Point(82, 72);
            this.label_Velev.Name = "label_Velev";
            this.label_Velev.Size = new Size(145, 19);
            // 
            // label_VN
            // 
            this.label_VN.BackColor = Color.FromArgb(61, 61, 61);
            this.label_VN.ForeColor = Color.White;
            this.label_VN.Location = new Point(82, 111);
            this.label_VN.Name = "label_VN";
            this.label_VN.Size = new Size(145, 19);
            // 
            // label_VE
            // 
            this.label_VE.BackColor = Color.FromArgb(61, 61, 61);
            this.label_VE.ForeColor = Color.White;
            this.label_VE.Location = new Point(82, 130);
            this.label_VE.Name = "label_VE";
            this.label_VE.Size = new Size(145, 19);
            // 
            // label_VA
            // 
            this.label_VA.BackColor = Color.FromArgb(61, 61, 61);
            this.label_VA.ForeColor = Color.White;
            this.label_VA.Location = new Point(82, 147);
            this.label_VA.Name = "label_VA";
            this.label_VA.Size = new Size(145, 19);
            // 
            // label_V2d
            // 
            this.label_V2d.BackColor = Color.FromArgb(61, 61, 61);
            this.label_V2d.ForeColor = Color.White;
            this.label_V2d.Location = new Point(82, 175);
            this.label_V2d.Name = "label_V2d";
            this.label_V2d.Size = new Size(91, 19);
            // 
            // label_V1d
            // 
            this.label_V1d.BackColor = Color.FromArgb(61, 61, 61);
            this.label_V1d.ForeColor = Color.White;
            this.label_V1d.Location = new Point(82, 194);
            this.label_V1d.Name = "label_V1d";
            this.label_V1d.Size = new Size(91, 19);
            // 
            // LL_StatRov
            // 
            this.LL_StatRov.BackColor = Color.FromArgb(61, 61, 61);
            this.LL_StatRov.Font = new Font("Tahoma", 7F, FontStyle.Regular);
            this.LL_StatRov.ForeColor = Color.White;
            this.LL_StatRov.Location = new Point(3, 22);
            this.LL_StatRov.Name = "LL_StatRov";
            this.LL_StatRov.Size = new Size(56, 13);
            this.LL_StatRov.TextAlign = ContentAlignment.TopCenter;
            // 
            // PosPlot
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(61, 61, 61);
            this.Controls.Add(this.LL_StatRov);
            this.Controls.Add(this.label_V1d);
            this.Controls.Add(this.label_V2d);
            this.Controls.Add(this.label_VA);
            this.Controls.Add(this.label_VE);
            this.Controls.Add(this.label_VN);
            this.Controls.Add(this.label_Velev);
            this.Controls.Add(this.label_Vlon);
            this.Controls.Add(this.label_Vlat);
            this.Controls.Add(this.label_1d);
            this.Controls.Add(this.label_2d);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label_pLev);
            this.Controls.Add(this.label_pE);
            this.Controls.Add(this.label_pN);
            this.Controls.Add(this.label_wgelev);
            this.Controls.Add(this.label_wglon);
            this.Controls.Add(this.label_wglat);
            this.Controls.Add(this.label_proj);
            this.Controls.Add(this.but_close);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_title);
            this.Name = "PosPlot";
            this.Size = new Size(230, 216);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
