// Replacement of the outside library OpenNETCF.Net.Ftp (the vendor's modified copy, whose progress
// events use PMWDwrap's own delegate types): the members CloudIOFTP (PMWDwrap/src/WD.cs) calls,
// working over the NuGet FTP client FluentFTP. It is compiled into the PMWDwrap assembly (see
// PMWDwrap/PMWDwrap.csproj) because its events use PMWDwrap.CloudIO's delegates.
// Written from the callers in PMWDwrap; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using FluentFTP;
using PMWDwrap;

namespace OpenNETCF.Net.Ftp
{
    /// <summary>
    /// Mirrors the OpenNETCF FTP session API on top of a FluentFTP client, which BeginConnect
    /// creates from the host, port and start folder parsed by the constructor (a host string with
    /// no port gives 21), and which every later call uses, so BeginConnect must come first. Each
    /// synchronous call locks the session object, and server replies become FTPResponse values with
    /// the numeric code (0 when it does not parse), raised through ResponseReceived. BeginSendFile
    /// and BeginGetFile start a background thread that holds the same lock for the whole copy and
    /// the server's closing reply, so other calls wait until the transfer ends. The copy moves
    /// blocks of up to 32 KiB, adds each to the shared transferred counter and raises a progress
    /// event with the running total. The last event has IsComplete set when no exception occurred,
    /// or carries the exception otherwise.
    /// </summary>
    public delegate void FTPResponseHandler(FTP source, FTPResponse response);
    public delegate void FTPConnectedHandler(FTP source);

    public enum StatusCode
    {
        FileStatus = 213
    }

    public enum FTPTransferType
    {
        ASCII,
        Binary
    }

    public class FTPResponse
    {
        public FTPResponse(StatusCode id, string text)
        {
            ID = id;
            Text = text;
        }

        public StatusCode ID { get; private set; }
        /// <summary>The reply text after the status code.</summary>
        public string Text { get; private set; }
    }

    public class FTPFile
    {
        public string Name { get; internal set; }
        public long Size { get; internal set; }
        public DateTime FileDate { get; internal set; }
    }

    public class FTPFiles : IEnumerable
    {
        private readonly List<FTPFile> files = new List<FTPFile>();

        internal void Add(FTPFile file)
        {
            files.Add(file);
        }

        public IEnumerator GetEnumerator()
        {
            return files.GetEnumerator();
        }
    }

    /// <summary>
    /// One FTP session. Transfers run on a worker thread and report through the progress events;
    /// every other call (the login too, which then raises Connected) is synchronous and throws on failure.
    /// </summary>
    public class FTP
    {
        private const int BufferSize = 32 * 1024;
        private readonly string host;
        private readonly int port = 21;
        private readonly string startDirectory = string.Empty;
        private FtpClient client;

        /// <param name="host">"host", "host:port", optionally followed by "/start/folder"</param>
        public FTP(string host)
        {
            int slash = host.IndexOf('/');
            if (slash >= 0)
            {
                startDirectory = host.Substring(slash);
                host = host.Substring(0, slash);
            }
            int colon = host.LastIndexOf(':');
            if (colon >= 0)
            {
                port = int.Parse(host.Substring(colon + 1));
                host = host.Substring(0, colon);
            }
            this.host = host;
        }

        public event FTPResponseHandler ResponseReceived;
        public event FTPConnectedHandler Connected;
        public event CloudIO.UploadProgressEventHandler UploadProgress;
        public event CloudIO.DownloadProgressEventHandler DownloadProgress;

        public bool IsConnected
        {
            get { return client != null && client.IsConnected; }
        }

        public string RemoteDirectory
        {
            get { lock (this) { return client.GetWorkingDirectory(); } }
        }

        public FTPTransferType TransferType
        {
            set
            {
                lock (this)
                {
                    FtpDataType type = value == FTPTransferType.Binary ? FtpDataType.Binary : FtpDataType.ASCII;
                    client.Config.UploadDataType = type;
                    client.Config.DownloadDataType = type;
                    client.Config.ListingDataType = type;
                    OnResponse(client.Execute(value == FTPTransferType.Binary ? "TYPE I" : "TYPE A"));
                }
            }
        }

        /// <summary>Logs in and raises Connected; a failed login throws (and shows in ResponseReceived), leaving the session not connected.</summary>
        public void BeginConnect(string user, string password)
        {
            try
            {
                lock (this)
                {
                    client = new FtpClient(host, user, password, port);
                    client.Config.ConnectTimeout = 15000;
                    client.Connect();
                    if (startDirectory != string.Empty && startDirectory != "/")
                    {
                        client.SetWorkingDirectory(startDirectory);
                    }
                    OnResponse(client.LastReply);
                }
            }
            catch (Exception ex)
            {
                client.Dispose();
                client = null;
                FTPResponseHandler handler = ResponseReceived;
                if (handler != null)
                {
                    handler(this, new FTPResponse((StatusCode)0, ex.Message));
                }
                throw;
            }
            FTPConnectedHandler connected = Connected;
            if (connected != null)
            {
                connected(this);
            }
        }

