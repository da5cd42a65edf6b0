using System;
using System.Xml;
using System.Globalization;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// Informs about a specific file or folder in a file browser session. 
	/// </summary>
	public class FileFolder
	{
		private string m_name;					// Name of the file or folder
		private long m_size;						// Size of the file in bytes
		private DateTime m_created;			// Creation time of the file
		private DateTime m_accessed;		// Last access time of the file
		private DateTime m_modified;		// Last modified time of the file
		private bool m_isfolder;					// True if it is a folder
		// ----------------------------------------------------------------------------------------------------
		internal FileFolder(XmlNode nodeData)
		{
			// Defaults are set first so that an attribute that is missing or fails to parse leaves
			// its value at -1, an empty name or DateTime.MinValue, never something left over.
			try
			{
				m_name = "";
				m_size = -1;
				m_created = DateTime.MinValue;
				m_accessed = DateTime.MinValue;
				m_modified = DateTime.MinValue;
				m_isfolder = false;

				if (nodeData.Attributes["name"] != null)
					m_name = nodeData.Attributes["name"].Value;
				
				if (nodeData.Attributes["size"] != null)
				{
					// A size that is not a valid 64-bit integer falls back to -1 and does not stop
					// the rest of the entry from being read.
					try
					{
						m_size = Convert.ToInt64(nodeData.Attributes["size"].Value);
					}
					catch
					{
						m_size = -1;
					}
				}
				// Only an element named exactly "folder" counts as a folder; every other element
				// name is taken as a file.
				m_isfolder = (nodeData.Name.Equals("folder"));
                
				// Each of the created, modified and accessed times is read when its own attribute
				// is present; a time whose attribute is missing stays at DateTime.MinValue.
				if (nodeData.Attributes["created"] != null || nodeData.Attributes["modified"] != null || nodeData.Attributes["accessed"] != null)
				{
					// Takes basic ISO 8601 with or without a trailing Z, for example
					// "20240105T134501Z". With NoCurrentDateDefault, a value without a date is not
					// filled in with today's date.
					string[] formats = new string[]{"yyyyMMddTHHmmssZ", "yyyyMMddTHHmmss"};
					try
					{
						if (nodeData.Attributes["created"] != null)
							m_created = DateTime.ParseExact(nodeData.Attributes["created"].Value,
								formats, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
					}
					catch
					{
						m_created = DateTime.MinValue;
					}
					try
					{
						if (nodeData.Attributes["modified"] != null)
							m_modified = DateTime.ParseExact(nodeData.Attributes["modified"].Value,
								formats, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
					}
					catch
					{
						m_modified = DateTime.MinValue;
					}
					try
					{
						if (nodeData.Attributes["accessed"] != null)
							m_accessed = DateTime.ParseExact(nodeData.Attributes["accessed"].Value,
								formats, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
					}
					catch
					{
						m_accessed = DateTime.MinValue;
					}
				}
			}
			catch
			{
				throw;
			}
		}
		// ----------------------------------------------------------------------------------------------------
		/// <summary>
		/// Name of the file or folder. 
		/// This is the name without any path specifications.
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
		}
		// ----------------------------------------------------------------------------------------------------
		/// <summary>
		/// Size of the file in bytes. 
		/// -1 if it is not available or if it is a folder. 
		/// This property is only valid after a listing operation.
		/// </summary>
		public long FileSize 
		{
			get
			{
				return m_size;
			}
		}
		// ----------------------------------------------------------------------------------------------------
		/// <summary>
		/// Creation time of the file.
		/// DateTime.MinValue if it is not available.
		/// This property is only valid after a listing operation.
		/// </summary>
		public DateTime FileCreated
		{
			get
			{
				return m_created;
			}
		}
		// ----------------------------------------------------------------------------------------------------
		/// <summary>
		/// Access time of the file.
		/// DateTime.MinValue if it is not available.
		/// This property is only valid after a listing operation.
		/// </summary>
		public DateTime FileAccessed
		{
			get
			{
				return m_accessed;
			}
		}
		// ----------------------------------------------------------------------------------------------------
		/// <summary>
		/// Modification time of the file.
		/// DateTime.MinValue if it is not available.
		/// This property is only valid after a listing operation.
		/// </summary>
		public DateTime FileModified
		{
			get
			{
				return m_modified;
			}
		}
		// ----------------------------------------------------------------------------------------------------
		/// <summary>
		/// True if the item is a folder. False if it is a file.
		/// </summary>
		public bool IsFolder
		{
			get
			{
				return m_isfolder;
			}
		}
	}
}
