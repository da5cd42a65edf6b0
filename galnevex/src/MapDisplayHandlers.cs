/*
 * Adapters that take GPS device updates through the show_* hooks of the base display classes and
 * pass them on to a MainWindow held in a Dad field. Most hooks wrap the forwarding call in a
 * try/catch that discards any exception, so a failed update just leaves the screen as it was. The
 * fix-type hooks may be called off the UI thread, so they re-enter themselves through Invoke. The
 * button and top-strip displays draw status graphics into the inherited backimage and hand a
 * fixsize-square crop of it to btn_satspecial. Dad must be assigned before updates arrive, because
 * every hook dereferences it.
 */
using System.Drawing;
using System.Collections.Generic;
using penmapcore.net;

namespace galnevex
{
    /// <summary>
    /// Base for displays that forward to a MainWindow; both constructors only pass through to
    /// GPS_DisplayParent.
    /// </summary>
    public class GPS_MainWindowDisplay:GPS_DisplayParent
    {
        /// <summary>
        /// Null until the Dad setter runs; subclasses call through it without a null check.
        /// </summary>
        protected MainWindow dad;
        public GPS_MainWindowDisplay():base() { }
        public GPS_MainWindowDisplay(GPS_DeviceParent gpsunit):base(gpsunit) { }
        public MainWindow Dad
        {
            get
            {
                return dad;
            }
            set
            {
                dad = value;
            }
        }
    }

    /// <summary>
    /// Feeds the main window's position plot with position detail, accuracy and the static/roving
    /// state.
    /// </summary>
    public class GPS_Displayposplot : GPS_MainWindowDisplay
    {
        public override GPS_Display_ID MyID
        {
            get { return GPS_Display_ID.positionplot; }
        }
        public override GPS_Display_usage Usage
        {
            // Usage values are OR-combined, so this display registers under both the Post and
            // Rtk_generic usages.
            get { return GPS_Display_usage.Post | GPS_Display_usage.Rtk_generic; }
        }

        public GPS_Displayposplot(GPS_DeviceParent gpsunit) : base(gpsunit) { }

        protected override void show_PosDetail(gpsrec grec, string status)
        {
            try
            {
                dad.ChangePosplot(grec, status);
            }
            catch { }
        }
        protected override void show_CombinedRMS(double RMS1D, double RMS2D, double RMS3D)
        {
            try
            {
                // Only the 1D and 2D RMS reach the position plot; RMS3D is dropped.
                dad.ChangePosplotRMS(RMS1D, RMS2D);
            }
            catch { }
        }
        protected override void show_StaticRoving(bool isroving)
        {
            try
            {
                dad.ChangePosplotStatRov(isroving);
            }
            catch { }
        }
    }

    /// <summary>
    /// Feeds the sky plot with the satellite constellation and PDOP.
    /// </summary>
    public class GPS_Displayskyplot : GPS_MainWindowDisplay
    {
        public override GPS_Display_ID MyID
        {
            get { return GPS_Display_ID.skyplot; }
        }
        public override GPS_Display_usage Usage
        {
            get { return GPS_Display_usage.All | GPS_Display_usage.Rtk_generic; }
        }
        public GPS_Displayskyplot(GPS_DeviceParent gpsunit) : base(gpsunit) { }

        protected override void show_Sats(List<satrec> satlist, sattype stype)
        {
            try
            {
                dad.ChangeConstellation(satlist, stype);
            }
            catch { }
        }
        protected override void show_DOP(double dopval, gpsdoptype doptype)
        {
            try
            {
                // Only code PDOP updates the sky plot; every other DOP type is ignored.
                if (doptype == gpsdoptype.pdop_code)
                    dad.ChangeSkyplotPDOP(dopval);
            }
            catch { }
        }


    }


    /// <summary>
    /// Draws the satellite-status bar graphic for the GPS button and forwards the satellite count;
    /// it keeps its own dad field, separate from GPS_MainWindowDisplay's.
    /// </summary>
    public class GPS_DisplayButton : GPS_DisplayGPSbutton
    {
        MainWindow dad;
        public MainWindow Dad
        {
            get
            {
                return dad;
            }
            set
            {
                dad = value;
            }
        }

