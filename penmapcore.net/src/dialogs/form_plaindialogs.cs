using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    // Dialogs in their plainest form: the fields, results
    // and events their callers use.

    /// <summary>
    /// The settings of the point numbering: the format (global.pnformat: 0 none; above 0 points
    /// are numbered, 220 taking the next free number as current), the point number strip shown
    /// and at the top.
    /// </summary>
    public class Form_PNconfig : AAForm
    {
        public bool point_format_changed = false;
        public bool needsredraw = false;

        static readonly int[] formats = { 0, 1, 220 };
        ComboBox CB_Format = new ComboBox();
        CheckBox CB_Strip = new CheckBox();
        CheckBox CB_Top = new CheckBox();

        public Form_PNconfig()
        {
            dlgparts.MakeDialog(this, "Form_PNconfig", AATools.GetTrText("_pn_config", "Point numbers"), Point.Empty);
            CB_Format.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_Format.Items.AddRange(new object[] { AATools.GetTrText("_pnformat0", "None"), AATools.GetTrText("_pnformat1", "Numbered"), AATools.GetTrText("_pnformat220", "Numbered, next free") });
            CB_Format.SelectedIndex = Math.Max(0, Array.IndexOf(formats, global.pnformat));
            CB_Format.Bounds = new Rectangle(8, 8, 244, 24);
            CB_Strip.Bounds = new Rectangle(8, 38, 244, 24);
            CB_Strip.Text = AATools.GetTrText("_pn_strip", "Point number strip");
            CB_Strip.Checked = global.visiblenumbersystem;
            CB_Top.Bounds = new Rectangle(8, 68, 244, 24);
            CB_Top.Text = AATools.GetTrText("_pn_striptop", "Strip at the top");
            CB_Top.Checked = global.pointnumberstriptop;
            Controls.Add(CB_Format);
            Controls.Add(CB_Strip);
            Controls.Add(CB_Top);
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 100, 260) + 8);
            FormClosing += delegate
            {
                if (DialogResult != DialogResult.OK) return;
                int format = formats[CB_Format.SelectedIndex];
                point_format_changed = format != global.pnformat;
                needsredraw = CB_Strip.Checked != global.visiblenumbersystem || CB_Top.Checked != global.pointnumberstriptop;
                global.pnformat = format;
                global.visiblenumbersystem = CB_Strip.Checked;
                global.pointnumberstriptop = CB_Top.Checked;
                global.savePNformat();
            };
        }
    }

    /// <summary>
    /// The robotic control of a total station.
    /// </summary>
    public class form_TScontrol : AAForm
    {
        public TS_RoboticSettings Settings = new TS_RoboticSettings();

        CheckBox CB_Level = new CheckBox();

        /// <summary>
        /// The robotic control: here the choice of the levelling display (Special 1).
        /// </summary>
        public form_TScontrol(intaface iface, tsmanufacturer manufacturer, bool specialsearch, TS_RoboticSettings settings)
        {
            Settings = new TS_RoboticSettings(settings);
            dlgparts.MakeDialog(this, "form_TScontrol", AATools.GetTrText("_tsm_control", "Control"), Point.Empty);
            CB_Level.Bounds = new Rectangle(8, 8, 240, 24);
            CB_Level.Text = AATools.GetTrText("_tsm_level", "Levelling display");
            CB_Level.Checked = Settings.Special == 1;
            Controls.Add(CB_Level);
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 40, 260) + 8);
            FormClosing += delegate { if (DialogResult == DialogResult.OK) Settings.Special = CB_Level.Checked ? 1 : 0; };
        }
    }

    /// <summary>
    /// The settings of a total station, opened at a page.
    /// </summary>
    public class form_TSsettings : AAForm
    {
        public enum TSsettingsStartPage
        {
            tspage_basic,
        }

        ComboBox CB_Mode = new ComboBox();
        ComboBox CB_Hidden = new ComboBox();
        TextBox TB_Sep = new TextBox();
        TextBox TB_Tip = new TextBox();
        TextBox TB_Tol = new TextBox();

        /// <summary>
        /// The measuring settings of the total station: the read mode, and the dual-prism hidden
        /// point with its prism separation, pole tip distance and tolerance (survey units).
        /// </summary>
        public form_TSsettings(intaface iface, TSsettingsStartPage page)
        {
            TS_DeviceParent ts = iface.TSunit;
            dlgparts.MakeDialog(this, "form_TSsettings", AATools.GetTrText("_tsm_settings", "Total station"), Point.Empty);
            CB_Mode.DropDownStyle = CB_Hidden.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_Mode.Items.AddRange(new object[] { TS_ReadMode.single, TS_ReadMode.single_repeat, TS_ReadMode.continuous });
            CB_Hidden.Items.AddRange(new object[] { HiddenPointMode.none, HiddenPointMode.Dualpoint });
            CB_Mode.SelectedItem = ts.ReadMode;
            CB_Hidden.SelectedItem = ts.HiddenPointSettings.Mode == HiddenPointMode.Dualpoint ? HiddenPointMode.Dualpoint : HiddenPointMode.none;
            TB_Sep.Text = ts.HiddenPointSettings.PrismSeparation.ToString("F3", global.expCult);
            TB_Tip.Text = ts.HiddenPointSettings.TipDistance.ToString("F3", global.expCult);
            TB_Tol.Text = ts.HiddenPointSettings.Tolerance.ToString("F3", global.expCult);
            string[] labels = { "Read mode", "Hidden point", "Prism separation", "Tip distance", "Tolerance" };
            Control[] boxes = { CB_Mode, CB_Hidden, TB_Sep, TB_Tip, TB_Tol };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label l = new Label();
                l.Bounds = new Rectangle(8, 8 + 30 * i, 120, 24);
                l.Text = AATools.GetTrText("_tss_" + labels[i].Replace(" ", ""), labels[i]);
                boxes[i].Bounds = new Rectangle(132, 8 + 30 * i, 120, 24);
                Controls.Add(l);
                Controls.Add(boxes[i]);
            }
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 8 + 30 * boxes.Length, 260) + 8);
            FormClosing += delegate
            {
                if (DialogResult != DialogResult.OK) return;
                ts.ReadMode = (TS_ReadMode)CB_Mode.SelectedItem;
                ts.HiddenPointSettings.Mode = (HiddenPointMode)CB_Hidden.SelectedItem;
                ts.HiddenPointSettings.PrismSeparation = primitives.getdouble(TB_Sep.Text, ts.HiddenPointSettings.PrismSeparation);
                ts.HiddenPointSettings.TipDistance = primitives.getdouble(TB_Tip.Text, ts.HiddenPointSettings.TipDistance);
                ts.HiddenPointSettings.Tolerance = primitives.getdouble(TB_Tol.Text, ts.HiddenPointSettings.Tolerance);
            };
        }
    }

    /// <summary>
    /// Picks the prism of a total station, opened at a screen point.
    /// </summary>
    public class form_PrismSelect : AAForm
    {
        TextBox TB_Height = new TextBox();

        /// <summary>
        /// The prism height (survey units) of the measurements; OK sets it for the instrument and
        /// as the pole height.
        /// </summary>
        public form_PrismSelect(intaface iface, Point at)
        {
            dlgparts.MakeDialog(this, "form_PrismSelect", AATools.GetTrText("_tsm_prism", "Prism"), at);
            Label l = new Label();
            l.Bounds = new Rectangle(8, 8, 120, 24);
            l.Text = AATools.GetTrText("_tss_PrismHeight", "Prism height");
            TB_Height.Bounds = new Rectangle(132, 8, 120, 24);
            double h = iface.TSunit != null ? iface.TSunit.PrismHeightStored : store.staffht;
            TB_Height.Text = h.ToString("F3", global.expCult);
            Controls.Add(l);
            Controls.Add(TB_Height);
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 40, 260) + 8);
            FormClosing += delegate
            {
                if (DialogResult != DialogResult.OK) return;
                store.staffht = primitives.getdouble(TB_Height.Text, h);
                if (iface.TSunit != null) iface.TSunit.PrismHeightStored = store.staffht;
            };
        }
    }

    /// <summary>
    /// The connection of a receiver or total station through the vendor SDK.
    /// LicenseOK false means the dialog is not to be shown.
    /// </summary>
    public class form_TrmConnection : AAForm
    {
        public bool LicenseOK = false;
        public BrimetoPrecisionSDKparams Parameters = new BrimetoPrecisionSDKparams();
        public TrmConnectionType SelectedConnectionType = TrmConnectionType.GnssRover;
        public int Port = -1;
        public string BluetoothName = "";

        /// <summary>
        /// The receiver's SDK connection: the maker's SDK is not here either, so it is not
        /// licensed and the dialog is not shown.
        /// </summary>
        public form_TrmConnection(intaface iface, gpsmodel model, BrimetoPrecisionSDKparams current)
        {
            Parameters.CopyFrom(current);
            LicenseOK = false;
        }

        /// <summary>
        /// The total station's SDK connection: the maker's SDK is not here, so it is not licensed
        /// and the dialog is not shown.
        /// </summary>
        public form_TrmConnection(intaface iface, tsmodel model, BrimetoPrecisionSDKparams current)
        {
            Parameters.CopyFrom(current);
            LicenseOK = false;
        }
    }

    /// <summary>
    /// Takes a fingerprint into the folder as leafname.jpg; FileName is the file written. No
    /// fingerprint reader here: the print is drawn on the sketch pad, in every mode.
    /// </summary>
    public class form_fingerprint : form_sketch
    {
        public form_fingerprint(string leafname, string folder, sketchmode mode)
            : base(leafname, folder, mode)
        {
            Text = "Fingerprint";
        }
    }
}
