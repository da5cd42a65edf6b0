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
        /// Copies rect from gx into a new bitmap at 0,0 and saves it as BMP. The bitmap is
        /// disposed, so nothing is returned.
        /// </summary>
        internal static void Snapshot(string filename, Graphics gx, Rectangle rect)
        {
            Bitmap mybitmap = new Bitmap(rect.Width, rect.Height);
            Graphics newg = Graphics.FromImage(mybitmap);
            BitBlt(newg.GetHdc(), 0, 0, rect.Width, rect.Height,
                gx.GetHdc(), rect.Left, rect.Top, (uint)SRCCOPY);
            mybitmap.Save(filename, System.Drawing.Imaging.ImageFormat.Bmp);
            mybitmap.Dispose();
            newg.Dispose();
        }
        /// <summary>
        /// The caller owns the returned bitmap and must dispose it.
        /// </summary>
        internal static Bitmap ControlSnapshot(Graphics gx, Rectangle rect)
        {
            Bitmap mybitmap = new Bitmap(rect.Width, rect.Height);
            Graphics newg = Graphics.FromImage(mybitmap);
            BitBlt(newg.GetHdc(), 0, 0, rect.Width, rect.Height,
                gx.GetHdc(), rect.Left, rect.Top, (uint)SRCCOPY);
            newg.Dispose();
            return mybitmap;
        }
        internal static void Snapshot(string fileName, Rectangle rectangle)
        {
            // A zero window handle gives the DC of the whole screen. It is released with the same
            // zero handle after the using blocks end.
            IntPtr hDC = GetDC(IntPtr.Zero);
            using (Bitmap myBitmap = new Bitmap(rectangle.Width, rectangle.Height))
            {
                using (Graphics g = Graphics.FromHdc(hDC))
                {
                    using (Graphics gx = Graphics.FromImage(myBitmap))
                    {
                        BitBlt(gx.GetHdc(), 0, 0, rectangle.Width, rectangle.Height,
                            g.GetHdc(), rectangle.Left, rectangle.Top, (uint)SRCCOPY);
                        myBitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);

                    }
                }
            }
            ReleaseDC(IntPtr.Zero, hDC);
        }
        internal static Bitmap ScreenCapture(string filename, IntPtr hWnd, Rectangle rect)
        {
            try
            {
                IntPtr _hDc;
                IntPtr _hdcMemory;
                IntPtr hbmScreen;
                _hDc = GetDC(hWnd);
                _hdcMemory = CreateCompatibleDC(_hDc);
                // A zero handle here means the bitmap could not be created. All three capture
                // methods then return null.
                hbmScreen = CreateCompatibleBitmap(_hDc, rect.Width, rect.Height);
                if (hbmScreen != IntPtr.Zero)
                {
                    IntPtr obj = SelectObject(_hdcMemory, hbmScreen);
                    // The source origin is 0,0, not rect.X and rect.Y. Only the size of rect is
                    // used.
                    BitBlt(_hdcMemory, 0, 0, rect.Width, rect.Height, _hDc, 0, 0, (uint)SRCCOPY);
                    // The original bitmap is selected back before DeleteDC, so hbmScreen is no
                    // longer in a DC when it is converted and deleted.
                    SelectObject(_hdcMemory, obj);
                    DeleteDC(_hdcMemory);
                    ReleaseDC(hWnd, _hDc);
                    // FromHbitmap builds a managed copy, so the GDI bitmap can be deleted right
                    // after.
                    Bitmap bmp = System.Drawing.Image.FromHbitmap(hbmScreen);
                    DeleteObject(hbmScreen);
                    bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Bmp);
                    return bmp;
                }
            }
            catch { }
            // Any exception, including one from Save, ends here as a null result.
            return null;

        }
        internal static Bitmap ScreenCapturePNG(string filename, IntPtr hWnd, Rectangle rect)
        {
            IntPtr _hDc;
            IntPtr _hdcMemory;
            IntPtr hbmScreen;
            _hDc = GetDC(hWnd);
            _hdcMemory = CreateCompatibleDC(_hDc);
            hbmScreen = CreateCompatibleBitmap(_hDc, rect.Width, rect.Height);
            if (hbmScreen != IntPtr.Zero)
            {
                IntPtr obj = SelectObject(_hdcMemory, hbmScreen);
                BitBlt(_hdcMemory, 0, 0, rect.Width, rect.Height, _hDc, 0, 0, (uint)SRCCOPY);
                SelectObject(_hdcMemory, obj);
                DeleteDC(_hdcMemory);
                ReleaseDC(hWnd, _hDc);
                Bitmap bmp = System.Drawing.Image.FromHbitmap(hbmScreen);
                DeleteObject(hbmScreen);
                bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
                return bmp;
            }
            return null;
        }
        internal static Bitmap ScreenAreaCapture(IntPtr hWnd, Rectangle rect)
        {
            IntPtr _hDc;
            IntPtr _hdcMemory;
            IntPtr hbmScreen;
            _hDc = GetDC(hWnd);
            _hdcMemory = CreateCompatibleDC(_hDc);
            hbmScreen = CreateCompatibleBitmap(_hDc, rect.Width, rect.Height);
            if (hbmScreen != IntPtr.Zero)
            {
                IntPtr obj = SelectObject(_hdcMemory, hbmScreen);
                // Unlike ScreenCapture, the copy starts at rect.X and rect.Y in the window.
                BitBlt(_hdcMemory, 0, 0, rect.Width, rect.Height, _hDc, rect.X, rect.Y, (uint)SRCCOPY);
                SelectObject(_hdcMemory, obj);
                DeleteDC(_hdcMemory);
                ReleaseDC(hWnd, _hDc);
                Bitmap bmp = System.Drawing.Image.FromHbitmap(hbmScreen);
                DeleteObject(hbmScreen);
                return bmp;
            }
            return null;
        }
        /// <summary>
        /// The caller must hand the returned DC back through ReleaseControlDC with the same
        /// control.
        /// </summary>
        internal static IntPtr GetControlDC(Control c)
        {
            return GetDC(c.Handle);
        }
        internal static void ReleaseControlDC(Control c, IntPtr hDC)
        {
            ReleaseDC(c.Handle, hDC);
        }
    }
}