        public GPS_DisplayButton() : base() { }
        private delegate void show_SatCountCallback(int count, bool pointisrecent);

        /// <summary>
        /// The number of satellites used goes to the GPS button (ChangeSatButton marshals).
        /// </summary>
        protected override void show_SatCount(int count, bool pointisrecent)
        {
            try
            {
                dad.ChangeSatButton(count);
            }
            catch { }
        }

        /// <summary>
        /// Builds a 2*fixsize by fixsize image whose left half holds the normal icon and right half
        /// the superb icon, each overlaid with an age/quality bar. Only one half is copied to the
        /// button.
        /// </summary>
        protected override void show_SatStatus(gpsquality fixqual, int age)
        {
            int fixsize = MainWindow.fixsize;
            // Width of the background bar region; with fixsize 32 or 33 this gives tx = 34, so the
            // filled background is tx - 4 = 30 pixels wide.
            int tx = 2 + 2 * (fixsize / 2);

            {
                // The image is reallocated only when missing or when fixsize has changed since the
                // last call.
                if (backimage == null || backimage.Width != 2 * fixsize)
                {
                    backimage = Microsoft.Drawing.ImagingFactory.GetImaging().CreateImage(2 * fixsize, fixsize, Microsoft.Drawing.ImagePixelFormat.Format24bppRgb);
                }
                // Age is clamped to agelimit and then inverted so fresher data gives a longer bar:
                // with agelimit 10, age 3 becomes 7 and age 15 becomes 0.
                if (age > this.agelimit)
                {
                    age = this.agelimit;
                }
                age = this.agelimit - age;
                Rectangle normrect = new Rectangle(0, 0, fixsize, fixsize);
                Rectangle souprect = new Rectangle(fixsize, 0, fixsize, fixsize);

                using (Microsoft.Drawing.IGraphics gg = Microsoft.Drawing.ImagingFactory.GetImaging().CreateGraphics(this, backimage))
                {
                    using (Microsoft.Drawing.IBrush brush = Microsoft.Drawing.ImagingFactory.GetImaging().CreateSolidBrush(this.BackColor))
                    {
                        // Both halves are cleared to the back colour first, so icons with
                        // transparent areas do not show the previous frame.
                        gg.FillRectangle(brush, normrect);
                        gg.FillRectangle(brush, souprect);
                    }

                    try
                    {
                        // A failure drawing either icon is swallowed so the bars are still drawn.
                        gg.DrawImage(iconsatnorm, normrect);
                        gg.DrawImage(iconsatsuperb, souprect);
                    }
                    catch { }

                    using (Microsoft.Drawing.IBrush brush = Microsoft.Drawing.ImagingFactory.GetImaging().CreateSolidBrush(this.bgbar))
                    {
                        // Background bar height is half the usable height; with fixsize 32, fb2 =
                        // 12. The second rectangle is the same bar offset down by fixsize.
                        int fb2 = (fixsize - 8) / 2;
                        gg.FillRectangle(brush, new Rectangle(2, 2, tx - 4, fb2));
                        gg.FillRectangle(brush, new Rectangle(2, 2 + fixsize, tx - 4, fb2));
                    }
                    using (Microsoft.Drawing.IBrush brush = Microsoft.Drawing.ImagingFactory.GetImaging().CreateSolidBrush(this.bar))
                    {
                        // Bar width grows with freshness, plus a bonus by fix quality. With
                        // fixsize 32, agelimit 10 and inverted age 7: 2 + 24*7/20 = 10. RTKFix
                        // adds 6 (16 total), float RTK or PPP adds 3 (13), DGPS adds 1 (11).
                        int ff2 = 2 + (int)((fixsize - 8) * age / (2.0 * this.agelimit));
                        if (fixqual == gpsquality.RTKFix) ff2 += (int)((fixsize - 8) * 0.25);
                        else if (fixqual == gpsquality.float_RTK || fixqual == gpsquality.PPP) ff2 += (int)((fixsize - 8) * 0.15);
                        else if (fixqual == gpsquality.DGPS) ff2 += (int)((fixsize - 8) * (0.6 / 7.6));
                        gg.FillRectangle(brush, new Rectangle(2, 2, ff2, fixsize - 8));
                        // The right-half bar is driven by the device's output quality instead of
                        // fixqual. It starts from 2 + tx, and only RTKFix and float RTK earn a
                        // bonus here.
                        if (device.outqual == gpsquality.RTKFix) ff2 = 2 + tx + (int)((fixsize - 8) * age / (2.0 * this.agelimit)) + (int)((fixsize - 8) * 0.25);
                        else if (device.outqual == gpsquality.float_RTK) ff2 = 2 + tx + (int)((fixsize - 8) * age / (2.0 * this.agelimit)) + (int)((fixsize - 8) * 0.15);
                        else ff2 = 2 + tx + (int)((fixsize - 8) * age / (2.0 * this.agelimit));
                        gg.FillRectangle(brush, new Rectangle(2 + fixsize, 2, ff2, fixsize - 8));
                    }
                }
                // simplesatinfo selects the crop: true takes the right (superb) half at x =
                // fixsize, false takes the left half at x = 0.
                btn_satspecial.image = backimage.Clone(new Rectangle((MainWindow.simplesatinfo ? 1 : 0) * fixsize, 0, fixsize, fixsize), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            }
        }

    }

