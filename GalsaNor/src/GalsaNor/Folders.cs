using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GalsaNor
{
    /// <summary>
    /// Looks up special folder paths by CSIDL through SHGetSpecialFolderPath.
    /// </summary>
    public static class Folders
    {
        #region Constants
        /// <summary>
        /// CSIDL values as defined by the Windows shell. Other CSIDL values may also be passed to
        /// getPath.
        /// </summary>
        public const int CSIDL_DESKTOP = 0x0000;//<desktop>
        public const int CSIDL_FAVORITES = 0x0006;//<user name>\Favorites
        public const int CSIDL_FONTS = 0x0014;
        public const int CSIDL_PERSONAL = 0x0005;//    <user name>\My Documents
        public const int CSIDL_PROGRAM_FILES = 0x0026;
        public const int CSIDL_PROGRAMS = 0x0002;//<user name>\Start Menu\Programs
        public const int CSIDL_STARTUP = 0x0007;//<user name>\Start Menu\Programs\StartUp
        public const int CSIDL_WINDOWS = 0x0024;

        #endregion
        #region SDKCalls
        [DllImport("coredll.dll")]
        static extern int SHGetSpecialFolderPath(
          IntPtr hwndOwner,
          System.Text.StringBuilder lpszPath,
          int nFolder,
          int fCreate
      );
        #endregion
        #region Functions

        /// <summary>
        /// Retrieves the path of a specified folder.
        /// </summary>
        public static string getPath(int folderCSIDL)
        {
            // an empty StringBuilder, which will be filled in by returned CSIDL folder requested.
            System.Text.StringBuilder path = new System.Text.StringBuilder(255);
            //call with first parameter 'NULL'
            SHGetSpecialFolderPath(IntPtr.Zero, path, folderCSIDL, 0);
            // If the call fails or the folder is unknown, the buffer stays empty and an empty
            // string is returned.
            return path.ToString();
        }
        public static string getProgPath()
        { 
            return getPath(CSIDL_PROGRAM_FILES);
        }
        public static string getCommonPath()
        { 
            // Builds the path from Program Files plus a fixed subfolder. The folder is not checked
            // to exist.
            return getProgPath()+"\\Common files"; 
        }
        #endregion
    }
}
