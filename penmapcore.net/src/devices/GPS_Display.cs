using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// A display client of the GNSS receiver. It registers with GPS_DeviceParent.AddDisplayClient;
    /// the receiver then calls the show_* methods, from its own thread, and each client overrides
    /// the ones it shows. A control, so that a client can marshal onto the UI thread with Invoke.
    /// </summary>
    public class GPS_DisplayParent : Control
    {
        /// <summary>
        /// The receiver this client is registered with; set by the constructor or by
        /// AddDisplayClient.
        /// </summary>
        protected internal GPS_DeviceParent device;

        public GPS_DisplayParent()
        {
        }

        public GPS_DisplayParent(GPS_DeviceParent gpsunit)
        {
            device = gpsunit;
        }

        /// <summary>
        /// Which display this is; a client that names none has the value -1.
        /// </summary>
        public virtual GPS_Display_ID MyID
        {
            get { return (GPS_Display_ID)(-1); }
        }

        /// <summary>
        /// The kinds of receiver data this client is meant for.
        /// </summary>
        public virtual GPS_Display_usage Usage
        {
            get { return GPS_Display_usage.Generic; }
        }

        protected internal virtual void show_PosDetail(gpsrec grec, string status) { }
        protected internal virtual void show_CombinedRMS(double RMS1D, double RMS2D, double RMS3D) { }
        protected internal virtual void show_StaticRoving(bool isroving) { }
        protected internal virtual void show_Sats(List<satrec> satlist, sattype stype) { }
        protected internal virtual void show_DOP(double dopval, gpsdoptype doptype) { }
        protected internal virtual void show_FixType(gpsquality fixqual, int fixtype) { }
        protected internal virtual void show_RtkStats(int ggasent, int ntripin, int ntripout) { }
        protected internal virtual void show_CorrStatus(bool connected, float age, gpscorrmode mode) { }
        protected internal virtual void show_RTKage(double RTKage) { }
        protected internal virtual void show_SatStatus(gpsquality fixqual, int age) { }
        protected internal virtual void show_Sensor(double SensorValue) { }
        /// <summary>
        /// The number of satellites used; pointisrecent tells that the epoch had a fix.
        /// </summary>
        protected internal virtual void show_SatCount(int count, bool pointisrecent) { }
    }

    /// <summary>
    /// The image a GPS display paints for the window's satellite button.
    /// </summary>
    public class GPS_DisplayImageHolder
    {
        public Image image;
    }

    /// <summary>
    /// The GPS button of the main window: show_SatStatus paints the satellite icons with a bar of
    /// data freshness (age up to agelimit seconds) into backimage and hands a cell to
    /// btn_satspecial.
    /// </summary>
    public class GPS_DisplayGPSbutton : GPS_DisplayParent
    {
        /// <summary>
        /// The icons' cell size is the window's; the core's blank icons are made for cells up to
        /// this size.
        /// </summary>
        protected const int maxcell = 64;

        protected Bitmap backimage;
        protected int agelimit = 10;
        protected Color bgbar = Color.DimGray;
        protected Color bar = Color.LimeGreen;
        protected Image iconsatnorm = new Bitmap(maxcell, maxcell);
        protected Image iconsatsuperb = new Bitmap(maxcell, maxcell);
        protected GPS_DisplayImageHolder btn_satspecial = new GPS_DisplayImageHolder();

        public GPS_DisplayGPSbutton()
            : base()
        {
        }
    }

    /// <summary>
    /// The status strip at the top of the main window: Mode chooses the quantity it shows;
    /// show_FixType paints cells of the IconTypeNorm strip (one column per fix type) into
    /// backimage and hands a cell to btn_satspecial.
    /// </summary>
    public class GPS_DisplayStatBar : GPS_DisplayParent
    {
        protected const int maxcell = 64;

        protected Bitmap backimage = new Bitmap(2 * maxcell, 2 * maxcell, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        protected Image IconTypeNorm = new Bitmap(20 * maxcell, maxcell);
        protected GPS_DisplayImageHolder btn_satspecial = new GPS_DisplayImageHolder();

        GPS_Display_config mode = GPS_Display_config.normalStrip;

        public GPS_DisplayStatBar(GPS_DeviceParent gpsunit)
            : base(gpsunit)
        {
        }

        public GPS_Display_config Mode
        {
            get { return mode; }
            set { mode = value; }
        }
    }
}