    /// <summary>
    /// Shows one metric in the top strip, chosen by Mode, plus the correction-link indicator.
    /// </summary>
    public class GPS_DisplayTopStrip : GPS_DisplayStatBar
    {
        MainWindow dad;

        public GPS_DisplayTopStrip(GPS_DeviceParent gpsunit) : base(gpsunit) { }

        public MainWindow Dad
        {
            get
            {
                return dad;
            }
            set
            {
                dad = value;
            }
        }
        public override GPS_Display_ID MyID
        {
            get { return GPS_Display_ID.topstrip; }
        }
        public override GPS_Display_usage Usage
        {
            get { return GPS_Display_usage.GenericTop | GPS_Display_usage.Sensor; }
        }

        protected override void show_CorrStatus(bool connected, float age, gpscorrmode mode)
        {
            try
            {
                dad.ChangeVRSindicator(connected, age, mode);
            }
            catch { }
        }

        protected override void show_DOP(double dopval, gpsdoptype doptype)
        {
            try
            {
                // Each DOP update is matched against the current Mode. Hdop mode takes hdop
                // values, and Vdop mode is fed the pdop_code value. Any other mode ignores DOP
                // updates.
                switch (this.Mode)
                {
                    case GPS_Display_config.Hdop:
                        if (doptype == gpsdoptype.hdop)
                        {
                            dad.ChangeTopStripDisplay(dopval, GPS_Display_config.Hdop);
                        }
                        break;
                    case GPS_Display_config.Vdop:
                        if (doptype == gpsdoptype.pdop_code)
                        {
                            dad.ChangeTopStripDisplay(dopval, GPS_Display_config.Vdop);
                        }
                        break;
                }
            }
            catch { }
        }
        protected override void show_CombinedRMS(double RMS1D, double RMS2D, double RMS3D)
        {
            try
            {
                if (this.Mode == GPS_Display_config.Rms2D)
                {
                    dad.ChangeTopStripDisplay(RMS2D, GPS_Display_config.Rms2D);
                }
            }
            catch { }
        }
        protected override void show_RTKage(double RTKage)
        {
            try
            {
                if (this.Mode == GPS_Display_config.Age)
                {
                    dad.ChangeTopStripDisplay(RTKage, GPS_Display_config.Age);
                }
            }
            catch { }
        }
        /// <summary>
        /// Unlike the other hooks this one has no try/catch, so an exception from
        /// ChangeTopStripDisplay propagates to the caller.
        /// </summary>
        protected override void show_Sensor(double SensorValue)
        {
            if (this.Mode == GPS_Display_config.SensorStrength)
            {
                dad.ChangeTopStripDisplay(SensorValue, GPS_Display_config.SensorStrength);
            }
        }

