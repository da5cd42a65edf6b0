using System;
using System.Drawing;
using System.IO;

using PEFolders;
using penmapcore.net;

namespace PenmapStart
{
    /// <summary>
    /// The launcher's settings. The share account is the program's SHAREconfig, which loads and
    /// saves itself; the sync choices go to a plain "name=value" file of the launcher's own in the
    /// settings folder. The tiles and the sync wizard reach the form and its interface through the
    /// MainForm and Intaface fields, which the form sets in its constructor.
    /// </summary>
    public static class StarterConfig
    {
        // Cloud layout: <account folder>/<PDT_FOLDER>/*.pdt, with the package folders below it.
        // The package folder names are the local folder names the uploads take theirs from.
        public const string PDT_FOLDER            = "Projects";
        public const string MAPS_FOLDER           = "Maps";
        public const string TEMPLATES_FOLDER      = "configfiles";
        public const string BACKGROUNDMAPS_FOLDER = "BackgroundMaps";

        public static SHAREconfig ShareConfig = new SHAREconfig();
        public static intaface Intaface;
        public static MainForm MainForm;

        // Edit mode lasts for the session only.
        public static bool EditMode;

        public static bool SyncProjects;
        public static bool SyncTemplates;
        public static bool SyncSettings;
        public static bool SyncBackgroundMaps;
        public static bool SyncMaps;

        private static string FileName
        {
            get { return PE_folders.Folder_Settings + "\\StarterConfig.txt"; }
        }

        /// <summary>
        /// A missing or unreadable file leaves the sync choices off.
        /// </summary>
        public static void Load()
        {
            ShareConfig.Load();

            SyncProjects = SyncTemplates = SyncSettings = SyncBackgroundMaps = SyncMaps = false;
            try
            {
                using (TextReader reader = new StreamReader(FileName))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        int k = line.IndexOf('=');
                        if (k < 0) continue;
                        bool value = line.Substring(k + 1).Trim() == "1";
                        switch (line.Substring(0, k).Trim())
                        {
                            case "SyncProjects":       SyncProjects = value; break;
                            case "SyncTemplates":      SyncTemplates = value; break;
                            case "SyncSettings":       SyncSettings = value; break;
                            case "SyncBackgroundMaps": SyncBackgroundMaps = value; break;
                            case "SyncMaps":           SyncMaps = value; break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static void Save()
        {
            ShareConfig.Save();

            try
            {
                using (TextWriter writer = new StreamWriter(FileName, false))
                {
                    writer.WriteLine("SyncProjects=" + (SyncProjects ? "1" : "0"));
                    writer.WriteLine("SyncTemplates=" + (SyncTemplates ? "1" : "0"));
                    writer.WriteLine("SyncSettings=" + (SyncSettings ? "1" : "0"));
                    writer.WriteLine("SyncBackgroundMaps=" + (SyncBackgroundMaps ? "1" : "0"));
                    writer.WriteLine("SyncMaps=" + (SyncMaps ? "1" : "0"));
                }
            }
            catch (Exception e)
            {
                primitives.LaunchpadDiagnostic("StarterConfig.Save failed: " + e.Message);
            }
        }

        /// <summary>
        /// Square start tiles, two side by side across the launcher's 240 px layout width, with
        /// the margin left of, between and right of them. A margin of 5 gives 112 x 112.
        /// </summary>
        public static Size GetTileSize(int tilemargin)
        {
            int side = (240 - 3 * tilemargin) / 2;
            return new Size(side, side);
        }
    }
}
