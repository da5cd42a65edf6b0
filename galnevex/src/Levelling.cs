/*
 * Shows a bubble level built from an instrument's tilt readings and lets the user switch a
 * compensator flag. The device constructor subscribes to the bubble events of
 * global.intface.TSunit. Each event stores sighting and trunnion, updates the labels and status,
 * and invalidates the panel. Paint then redraws the target rings and places the bubble using scale
 * and bubblesize, which are worked out once from the panel size. The OK button unsubscribes,
 * clears global.BubbleActive and closes with DialogResult.OK. CompensatorEnabled exposes the
 * toggle for the caller to read; this form does not send it anywhere itself.
 */
namespace galnevex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using penmapcore.net;

    using GalsaNor;

    public class Levelling : AAForm
    {
        /// <summary>
        /// Only its TSunit is read, to decide whether to subscribe and to unsubscribe.
        /// </summary>
        private intaface intface;

        /// <summary>
        /// Reflects the last toggle, so the caller can read it after the form closes.
        /// </summary>
        public bool CompensatorEnabled { get { return compensatorEnabled; } }

        private buttonIconStore BIS;

        /// <summary>
        /// Supplies MaxInclination and the OutOfRange and OutOfValid tests used when drawing.
        /// </summary>
        private CompensatorReading Settings;
        /// <summary>
        /// Pixels per unit of inclination. The device constructor sets it so that a tilt of
        /// MaxInclination puts the bubble's edge on the outer ring.
        /// </summary>
        private double scale = 1.0;
        /// <summary>
        /// Bubble diameter in pixels, a quarter of the panel's smaller side.
        /// </summary>
        private int bubblesize = 10;

        /// <summary>
        /// Latest readings, in radians, since they are converted with RadiansToDegrees for display.
        /// </summary>
        private double sighting;
        private double trunnion;
        /// <summary>
        /// Set by the device's status and reset on each event; drawing treats it the same as
        /// Settings.OutOfRange.
        /// </summary>
        private bool outOfRange = false;
        private bool compensatorEnabled = false;

        /// <summary>
        /// These defaults are replaced by translated text in the device constructor.
        /// </summary>
        private string sCompActive = "Compens. Active";
        private string sCompDisabled = "Compens. Disabled";

        private IContainer components;
        private Panel panel_levelling;
        private AALabel label_title;
        private SOL_O_RoundRectButtonCol button_ok;
        private AALabel label_trunnion;
        private AALabel label_trunnion_val;
        private AALabel label_sighting;
        private AALabel label_sighting_val;
        private SOL_O_RoundRectButtonCol button_compensation;
        private AALabel label_state;

        /// <summary>
        /// Without a device there is no subscription, default readings, and scale stays 1.0.
        /// </summary>
        public Levelling()
        {
            Settings = new CompensatorReading();
            // Add the initializers in InitializeComponents
            this.InitializeComponent();

            // Stays true while the form is open; button_OK_Click clears it.
            global.BubbleActive = true;

            BIS = penmapcore.net.global.ButtonIconStore;
        }

        // Constructor to handle device initialization
        public Levelling(intaface iface, bool compEnabled, CompensatorReading data)
        {
            intface = iface;
            Settings = data;
            compensatorEnabled = compEnabled;
            // Add the initializers in InitializeComponents
            this.InitializeComponent();

            global.BubbleActive = true;

            BIS = penmapcore.net.global.ButtonIconStore;

            button_compensation.ContentAlign = HorizontalAlignment.Left;
            button_compensation.image = BIS.GetImageFromNameIfAvailable("#KP_OK");

            sCompActive = AATools.GetTrText("$_gp_comp_active");
            sCompDisabled = AATools.GetTrText("$_gp_comp_disabled");

            // Translation runs first, so the explicit OK text set next wins over it.
            AATools.TranslateControls(this);
            button_ok.Text = AATools.GetTrText("_gl_OK");

            Rectangle cr = panel_levelling.ClientRectangle;
            // The smaller panel side minus 2 is used, so the rings fit inside the panel either way
            // up.
            int m = cr.Height - 2;
            if (cr.Width < cr.Height)
            {
                m = cr.Width - 2;
            }

            bubblesize = m / 4;

            // (m - bubblesize) / 2 is integer division. With the designer's 214 by 117 panel, m is
            // 115, bubblesize is 28, and (115 - 28) / 2 gives 43, which is then divided by
            // MaxInclination.
            scale = (m - bubblesize) / 2 / Settings.MaxInclination;
            // Makes the button caption match the flag passed in.
            UpdateCompensation();

            // The null check is on the passed interface, but the subscription is made on
            // global.intface.TSunit.
            if (intface.TSunit != null)
            {
                global.intface.TSunit.TSBubbleEvent += new TS_DeviceParent.TSBubbleEventHandler(TSunit_TSBubbleEvent);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            if (intface.TSunit != null)
            {
                // A new delegate instance removes the old one, because delegate equality compares
                // the target and the method.
                global.intface.TSunit.TSBubbleEvent -= new TS_DeviceParent.TSBubbleEventHandler(TSunit_TSBubbleEvent);
            }

            global.BubbleActive = false;
            DialogResult = DialogResult.OK;
        }

        private void button_Compensation_Click(object sender, EventArgs e)
        {
            // Only the local flag and the button caption change.
            compensatorEnabled = !compensatorEnabled;
            UpdateCompensation();
        }

        public void TSunit_TSBubbleEvent(object sender, TSBubbleEventArgs fe)
        {
            angleunittype au = global.angleunit;
            switch (au)
            {
                case angleunittype.dms:
                case angleunittype.dd:
                case angleunittype.MGON:
                    break;
                default:
                    // Only dms, dd and MGON are shown as they are; every other angle unit falls
                    // back to dms.
                    au = angleunittype.dms;
                    break;
            }

            sighting = fe.InclinationLength;
            trunnion = fe.InclinationCross;
            // Cleared on each event so it reflects only the latest status.
            outOfRange = false;

            string st = "";

            // The same st string is reused by reference for both angles.
            primitives.DisplayAngle(primitives.RadiansToDegrees(sighting), ref st, au);
            label_sighting_val.Text = st + " " + primitives.getunitsShort(au);

            primitives.DisplayAngle(primitives.RadiansToDegrees(trunnion), ref st, au);
            label_trunnion_val.Text = st + " " + primitives.getunitsShort(au);

            if (fe.Status == (int)BubbleStatusValue.OK)
            {
                label_state.Text = "OK";
            }
            else if (fe.Status == (int)BubbleStatusValue.OutOfRange)
            {
                label_state.Text = "OutOfRange";
                outOfRange = true;
            }
            else
            {
                // Any other status leaves the state label empty.
                label_state.Text = "";
            }

            System.Diagnostics.Trace.WriteLine("TSunit_TSBubbleEvent received: " + label_sighting_val.Text + " " + label_trunnion_val.Text);
            // Triggers panel_levelling_Paint, which redraws with the new values.
            panel_levelling.Invalidate();
        }

        private void panel_levelling_Paint(object sender, PaintEventArgs e)
        {
            // Skips drawing once the form is disposed or the application is shutting down.
            if (this.IsDisposed || SOL_global.InShutdown)
            {
                return;
            }
            DrawLevelling(e.Graphics);
        }

        /// <summary>
        /// Positive trunnion moves the bubble right and positive sighting moves it up, since screen
        /// y grows downward.
        /// </summary>
        protected void DrawBubble(Graphics gggg, ref Rectangle bubbleRect, Int32 xc, Int32 yc, Int32 ll)
        {
            Brush b = null;
            double x = xc + trunnion * scale;
            double y = yc - sighting * scale;

            bubbleRect.X = (int)x - bubblesize / 2;
            bubbleRect.Y = (int)y - bubblesize / 2;

            // Out of range, the point is scaled back along its direction until its larger
            // component equals MaxInclination, and drawn as a half-size red dot. For example, with
            // MaxInclination 0.001, trunnion 0.003 and sighting 0.0015, k is 1/3 and the dot sits
            // at (0.001, 0.0005) × scale.
            if (outOfRange || Settings.OutOfRange(trunnion, sighting))
            {
                // Returns before any brush is made; this also avoids dividing by zero when
                // computing k.
                if ((trunnion == 0) && (sighting == 0))
                {
                    return;
                }

                double k = 1;
              
                if (Math.Abs(trunnion) > Math.Abs(sighting))
                {
                    k = Settings.MaxInclination / Math.Abs(trunnion);
                }
                else
                {
                    k = Settings.MaxInclination / Math.Abs(sighting);
                }

                double xn = 0;
                double yn = 0;

                xn = xc + trunnion * k * scale;
                yn = yc - sighting * k * scale;

                // The offset is bubblesize / 4 because the dot is half the normal size, which
                // keeps it centred on (xn, yn).
                bubbleRect.X = (int)xn - bubblesize / 4;
                bubbleRect.Y = (int)yn - bubblesize / 4;

                bubbleRect.Width = bubblesize / 2;
                bubbleRect.Height = bubblesize / 2;

                //inner ellipse
                b = new SolidBrush(Color.FromArgb(255, 0, 0));
                primitives.SafeFillEllipse(gggg, b, bubbleRect);

            }
            else
            {
                //check if out of valid
                if (Settings.OutOfValid(trunnion, sighting))
                {
                    b = new SolidBrush(Color.FromArgb(255, 0, 0));
                    primitives.SafeFillEllipse(gggg, b, bubbleRect);
                }
                else
                {
                    b = new SolidBrush(Color.FromArgb(0, 204, 0));
                    primitives.SafeFillEllipse(gggg, b, bubbleRect);
                }
            }

            // Every path that reaches this line has assigned b.
            b.Dispose();
        }

        /// <summary>
        /// Clears the panel, draws the bubble, then draws the cross and three rings over it. Any
        /// exception is swallowed, so painting never throws.
        /// </summary>
        protected void DrawLevelling(Graphics gggg)
        {
            try
            {
                if (gggg != null)
                {
                    Rectangle r = this.panel_levelling.ClientRectangle;
                    gggg.Clear(panel_levelling.BackColor);

                    int ix = (r.Left + r.Right) / 2;
                    int iy = (r.Top + r.Bottom) / 2;
                    int iLen = r.Height - 2;
                    int iDiameter = 0;
                    int halfDiameter = 0;

                    if (r.Width < r.Height)
                    {
                        iLen = r.Width - 2;
                    }

                    // iLen is the outer ring's radius. With m = 115 it is 57, which gives ring
                    // diameters of 37, 75 and 114.
                    iLen = iLen / 2;

                    double len = 0.0;

                    Pen pClear = new Pen(System.Drawing.Color.LightGray, 3.0f);
                    Pen pClear2 = new Pen(System.Drawing.Color.LightGray, 1.0f);
                    Pen pBorder = new Pen(System.Drawing.Color.DarkGray, 3.0f);

                    //bubble
                    Rectangle rc = new Rectangle();
                    rc.Width = bubblesize;
                    rc.Height = bubblesize;
                    DrawBubble(gggg, ref rc, ix, iy, iLen);

                    //cross
                    int cross_max = bubblesize / 2 - 2;
                    gggg.DrawLine(pClear2, ix, iy + 4, ix, iy + cross_max);
                    gggg.DrawLine(pClear2, ix, iy - 4, ix, iy - cross_max);
                    gggg.DrawLine(pClear2, ix + 4, iy, ix + cross_max, iy);
                    gggg.DrawLine(pClear2, ix - 4, iy, ix - cross_max, iy);

                    len = (double)2 * iLen * 0.333;
                    iDiameter = (int)len;
                    halfDiameter = (int)(len / 2.0);
                    primitives.SafeDrawEllipse(gggg, pClear, (ix - halfDiameter), (iy - halfDiameter), iDiameter, iDiameter);

                    len = (double)2 * iLen * 0.666;
                    iDiameter = (int)len;
                    halfDiameter = (int)(len / 2.0);
                    primitives.SafeDrawEllipse(gggg, pClear2, (ix - halfDiameter), (iy - halfDiameter), iDiameter, iDiameter);

                    len = (double)2 * iLen * 1;
                    iDiameter = (int)len;
                    halfDiameter = (int)(len / 2.0);
                    primitives.SafeDrawEllipse(gggg, pBorder, (ix - halfDiameter), (iy - halfDiameter), iDiameter, iDiameter);


                    pClear.Dispose();
                    pClear2.Dispose();
                    pBorder.Dispose();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the button caption in step with compensatorEnabled.
        /// </summary>
        private void UpdateCompensation()
        {
            if (compensatorEnabled)
            {
                button_compensation.Text = sCompActive;
            }
            else
            {
                button_compensation.Text = sCompDisabled;
            }
        }

        // ================================================================================
        //
        //      Designer code
        //
        //      Unlikely to want to go in here
        //
        // ================================================================================

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        // ================================================================================

        protected override void Dispose(bool disposing)
        {
            // The container owns the labels created with this.components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>

        // ================================================================================

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        // ================================================================================

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_levelling = new System.Windows.Forms.Panel();
            this.label_title = new GalsaNor.AALabel(this.components);
            this.button_ok = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.button_compensation = new GalsaNor.SOL_O_RoundRectButtonCol();
            this.label_trunnion = new GalsaNor.AALabel(this.components);
            this.label_trunnion_val = new GalsaNor.AALabel(this.components);
            this.label_sighting = new GalsaNor.AALabel(this.components);
            this.label_sighting_val = new GalsaNor.AALabel(this.components);
            this.label_state = new GalsaNor.AALabel(this.components);
            this.SuspendLayout();
            // 
            // panel_levelling
            // 
            this.panel_levelling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_levelling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.panel_levelling.Location = new System.Drawing.Point(13, 23);
            this.panel_levelling.Name = "panel_levelling";
            this.panel_levelling.Size = new System.Drawing.Size(214, 117);
            this.panel_levelling.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_levelling_Paint);
            // 
            // label_title
            // 
            this.label_title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label_title.ForeColor = System.Drawing.Color.White;
            this.label_title.Location = new System.Drawing.Point(3, 3);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(110, 20);
            this.label_title.Text = "Levelling";
            // 
            // button_ok
            // 
            this.button_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.button_ok.BorderColour = System.Drawing.Color.White;
            this.button_ok.ForeColor = System.Drawing.Color.White;
            this.button_ok.Location = new System.Drawing.Point(167, 178);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(60, 36);
            this.button_ok.TabIndex = 20;
            this.button_ok.Text = "OK";
            this.button_ok.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_compensation
            // 
            this.button_compensation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_compensation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.button_compensation.BorderColour = System.Drawing.Color.White;
            this.button_compensation.ForeColor = System.Drawing.Color.White;
            this.button_compensation.Location = new System.Drawing.Point(13, 178);
            this.button_compensation.Name = "button_compensation";
            this.button_compensation.Size = new System.Drawing.Size(148, 36);
            this.button_compensation.TabIndex = 21;
            this.button_compensation.Text = "Compens. Disabled";
            this.button_compensation.Click += new System.EventHandler(this.button_Compensation_Click);
            // 
            // label_trunnion
            // 
            this.label_trunnion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label_trunnion.ForeColor = System.Drawing.Color.White;
            this.label_trunnion.Location = new System.Drawing.Point(13, 142);
            this.label_trunnion.Name = "label_trunnion";
            this.label_trunnion.Size = new System.Drawing.Size(94, 15);
            this.label_trunnion.Text = "Trunnion:";
            // 
            // label_trunnion_val
            // 
            this.label_trunnion_val.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label_trunnion_val.ForeColor = System.Drawing.Color.White;
            this.label_trunnion_val.Location = new System.Drawing.Point(117, 142);
            this.label_trunnion_val.Name = "label_trunnion_val";
            this.label_trunnion_val.Size = new System.Drawing.Size(110, 15);
            this.label_trunnion_val.Text = " ";
            // 
            // label_sighting
            // 
            this.label_sighting.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label_sighting.ForeColor = System.Drawing.Color.White;
            this.label_sighting.Location = new System.Drawing.Point(13, 160);
            this.label_sighting.Name = "label_sighting";
            this.label_sighting.Size = new System.Drawing.Size(94, 15);
            this.label_sighting.Text = "Sighting:";
            // 
            // label_sighting_val
            // 
            this.label_sighting_val.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label_sighting_val.ForeColor = System.Drawing.Color.White;
            this.label_sighting_val.Location = new System.Drawing.Point(117, 160);
            this.label_sighting_val.Name = "label_sighting_val";
            this.label_sighting_val.Size = new System.Drawing.Size(110, 15);
            this.label_sighting_val.Text = "0";
            // 
            // label_state
            // 
            this.label_state.ForeColor = System.Drawing.Color.White;
            this.label_state.Location = new System.Drawing.Point(117, 3);
            this.label_state.Name = "label_state";
            this.label_state.Size = new System.Drawing.Size(110, 20);
            // 
            // Levelling
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.ClientSize = new System.Drawing.Size(240, 220);
            this.Controls.Add(this.label_state);
            this.Controls.Add(this.button_compensation);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label_trunnion);
            this.Controls.Add(this.label_trunnion_val);
            this.Controls.Add(this.label_title);
            this.Controls.Add(this.panel_levelling);
            this.Controls.Add(this.label_sighting);
            this.Controls.Add(this.label_sighting_val);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Levelling";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
