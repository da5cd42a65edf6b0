using System;

namespace PenmapStart
{
    public enum SyncTodo
    {
        none,
        upload,
        download,
        DoNothing
    }

    /// <summary>
    /// Decides where a downloaded package is unpacked.
    /// </summary>
    public enum SyncPackageType
    {
        Templates,
        BackgroundMaps
    }

    /// <summary>
    /// One file of a package sync (map pack, template, background map): the local file and/or
    /// the cloud file of the same name. An empty name means that side has no file. A negative
    /// LocalLength marks a message row of the wizard (-1 "no files", -2 "please wait").
    /// </summary>
    public class SyncInfo : IContactProjectInfoControl
    {
        public string ProgressTitle = string.Empty;
        public string ProgressMessage = string.Empty;

        public string LocalFileName = string.Empty;
        public long LocalLength;
        public DateTime LocalTime;

        public string CloudFileName = string.Empty;
        public long CloudLength;
        public DateTime CloudTime;

        public string WorkOrderRemoteID = string.Empty;

        public bool ProcessRunning;

        public bool UpdateLocalFileThreadRunning { get; set; }

        /// <summary>
        /// Local only uploads, cloud only downloads. With both, the same rule as the project
        /// list: a cloud copy more than MainForm.AgeThresholdMinutes newer downloads, one more
        /// than that older uploads, anything within the band is in sync. With neither there is
        /// nothing to do.
        /// </summary>
        public SyncTodo Todo
        {
            get
            {
                bool local = LocalFileName != string.Empty;
                bool cloud = CloudFileName != string.Empty;
                if (local && !cloud) return SyncTodo.upload;
                if (cloud && !local) return SyncTodo.download;
                if (!local && !cloud) return SyncTodo.DoNothing;

                TimeSpan timeSpan = CloudTime - LocalTime;
                if (timeSpan.TotalMinutes > MainForm.AgeThresholdMinutes) return SyncTodo.download;
                if (timeSpan.TotalMinutes < -1 * MainForm.AgeThresholdMinutes) return SyncTodo.upload;
                return SyncTodo.none;
            }
        }
    }
}
