/*
 * Gives pointer-based pixel access to a System.Drawing bitmap and draws Bresenham lines on it.
 * LockImage locks the whole bitmap as 32-bit pixels and keeps the base pointer, and UnlockImage
 * releases it; drawing must happen in between. BresenhamLine locks and unlocks around one line,
 * while BatchLine expects the caller to hold the lock, so many lines can share one lock. Both
 * order the endpoints so that x grows, choose an octant from dx and dy, and pass the error terms
 * to DrawLine or BLine, which step along the major axis.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;
namespace GalsaNor
{
    /// <summary>
    /// Windows CE specific bitmap access.
    /// </summary>
    public partial class TRIK_bitmap
    {
        /// <summary>
        /// With blue first, the layout matches the in-memory byte order of a 32-bit GDI+ pixel, so
        /// a PixelData pointer moves exactly one pixel per increment.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct PixelData
        {
            internal byte blue;
            internal byte green;
            internal byte red;
            internal byte alpha;
            /// <summary>
            /// Arguments come in A, R, G, B order even though the fields are stored B, G, R, A.
            /// </summary>
            public PixelData(byte a, byte r, byte g, byte b)
            {
                blue = b;
                green = g;
                red = r;
                alpha = a;
            }
            public override string ToString()
            {
                return "(" + this.alpha.ToString() + ", " + this.red.ToString() + ", " + this.green.ToString() + ", " + this.blue.ToString() + ")";
            }
        }

        private unsafe byte* pBase = null;
        /// <summary>
        /// These are the cursors for GetPixelNext and SetPixelNext; each is advanced before it is
        /// used.
        /// </summary>
        private unsafe PixelData* pixelDataGet = null;
        private unsafe PixelData* pixelDataSet = null;
        private Bitmap workingBitmap;
        /// <summary>
        /// LockImage sets this to the row length in bytes, computed from the pixel width.
        /// </summary>
        private int width;
        private BitmapData bitmapData;
        /// <summary>
        /// This is the active area for DrawLine's bounds check. It may differ from the bitmap's
        /// size.
        /// </summary>
        private int actwidth;
        int actheight;
        /// <summary>
        /// Shifts bind more loosely than + and -, so this computes (7*shade + ((shade &lt;&lt; n)
        /// &gt;&gt; 15)) &gt;&gt; 3, where n is bits 4 to 7 of pixel. For shade 100, pixel 0x00
        /// gives n = 0 and (700 + 0) &gt;&gt; 3 = 87. Pixel 0xF0 gives n = 15 and (700 + 100)
        /// &gt;&gt; 3 = 100.
        /// </summary>
        public int adjustvalue(int pixel, int shade)
        { 
     
            return ((shade << 3)-shade+(shade<<((pixel&0xF0)>>4)>>15)>>3);

        }

        /// <summary>
        /// A null bitmap leaves the active size at 0 by 0, so DrawLine then draws no line.
        /// </summary>
        public unsafe TRIK_bitmap(System.Drawing.Bitmap inputBitmap)
        {
            workingBitmap = inputBitmap;
            if (workingBitmap != null)
            {
                actwidth = workingBitmap.Width;
                actheight = workingBitmap.Height;
            }            
        }
        /// <summary>
        /// The active size is taken as given and is not compared with the bitmap's real dimensions.
        /// </summary>
        public unsafe TRIK_bitmap(System.Drawing.Bitmap inputBitmap, int activewidth, int activeheight)
        {
            workingBitmap = inputBitmap;
            actwidth = activewidth;
            actheight = activeheight;
        }
        /// <summary>
        /// With pred 1, x runs from x1 to x2 and RX is y; with pred 0, y runs from y1 to y2 and RX
        /// is x. The caller must order the endpoints so that the stepped coordinate rises. Each
        /// step plots a pixel. While e is negative it then adds e_noinc; otherwise it moves RX by
        /// incdec and adds e_inc.
        /// </summary>
        private void DrawLine(int x1, int y1, int x2, int y2, int pred, int incdec,
            Color c, ref int e, ref int e_inc, ref int e_noinc, bool xor)
        {
            // The check uses actwidth and actheight, not the bitmap size, and draws nothing if
            // either endpoint is outside.
            if (Math.Min(x1, x2) < 0 || Math.Min(y1, y2) < 0 || Math.Max(x1, x2) >= actwidth || Math.Max(y1, y2) >= actheight) return;
            int R, S, RX;
            if (pred == 1)
            {//based on abs(y2-y1)>abs(x2 -x1)?
                R = x1;
                S = x2;
                RX = y1;
            }
            else
            {
                R = y1;
                S = y2;
                RX = x1;
            }
            for (int i = R; i <= S; i++)
            {
                if (pred != 0)
                {
                    SetPixel(i, RX, c, xor);
                }
                else
                {
                    SetPixel(RX, i, c, xor);
                }
                if (e < 0)
                    e = e + e_noinc;
                else
                {
                    RX += incdec;
                    e = e + e_inc;
                }
            }

        }

        /// <summary>
        /// The original method by Bresenham.
        /// </summary>
        /// <param name="FromX">Starting down top X</param>
        /// <param name="FromY">Starting down top Y</param>
        /// <param name="ToX">Ending Down top X</param>
        /// <param name="ToY">Ending Down top Y</param>
        internal void BresenhamLine(int FromX, int FromY, int ToX, int ToY, Color c, bool xor)
        {
            // e1 and e2 are the pred values for x-major and y-major stepping; incy of -1 is used
            // when y falls as x rises.
            int incx = 1, incy = -1;
            int e1 = 1, e2 = 0;
            int e, incdec;
            int e_inc_dec_x, e_noinc_nodec_x;
            int e_inc_dec_y, e_noinc_nodec_y;
            int dx, dy;
            int curtemp, temp, i;
            int x1 = FromX, y1 = FromY, x2 = ToX, y2 = ToY;
            LockImage();
            // Swapping both points together keeps dx non-negative, so only the sign of dy decides
            // the octant.
            if (x1 > x2)
            {
                temp = x1; x1 = x2; x2 = temp;
                temp = y1; y1 = y2; y2 = temp;
            }
            dx = x2 - x1; dy = y2 - y1;
            // Vertical and horizontal lines are plotted directly, without DrawLine's bounds check.
            // They unlock before returning so the bitmap does not stay locked.
            if (dx == 0)//vertical line -no need to draw left/right pixels.
            {
                if (y1 > y2) { temp = y1; y1 = y2; y2 = temp; }
                curtemp = y1;
                for (; curtemp <= y2; curtemp++) SetPixel(x1, curtemp, c, xor);
                UnlockImage();
                return;
            }
            if (dy == 0)//Horizontal line -no need to draw left/right pixels.
            {
                curtemp = x1;
                for (; curtemp <= x2; curtemp++) SetPixel(curtemp, y1, c, xor);
                UnlockImage();
                return;
            }
            // These branches are not else-if, yet only one draws: dx is above 0 here, and the
            // branches that negate dy come after every dy > 0 test, so the remaining dy < 0 tests
            // then fail. DrawLine's e_inc receives 2*(dy-dx) and its e_noinc receives 2*dy, which
            // are the usual Bresenham step terms.
            if ((dy < dx) && (dy > 0))
            {

                e_inc_dec_x = 2 * dy;
                e = 2 * dy - dx;
                e_noinc_nodec_x = 2 * (dy - dx);
                DrawLine(x1, y1, x2, y2, e1, incx, c, ref e, ref e_noinc_nodec_x, ref e_inc_dec_x, xor);
            }
            // With dy equal to dx, e starts at dx and the step term is 0, so e never goes negative
            // and RX moves on every pixel, drawing a 45-degree diagonal.
            if ((dy == dx) && (dy > 0))
            {
                //octant 2
                e_inc_dec_x = 2 * dy;
                e = 2 * dy - dx;
                e_noinc_nodec_x = 2 * (dy - dx);
                DrawLine(x1, y1, x2, y2, e1, incx, c, ref e, ref e_noinc_nodec_x, ref e_inc_dec_x, xor);
            }
            if ((dy > dx) && (dy > 0))
            {
                e_inc_dec_x = 2 * dx;
                e = 2 * dx - dy;
                e_noinc_nodec_x = 2 * (dx - dy);
                DrawLine(x1, y1, x2, y2, e2, incx, c, ref e, ref e_noinc_nodec_x, ref e_inc_dec_x, xor);
            }
            if ((-dy < dx) && (dy < 0))
            {
                dy = -dy;
                e_inc_dec_x = 2 * dy;
                e = 2 * dy - dx;
                e_noinc_nodec_x = 2 * (dy - dx);
                DrawLine(x1, y1, x2, y2, e1, incdec = incy, c, ref e, ref e_noinc_nodec_x, ref e_inc_dec_x, xor);
            }
            if ((dy == -dx) && (dy < 0))
            {
                //octant 8
                dy = -dy;
                e_inc_dec_x = 2 * dy;
                e = 2 * dy - dx;
                e_noinc_nodec_x = 2 * (dy - dx);
                DrawLine(x1, y1, x2, y2, e1, incdec = incy, c, ref e, ref e_noinc_nodec_x, ref e_inc_dec_x, xor);

            }
            // For a steep line going up, dx is negated so the same formulas give a start error of
            // 2*dx - |dy|. The endpoints are passed reversed, so y runs up from y2 to y1 while x
            // falls by incy. For (0,5) to (2,0): e starts at -1 with terms -6 and 4, and the
            // pixels plotted are (2,0), (2,1), (1,2), (1,3), (0,4), (0,5).
            if ((-dy > dx) && (dy < 0))
            {
                dx = -dx;
                e_inc_dec_x = -(2 * dx);
                e = -(2 * dx) + dy;
                e_noinc_nodec_x = -2 * (dx - dy);
                DrawLine(x2, y2, x1, y1, e2, incdec = incy, c, ref e, ref e_noinc_nodec_x, ref e_inc_dec_x, xor);
            }

            UnlockImage();
        }
        /// <summary>
        /// Steps the same way as DrawLine, but has no bounds check and no xor, takes e by value,
        /// and calls the three-argument SetPixel.
        /// </summary>
        private void BLine(int x1, int y1, int x2, int y2, int pred, int incdec,
            Color c, int e, int e_inc, int e_noinc)
        {
            int R, S, RX;
            if (pred == 1)
            {//based on abs(y2-y1)>abs(x2 -x1)?
                R = x1;
                S = x2;
                RX = y1;
            }
            else
            {
                R = y1;
                S = y2;
                RX = x1;
            }
            for (int i = R; i <= S; i++)
            {
                if (pred != 0)
                {
                    SetPixel(i, RX, c);
                }
                else
                {
                    SetPixel(RX, i, c);
                }
                if (e < 0)
                    e += e_noinc;
                else
                {
                    RX += incdec;
                    e += e_inc;
                }
            }

        }
        /// <summary>
        /// Draws a line on the given bitmap.  Only draws on one bitmap per locking operation.
        /// This method is a batch operation performed after locking and before unlocking.
        /// </summary>
        /// <param name="FromX">Starting down top X</param>
        /// <param name="FromY">Starting down top Y</param>
        /// <param name="ToX">Ending Down top X</param>
        /// <param name="ToY">Ending Down top Y</param>
        internal void BatchLine(Color c, int FromX, int FromY, int ToX, int ToY)
        {
            int incx = 1, incy = -1;
            int e, e1 = 1, e2 = 0, incdec;
            int e_inc_dec_x, e_noinc_nodec_x;
            int e_inc_dec_y, e_noinc_nodec_y;
            int dx, dy;
            int curtemp, temp, i;
            int x1 = FromX, y1 = FromY, x2 = ToX, y2 = ToY;
            // Uses the same normalisation and octant tests as BresenhamLine, but each branch
            // returns. No lock is taken here, so LockImage must already have been called.
            if (x1 > x2)
            {
                temp = x1; x1 = x2; x2 = temp;
                temp = y1; y1 = y2; y2 = temp;
            }
            dx = x2 - x1; dy = y2 - y1;

            if (dx == 0)
            {
                if (y1 > y2) { temp = y1; y1 = y2; y2 = temp; }
                curtemp = y1;
                for (; curtemp <= y2; curtemp++) SetPixel(x1, curtemp, c, false);
                return;
            }
            if (dy == 0)
            {
                curtemp = x1;
                for (; curtemp <= x2; curtemp++) SetPixel(curtemp, y1, c, false);
                return;
            }
            if ((dy < dx) && (dy > 0))
            {
                e_inc_dec_x = 2 * dy;
                e = 2 * dy - dx;
                e_noinc_nodec_x = 2 * (dy - dx);
                BLine(x1, y1, x2, y2, e1, incx, c, e, e_noinc_nodec_x, e_inc_dec_x);
                return;
            }
            if ((dy == dx) && (dy > 0))
            {
                //octant 2
                e_inc_dec_x = 2 * dy;
                e = 2 * dy - dx;
                e_noinc_nodec_x = 2 * (dy - dx);
                BLine(x1, y1, x2, y2, e1, incx, c, e, e_noinc_nodec_x, e_inc_dec_x);
                return;
            }
            if ((dy > dx) && (dy > 0))
            {
                e_inc_dec_x = 2 * dx;
                e = 2 * dx - dy;
                e_noinc_nodec_x = 2 * (dx - dy);
                BLine(x1, y1, x2, y2, e2, incx, c, e, e_noinc_nodec_x, e_inc_dec_x);
                return;
            }
            if ((-dy < dx) && (dy < 0))
            {
                dy = -dy;
                e_inc_dec_x = 2 * dy;
                e = 2 * dy - dx;
                e_noinc_nodec_x = 2 * (dy - dx);
                BLine(x1, y1, x2, y2, e1, incdec = incy, c, e, e_noinc_nodec_x, e_inc_dec_x);
                return;
            }
            if ((dy == -dx) && (dy < 0))
            {
                //octant 8
                dy = -dy;
                e_inc_dec_x = 2 * dy;
                e = 2 * dy - dx;
                e_noinc_nodec_x = 2 * (dy - dx);
                BLine(x1, y1, x2, y2, e1, incdec = incy, c, e, e_noinc_nodec_x, e_inc_dec_x);
                return;
            }
            if ((-dy > dx) && (dy < 0))
            {
                dx = -dx;
                e_inc_dec_x = -(2 * dx);
                e = -(2 * dx) + dy;
                e_noinc_nodec_x = -2 * (dx - dy);
                BLine(x2, y2, x1, y1, e2, incdec = incy, c, e, e_noinc_nodec_x, e_inc_dec_x);
                return;
            }
        }
        /// <summary>
        /// Locks the whole bitmap read-write as Format32bppRgb. Each call must be paired with
        /// UnlockImage before the bitmap is locked again.
        /// </summary>
        internal unsafe void LockImage()
        {
            try
            {
                Rectangle bounds = new Rectangle(Point.Empty, workingBitmap.Size);
                // sizeof(PixelData) is 4, so a 30-pixel row gives 120 bytes, which is already a
                // multiple of 4, and the rounding leaves it unchanged.
                width = bounds.Width * sizeof(PixelData);
                if (width % 4 != 0) width = 4 * (width / 4 + 1);

                bitmapData = workingBitmap.LockBits(bounds, ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
                pBase = (byte*)bitmapData.Scan0.ToPointer();
            }

            catch (Exception e)
            {
                // The failure is caught here, so pBase keeps its earlier value; a message is shown
                // only when SOL_global.Reporting is set.
                if (SOL_global.Reporting)MessageBox.Show(AATools.GetTrText("_gl_Exception")+e.Message);
            }
        }
        internal unsafe void UnlockImage()
        {
            try
            {
                // bitmapData and pBase are cleared after unlocking so the old pointer is not
                // reused. If UnlockBits throws, both keep their values.
                workingBitmap.UnlockBits(bitmapData);
                bitmapData = null;
                pBase = null;
            }
            catch (Exception e)
            {
                if (SOL_global.Reporting) MessageBox.Show(AATools.GetTrText("_gl_Exception") + e.Message);
            }
        }

        internal unsafe Color GetPixelNext()
        {
            // The cursor advances before reading, so it must point one pixel before the first
            // pixel to read. The alpha byte is not read; the color is built from R, G and B.
            pixelDataGet++;
            return Color.FromArgb(pixelDataGet->red, pixelDataGet->green, pixelDataGet->blue);
        }

        internal void SetPixel(int x, int y, Color c, bool xor)
        {
            if (xor) { XorPixel(x, y, c); return; }
            SetPixel(x, y, c);
        }

        internal unsafe void SetPixelNext(Color color)
        {
            // The cursor advances before writing; only R, G and B are stored, so the pixel's
            // fourth byte keeps its value.
            pixelDataSet++;
            pixelDataSet -> red = color.R;
            pixelDataSet -> green = color.G;
            pixelDataSet -> blue = color.B;
        }
        internal unsafe void SetPixelNext(byte A,byte R,byte G,byte B)
        {
            // The A argument is not stored; like the Color overload, this writes only the color
            // bytes of the next pixel.
            pixelDataSet++;
            pixelDataSet->red = R;
            pixelDataSet->green = G;
            pixelDataSet->blue = B;
        }

    }
}
