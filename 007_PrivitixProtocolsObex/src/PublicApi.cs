using System;
using System.IO;
using System.Threading;
using Privitix.BlueTools;

namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// This enumeration is used to identify which connection error that 
	/// has occured.
	/// </summary>
	public enum ErrorCode 
	{
		/// <summary>Aborted by self</summary>
		Aborted,
		/// <summary>Client already is connected</summary>
		AlreadyConnected, 
		/// <summary>Client is already copying</summary>
		AlreadyCopying,
		/// <summary>An remote error message with status BadRequest</summary>
		BadRequest,
		/// <summary>An rmote error message with status DatabaseFull</summary>		
		DatabaseFull,
		/// <summary>We received an error in our connect</summary>
		UnableToConnect,
		/// <summary>Obex refused our disconnect with an error</summary>
		DisconnectFailed,
		/// <summary>Remote responded with status Forbidden</summary>
		Forbidden,
		/// <summary>Remote responded with status NotEmpty</summary>
		DeleteDirectoryFailed,
		/// <summary>Remote responded with status InternalServerError</summary>
		InternalServerError,
		/// <summary>Remote responded with status NotAcceptable</summary>
		NotAcceptable,
		/// <summary>Client trying to do something without being connected</summary>
		NoConnection,
		/// <summary>Remote responded with status NotFound</summary>
		NotFound,
		/// <summary>Remote responded with status NotAllowed</summary>
		CreateFolderDenied,
		/// <summary>Remote responded with status NotAllowed</summary>
		SendDenied,
		/// <summary>
		/// Remote refused our request to copy a file to clients filesystem
		/// with an error message we don't recognice.
		/// </summary>
		SecurityAbort,
		/// <summary>Client is already in a active copying state</summary>
		OperationsPending,
		/// <summary>Remote responded with status NotImplemented</summary>
		NotImplemented,
		/// <summary>Remote responded with status ServiceUnavailable</summary>
		ServiceUnavailable,
		/// <summary>Someting wrong happened during parsing</summary>
		SystemError,
		/// <summary>
		/// Reading or writing to the recieved stream failed.
		/// </summary> 
		StreamError,
		/// <summary>Operation timed out</summary>
		Timeout,
		/// <summary>Remote responded with status UnsupportedMediaType</summary>
		UnsupportedMediaType,
		/// <summary>Remote responded with status Conflict</summary>
		Conflict,
		/// <summary>
		/// We have an unknown OBEX response recieved which cant be
		/// translated to any response code recieved.
		/// </summary>
		UnknownObexError,
		/// <summary>Remote is not a valid ObexFTP server</summary>
		WrongService,
		/// <summary>
		/// Lost contact with remote device. No response within the protocol
		/// heartbeat timout and ping failed. 
		/// </summary>
		SourceLost,
		/// <summary>
		/// completed event has no error
		/// </summary>
		NoError
	}
	
	/// <summary>
	/// This enumeration is used to identify which event that has triggered.
	/// </summary>
	public enum EventType
	{
		/// <summary>Client has begun to connect to remote host</summary>
		ConnectBegin, 
		/// <summary>Client has connected to remote host</summary>
		ConnectEnd,
		/// <summary>Client has begun to disconnect from remote host</summary>
		DisconnectBegin,
		/// <summary>Client has been disconnected from remote host</summary>
		DisconnectEnd,
		/// <summary>Remote folder or file delete has begun</summary>
		DeleteBegin,
		/// <summary>Remote folder of file delete has ended</summary>
		DeleteEnd,
		/// <summary>Client is connecting to a new folder on remote host</summary>
		SetPathBegin,
		/// <summary>Client is connected to a new folder on remote host</summary>
		SetPathEnd,
		/// <summary>Client has begun an directory listing to remote host</summary>
		GetPathBegin,		
		/// <summary>Client has begun to create a new directory on remote host</summary>
		CreateDirectoryStart,
		/// <summary>Remote directory has been created</summary>
		CreateDirectoryEnd,
		/// <summary>Remote computer has ended an directory listing</summary>
		GetPathEnd,
		/// <summary>Client has begun to copy a file from remote host</summary>
		GetFileBegin,		
		/// <summary>Client has finished a file copy from remote host</summary>
		GetFileEnd,
		/// <summary>Client is coping a file from remote host</summary>
		GetFileProgress,
		/// <summary>Client has begun to copy a file to remote host</summary>
		PutFileBegin,
		/// <summary>Client has finished a file copy to remote host</summary>
		PutFileEnd,
		/// <summary>Client is copying a file to remote host</summary>
		PutFileProgress,
		/// <summary>The client has an error event</summary>
		Error
	}
	
	/// <summary>
	/// Represents an eventhandler for cient or server events
	/// </summary>
	public delegate void ObexEventHandler(object sender, ObexEventArgs e);
	
	/// <summary>
	/// Obex generic Eventargs class 
	/// </summary>
	public class ObexEventArgs : EventArgs
	{
		#region Private Data
		/// <summary>
		/// Set once in the constructor; the type has no setter.
		/// </summary>
		private EventType m_EventType;
		#endregion
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="EventType"></param>
		internal ObexEventArgs(EventType EventType)
		{
			m_EventType = EventType;
		}
		
		#region Public Properties
		public EventType Event
		{
			get
			{
				return m_EventType;
			}
		}
		#endregion
	}

	/// <summary>
	/// Represents Error Event arguments
	/// </summary>
	/// <remarks>
	///	Contains the SystemException as it appears in the system
	///	as well as the ErrorCode and the Message as it appears in
	///	the ObexFTP error event.
	/// </remarks>
	public class ObexErrorEventArgs : ObexEventArgs 
	{
		#region Private Data & Methods
		/// <summary>
		/// Defaults keep Message non-null and SystemException null when the two-argument
		/// constructor is used.
		/// </summary>
		ErrorCode m_error=ErrorCode.NoError;
		string m_message="";
		System.Exception m_exception;
		#endregion
		#region Public Properties
		/// <summary>
		/// Obex Error code
		/// </summary>
		public ErrorCode Error
		{
			get
			{
				return m_error;
			}
		}
		public string Message
		{
			get
			{
				return m_message;
			}
		}
		/// <summary>
		/// Null unless the three-argument constructor supplied an exception.
		/// </summary>
		public System.Exception SystemException
		{
			get
			{
				return m_exception;
			}
		}
		#endregion
		/// <summary>
		/// Initialize member values.
		/// </summary>
		/// <param name="error">
		/// See <see cref="ErrorCode"/>
		/// </param>
		/// <param name="message">
		/// Error description.
		/// </param>
		public ObexErrorEventArgs(ErrorCode error, string message) : base(EventType.Error)
		{
			m_error = error;
			m_message = message;
		}
		
		/// <summary>
		/// Initialize member values with aditional information.
		/// </summary>
		/// <param name="error">
		/// See <see cref="ErrorCode"/>
		/// </param>
		/// <param name="message">
		/// Error description.
		/// </param>
		public ObexErrorEventArgs(ErrorCode error, string message, Exception exc) : base(EventType.Error)
		{
			m_error = error;
			m_message = message;
			m_exception = exc;
		}
	}
	
	/// <summary>
	/// Obex ftp events ie. begin file copy, end file copy
	/// </summary>
	public class ObexCopyEventArgs : ObexEventArgs
	{
		#region Private Data
		/// <summary>
		/// Position and Size are byte counts as passed by the caller; the stream is the caller's
		/// own object and is not copied.
		/// </summary>
		private long m_position;
		private long m_size;
		private Stream m_stream;
		#endregion
		
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="EventType"></param>
		internal ObexCopyEventArgs(EventType EventType, long position, long size, Stream stream) : base(EventType)
		{
			m_size = size;
			m_position = position;
			m_stream = stream;
		}
		
		#region Public Properties
		public Stream Stream
		{
			get
			{
				return m_stream;
			}
		}
		public long Size
		{
			get
			{
				return m_size;
			}
		}
		public long Position
		{
			get
			{
				return m_position;
			}
		}
		#endregion
	}
}
