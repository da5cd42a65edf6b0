using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DalroRo
{
    /// <summary>
    /// A picture box that leaves out the pixels of its image in TransparentColor, so the parent's
    /// background shows through them. The image is stretched to the box in StretchImage mode and
    /// centred otherwise.
    /// </summary>
    public class PM_TransparentPictureBox : PictureBox
    {
        private Color transparentColor = Color.White;

        public Color TransparentColor
        {
            get { return transparentColor; }
            set { transparentColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Image == null)
            {
                base.OnPaint(e);
                return;
            }
            Rectangle dest;
            if (SizeMode == PictureBoxSizeMode.StretchImage)
                dest = ClientRectangle;
            else
                dest = new Rectangle((ClientSize.Width - Image.Width) / 2, (ClientSize.Height - Image.Height) / 2, Image.Width, Image.Height);
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorKey(transparentColor, transparentColor);
                e.Graphics.DrawImage(Image, dest, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// The parent's colour and background image are painted under the picture.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Parent == null)
            {
                base.OnPaintBackground(e);
                return;
            }
            e.Graphics.Clear(Parent.BackColor);
            if (Parent.BackgroundImage != null)
            {
                e.Graphics.DrawImage(Parent.BackgroundImage, new Rectangle(-Left, -Top, Parent.BackgroundImage.Width, Parent.BackgroundImage.Height));
            }
        }
    }
}
