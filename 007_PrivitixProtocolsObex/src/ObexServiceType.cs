using System;

namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// Represents the type of service that gets created.
	/// </summary>
	public enum ObexServiceType
	{
		/// <summary>
		/// Object push service
		/// </summary>
		ObexObjectPush = 1,
		/// <summary>
		/// File transfer service
		/// </summary>
		ObexFileTransfer = 0
	}

}
