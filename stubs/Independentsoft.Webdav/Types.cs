// Replacement of the outside library Independentsoft.Webdav (commercial): the data types that
// PMWDwrap uses (session, property names and values, PROPFIND entries, progress events).
// Written from the callers in PMWDwrap; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Net;

namespace Independentsoft.Webdav
{
    /// <summary>Holds the credentials that every request of a Resource sends.</summary>
    public class WebdavSession
    {
        public WebdavSession(NetworkCredential credential)
        {
            Credential = credential;
        }

        public NetworkCredential Credential { get; private set; }
    }

    /// <summary>A property name: local name plus namespace, compared by value.</summary>
    public class PropertyName
    {
        public PropertyName(string name, string ns)
        {
            Name = name;
            Namespace = ns;
        }

        public string Name { get; private set; }
        public string Namespace { get; private set; }

        public override bool Equals(object obj)
        {
            PropertyName other = obj as PropertyName;
            return other != null && other.Name == Name && other.Namespace == Namespace;
        }

        public override int GetHashCode()
        {
            return (Name + "|" + Namespace).GetHashCode();
        }
    }

    /// <summary>The DAV: properties that PMWDwrap asks for.</summary>
    public static class DavProperty
    {
        public static readonly PropertyName DisplayName = new PropertyName("displayname", "DAV:");
        public static readonly PropertyName CreationDate = new PropertyName("creationdate", "DAV:");
        public static readonly PropertyName GetLastModified = new PropertyName("getlastmodified", "DAV:");
        public static readonly PropertyName GetContentLength = new PropertyName("getcontentlength", "DAV:");
        public static readonly PropertyName IsCollection = new PropertyName("iscollection", "DAV:");
        internal static readonly PropertyName ResourceType = new PropertyName("resourcetype", "DAV:");
    }

    /// <summary>One property value as the server sent it (raw text).</summary>
    public class Property
    {
        public Property(string name, string ns, string value)
        {
            Name = name;
            Namespace = ns;
            Value = value;
        }

        public string Name { get; set; }
        public string Namespace { get; set; }
        public string Value { get; set; }
    }

    /// <summary>The found properties of one entry; the indexer gives null for a missing one.</summary>
    public class PropertyCollection
    {
        private readonly Dictionary<PropertyName, Property> properties = new Dictionary<PropertyName, Property>();

        public Property this[PropertyName name]
        {
            get
            {
                Property property;
                return properties.TryGetValue(name, out property) ? property : null;
            }
        }

        internal void Add(PropertyName name, Property property)
        {
            properties[name] = property;
        }
    }

    /// <summary>One response entry of a PROPFIND: its absolute, unescaped address and properties.</summary>
    public class ResourceInfo
    {
        public ResourceInfo()
        {
            Properties = new PropertyCollection();
        }

        public string Address { get; set; }
        public PropertyCollection Properties { get; private set; }
        internal bool IsCollection { get; set; }
    }

    /// <summary>
    /// Transfer progress. Progress counts the bytes moved so far; the last event of a transfer has
    /// IsComplete set, or Exception set when it failed. RemoteFileUrl is the escaped absolute URL.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string remoteFileUrl, string localFilePath, long progress, bool isComplete, Exception exception)
        {
            RemoteFileUrl = remoteFileUrl;
            LocalFilePath = localFilePath;
            Progress = progress;
            IsComplete = isComplete;
            Exception = exception;
        }

        public string RemoteFileUrl { get; private set; }
        public string LocalFilePath { get; private set; }
        public long Progress { get; private set; }
        public bool IsComplete { get; private set; }
        public Exception Exception { get; private set; }
    }

    public delegate void UploadProgressEventHandler(object sender, ProgressEventArgs e);
    public delegate void DownloadProgressEventHandler(object sender, ProgressEventArgs e);
}
