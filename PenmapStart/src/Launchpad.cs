/*
 * Keeps one cloud backend object and uses it to move project, map, template and background-map
 * files between local folders and a remote share. ConnectToFolders gets the backend from
 * EnsureCloudIO, connects, and walks into the target folder. The three SyncList methods each list
 * local files, connect, list the remote folder, disconnect again, and merge both lists by file
 * name. VerifyUpload and VerifyDownload finish a transfer that was written under a temporary name:
 * they compare lengths, keep one .bak of the previous file and move the new file to its final
 * name. ModifyInfoInPDT and UpdateTagString edit the _INFO.xml metadata that belongs to a project
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PenmapStart;
using DalroRo;

using GalsaNor;

using penmapcore.net;
using PMWDwrap;

namespace PenmapStart
{
    /// <summary>
    /// Every instance method reads or replaces the single cloudIO field, so the connection state
    /// left by one call is what the next call starts from.
    /// </summary>
    public class Launchpad
    {
        /// <summary>
        /// Null until EnsureCloudIO has run with a known mode, and set back to null when it runs
        /// with an unknown one.
        /// </summary>
        CloudIO cloudIO;

        public CloudIO Cloud { get { return cloudIO; } set { cloudIO = value; } }

        /// <summary>
        /// Gives an empty string rather than throwing when no backend has been created yet.
        /// </summary>
        public string ErrorMessage { get { return Cloud == null ? string.Empty : Cloud.ErrorMessage; } }

        /// <summary>
        /// Opens the share and moves into folder/subfolder1. A connection still open from another
        /// job may stand in another folder, so it is closed first. subfolder2 is then entered, or
        /// created, relative to folder/subfolder1. Any failure returns false with the message in
        /// error.
        /// </summary>
        public bool ConnectToFolders(CloudMode mode, string url, string userid, string password, string folder, string subfolder1, string subfolder2, out string error)
        {
            error = string.Empty;
            try
            {
                EnsureCloudIO(mode);
                if (Cloud.IsConnected) Cloud.Disconnect();
                if (!Cloud.IsConnected)
                {
                    // A non-zero return from Connect counts as failure, and the message is taken
                    // from the backend.
                    if (Cloud.Connect(url, userid, password, folder) != 0)
                    {
                        error = Cloud.ErrorMessage;
                        return false;
                    }
                    // After this step, relative names in the later steps resolve inside
                    // folder/subfolder1.
                    if (!Cloud.ChangeFolder(subfolder1))
                    {
                        error = Cloud.ErrorMessage;
                        return false;
                    }
                }
                // Only an empty subfolder2 means "stay in folder/subfolder1"; a null value is not
                // equal to string.Empty and so is passed on to Exists.
                if (subfolder2 != string.Empty)
                {
                    if (Cloud.Exists(subfolder2))
                    {
                        Cloud.ChangeFolder(subfolder2);
                    }
                    else
                    {
                        // A missing subfolder2 is created first and then entered, so the method
                        // ends inside it in both branches.
                        if (Cloud.CreateFolder(subfolder2))
                        {
                            Cloud.ChangeFolder(subfolder2);
                        }
                        else
                        {
                            error = Cloud.ErrorMessage;
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A mode without a backend leaves Cloud null.
                error = ex.Message;
                if (Cloud != null) Cloud.ErrorMessage = error;
                return false;
            }
            return true;
        }
        public bool EnsureCloudIO(CloudMode mode)
        {
            // The backend is only rebuilt when there is none or its mode differs, so repeated
            // calls with one mode keep the same object and its connection.
            if (cloudIO == null || cloudIO.Cloud != mode)
            {
                switch (mode)
                {
                    case CloudMode.CLOUD_FTP:
                        cloudIO = new CloudIOFTP(); break;
                    case CloudMode.CLOUD_WEBDAV:
                        cloudIO = new CloudIOWebDAV(); break;
                    case CloudMode.CLOUD_RAPI:
                        cloudIO = new CloudIORAPI(); break;
                    case CloudMode.CLOUD_ANDROID:
                        cloudIO = new CloudIOANDROID(); break;
                    case CloudMode.BrimetoMobile:
                        cloudIO = new CloudIOBrimetoMobile(); break;
                    // An unmatched mode discards any existing backend, and the method then returns
                    // false.
                    default:
                        cloudIO = null;
                        break;
                }
            }
            if (cloudIO != null)
            {
                // The version is stamped on every call, including when the existing backend is
                // reused.
                cloudIO.PenmapVersion = "10";
                return true;
            }
            return false;
        }
        /// <summary>
        /// remoteFileUrl is the uploaded temporary file; the final and backup names come from
        /// remoteFileUrlRaw by swapping ".tmp". For example, raw "proj/a.tmp" with local
        /// "C:\x\a.pdt" gives final "proj/a.pdt" and backup "proj/a.bak". Replace changes every
        /// ".tmp" in the string, not only the extension.
        /// </summary>
        public bool VerifyUpload(string remoteFileUrl, string remoteFileUrlRaw, string localFileName)
        {
            if (cloudIO == null) { return false; }
            string localExtension = SafePath.GetExtension(localFileName);
            string remoteUrl = remoteFileUrl;
            string remoteFileName = remoteFileUrlRaw.Replace(".tmp", localExtension);
            string remoteBakName = remoteFileUrlRaw.Replace(".tmp", ".bak");

            try
            {
                // If the remote entry cannot be listed, fci stays null and the size check below is
                // skipped.
                PMFileInfo fci = cloudIO.ListProperties(remoteUrl, true);
                FileInfo lfi = new FileInfo(localFileName);
                // For URLs containing "autocad", the length comparison is switched off by clearing
                // fci.
                if (remoteUrl.ToLower().Contains("autocad"))
                {
                    fci = null;
                }
                // A length that differs from the local file marks an incomplete upload, so the
                // temporary file is removed (except in Android mode) and the upload is reported as
                // failed.
                if (fci != null && fci.Length != lfi.Length)
                {
                    // In Android mode, checking the size is the whole verification: no backup,
                    // copy or delete happens on the remote side.
                    if (Cloud.Cloud != CloudMode.CLOUD_ANDROID)
                    {
                        cloudIO.Delete(remoteUrl);
                    }
                    return false;
                }
                if (Cloud.Cloud != CloudMode.CLOUD_ANDROID)
                {
                    try
                    {
                        // The current final file is copied to .bak before it is overwritten. If
                        // that throws, the copy is retried with the backup name derived from
                        // remoteFileUrl. A second failure is ignored, so a missing earlier version
                        // does not stop the upload.
                        cloudIO.Copy(remoteFileName, remoteBakName, true);
                    }
                    catch (Exception)
                    {
                        remoteBakName = remoteFileUrl.Replace(".tmp", ".bak");
                        try { cloudIO.Copy(remoteFileName, remoteBakName, true); }
                        catch (Exception) { }
                    }
                    try
                    {
                        // Promoting the temporary file to its final name is the step whose result
                        // decides success.
                        if (cloudIO.Copy(remoteUrl, remoteFileName, true))
                        {
                            // FTP's copy is a rename, which leaves no .tmp behind. Every other
                            // mode deletes the .tmp once the copy succeeds.
                            if (cloudIO.Cloud != CloudMode.CLOUD_FTP)
                                cloudIO.Delete(remoteUrl);
                        }
                        // A copy that fails without throwing has not written the target.
                        else return false;
                    }
                    catch
                    {
                        // If the promotion throws, it is retried once with a ".pdt" name derived
                        // from remoteFileUrl. An exception here reaches the outer catch and gives
                        // false.
                        remoteFileName = remoteFileUrl.Replace(".tmp", ".pdt");

                        if (cloudIO.Copy(remoteUrl, remoteFileName, true))
                        {
                            if (cloudIO.Cloud != CloudMode.CLOUD_FTP)
                                cloudIO.Delete(remoteUrl);
                        }
                        else return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure in listing, sizing or copying turns into a plain false; no message
                // is stored.
                return false;
            }
        }
        /// <summary>
        /// localFileName is the downloaded temporary file, and the final local name takes its
        /// extension from the cloud file. For example, "C:\d\job.tmp" with cloud "job.pdt" gives
        /// final "C:\d\job.pdt" and backup "C:\d\job.bak".
        /// </summary>
        public bool VerifyDownload(string localFileName, string cloudFileName, long remoteLength)
        {
            string localDir = SafePath.GetDirectoryName(localFileName);
            // The trailing backslash lets the directory be joined to a file name by plain
            // concatenation.
            if (!localDir.EndsWith("\\")) { localDir += "\\"; }
            string cloudExt = SafePath.GetExtension(cloudFileName);
            string localTemp = localFileName;
            string localPDT = localDir + SafePath.GetFileNameWithoutExtension(localTemp) + cloudExt;
            string localBak = localDir + SafePath.GetFileNameWithoutExtension(localTemp) + ".bak";

            try
            {
                FileInfo lfi = new FileInfo(localTemp);
                // As in VerifyUpload, URLs containing "autocad" skip the length comparison.
                if (cloudIO != null && cloudIO.URL.ToLower().Contains("autocad"))
                {
                    lfi = null;
                }
                // A short or long file is treated as an incomplete download and removed, so a
                // retry starts clean.
                if (lfi != null && lfi.Length != remoteLength) // incomplete download
                {
                    if (File.Exists(localTemp)) { File.Delete(localTemp); }
                    return false;
                }
                // Only one backup is kept: an older .bak is removed, and then the current final
                // file becomes the new .bak.
                if (File.Exists(localPDT) && File.Exists(localBak)) { File.Delete(localBak); }
                if (File.Exists(localPDT)) { File.Move(localPDT, localBak); }

                // File.Move fails if the target exists, which is why the final name is cleared
                // first by moving it to .bak.
                File.Move(localTemp, localPDT);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Looks up the remote length and then hands over to the other overload. It returns false
        /// when there is no backend or the remote entry cannot be listed.
        /// </summary>
        public bool VerifyDownload(string remoteFileUrl, string localFileName)
        {
            if (cloudIO == null) { return false; }
            long remoteLength = 0;
            PMFileInfo fci = cloudIO.ListProperties(remoteFileUrl, false);
            if (fci == null) { return false; }
            remoteLength = fci.Length;

            // In Android mode the URL is a token without an extension, so the extension of the
            // listed name is appended; the other overload then takes the final local extension
            // from it.
            if (Cloud.Cloud == CloudMode.CLOUD_ANDROID)
            {
                string cloudExt = SafePath.GetExtension(fci.FullName);
                remoteFileUrl += cloudExt; // token with extension
            }
            return VerifyDownload(localFileName, remoteFileUrl, remoteLength);
        }
        /// <summary>
        /// Returns one SyncInfo for each .pack name, with local fields, cloud fields, or both
        /// filled. Local entries come first, newest first, and cloud-only entries follow in listing
        /// order.
        /// </summary>
        public List<SyncInfo> SyncListMapPacks()
        {
            List<SyncInfo> result = new List<SyncInfo>();

            // Local map packs are read from the Maps subfolder of the map application data folder.
            // If that folder is missing, an empty list is returned before any connection is tried.
            DirectoryInfo di = new DirectoryInfo(PEFolders.PE_folders.Folder_MapApplicationData + "\\Maps");
            if (!Directory.Exists(di.FullName))
            {
                return result;
            }
            FileInfo[] files = di.GetFiles("*.pack").OrderByDescending(p => p.LastWriteTime).ToArray();

            foreach (FileInfo fi in files)
            {
                SyncInfo sci;

                sci = new SyncInfo();
                sci.ProgressTitle = "";
                sci.LocalFileName = fi.FullName;
                sci.LocalLength = fi.Length;
                sci.LocalTime = fi.LastWriteTime;
                result.Add(sci);
            }
            string error = string.Empty;
            PMFileInfo[] fciab = null;
            // Connects into Folder/PDT_FOLDER/MAPS_FOLDER and creates the last level if needed. If
            // this fails, the error is stored on the backend and an empty list is returned, so the
            // local entries gathered above are dropped as well.
            if (!ConnectToFolders(StarterConfig.ShareConfig.Mode, StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder, StarterConfig.PDT_FOLDER, StarterConfig.MAPS_FOLDER, out error))
            {
                if (Cloud != null) Cloud.ErrorMessage = error;
                return new List<SyncInfo>();
            }
            try
            {
                fciab = Cloud.ListProperties();
                // The projects' jobs take an open connection as standing in the projects folder,
                // so it is not left open in this one.
                Cloud.Disconnect();
            }
            catch (Exception ex)
            {
                // A backend may be missing at this point, so the message falls back to the
                // exception text.
                if (Cloud != null)
                {
                    primitives.LaunchpadDiagnostic("Cloud error* " + Cloud.ErrorMessage);
                }
                else
                {
                    primitives.LaunchpadDiagnostic("Cloud error* " + ex.Message);
                }
                return new List<SyncInfo>();
            }

            if (fciab != null)
            {
                foreach (PMFileInfo fci in fciab)
                {
                    // Only .pack entries take part; EndsWith here matches case.
                    if (fci.FullName.EndsWith(".pack"))
                    {
                        // Entries with zero length are left out entirely, so an empty remote file
                        // never appears in the list.
                        if (fci.Length == 0) // GetFileInfo failed!
                        {

                        }
                        else
                        {
                            SyncInfo sci;

                            sci = new SyncInfo();
                            sci.ProgressTitle = "";
                            sci.CloudFileName = fci.FullName; // FileInfo
                            sci.CloudLength = fci.Length;
                            sci.CloudTime = fci.LastWriteTime;

                            string cloudFile = SafePath.GetFileName(fci.FullName);
                            if (result.Count == 0)
                            {
                                result.Add(sci);
                            }
                            else
                            {
                                // xx works as a found flag: -1 means no local entry has this name,
                                // and 9999 means one was filled in.
                                int xx = -1;
                                for (int nlocals = 0; nlocals < result.Count; nlocals++)
                                {
                                    string localFile = SafePath.GetFileName(result[nlocals].LocalFileName);
                                    // Matching is by bare file name with case-sensitive equality,
                                    // so "A.pack" and "a.pack" stay separate entries.
                                    if (localFile == cloudFile)
                                    {
                                        // The cloud data is merged into the local entry, so one
                                        // SyncInfo describes both sides. For example, local
                                        // "a.pack" plus cloud "a.pack" give one entry, while a
                                        // cloud-only "b.pack" is appended with only its cloud
                                        // fields set.
                                        result[nlocals].CloudFileName = sci.CloudFileName;
                                        result[nlocals].CloudLength = sci.CloudLength;
                                        result[nlocals].CloudTime = sci.CloudTime;
                                        xx = 9999;
                                        break;
                                    }
                                }
                                if (xx < 0)
                                {
                                    result.Add(sci);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Works like SyncListMapPacks for .ptz templates in the config folder, but first packs
        /// each template text file into a .ptz.
        /// </summary>
        public List<SyncInfo> SyncListTemplates()
        {
            List<SyncInfo> result = new List<SyncInfo>();

            DirectoryInfo di = new DirectoryInfo(PEFolders.PE_folders.Folder_Configfiles);
            if (!Directory.Exists(di.FullName))
            {
                return result;
            }
            // Template sources match "template.*.txt"; each one is loaded and checked for a .ptz
            // beside it.
            FileInfo[] files = di.GetFiles("template.*.txt").OrderByDescending(p => p.LastWriteTime).ToArray();

            TemplateInfo ti = new TemplateInfo();

            string fileLocal = "";
            string zipped = string.Empty;
            foreach (FileInfo fi in files)
            {
                primitives.LaunchpadDiagnostic("Sync: Templates2PTZ Local: " + fi.Name + " Size: " + fi.Length + " Date: " + fi.LastWriteTime);

                fileLocal = PEFolders.PE_folders.Folder_Configfiles + "\\" + fi.Name;
                // The archive is only built when no .ptz exists yet, so an existing .ptz is kept
                // as it is even when the .txt has changed.
                if (ti.LoadFromFullFilename(fileLocal))
                {
                    zipped = ti.fullfilename + ".ptz";
                    if (!File.Exists(zipped))
                    {
                        zipped = ti.CompressTemplate(1); // create ZIP only once
                    }
                }
            }
            // The folder is listed again after compression, so archives created just now are
            // included.
            files = di.GetFiles("template.*.ptz").OrderByDescending(p => p.LastWriteTime).ToArray();

            foreach (FileInfo fi in files)
            {
                primitives.LaunchpadDiagnostic("Sync: Templates Local: " + fi.Name + " Size: " + fi.Length + " Date: " + fi.LastWriteTime);
                SyncInfo sci;

                sci = new SyncInfo();
                sci.ProgressTitle = "";
                sci.LocalFileName = fi.FullName;
                sci.LocalLength = fi.Length;
                sci.LocalTime = fi.LastWriteTime;
                result.Add(sci);
            }

            string error = string.Empty;
            PMFileInfo[] fciab = null;
            // Connects into Folder/PDT_FOLDER/TEMPLATES_FOLDER. If this fails, an empty list is
            // returned and the local entries are dropped too.
            if (!ConnectToFolders(StarterConfig.ShareConfig.Mode, StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder, StarterConfig.PDT_FOLDER, StarterConfig.TEMPLATES_FOLDER, out error))
            {
                if (Cloud != null) Cloud.ErrorMessage = error;
                return new List<SyncInfo>();
            }
            try
            {
                fciab = Cloud.ListProperties();
                Cloud.Disconnect();
            }
            catch (Exception ex)
            {
                if (Cloud != null)
                {
                    primitives.LaunchpadDiagnostic("Cloud error* " + Cloud.ErrorMessage);
                }
                else
                {
                    primitives.LaunchpadDiagnostic("Cloud error* " + ex.Message);
                }
                return new List<SyncInfo>();
            }
            if (fciab != null)
            {
                foreach (PMFileInfo fci in fciab)
                {
                    // Only .ptz entries are merged; entries with zero length are skipped just as
                    // for map packs.
                    if (fci.FullName.EndsWith(".ptz"))
                    {
                        if (fci.Length == 0) // GetFileInfo failed!
                        {

                        }
                        else
                        {
                            SyncInfo sci;

                            sci = new SyncInfo();
                            sci.ProgressTitle = "";
                            sci.CloudFileName = fci.FullName; // FileInfo
                            sci.CloudLength = fci.Length;
                            sci.CloudTime = fci.LastWriteTime;

                            string cloudFile = SafePath.GetFileName(fci.FullName);
                            if (result.Count == 0)
                            {
                                result.Add(sci);
                            }
                            else
                            {
                                int xx = -1;
                                for (int nlocals = 0; nlocals < result.Count; nlocals++)
                                {
                                    string localFile = SafePath.GetFileName(result[nlocals].LocalFileName);
                                    // Case-sensitive name match; a matching local entry takes on
                                    // the cloud fields, and otherwise a cloud-only entry is
                                    // appended.
                                    if (localFile == cloudFile)
                                    {
                                        result[nlocals].CloudFileName = sci.CloudFileName;
                                        result[nlocals].CloudLength = sci.CloudLength;
                                        result[nlocals].CloudTime = sci.CloudTime;
                                        xx = 9999;
                                        break;
                                    }
                                }
                                if (xx < 0)
                                {
                                    result.Add(sci);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Same merge as the other SyncList methods, but for .pbz archives. Each subdirectory of
        /// the background-maps folder is first packed into a sibling .pbz once.
        /// </summary>
        public List<SyncInfo> SyncListBackgroundMaps()
        {
            List<SyncInfo> result = new List<SyncInfo>();

            DirectoryInfo di = new DirectoryInfo(PEFolders.PE_folders.Folder_BackgroundMaps);
            if (!Directory.Exists(di.FullName))
            {
                return result;
            }
            DirectoryInfo[] dirs = di.GetDirectories().OrderByDescending(p => p.LastWriteTime).ToArray();
            foreach (DirectoryInfo fi in dirs)
            {
                primitives.LaunchpadDiagnostic("Sync: BackgroundMaps Local: " + fi.Name + " Date: " + fi.LastWriteTime);
                string pbz = fi.FullName + ".pbz";
                // An archive is built only if it is missing, so later changes inside a directory
                // are not packed again.
                if (!File.Exists(pbz))
                {
                    GZipContainer.CompressDirectory(fi.FullName, pbz, null);
                }
            }
            // The folder is listed again after compression, so newly written .pbz files appear as
            // local entries.
            FileInfo[] files = di.GetFiles("*.pbz").OrderByDescending(p => p.LastWriteTime).ToArray();

            foreach (FileInfo fi in files)
            {
                primitives.LaunchpadDiagnostic("Sync: BackgroundMaps Local: " + fi.Name + " Size: " + fi.Length + " Date: " + fi.LastWriteTime);
                SyncInfo sci;

                sci = new SyncInfo();
                sci.ProgressTitle = "";
                sci.LocalFileName = fi.FullName;
                sci.LocalLength = fi.Length;
                sci.LocalTime = fi.LastWriteTime;
                result.Add(sci);
            }

            string error = string.Empty;
            PMFileInfo[] fciab = null;
            // Connects into Folder/PDT_FOLDER/BACKGROUNDMAPS_FOLDER. If this fails, an empty list
            // is returned and the local entries are dropped.
            if (!ConnectToFolders(StarterConfig.ShareConfig.Mode, StarterConfig.ShareConfig.URL, StarterConfig.ShareConfig.UserID, StarterConfig.ShareConfig.Password, StarterConfig.ShareConfig.Folder, StarterConfig.PDT_FOLDER, StarterConfig.BACKGROUNDMAPS_FOLDER, out error))
            {
                if (Cloud != null) Cloud.ErrorMessage = error;
                return new List<SyncInfo>();
            }
            try
            {
                fciab = Cloud.ListProperties();
                Cloud.Disconnect();
            }
            catch (Exception ex)
            {
                if (Cloud != null)
                {
                    primitives.LaunchpadDiagnostic("Cloud error* " + Cloud.ErrorMessage);
                }
                else
                {
                    primitives.LaunchpadDiagnostic("Cloud error* " + ex.Message);
                }
                return new List<SyncInfo>();
            }
            if (fciab != null)
            {
                foreach (PMFileInfo fci in fciab)
                {
                    // Only .pbz entries with a non-zero length are merged, by case-sensitive file
                    // name.
                    if (fci.FullName.EndsWith(".pbz"))
                    {
                        if (fci.Length == 0) // GetFileInfo failed!
                        {

                        }
                        else
                        {
                            SyncInfo sci;

                            sci = new SyncInfo();
                            sci.ProgressTitle = "";
                            sci.CloudFileName = fci.FullName; // FileInfo
                            sci.CloudLength = fci.Length;
                            sci.CloudTime = fci.LastWriteTime;

                            string cloudFile = SafePath.GetFileName(fci.FullName);
                            if (result.Count == 0)
                            {
                                result.Add(sci);
                            }
                            else
                            {
                                int xx = -1;
                                for (int nlocals = 0; nlocals < result.Count; nlocals++)
                                {
                                    string localFile = SafePath.GetFileName(result[nlocals].LocalFileName);
                                    if (localFile == cloudFile)
                                    {
                                        result[nlocals].CloudFileName = sci.CloudFileName;
                                        result[nlocals].CloudLength = sci.CloudLength;
                                        result[nlocals].CloudTime = sci.CloudTime;
                                        xx = 9999;
                                        break;
                                    }
                                }
                                if (xx < 0)
                                {
                                    result.Add(sci);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Updates tags, description, cloud info and modified time in the project's _INFO.xml, then
        /// sets the project file's write time. It returns the saved info, or null on empty input or
        /// any exception.
        /// </summary>
        public static PenmapInfo ModifyInfoInPDT(string pdtFile, ProjectsEditMode dMode, string comment, string tags, BrimetoCloudInfo brimetoCloud, DateTime modifiedTime)
        {
            try
            {
                if (pdtFile == string.Empty)
                {
                    return null;
                }
                FileInfo fi = new FileInfo(pdtFile);
                // The original write time is kept so the project file can get it back when no
                // modifiedTime is given.
                DateTime saveWriteTime = fi.LastWriteTime;

                string basename = SafePath.GetFileNameWithoutExtension(pdtFile);
                if (basename == "") { return null; }
                // For example, "C:\p\job.pdt" gives "C:\p\job_INFO.xml" in the same folder.
                string pdtName = Path.Combine(SafePath.GetDirectoryName(pdtFile), basename + "_INFO.xml");
                bool pdtIsZC = false;
                onefile one = null;
                List<string> many = null;
                // When no _INFO.xml exists beside the file, one2many runs with the survey
                // extension list. Each returned entry with a '?' after its first character keeps
                // only the text after it; for example, "x?y.xml" becomes "y.xml". The list is kept
                // for many2one after saving.
                if (!File.Exists(pdtName))
                {
                    one = new onefile();
                    many = one.one2many(pdtFile, intaface.SurveyFileExtensionList(true));
                    if (many != null)
                    {
                        for (int j = 0; j < many.Count; j++)
                        {
                            string temp = many[j];
                            int k = temp.IndexOf('?');
                            if (k > 0)
                            {
                                temp = temp.Substring(k + 1);
                            }
                            many[j] = temp;
                        }
                        pdtIsZC = true;
                    }
                }
                PenmapInfo pi = new PenmapInfo();
                // The info is always loaded from the _INFO.xml path, whether or not it existed
                // before.
                pi.Load(pdtName);
                if (tags != null)
                {
                    pi.Tags = UpdateTagString(pi.Tags, tags);
                }
                // The comment is only added in single mode, and only when its trimmed text is not
                // already in the description. For example, "Road survey." with comment " North "
                // becomes "Road survey. North".
                if (dMode == ProjectsEditMode.single && comment != null)
                {
                    string comment2 = comment.Trim();
                    if (!pi.Description.Contains(comment2))
                    {
                        pi.Description = pi.Description.TrimEnd('.');
                        pi.Description += ". ";
                        pi.Description += comment2;
                    }
                }
                // An empty or null cloud info leaves the stored cloud info unchanged.
                if (brimetoCloud != null && !brimetoCloud.IsEmpty)
                {
                    pi.BrimetoCloudInfo.Copyfrom(brimetoCloud);
                }
                // DateTime.MinValue and MaxValue both mean "no time given", so LastModified is
                // then left as loaded.
                if (modifiedTime != DateTime.MinValue && modifiedTime != DateTime.MaxValue)
                {
                    pi.LastModified = modifiedTime;
                }
                pi.Save(pdtName);
                // many2one only runs when one2many produced a list before the save.
                if (pdtIsZC)
                {
                    one.many2one(pdtFile, many, true, true);
                }

                // The write time is set last, after any rewrite above, so it either takes the
                // given time or gets the original one back.
                if (modifiedTime != DateTime.MinValue && modifiedTime != DateTime.MaxValue)
                {
                    Win32Setfiletime.setLastWrite(pdtFile, modifiedTime);
                }
                else
                {
                    Win32Setfiletime.setLastWrite(pdtFile, saveWriteTime);
                }

                return pi;
            }
            catch (Exception e)
            {
                // Failures are logged with the stack trace and reported to the caller only as
                // null.
                primitives.diagnostic("ModifyInfoInPDT failed: " + e.Message + " | " + e.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Adds one tag to a space-separated tag string. The three status tags exclude each other:
        /// adding any one of them first removes all three. For example, "A In_Field" plus
        /// "Field_data_available" becomes "A  Field_data_available", because Trim only removes
        /// spaces at the ends.
        /// </summary>
        public static string UpdateTagString(string tagsSource, string tag2Add)
        {
            if (tag2Add == null)
            {
                return tagsSource;
            }
            if (tagsSource == null)
            {
                tagsSource = "";
            }
            string tag = tag2Add.Trim();
            string[] singleTags = new string[] { "In_Field", "Ready_for_field_download", "Field_data_available" };

            // make tags unique
            if (singleTags.Contains(tag))
            {
                foreach (string theTag in singleTags)
                {
                    // Replace removes the status text wherever it appears, including inside longer
                    // tags.
                    tagsSource = tagsSource.Replace(theTag, "");
                }
            }
            // Presence is checked as a substring, so adding "Map" to "Maps" leaves the string
            // unchanged.
            if (!tagsSource.Contains(tag))
            {
                tagsSource += " ";
                tagsSource += tag;
                tagsSource = tagsSource.Trim();
            }
            return tagsSource;
        }
        /// <summary>
        /// A message containing "401" or "404" anywhere is swapped for the matching translated
        /// text; any other message is returned unchanged.
        /// </summary>
        private string MapCloudError(string original)
        {
            if (original.Contains("401"))
                return AATools.GetTrText("_cloudError_401");
            if (original.Contains("404"))
                return AATools.GetTrText("_cloudError_404");
            return original;
        }
    }
}
