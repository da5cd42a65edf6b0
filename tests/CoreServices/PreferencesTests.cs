/*
 * Checks templates and preference backups against the program's real folders, so each test makes
 * uniquely named files and deletes them in finally. The template test builds a TemplateInfo, saves
 * it, finds it through TemplateTools, loads it by name and by full path, and packs it with
 * CompressTemplate. The backup test runs DoFullBackup, then DoFullRestore in its normal and old
 * modes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using penmapcore.net;
using PEFolders;
using Xunit;

namespace Tests.CoreServices
{
    public class PreferencesTests
    {
        [Fact]
        public void TemplateIsSavedLoadedAndPackedWithItsFiles()
        {
            // Eight hex characters from a GUID keep the template name apart from real templates.
            string name = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string cfg = PE_folders.Folder_Configfiles;
            Directory.CreateDirectory(cfg);
            string lay = cfg + "\\" + name + "_lay.lay";
            File.WriteAllText(lay, "layers");
            // made gathers every file the test creates, so that finally removes them all, even
            // after a failed assert.
            List<string> made = new List<string> { lay };
            try
            {
                TemplateInfo ti = new TemplateInfo();
                ti.name = name;
                ti.layfilename = name + "_lay";
                ti.symfilename = "symbol_empty";
                ti.GISfilename = "gis_empty";
                // With the code file name still unset, iscomplete is false. Setting it makes the
                // template complete.
                Assert.False(ti.iscomplete);
                ti.codefilename = "codes_empty";
                Assert.True(ti.iscomplete);
                Assert.True(ti.Save());
                // fullfilename is added to the cleanup list only once Save has written the file.
                made.Add(ti.fullfilename);

                List<string> names = new List<string>();
                new TemplateTools().listtemplatefiles(ref names, true, false);
                Assert.Contains(name, names);
                // The new template is listed, but not as the first entry.
                Assert.DoesNotContain(name, names[0]);

                TemplateInfo back = new TemplateInfo();
                Assert.True(back.Load(name));
                Assert.Equal(name + "_lay", back.layfilename);
                Assert.Equal("codes_empty", back.codefilename);
                // Load of a name that has no template returns false.
                Assert.False(back.Load(name + "_none"));

                // A template's full path is template.<name>.txt inside the config folder.
                Assert.True(back.LoadFromFullFilename(cfg + "\\template." + name + ".txt"));
                string ptz = back.CompressTemplate(1);
                made.Add(ptz);
                // The package sits beside the template, with .ptz appended to its full name.
                Assert.Equal(back.fullfilename + ".ptz", ptz);
                string outdir = Path.Combine(Path.GetTempPath(), "ptz_" + name);
                List<string> unpacked = GZipContainer.DecompressToDirectory(ptz, outdir, false, null);
                Directory.Delete(outdir, true);
                // the template, its layer file and the shipped "_empty" files a start installs
                int shipped = new List<string> { "symbol_empty.sdn", "gis_empty.xsd", "codes_empty.txt" }.FindAll(f => File.Exists(cfg + "\\" + f)).Count;
                Assert.Equal(2 + shipped, unpacked.Count);
            }
            finally
            {
                foreach (string f in made) File.Delete(f);
            }
        }

        [Fact]
        public void PreferencesAreBackedUpAndRestored()
        {
            string settings = PE_folders.Folder_Settings;
            Directory.CreateDirectory(settings);
            string file = settings + "\\test_" + Guid.NewGuid().ToString("N") + ".txt";
            // The backup keeps the same file name under Folder_Backup_settings.
            string backedup = PE_folders.Folder_Backup_settings + "\\" + SafePath.GetFileName(file);
            File.WriteAllText(file, "before");
            try
            {
                CopyTools tools = new CopyTools();
                tools.DoFullBackup(false);
                Assert.Equal("before", File.ReadAllText(backedup));

                File.WriteAllText(file, "after");
                // A normal restore puts the backed-up text back over the change.
                tools.DoFullRestore(CopyToolsRestoreMode.normal, null);
                Assert.Equal("before", File.ReadAllText(file));

                // A partial restore copies the backup over, but keeps files made since.
                string added = file + ".new";
                File.WriteAllText(added, "new");
                File.WriteAllText(file, "after");
                // The old mode copies the backup over but keeps the file added since. The normal
                // restore after it removes that file, so normal mode makes the folder match the
                // backup.
                tools.DoFullRestore(CopyToolsRestoreMode.old, null);
                Assert.Equal("before", File.ReadAllText(file));
                Assert.True(File.Exists(added));
                tools.DoFullRestore(CopyToolsRestoreMode.normal, null);
                Assert.False(File.Exists(added));
            }
            finally
            {
                File.Delete(file);
                File.Delete(backedup);
            }
        }
    }
}
