using System;
using System.Xml;
using System.Globalization;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// FileFolder contains the file and folder entities.
	/// </summary>
	public class FileFolder
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FileFolder"/> class.
		/// </summary>
		/// <param name="nodeData">The node data.</param>
		internal FileFolder(XmlNode nodeData)
		{
			// Reads one folder-listing entry. A bad size or date falls back to its default, but
			// any other failure, such as a null node, reaches the caller unchanged.
			try 
			{
				if(nodeData.Attributes["name"] != null)
					this.m_name = nodeData.Attributes["name"].Value;
				
				if(nodeData.Attributes["size"] != null) 
				{
					try
					{
						// A size that is not a valid 64-bit integer leaves FileSize at -1 instead
						// of rejecting the whole entry.
						this.m_size = Convert.ToInt64(nodeData.Attributes["size"].Value);
					}
					catch
					{
						this.m_size = -1;
					}
				}

				// Only an element named exactly "folder" counts as a folder. Any other element
				// name, including "file", gives false.
				this.m_isfolder = nodeData.Name.Equals("folder")?true:false;
			   
				// Dates are parsed when any of the "created", "modified" or "accessed" attributes
				// exists. Each date the entry lacks stays at MinValue.
				if(nodeData.Attributes["created"] != null || nodeData.Attributes["modified"] != null || nodeData.Attributes["accessed"] != null) 
				{
					// Accepts timestamps with or without a trailing Z. Neither form is converted,
					// so the values keep whatever clock the sender used.
					string[] dateFormat = new string[]{"yyyyMMddTHHmmssZ","yyyyMMddTHHmmss"};
					// Each date is parsed in its own try, so a malformed value resets only that
					// date to MinValue.
					try
					{
						if(nodeData.Attributes["created"] != null)
							m_created = DateTime.ParseExact(nodeData.Attributes["created"].Value,dateFormat,CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
					}
					catch
					{
						this.m_created = DateTime.MinValue;
					}

					try{
						if(nodeData.Attributes["modified"] != null)
							m_modified = DateTime.ParseExact(nodeData.Attributes["modified"].Value,dateFormat,CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
					}
					catch
					{
						this.m_modified = DateTime.MinValue;
					}

					try{
						if(nodeData.Attributes["accessed"] != null)
							m_accessed = DateTime.ParseExact(nodeData.Attributes["accessed"].Value,dateFormat,CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
					}
					catch
					{
						this.m_accessed = DateTime.MinValue;
					}
					
				}
				
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the name of a file within the current remote directory.
		/// </summary>
		public string Name
		{
			get 
			{
				return m_name; 
			}
		}

		/// <summary>
		/// Returns the size of a file within the current remote directory.
		/// </summary>
		public long FileSize{ 
			get 
			{ 
					return m_size; 
			}
		}

	

		/// <summary>
		/// Returns the creation date of a Object within the current remote directory.
		/// </summary>
		public DateTime FileCreated
		{
			get 
			{ 
				return m_created;
			}
		}

		/// <summary>
		/// Returns the last accessed date of a Object within the current remote directory.
		/// </summary>
		public DateTime FileAccessed
		{
			get 
			{ 
				return m_accessed;
			}
		}

		/// <summary>
		/// Returns the last modified date of a Object within the current remote directory.
		/// </summary>
		public DateTime FileModified
		{
			get 
			{ 
				return m_modified;
			}
		}

		/// <summary>
		/// Set to true if object is a folder.
		/// </summary>
		public bool IsFolder
		{
			get
			{
				return m_isfolder;
			}
		}

		/// <summary>
		/// FileFolder name.
		/// </summary>
		private string m_name = "";
		
		/// <summary>
		/// FileFolder size.
		/// </summary>
		private long m_size = -1;
		
		/// <summary>
		/// FileFolder created time.
		/// </summary>
		private DateTime m_created  = DateTime.MinValue;
		
		/// <summary>
		/// FileFolder accessed time.
		/// </summary>
		private DateTime m_accessed = DateTime.MinValue;
		
		/// <summary>
		/// FileFolder modified time.
		/// </summary>
		private DateTime m_modified = DateTime.MinValue;
		
		/// <summary>
		/// FileFolder is a folder.
		/// </summary>
		private bool m_isfolder;
		
	}
}
