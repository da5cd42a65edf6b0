/*
 * Edits the options of a text export in a dialog. ExpTemplate holds the options and moves them to
 * and from a file of "key=value" lines, and its Separator follows from FileType. Each constructor
 * sets ExpTemp first, from the caller's indexes or from Load, and only then calls Build, which
 * fills the controls from it. Accept copies the ticked fields, the header flag and the decimals
 * back into ExpTemp and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// The options of a text export template; ExpTemp is the template edited. A new template
    /// takes its encoding mode and file type (0 CSV, 1 TSV, 2 TXT) from Form_ExpTemplate; an
    /// existing one is read from its file "export.&lt;name&gt;.txt".
    /// </summary>
    public class FormExp_Text : AAForm
    {
        /// <summary>
        /// A text export: which point fields in which order, the separator of its file type,
        /// a header line, the decimals of coordinates. Written as "key=value" lines.
        /// </summary>
        public class ExpTemplate
        {
            public static readonly string[] AllFields = { "PointNumber", "Code", "East", "North", "Height", "Note1", "Note2", "Note3", "Date" };
            public static readonly string[] FileTypes = { "CSV", "TSV", "TXT" };
            public int EncodeMode;
            public int FileType;
            public bool Header = true;
            public int Decimals = 3;
            public List<string> Fields = new List<string> { "PointNumber", "East", "North", "Height", "Code" };

            public string Separator
            {
                // FileType 1 gives a tab and 2 a space; 0 and any out-of-range value give a comma.
                get { return FileType == 1 ? "\t" : FileType == 2 ? " " : ","; }
            }

            public void SaveExpTemplate(string filename)
            {
                List<string> lines = new List<string>();
                lines.Add("encoding=" + EncodeMode);
                // The index is clamped so an out-of-range FileType still writes a name: 5 writes
                // "TXT" and -1 writes "CSV".
                lines.Add("filetype=" + FileTypes[Math.Max(0, Math.Min(FileType, FileTypes.Length - 1))]);
                lines.Add("header=" + (Header ? "1" : "0"));
                lines.Add("decimals=" + Decimals);
                lines.Add("fields=" + string.Join(",", Fields.ToArray()));
                File.WriteAllLines(filename, lines.ToArray());
            }

            public static ExpTemplate Load(string filename)
            {
                ExpTemplate t = new ExpTemplate();
                foreach (string line in File.ReadAllLines(filename))
                {
                    // Lines without '=' are skipped. The key ends at the first '=', so a value may
                    // itself contain '='.
                    int eq = line.IndexOf('=');
                    if (eq < 0) continue;
                    string value = line.Substring(eq + 1).Trim();
                    int n;
                    // Keys match after trimming, in any letter case. Unknown keys are ignored, and
                    // missing keys keep the defaults of a new ExpTemplate.
                    switch (line.Substring(0, eq).Trim().ToLower())
                    {
                        case "encoding":
                            if (int.TryParse(value, out n)) t.EncodeMode = n;
                            break;
                        case "filetype":
                            // "tsv" becomes "TSV" and gives 1; an unknown name gives IndexOf -1,
                            // which is raised to 0 (CSV).
                            t.FileType = Math.Max(0, Array.IndexOf(FileTypes, value.ToUpper()));
                            break;
                        case "header":
                            // Only the exact value "1" counts as true.
                            t.Header = value == "1";
                            break;
                        case "decimals":
                            if (int.TryParse(value, out n)) t.Decimals = n;
                            break;
                        case "fields":
                            // "East,,North" gives two fields. Names are neither trimmed nor
                            // checked against AllFields.
                            t.Fields = new List<string>(value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                            break;
                    }
                }
                return t;
            }
        }

        public ExpTemplate ExpTemp = new ExpTemplate();
        CheckedListBox fields = new CheckedListBox();
        CheckBox header = new CheckBox();
        NumericUpDown decimals = new NumericUpDown();

        public FormExp_Text(intaface iface, int encodemodeindex, int ftypeindex)
        {
            ExpTemp.EncodeMode = encodemodeindex;
            ExpTemp.FileType = ftypeindex;
            Build();
        }

        public FormExp_Text(intaface iface, string filename)
        {
            // ReadAllLines has no try around it, so an error reading the file reaches this
            // constructor's caller.
            ExpTemp = ExpTemplate.Load(filename);
            Build();
        }

        /// <summary>
        /// The chosen fields in order (ticked ones as listed: the template's first, then the
        /// others), the header line and the decimals; OK takes them into ExpTemp.
        /// </summary>
        void Build()
        {
            // The clamp to 2 matches the one in SaveExpTemplate, so the title names the file type
            // that would be saved.
            Text = AATools.GetTrText("_Export", "Export") + " (" + ExpTemplate.FileTypes[Math.Max(0, Math.Min(ExpTemp.FileType, 2))] + ")";
            ClientSize = new Size(240, 280);
            fields.Dock = DockStyle.Fill;
            fields.CheckOnClick = true;
            // The template's fields come first, ticked and in their own order, and the unused
            // AllFields follow unticked. A name outside AllFields still shows, ticked.
            foreach (string f in ExpTemp.Fields) fields.Items.Add(f, true);
            foreach (string f in ExpTemplate.AllFields)
            {
                if (!ExpTemp.Fields.Contains(f)) fields.Items.Add(f, false);
            }
            header.Text = "Header";
            header.Checked = ExpTemp.Header;
            header.Dock = DockStyle.Bottom;
            decimals.Minimum = 0;
            decimals.Maximum = 6;
            // NumericUpDown rejects a Value outside Minimum..Maximum, so the value is clamped
            // after the limits are set: a Decimals of 9 shows as 6.
            decimals.Value = Math.Max(0, Math.Min(6, ExpTemp.Decimals));
            decimals.Dock = DockStyle.Bottom;
            Controls.Add(fields);
            Controls.Add(header);
            Controls.Add(decimals);
            dlgparts.AddOkCancelDocked(this, delegate (object s, EventArgs e) { Accept(); });
        }

        /// <summary>
        /// Ticks a field on or off.
        /// </summary>
        public void SetField(string name, bool on)
        {
            // The lookup compares item text, so a name not in the list does nothing.
            int i = fields.Items.IndexOf(name);
            if (i >= 0) fields.SetItemChecked(i, on);
        }

        public void Accept()
        {
            ExpTemp.Fields.Clear();
            // The list is cleared first so unticked fields drop out. CheckedItems come in list
            // order, which becomes the column order of the export.
            foreach (object o in fields.CheckedItems) ExpTemp.Fields.Add(o.ToString());
            ExpTemp.Header = header.Checked;
            ExpTemp.Decimals = (int)decimals.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
