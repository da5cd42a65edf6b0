/*
 * Wraps a native SDP attribute handle that pairs a numeric key with a value held as a DataElement;
 * this object owns the handle and destroys it in its finalizer. One constructor adopts an existing
 * handle, and the other creates a native attribute from an ID and a data element's handle. Value
 * and DataElement each wrap the native value in a new DataElement on every read.
 */
using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools.SDP
{
	/// <summary>
	/// Summary description for Attribute.
	/// </summary>
	public class Attribute
	{
		private IntPtr nativeAttribute;

		[DllImport("BlueTools.dll")]
		static extern IntPtr Attribute_Create(int attributeID, IntPtr dataElement);
		[DllImport("BlueTools.dll")]
		static extern void Attribute_Destroy(IntPtr nativeAttribute);
		[DllImport("BlueTools.dll")]
		static extern UInt32 Attribute_GetKey(IntPtr nativeAttribute);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Attribute_GetValue(IntPtr nativeAttribute);

		internal Attribute(IntPtr nativeAttribute)
		{
			this.nativeAttribute = nativeAttribute;
			Toolkit.PullExceptions(nativeAttribute);
		}

		internal Attribute(int attributeID, DataElement dataElement)
		{
			nativeAttribute = Attribute_Create(attributeID, dataElement.Handle);
			Toolkit.PullExceptions(nativeAttribute);
		}

		~Attribute()
		{
			Attribute_Destroy(nativeAttribute);
		}

		internal IntPtr Handle
		{
			get {
				return nativeAttribute;
			}
		}

		public UInt32 Key
		{
			get {
				return Attribute_GetKey(nativeAttribute);
			}
		}

		public object Value
		{
			get {
				// DataElement.Value maps the SDP type to a .NET object, so an unsigned 2-byte
				// element comes back as a boxed UInt32.
				DataElement dataElement = new DataElement(Attribute_GetValue(nativeAttribute));
				return dataElement.Value;
			}
		}

		public DataElement DataElement
		{
			get {
				return new DataElement(Attribute_GetValue(nativeAttribute));
			}
		}
	}
}
