/*
 * Holds an ordered list of file and folder items and serialises it into an XML folder listing.
 * Items are added, replaced by index or removed by name, and ToXml walks them in list order,
 * writing one element per item. The time format it writes matches the first format the FileFolder
 * constructor accepts when parsing a listing.
 */
using System;
using System.Xml;
using System.Collections;


namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Summary description for ObexFolderContent.
	/// </summary>
	public class ObexFolderContent
	{
		private ArrayList m_obexFolderItems = null;

		internal ObexFolderContent()
		{
			m_obexFolderItems = new ArrayList();
		}
		public ObexFolderItem this[int index]
		{
			get {return (ObexFolderItem) m_obexFolderItems[index];}
			set {m_obexFolderItems[index] = value;}
		}
		public void Add(ObexFolderItem obexFolderItem)
		{
			m_obexFolderItems.Add(obexFolderItem);
		}
		/// <summary>
		/// Only the first item whose name compares equal is removed; the break is required because
		/// changing the ArrayList inside foreach makes the enumerator throw on its next step. A
		/// missing name changes nothing.
		/// </summary>
		public void Remove(string Name)
		{
			foreach (ObexFolderItem obexFolderItem in m_obexFolderItems)
				if (obexFolderItem.Name.CompareTo(Name) == 0)
				{
					m_obexFolderItems.Remove(obexFolderItem);
					break;
				}
		}
		internal XmlDocument ToXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			try
			{
				// The declaration is inserted before DocumentElement while that is still null,
				// which appends it to the empty document, so it ends up ahead of the root appended
				// next.
				XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
				XmlElement root = xmlDoc.CreateElement("folder-listing"); 
				root.SetAttribute("version", "1.0");
				xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
				xmlDoc.AppendChild(root);
				// An empty parent-folder element is written for every listing, whatever the items
				// are.
				XmlElement parentFolder = xmlDoc.CreateElement("parent-folder"); 
				root.AppendChild(parentFolder);

				foreach (ObexFolderItem obexFolderItem in m_obexFolderItems)
				{
					// The exact type is compared, so an item whose type derives from ObexFolder or
					// ObexFile matches neither branch and is left out of the listing.
					if (obexFolderItem.GetType() == typeof(ObexFolder))
					{
						XmlElement elem = xmlDoc.CreateElement("folder");

						elem.SetAttribute("name", obexFolderItem.Name);
						elem.SetAttribute("modified", obexFolderItem.Modified.ToString("yyyyMMddTHHmmssZ"));
						elem.SetAttribute("created", obexFolderItem.Created.ToString("yyyyMMddTHHmmssZ"));
						elem.SetAttribute("accessed", obexFolderItem.Accessed.ToString("yyyyMMddTHHmmssZ"));
						root.AppendChild(elem);
						// A newline node goes right after the element just appended, so each entry
						// ends up on its own line.
						XmlWhitespace wsp = xmlDoc.CreateWhitespace("\n");
						root.InsertAfter(wsp, root.LastChild);
					}
					else if (obexFolderItem.GetType() == typeof(ObexFile))
					{
						XmlElement elem = xmlDoc.CreateElement("file");

						elem.SetAttribute("name", obexFolderItem.Name);
						elem.SetAttribute("modified", obexFolderItem.Modified.ToString("yyyyMMddTHHmmssZ"));
						elem.SetAttribute("created", obexFolderItem.Created.ToString("yyyyMMddTHHmmssZ"));
						elem.SetAttribute("accessed", obexFolderItem.Accessed.ToString("yyyyMMddTHHmmssZ"));
						elem.SetAttribute("type", ((ObexFile) obexFolderItem).Type);
						elem.SetAttribute("size", ((ObexFile) obexFolderItem).Size.ToString());
						root.AppendChild(elem);
						XmlWhitespace wsp = xmlDoc.CreateWhitespace("\n");
						root.InsertAfter(wsp, root.LastChild);
					}
				}
			}
			catch(Exception exp)
			{
				throw exp;
			}
			return xmlDoc;
		}
	}
}
