/*
 * Four dialogs that edit the program's preferences: a set of switches, a free-text editor over
 * every settings entry, a service menu, and the GNSS tolerance limits. Each builds its controls in
 * the constructor through dlgparts and does its work in a FormClosing handler that reads the
 * controls back, so nothing is applied on Cancel. The switch dialog and the free-text editor both
 * raise config.inhibitsave around a batch of config.UpdateEntry calls and then restore its earlier
 * value. The editor also calls global.loadsettings so that the globals follow the file. The
 * service menu and the tolerance form only report back, through DialogResult or the values array,
 * and leave it to the caller to apply the choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The preferences dialog: the program's switches, and the licence upgrade and the backup,
    /// restore and reset of the preferences. Its result says the action chosen: Yes upgrade,
    /// Ignore backup, Retry full restore, Abort partial restore, No reset, OK none. The switches
    /// are applied and saved on every result but Cancel, so that a backup holds them.
    /// </summary>
    public class form_Properties : AAForm
    {
        /// <summary>
        /// Set on closing when the whole-number switch or the table manager switch changed, for the
        /// caller to read after the dialog closes.
        /// </summary>
        public bool fullredrawneeded = false;
        /// <summary>
        /// Set on closing when the whole-number box differs from global.nodeonlywholenumber; it
        /// also makes fullredrawneeded true.
        /// </summary>
        public bool point_format_changed = false;

        /// <summary>
        /// Settings-file keys of the switches. The captions and values arrays in the constructor
        /// and the boxes array follow the same order, and the closing handler reaches boxes by
        /// index (5 is TM_visible, which holds global.useTableManager; 6 is nodeonlywholenumber).
        /// An entry that is added or moved must be matched in all of them.
        /// </summary>
        static readonly string[] keys = { "allowautosave", "allowExitWithoutSave", "HibernateOnExit", "PDA_popUseStandard", "gps_mapscroll_collectmode", "TM_visible", "nodeonlywholenumber" };
        CheckBox[] boxes = new CheckBox[keys.Length];

        public form_Properties(intaface iface)
        {
            dlgparts.MakeDialog(this, "form_Properties", AATools.GetTrText("$_aa_Properties", "Preferences"), Point.Empty);
            string[] captions = {
                AATools.GetTrText("form_Properties.CB_autosave", "Save automatically"),
                AATools.GetTrText("form_Properties.CB_exitnosave", "Allow exit without saving"),
                AATools.GetTrText("form_Properties.CB_hibernate", "Hibernate on exit"),
                AATools.GetTrText("form_Properties.CB_popstandard", "Standard keyboard"),
                AATools.GetTrText("form_Properties.CB_mapscroll", "Scroll the map while collecting"),
                AATools.GetTrText("form_Properties.CB_tablemanager", "Table manager"),
                AATools.GetTrText("form_Properties.CB_wholenumber", "Whole point numbers only") };
            // Starting states come from the globals, in the order of keys.
            bool[] values = { global.allowautosave, global.allowExitWithoutSave, global.HibernateOnExit, global.PDA_popUseStandard, global.gps_mapscroll_collectmode, global.useTableManager, global.nodeonlywholenumber };
            // Rows are 24 px apart from y = 6, so the seven switches end at y = 174, and with the
            // gap of 4 the first button row starts at 178.
            int y = 6;
            for (int i = 0; i < keys.Length; i++)
            {
                boxes[i] = new CheckBox();
                boxes[i].Name = "CB_" + keys[i];
                boxes[i].Text = captions[i];
                boxes[i].Checked = values[i];
                boxes[i].Bounds = new Rectangle(8, y, 244, 22);
                Controls.Add(boxes[i]);
                y += 24;
            }
            y += 4;
            // Each action button carries its own DialogResult and closes the dialog with it. The
            // closing handler still saves the switches for these results, so a backup taken
            // afterwards holds them.
            dlgparts.AddButton(this, "BN_Upgrade", AATools.GetTrText("FormProp_Licence.BN_Upgrade", "Upgrade"), DialogResult.Yes, new Rectangle(8, y, 118, 28));
            dlgparts.AddButton(this, "BN_Backup", AATools.GetTrText("form_Properties.BN_Backup", "Backup"), DialogResult.Ignore, new Rectangle(134, y, 118, 28));
            y += 32;
            dlgparts.AddButton(this, "BN_Restore", AATools.GetTrText("form_Properties.BN_Restore", "Restore"), DialogResult.Retry, new Rectangle(8, y, 118, 28));
            dlgparts.AddButton(this, "BN_RestoreOld", AATools.GetTrText("form_Properties.BN_RestoreOld", "Partial restore"), DialogResult.Abort, new Rectangle(134, y, 118, 28));
            y += 32;
            dlgparts.AddButton(this, "BN_Reset", AATools.GetTrText("form_Properties.BN_Reset", "Reset"), DialogResult.No, new Rectangle(8, y, 118, 28));
            y += 36;
            // The client height is the value AddOkCancel returns for the OK and Cancel row laid at
            // y (here 278), plus a margin of 8.
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, y, 260) + 8);
            FormClosing += new FormClosingEventHandler(form_Properties_FormClosing);
        }

        void form_Properties_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel and None apply nothing. Every other result, the action buttons included,
            // applies and saves the switches.
            if (DialogResult == DialogResult.Cancel || DialogResult == DialogResult.None) return;
            // Both changes are measured before the globals below are overwritten; if this moved
            // after them, both comparisons would always be false. Example: nodeonlywholenumber is
            // false and its box is checked, which gives point_format_changed true and so
            // fullredrawneeded true.
            point_format_changed = boxes[6].Checked != global.nodeonlywholenumber;
            fullredrawneeded = point_format_changed || boxes[5].Checked != global.useTableManager;
            global.allowautosave = boxes[0].Checked;
            global.allowExitWithoutSave = boxes[1].Checked;
            global.HibernateOnExit = boxes[2].Checked;
            global.PDA_popUseStandard = boxes[3].Checked;
            global.gps_mapscroll_collectmode = boxes[4].Checked;
            global.useTableManager = boxes[5].Checked;
            global.nodeonlywholenumber = boxes[6].Checked;
            // The flag is raised for the seven writes and then restored to what it was, not
            // cleared, so a caller that had already set it keeps it.
            bool old = config.inhibitsave;
            config.inhibitsave = true;
            // Each switch goes to the settings file under its key; TM_visible is the key that
            // loadsettings reads back into useTableManager.
            for (int i = 0; i < keys.Length; i++) config.UpdateEntry(keys[i], boxes[i].Checked);
            config.inhibitsave = old;
        }
    }

    /// <summary>
    /// All preferences on one form: every entry of the settings file as a "name=value" line.
    /// OK writes the lines changed or added, removes the entries whose lines were taken out, and
    /// reads the settings again.
    /// </summary>
    public class form_Properties2 : AAForm
    {
        TextBox TX_All = new TextBox();
        /// <summary>
        /// The entries of the settings file as they stood when the dialog opened. On OK they tell
        /// which entries the user removed.
        /// </summary>
        Dictionary<string, string> before;

        public form_Properties2(intaface iface)
        {
            dlgparts.MakeDialog(this, "form_Properties2", AATools.GetTrText("form_Properties2.Text", "All preferences"), Point.Empty);
            // A missing settings file gives an empty list rather than an error; the file is read
            // as UTF-8.
            before = ReadEntries(File.Exists(config.FileName) ? File.ReadAllLines(config.FileName, Encoding.UTF8) : new string[0]);
            TX_All.Name = "TX_All";
            TX_All.Multiline = true;
            TX_All.ScrollBars = ScrollBars.Both;
            TX_All.WordWrap = false;
            TX_All.Bounds = new Rectangle(8, 8, 284, 220);
            List<string> lines = new List<string>();
            // Each entry becomes one "key=value" line. Values are kept untrimmed, so an entry read
            // from "a = b" shows as "a= b".
            foreach (KeyValuePair<string, string> kv in before) lines.Add(kv.Key + "=" + kv.Value);
            TX_All.Text = string.Join("\r\n", lines.ToArray());
            Controls.Add(TX_All);
            ClientSize = new Size(300, dlgparts.AddOkCancel(this, 236, 300) + 8);
            FormClosing += new FormClosingEventHandler(form_Properties2_FormClosing);
        }

        /// <summary>
        /// Parses "key=value" lines. The key is the text before the first '=', trimmed; the value
        /// is everything after it, untrimmed, so it may itself hold '='. Lines without '=', or
        /// starting with it (k = 0), are skipped, and a repeated key keeps its last value. Example:
        /// "x = 1=2" gives key "x" and value " 1=2".
        /// </summary>
        static Dictionary<string, string> ReadEntries(string[] lines)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                int k = line.IndexOf('=');
                if (k > 0) d[line.Substring(0, k).Trim()] = line.Substring(k + 1);
            }
            return d;
        }

        void form_Properties2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK) return;
            // The edited text is parsed with the same rules as the file, so a line the user broke
            // (no '=' or a leading '=') counts as removed.
            Dictionary<string, string> after = ReadEntries(TX_All.Lines);
            bool old = config.inhibitsave;
            config.inhibitsave = true;
            // Deletions come first: a key that was present on opening and has no line now is
            // removed. A renamed key is therefore a deletion of the old name plus an update under
            // the new one.
            foreach (string key in before.Keys)
            {
                if (!after.ContainsKey(key)) config.DeleteEntry(key, false);
            }
            // Every remaining line is passed to UpdateEntry as a string, unchanged ones included.
            foreach (KeyValuePair<string, string> kv in after) config.UpdateEntry(kv.Key, kv.Value);
            config.inhibitsave = old;
            // The inhibit is restored before the reload. loadsettings then pulls every global from
            // the edited entries, and a key whose line was removed falls back to its default
            // there.
            global.loadsettings();
        }
    }

    /// <summary>
    /// The hidden service menu: Abort asks for generated test nodes, Ignore starts the timed
    /// failure test.
    /// </summary>
    public class form_secret : AAForm
    {
        /// <summary>
        /// Abort and Ignore close the form with those results for the caller to act on. Close is
        /// the CancelButton, so Escape gives Cancel.
        /// </summary>
        public form_secret()
        {
            dlgparts.MakeDialog(this, "form_secret", "Service", Point.Empty);
            dlgparts.AddButton(this, "BN_Nodes", "Test nodes", DialogResult.Abort, new Rectangle(8, 8, 244, 30));
            dlgparts.AddButton(this, "BN_Fail", "Failure test (5 s)", DialogResult.Ignore, new Rectangle(8, 44, 244, 30));
            CancelButton = dlgparts.AddButton(this, "BN_Close", AATools.GetTrText("_gl_Close", "Close"), DialogResult.Cancel, new Rectangle(8, 88, 244, 30));
            ClientSize = new Size(260, 126);
        }
    }

    /// <summary>
    /// The tolerance limits of a GNSS position; values holds, after OK, the elevation mask, the
    /// green and amber RMS limits and the tilt tolerance. A value that is not a number keeps the
    /// form open.
    /// </summary>
    public class form_tollim : AAForm
    {
        /// <summary>
        /// Taken from the globals when the form is created. The closing handler overwrites them in
        /// place; the globals themselves are never written here.
        /// </summary>
        public double[] values = { global.gpselevmask, global.gpsmaxrms_green, global.gpsmaxrms_amber, global.gpscoll_tiltTolerance };
        TextBox[] boxes = new TextBox[4];

        public form_tollim()
        {
            dlgparts.MakeDialog(this, "form_tollim", AATools.GetTrText("form_tollim.Text", "Tolerance limits"), Point.Empty);
            string[] captions = {
                AATools.GetTrText("form_tollim.LL_elev", "Elevation mask (deg)"),
                AATools.GetTrText("form_tollim.LL_green", "RMS green (m)"),
                AATools.GetTrText("form_tollim.LL_amber", "RMS amber (m)"),
                AATools.GetTrText("form_tollim.LL_tilt", "Tilt tolerance (m)") };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label l = new Label();
                l.Text = captions[i];
                l.Bounds = new Rectangle(8, 10 + i * 30, 140, 22);
                Controls.Add(l);
                boxes[i] = new TextBox();
                boxes[i].Name = "TX_" + i.ToString(CultureInfo.InvariantCulture);
                // Each value is shown with at most three decimals in the invariant culture: 10.0
                // shows "10", 0.05 shows "0.05", and 0.12345 shows "0.123".
                boxes[i].Text = values[i].ToString("0.###", CultureInfo.InvariantCulture);
                boxes[i].Bounds = new Rectangle(152, 8 + i * 30, 100, 24);
                Controls.Add(boxes[i]);
            }
            ClientSize = new Size(260, dlgparts.AddOkCancel(this, 130, 260) + 8);
            FormClosing += new FormClosingEventHandler(form_tollim_FormClosing);
        }

        void form_tollim_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK) return;
            for (int i = 0; i < boxes.Length; i++)
            {
                // A comma is read as the decimal point, so "0,05" gives 0.05. NumberStyles.Float
                // also allows spaces, a sign and an exponent, but not a thousands separator. Only
                // the number form is checked, not the range.
                if (!double.TryParse(boxes[i].Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    MessageBox.Show(boxes[i].Text + " " + AATools.GetTrText("_messBx041", "is not a valid number"));
                    // Cancelling the close keeps the form open. Values parsed before the failing
                    // box are already in values, and the failing slot holds 0 from TryParse, so
                    // values means something only after a close that succeeds.
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
}
