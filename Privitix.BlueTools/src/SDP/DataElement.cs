/*
 * Wraps a native SDP data element and converts between its typed content and .NET values. Value is
 * the main entry point: reading switches on the native DataType, and for integers on Size, to pick
 * a typed getter, while writing picks a typed setter from the runtime type of the value. Sequences
 * and alternatives are lists of further data elements, converted recursively through Value into
 * nested object arrays. The wrapper owns its handle and destroys it in the finalizer, and most
 * typed accessors pass the handle to Toolkit.PullExceptions after the native call.
 */
using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools.SDP
{
	/// <summary>
	/// Summary description for DataElement.
	/// </summary>
	public class DataElement
	{
		/// <summary>
		/// Every wrapper destroys this handle when it is finalized, including wrappers built around
		/// pointers returned by other native calls.
		/// </summary>
		IntPtr nativeDataElement;

		#region DllImports
		[DllImport("BlueTools.dll")]
		static extern IntPtr DataElement_Create(int dataType, int length);

		[DllImport("BlueTools.dll")]
		static extern IntPtr DataElement_CreateEmpty();

		[DllImport("BlueTools.dll")]
		static extern void DataElement_Destroy(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern Int32 DataElement_GetSize(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern Int32 DataElement_GetType(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern Boolean DataElement_GetBooleanValue(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern Boolean DataElement_SetBooleanValue(IntPtr nativeDataElement, Boolean b);
		[DllImport("BlueTools.dll")]
		static extern Int32 DataElement_GetInt8(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetInt8(IntPtr nativeDataElement, int val);
		[DllImport("BlueTools.dll")]
		static extern Int32 DataElement_GetInt16(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetInt16(IntPtr nativeDataElement, int val);
		[DllImport("BlueTools.dll")]
		static extern Int32 DataElement_GetInt32(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetInt32(IntPtr nativeDataElement, int val);
		[DllImport("BlueTools.dll")]
		static extern Int64 DataElement_GetInt64(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetInt64(IntPtr nativeDataElement, Int64 val);
		[DllImport("BlueTools.dll")]
		static extern Byte DataElement_GetUInt8(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetUInt8(IntPtr nativeDataElement, Byte val);
		[DllImport("BlueTools.dll")]
		static extern UInt32 DataElement_GetUInt16(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetUInt16(IntPtr nativeDataElement, UInt32 val);
		[DllImport("BlueTools.dll")]
		static extern UInt32 DataElement_GetUInt32(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetUInt32(IntPtr nativeDataElement, UInt32 val);
		[DllImport("BlueTools.dll")]
		static extern UInt64 DataElement_GetUInt64(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetUInt64(IntPtr nativeDataElement, UInt64 val);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_GetGUID(IntPtr nativeDataElement, [MarshalAs(UnmanagedType.LPArray)] byte[] data);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetGUID(IntPtr nativeDataElement, [In, MarshalAs(UnmanagedType.LPArray)] byte[] data);
		[DllImport("BlueTools.dll")]
		static extern IntPtr DataElement_GetStringValue(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll", CharSet=CharSet.Unicode, SetLastError=false)]
		static extern void DataElement_SetStringValue(IntPtr nativeDataElement, string val);
		[DllImport("BlueTools.dll")]
		static extern IntPtr DataElement_GetSequenceValue(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetSequenceValue(IntPtr nativeDataElement, IntPtr val);
		[DllImport("BlueTools.dll")]
		static extern IntPtr DataElement_GetAlternativeValue(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll")]
		static extern void DataElement_SetAlternativeValue(IntPtr nativeDataElement, IntPtr val);
		[DllImport("BlueTools.dll")]
		static extern IntPtr DataElement_GetURLValue(IntPtr nativeDataElement);
		[DllImport("BlueTools.dll", CharSet=CharSet.Unicode, SetLastError=false)]
		static extern void DataElement_SetURLValue(IntPtr nativeDataElement, string val);
		#endregion

		/// <summary>
		/// Adopts an existing pointer without an error check; attribute values and sequence or
		/// alternative items come in through here.
		/// </summary>
		internal DataElement(IntPtr nativeDataElement)
		{
			this.nativeDataElement = nativeDataElement;
		}

		internal IntPtr Handle
		{
			get {
				return nativeDataElement;
			}
		}

		internal DataElement(DataType dataType, int length)
		{
			nativeDataElement = DataElement_Create((int)dataType, length);
		}

		/// <summary>
		/// Creates the element through DataElement_CreateEmpty; AttributeList and the sequence
		/// setter follow this with a Value assignment.
		/// </summary>
		internal DataElement()
		{
			nativeDataElement = DataElement_CreateEmpty();
		}

		~DataElement()
		{
			DataElement_Destroy(nativeDataElement);
		}

		public DataType DataType
		{
			get {
				int i = DataElement_GetType(nativeDataElement);
				return (DataType)i;
			}
		}

		public object Value
		{
			get {
				// Integers are told apart by Size: 1, 2, 4 or 8 bytes pick the matching getter,
				// and any other size throws ApplicationException. Because the 1- and 2-byte
				// getters return 32-bit types, a signed 2-byte element comes back as a boxed int
				// and an unsigned 1-byte element as a boxed uint.
				switch(this.DataType) {
					case DataType.Boolean:
						return BooleanValue;
					case DataType.DataElementAlternative:
						return AlternativeValue;
					case DataType.DataElementSequence:
						return SequenceValue;
					// Null maps to a null reference, and the setter gives a null value no typed
					// assignment.
					case DataType.Null:
						return null;
					case DataType.SignedInteger:
						switch(Size) {
							case 1:
								return Int8Value;
							case 2:
								return Int16Value;
							case 4:
								return Int32Value;
							case 8:
								return Int64Value;
							default:
								throw new ApplicationException();
						}
					case DataType.String:
						return StringValue;
					case DataType.UniversallyUniqueIdentifier:
						return GuidValue;
					case DataType.UnsignedInteger:
						switch(Size) {
							case 1:
								return UInt8Value;
							case 2:
								return UInt16Value;
							case 4:
								return UInt32Value;
							case 8:
								return UInt64Value;
							default:
								throw new ApplicationException();
						}
					case DataType.UniversalResourceLocator:
						return URLValue;
					default:
						throw new ApplicationException("Unknown type");
				}
			}

			set {
				// A null value skips every branch, so only the error check runs. Boxed types match
				// exactly, with no widening: a boxed short goes to Int16Value, an int to
				// Int32Value, and sbyte, float, double, char or any other type reaches the
				// SdpException. A round trip can change the width: a 2-byte signed element reads
				// as int and, written back, goes through DataElement_SetInt32.
				if (value != null) {
					// Arrays are written as a sequence, and each item is converted on its own.
					if (value is bool)
						this.BooleanValue = (bool) value;
					else if (value is Array)
						this.SequenceValue = (object[]) value;
					else if (value is short)
						this.Int16Value = (short) value;
					else if (value is int)
						this.Int32Value = (int) value;
					else if (value is long)
						this.Int64Value = (long) value;
					else if (value is byte)
						this.UInt8Value = (byte) value;
					else if (value is ushort)
						this.UInt16Value = (ushort) value;
					else if (value is uint)
						this.UInt32Value = (uint) value;
					else if (value is ulong)
						this.UInt64Value = (ulong) value;
					else if (value is string)
						this.StringValue = (string) value;
					else if (value is Guid)
						this.GuidValue = (Guid) value;
					else {
						throw new SdpException(ErrorCode.InvalidSdpType, "Can't convert .NET type '" + value.GetType().Name + "' to SDP type");
					}
				}

				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		/// <summary>
		/// Byte size reported by native code; the Value getter reads it to choose the integer
		/// width.
		/// </summary>
		public Int32 Size
		{
			get {
				return DataElement_GetSize(nativeDataElement);
			}
		}

		public Boolean BooleanValue
		{
			get {
				Boolean val = DataElement_GetBooleanValue(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetBooleanValue(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		/// <summary>
		/// Signed 8-bit content travels as Int32 in both directions; the setter passes the int to
		/// native code without narrowing it.
		/// </summary>
		public Int32 Int8Value
		{
			get {
				Int32 val = DataElement_GetInt8(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetInt8(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		public Int32 Int16Value
		{
			get {
				Int32 val = DataElement_GetInt16(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetInt16(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		public Int32 Int32Value
		{
			get {
				Int32 val = DataElement_GetInt32(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetInt32(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		public Int64 Int64Value
		{
			get {
				Int64 val = DataElement_GetInt64(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetInt64(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		/// <summary>
		/// The setter narrows to byte with a cast, so in the default unchecked context 300 is
		/// stored as 44 (300 - 256).
		/// </summary>
		public UInt32 UInt8Value
		{
			get {
				UInt32 val = DataElement_GetUInt8(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetUInt8(nativeDataElement, (byte) value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		/// <summary>
		/// Unsigned 16-bit content travels as UInt32 in both directions, and the setter passes the
		/// value to native code unchanged.
		/// </summary>
		public UInt32 UInt16Value
		{
			get {
				UInt32 val = DataElement_GetUInt16(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetUInt16(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		public UInt32 UInt32Value
		{
			get {
				UInt32 val = DataElement_GetUInt32(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetUInt32(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		public UInt64 UInt64Value
		{
			get {
				UInt64 val = DataElement_GetUInt64(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				return val;
			}

			set {
				DataElement_SetUInt64(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		public Guid GuidValue
		{
			get {
				// The 16-byte buffer stays pinned while native code fills it and is freed before
				// the bytes become a Guid; Guid(byte[]) needs exactly 16 bytes.
				byte[] guid = new Byte[16];
				GCHandle h = GCHandle.Alloc(guid, GCHandleType.Pinned);
				DataElement_GetGUID(nativeDataElement, guid);
				h.Free();
				return new Guid(guid);
			}

			// Sends the bytes in the order Guid.ToByteArray produces, which is the same order the
			// getter's Guid(byte[]) reads.
			set {
				DataElement_SetGUID(nativeDataElement, value.ToByteArray());
			}
		}

		public string StringValue
		{
			get {
				// The native call returns a BSTR pointer converted by Toolkit.BstrToString, and
				// errors are pulled only after that conversion.
				IntPtr str = DataElement_GetStringValue(nativeDataElement);
				string s = Toolkit.BstrToString(str);
				Toolkit.PullExceptions(nativeDataElement);

				return s;
			}
			set {
				DataElement_SetStringValue(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}

		public object[] SequenceValue
		{
			get {
				// Each list item is a raw element pointer that is wrapped in a new DataElement and
				// converted through Value, so nested sequences become nested arrays: a sequence
				// holding an unsigned 2-byte 0x0100 and another sequence yields { (uint)256,
				// object[] { ... } }.
				IntPtr list = DataElement_GetSequenceValue(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				List l = new List(list);
				object[] seqVal = new object[l.Length];
				for (int i=0; i<l.Length; i++) {
					seqVal[i] = (new DataElement(l[i])).Value;
				}

				return seqVal;
			}
			set {
				// Each item gets its own element whose Value setter recurses, so an object[]
				// inside the array becomes a nested sequence; only the items' handles go into the
				// list, and the list's handle is then passed to native code.
				List l = new List();
				for (int i=0; i<value.Length; i++) {
					DataElement d = new DataElement();
					d.Value = value[i];
					l.Add(d.Handle);
				}
				DataElement_SetSequenceValue(nativeDataElement, l.Handle);
			}
		}

		public object[] AlternativeValue
		{
			get {
				// Uses the same item-by-item conversion as SequenceValue, applied to the
				// alternative list.
				IntPtr list = DataElement_GetAlternativeValue(nativeDataElement);
				Toolkit.PullExceptions(nativeDataElement);
				List l = new List(list);
				object[] seqVal = new object[l.Length];
				for (int i=0; i<l.Length; i++) {
					seqVal[i] = (new DataElement(l[i])).Value;
				}

				return seqVal;
			}

			set {
			}
		}

		public string URLValue
		{
			get {
				// Follows the same BSTR path as StringValue.
				IntPtr str = DataElement_GetURLValue(nativeDataElement);
				string s = Toolkit.BstrToString(str);
				Toolkit.PullExceptions(nativeDataElement);

				return s;
			}
			set {
				DataElement_SetURLValue(nativeDataElement, value);
				Toolkit.PullExceptions(nativeDataElement);
			}
		}
	}
}
