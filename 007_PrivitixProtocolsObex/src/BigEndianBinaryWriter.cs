using System;
using System.IO;

namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// Used to write data to a binary data stream using big endian (network) byte order.
	/// </summary>
	internal class BigEndianBinaryWriter : BinaryWriter
	{
        public BigEndianBinaryWriter(Stream output) : base(output){
        
        }

        /// <summary>
        /// Writes a 16-bit unsigned integer to the current stream, using network order for the bytes.
        /// </summary>
        /// <param name="value">The 16-machine dependent unsigned integer to write.</param>
        public void writeBigEndianUInt16(UInt16 value)
        {
            try
            {
                // On little-endian hosts the bytes are swapped so the high byte goes out first.
                // For example, 0x1234 becomes 0x3412, which BinaryWriter writes as 12 34.
                if (System.BitConverter.IsLittleEndian) //Conversion needed only for Intel architecture
                    base.Write(Convert.ToUInt16(value >> 8 | value << 8 & 0xffff));// reinterprets as 16-bit unsigned integer regardless of architecture
                else
                    base.Write(value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes a 32-bit unsigned integer to the current stream, using network order for the bytes.
        /// </summary>
        /// <param name="value">The 32-machine dependent unsigned integer to write.</param>
        public void writeBigEndianInt32(UInt32 value)
        {
			try
			{
				// For example, 0x11223344 becomes 0x44332211, which is written as 11 22 33 44.
				if (System.BitConverter.IsLittleEndian) //Conversion needed only for Intel architecture
					base.Write((System.Convert.ToUInt32(value << 24 & 0xff000000)
						| value << 8 & 0x00ff0000
						| value >> 8 & 0x0000ff00
						| value >> 24 & 0x00ff)); // reinterprets as 32-bit unsigned integer regardless of architecture
				else
					base.Write(value);
			}
			catch
			{
				throw;
			}
        }
        }
	
    /// <summary>
	/// Used to read data from a binary data stream using big endian (network) byte order.
	/// </summary>
	internal class BigEndianBinaryReader : BinaryReader
	{
		#region Constructors
		public  BigEndianBinaryReader(Stream input, int timeout) : base(input)
		{
			source = input;
			 TimedOut = false;
			 m_iTimeout = timeout;
			 // The timer is created disarmed. Each read arms it for TimeoutValue milliseconds and
			 // disarms it afterwards.
			 m_TimerAbortTimer = new System.Threading.Timer(m_TimerCallBack, this, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);	
		}
		#endregion

		#region Properties
		/// <summary>
		/// Set to true if client is tired of waiting...
		/// </summary>
		internal bool TimedOut
		{
			get{return m_boolTimedOut;}
			set{m_boolTimedOut = value;}
		}

		/// <summary>
		/// Gets and Sets the stream timeout value. Note all invokes on the method must occur within this timeout value.
		/// </summary>
		internal int TimeoutValue
		{
			get{return m_iTimeout;}
			set{m_iTimeout = value;}
		}
		#endregion

		#region methods

		/// <summary>
		/// Reads a 16-bit unsigned integer from the current input stream, and advances the current position of the stream by sixteen bits.
		/// </summary>
		/// <returns>A UInt16 byte variable is returned</returns>
		public UInt16 readBigEndianUInt16()
		{
			// Every path through the body either returns or throws, so the loop body runs once.
			while(true)
			{
				try
				{
				
					byte[] buffer = new byte[2]; //contains recieved data
					int offset = 0;		//used to keep track of the nr of bytes recieved 
				
					// Read 16 bits
					m_TimerAbortTimer.Change(TimeoutValue, System.Threading.Timeout.Infinite);
					// The loop keeps reading until both bytes have arrived. If the timer fires, it
					// closes the source, Read throws, and the catch turns that into
					// ObexTimeoutException.
					int bytesReceived;
					do 
					{
						int bytesRead = source.Read(buffer, offset, 2 - offset);
						if (bytesRead == 0)
							throw new EndOfStreamException();
						bytesReceived = offset + bytesRead;
						offset = bytesReceived; 
						
					}
					while(bytesReceived != 2); 

					m_TimerAbortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
					// Bytes 12 34 give 0x1234.
					if (System.BitConverter.IsLittleEndian) //Conversion needed only for Intel architecture
						return Convert.ToUInt16(buffer[0] << 8 | buffer[1]);
					else
						return Convert.ToUInt16(buffer[1] << 8 | buffer[0]);
				}
				catch
				{
					m_TimerAbortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
					if(this.TimedOut == true)
						throw new ObexTimeoutException(ErrorCode.Timeout, "Got tired of waiting.");
					else
						throw; 
				}
			}
		}
		/// <summary>
		/// Reads one byte from the current input stream, and advances the current position of the stream by 8 bits, or 1 byte.
		/// </summary>
		/// <returns>A byte</returns>
		public byte ReadOneByte() 
		{
			while(true)
			{
				try
				{
					byte[] buffer = new byte[1]; //contains recieved data

					// Read and out one byte (8 bit) out the source stream
					m_TimerAbortTimer.Change(TimeoutValue, System.Threading.Timeout.Infinite);
					int offset = 0;		//used to keep track of the nr of bytes recieved 
					int bytesReceived;
					do 
					{
						// This reads through BinaryReader.Read, which uses the same stream as
						// source.
						int bytesRead = Read(buffer, 0, 1);
						if (bytesRead == 0)
							throw new EndOfStreamException();
						bytesReceived = offset + bytesRead;
						offset = bytesReceived; 
						
					}
					while(bytesReceived != 1); 
					m_TimerAbortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
					
					return buffer[0];
				}
				catch
				{
					m_TimerAbortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
					if(this.TimedOut == true)
						throw new ObexTimeoutException(ErrorCode.Timeout, "Got tired of waiting.");
					else
						throw; 
				}
			}
		}
		
		/// <summary>
		/// Reads a 16-bit signed integer from the current stream and advances the current position of the stream by two bytes.
		/// </summary>
		/// <returns>A 16-bit signed integer read from the current stream</returns>
		public Int16 ReadInt()
		{
			while(true)
			{
				try
				{
					byte[] buffer = new byte[2]; //contains recieved data
					int offset = 0;		//used to keep track of the nr of bytes recieved 
					int bytesReceived;

					// Read two bytes out the source stream
					m_TimerAbortTimer.Change(TimeoutValue, System.Threading.Timeout.Infinite);
					do 
					{
						int bytesRead = source.Read(buffer, offset, 2 - offset);
						if (bytesRead == 0)
							throw new EndOfStreamException();
						bytesReceived = offset + bytesRead;
						offset = bytesReceived; 
						
					}
					while(bytesReceived != 2); 

					m_TimerAbortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
					// The bytes arrive in network order, high byte first, so 12 34 gives 0x1234. A
					// result above 32767 wraps to a negative 16-bit value.
					return unchecked((Int16)(buffer[0] << 8 | buffer[1]));
				}
				catch
				{
					m_TimerAbortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
					if(this.TimedOut == true)
						throw new ObexTimeoutException(ErrorCode.Timeout, "Got tired of waiting.");
					else
						throw; 
				}
			}
		}

		/// <summary>
		/// Reads a from the current stream, reads count numbers of bytes from the current stream and advances the current position of the stream.
		/// </summary>
		/// <returns>A byte array from the current stream</returns>
		public byte[] ReadByteArray(int count)
		{
			while(true)
			{
				try
				{
					// A zero count returns at once without arming the timer.
					if(count == 0)
						return new byte[0];

					byte[] buffer = new byte[count]; //contains recieved data
					int offset = 0;//used to keep track of the nr of bytes recieved 
					
					// Read one stream of bytes with given length
					m_TimerAbortTimer.Change(TimeoutValue, System.Threading.Timeout.Infinite);
					int bytesReceived;
					do 
					{
						int bytesRead = source.Read(buffer, offset, count - offset);
						if (bytesRead == 0)
							throw new EndOfStreamException();
						bytesReceived = offset + bytesRead;
						offset = bytesReceived; 
						
					}
					while(bytesReceived != count); 
					m_TimerAbortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

					return buffer;
				}
				catch
				{
					m_TimerAbortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
					if(this.TimedOut == true)
						throw new ObexTimeoutException(ErrorCode.Timeout, "Got tired of waiting.");
					else
						throw; 
				}
			}
		}
		#endregion

		#region Private static methods

		/// <summary>
		/// The method only abort the inputstream.
		/// </summary>
		/// <param name="state">The state object.</param>
		private static void m_abortStreamRead(object state) 
		{
			// Runs on the timer thread. TimedOut is set before the close, so the catch in the
			// reader sees it. Errors during the close are ignored.
			BigEndianBinaryReader reader = (BigEndianBinaryReader)state;
			reader.TimedOut = true;
            try
            {
                reader.source.Close();
            }
            catch
            {
            }
		}

		#endregion
		#region Private static members

		private static System.Threading.TimerCallback m_TimerCallBack = new System.Threading.TimerCallback(m_abortStreamRead);
		private System.Threading.Timer m_TimerAbortTimer = null;
		#endregion
		#region Members
		private Stream source;
		private bool m_boolTimedOut;
		private int m_iTimeout = System.Threading.Timeout.Infinite;	
		#endregion

	}
}
