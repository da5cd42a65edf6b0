using System.Threading;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// Wrapper class for either executing a command eighter asynchronous or synchronous.
	/// </summary>
	internal class ThreadWrapper
	{
		#region Constructors
		/// <summary>
		/// Contructor for the ThreadWrapper.
		/// </summary>
		/// <param name="filebrowser">The filebrowser instance that will be performed.</param>
		/// <param name="obexStream">The open out-stream.</param>
		/// <param name="eventQueue">The EventQueue instance.</param>
		/// <param name="CleanUp">Class instance callback for performing clean up. Can be null.</param>
		public ThreadWrapper(FileBrowser filebrowser, System.IO.Stream obexStream, EventQueue eventQueue, CleanUpHandler CleanUp)
		{
			m_filebrowser = filebrowser;
			m_CleanUp = CleanUp;
			m_streamObexStream = obexStream;
			m_queueEvent = eventQueue;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Run the command in a asynchronous or synchronous way dependant on the synchronous flag.
		/// </summary>
		/// <param name="obexevent">The class instance containig the obex commands to be performed.</param>
		public void DoEvents(ObexQueueEvent obexevent)
		{
			// Synchronous events run on the caller's thread. Asynchronous ones run on a
			// thread-pool thread.
			if(obexevent.synchronized) 
				this.Run(obexevent);
			else
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.Run), obexevent);
		}

		/// <summary>
		/// Runs the command. Is called by DoEvents. Can be dispatched upon a synchronous och asynchronous threadfashion. The State enum structure contains the command to perform.
		/// </summary>
		/// <param name="obj"></param>
		private void Run(object obj)
		{
			ObexQueueEvent qe = (ObexQueueEvent)obj;
			
			switch(qe.operation) 
			{
                // Push and Connect replace the stored stream, and every later operation uses the
                // stream set by the most recent Push or Connect. Push expects the parameters in
                // the order stream, input, name.
                case StatusCode.Push:
                    m_streamObexStream = (System.IO.Stream)qe.param[0];
                    System.IO.Stream inputPushStream = ((System.IO.Stream)qe.param[1]);
                    string remoteName = ((string)qe.param[2]);
                    m_filebrowser.PushToOPP(m_streamObexStream, inputPushStream, remoteName, qe.synchronized);
                    break;
			   	case StatusCode.Connect:
					m_streamObexStream = (System.IO.Stream)qe.param[0];
					m_filebrowser.ConnectToObexServer(m_streamObexStream, qe.synchronized);
					break;
				case StatusCode.Delete:
					string deleteRemoteFileName = ((string)qe.param[0]);
					m_filebrowser.DeleteFile(deleteRemoteFileName, qe.synchronized, m_streamObexStream);
					break;
                case StatusCode.Disconnect:
					m_filebrowser.DisconnectFromObexServer(qe.synchronized, m_streamObexStream);
					break;
		 		case StatusCode.Get:
					// Get expects the parameters in the order output stream, remote name. Put
					// expects input stream, remote name.
					System.IO.Stream outputStream = ((System.IO.Stream)qe.param[0]);
					string remoteFileName = ((string)qe.param[1]);
					m_filebrowser.ReceiveFile(outputStream, remoteFileName, qe.synchronized, m_streamObexStream);
					break;
				case StatusCode.Put:
					System.IO.Stream inputStream = ((System.IO.Stream)qe.param[0]);
					string remoteName3 = ((string)qe.param[1]);
					m_filebrowser.SendFile(inputStream, remoteName3, qe.synchronized, m_streamObexStream);
					break;
				case StatusCode.SetPath:
					string name5 = ((string)qe.param[0]);
					m_filebrowser.SetCurrentDirectory(name5, qe.synchronized, m_streamObexStream);
					break;
				case StatusCode.CreateDirectory:
					string name6 = ((string)qe.param[0]);
					m_filebrowser.CreateSubDirectory(name6, qe.synchronized, m_streamObexStream);
					break;
				case StatusCode.GetPath:
					m_filebrowser.GetCurrentDirectory(qe.synchronized, m_streamObexStream);
					break;
			 }
			// Cleanup runs only when the operation returns normally. An exception skips it, so
			// busy stays set.
			if(m_CleanUp != null)
				m_CleanUp();
		}
		#endregion
		#region Members


		/// <summary>
		/// Filebrowser class instance.
		/// </summary>
		private FileBrowser m_filebrowser;

		/// <summary>
		/// EventQueue class instance
		/// </summary>
		private EventQueue m_queueEvent;

		/// <summary>
		/// CleanUp callback method.
		/// </summary>
		private CleanUpHandler m_CleanUp;

		/// <summary>
		/// Obex stream.
		/// </summary>
		private System.IO.Stream m_streamObexStream;

		#endregion
	}
}
