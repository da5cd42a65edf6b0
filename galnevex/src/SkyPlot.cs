/*
 * A Windows Forms panel draws a polar sky plot of satellites from six per-system lists and shows a
 * count for each system and a PDOP reading. Callers pass records to UpdateSats, which empties the
 * list for the given type, sorts each record into a list by its own type and invalidates the
 * constellation panel. The panel's Paint handler then calls DrawConstellation, which draws the
 * grid and elevation-mask ring and then each list through DrawSatSet, which also sets that
 * system's count label. The six public ArrayLists are the state shared between the update and
 * paint paths, and the OK button raises Skyplot_ButtonEvent to its subscribers.
 */
namespace galnevex
{
    using penmapcore.net;
    using GalsaNor;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class SkyPlot : SOL_ModalSelector
    {
        /// <summary>
        /// Raised with this control as sender and a new, empty EventArgs.
        /// </summary>
        public delegate void Skyplot_ButtonEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Backing delegate for Skyplot_ButtonEvent. It is null while nothing is subscribed, which
        /// Send_Skyplot_ButtonEvent checks before invoking.
        /// </summary>
        private Skyplot_ButtonEventHandler SkyPlotSkyplot_ButtonEventEvent;
        private IContainer components;
        /// <summary>
        /// Holds GPS records. Every list here must hold only satrec objects, because DrawSatSet
        /// casts each element to satrec while iterating. Any other object would throw inside
        /// DrawConstellation's catch and end that paint early.
        /// </summary>
        public ArrayList sats = new ArrayList();
        public ArrayList glonsats = new ArrayList();
        public ArrayList galsats = new ArrayList();
        public ArrayList sbassats = new ArrayList();
        public ArrayList beidoosats = new ArrayList();
        public ArrayList rtxsats = new ArrayList();
        /// <summary>
        /// Half the width of a satellite disc in pixels. The default 4 gives 8-pixel discs with
        /// 4-pixel used-in-fix markers.
        /// </summary>
        private int dothalfsize = 4;
        /// <summary>
        /// Elevation mask in degrees, used only to size the grey mask ring. It stays 10 unless the
        /// scaling constructor reads a value from the receiver.
        /// </summary>
        private double elevmaskdeg = 10.0;
        private AALabel label1;
        private AALabel label2;
        private AALabel label3;
        private AALabel label4;
        private AALabel label5;
        private AALabel label6;
        private AALabel label_beidoocount;
        private AALabel label_galcount;
        private AALabel label_gloncount;
        private AALabel label_gpscount;
        private AALabel label_pdop;
        private AALabel label_rtxcount;
        private AALabel label_sbascount;
        private AALabel label_title;
        private SOL_O_RoundRectButtonCol but_close;
        private Panel panel_constellation;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;

        public virtual event Skyplot_ButtonEventHandler Skyplot_ButtonEvent
        {
            // Add and remove lock the instance, so concurrent subscriptions cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.SkyPlotSkyplot_ButtonEventEvent = (Skyplot_ButtonEventHandler)MulticastDelegate.Combine(this.SkyPlotSkyplot_ButtonEventEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.SkyPlotSkyplot_ButtonEventEvent = (Skyplot_ButtonEventHandler)MulticastDelegate.Remove(this.SkyPlotSkyplot_ButtonEventEvent, value);
            }
        }

        /// <summary>
        /// Keeps the default 4-pixel dot half-size and the 10 degree mask, and subscribes no
        /// handler.
        /// </summary>
        public SkyPlot()
        {
            this.InitializeComponent();
        }

