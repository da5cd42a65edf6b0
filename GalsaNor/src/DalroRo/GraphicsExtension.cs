using System.Drawing;
using System.Drawing.Imaging;

namespace DalroRo
{
	/// <summary>
	/// A control that shows a background image which see-through children (PM_AlphaPanel) blend
	/// over themselves.
	/// </summary>
	public interface IControlBackground
	{
		Image BackgroundImage { get; }
	}

	/// <summary>
	/// Blending of an image at a constant opacity, done by System.Drawing (a colour matrix) where
	/// the device used GDI AlphaBlend.
	/// </summary>
	public static class GraphicsExtension
	{
		/// <summary>
		/// Draws the part of image that lies under the graphics, whose origin is at location in the
		/// image, with opacity 0 (invisible) to 255 (opaque).
		/// </summary>
		public static void AlphaBlend(this Graphics g, Image image, byte opacity, Point location)
		{
			ColorMatrix matrix = new ColorMatrix();
			matrix.Matrix33 = opacity / 255f;
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(matrix);
				g.DrawImage(image, new Rectangle(-location.X, -location.Y, image.Width, image.Height),
					0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
		}
	}
}
