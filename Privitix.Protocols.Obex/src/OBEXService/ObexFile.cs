/*
 * Describes a file entry in a folder listing: it adds a settable type string and a byte size,
 * which starts at zero, to the name, path and times shared with folders.
 */
using System;

namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Summary description for ObexFile.
	/// </summary>
	public class ObexFile : ObexFolderItem
	{
		private string m_sType	= string.Empty;
		private long m_lSize	= 0;
		public ObexFile(string name, string path) : base(name, path)
		{
			m_lSize = 0;
		}
		public virtual string Type
		{
			get 
			{ 
				return m_sType;
			}
			set
			{
				m_sType = value;
			}
		}
		public virtual long Size
		{
			get 
			{ 
				return m_lSize;
			}
			set
			{
				m_lSize = value;
			}
		}
	}
}
