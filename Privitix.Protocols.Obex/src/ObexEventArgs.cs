using System;

namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// Contains event data for all Obex file browser events.
	/// </summary>
	/// <remarks>
	/// This assembly contains two file browser implementations that correspond to the respective Bluetooth profiles.
	/// <list type="table">
	/// <listheader><term>Class</term><description>Profile</description></listheader>
	/// <item><term><see cref="Privitix.Protocols.Obex.FTPClient.FileBrowser">FileBrowser</see></term><description>File Transfer Profile</description></item>
	/// <item><term><see cref="Privitix.Protocols.Obex.ObjectPush.ObexObjectPush">ObexObjectPush</see></term><description>Object Push Profile</description></item>
	/// </list>
	/// </remarks>
	public class ObexEventArgs : EventArgs
	{
		private EventType m_EventType;
		/// <summary>
		/// Internal, so only this assembly raises plain events. ObexErrorEventArgs and
		/// ObexCopyEventArgs carry the extra data.
		/// </summary>
		internal ObexEventArgs(EventType EventType)
		{
			m_EventType = EventType;
		}
		/// <value>One of the <see cref="EventType"/> values.</value>
		public EventType Event
		{
			get
			{
				return m_EventType;
			}
		}
	}
	/// <summary>
	/// Contains event data for OBEX error events.
	/// </summary>
	public class ObexErrorEventArgs : ObexEventArgs
	{
		/// <summary>
		/// The defaults only matter to the field initialisers; both constructors set the code and
		/// the message themselves.
		/// </summary>
		private ErrorCode m_error = Privitix.Protocols.Obex.ErrorCode.NoError;
		private string m_message = "";
		private Exception m_exception = null;
		/// <summary>
		/// Initializes a new instance of an ObexErrorEventArgs with an error code and a message.
		/// </summary>
		public ObexErrorEventArgs(ErrorCode error, string message)
			: base(EventType.Error)
		{
			m_error = error;
			m_message = message;
		}
		/// <summary>
		/// Initializes a new instance of an ObexErrorEventArgs with an error code, a message and an exception object.
		/// </summary>
		public ObexErrorEventArgs(ErrorCode error, string message, Exception exc)
			: base(EventType.Error)
		{
			m_error = error;
			m_message = message;
			// The exception may be null if the caller passes null.
			m_exception = exc;
		}
		/// <value>The current <see cref="ErrorCode"/> value.</value>
		public ErrorCode Error
		{
			get
			{
				return m_error;
			}
		}
		/// <value>Displayable error message.</value>
		/// <remarks>
		/// The display message is a valid application defined message.
		/// </remarks>
		public string Message
		{
			get
			{
				return m_message;
			}
		}
		/// <value>The sytem exception captured if any.</value>
		/// <remarks>
		/// This is typically a framework generated exception that may help a developper 
		/// narrow down a problem whose detail response does not provide sufficient information.
		/// </remarks>
		public Exception SystemException
		{
			get
			{
				return m_exception;
			}
		}
	}
	/// <summary>
	/// Contains event data for Obex file browser copy begin end and progress events.
	/// </summary>
	public class ObexCopyEventArgs : ObexEventArgs
	{
		private long m_position;
		private long m_size;
		private System.IO.Stream m_stream;
		/// <summary>
		/// Begin, end and progress copy events share this type, and the meaning of position and
		/// size depends on which event it is. The stream is passed on as given, so handlers see the
		/// same stream the transfer is using.
		/// </summary>
		internal ObexCopyEventArgs(EventType EventType, long position, long size, System.IO.Stream stream)
			: base(EventType)
		{
			m_size = size;
			m_position = position;
			m_stream = stream;
		}
		/// <value>The file input or output stream.</value>
		public System.IO.Stream Stream
		{
			get
			{
				return m_stream;
			}
		}
		/// <value>The current file size.</value>
		public long Size
		{
			get
			{
				return m_size;
			}
		}
		/// <value>The current file position.</value>
		public long Position
		{
			get
			{
				return m_position;
			}
		}
	}
}
