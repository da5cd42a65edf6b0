using System;
using System.IO;

namespace Solvarix.MapView.Core
{
    /// <summary>
    /// State shared by the map control, the tile manager and the map packs.
    /// </summary>
    public static class Global
    {
        public static TileManager TileManager;

        /// <summary>
        /// Last valid position fix; the host sets it, the map starts there on its first display.
        /// </summary>
        public static Position LastValidPosition = new Position();

        /// <summary>
        /// Bytes downloaded from map servers since the program started.
        /// </summary>
        public static long TransferredBytes;

        /// <summary>
        /// Free bytes on the drive that holds folder (the drive whose root is the longest prefix of
        /// the full path); 0 when it cannot be found.
        /// </summary>
        public static ulong GetAvailableDiscSpace(string folder)
        {
            try
            {
                string full = Path.GetFullPath(folder);
                DriveInfo best = null;
                foreach (DriveInfo d in DriveInfo.GetDrives())
                {
                    string root = d.RootDirectory.FullName;
                    if (full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (best == null || root.Length > best.RootDirectory.FullName.Length))
                        best = d;
                }
                return best == null ? 0 : (ulong)best.AvailableFreeSpace;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Position with a flag telling whether it holds a fix.
    /// </summary>
    public class Position : Coordinate
    {
        public bool Valid;
    }

    /// <summary>
    /// Folder helpers of the map engine; the data folder is the program's map data folder.
    /// </summary>
    public static class primitives
    {
        public static string Folder_MapApplicationData
        {
            get { return PEFolders.PE_folders.Folder_MapApplicationData; }
        }

        public static void checkDirectory(string folder)
        {
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
        }
    }
}
