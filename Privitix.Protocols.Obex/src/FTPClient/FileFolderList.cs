using System;
using System.Collections;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// A strongly typed collection of <see cref="Privitix.Protocols.Obex.FTPClient.FileFolder">FileFolder</see> objects.
	/// </summary>
	public class FileFolderList
	{
		private ArrayList m_arrayListFileFolderList = null;
		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public FileFolderList()
		{
			m_arrayListFileFolderList = new ArrayList();
		}
		/// <summary>
		/// Gets the FileFolder at the specified index in the collection.
		/// </summary>
		/// <value>
		/// The FileFolder at the specified index in the collection. 
		/// If the index is out of range an IndexOutOfBounds exception is thrown 
		/// </value>
		public FileFolder this[int index]
		{
			get
			{
				// The index is checked here so that a bad index raises IndexOutOfRangeException,
				// not the ArgumentOutOfRangeException that ArrayList would throw.
				if (index >= 0 && index < m_arrayListFileFolderList.Count)
					return (FileFolder) m_arrayListFileFolderList[index];
				else
					throw new IndexOutOfRangeException();
			}
		}
		/// <summary>
		/// The number of elements contained in the collection.
		/// </summary>
		/// <value>
		/// The number of elements contained in this collection.
		/// </value>
		public int Count
		{
			get
			{
				return m_arrayListFileFolderList.Count;
			}
		}
		/// <summary>
		/// Converts the values of the FileFolderList collection to an array of objects.
		/// </summary>
		/// <returns>An array of strings containing the values of the collection.</returns>
		public FileFolder[] ToArray()
		{
			// Returns a new typed array holding the items in the order they were added. Changing
			// that array does not change the list.
			return (FileFolder[]) m_arrayListFileFolderList.ToArray(typeof(FileFolder));
		}
		/// <summary>
		/// Add and Clear are internal, so callers outside the assembly can only read the list.
		/// </summary>
		internal void Add(FileFolder value)
		{
			m_arrayListFileFolderList.Add(value);
		}
		internal void Clear()
		{
			m_arrayListFileFolderList.Clear();
		}
	}
}
