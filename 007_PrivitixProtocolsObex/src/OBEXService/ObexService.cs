/*
 * Serves a local directory tree to Bluetooth clients as an OBEX file-transfer or object-push
 * service. The constructor checks the root directory and builds a BlueTools LocalService with its
 * SDP attributes, and Start subscribes to the service's events and then advertises it. Each
 * connecting client gets an ObexServiceSession whose request events are wired to the virtual
 * On...Request methods, which act on the file system and answer with a Response code. Sessions are
 * added to m_obexSessions and open transfer streams to m_FileStreams, both under the session's
 * connection ID, and IsWithinRootFolder gates the set-path, create, delete, get and put requests,
 * while the listing request is not checked.
 */
using System;
using System.IO;
using System.Collections;

using Privitix.BlueTools;
using Privitix.BlueTools.SDP;


namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// The obex service class.
	/// </summary>
	public class ObexService
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ObexService(ObexServiceType obexServiceType, string name, string description, ObexFolder rootFolder)
		{
			try
			{
				// The root must already exist as a directory, so a root that names a missing path
				// fails here and no service object is produced.
				DirectoryInfo di = new DirectoryInfo(rootFolder.Path);
				if(di.Exists == false)
				{
					throw new Exception(rootFolder.Path + " do not exists");
				}

				m_name = name;
				m_description = description;

			    m_manager = Manager.GetManager();
                // Only the first network reported by the manager is used, and Start and Stop
                // advertise on it.
                m_network = m_manager.Networks[0];

                // ObexFileTransfer maps to the OBEX file-transfer service class, and any other
                // value, in practice ObexObjectPush, maps to object push.
                m_service = new LocalService((obexServiceType == Protocols.Obex.ObexServiceType.ObexFileTransfer) ? ServiceType.OBEXFileTransfer : ServiceType.OBEXObjectPush, name, description);
				m_obexSessions = new Hashtable();
				// m_rootFolder is static, so constructing a second service replaces the root
				// folder seen by every instance and by the RootFolder property.
				m_rootFolder = rootFolder;
				m_obexServiceType = obexServiceType;
				
				m_FileStreams = new Hashtable();
                

				ServiceRecord rec = m_service.ServiceRecord;

				AttributeList attributes = m_service.ServiceRecord.Attributes;
				// BluetoothProfileDescriptorList
				attributes[0x0009] = new object[] { new object[] { m_service.ServiceType.GUID, (ushort)0x100 } };



				// Only the object-push service advertises the supported-formats attribute; file
				// transfer sets only the profile descriptor.
				if(obexServiceType == ObexServiceType.ObexObjectPush)
				{
                    // SupportedFormatsList
                    attributes[0x0303] = new object[] { (byte)1, (byte)2, (byte)3, (byte)4, (byte)5, (byte)6, (byte)255 };
				}

                
      			
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Constructor including the buffer size. This is the set buffer size on the machine on which the service is new'ed.
		/// </summary>
		/// <param name="bufferSize"></param>
		/// <param name="obexServiceType"></param>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="rootFolder"></param>
		public ObexService(ushort bufferSize, ObexServiceType obexServiceType, string name, string description, ObexFolder rootFolder ) : this (obexServiceType, name, description, rootFolder)
		{
			// This runs after the chained constructor has finished, and because m_maxBufferSize is
			// static it changes MaxBufferSize for all instances; without this overload the value
			// stays at 4096.
			m_maxBufferSize = bufferSize;
		}

		/// <summary>
		/// The maximum buffer size that current machine can handle
		/// </summary>
		public static ushort MaxBufferSize
		{
			get
			{
				return m_maxBufferSize;
			}
		}

		/// <summary>
		/// Gets the root folder of the service.
		/// </summary>
		public static ObexFolder RootFolder
		{
			get
			{
				return m_rootFolder;
			}
		}

        /// <summary>
        /// Starts the service.
        /// </summary>
		public void Start()
		{
			try
			{
                // Handlers are attached before Advertise so that a client connecting right after
                // the service becomes visible is already handled.
                m_service.Advertised += new BlueToolsEventHandler(this.OnAdvertised);
                m_service.Deadvertised += new BlueToolsEventHandler(this.OnDeadvertised);
                m_service.ClientConnected += new BlueToolsEventHandler(this.OnClientConnected);
                m_service.ClientDisconnected += new BlueToolsEventHandler(this.OnClientDisconnect);
                m_network.Server.Advertise(m_service);
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}


        /// <summary>
        /// Stops the service
        /// </summary>
        public void Stop()
        {
            try
            {
                // Every session still in the table is shut down before the service is withdrawn
                // from the network.
                IDictionaryEnumerator enumerator = m_obexSessions.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ((ObexServiceSession)enumerator.Value).Shutdown();
                }
                m_network.Server.Deadvertise(m_service);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

		/// <summary>
		/// This method is called when a client wants to connect.
		/// </summary>
		/// <param name="obexSession">Current session.</param>
		/// <returns></returns>
		public virtual Response OnConnectRequest(ObexSession obexSession)
		{
			// Every connect is accepted by default; a subclass can override this to refuse
			// clients.
			return Response.SUCCESS;
		}

		/// <summary>
		/// Disconnect an ObexSession
		/// </summary>
		public virtual Response OnDisconnectRequest(ObexSession obexSession)
		{
			try
			{
				if(m_obexSessions.ContainsKey(obexSession.ConnectionID))
				{
					// Removing only the table entry here leaves the session itself to be shut down
					// by its own disconnect handling.
					m_obexSessions.Remove(obexSession.ConnectionID);
				}
			}
			catch(Exception exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.INTERNAL_SERVER_ERROR;
			}
			return Response.SUCCESS;
		}

        /// <summary>
        /// This method is called when a client wants to modify the FolderPath (backward, forward or to root).
        /// </summary>
        /// <param name="obexSession">Current session.</param>
        /// <param name="folderToChangeTo">Folder to change the path to.</param>
        /// <returns>The response.</returns>
		public virtual Response OnSetPathRequest(ObexSession obexSession, ObexFolder folderToChangeTo)
		{
			try 
			{
				// Path strips one trailing backslash, so a folder given as "\" yields "" here and
				// is denied like an empty path.
				if(folderToChangeTo.Path != "")
				{
					// The path is checked against the root before its existence, so a directory
					// outside the root answers DENIED even when it exists.
					if(!IsWithinRootFolder(folderToChangeTo.Path))
					{
						return Response.DENIED;
					}

					DirectoryInfo di = new DirectoryInfo(folderToChangeTo.Path);

					if(di.Exists)
					{
						// CurrentFolder changes only for an existing directory, and it is what a
						// later listing request reads.
						obexSession.CurrentFolder = folderToChangeTo;
					}
					else
					{
						return Response.NOT_FOUND;
					}
				}
				else
				{
					return Response.DENIED;
				}
			}
			catch(Exception exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.INTERNAL_SERVER_ERROR;
			}

			return Response.SUCCESS;
		}

		/// <summary>
		/// The client wants to create a new folder.
		/// </summary>
		///<param name="obexSession">Current session</param>
		///<param name="folder">Folder that should be created</param>
		///<returns>The response</returns>
		public virtual Response OnFolderCreateRequest(ObexSession obexSession, ObexFolder folder)
		{
			try
			{
				if(!IsWithinRootFolder(folder.Path))
				{
					return Response.DENIED;
				}

				// CreateDirectory also builds any missing parent directories, and the new folder
				// becomes the session's current folder.
				Directory.CreateDirectory(folder.Path);
				obexSession.CurrentFolder = folder;
			}
			catch(DirectoryNotFoundException exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.NOT_FOUND;
			}
			catch(FileNotFoundException exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.NOT_FOUND;
			}
			catch(Exception exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.INTERNAL_SERVER_ERROR;
			}
			
			return Response.SUCCESS;
		}

		/// <summary>
		/// Client wants to delete a file folder.
		/// </summary>
		///<param name="obexSession">Current session</param>
		///<param name="folderItem">Folder item that should be deleted</param>
		///<returns>The response</returns>
		public virtual Response OnDeleteRequest(ObexSession obexSession, ObexFolderItem folderItem)
		{
			try
			{
				if(!IsWithinRootFolder(folderItem.Path))
				{
					return Response.DENIED;
				}

                // A path is tried as a directory first and deleted recursively with all its
                // contents, and only if no directory exists is it tried as a file.
                DirectoryInfo di = new DirectoryInfo(folderItem.Path);
				if(di.Exists)
				{
				    Directory.Delete(folderItem.Path, true);
				    return Response.SUCCESS;		
				}
				else
				{
					FileInfo fi = new FileInfo(folderItem.Path);
					if (fi.Exists)
					{
						File.Delete(folderItem.Path);
						return Response.SUCCESS;
					}
					else
						return Response.NOT_FOUND;

				}
			}
			catch(Exception exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.INTERNAL_SERVER_ERROR;
			}
		}

		/// <summary>
		/// The obex service has to fill out the folder that the client has requested to have.
		/// </summary>
		///<param name="obexSession">Current session</param>
		///<param name="folderContent">Folder content that should be populated.</param>
		///<returns>The response</returns>
		public virtual Response OnGetPathRequest(ObexSession obexSession, ObexFolderContent folderContent)
		{
			try
			{
				// Get the info about the files from seleceted path
				DirectoryInfo di = new DirectoryInfo(obexSession.CurrentFolder.Path);
				// Files are added before subdirectories, in the order the file system returns
				// them, and nothing is sorted here.
				if(di.Exists)
				{

					foreach(FileInfo f in di.GetFiles())
					{
						if(f.Exists)
						{
							ObexFile obFile = new ObexFile(f.Name, f.FullName);
						    obFile.Size = f.Length;
							obFile.Created = f.CreationTime;
							obFile.Accessed = f.LastAccessTime;
							obFile.Modified = f.LastWriteTime;
							folderContent.Add(obFile);
						}
					}							
					foreach(DirectoryInfo d in di.GetDirectories())
					{
						if(d.Exists)
						{
							ObexFolder obFolder = new ObexFolder(d.Name, d.FullName);
							obFolder.Created = d.CreationTime;
							obFolder.Accessed = d.LastAccessTime;
							obFolder.Modified = d.LastWriteTime;
							folderContent.Add(obFolder);
						}
					}
				}
				else
				{
					return Response.NOT_FOUND;
				}
			}
			catch(Exception exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				// A failure while listing answers DENIED rather than INTERNAL_SERVER_ERROR as the
				// other handlers do, and a successful listing answers ACCEPTED.
				return Response.DENIED;
			}
			
			return Response.ACCEPTED;
		}

		/// <summary>
		/// The client want's to retrieve a single file.
		/// </summary>
		///<param name="obexSession">Current session</param>
		///<param name="file">File to get</param>
		///<param name="outStream">Response stream to the client</param>
		///<returns>The response</returns>
		public virtual Response OnGetRequest(ObexSession obexSession, ObexFile file, ObexStream outStream)
		{
			try
			{
				// A stream still stored for this connection is closed and dropped first, so each
				// connection holds at most one transfer stream.
				if(m_FileStreams.ContainsKey(obexSession.ConnectionID))
				{
					((FileStream)m_FileStreams[obexSession.ConnectionID]).Close();
					m_FileStreams.Remove(obexSession.ConnectionID);
				}

				if(!IsWithinRootFolder(file.Path))
				{
					return Response.DENIED;
				}

				FileInfo fi = new FileInfo(file.Path);
				if(fi.Exists)
				{
					file.Size = fi.Length;
					FileStream fileReadStream = new FileStream(file.Path, FileMode.Open,FileAccess.Read);
					m_FileStreams.Add(obexSession.ConnectionID,fileReadStream);

					//Write stream data
					byte[] buffer = new byte[obexSession.ClientBufferSize-7];
					int iBytes = 0;
                    
					// The loop runs until the file is exhausted or the client sets Abort; an abort
					// leaves the loop, closes the file and still reaches the SUCCESS at the end.
					while(outStream.Abort == false)
					{
						iBytes = fileReadStream.Read(buffer,0,buffer.Length);
						if(iBytes >0)
						{
							outStream.Write(buffer, 0, iBytes);
						}
						else
						{
							// The stream entry stays in m_FileStreams after this close; the next
							// request or an abort on the same connection removes it.
							fileReadStream.Close();
							outStream.CloseStream();
							return Response.SUCCESS;
						}
					}

					fileReadStream.Close();
				}
				else
				{
					return Response.NOT_FOUND;
				}
			}
			catch(Exception exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.INTERNAL_SERVER_ERROR;
			}
			return Response.SUCCESS;
		}

		/// <summary>
		/// The client wants to put a single file to the remote device.
		/// </summary>
		///<param name="obexSession">Current session</param>
		///<param name="file">File to put</param>
		///<param name="inStream">Source with request data from the client</param>
		///<returns>The response</returns>
		public virtual Response OnPutRequest(ObexSession obexSession, ObexFile file, ObexStream inStream)
		{
			try
			{
				if(m_FileStreams.ContainsKey(obexSession.ConnectionID))
				{
					((FileStream)m_FileStreams[obexSession.ConnectionID]).Close();
					m_FileStreams.Remove(obexSession.ConnectionID);
				}
        
				if(!IsWithinRootFolder(file.Path))
				{
					return Response.DENIED;
				}

				// Delete the old file
				FileInfo fi = new FileInfo(file.Path);
				// An existing file is deleted first so the new content is not written over older,
				// longer data; if the delete fails the put is refused with DENIED.
				if(fi.Exists)
				{
					try
					{
						fi.Delete();
					}
					catch(Exception exc)
					{
						OnOBEXServerException(obexSession, this, exc);
						return Response.DENIED;
					}
				}
			
				FileStream iw = new FileStream(file.Path, FileMode.OpenOrCreate, FileAccess.Write);

				m_FileStreams.Add(obexSession.ConnectionID,iw);

				byte[] buffer = new byte[obexSession.ClientBufferSize-7];
				int iBytes;
                

				// A read of 0 bytes only loops again; a negative count marks the end of the
				// client's data and finishes the put.
				while(inStream.Abort == false)
				{
					try
					{
						iBytes = 0;
						iBytes = inStream.Read(buffer,0,buffer.Length);
						if(iBytes > 0)
						{
							iw.Write(buffer, 0, iBytes);
						}
						else if (iBytes < 0)
						{
							iw.Close();
							
							return Response.SUCCESS;

						}
					}
					catch(Exception exc)
					{
						// A failure while reading or writing closes the partial file and leaves it
						// on disk with the bytes written so far.
						OnOBEXServerException(obexSession, this, exc);
						iw.Close();
						return Response.INTERNAL_SERVER_ERROR;

					}
				}
			}
			catch(IOException exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.BAD_REQUEST;
			}
			catch(Exception exc)
			{
				OnOBEXServerException(obexSession, this, exc);
				return Response.INTERNAL_SERVER_ERROR;
			}

			// This is reached only when Abort ends the loop, so an aborted upload answers
			// INTERNAL_SERVER_ERROR.
			return Response.INTERNAL_SERVER_ERROR;
		}

        /// <summary>
        /// The client wants to abort his current operation.
        /// </summary>
        /// <param name="obexSession">Current session</param>
        /// <returns>The response</returns>
        public virtual Response OnAbortRequest(ObexSession obexSession)
        {
            // The entry is removed before the stream is closed, so the next get or put on this
            // connection starts without an entry for it.
            if (m_FileStreams.ContainsKey(obexSession.ConnectionID))
            {
                FileStream fs = ((FileStream)m_FileStreams[obexSession.ConnectionID]);
                m_FileStreams.Remove(obexSession.ConnectionID);
                fs.Close();
            }

            return Response.SUCCESS;
        }

		/// <summary>
		/// The exception handler should always be overridden.
		/// The server should always take care of the exception or use the override mechanism to take action.
		/// </summary>
		/// <param name="obexSession">Current session</param>
		/// <param name="sender">The sender of the exception</param>
		/// <param name="exception">The exception</param>
		public virtual void OnOBEXServerException(ObexSession obexSession, object sender, Exception exception)
		{
			// The type is compared exactly, so subclasses such as ObexTimeoutException fall
			// through to the console branch.
			if(exception.GetType() == typeof(ObexException))
			{
				ErrorCode error = ((ObexException)exception).ErrorCode;
				
				switch(error)
				{
					case ErrorCode.StreamError:
					{
						// When the failing sender is a session, its own connection ID is removed;
						// otherwise the ID of the passed session is used if it is present.
						ObexServiceSession session = sender as ObexServiceSession;
						if(session != null)
						{
							if(m_obexSessions.Contains(session.ConnectionID))
							{
								m_obexSessions.Remove(session.ConnectionID);
							}
						}
						else if(obexSession != null && m_obexSessions.Contains(obexSession.ConnectionID))
						{
							m_obexSessions.Remove(obexSession.ConnectionID);
						}
						break;
					}
				}
			}
			else
			{
				// Every exception that is not exactly ObexException is only written to the console
				// and not otherwise acted on.
				System.Console.WriteLine(exception.Message); 
			}
		}
    
		#region private / internal / protected
		private Manager m_manager;
        private Network m_network;
        private LocalService m_service;
		/// <summary>
		/// Maps a connection ID to the ObexServiceSession created for that client in
		/// OnClientConnected.
		/// </summary>
		private Hashtable m_obexSessions;
		private static ushort m_maxBufferSize = 4096;
		/// <summary>
		/// Maps a connection ID to the FileStream of that connection's current get or put, holding
		/// at most one per connection.
		/// </summary>
		private Hashtable m_FileStreams;
		private ObexServiceType m_obexServiceType;
		private static ObexFolder m_rootFolder;
		private string m_name = string.Empty;
		private string m_description = string.Empty;
        private object m_oLockObject = new object();

		/// <summary>
		/// A path is inside the root when its full form equals the root or begins with the root
		/// plus a backslash, compared without case after trailing separators are trimmed.
		/// </summary>
		private bool IsWithinRootFolder(string path)
		{
			if(path == null || m_rootFolder == null)
				return false;

			// Any ".." segment is refused outright, whichever separator splits it, before the path
			// is resolved.
			foreach(string part in path.Split('\\', '/'))
			{
				if(part == "..")
					return false;
			}

			string root = new DirectoryInfo(m_rootFolder.Path).FullName.TrimEnd('\\', '/').ToLower();
			string full = new FileInfo(path).FullName.TrimEnd('\\', '/').ToLower();
			return full == root || full.StartsWith(root + "\\");
		}
		#endregion


		#region Handler that gets called when the BlueTools API invokes an event
        private void OnAdvertised(object sender, BlueToolsEventArgs eventArgs)
        {
            // Service is visible
            string uuid = m_service.ServiceRecord.ServiceClassIDList[0].GUID.ToString();
        }

        
        private void OnDeadvertised(object sender, BlueToolsEventArgs eventArgs)
        {
            // Service is not visible
        }

        private void OnClientConnected(object sender, BlueToolsEventArgs eventArgs)
        {
            // The lock serializes connects, so each session is created, stored and wired before
            // another connect is handled.
            lock (m_oLockObject)
            {
                ConnectionEventArgs cea = (ConnectionEventArgs)eventArgs;
                ObexServiceSession obexServiceSession = new ObexServiceSession(cea.Session, RootFolder, m_obexServiceType);
                ObexSession obexSession = new ObexSession(RootFolder, cea.Session.RemoteDevice);
    
                // Hashtable.Add throws when this connection ID is already stored, and the session
                // is then never started.
                m_obexSessions.Add(obexSession.ConnectionID, obexServiceSession);

                // All handlers are attached before Start so that no request from the session
                // arrives before it can be answered.
                obexServiceSession.OnConnectRequest += new ObexServiceSession.ObexServiceConnectionEventHandler(this.OnConnectRequest);
                obexServiceSession.OnDisconnectRequest += new ObexServiceSession.ObexServiceConnectionEventHandler(this.OnDisconnectRequest);
                obexServiceSession.OnAbortRequest += new ObexServiceSession.ObexServiceConnectionEventHandler(this.OnAbortRequest);
                obexServiceSession.OnSetPathRequest += new ObexServiceSession.ObexServiceFolderModifyEventHandler(this.OnSetPathRequest);
                obexServiceSession.OnGetPathRequest += new ObexServiceSession.ObexServiceFolderTransferEventHandler(this.OnGetPathRequest);
                obexServiceSession.OnFolderCreateRequest += new ObexServiceSession.ObexServiceFolderModifyEventHandler(this.OnFolderCreateRequest);
                obexServiceSession.OnPutRequest += new ObexServiceSession.ObexServiceFileTransferEventHandler(this.OnPutRequest);
                obexServiceSession.OnGetRequest += new ObexServiceSession.ObexServiceFileTransferEventHandler(this.OnGetRequest);
                obexServiceSession.OnDeleteRequest += new ObexServiceSession.ObexServiceDeleteEventHandler(this.OnDeleteRequest);
                obexServiceSession.OnOBEXServerException += new ObexServiceSession.ObexServiceErrorHandler(this.OnOBEXServerException);

                obexServiceSession.Start();
            }
        }

        private void OnClientDisconnect(object sender, BlueToolsEventArgs eventArgs)
        {
            ConnectionEventArgs cea = (ConnectionEventArgs)eventArgs;

            // The session is looked up under the hash code of the remote device address; when
            // found it is shut down and removed.
            if (m_obexSessions.ContainsKey(cea.Session.RemoteDevice.Address.GetHashCode()))
            {
                ObexServiceSession ObexSessionToCleanUp = (ObexServiceSession)m_obexSessions[(cea.Session.RemoteDevice.Address.GetHashCode())];
                ObexSessionToCleanUp.Shutdown();
                m_obexSessions.Remove(cea.Session.RemoteDevice.Address.GetHashCode());
            }

            // The BlueTools session is closed whether or not a matching entry was found in the
            // table.
            cea.Session.Close();
        }
		#endregion

	}
}
