// Stand-in of the Windows CE imaging COM (imaging.dll: the factory, IImage) and of the drawing
// calls made through it, for the desktop: System.Drawing does the work. ImagingFactory.GetImaging
// hands out this factory instead of activating the COM class.
namespace Microsoft.Drawing {
    using System;
    using System.Drawing;

    /// <summary>
    /// The native pixel format numbers of the imaging COM; no caller names one.
    /// </summary>
    public enum PixelFormatID {
    }

    /// <summary>
    /// The one member has System.Drawing's value, so CreateImage can cast it straight back to
    /// PixelFormat.
    /// </summary>
    public enum ImagePixelFormat {
        Format24bppRgb = (int)System.Drawing.Imaging.PixelFormat.Format24bppRgb,
    }

    public interface IImagingFactory {
        uint CreateImageFromFile(string filename, out IImage image);
        Bitmap CreateImage(int width, int height, ImagePixelFormat format);
        IGraphics CreateGraphics(object owner, Image image);
        IBrush CreateSolidBrush(Color color);
    }

    public interface IGraphics : IDisposable {
        void FillRectangle(IBrush brush, Rectangle rect);
        void DrawImage(Image image, Rectangle destRect);
        void DrawImage(Image image, int x, int y, Rectangle srcRect);
    }

    public interface IBrush : IDisposable {
    }

    internal class ImagingFactoryStandIn : IImagingFactory {
        /// <summary>
        /// Always returns 0; a missing or unreadable file throws from File.ReadAllBytes or Bitmap
        /// instead of returning an error code.
        /// </summary>
        public uint CreateImageFromFile(string filename, out IImage image) {
            // Read whole, so that the file is not held open while the image lives.
            image = new StandInImage(new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(filename))));
            return 0;
        }

        public Bitmap CreateImage(int width, int height, ImagePixelFormat format) {
            return new Bitmap(width, height, (System.Drawing.Imaging.PixelFormat)format);
        }

        public IGraphics CreateGraphics(object owner, Image image) {
            // owner is not used; the caller must dispose the returned IGraphics to release the
            // wrapped Graphics.
            return new StandInGraphics(Graphics.FromImage(image));
        }

        public IBrush CreateSolidBrush(Color color) {
            // The caller disposes the brush, which disposes its SolidBrush.
            return new StandInBrush(color);
        }
    }

    internal class StandInImage : IImage, IDisposable {
        /// <summary>
        /// Returned by GetPhysicalDimension, SetImageFlags and PushIntoSink, which this class does
        /// not carry out.
        /// </summary>
        private const uint E_NOTIMPL = 0x80004001;
        private readonly Bitmap bitmap;

        public StandInImage(Bitmap bitmap) {
            this.bitmap = bitmap;
        }

        public uint GetPhysicalDimension(out Size size) {
            size = Size.Empty;
            return E_NOTIMPL;
        }

        /// <summary>
        /// Width and height come from the bitmap and the dpi values from its resolution; the other
        /// ImageInfo fields keep their defaults.
        /// </summary>
        public uint GetImageInfo(out ImageInfo info) {
            info = new ImageInfo();
            info.Width = (uint)bitmap.Width;
            info.Height = (uint)bitmap.Height;
            info.Xdpi = bitmap.HorizontalResolution;
            info.Ydpi = bitmap.VerticalResolution;
            return 0;
        }

        public uint SetImageFlags(UInt32 flags) {
            return E_NOTIMPL;
        }

        /// <summary>
        /// The third argument is not used; the bitmap is scaled into dstRect, and the Graphics made
        /// on the device context is disposed right after.
        /// </summary>
        public uint Draw(IntPtr hdc, ref Rectangle dstRect, IntPtr NULL) {
            using (Graphics g = Graphics.FromHdc(hdc)) {
                g.DrawImage(bitmap, dstRect);
            }
            return 0;
        }

        public uint PushIntoSink() {
            return E_NOTIMPL;
        }

        public uint GetThumbnail(UInt32 thumbWidth, UInt32 thumbHeight, out IImage thumbImage) {
            // Scales to exactly the given size without keeping the aspect ratio: a 100×50 image
            // asked for at 32×32 comes back 32×32.
            thumbImage = new StandInImage(new Bitmap(bitmap, (int)thumbWidth, (int)thumbHeight));
            return 0;
        }

        public void Dispose() {
            // Frees the bitmap; Draw and GetThumbnail must not be called afterwards.
            bitmap.Dispose();
        }
    }

    internal class StandInGraphics : IGraphics {
        private readonly Graphics g;

        public StandInGraphics(Graphics g) {
            this.g = g;
        }

        public void FillRectangle(IBrush brush, Rectangle rect) {
            // The cast means the brush must come from CreateSolidBrush; any other IBrush throws
            // InvalidCastException.
            g.FillRectangle(((StandInBrush)brush).Brush, rect);
        }

        public void DrawImage(Image image, Rectangle destRect) {
            g.DrawImage(image, destRect);
        }

        public void DrawImage(Image image, int x, int y, Rectangle srcRect) {
            // Draws only the srcRect part of the image, at x and y, measured in pixels.
            g.DrawImage(image, x, y, srcRect, GraphicsUnit.Pixel);
        }

        public void Dispose() {
            // Disposes the wrapped Graphics only; the image it drew on stays valid.
            g.Dispose();
        }
    }

    internal class StandInBrush : IBrush {
        public readonly SolidBrush Brush;

        public StandInBrush(Color color) {
            Brush = new SolidBrush(color);
        }

        public void Dispose() {
            Brush.Dispose();
        }
    }
}

namespace galnevex {
    using System.Drawing;

    public static class DrawingTools {
        /// <summary>
        /// A new bitmap of the given part of source, in the source's pixel format.
        /// </summary>
        public static Bitmap CloneBitmap(Bitmap source, int x, int y, int width, int height) {
            // The rectangle must lie inside the source; Bitmap.Clone throws otherwise.
            return source.Clone(new Rectangle(x, y, width, height), source.PixelFormat);
        }
    }
}
