using System;

namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// Result code for OBEX requests
	/// </summary>
	public enum ErrorCode
	{
		/// <summary>
		/// An OBEX request was aborted
		/// </summary>
		Aborted,
		/// <summary>
		/// An embedded OBEX client is already connected to an OBEX server
		/// </summary>
		AlreadyConnected,
		/// <summary>
		/// An embedded OBEX client is already copying data
		/// </summary>
		AlreadyCopying,
		/// <summary>
		/// An embedded OBEX server received a bad request
		/// </summary>
		BadRequest,
		/// <summary>
		/// An embedded OBEX server got a database full status code in a response
		/// </summary>
		DatabaseFull,
		/// <summary>
		/// An embedded OBEX client was unable to connect to an OBEX server
		/// </summary>
		UnableToConnect,
		/// <summary>
		/// An embedded OBEX client could not disconnect from an OBEX server. Possibly the
		/// OBEX server responded OK to the disconnect, but the underlying OBEX connection
		/// was not disconnected.
		/// </summary>
		DisconnectFailed,
		/// <summary>
		/// Received a forbidden status code in an OBEX response.
		/// </summary>
		Forbidden,
		/// <summary>
		/// An embedded OBEX client tries to set the path above the root directory on the OBEX server. 
		/// </summary>
		DeleteDirectoryFailed,
		/// <summary>
		/// An embedded OBEX server got an internal server error when handling a OBEX request.
		/// </summary>
		InternalServerError,
		/// <summary>
		/// An embedded OBEX client got a not acceptable status code in a response or
		/// a not acceptable name header in an OBEX request.
		/// </summary>
		NotAcceptable,
		/// <summary>
		/// An embedded OBEX client tried to use a connection that has not been connected
		/// or has been closed.
		/// </summary>
		NoConnection,
		/// <summary>
		/// An embedded OBEX server returned a not found status code in a response
		/// </summary>
		NotFound,
		/// <summary>
		/// An embedded OBEX client got a create folder denied in a response.
		/// </summary>
		CreateFolderDenied,
		/// <summary>
		/// An embedded OBEX client tried to send a file of too big size.
		/// </summary>
		SendDenied,
		/// <summary>
		/// An embedded OBEX client got a security abort result when sending an OBEX request.
		/// </summary>
		SecurityAbort,
		
		/// <summary>
		/// An embedded OBEX client tried to start an OBEX request while another
		/// OBEX request was in progress.
		/// </summary>
		OperationsPending,
		/// <summary>
		/// An embedded OBEX server got a not implemented status code when handling an OBEX request.
		/// </summary>
		NotImplemented,
		/// <summary>
		/// An embedded OBEX server is not available.
		/// </summary>
		ServiceUnavailable,
		/// <summary>
		/// Internal system error. Possibly memory allocation error.
		/// </summary>
		SystemError,
		/// <summary>
		/// Something went wrong in the underlying OBEX packet layer. The packed may have been incorrectly received.
		/// </summary>
		StreamError,
		/// <summary>
		/// A timeout occured when doing a OBEX request.
		/// </summary>
		Timeout,
		/// <summary>
		/// An embedded OBEX client got an unsupported media type status code from an OBEX request.
		/// </summary>
		UnsupportedMediaType,
		/// <summary>
		/// An embedded OBEX client or server got an conflict status code in a response.
		/// </summary>
		Conflict,
		/// <summary>
		/// An unknown error occured in the OBEX layer.
		/// </summary>
		UnknownObexError,
		/// <summary>
		/// An unsupported target header was in an OBEX request.
		/// </summary>
		WrongService,
		/// <summary>
		/// An OBEX server did not respond during an OBEX operation.
		/// </summary>
		SourceLost,
		/// <summary>
		/// An OBEX operation completed successfully.
		/// </summary>
		NoError
	}

	
	/// <summary>
	/// Event types for the ObexEventArgs event arguments
	/// </summary>
	public enum EventType
	{
		/// <summary>
		/// ConnectBegin event type occurs just right before an OBEX Connect request is sent
		/// </summary>
		ConnectBegin,
		/// <summary>
		/// ConnectEnd event type occurs just after an OBEX Connect response is received
		/// </summary>
		ConnectEnd,
		/// <summary>
		/// DisconnectBegin event type occurs just right before an OBEX Disconnect request is sent
		/// </summary>
		DisconnectBegin,
		/// <summary>
		/// DisconnectEnd event type occurs just after an OBEX Disconnect response is received
		/// </summary>
		DisconnectEnd,
		/// <summary>
		/// DeleteBegin event type occurs just right before an OBEX Put request with a
		/// DELETE constant is sent
		/// </summary>
		DeleteBegin,
		/// <summary>
		/// DeleteEnd event type occurs just after an OBEX Put response is received
		/// </summary>
		DeleteEnd,
		/// <summary>
		/// SetPathBegin event type occurs just right before an OBEX SetPath request is sent
		/// </summary>
		SetPathBegin,
		/// <summary>
		/// SetPathEnd event type occurs just after an OBEX SetPath response is received
		/// </summary>
		SetPathEnd,
		/// <summary>
		/// GetPathBegin event type occurs just right before an OBEX Get request that gets a dir listing 
		/// is sent
		/// </summary>
		GetPathBegin,
		/// <summary>
		/// CreateDirectoryStart event type occurs just right before an OBEX Put request with a
		/// CREATE constant is sent
		/// </summary>
		CreateDirectoryStart,
		/// <summary>
		/// CreateDirectoryEnd event type occurs just after an OBEX Put response is received
		/// </summary>
		CreateDirectoryEnd,
		/// <summary>
		/// GetPathEnd event type occurs just after an OBEX Get response is received
		/// that got a dir listing
		/// </summary>
 		GetPathEnd,
		/// <summary>
		/// GetFileBegin event type occurs just right before an OBEX Get request
		/// that gets a file is sent
		/// </summary>
 		GetFileBegin,
		/// <summary>
		/// GetFileEnd event type occurs just after an OBEX Get response is received
		/// that got a file
		/// </summary>
		GetFileEnd,
		/// <summary>
		/// GetFileProgress event type occurs when data is received from a OBEX Get
		/// response that gets a file the same amount of times as the buffer size.
		/// </summary>
		GetFileProgress,
		/// <summary>
		/// PutFileBegin event type occurs just right before a OBEX Put request
		/// that sends a file is sent.
		/// </summary>
		PutFileBegin,
		/// <summary>
		/// PutFileEnd event type occurs just after an OBEX Put response is received
		/// </summary>
		PutFileEnd,
		/// <summary>
		/// PutFileProgress event type occurs when data is sent in a OBEX Put
		/// request the same amount of times as the buffer size.
		/// </summary>
		PutFileProgress,
		/// <summary>
		/// Error event type occurs when an OBEX request has failed.
		/// </summary>
		Error
	}
	
	


	/// <summary>
	/// The opcodes/headers defined in the OBEX protocol
	/// </summary>
	internal enum Header
	{
		/// <summary>
		/// Name header in OBEX
		/// </summary>
		NAME		=1,
		/// <summary>
		/// Type header in OBEX
		/// </summary>
		TYPE		=0x42,           /* 66*/
		/// <summary>
		/// Length header in OBEX
		/// </summary>
		LENGTH		=0xC3,           /* 195*/
		/// <summary>
		/// Target header in OBEX
		/// </summary>		
		TARGET		=0x46,           /* 70 */
		/// <summary>
		/// Body header in OBEX.
		/// </summary>
		BODY		=0x48,           /* 72 */
		/// <summary>
		/// End OF Body header in OBEX.
		/// </summary>
		EOBODY		=0x49,           /* 73 */
		/// <summary>
		/// Who identifier header in OBEX
		/// </summary>
		WHO			=0x4A,         /* 74 */
		/// <summary>
		/// Connection ID header in OBEX
		/// </summary>
		CONNID		=0xCB,        /* 203 */
		/// <summary>
		/// Date header in OBEX.
		/// </summary>
		DATE		= 0x44,          /*68*/
		/// <summary>
		/// Flags on connect reuest in OBEX
		/// </summary>
		FLAGS		=0x30,          /* 48 */
		/// <summary>
		/// Version on connect request and reply in OBEX
		/// </summary>
		VERSION		=0x31,          /* 49 */
		/// <summary>
		/// Maximum buffer length on connect request and reply in OBEX
		/// </summary>
		MAXBUF		=0x32,         /* 50 */    
		/// <summary>
		/// The fixed CONNECT fields under the names FileBrowser gives them
		/// </summary>
		PRIORITY	= VERSION,
		WINDOWSIZE	= FLAGS,
		BUFFERSIZE	= MAXBUF,
		/// <summary>
		/// Action Id header in OBEX (one byte value)
		/// </summary>
		ACTION_ID	= 0x94,

		/// <summary>
		/// CONSTANTS and ALL continue the numbering after MAXBUF; these values are compared with
		/// bytes read from or written to the link, so changing them changes the wire format.
		/// </summary>
		CONSTANTS	= 0x33,
		ALL			= 0x34
	}  

	/// <summary>
	/// Delegate used by all events in the Obex namespace.
	/// </summary>
	public delegate void ObexEventHandler(object sender, ObexEventArgs e);


	/// <summary>
	/// Opcodes used in the OBEX protocol.
	/// </summary>
	internal enum StatusCode
	{
		/// <summary>
		/// Connect opcode in OBEX
		/// </summary>
		Connect				= 0x80,
		/// <summary>
		/// Disconnect opcode in OBEX
		/// </summary>
		Disconnect			= 0x81,
		/// <summary>
		/// SetPath opcode in OBEX
		/// </summary>
		SetPath				= 0x85,
		/// <summary>
		/// GetPath opcode in OBEX. 
		/// </summary>
		GetPath				= 0x83,
		/// <summary>
		/// Delete file or folder or rename file or folder opcode in OBEX. Combined with put request.
		/// </summary>
		Delete				= 0x82,
		/// <summary>
		/// Put opcode in OBEX.
		/// </summary>
		Put					= 0x02,
		/// <summary>
		/// Put final opcode in OBEX.
		/// </summary>
		PutFinal			= 0x82,
		/// <summary>
		/// Get opcode in OBEX.
		/// </summary>
		Get					= 0x03,
		/// <summary>
		/// Get final opcode in OBEX.
		/// </summary>
		GetFinal			= 0x83,
		/// <summary>
		/// OK and final opcode in OBEX.
		/// </summary>
		OkFinal				= 0xA0,
		/// <summary>
		/// Continue final opcode in Obex.
		/// </summary>
		ContinueFinal		= 0x90,
		/// <summary>
		/// Bad request opcode in OBEX.
		/// </summary>
		BadRequest			= 0xC0,
		/// <summary>
		/// Unauthorized opcode in OBEX.
		/// </summary>
		Unauthorized		= 0xC1,
		/// <summary>
		/// Forbidden opcode in OBEX.
		/// </summary>
		Forbidden			= 0xC3,
		/// <summary>
		/// Not found opcode in OBEX.
		/// </summary>
		Notfound			= 0xC4,
		/// <summary>
		/// Not allowed opcode in OBEX.
		/// </summary>
		NotAllowed			= 0xC5,
		/// <summary>
		/// Not acceptable opcode in OBEX.
		/// </summary>
		NotAcceptable		= 0xC6,
		/// <summary>
		/// Timeout opcode in OBEX.
		/// </summary>
		Timeout				= 0xC8,
		/// <summary>
		/// Conflict opcode in OBEX.
		/// </summary>
		Conflict			= 0xC9,
		/// <summary>
		/// Precondition failed opcode in OBEX.
		/// </summary>
		PreconditionFailed	= 0xCC,
		/// <summary>
		/// Unsupported media error opcode in OBEX.
		/// </summary>
		UnsupportedMediaType= 0xCF,
		/// <summary>
		/// Internal server error opcode in OBEX.
		/// </summary>
		InternalServerError	= 0xD0,
		/// <summary>
		/// Not implemented opcode in OBEX.
		/// </summary>
		NotImplemented		= 0xD1,
		/// <summary>
		/// Service unavailable opcode in OBEX.
		/// </summary>
		ServiceUnavailable	= 0xD3,
		/// <summary>
		/// Database full opcode in OBEX.
		/// </summary>
		DatabaseFull		= 0xE0,
		/// <summary>
		/// Push emulator opcode in OBEX.
		/// </summary>
		Push				= 0x10,
		/// <summary>
		/// Create directory opcode in OBEX
		/// </summary>
		CreateDirectory		= 0x11,
		/// <summary>
		/// Abort opcode in OBEX.
		/// </summary>
		Abort				= 0xFF,
		/// <summary>
		/// Session opcode in OBEX.
		/// </summary>
		Session				=0x87,
		/// <summary>
		/// Put and Get of a file, queued by FileBrowser.PutFile and GetFile.
		/// </summary>
		PushFile			= Put,
		PullFile			= Get,
		/// <summary>
		/// No operation.
		/// </summary>
		CodeError			= 0x12
	}

}
