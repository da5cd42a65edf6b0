using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    // Dialogs whose work belongs to a later area: they hold the results their callers read, and
    // their constructors are left for that area.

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
    /// Picks an entry of a GIS column's value tree (area #16): selectedPath is the path of the
    /// entry, its levels joined by '^'; speclayername the layer the tree names, if any.
    /// </summary>
    public class form_TreePick : AAForm
    {
        public string selectedPath = "";
        public string speclayername = "";

        public form_TreePick(ref GIStreelist tree, string caption, string current)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The options of a text export template (area #15); ExpTemp is the template edited.
    /// </summary>
    public class FormExp_Text : AAForm
    {
        public class ExpTemplate
        {
            public void SaveExpTemplate(string filename)
            {
                throw new NotImplementedException();
            }
        }

        public ExpTemplate ExpTemp = new ExpTemplate();

        public FormExp_Text(intaface iface, int encodemodeindex, int ftypeindex)
        {
            throw new NotImplementedException();
        }

        public FormExp_Text(intaface iface, string filename)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Takes a photo with the device camera into TargetDirectory\TargetFileName.jpg (area #16);
    /// FileName is the file written, hasactivated true when it finished while being created.
    /// </summary>
    public class form_camera : form_parent
    {
        public string FileName = "";
        public string TargetDirectory = "";
        public string TargetFileName = "";
        public bool hasactivated = false;

        public form_camera(string leafname, string folder)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Draws a sketch into the folder; FileName is the file written (area #16).
    /// </summary>
    public class form_sketch : form_parent
    {
        public string FileName = "";

        public form_sketch(string leafname, string folder, sketchmode mode)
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
