// Stand-in of the BlueTools SDK core (stubs/BlueTools): the small types and enums of the
// Privitix.BlueTools namespace that the wrapper classes of Privitix.BlueTools use.
using System;

namespace Privitix.BlueTools
{
	public delegate void BlueToolsEventHandler(object sender, BlueToolsEventArgs e);

	/// <summary>
	/// Error numbers of the native layer (native/bluetools.c uses the same values).
	/// </summary>
	public enum ErrorCode
	{
		None = 0,
		InvalidAddress = 1,
		InvalidSdpType = 2,
		SdpRecordLocked = 3,
		StreamClosed = 4,
		ConnectionLost = 5,
		SocketError = 6
	}

	public enum EventType
	{
		Error,
		Advertised,
		Deadvertised,
		ClientConnected,
		ClientDisconnected
	}

	public enum ConnectionEventType
	{
		Connected,
		Disconnected
	}

	/// <summary>
	/// Class of Device: major classes (bits 8 to 12) and minor classes (with their major bits).
	/// </summary>
	public enum DeviceClass
	{
		Miscellaneous = 0x0000,
		Computer = 0x0100,
		DesktopComputer = 0x0104,
		ServerComputer = 0x0108,
		LaptopComputer = 0x010C,
		HandheldComputer = 0x0110,
		PalmComputer = 0x0114,
		Phone = 0x0200,
		CellularPhone = 0x0204,
		CordlessPhone = 0x0208,
		SmartPhone = 0x020C,
		LanAccessPoint = 0x0300,
		AudioVideo = 0x0400,
		Peripheral = 0x0500,
		Imaging = 0x0600,
		Uncategorized = 0x1F00
	}

	/// <summary>
	/// A Bluetooth service class UUID.
	/// </summary>
	public class ServiceType
	{
		public static readonly ServiceType OBEXObjectPush = new ServiceType(new Guid("00001105-0000-1000-8000-00805f9b34fb"));
		public static readonly ServiceType OBEXFileTransfer = new ServiceType(new Guid("00001106-0000-1000-8000-00805f9b34fb"));

		private Guid m_guid;

		public ServiceType(Guid guid)
		{
			m_guid = guid;
		}

		public Guid GUID
		{
			get {
				return m_guid;
			}
		}
	}

	/// <summary>
	/// A native handle that is not owned (the source of an event).
	/// </summary>
	internal class NativeObject
	{
		private IntPtr nativeObject;

		internal NativeObject(IntPtr nativeObject)
		{
			this.nativeObject = nativeObject;
		}

		internal IntPtr Handle
		{
			get {
				return nativeObject;
			}
		}
	}
}
