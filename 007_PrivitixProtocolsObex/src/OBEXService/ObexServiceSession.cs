/*
 * Serves one remote OBEX client. A pool thread runs a loop that reads one request at a time from
 * the session stream and dispatches it by status code. Each request method asks a registered
 * handler for a Response and queues the matching reply, and the loop then writes the head of that
 * queue back. Every request must therefore queue at least one reply, or the loop reports an error.
 * GET and PUT bodies pass through an ObexStream shared with a second pool thread that runs the
 * file handler, while m_packageCount, m_obexFile and m_obexStream carry transfer state between
 * packets.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Threading;


using System.Runtime.CompilerServices;

using Privitix.BlueTools;
using Privitix.Protocols.Obex;

namespace Privitix.Protocols.Obex.OBEXService
{
	internal class ObexServiceSession
	{	
		#region Static objects

		/// <summary>
		/// Compared byte for byte with a GET request's TYPE header to decide whether the request
		/// asks for a folder listing; any other TYPE value is answered NotImplemented.
		/// </summary>
		private static byte[] FolderListingObject	= new byte[]
			{
				0x78, 0x2d, 0x6f, 0x62, 0x65, 0x78, 0x2f, 0x66, 
				0x6f, 0x6c, 0x64, 0x65, 0x72, 0x2d, 0x6c, 0x69, 0x73, 
				0x74, 0x69, 0x6e, 0x67, 0x00
			};

		#endregion


		#region Thread control objects

		/// <summary>
		/// Passed as the work-item state to m_IOThreadWrapper to choose which job the pool thread
		/// runs.
		/// </summary>
		private enum ThreadStateObject
		{
			PUT = 0,
			GET,
			PROCESS
		};

		/// <summary>
		/// Static, so each session's constructor replaces the instance seen by every session.
		/// </summary>
		private static AutoResetEvent m_PutGetWaiter		= null;

		#endregion


		#region Events - Set of events (OSE = ObexServerEvent)

		/// <summary>
		/// Read by the request methods; for most requests a null handler means no reply is queued,
		/// while connect queues InternalServerError and throws.
		/// </summary>
		private ObexServiceErrorHandler					m_onObexServerException;
		private ObexServiceConnectionEventHandler		m_onConnectRequest;
		private ObexServiceConnectionEventHandler		m_onDisconnectRequest;
		private ObexServiceConnectionEventHandler		m_onAbortRequest;
		private ObexServiceFileTransferEventHandler		m_onPutRequest;
		private ObexServiceFileTransferEventHandler		m_onGetRequest;
		private ObexServiceFolderModifyEventHandler		m_onSetPathRequest;
		private ObexServiceDeleteEventHandler			m_onDeleteRequest;
		private ObexServiceFolderModifyEventHandler		m_onFolderCreateRequest;
		private ObexServiceFolderTransferEventHandler	m_onGetPathRequest;

		/// <summary>
		/// Every handler except the error one returns a Response that the request methods translate
		/// into an OBEX status code for the reply.
		/// </summary>
		internal delegate void ObexServiceErrorHandler(ObexSession obexSession, object sender, Exception exception);
		internal delegate Response ObexServiceConnectionEventHandler(ObexSession obexSession);
		internal delegate Response ObexServiceFileTransferEventHandler(ObexSession obexSession, ObexFile file, ObexStream outStream);
		internal delegate Response ObexServiceFolderModifyEventHandler(ObexSession obexSession, ObexFolder folder);
		internal delegate Response ObexServiceDeleteEventHandler(ObexSession obexSession, ObexFolderItem foldrItem);
		internal delegate Response ObexServiceFolderTransferEventHandler(ObexSession obexSession, ObexFolderContent folderContent);

		/// <summary>
		/// Synchronized accessors lock the session instance while adding or removing, so
		/// subscriptions made from several threads do not overwrite each other; the receive loop
		/// reads the fields without that lock.
		/// </summary>
		internal event ObexServiceErrorHandler OnOBEXServerException
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onObexServerException += value; }
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onObexServerException -= value; }
		}

		internal event ObexServiceConnectionEventHandler OnConnectRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onConnectRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onConnectRequest -= value; }
		}

		internal event ObexServiceConnectionEventHandler OnDisconnectRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onDisconnectRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onDisconnectRequest -= value; }
		}

		internal event ObexServiceConnectionEventHandler OnAbortRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onAbortRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onAbortRequest -= value; }
		}

		internal event ObexServiceFileTransferEventHandler OnPutRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onPutRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onPutRequest -= value; }
		}

		internal event ObexServiceFileTransferEventHandler OnGetRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onGetRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onGetRequest -= value; }
		}

		internal event ObexServiceFolderModifyEventHandler OnSetPathRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onSetPathRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onSetPathRequest -= value; }
		}

		internal event ObexServiceDeleteEventHandler OnDeleteRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onDeleteRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onDeleteRequest -= value; }
		}

		internal event ObexServiceFolderModifyEventHandler OnFolderCreateRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onFolderCreateRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onFolderCreateRequest -= value; }
		}

		internal event ObexServiceFolderTransferEventHandler OnGetPathRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_onGetPathRequest += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_onGetPathRequest -= value; }
		}
	
	#endregion

		#region Private variables
		/// <summary>
		/// Replies waiting to be written. It is synchronized because the GET and PUT worker threads
		/// add error replies while the receive loop adds and removes. Only the head is written per
		/// loop iteration.
		/// </summary>
		private ArrayList m_TxQueue;
		/// <summary>
		/// Refreshed from the session at the top of every loop iteration.
		/// </summary>
		private Stream m_stream;
		private Session m_session;
		private ObexSession m_obexSession;
		private RemoteDevice m_remoteDevice;
		/// <summary>
		/// Request being processed; the request methods read its headers from here instead of
		/// taking it as a parameter.
		/// </summary>
		private ObexMsg m_currentRxMsg;
		/// <summary>
		/// Client's MAXBUF value converted to host order, kept before it is capped.
		/// </summary>
		private ushort m_iClientBuf;
		private ObexFile m_obexFile;
		private ObexStream m_obexStream;
		/// <summary>
		/// Packets handled in the current GET or PUT transfer. Zero means the next packet starts a
		/// new transfer, and it returns to zero when a transfer ends, fails name validation or is
		/// aborted.
		/// </summary>
		private int m_packageCount;
		/// <summary>
		/// Loop flag of m_process; cleared by a successful disconnect, by Shutdown and by
		/// m_handleAsynchronousError.
		/// </summary>
		private bool m_bConnected;
		private ObexServiceType m_obexServiceType;

		/// <summary>
		/// Negotiated packet size, the smaller of the client's MAXBUF and
		/// ObexService.MaxBufferSize; stays zero until a connect request is handled.
		/// </summary>
		private ushort m_buffer;
        /// <summary>
        /// Held for the whole receive loop, so only one m_process runs per session at a time.
        /// </summary>
        private object m_syncObject=new object();
		/// <summary>
		/// Running byte count, printed only when debug is set.
		/// </summary>
		private int m_iData;
		
		private bool debug=false;

		#endregion
		#region Constructors
		/// <summary>
		/// Builds the ObexSession for the remote device and root folder plus an empty transfer
		/// stream; nothing is read until Start queues the receive loop.
		/// </summary>
		internal ObexServiceSession(Session session, ObexFolder rootFolder, ObexServiceType obexServiceType)
		{
			m_session			= session;
			m_remoteDevice		= m_session.RemoteDevice;
			m_obexSession		= new ObexSession(rootFolder, m_remoteDevice);
			m_stream			= session.Stream;
			m_obexStream		= new ObexStream();

			m_obexServiceType	= obexServiceType;

			m_TxQueue			= ArrayList.Synchronized(new ArrayList());
			m_PutGetWaiter		= new AutoResetEvent(false);
		}
		#endregion
		#region Client Buffer prop
		private ushort MaximumClientBufferSize
		{
			get {return m_iClientBuf;}
			set {m_iClientBuf=value;}
		}
		#endregion
		/// <summary>
		/// Connection ID
		/// </summary>
		internal int ConnectionID 
		{
			get { return m_obexSession.ConnectionID; }
		}

		/// <summary>
		/// Returns the stream last fetched from the session, which m_process refreshes on every
		/// iteration.
		/// </summary>
		internal Stream BlueToolsStream
		{
			get { return m_stream; }
		}
		
        /// <summary>
        /// Called when an OBEX session has been established
        /// </summary>
        internal void Start()
        {
				// Set before queueing so the loop's while test passes on its first check.
				m_bConnected=true;
                ThreadPool.QueueUserWorkItem(new WaitCallback(m_IOThreadWrapper),ThreadStateObject.PROCESS);
			
        }
		/// <summary>
		/// Receive, dispatch and send loop. If a request queues nothing, or a read failure leaves
		/// m_currentRxMsg null, the loop reports 'Unknown system error', which stops it only when
		/// an error handler is registered.
		/// </summary>
		private void m_process()
		{
			while(m_bConnected)
			{
				try
				{
					// A null stream from the session ends the loop without raising an error event.
					m_stream	= m_session.Stream;
					if(m_stream!=null)
						m_currentRxMsg=new ObexMsg(m_stream,-1);
					else return;

				}
			#region Catch Exceptions
				catch(ObjectDisposedException)
				{
					// Disposal of the stream ends the loop after reporting; the break runs whether
					// or not an error handler is registered.
					m_handleAsynchronousError(ErrorCode.StreamError, "Object Disposed:" + m_obexSession.RemoteDevice.Name + " broke the obex stream");
					break;
				}
				catch(Exception e)
				{
					// Other read failures are printed, and the iteration continues with no
					// message, which falls through to the error report below.
					Console.WriteLine(e.Message);
					m_currentRxMsg = null;
				}
			#endregion

				if(m_currentRxMsg!=null)
				{
					if(debug)Console.WriteLine("RX: " + m_currentRxMsg.StatusCode);

					switch(m_currentRxMsg.StatusCode)
					{
						case StatusCode.Connect:
							m_connectRequest();
							break;

						case StatusCode.Disconnect:
							m_disconnectRequest();
							break;

						case StatusCode.SetPath:
							m_setPathRequest();
							break;

						case StatusCode.GetPath:
							// A GET with a TYPE header is served only when the header equals
							// FolderListingObject; without TYPE it is an ordinary file GET.
							if(m_currentRxMsg.HeaderExists(Header.TYPE))
							{
								if(m_CompareTo(m_currentRxMsg.GetHeader(Header.TYPE),FolderListingObject))
									m_getPathRequest();
								else
									m_TxQueue.Add(new ObexMsg(StatusCode.NotImplemented));
							}
							else
								m_getRequest();

							break;

						case StatusCode.Get:
							m_getRequest();
							break;

						// Delete and Put share m_putRequest, which checks for the Delete status
						// code itself to finish a transfer.
						case StatusCode.Delete:
							m_putRequest();
							break;

						case StatusCode.Put:
							m_putRequest();
							break;

						case StatusCode.Session:
							m_TxQueue.Add(new ObexMsg(StatusCode.NotImplemented));
							break;
						
						case StatusCode.Abort:
						
							// With no abort handler nothing is queued, so the loop takes the error
							// path below.
							if(m_onAbortRequest!=null)
							{
								Response responseAbortRequest=m_onAbortRequest(m_obexSession);
                            
								switch(responseAbortRequest)
								{
									case Response.DENIED:
										m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
										break;

									case Response.SUCCESS:
									
										if(debug)Console.WriteLine("Aborting....");
										// Resets transfer state and sets Abort on the shared
										// stream that the GET or PUT handler is using.
										m_packageCount=0;
										if(m_obexStream!=null)
											m_obexStream.Abort = true;

										m_TxQueue.Add(new ObexMsg(StatusCode.OkFinal));
										break;
	
  									default:
										m_TxQueue.Add(new ObexMsg(StatusCode.OkFinal));
										break;
								}
							}
							
								break;
                          
						default:
							m_TxQueue.Add(new ObexMsg(StatusCode.NotImplemented));
							break;
					}
				}

				// Only the head reply is written; if the write throws, RemoveAt is skipped and the
				// reply stays queued.
				if(m_TxQueue.Count > 0 && m_stream!=null)
				{
					try
					{
						ObexMsg obj=(ObexMsg)m_TxQueue[0];
					if(debug)Console.WriteLine(m_iData + " bytes");
						if(debug)Console.WriteLine("Package no " + m_packageCount);
						if(debug)Console.WriteLine("TX: " + obj.StatusCode);
					
						m_stream.Write(obj.GetBytes(), 0, obj.Size);	
						m_stream.Flush();
						
						m_TxQueue.RemoveAt(0);
					}
					catch
					{
						m_handleAsynchronousError(ErrorCode.StreamError, "Stream not open");
					}
				}
				else if(m_stream==null)
				{
					m_handleAsynchronousError(ErrorCode.StreamError, "Stream not open");
				}
				else
				{
					m_handleAsynchronousError(ErrorCode.StreamError, "Unknown system error");
				}
			}
		}
		

		#region Client Request Methods
		/// <summary>
		/// Negotiates the packet size and answers through the connect handler. Example: MAXBUF
		/// bytes 0x04 0x00 read on a little-endian host give 0x0004, swapped to 1024; with a larger
		/// ObexService.MaxBufferSize, m_buffer and the session's ClientBufferSize become 1024.
		/// </summary>
		private void m_connectRequest()
		{
			byte[] arrClientBufferSize	= m_currentRxMsg.GetHeader(Header.MAXBUF);

			// BitConverter reads in host order, so the big-endian wire value is swapped on the
			// next line.
			UInt16 var		= BitConverter.ToUInt16(arrClientBufferSize,0);

			MaximumClientBufferSize=m_WriteBigEndianUInt16(var);
			
			if(ObexService.MaxBufferSize <MaximumClientBufferSize)
			{
				m_buffer = ObexService.MaxBufferSize;
				m_obexSession.ClientBufferSize = ObexService.MaxBufferSize;
			}
				
			else
			{
				m_buffer = MaximumClientBufferSize;
				m_obexSession.ClientBufferSize = MaximumClientBufferSize;
			}	
				
			if(m_onConnectRequest!=null)
			{
				Response responseConnectionRequest=m_onConnectRequest(m_obexSession);

				// Responses other than SUCCESS and DENIED queue nothing.
				switch(responseConnectionRequest)
				{
					case Response.SUCCESS:
						
						byte[] remoteMacAddress	= m_currentRxMsg.GetHeader(Header.TARGET);

						ObexMsg objRxMsg		= new ObexMsg(StatusCode.OkFinal);
						objRxMsg.AddHeader(Header.VERSION, new byte[] { 0x10 });
						objRxMsg.AddHeader(Header.FLAG, new byte[] { 0x00 });
						// The reply advertises the server's own maximum, not the negotiated value.
						objRxMsg.AddHeader(Header.MAXBUF, BitConverter.GetBytes(m_WriteBigEndianUInt16(ObexService.MaxBufferSize)));

						// Only the file transfer service adds a connection id and echoes the
						// TARGET header bytes back as WHO.
						if(m_obexServiceType==ObexServiceType.ObexFileTransfer)
						{
							objRxMsg.AddHeader(Header.CONNID, BitConverter.GetBytes(m_obexSession.ConnectionID));
							objRxMsg.AddHeader(Header.WHO, remoteMacAddress); //WHO Header
						}

						m_TxQueue.Add(objRxMsg);

						break;

					case Response.DENIED:

						ObexMsg objObexConnectReqAccepted = new ObexMsg(StatusCode.Forbidden);
						objObexConnectReqAccepted.AddHeader(Header.VERSION, new byte[]{0x10});
						objObexConnectReqAccepted.AddHeader(Header.FLAG, new byte[]{0x00});

						m_TxQueue.Add(objObexConnectReqAccepted);
						break;

				}
                
			}
			else
			{
				// Queues an error reply and then throws out of the request method.
				m_TxQueue.Add(new ObexMsg(StatusCode.InternalServerError));
				throw new NullReferenceException("No connection handler method");
			}
		}

		/// <summary>
		/// SUCCESS and any response other than DENIED reply OkFinal and clear the loop flag; the
		/// reply is still written in this same iteration before the loop ends. DENIED replies with
		/// an Abort status and keeps the session. Without a handler nothing is queued.
		/// </summary>
		private void m_disconnectRequest()
		{
			if(m_onDisconnectRequest!=null)
			{
				Response responseDisconnectRequest=m_onDisconnectRequest(m_obexSession);

				switch(responseDisconnectRequest)
				{
					case Response.SUCCESS:
						m_TxQueue.Add(new ObexMsg(StatusCode.OkFinal));
						m_bConnected=false;
						break;

					case Response.DENIED:
						m_TxQueue.Add(new ObexMsg(StatusCode.Abort));
						break;
						
					default:
						m_TxQueue.Add(new ObexMsg(StatusCode.OkFinal));
						m_bConnected=false;
						break;
				}
			}
		}

		/// <summary>
		/// Both the set-path and folder-create handlers must be registered, or no reply is queued.
		/// flag[0] picks the work: 0x00 passes a child of the current folder to the folder-create
		/// handler, 0x02 passes the named child or the root to the set-path handler, and 0x03
		/// passes a parent folder to the set-path handler. Other values queue nothing.
		/// </summary>
		private void m_setPathRequest()
		{
			if(m_onSetPathRequest!=null && m_onFolderCreateRequest!=null)
			{
				byte[] flag = m_currentRxMsg.GetHeader(Header.FLAGS);
				byte[] name = m_currentRxMsg.GetHeader(Header.NAME);

				switch(flag[0])
				{
					case 0x00:
						UnicodeEncoding	encoding	= new UnicodeEncoding(true,false);
						// Decodes big-endian UTF-16 without its last byte; the NAME header must be
						// non-empty here, since a zero length makes the count -1 and GetString
						// throws.
						string			folderName	= encoding.GetString(name,0,name.Length-1);

						// Names containing slashes or backslashes, or equal to . or .., get
						// BadRequest before any handler sees them.
						if(!m_IsPlainName(folderName))
						{
							m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
							break;
						}

						// Path is the current folder's Path, a backslash and the name; Path root
						// with name docs gives root\docs.
						ObexFolder		setPathFolder = new ObexFolder(folderName, m_obexSession.CurrentFolder.Path + @"\" + folderName );
						setPathFolder.ParrentFolder=m_obexSession.CurrentFolder;

						Response responseSetPath	= m_onFolderCreateRequest(m_obexSession, setPathFolder);
						
						switch(responseSetPath)
						{
							// ACCEPTED falls through to SUCCESS, and unlisted responses are
							// answered as DENIED; the two switches below map responses the same
							// way.
							case Response.ACCEPTED:
								
							case Response.SUCCESS:
								ObexMsg obj=new ObexMsg(StatusCode.OkFinal);
								m_TxQueue.Add(obj);
								break;

							case Response.BAD_REQUEST:
								m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
								break;

							case Response.DENIED:
								m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
								break;

							case Response.REQUEST_TIME_OUT:
								m_TxQueue.Add(new ObexMsg(StatusCode.Timeout));
								break;

							case Response.INTERNAL_SERVER_ERROR:
								m_TxQueue.Add(new ObexMsg(StatusCode.InternalServerError));
								break;

							case Response.NOT_FOUND:
								m_TxQueue.Add(new ObexMsg(StatusCode.Notfound));
								break;
							default:
								m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
								break;
						}
						
						break;


					case 0x02:

						ObexFolder		createFolder	= null;
						
						if(name.Length > 0)
						{
							UnicodeEncoding	encodingCreate	= new UnicodeEncoding(true,false);
							string			folderNameCreate= encodingCreate.GetString(name,0,name.Length-1);

							if(!m_IsPlainName(folderNameCreate))
							{
								m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
								break;
							}

							createFolder = new ObexFolder(folderNameCreate, m_obexSession.CurrentFolder.Path+ "\\" + folderNameCreate);
							createFolder.ParrentFolder = m_obexSession.CurrentFolder;
						}
						else
						{
							// An empty NAME selects ObexService.RootFolder.
							createFolder = ObexService.RootFolder;
						}

						Response responseCreateFolder = m_onSetPathRequest(m_obexSession, createFolder);
			
						switch(responseCreateFolder)
						{
							case Response.ACCEPTED:
								
							case Response.SUCCESS:
								ObexMsg objConnRespAllowed=new ObexMsg(StatusCode.OkFinal);
								m_TxQueue.Add(objConnRespAllowed);
								break;

							case Response.BAD_REQUEST:
								m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
								break;

							case Response.DENIED:
								m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
								break;

							case Response.REQUEST_TIME_OUT:
								m_TxQueue.Add(new ObexMsg(StatusCode.Timeout));
								break;

							case Response.INTERNAL_SERVER_ERROR:
								m_TxQueue.Add(new ObexMsg(StatusCode.InternalServerError));
								break;

							case Response.NOT_FOUND:
								m_TxQueue.Add(new ObexMsg(StatusCode.Notfound));
								break;
							default:
								m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
								break;
						}
						break;

					case 0x03:
					// Go up one directory


						ObexFolder oneUpFolder = null;

						// With a NAME header the folder is built from the name and the current
						// folder's ShortPath and is given no parent.
						if(m_currentRxMsg.HeaderExists(Header.NAME))
						{
							UnicodeEncoding	encodingDirUp		= new UnicodeEncoding(true, false);
							string			folderNameDirUp		= encodingDirUp.GetString(name, 0, name.Length);
		
							if(folderNameDirUp.Length > 0)
							{
								oneUpFolder = new ObexFolder(folderNameDirUp, m_obexSession.CurrentFolder.ShortPath);
							}
							else
							{
								oneUpFolder = new ObexFolder("","");
							}

						}
						else if(m_obexSession.CurrentFolder.ParrentFolder != null)
						{
							oneUpFolder = m_obexSession.CurrentFolder.ParrentFolder;
						}
						else
						{
							oneUpFolder = new ObexFolder("","");
						}

						Response responseSetPathUpOneDir = m_onSetPathRequest(m_obexSession, oneUpFolder);
						
						switch(responseSetPathUpOneDir)
						{
								
						case Response.ACCEPTED:
							
						case Response.SUCCESS:
							ObexMsg objSetUpFolderSuccess	= new ObexMsg(StatusCode.OkFinal);
							m_TxQueue.Add(objSetUpFolderSuccess);
							break;

						case Response.BAD_REQUEST:
							m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
							break;

						case Response.DENIED:
							m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
							break;

						case Response.REQUEST_TIME_OUT:
							m_TxQueue.Add(new ObexMsg(StatusCode.Timeout));
							break;

						case Response.INTERNAL_SERVER_ERROR:
							m_TxQueue.Add(new ObexMsg(StatusCode.InternalServerError));
							break;

						case Response.NOT_FOUND:
							m_TxQueue.Add(new ObexMsg(StatusCode.Notfound));
							break;

						default:
							m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
							break;
						}

						break;
						}
			}
		}

		/// <summary>
		/// Fills an ObexFolderContent through the handler, writes it as UTF-8 XML into a fresh
		/// ObexStream and replies with only its LENGTH and connection id. Because m_packageCount is
		/// then above zero, the client's following GET packets without NAME reach m_getRequest,
		/// which reads the listing body from that stream. Without a handler nothing is queued.
		/// </summary>
		private void m_getPathRequest()
		{
			if(m_onGetPathRequest!=null)
			{
				ObexFolderContent folderList=new ObexFolderContent();
				Response responseGetPath=m_onGetPathRequest(this.m_obexSession,folderList);

				switch(responseGetPath)
				{
					case Response.SUCCESS:
					case Response.ACCEPTED:
						m_obexStream=new ObexStream();
						// The whole listing is written and the stream closed on this thread before
						// any reply goes out; no worker thread touches it.
						m_obexStream.EnableLocking=false;
						UTF8Encoding encoding = new UTF8Encoding();
						byte[] data=null;
						
						try
						{
							data=encoding.GetBytes(folderList.ToXml().InnerXml);
							m_obexStream.Flush();
							m_obexStream.Write(data, 0, data.Length);
							m_obexStream.CloseStream();
						}
						catch (Exception)
						{
							// A failed serialization replies Forbidden and skips the LENGTH reply.
							m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
							break;
						}

						ObexMsg getPathFinished		= new ObexMsg(StatusCode.ContinueFinal);
						// LENGTH is swapped to big-endian; a 300-byte listing on a little-endian
						// host goes out as bytes 00 00 01 2C.
						getPathFinished.AddHeader(Header.LENGTH, BitConverter.GetBytes(this.m_WriteBigEndianUInt32(Convert.ToUInt32(m_obexStream.Length))));
						getPathFinished.AddHeader(Header.CONNID, BitConverter.GetBytes(m_obexSession.ConnectionID));

						m_packageCount++;

						m_TxQueue.Add(getPathFinished);
						
						break;

					case Response.BAD_REQUEST:
						m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
						break;

					case Response.DENIED:
						m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
						break;

					case Response.REQUEST_TIME_OUT:
						m_TxQueue.Add(new ObexMsg(StatusCode.Timeout));
						break;

					case Response.INTERNAL_SERVER_ERROR:
						m_TxQueue.Add(new ObexMsg(StatusCode.InternalServerError));
						break;

					case Response.NOT_FOUND:
						m_TxQueue.Add(new ObexMsg(StatusCode.Notfound));
						break;

					default:
						m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
						break;
			
				}
				
			}	
		}

		/// <summary>
		/// Serves one GET packet. A NAME header starts a transfer: the file is placed under the
		/// current folder, a new ObexStream is created and the GET worker runs the handler, which
		/// fills the stream. The first packet of a transfer carries only headers; later packets
		/// carry chunks read from the stream, and a negative read once the stream is done sends the
		/// closing OkFinal.
		/// </summary>
		protected void m_getRequest()
		{
			if(m_currentRxMsg.HeaderExists(Header.NAME))
			{
				
				UnicodeEncoding encoding = new UnicodeEncoding(true,false);
				string name=encoding.GetString(m_currentRxMsg.GetHeader(Header.NAME), 0, m_currentRxMsg.GetHeader(Header.NAME).Length-1);
				if(!m_IsPlainName(name))
				{
					m_packageCount=0;
					m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
					return;
				}
				m_obexFile = new ObexFile(name, m_obexSession.CurrentFolder.Path+ "\\" + name);
								
				//Starting a new IO thread to serve GET requests
				m_obexStream = new ObexStream();
				ThreadPool.QueueUserWorkItem(new WaitCallback(m_IOThreadWrapper),ThreadStateObject.GET);
				
				
				m_packageCount=0;
			}

			int l=0;
			
			byte[] bytes = new byte[0];
			// The chunk is m_buffer minus 7; m_buffer 1024 gives a 1017-byte chunk.
			bytes = new byte[m_buffer-7];

			if(m_packageCount>0)
			{
				// Repeats while reads return zero; a negative return also leaves l non-zero and
				// ends the loop.
				do
				{
					l+= m_obexStream.Read(bytes,0,bytes.Length);
				}while(l==0);
			}
			else
			{
				ObexMsg objObexGetResp = new ObexMsg(StatusCode.ContinueFinal);
				
				// The zero-length read only probes the stream, and its result is tested below like
				// a normal read.
				l = m_obexStream.Read(new byte[0],0,0);

				// LENGTH is sent only when the file size is above zero.
				if(m_obexFile.Size > 0)
				{
					UInt32 length = m_WriteBigEndianUInt32(Convert.ToUInt32(m_obexFile.Size));
					Byte[] lengthBytes = BitConverter.GetBytes(length);
					objObexGetResp.AddHeader(Header.LENGTH, lengthBytes);
				}
				
				objObexGetResp.AddHeader(Header.CONNID, BitConverter.GetBytes(m_obexSession.ConnectionID));
				objObexGetResp.AddHeader(Header.BODY, new byte[0]);

				// Queued only when nothing is pending, so an error reply already queued by the GET
				// worker goes out instead and the count stays at zero.
				if(m_TxQueue.Count == 0)
				{
					m_TxQueue.Add(objObexGetResp);
					m_packageCount++;
				}
			}

			// A positive read becomes a ContinueFinal packet holding exactly l body bytes.
			if(l > 0)
			{
				byte[] data = new byte[0];
				data	= m_arrayCopy(bytes, 0, l);
				
				ObexMsg obj = new ObexMsg(StatusCode.ContinueFinal);
				obj.AddHeader(Header.CONNID, BitConverter.GetBytes(m_obexSession.ConnectionID));
				
					m_iData+=data.Length;
		
				obj.AddHeader(Header.BODY, data);
				m_TxQueue.Add(obj);
				m_packageCount++;
			}
			else if(m_obexStream.IsDone && l<0)
			{
				// Only a done stream with a negative read closes the transfer; the counters reset
				// so the next NAME starts afresh.
				ObexMsg objLastGetPackage=new ObexMsg(StatusCode.OkFinal);
				objLastGetPackage.AddHeader(Header.EOBODY,new byte[0]);
				m_TxQueue.Add(objLastGetPackage);
				m_packageCount = 0;
				m_iData=0;
			}
				
		}

		/// <summary>
		/// Handles Put and Delete packets. A packet without BODY outside the object push service
		/// deletes the named item through the delete handler. Otherwise the first packet of a
		/// transfer creates the file and stream and starts the PUT worker. Each BODY is written
		/// into the stream for the handler, and a Delete status code closes the stream and answers
		/// OkFinal, while other packets get ContinueFinal.
		/// </summary>
		protected void m_putRequest()
		{
			// Used as the file name when the request has no NAME header.
			string fileName = "no name";

			if(m_currentRxMsg.HeaderExists(Header.NAME))
			{				
				byte[] name_bytes = m_currentRxMsg.GetHeader(Header.NAME);
				UnicodeEncoding encoding = new UnicodeEncoding(true, false);
				fileName = encoding.GetString(name_bytes, 0, name_bytes.Length-1);

				if(!m_IsPlainName(fileName))
				{
					m_packageCount=0;
					m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
					return;
				}
			}

			if(!m_currentRxMsg.HeaderExists(Header.BODY) && m_obexServiceType != ObexServiceType.ObexObjectPush)
			{
				// Without a delete handler nothing is queued, but the method still returns here.
				if(m_onDeleteRequest != null)
				{
					ObexFolderItem objFolderItem = new ObexFolderItem(fileName, m_obexSession.CurrentFolder.Path+ "\\" + fileName );
					switch(m_onDeleteRequest(m_obexSession, objFolderItem))
					{
						case Response.SUCCESS:
							
							ObexMsg objObexRespSuccess= new ObexMsg(StatusCode.OkFinal);
							m_TxQueue.Add(objObexRespSuccess);
			
							break;

						case Response.NOT_FOUND:
						
							ObexMsg objObexRespNotFound = new ObexMsg(StatusCode.Notfound);
							m_TxQueue.Add(objObexRespNotFound);
							break;

						case Response.INTERNAL_SERVER_ERROR:

							ObexMsg objObexRespDeny = new ObexMsg(StatusCode.InternalServerError);
							m_TxQueue.Add(objObexRespDeny);
							break;

						case Response.DENIED:

						default:

							ObexMsg objObexRespDeniedGeneric = new ObexMsg(StatusCode.Forbidden);
							m_TxQueue.Add(objObexRespDeniedGeneric);
							
							break;

					}
				}
				
					
				return;
			}

			
			// With no put handler nothing is queued.
			if(m_onPutRequest != null)
			{
				
				UInt32 size	= 0;
				
				if(m_currentRxMsg.HeaderExists(Header.LENGTH))
				{
					byte[] lengthBytes = m_currentRxMsg.GetHeader(Header.LENGTH);
					// LENGTH arrives big-endian; bytes 00 00 04 00 give 1024 after the swap on a
					// little-endian host.
					size=m_WriteBigEndianUInt32(BitConverter.ToUInt32(lengthBytes, 0));
				}

				// Only the first packet of a transfer creates the file and stream and starts the
				// worker; later packets append to the same stream.
				if(m_packageCount==0)
				{
					m_obexStream = new ObexStream();
					m_obexStream.IsDone = false;
					m_obexFile = new ObexFile(fileName, m_obexSession.CurrentFolder.Path + "\\" + fileName);
					m_obexFile.Size = size;
					if(debug)Console.WriteLine("Starting thread");
					ThreadPool.QueueUserWorkItem(new WaitCallback(m_IOThreadWrapper),ThreadStateObject.PUT);
					
				}

				if(m_currentRxMsg.HeaderExists(Header.BODY))
				{
					byte[] fileContent = m_currentRxMsg.GetHeader(Header.BODY);
					if(debug)m_iData+=fileContent.Length;

					m_obexStream.Write(fileContent, 0, fileContent.Length);
				}
				
				// A Delete status code marks the last packet here: the stream is closed, the
				// counters are reset and the reply is OkFinal.
				if(m_currentRxMsg.StatusCode==StatusCode.Delete)
				{
					m_obexStream.CloseStream();
					m_packageCount=0;
					ObexMsg objObexRespSuccess= new ObexMsg(StatusCode.OkFinal);
					m_TxQueue.Add(objObexRespSuccess);
					m_iData=0;
				}
				else
				{
					m_packageCount++;
					ObexMsg objObexRespSuccess= new ObexMsg(StatusCode.ContinueFinal);
					m_TxQueue.Add(objObexRespSuccess);
				}
			}
		}
		#endregion

		internal virtual void Shutdown()
		{ 
			// Only clears the loop flag; m_process stops once its current iteration completes.
			m_bConnected = false;
			if(debug)Console.WriteLine("Shuting down " + m_obexSession.RemoteDevice.Name);
		}

		#region Error Handling

		/// <summary>
		/// Handles errors raised from the child threads. The error is raised in
		/// the main Obex thread in order not to result in undefined behaviour.
		/// </summary>
		/// <param name="errorCode">An ErrorCode for the encountered error</param>
		/// <param name="message">A string containing detailed information of what happened</param>
		private void m_handleAsynchronousError(ErrorCode errorCode, string message)
		{
			// Without a registered error handler the error is dropped and the loop keeps running.
			if(m_onObexServerException != null)
			{
				m_bConnected = false;
				m_onObexServerException.Invoke(m_obexSession, this, new ObexException(errorCode, message));
			}
		}

		#endregion


		#region Thread methods

		/// <summary>
		/// Runs one pool-thread job chosen by state. PUT and GET call their handler with the shared
		/// m_obexFile and m_obexStream, which the receive loop writes or reads alongside it; a
		/// failure queues an error reply for the loop to send and closes the stream. PROCESS runs
		/// the receive loop under m_syncObject.
		/// </summary>
		private void m_IOThreadWrapper(object state)
		{
			lock(state)
			{
				if(state.Equals(ThreadStateObject.PUT))
				{
					// m_putRequest queues this job only when a put handler is set.
					Response responsePutRequest		= m_onPutRequest(m_obexSession, m_obexFile, m_obexStream);
					switch(responsePutRequest)
					{
						// SUCCESS queues nothing; the per-packet replies come from the receive
						// loop.
						case Response.SUCCESS:
							if(debug)Console.WriteLine("Thread in PUT ended");
							break;

						case Response.NOT_FOUND:
						{
							ObexMsg objObexResp= new ObexMsg(StatusCode.Notfound);
							m_TxQueue.Add(objObexResp);
							m_obexStream.CloseStream();

							break;
						}

						// DENIED and unlisted responses reply BadRequest.
						case Response.DENIED:
						default:
						{
							ObexMsg objObexResp = new ObexMsg(StatusCode.BadRequest);
							m_TxQueue.Add(objObexResp);
							m_obexStream.CloseStream();

							break;
						}
					}
				}
				else if(state.Equals(ThreadStateObject.GET))
				{
					// A missing GET handler counts as DENIED, so the client gets BadRequest.
					Response responseGetRequest=(m_onGetRequest!=null) ? m_onGetRequest(m_obexSession,m_obexFile,m_obexStream) : Response.DENIED;

					switch(responseGetRequest)
					{
						case Response.SUCCESS:
							if(debug)Console.WriteLine("Thread in Get Ended \n\n\n");
							break;

						case Response.NOT_FOUND:
						{
							ObexMsg objObexResp= new ObexMsg(StatusCode.Notfound);
							m_TxQueue.Add(objObexResp);
							m_obexStream.CloseStream();

							break;
						}

						case Response.DENIED:
						default:
						{
							ObexMsg objObexResp = new ObexMsg(StatusCode.BadRequest);
							m_TxQueue.Add(objObexResp);
							m_obexStream.CloseStream();

							break;
						}
					}
				}
				else if(state.Equals(ThreadStateObject.PROCESS))
				{
					lock(m_syncObject)
						m_process();
				}
			}
		}
		#endregion

		#region Collection and serialization helper methods

		/// <summary>
		/// Swaps the two bytes on little-endian hosts and returns the value unchanged otherwise, so
		/// 0x1234 becomes 0x3412. The swap is its own inverse, so it serves both for reading and
		/// for writing big-endian fields.
		/// </summary>
		private ushort m_WriteBigEndianUInt16(ushort value)
		{
			if(BitConverter.IsLittleEndian)
			{
				return Convert.ToUInt16((value >> 8) | ((value << 8) & 0xFFFF));
			}
			else
				return(value);
		}
		
		/// <summary>
		/// Reverses the four bytes on little-endian hosts, so 0x11223344 becomes 0x44332211.
		/// </summary>
		private UInt32 m_WriteBigEndianUInt32(UInt32 value)
		{
			if(BitConverter.IsLittleEndian)
			{
				return (Convert.ToUInt32(value<<24)&0xFF000000) | (value<<8&0x00FF0000) | ((value>>8)&0x0000FF00) | ((value>>24)&0x000000FF);
			}
			else
				return(value);
		}
					
		/// <summary>
		/// Compares two byte arrays, returns true if they are exactly the same
		/// </summary>
		private bool m_CompareTo(byte[] arr1, byte[] arr2)
		{
			// Either argument being null throws when its Length is read.
			if(arr1.Length!=arr2.Length)
				return false;

			for (int i=0; i < arr1.Length; i++)
			{
				if (arr1[i] != arr2[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Prefixes the array with a two-byte big-endian length that counts the prefix itself: a
		/// 5-byte array gives length 7 and a 7-byte result. Convert.ToUInt16 throws
		/// OverflowException when the array is longer than 65533 bytes.
		/// </summary>
		private byte[] m_addHeaderLength(byte[] array)
		{
			byte[] length=BitConverter.GetBytes(m_WriteBigEndianUInt16(Convert.ToUInt16(array.Length+2)));
			byte[] b=new byte[array.Length+length.Length];
			length.CopyTo(b, 0);
			array.CopyTo(b, length.Length);
			return b;
		}

		/// <summary>
		/// Returns true if the name denotes a single entry of the current folder
		/// </summary>
		private static bool m_IsPlainName(string name)
		{
			// Trailing NULs are trimmed only for the dot check, and the separator test runs on the
			// untrimmed name: ..\0 and a/b are rejected, notes.txt is accepted.
			string trimmed = name.TrimEnd('\0');
			if(trimmed == "." || trimmed == "..")
				return false;
			return name.IndexOfAny(new char[] { '\\', '/' }) < 0;
		}

		private byte[] m_arrayCopy(byte[] array, int offset, int count)
		{
			// Throws IndexOutOfRangeException when offset plus count runs past the end of the
			// source.
			byte[] newArr = new byte[count];
			for(int i = 0; i < count; i ++)
			{
				newArr[i] = array[offset + i];
			}

			return newArr;
		}
		#endregion
	}
}
