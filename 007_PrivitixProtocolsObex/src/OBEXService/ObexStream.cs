using System;
using System.IO;
using System.Threading;
namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Implements properties and methods that allow syncronous transfer of data.
	/// </summary>
	public class ObexStream : MemoryStream
	{									
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the ObexStream class.
		/// </summary>
		/// <param name="buffer">An unsigned byte array to be passed.</param>
		/// <param name="index">Index.</param>
		/// <param name="count">Number of bytes to read.</param>
		internal ObexStream (byte[] buffer, int index, int count) : base(buffer, index, count)
		{
			// Both events start unsignalled, so the first read blocks until a write or CloseStream
			// signals it.
			m_readLock = new AutoResetEvent(false);
			m_writeLock = new AutoResetEvent(false);
			m_hasBeenWrittenTo = false;
		}
		/// <summary>
		/// Initializes a new instance of the ObexStream class.
		/// </summary>
		internal ObexStream()
		{
			m_readLock = new AutoResetEvent(false);
			m_writeLock = new AutoResetEvent(false);
			m_hasBeenWrittenTo = false;
		}

		#endregion

		#region Override Methods
		
		/// <summary>
		/// Method used to write data to the MemoryStream. Blocks until the data has been read when locking is enabled.
		/// </summary>
		/// <param name="buffer">An array of bytes. This method copies 'count' bytes from 'buffer' to the 'ObexStream'.</param>
		/// <param name="offset">An unsigned long, the offset in 'buffer' at which to begin copying bytes to the 'FileTransferStream'.</param>
		/// <param name="count">An unsigned long, the number of bytes to be read from the 'buffer' parameter.</param>
		public override void Write(byte[] buffer, int offset, int count) 
		{ 
			long curPos;
			//Performing write operation
			lock(m_syncObject)
			{
				// Writer and reader share one buffer with separate positions. The shared Position
				// is swapped in and restored under m_syncObject.
				curPos = this.Position;
				this.Position = m_writePosition;

                debugWrite(count);
				base.Write(buffer, offset, count);
				m_hasBeenWrittenTo = true; //Used to determine in read if the stream is op to some good.
				m_writePosition += count;
				this.Position = curPos;
			}

			// With locking enabled, the writer wakes the reader and then blocks until the reader
			// has drained the data.
			if(m_enableLocking) 
			{		
                debugFreeRead();
				m_readLock.Set();	
                debugWaitWrite();
				m_writeLock.WaitOne(); 
			}
		}
		
		/// <summary>
		/// Method used to read data from the FileTransferStream. Will block if stream is empty.
		/// </summary>
		/// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source. </param>
		/// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
		/// <param name="count">The maximum number of bytes to be read from the current stream. </param>
		/// <returns>The total number of bytes read into the buffer. This can be less than the number of bytes requested if that many bytes are not currently available, or -1 if the transfer is done.</returns>
		public override int Read(byte[] buffer, int offset, int count)
		{
			// Allow reading if something has been written to the stream
			if(!m_hasBeenWrittenTo && m_enableLocking)
				m_readLock.WaitOne();

			int readCount = 0;
			long curPos;
		
			// Performing read operation
			lock(m_syncObject)
			{
				// The same position swap as in Write, so reads never disturb the write offset.
				curPos = this.Position;
				this.Position = m_readPosition;

				readCount = base.Read(buffer, offset, count);
                debugRead(readCount);
				m_readPosition += readCount;
				this.Position = curPos;
			}

			// Once the reader has consumed everything written so far, it releases the writer and
			// waits for more data.
			if(readCount == 0 && !m_isDone && m_enableLocking && m_readPosition == m_writePosition) 
			{
                debugReadPause();
                debugFreeWrite();
				m_writeLock.Set();	
                debugWaitRead();
				m_readLock.WaitOne(); 
			}
			else if(readCount <= 0 && m_isDone && m_readPosition == m_writePosition) 
			{
                // After IsDone is set and the data is drained, both sides are released, the stream
                // closes itself, and -1 is returned instead of 0.
                debugReadEndStream();
				if(m_enableLocking == true)
				{
					m_writeLock.Set();
					m_readLock.Set();
				}

				// Close this stream, since we are finished reading.
				Close();
				return -1;
			}
			//Return the read number of bytes
			return readCount;
		}

		#endregion
		#region Properties
		/// <summary>
		/// Flag for enabling/disabling synchronized locking.
		/// </summary>
		internal bool EnableLocking
		{
			get
			{
				return m_enableLocking;
			}
			set
			{
				m_enableLocking = value;
			}
		}	
		
		/// <summary>
		/// Returns/sets the Abort flag indicating if any read/write operation should be aborted on 'this'.
		/// </summary>
		public bool Abort
		{
			get
			{
				return m_bAbort;
			}
			set
			{
				m_bAbort = value;
			}
		}
		/// <summary>
		/// Returns/sets the IsDone flag indicating if the stream is finished transcieving.
		/// </summary>
		internal bool IsDone
		{
			get
			{
				return m_isDone;
			}
			set
			{
				m_isDone = value;
			}
		}	
		#endregion

		#region Methods
		/// <summary>
		/// Should be used to Close the stream if you are using a "AllowWrite" stream, that is sending out a file, etc. Will behave just as the Close() method if you are using a "Read Only" stream.
		/// </summary>
		public void CloseStream() 
		{
           debugCloseStream();
			// Locking is turned off before the read event is signalled, so a woken reader does not
			// block again.
			m_enableLocking = false;
			m_readLock.Set();
			m_isDone = true;
		}
		#endregion

        #region debug
        private void debugCloseStream()
        {
            if (debug)
            {
                Console.WriteLine("Close Obex stream");
            }
        }

        /// <summary>
        /// This field is never assigned in this class, so it stays false and the debug output stays
        /// silent.
        /// </summary>
        private bool debug;

        private void debugWrite(int count)
        {
            if (debug)
            {
                Console.WriteLine("Thread write writes " + count.ToString() + " bytes ");
            }
        }

        private void debugFreeRead()
        {

            if (debug)
            {
                Console.WriteLine("Thread write: start read ");
            }
        }

        private void debugWaitWrite()
        {

            if (debug)
            {
                Console.WriteLine("Thread write: pause");
            }
        }

        private void debugRead(int count)
        {
            if (debug)
            {
                Console.WriteLine("Thread Read: Read " + count.ToString() + " bytes ");
            }
        }

        private void debugReadPause()
        {
            if (debug)
            {
                Console.WriteLine("Thread Read: No more data, waits for write to fill upp ");
            }
        }

        private void debugFreeWrite()
        {

            if (debug)
            {
                Console.WriteLine("Thread read: start write ");
            }
        }

        private void debugWaitRead()
        {

            if (debug)
            {
                Console.WriteLine("Thread read: pause ");
            }
        }

        private void debugReadEndStream()
        {
            if (debug)
            {
                Console.WriteLine("Thread Read: transfer done. Close stream");
            }
        }
        #endregion

		#region Members
		/// <summary>
		/// Used as a signal used for synchornization.
		/// </summary>
		private AutoResetEvent m_readLock;

		/// <summary>
		/// Used as a signal used for synchornization.
		/// </summary>
		private AutoResetEvent m_writeLock;

		/// <summary>
		/// Synchronization object.
		/// </summary>
		private object m_syncObject = new object();

		/// <summary>
		/// Used to signal operation abort. Allowed to be set on the outstream by the user. 
		/// </summary>
		private bool m_bAbort;   

		/// <summary>
		/// Used to signal that a operation is done.
		/// </summary>
		private bool m_isDone;
		
		/// <summary>
        /// Current read position.
		/// </summary>
		private long m_readPosition;
		
		/// <summary>
        /// Current write position.
		/// </summary>
		private long m_writePosition;
		
		/// <summary>
        /// Used to signal that the client can start reading. The stream is in a safe state.
		/// </summary>
		private bool m_hasBeenWrittenTo;
		
		/// <summary>
		/// Flags to enable/disable locking synchronization.
		/// </summary>
		private bool m_enableLocking = true;

		#endregion
	}
}
