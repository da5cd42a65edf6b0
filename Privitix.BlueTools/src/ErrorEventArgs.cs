/*
 * Error event data whose EventType is always Error. The stored code and message are turned into an
 * exception through Toolkit.CreateException, and a new exception is built on every read of
 * Exception.
 */
using System;

namespace Privitix.BlueTools
{
	public class ErrorEventArgs : BlueToolsEventArgs
	{
		private ErrorCode errorCode;
		private string description;

		public ErrorEventArgs(ErrorCode errorCode, string description) : base(EventType.Error)
		{
			this.errorCode = errorCode;
			this.description = description;
		}

		public ErrorCode ErrorCode 
		{ 
			get {
				return errorCode;
			}
		}

		public string Message
		{
			get {
				return description;
			}
		}

		public Exception Exception
		{
			get {
				return Toolkit.CreateException(this.ErrorCode, this.Message);
			}
		}
	}
}
