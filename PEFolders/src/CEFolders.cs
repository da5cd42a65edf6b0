using System;
using System.Runtime.InteropServices;

namespace PEFolders
{
    /// <summary>
    /// Summary description for CEFolders.
    /// </summary>
    public static class CEFolders
    {
        //Calling API
        [DllImport("coredll.dll")]
        static extern int SHGetSpecialFolderPath(IntPtr hwndOwner, System.Text.StringBuilder lpszPath,
            int nFolder, int fCreate);

        /// <summary>
        /// Asks the shell for a special folder by CSIDL without creating it (fCreate is 0). The
        /// return value is ignored, so an unknown CSIDL or a failed call yields whatever the buffer
        /// holds, normally an empty string.
        /// </summary>
        public static string getPath(int folderCSIDL)
        {
            // Capacity 255 is the buffer the native call writes into; a longer path would not fit.
            System.Text.StringBuilder p = new System.Text.StringBuilder(255);
            SHGetSpecialFolderPath(IntPtr.Zero, p, folderCSIDL, 0);
            return p.ToString();
        }


        public static string getProgPath()
        {
            return getPath(CSIDL_PROGRAM_FILES);
        }


        public static string getCommonPath()
        {
            // Appended to the Program Files path, e.g. "\Program Files" gives "\Program
            // Files\Common files".
            return getProgPath() + "\\Common files";
        }

        /// <summary>Represents the path to the desktop directory. </summary>
        public const int CSIDL_DESKTOP = 0x0000;
        /// <summary>Represents the path to the Favorites directory. </summary>
        public const int CSIDL_FAVORITES = 0x0006;
        /// <summary>Represents the path to the Fonts directory. </summary>
        public const int CSIDL_FONTS = 0x0014;
        /// <summary>Represents the path to the My Documents directory. </summary>
        public const int CSIDL_PERSONAL = 0x0005;
        /// <summary>Represents the path to the Program Files directory. </summary>
        public const int CSIDL_PROGRAM_FILES = 0x0026;
        /// <summary>Represents the path to the Programs directory. </summary>
        public const int CSIDL_PROGRAMS = 0x0002;
        /// <summary>Represents the path to the Startup directory. </summary>
        public const int CSIDL_STARTUP = 0x0007;
        /// <summary>Represents the path to the Windows directory. </summary>
        public const int CSIDL_WINDOWS = 0x0024;
    }
}
