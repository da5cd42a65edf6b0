/*
 * Represents a BlueTools device on top of a native entity handle. Create picks the managed
 * subclass by asking the native library whether the pointer is remote, and the class and service
 * properties query the handle on every read.
 */
using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools
{
	/// <summary>
	/// Summary description for Device.
	/// </summary>
	public class Device : Entity
	{
		#region DllImports
		[DllImport("BlueTools.dll")]
		static extern Int32 Device_GetDeviceClass(IntPtr nativeDevice);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Device_GetServices(IntPtr nativeDevice);
		#endregion

		#region Initialization
		[DllImport("BlueTools.dll")]
		static extern bool Device_IsRemote(IntPtr nativeDevice);
		#endregion

		internal Device(IntPtr nativeDevice) : base(nativeDevice)
		{
		}

		/// <summary>
		/// A pointer the native library reports as remote becomes a RemoteDevice, so callers can
		/// down-cast it; any other pointer becomes a plain Device.
		/// </summary>
		internal static Device Create(IntPtr devicePtr)
		{
			if (Device_IsRemote(devicePtr)) {
				return new RemoteDevice(devicePtr);
			} else {
				return new Device(devicePtr);
			}
		}

		/// <summary>
		/// The traits of this BlueTools Device
		/// </summary>
		public DeviceClass DeviceClass
		{
			get {
				return (DeviceClass) Device_GetDeviceClass(Handle);
			}
		}

		/// <summary>
		/// The mask is 0xFC plus the major value: for class 0x020C the major is 0x0200, the mask is
		/// 0x02FC, and the result is 0x020C.
		/// </summary>
		public DeviceClass MinorDevice
		{
			get {
				return (DeviceClass) ((int)Device_GetDeviceClass(Handle) & (0xFC+(int)MajorDevice));
			}
		}

		/// <summary>
		/// Keeps bits 8 to 12 of the class value, so 0x020C gives 0x0200.
		/// </summary>
		public DeviceClass MajorDevice
		{
			get {
				return (DeviceClass) ((int)Device_GetDeviceClass(Handle) & 0x1F00);
			}
		}

		public virtual Service[] Services
		{
			get {
				IntPtr serviceList = Device_GetServices(Handle);
				Toolkit.PullExceptions(Handle);
				ServiceList sl = new ServiceList(serviceList);
				return sl.Services;
			}
		}
	}
}
