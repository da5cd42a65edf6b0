/*
 * Drives CloudIOFTP against a pyftpdlib server that the FtpServer class fixture starts once for
 * the whole class, with each test laying out its own folder under the server's root and checking
 * the result on disk. Connect subscribes the one Progress handler to both transfer events before
 * logging in, so uploads and downloads report into the same fields. Progress keeps intermediate
 * byte counts in lastProgress and the terminal event in final, and signals done. Transfers here
 * return before they finish, so WaitForTransfer blocks on that signal before any assertion.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using PMWDwrap;
using Xunit;

namespace Tests.PMWDwrap
{
    /// <summary>PMWDwrap over FTP, against `python3 -m pyftpdlib` on 127.0.0.1.</summary>
    public class CloudIOFTPTests : IClassFixture<FtpServer>
    {
        private readonly FtpServer server;
        /// <summary>
        /// The last event that carried completion or an exception; xUnit builds a new instance of
        /// the class for each test, so these fields start empty every time.
        /// </summary>
        private PMProgressEventArgs final;
        /// <summary>
        /// Counts terminal events so that WaitForTransfer can require exactly one.
        /// </summary>
        private int finals;
        private long lastProgress;
        /// <summary>
        /// Starts unsignalled and is never reset; each test gets its own instance, so one transfer
        /// per signal holds.
        /// </summary>
        private readonly ManualResetEvent done = new ManualResetEvent(false);

        public CloudIOFTPTests(FtpServer server)
        {
            this.server = server;
        }

        private CloudIO Connect(string folder)
        {
            CloudIO cloud = new CloudIOFTP();
            cloud.UploadProgress += Progress;
            cloud.DownloadProgress += Progress;
            // Connect returns 0 on success, and entering the folder is part of the login.
            Assert.Equal(0, cloud.Connect(server.Url, LocalServer.User, LocalServer.Pass, folder));
            return cloud;
        }

        private void Progress(object sender, PMProgressEventArgs e)
        {
            // A failed transfer also ends the wait, so a test wakes on an error instead of sitting
            // out the ten-second timeout.
            if (e.IsComplete || e.Exception != null)
            {
                final = e;
                finals++;
                done.Set();
            }
            else
            {
                lastProgress = e.Progress;
            }
        }

        private void WaitForTransfer()
        {
            // Allows ten seconds for the transfer; the short sleep then gives a second terminal
            // event time to arrive, which the count check would catch.
            Assert.True(done.WaitOne(10000), "transfer did not finish");
            Thread.Sleep(100);
            Assert.Equal(1, finals);
        }

        [Fact]
        public void Connect_enters_the_folder_lists_it_and_creates_a_subfolder()
        {
            server.Folder("list", "a.pdt", 1234);
            CloudIO cloud = Connect("/list");

            Assert.True(cloud.IsConnected);
            // Folder comes back with a trailing slash, which is why the tests build remote paths
            // as Folder plus file name.
            Assert.Equal("/list/", cloud.Folder);
            Assert.Contains("/list/a.pdt", cloud.List());
            Assert.True(cloud.CreateFolder("Maps"));
            Assert.True(cloud.Exists("Maps"));
            // The listed name drops the extension, so a.pdt is matched as "a".
            Assert.Equal(1234, cloud.ListProperties().Single(f => f.Name == "a").Length);
            cloud.Disconnect();
        }

        [Fact]
        public void Connect_with_a_wrong_password_fails_at_once_and_is_not_connected()
        {
            CloudIO cloud = new CloudIOFTP();
            DateTime start = DateTime.Now;
            // A refused login returns 2, and the timing check requires the refusal within ten
            // seconds instead of after a long wait.
            Assert.Equal(2, cloud.Connect(server.Url, LocalServer.User, "wrong", ""));
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(10));
            Assert.False(cloud.IsConnected);
        }

        [Fact]
        public void UploadFile_stores_the_file_in_the_background_with_progress()
        {
            server.Folder("up");
            string local = Path.GetTempFileName();
            File.WriteAllBytes(local, LocalServer.Bytes(100000));
            CloudIO cloud = Connect("/up");

            cloud.UploadFile(cloud.Folder + "x.tmp", local);
            WaitForTransfer();

            Assert.True(final.IsComplete);
            // The last intermediate event already carries the full 100000 bytes, apart from the
            // completion event.
            Assert.Equal(100000, lastProgress);
            Assert.Equal("/up/x.tmp", final.RemoteFileUrl);
            Assert.Equal(LocalServer.Bytes(100000), File.ReadAllBytes(Path.Combine(server.Root, "up", "x.tmp")));
            cloud.Disconnect();
            File.Delete(local);
        }

        [Fact]
        public void DownloadFile_retrieves_the_file_and_ListProperties_gives_size_and_time()
        {
            string dir = server.Folder("down", "p.pdt", 50000);
            File.SetLastWriteTimeUtc(Path.Combine(dir, "p.pdt"), new DateTime(2024, 1, 31, 23, 59, 58, DateTimeKind.Utc));
            string local = Path.GetTempFileName();
            CloudIO cloud = Connect("/down");

            PMFileInfo info = cloud.ListProperties("p.pdt", true);
            Assert.Equal(50000, info.Length);
            // DateTime equality ignores Kind, so this checks that the listed time has the same
            // clock values that were written in UTC, unconverted.
            Assert.Equal(new DateTime(2024, 1, 31, 23, 59, 58), info.LastWriteTime);

            cloud.DownloadFile(cloud.Folder + "p.pdt", local);
            WaitForTransfer();
            Assert.True(final.IsComplete);
            Assert.Equal(LocalServer.Bytes(50000), File.ReadAllBytes(local));
            cloud.Disconnect();
            File.Delete(local);
        }

        [Fact]
        public void Copy_renames_to_bak_and_Delete_removes()
        {
            string dir = server.Folder("copy", "x.pdt", 300, "x.bak", 5, "x.tmp", 7);
            CloudIO cloud = Connect("/copy");

            // Copy with true overwrites the existing 5-byte x.bak with the 300 bytes of x.pdt.
            Assert.True(cloud.Copy(cloud.Folder + "x.pdt", cloud.Folder + "x.bak", true));
            Assert.Equal(LocalServer.Bytes(300), File.ReadAllBytes(Path.Combine(dir, "x.bak")));
            Assert.True(cloud.Delete(cloud.Folder + "x.tmp"));
            Assert.False(File.Exists(Path.Combine(dir, "x.tmp")));
            // Deleting a file that is already gone returns false rather than throwing.
            Assert.False(cloud.Delete(cloud.Folder + "x.tmp"));
            cloud.Disconnect();
        }
    }
}
