using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Privitix.BlueTools
{
	public class ServiceStream : Stream
	{
		/// <summary>
		/// see ServiceProvider.DLL Provider_Destroy 
		/// </summary>
		[DllImport("BlueTools.dll")]
		static extern void Provider_Destroy(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_Close 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		[DllImport("BlueTools.dll")]
		static extern void Provider_Close(IntPtr nativeProvider);


		/// <summary>
		/// see ServiceProvider.DLL Provider_StreamBeginRead 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		[DllImport("BlueTools.dll")]
		static extern void Provider_StreamBeginRead(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_StreamEndRead 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <returns>
		/// Number of bytes read
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern int Provider_StreamEndRead(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_StreamRead 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <param name="buffer">Destination buffer</param>
		/// <param name="offset">Buffer offset</param>
		/// <param name="length">Number of bytes to read</param>
		/// <returns>
		/// Number of bytes read
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern int Provider_StreamRead(IntPtr nativeProvider, byte[] buffer, int offset, int length);

		/// <summary>
		/// see ServiceProvider.DLL Provider_StreamReadByte 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <returns>
		/// Byte read or -1 if none
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern int Provider_StreamReadByte(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_GetStreamLength 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <returns>
		/// Byte available for reading
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern int Provider_GetStreamLength(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_GetStreamCanSeek 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <returns>
		/// True if seekable, otherwise false
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern bool Provider_GetStreamCanSeek(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_GetStreamCanRead 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <returns>
		/// True if peer can read bytes from his <see cref="ServiceStream"/>, otherwise false
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern bool Provider_GetStreamCanRead(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_GetStreamCanWrite 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <returns>
		/// True if peer can write bytes to his <see cref="ServiceStream"/>, otherwise false
		/// </returns>
		[DllImport("BlueTools.dll")]
		static extern bool Provider_GetStreamCanWrite(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_StreamBeginWrite 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		[DllImport("BlueTools.dll")]
		static extern void Provider_StreamBeginWrite(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_StreamEndWrite 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		[DllImport("BlueTools.dll")]
		static extern void Provider_StreamEndWrite(IntPtr nativeProvider);

		/// <summary>
		/// see ServiceProvider.DLL Provider_StreamWrite 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <param name="buffer">Source buffer</param>
		/// <param name="offset">Buffer offset</param>
		/// <param name="length">Number of bytes to write</param>
		[DllImport("BlueTools.dll")]
		static extern void Provider_StreamWrite(IntPtr nativeProvider, byte[] buffer, int offset, int length);

		/// <summary>
		/// see ServiceProvider.DLL Provider_StreamWriteByte 
		/// </summary>
		/// <param name="nativeProvider">Native pointer to <see cref="ServiceStream"/></param>
		/// <param name="data">Value</param>
		[DllImport("BlueTools.dll")]
		static extern void Provider_StreamWriteByte(IntPtr nativeProvider, byte data);

		#region Internals

		IntPtr nativeProvider = IntPtr.Zero;
		Control m_parent=null;

		internal ServiceStream(IntPtr nativeProvider)
		{
			this.nativeProvider = nativeProvider;

			Toolkit.PullExceptions(nativeProvider);

			// The parent control is captured once, at construction; callbacks are marshalled to
			// its thread, or run on the pool thread when it is null.
			m_parent=Manager.GetManager().Parent;
		}

		/// <summary>
		/// The native provider is destroyed only on finalization, not in Close, so the handle stays
		/// valid after Close.
		/// </summary>
		~ServiceStream()
		{
			Provider_Destroy(nativeProvider);
		}

		/// <summary>
		/// See <see cref="Stream.CanRead"/>
		/// </summary>
		public override bool CanRead
		{
			get
			{
				bool canRead = Provider_GetStreamCanRead(nativeProvider);
				m_check_provider();
				return canRead;
			}
		}

		/// <summary>
		/// See <see cref="Stream.CanSeek"/>
		/// </summary>
		public override bool CanSeek
		{
			get
			{
				bool canSeek = Provider_GetStreamCanSeek(nativeProvider);
				m_check_provider();
				return canSeek;
			}
		}

		/// <summary>
		/// See <see cref="Stream.CanWrite"/>
		/// </summary>
		public override bool CanWrite
		{
			get
			{
				bool canWrite = Provider_GetStreamCanWrite(nativeProvider);
				m_check_provider();
				return canWrite;
			}
		}

		/// <summary>
		/// See <see cref="Stream.Length"/>
		/// </summary>
		public override long Length
		{
			get
			{
				int length = Provider_GetStreamLength(nativeProvider);
				m_check_provider();
				
				return (long)length;
			}
		}


		/// <summary>
		/// See <see cref="Stream.Position"/>
		/// </summary>
		public override long Position
		{
			get
			{
				// Position is not tracked; reads always return -1 and writes always throw.
				return -1;
			}

			set
			{
				throw (new IOException("Cannot position the stream"));
			}
		}

		/// <summary>
		/// See <see cref="Stream.BeginRead"/>
		/// </summary>
		public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
		{
			// The native begin call runs on the caller's thread before the worker is queued, so
			// its error is thrown from BeginRead itself and no worker starts.
			Provider_StreamBeginRead(nativeProvider);
			m_check_provider();

			BlueToolsAsyncResult result = new BlueToolsAsyncResult();
			result.SetAsyncState(state);
			result.buffer = buffer;
			result.offset = offset;
			result.count = count;
			result.AsyncCallback = callback;

			// The actual blocking read happens on a thread pool thread; completion is signalled
			// through the result's event before any callback runs.
			ThreadPool.QueueUserWorkItem(new WaitCallback(m_thread_async_read), result);
			return (IAsyncResult)result;
		}

		/// <summary>
		/// See <see cref="Stream.BeginWrite"/>
		/// </summary>
		public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
		{
			// Mirrors BeginRead: the native begin and its error check run synchronously, and the
			// write itself goes to the thread pool.
			Provider_StreamBeginWrite(nativeProvider);
			m_check_provider();

			BlueToolsAsyncResult result = new BlueToolsAsyncResult();
			result.SetAsyncState(state);
			result.buffer = buffer;
			result.offset = offset;
			result.count = count;
			result.AsyncCallback = callback;

			ThreadPool.QueueUserWorkItem(new WaitCallback(m_thread_async_write), result);
			return (IAsyncResult)result;
		}

		/// <summary>
		/// See <see cref="Stream.EndRead"/>
		/// </summary>
		public override int EndRead(IAsyncResult asyncResult)
		{
			// The wait handle is cast to ManualResetEvent, so only results from this stream's
			// BeginRead are accepted. Resetting it after the wait means a second EndRead on the
			// same result blocks for good.
			ManualResetEvent ev = (ManualResetEvent)asyncResult.AsyncWaitHandle;
			ev.WaitOne();
			ev.Reset();

			// The byte count comes from the native EndRead, not from the worker's m_read, whose
			// return value is dropped.
			int length = Provider_StreamEndRead(nativeProvider);
			Toolkit.PullExceptions(nativeProvider);
			return length;
		}

		/// <summary>
		/// See <see cref="Stream.EndWrite"/>
		/// </summary>
		public override void EndWrite(IAsyncResult asyncResult)
		{
			// Same wait-then-reset pattern as EndRead; call EndWrite once per BeginWrite.
			ManualResetEvent ev = (ManualResetEvent)asyncResult.AsyncWaitHandle;
			ev.WaitOne();
			ev.Reset();

			Provider_StreamEndWrite(nativeProvider);
			Toolkit.PullExceptions(nativeProvider);
		}

		/// <summary>
		/// See <see cref="Stream.Close"/>
		/// </summary>
		public override void Close()
		{
			// Locking on this serializes Close calls, including those from worker threads that
			// find the manager disposed.
			lock (this)
			{
				Provider_Close(nativeProvider);
				Toolkit.PullExceptions(nativeProvider);
			}
		}

		/// <summary>
		/// See <see cref="Stream.Flush"/>
		/// </summary>
		public override void Flush()
		{
		}

		/// <summary>
		/// See <see cref="Stream.Read"/>
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			int length = m_read(buffer, offset, count);
			m_check_provider();
			return length;
		}

		private int m_read(byte[] buffer, int offset, int count)
		{
			int length = 0;
			// The buffer is pinned for the duration of the native call. If the call throws, Free
			// is skipped and the pin leaks.
			GCHandle tmp = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			length = Provider_StreamRead(nativeProvider, buffer, offset, count);
			tmp.Free();
			return length;
		}

		/// <summary>
		/// See <see cref="Stream.ReadByte"/>
		/// </summary>
		public override int ReadByte()
		{
			byte[] buffer = new byte[1];
			// A zero-byte read is treated as the peer closing the stream, so this throws instead
			// of returning -1 as Stream.ReadByte does.
			if (Read(buffer, 0, 1) == 0) throw (new ObjectDisposedException("Stream closed by peer"));				
			return buffer[0];
		}

		/// <summary>
		/// See <see cref="Stream.Seek"/>
		/// </summary>
		public override long Seek(long offset, SeekOrigin origin)
		{
			throw(new IOException("A bluetooth service stream cannot be seeked"));
		}

		/// <summary>
		/// See <see cref="Stream.SetLength"/>
		/// </summary>
		public override void SetLength(long value)
		{
			throw(new IOException("Cannot set the length of a bluetooth service stream"));
		}

		/// <summary>
		/// See <see cref="Stream.Write"/>
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			m_write(buffer, offset, count);
			m_check_provider();
		}

		private void m_write(byte[] buffer, int offset, int count)
		{
			GCHandle tmp = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			Provider_StreamWrite(nativeProvider, buffer, offset, count);
			tmp.Free();
		}

		/// <summary>
		/// See <see cref="Stream.WriteByte"/>
		/// </summary>
		public override void WriteByte(byte value)
		{
			Provider_StreamWriteByte(nativeProvider, value);
			m_check_provider();
		}

		private void m_thread_async_read(object object_result)
		{
			BlueToolsAsyncResult result=(BlueToolsAsyncResult)object_result;

			this.m_read(result.buffer,result.offset,result.count);
			// IsCompleted and the event are set before the callback, so an EndRead called from
			// inside the callback does not block on the wait.
			result.SetIsCompleted(true);
		    ((ManualResetEvent)result.AsyncWaitHandle).Set();
			if(result.AsyncCallback!=null)
			{
				// When the manager is already disposed, the stream is closed and the callback is
				// never invoked, so a caller waiting for it must rely on the wait handle.
				if(Manager.IsDisposed)
				{
					this.Close();
					return ;
				}
				if(m_parent!=null)
				{
					CallbackWrapper wrapper=new CallbackWrapper(this);
					wrapper.result=result;
					try
					{
						// Invoke blocks the pool thread until the UI thread has run the callback.
						// Any exception, including one thrown by the callback or a disposed
						// parent, is swallowed here.
						m_parent.Invoke(new EventHandler(wrapper.ChangeToMainThread));			
					}
					catch (Exception)
					{
					}			
				}
				else	result.AsyncCallback(result);
			}        
		}

		private void m_thread_async_write(object object_result)
		{
			BlueToolsAsyncResult result=(BlueToolsAsyncResult)object_result;
   
			// The write worker follows the same order as the read worker: do the I/O, mark
			// complete, signal, then dispatch the callback.
			this.m_write(result.buffer,result.offset,result.count);
			result.SetIsCompleted(true);
	        ((ManualResetEvent)result.AsyncWaitHandle).Set();
			if(result.AsyncCallback!=null)
			{
				if(Manager.IsDisposed)
				{
					this.Close();
					return ;
				}
				if(m_parent!=null)
				{
					CallbackWrapper wrapper=new CallbackWrapper(this);
					wrapper.result=result;
					try
					{
						m_parent.Invoke(new EventHandler(wrapper.ChangeToMainThread));			
					}
					catch (Exception)
					{
					}			
				}
				else	result.AsyncCallback(result);
			}
		}
		/// <summary>
		/// Runs on the parent control's thread through CallbackWrapper; the callback is checked
		/// again for null before it is called.
		/// </summary>
		internal void DoEvent(CallbackWrapper wrapper)
		{
			if(wrapper.result.AsyncCallback!=null)
				wrapper.result.AsyncCallback(wrapper.result);
		}


		private void m_check_provider()
		{
			Toolkit.PullExceptions(nativeProvider);
		}

		#endregion
	}

	/// <summary>
	/// Holds the stream and the result so a parameterless EventHandler can carry both to the UI
	/// thread through Control.Invoke.
	/// </summary>
	internal class CallbackWrapper
	{
		private ServiceStream m_owner=null;
		internal BlueToolsAsyncResult result=null;
		internal CallbackWrapper(ServiceStream owner)
		{
			m_owner=owner;
		}
		internal void ChangeToMainThread(object o,EventArgs ea)
		{
			m_owner.DoEvent(this);
		}
	}
}
