namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Known service that uses the ObexProtocol.
	/// </summary>
	public enum ObexServiceType
	{
		/// <summary>
		/// The service is a obex ftp service.
		/// </summary>
		ObexFTP,
		/// <summary>
		/// The service is a obect push service.
		/// </summary>
		ObexObjectPush
	}

	/// <summary>
	/// response to methods that handles WriteRequest.
	/// </summary>
	public enum Response
	{
		/// <summary>
		/// The file transfered successfully.
		/// </summary>
		SUCCESS,

		/// <summary>
		/// Denied by configuration.
		/// </summary>
		DENIED,

		/// <summary>
		/// Members from here on carry no descriptions; their meaning follows only from the names.
		/// </summary>
		NOT_FOUND,

		CREATED,

		ACCEPTED,

		BAD_REQUEST,

		REQUEST_TIME_OUT,

		INTERNAL_SERVER_ERROR,

		NOT_IMPLEMENTED
	};
}
