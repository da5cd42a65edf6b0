/*
 * Provides a fixed palette of named colors, each built once when the class is first used by
 * removing the leading '#' from a six-digit hex string and parsing the rest as one hexadecimal
 * integer for Color.FromArgb.
 */
using System;
using System.Globalization;
using System.Drawing;

namespace PenmapStart
{
    public static class BrimetoColors
    {
        /// <summary>
        /// int.Parse with AllowHexSpecifier rejects a leading '#', so it is stripped first; the six
        /// digits then fill the red, green and blue bytes of the packed integer.
        /// </summary>
        public static Color BlueDark = Color.FromArgb(int.Parse("#002D5B".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color Blue = Color.FromArgb(int.Parse("#00437B".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color BlueMid = Color.FromArgb(int.Parse("#005F9E".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color BlueLight = Color.FromArgb(int.Parse("#009AD9".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color Yellow = Color.FromArgb(int.Parse("#FFBE00".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color GrayLight = Color.FromArgb(int.Parse("#F3F3F7".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color Gray = Color.FromArgb(int.Parse("#363545".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color Green = Color.FromArgb(int.Parse("#4D6F33".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color GreenLight = Color.FromArgb(int.Parse("#72A544".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color Red = Color.FromArgb(int.Parse("#A51D25".Replace("#", ""), NumberStyles.AllowHexSpecifier));
        public static Color Orange = Color.FromArgb(int.Parse("#ff8b00".Replace("#", ""), NumberStyles.AllowHexSpecifier));
    }
}
