namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Represents an ObexFolder
	/// </summary>
	public class ObexFolder : ObexFolderItem
	{
		private ObexFolderContent m_obexFolderContent;
		/// <summary>
		/// This is null by default. The listing code in the service never sets it.
		/// </summary>
		private ObexFolder m_parrentFolder;


		/// <summary>
		/// Inherited Constructor.
		/// </summary>
		public ObexFolder (string name, string path) : base(name, path)
		{
		}
		
	
		/// <summary>
		/// Gets or sets the parent folder.
		/// </summary>
		public virtual ObexFolder ParrentFolder
		{
			get
			{
				return m_parrentFolder;
			}
			set
			{
				m_parrentFolder = value;
			}
		}
    }
}
