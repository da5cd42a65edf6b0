using System;
using System.Drawing;

namespace GalsaNor
{
    /// <summary>
    /// Second half of TRIK_bitmap: single pixel writes (only while the image is locked) and the
    /// shading of the active area used by the see-through buttons and decals.
    /// </summary>
    public partial class TRIK_bitmap
    {
        internal unsafe void SetPixel(int x, int y, Color c)
        {
            PixelData* p = (PixelData*)(pBase + y * width + x * sizeof(PixelData));
            p->red = c.R;
            p->green = c.G;
            p->blue = c.B;
        }

        internal unsafe void XorPixel(int x, int y, Color c)
        {
            PixelData* p = (PixelData*)(pBase + y * width + x * sizeof(PixelData));
            p->red ^= c.R;
            p->green ^= c.G;
            p->blue ^= c.B;
        }

        /// <summary>
        /// Every pixel of the active area becomes grey at half way between white and its own mean,
        /// (255 + (R+G+B)/3)/2, so a colour key can be predicted for a greyed image.
        /// </summary>
        public unsafe void TurnToGrey()
        {
            LockImage();
            if (pBase == null) return;
            for (int y = 0; y < actheight; y++)
            {
                PixelData* p = (PixelData*)(pBase + y * width);
                for (int x = 0; x < actwidth; x++, p++)
                {
                    byte grey = (byte)((255 + (p->red + p->green + p->blue) / 3) / 2);
                    p->red = grey;
                    p->green = grey;
                    p->blue = grey;
                }
            }
            UnlockImage();
        }

        /// <summary>
        /// Blends one colour over the whole active area. Dilution 0 leaves the backdrop clear, 99
        /// covers it.
        /// </summary>
        public void ShadeEven(Color c, int dilution)
        {
            Color[] rows = new Color[actheight];
            for (int i = 0; i < actheight; i++) rows[i] = c;
            ShadeRows(rows, dilution);
        }

        /// <summary>
        /// Same ramp as ROOT_OpaqueButton.ShadeRamp (top rows toward white, bottom rows toward
        /// half), blended over the backdrop by dilution.
        /// </summary>
        public void ShadeRamp(Color c, int dilution, int ramplength, bool bold)
        {
            ShadeRows(RampRows(c, ramplength, bold, false), dilution);
        }

        /// <summary>
        /// The reversed ramp of ROOT_OpaqueButton.ShadeRampRev, for a pushed button.
        /// </summary>
        public void ShadeRampRev(Color c, int dilution, int ramplength, bool bold)
        {
            ShadeRows(RampRows(c, ramplength, bold, true), dilution);
        }

        private Color[] RampRows(Color c, int ramplength, bool bold, bool reverse)
        {
            Color[] rows = new Color[actheight];
            for (int i = 0; i < actheight; i++) rows[i] = c;
            // Below 4 pixels high there is no ramp, as in ROOT_OpaqueButton.
            if (actheight < 4 || ramplength <= 0) return rows;
            if ((2 * ramplength) > actheight) ramplength = actheight / 2;
            int boldness = bold ? 1 : 2;
            int steps = ramplength;
            for (int i = 0; i < ramplength; ++i, --steps)
            {
                rows[i] = reverse ? CommonColor.GetStepToHalf(c, steps, ramplength * boldness)
                    : CommonColor.GetStepToWhite(c, steps, ramplength * boldness);
            }
            steps = 0;
            for (int i = actheight - ramplength; i < actheight; ++i, ++steps)
            {
                rows[i] = reverse ? CommonColor.GetStepToWhite(c, steps, ramplength * boldness)
                    : CommonColor.GetStepToHalf(c, steps, ramplength * boldness);
            }
            return rows;
        }

        /// <summary>
        /// Blends each row's colour over the locked pixels: (colour*dilution + pixel*(99-dilution))/99.
        /// The lock, shade and unlock times go to SOL_global.newtotals.
        /// </summary>
        private unsafe void ShadeRows(Color[] rows, int dilution)
        {
            if (dilution < 0) dilution = 0;
            if (dilution > 99) dilution = 99;
            int keep = 99 - dilution;
            int t1 = Environment.TickCount;
            LockImage();
            if (pBase == null) return;
            int t2 = Environment.TickCount;
            for (int y = 0; y < actheight; y++)
            {
                Color c = rows[y];
                int r = c.R * dilution, g = c.G * dilution, b = c.B * dilution;
                PixelData* p = (PixelData*)(pBase + y * width);
                for (int x = 0; x < actwidth; x++, p++)
                {
                    p->red = (byte)((r + p->red * keep) / 99);
                    p->green = (byte)((g + p->green * keep) / 99);
                    p->blue = (byte)((b + p->blue * keep) / 99);
                }
            }
            int t3 = Environment.TickCount;
            UnlockImage();
            SOL_global.newtotals(t1, t2, t3, Environment.TickCount);
        }
    }
}
