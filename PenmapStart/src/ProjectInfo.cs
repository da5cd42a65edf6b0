using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using penmapcore.net;
using PMWDwrap;

namespace PenmapStart
{
    /// <summary>
    /// One project row: the local .pdt and/or the cloud copy of the same name. Thumbnail and
    /// PMinfo are fields because they are filled through out arguments.
    /// </summary>
    public class ProjectInfo
    {
        public string ProjectName = string.Empty;
        public FileInfo InfoLocal;
        public PMFileInfo InfoCloud;
        public bool IsLocal;
        public bool IsCloud;
        public Image Thumbnail;
        public PenmapInfo PMinfo;
        public List<string> Tags = new List<string>();
        // Set by the tile to the newer of the two copies; it orders the list.
        public DateTime LastWriteTime;
    }

    /// <summary>
    /// Payload of the CreateControlInfoPanel signal.
    /// </summary>
    public class ProjectConfigData
    {
        public bool Visible;
        public ProjectInfo Info;
        public ProjectInfoControl.StorageMode Storage;
        public ProjectInfoControl.SyncState Synched;

        public ProjectConfigData(bool visible, ProjectInfo info, ProjectInfoControl.StorageMode storage, ProjectInfoControl.SyncState synched)
        {
            Visible = visible;
            Info = info;
            Storage = storage;
            Synched = synched;
        }
    }

    /// <summary>
    /// Target of a delete or properties action.
    /// </summary>
    public enum ProjectsEditMode
    {
        none,
        single,
        local,
        cloud,
        both,
        InSphereReadOnly
    }

    /// <summary>
    /// What UpdateLocalFile marks while it verifies a finished transfer: a project tile or a
    /// package entry.
    /// </summary>
    public interface IContactProjectInfoControl
    {
        bool UpdateLocalFileThreadRunning { get; set; }
    }
}