        public void Disconnect()
        {
            lock (this)
            {
                if (client != null)
                {
                    client.Disconnect();
                }
            }
        }

        /// <summary>The entries (files and folders) of the current directory.</summary>
        public FTPFiles EnumFiles()
        {
            FTPFiles files = new FTPFiles();
            lock (this)
            {
                foreach (FtpListItem item in client.GetListing())
                {
                    FTPFile file = new FTPFile();
                    file.Name = item.Name;
                    file.Size = item.Size < 0 ? 0 : item.Size;
                    file.FileDate = item.Modified;
                    files.Add(file);
                }
            }
            return files;
        }

        public FTPResponse SendCommand(string command)
        {
            lock (this)
            {
                FtpReply reply = client.Execute(command);
                OnResponse(reply);
                int code;
                int.TryParse(reply.Code, out code);
                return new FTPResponse((StatusCode)code, reply.Message);
            }
        }

        public void DeleteFile(string remoteFile)
        {
            lock (this) { client.DeleteFile(remoteFile); }
        }

        public void RenameFile(string from, string to)
        {
            lock (this) { client.Rename(from, to); }
        }

        public void CreateDirectory(string remoteDirectory)
        {
            lock (this) { client.CreateDirectory(remoteDirectory); }
        }

        public void ChangeDirectory(string remoteDirectory)
        {
            lock (this) { client.SetWorkingDirectory(remoteDirectory); }
        }

        /// <summary>Stores localFile as remoteFile on a worker thread, with UploadProgress in bytes and one final event.</summary>
        public void BeginSendFile(string localFile, string remoteFile)
        {
            StartTransfer(() =>
            {
                using (FileStream file = File.OpenRead(localFile))
                using (Stream remote = client.OpenWrite(remoteFile, client.Config.UploadDataType))
                {
                    Copy(file, remote, done => OnUpload(Progress(localFile, remoteFile, done, false, null)));
                }
            }, (done, error) => OnUpload(Progress(localFile, remoteFile, done, error == null, error)));
        }

        /// <summary>Retrieves remoteFile into localFile on a worker thread, with DownloadProgress in bytes and one final event.</summary>
        public void BeginGetFile(string remoteFile, string localFile, bool overwrite)
        {
            StartTransfer(() =>
            {
                using (Stream remote = client.OpenRead(remoteFile, client.Config.DownloadDataType))
                using (FileStream file = new FileStream(localFile, overwrite ? FileMode.Create : FileMode.CreateNew))
                {
                    Copy(remote, file, done => OnDownload(Progress(localFile, remoteFile, done, false, null)));
                }
            }, (done, error) => OnDownload(Progress(localFile, remoteFile, done, error == null, error)));
        }

        private long transferred;

        private void StartTransfer(Action transfer, Action<long, Exception> finish)
        {
            Thread thread = new Thread(() =>
            {
                Exception error = null;
                transferred = 0;
                try
                {
                    lock (this)
                    {
                        transfer();
                        client.GetReply();
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finish(transferred, error);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void Copy(Stream from, Stream to, Action<long> progress)
        {
            byte[] buffer = new byte[BufferSize];
            int count;
            while ((count = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                to.Write(buffer, 0, count);
                transferred += count;
                progress(transferred);
            }
        }

        private static PMProgressEventArgs Progress(string localFile, string remoteFile, long done, bool complete, Exception error)
        {
            PMProgressEventArgs e = new PMProgressEventArgs(0, error);
            e.Progress = done;
            e.IsComplete = complete;
            e.LocalFilePath = localFile;
            e.RemoteFileUrl = remoteFile;
            e.RemoteFileUrlRaw = remoteFile;
            return e;
        }

        private void OnResponse(FtpReply reply)
        {
            FTPResponseHandler handler = ResponseReceived;
            if (handler != null)
            {
                int code;
                int.TryParse(reply.Code, out code);
                handler(this, new FTPResponse((StatusCode)code, reply.Message));
            }
        }

        private void OnUpload(PMProgressEventArgs e)
        {
            CloudIO.UploadProgressEventHandler handler = UploadProgress;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnDownload(PMProgressEventArgs e)
        {
            CloudIO.DownloadProgressEventHandler handler = DownloadProgress;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
