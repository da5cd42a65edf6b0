using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GalsaNor
{
    /// <summary>
    /// Translation of the user interface. The table is a plain text file of the program in the
    /// PEFolders language folder, one "key=text" per line (split at the first '='); the file in
    /// use is the one named on the first line of lang.txt in the settings folder (written by the
    /// first-use language page), and ReadTRListFromFile switches to another. A key the table lacks
    /// shows as the given default, or as the key itself.
    /// </summary>
    public static class AATools
    {
        private static Dictionary<string, string> trlist = null;
        private static bool logographic = false;

        /// <summary>
        /// True when the loaded table says its script is logographic ("_logographic=true"): such
        /// languages get no captions under the soft buttons.
        /// </summary>
        public static bool Logographic
        {
            get
            {
                LoadDefaultTable();
                return logographic;
            }
        }

        /// <summary>
        /// Loads the table of the language chosen in lang.txt, once. A missing lang.txt or table
        /// leaves the table empty, so every key falls back.
        /// </summary>
        private static void LoadDefaultTable()
        {
            if (trlist != null) return;
            string chosen = "";
            try
            {
                using (StreamReader langRead = new StreamReader(PEFolders.PE_folders.Folder_Settings + @"\lang.txt"))
                {
                    chosen = langRead.ReadLine();
                }
            }
            catch
            {
            }
            if (chosen != null && chosen.Trim() != "")
            {
                ReadTRListFromFile(PEFolders.PE_folders.Folder_Languages + @"\" + chosen.Trim());
            }
            if (trlist == null) trlist = new Dictionary<string, string>();
        }

        /// <summary>
        /// Replaces the table with the one in the given file. An unreadable file leaves an empty
        /// table.
        /// </summary>
        public static void ReadTRListFromFile(string path)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            try
            {
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    int eq = line.IndexOf('=');
                    if (eq <= 0) continue;
                    list[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
                }
            }
            catch
            {
            }
            string lg;
            logographic = list.TryGetValue("_logographic", out lg) && lg.Trim().ToLower() == "true";
            trlist = list;
        }

        public static string GetTrText(string key)
        {
            return GetTrText(key, key);
        }

        public static string GetTrText(string key, string dflt)
        {
            LoadDefaultTable();
            string text;
            if (key != null && trlist.TryGetValue(key, out text)) return text;
            return dflt;
        }

        /// <summary>
        /// A list of texts under one key, separated by '|' in the table. The default list is kept
        /// when the key is missing or the table's list has not count entries.
        /// </summary>
        public static List<string> GetTrText(List<string> dflt, string key, int count)
        {
            string text = GetTrText(key, null);
            if (text == null) return dflt;
            string[] parts = text.Split('|');
            if (parts.Length != count) return dflt;
            return new List<string>(parts);
        }

        /// <summary>Two translated texts joined by a space, e.g. "Scale Width".</summary>
        public static string GetTrTextPair(string key1, string key2)
        {
            return GetTrText(key1) + " " + GetTrText(key2);
        }

        /// <summary>
        /// The translation key of a control: the name of the form or user control that holds it,
        /// a dot and its own name, e.g. "Picker_GNSS.LL_Title".
        /// </summary>
        public static string GetFullName(Control c)
        {
            Control owner = c.Parent;
            while (owner != null && !(owner is Form) && !(owner is UserControl))
            {
                owner = owner.Parent;
            }
            if (owner == null) return c.Name;
            string ownername = owner.Name;
            if (ownername == null || ownername == "") ownername = owner.GetType().Name;
            return ownername + "." + c.Name;
        }

        public static string GetReportName(Control c)
        {
            return GetFullName(c);
        }

        /// <summary>
        /// While SOL_global.Reporting is set, appends a line to report.txt in the language folder:
        /// the trace of user interface texts that translators work from.
        /// </summary>
        public static void Report(string line)
        {
            if (!SOL_global.Reporting) return;
            try
            {
                File.AppendAllText(PEFolders.PE_folders.Folder_Languages + @"\report.txt", line + Environment.NewLine, Encoding.UTF8);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Translates the texts of a control's children, and of theirs, by their full names; a
        /// child without a table entry keeps its text. Buttons that say SkipAutoTranslate are left
        /// alone.
        /// </summary>
        public static void TranslateControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                ROOT_Button b = c as ROOT_Button;
                if ((b == null || !b.SkipAutoTranslate) && c.Name != null && c.Name != "")
                {
                    string text = GetTrText(GetFullName(c), null);
                    if (text != null) c.Text = text;
                }
                if (c.Controls.Count > 0) TranslateControls(c);
            }
        }
    }
}
