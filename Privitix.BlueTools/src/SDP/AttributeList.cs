/*
 * Gives indexed access to a service record's attributes by ID. Reading converts the stored data
 * element to a .NET value; writing wraps the value in a new data element and attribute and hands
 * that attribute to the record.
 */
using System;

namespace Privitix.BlueTools.SDP
{
	/// <summary>
	/// Summary description for AttributeList.
	/// </summary>
	public class AttributeList
	{
		ServiceRecord serviceRecord;

		internal AttributeList(ServiceRecord serviceRecord)
		{
			this.serviceRecord = serviceRecord;
		}

		public object this[int attributeID]
		{
			get {
				Attribute attr = serviceRecord.GetAttribute(attributeID);
				object value = attr.DataElement.Value;
				return value;
			}

			set {
				// A locked record rejects every write with SdpException before any native object
				// is created.
				if (serviceRecord.Locked)
					throw new SdpException(ErrorCode.SdpRecordLocked, "Attempted to change the contents of a locked SDP record");

				DataElement dataElement = new DataElement();
				dataElement.Value = value;
				Attribute newAttribute = new Attribute(attributeID, dataElement);
				serviceRecord.AddAttribute(newAttribute);
			}
		}
	}
}
