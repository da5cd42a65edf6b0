/*
 * Adapts a WebDAV server to the CloudIO contract, using an Independentsoft.Webdav session and
 * resource for listing, transfer, copy, move, delete and folder creation. Connect must run first:
 * it stores the root URL and credentials, builds the session and resource, and proves the login by
 * listing the root. Every later call works relative to _currentWebdavURL, which ChangeFolder moves
 * and which always ends in "/" once set. ListProperties turns WebDAV property responses into
 * PMFileInfo records. The library's progress events are re-raised through the locally held
 * handlers as PMProgressEventArgs.
 */
namespace PMWDwrap
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using Independentsoft.Webdav;
    using Path = System.IO.Path;

    public class CloudIOWebDAV : CloudIO
    {
        /// <summary>
        /// Created in Connect from the credentials; the resource below is bound to it.
        /// </summary>
        Independentsoft.Webdav.WebdavSession webdavSession;
        /// <summary>
        /// Created in Connect; every listing and transfer goes through it, and ChangeFolder updates
        /// its Address.
        /// </summary>
        Independentsoft.Webdav.Resource webdavResource;
        /// <summary>
        /// Local store of the handlers for the overridden event, combined and removed by hand so
        /// the library callbacks can test for subscribers and invoke them.
        /// </summary>
        private CloudIO.DownloadProgressEventHandler DownloadProgressEventHandlerLocal;
        private CloudIO.UploadProgressEventHandler UploadProgressEventHandlerLocal;

        #region events
        /// <summary>
        /// Folder URL that relative names are resolved against; set to the root by Connect, moved
        /// by ChangeFolder, and emptied by Disconnect.
        /// </summary>
        private string _currentWebdavURL = "";

        public override event CloudIO.DownloadProgressEventHandler DownloadProgress
        {
            add
            {
                // Delegate.Combine with a null current value simply yields the new handler, so the
                // first subscription needs no special case.
                DownloadProgressEventHandlerLocal = (CloudIO.DownloadProgressEventHandler)Delegate.Combine(DownloadProgressEventHandlerLocal, value);
            }

            remove
            {
                DownloadProgressEventHandlerLocal = (CloudIO.DownloadProgressEventHandler)Delegate.Remove(DownloadProgressEventHandlerLocal, value);
            }
        }
        public override event CloudIO.UploadProgressEventHandler UploadProgress
        {
            add
            {
                UploadProgressEventHandlerLocal = (CloudIO.UploadProgressEventHandler)Delegate.Combine(UploadProgressEventHandlerLocal, value);
            }

            remove
            {
                UploadProgressEventHandlerLocal = (CloudIO.UploadProgressEventHandler)Delegate.Remove(UploadProgressEventHandlerLocal, value);
            }
        }
        #endregion
        public CloudIOWebDAV()
        {
            Cloud = CloudMode.WebDAV;
        }
        public override string Folder
        {
            get
            {
                // The getter appends the missing slash to the stored field itself, not only to the
                // returned string, so reading Folder can change _currentWebdavURL.
                if (!_currentWebdavURL.EndsWith("/"))
                {
                    _currentWebdavURL += "/";
                }
                return _currentWebdavURL;
            }
            set
            {
                // Setting Folder follows ChangeFolder's rules: a leading "/" restarts from the
                // root URL, anything else is appended to the current folder.
                ChangeFolder(value);
            }
        }

        public override int Connect(string url, string userid, string password)
        {
            // Only empty strings are rejected here; the stored fields are left unchanged when
            // ERR_INVALIDPARAM is returned.
            if (url == "" || userid == "" || password == "")
            {
                return (int)CloudReturncodes.ERR_INVALIDPARAM;
            }
            _url = url;
            _currentWebdavURL = url;
            _userid = userid;
            _password = password;

            _errormessage = "";

            // The trailing slash lets later code build child URLs by plain concatenation, for
            // example "base/" plus "a.txt".
            if (!_currentWebdavURL.EndsWith("/"))
            {
                _currentWebdavURL += "/";
            }

            NetworkCredential nwc = new NetworkCredential(_userid, password);
            webdavSession = new Independentsoft.Webdav.WebdavSession(nwc);
            webdavResource = new Independentsoft.Webdav.Resource(webdavSession);
            // The resource starts at the root URL as given, without the slash appended to
            // _currentWebdavURL.
            webdavResource.AllowAutoRedirect = true;
            // documents resource
            webdavResource.Address = _url;

            // The user agent is only overridden when a version string has been set.
            if (_penmapVersion != "")
            {
                webdavResource.UserAgent = "Penmap V" + _penmapVersion + ", www.fieldsurvey.example";
            }
            // attach progress notification (to display progress also for small files)
            if (UploadProgressEventHandlerLocal != null)
                webdavResource.UploadProgress += new Independentsoft.Webdav.UploadProgressEventHandler(webdav_LocalUploadProgress);
            if (DownloadProgressEventHandlerLocal != null)
                webdavResource.DownloadProgress += new Independentsoft.Webdav.DownloadProgressEventHandler(webdav_LocalDownloadProgress);

            // To distinguish between successful connection attempt to empty WebDAV server and
            // unsuccessful connection attempt (wrong login/password or non-existing WebDAV URL), we try
            // to obtain  a list of folders/files ( = connet attempt) and verify that no exceptions were thrown.

            try
            {
                // A failure here is the only sign of bad credentials or a wrong URL; the listing
                // also fills fileList for callers.
                fileList = webdavResource.List(_url);
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
                return (int)CloudReturncodes.ERR_CONNECTFAILED;
            }

            return (int)CloudReturncodes.OK;
        }

        /// <summary>
        /// Detaching works with new delegate instances because delegates compare equal by target
        /// and method; the session and resource are kept.
        /// </summary>
        public override void Disconnect()
        {
            // The check uses the subscribers present now, matching the condition under which
            // Connect attached the callback.
            if (UploadProgressEventHandlerLocal != null)
                webdavResource.UploadProgress -= new Independentsoft.Webdav.UploadProgressEventHandler(webdav_LocalUploadProgress);
            if (DownloadProgressEventHandlerLocal != null)
                webdavResource.DownloadProgress -= new Independentsoft.Webdav.DownloadProgressEventHandler(webdav_LocalDownloadProgress);
            _currentWebdavURL = string.Empty;
        }

        public override string[] List()
        {
            try
            {
                // On failure fileList keeps its previous contents, so the caller gets the last
                // successful listing together with the recorded message.
                fileList = webdavResource.List();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            return fileList;
        }

        public override string[] List(bool recursive)
        {
            try
            {
                // Same fallback as List(): an exception leaves the earlier fileList in place and
                // only records the message.
                fileList = webdavResource.List(recursive);
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
            }
            return fileList;
        }

        /// <summary>
        /// List folders and files in the cloud, and get back the results as a list of PMFileInfo.
        /// </summary>
        /// <returns>a list of PMFileInfo with the file related properties, or null if the listing failed.</returns>
        public override PMFileInfo[] ListProperties()
        {
            // do a list of files/folders (not recursively)
            List<PMFileInfo> filelist = new List<PMFileInfo>();

            try
            {
                PropertyName[] properties = new PropertyName[]{
                    DavProperty.DisplayName,
                    DavProperty.CreationDate,
                    DavProperty.GetLastModified,
                    DavProperty.GetContentLength,
                    DavProperty.IsCollection
                    };

                // Properties are requested for the current folder URL, not for the resource's
                // Address.
                ResourceInfo[] resources = webdavResource.List(_currentWebdavURL, properties);
                if (resources == null)
                {
                    _errormessage = "ListProperties failed for: " + _currentWebdavURL;
                    return null;
                }
                Property displayName, creationDate, modifyDate, contentLength;
                PMFileInfo f;
                foreach (ResourceInfo item in resources)
                {
                    displayName = item.Properties[DavProperty.DisplayName];
                    creationDate = item.Properties[DavProperty.CreationDate];
                    modifyDate = item.Properties[DavProperty.GetLastModified];
                    contentLength = item.Properties[DavProperty.GetContentLength];

                    if (displayName == null)
                    {
                        // When the server sends no display name, the last path segment of the item
                        // address is used in its place.
                        displayName = new Independentsoft.Webdav.Property("DisplayName", "DAV:", System.IO.Path.GetFileName(item.Address));
                    }

                    // skip the entry for the current folder itself
                    if (item.Address == null || !Uri.UnescapeDataString(_currentWebdavURL.TrimEnd('/')).EndsWith(Uri.UnescapeDataString(item.Address.TrimEnd('/'))))
                    {
                        f = new PMFileInfo(); // set the values to PenMapFileInfo
                        // FullName is built from the current folder URL and the display name, not
                        // from the item address.
                        f.FullName = _currentWebdavURL + displayName.Value;
                        f.Name = Path.GetFileNameWithoutExtension(f.FullName);
                        // Creation time falls back to the last-modified value; if both are missing
                        // CreationTime keeps its default.
                        if (creationDate == null)
                        {
                            if (modifyDate != null)
                            {
                                // Replacing " UTC" with "Z" gives DateTime.Parse a UTC suffix it
                                // accepts; the replacement is also written back into the property
                                // object.
                                modifyDate.Value = modifyDate.Value.Replace(" UTC", "Z");
                                f.CreationTime = DateTime.Parse(modifyDate.Value);
                            }
                        }
                        else
                        {
                            creationDate.Value = creationDate.Value.Replace(" UTC", "Z");
                            f.CreationTime = DateTime.Parse(creationDate.Value);
                        }
                        if (modifyDate == null)
                        {
                            // With no last-modified value the write time copies the creation time,
                            // which may itself be the default.
                            f.LastWriteTime = f.CreationTime;
                        }
                        else
                        {
                            modifyDate.Value = modifyDate.Value.Replace(" UTC", "Z");
                            f.LastWriteTime = DateTime.Parse(modifyDate.Value);
                        }
                        if (contentLength != null)
                        {
                            // A missing content length leaves Length at its default, as for
                            // folders that report none.
                            f.Length = Int64.Parse(contentLength.Value);
                        }
                        filelist.Add(f);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse error in one entry aborts the whole listing and returns null, not a
                // partial array.
                _errormessage = "ListProperties failed: " + ex.Message;
                return null;
            }
            return filelist.ToArray();
        }

        /// <summary>
        /// List a single file properties in the cloud, and get back the result as PMFileInfo.
        /// </summary>
        /// <param name="fileName">file to list</param>
        /// <param name="asResult">not used</param>
        /// <returns>PMFileInfo with the file properties, or null if no result e.g. file not exists</returns>
        public override PMFileInfo ListProperties(string fileName, bool asResult)
        {
            try
            {
                PropertyName[] properties = new PropertyName[]{
                    DavProperty.DisplayName,
                    DavProperty.CreationDate,
                    DavProperty.GetLastModified,
                    DavProperty.GetContentLength,
                    DavProperty.IsCollection
                    };

                // Only the last segment of the name is matched, so "sub/a.txt" is looked up as
                // "a.txt" in the current folder.
                string pureFileName = System.IO.Path.GetFileName(fileName); // without path
                ResourceInfo[] resources = null;
                try
                {// use specified URL
                    string urlToList = _currentWebdavURL + pureFileName;
                    // Listing the file's own URL usually returns just that entry; for a folder it
                    // returns the folder's contents.
                    resources = webdavResource.List(urlToList, properties);
                }
                catch (Exception ex)
                {
                    _errormessage = "(C1) ListProperties failed: " + ex.Message;
                    resources = null;
                }
                // we don't know whether the given URL is folder or file => if nothing found => try to list currentWebdavURL
                bool ok = false;
                // Both an exception (null) and an empty result fall through to listing the whole
                // current folder and searching it by name.
                if (resources == null)
                {
                    ok = true;
                }
                else if (resources.Length == 0)
                {
                    ok = true;
                }
                if (ok)
                {
                    // The message from the first attempt is cleared because the fallback may still
                    // succeed.
                    _errormessage = "";
                    resources = webdavResource.List(_currentWebdavURL, properties);
                }

                if (resources == null)
                {
                    _errormessage = "(C2) ListProperties failed for: " + _currentWebdavURL;
                    return null;
                }
                if (resources.Length == 0)
                {
                    _errormessage = "(C3) ListProperties failed for: " + _currentWebdavURL;
                    return null;
                }

                Property displayName, creationDate, modifyDate, contentLength;
                PMFileInfo f;
                foreach (ResourceInfo item in resources)
                {
                    displayName = item.Properties[DavProperty.DisplayName];
                    creationDate = item.Properties[DavProperty.CreationDate];
                    modifyDate = item.Properties[DavProperty.GetLastModified];
                    contentLength = item.Properties[DavProperty.GetContentLength];

                    if (displayName == null)
                    {
                        displayName = new Independentsoft.Webdav.Property("DisplayName", "DAV:", System.IO.Path.GetFileName(item.Address));
                    }
                    // include only the right file
                    if (displayName.Value == pureFileName)
                    {
                        f = new PMFileInfo(); // set the values to PenMapFileInfo
                        f.FullName = _currentWebdavURL + displayName.Value;
                        f.Name = Path.GetFileNameWithoutExtension(f.FullName);
                        if (creationDate == null)
                        {
                            if (modifyDate != null)
                            {
                                modifyDate.Value = modifyDate.Value.Replace(" UTC", "Z");
                                f.CreationTime = DateTime.Parse(modifyDate.Value);
                            }
                        }
                        else
                        {
                            creationDate.Value = creationDate.Value.Replace(" UTC", "Z");
                            f.CreationTime = DateTime.Parse(creationDate.Value);
                        }
                        if (modifyDate == null)
                        {
                            f.LastWriteTime = f.CreationTime;
                        }
                        else
                        {
                            modifyDate.Value = modifyDate.Value.Replace(" UTC", "Z");
                            f.LastWriteTime = DateTime.Parse(modifyDate.Value);
                        }
                        if (contentLength != null)
                        {
                            f.Length = Int64.Parse(contentLength.Value);
                        }
                        return f; // return the first match
                    }
                }
            }
            catch (Exception ex)
            {
                _errormessage = "(C4) ListProperties failed: " + ex.Message;
                return null;
            }
            // Reached when the listing succeeded but no entry had the requested name.
            _errormessage = "(C4) ListProperties failed: unknown";
            return null;
        }

        public override void UploadFile(string address, string fileName)
        {
            // The trace line writes the remote address and local file name before the call.
            Trace.WriteLine("UploadFile( " + address + " , " + fileName + " )");
            // Exceptions from the library are not caught here and pass to the caller; addresses
            // are passed as given, not resolved against the current folder.
            webdavResource.UploadFile(address, fileName);
        }

        public override void DownloadFile(string address, string fileName)
        {
            Trace.WriteLine("address( " + address + " , " + fileName + " )");
            webdavResource.DownloadFile(address, fileName);
        }

        public override bool Copy(string source, string destination, bool overwrite)
        {
            // The result is the library's own success flag; exceptions propagate unchanged.
            bool result = webdavResource.Copy(source, destination, overwrite);
            return result;
        }

        public override bool Delete(string address)
        {
            bool result = webdavResource.Delete(address);
            return result;
        }

        public override bool Move(string source, string destination, bool overwrite)
        {
            bool result = webdavResource.Move(source, destination, overwrite);
            return result;
        }

        // create subfolder in current URL ..."/WebDAV/3/PenMap/username/" 
        public override bool CreateFolder(string address)
        {
            try
            {
                // The name is appended to the current folder, which always ends in "/" after
                // Connect or ChangeFolder, so "sub" becomes "base/docs/sub".
                bool ok = webdavResource.CreateFolder(_currentWebdavURL + address);
                return ok;
            }
            catch (Exception ex)
            {
                _errormessage = ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Always returns true; the server is not contacted, so a folder that does not exist is
        /// only noticed by the next call that uses it.
        /// </summary>
        public override bool ChangeFolder(string folder)
        {
            if (folder.StartsWith("/"))
            {
                // Absolute form: with root "base/" and folder "/docs", the leading slash is
                // dropped to give "base/docs".
                _currentWebdavURL = _url;  // start from root (current _url)
                if (_currentWebdavURL.EndsWith("/"))
                {
                    _currentWebdavURL += folder.Substring(1);
                }
                else
                {
                    _currentWebdavURL += folder;
                }
            }
            else
            {
                // Relative form: with current "base/docs/" and folder "sub", the result is
                // "base/docs/sub".
                if (_currentWebdavURL.EndsWith("/"))
                {
                    _currentWebdavURL += folder;
                }
                else
                {
                    _currentWebdavURL = _currentWebdavURL + "/" + folder;
                }
            }

            // The resource Address keeps the folder as written, while the stored URL always gets a
            // trailing slash so later concatenation works.
            if (!_currentWebdavURL.EndsWith("/"))
            {
                webdavResource.Address = _currentWebdavURL;
                _currentWebdavURL += "/";
            }
            else
            {
                webdavResource.Address = _currentWebdavURL;
            }

            return true;
        }

        #region eventHandlers
        /// <summary>
        /// Bridges the library callback to local subscribers, wrapping the library's arguments in a
        /// PMProgressEventArgs.
        /// </summary>
        private void webdav_LocalUploadProgress(object sender, ProgressEventArgs e)
        {
            if (UploadProgressEventHandlerLocal != null)
            {
                UploadProgressEventHandlerLocal(sender, new PMProgressEventArgs(e));
            }
        }

        /// <summary>
        /// Same bridge for downloads; the null check covers subscribers removed after the callback
        /// was attached in Connect.
        /// </summary>
        private void webdav_LocalDownloadProgress(object sender, ProgressEventArgs e)
        {
            if (DownloadProgressEventHandlerLocal != null)
            {
                DownloadProgressEventHandlerLocal(sender, new PMProgressEventArgs(e));
            }
        }
        #endregion

    }

}
