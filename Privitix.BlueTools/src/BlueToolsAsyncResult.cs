/*
 * Holds the state of one asynchronous BlueTools operation for the standard IAsyncResult pattern.
 * Callers only read the public members, while internal setters let the library record completion,
 * the caller's state object, the callback and the buffer window (buffer, offset, count) the
 * operation works on.
 */
using System;
using System.Threading;

namespace Privitix.BlueTools
{
	/// <summary>
	/// Summary description for BlueToolsAsyncResult.
	/// </summary>
	public class BlueToolsAsyncResult : IAsyncResult
	{
		private bool m_is_completed = false;
		private bool m_completed_synchronously = false;
		
		/// <summary>
		/// Manual-reset event created unsignalled; no member of this class signals it, so the code
		/// that completes the operation must set it for waiters on AsyncWaitHandle to wake.
		/// </summary>
		private WaitHandle m_wait_handle = new ManualResetEvent(false);
		private object m_async_state = null;

		private byte[] m_buffer = null;
		private int m_offset = 0;
		private int m_count = 0;

		private AsyncCallback m_async_callback = null;
	
		internal BlueToolsAsyncResult()
		{
		}

		public object AsyncState
		{
			get {
				return m_async_state;
			}
		}

		public bool CompletedSynchronously
		{
			get {
				return m_completed_synchronously;
			}
		}

		public WaitHandle AsyncWaitHandle
		{
			get {
				return m_wait_handle;
			}
		}

		public bool IsCompleted
		{
			get {
				return m_is_completed;
			}
		}

		/// <summary>
		/// Public read-only view of the same array the internal buffer property sets.
		/// </summary>
		public byte[] Buffer
		{
			get {
				return m_buffer;
			}
		}

		internal void SetIsCompleted(bool v)
		{
			m_is_completed = v;
		}

		internal void SetCompletedSynchronously(bool v)
		{
			m_completed_synchronously = v;
		}

		internal void SetAsyncState(object v)
		{
			m_async_state = v;
		}

		internal byte[] buffer
		{
			get {
				return m_buffer;
			}
			set {
				m_buffer = value;
			}
		}

		internal int offset
		{
			get {
				return m_offset;
			}
			set {
				m_offset = value;
			}
		}

		internal int count
		{
			get {
				return m_count;
			}
			set {
				m_count = value;
			}
		}

		internal AsyncCallback AsyncCallback
		{
			get {
				return m_async_callback;
			}
			set {
				m_async_callback = value;
			}
		}
	}
}
