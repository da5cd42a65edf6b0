using System.Collections;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// Internal container class for code that is going to be executed on the thread queue.
	/// </summary>
	internal class ObexQueueEvent
	{
		/// <summary>
		/// The operation to be done.
		/// </summary>
		public StatusCode operation;

		/// <summary>
		/// A array of parameters.
		/// </summary>
		public object[] param;

		/// <summary>
		/// Flags synchronous/async call.
		/// </summary>
		public bool synchronized;
	}
	
	/// <summary>
	/// Enqueues all events to be executed. It resolves all busy states that is forbidden according to Ext-OPP and folder browse.
	/// </summary>
	internal class EventQueue
	{
		#region Constructors
		
		/// <summary>
		/// Contructor for the EventQueue.
		/// </summary>
		/// <param name="filebrowser">The filebrowser instance that will be performed on the event queue.</param>
		public EventQueue( FileBrowser filebrowser)
		{
			// The ThreadWrapper receives the stream field before it has been assigned. The stream
			// it uses later comes from the parameters of Connect or Push.
			m_EventQueue = new Queue();
			m_ThreadWrapper = new ThreadWrapper(filebrowser, m_streamObexStream, this, new CleanUpHandler(CleanUp));
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns if the current status of the event queue is busy or not.
		/// </summary>
		public bool Busy
		{
			get
			{
				bool busy = false;
				// The busy flag is written from thread-pool threads, so it is read under its own
				// lock.
				lock(m_objectBusySynchronize)
					busy = m_busy;

				return busy;
			}
		}

		/// <summary>
		/// Closes down the event queue completly after all posts are done.
		/// </summary>
		internal bool Dead
		{
			get
			{
				bool dead;
				// The getter and setter share the m_alive field under the shutdown lock.
				lock(m_objectShutdownSynchronize)
					dead = m_alive;

				return dead;
			}
			set
			{
				lock(m_objectShutdownSynchronize)
					m_alive = value;
			}
		}



		#endregion


		#region Methods

		/// <summary>
		/// Initiate a command through the thread queue.
		/// </summary>
		/// <param name="operation">The operation to execute from the enum typed structure 'state'.</param>
		/// <param name="param">The parameter structure passed according to the operation you are going to do.</param>
		/// <param name="synchronous">Flags for performing this as a synchronous or a asynchronous operation.</param>
		public void Enqueue(StatusCode operation, object[] param, bool synchronous) 
		{
			ObexQueueEvent qe = new ObexQueueEvent();
			qe.operation = operation;
			qe.param = param;
			qe.synchronized = synchronous;
		
			// The busy check and the enqueue happen under one lock, so concurrent Enqueue calls
			// cannot both see the queue idle.
			lock(m_EventQueue.SyncRoot) 
			{
				if(qe.synchronized) // Synchronous call, do not enqueue
				{
					// A synchronous call is refused with OperationsPending while asynchronous work
					// is running or queued.
					if(this.Busy == true) // Do not allow pending events after synchronous calls
						throw new ObexException(ErrorCode.OperationsPending, "Operations pending.");
					try
					{
						// Runs on the calling thread and never sets the busy flag.
						m_ThreadWrapper.DoEvents(qe);
					}
					catch(System.ObjectDisposedException)
					{
						throw ;
					}
					catch(ObexTimeoutException) 
					{
						throw ;
					}
					catch(ObexException)
					{
						throw ;
					}
				}
				else 
				{
					if(this.Busy == true) // Enquue because there is something else going on
						m_EventQueue.Enqueue(qe);
					else 
					{
						// Busy is set before dispatch so that asynchronous calls arriving
						// meanwhile are queued.
						lock(m_objectBusySynchronize)
						{
							m_busy = true;// Ready to get one started up 
						}
						m_ThreadWrapper.DoEvents(qe);
					}	
				
				}
			}
		}

		/// <summary>
		/// CleanUp delegate helper method for clean up state variables in EventQueue class after a asynchronous event.
		/// </summary>
		private void CleanUp() 
		{
			
			// Runs after every completed operation, synchronous ones included. It clears busy and
			// then starts the next queued event, unless Dead is true.
			lock(m_EventQueue.SyncRoot)
			{
				lock(m_objectBusySynchronize)
				{
					m_busy = false;
				}
				if(this.Dead == true)
					return;
			
				this.m_HandleEvents();
			}

		}

		/// <summary>
		/// Private method for handling events.
		/// </summary>
		private void m_HandleEvents() 
		{
			ObexQueueEvent qe = null;

			// The dequeue and the setting of busy happen together, so a new Enqueue cannot
			// dispatch alongside this event.
			lock(m_EventQueue.SyncRoot)
				if(m_EventQueue.Count > 0)
				{
					lock(m_objectBusySynchronize){m_busy = true;}
					qe = (ObexQueueEvent)m_EventQueue.Dequeue();
				}

			// Dispatch happens after the dequeue; DoEvents may run the operation inline, and the
			// queue lock held by CleanUp is reentrant on the same thread.
			if(qe != null)
				m_ThreadWrapper.DoEvents(qe);

		}
		#endregion
		#region Members
		/// <summary>
		/// Synchronize object for thread-safe modification of busy state.
		/// </summary>
		private object m_objectBusySynchronize = new object();

		/// <summary>
		/// Synchronize object for thread-safe modification of alive state.
		/// </summary>
		private object m_objectShutdownSynchronize = new object();
		
		/// <summary>
		/// Synchronize object for preventing overlapping synchronized calls.
		/// </summary>
		private object	m_objectSynchronizeConnect = new object();

		/// <summary>
		/// Queue of events to be executed.
		/// </summary>
		private Queue m_EventQueue;

		/// <summary>
		/// Busy state flag.
		/// </summary>
		private bool m_busy; // BusyState flag

		/// <summary>
		/// Flags for shutting down the event queue.
		/// </summary>
		private bool m_alive;

		/// <summary>
		/// ThreadWrapper object for running the commands in a synchronized or ansynchronized way.
		/// </summary>
		private ThreadWrapper m_ThreadWrapper;

		/// <summary>
		/// Obex stream.
		/// </summary>
		private System.IO.Stream m_streamObexStream;

		#endregion
	}
}
