// Stand-in of the BlueTools SDK core (stubs/BlueTools): reads the native per-handle error state and
// BSTR strings of the stand-in BlueTools.dll (native/bluetools.c).
using System;
using System.Runtime.InteropServices;
using Privitix.BlueTools.SDP;

namespace Privitix.BlueTools
{
	internal class Toolkit
	{
		[DllImport("BlueTools.dll")]
		static extern int Toolkit_GetErrorNumber(IntPtr handle);
		[DllImport("BlueTools.dll")]
		static extern IntPtr Toolkit_GetErrorMessage(IntPtr handle);
		[DllImport("BlueTools.dll")]
		static extern void Toolkit_ClearError(IntPtr handle);
		[DllImport("BlueTools.dll")]
		static extern void Toolkit_FreeBstr(IntPtr bstr);

		/// <summary>
		/// Throws the error left on the native handle, if any, and clears it.
		/// </summary>
		internal static void PullExceptions(IntPtr handle)
		{
			int error = GetErrorNumber(handle);
			if (error == 0)
				return;
			string message = GetErrorMessage(handle);
			Toolkit_ClearError(handle);
			throw CreateException((ErrorCode) error, message);
		}

		internal static int GetErrorNumber(IntPtr handle)
		{
			return Toolkit_GetErrorNumber(handle);
		}

		internal static string GetErrorMessage(IntPtr handle)
		{
			return BstrToString(Toolkit_GetErrorMessage(handle));
		}

		/// <summary>
		/// Reads a BSTR returned by the native layer and frees it.
		/// </summary>
		internal static string BstrToString(IntPtr bstr)
		{
			if (bstr == IntPtr.Zero)
				return null;
			string s = Marshal.PtrToStringUni(bstr, Marshal.ReadInt32(bstr, -4) / 2);
			Toolkit_FreeBstr(bstr);
			return s;
		}

		/// <summary>
		/// A closed or lost service connection is an ObjectDisposedException, as for a disposed stream.
		/// </summary>
		internal static Exception CreateException(ErrorCode errorCode, string message)
		{
			switch (errorCode) {
				case ErrorCode.SdpRecordLocked:
				case ErrorCode.InvalidSdpType:
					return new SdpException(errorCode, message);
				case ErrorCode.StreamClosed:
				case ErrorCode.ConnectionLost:
					return new ObjectDisposedException("ServiceStream", message);
				default:
					return new BlueToolsException(errorCode, message);
			}
		}
	}
}
