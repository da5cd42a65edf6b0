/*
 * Represents a folder entry in a listing; it adds a settable link to the parent folder, which
 * stays null until assigned, so a folder with no parent has none.
 */
namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Summary description for ObexFolder.
	/// </summary>
	public class ObexFolder : ObexFolderItem
	{
		private ObexFolderContent m_obexFolderContent = null;
		private ObexFolder m_parrentFolder = null;
		public ObexFolder(string name, string path) : base(name, path)
		{
		}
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
