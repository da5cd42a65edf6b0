namespace Solvarix.MapView.WindowsForms
{
    using Solvarix.MapView.Core;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// A tile image as a Windows Forms bitmap.
    /// </summary>
    public class WindowsFormsImage : ITileImage
    {
        public Bitmap Img;

        public WindowsFormsImage(int width, int height)
        {
            Img = new Bitmap(width, height);
        }

        public WindowsFormsImage(Bitmap img)
        {
            Img = img;
        }

        public void Dispose()
        {
            if (Img != null) Img.Dispose();
            Img = null;
        }
    }

    /// <summary>
    /// Makes WindowsFormsImage tiles for the tile manager.
    /// </summary>
    public class WindowsFormsImageProxy : ITileImageProxy
    {
        public static readonly WindowsFormsImageProxy Instance = new WindowsFormsImageProxy();

        public ITileImage FromStream(Stream stream)
        {
            // The copy does not keep the stream, which GDI+ would otherwise need for the bitmap's life.
            using (Bitmap b = new Bitmap(stream))
                return new WindowsFormsImage(new Bitmap(b));
        }
    }
}
