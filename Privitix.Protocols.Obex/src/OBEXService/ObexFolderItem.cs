using System;

namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Summary description for ObexFolderItem.
	/// </summary>
	public class ObexFolderItem : IComparable
	{
		private string m_name			= string.Empty;
		private string m_shortPath		= string.Empty;
		private string m_Path			= string.Empty;
		private DateTime m_createdDate;
		private DateTime m_modifyDate;
		private DateTime m_accessedDate;

		/// <summary>
		/// The dates are left at DateTime.MinValue, the default of new DateTime().
		/// </summary>
		internal ObexFolderItem(string name, string path)
		{
			m_name			= name;
			m_Path			= path;
			m_createdDate	= new DateTime();
			m_modifyDate	= new DateTime();
			m_accessedDate	= new DateTime();
		}
		internal ObexFolderItem(string name, string path, DateTime created, DateTime modified, DateTime accessed)
		{
			m_name			= name;
			m_Path			= path;
			m_createdDate	= created;
			m_modifyDate	= modified;
			m_accessedDate	= accessed;
		}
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
		public virtual string ShortPath
		{
			get 
			{ 
				// Throws if the trimmed path contains no separator, because LastIndexOf then
				// returns -1. For example "a\\b" gives "a" on Windows.
				return Path.Substring(0, Path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
			}
		}
		public virtual string Path
		{
			get 
			{
				// Only one trailing separator is removed, so "C:\\x\\" becomes "C:\\x".
				if (m_Path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
					return m_Path.Substring(0, m_Path.Length -1);
				else
					return m_Path;
			}
			set
			{
				m_Path = value;
			}
		}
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
		public int CompareTo(object obj)
		{
			// This path is compared against obj's, so sorting puts paths in ascending order. Any
			// argument that is not an ObexFolderItem throws InvalidCastException.
			return Path.CompareTo(((ObexFolderItem) obj).Path);
		}
	}
}
