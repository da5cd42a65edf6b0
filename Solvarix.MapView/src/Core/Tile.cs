using System;
using System.IO;

namespace Solvarix.MapView.Core
{
    /// <summary>
    /// An image of a tile, as the user interface toolkit holds it.
    /// </summary>
    public interface ITileImage : IDisposable
    {
    }

    /// <summary>
    /// Turns downloaded or stored bytes into tile images of the user interface toolkit.
    /// </summary>
    public interface ITileImageProxy
    {
        /// <summary>
        /// The image in the stream; throws when the stream holds no image.
        /// </summary>
        ITileImage FromStream(Stream stream);
    }

    /// <summary>
    /// A tile held in memory by the map control.
    /// </summary>
    public class Tile : IDisposable
    {
        public enum TileState
        {
            Disposed,
            Present,
            LowResolution
        }

        public Descriptor Descriptor;
        public ITileImage Image;
        public TileState State;

        /// <summary>
        /// Render passes since the tile was last drawn.
        /// </summary>
        public int Age;

        public Tile(Descriptor descriptor, ITileImage image, TileState state)
        {
            Descriptor = descriptor;
            Image = image;
            State = state;
        }

        public void Dispose()
        {
            if (Image != null) Image.Dispose();
            Image = null;
            State = TileState.Disposed;
        }
    }
}
