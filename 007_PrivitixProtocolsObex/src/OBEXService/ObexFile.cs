using System;

namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Class representing a file exposed by an ObexService.
	/// </summary>
	public class ObexFile : ObexFolderItem
	{
        /// <summary>
        /// Inherited constructor.
        /// </summary>
		public ObexFile (string name, string path) : base(name,path)
		{
			// Size is 0 until set. The service fills it from FileInfo.Length when listing or
			// sending a file.
			m_lSize = 0;
		}
		
		/// <summary>
		/// Gets or sets the type of the file e.g ".txt" for a textfile.
		/// </summary>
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

		/// <summary>
		/// Gets or sets the size of the file.
		/// </summary>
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

		#region Private Members
		private long m_lSize ;
		/// <summary>
		/// Type defaults to empty. Nothing here derives it from the file name.
		/// </summary>
		private string m_sType = string.Empty;
		#endregion
	}
}
