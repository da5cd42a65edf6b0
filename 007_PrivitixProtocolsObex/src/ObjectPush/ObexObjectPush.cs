using System.IO;
using System.Windows.Forms;
using Privitix.Protocols.Obex.FTPClient;

namespace Privitix.Protocols.Obex.ObjectPush
{
	/// <summary>
	/// Provides .NET Compact Framework access to OBEX Object Push services.
	/// </summary>
	public class ObexObjectPush
	{
		#region Constructors
			/// <summary>
		/// This constructor supports a user-specified timeout.
		/// </summary>
		/// <param name="timeout">Specifies the value of the timeout value of the underlaying protocol stream.</param>
		public ObexObjectPush(int timeout)
		{
			m_filebrowser = new FileBrowser();
			// The timeout is passed to the FileBrowser, which owns the protocol stream handling.
			m_filebrowser.Timeout = timeout;
		}
		
		#endregion
		#region Properties

		/// <summary>
		/// Accessor for the Control parent member.
		/// </summary>
		public Control Parent
		{
			// Parent is stored on the FileBrowser, not on this object.
			set{m_filebrowser.Parent = value;}
			get{return m_filebrowser.Parent;}
		}

		/// <summary>
		/// Busy tells if the stack is busy or not.
		/// </summary>
		public bool Busy
		{
			get
			{
				return m_filebrowser.Busy;
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Call this method to do a simple asynchronous send of one file to a remote Obex Object Push server.
		/// </summary>
		/// <param name="input">The local input stream of the file to be pushed.</param>
		/// <param name="remoteName">The remote file name that is going to be created.</param>
		/// <param name="streamObex">The stream over which the connection will be performed.</param>
		public void PushFileAsync(Stream input, string remoteName, Stream streamObex)
		{
			// The order stream, input, name must match the way the Push operation unpacks its
			// parameters. The false flag makes the push asynchronous.
			m_filebrowser.pushCommand(global::Privitix.Protocols.Obex.FTPClient.StatusCode.Push, new object[] {streamObex, input, remoteName}, false);
		}

		/// <summary>
		/// Call this method to do a simple synchronous send of one file to a remote Obex Object Push server.
		/// </summary>
		/// <param name="input">The local input stream of the file to be pushed.</param>
		/// <param name="remoteName">The remote file name that is going to be created.</param>
		/// <param name="streamObex">The stream over which the connection will be performed.</param>
		public void PushFile(System.IO.Stream input, string remoteName, System.IO.Stream streamObex)
		{
			// The same parameter order as PushFileAsync. The true flag makes the push synchronous.
			m_filebrowser.pushCommand(global::Privitix.Protocols.Obex.FTPClient.StatusCode.Push, new object[] {streamObex, input, remoteName}, true);
		}

		/// <summary>
		/// Call this method when a file operation has been cancelled.
		/// </summary>
		public void Abort()
		{
			m_filebrowser.Abort();
		}

		#endregion

		#region Events

		/// <summary>
		/// Event handler for the PutFileBegin.
		/// </summary>
		public event ObexEventHandler PutFileBegin
		{
			add
			{
				// Handlers are attached to the FileBrowser itself, so they fire for every
				// operation it performs.
				m_filebrowser.PutFileBegin += value;
			}
			remove
			{
				m_filebrowser.PutFileBegin -= value;
			}
		}

		/// <summary>
		/// Event handler for the PutFileEnd.
		/// </summary>
		public event ObexEventHandler PutFileEnd
		{
			add
			{
				m_filebrowser.PutFileEnd += value;
			}
			remove
			{
				m_filebrowser.PutFileEnd -= value;
			}
		}

		/// <summary>
		/// Event handler for the PutFileProgress.
		/// </summary>
		public event ObexEventHandler PutFileProgress
		{
			add
			{
				m_filebrowser.PutFileProgress += value;
			}
			remove
			{
				m_filebrowser.PutFileProgress -= value;
			}
		}

		/// <summary>
		/// Event handler for the DisonnectBegin.
		/// </summary>
		public event ObexEventHandler DisconnectBegin
		{
			add
			{
				m_filebrowser.DisconnectBegin += value;
			}
			remove
			{
				m_filebrowser.DisconnectBegin -= value;
			}
		}

		/// <summary>
		/// Event handler for the  DisonnectEnd.
		/// </summary>
		public event ObexEventHandler DisconnectEnd
		{
			add
			{
				m_filebrowser.DisconnectEnd += value;
			}
			remove
			{
				m_filebrowser.DisconnectEnd -= value;
			}
		}


		/// <summary>
		/// Event handler for the client Error.
		/// </summary>
		public event ObexEventHandler Error
		{
			add
			{
				m_filebrowser.Error += value;
			}
			remove
			{
				m_filebrowser.Error -= value;
			}
		}

		#endregion
		
		#region Members

		/// <summary>
		/// Protected object performing the File Browsing operations.
		/// </summary>
		private FileBrowser m_filebrowser;
		
		#endregion
		}
}
