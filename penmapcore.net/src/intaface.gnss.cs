using System;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// What the GNSS receiver drivers ask of the engine: the events they raise, points they
    /// store, and calls onto the main window's thread.
    /// </summary>
    public partial class intaface
    {
        public int GPSpointsStored;

        /// <summary>
        /// Runs a on the main window's thread (at once when there is none or it is that thread).
        /// </summary>
        internal void GPS_UI(MethodInvoker a)
        {
            Form f = parentform;
            if (f != null && f.IsHandleCreated && !f.IsDisposed && f.InvokeRequired)
            {
                try { f.BeginInvoke(a); }
                catch { }
                return;
            }
            a();
        }

        /// <summary>
        /// Stores a GNSS point (its grid coordinate, method GNSS) as the total station does: into
        /// the current feature code, else a free point; and redraws. The point is the pole's foot,
        /// the antenna's position lowered by global.RoverPoleHeight.
        /// </summary>
        internal void GPS_StoreNode(gpsnode node)
        {
            gpsnode n = new gpsnode(node);
            n.grec.newc.z -= global.RoverPoleHeight;
            n.grec.wgs84.alt -= global.RoverPoleHeight;
            // While stake-out runs the point is its check, not a point of the survey.
            if (StakeObject != null && StakeObject.TakeGPSnode(n)) return;
            GPS_UI(delegate
            {
                st.NodeMethod = "GNSS";
                ESCODE_AddNode(SensorLevel(n.grec.newc));
                st.NodeMethod = "";
                RedrawMap(RedrawMapMode.addition, 0);
                GPSpointsStored++;
                Location.Coordinates = new coord(n.grec.newc);
            });
        }

        internal void SendGPSrunning(bool running)
        {
            GPS_UI(delegate
            {
                if (GPSrunningEvent != null) GPSrunningEvent(this, new MultiPurposeEventArgs(running, 0));
            });
        }

        /// <summary>
        /// Asks the window for NTRIP settings (Form_NTRIPsetup); the answer comes to
        /// e.desthandler.
        /// </summary>
        internal void SendNTRIPstreamWanted(WantNTRIPstreamEventArgs e)
        {
            GPS_UI(delegate
            {
                if (NTRIPstreamWanted_Event != null) NTRIPstreamWanted_Event(this, e);
            });
        }

        /// <summary>
        /// Asks the window for the GSM modem's settings (Form_GNSS_GSM), the radio's
        /// (Form_GNSS_Radio), SBAS's (none) or RTX's (Form_GNSS_RTX); the answer comes to
        /// e.desthandler.
        /// </summary>
        internal void SendGSMParameterWanted(WantGSMParameterEventArgs e)
        {
            GPS_UI(delegate
            {
                if (GSMParameterWanted_Event != null) GSMParameterWanted_Event(this, e);
            });
        }

        internal void SendRADIOchannelstreamWanted(WantRADIOchannelstreamEventArgs e)
        {
            GPS_UI(delegate
            {
                if (RADIOchannelstreamWanted_Event != null) RADIOchannelstreamWanted_Event(this, e);
            });
        }

        internal void SendSBASParameterWanted(WantSBASParameterEventArgs e)
        {
            GPS_UI(delegate
            {
                if (SBASParameterWanted_Event != null) SBASParameterWanted_Event(this, e);
            });
        }

        internal void SendRTXParameterWanted(WantRTXParameterEventArgs e)
        {
            GPS_UI(delegate
            {
                if (RTXParameterWanted_Event != null) RTXParameterWanted_Event(this, e);
            });
        }
    }
}
