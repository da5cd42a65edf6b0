namespace Privitix.Protocols.Obex.FTPClient
{
	using System;
	using System.Threading;
	using System.IO;

	/// <summary>
	/// Provides methods for starting event code, it is the same method
	/// regardless if it is a synchronous or asynchronous method call.
	/// </summary>
	internal class ThreadWrapper
	{
		private FileBrowser m_filebrowser = null;
		private CleanUpHandler m_CleanUp = null;
		/// <summary>
		/// This holds the last stream passed to Connect or Push. Every other operation uses it, so
		/// one of those must have run first.
		/// </summary>
		private System.IO.Stream m_streamObexStream = null;
		private EventQueue m_queueEvent = null;

		/// <summary>
		/// Initialize a new instance of the ThreadWrapper class.
		/// </summary>
		/// <param name="filebrowser">
		/// The object that contains the methods to be called.
		/// </param>
		public ThreadWrapper( FileBrowser filebrowser, System.IO.Stream obexStream, EventQueue eventQueue,
								CleanUpHandler CleanUp )
		{
			m_filebrowser = filebrowser;
			m_CleanUp = CleanUp;
			m_streamObexStream = obexStream;
			m_queueEvent = eventQueue;
		}
		/// <summary>
		/// Invokes the method specified in the obexevent parameter,
		/// the invokation is either synchronous or aschynchronous
		/// specified in the obexevent.
		/// </summary>
		/// <param name="obexevent">
		/// Method call, its parameters and eventually the result
		/// goes to this object after the method is finnished.
		/// </param>
		public void DoEvents( ObexQueueEvent obexevent )
		{
			if( obexevent.synchronized == true )
				Run( obexevent );
			else
			{
				WaitCallback callback = new WaitCallback( Run );
				// Asynchronous operations run on the thread pool. Only Enqueue's Busy flag keeps
				// two of them from running at the same time.
				ThreadPool.QueueUserWorkItem( callback, obexevent );
			}
		}
		/// <summary>
		/// This is vailed for both asynchronous and synchronous
		/// method invokations.
		/// </summary>
		/// <param name="obj">
		/// The ObexQueueEvent instance that describes the event
		/// to be invoked.
		/// </param>
		private void Run( object obj )
		{
			// start the invocation process.
			ObexQueueEvent obexevent = ( ObexQueueEvent )obj;
			switch( obexevent.operation )
			{
				case StatusCode.Push:
					// The parameter order is fixed by position: connection stream, data stream,
					// target name. A wrong type throws InvalidCastException.
					m_streamObexStream = (System.IO.Stream)obexevent.param[0];
					System.IO.Stream data = (System.IO.Stream)obexevent.param[1];
					String name  = (String)obexevent.param[2];
					m_filebrowser.PushToOPP( m_streamObexStream, data, name, obexevent.synchronized );
					break;

				case StatusCode.Connect:
					m_streamObexStream = (System.IO.Stream)obexevent.param[0];
					m_filebrowser.ConnectToObexServer( m_streamObexStream, obexevent.synchronized );
					break;

				case StatusCode.Delete:
					String filenametodelete = (String)obexevent.param[0];
					m_filebrowser.DeleteFile( filenametodelete, obexevent.synchronized, m_streamObexStream);
					break;

				case StatusCode.Disconnect:
					m_filebrowser.DisconnectFromObexServer( obexevent.synchronized, m_streamObexStream );
					break;

				case StatusCode.Get:
					System.IO.Stream stream = (System.IO.Stream)obexevent.param[0];
					String filename = (String)obexevent.param[1];
					m_filebrowser.ReceiveFile( stream, filename, obexevent.synchronized, m_streamObexStream );
					break;
			
				case StatusCode.Put:
					Stream localfile = (Stream)obexevent.param[0];
					String serverfilename = (String)obexevent.param[1];
					m_filebrowser.SendFile( localfile, serverfilename, obexevent.synchronized, m_streamObexStream );
					break;

				case StatusCode.SetPath:
					String pathname = (String)obexevent.param[0];
					m_filebrowser.SetCurrentDirectory( pathname, obexevent.synchronized, m_streamObexStream );
					break;

				case StatusCode.CreateDirectory:
					String directoryname = (String)obexevent.param[0];
					m_filebrowser.CreateSubDirectory( directoryname, obexevent.synchronized, m_streamObexStream );
					break;
			
				case StatusCode.GetPath:
					m_filebrowser.GetCurrentDirectory( obexevent.synchronized, m_streamObexStream );
					break;

				case StatusCode.CodeError:
				// Unknown operations do nothing, but they still fall through to CleanUp so the
				// queue is released.
				default:
					break;
			}
			// notify the queue object that we are done here.
			// it can execute the next item in the queue.
			if( m_CleanUp != null )
				m_CleanUp();
		}
	}
}
