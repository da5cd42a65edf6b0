using System;
using System.Windows.Forms;
using System.IO;
using Privitix.Protocols.Obex.FTPClient;

namespace Privitix.Protocols.Obex.ObjectPush
{
	/// <summary>
	/// Issues download requests to target devices supporting the OBEX Object Push Profile (OPP).
	/// </summary>
	/// <remarks>
	/// Profile: Object Push
	/// Role: Client
	/// </remarks>
	public class ObexObjectPush
	{
		/// <summary>
		/// Every event is passed straight through to the inner FileBrowser, so its handlers are
		/// added to and removed from that object.
		/// </summary>
		public event ObexEventHandler PutFileBegin
		{
			add{ m_filebrowser.PutFileBegin += value; }
			remove{ m_filebrowser.PutFileBegin -= value; }
		}
		public event ObexEventHandler PutFileEnd
		{
			add{ m_filebrowser.PutFileEnd += value; }
			remove{ m_filebrowser.PutFileEnd -= value; }
		}
		public event ObexEventHandler PutFileProgress
		{
			add{ m_filebrowser.PutFileProgress += value; }
			remove{ m_filebrowser.PutFileProgress -= value; }
		}
		public event ObexEventHandler DisconnectBegin
		{
			add{ m_filebrowser.DisconnectBegin += value; }
			remove{ m_filebrowser.DisconnectBegin -= value; }
		}
		public event ObexEventHandler DisconnectEnd
		{
			add{ m_filebrowser.DisconnectEnd += value; }
			remove{ m_filebrowser.DisconnectEnd -= value; }
		}
		public event ObexEventHandler Error
		{
			add{ m_filebrowser.Error += value; }
			remove{ m_filebrowser.Error -= value; }
		}
		/// <value>The parent form.</value>
		public Control Parent
		{
			get{ return m_filebrowser.Parent; }
			set{ m_filebrowser.Parent = value; }
		}
		/// <value>True if there is a file operation in progress.</value>
		public bool Busy{ get{ return m_filebrowser.Busy; } }
		//---------------------------------------------------------------------------
		private FileBrowser m_filebrowser = null;
		/// <summary>
		/// Instantiates the ObexObjectPush with a given timeout.
		/// </summary>
		public ObexObjectPush(int timeout)
		{
			// A single FileBrowser is created here and used for every push, so Busy and Abort
			// refer to whatever operation it is running at the time.
			m_filebrowser = new FileBrowser();
			m_filebrowser.Timeout = timeout;
		}
		//---------------------------------------------------------------------------
		/// <summary>
		/// Pushes a file to the target device.
		/// </summary>
		public void PushFileAsync(Stream input, string remoteName, Stream streamObex)
		{
			// The arguments must stay in the order the FileBrowser expects: the OBEX stream, then
			// the source stream, then the remote name. The final false means the call returns
			// without waiting.
			m_filebrowser.pushCommand(StatusCode.Push, new object[] {streamObex, input, remoteName}, false);
		}
		/// <summary>
		/// Pushes a file to the target device, and blocks the caller thread until completion.
		/// </summary>
		public void PushFile(Stream input, string remoteName, Stream streamObex)
		{
			// Same arguments as the async version, but true blocks the caller until the put is
			// finished.
			m_filebrowser.pushCommand(StatusCode.Push, new object[] {streamObex, input, remoteName}, true);
		}
		/// <summary>
		/// Aborts a pending operation.
		/// </summary>
		public void Abort()
		{
			m_filebrowser.Abort();
		}
	}
}
