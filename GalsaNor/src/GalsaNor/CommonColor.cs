/*
 * Static helpers that scale each RGB channel of a Color. Lighten and Darken change a channel by a
 * percentage of its own value; the step methods move it position/steps of the way toward white,
 * black or half its value. Each result is built from R, G and B only, so it is fully opaque.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace GalsaNor
{
    /// <summary>
    /// class for color&image manipulation
    /// </summary>
    internal static class CommonColor
    {
        #region Relative Scale
        internal static Color Lighten(Color cc, int percent)
        {
            // Integer arithmetic clamped at 255: R = 200 at 50 percent gives 200 + 100 = 300,
            // clamped to 255. A zero channel stays zero.
            var R = cc.R + cc.R * percent / 100;
            if (R > 255) R = 255;
            var G = cc.G + cc.G * percent / 100;
            if (G > 255) G = 255;
            var B = cc.B + cc.B * percent / 100;
            if (B > 255) B = 255;
            return Color.FromArgb(R, G, B);
        }

        internal static Color Darken(Color cc, int percent)
        {
            // Percentages above 100 would go below zero, hence the clamp; R = 200 at 30 percent
            // gives 140.
            var R = cc.R - cc.R * percent / 100;
            if (R < 0) R = 0;
            var G = cc.G - cc.G * percent / 100;
            if (G < 0) G = 0;
            var B = cc.B - cc.B * percent / 100;
            if (B < 0) B = 0;
            return Color.FromArgb(R, G, B);
        }
        #endregion


        #region Equal Scale
        internal static Color GetStepToWhite(Color c, int position, int steps)
        {
            var r1 = c.R;
            var g1 = c.G;
            var b1 = c.B;

            // Linear step: R = 55 at position 1 of 4 gives 55 + 200 / 4 = 105, and position equal
            // to steps reaches 255. Steps of zero raises DivideByZeroException.
            var rs = (int)((255 - r1) * (position) / (steps));
            var gs = (int)((255 - g1) * (position) / (steps));
            var bs = (int)((255 - b1) * (position) / (steps));

            return Color.FromArgb(r1 + rs, g1 + gs, b1 + bs);
        }

        internal static Color GetStepToBlack(Color c, int position, int steps)
        {
            var r1 = c.R;
            var g1 = c.G;
            var b1 = c.B;

            var rs = (int)((r1) * (position) / (steps));
            var gs = (int)((g1) * (position) / (steps));
            var bs = (int)((b1) * (position) / (steps));

            return Color.FromArgb(r1 - rs, g1 - gs, b1 - bs);
        }

        internal static Color GetStepToHalf(Color c, int position, int steps)
        {
            int r1 = c.R, g1 = c.G, b1 = c.B;
            // The distance covered is the channel minus its half: R = 201 gives 201 - 100 = 101,
            // so position equal to steps lands on 100.
            var rs = ((int)(r1 - (c.R / 2)) * (position) / (steps));
            var gs = ((int)(g1 - (c.G / 2)) * (position) / (steps));
            var bs = ((int)(b1 - (c.B / 2)) * (position) / (steps));
            return Color.FromArgb(r1 - rs, g1 - gs, b1 - bs);
        }
        #endregion

    }
}
