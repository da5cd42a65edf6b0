// Stand-in of the vendor's light tag library: TagLib.ExifTools.WriteCoordinatesToImage geotags a
// photo (JPEG/TIFF Exif GPS block), written over the NuGet package TagLibSharp. The namespace
// TagLibLight is named by galnevex's using lines only.
using System;
using System.Globalization;

namespace TagLibLight
{
    internal static class NamespaceMarker
    {
    }
}

namespace TagLib
{
    public static class ExifTools
    {
        /// <summary>
        /// Writes latitude and longitude (degrees, south and west negative), altitude (metres) and
        /// the image direction (degrees, true north) into the image's Exif GPS block and saves the
        /// file. A file that is not an image with an Exif block throws.
        /// </summary>
        public static void WriteCoordinatesToImage(string filename, double lat, double lon, double alt, double direction)
        {
            global::TagLib.Image.File file = global::TagLib.File.Create(filename) as global::TagLib.Image.File;
            if (file == null)
                throw new ArgumentException("Not an image file: " + filename);
            try
            {
                global::TagLib.IFD.IFDTag tag = file.GetTag(global::TagLib.TagTypes.TiffIFD, true) as global::TagLib.IFD.IFDTag;
                if (tag == null)
                    throw new ArgumentException("No Exif block in " + filename);
                tag.Latitude = lat;
                tag.Longitude = lon;
                tag.Altitude = alt;

                double dir = direction % 360.0;
                if (dir < 0) dir += 360.0;
                global::TagLib.IFD.IFDStructure gps = tag.GPSIFD;
                gps.SetEntry(0, new global::TagLib.IFD.Entries.StringIFDEntry((ushort)global::TagLib.IFD.Tags.GPSEntryTag.GPSImgDirectionRef, "T"));
                gps.SetEntry(0, new global::TagLib.IFD.Entries.RationalIFDEntry((ushort)global::TagLib.IFD.Tags.GPSEntryTag.GPSImgDirection,
                    new global::TagLib.IFD.Entries.Rational((uint)Math.Round(dir * 100.0), 100)));
                file.Save();
            }
            finally
            {
                file.Dispose();
            }
        }
    }
}
