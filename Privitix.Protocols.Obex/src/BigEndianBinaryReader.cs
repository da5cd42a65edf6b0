namespace Privitix.Protocols.Obex
{
	using System;
	using System.IO;

	/// <summary>
	/// This is a simple extension of binaryreader used to make sure we always have a set endianess
	/// on all binary data.
	/// </summary>
	internal class BigEndianBinaryReader : BinaryReader
	{
		private System.IO.Stream source = null;
		private bool m_boolTimedOut = false;
		private Int32 m_iTimeout = -1;
		/// <summary>
		/// The callback is shared by every reader and gets the owning reader through the timer
		/// state, so it has to be static and cannot rely on instance fields.
		/// </summary>
		static private System.Threading.TimerCallback m_TimerCallBack = new System.Threading.TimerCallback(m_abortStreamRead);
		/// <summary>
		/// Each reader has its own timer, so a timeout closes only that reader's stream.
		/// </summary>
		private System.Threading.Timer m_TimerAbortTimer = null;


		/// <summary>
		/// Set to true when the reader times out.
		/// </summary>
		internal bool TimedOut
		{
			set
			{
				m_boolTimedOut = value;
			}
			get
			{
				return m_boolTimedOut;
			}
		}


		/// <summary>
		/// The new timeout value for the stream in ms if its different from the default constructor.
		/// </summary>
		internal Int32 TimeoutValue
		{
			set
			{
				m_iTimeout = value;
			}
			get
			{
				return m_iTimeout;
			}
		}


		/// <summary>
		/// The command to close the underlying stream if the timer times out.
		/// </summary>
		/// <param name="state"></param>
		private static void m_abortStreamRead(Object state )
		{
			// Close the client so the read operatin gets back to my code .....
			BigEndianBinaryReader binarytimeout_stream = (BigEndianBinaryReader)state;
			// TimedOut is set before the stream is closed, so a read that fails after the close is
			// reported as a timeout and not as an IO error.
			binarytimeout_stream.TimedOut = true;
			try
			{
				// Closing the stream is the only way to unblock a pending Read. Errors from Close
				// are swallowed because the reader may already be shutting down.
				binarytimeout_stream.source.Close();
			}
			catch{}
		}

		/// <summary>
		/// Passes on the count of one Read; a Read that gives nothing means the peer closed the stream.
		/// </summary>
		private static int m_checkEndOfStream( int bytesRead )
		{
			if( bytesRead == 0 )
				throw new EndOfStreamException();
			return bytesRead;
		}


		/// <summary>
		/// Create a new Reader with the correct endianness on the defiend stream. The stream should be open and 
		/// non closed.
		/// </summary>
		/// <param name="input">The raw input stream to read from.</param>
		public BigEndianBinaryReader( Stream input, Int32 timeout ) : base(input)
		{
			source = input;
			// Set the value of timeout to the default value.
			TimedOut = false;
			// The timeout is in milliseconds. -1 (Timeout.Infinite) means the timer is never
			// armed.
			m_iTimeout = timeout;
			// Create the timer, do not start it.
			m_TimerAbortTimer = new System.Threading.Timer( m_TimerCallBack, this, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
		}


		/// <summary>
		/// Read an unsigned 16bits int from the underlying stream with bigendian order
		/// </summary>
		/// <returns>The input as read from the Binary stream in the correct order</returns>
		public UInt16 readBigEndianUInt16( )
		{
			try 
			{
				// Allocate a buffer for 16 bits data
				byte[] shortbuffer = new byte[2];
			
				int bytesRead = 0;

				// The timer is armed once for the whole value, not for each Read, so the limit
				// covers every partial read added together.
				m_TimerAbortTimer.Change( TimeoutValue, System.Threading.Timeout.Infinite );
				// We are not sure that we can read 2 bytes at a time, make sure we always do
				do
				{
					// A Read may return fewer bytes than asked for, so the loop keeps going from
					// the current offset. A Read that returns 0 at end of stream ends it with
					// EndOfStreamException.
					bytesRead += m_checkEndOfStream( source.Read( shortbuffer, bytesRead , 2 - bytesRead ) );

				} while ( bytesRead != 2);
				// The timer is disarmed on success so it cannot close the stream during a later,
				// unrelated operation.
				m_TimerAbortTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
				if (BitConverter.IsLittleEndian == true)
				{
					// The first byte received is the high byte. For example, 0x01 0x02 gives
					// 0x0102 (258).
					return Convert.ToUInt16((int)( (shortbuffer[0] << 8) | shortbuffer[1] ));
				}
				else
				{
					// This branch reverses the bytes, so the result no longer matches the
					// big-endian layout used on the little-endian path.
					return Convert.ToUInt16((int)( (shortbuffer[1] << 8) | shortbuffer[0] ));
				}
			}
			catch
			{
				// The timer is disarmed before the cause is checked, so a failure cannot leave it
				// armed for the next read.
				m_TimerAbortTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
				// A failure caused by the timer's close is turned into an ObexTimeoutException.
				// Any other failure is rethrown unchanged.
				if( TimedOut == true )
					throw new ObexTimeoutException( ErrorCode.Timeout, "Got tired of waiting." );
				else
					throw;
			}
		}

		/// <summary>
		/// Read one unsigned byte from the stream.
		/// </summary>
		/// <returns></returns>
		public Byte ReadOneByte()
		{
			try
			{
				byte[] buffer = new byte[1];
		
				m_TimerAbortTimer.Change( TimeoutValue, System.Threading.Timeout.Infinite );
				int bytesRead = 0;
				// We are not sure that we can read all requested data in
				// one chunk, make sure we always do
				do
				{
					// This reads through BinaryReader.Read rather than the raw stream. The offset
					// is always 0, which works because only one byte is requested.
					bytesRead += m_checkEndOfStream( base.Read( buffer, 0, 1 ) );

				} while ( bytesRead != 1);
				m_TimerAbortTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
				return( buffer[0]);
			}
			catch
			{
				m_TimerAbortTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
				if( TimedOut == true )
					throw new ObexTimeoutException( ErrorCode.Timeout, "Got tired of waiting." );
				else
					throw;
			}
		}
		
		/// <summary>
		/// Read a signed 16bits from the underlying stream with correct order.
		/// </summary>
		/// <returns>The asked short as integer in correct people order.</returns>
		public Int16 ReadInt( )
		{
			try
			{
				// Allocate a buffer for 16 bits data
				byte[] shortbuffer = new byte[2];
				
				int bytesRead = 0;
				
				m_TimerAbortTimer.Change( TimeoutValue, System.Threading.Timeout.Infinite );
				// We are not sure that we can read 2 bytes at a time, make sure we always do
				do
				{
					bytesRead += m_checkEndOfStream( source.Read( shortbuffer, bytesRead , 2 - bytesRead ) );

				} while ( bytesRead != 2);

				m_TimerAbortTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
				// The bytes arrive in network order, high byte first.
				// A value above 32767 wraps to a negative 16-bit value.
				return unchecked((Int16)( (shortbuffer[0] << 8) | shortbuffer[1] ));

			}
			catch
			{
				m_TimerAbortTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
				if( TimedOut == true )
					throw new ObexTimeoutException( ErrorCode.Timeout, "Got tired of waiting." );
				else
					throw;
			}
			
		}

		/// <summary>
		/// Read a byte array of ,,known in advance`` length from the Base stream.
		/// </summary>
		/// <param name="count">Number of bytest 2b read</param>
		/// <returns>A byte array with the read data.</returns>
		public byte[] ReadByteArray( int count )
		{
			try
			{
				// A zero count returns at once without arming the timer or touching the stream.
				if( count == 0 )
					return new byte[0];
			
				byte[] b = new byte[count];
				
				int bytesRead = 0;
				
				m_TimerAbortTimer.Change( TimeoutValue, System.Threading.Timeout.Infinite );
				// We are not sure that we can read all requested data in
				// one chunk, make sure we always do
				do
				{
					bytesRead += m_checkEndOfStream( source.Read( b, bytesRead , count - bytesRead ) );

				} while ( bytesRead != count);
				m_TimerAbortTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );

				return b;
			}
			catch
			{
				m_TimerAbortTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
				if( TimedOut == true )
					throw new ObexTimeoutException( ErrorCode.Timeout, "Got tired of waiting." );
				else
					throw;
			}
		}
	}

	/// <summary>
	/// Exactly as the BigEndianBinaryReader class but it inherits binarywriter.
	/// </summary>
	internal class BigEndianBinaryWriter : BinaryWriter
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="output">The underlying stream.</param>
		public BigEndianBinaryWriter( Stream output ) : base(output)
		{
		}


		/// <summary>
		/// Write the given ushort value to the stream using correct people order.
		/// </summary>
		/// <param name="value">The value to write.</param>
		public void writeBigEndianUInt16( ushort value )
		{
			try
			{
				if (BitConverter.IsLittleEndian == true)
				{
					// This swaps the two bytes before the little-endian BinaryWriter.Write, so the
					// high byte goes out first. For example, 0x1234 becomes 0x3412 in memory and
					// is written as 12 34.
					Write( Convert.ToUInt16((ushort)(value >> 8 | ((value<<8) & 0xffff))));  
				}
				else
				{
					Write( value );
				}
				
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Write the given uint(32) value to the stream using correct people order.
		/// </summary>
		/// <param name="value">The value to write.</param>
		public void writeBigEndianInt32( uint value )
		{
			try
			{
				if (BitConverter.IsLittleEndian == true)
				{
					
					// This reverses all four bytes so that the little-endian Write emits
					// big-endian order. For example, 0x11223344 is written as 11 22 33 44.
					Write( Convert.ToUInt32( (uint)(((value<<24) & 0xff000000) | ((value<<8)  & 0x00ff0000) | ((value>>8)  & 0x0000FF00) | ((value>>24) & 0x000000ff))));  
				}
				else
				{
					Write( value );
				}
				
			}
			catch
			{
				throw;
			}

		}

	}
}
