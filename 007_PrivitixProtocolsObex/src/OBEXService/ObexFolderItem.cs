using System;

namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Base class for both folders and files.
	/// </summary>
	public class ObexFolderItem : IComparable
	{
		/// <summary>
		/// m_Path is stored as given. The Path getter hides one trailing backslash, so the stored
		/// value and Path can differ.
		/// </summary>
		private string m_name = string.Empty;
		private string m_shortPath = string.Empty;
		private string m_Path = string.Empty;
		private DateTime m_createdDate;
		private DateTime m_modifyDate;
		private DateTime m_accessedDate;


		/// <summary>
		/// The dates stay at the default DateTime, 1 Jan 0001, until something sets them.
		/// </summary>
		internal ObexFolderItem(string name, string path)
		{
			m_name = name;
			m_Path = path;
			m_createdDate = new DateTime();
			m_modifyDate = new DateTime();
			m_accessedDate = new DateTime();
		}

		internal ObexFolderItem(string name, string path, DateTime created, DateTime modified, DateTime accessed)
		{
			m_name = name;
			m_Path = path;
			m_createdDate = created;
			m_modifyDate = modified;
			m_accessedDate = accessed;
		}

		/// <summary>
		/// Gets or sets the name of the corresponding folder, path or file
		/// </summary>
		public virtual string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}	

		/// <summary>
		/// Gets the short path. This is the path without the actual name.
		/// </summary>
		public virtual string ShortPath
		{
			get
			{
				// Path must contain a backslash, or LastIndexOf gives -1 and Substring throws.
				// Example: "\My Documents\a.txt" gives "\My Documents", and "\a" gives an empty
				// string.
				return Path.Substring(0, Path.LastIndexOf("\\"));
			}
		}

		/// <summary>
		/// Gets or sets the full path.
		/// </summary>
		public virtual string Path 
		{ 
			get 
			{ 
				// Only one trailing backslash is removed, so "\Temp\" reads as "\Temp".
				if(m_Path.EndsWith("\\"))
					return m_Path.Substring(0,m_Path.Length-1);
				return m_Path; 
			} 
			set 
			{ 
				m_Path = value; 
			} 
		}

		/// <summary>
		/// Gets or sets the created date.
		/// </summary>
		public virtual DateTime Created
		{
			get
			{
				return m_createdDate;
			}
			set
			{
				m_createdDate = value;
			}
		}

		/// <summary>
		/// Gets or sets the modified date.
		/// </summary>
		public virtual DateTime Modified
		{
			get
			{
				return m_modifyDate;
			}
			set
			{
				m_modifyDate = value;
			}
		}

		/// <summary>
		/// Gets or sets the accessed date.
		/// </summary>
		public virtual DateTime Accessed
		{
			get
			{
				return m_accessedDate;
			}
			set
			{
				m_accessedDate = value;
			}
		}

		/// <summary>
		/// Compares the current instance path with another path.
		/// </summary>
		/// <param name="obj">The obj to compare with the current instance.</param>
		/// <returns>Zero if this instance is equal to the obj parameter. A value less than zero if this instance is less than obj. A value greater than zero if this instance is greater than obj.</returns>
		public int CompareTo(object obj)
		{
			// This compares this path against obj's one, so ArrayList.Sort puts items in
			// ascending path order. obj must be an ObexFolderItem or the cast throws.
			return this.Path.CompareTo(((ObexFolderItem)obj).Path);
		}
	}
}
