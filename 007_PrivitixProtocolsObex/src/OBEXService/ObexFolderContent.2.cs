using System;
using System.Collections;
using System.Xml;

namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// General interface specification for Obex folder content.
	/// </summary>
	public class ObexFolderContent
	{
		#region	Constructors

		/// <summary>
		/// Builds up the ObexFolder content intancnce.
		/// </summary>
		internal ObexFolderContent()
		{
			// Items keep their insertion order, and ToXml writes them out in that order.
			m_obexFolderItems = new ArrayList();
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// Accessor for the obex folder items.
		/// </summary>
		public ObexFolderItem this[int index]
		{
			// An index outside the list throws from the underlying ArrayList.
			get{return (ObexFolderItem)m_obexFolderItems[index];}
			set{m_obexFolderItems[index] = value;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Adds a file or a folder to the obex folder content.
		/// </summary>
		/// <param name="obexFolderItem">Folder or File to add to the folder content.</param>
		public void Add(ObexFolderItem obexFolderItem)
		{
			m_obexFolderItems.Add(obexFolderItem);
		}


		/// <summary>
		/// Removes a folder or a file form the folder content.
		/// </summary>
		/// <param name="Name">The name of the folder or file to remove.</param>
		public void Remove(string Name)
		{
			// Only the first item whose name compares equal is removed. The break is required,
			// because the enumerator becomes invalid once the list is modified.
			foreach(ObexFolderItem obexFolderItem in m_obexFolderItems)
				if((obexFolderItem.Name).CompareTo(Name) == 0)
				{
					m_obexFolderItems.Remove(obexFolderItem);
					break;
				}
		}

		/// <summary>
		/// Converts the class to an xml document.
		/// </summary>
		internal XmlDocument ToXml()
		{
			// Builds the listing as a declaration, a folder-listing root with version 1.0, an
			// empty parent-folder element, and then one element per item.
			XmlDocument doc = new XmlDocument();
			try 
			{
				XmlDeclaration xmldecl;
				xmldecl = doc.CreateXmlDeclaration("1.0",null,null);
				XmlElement root = doc.CreateElement("folder-listing");
				root.SetAttribute("version","1.0");
				// At this point the document has no root element yet, so the declaration is placed
				// first and the root follows it.
				doc.InsertBefore(xmldecl, doc.DocumentElement);
				doc.AppendChild(root);
				XmlElement parent = doc.CreateElement("parent-folder");
				root.AppendChild(parent);
			
				foreach(ObexFolderItem obexFolderItem in m_obexFolderItems)
				{
					// Types are compared exactly, so an item whose type is neither ObexFolder nor
					// ObexFile is left out of the listing.
					if(obexFolderItem.GetType() == typeof(ObexFolder))
					{
						XmlElement child;
						child = doc.CreateElement("folder");
						child.SetAttribute("name",obexFolderItem.Name);
						// T and Z are written as literal characters. The DateTime value itself is
						// not converted to UTC.
						child.SetAttribute("modified",obexFolderItem.Modified.ToString("yyyyMMddTHHmmssZ"));
						child.SetAttribute("created",obexFolderItem.Created.ToString("yyyyMMddTHHmmssZ"));
						child.SetAttribute("accessed",obexFolderItem.Accessed.ToString("yyyyMMddTHHmmssZ"));
						root.AppendChild(child);
						// A newline is added after each entry so the listing shows one entry per
						// line.
						XmlWhitespace whitespace =  doc.CreateWhitespace("\n");
						root.InsertAfter(whitespace, root.LastChild);
					}
					else if (obexFolderItem.GetType() == typeof(ObexFile))
					{
						XmlElement child;
						child = doc.CreateElement("file");
						child.SetAttribute("name",obexFolderItem.Name);	
						child.SetAttribute("modified",obexFolderItem.Modified.ToString("yyyyMMddTHHmmssZ"));
						child.SetAttribute("created",obexFolderItem.Created.ToString("yyyyMMddTHHmmssZ"));
						child.SetAttribute("accessed",obexFolderItem.Accessed.ToString("yyyyMMddTHHmmssZ"));
						child.SetAttribute("type",((ObexFile)obexFolderItem).Type);
						// Only file entries carry type and size attributes.
						child.SetAttribute("size", ((ObexFile)obexFolderItem).Size.ToString());
						root.AppendChild(child);
						XmlWhitespace whitespace =  doc.CreateWhitespace("\n");
						root.InsertAfter(whitespace, root.LastChild);
					}
				}
			}
			catch(Exception ex) 
			{
				throw ex;
			}
			return doc;	
		}
		#endregion

		#region Members

		/// <summary>
		/// Obexfolder content item list.
		/// </summary>
		private ArrayList m_obexFolderItems;

		#endregion
	}
}
