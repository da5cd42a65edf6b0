// Stand-in of the maker's backend of the cloud mode CloudMode.BrimetoMobile (a mobile device
// linked to the handheld), which this repository does not hold. A local folder plays the
// device's storage: the account URL is that folder's path, and user and password are not checked.
// It is a CloudIO of PMWDwrap's family, in an assembly of its own that references PMWDwrap, so
// that the launcher (Launchpad.EnsureCloudIO) can create it without a reference cycle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace PMWDwrap
{
    public class CloudIOBrimetoMobile : CloudIO
    {
        private string _currentFolder = string.Empty;

        public CloudIOBrimetoMobile()
        {
            Cloud = CloudMode.BrimetoMobile;
        }

        /// <summary>
        /// Like WebDAV it keeps no session: callers connect before each job and so start again
        /// from the account folder.
        /// </summary>
        public override bool IsConnected
        {
            get { return false; }
        }

        /// <summary>
        /// The current folder as a full path ending in a separator, so that names can be appended.
        /// </summary>
        public override string Folder
        {
            get { return _currentFolder; }
            set { ChangeFolder(value); }
        }

        public override int Connect(string url, string userid, string password)
        {
            _url = url;
            _userid = userid;
            _password = password;
            _errormessage = "";

            if (string.IsNullOrEmpty(url) || !Directory.Exists(url))
            {
                _errormessage = "Device folder not found: " + url;
                return (int)CloudReturncodes.ERR_CONNECTFAILED;
            }
            _currentFolder = AsFolder(url);
            return (int)CloudReturncodes.OK;
        }

        public override void Disconnect()
        {
            _currentFolder = string.Empty;
        }

        /// <summary>
        /// A name starting with "/" is taken from the account root, any other from the current
        /// folder. The folder must exist.
        /// </summary>
        public override bool ChangeFolder(string folder)
        {
            string path = folder.StartsWith("/") ? Path.Combine(_url, folder.TrimStart('/')) : Path.Combine(_currentFolder, folder);
            if (!Directory.Exists(path))
            {
                _errormessage = "Folder not found: " + folder;
                return false;
            }
            _currentFolder = AsFolder(path);
            return true;
        }

        public override bool CreateFolder(string address)
        {
            try
            {
                Directory.CreateDirectory(Resolve(address));
                return true;
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
                return false;
            }
        }

        public override bool Exists(string address)
        {
            string path = Resolve(address);
            return File.Exists(path) || Directory.Exists(path);
        }

        public override string[] List()
        {
            try
            {
                List<string> names = new List<string>();
                foreach (string entry in Directory.GetFileSystemEntries(_currentFolder))
                {
                    names.Add(_currentFolder + Path.GetFileName(entry));
                }
                fileList = names.ToArray();
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
            }
            return fileList;
        }

        /// <summary>
        /// The files of the current folder, or null if it cannot be read.
        /// </summary>
        public override PMFileInfo[] ListProperties()
        {
            try
            {
                List<PMFileInfo> files = new List<PMFileInfo>();
                foreach (string path in Directory.GetFiles(_currentFolder))
                {
                    files.Add(Properties(path));
                }
                return files.ToArray();
            }
            catch (Exception ex)
            {
                _errormessage = "ListProperties failed: " + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// One file, by its full name or by its name in the current folder; null if it is not
        /// there.
        /// </summary>
        public override PMFileInfo ListProperties(string fileName, bool checkServer)
        {
            string path = Resolve(fileName);
            if (!File.Exists(path))
            {
                _errormessage = "ListProperties failed: not found: " + fileName;
                return null;
            }
            return Properties(path);
        }

        /// <summary>
        /// Copies the local file to the device on a thread of its own. UploadProgress reports the
        /// bytes written, then completion or the error.
        /// </summary>
        public override void UploadFile(string address, string fileName)
        {
            Transfer(fileName, Resolve(address), address, fileName, true);
        }

        /// <summary>
        /// Copies the device file to the local file on a thread of its own, reporting through
        /// DownloadProgress.
        /// </summary>
        public override void DownloadFile(string address, string fileName)
        {
            Transfer(Resolve(address), fileName, address, fileName, false);
        }

        public override bool Copy(string source, string destination, bool overwrite)
        {
            try
            {
                File.Copy(Resolve(source), Resolve(destination), overwrite);
                return true;
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
                return false;
            }
        }

        public override bool Delete(string address)
        {
            string path = Resolve(address);
            if (!File.Exists(path))
            {
                _errormessage = "Delete failed: not found: " + address;
                return false;
            }
            File.Delete(path);
            return true;
        }

        private string Resolve(string address)
        {
            return Path.IsPathRooted(address) ? address : Path.Combine(_currentFolder, address);
        }

        private static string AsFolder(string path)
        {
            string full = Path.GetFullPath(path);
            if (!full.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                full += Path.DirectorySeparatorChar;
            }
            return full;
        }

        private PMFileInfo Properties(string path)
        {
            FileInfo fi = new FileInfo(path);
            PMFileInfo info = new PMFileInfo();
            info.FullName = fi.FullName;
            info.Name = Path.GetFileNameWithoutExtension(fi.Name);
            info.Length = fi.Length;
            info.CreationTime = fi.CreationTime;
            info.LastWriteTime = fi.LastWriteTime;
            return info;
        }

        private void Transfer(string source, string destination, string address, string localFile, bool upload)
        {
            Thread thread = new Thread(() =>
            {
                long done = 0;
                try
                {
                    using (FileStream input = File.OpenRead(source))
                    using (FileStream output = File.Create(destination))
                    {
                        byte[] buffer = new byte[65536];
                        int n;
                        while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, n);
                            done += n;
                            Report(upload, Progress(done, address, localFile));
                        }
                    }
                    PMProgressEventArgs complete = Progress(done, address, localFile);
                    complete.IsComplete = true;
                    Report(upload, complete);
                }
                catch (Exception ex)
                {
                    _errormessage = ex.Message;
                    PMProgressEventArgs failed = Progress(done, address, localFile);
                    failed.Exception = ex;
                    Report(upload, failed);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private static PMProgressEventArgs Progress(long done, string address, string localFile)
        {
            PMProgressEventArgs e = new PMProgressEventArgs();
            e.Progress = done;
            e.LocalFilePath = localFile;
            e.RemoteFileUrl = address;
            e.RemoteFileUrlRaw = address;
            return e;
        }

        private void Report(bool upload, PMProgressEventArgs e)
        {
            if (upload)
                universalLocalUploadProgress(this, e);
            else
                universalLocalDownloadProgress(this, e);
        }
    }
}
