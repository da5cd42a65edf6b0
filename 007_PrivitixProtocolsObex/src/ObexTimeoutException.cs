namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// Specific timeout exception inherits ObexException
	/// </summary>
	public class ObexTimeoutException : ObexException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ObexTimeoutException(ErrorCode code, string message) : base(code, message)
		{
		}

	}
}
