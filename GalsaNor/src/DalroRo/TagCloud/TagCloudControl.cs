using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DalroRo.TagCloud
{
    /// <summary>
    /// The tags of the projects, each shown as a word whose size grows with how often it was used
    /// (against the mean and standard deviation of all counts). A tap on a word raises
    /// clickHandler with the tag and its count. The tags are kept in tags.txt in the PEFolders
    /// settings folder, one "tag;count" a line.
    /// </summary>
    public class TagCloudControl : UserControl
    {
        public delegate void OnUserControlClick(string Text, double Occurrence);
        public event OnUserControlClick clickHandler;

        private SortedDictionary<string, int> tags = new SortedDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private Panel cloud;
        private bool textframe = false;
        private bool textunderline = false;

        public TagCloudControl()
        {
            cloud = new Panel();
            cloud.AutoScroll = true;
            cloud.Dock = DockStyle.Fill;
            Controls.Add(cloud);
            BorderStyle = BorderStyle.FixedSingle;
        }

        private static string TagFile
        {
            get { return PEFolders.PE_folders.Folder_Settings + @"\tags.txt"; }
        }

        #region Properties
        public Color ControlBackColor
        {
            get { return cloud.BackColor; }
            set { cloud.BackColor = value; }
        }

        public int ControlHeight
        {
            get { return Height; }
            set { Height = value; }
        }

        public int ControlWidth
        {
            get { return Width; }
            set { Width = value; }
        }

        /// <summary>Each word is drawn in a frame.</summary>
        public bool ControlTextFrame
        {
            get { return textframe; }
            set { textframe = value; LayoutTags(); }
        }

        /// <summary>Each word is underlined, like a link.</summary>
        public bool ControlTextUnderline
        {
            get { return textunderline; }
            set { textunderline = value; LayoutTags(); }
        }
        #endregion

        /// <summary>
        /// Counts one more use of the tag (a new tag starts at 1). Blank tags are ignored.
        /// </summary>
        public void AddItem(string tag)
        {
            tag = tag.Trim();
            if (tag == "") return;
            int count;
            tags.TryGetValue(tag, out count);
            tags[tag] = count + 1;
            LayoutTags();
        }

        /// <summary>
        /// Replaces the tags with those of the tag file; a missing file gives none.
        /// </summary>
        public void ReadTagFile()
        {
            tags.Clear();
            if (File.Exists(TagFile))
            {
                foreach (string line in File.ReadAllLines(TagFile, Encoding.UTF8))
                {
                    int sep = line.LastIndexOf(';');
                    int count;
                    if (sep > 0 && int.TryParse(line.Substring(sep + 1), out count))
                    {
                        tags[line.Substring(0, sep)] = count;
                    }
                }
            }
            LayoutTags();
        }

        public void WriteTagFile()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> t in tags)
            {
                lines.Add(t.Key + ";" + t.Value.ToString());
            }
            Directory.CreateDirectory(PEFolders.PE_folders.Folder_Settings);
            File.WriteAllLines(TagFile, lines.ToArray(), Encoding.UTF8);
        }

        /// <summary>
        /// One label per tag, in alphabetical order, flowing into rows. A tag one standard
        /// deviation above the mean is drawn half as large again as the control's font, one below
        /// it three quarters as large.
        /// </summary>
        private void LayoutTags()
        {
            cloud.SuspendLayout();
            foreach (Control c in cloud.Controls) c.Dispose();
            cloud.Controls.Clear();
            List<double> counts = new List<double>();
            foreach (int n in tags.Values) counts.Add(n);
            double mean = 0, sd = 0;
            if (counts.Count > 0) sd = Statistics.StandardDeviation(counts, out mean);
            int x = 2, y = 2, rowheight = 0;
            foreach (KeyValuePair<string, int> t in tags)
            {
                double z = sd > 0 ? (t.Value - mean) / sd : 0;
                float size = Font.Size * (float)(1.0 + 0.25 * Math.Max(-1.0, Math.Min(2.0, z)));
                Label word = new Label();
                word.Text = t.Key;
                word.Tag = t.Value;
                word.Font = new Font(Font.FontFamily, size, textunderline ? FontStyle.Underline : FontStyle.Regular);
                word.BorderStyle = textframe ? BorderStyle.FixedSingle : BorderStyle.None;
                word.AutoSize = true;
                word.Click += new EventHandler(word_Click);
                cloud.Controls.Add(word);
                Size s = word.PreferredSize;
                if (x > 2 && x + s.Width > cloud.ClientSize.Width)
                {
                    x = 2;
                    y += rowheight + 2;
                    rowheight = 0;
                }
                word.Location = new Point(x, y);
                x += s.Width + 4;
                rowheight = Math.Max(rowheight, s.Height);
            }
            cloud.ResumeLayout(false);
        }

        private void word_Click(object sender, EventArgs e)
        {
            Label word = (Label)sender;
            if (clickHandler != null) clickHandler(word.Text, (int)word.Tag);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (cloud != null) LayoutTags();
        }
    }
}
