namespace Microsoft.Drawing {
    using System;
    using System.Runtime.InteropServices;

    using Microsoft.WindowsCE.Forms;


    /// <summary>
    /// Members are dispatched by vtable slot, so their order must match the native interface;
    /// reordering or inserting one makes every later call reach the wrong method.
    /// </summary>
    [ComVisible(true), ComImport]
    [Guid("327ABDA9-072B-11d3-9D7B-0000F81EF32E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImage {
        uint GetPhysicalDimension(out System.Drawing.Size size);
        uint GetImageInfo(out Microsoft.Drawing.ImageInfo info);
        uint SetImageFlags(UInt32 flags);
        uint Draw(IntPtr hdc, ref System.Drawing.Rectangle dstRect, IntPtr NULL);
        uint PushIntoSink();
        uint GetThumbnail(UInt32 thumbWidth, UInt32 thumbHeight, out IImage thumbImage);
    }

    /// <summary>
    /// Same slot rule as IImage: keep the member order as declared.
    /// </summary>
    [ComVisible(true), ComImport]
    [Guid("327ABDAA-072B-11d3-9D7B-0000F81EF32E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBitmapImage {
        uint GetSize(out System.Drawing.Size size);
        uint GetPixelFormatID(out Microsoft.Drawing.PixelFormatID pixelFormat);
        uint LockBits(ref System.Drawing.Rectangle rect, uint flags, Microsoft.Drawing.PixelFormatID pixelFormat, out BitmapData lockedBitmapData);
        uint UnlockBits(ref BitmapData lockedBitmapData);
        uint GetPalette();
        uint SetPalette();
    }

    /// <summary>
    /// Numbered 0 to 3 by position; the native side reads the number, so keep the order.
    /// </summary>
    public enum BufferDisposalFlag {
        BufferDisposalFlagNone,
        BufferDisposalFlagGlobalFree,
        BufferDisposalFlagCoTaskMemFree,
        BufferDisposalFlagUnmapView,
    }

    public enum InterpolationHint {
        InterpolationHintDefault,               // default uses hardware if present
        InterpolationHintNearestNeighbor,       // logically action will be either pixel dropping or replication
        InterpolationHintBilinear,              // use 2x2 linear interpolation
        InterpolationHintAveraging,             // calculate the average of a source pixels action -  i.e. 1/2 in each source pixel contributes to destination
        InterpolationHintBicubic,               // use 4x4 bicubic interpolation
    }

    /// <summary>
    /// The four uints hold the 16-byte codec GUID (4 × 4 bytes) so the struct keeps its native size
    /// and field offsets.
    /// </summary>
    public struct ImageInfo {

        public uint GuidPart1;                  // source codec Guid Id
        public uint GuidPart2;                  // source codec Guid Id
        public uint GuidPart3;                  // source codec Guid Id
        public uint GuidPart4;                  // source codec Guid Id

        public Microsoft.Drawing.PixelFormatID pixelFormat;     // pixelformat of a BitmapImage - if valid
        public uint Width;                      // image width in pixels
        public uint Height;                     // image height in pixels
        public uint TileWidth;                  // if valid, width of tiles
        public uint TileHeight;                 // if valid, height of tiles
        public Double Xdpi;                     // x axis pixels per inch
        public Double Ydpi;                     // y axis pixels per inch
        public uint Flags;                      // flags conveying codec capability
    }


    /// <summary>
    /// Filled by LockBits and handed back to UnlockBits, so field order and widths must match the
    /// native layout.
    /// </summary>
    public struct BitmapData {
        public uint Width;                  // logical display width in pixels
        public uint Height;                 // logical display height in pixels
        /// <summary>
        /// Signed: a negative stride steps upward from Scan0.
        /// </summary>
        public Int32 Stride;                 // delta in bytes from one top-to-bottom pixel to corresponding next pixel
        public PixelFormatID PixelFormat;   // generally will follow pixelFormat of image but specific codecs may choose to override
        public IntPtr Scan0;                // pointer to top left pixel of the display image (image[0][0])
        public IntPtr Reserved;             // reserved, codec private info
    }
}
