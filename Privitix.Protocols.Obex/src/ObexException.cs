using System;

namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// OBEX client exception.
	/// </summary>
	public class ObexException : ApplicationException
	{
		private ErrorCode m_error = Privitix.Protocols.Obex.ErrorCode.NoError;
		private Exception m_exceptionSystem = null;
		//---------------------------------------------------------------------------------
		internal ObexException(ErrorCode code, string message)
			: base(message)
		{
			m_error = code;
		}
		/// <summary>
		/// Initializes a new instance of a ObexException with an error code, a message and a System exception.
		/// </summary>
		public ObexException(ErrorCode code, string message, Exception exc)
			: base(message)
		{
			m_error = code;
			// It is stored but not exposed by any member shown here.
			m_exceptionSystem = exc;
		}
		//---------------------------------------------------------------------------------
		/// <value>The OBEX error code.</value>
		public ErrorCode ErrorCode
		{
			get
			{
				return m_error;
			}
		}
	}
	/// <summary>
	/// OBEX responce sequence timeout exception.
	/// </summary>
	public class ObexTimeoutException : ObexException
	{
		/// <summary>
		/// Instantiates an ObexTimeoutException
		/// </summary>
		public ObexTimeoutException(ErrorCode code, string message)
			: base(code, message)
		{}
	}
}
