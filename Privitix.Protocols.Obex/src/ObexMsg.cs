/*
 * Builds and parses OBEX packets: a status or opcode byte, a two-byte big-endian total length, and
 * then headers kept in a table keyed by header id. Outgoing packets are filled with AddHeader and
 * serialised by GetBytes, which writes headers in a fixed order and then patches the length back
 * in. Incoming packets are read from a stream by parse, which checks every length-prefixed header
 * against the declared packet length and keeps only the headers that each opcode needs.
 */
using System;
using System.IO;
using System.Collections;

namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// Summary description for ObexMsg.
	/// </summary>
	internal class ObexMsg
	{
		private StatusCode m_status;
		/// <summary>
		/// Values are raw header bytes; for some ids, GetBytes writes them with no length prefix of
		/// their own.
		/// </summary>
		private Hashtable m_HeaderList = null;
		/// <summary>
		/// Only GetBytes sets this field, so it stays zero for a parsed message.
		/// </summary>
		private int m_iSize = 0;

		public int Size
		{
			get 
			{ 
				return m_iSize;
			}
		}
		public StatusCode StatusCode
		{
			get 
			{ 
				return m_status;
			}
		}
		public ObexMsg(StatusCode code)
		{
			m_status = code;
			m_HeaderList = new Hashtable();
		}
		public ObexMsg(Stream input, int timeout)
		{
			m_HeaderList = new Hashtable();

			try
			{
				parse(input, timeout);
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Asking for BODY falls back to EOBODY, so callers get the body data whether or not it was
		/// the final chunk.
		/// </summary>
		public byte[] GetHeader(Header hi)
		{
			if (m_HeaderList.ContainsKey(hi))
				return (byte[]) m_HeaderList[hi];
			else if (hi == Header.BODY && m_HeaderList.ContainsKey(Header.EOBODY))
				return (byte[]) m_HeaderList[Header.EOBODY];
			else
				return null; 
		}
		/// <summary>
		/// The first value for an id wins; later ones, including repeated headers in a parsed
		/// packet, are dropped without error.
		/// </summary>
		public void AddHeader(Header hi, byte[] data)
		{
			if (!m_HeaderList.ContainsKey(hi))
				m_HeaderList.Add(hi, data);
		}
		/// <summary>
		/// ALL clears the table only when ALL is not stored as a key.
		/// </summary>
		public void RemoveHeader(Header hi)
		{
			if (m_HeaderList.ContainsKey(hi))
			{ 
				byte[] data = (byte[]) m_HeaderList[hi];
				m_HeaderList.Remove(hi);
			}
			else if (hi == Header.ALL)
				m_HeaderList.Clear();
		}
		public bool HeaderExists(Header hi)
		{
			if (m_HeaderList.ContainsKey(hi))
				return true;
			else if (hi == Header.BODY)
				return m_HeaderList.ContainsKey(Header.EOBODY);
			else
				return false;
		}
		public byte[] GetBytes()
		{
			System.IO.MemoryStream mstream = new MemoryStream();
			BigEndianBinaryWriter bs = new BigEndianBinaryWriter(mstream);

			// The two bytes skipped here are the length field, filled in at the end once the total
			// is known.
			bs.Write((byte) m_status);
			bs.Seek(2, SeekOrigin.Current);
			
			// Three counts the status byte and the length field itself.
			m_iSize = 3;
			// VERSION, FLAGS, CONSTANTS and MAXBUF are written raw, with no id byte, as the fixed
			// fields after the length, in this order regardless of the order they were added.
			if (m_HeaderList.ContainsKey(Header.VERSION))
			{
				byte[] data = (byte[]) m_HeaderList[Header.VERSION];
				bs.Write(data);
				m_iSize += data.Length;
			}
			if (m_HeaderList.ContainsKey(Header.FLAGS))
			{
				byte[] data = (byte[]) m_HeaderList[Header.FLAGS];
				bs.Write(data);
				m_iSize += data.Length;
			}
			if (m_HeaderList.ContainsKey(Header.CONSTANTS))
			{
				byte[] data = (byte[]) m_HeaderList[Header.CONSTANTS];
				bs.Write(data);
				m_iSize += data.Length;
			}
			if (m_HeaderList.ContainsKey(Header.MAXBUF))
			{
				byte[] data = (byte[]) m_HeaderList[Header.MAXBUF];
				bs.Write(data);
				m_iSize += data.Length;
			}
			if (m_HeaderList.ContainsKey(Header.CONNID))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.CONNID];
				bs.Write((byte) Header.CONNID);

				bs.Write(data);
				m_iSize += data.Length + 1;
			}
			if (m_HeaderList.ContainsKey(Header.WHO))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.WHO];
				bs.Write((byte) Header.WHO);
				// The length counts the id byte and the two length bytes, so 16 data bytes give
				// 19.
				bs.writeBigEndianUInt16(Convert.ToUInt16(data.Length + 3));
				bs.Write(data);
				m_iSize += data.Length + 3;
			}
			if (m_HeaderList.ContainsKey(Header.NAME))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.NAME];
				bs.Write((byte) Header.NAME);
				bs.writeBigEndianUInt16(Convert.ToUInt16(data.Length + 3));
				bs.Write(data);
				m_iSize += data.Length + 3;
			}
			// Five is added whatever the data length, so the total is right only for four-byte
			// data.
			if (m_HeaderList.ContainsKey(Header.LENGTH))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.LENGTH];
				bs.Write((byte) Header.LENGTH);
				bs.Write(data);
				m_iSize += 5;
			}
			// DATE, TARGET and TYPE get only an id byte before the data, so any length field they
			// need must already be part of the data.
			if (m_HeaderList.ContainsKey(Header.DATE))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.DATE];
				bs.Write((byte) Header.DATE);
				bs.Write(data);
				m_iSize += data.Length + 1;
			}
			if (m_HeaderList.ContainsKey(Header.BODY))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.BODY];
				bs.Write((byte) Header.BODY);
				// Convert.ToUInt16 throws OverflowException once data.Length + 3 exceeds 65535, so
				// body chunks must stay at or below 65532 bytes.
				bs.writeBigEndianUInt16(Convert.ToUInt16(data.Length + 3));
				bs.Write(data);
				m_iSize += data.Length + 3;
			}
			if (m_HeaderList.ContainsKey(Header.EOBODY))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.EOBODY];
				bs.Write((byte) Header.EOBODY);
				bs.writeBigEndianUInt16(Convert.ToUInt16(data.Length + 3));
				bs.Write(data);
				m_iSize += data.Length + 3;
			}
			if (m_HeaderList.ContainsKey(Header.TARGET))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.TARGET];
				bs.Write((byte) Header.TARGET);
				bs.Write(data);
				m_iSize += data.Length + 1;
			}
			if (m_HeaderList.ContainsKey(Header.TYPE))
			{ 
				byte[] data = (byte[]) m_HeaderList[Header.TYPE];
				bs.Write((byte) Header.TYPE);
				bs.Write(data);
				m_iSize += data.Length + 1;
			}
			// For example, a status byte plus a NAME with 10 data bytes gives 3 + 13 = 16, written
			// at offset 1.
			bs.Seek(1, System.IO.SeekOrigin.Begin);
			bs.writeBigEndianUInt16(Convert.ToUInt16(m_iSize));
			return mstream.ToArray();
		}
		/// <summary>
		/// iCounter tracks the bytes consumed, including the first three, and each header loop runs
		/// until it reaches the declared length.
		/// </summary>
		private void parse(Stream input, int timeout)
		{
			BigEndianBinaryReader bs = null;

			try
			{
				bs = new BigEndianBinaryReader(input, timeout);
				m_status = (StatusCode) bs.ReadOneByte();
				MemoryStream mstream = new MemoryStream();
				BigEndianBinaryWriter bw = new BigEndianBinaryWriter(mstream);
				ushort iMsgSize = Convert.ToUInt16(bs.readBigEndianUInt16());
				// A length under 3 cannot cover the status byte and length field, so the packet is
				// rejected.
				if (iMsgSize < 3)
					throw new InvalidDataException("Invalid OBEX packet length.");
				long iCounter = 3;
				
				switch (m_status)
				{
					// Connect carries version, flags and a two-byte maximum size before its
					// headers; only TARGET is kept.
					case StatusCode.Connect:
						byte[] primaryData = bs.ReadByteArray(1);
						AddHeader(Header.VERSION, primaryData);
						++iCounter;
						primaryData = bs.ReadByteArray(1);
						AddHeader(Header.FLAGS, primaryData);
						++iCounter;
						primaryData = bs.ReadByteArray(2);
						AddHeader(Header.MAXBUF, primaryData);
						iCounter += 2;
						while(iCounter < iMsgSize)
						{
							Header hi = (Header) bs.ReadOneByte();
							switch(hi)
							{
								case Header.TARGET:
									// The returned length includes the id and the two length
									// bytes, so len - 3 data bytes follow.
									ushort len = readHeaderLength(bs, iCounter, iMsgSize);
									byte[] headerData = bs.ReadByteArray(len - 3);
									AddHeader(Header.TARGET, headerData);
									iCounter += len;
									break;
								default:
									// The id byte has already been read, hence the - 1; with a
									// length of 20 and a counter of 7, 12 bytes are drained,
									// ending exactly at 20.
									bs.ReadByteArray((int) (iMsgSize - iCounter - 1));
									iCounter = iMsgSize;
									break;
							}
						}
						break;
					// SetPath carries flags and constants bytes before its headers; only CONNID
					// and NAME are kept.
					case StatusCode.SetPath:
						primaryData = bs.ReadByteArray(1);
						AddHeader(Header.FLAGS, primaryData);
						++iCounter;
						primaryData = bs.ReadByteArray(1);
						AddHeader(Header.CONSTANTS, primaryData);
						++iCounter;
						while(iCounter < iMsgSize)
						{
							Header hi = (Header) bs.ReadOneByte();
							switch(hi)
							{
								// CONNID has a fixed four-byte value, so it takes 5 bytes with its
								// id.
								case Header.CONNID:
									byte[] headerData = bs.ReadByteArray(4);
									AddHeader(Header.CONNID, headerData);
									iCounter += 5;
									break;
								case Header.NAME:
									ushort len = readHeaderLength(bs, iCounter, iMsgSize);
									headerData = bs.ReadByteArray(len - 3);
									AddHeader(Header.NAME, headerData);
									iCounter += len;
									break;
								default:
									bs.ReadByteArray((int) (iMsgSize - iCounter - 1));
									iCounter = iMsgSize;
									break;
							}
						}
						break;
					// Unknown ids here are skipped by reading their length prefix.
					case StatusCode.GetPath:
						while(iCounter < iMsgSize)
						{
							Header hi = (Header) bs.ReadOneByte();
							switch(hi)
							{
								case Header.CONNID:
									byte[] headerData = bs.ReadByteArray(4);
									AddHeader(Header.CONNID, headerData);
									iCounter += 5;
									break;
								case Header.TYPE:
									ushort len = readHeaderLength(bs, iCounter, iMsgSize);
									headerData = bs.ReadByteArray(len - 3);
									AddHeader(Header.TYPE, headerData);
									iCounter += len;
									break;
								case Header.LENGTH:
									headerData = bs.ReadByteArray(4);
									AddHeader(Header.LENGTH, headerData);
									iCounter += 5;
									break;
								case Header.NAME:
									len = readHeaderLength(bs, iCounter, iMsgSize);
									headerData = bs.ReadByteArray(len - 3);
									AddHeader(Header.NAME, headerData);
									iCounter += len;
									break;
								default:
									len = readHeaderLength(bs, iCounter, iMsgSize);
									bs.ReadByteArray(len - 3);
									iCounter += len;
									break;
							}
						}
						break;
					case StatusCode.Put:
					case StatusCode.Delete:
						while(iCounter < iMsgSize)
						{
							Header hi = (Header) bs.ReadOneByte();
							switch(hi)
							{
								case Header.NAME:
									ushort len = readHeaderLength(bs, iCounter, iMsgSize);
									byte[] headerData = bs.ReadByteArray(len - 3);
									AddHeader(Header.NAME, headerData);
									iCounter += len;
									break;
								// FLAGS is a single value byte, 2 bytes with its id.
								case Header.FLAGS:
									headerData = bs.ReadByteArray(1);
									AddHeader(Header.FLAGS, headerData);
									iCounter += 2;
									break;
								case Header.TYPE:
									len = readHeaderLength(bs, iCounter, iMsgSize);
									headerData = bs.ReadByteArray(len - 3);
									AddHeader(Header.TYPE, headerData);
									iCounter += len;
									break;
								case Header.DATE:
									len = readHeaderLength(bs, iCounter, iMsgSize);
									headerData = bs.ReadByteArray(len - 3);
									AddHeader(Header.DATE, headerData);
									iCounter += len;
									break;
								case Header.CONNID:
									headerData = bs.ReadByteArray(4);
									AddHeader(Header.CONNID, headerData);
									iCounter += 5;
									break;
								case Header.LENGTH:
									headerData = bs.ReadByteArray(4);
									AddHeader(Header.LENGTH, headerData);
									iCounter += 5;
									break;
								// Both body forms are stored under EOBODY, so HeaderExists and
								// GetHeader still find them when asked for BODY.
								case Header.BODY:
								case Header.EOBODY:
									len = readHeaderLength(bs, iCounter, iMsgSize);
									headerData = bs.ReadByteArray(len - 3);
									AddHeader(Header.EOBODY, headerData);
									iCounter += len;
									break;
								default:
									len = readHeaderLength(bs, iCounter, iMsgSize);
									bs.ReadByteArray(len - 3);
									iCounter += len;
									break;
							}
						}
						break;
					// In these responses DATE and ACTION_ID are read and dropped, while the
					// CONNID, LENGTH, BODY, WHO and EOBODY values are stored.
					case StatusCode.ContinueFinal:
					case StatusCode.OkFinal:
						while(iCounter < iMsgSize)
						{
							Header hi = (Header) bs.ReadOneByte();
							switch(hi)
							{
								case Header.CONNID:
									byte[] headerData = bs.ReadByteArray(4);
									AddHeader(hi, headerData);
									iCounter += 5;
									break;
								case Header.DATE:
									ushort len = readHeaderLength(bs, iCounter, iMsgSize);
									bs.ReadByteArray(len - 3);
									iCounter += len;
									break;
								case Header.LENGTH:
									headerData = bs.ReadByteArray(4);
									AddHeader(hi, headerData);
									iCounter += 5;
									break;
								case Header.BODY:
								case Header.WHO:
								case Header.EOBODY:
									len = readHeaderLength(bs, iCounter, iMsgSize);
									headerData = bs.ReadByteArray(len - 3);
									iCounter += len;
									AddHeader(hi, headerData);
									break;
								case Header.ACTION_ID:
									bs.ReadOneByte();
									iCounter += 2;
									break;
								default:
									// The two top bits of the header id give its form: a four-byte or a one-byte value,
									// else a length-prefixed one.
									if (((byte)hi & 0xC0) == 0xC0)
									{
										// For example, id 0xCB masks to 0xC0, so four value bytes
										// are read and the counter moves by 5.
										bs.ReadByteArray(4);
										iCounter += 5;
									}
									else if (((byte)hi & 0xC0) == 0x80)
									{
										bs.ReadByteArray(1);
										iCounter += 2;
									}
									else
									{
										len = readHeaderLength(bs, iCounter, iMsgSize);
										bs.ReadByteArray(len - 3);
										iCounter += len;
									}
									break;
							}
						}
						break;
					// No headers are parsed for these codes; the rest of the packet is drained so
					// that the stream stays aligned on the next packet.
					case StatusCode.NotImplemented:
						bs.ReadByteArray(iMsgSize - 3);
						break;
					default:
						bs.ReadByteArray(iMsgSize - 3);
						break;
				}
			}
			catch (ObexTimeoutException)
			{
				throw;
			}
			catch
			{
				throw;
			}
		}
		private static ushort readHeaderLength(BigEndianBinaryReader bs, long iCounter, ushort iMsgSize)
		{
			ushort len = bs.readBigEndianUInt16();
			// A length that would pass the declared end is rejected: a counter of 10, a total of
			// 20 and a length of 12 give 22, which throws.
			if (len < 3 || iCounter + len > iMsgSize)
				throw new InvalidDataException("Invalid OBEX header length.");
			return len;
		}
	}
}
