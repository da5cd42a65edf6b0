/*
 * Wraps a native Bluetooth address handle from BlueTools.dll in a managed object. The constructors
 * get the handle from one of three native create functions, each property getter forwards to the
 * matching native getter, and the finalizer releases the handle with Address_Destroy. Most calls
 * pass the same handle to Toolkit.PullExceptions right after the native call, so an error recorded
 * there is raised before the result is returned. Equality and hashing both go through ToString, so
 * two wrappers compare equal exactly when their native string forms match.
 */
using System;
using System.Runtime.InteropServices;

namespace Privitix.BlueTools
{
	/// <summary>
	/// Summary description for Address.
	/// </summary>
	public class Address
	{
		/// <summary>
		/// Native handle owned by this wrapper; the finalizer frees it, so it must stay valid for
		/// the object's whole life.
		/// </summary>
		private IntPtr nativeAddress;

		#region DllImports
		[DllImport("BlueTools.dll")]
		static extern IntPtr Address_Create0(IntPtr host, Int32 scn);
		[DllImport("BlueTools.dll", CharSet=CharSet.Unicode, SetLastError=false)]
		static extern IntPtr Address_Create1(string address);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Address_Create2(Int32 nap, Int32 sap, Int32 scn);
		[DllImport("BlueTools.dll")]
		static extern void Address_Destroy(IntPtr nativeEntity);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Address_GetHostAddress(IntPtr nativeEntity);
		[DllImport("BlueTools.dll")]
		static extern Int32 Address_GetServiceChannelNumber(IntPtr nativeEntity);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Address_ToString(IntPtr nativeEntity);
		[DllImport("BlueTools.dll")]
		static extern Int32 Address_GetSAP(IntPtr nativeEntity);
		[DllImport("BlueTools.dll")]
		static extern Int32 Address_GetNAP(IntPtr nativeEntity);
		#endregion

		#region Initialization
		/// <summary>
		/// Builds an address from another address's native handle plus a channel number; host must
		/// not be null, since its Handle is read before any native call.
		/// </summary>
		public Address(Address host, Int32 scn)
		{
			nativeAddress = Address_Create0(host.Handle, scn);
			Toolkit.PullExceptions(nativeAddress);
		}

		public Address(string address)
		{
			nativeAddress = Address_Create1(address);
			Toolkit.PullExceptions(nativeAddress);
		}

		/// <summary>
		/// Passes -1 as the channel number, so new Address(1, 2) is the same as new Address(1, 2,
		/// -1).
		/// </summary>
		public Address(Int32 nap, Int32 sap) : this(nap, sap, -1)
		{
		}

		public Address(Int32 nap, Int32 sap, Int32 scn)
		{
			nativeAddress = Address_Create2(nap, sap, scn);
		}

		/// <summary>
		/// Adopts a handle returned by another native call, such as Entity_GetAddress or
		/// Address_GetHostAddress, so this wrapper's finalizer later destroys it; the handle goes
		/// to Toolkit.PullExceptions before it is stored.
		/// </summary>
		internal Address(IntPtr nativeAddress)
		{
			Toolkit.PullExceptions(nativeAddress);
			this.nativeAddress = nativeAddress;
		}

		~Address()
		{
			Address_Destroy(nativeAddress);
		}
		#endregion

		#region Public properties
		internal IntPtr Handle
		{
			get {
				return nativeAddress;
			}
		}

		public Address HostAddress 
		{
			get {
				// The new wrapper owns the returned handle, but the error number is read from this
				// address's own handle, and a non-zero value becomes an ApplicationException
				// carrying the native message.
				Address a = new Address(Address_GetHostAddress(nativeAddress));
				if (Toolkit.GetErrorNumber(nativeAddress) != 0) {
					throw new ApplicationException("Failed to retrieve the host address. Reason: " + Toolkit.GetErrorMessage(nativeAddress));
				}

				return a;
			}
		}

		public Int32 ServiceChannelNumber
		{
			get {
				Int32 n = Address_GetServiceChannelNumber(nativeAddress);
				Toolkit.PullExceptions(nativeAddress);
				return n;
			}
		}

		public Int32 SAP
		{
			get {
				Int32 i = Address_GetSAP(nativeAddress);
				Toolkit.PullExceptions(nativeAddress);
				return i;
			}
		}

		public Int32 NAP
		{
			get {
				Int32 i = Address_GetNAP(nativeAddress);
				Toolkit.PullExceptions(nativeAddress);
				return i;
			}
		}

		#endregion

		#region Public methods
		/// <summary>
		/// The native call returns a BSTR pointer that Toolkit.BstrToString turns into a managed
		/// string; errors are pulled from this handle only after that conversion.
		/// </summary>
		public override string ToString()
		{
			IntPtr bstr = Address_ToString(nativeAddress);
			string s = Toolkit.BstrToString(bstr);
			Toolkit.PullExceptions(nativeAddress);
			return s;
		}

		/// <summary>
		/// Any object that is not an Address, including null, gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			return ((obj is Address) && (obj.ToString() == this.ToString()));
		}

		/// <summary>
		/// Hashes the same string that Equals compares, so equal addresses always get equal hash
		/// codes; each call makes a native ToString round trip.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}

		#endregion
	}
}
