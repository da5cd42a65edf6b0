/*
 * Holds one OBEX packet as an opcode plus a table of header byte arrays keyed by Header. An
 * outgoing packet is built from a StatusCode, filled through AddHeader and serialized by GetBytes.
 * GetBytes writes the headers in a fixed order whatever order they were added in, then
 * back-patches the 16-bit packet length. An incoming packet is read by the stream constructor
 * through parse, which uses the opcode to decide which headers are stored and which are read and
 * discarded. Size is only filled in by GetBytes.
 */
using System;
using System.Collections;
using System.IO;

namespace Privitix.Protocols.Obex
{
	
	/// <summary>
	/// ObexMessage represents a OBEX message defined by 
	///	OBEX protocol. 
	/// </summary>
	internal class ObexMsg
	{
		#region Private Data & Methods
		/// <summary>
		/// Maps each Header to its raw data bytes, holding at most one entry per header because
		/// AddHeader keeps the first value.
		/// </summary>
		private System.Collections.Hashtable m_HeaderList;
		/// <summary>
		/// Set only by GetBytes, so it stays 0 for a parsed message or before the first GetBytes
		/// call.
		/// </summary>
		private int m_iSize;
		/// <summary>
		/// The first byte of the packet, either a request opcode or a response code.
		/// </summary>
		private StatusCode m_status;
		#endregion
		#region Public Properties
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
		#endregion
		/// <summary>
		/// Constructor
		/// </summary>
		public ObexMsg(StatusCode code)
		{
			m_status = code;
			m_HeaderList = new System.Collections.Hashtable();
		}
		
		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="input">
		/// Sending/receiving stream
		/// </param>
		/// <param name="timeout">
		/// Read timeout in milliseconds, 0 for no timeout.
		/// </param>
		public ObexMsg(Stream input, int timeout)
		{
			// Created before parse runs because parse stores headers through AddHeader.
			m_HeaderList = new System.Collections.Hashtable();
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
		/// Retrieve a header from recieved buffer.
		/// </summary>
		public byte[] GetHeader(Header hi)
		{
			// A BODY lookup falls back to EOBODY; Put parsing stores every body under EOBODY, so
			// GetHeader(Header.BODY) still finds it. Returns null when neither key is present.
			if(m_HeaderList.ContainsKey(hi))
				
				return (byte[])m_HeaderList[hi];
			else if (hi == Header.BODY && m_HeaderList.ContainsKey(Header.EOBODY))
				return (byte[])m_HeaderList[Header.EOBODY];

			return null;
		}

		/// <summary>
		/// Append a header to the buffer
		/// </summary>
		/// <param name="hi">
		/// Header identifier
		/// </param>
		/// <param name="data">
		/// Header data
		/// </param>
		public void AddHeader(Header hi, byte[] data)
		{
			// A second add for the same header is ignored without error, so replacing a value
			// needs RemoveHeader first.
			if(!m_HeaderList.ContainsKey(hi))
			{
				m_HeaderList.Add(hi,data);
			}
		}

		/// <summary>
		/// Remove header from buffer
		/// </summary>
		/// <param name="hi">
		/// Header identifier
		/// </param>
		public void RemoveHeader(Header hi)
		{
			// Header.ALL clears the whole table only when no entry is keyed ALL itself; removing
			// an absent header does nothing.
			if(m_HeaderList.ContainsKey(hi))
			{
				byte[] temp = (byte[])m_HeaderList[hi];
				m_HeaderList.Remove(hi);
			}
			else if(hi == Header.ALL)
			{
				m_HeaderList.Clear();
			}
		}

		/// <summary>
		/// Test if a Header exists in internal dictionary.
		/// </summary>
		/// <param name="hi">
		/// Header to test.
		/// </param>
		public bool HeaderExists(Header hi)
		{
			// Follows the same BODY-to-EOBODY fallback as GetHeader, so the two agree on what
			// exists.
			if(m_HeaderList.ContainsKey(hi))
				return true;
			if(hi == Header.BODY && m_HeaderList.ContainsKey(Header.EOBODY))
				return true;

			return false;
		}

		/// <summary>
		/// Encode OBEX message
		/// </summary>
		/// <remarks>
		/// Encode OBEX message in method call.
		/// </remarks>
		public byte[] GetBytes()
		{
			// Two bytes after the opcode are skipped and filled with the final length at the end;
			// m_iSize starts at 3 to count the opcode and those two bytes.
			MemoryStream mem = new MemoryStream();
			BigEndianBinaryWriter output = new BigEndianBinaryWriter(mem);
			/***********  Write Opcode  **********/
			output.Write((byte)this.m_status);
			/* Write message length 
				-> Repositioned when data is know (return stage)
			*/
			output.Seek(2,SeekOrigin.Current);
			
			/** COmpute PACKET SIZE AFTER ASSUMED HEADER INFO (OPCODE,LENGTH) **/
			m_iSize = 3;
#region VERSION, FLAGS, CONSTANTS <-> MAXBUF SHOULD ONLY OCCUR 1 TIME
			// These four are written as bare bytes with no identifier, as the fixed fields that
			// follow the length in CONNECT and SETPATH packets, in the order VERSION, FLAGS,
			// CONSTANTS, MAXBUF. Example: 1-byte VERSION, 1-byte FLAGS and 2-byte MAXBUF bring the
			// size to 3 + 4 = 7.
			if(m_HeaderList.ContainsKey(Header.VERSION))
			{
				byte[] value = (byte[])m_HeaderList[Header.VERSION];
				output.Write(value);
				m_iSize += value.Length;
			}
			if(m_HeaderList.ContainsKey(Header.FLAGS))
			{
				byte[] value = (byte[])m_HeaderList[Header.FLAGS];
				output.Write(value);
				m_iSize += value.Length;
			}
			if(m_HeaderList.ContainsKey(Header.CONSTANTS))
			{
				byte[] value = (byte[])m_HeaderList[Header.CONSTANTS];
				output.Write(value);
				m_iSize += value.Length;
			}
			if(m_HeaderList.ContainsKey(Header.MAXBUF))
			{
				byte[] value = (byte[])m_HeaderList[Header.MAXBUF];
				output.Write(value);
				m_iSize += value.Length;
			}
#endregion


			// Written as the identifier followed by the stored bytes with no length field; a
			// 4-byte id adds 5.
			if(m_HeaderList.ContainsKey(Header.CONNID))
			{
				byte[] value = (byte[])m_HeaderList[Header.CONNID];
				output.Write((byte)Header.CONNID);
				output.Write(value);
				m_iSize += value.Length + 1;
			} 
			// The length field counts the identifier and itself, so 16 bytes of data give 19.
			// Convert.ToUInt16 throws OverflowException past 65535.
			if(m_HeaderList.ContainsKey(Header.WHO))
			{
				byte[] value = (byte[])m_HeaderList[Header.WHO];
				output.Write((byte)Header.WHO);
				output.writeBigEndianUInt16(Convert.ToUInt16(value.Length + 3));
				output.Write(value);
				m_iSize += value.Length + 3;
			} 

			if(m_HeaderList.ContainsKey(Header.NAME))
			{
				byte[] value = (byte[])m_HeaderList[Header.NAME];
				output.Write((byte)Header.NAME);
				output.writeBigEndianUInt16(Convert.ToUInt16(value.Length + 3));
				output.Write(value);
				m_iSize += value.Length + 3;
			}

			// Adds a fixed 5 whatever the value's length, so the stored value is expected to be
			// the 4-byte count.
			if(m_HeaderList.ContainsKey(Header.LENGTH))
			{
				byte[] value = (byte[])m_HeaderList[Header.LENGTH];
				output.Write((byte)Header.LENGTH);
				output.Write(value);
				m_iSize += 5;
			}

			// DATE, TARGET and TYPE get only an identifier byte, so any length field must already
			// be inside the stored bytes.
			if(m_HeaderList.ContainsKey(Header.DATE))
			{
				byte[] value = (byte[])m_HeaderList[Header.DATE];
				output.Write((byte)Header.DATE);
				output.Write(value);
				m_iSize += value.Length + 1;
			}		

			// BODY and EOBODY are each written if present, so a message holding both carries both.
			if(m_HeaderList.ContainsKey(Header.BODY))
			{
				byte[] value = (byte[])m_HeaderList[Header.BODY];
				output.Write((byte)Header.BODY);
				output.writeBigEndianUInt16(Convert.ToUInt16(value.Length + 3));
				output.Write(value);
				m_iSize += value.Length + 3;
			}

			if(m_HeaderList.ContainsKey(Header.EOBODY))
			{
				byte[] value = (byte[])m_HeaderList[Header.EOBODY];
				output.Write((byte)Header.EOBODY);
				output.writeBigEndianUInt16(Convert.ToUInt16(value.Length + 3));
				output.Write(value);
				m_iSize += value.Length + 3;
			}

			/*********** WRIRTE TARGET ***********/
			if(m_HeaderList.ContainsKey(Header.TARGET))
			{
				byte[] value = (byte[])m_HeaderList[Header.TARGET];
				output.Write((byte)Header.TARGET);
				output.Write(value);
				m_iSize += value.Length + 1;
			}

			/**
			* TYPE SHOULD BE THE LAST HEADER SET
			*/
			if(m_HeaderList.ContainsKey(Header.TYPE))
			{
				byte[] value = (byte[])m_HeaderList[Header.TYPE];
				output.Write((byte)Header.TYPE);
				output.Write(value);
				m_iSize += value.Length + 1;
			}

			// Returns to offset 1, just after the opcode, to fill the two reserved bytes. For
			// example, an opcode with no headers gets a length of 3.
			output.Seek(1,SeekOrigin.Begin);
			output.writeBigEndianUInt16(Convert.ToUInt16(m_iSize));
			// ToArray copies the whole buffer regardless of the current position after the
			// back-seek.
			return mem.ToArray();
		}

		/// <summary>
		/// The value counts the identifier and the two length bytes, so anything below 3 would make
		/// the following data count negative.
		/// </summary>
		private static ushort ReadHeaderLength(BigEndianBinaryReader reader)
		{
			ushort length = Convert.ToUInt16(reader.readBigEndianUInt16());
			if(length < 3)
				throw new IOException("Invalid OBEX header length.");
			return length;
		}

		/// <summary>
		/// Reads the opcode and packet length, then loops over headers according to the opcode.
		/// Each branch adds the bytes it consumed to iDataSize until iDataSize reaches the declared
		/// size. The timeout is passed to the reader.
		/// </summary>
		private void parse(Stream input, int timeout)
		{
			BigEndianBinaryReader reader = null;
			try
			{
				reader = new BigEndianBinaryReader(input, timeout);

				// The byte is cast to StatusCode even when it matches no named value; such codes
				// reach the default branch.
				m_status = (StatusCode)reader.ReadOneByte();
				int iDataSize = 3;
				MemoryStream output = new MemoryStream();
				BigEndianBinaryWriter writer = new BigEndianBinaryWriter(output);
				// The declared length covers the whole packet, including the three bytes already
				// read.
				ushort size = Convert.ToUInt16(reader.readBigEndianUInt16());
				if(size < 3)
					throw new IOException("Invalid OBEX packet length.");
				ushort colSize;
				Header hd;
				byte[] data;
				ushort tempsize=0;

				switch(m_status)
				{
					// For these responses only LENGTH, CONNID, WHO, BODY and EOBODY are stored;
					// every other header is read and discarded so the stream stays aligned.
					case StatusCode.OkFinal:
					case StatusCode.ContinueFinal:
						while(iDataSize < size)
						{
							hd = (Header)reader.ReadOneByte();
							if(hd == Header.LENGTH)
							{
								data = reader.ReadByteArray(4);
								AddHeader(Header.LENGTH,data);
								iDataSize += 5;
							}
							else if (hd == Header.CONNID)
							{
								data = reader.ReadByteArray(4);
								AddHeader(Header.CONNID, data);
								iDataSize += 5;
							}
							else if (hd == (Header)0xff)
								// end of stream
								iDataSize++;
							else if(hd == Header.DATE)
							{
								tempsize = ReadHeaderLength(reader);
								reader.ReadByteArray(tempsize - 3);
								iDataSize += tempsize;
							}
							else if(hd == Header.NAME)
							{
								tempsize = ReadHeaderLength(reader);
								reader.ReadByteArray(tempsize - 3);
								iDataSize += tempsize;
							}
							else if(hd == Header.WHO ||
								hd == Header.BODY ||
								hd == Header.EOBODY)
							{
								colSize = ReadHeaderLength(reader);
								data = reader.ReadByteArray(colSize - 3);
								iDataSize += colSize;
								AddHeader(hd,data);
							}
							else if(((byte)hd & 0xC0) == 0xC0)
							{
								reader.ReadByteArray(4);
								iDataSize += 5;
							}
							else if(((byte)hd & 0xC0) == 0x80)
							{
								reader.ReadByteArray(1);
								iDataSize += 2;
							}
							else
							{
								tempsize = ReadHeaderLength(reader);
								reader.ReadByteArray(tempsize - 3);
								iDataSize += tempsize;
							}
						}
						
						break;

					// The remainder of the packet is skipped without storing any header.
					case StatusCode.NotImplemented:
						reader.ReadByteArray(size - 3);
						break;


					/*
					 * CONNECT STAGE
					 */
					case StatusCode.Connect:
						// A CONNECT packet starts with version, flags and a 2-byte maximum size,
						// bringing iDataSize to 7 before headers.
						data = reader.ReadByteArray(1);
						AddHeader(Header.VERSION,data);
						iDataSize++;
						data = reader.ReadByteArray(1);
						AddHeader(Header.FLAGS,data);
						iDataSize++;
						data = reader.ReadByteArray(2);
						AddHeader(Header.MAXBUF,data);
						iDataSize += 2;
						while(iDataSize < size)
						{
							Header temp = (Header)reader.ReadOneByte();
							switch(temp)
							{
								case Header.TARGET:
								{
										ushort colsize = ReadHeaderLength(reader);
										byte[] validFileType = reader.ReadByteArray(colsize - 3);
										AddHeader(Header.TARGET,validFileType);
										iDataSize += colsize;
									break;
								}
								default:
								{
									// The identifier byte is already consumed, hence the extra 1:
									// with size 30 and iDataSize 7, 22 bytes are skipped and the
									// loop ends.
									reader.ReadByteArray(size - iDataSize - 1);
									iDataSize = size;
									break;
								}
							}
						}
						break;

						/* PARSE OBEX/SET PATH/RESPONSE */
					case StatusCode.SetPath:
						// SETPATH has fixed flags and constants bytes; after them only NAME and
						// CONNID are stored, and any other header skips the rest as in Connect.
						data = reader.ReadByteArray(1);
						AddHeader(Header.FLAGS,data);
						iDataSize++;
						data = reader.ReadByteArray(1);
						AddHeader(Header.CONSTANTS,data);
						iDataSize++;
						
						while(iDataSize < size)
						{
							hd = (Header)reader.ReadOneByte();
							switch(hd)
							{
								case Header.NAME:
								colSize = ReadHeaderLength(reader);
								byte[] temp = reader.ReadByteArray(colSize - 3);
								AddHeader(Header.NAME,temp);
								iDataSize += colSize;
								break;
								
								case Header.CONNID:
								{
									data = reader.ReadByteArray(4);
									AddHeader(Header.CONNID,data);
									iDataSize += 5;
								}
								break;
								
								default:
								{
									reader.ReadByteArray(size - iDataSize - 1);
									iDataSize = size;
									break;
								}
							}
						}
						break;
						
					case StatusCode.GetPath:
						while(iDataSize < size)
						{
							hd = (Header)reader.ReadOneByte();
							switch(hd)
							{
								case Header.CONNID:
								{
									data = reader.ReadByteArray(4);
									AddHeader(Header.CONNID,data);
									iDataSize += 5;
									break;
								}

								/**
								* SERVER SENDING FOLDER NAME AS RESPONSE TO
								* GETPATH COMMAND
								*/
								case Header.TYPE:
								{
									colSize = ReadHeaderLength(reader);
									byte[] name = reader.ReadByteArray(colSize - 3);
									AddHeader(Header.TYPE,name);
									iDataSize += colSize;
									break;
								}

								/**
								* SERVER SENDING FOLDER infor IN t HIS HEADER AS RESPONSE TO
								GETPATH COMMAND
								*/
								case Header.LENGTH:
								{
									data = reader.ReadByteArray(4);
									AddHeader(Header.LENGTH,data);
									iDataSize += 5;
									break;
								}

								/**
								* SERVER SENDING FOLDER NAME AS RESPONSE TO
								* GETPATH COMMAND
								*/
								case Header.NAME:
								{
									colSize = ReadHeaderLength(reader);
									byte[] name = reader.ReadByteArray(colSize - 3);
									AddHeader(Header.NAME,name);
									iDataSize += colSize;
									break;
								}
									/**
									 * Not supported headers
									 */
								default:
								{
									// Unstored headers are skipped using the same identifier-bit
									// rule as the response branch.
									if(((byte)hd & 0xC0) == 0xC0)
									{
										reader.ReadByteArray(4);
										iDataSize += 5;
									}
									else if(((byte)hd & 0xC0) == 0x80)
									{
										reader.ReadByteArray(1);
										iDataSize += 2;
									}
									else
									{
										colSize = ReadHeaderLength(reader);
										reader.ReadByteArray(colSize - 3);
										iDataSize += colSize;
									}
									break;
								}
							}
						}
						break;
					
						/**
						 * OBEX/FTPClient PUT
						 */
					case StatusCode.Put:
					// Because Delete and PutFinal are both 0x82, final put packets are parsed here
					// too.
					case StatusCode.Delete:
						while(iDataSize < size)
						{
							hd = (Header)reader.ReadOneByte();
							switch(hd)
							{
								/***
								 * Obects are always transfered until put packet doesent
								 * contain BODY or EOBODY header
								 */
								case Header.EOBODY:
								// Both kinds are stored under EOBODY; if a packet carries more
								// than one, AddHeader keeps only the first.
								case Header.BODY:
								{
									colSize = ReadHeaderLength(reader);
									byte[] name = reader.ReadByteArray(colSize - 3);
									AddHeader(Header.EOBODY,name);
									iDataSize += colSize;
									break;
								}
								
								/** 
								* CONNID dont have to be the first header of a message 
								*/
								case Header.CONNID:
								{
									data = reader.ReadByteArray(4);
									AddHeader(Header.CONNID,data);
									iDataSize += 5;
									break;
								}

								/** 
								* TYPE dont have to be the second header of a message 
								*/
								case Header.TYPE:
								{
									colSize = ReadHeaderLength(reader);
									data = reader.ReadByteArray(colSize - 3);
									AddHeader(Header.TYPE,data);
									iDataSize += colSize;
									break;
								}

								case Header.LENGTH:
								{
									data = reader.ReadByteArray(4);
									AddHeader(Header.LENGTH,data);
									iDataSize += 5;
									break;
								}

								/**
								* NAME REQUIRED HEADER 
								*/
								case Header.NAME:
								{
									colSize = ReadHeaderLength(reader);
									byte[] name = reader.ReadByteArray(colSize - 3);
									AddHeader(Header.NAME,name);
									iDataSize += colSize;
									break;
								}

								/**
								* FLAGS -> DONT TRUST ON THAT THIS FLAG IS FIRST. 
								*/
								case Header.FLAGS:
								{
									// Should not be a problem, may not work
									// with all OBEX clients.
									data = reader.ReadByteArray(1);
									AddHeader(Header.FLAGS,data);
									// Counts the identifier plus one data byte.
									iDataSize += 2;

									break;
								}
								case Header.DATE:
								{
									colSize = ReadHeaderLength(reader);
									data = reader.ReadByteArray(colSize - 3);
									AddHeader(Header.DATE,data);
									iDataSize += colSize;
									break;
								}

								/**
								* Not supported headers
								*/
								default:
								{
									// Every other header here is read as length-prefixed and
									// discarded.
									colSize = ReadHeaderLength(reader);
									reader.ReadByteArray(colSize - 3);
									iDataSize += colSize;
								break;
								}
							}
						}
						
						break;

					default:
						// For any other opcode the headers are consumed without being stored.
						reader.ReadByteArray(size - 3);
						break;
				}
			}
			catch(ObexTimeoutException)
			{
				// Timeouts and all other failures reach the caller unchanged.
				throw;
			}
			catch
			{
				throw;
			}
		}
	}
}
