namespace Privitix.Protocols.Obex.FTPClient
{
	using System;
	using System.Collections;
	using System.Threading;

	/// <summary>
	/// Used to encapsulate Obex operations since most operations will take a long time.
	/// </summary>
	internal class EventQueue
	{
		#region Private data members
		private Queue m_EventQueue = null;
		private bool m_alive = false;
		private bool m_busy = false;
		private object m_objectBusySynchronize = new Object();
		private object m_objectShutdownSynchronize = new Object();
		private object m_objectSynchronizeConnect = new Object();
		private ThreadWrapper m_ThreadWrapper = null;
		private System.IO.Stream m_streamObexStream = null;
		#endregion
		
		#region Properties

		/// <summary>
		/// Kills the runner thread.
		/// </summary>
		internal bool Dead
		{
			get
			{
				lock( m_objectShutdownSynchronize )
				{
					// This returns m_alive, so a true value from Dead comes from whatever was last
					// assigned through the setter.
					return m_alive;
				}
			}
			set
			{
				lock( m_objectShutdownSynchronize )
				{
					m_alive = value;
				}
			}
		}

		public bool Busy
		{
			get
			{
				lock( m_objectBusySynchronize )
				{
					return m_busy;
				}
			}
		}
		#endregion
		#region
		/// <summary>
		/// Creates a new EventQueue class.
		/// </summary>
		/// <param name="filebrowser">
		/// The file browser that performs the actual operations
		/// when an event is dequeued.
		/// </param>
		public EventQueue(FileBrowser filebrowser)
		{
			m_EventQueue = new Queue();
			// m_streamObexStream is still null here. The wrapper only gets a stream from the
			// parameters of a Connect or Push operation.
			m_ThreadWrapper = new ThreadWrapper(filebrowser, m_streamObexStream, this, new CleanUpHandler( CleanUp	));
		}
		#endregion

		
		#region public
		/// <summary>
		/// Adds an obex event to the queue, if the queue is busy
		/// the event is added else it is executed in a new thread.
		/// </summary>
		/// <param name="operation">
		/// The operation that should be performed.
		/// </param>
		/// <param name="param">
		/// Optional parameters for the operation.
		/// </param>
		/// <param name="synchronous">
		/// Set to true if that operation should be performed
		/// synchroniously.
		/// </param>
		public void Enqueue( StatusCode operation, object[] param, bool synchronous )
		{
			ObexQueueEvent obexevent = new ObexQueueEvent();

			obexevent.operation = operation;
			obexevent.param = param;
			obexevent.synchronized = synchronous;
		
			// we push an event and changes state that should be atomic.
			lock( m_EventQueue.SyncRoot )
			{
				// if the doEvent should be performed sync
				// the queue is allways empty.
				if( obexevent.synchronized == true )
				{
					// A synchronous call is refused, not queued, while background work is running.
					// This is because the caller expects the result or exception to come back on
					// its own thread.
					if( Busy == true )
					{
						throw new ObexException( ErrorCode.OperationsPending, 
													"Operations pending." );
					}
					//  Are we ready, if we are NOT invoking BeginInvoke on FtpClient
					// will assert that there are operations pending 
					// but we want an exception to be propagated back
					// so we invoke it directly...
					// Incredible isn't it?
					try
					{
						// This runs on the caller's thread while the queue lock is held, so
						// asynchronous Enqueue calls block until it returns. Run calls CleanUp at
						// the end, which can then start queued work.
						m_ThreadWrapper.DoEvents( obexevent );
					}
					catch( System.ObjectDisposedException )
					{
						// if this happens the ObexFtpClient1 window has
						// been closed, and there is no need for us to finnish
						// pretend that we didnt notice, the calls to 
						// obexftpclient1.InvokeRequired will raise an exception
						// but we must pass it up to the calling thread.
						throw;
					}
					// we also want some exceptions from DoEvents... sorry!
					catch( Privitix.Protocols.Obex.ObexTimeoutException )
					{
						throw;
					}
					catch( Privitix.Protocols.Obex.ObexException )
					{
						throw;
					}
				}
				else
				{
					// if we are busy, we must add the operation to the queue.
					if( Busy == true )
					{
						// Queued events are picked up by m_HandleEvents once the running operation
						// calls CleanUp.
						m_EventQueue.Enqueue( obexevent );
					}
					else
					{
						// we are here: not busy, set busy to true
						// and launch the doEvents thread.
						lock( m_objectBusySynchronize )
						{
							// Busy is set before the work is handed to the thread pool, so a
							// second Enqueue arriving during the launch gets queued instead of
							// running at the same time.
							m_busy = true;
						}
						// we have a busy state, launch doEvents.
						m_ThreadWrapper.DoEvents( obexevent );
					}
				}
			}
		}
		#endregion
		#region Private
		/// <summary>
		/// Called when DoEvents.Thread have finnished or the return from doEvents.
		/// </summary>
		private void CleanUp()
		{
			// The queue lock is held from clearing busy to the next dequeue, so an Enqueue cannot
			// start its event in between and run it alongside the queued one.
			lock( m_EventQueue.SyncRoot )
			{
				lock( m_objectBusySynchronize )
				{
					// Busy is cleared before the queue is checked. If the queue is empty, the next
					// Enqueue starts the work directly.
					m_busy = false;
				}
				// since the thread is dead, there must be space for the next event.
				if( Dead == false )
					m_HandleEvents();
			}
		}


		/// <summary>
		/// If we got more events in the queue start a worker thread to handle them.
		/// If not we are done, by the time we checked there might have been added an 
		/// event so keep the queue locked during the whole time we are dqueing.
		/// </summary>
		private void m_HandleEvents()
		{
			ObexQueueEvent operationevent = null;
			// We must lock the whole queue to avoid 
			// concurrency problems.
			lock ( m_EventQueue.SyncRoot )
			{
				if( m_EventQueue.Count > 0 )
				{
					// Set Busy before the last event has been
					// dequeue to force the Enqueue to act
					// on this stage.
					lock( m_objectBusySynchronize )
					{
						// Busy is set again under the queue lock, before Dequeue, so Enqueue
						// cannot slip in between and launch a second parallel operation.
						m_busy = true;
					}
					// get a new event since we have the queue locked no 
					// one can access it now.
					operationevent = (ObexQueueEvent)m_EventQueue.Dequeue();
				}
			}
			// Dispatched after the dequeue. CleanUp still holds the queue lock here, which is safe:
			// a queued event is asynchronous and only goes to the thread pool.
			if( operationevent != null )
				m_ThreadWrapper.DoEvents( operationevent );
		}

		# endregion
	}


	internal class ObexQueueEvent
	{
		#region public data members
		/// <summary>
		/// The operation to perform.
		/// </summary>
		public StatusCode operation;

		/// <summary>
		/// Parameters to the operation.
		/// </summary>
		public object[] param;

		/// <summary>
		/// Is operation to be performed synchroniously.
		/// </summary>
		public bool synchronized;
		#endregion
	}
}
