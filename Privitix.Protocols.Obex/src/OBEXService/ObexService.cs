/*
 * Runs a Bluetooth OBEX file service rooted at one local folder. The constructor checks that the
 * folder exists, then builds a LocalService and fills in its service record. Start attaches the
 * advertise and connection handlers and advertises the service; Stop shuts down live sessions and
 * withdraws it. Each connecting client gets an ObexServiceSession whose request events are wired
 * to the virtual On...Request methods, which turn file system work into OBEX Response codes.
 * Sessions live in m_obexSessions and open transfer files in m_FileStreams, both keyed by
 * connection id, and most client-named paths are checked against the static root folder before
 * they are touched.
 */
using System;
using Privitix.BlueTools;
using Privitix.BlueTools.SDP;
using System.IO;

namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// ObexService is the main class in the Privitix.ProtocolsOBEXService namespace. 
	/// This class handles the Bluetooth OBEX service as a simple OBEX file transfer 
	/// service that can be accessed remotely with a generic Bluetooth OBEX file transfer client.
	/// </summary>
	/// <remarks>
	///	ObexService provides a core OBEX folder browsing, file transferring service.
	/// It can be subclassed in order to extend the service to fit special needs. To create 
	/// an object of the class you provide it with the folder structures you want to offer access to.
	/// </remarks>
	public class ObexService
	{
        #region Members
        private Manager					m_manager					= null;
		private Network					m_network					= null;
		/// <summary>
		/// The advertised service; the constructor fills in its service record, and Start
		/// subscribes to its advertise and connection events.
		/// </summary>
		private LocalService			m_service					= null;
		/// <summary>
		/// Live ObexServiceSession objects keyed by ObexSession.ConnectionID; it is wrapped as
		/// synchronized in the constructor because connect, disconnect, disconnect-request and
		/// error handlers all add or remove entries from separate event callbacks.
		/// </summary>
		private System.Collections.Hashtable m_obexSessions         = null;

		/// <summary>
		/// The open FileStream of the current Get or Put for each connection id. Every Get and Put
		/// closes and drops an earlier entry first, so a connection holds at most one. A stream
		/// closed at the end of a transfer stays listed until the next request or OnAbortRequest
		/// closes it again.
		/// </summary>
		private System.Collections.Hashtable m_FileStreams = null;
        private string                  m_name						= string.Empty;
		private string					m_description				= string.Empty;
		/// <summary>
		/// Static, so the last successfully constructed ObexService sets the root for every
		/// instance, for RootFolder and for IsWithinRootFolder.
		/// </summary>
		private static ObexFolder		m_rootFolder;
		private ObexServiceType			m_obexServiceType			= ObexServiceType.ObexFTP;
		/// <summary>
		/// Static like the root: it stays 4096 unless the buffer-size constructor overwrites it,
		/// and that change applies to all instances.
		/// </summary>
		private static ushort           m_maxBufferSize             = 4096; 
		/// <summary>
		/// Serializes OnClientConnected so the creation and wiring of sessions for two clients
		/// never interleave.
		/// </summary>
		private object					m_oLockObject				= new object();
        #endregion Members

		/// <summary>
		/// ObexSession contructor.
		/// </summary>
		/// <param name="obexServiceType">Server transferrtype.</param>
		/// <param name="name">Service name.</param>
		/// <param name="description">Service description.</param>
		/// <param name="rootFolder">The root OBEX Folder to use.</param>
		/// <exception>Throws any exceptions.</exception>
        public ObexService(ObexServiceType obexServiceType, string name, string description, ObexFolder rootFolder)
        {
            try
            {
                // A null rootFolder fails here with NullReferenceException. No field is assigned
                // unless the folder exists on disk; otherwise the else branch throws.
                DirectoryInfo info = new DirectoryInfo(rootFolder.Path);
                if (info.Exists)
                {
                    m_name = name;
                    m_description = description;

                    m_manager = BlueTools.Manager.GetManager();
                    // Always uses the first network the manager reports.
                    m_network = m_manager.Networks[0];
                    // The service type picks the Bluetooth service class: ObexFTP maps to
                    // OBEXFileTransfer, and any other value maps to OBEXObjectPush.
                    m_service = new LocalService((obexServiceType == ObexServiceType.ObexFTP) ? ServiceType.OBEXFileTransfer : ServiceType.OBEXObjectPush, name, description);
                    m_obexSessions = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
                    m_rootFolder = rootFolder;
                    m_obexServiceType = obexServiceType;
                    m_FileStreams = new System.Collections.Hashtable();
                    // Attribute 0x0009 receives one nested pair: the GUID of the service type
                    // chosen above and the ushort 0x0100.
                    m_service.ServiceRecord.Attributes[0x0009] = new object[] { new object[] { m_service.ServiceType.GUID, (ushort)0x0100 } };

                    // Only the object push type gets this extra attribute, with its fixed byte
                    // list.
                    if (obexServiceType == ObexServiceType.ObexObjectPush)
                        m_service.ServiceRecord.Attributes[0x0303] = new object[] 
                                        {(byte)0x01,
                                         (byte)0x02, 
                                         (byte)0x03,
                                         (byte)0x04,
                                         (byte)0x05,
                                         (byte)0x06,
                                         (byte)0xFF};

                    
                }
                else
                    throw new Exception(rootFolder.Path + " do not exists");                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// ObexSession contructor.
        /// </summary>
        /// <param name="bufferSize">The bufferSize to used for the service.</param>
        /// <param name="obexServiceType">Server transferrtype.</param>
        /// <param name="name">Service name.</param>
        /// <param name="description">Service description.</param>
        /// <param name="rootFolder">The root OBEX Folder to use.</param>
        /// <exception>Throws any exceptions.</exception>
        public ObexService(ushort bufferSize, ObexServiceType obexServiceType, string name, string description, ObexFolder rootFolder)
            :this(obexServiceType, name, description, rootFolder)
        {
            // Runs only after the chained constructor has finished. If the root check throws, the
            // static size keeps its earlier value.
            m_maxBufferSize = bufferSize;
        }
        ///<value>The current maximum buffer size.</value>
        public static ushort MaxBufferSize
        {
            get { return m_maxBufferSize; }
        }
        /// <summary>
		/// The root folder.
		/// </summary>
		public static ObexFolder RootFolder
		{
			// Null until the first constructor succeeds, because only the constructor assigns the
			// static field.
			get { return m_rootFolder; }
		}

		/// <summary>
		/// Starts the OBEX service.
		/// </summary>
		/// <exception>Throws any exceptions.</exception>
		public void Start() 
		{
			// Call Start once per instance: each call adds the four handlers again, and a C# event
			// runs every added copy.
			try
			{
				// Sets all delegates for the service
                m_service.Advertised += new BlueToolsEventHandler(OnAdvertised);
                m_service.Deadvertised += new BlueToolsEventHandler(OnDeadvertised);
                m_service.ClientConnected += new BlueToolsEventHandler(OnClientConnected);
                m_service.ClientDisconnected += new BlueToolsEventHandler(OnClientDisconnect);

				// Then we advertise the service in order to be able to 
				// announce the Bluetooth service to the rest of the world
				m_network.Server.Advertise(m_service);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Stops the OBEX service.
		/// </summary>
		/// <exception>Throws any exceptions.</exception>
		public void Stop() 
		{
			try
			{
				// A copy, as sessions that end meanwhile remove themselves from the table.
				foreach (ObexServiceSession o in new System.Collections.ArrayList(m_obexSessions.Values))
				{
					o.Shutdown();
				}

				// Deadvertise runs only after every listed session has been told to shut down.
				m_network.Server.Deadvertise(m_service);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Should be overriden, so that the class can respond to Connect requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <returns>OBEX response code.</returns>
		public virtual Response OnConnectRequest(ObexSession obexSession)
		{
			// Accepts every connect; an override can return another Response to refuse one.
			return Response.SUCCESS;
		}

		/// <summary>
		/// Should be overriden, so that the class can respond to Disconnect requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <returns>OBEX response code.</returns>
		public virtual Response OnDisconnectRequest(ObexSession obexSession)
		{
			try
			{
				// Drops only the table entry for this connection id and does not shut down the
				// ObexServiceSession. A missing key leaves the table unchanged.
				if (m_obexSessions.ContainsKey(obexSession.ConnectionID)) 
					m_obexSessions.Remove(obexSession.ConnectionID);
			}
			catch (Exception ex)
			{
				OnOBEXServerException(obexSession, this, ex);
				return Response.INTERNAL_SERVER_ERROR;
			}
			return Response.SUCCESS;
		}

		/// <summary>
		///	Should be overriden, so that the class can respond to SetPath requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <param name="folderToChangeTo"><c>OBEXFolder</c> to change to.</param>
		/// <returns>OBEX response code.</returns>
		public virtual Response OnSetPathRequest(ObexSession obexSession, ObexFolder folderToChangeTo)
		{
			try
			{
				// An empty path or a path outside the root is DENIED, and a missing directory is
				// NOT_FOUND. Only an existing directory under the root becomes the session's
				// CurrentFolder.
				if (folderToChangeTo.Path != string.Empty)
				{
					if (!IsWithinRootFolder(folderToChangeTo.Path))
						return Response.DENIED;

					DirectoryInfo info = new DirectoryInfo(folderToChangeTo.Path);
					
					if (info.Exists)
						obexSession.CurrentFolder = folderToChangeTo;
					else
						return Response.NOT_FOUND;
				}
				else
					return Response.DENIED;
			}
			catch (Exception ex)
			{
				OnOBEXServerException(obexSession, this, ex);
				return Response.INTERNAL_SERVER_ERROR;
			}
			return Response.SUCCESS;
		}

		/// <summary>
		/// Should be overriden, so that the class can respond to OnFolderCreateRequest requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <param name="folder">The folder to create.</param>
		/// <returns>OBEX response code.</returns>
		public virtual Response OnFolderCreateRequest(ObexSession obexSession, ObexFolder folder)
		{
			try
			{
				// The root check runs before any disk access, so nothing is created outside the
				// root.
				if (!IsWithinRootFolder(folder.Path))
					return Response.DENIED;

				// Directory.CreateDirectory makes any missing parent folders and succeeds on a
				// folder that already exists, so asking to create a present folder still moves the
				// session into it.
				Directory.CreateDirectory(folder.Path);
				// CurrentFolder changes only after creation has succeeded; any exception above
				// leaves it as it was.
				obexSession.CurrentFolder = folder;
			}
			catch (DirectoryNotFoundException dnfe)
			{
				OnOBEXServerException(obexSession, this, dnfe);
				return Response.NOT_FOUND;
			}
			catch (FileNotFoundException fnfe)
			{
				OnOBEXServerException(obexSession, this, fnfe);
				return Response.NOT_FOUND;
			}
			catch (Exception ex)
			{
				OnOBEXServerException(obexSession, this, ex);
				return Response.INTERNAL_SERVER_ERROR;
			}
			return Response.SUCCESS;
		}
		
		/// <summary>
		/// Should be overriden, so that the class can respond to OnDeleteRequest requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <param name="folderItem">Item to delete.</param>
		/// <returns>OBEX response code.</returns>
		public virtual Response OnDeleteRequest(ObexSession obexSession, ObexFolderItem folderItem)
		{
            try
            {
				// The root check comes before any existence test, so a path outside the root is
				// DENIED even when it does not exist.
				if (!IsWithinRootFolder(folderItem.Path))
					return Response.DENIED;

				// If the folder item is a folder, delete it recursively
				DirectoryInfo dirInfo = new DirectoryInfo(folderItem.Path);
				// Folders are tested first and removed with all their contents. A path that is
				// neither a folder nor a file falls through to NOT_FOUND.
				if (dirInfo.Exists)
				{
					Directory.Delete(folderItem.Path, true);
					return Response.SUCCESS;
				}

				// If the folder item is a file, just delete it
				FileInfo fileInfo = new FileInfo(folderItem.Path);
				if (fileInfo.Exists)
				{
					File.Delete(folderItem.Path);
					return Response.SUCCESS;
				}

				return Response.NOT_FOUND;	
			}
            catch (Exception ex)
            {
				OnOBEXServerException(obexSession, this, ex);
				return Response.INTERNAL_SERVER_ERROR;
			}						
		}

		/// <summary>
		/// Should be overriden, so that the class can respond to GetFolderContentType requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <param name="folderContent">Contains the folder to get content from.</param>
		/// <returns>OBEX response code.</returns>
		public virtual Response OnGetPathRequest(ObexSession obexSession, ObexFolderContent folderContent)
		{
			try
			{
				// Lists the session's CurrentFolder rather than a folder taken from folderContent,
				// and applies no root check of its own. Within this class, CurrentFolder is set
				// only by OnSetPathRequest and OnFolderCreateRequest, and both check the root.
				// Files are added first, then subfolders.
				DirectoryInfo info = new DirectoryInfo(obexSession.CurrentFolder.Path);
				if (info.Exists)
				{
					// Put the files into the ObexFolderContent object
					foreach (FileInfo file in info.GetFiles())
					{
						if (file.Exists)
						{
							ObexFile obexFile = new ObexFile(file.Name, file.FullName);
							obexFile.Size = file.Length;
							obexFile.Created = file.CreationTime;
							obexFile.Accessed = file.LastAccessTime;
							obexFile.Modified = file.LastWriteTime;
							folderContent.Add(obexFile);
						}
					}

					// Put the directories into the ObexFolderContent object
					foreach (DirectoryInfo directory in info.GetDirectories())
					{
						if (directory.Exists)
						{
							ObexFolder obexFolder = new ObexFolder(directory.Name, directory.FullName);
							obexFolder.Created = directory.CreationTime;
							obexFolder.Accessed = directory.LastAccessTime;
							obexFolder.Modified = directory.LastWriteTime;
							folderContent.Add(obexFolder);
						}
					}
				}
				else
					return Response.NOT_FOUND;
			}
			catch (Exception ex)
			{
				OnOBEXServerException(obexSession, this, ex);
				// Errors in listing answer DENIED rather than INTERNAL_SERVER_ERROR, and a full
				// listing answers ACCEPTED instead of SUCCESS.
				return Response.DENIED;
			}

			return Response.ACCEPTED;
		}

		/// <summary>
		///	Should be overriden, so that the class can respond to OnGetRequest requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <param name="file">File to retrieve.</param>
		/// <param name="outStream"><c>Stream</c> to write OBEX data stream content byte array to.</param>
		/// <returns>OBEX response code.</returns>
		public virtual Response OnGetRequest(ObexSession obexSession, ObexFile file, ObexStream outStream)
		{	
			try
			{
				// Closes and forgets a stream left over from an earlier transfer on this
				// connection, before the new request is even checked.
				if (this.m_FileStreams.ContainsKey(obexSession.ConnectionID))
				{
					((FileStream)this.m_FileStreams[obexSession.ConnectionID]).Close();
					this.m_FileStreams.Remove(obexSession.ConnectionID);
				}

				if (!IsWithinRootFolder(file.Path))
					return Response.DENIED;

				FileInfo fi = new FileInfo(file.Path);
				if (fi.Exists) 
				{
					file.Size = fi.Length;
					FileStream fileStream = new FileStream(file.Path, FileMode.Open, FileAccess.Read);
					this.m_FileStreams.Add(obexSession.ConnectionID, fileStream);
					// The chunk size is ClientBufferSize minus 7. With a client buffer of 4096,
					// each read takes up to 4089 bytes, so a 10000-byte file goes out as 4089,
					// 4089 and 1822 bytes.
					byte[] bytes = new byte[obexSession.ClientBufferSize - 7];					
					int bytesRead = 0;

					// Copies the file chunk by chunk until a read returns 0, which closes both
					// streams and answers SUCCESS. If outStream.Abort turns true first, the loop
					// ends, the file is closed, CloseStream is skipped, and the method still
					// answers SUCCESS.
					while(!outStream.Abort)
					{
						bytesRead = fileStream.Read(bytes, 0, bytes.Length);
						if (bytesRead > 0)
							outStream.Write(bytes, 0, bytesRead);
						else 
						{
							fileStream.Close();
							outStream.CloseStream();
							return Response.SUCCESS;
						}
					}					
					fileStream.Close();
				}
				else
					return Response.NOT_FOUND;
			}
			catch (Exception ex)
			{
				OnOBEXServerException(obexSession, this, ex);
				return Response.INTERNAL_SERVER_ERROR;
			}

            return Response.SUCCESS;
		}

		/// <summary>
		/// Should be overriden, so that the class can respond to OnPutRequest requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <param name="file">File to transfer.</param>
		/// <param name="inStream"><c>Stream</c> to read OBEX data stream content byte array from.</param>
		/// <returns>OBEX response code.</returns>
		public virtual Response OnPutRequest(ObexSession obexSession, ObexFile file, ObexStream inStream)
		{
			try
			{
                if (m_FileStreams.ContainsKey(obexSession.ConnectionID))
                {
                    ((FileStream)m_FileStreams[obexSession.ConnectionID]).Close();
                    m_FileStreams.Remove(obexSession.ConnectionID);
                }

				if (!IsWithinRootFolder(file.Path))
					return Response.DENIED;

				FileInfo fi = new FileInfo(file.Path);
				// An existing target is deleted first. If deletion fails, the request is DENIED
				// before any stream is opened.
				if (fi.Exists)
				{
					try
					{
						fi.Delete();
					}
					catch (Exception ex)
					{
						OnOBEXServerException(obexSession, this, ex);
						return Response.DENIED;
					}
				}
                
				// FileMode.Create starts with an empty file before any data arrives, so an aborted
				// or failed put leaves only the bytes written so far.
				FileStream fileStream = new FileStream(file.Path, FileMode.Create, FileAccess.Write);
                m_FileStreams.Add(obexSession.ConnectionID, fileStream);
				// Uses the same chunk size as OnGetRequest: a ClientBufferSize of 4096 gives reads
				// of up to 4089 bytes.
				byte[] bytes = new byte[obexSession.ClientBufferSize - 7];
				while(!inStream.Abort)
				{
					try
					{
						int bytesRead = 0;
						bytesRead = inStream.Read(bytes, 0, bytes.Length);
						// A read of zero bytes writes nothing and the loop runs again; only a
						// negative count from inStream ends the put with SUCCESS.
						if (bytesRead > 0)
							fileStream.Write(bytes, 0, bytesRead);
						else if (bytesRead < 0)
						{
							fileStream.Close();
							return Response.SUCCESS;
						}
					}
					catch (Exception ex)
					{						
						// Any failing read or write inside the loop is answered with
						// INTERNAL_SERVER_ERROR here. The outer IOException branch therefore sees
						// only errors from the root check, the delete step or opening the file.
						OnOBEXServerException(obexSession, this, ex);
						fileStream.Close();
						return Response.INTERNAL_SERVER_ERROR;
					}
				}
			} 
			catch (IOException ex)
			{
				OnOBEXServerException(obexSession, this, ex);
				return Response.BAD_REQUEST;
			}
			catch (Exception ex)
			{				
				OnOBEXServerException(obexSession, this, ex);
				return Response.INTERNAL_SERVER_ERROR;
			}

			// Reached only when inStream.Abort ends the loop. The file stream stays open and
			// listed until OnAbortRequest or the next request on this connection closes it.
			return Response.INTERNAL_SERVER_ERROR;
		}

		/// <summary>
		/// Should be overriden, so that the class can respond to Abort requests.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
        /// <returns>- OBEX <c>Response</c> code.</returns>
		public virtual Response OnAbortRequest(ObexSession obexSession)
		{
            // Removes the entry before closing it. With no transfer on record, the method still
            // answers SUCCESS.
            if (this.m_FileStreams.ContainsKey(obexSession.ConnectionID))
            {
                FileStream fileStream = (FileStream)this.m_FileStreams[obexSession.ConnectionID];
                this.m_FileStreams.Remove(obexSession.ConnectionID);
                fileStream.Close();
            }
            return Response.SUCCESS;
		}

		/// <summary>
		/// Should be overriden, so that the class can respond to OBEX service exceptions.
		/// </summary>
		/// <param name="obexSession">The requesting <c>OBEXSession</c>.</param>
		/// <param name="sender">The object thrown the exception.</param>
		/// <param name="exception">The thrown exception.</param>
		public virtual void OnOBEXServerException(ObexSession obexSession, object sender, Exception exception)
		{
			// This is an exact type match, so a subclass of ObexException takes the else branch
			// and is printed like any other exception.
			if (exception.GetType() == typeof(ObexException))
			{
				ObexException oex = (ObexException)exception;
				// Only a stream error removes a session; an ObexException with any other error
				// code is neither removed nor printed.
				if (oex.ErrorCode == ErrorCode.StreamError)
				{
					ObexServiceSession session = sender as ObexServiceSession;
					// A session that reports its own error passes itself as sender, so its
					// ConnectionID is used. The handlers in this class pass this, which falls back
					// to obexSession.ConnectionID; for example, a stream error in OnGetRequest
					// removes the entry for obexSession.ConnectionID.
					int key = (session != null) ? session.ConnectionID : obexSession.ConnectionID;
					if (m_obexSessions.Contains(key))
						m_obexSessions.Remove(key);
				}
			}
			else
				Console.WriteLine(exception.Message);
		}

		/// <summary>
		/// Resolves both paths with Path.GetFullPath, trims trailing separators and compares them
		/// ignoring case. Example with root C:\Share\: C:\Share\docs\..\x resolves to C:\Share\x
		/// and passes. C:\Share\..\Other resolves to C:\Other and fails. C:\Share2\a fails because
		/// the match must continue with a separator after C:\Share. The root itself passes.
		/// </summary>
		private static bool IsWithinRootFolder(string path)
		{
			char[] separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
			string root = Path.GetFullPath(m_rootFolder.Path).TrimEnd(separators);
			string full = Path.GetFullPath(path).TrimEnd(separators);
			return full.Equals(root, StringComparison.OrdinalIgnoreCase) ||
				full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}

		private void OnAdvertised(object sender, BlueToolsEventArgs eventArgs) 
		{
			string guid = m_service.ServiceRecord.ServiceClassIDList[0].GUID.ToString();
		}
		
		private void OnDeadvertised(object sender, BlueToolsEventArgs eventArgs) 
		{			
		}

		private void OnClientConnected(object sender, BlueToolsEventArgs eventArgs)
		{
			lock(m_oLockObject)
			{
				ConnectionEventArgs ce				= (ConnectionEventArgs)eventArgs;
				ObexServiceSession session			= new ObexServiceSession(ce.Session, RootFolder, m_obexServiceType);
				ObexSession obexSession				= new ObexSession(RootFolder, ce.Session.RemoteDevice);
				// The table key comes from the new ObexSession's ConnectionID. Hashtable.Add
				// throws ArgumentException if that key is already present, and the exception
				// leaves this handler before the session is wired or started.
				m_obexSessions.Add(obexSession.ConnectionID, session);
				session.OnConnectRequest			+= new ObexServiceSession.ObexServiceConnectionEventHandler(OnConnectRequest);
				session.OnDisconnectRequest			+= new ObexServiceSession.ObexServiceConnectionEventHandler(OnDisconnectRequest);
				session.OnAbortRequest				+= new ObexServiceSession.ObexServiceConnectionEventHandler(OnAbortRequest);
				session.OnSetPathRequest			+= new ObexServiceSession.ObexServiceFolderModifyEventHandler(OnSetPathRequest);
				session.OnGetPathRequest			+= new ObexServiceSession.ObexServiceFolderTransferEventHandler(OnGetPathRequest);
				session.OnFolderCreateRequest		+= new ObexServiceSession.ObexServiceFolderModifyEventHandler(OnFolderCreateRequest);
				session.OnPutRequest				+= new ObexServiceSession.ObexServiceFileTransferEventHandler(OnPutRequest);
				session.OnGetRequest				+= new ObexServiceSession.ObexServiceFileTransferEventHandler(OnGetRequest);
				session.OnDeleteRequest				+= new ObexServiceSession.ObexServiceDeleteEventHandler(OnDeleteRequest);
				session.OnOBEXServerException		+= new ObexServiceSession.ObexServiceErrorHandler(OnOBEXServerException);
				// Start comes last, after every request event has a handler, while the lock is
				// still held.
				session.Start();
			}		
		}

		private void OnClientDisconnect(object sender, BlueToolsEventArgs eventArgs)
		{
			ConnectionEventArgs ce = (ConnectionEventArgs)eventArgs;
			// Read once: the session's own thread may remove it when the link drops at the same time.
			ObexServiceSession session = (ObexServiceSession)m_obexSessions[ce.Session.RemoteDevice.Address.GetHashCode()];
			if (session != null)
			{
				session.Shutdown();
				// The lookup key here is the hash code of the remote device address. A missing
				// entry skips both the shutdown and the removal.
				m_obexSessions.Remove(ce.Session.RemoteDevice.Address.GetHashCode());
			}
			// The Bluetooth session is closed in every case, whether or not a service session was
			// found.
			ce.Session.Close();
		}
	}
}
