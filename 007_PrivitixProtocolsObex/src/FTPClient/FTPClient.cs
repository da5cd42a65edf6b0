using Privitix.BlueTools;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// This delegate is used by ObexFtpClient to know if the thread
	/// can end, this delegate is only used for asynchronos method calls.
	/// </summary>
	internal delegate void CleanUpHandler();

}
