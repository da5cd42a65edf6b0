using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GalsaNor;
using PEFolders;

namespace penmapcore.net
{
    /// <summary>
    /// The export and import menus' file work: names in the export folder, the file choice
    /// for imports, and the imported items put into the survey.
    /// </summary>
    public partial class intaface
    {
        /// <summary>
        /// The survey's name for export files: the survey file's name without extension, else
        /// "survey".
        /// </summary>
        public string ExportBaseName()
        {
            string name = "";
            if (global.lastfilename != null && global.lastfilename.Length > 0) name = Path.GetFileNameWithoutExtension(SafePath.GetFileName(global.lastfilename));
            return name.Length > 0 ? name : "survey";
        }

        /// <summary>
        /// basename + suffix in the export folder, the folder made when missing.
        /// </summary>
        public string ExportPath(string suffix)
        {
            string folder = PE_folders.Folder_Export;
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return folder + "\\" + ExportBaseName() + suffix;
        }

        /// <summary>
        /// Lets the user choose a file of the filter ("Text|*.a;*.b|..."; its pair filterindex)
        /// in folder, or returns null.
        /// </summary>
        string ImportPick(string filter)
        {
            string folder = PE_folders.Folder_Import;
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            FileDialogResult fdr = OpenDialog(folder, filter, 0);
            if (fdr.Dialogresult != DialogResult.OK || !File.Exists(fdr.FileName)) return null;
            return fdr.FileName;
        }

        /// <summary>
        /// Reads the chosen file with reader and adds what it holds to the survey, then shows it
        /// all; a file that cannot be read says so.
        /// </summary>
        void ImportFile(string filename, Func<string, List<exchangeitem>> reader, string method)
        {
            if (filename == null) return;
            List<exchangeitem> items;
            try
            {
                items = reader(filename);
            }
            catch (Exception ex)
            {
                primitives.diagnostic("import " + filename + ": " + ex.Message);
                messx_SimpleWarning(AATools.GetTrText("_ImportFailed", "Import failed") + "\r\n" + SafePath.GetFileName(filename), AATools.GetTrText("_Import", "Import"));
                return;
            }
            exchange.ToStore(st, items, method);
            zoomlimits();
            SendTopMessageStripEvent(SafePath.GetFileName(filename) + ": " + items.Count, true, 5000, false);
        }

        /// <summary>
        /// Writes the export with writer to path and says where.
        /// </summary>
        bool ExportFile(string path, Action<string, List<exchangeitem>> writer, bool silent)
        {
            try
            {
                writer(path, exchange.FromStore(st));
            }
            catch (Exception ex)
            {
                primitives.diagnostic("export " + path + ": " + ex.Message);
                if (!silent) messx_SimpleWarning(AATools.GetTrText("_ExportFailed", "Export failed") + "\r\n" + path, AATools.GetTrText("_Export", "Export"));
                return false;
            }
            if (!silent) SendTopMessageStripEvent(AATools.GetTrText("_Exported", "Exported") + " " + path, true, 5000, false);
            return true;
        }

        /// <summary>
        /// The files in folder that match the filter's pattern pair filterindex (all files when the
        /// filter holds none), sorted by name.
        /// </summary>
        public static List<string> FilesForFilter(string folder, string filter, int filterindex)
        {
            List<string> patterns = new List<string>();
            string[] parts = (filter ?? "").Split('|');
            if (parts.Length >= 2)
            {
                int pi = 2 * filterindex + 1;
                if (pi >= parts.Length) pi = 1;
                patterns.AddRange(parts[pi].Split(';'));
            }
            else
            {
                patterns.Add("*.*");
            }
            List<string> files = new List<string>();
            if (!Directory.Exists(folder)) return files;
            foreach (string p in patterns)
            {
                foreach (string f in Directory.GetFiles(folder, p.Trim()))
                {
                    if (!files.Contains(f)) files.Add(f);
                }
            }
            files.Sort(StringComparer.OrdinalIgnoreCase);
            return files;
        }
    }
}
