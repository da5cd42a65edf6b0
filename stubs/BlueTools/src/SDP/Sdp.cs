// Stand-in of the BlueTools SDK core (stubs/BlueTools): SDP data types, the SDP exception and the
// native list of data elements that DataElement uses.
using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools.SDP
{
	/// <summary>
	/// SDP data element type descriptors.
	/// </summary>
	public enum DataType
	{
		Null = 0,
		UnsignedInteger = 1,
		SignedInteger = 2,
		UniversallyUniqueIdentifier = 3,
		String = 4,
		Boolean = 5,
		DataElementSequence = 6,
		DataElementAlternative = 7,
		UniversalResourceLocator = 8
	}

	public class SdpException : BlueToolsException
	{
		public SdpException(ErrorCode errorCode, string message) : base(errorCode, message)
		{
		}
	}

	/// <summary>
	/// Owned native list of data elements; items are copied in and out.
	/// </summary>
	internal class List
	{
		[DllImport("BlueTools.dll")]
		static extern IntPtr List_Create();
		[DllImport("BlueTools.dll")]
		static extern void List_Destroy(IntPtr nativeList);
		[DllImport("BlueTools.dll")]
		static extern int List_GetLength(IntPtr nativeList);
		[DllImport("BlueTools.dll")]
		static extern IntPtr List_GetItem(IntPtr nativeList, int index);
		[DllImport("BlueTools.dll")]
		static extern void List_Add(IntPtr nativeList, IntPtr item);

		private IntPtr nativeList;

		internal List()
		{
			nativeList = List_Create();
		}

		internal List(IntPtr nativeList)
		{
			this.nativeList = nativeList;
		}

		~List()
		{
			List_Destroy(nativeList);
		}

		internal IntPtr Handle
		{
			get {
				return nativeList;
			}
		}

		internal int Length
		{
			get {
				return List_GetLength(nativeList);
			}
		}

		internal IntPtr this[int index]
		{
			get {
				return List_GetItem(nativeList, index);
			}
		}

		internal void Add(IntPtr item)
		{
			List_Add(nativeList, item);
		}
	}
}
