/*
 * Wraps remote file access behind one abstract base class: callers pick a subclass, call Connect,
 * then list, inspect, transfer, copy, move and delete files by path. Results come back as int
 * codes, bool results or null returns, and ErrorMessage is read after a failure. The base holds
 * the connection settings, the last error text and the progress event subscribers, and supplies
 * defaults that subclasses override. The FTP subclass drives an OpenNETCF FTP client and waits on
 * an AutoResetEvent for its asynchronous connect. It relays the client's upload and download
 * progress to its own subscribers, so those must be attached before Connect. PMProgressEventArgs,
 * PMFileInfo and BrimetoCloudInfo are plain data carriers, and PMProgressEventArgs can be built
 * from a WebDAV library progress event with its URL decoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.IO;


using System.Threading;

using Independentsoft.Webdav;

namespace PMWDwrap
{
    /// <summary>
    /// Subclasses implement Connect, Disconnect, List, both ListProperties overloads and Delete,
    /// and override the virtual members they support. The base versions of UploadFile, DownloadFile
    /// and the BrimetoCloud methods throw, so a subclass that does not override them cannot be used
    /// for those operations.
    /// </summary>
    public abstract class CloudIO
    {
        protected string _url = string.Empty;
        protected string _userid = string.Empty;
        protected string _password = string.Empty;
        /// <summary>
        /// Holds the text of the most recent failure. The FTP subclass clears it only in Connect,
        /// so a message can outlive later successful calls and should be read right after a call
        /// that reported failure.
        /// </summary>
        protected string _errormessage = string.Empty;
        protected string _penmapVersion = string.Empty;
        protected string _penmapModel = string.Empty;

        protected string _dbFolder = string.Empty;

        /// <summary>
        /// Last listing produced by List. FTP List returns it unchanged when enumeration fails, so
        /// a caller can get the previous result, or null if no listing has succeeded yet.
        /// </summary>
        protected string[] fileList;

        protected CloudIO()
        {
            Cloud = CloudMode.UnSet;
        }

        /// <summary>
        /// Finalizer closes the connection if the owner never called Disconnect. Exceptions are
        /// swallowed because an exception escaping a finalizer ends the process, and subclass state
        /// such as the client may still be null here.
        /// </summary>
        ~CloudIO()
        {
            try
            {
                Disconnect();
            }
            catch
            {
            }
        }

        public delegate void DownloadProgressEventHandler(object sender, PMProgressEventArgs e);    // event delegate
        /// <summary>
        /// Subscribers of DownloadProgress, invoked through universalLocalDownloadProgress.
        /// </summary>
        private DownloadProgressEventHandler fileDownloadProgress;

        /// <summary>
        /// The accessors lock the instance so concurrent subscribe and unsubscribe calls don't lose
        /// handlers while the delegate field is replaced. The event is virtual so a subclass can
        /// keep subscribers in its own field, as CloudIOFTP does.
        /// </summary>
        public virtual event DownloadProgressEventHandler DownloadProgress    // event
        {
            add
            {
                lock (this)
                {
                    fileDownloadProgress += value;
                }
            }
            remove
            {
                lock (this)
                {
                    fileDownloadProgress -= value;
                }
            }
        }


        public delegate void UploadProgressEventHandler(object sender, PMProgressEventArgs e);    // event delegate
        /// <summary>
        /// Subscribers of UploadProgress, invoked through universalLocalUploadProgress.
        /// </summary>
        private UploadProgressEventHandler fileUploadProgress;

        public virtual event UploadProgressEventHandler UploadProgress    // event
        {
            add
            {
                lock (this)
                {
                    fileUploadProgress += value;
                }
            }
            remove
            {
                lock (this)
                {
                    fileUploadProgress -= value;
                }
            }
        }


        public string URL
        {
            get { return _url; }
        }
        public string UserID
        {
            get { return _userid; }
        }
        public string Password
        {
            get { return _password; }
        }
        /// <summary>
        /// Settable so callers can clear or preset the message between operations.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errormessage; }
            set { _errormessage = value; }
        }

        public string PenmapVersion
        {
            set { _penmapVersion = value; }
        }
        public string PenmapModel
        {
            set { _penmapModel = value; }
        }


        /// <summary>
        /// Identifies the transport: the base constructor sets UnSet and each subclass constructor
        /// overwrites it with its own mode.
        /// </summary>
        public CloudMode Cloud { get; set; }


        /// <summary>
        /// Connects, then changes to folder only when Connect returned 0 and folder is not the
        /// empty string. The ChangeFolder result is ignored, so a return of 0 does not prove the
        /// folder was entered. A null folder is not equal to "" and is passed on to ChangeFolder.
        /// </summary>
        public int Connect(string url, string userid, string password, string folder)
        {
            int result = Connect(url, userid, password);

            if (result == 0)
            {
                if (folder != "")
                {
                    ChangeFolder(folder);
                }
            }

            return result;
        }

        // Abstract methods
        public abstract int Connect(string url, string userid, string password);
        public abstract void Disconnect();

        // Virtual methods
        public virtual string DeviceName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Setting Folder goes through ChangeFolder and drops its bool result; read Folder back or
        /// check ErrorMessage to confirm the change.
        /// </summary>
        public virtual string Folder
        {
            get { return string.Empty; }
            set { ChangeFolder(value); }
        }

        public virtual bool IsConnected
        {
            get { return false; }
        }

        public abstract string[] List();
        /// <summary>
        /// Defaults to null, meaning no listing. The FTP override ignores the flag and lists only
        /// the current folder.
        /// </summary>
        public virtual string[] List(bool recursive)
        {
            return null;
        }
        public abstract PMFileInfo[] ListProperties();
        public abstract PMFileInfo ListProperties(string fileName, bool checkServer);
    
        public virtual void UploadFile(string address, string fileName)
        {
            throw (new Exception("UploadFile Method not supported in root class"));
        }

        public virtual void DownloadFile(string address, string fileName)
        {
            throw (new Exception("DownloadFile Method not supported in root class"));
        }

        /// <summary>
        /// Compares against the current List() result, so it sees only entries of that listing. A
        /// bare file name, one that GetFileName returns unchanged, is prefixed with Folder, while a
        /// path is used as given. Trailing slashes are trimmed on both sides, so "/pub/docs/"
        /// matches "/pub/docs". With Folder "/pub/", Exists("a.txt") tests "/pub/a.txt".
        /// </summary>
        public virtual bool Exists(string address)
        {
            string[] currentFiles = List();
            // When no listing is available, the address counts as not found rather than throwing.
            if (currentFiles == null)
            {
                return false;
            }

            string testAddress = string.Empty;
            if (Path.GetFileName(address) == address)
            {
                testAddress = (Folder+Path.GetFileName(address)).TrimEnd(new char[] { '/' });
            }
            else
            {
                testAddress = (address).TrimEnd(new char[] { '/' });
            }

            // The == comparison is ordinal and case-sensitive, so "A.txt" does not match "a.txt".
            return currentFiles.Any(file => testAddress == file.TrimEnd(new char[] { '/' }));
        }
        public abstract bool Delete(string address);
        /// <summary>
        /// The base Copy, Move, CreateFolder and ChangeFolder report false unless a subclass
        /// overrides them.
        /// </summary>
        public virtual bool Copy(string source, string destination, bool overwrite)
        {
            return false;
        }
        public virtual bool Move(string source, string destination, bool overwrite)
        {
            return false;
        }
        public virtual bool CreateFolder(string address)
        {
            return false;
        }
        public virtual bool ChangeFolder(string folder)
        {
            return false;
        }

        /// <summary>
        /// Subclasses use this as the handler for a library's progress event, so UploadProgress
        /// subscribers receive those reports with the original sender.
        /// </summary>
        protected void universalLocalUploadProgress(object sender, PMProgressEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            UploadProgressEventHandler progress = null;
            // The field is read once, so a handler removed on another thread after the null check
            // cannot turn the invocation into a call on null.
            progress = fileUploadProgress;
            if (progress != null)
                progress(sender, e);
        }

        protected void universalLocalDownloadProgress(object sender, PMProgressEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            DownloadProgressEventHandler progress = null;
            progress = fileDownloadProgress;
            if (progress != null)
                progress(sender, e);
        }

        // Helpers
        public static string UrlDecode(string text)
        {
            // UrlEncode escapes spaces as %20, so a literal '+' stays a '+' here.
            return Uri.UnescapeDataString(text);
        }
        /// <summary>
        /// Escapes '/' as well, so encode each path segment separately rather than a whole path.
        /// </summary>
        public static string UrlEncode(string text)
        {
            return Uri.EscapeDataString(text);
        }


        /// <summary>
        /// CloudIOFTP, CloudIOANDROID and CloudIORAPI do not override the BrimetoCloud operations,
        /// so calling them on those classes throws.
        /// </summary>
        virtual public BrimetoCloudInfo UpdateStatus(BrimetoCloudStatus status)
        {
            throw (new Exception("UpdateStatus Method not supported in root class"));
        }

        public virtual void DownloadBrimetoCloudFile(string workOrderRemoteID, string fileName)
        {
            throw (new Exception("DownloadBrimetoCloudFile Method not supported in root class"));
        }

        public virtual bool VerifyUploadBrimetoCloudFile(string fileName, long fileSize)
        {
            throw (new Exception("VerifyUploadBrimetoCloudFile Method not supported in root class"));
        }

        public virtual void UploadBrimetoCloudFile(BrimetoCloudInfo insphereInfo, string fileName)
        {
            throw (new Exception("UploadBrimetoCloudFile Method not supported in root class"));
        }
    }



    /// <summary>
    /// Progress report passed to UploadProgress and DownloadProgress subscribers.
    /// </summary>
    public class PMProgressEventArgs : EventArgs
    {
        public long Progress;
        public string LocalFilePath = string.Empty;
        public string RemoteFileUrl = string.Empty;
        /// <summary>
        /// Keeps the URL exactly as the library reported it, while RemoteFileUrl holds the
        /// percent-decoded form.
        /// </summary>
        public string RemoteFileUrlRaw = string.Empty;
        public Exception Exception;
        public bool IsComplete;

        public PMProgressEventArgs()
        {
            IsComplete = false;
        }

        /// <summary>
        /// Copies a WebDAV library progress report. RemoteFileUrl is decoded with UrlDecode, so
        /// "my%20file.txt" becomes "my file.txt", and the undecoded form goes to RemoteFileUrlRaw.
        /// </summary>
        public PMProgressEventArgs(Independentsoft.Webdav.ProgressEventArgs e)
        {
            Exception = e.Exception;
            IsComplete = e.IsComplete;
            LocalFilePath = e.LocalFilePath;
            Progress = e.Progress;
            RemoteFileUrl = CloudIO.UrlDecode(e.RemoteFileUrl);
            RemoteFileUrlRaw= e.RemoteFileUrl;
        }

        /// <summary>
        /// Leaves IsComplete at its default false and the path fields empty.
        /// </summary>
        public PMProgressEventArgs(int progress, Exception ex)
        {
            Progress = progress;
            Exception = ex;
        }
    }

    /// <summary>
    /// As filled by the FTP listing, Name lacks both folder and extension, while FullName is the
    /// folder plus the full file name. The times keep the default DateTime value when nothing sets
    /// them.
    /// </summary>
    public class PMFileInfo
    {
        public string Name = string.Empty;
        public string FullName = string.Empty;
        /// <summary>
        /// Stays 0 when the size could not be read.
        /// </summary>
        public long Length;
        public DateTime LastWriteTime = new DateTime();
        public DateTime CreationTime = new DateTime();
        public bool IsLocked;
        public bool IsReadOnly;
        public string WorkOrderRemoteID = string.Empty;
        public string ProjectID = string.Empty;
        public string Status = string.Empty;
        public string Description = string.Empty;
    }

    public class BrimetoCloudInfo
    {
        public string WorkOrderRemoteId { get; set; }
        public string FileId { get; set; }
        public BrimetoCloudInfo()
        {
            WorkOrderRemoteId = string.Empty;
            FileId = string.Empty;
        }
        public BrimetoCloudInfo(string workOrderRemoteID, string fileID)
        {
            WorkOrderRemoteId = workOrderRemoteID;
            FileId = fileID;
        }
        /// <summary>
        /// Throws NullReferenceException when other is null.
        /// </summary>
        public void Copyfrom(BrimetoCloudInfo other)
        {
            WorkOrderRemoteId = other.WorkOrderRemoteId;
            FileId = other.FileId;
        }
        public void Empty()
        {
            WorkOrderRemoteId = string.Empty;
            FileId = string.Empty;
        }
        /// <summary>
        /// Empty when either ID is the empty string. A null ID is not equal to string.Empty, so an
        /// instance holding nulls is not reported empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return WorkOrderRemoteId == string.Empty || FileId == string.Empty; }
        }
    }

    /// <summary>
    /// Each operation returns a fixed result. Connect stores the credentials and returns 2, the
    /// code CloudIOFTP uses for a failed connection. List and ListProperties return null, Delete
    /// returns false, and the transfers only write a trace line.
    /// </summary>
    public class CloudIOANDROID : CloudIO
    {
        public CloudIOANDROID()
        {
            Cloud = CloudMode.ANDROID;
        }

        public override string DeviceName
        {
            get { return string.Empty; }
        }

        public override bool IsConnected
        {
            get { return false; }
        }

        public override int Connect(string url, string userid, string password)
        {
            _url = url;
            _userid = userid;
            _password = password;

            _errormessage = "";

            return 2;
        }
        public override void Disconnect()
        {
        }

        public override string[] List()
        {
            return null;
        }
        public override PMFileInfo[] ListProperties()
        {
            List<PMFileInfo> filesInfo = new List<PMFileInfo>();
            return null;
        }

        public override PMFileInfo ListProperties(string fileName, bool asResult)
        {
            return null;
        }

        public override void UploadFile(string address, string fileName)
        {
            System.Diagnostics.Trace.WriteLine("UploadFile( " + address + " , " + fileName + " )");

        }
        public override void DownloadFile(string address, string fileName)
        {
            System.Diagnostics.Trace.WriteLine("address( " + address + " , " + fileName + " )");
        }

        /// <summary>
        /// Returns true exactly when List gives a non-null array, whatever the address; List here
        /// returns null, so the result is false.
        /// </summary>
        public override bool Exists(string address)
        {
            string[] currentFiles = List();
            if (currentFiles != null)
            {
                return true;
            }
            return false;
        }
        public override bool Delete(string address)
        {
            return false;
        }
    }


   
    /// <summary>
    /// Creates one OpenNETCF FTP client per Connect call. Members called before Connect meet a null
    /// client and report failure through their catch blocks, while IsConnected checks for null
    /// directly.
    /// </summary>
    public class CloudIOFTP : CloudIO
    {
        public CloudIOFTP()
        {
            Cloud = CloudMode.FTP;
        }

        // STATE
        private OpenNETCF.Net.Ftp.FTP ftp;
        /// <summary>
        /// Hold the subscribers added through the overridden events below; ftp_LocalUploadProgress
        /// and ftp_LocalDownloadProgress forward to them.
        /// </summary>
        private DownloadProgressEventHandler fileDownloadProgress;
        private UploadProgressEventHandler fileUploadProgress;


        public override event DownloadProgressEventHandler DownloadProgress    // event
        {
            add
            {
                lock (this)
                {
                    fileDownloadProgress += value;
                }
            }
            remove
            {
                lock (this)
                {
                    fileDownloadProgress -= value;
                }
            }
        }
        public override event UploadProgressEventHandler UploadProgress    // event
        {
            add
            {
                lock (this)
                {
                    fileUploadProgress += value;
                }
            }
            remove
            {
                lock (this)
                {
                    fileUploadProgress -= value;
                }
            }
        }

        /// <summary>
        /// Appends a trailing slash so a file name can be concatenated directly: a remote directory
        /// "/pub" yields "/pub/", and List builds "/pub/a.txt". On any failure, including no client
        /// yet, it records the message and returns "".
        /// </summary>
        public override string Folder
        {
            get 
            {
                try
                {
                    string retText = ftp.RemoteDirectory;
                    if (!retText.EndsWith("/"))
                    {
                        retText = retText + "/";
                    }
                    return retText;
                }
                catch (Exception ex)
                {
                    _errormessage = ex.Message; 
                    return ""; 
                }
            }
            set { ChangeFolder(value); }
        }

        public override bool IsConnected
        {
            get 
            {
                if (ftp == null)
                {
                    return false;
                }
                return ftp.IsConnected;
            }
        }
        
        /// <summary>
        /// Returns 1 when any argument is the empty string, leaving state untouched. Returns 0 when
        /// the client signals Connected within 20 seconds, and 2 on timeout or exception with
        /// ErrorMessage set. Progress relays are attached only for subscribers that exist at this
        /// moment, so subscribe to UploadProgress and DownloadProgress before calling Connect.
        /// </summary>
        public override int Connect(string url, string userid, string password)
        {
            // Null arguments pass this check; a null url then throws in Replace inside the try and
            // yields 2.
            if (url == "" || userid == "" || password == "")
            {
                return 1;
            }

            _url = url;
            _userid = userid;
            _password = password;

            _errormessage = "";

            try
            {
                string stripUrl = url;
                stripUrl = url.Replace("ftp://", "");
                stripUrl = stripUrl.Replace("FTP://", "");

                // A new client is created on every call. ftp_Connected compares the source with
                // ftp, so a late Connected event from an earlier client is ignored.
                ftp = new OpenNETCF.Net.Ftp.FTP(stripUrl);
                ftp.ResponseReceived += new OpenNETCF.Net.Ftp.FTPResponseHandler(ftp_ResponseReceived);
                ftp.Connected += new OpenNETCF.Net.Ftp.FTPConnectedHandler(ftp_Connected);
                
                // Cleared before BeginConnect so a signal left over from an earlier attempt cannot
                // satisfy the wait below.
                waitEvent.Reset();

                ftp.BeginConnect(_userid, _password);

                // Blocks the calling thread for up to 20000 ms. BeginConnect returns at once, and
                // ftp_Connected sets the event from the client's callback.
                if (waitEvent.WaitOne(20000, false))
                {
                    if (fileUploadProgress != null)
                    {
                        ftp.UploadProgress += new UploadProgressEventHandler(ftp_LocalUploadProgress);
                    }

                    if (fileDownloadProgress != null)
                    {
                        ftp.DownloadProgress += new DownloadProgressEventHandler(ftp_LocalDownloadProgress);
                    }
                    return 0;
                }
                _errormessage = "not connected";
                return 2;
            }
            catch (Exception ex)
            {
                // ftp may be null here if the exception came before the client was created, for
                // example from a null url.
                if (ftp != null)
                {
                    ftp.ResponseReceived -= new OpenNETCF.Net.Ftp.FTPResponseHandler(ftp_ResponseReceived);
                    ftp.Connected -= new OpenNETCF.Net.Ftp.FTPConnectedHandler(ftp_Connected);
                }

                _errormessage = ex.Message;
                return 2;
            }
        }
        /// <summary>
        /// All steps share one try, so a null client or a failure in ftp.Disconnect silently skips
        /// the unhooking below. Progress relays are removed only when subscribers exist now,
        /// mirroring the check in Connect.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                ftp.Disconnect();
                ftp.ResponseReceived -= new OpenNETCF.Net.Ftp.FTPResponseHandler(ftp_ResponseReceived);
                ftp.Connected -= new OpenNETCF.Net.Ftp.FTPConnectedHandler(ftp_Connected);

                if (fileUploadProgress != null)
                {
                    ftp.UploadProgress -= new UploadProgressEventHandler(ftp_LocalUploadProgress);
                }

                if (fileDownloadProgress != null)
                {
                    ftp.DownloadProgress -= new DownloadProgressEventHandler(ftp_LocalDownloadProgress);
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Enumerates the current remote directory and prefixes each name with Folder. Entries are
        /// therefore full paths such as "/pub/a.txt", the form Exists compares against.
        /// </summary>
        public override string[] List()
        {
            OpenNETCF.Net.Ftp.FTPFiles files;

            try
            {
                files = ftp.EnumFiles();
                string folder = Folder;
                fileList = (from file in files.Cast<OpenNETCF.Net.Ftp.FTPFile>()
                            select (folder + file.Name)).ToArray();
            }
            catch (Exception ex)
            {
                // On failure, fileList from the previous successful call is returned, or null if
                // there was none.
                _errormessage = ex.Message;
            }

            return fileList;
        }

        public override string[] List(bool recursive)
        {
            return List();
        }
        
        
        /// <summary>
        /// Sends one MDTM command per listed file, so cost grows with folder size. A FileStatus
        /// reply of exactly 14 characters is read as a 4-digit year followed by 2-digit month, day,
        /// hour, minute and second. Any other reply, or a parse or range error, falls back to the
        /// listing's FileDate. An exception outside that inner parse discards everything gathered
        /// and returns null.
        /// </summary>
        public override PMFileInfo[] ListProperties()
        {
            List<PMFileInfo> filesInfo = new List<PMFileInfo>();

            try
            {
                string currentFolder = Folder;
                OpenNETCF.Net.Ftp.FTPFiles files = ftp.EnumFiles();
                foreach (OpenNETCF.Net.Ftp.FTPFile file in files)
                {
                    OpenNETCF.Net.Ftp.FTPResponse response = ftp.SendCommand("MDTM " + file.Name);

                    PMFileInfo fileInfo = new PMFileInfo();
                    fileInfo.FullName = currentFolder + file.Name;
                    // Drops the extension, so "a.txt" gives Name "a", while FullName keeps both
                    // folder and extension.
                    fileInfo.Name = Path.GetFileNameWithoutExtension(file.Name);
                    fileInfo.Length = file.Size;

                    if (response.ID == OpenNETCF.Net.Ftp.StatusCode.FileStatus)
                    {
                        string timetext = response.Text.Trim();
                        if (timetext.Length == 14)
                        {
                            try
                            {
                                int year = int.Parse(timetext.Substring(0, 4));
                                int month = int.Parse(timetext.Substring(4, 2));
                                int day = int.Parse(timetext.Substring(6, 2));

                                int hour = int.Parse(timetext.Substring(8, 2));
                                int minute = int.Parse(timetext.Substring(10, 2));
                                int second = int.Parse(timetext.Substring(12, 2));

                                // Both times get the same value because MDTM is the only time
                                // queried.
                                fileInfo.CreationTime = new DateTime(year, month, day, hour, minute, second);
                                fileInfo.LastWriteTime = new DateTime(year, month, day, hour, minute, second);
                            }
                            catch
                            {
                                fileInfo.CreationTime = file.FileDate;
                                fileInfo.LastWriteTime = file.FileDate;
                            }
                        }
                        else
                        {
                            fileInfo.CreationTime = file.FileDate;
                            fileInfo.LastWriteTime = file.FileDate;
                        }
                    }
                    else
                    {
                        fileInfo.CreationTime = file.FileDate;
                        fileInfo.LastWriteTime = file.FileDate;
                    }

                    filesInfo.Add(fileInfo);
                }
            }
            catch (Exception ex)
            {
                _errormessage = "ListProperties failed: " + ex.Message;
                return null;
            }

            return filesInfo.ToArray();
        }
        
        /// <summary>
        /// Queries a single file with MDTM and then SIZE. Unlike the folder listing, it has no
        /// FileDate fallback: a non-FileStatus reply, a reply not 14 characters long or an
        /// unparsable time returns null. The tag B1, B2, B3 or B4 in ErrorMessage shows which step
        /// failed.
        /// </summary>
        public override PMFileInfo ListProperties(string fileName, bool asResult)
        {
            try
            {
                PMFileInfo fileInfo = new PMFileInfo();

                {
                    string filedatetime = "";

                    OpenNETCF.Net.Ftp.FTPResponse response = ftp.SendCommand("MDTM " + fileName);

                    // Built from the current Folder, so fileName is treated as relative to it.
                    fileInfo.FullName = Folder + fileName;
                    fileInfo.Name = Path.GetFileNameWithoutExtension(fileName);

                    if (response.ID == OpenNETCF.Net.Ftp.StatusCode.FileStatus)
                    {
                        filedatetime = response.Text.Trim();
                        if (filedatetime.Length == 14)
                        {
                            try
                            {
                                int year = int.Parse(filedatetime.Substring(0, 4));
                                int month = int.Parse(filedatetime.Substring(4, 2));
                                int day = int.Parse(filedatetime.Substring(6, 2));

                                int hour = int.Parse(filedatetime.Substring(8, 2));
                                int minute = int.Parse(filedatetime.Substring(10, 2));
                                int second = int.Parse(filedatetime.Substring(12, 2));

                                fileInfo.CreationTime = new DateTime(year, month, day, hour, minute, second);
                                fileInfo.LastWriteTime = new DateTime(year, month, day, hour, minute, second);
                            }
                            catch (Exception ex)
                            {
                                _errormessage = "(B1) ListProperties failed: " + ex.Message;
                                return null;
                            }
                        }
                        else
                        {
                            _errormessage = "(B2) ListProperties reponse failed: " + filedatetime;
                            return null;
                        }
                    }
                    else
                    {
                        _errormessage = "(B3) ListProperties failed";
                        return null;
                    }

                    // SIZE is optional: if the reply lacks FileStatus or does not parse, Length
                    // stays 0 and the info is still returned.
                    response = ftp.SendCommand("SIZE " + fileName);
                    if (response.ID == OpenNETCF.Net.Ftp.StatusCode.FileStatus)
                    {
                        filedatetime = response.Text.Trim();
                        try
                        {
                            int length = 0;
                            // int.Parse overflows for sizes above int.MaxValue, roughly 2 GB; the
                            // exception is swallowed and Length stays 0.
                            length = int.Parse(filedatetime);
                            fileInfo.Length = length;
                        }
                        catch
                        {
                        }
                    }

                    return fileInfo;
                }
            }
            catch (Exception e)
            {
                _errormessage = "(B4) ListProperties failed: " + e.Message;
                return null;
            }
        }
        
        /// <summary>
        /// Starts an asynchronous send of local fileName to remote address and returns before it
        /// finishes. Only errors raised while starting are recorded; later progress reaches
        /// UploadProgress only if the relay was hooked in Connect.
        /// </summary>
        public override void UploadFile(string address, string fileName)
        {
            System.Diagnostics.Trace.WriteLine("UploadFile( " + address + " , " + fileName + " )");

            try
            {
                ftp.BeginSendFile(fileName, address);
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
            }
        }
        
        /// <summary>
        /// Starts an asynchronous fetch of remote address into local fileName and returns before it
        /// finishes. Progress reaches DownloadProgress only if the relay was hooked in Connect.
        /// </summary>
        public override void DownloadFile(string address, string fileName)
        {
            System.Diagnostics.Trace.WriteLine("address( " + address + " , " + fileName + " )");

            try
            {
                ftp.BeginGetFile(address, fileName, true);
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
            }
        }
        
        /// <summary>
        /// Done as an optional delete of destination followed by a rename, so source no longer
        /// exists at its old path afterwards. A failed delete is ignored, and the rename decides
        /// the result.
        /// </summary>
        public override bool Copy(string source, string destination, bool overwrite)
        {
            try
            {
                if (overwrite)
                    ftp.DeleteFile(destination);
            }
            catch
            {
            }

            try
            {
                ftp.RenameFile(source, destination);
            }
            catch
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Returns false on any failure without setting ErrorMessage, unlike CreateFolder and
        /// ChangeFolder.
        /// </summary>
        public override bool Delete(string address)
        {
            try
            {
                ftp.DeleteFile(address);
            }
            catch
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// With overwrite, destination is deleted first only when Exists finds it in the current
        /// folder listing, and the Delete result is ignored. The rename then decides the result.
        /// </summary>
        public override bool Move(string source, string destination, bool overwrite)
        {
            try
            {
                if (overwrite)
                {
                    if (Exists(destination))
                    {
                        Delete(destination);
                    }
                }

                ftp.RenameFile(source, destination);
                return true;
            }

            catch
            {
                return false;
            }
        }
        
        public override bool CreateFolder(string address)
        {
            try
            {
                ftp.CreateDirectory(address);
            }
            catch (Exception e)
            {
                _errormessage = e.Message;
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// After success, Folder reports the new remote directory, and List, ListProperties and
        /// Exists work relative to it.
        /// </summary>
        public override bool ChangeFolder(string folder)
        {
            try
            {
                ftp.ChangeDirectory(folder);
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs from the client's callback. It ignores events from any client other than the
        /// current ftp, switches to binary transfer type, then releases the wait in Connect.
        /// Transfers started after Connect returns 0 therefore use binary mode.
        /// </summary>
        private void ftp_Connected(OpenNETCF.Net.Ftp.FTP source)
        {
            if (source != ftp)
            {
                return;
            }
            System.Diagnostics.Trace.WriteLine("Connected.");
            ftp.TransferType = OpenNETCF.Net.Ftp.FTPTransferType.Binary;

            waitEvent.Set();
        }

        /// <summary>
        /// Writes each server reply to the trace output.
        /// </summary>
        private void ftp_ResponseReceived(OpenNETCF.Net.Ftp.FTP source, OpenNETCF.Net.Ftp.FTPResponse Response)
        {
            System.Diagnostics.Trace.WriteLine(">>> " + Response.Text);
        }

        /// <summary>
        /// Forwards a progress report from the client to this class's UploadProgress subscribers,
        /// keeping the client's sender.
        /// </summary>
        private void ftp_LocalUploadProgress(object sender, PMProgressEventArgs e)
        {
            if (fileUploadProgress != null)
            {
                fileUploadProgress(sender, e);
            }
        }

        private void ftp_LocalDownloadProgress(object sender, PMProgressEventArgs e)
        {
            if (fileDownloadProgress != null)
            {
                fileDownloadProgress(sender, e);
            }
        }

        /// <summary>
        /// Per instance, so each CloudIOFTP instance has its own connect signal. A Connected event
        /// from an earlier FTP object of this instance is ignored.
        /// </summary>
        private AutoResetEvent waitEvent = new AutoResetEvent(false);

    }

    /// <summary>
    /// Gives the same fixed results as CloudIOANDROID. Connect stores the credentials and returns
    /// 2, listings return null, Exists and Delete return false, and transfers only write a trace
    /// line.
    /// </summary>
    public class CloudIORAPI : CloudIO
    {
        public CloudIORAPI()
        {
            Cloud = CloudMode.RAPI;
        }

        public override string DeviceName
        {
            get { return string.Empty; }
        }

        public override bool IsConnected
        {
            get { return false; }
        }

        public override int Connect(string url, string userid, string password)
        {
            _url = url;
            _userid = userid;
            _password = password;

            _errormessage = "";

            return 2;
        }
        public override void Disconnect()
        {
        }

        public override string[] List()
        {
            return null;
        }
        public override PMFileInfo[] ListProperties()
        {
            List<PMFileInfo> filesInfo = new List<PMFileInfo>();
            return null;
        }

        public override PMFileInfo ListProperties(string fileName, bool asResult)
        {
            return null;
        }

        public override void UploadFile(string address, string fileName)
        {
            System.Diagnostics.Trace.WriteLine("UploadFile( " + address + " , " + fileName + " )");

        }
        public override void DownloadFile(string address, string fileName)
        {
            System.Diagnostics.Trace.WriteLine("address( " + address + " , " + fileName + " )");
        }

        public override bool Exists(string address)
        {
            string[] currentFiles = List();
            if (currentFiles != null)
            {
                return true;
            }
            return false;
        }
        public override bool Delete(string address)
        {
            return false;
        }
    }

   
}
