using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using GalsaNor;

namespace penmapcore.net
{
    /// <summary>
    /// Picks an entry of a GIS column's value tree: selectedPath is the path of the entry, its
    /// levels joined by '^'; speclayername the layer the tree names for it, if any.
    /// </summary>
    public class form_TreePick : AAForm
    {
        public string selectedPath = "";
        public string speclayername = "";
        GIStreelist tree;
        TreeView view = new TreeView();

        public form_TreePick(ref GIStreelist tree, string caption, string current)
        {
            this.tree = tree;
            Text = caption;
            ClientSize = new Size(240, 280);
            view.Dock = DockStyle.Fill;
            view.HideSelection = false;
            if (tree != null) tree.Populate(view.Nodes, "");
            view.ExpandAll();
            Controls.Add(view);
            CancelButton = dlgparts.AddOkCancelDocked(this, new EventHandler(ok_Click));
            view.SelectedNode = Find(view.Nodes, current);
        }

        static TreeNode Find(TreeNodeCollection nodes, string current)
        {
            foreach (TreeNode n in nodes)
            {
                string path = (string)n.Tag;
                if (path == current || n.Text == current) return n;
                TreeNode f = Find(n.Nodes, current);
                if (f != null) return f;
            }
            return null;
        }

        void ok_Click(object sender, EventArgs e)
        {
            if (view.SelectedNode == null) return;
            Pick((string)view.SelectedNode.Tag);
        }

        /// <summary>
        /// Takes the entry of that path and closes with OK.
        /// </summary>
        public void Pick(string path)
        {
            selectedPath = path;
            speclayername = tree == null ? "" : tree.Layer(path);
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The device camera: its picture is written as TargetDirectory\TargetFileName.jpg;
    /// FileName is the file written, hasactivated true when it finished while being created.
    /// Stand-in of the handheld's camera: the "view finder" shows an image file picked with
    /// Source (at first the map as it stands), and Capture writes it as the photo.
    /// </summary>
    public class form_camera : form_parent
    {
        public string FileName = "";
        public string TargetDirectory = "";
        public string TargetFileName = "";
        public bool hasactivated = false;
        PictureBox finder = new PictureBox();

        public form_camera(string leafname, string folder)
        {
            TargetDirectory = folder;
            TargetFileName = leafname;
            Text = "Camera";
            ClientSize = new Size(240, 280);
            finder.Dock = DockStyle.Fill;
            finder.SizeMode = PictureBoxSizeMode.Zoom;
            Image map = global.intface == null ? null : global.intface.img;
            finder.Image = map != null ? (Image)new Bitmap(map) : Blank();
            Button capture = new Button();
            capture.Text = "Capture";
            capture.Dock = DockStyle.Bottom;
            capture.Click += new EventHandler(capture_Click);
            Button source = new Button();
            source.Text = "Source...";
            source.Dock = DockStyle.Bottom;
            source.Click += new EventHandler(source_Click);
            Controls.Add(finder);
            Controls.Add(capture);
            Controls.Add(source);
        }

        static Image Blank()
        {
            Bitmap b = new Bitmap(320, 240);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Gray);
                g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SystemFonts.DefaultFont, Brushes.White, 10, 10);
            }
            return b;
        }

        void source_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog od = new OpenFileDialog())
            {
                od.Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp|*.*|*.*";
                if (od.ShowDialog() == DialogResult.OK) SetSource(od.FileName);
            }
        }

        /// <summary>
        /// The image the camera sees.
        /// </summary>
        public void SetSource(string imagefile)
        {
            using (FileStream fs = File.OpenRead(imagefile))
            using (Image i = Image.FromStream(fs))
            {
                finder.Image = new Bitmap(i);
            }
        }

        void capture_Click(object sender, EventArgs e)
        {
            Capture();
        }

        /// <summary>
        /// Writes the picture as a JPEG and closes with OK.
        /// </summary>
        public void Capture()
        {
            if (!Directory.Exists(TargetDirectory)) Directory.CreateDirectory(TargetDirectory);
            FileName = TargetDirectory + "\\" + TargetFileName + ".jpg";
            using (FileStream fs = File.Create(FileName)) finder.Image.Save(fs, ImageFormat.Jpeg);
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Draws a sketch with the pen (mouse) and writes it into the folder as leafname.jpg;
    /// FileName is the file written.
    /// </summary>
    public class form_sketch : form_parent
    {
        public string FileName = "";
        string folder;
        string leafname;
        Bitmap sheet = new Bitmap(320, 320);
        Point last = Point.Empty;
        bool down;
        PictureBox pad = new PictureBox();

        public form_sketch(string leafname, string folder, sketchmode mode)
        {
            this.leafname = leafname;
            this.folder = folder;
            Text = "Sketch";
            ClientSize = new Size(240, 280);
            using (Graphics g = Graphics.FromImage(sheet)) g.Clear(Color.White);
            pad.Dock = DockStyle.Fill;
            pad.Image = sheet;
            pad.MouseDown += delegate (object s, MouseEventArgs e) { down = true; last = e.Location; };
            pad.MouseMove += delegate (object s, MouseEventArgs e) { if (down) { Line(last, e.Location); last = e.Location; } };
            pad.MouseUp += delegate (object s, MouseEventArgs e) { down = false; };
            Controls.Add(pad);
            dlgparts.AddOkCancelDocked(this, delegate (object s, EventArgs e) { Save(); });
        }

        /// <summary>
        /// A stroke of the pen, in the pad's pixels.
        /// </summary>
        public void Line(Point from, Point to)
        {
            using (Graphics g = Graphics.FromImage(sheet))
            using (Pen p = new Pen(Color.Black, 2))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(p, from, to);
            }
            pad.Invalidate();
        }

        /// <summary>
        /// Writes the sketch and closes with OK.
        /// </summary>
        public void Save()
        {
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            FileName = folder + "\\" + leafname + ".jpg";
            using (FileStream fs = File.Create(FileName)) sheet.Save(fs, ImageFormat.Jpeg);
            DialogResult = DialogResult.OK;
        }
    }
}