        private delegate void show_FixTypeCallback(gpsquality fixqual, int fixtype);

        /// <summary>
        /// Picks a sprite column index tx from fixqual and copies fixsize-square cells of the
        /// horizontal IconTypeNorm strip into the four quadrants of backimage. A cell's source x is
        /// fixsize times its column; for example, DGPS with simplesatinfo false gives tx = 8, so
        /// column 9 at x = 9*fixsize. Unlisted qualities fall back to the RTKFix columns.
        /// </summary>
        protected override void show_FixType(gpsquality fixqual, int fixtype)
        {
            int fixsize = MainWindow.fixsize;
            int tx;

            if (this.InvokeRequired)
            {
                try
                {
                    show_FixTypeCallback d = new show_FixTypeCallback(show_FixType);
                    // Invoke re-runs this method on the UI thread with the same arguments; any
                    // exception from the marshalled call is discarded.
                    this.Invoke(d, new object[] { fixqual, fixtype });
                }
                catch { }
                // Returning here keeps the drawing below from running on the calling thread.
                return;
            }

            switch (fixqual)
            {
                case gpsquality.AutonomousPlus: tx = MainWindow.simplesatinfo ? 1 : 0; break;
                case gpsquality.PhantomAutonomous: tx = MainWindow.simplesatinfo ? 4 : 2; break;
                case gpsquality.PPP: tx = MainWindow.simplesatinfo ? 7 : 4; break;
                case gpsquality.SBAS: tx = MainWindow.simplesatinfo ? 10 : 6; break;
                case gpsquality.DGPS: tx = MainWindow.simplesatinfo ? 13 : 8; break;
                case gpsquality.RTKFix: tx = MainWindow.simplesatinfo ? 16 : 10; break;
                default: tx = MainWindow.simplesatinfo ? 16 : 10; break;
            }

            {
                using (Microsoft.Drawing.IGraphics gg = Microsoft.Drawing.ImagingFactory.GetImaging().CreateGraphics(this, backimage))
                {
                    // Quadrants are top-left (0,0), top-right (fixsize,0), bottom-left (0,fixsize)
                    // and bottom-right (fixsize,fixsize); later draws overwrite earlier ones in
                    // the same quadrant.
                    gg.DrawImage(IconTypeNorm, 0, fixsize, new Rectangle(fixsize * (MainWindow.simplesatinfo ? 1 : 0), 0, fixsize, fixsize));
                    gg.DrawImage(IconTypeNorm, fixsize, fixsize, new Rectangle(fixsize * (1 + tx), 0, fixsize, fixsize));
                    // No fix-type overlay is drawn for CodeNonDiff or autonomous fixes.
                    if (fixqual != gpsquality.CodeNonDiff && fixqual != gpsquality.autonomous)
                    {
                        gg.DrawImage(IconTypeNorm, 0, 0, new Rectangle(fixsize * (2 + tx), 0, fixsize, fixsize));
                    }
                    gg.DrawImage(IconTypeNorm, fixsize, 0, new Rectangle(fixsize * (MainWindow.simplesatinfo ? 8 : 17), 0, fixsize, fixsize));
                    // When the output quality is known, the bottom row shows the base column and a
                    // column shifted by the numeric value of outqual. Otherwise bottom-left gets
                    // the same fallback cell (8 or 17) as top-right.
                    if (device.outqual != gpsquality.unknown)
                    {
                        gg.DrawImage(IconTypeNorm, 0, fixsize, new Rectangle(fixsize * (1 + tx), 0, fixsize, fixsize));
                        gg.DrawImage(IconTypeNorm, fixsize, fixsize, new Rectangle(fixsize * (1 + tx + (int)device.outqual), 0, fixsize, fixsize));
                    }
                    else
                    {
                        gg.DrawImage(IconTypeNorm, 0, fixsize, new Rectangle(fixsize * (MainWindow.simplesatinfo ? 8 : 17), 0, fixsize, fixsize));
                    }
                }

                // The crop matches the button's convention: x = fixsize when simplesatinfo is
                // true, else 0.
                btn_satspecial.image = DrawingTools.CloneBitmap(backimage, (MainWindow.simplesatinfo ? 1 : 0) * fixsize, 0, fixsize, fixsize);

            }
        }

    }

