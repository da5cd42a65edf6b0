/*
 * Checks the folder paths that PE_folders exposes. Data and settings folders are built by
 * appending fixed names to the user's documents and application-data roots. The project folder can
 * be redirected and then reset. Reading the key backup folder creates it on disk.
 */
using System;
using System.IO;
using PEFolders;
using Xunit;

namespace Tests.Folders
{
    public class PEFoldersTests
    {
        [Fact]
        public void DataFoldersHangUnderTheirRoots()
        {
            string docs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Assert.Equal(docs + "\\My Penmap", PE_folders.FolderStandard_MyPenmap);
            Assert.Equal(PE_folders.Folder_MyPenmap + "\\Export", PE_folders.Folder_Export);
            Assert.Equal(PE_folders.Folder_MyPenmap + "\\BackgroundMaps", PE_folders.Folder_BackgroundMaps);
            Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PE_folders.Folder_EncoreApplicationData);
            Assert.EndsWith("\\Penmap encore", PE_folders.Folder_EncoreApplicationData);
            Assert.Equal(PE_folders.Folder_EncoreApplicationData + "\\settings", PE_folders.Folder_Settings);
            Assert.Equal(PE_folders.Folder_EncoreApplicationData + "\\stock\\lang", PE_folders.Folder_Languages);
            Assert.EndsWith("\\Penmap WMS", PE_folders.Folder_MapApplicationData);
        }

        [Fact]
        public void ProjectFolderCanBeMovedAndRestored()
        {
            string standard = PE_folders.FolderStandard_MyPenmap;
            string moved = Path.Combine(Path.GetTempPath(), "moved");
            // Folder_MyPenmap is static, so this override also moves derived folders such as
            // Folder_Import. The finally block must undo it, or every later test would see the
            // temporary path.
            PE_folders.Folder_MyPenmap = moved;
            try
            {
                Assert.Equal(moved + "\\Import", PE_folders.Folder_Import);
            }
            finally
            {
                // Clears the override; the assertion after the block requires the getter to give
                // FolderStandard_MyPenmap again.
                PE_folders.Folder_MyPenmap = "";
            }
            Assert.Equal(standard, PE_folders.Folder_MyPenmap);
        }

        [Fact]
        public void KeyBackupFolderIsCreatedOnAccess()
        {
            string path = PE_folders.Folder_KeyBackup;
            Assert.True(Directory.Exists(path));
            // The same directory must also be found when spelled with forward slashes, so the
            // backslash-built paths resolve on a host whose separator is '/'.
            Assert.True(Directory.Exists(path.Replace('\\', '/')));
        }
    }
}
