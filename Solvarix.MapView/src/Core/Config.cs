/*
 * Keeps map settings in a string dictionary. The constructor seeds defaults and then overwrites
 * them with the file's lines, and every Set rewrites the whole file. GetString and GetBool read
 * only the dictionary, never the file, so another instance sees a change only if it is created
 * after that Set. Read and write errors are swallowed, which leaves the defaults or the in-memory
 * values in place.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Solvarix.MapView.Core
{
    /// <summary>
    /// Map settings, kept as "key=value" lines in MapView.config in the map data folder. Every Set
    /// is written at once, so a new Config (e.g. the tile manager's) reads the same values.
    /// Keys: CurrentMapLayer, TileCacheFolder, AllowInternetAccess, DpiAwareRendering.
    /// </summary>
    public class Config
    {
        private Dictionary<string, string> values = new Dictionary<string, string>();
        private string file;

        public Config()
        {
            file = Path.Combine(primitives.Folder_MapApplicationData, "MapView.config");
            // The defaults go in before the file is read, so entries in the file replace them and
            // keys missing from the file keep these values.
            values["TileCacheFolder"] = Path.Combine(primitives.Folder_MapApplicationData, "TileCache");
            values["AllowInternetAccess"] = "True";
            values["DpiAwareRendering"] = "False";
            try
            {
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int i = line.IndexOf('=');
                        // Splits at the first '=', so a value may contain '=': "a=b=c" gives key
                        // "a" and value "b=c". Lines with no '=' (i is -1) or starting with '=' (i
                        // is 0) are skipped, and a later duplicate key wins.
                        if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void Set(string key, object value)
        {
            // Invariant culture keeps numbers and booleans the same in any locale: 1.5 stays "1.5"
            // and true becomes "True", which GetBool parses back.
            values[key] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            try
            {
                primitives.checkDirectory(Path.GetDirectoryName(file));
                List<string> lines = new List<string>();
                // Writes every key, not only the changed one, in the dictionary's enumeration
                // order.
                foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
                File.WriteAllLines(file, lines.ToArray());
            }
            catch (Exception)
            {
            }
        }

        public string GetString(string key)
        {
            string value;
            // A missing key reads as an empty string.
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public bool GetBool(string key)
        {
            bool value;
            // bool.TryParse ignores case, so "true" and "TRUE" both count; anything that does not
            // parse, including an empty string, gives false.
            return bool.TryParse(GetString(key), out value) && value;
        }
    }
}
