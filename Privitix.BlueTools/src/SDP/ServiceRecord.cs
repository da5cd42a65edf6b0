using System;
using System.Runtime.InteropServices;
using Privitix.BlueTools;

namespace Privitix.BlueTools.SDP
{
	public class ServiceRecord
	{
		/// <summary>
		/// see ServiceProvider.DLL ServiceRecord_GetData 
		/// </summary>
		/// <param name="nativeServiceRecord">Native pointer to <see cref="ServiceRecord"/></param>
		/// <param name="data">Pointer to buffer where data will be written</param>
		/// <param name="length">Byte length of buffer</param>
		/// <returns>
		/// Number of bytes written to buffer
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern int ServiceRecord_GetData(IntPtr nativeServiceRecord, IntPtr data, int length);

		/// <summary>
		/// see ServiceProvider.DLL ServiceRecord_Destroy 
		/// </summary>
		/// <param name="nativeServiceRecord">Native pointer to <see cref="ServiceRecord"/></param>
		[DllImport("BlueTools.dll")]
		static extern void ServiceRecord_Destroy(IntPtr nativeServiceRecord);

		/// <summary>
		/// see ServiceProvider.DLL ServiceRecord_GetAttributes 
		/// </summary>
		/// <param name="nativeServiceRecord">Native pointer to <see cref="ServiceRecord"/></param>
		[DllImport("BlueTools.dll")]
		static extern IntPtr ServiceRecord_GetAttributes(IntPtr nativeServiceRecord);

		/// <summary>
		/// see ServiceProvider.DLL ServiceRecord_GetAttribute 
		/// </summary>
		/// <param name="nativeServiceRecord">Native pointer to <see cref="ServiceRecord"/></param>
		/// <param name="index">ID</param>
		/// <returns>
		/// Native pointer to an <see cref="Attribute"/>, or <see cref="IntPtr.Zero"/> if not available
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern IntPtr ServiceRecord_GetAttribute(IntPtr nativeServiceRecord, int index);

		/// <summary>
		/// see ServiceProvider.DLL ServiceRecord_AddAttribute 
		/// </summary>
		/// <param name="nativeServiceRecord">Native pointer to <see cref="ServiceRecord"/></param>
		/// <param name="attribute">Native pointer to <see cref="Attribute"/></param>
		[DllImport("BlueTools.dll")]
		static extern void ServiceRecord_AddAttribute(IntPtr nativeServiceRecord, IntPtr attribute);

		/// <summary>
		/// see ServiceProvider.DLL ServiceRecord_RemoveAttribute 
		/// </summary>
		/// <param name="nativeServiceRecord">Native pointer to <see cref="ServiceRecord"/></param>
		/// <param name="attribute">Native pointer to <see cref="Attribute"/></param>
		[DllImport("BlueTools.dll")]
		static extern void ServiceRecord_RemoveAttribute(IntPtr nativeServiceRecord, IntPtr attribute);

		#region Internals

		IntPtr nativeServiceRecord;

		internal ServiceRecord(IntPtr nativeServiceRecord)
		{
			this.nativeServiceRecord = nativeServiceRecord;
		}

		/// <summary>
		/// The native record is destroyed on finalization; Handle and any Attribute built from it
		/// must not be used after this object becomes unreachable.
		/// </summary>
		~ServiceRecord()
		{
			ServiceRecord_Destroy(nativeServiceRecord);
		}

		internal IntPtr Handle
		{
			get
			{
				return nativeServiceRecord;
			}
		}

		/// <summary>
		/// This attribute represents a unique 32-bit identifier for the service record instance.
		/// For more information, see <see href="http://www.bluetooth.org/spec/assigned/data/attributes.htm">Bluetooth SIG Assigned Numbers (Service Attribute ID's)</see>
		/// </summary>
		public uint ServiceRecordHandle
		{
			get
			{
				// Attribute 0 holds the record handle; when it is absent, uint.MaxValue is
				// returned instead of 0, so callers can tell "no handle" apart from a handle of 0.
				object value = this[0];
				if (value == null)
					return uint.MaxValue;

				// This unboxing cast throws InvalidCastException unless Attribute.Value yields a
				// boxed uint for this attribute.
				return (uint)value;
			}
		}

