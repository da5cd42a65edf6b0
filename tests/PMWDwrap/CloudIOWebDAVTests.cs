/*
 * Drives CloudIOWebDAV against an rclone WebDAV server from the WebdavServer class fixture, one
 * folder per test under the server's root. Unlike the FTP tests, results are checked as soon as
 * UploadFile and DownloadFile return, with every progress event kept in order in the uploads and
 * downloads lists, so these calls are expected to finish before returning. Remote paths are
 * absolute URLs built from Folder, and folder and file names with spaces or a plus exercise the
 * decoded and raw forms of those URLs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PMWDwrap;
using Xunit;

namespace Tests.PMWDwrap
{
    /// <summary>PMWDwrap over WebDAV, against `rclone serve webdav` on 127.0.0.1.</summary>
    public class CloudIOWebDAVTests : IClassFixture<WebdavServer>
    {
        private readonly WebdavServer server;
        /// <summary>
        /// Every event in arrival order; xUnit builds a fresh instance for each test, so the lists
        /// start empty.
        /// </summary>
        private readonly List<PMProgressEventArgs> uploads = new List<PMProgressEventArgs>();
        private readonly List<PMProgressEventArgs> downloads = new List<PMProgressEventArgs>();

        public CloudIOWebDAVTests(WebdavServer server)
        {
            this.server = server;
        }

        /// <summary>Connected like the launcher does it: progress handlers first, then Connect into a folder.</summary>
        private CloudIO Connect(string folder)
        {
            CloudIO cloud = new CloudIOWebDAV();
            cloud.PenmapVersion = "10";
            cloud.UploadProgress += (s, e) => uploads.Add(e);
            cloud.DownloadProgress += (s, e) => downloads.Add(e);
            Assert.Equal(0, cloud.Connect(server.Url, LocalServer.User, LocalServer.Pass, folder));
            return cloud;
        }

        [Fact]
        public void Connect_logs_in_and_a_wrong_password_is_refused_with_401()
        {
            // Getting past this call without a failed assertion is the check that the right
            // credentials log in.
            Connect("");

            CloudIO cloud = new CloudIOWebDAV();
            // The refusal maps to ERR_CONNECTFAILED, and the server's 401 status is kept in
            // ErrorMessage.
            Assert.Equal((int)CloudReturncodes.ERR_CONNECTFAILED, cloud.Connect(server.Url, LocalServer.User, "wrong", ""));
            Assert.Contains("401", cloud.ErrorMessage);
        }

        [Fact]
        public void List_gives_the_folder_members_as_absolute_urls_and_their_properties()
        {
            server.Folder("list dir", "a.pdt", 1234, "b.txt", 10);
            server.Folder(Path.Combine("list dir", "Maps"));
            CloudIO cloud = Connect("list dir");

            // Folder is the server URL, the folder name with its space left decoded, and a
            // trailing slash; List returns full URLs in that same form.
            string folder = server.Url + "/list dir/";
            Assert.Equal(folder, cloud.Folder);
            string[] names = cloud.List();
            Assert.Contains(folder + "a.pdt", names);
            Assert.True(cloud.Exists("Maps"));
            Assert.False(cloud.Exists("c.pdt"));

            // FullName is the whole URL, while Name drops both the path and the extension.
            PMFileInfo a = cloud.ListProperties().Single(f => f.FullName == folder + "a.pdt");
            Assert.Equal("a", a.Name);
            Assert.Equal(1234, a.Length);
            // The server's UTC file time is expected back converted to local time, with one second
            // of tolerance.
            Assert.Equal(File.GetLastWriteTimeUtc(Path.Combine(server.Root, "list dir", "a.pdt")).ToLocalTime(), a.LastWriteTime, TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void CreateFolder_makes_a_subfolder_of_the_current_folder()
        {
            server.Folder("create");
            CloudIO cloud = Connect("create");

            Assert.True(cloud.CreateFolder("Penmap"));
            Assert.True(Directory.Exists(Path.Combine(server.Root, "create", "Penmap")));
            Assert.True(cloud.Exists("Penmap"));
        }

        [Fact]
        public void UploadFile_puts_the_file_and_reports_bytes_then_one_completion()
        {
            server.Folder("up load");
            string local = Path.GetTempFileName();
            File.WriteAllBytes(local, LocalServer.Bytes(150000));
            CloudIO cloud = Connect("up load");

            // The plus in the name stays literal in the request path, as the raw URL checked below
            // shows.
            cloud.UploadFile(cloud.Folder + "x+y.tmp", local);

            Assert.Equal(LocalServer.Bytes(150000), File.ReadAllBytes(Path.Combine(server.Root, "up load", "x+y.tmp")));
            // The expected order is some progress events, then one carrying the full size, then
            // exactly one terminal event, which comes last.
            Assert.True(uploads.Count > 2);
            // The next-to-last event holds the final byte count, so all 150000 bytes were sent
            // before completion was reported.
            Assert.Equal(150000, uploads[uploads.Count - 2].Progress);
            Assert.Equal(1, uploads.Count(e => e.IsComplete || e.Exception != null));
            PMProgressEventArgs last = uploads.Last();
            Assert.True(last.IsComplete);
            Assert.Equal(local, last.LocalFilePath);
            Assert.Equal(server.Url + "/up load/x+y.tmp", last.RemoteFileUrl);
            // RemoteFileUrlRaw keeps the space encoded as %20 with the plus left literal;
            // RemoteFileUrl is the decoded form.
            Assert.Equal(server.Url + "/up%20load/x+y.tmp", last.RemoteFileUrlRaw);
            File.Delete(local);
        }

        [Fact]
        public void DownloadFile_gets_the_file_and_a_missing_one_ends_in_one_404_event()
        {
            server.Folder("down", "p.pdt", 70000);
            string local = Path.GetTempFileName();
            CloudIO cloud = Connect("down");

            cloud.DownloadFile(cloud.Folder + "p.pdt", local);
            Assert.Equal(LocalServer.Bytes(70000), File.ReadAllBytes(local));
            Assert.True(downloads.Last().IsComplete);
            Assert.Equal(70000, downloads.Last().Progress);

            downloads.Clear();
            // A missing file throws nothing from DownloadFile; the failure arrives as one event
            // with IsComplete false and the 404 in its exception.
            cloud.DownloadFile(cloud.Folder + "none.pdt", local);
            PMProgressEventArgs failed = Assert.Single(downloads);
            Assert.False(failed.IsComplete);
            Assert.Contains("404", failed.Exception.Message);
            File.Delete(local);
        }

        [Fact]
        public void Copy_backs_up_on_the_server_and_a_missing_source_throws()
        {
            string dir = server.Folder("copy", "x.pdt", 300, "x.bak", 5);
            CloudIO cloud = Connect("copy");

            Assert.True(cloud.Copy(cloud.Folder + "x.pdt", cloud.Folder + "x.bak", true));
            Assert.Equal(LocalServer.Bytes(300), File.ReadAllBytes(Path.Combine(dir, "x.bak")));
            Assert.True(File.Exists(Path.Combine(dir, "x.pdt")));
            // A missing source makes Copy throw rather than return false.
            Assert.ThrowsAny<Exception>(() => cloud.Copy(cloud.Folder + "y.pdt", cloud.Folder + "y.bak", true));
        }

        [Fact]
        public void Delete_removes_the_remote_file()
        {
            string dir = server.Folder("delete", "x.tmp", 10);
            CloudIO cloud = Connect("delete");

            Assert.True(cloud.Delete(cloud.Folder + "x.tmp"));
            Assert.False(File.Exists(Path.Combine(dir, "x.tmp")));
        }

        [Fact]
        public void ListProperties_of_one_file_gives_its_size_or_null()
        {
            server.Folder("info", "Site.tmp", 4321, "other.pdt", 1);
            CloudIO cloud = Connect("info");

            PMFileInfo info = cloud.ListProperties(cloud.Folder + "Site.tmp", true);
            Assert.Equal(4321, info.Length);
            Assert.Equal(cloud.Folder + "Site.tmp", info.FullName);
            // A bare name is resolved against the current folder, and a file that is not there
            // gives null.
            Assert.Null(cloud.ListProperties("absent.tmp", true));
        }

        [Fact]
        public void UrlDecode_reverses_UrlEncode_including_plus()
        {
            string name = "Site A+B 100%.pdt";
            // Space, plus and percent are all encoded, so decoding gives the name back exactly.
            Assert.Equal("Site%20A%2BB%20100%25.pdt", CloudIO.UrlEncode(name));
            Assert.Equal(name, CloudIO.UrlDecode(CloudIO.UrlEncode(name)));
            // UrlDecode leaves a literal plus as a plus rather than turning it into a space, which
            // keeps names such as A+B intact.
            Assert.Equal("http://h/my dir/A+B.pdt", CloudIO.UrlDecode("http://h/my%20dir/A+B.pdt"));
        }
    }
}
