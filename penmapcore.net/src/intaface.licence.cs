using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PEFolders;

namespace penmapcore.net
{
    /// <summary>
    /// The licence statics: the licensed model, the demo days left, the serial file written by
    /// the first-use sequence, and the start-up housekeeping.
    /// </summary>
    public partial class intaface
    {
        /// <summary>
        /// The licensed models; UNKNOWN when there is no valid key.
        /// </summary>
        public enum model
        {
            UNKNOWN,
            educational,
            GPS8LFCFFBA,
            GPS8LGDFFFB,
            GPS8LGEGFBA,
            OperaNova,
        }

        public static string DealerVersionString = "";
        public static string DaysRemainString = "";
        public static int TbHeight;
        public static Rectangle BottomBarRect;

        /// <summary>
        /// The serial file: the serial number and the registration, one a line.
        /// </summary>
        public static string SerialFileName
        {
            get { return PE_folders.Folder_Settings + "\\serial.txt"; }
        }

        /// <summary>
        /// The model the licence key gives; with no key there is no licensed model.
        /// </summary>
        public static model currentmodel
        {
            get { return config.getyek(false, false, false, false, false, new List<string>()); }
        }

        /// <summary>
        /// The lines of the serial file (none when there is no file).
        /// </summary>
        public static List<string> loadserialfile()
        {
            List<string> lines = new List<string>();
            if (!File.Exists(SerialFileName)) return lines;
            foreach (string l in File.ReadAllLines(SerialFileName))
            {
                if (l.Trim().Length > 0) lines.Add(l.Trim());
            }
            return lines;
        }

        /// <summary>
        /// Days left of a demo period of period days, counted from the day the serial was first
        /// entered (the serial file's date, which a later entry keeps); 0 when there is no serial
        /// file. Whether a period applies is the licensed model's (validate).
        /// </summary>
        public static int remdemodays(int period)
        {
            if (!File.Exists(SerialFileName)) return 0;
            int used = (DateTime.Now.Date - File.GetCreationTime(SerialFileName).Date).Days;
            return Math.Max(0, period - used);
        }

        /// <summary>
        /// Start-up housekeeping: makes sure the folders the program writes to exist.
        /// </summary>
        public static void housekeeping()
        {
            foreach (string folder in new string[] { PE_folders.Folder_Settings, PE_folders.Folder_MyPenmap, PE_folders.Folder_Configfiles })
            {
                try
                {
                    if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder)) Directory.CreateDirectory(folder);
                }
                catch
                {
                }
            }
        }
    }
}
