using System;
using System.Collections.Generic;
using System.Drawing;

namespace penmapcore.net
{
    /// <summary>
    /// The current position of the surveyor (intaface.Location) and its geographic form:
    /// Coordinates hold x, y, z (grid, or latitude and longitude in radians and height).
    /// </summary>
    public class Location
    {
        public LocationQuality Quality = LocationQuality.Invalid;
        public coord Coordinates = coord.Invalid;
        Location geographic;

        public Location Geographic
        {
            get
            {
                if (geographic == null) geographic = new Location();
                return geographic;
            }
        }

        public bool HasAnyValidPosition()
        {
            return Quality != LocationQuality.Invalid && Coordinates.IsValid();
        }
    }

    /// <summary>
    /// The survey's coordinate system (intaface.CoordinateSystem); area #17.
    /// </summary>
    public class CoordinateSystem
    {
        public earthcoord DeriveWGS84FromCoord(coord c)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The transformation a GNSS correction stream sends (RTCM); area #17.
    /// </summary>
    public class RTCMOnlineTransformation
    {
        public bool Initialised;
        public bool UseRTCMOnlineTrafo;
    }

    /// <summary>
    /// The temporary cursor drawn over the canvas to show a position (a point zoomed to, the
    /// GIS feature's node): crossmode a cross over the whole canvas, capturepointtemp a ringed
    /// cross at the point.
    /// </summary>
    public class tempcursor
    {
        public cursormode Mode;

        /// <summary>
        /// Shows the cursor at canvas pixel x, y on the panel graphics g; img is the canvas
        /// buffer under it (left as it is, so the next redraw removes the cursor).
        /// </summary>
        public void firstposition(Graphics g, Bitmap img, int x, int y)
        {
            using (Pen pen = new Pen(Color.Magenta, 1))
            {
                if (Mode == cursormode.crossmode)
                {
                    int w = img == null ? 2000 : img.Width, h = img == null ? 2000 : img.Height;
                    g.DrawLine(pen, 0, y, w, y);
                    g.DrawLine(pen, x, 0, x, h);
                }
                else
                {
                    g.DrawEllipse(pen, x - 8, y - 8, 16, 16);
                    g.DrawLine(pen, x - 12, y, x + 12, y);
                    g.DrawLine(pen, x, y - 12, x, y + 12);
                }
            }
        }
    }

    /// <summary>
    /// Initialises an RTX correction from a known GNSS node (area #17).
    /// </summary>
    public class RTXManager
    {
        intaface iface;
        int available;

        public RTXManager(intaface iface)
        {
            this.iface = iface;
        }

        /// <summary>
        /// Counts the survey's GNSS points (those RTX can start from) and redraws the map.
        /// </summary>
        public void DrawAvailableGNSSNodes()
        {
            available = 0;
            foreach (int ni in iface.st.PointNodes())
            {
                if (iface.st.NodeInfo(ni).method == "GNSS") available++;
            }
            iface.RedrawMap(RedrawMapMode.normal, 0);
        }

        /// <summary>
        /// Opens the point manager on the GNSS points (filter 3); the point picked starts RTX
        /// (PointManTools.DoRTXInit). With no GNSS point the user is told.
        /// </summary>
        public void GetCoordinateForInit()
        {
            if (available == 0)
            {
                iface.messx_Simple(GalsaNor.AATools.GetTrText("_rtx_nopoints", "No GNSS point to start RTX from"), "RTX");
                return;
            }
            iface.SendGeneralSignalPlus(this, GeneralSignalPlus.PointManager_PreRunFocusOn, 3);
        }
    }

    /// <summary>
    /// A client of the total station's measurements (area #18).
    /// </summary>
    public class tbox_totstn
    {
    }
}
