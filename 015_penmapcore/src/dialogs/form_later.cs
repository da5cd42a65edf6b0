using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    // Dialogs whose work belongs to a later area: they hold the results their callers read, and
    // their constructors are left for that area.

    /// <summary>
    /// The preferences dialog (settings, licence, backup and restore; area #20). Its result says
    /// the action chosen: Yes upgrade, Ignore backup, Retry full restore, Abort partial restore,
    /// No reset.
    /// </summary>
    public class form_Properties : AAForm
    {
        public bool fullredrawneeded = false;
        public bool point_format_changed = false;

        public form_Properties(intaface iface)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// All preferences on one form (area #20).
    /// </summary>
    public class form_Properties2 : AAForm
    {
        public form_Properties2(intaface iface)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The hidden service menu; Abort asks for generated test nodes (area #20).
    /// </summary>
    public class form_secret : AAForm
    {
        public form_secret()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The settings of the point numbering (area #14).
    /// </summary>
    public class Form_PNconfig : AAForm
    {
        public bool point_format_changed = false;
        public bool needsredraw = false;

        public Form_PNconfig()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The robotic control of a total station (area #18).
    /// </summary>
    public class form_TScontrol : AAForm
    {
        public TS_RoboticSettings Settings = new TS_RoboticSettings();

        public form_TScontrol(intaface iface, tsmanufacturer manufacturer, bool specialsearch, TS_RoboticSettings settings)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The settings of a total station, opened at a page (area #18).
    /// </summary>
    public class form_TSsettings : AAForm
    {
        public enum TSsettingsStartPage
        {
            tspage_basic,
        }

        public form_TSsettings(intaface iface, TSsettingsStartPage page)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Picks the prism of a total station, opened at a screen point (area #18).
    /// </summary>
    public class form_PrismSelect : AAForm
    {
        public form_PrismSelect(intaface iface, Point at)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The connection of a receiver or total station through the vendor SDK (areas #17 and #18).
    /// LicenseOK false means the dialog is not to be shown.
    /// </summary>
    public class form_TrmConnection : AAForm
    {
        public bool LicenseOK = false;
        public BrimetoPrecisionSDKparams Parameters = new BrimetoPrecisionSDKparams();
        public TrmConnectionType SelectedConnectionType = TrmConnectionType.GnssRover;
        public int Port = -1;
        public string BluetoothName = "";

        public form_TrmConnection(intaface iface, gpsmodel model, BrimetoPrecisionSDKparams current)
        {
            throw new NotImplementedException();
        }

        public form_TrmConnection(intaface iface, tsmodel model, BrimetoPrecisionSDKparams current)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Takes a fingerprint into the folder; FileName is the file written (area #16).
    /// </summary>
    public class form_fingerprint : form_parent
    {
        public string FileName = "";

        public form_fingerprint(string leafname, string folder, sketchmode mode)
        {
            throw new NotImplementedException();
        }
    }
}
