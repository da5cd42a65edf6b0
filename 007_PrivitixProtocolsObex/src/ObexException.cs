using System;

namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// Exception class specifically for errors concerning obex problems.
	/// </summary>
	public class ObexException : ApplicationException
	{
		/// <summary>
		/// Both constructors replace the NoError default of the error code.
		/// </summary>
		internal ObexException(ErrorCode code, string message) : base(message)
		{
            m_error = code;
		}

		/// <summary>
		/// Exception corresponding to an obex error.
		/// </summary>
		public ObexException(ErrorCode code, string message, Exception exc) : base(message)
		{
			this.m_error = code;
			// exc is kept in a private field only and is not passed to the base class, so
			// InnerException stays null.
			this.m_exceptionSystem = exc;
		}

		private Exception m_exceptionSystem;
        private ErrorCode m_error = ErrorCode.NoError;

        /// <summary>
        /// Gets the error code.
        /// </summary>
		public ErrorCode ErrorCode
		{
			get
			{
				return this.m_error;
			}
		}
	}

}
