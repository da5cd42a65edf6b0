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
    /// The temporary cursor drawn over the canvas while a position is picked (area #14).
    /// </summary>
    public class tempcursor
    {
        public cursormode Mode;

        public void firstposition(Graphics g, Bitmap img, int x, int y)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Initialises an RTX correction from a known GNSS node (area #17).
    /// </summary>
    public class RTXManager
    {
        intaface iface;

        public RTXManager(intaface iface)
        {
            this.iface = iface;
        }

        public void DrawAvailableGNSSNodes()
        {
            throw new NotImplementedException();
        }

        public void GetCoordinateForInit()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A client of the total station's measurements (area #18).
    /// </summary>
    public class tbox_totstn
    {
    }
}