        public SkyPlot(Skyplot_ButtonEventHandler desthandler, int topRef, int bottomRef, float scaler)
        {
            this.InitializeComponent();
            // The handler passed in is subscribed directly, in the same way as adding it through
            // the event.
            this.SkyPlotSkyplot_ButtonEventEvent = (Skyplot_ButtonEventHandler)MulticastDelegate.Combine(this.SkyPlotSkyplot_ButtonEventEvent, desthandler);
            // Dot half-size follows the caller's scale, so a scaler of 1.5 gives 6-pixel half-size
            // dots and 3-pixel used markers.
            this.dothalfsize = (int)(scaler * 4f);
            topref = topRef;
            bottomref = bottomRef;
            try
            {
                // Any failure reading the receiver's mask is swallowed, and the 10 degree default
                // set in the field stays in effect.
                this.elevmaskdeg = @global.intface.gpsunit.elevmask;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clicking only raises the event. The control does nothing else here, so any response to
        /// OK is up to the subscribers.
        /// </summary>
        private void but_close_Click(object sender, EventArgs e)
        {
            this.Send_Skyplot_ButtonEvent();
        }

        /// <summary>
        /// Redraws the whole plot on each paint. At the designed panel size of 204 by 149, the
        /// centre is (102, 74), the radius is min(147, 202) / 2 = 73 and the inner ring radius is
        /// 36. The band size is min(102 / 6, 75 / 6) = 12, so the horizon falls 72 pixels out and a
        /// 10 degree mask ring is drawn at (int)(5.33 * 12) - 2 = 61.
        /// </summary>
        protected void DrawConstellation(Graphics gggg)
        {
            Brush brush1;
            Rectangle panelRect;
            int centreX;
            int centreY;
            int radius;
            int innerRadius;
            int bandSizeX;
            int bandSize;
            int dotQuarter;
            // Any drawing failure is swallowed, so a paint can end partway with only some sets
            // drawn.
            try
            {
                if (gggg != null)
                {
                    // White fill used by DrawSatSet for the used-in-fix marker of every set.
                    brush1 = new SolidBrush(Color.White);
                    panelRect = this.panel_constellation.ClientRectangle;
                    // Clearing first removes the previous frame, since every element is redrawn
                    // from scratch.
                    gggg.Clear(this.panel_constellation.BackColor);
                    primitives.PaintNorthArrow(gggg, panelRect.Left + 10, panelRect.Top, 12, 32, 6, 0x10, Color.Black, Color.Red);
                    string northText = international.GetString("north");
                    this.DrawGPSText(gggg, northText, panelRect.Left + 0x10, panelRect.Top + 4, 0x12, Color.White);
                    centreX = (panelRect.Left + panelRect.Right) / 2;
                    centreY = (panelRect.Top + panelRect.Bottom) / 2;
                    // The outer ring uses the smaller panel dimension less 2 pixels, so the circle
                    // fits inside the panel both ways.
                    radius = panelRect.Height - 2;
                    if (panelRect.Width < panelRect.Height)
                    {
                        radius = panelRect.Width - 2;
                    }
                    radius = radius / 2;
                    // The inner grid ring sits at half the outer radius.
                    innerRadius = radius / 2;
                    Pen pen1 = new Pen(Color.LightGray, 1f);
                    gggg.DrawLine(pen1, centreX, centreY - radius, centreX, centreY + radius);
                    gggg.DrawLine(pen1, centreX - radius, centreY, centreX + radius, centreY);
                    primitives.SafeDrawEllipse(gggg, pen1, centreX - radius, centreY - radius, radius + radius, radius + radius);
                    // Passing radius as width and height gives a circle of radius innerRadius. At
                    // the designed size this is 36 pixels, where a satellite at 45 degrees
                    // elevation lands (3 * 12).
                    primitives.SafeDrawEllipse(gggg, pen1, centreX - innerRadius, centreY - innerRadius, radius, radius);
                    pen1.Dispose();
                    // dd is one sixth of the smaller half-extent, giving six 15 degree bands
                    // between zenith and horizon. Satellite positions and the mask ring both scale
                    // from it.
                    bandSizeX = (panelRect.Right - centreX) / 6;
                    int bandSizeY = (panelRect.Bottom - centreY) / 6;
                    bandSize = (bandSizeX < bandSizeY) ? bandSizeX : bandSizeY;
                    double maskFraction = this.elevmaskdeg / 90.0;
                    // Number of 15 degree bands from the zenith to the mask. A 10 degree mask
                    // gives 6 - 6 * 10 / 90 = 5.33 bands.
                    double maskBands = 6.0 - (6.0 * maskFraction);
                    Pen pen2 = new Pen(Color.DarkGray, 3f);
                    double maskRadius = maskBands * bandSize;
                    // Pulled in 2 pixels so the 3-pixel mask pen stays inside the panel when the
                    // mask is 0.
                    int maskRingRadius = ((int)maskRadius) - 2;
                    primitives.SafeDrawEllipse(gggg, pen2, centreX - maskRingRadius, centreY - maskRingRadius, maskRingRadius + maskRingRadius, maskRingRadius + maskRingRadius);
                    pen2.Dispose();
                    // satRect and dotRect get their sizes once here. DrawSatSet moves only their X
                    // and Y for each satellite, through the ref parameters.
                    Rectangle satRect = new Rectangle();
                    satRect.Width = this.dothalfsize + this.dothalfsize;
                    satRect.Height = this.dothalfsize + this.dothalfsize;
                    Rectangle dotRect = new Rectangle();
                    dotRect.Width = this.dothalfsize;
                    dotRect.Height = this.dothalfsize;
                    // The used-in-fix marker is half the size of the satellite disc and is centred
                    // by offsetting it by a quarter of the disc.
                    dotQuarter = this.dothalfsize / 2;
                    // Each set has its own fill brush, disposed right after that set is drawn.
                    Brush brush2 = new SolidBrush(Color.FromArgb(100, 0x95, 0xed));
                    // Systems are drawn in this order, so later sets paint over earlier ones where
                    // satellites overlap and RTX ends up on top.
                    this.DrawSatSet(gggg, ref this.label_gpscount, ref this.sats, ref brush2, ref satRect, ref brush1, ref dotRect, dotQuarter, centreX, centreY, bandSize);
                    brush2.Dispose();
                    Brush brush3 = new SolidBrush(Color.FromArgb(240, 0x80, 0x80));
                    this.DrawSatSet(gggg, ref this.label_gloncount, ref this.glonsats, ref brush3, ref satRect, ref brush1, ref dotRect, dotQuarter, centreX, centreY, bandSize);
                    brush3.Dispose();
                    Brush brush4 = new SolidBrush(Color.FromArgb(0x90, 0xee, 0x90));
                    this.DrawSatSet(gggg, ref this.label_galcount, ref this.galsats, ref brush4, ref satRect, ref brush1, ref dotRect, dotQuarter, centreX, centreY, bandSize);
                    brush4.Dispose();
                    Brush brush5 = new SolidBrush(Color.FromArgb(0xff, 0, 0xff));
                    this.DrawSatSet(gggg, ref this.label_sbascount, ref this.sbassats, ref brush5, ref satRect, ref brush1, ref dotRect, dotQuarter, centreX, centreY, bandSize);
                    brush5.Dispose();
                    Brush brush6 = new SolidBrush(Color.FromArgb(0xff, 0xff, 0));
                    this.DrawSatSet(gggg, ref this.label_beidoocount, ref this.beidoosats, ref brush6, ref satRect, ref brush1, ref dotRect, dotQuarter, centreX, centreY, bandSize);
                    brush6.Dispose();
                    Brush brush7 = new SolidBrush(Color.FromArgb(0xff, 0xa5, 0));
                    this.DrawSatSet(gggg, ref this.label_rtxcount, ref this.rtxsats, ref brush7, ref satRect, ref brush1, ref dotRect, dotQuarter, centreX, centreY, bandSize);
                    brush7.Dispose();
                    // The white brush is shared by every set for the used-in-fix dots, so it is
                    // released only after the last set.
                    brush1.Dispose();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing when no Graphics is given. It passes the same colour for both colour
        /// arguments and uses Arial.
        /// </summary>
        protected void DrawGPSText(Graphics gggg, string t, int x, int y, int fontsize, Color colr)
        {
            if (gggg != null)
            {
                primitives.DrawText(gggg, t, x, y, fontsize, colr, colr, "Arial");
            }
        }

        /// <summary>
        /// Plots one system's records as filled discs, with a smaller white dot on those marked
        /// used, at positions computed from azimuth and elevation. dd is the number of pixels per
        /// 15 degrees. The rectangles come in by ref and are overwritten for each satellite, so
        /// after the call they hold the last satellite's position. Elevation is not clamped, so a
        /// negative elevation lands beyond 6 * dd and can fall outside the panel.
        /// </summary>
        protected void DrawSatSet(Graphics gggg, ref AALabel lab, ref ArrayList Sats, ref Brush satbrush, ref Rectangle satrect, ref Brush dotbrush, ref Rectangle dotrect, int dotquarter, int xc, int yc, int dd)
        {
            // The count label is updated before the empty check, so a system with no satellites
            // still shows 0.
            lab.Text = Sats.Count.ToString();
            if (Sats.Count < 1)
            {
                return;
            }
            double azimuth = 0.0;
            double radialDistance = 0.0;
            double sinAzimuth = 0.0;
            double cosAzimuth = 0.0;
            double plotX = 0.0;
            double plotY = 0.0;
            foreach (satrec recArg in Sats)
            {
                azimuth = recArg.azimuth;
                radialDistance = recArg.elevation;
                // Elevation becomes zenith distance, so 90 degrees lands on the centre and 0
                // degrees on the outer edge.
                radialDistance = 90.0 - radialDistance;
                // Each dd pixels stands for 15 degrees, which puts the horizon at 6 * dd. For
                // example, dd = 12 and elevation 30 give (12 * 60) / 15 = 48 pixels from the
                // centre.
                radialDistance = (dd * radialDistance) / 15.0;
                // Azimuth is measured clockwise from north. Sine drives x and cosine drives y, so
                // 0 degrees points straight up.
                sinAzimuth = Math.Sin(primitives.DegreesToRadians(azimuth));
                cosAzimuth = Math.Cos(primitives.DegreesToRadians(azimuth));
                // For example, azimuth 90 with a radial distance of 48 gives sin 1 and cos 0, so
                // the disc is drawn 48 pixels right of the centre at centre height, which is east.
                plotX = xc + (radialDistance * sinAzimuth);
                // Screen y grows downward, so the northward component is subtracted.
                plotY = yc - (radialDistance * cosAzimuth);
                // The satellite disc is centred on the truncated plot point, and the used-in-fix
                // dot below shares that same centre.
                satrect.X = ((int)plotX) - this.dothalfsize;
                satrect.Y = ((int)plotY) - this.dothalfsize;
                dotrect.X = ((int)plotX) - dotquarter;
                dotrect.Y = ((int)plotY) - dotquarter;
                primitives.SafeFillEllipse(gggg, satbrush, satrect);
                if (recArg.used)
                {
                    primitives.SafeFillEllipse(gggg, dotbrush, dotrect);
                }
            }
        }

        /// <summary>
        /// components is disposed only on an explicit dispose, and only if it was ever created. The
        /// base class then releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout at 96 DPI with AutoScaleMode.Dpi, so sizes and positions scale with
        /// the display. The legend has two columns of three rows spaced 13 pixels apart (175, 188,
        /// 201). Each row has a resource image, a system name and a count label. Controls added
        /// first sit on top in z-order, so the constellation panel, added last, lies behind the
        /// labels.
        /// </summary>
        private void InitializeComponent()
        {
            int legendRowHeight = 12;
            float legendFontSize = 6f;
            ComponentResourceManager manager = new ComponentResourceManager(typeof(SkyPlot));
            this.panel_constellation = new Panel();
            this.label_title = new AALabel();
            this.but_close = new SOL_O_RoundRectButtonCol();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.pictureBox5 = new PictureBox();
            this.pictureBox6 = new PictureBox();
            this.label1 = new AALabel();
            this.label2 = new AALabel();
            this.label3 = new AALabel();
            this.label4 = new AALabel();
            this.label5 = new AALabel();
            this.label6 = new AALabel();
            this.label_pdop = new AALabel();
            this.label_gpscount = new AALabel();
            this.label_gloncount = new AALabel();
            this.label_galcount = new AALabel();
            this.label_sbascount = new AALabel();
            this.label_beidoocount = new AALabel();
            this.label_rtxcount = new AALabel();
            base.SuspendLayout();
            this.panel_constellation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel_constellation.BackColor = Color.FromArgb(0x3d, 0x3d, 0x3d);
            this.panel_constellation.Location = new Point(13, 0x17);
            this.panel_constellation.Name = "panel_constellation";
            this.panel_constellation.Size = new Size(0xcc, 0x95);
            this.panel_constellation.Paint += new PaintEventHandler(this.panel_constellation_Paint);
            this.label_title.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.label_title.ForeColor = Color.White;
            this.label_title.Location = new Point(3, 3);
            this.label_title.Name = "label_title";
            this.label_title.Size = new Size(0x6d, 20);
            this.label_title.Text = "GNSS Skyplot";
            this.label_title.TextAlign = ContentAlignment.TopCenter;
            this.but_close.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.but_close.BackColor = Color.FromArgb(0x3d, 0x3d, 0x3d);
            this.but_close.BorderColour = Color.White;
            this.but_close.ForeColor = Color.White;
            this.but_close.Location = new Point(0x5b, 0xaf);
            this.but_close.Name = "but_close";
            this.but_close.Size = new Size(0x30, 0x24);
            this.but_close.TabIndex = 20;
            this.but_close.Text = "OK";
            this.but_close.Click += new EventHandler(this.but_close_Click);
            this.pictureBox1.Image = (Image)manager.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(3, 0xaf);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(legendRowHeight, legendRowHeight);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.Image = (Image)manager.GetObject("pictureBox2.Image");
            this.pictureBox2.Location = new Point(3, 0xbc);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(legendRowHeight, legendRowHeight);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox3.Image = (Image)manager.GetObject("pictureBox3.Image");
            this.pictureBox3.Location = new Point(3, 0xc9);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(legendRowHeight, legendRowHeight);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox4.Image = (Image)manager.GetObject("pictureBox4.Image");
            this.pictureBox4.Location = new Point(0x90, 0xaf);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(legendRowHeight, legendRowHeight);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox5.Image = (Image)manager.GetObject("pictureBox5.Image");
            this.pictureBox5.Location = new Point(0x90, 0xbc);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new Size(legendRowHeight, legendRowHeight);
            this.pictureBox5.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox6.Image = (Image)manager.GetObject("pictureBox6.Image");
            this.pictureBox6.Location = new Point(0x90, 0xc9);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new Size(legendRowHeight, legendRowHeight);
            this.pictureBox6.SizeMode = PictureBoxSizeMode.StretchImage;
            this.label1.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(0x12, 0xaf);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x34, legendRowHeight);
            this.label1.Text = "GPS";
            this.label2.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(0x12, 0xbc);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x34, legendRowHeight);
            this.label2.Text = "GLONASS";
            this.label3.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(0x12, 0xc9);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x34, legendRowHeight);
            this.label3.Text = "GALILEO";
            this.label4.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(0x9f, 0xaf);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x34, legendRowHeight);
            this.label4.Text = "SBAS";
            this.label5.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(0x9f, 0xbc);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x34, legendRowHeight);
            this.label5.Text = "BEIDOU";
            this.label6.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label6.ForeColor = Color.White;
            this.label6.Location = new Point(0x9f, 0xc9);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x34, legendRowHeight);
            this.label6.Text = "RTX";
            this.label_pdop.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label_pdop.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.label_pdop.ForeColor = Color.White;
            this.label_pdop.Location = new Point(0x99, 4);
            this.label_pdop.Name = "label_pdop";
            this.label_pdop.Size = new Size(0x4a, 0x12);
            this.label_pdop.Text = "PDOP ";
            this.label_gpscount.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label_gpscount.ForeColor = Color.White;
            this.label_gpscount.Location = new Point(70, 0xaf);
            this.label_gpscount.Name = "label_gpscount";
            this.label_gpscount.Size = new Size(0x11, legendRowHeight);
            this.label_gpscount.Text = "0";
            this.label_gloncount.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label_gloncount.ForeColor = Color.White;
            this.label_gloncount.Location = new Point(70, 0xbc);
            this.label_gloncount.Name = "label_gloncount";
            this.label_gloncount.Size = new Size(0x11, legendRowHeight);
            this.label_gloncount.Text = "0";
            this.label_galcount.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label_galcount.ForeColor = Color.White;
            this.label_galcount.Location = new Point(70, 0xc9);
            this.label_galcount.Name = "label_galcount";
            this.label_galcount.Size = new Size(0x11, legendRowHeight);
            this.label_galcount.Text = "19";
            this.label_sbascount.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label_sbascount.ForeColor = Color.White;
            this.label_sbascount.Location = new Point(0xd3, 0xaf);
            this.label_sbascount.Name = "label_sbascount";
            this.label_sbascount.Size = new Size(0x11, legendRowHeight);
            this.label_sbascount.Text = "0";
            this.label_beidoocount.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label_beidoocount.ForeColor = Color.White;
            this.label_beidoocount.Location = new Point(0xd3, 0xbc);
            this.label_beidoocount.Name = "label_beidoocount";
            this.label_beidoocount.Size = new Size(0x11, legendRowHeight);
            this.label_beidoocount.Text = "0";
            this.label_rtxcount.Font = new Font("Tahoma", legendFontSize, FontStyle.Regular);
            this.label_rtxcount.ForeColor = Color.White;
            this.label_rtxcount.Location = new Point(0xd3, 0xc9);
            this.label_rtxcount.Name = "label_rtxcount";
            this.label_rtxcount.Size = new Size(0x11, legendRowHeight);
            this.label_rtxcount.Text = "0";
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(0x3d, 0x3d, 0x3d);
            base.Controls.Add(this.label_rtxcount);
            base.Controls.Add(this.label_beidoocount);
            base.Controls.Add(this.label_sbascount);
            base.Controls.Add(this.label_galcount);
            base.Controls.Add(this.label_gloncount);
            base.Controls.Add(this.label_gpscount);
            base.Controls.Add(this.label_pdop);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.pictureBox6);
            base.Controls.Add(this.pictureBox5);
            base.Controls.Add(this.pictureBox4);
            base.Controls.Add(this.pictureBox3);
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.but_close);
            base.Controls.Add(this.label_title);
            base.Controls.Add(this.panel_constellation);
            base.Name = "Skyplot";
            base.Size = new Size(0xe6, 0xd8);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Hands presentation straight to PresentGeneral with the same panel and creator.
        /// </summary>
        public override void Present(SOL_MainPanel MainPanel, Control Creator)
        {
            this.PresentGeneral(MainPanel, Creator);
        }

        private void panel_constellation_Paint(object sender, PaintEventArgs e)
        {
            // Painting is skipped once the control is disposed or the application is shutting
            // down.
            if (!this.IsDisposed && !SOL_global.InShutdown)
            {
                this.DrawConstellation(e.Graphics);
            }
        }

        /// <summary>
        /// Handlers run on the calling thread in subscription order, each receiving this control as
        /// sender.
        /// </summary>
        public virtual void Send_Skyplot_ButtonEvent()
        {
            EventArgs e = new EventArgs();
            // Raising the event with no subscribers does nothing.
            if (this.SkyPlotSkyplot_ButtonEventEvent != null)
            {
                this.SkyPlotSkyplot_ButtonEventEvent(this, e);
            }
        }

        /// <summary>
        /// Any failure leaves the label's previous text in place. international.GetString supplies
        /// the localised prefix ahead of the formatted value.
        /// </summary>
        public void UpdatePDOP(double pdopval)
        {
            try
            {
                // Invariant culture with one decimal, so 2.345 shows as "2.3" whatever the
                // regional settings are.
                this.label_pdop.Text = international.GetString("gpspdop") + " " + pdopval.ToString("F1", NumberFormatInfo.InvariantInfo);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces satellite data for one system, or for all systems with allsats, and requests a
        /// repaint. If stype matches no case, nothing is cleared and the new records are appended
        /// to what is already there, so repeated calls build up duplicates. A null satlist throws
        /// after the clearing step and is swallowed, which leaves the cleared lists empty.
        /// </summary>
        public void UpdateSats(List<satrec> satlist, sattype stype)
        {
            try
            {
                // Only the list of the given type is emptied. RTK and PDP both empty the RTX list.
                switch (stype)
                {
                    case sattype.GPSsattype:
                        this.sats.Clear();
                        break;

                    case sattype.GLONASSsattype:
                        this.glonsats.Clear();
                        break;

                    case sattype.GALILEOsattype:
                        this.galsats.Clear();
                        break;

                    case sattype.SBASsattype:
                        this.sbassats.Clear();
                        break;

                    case sattype.BEIDOUsattype:
                        this.beidoosats.Clear();
                        break;

                    case sattype.RTKsattype:
                    case sattype.PDPsattype:
                        this.rtxsats.Clear();
                        break;

                    case sattype.allsats:
                        this.sats.Clear();
                        this.glonsats.Clear();
                        this.galsats.Clear();
                        this.sbassats.Clear();
                        this.beidoosats.Clear();
                        this.rtxsats.Clear();
                        break;
                }
                // The repaint is requested before adding, so an empty satlist still redraws the
                // plot with the cleared system at a count of 0.
                this.panel_constellation.Invalidate();
                // Null records are skipped. Records of any type are added whatever stype was
                // passed, so a call for one system can also append to other lists.
                foreach (satrec rec1 in satlist)
                {
                    if (rec1 != null)
                    {
                        // A record whose type matches none of these cases, allsats included, is
                        // dropped without being added anywhere.
                        switch (rec1.type)
                        {
                            case sattype.GPSsattype:
                                this.sats.Add(rec1);
                                // A repaint is also requested when a record is added.
                                this.panel_constellation.Invalidate();
                                break;

                            case sattype.GLONASSsattype:
                                this.glonsats.Add(rec1);
                                this.panel_constellation.Invalidate();
                                break;

                            case sattype.GALILEOsattype:
                                this.galsats.Add(rec1);
                                this.panel_constellation.Invalidate();
                                break;

                            case sattype.SBASsattype:
                                this.sbassats.Add(rec1);
                                this.panel_constellation.Invalidate();
                                break;

                            case sattype.BEIDOUsattype:
                                this.beidoosats.Add(rec1);
                                this.panel_constellation.Invalidate();
                                break;

                            case sattype.RTKsattype:
                            // RTK and PDP records share the RTX list, label and colour.
                            case sattype.PDPsattype:
                                this.rtxsats.Add(rec1);
                                this.panel_constellation.Invalidate();
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
