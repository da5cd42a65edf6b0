using System;


namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Response codes for OBEX requests
	/// </summary>
	public enum Response
	{
		/// <summary>
		/// Request accepted OK
		/// </summary>
		SUCCESS,
		/// <summary>
		/// Access to the requsted resource has been denied
		/// </summary>
		DENIED,
		/// <summary>
		/// Resource was not found
		/// </summary>
		NOT_FOUND,
		/// <summary>
		/// Resource was created
		/// </summary>
		CREATED,
		/// <summary>
		/// Resource was accepted
		/// </summary>
		ACCEPTED,
		/// <summary>
		/// Request that was not parsable right.
		/// </summary>
		BAD_REQUEST,
		/// <summary>
		/// Request timed out
		/// </summary>
		REQUEST_TIME_OUT,
		/// <summary>
		/// Internal server error on server side
		/// </summary>
		INTERNAL_SERVER_ERROR,
		/// <summary>
		/// OBEX Request was not implemented
		/// </summary>
		NOT_IMPLEMENTED
	}/// <summary>
	/// Service type for the Service Record
	/// </summary>
	public enum ObexServiceType
	{
		/// <summary>
		/// ObexFTP service type
		/// </summary>
		ObexFTP,
		/// <summary>
		/// Object Push service type
		/// </summary>
		ObexObjectPush,
		/// <summary>
		/// The ObexFTP service type
		/// </summary>
		ObexFileTransfer = ObexFTP
	}
}
