/*
 * Wraps a native device list that this object owns and frees in its finalizer, and exposes the
 * devices by index or as an array. Each element becomes a Device or RemoteDevice through
 * Device.Create.
 */
using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools
{
	internal class DeviceList
	{
		#region DllImports
		[DllImport("BlueTools.dll")]
		static extern void DeviceList_Destroy(IntPtr nativeDeviceList);
		[DllImport("BlueTools.dll")]
		static extern Int32 DeviceList_GetDeviceCount(IntPtr nativeDeviceList);
		[DllImport("BlueTools.dll")]
		static extern IntPtr DeviceList_GetDevice(IntPtr nativeDeviceList, Int32 index);
		#endregion

		private IntPtr nativeDeviceList;

		public DeviceList(IntPtr nativeDeviceList)
		{
			this.nativeDeviceList = nativeDeviceList;
		}

		~DeviceList()
		{
			DeviceList_Destroy(nativeDeviceList);
		}

		public Int32 Length
		{
			get {
				return DeviceList_GetDeviceCount(nativeDeviceList);
			}
		}

		/// <summary>
		/// Accsess a device through an index
		/// </summary>
		/// <param name="index">A (zero-based) identifier for the device</param>
		/// <returns>A Device</returns>
		public Device this[int index]
		{
			get {
				// Length is a native call, so every index check asks for the list's current count;
				// for a list of 3, both 3 and -1 throw IndexOutOfRangeException.
				if (index < 0 || index >= Length)
					throw new IndexOutOfRangeException();

				return Device.Create(DeviceList_GetDevice(nativeDeviceList, index));
			}
		}

		/// <summary>
		/// The devices available
		/// </summary>
		public Device[] Devices
		{
			get {
				// The array is sized from one read of Length, the loop reads Length again on every
				// pass, and each element gets a new managed wrapper.
				Device[] d = new Device[Length];

				for (int i=0; i<Length; i++) {
					d[i] = this[i];
				}
				return d;
			}
		}
	}
}