    /// <summary>
    /// Declares only its usage; it has no device constructor, so it is built through the implicit
    /// parameterless constructor.
    /// </summary>
    public class GPS_DisplayVRS : GPS_MainWindowDisplay
    {
        public override GPS_Display_usage Usage
        {
            get { return GPS_Display_usage.Vrs_generic; }
        }
    }
    /// <summary>
    /// Feeds the main window's RTK plot with fix type, correction statistics, link state, RMS and
    /// RTK age.
    /// </summary>
    public class GPS_DisplayRTKplot : GPS_MainWindowDisplay
    {
        public override GPS_Display_ID MyID
        {
            get { return GPS_Display_ID.RTKplot; }
        }
        public override GPS_Display_usage Usage
        {
            get { return GPS_Display_usage.Rtk_generic | GPS_Display_usage.Post | GPS_Display_usage.VRS_Engine; }
        }
        public GPS_DisplayRTKplot(GPS_DeviceParent gpsunit) : base(gpsunit) { }
        private delegate void show_FixTypeCallback(gpsquality fixqual, int fixtype);
        /// <summary>
        /// Same UI-thread marshalling as the top strip, but the else branch makes an early return
        /// unnecessary.
        /// </summary>
        protected override void show_FixType(gpsquality fixqual, int fixtype)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    show_FixTypeCallback d = new show_FixTypeCallback(show_FixType);
                    this.Invoke(d, new object[] { fixqual, fixtype });
                }
                catch { }
            }
            else
            {
                dad.ChangeRTKplotFixtype(fixqual, fixtype);
            }
        }
        protected override void show_RtkStats(int ggasent, int ntripin, int ntripout)
        {
            // Not wrapped in try/catch, so an exception from the main window reaches the caller.
            dad.ChangeRTKplotSTATS(ggasent, ntripin, ntripout);

        }
        protected override void show_CorrStatus(bool connected, float age, gpscorrmode mode)
        {
            age += 0;
            // Only the connection flag reaches the RTK plot; age and mode are not forwarded.
            dad.ChangeRTKplotConnect(connected);
        }
        protected override void show_CombinedRMS(double RMS1D, double RMS2D, double RMS3D)
        {
            try
            {
                dad.ChangeRTKplotCombinedRMS(RMS1D, RMS2D, RMS3D);
            }
            catch { }
        }

        protected override void show_RTKage(double RTKage)
        {
            try
            {
                dad.ChangeRTKplotRTKage(RTKage);
            }
            catch { }
        }
    }

    /// <summary>
    /// Passes the fix type to the main window's GNSS-method display, marshalling onto the UI thread
    /// when needed.
    /// </summary>
    public class GPS_DisplayGNSSmethod : GPS_MainWindowDisplay
    {
        public override GPS_Display_ID MyID
        {
            get { return GPS_Display_ID.GNSSmethod; }
        }
        public override GPS_Display_usage Usage
        {
            get { return GPS_Display_usage.Generic; }
        }
        public GPS_DisplayGNSSmethod(GPS_DeviceParent gpsunit) : base(gpsunit) { }
        private delegate void show_FixTypeCallback(gpsquality fixqual, int fixtype);
        protected override void show_FixType(gpsquality fixqual, int fixtype)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    show_FixTypeCallback d = new show_FixTypeCallback(show_FixType);
                    this.Invoke(d, new object[] { fixqual, fixtype });
                }
                catch { }
            }
            else
            {
                dad.ChangeGNSSmethodFixtype(fixqual, fixtype);
            }
        }
    }

}
