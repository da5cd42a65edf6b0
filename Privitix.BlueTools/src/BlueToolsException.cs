/*
 * Exception that carries a BlueTools ErrorCode; ToString puts the code's enum name in brackets in
 * front of the base exception text.
 */
using System;

namespace Privitix.BlueTools
{
	public class BlueToolsException : Exception
	{
		private ErrorCode errorCode;

		public BlueToolsException(ErrorCode errorCode, string message) : base(message)
		{
			this.errorCode = errorCode;
		}

		public ErrorCode ErrorCode 
		{ 
			get {
				return errorCode;
			}
		}

		public override string ToString()
		{
			return "[" + errorCode + "] " + base.ToString();
		}
	}
}
