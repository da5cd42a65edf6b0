using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: GNSS tools.
    /// </summary>
    public partial class intaface
    {
        /// <summary>
        /// Hours a tilt sensor calibration holds.
        /// </summary>
        public const int TiltCalibrationHours = 30 * 24;

        /// <summary>
        /// The base station set-up: its WGS84 position, offered as the receiver's present one,
        /// is asked; BaseStart_Event says whether it was given (the window then starts the base).
        /// </summary>
        public void respond_menu_gnssbasesetup()
        {
            if (gpsunit == null || !gpsunit.Running)
            {
                messx_SimpleWarning(AATools.GetTrText("_NTRIP_ConnNOT"), AATools.GetTrText("_gl_Warning"));
                if (BaseStart_Event != null) BaseStart_Event(this, new BaseStartEventArgs(false));
                return;
            }
            form_BaseSetup f = new form_BaseSetup(gpsunit.CurrentNode);
            BaseStartEventArgs e = new BaseStartEventArgs(global.Show_Dialog(f) == DialogResult.OK && f.Valid);
            e.lat = f.Lat;
            e.lon = f.Lon;
            e.height = f.Height;
            if (BaseStart_Event != null) BaseStart_Event(this, e);
        }

        /// <summary>
        /// The calibration of the receiver's tilt sensor and magnetometer (the window opens its
        /// screen); needs a running receiver with a tilt sensor.
        /// </summary>
        public void respond_menu_gpscalib()
        {
            if (gpsunit == null || !gpsunit.Running)
            {
                messx_SimpleWarning(AATools.GetTrText("_NTRIP_ConnNOT"), AATools.GetTrText("_gl_Warning"));
                return;
            }
            if (!gpsunit.supportsBubble)
            {
                messx_SimpleWarning(AATools.GetTrText("_calib_nosensor", "The receiver has no tilt sensor"), AATools.GetTrText("_gl_Warning"));
                return;
            }
            SendGeneralSignalPlus(this, GeneralSignalPlus.GNSSTiltCalibration, TiltCalibrationHours);
        }

        /// <summary>
        /// The transformation of GNSS positions: the online transformation that the correction
        /// stream sends (RTCM), or none (the survey's own). While the RTCM one is chosen and none
        /// has come, the GPS button asks first.
        /// </summary>
        public void addTransformationtoolbox()
        {
            int r = messx_2Choice(parentform, AATools.GetTrText("_RTCM_OT"), AATools.GetTrText("_gl_None", "None"), AATools.GetTrText("_RTCM_OT"));
            if (r < 0) return;
            bool use = r == 0;
            st.UseRTCMOnlineTrafo = use;
            if (rtcmOnlineTransformation == null) rtcmOnlineTransformation = new RTCMOnlineTransformation();
            rtcmOnlineTransformation.UseRTCMOnlineTrafo = use;
            if (gpsunit != null) gpsunit.RTCMOnlineTransformationEnabled = use;
        }
    }

    /// <summary>
    /// The base station's WGS84 position: latitude and longitude in degrees, ellipsoidal height.
    /// </summary>
    public class form_BaseSetup : AAForm
    {
        public double Lat, Lon, Height;
        public bool Valid;

        TextBox[] boxes = { new TextBox(), new TextBox(), new TextBox() };

        public form_BaseSetup(gpsnode here)
        {
            dlgparts.MakeDialog(this, "form_BaseSetup", AATools.GetTrText("_base_setup", "Base station"), Point.Empty);
            string[] labels = { "Latitude", "Longitude", "Height" };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label l = new Label();
                l.Bounds = new Rectangle(8, 8 + 30 * i, 120, 24);
                l.Text = AATools.GetTrText("_base_" + labels[i], labels[i]);
                boxes[i].Bounds = new Rectangle(132, 8 + 30 * i, 120, 24);
                Controls.Add(l);
                Controls.Add(boxes[i]);
            }
            if (here != null)
            {
                boxes[0].Text = here.grec.wgs84.lat.ToString("0.000000000", CultureInfo.InvariantCulture);
                boxes[1].Text = here.grec.wgs84.lon.ToString("0.000000000", CultureInfo.InvariantCulture);
                boxes[2].Text = here.grec.wgs84.alt.ToString("0.000", CultureInfo.InvariantCulture);
            }
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 8 + 30 * boxes.Length, 260) + 8);
            FormClosing += delegate
            {
                Lat = primitives.getdouble(boxes[0].Text, double.NaN);
                Lon = primitives.getdouble(boxes[1].Text, double.NaN);
                Height = primitives.getdouble(boxes[2].Text, double.NaN);
                Valid = Math.Abs(Lat) <= 90 && Math.Abs(Lon) <= 180 && !double.IsNaN(Height);
            };
        }
    }
}