		/// <summary>
		/// This attribute uniquely identifies the service class that the service record describes following a format defined by the Bluetooth SIG.
		/// For more information, see <see href="http://www.bluetooth.org/spec/assigned/data/attributes.htm">Bluetooth SIG Assigned Numbers (Service Attribute ID's)</see>
		/// </summary>
		public ServiceType[] ServiceClassIDList
		{
			get 
			{
				Attribute attribute = GetAttribute(0x1);

				// A record with no class ID list yields an empty array, never null, so callers can
				// iterate without a check.
				if (attribute == null)
					return new ServiceType[0];

				// Each element of the 0x1 sequence is cast to Guid, so any element of another type
				// throws InvalidCastException instead of being skipped.
				object[] list = attribute.DataElement.SequenceValue;
				ServiceType[] types = new ServiceType[list.Length];

				for (int t = 0; t < list.Length; t++)
					types[t] = new ServiceType((Guid)list[t]);

				return types;
			}
		}

		/// <summary>
		/// This attribute indicates changes to the service record, e.g. if the set of attributes changed or attribute values changed.
		/// Records that are statically configured should return 0 for this value.
		/// For more information, see <see href="http://www.bluetooth.org/spec/assigned/data/attributes.htm">Bluetooth SIG Assigned Numbers (Service Attribute ID's)</see>
		/// </summary>
		public uint ServiceRecordState
		{
			get
			{
				Attribute attribute = GetAttribute(0x2);

				// A missing state attribute reads as 0, the same value a statically configured
				// record reports, so the two cases cannot be told apart.
				if (attribute == null)
					return 0;

				return attribute.DataElement.UInt32Value;
			}
		}

		/// <summary>
		/// This attribute contains a UUID for the service instance described by this service record.
		/// For more information, see <see href="http://www.bluetooth.org/spec/assigned/data/attributes.htm">Bluetooth SIG Assigned Numbers (Service Attribute ID's)</see>
		/// </summary>
		public Guid ServiceID
		{
			get
			{
				Attribute attribute = GetAttribute(0x3);

				// A missing service ID reads as Guid.Empty.
				if (attribute == null)
					return Guid.Empty;

				return attribute.DataElement.GuidValue;
			}
		}

		public bool Locked
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Retrieves the attributes
		/// </summary>
		public AttributeList Attributes
		{
			get
			{
				// Each read creates a new AttributeList over this record rather than caching one.
				return new AttributeList(this);
			}
		}

		/// <summary>
		/// GetAttribute does not call PullExceptions, so a native failure here shows up only as a
		/// zero pointer and a null result.
		/// </summary>
		internal Attribute GetAttribute(int attributeID)
		{
			IntPtr nativeAttribute = ServiceRecord_GetAttribute(nativeServiceRecord, attributeID);

			if (nativeAttribute == IntPtr.Zero)
				return null;

			return new Attribute(nativeAttribute);
		}

		/// <summary>
		/// Returns an attribute
		/// </summary>
		/// <param name="attributeID">ID</param>
		public object this[int attributeID]
		{
			get
			{
				Attribute attribute = GetAttribute(attributeID);
				if (attribute == null)
					return null;

				return attribute.Value;
			}
		}

		internal void AddAttribute(Attribute attribute)
		{
			// PullExceptions runs after the native call so any error it recorded on this record
			// surfaces as a managed exception right away.
			ServiceRecord_AddAttribute(nativeServiceRecord, attribute.Handle);
			Toolkit.PullExceptions(nativeServiceRecord);
		}

		internal void RemoveAttribute(Attribute attribute)
		{
			ServiceRecord_RemoveAttribute(nativeServiceRecord, attribute.Handle);
			Toolkit.PullExceptions(nativeServiceRecord);
		}

		#endregion
	}
}
