using System;
using System.Collections;

namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Represents an ObexFolderItem
	/// </summary>
	public class ObexFolderContent
	{
		/// <summary>
		/// Items keep insertion order until Sort is called, and duplicates are allowed.
		/// </summary>
		private ArrayList m_arrayListFolderContent;


		/// <summary>
		/// Constructor.
		/// </summary>
		public ObexFolderContent()
		{
			m_arrayListFolderContent = new ArrayList();
		}

        ///<summary>
        /// Gets the ObexFolderItem contained in this instance with the specified index.
        ///</summary>
        public ObexFolderItem this[int index]
        {
            get
            {
                if ((index >= 0) && (index < m_arrayListFolderContent.Count))
                {
                    // Only items whose exact type is ObexFile or ObexFolder are returned. Any
                    // other subclass throws IndexOutOfRangeException even at a valid index.
                    if (((ObexFolderItem)m_arrayListFolderContent[index]).GetType() == typeof(ObexFile))
                        return (ObexFile)m_arrayListFolderContent[index];
                    if (((ObexFolderItem)m_arrayListFolderContent[index]).GetType() == typeof(ObexFolder))
                        return (ObexFolder)m_arrayListFolderContent[index];
                }
                throw new IndexOutOfRangeException();
            }
        }


        /// <summary>
		/// Gets the folder item count.
		/// </summary>
		public int Count
		{
			get
			{
				return m_arrayListFolderContent.Count;
			}
		}

        /// <summary>
        /// Returns all folder items as an array.
        /// </summary>
		public ObexFolderItem[] ToArray()
		{
			// Every element must be an ObexFolderItem for the typed copy to succeed.
			return (ObexFolderItem[])m_arrayListFolderContent.ToArray(typeof(ObexFolderItem));
		}


		/// <summary>
		/// Sorts the list.
		/// </summary>
		public void Sort()
		{
			// Sorting uses ObexFolderItem.CompareTo, which orders items by Path, ascending.
			m_arrayListFolderContent.Sort();
		}

		/// <summary>
		/// Clears the current folder content instance.
		/// </summary>
		public void Clear()
		{
			m_arrayListFolderContent.Clear();
		}

		/// <summary>
		/// Adds an ObexFolderItem to the current folder content instance.
		/// </summary>
		/// <param name="item">ObexFolderItem to add.</param>
		public void Add(ObexFolderItem item)
		{
			m_arrayListFolderContent.Add(item);
		}
    }
}
