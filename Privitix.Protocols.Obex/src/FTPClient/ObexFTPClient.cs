using System;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// Delegate that is called by the ObexFTPCLientBase class before all streams are closed 
	/// when an embedded OBEX FTP client is busy. The method
	/// will be called when OBEX requests are processed but not CloseConnection, Put and
	/// Get.
	/// </summary>
	internal delegate void CleanUpHandler();
}
