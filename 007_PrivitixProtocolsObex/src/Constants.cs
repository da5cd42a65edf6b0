/*
 * Defines the byte values used on the wire: the opcodes and response codes in StatusCode, and the
 * header identifiers in Header. ObexMsg writes and reads these values as single bytes.
 */
namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// Obex Status Code
	/// </summary>
	internal enum StatusCode
	{
		Connect = 0x80,
		Disconnect = 0x81,
		SetPath = 0x85,
		GetPath = 0x83,
		/// <summary>
		/// Delete and PutFinal share 0x82, and GetPath and GetFinal share 0x83, so each pair is the
		/// same value when compared or switched on.
		/// </summary>
		Delete = 0x82,
		Put = 0x02,
		PutFinal = 0x82,
		Get = 0x03,
		GetFinal = 0x83,
		OkFinal = 0xA0,
		ContinueFinal = 0x90,
		BadRequest = 0xC0,
		Unauthorized = 0xC1,
		Forbidden = 0xC3,
		Notfound = 0xC4,
		NotAllowed = 0xC5,
		NotAcceptable = 0xC6,
		Timeout = 0xC8,
		Conflict = 0xC9,
		PreconditionFailed = 0xCC,
		UnsupportedMediaType = 0xCF,
		InternalServerError = 0xD0,
		NotImplemented = 0xD1,
		ServiceUnavailable = 0xD3,
		DatabaseFull = 0xE0,
		Push = 0x10,
		CreateDirectory = 0x11,
		Abort = 0xFF,
		Session = 0x87
	};

	/// <summary>
	/// Obex Message Header
	/// </summary>
	internal enum Header
	{
		NAME = 0x01,
		TYPE = 0x42,
		LENGTH = 0xC3,
		TARGET = 0x46,
		BODY = 0x48,
		EOBODY = 0x49,
		WHO = 0x4A,
		CONNID = 0xCB,
		DATE = 0x44,
		FLAGS = 0x30,
		VERSION = 0x31,
		MAXBUF = 0x32,
		CONSTANTS = 0x33,
		ALL =0x34
	};
}
