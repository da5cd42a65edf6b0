/*
 * Shows an image in a resizable form, scaled to fit with its aspect ratio kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// Shows an image file fitted to the form; cleanup releases it after Show_Dialog.
    /// </summary>
    public class form_viewimage : form_parent
    {
        PictureBox PB_Image = new PictureBox();

        public form_viewimage(string path)
        {
            dlgparts.MakeDialog(this, "form_viewimage", System.IO.Path.GetFileName(path), Point.Empty);
            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new Size(320, 320);
            PB_Image.Dock = DockStyle.Fill;
            PB_Image.SizeMode = PictureBoxSizeMode.Zoom;
            // Image.FromFile keeps the file locked while the image lives, so a copy is made and
            // the loaded image is disposed at once, which frees the file while the form is open. A
            // file that cannot be read leaves the picture empty, and the form still opens.
            try
            {
                using (Image img = Image.FromFile(path))
                {
                    PB_Image.Image = new Bitmap(img);
                }
            }
            catch
            {
            }
            Controls.Add(PB_Image);
        }

        /// <summary>
        /// Disposes the bitmap copy first, then the form; the form must not be used afterwards.
        /// </summary>
        public void cleanup()
        {
            if (PB_Image.Image != null)
            {
                PB_Image.Image.Dispose();
                PB_Image.Image = null;
            }
            Dispose();
        }
    }
}
