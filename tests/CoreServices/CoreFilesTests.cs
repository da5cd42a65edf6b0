/*
 * Exercises the file services inside a fresh temporary folder per test. The tests pack a survey
 * with its info and thumbnail into one container, then peek at it and unpack it under a new name.
 * They also compress a directory tree into a package and back, round-trip PenmapInfo XML and its
 * view string, load a button icon from the stock folder, and split paths with SafePath. The
 * constructor creates the folder and Dispose removes it recursively, so files left by one test
 * never reach another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using penmapcore.net;
using Xunit;

namespace Tests.CoreServices
{
    public class CoreFilesTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, and the GUID gives each instance its own
        /// folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "coreservices_" + Guid.NewGuid().ToString("N"));

        public CoreFilesTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PdtIsPackedPeekedAndUnpackedUnderItsOwnName()
        {
            string pdn = Path.Combine(dir, "site.pdn");
            File.WriteAllText(pdn, "survey data");
            PenmapInfo info = new PenmapInfo();
            info.Description = "North road";
            info.Tags = "road north";
            info.Save(Path.Combine(dir, "site_INFO.xml"));
            using (Bitmap bmp = new Bitmap(16, 12))
            {
                bmp.Save(Path.Combine(dir, "site_THUMB.jpg"), ImageFormat.Jpeg);
            }
            // Every file in the folder is handed to many2one: the .pdn, the _INFO.xml and the
            // _THUMB.jpg written above.
            List<string> many = new List<string>(Directory.GetFiles(dir));

            onefile one = new onefile();
            string pdt = Path.Combine(dir, "site.pdt");
            // With these arguments, the source .pdn no longer exists after packing.
            Assert.True(one.many2one(pdt, many, true, true));
            Assert.False(File.Exists(pdn));

            // A renamed (e.g. downloaded) container unpacks under its new name.
            string renamed = Path.Combine(dir, "copy.pdt");
            File.Move(pdt, renamed);

            Image thumb;
            PenmapInfo peeked;
            // PeekInfoAndThumbnail reads the info and the thumbnail without unpacking. The
            // space-separated Tags come back as a list in their given order.
            Assert.True(one.PeekInfoAndThumbnail(renamed, out thumb, out peeked));
            Assert.Equal("North road", peeked.Description);
            Assert.Equal(new List<string> { "road", "north" }, peeked.TagsAsList);
            Assert.Equal(new Size(16, 12), thumb.Size);

            // The list names the endings to extract. The .pdn and _INFO.xml come out under the
            // container's current base name. The thumbnail is not listed, so it is not written.
            List<string> unpacked = one.one2many(renamed, new List<string> { ".pdn", "_INFO.xml" });
            Assert.Equal(2, unpacked.Count);
            Assert.Equal("survey data", File.ReadAllText(Path.Combine(dir, "copy.pdn")));
            Assert.True(File.Exists(Path.Combine(dir, "copy_INFO.xml")));
            Assert.False(File.Exists(Path.Combine(dir, "copy_THUMB.jpg")));

            // A file that is not a container gives no list.
            Assert.Null(one.one2many(Path.Combine(dir, "copy.pdn"), null));
        }

        [Fact]
        public void PackageKeepsSubfoldersThroughCompressAndDecompress()
        {
            string src = Path.Combine(dir, "Area");
            Directory.CreateDirectory(Path.Combine(src, "tiles"));
            File.WriteAllText(Path.Combine(src, "map.cfg"), "cfg");
            File.WriteAllBytes(Path.Combine(src, "tiles", "0.png"), new byte[] { 1, 2, 3 });
            string pbz = src + ".pbz";

            GZipContainer.CompressDirectory(src, pbz, null);
            string outdir = Path.Combine(dir, "out");
            List<int> percents = new List<int>();
            // The callback receives progress percentages, and the last value reported is 100.
            GZipContainer.DecompressToDirectory(pbz, outdir, false, p => percents.Add(p));

            Assert.Equal("cfg", File.ReadAllText(Path.Combine(outdir, "map.cfg")));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(outdir, "tiles", "0.png")));
            Assert.Equal(100, percents[percents.Count - 1]);
            // Decompressing leaves the package file in place.
            Assert.True(File.Exists(pbz));
        }

        [Fact]
        public void InfoIsWrittenAndReadBack()
        {
            string xml = Path.Combine(dir, "site_INFO.xml");
            PenmapInfo info = new PenmapInfo();
            // The ampersand checks that characters needing XML escaping survive the round trip.
            info.Description = "A & B";
            info.Tags = "x y";
            // The view is four comma-separated numbers, read below as north-west x, north-west y,
            // south-east x and south-east y.
            info.ViewAsString = "1000.5,2100,1500,2000";
            info.BackgroundDmapDir = "Area";
            info.LastModified = new DateTime(2024, 5, 1, 10, 0, 0);
            Assert.True(info.Save(xml));

            PenmapInfo back = new PenmapInfo();
            Assert.True(back.Load(xml));
            Assert.Equal("A & B", back.Description);
            Assert.Equal("x y", back.Tags);
            Assert.Equal("Area", back.BackgroundDmapDir);
            Assert.Equal(info.LastModified, back.LastModified);
            // Load keeps the view as text only, and the corners are filled by ParseView.
            Assert.True(back.ParseView(back.ViewAsString));
            Assert.Equal(1000.5, back.NorthWest.x);
            Assert.Equal(2100, back.NorthWest.y);
            Assert.Equal(1500, back.SouthEast.x);
            Assert.Equal(2000, back.SouthEast.y);

            // Load of a missing file returns false and clears Description, rather than keeping the
            // earlier "A & B".
            Assert.False(back.Load(Path.Combine(dir, "missing_INFO.xml")));
            Assert.Equal("", back.Description);
        }

        [Fact]
        public void ViewThatIsNotFourNumbersFailsAndLeavesTheCorners()
        {
            PenmapInfo info = new PenmapInfo();
            // "1,4,3,2" gives NorthWest (1,4) and SouthEast (3,2).
            Assert.True(info.ParseView("1,4,3,2"));
            // Three numbers, or a word among the numbers, make ParseView fail. The corners and
            // ViewAsString keep the values from the last good parse.
            Assert.False(info.ParseView("1,4,3"));
            Assert.False(info.ParseView("1,north,3,2"));
            Assert.Equal(1, info.NorthWest.x);
            Assert.Equal(2, info.SouthEast.y);
            Assert.Equal("1,4,3,2", info.ViewAsString);
        }

        [Fact]
        public void AnIconOfTheStockFolderIsLoadedByItsName()
        {
            // A unique name keeps the icon apart from real icons in the shared stock folder, and
            // the finally block removes it.
            string name = "T_" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(buttonIconStore.Folder);
            using (Bitmap b = new Bitmap(8, 8))
            using (FileStream png = File.Create(buttonIconStore.Folder + "\\" + name + ".png")) b.Save(png, ImageFormat.Png);
            try
            {
                // The leading '#' asks for the icon by name from the stock folder.
                Assert.Equal(new Size(8, 8), new buttonIconStore().GetImageFromNameIfAvailable("#" + name).Size);
            }
            finally
            {
                File.Delete(buttonIconStore.Folder + "\\" + name + ".png");
            }
        }

        [Fact]
        public void SafePathSplitsDeviceAndCloudPaths()
        {
            // Backslashes and forward slashes both separate parts, and a dot in a folder name is
            // not taken as an extension.
            Assert.Equal("site", SafePath.GetFileNameWithoutExtension(@"\My Documents\a.b\site.pdt"));
            Assert.Equal(@"\My Documents\a.b", SafePath.GetDirectoryName(@"\My Documents\a.b\site.pdt"));
            Assert.Equal(".tmp", SafePath.GetExtension("dir/p.tmp"));
            Assert.Equal("p.tmp", SafePath.GetFileName("dir/p.tmp"));
            // No extension gives an empty string, and a bare file name gives an empty directory
            // rather than null.
            Assert.Equal("", SafePath.GetExtension(@"C:\a.b\site"));
            Assert.Equal("", SafePath.GetDirectoryName("site.pdt"));
        }
    }
}
