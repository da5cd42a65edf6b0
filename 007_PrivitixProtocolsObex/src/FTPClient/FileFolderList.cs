using System;
using System.Collections;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// List of file folders from a remote device.
	/// </summary>
	public class FileFolderList
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public FileFolderList()
        {
			m_arrayListFileFolderList = new ArrayList();
		} 

        /// <summary>
        /// Gets the file folder contained in this instance with the specified index.
        /// </summary>
        public FileFolder this[int index]
        {
            get
            {
                // An index out of range raises IndexOutOfRangeException, not the ArrayList's
                // ArgumentOutOfRangeException.
                if ((index >= 0) && (index < m_arrayListFileFolderList.Count))
                    return (FileFolder)m_arrayListFileFolderList[index];

                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets the number file folders contained in this instance.
        /// </summary>
        public int Count
        {
            get { return m_arrayListFileFolderList.Count; }
        }

        /// <summary>
        /// Returns all file folders as an array.
        /// </summary>
        public FileFolder[] ToArray()
        {
            // Every stored element must be a FileFolder for the typed copy to succeed. An empty
            // list gives an empty array.
            return (FileFolder[])m_arrayListFileFolderList.ToArray(typeof(FileFolder));
        }

        #region Internal Methods
        /// <summary>
        /// Add and Clear are internal, so callers outside the library can only read the list.
        /// Duplicates are kept.
        /// </summary>
        internal void Add(FileFolder value)
        {
            m_arrayListFileFolderList.Add(value);
        }

        internal void Clear()
        {
            m_arrayListFileFolderList.Clear();
        }
        #endregion

        #region Private Members
        private ArrayList m_arrayListFileFolderList;
        #endregion
    }
}
