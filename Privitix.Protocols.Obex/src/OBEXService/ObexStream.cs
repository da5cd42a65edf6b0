using System;
using System.IO;
using System.Threading;


namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// The ObexStream is a special Stream class used to handle concurrent read and writes. The Stream uses an
	/// underlying memory buffer.
	/// </summary>
	public class ObexStream:MemoryStream
	{
		bool m_bAbort = false;
		bool m_isDone = false;

		long m_readPosition = 0;
		long m_writePosition = 0;

		object m_syncObject = new object();
		bool m_hasBeenWrittenTo = false;

		AutoResetEvent m_readLock = null;
		AutoResetEvent m_writeLock = null;
		bool m_enableLocking = true;
		/// <summary>
		/// Read and write each keep their own position over one buffer; m_syncObject guards the
		/// shared base Position.
		/// </summary>
		internal ObexStream(byte[] buffer, int index, int count):base(buffer, index, count)
		{
			m_readLock = new AutoResetEvent(false);
			m_writeLock = new AutoResetEvent(false);
			m_hasBeenWrittenTo = false;
		}

		internal ObexStream():base()
		{
			m_readLock = new AutoResetEvent(false);
			m_writeLock = new AutoResetEvent(false);
			m_hasBeenWrittenTo = false;
		}

		bool debug = false;

		public override void Write(byte[] buffer, int offset, int count)
		{
			long origPos;
			
			lock(m_syncObject)
			{
				//Store read position
				origPos = base.Position;
				
				//Set position to write start pos
				base.Position = m_writePosition;
				if(debug)
					Console.WriteLine("Thread write writes " +count +" bytes ");
				//Write 
				base.Write(buffer, offset, count);
				m_hasBeenWrittenTo = true;
				
				//store new write start position and reset to read position
				m_writePosition += count;
				base.Position = origPos;
			}
			
			if(m_enableLocking)
			{
				//Signal that the reader can start
				if(debug)
					Console.WriteLine("Thread write: start read ");
				// Locking makes the writer wait after every chunk until the reader has drained the
				// buffer, so writes and reads alternate.
				m_readLock.Set();
				
				//Pause write until reading has gone on and wake us up
				if(debug)
					Console.WriteLine("Thread write: pause");
				m_writeLock.WaitOne();
			}
		}

		/// <summary>
		/// Blocks until the first write unless something was already written or locking is off, so
		/// an early reader does not see an empty buffer and stop.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if((!m_hasBeenWrittenTo) &&
				m_enableLocking)
				m_readLock.WaitOne();
			
			int bytesRead = 0;
			long origPos;
			
			lock(m_syncObject)
			{
				//Store write position
				origPos = base.Position;
				
				//Set position to read start position
				base.Position = m_readPosition;
				
				bytesRead = base.Read(buffer, offset, count);
				
				if(debug)
					Console.WriteLine("Thread Read: Read " + bytesRead + " bytes ");

				m_readPosition += bytesRead;
				//Reset write position
				base.Position = origPos;
			}

            // The buffer is drained but the writer is not done: wake the writer, then block until
            // it has written more.
            if (bytesRead == 0 && !m_isDone && m_enableLocking && m_readPosition == m_writePosition)
			{
				//No data left. Signal write that it can continue
				if(debug)
					Console.WriteLine("Thread Read: No more data, waits for write to fill upp ");
				if(debug)
					Console.WriteLine("Thread read: start write ");
				m_writeLock.Set();
				if(debug)
					Console.WriteLine("Thread read: pause ");
				m_readLock.WaitOne();
			}
            else if (bytesRead <= 0 && m_isDone && m_readPosition == m_writePosition)
			{
				//Is done and we have read as many bytes as we have written.
				if(debug)
					Console.WriteLine("Thread Read: transfer done. Close stream");
				// Both events are set so that a thread still parked in Write or Read is released
				// before the stream closes.
				if(m_enableLocking)
				{
					m_writeLock.Set();
					m_readLock.Set();
				}
				base.Close();
				return -1;
			}
			
			return bytesRead;
		}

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
		/// <summary>
		/// Close the stream
		/// </summary>
		public void CloseStream()
		{
			if(debug)
				Console.WriteLine("Close Obex stream");

			// Locking is turned off before the reader is woken, so the woken reader does not block
			// again.
			m_enableLocking = false;
			m_readLock.Set();
			// IsDone is set last; the reader closes the stream only when it also reads nothing and
			// both positions match.
			m_isDone = true;
		}

	}
}
