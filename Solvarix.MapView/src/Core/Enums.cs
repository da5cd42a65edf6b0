/*
 * Three enumerations name coordinate transform and zoom operations, map projection kinds and map
 * provider kinds, with no logic of their own.
 */
using System.Security.Cryptography;

namespace Solvarix.MapView.Core
{
    public enum TransformsType
    {
        None,
        PixelToUser,
        UserToPixel,
        GeographicToUser,
        UserToGeographic,
        UserToBBox,
        UserToBBoxCalc,
        ZoomUp,
        ZoomDown,
        ZoomSet
    }

    public enum projectionType
    {
        /// <summary>
        /// Mercator has value 0, so an unset projectionType field defaults to Mercator, not
        /// Unknown.
        /// </summary>
        Mercator,
        PlaneSquare,
        Unknown
    }

    public enum providerType
    {
        Unknown,
        Tile,
        GetMap
    }
}
