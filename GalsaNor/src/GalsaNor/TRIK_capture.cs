using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
namespace GalsaNor
{
    /// <summary>
    /// GDI capture through coredll. Every DC obtained with GetDC must be released with ReleaseDC on
    /// the same window handle.
    /// </summary>
    internal static class TRIK_capture
    {
        [DllImport("Coredll.dll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("coredll.dll")]
        internal static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("Coredll.dll")]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("coredll.dll")]
        internal static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("coredll.dll")]
        internal static extern IntPtr CreateDIBSection(IntPtr hdc, IntPtr hdr, uint colors, ref IntPtr pBits, IntPtr hFile, uint offset);

        [DllImport("coredll")]
        internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("coredll.dll")]
        internal static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth,
           int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);

        [DllImport("coredll")]
        internal static extern int DeleteDC(IntPtr hdc);

        [DllImport("coredll.dll")]
        internal static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("coredll")]
        internal static extern IntPtr DeleteObject(IntPtr hObject);

        /// <summary>
        /// Raster operation codes for BitBlt. Only SRCCOPY is passed in the code shown.
        /// </summary>
        private const Int32 SRCCOPY = 0xCC0020;
        private const Int32 SRCAND = 0x8800C6;
        private const Int32 SRCPAINT = 0xEE0086;
        private const Int32 SRCINVERT = 0x660046;


        /// <summary>
        /// Copies rect of what gx shows into a new bitmap at 0,0 and saves it as BMP. The bitmap is
        /// disposed, so nothing is returned.
        /// </summary>
        internal static void Snapshot(string filename, Graphics gx, Rectangle rect)
        {
            Bitmap mybitmap = ControlSnapshot(gx, rect);
            mybitmap.Save(filename, System.Drawing.Imaging.ImageFormat.Bmp);
            mybitmap.Dispose();
        }
        /// <summary>
        /// The caller owns the returned bitmap and must dispose it. What gx (a control's Graphics)
        /// draws is on the screen, so the bitmap's managed Graphics copies rect, in screen
        /// coordinates, from there as the screen capture does.
        /// </summary>
        internal static Bitmap ControlSnapshot(Graphics gx, Rectangle rect)
        {
            return CopyScreen(IntPtr.Zero, rect, rect.Left, rect.Top);
        }
        internal static void Snapshot(string fileName, Rectangle rectangle)
        {
            using (Bitmap myBitmap = CopyScreen(IntPtr.Zero, rectangle, rectangle.Left, rectangle.Top))
            {
                myBitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }
        /// <summary>
        /// Copies w x h pixels of the screen, starting at (x, y) of the window hWnd (of the whole
        /// screen for a zero handle), into a new bitmap. The desktop has no window DCs to blit
        /// from, so Graphics.CopyFromScreen does the copy.
        /// </summary>
        private static Bitmap CopyScreen(IntPtr hWnd, Rectangle rect, int x, int y)
        {
            Point origin = new Point(x, y);
            Control c = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            if (c != null) origin = c.PointToScreen(origin);
            Bitmap bmp = new Bitmap(rect.Width, rect.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(origin, Point.Empty, rect.Size);
            }
            return bmp;
        }
        internal static Bitmap ScreenCapture(string filename, IntPtr hWnd, Rectangle rect)
        {
            try
            {
                // The source origin is 0,0, not rect.X and rect.Y. Only the size of rect is used.
                Bitmap bmp = CopyScreen(hWnd, rect, 0, 0);
                bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Bmp);
                return bmp;
            }
            catch { }
            // Any exception, including one from Save, ends here as a null result.
            return null;

        }
        internal static Bitmap ScreenCapturePNG(string filename, IntPtr hWnd, Rectangle rect)
        {
            Bitmap bmp = CopyScreen(hWnd, rect, 0, 0);
            bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
            return bmp;
        }
        internal static Bitmap ScreenAreaCapture(IntPtr hWnd, Rectangle rect)
        {
            // Unlike ScreenCapture, the copy starts at rect.X and rect.Y in the window.
            return CopyScreen(hWnd, rect, rect.X, rect.Y);
        }
        /// <summary>
        /// The caller must hand the returned DC back through ReleaseControlDC with the same
        /// control.
        /// </summary>
        internal static IntPtr GetControlDC(Control c)
        {
            // The DC is that of the control's managed Graphics (Graphics.FromHdc takes it back).
            Graphics g = c.CreateGraphics();
            IntPtr hDC = g.GetHdc();
            lock (controlGraphics) { controlGraphics[hDC] = g; }
            return hDC;
        }
        internal static void ReleaseControlDC(Control c, IntPtr hDC)
        {
            Graphics g;
            lock (controlGraphics) { if (!controlGraphics.TryGetValue(hDC, out g)) return; controlGraphics.Remove(hDC); }
            g.ReleaseHdc(hDC);
            g.Dispose();
        }
        private static readonly System.Collections.Generic.Dictionary<IntPtr, Graphics> controlGraphics = new System.Collections.Generic.Dictionary<IntPtr, Graphics>();
    }
}
