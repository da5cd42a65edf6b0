/*
 * Serves one connected OBEX client. A loop on a thread-pool thread builds each request from the
 * session stream, dispatches it by status code to a handler method, and sends back at most one
 * queued reply per pass. Replies go into a synchronized queue that both the loop and the PUT/GET
 * worker threads fill. PUT bodies flow from m_process into an ObexStream that a worker hands to
 * the put handler, while GET data flows back from the get handler through the same field into BODY
 * packets. Subscribers answer each request with a Response value that is mapped to an OBEX status
 * code, and Start must be called after subscribing.
 */
using System;
using System.IO;
using System.Threading;
using System.Text;
using System.Collections;

using Privitix.BlueTools;
using Privitix.Protocols.Obex.OBEXService;
using Privitix.Protocols;

namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// Server side handling of one OBEX client connection.
	/// </summary>
	internal class ObexServiceSession
	{	
        /// <summary>
        /// Work-item states passed to m_IOThreadWrapper to pick which job runs on the thread-pool
        /// thread: the put handler, the get handler, or the request loop.
        /// </summary>
        enum ThreadStateObject { PUT = 0, GET = 1, PROCESS = 2 };

        /// <summary>
        /// Callback types for subscribers. Every one except the error handler returns a Response
        /// that the session maps to an OBEX reply status, and the file-transfer ones also receive
        /// the ObexStream the data passes through.
        /// </summary>
        internal delegate void ObexServiceErrorHandler(ObexSession obexSession, object sender, Exception exception);
        internal delegate Response ObexServiceConnectionEventHandler(ObexSession obexSession);
        internal delegate Response ObexServiceFileTransferEventHandler(ObexSession obexSession, ObexFile file, ObexStream outStream);
        internal delegate Response ObexServiceFolderModifyEventHandler(ObexSession obexSession, ObexFolder folder);
        internal delegate Response ObexServiceDeleteEventHandler(ObexSession obexSession, ObexFolderItem foldrItem);
        internal delegate Response ObexServiceFolderTransferEventHandler(ObexSession obexSession, ObexFolderContent folderContent);
        /// <summary>
        /// Handler slots backing the events below. A slot left null usually means the matching
        /// request gets no reply queued, which the send step in m_process then treats as an error.
        /// </summary>
        private ObexServiceErrorHandler m_serverExceptionHandler;
        private ObexServiceConnectionEventHandler m_connectRequestHandler;
        private ObexServiceConnectionEventHandler m_disconnectRequestHandler;
        private ObexServiceConnectionEventHandler m_abortRequestHandler;
        private ObexServiceFileTransferEventHandler m_putRequestHandler;
        private ObexServiceFileTransferEventHandler m_getRequestHandler;
        private ObexServiceFolderModifyEventHandler m_setPathRequestHandler;
        private ObexServiceDeleteEventHandler m_deleteRequestHandler;
        private ObexServiceFolderModifyEventHandler m_folderCreateRequestHandler;
        private ObexServiceFolderTransferEventHandler m_getPathRequestHandler;

        /// <summary>
        /// Replies waiting to be written, oldest first. It is wrapped with ArrayList.Synchronized
        /// because the PUT and GET workers add to it from thread-pool threads while m_process reads
        /// and removes the head.
        /// </summary>
        private ArrayList m_TxQueue = null;

        /// <summary>
        /// Compared byte for byte with the TYPE header of a GetPath request; only an exact match,
        /// including the trailing zero byte, leads to m_getPathRequest.
        /// </summary>
        private static byte[] FolderListingObject = new byte[] {0x78, 0x2D, 0x6F, 0x62, 0x65, 0x78, 0x2F,
                                               0x66, 0x6F, 0x6C, 0x64, 0x65, 0x72, 0x2D,
                                               0x6C, 0x69, 0x73, 0x74, 0x69, 0x6E, 0x67, 0x00};

        /// <summary>
        /// Static, so it is shared by every session and replaced each time a session is
        /// constructed.
        /// </summary>
        private static AutoResetEvent m_PutGetWaiter = null; 

        /// <summary>
        /// File described to the put or get handler; set when a PUT or GET transfer starts and read
        /// by the worker thread.
        /// </summary>
        private ObexFile m_obexFile;
        private Stream m_stream = null;
        private Session m_session = null;
        private ObexSession m_obexSession = null;
        /// <summary>
        /// Stream between m_process and a worker. A PUT writes received BODY data into it for the
        /// put handler, and a GET reads from it what the get handler or the folder listing wrote.
        /// It is replaced at the start of each transfer.
        /// </summary>
        private ObexStream m_obexStream;
        /// <summary>
        /// Starts signaled, so a final PUT packet without a running worker does not wait. It is
        /// reset when a PUT worker is started and set by that worker once the put handler returns.
        /// </summary>
        private ManualResetEvent m_putDone = new ManualResetEvent(true);
        private RemoteDevice m_remoteDevice = null;

        private ObexServiceType m_obexServiceType;

        /// <summary>
        /// Request being handled in the current pass; the handler methods read their headers from
        /// it instead of taking a parameter.
        /// </summary>
        private ObexMsg m_currentRxMsg = null;

        /// <summary>
        /// Client's maximum packet size from the MAXBUF header of CONNECT, already converted from
        /// big-endian.
        /// </summary>
        private ushort m_iClientBuf = (ushort)0;

        /// <summary>
        /// Packets sent or received in the current PUT or GET transfer. Zero means the next PUT
        /// packet starts a new transfer and the next GET sends the opening reply. It is reset after
        /// the final packet or an abort.
        /// </summary>
        private int m_packageCount = 0;

        /// <summary>
        /// Loop condition for m_process; cleared by a successful disconnect, by Shutdown, or by a
        /// reported error.
        /// </summary>
        private bool m_bConnected = false;

        /// <summary>
        /// Running byte count of the current transfer, only printed in debug output; reset at the
        /// end of a PUT or GET.
        /// </summary>
        int m_iData = 0;

        bool debug = false;

        /// <summary>
        /// Only sets up state: the session starts at rootFolder with a connection id derived from
        /// the remote device. No I/O happens until Start.
        /// </summary>
        internal ObexServiceSession(Session session, ObexFolder rootFolder, ObexServiceType obexServiceType)
        {
            m_session = session;
            m_remoteDevice = m_session.RemoteDevice;
            m_obexSession = new ObexSession(rootFolder, m_remoteDevice);
            m_stream = session.Stream;
            m_obexStream = new ObexStream();
            m_obexServiceType = obexServiceType;

            m_TxQueue = ArrayList.Synchronized(new ArrayList());

            m_PutGetWaiter = new AutoResetEvent(false);
        }

        #region Events

        /// <summary>
        /// The events below only add to or remove from the private handler fields. m_process and
        /// the workers invoke those fields directly on thread-pool threads, so subscribers are
        /// never called on the thread that called Start.
        /// </summary>
        internal event ObexServiceErrorHandler OnOBEXServerException
        {
            add { m_serverExceptionHandler += value; }
            remove { m_serverExceptionHandler -= value; }
        }

        internal event ObexServiceConnectionEventHandler OnConnectRequest
        {
            add { m_connectRequestHandler += value; }
            remove { m_connectRequestHandler -= value; }
        }

        internal event ObexServiceConnectionEventHandler OnDisconnectRequest
        {
            add { m_disconnectRequestHandler += value; }
            remove { m_disconnectRequestHandler -= value; }
        }

        internal event ObexServiceConnectionEventHandler OnAbortRequest
        {
            add { m_abortRequestHandler += value; }
            remove { m_abortRequestHandler -= value; }
        }

        internal event ObexServiceFileTransferEventHandler OnPutRequest
        {
            add { m_putRequestHandler += value; }
            remove { m_putRequestHandler -= value; }
        }

        internal event ObexServiceFileTransferEventHandler OnGetRequest
        {
            add { m_getRequestHandler += value; }
            remove { m_getRequestHandler -= value; }
        }

        internal event ObexServiceFolderModifyEventHandler OnSetPathRequest
        {
            add { m_setPathRequestHandler += value; }
            remove { m_setPathRequestHandler -= value; }
        }

        internal event ObexServiceDeleteEventHandler OnDeleteRequest
        {
            add { m_deleteRequestHandler += value; }
            remove { m_deleteRequestHandler -= value; }
        }

        internal event ObexServiceFolderModifyEventHandler OnFolderCreateRequest
        {
            add { m_folderCreateRequestHandler += value; }
            remove { m_folderCreateRequestHandler -= value; }
        }

        internal event ObexServiceFolderTransferEventHandler OnGetPathRequest
        {
            add { m_getPathRequestHandler += value; }
            remove { m_getPathRequestHandler -= value; }
        }

        #endregion

        private ushort MaximumClientBufferSize
        {
            get { return m_iClientBuf; }
            set { m_iClientBuf = value; }
        }

        /// <summary>
        /// Negotiated packet size: the smaller of the client's MAXBUF and
        /// ObexService.MaxBufferSize. It is set on CONNECT, sizes the GET BODY chunks, and stays
        /// zero until a CONNECT arrives.
        /// </summary>
        ushort m_buffer = (ushort)0;

        internal int ConnectionID
        {
            get { return m_obexSession.ConnectionID; }
        }

        /// <summary>
        /// Returns the stream as last read from the session by m_process, which may differ from the
        /// one taken at construction.
        /// </summary>
        internal Stream BlueToolsStream
        {
            get
            {
                return m_stream;
            }
        }

        /// <summary>
        /// Sets the loop flag before queuing, since m_process exits as soon as it sees m_bConnected
        /// false. Returns at once; the request loop runs on a thread-pool thread.
        /// </summary>
        internal void Start()
        {
            m_bConnected = true;
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.m_IOThreadWrapper), ThreadStateObject.PROCESS);            
        }
        
        /// <summary>
        /// Held by the PROCESS work item for the whole life of m_process, so a second Start on the
        /// same instance waits until the first loop ends.
        /// </summary>
        object m_syncObject = new object();

        /// <summary>
        /// Request loop. Each pass builds one request from the stream, lets a handler method queue
        /// a reply, then writes only the head of m_TxQueue. A pass that ends with the queue empty,
        /// for example when no handler is subscribed for the request, is reported as an error. That
        /// report also stops the loop when an error handler is subscribed.
        /// </summary>
        private void m_process()
        {
            while (m_bConnected)
            {
                m_currentRxMsg = null;  // a request that fails to parse is not the previous one again
                try
                {
                    m_stream = m_session.Stream; //To be able to handle refusal(ObjectDisposed)

                    // A null stream ends the loop without reporting an error.
                    if (m_stream != null)
                        m_currentRxMsg = new ObexMsg(m_stream, -1);
                    else
                        break;
                }
                catch (ObjectDisposedException)
                {
                    m_handleAsynchronousError(ErrorCode.StreamError, "Object Disposed:" + m_obexSession.RemoteDevice.Name + " broke the obex stream");
                    break;
                }
                catch (Exception ec)
                {
                    // Any other read failure is only printed. m_currentRxMsg stays null, so
                    // nothing is dispatched and the send step below runs with whatever is already
                    // queued.
                    System.Console.WriteLine(ec.Message);
                }

                if (m_currentRxMsg != null)
                {
                    if (debug)
                        Console.WriteLine("RX: " + m_currentRxMsg.StatusCode.ToString());
                    switch (m_currentRxMsg.StatusCode)
                    {
                        // With an abort handler, SUCCESS or any other answer except DENIED clears
                        // the transfer count and flags the current ObexStream as aborted before
                        // confirming; DENIED replies Forbidden. Without a handler no reply is
                        // queued.
                        case StatusCode.Abort:

                            if (m_abortRequestHandler != null)
                            {
                                switch (m_abortRequestHandler(m_obexSession))
                                {
                                    case Response.SUCCESS:
                                        if (debug)
                                        Console.WriteLine("Aborting....");
                                        m_packageCount = 0;
                                        if (m_obexStream != null)
                                            m_obexStream.Abort = true;
                                        m_TxQueue.Add(new ObexMsg(StatusCode.OkFinal));
                                        break;
                                    case Response.DENIED:
                                        m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
                                        break;
                                    default:
                                        m_TxQueue.Add(new ObexMsg(StatusCode.OkFinal));
                                        break;
                                }
                            }

                            break;
                        case StatusCode.Connect:
                            {
                                m_connectRequest();
                            }
                            break;
                        case StatusCode.Disconnect:
                            {
                                m_disconnectRequest();
                            }
                            break;
                        case StatusCode.SetPath:
                            {
                                m_setPathRequest();
                            }
                            break;
                        case StatusCode.GetPath:
                            {                               
                                // The TYPE header decides the route. An exact match with
                                // FolderListingObject sends the folder content, any other TYPE is
                                // refused as not implemented, and no TYPE at all is treated as an
                                // ordinary file GET.
                                if (m_currentRxMsg.HeaderExists(Header.TYPE))
                                    if (m_CompareTo(m_currentRxMsg.GetHeader(Header.TYPE), FolderListingObject))
                                        m_getPathRequest();
                                    else
                                        m_TxQueue.Add(new ObexMsg(StatusCode.NotImplemented));
                                else
                                    m_getRequest();                                                                        
                            }
                            break;
                        case StatusCode.Get:
                            {
                                m_getRequest();
                            }
                            break;
                        // Delete requests go through m_putRequest, which tells a delete from the
                        // last packet of a PUT by the absence of a BODY header and by the service
                        // type.
                        case StatusCode.Delete:
                            {
                                m_putRequest();
                            }
                            break;
                        case StatusCode.Put:
                            {
                                m_putRequest();
                            }
                            break;
                        // Session and every unlisted status code answer NotImplemented, so the
                        // pass still has a reply to send.
                        case StatusCode.Session:
                            {
                                m_TxQueue.Add(new ObexMsg(StatusCode.NotImplemented));
                            }
                            break;
                        default:
                            {
                                m_TxQueue.Add(new ObexMsg(StatusCode.NotImplemented));
                            }
                            break;
                    }
                }

                //Sending queued messages\ACKs
                if (m_TxQueue.Count > 0 && m_stream != null)
                {
                    // Only one reply goes out per pass, so replies queued by workers wait behind
                    // earlier ones until later requests arrive. The head is removed only after a
                    // successful write and flush; on failure it stays queued and the error is
                    // reported.
                    try
                    {
                        ObexMsg Msg = (ObexMsg)m_TxQueue[0];
                        if (debug)
                            Console.WriteLine(m_iData.ToString() + " bytes");
                        if (debug)
                            Console.WriteLine("Package no " + m_packageCount.ToString());
                        if (debug)
                            Console.WriteLine("TX: " + Msg.StatusCode.ToString());
                        m_stream.Write(Msg.GetBytes(), 0, Msg.Size);
                        m_stream.Flush();

                        m_TxQueue.RemoveAt(0);
                    }
                    catch
                    {
                        m_handleAsynchronousError(ErrorCode.StreamError, "Stream not open");//Stream closed
                    }


                }

                else if (m_stream == null)
                {
                    m_handleAsynchronousError(ErrorCode.StreamError, "Stream not open");
                }
                else
                {
                    // Reached when the pass queued nothing, for example after a request with no
                    // subscribed handler or a failed read. With an error handler subscribed this
                    // ends the session.
                    m_handleAsynchronousError(ErrorCode.StreamError, "Unknown system error");
                }
            }
        }

        #region Obex methods

        /// <summary>
        /// Negotiates the packet size and answers CONNECT. Only SUCCESS and DENIED queue a reply;
        /// any other Response queues nothing. Without a connect handler the method queues
        /// InternalServerError and then throws to its caller.
        /// </summary>
        private void m_connectRequest()
        {
            byte[] buffer = m_currentRxMsg.GetHeader(Header.MAXBUF);
            // BitConverter reads the header bytes in host order, so the swap yields the big-endian
            // value: bytes 0x04 0x00 read as 0x0004 on a little-endian host and swap to 0x0400,
            // which is 1024.
            MaximumClientBufferSize = m_WriteBigEndianUInt16(BitConverter.ToUInt16(buffer, 0));

            #region Set up server buffer connection data

            // Keeps the smaller limit: with a server maximum of 8192 and a client MAXBUF of 1024,
            // both m_buffer and ClientBufferSize become 1024.
            if (ObexService.MaxBufferSize < MaximumClientBufferSize)
            {
                m_buffer = ObexService.MaxBufferSize;
                m_obexSession.ClientBufferSize = ObexService.MaxBufferSize;
            }
            else
            {
                m_buffer = MaximumClientBufferSize;
                m_obexSession.ClientBufferSize = MaximumClientBufferSize;
            }
            #endregion


            if (m_connectRequestHandler != null)
            {
                switch (m_connectRequestHandler(m_obexSession))
                {
                    case Response.SUCCESS:
                        byte[] Target = m_currentRxMsg.GetHeader(Header.TARGET);
                         ObexMsg obexMsg = new ObexMsg(StatusCode.OkFinal);
                         obexMsg.AddHeader(Header.VERSION, new byte[] {Convert.ToByte(16)});
                         obexMsg.AddHeader(Header.FLAGS, new byte[] {0x00});                        
                         // The reply advertises the server's own maximum, not the negotiated
                         // m_buffer. The value is swapped so that BitConverter emits big-endian
                         // bytes.
                         obexMsg.AddHeader(Header.MAXBUF, BitConverter.GetBytes(m_WriteBigEndianUInt16(ObexService.MaxBufferSize)));
                        // Only the file-transfer service gets a connection id and a WHO header,
                        // which echoes the client's TARGET header back.
                        if (m_obexServiceType == ObexServiceType.ObexFileTransfer)
                        {
                            obexMsg.AddHeader(Header.CONNID, BitConverter.GetBytes(m_obexSession.ConnectionID));
                            obexMsg.AddHeader(Header.WHO, Target);
                        }

                        m_TxQueue.Add(obexMsg);
						break;
					case Response.DENIED:
                        ObexMsg deniedObexMsg = new ObexMsg(StatusCode.Forbidden);
                        deniedObexMsg.AddHeader(Header.VERSION, new byte[] { Convert.ToByte(16) });
                        deniedObexMsg.AddHeader(Header.FLAGS, new byte[] { 0x00 });
                        m_TxQueue.Add(deniedObexMsg);
						break;
				}
            }
            else
            {
                m_TxQueue.Add(new ObexMsg(StatusCode.InternalServerError));
                throw new NullReferenceException("No connection handler method");
            }
        }

        /// <summary>
        /// SUCCESS and any answer other than DENIED confirm with OkFinal and clear the loop flag.
        /// The reply is still sent in the same pass, because the send step runs before the loop
        /// condition is checked again. DENIED replies with the Abort status and keeps the session.
        /// Without a handler nothing is queued.
        /// </summary>
        private void m_disconnectRequest()
        {
            if (m_disconnectRequestHandler != null)
            {
				switch(m_disconnectRequestHandler(m_obexSession))
				{
					case Response.SUCCESS:
                        m_TxQueue.Add(new ObexMsg(StatusCode.OkFinal));
                        m_bConnected = false;                            
						break;
					case Response.DENIED:
                        m_TxQueue.Add(new ObexMsg(StatusCode.Abort));
						break;
					default:
                        m_TxQueue.Add(new ObexMsg(StatusCode.OkFinal));
                        m_bConnected = false;
						break;
				}
            }
        }

        /// <summary>
        /// Handles SETPATH by building the target folder from the FLAGS and NAME headers and
        /// passing it to a handler; it never changes CurrentFolder itself. Both the set-path and
        /// folder-create handlers must be subscribed, and only flag values 0, 2 and 3 are handled;
        /// anything else queues no reply. All three branches map Response the same way: SUCCESS and
        /// ACCEPTED give OkFinal, and unlisted values give Forbidden.
        /// </summary>
        private void m_setPathRequest()
        {
            if (m_setPathRequestHandler != null && m_folderCreateRequestHandler != null)
            {
                byte[] flags = m_currentRxMsg.GetHeader(Header.FLAGS);
                byte[] name = m_currentRxMsg.GetHeader(Header.NAME);

                switch (flags[0])
                {
                    case 0:
                        UnicodeEncoding enc = new UnicodeEncoding(true, false);
                        // NAME is UTF-16 big-endian ending in a two-byte terminator that is cut
                        // off: for "docs" the header holds 10 bytes, and the first 8 are decoded.
                        // Names containing separators, and the names . and .., are refused with
                        // BadRequest before any handler runs.
                        string s = enc.GetString(name, 0, name.Length - 2);
                        if (!m_isPlainName(s))
                        {
                            m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
                            break;
                        }
                        // Flag value 0 asks the folder-create handler to create a child of the
                        // current folder. The folder path is the current folder's path joined with
                        // the name.
                        ObexFolder addFolder = new ObexFolder(s, Path.Combine(m_obexSession.CurrentFolder.Path, s));
                        addFolder.ParrentFolder = m_obexSession.CurrentFolder;
                        switch (m_folderCreateRequestHandler(m_obexSession, addFolder))
                        {
                            case Response.SUCCESS:
                            case Response.ACCEPTED:
                                ObexMsg setPathAddFolderMsg1 = new ObexMsg(StatusCode.OkFinal);
                                m_TxQueue.Add(setPathAddFolderMsg1);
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
                    // Flag value 2 with a NAME targets a child of the current folder; an empty or
                    // missing NAME targets the service root folder.
                    case (0x02):
                        ObexFolder ofRoot = null;
                        if (name != null && name.Length > 0)
                        {
                            UnicodeEncoding enc2 = new UnicodeEncoding(true, false);
                            string s2 = enc2.GetString(name, 0, name.Length - 2);
                            if (!m_isPlainName(s2))
                            {
                                m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
                                break;
                            }
                            ofRoot = new ObexFolder(s2, Path.Combine(m_obexSession.CurrentFolder.Path, s2));
                            ofRoot.ParrentFolder = m_obexSession.CurrentFolder;
                        }
                        else
                        {
                            ofRoot = ObexService.RootFolder;
                        }
                        switch (m_setPathRequestHandler(m_obexSession, ofRoot))
                        {
                            case Response.SUCCESS:
                            case Response.ACCEPTED:
                                ObexMsg setRoot = new ObexMsg(StatusCode.OkFinal);
                                m_TxQueue.Add(setRoot);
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
                    // Flag value 3 goes up. Without NAME the target is the current folder's
                    // parent, or an empty-named folder when there is no parent.
                    case (0x03):
                        ObexFolder ofUp = null;
                        if (m_currentRxMsg.HeaderExists(Header.NAME))
                        {
                            UnicodeEncoding enc2 = new UnicodeEncoding(true, false);
                            // Here the whole NAME is decoded without trimming two bytes, and a
                            // non-empty name becomes a folder whose path is the current folder's
                            // ShortPath.
                            string s2 = enc2.GetString(name, 0, name.Length);
                            if (s2.Length > 0)
                                ofUp = new ObexFolder(s2, m_obexSession.CurrentFolder.ShortPath);
                            else
                                ofUp = new ObexFolder("", "");
                        }
                        else if (m_obexSession.CurrentFolder.ParrentFolder != null)
                        {
                            ofUp = m_obexSession.CurrentFolder.ParrentFolder;
                        }
                        else
                        {
                            ofUp = new ObexFolder("", "");
                        }
                        switch (m_setPathRequestHandler(m_obexSession, ofUp))
                        {
                            case Response.SUCCESS:
                            case Response.ACCEPTED:
                                ObexMsg setUp = new ObexMsg(StatusCode.OkFinal);
                                m_TxQueue.Add(setUp);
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
        /// Answers a folder-listing GetPath. The handler fills an ObexFolderContent, its XML is
        /// written as UTF-8 into a fresh ObexStream, and the first reply carries only LENGTH and
        /// CONNID. The content itself is sent by m_getRequest on the client's following GET
        /// packets, which find m_packageCount non-zero and read from this stream. Without a handler
        /// nothing is queued.
        /// </summary>
        private void m_getPathRequest()
        {
            
            if (m_getPathRequestHandler != null)
            {
                ObexFolderContent folderContent = new ObexFolderContent();
                switch (m_getPathRequestHandler(m_obexSession, folderContent))
                {
                    case Response.SUCCESS:
                    case Response.ACCEPTED:
                        m_obexStream = new ObexStream();
                        // Locking is turned off for this stream, which is filled completely and
                        // closed here on the loop thread before it is read.
                        m_obexStream.EnableLocking = false;  
                        UTF8Encoding d = new UTF8Encoding();
                        String s;
                        byte[] m_bytes;
                        try
                        {
                            // A failure while building the XML or writing it is answered with
                            // Forbidden, and no transfer starts.
                            s = folderContent.ToXml().InnerXml;
                            m_bytes = d.GetBytes(s);
                            m_obexStream.Flush();
                            m_obexStream.Write(m_bytes, 0, m_bytes.Length);
                            m_obexStream.CloseStream();
                        }
                        catch (Exception)
                        {
                            m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
                            break;
                        }
                        ObexMsg m_transferMsg = new ObexMsg(StatusCode.ContinueFinal);
                        // LENGTH is the stream length as a big-endian 32-bit value: 300 bytes is
                        // 0x0000012C, swapped so BitConverter writes 00 00 01 2C. Convert.ToUInt32
                        // throws if the length does not fit.
                        m_transferMsg.AddHeader(Header.LENGTH, BitConverter.GetBytes(m_WriteBigEndianUInt32(Convert.ToUInt32(m_obexStream.Length))));
                        m_transferMsg.AddHeader(Header.CONNID, BitConverter.GetBytes(m_obexSession.ConnectionID));
                        // A non-zero count makes the next GET continue with BODY data instead of
                        // sending another opening reply.
                        m_packageCount++;

                        m_TxQueue.Add(m_transferMsg);                
                        break;
                    case Response.BAD_REQUEST: //400
                        m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
                        break;
                    case Response.DENIED:
                        m_TxQueue.Add(new ObexMsg(StatusCode.Forbidden));
                        break;
                    case Response.REQUEST_TIME_OUT: //408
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
        /// Sends a file to the client, one packet per GET request. A GET with NAME starts a
        /// transfer: the get handler runs on a worker and fills m_obexStream, and the first reply
        /// carries LENGTH, CONNID and an empty BODY. Each later GET reads one chunk from the stream
        /// into a BODY packet. Once the stream is done, an OkFinal with an empty end-of-body header
        /// ends the transfer.
        /// </summary>
        protected void m_getRequest()
        {
            if (m_currentRxMsg.HeaderExists(Header.NAME))
            {
                UnicodeEncoding enc = new UnicodeEncoding(true, false);
                string fileName = enc.GetString(m_currentRxMsg.GetHeader(Header.NAME), 0,
                    m_currentRxMsg.GetHeader(Header.NAME).Length - 2); //To get rid of 0x00 0x00
                if (!m_isPlainName(fileName))
                {
                    m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
                    return;
                }
                // The file path joins the current folder's path with the plain name checked above.
                m_obexFile = new ObexFile(fileName, Path.Combine(m_obexSession.CurrentFolder.Path, fileName));
                m_obexStream = new ObexStream();
                // The worker is queued before the opening reply is built, so it may already have
                // queued NotFound or BadRequest. In that case the empty-queue check below leaves
                // out the opening reply.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.m_IOThreadWrapper), ThreadStateObject.GET);
                m_packageCount = 0;
            }
            int readsize = 0;

            // The chunk size leaves room for headers in a packet of m_buffer bytes: with m_buffer
            // at 1024, each BODY carries at most 1017 bytes. m_buffer is set only by CONNECT.
            byte[] buffer = new byte[m_buffer - 7]; //3 bytes obex header + 3 (headerbodylength) + 1 (connid)            
             
            // Reads repeat until the stream returns a non-zero count, so an empty read is retried
            // instead of being sent; a negative count also ends the loop.
            if (m_packageCount != 0)
            {
                do
                {
                    readsize = readsize + (int)m_obexStream.Read(buffer, 0, buffer.Length);
                }
                while (readsize == 0);
            }
            else
            {
                ObexMsg obexMsg = new ObexMsg(StatusCode.ContinueFinal);
                // A zero-length read is done only for its returned count, which the checks below
                // treat like any other read result.
                readsize = m_obexStream.Read(new byte[0], 0, 0);
                // LENGTH is sent only for a known positive size, in big-endian like the other
                // length values.
                if (m_obexFile.Size > 0)
                {
                    uint value = m_WriteBigEndianUInt32(Convert.ToUInt32(m_obexFile.Size));
                    byte[] length = BitConverter.GetBytes(value);
                    obexMsg.AddHeader(Header.LENGTH, length);
                }
                obexMsg.AddHeader(Header.CONNID, BitConverter.GetBytes(m_obexSession.ConnectionID));
                obexMsg.AddHeader(Header.BODY, new byte[0]);
                if (m_TxQueue.Count == 0)
                {
                    m_TxQueue.Add(obexMsg);
                    m_packageCount++;
                }

            }

            // A positive count becomes one ContinueFinal packet holding exactly the bytes read,
            // trimmed from the buffer by m_arrayCopy.
            if (readsize > 0)
            {
                byte[] buff = m_arrayCopy(buffer, 0, readsize);
                ObexMsg obexMsg = new ObexMsg(StatusCode.ContinueFinal);
                obexMsg.AddHeader(Header.CONNID, BitConverter.GetBytes(m_obexSession.ConnectionID));
                
                    m_iData += buff.Length;                   

                obexMsg.AddHeader(Header.BODY, buff);
                m_TxQueue.Add(obexMsg);
                m_packageCount++;
            }
            else if (m_obexStream.IsDone && readsize < 0)
            {

                // Reached when a read returns a negative count and the stream reports IsDone. The
                // counters are cleared so the next request starts from zero.
                ObexMsg obexMsgOkFinal = new ObexMsg(StatusCode.OkFinal);
                obexMsgOkFinal.AddHeader(Header.EOBODY, new byte[0]);
                m_TxQueue.Add(obexMsgOkFinal);
                m_packageCount = 0;

                m_iData = 0;
            }
        }

        /// <summary>
        /// Handles both PUT packets and DELETE. A missing NAME header leaves the name as "no name".
        /// A Delete-coded request with no BODY, outside the object-push service, deletes an item.
        /// Otherwise the packet is part of an upload, with a Delete-coded packet acting as the last
        /// one. Each upload packet is answered with ContinueFinal and the last one with OkFinal.
        /// </summary>
        protected void m_putRequest()
        {
            UnicodeEncoding enc = null;
            string fileName ="no name";

            if (m_currentRxMsg.HeaderExists(Header.NAME))
            {
                byte[] name = m_currentRxMsg.GetHeader(Header.NAME);
                enc = new UnicodeEncoding(true, false);
                fileName = enc.GetString(name,0, name.Length - 2); //To rid of 0x00 0x00
                if (!m_isPlainName(fileName))
                {
                    m_TxQueue.Add(new ObexMsg(StatusCode.BadRequest));
                    return;
                }
            }

            // All three conditions must hold for a delete. In the object-push service, or with a
            // BODY present, a Delete-coded request finishes a PUT instead. Without a delete
            // handler nothing is queued.
            if (!m_currentRxMsg.HeaderExists(Header.BODY) && m_currentRxMsg.StatusCode == StatusCode.Delete && m_obexServiceType != ObexServiceType.ObexObjectPush)
            {
                //Delete
                if (m_deleteRequestHandler != null)
                {
                    ObexFolderItem foldrItem = new ObexFolderItem(fileName, Path.Combine(m_obexSession.CurrentFolder.Path, fileName));

                    // Only SUCCESS, NOT_FOUND and INTERNAL_SERVER_ERROR have their own status;
                    // every other answer, ACCEPTED included, replies Forbidden.
                    switch (m_deleteRequestHandler(m_obexSession, foldrItem))
                    {
                        case Response.SUCCESS:
                            ObexMsg deleteOkFinalMsg = new ObexMsg(StatusCode.OkFinal);
                            m_TxQueue.Add(deleteOkFinalMsg);
                            break;
                        case Response.NOT_FOUND:
                            ObexMsg deleteNotFoundMsg = new ObexMsg(StatusCode.Notfound);
                            m_TxQueue.Add(deleteNotFoundMsg);
                            break;
                        case Response.INTERNAL_SERVER_ERROR:
                            ObexMsg deleteInternalServerErrorMsg = new ObexMsg(StatusCode.InternalServerError);
                            m_TxQueue.Add(deleteInternalServerErrorMsg);
                            break;
                        default:
                            ObexMsg deleteDeniedMsg = new ObexMsg(StatusCode.Forbidden);
                            m_TxQueue.Add(deleteDeniedMsg);
                            break;
                    }
                }
            }
            else if (m_putRequestHandler != null)
            {
                uint len = 0;
                if (m_currentRxMsg.HeaderExists(Header.LENGTH))
                {
                    byte[] dummy = m_currentRxMsg.GetHeader(Header.LENGTH);
                    // LENGTH is read as big-endian: header bytes 00 00 04 00 give 1024. Without
                    // the header the size stays 0.
                    len = m_WriteBigEndianUInt32(BitConverter.ToUInt32(dummy, 0));
                }

                // The first packet of a transfer creates the stream and the file and starts the
                // put worker before any BODY data is written into the stream.
                if (m_packageCount == 0)
                {
                    m_obexStream = new ObexStream();
                    m_obexStream.IsDone = false;
                    m_obexFile = new ObexFile(fileName, Path.Combine(m_obexSession.CurrentFolder.Path, fileName));
                    m_obexFile.Size = len;
                    // Reset so that the last packet can wait for this worker.
                    m_putDone.Reset();
                    if (debug)
                    Console.WriteLine("Starting thread");
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.m_IOThreadWrapper), 
                        ThreadStateObject.PUT);
                }

                if (m_currentRxMsg.HeaderExists(Header.BODY))
                {
                    byte[] dummy = m_currentRxMsg.GetHeader(Header.BODY);

                    // The byte count grows only with debug on, unlike the GET path, which always
                    // counts.
                    if(debug)
                    m_iData += dummy.Length;                                        

                    m_obexStream.Write(dummy, 0, dummy.Length);
                }

                if (m_currentRxMsg.StatusCode == StatusCode.Delete)
                {
                    // The stream is closed before waiting, and the wait gives the worker up to 10
                    // seconds. OkFinal is queued whether or not the worker finished.
                    m_obexStream.CloseStream();
                    m_putDone.WaitOne(10000);   // the file is written before the final answer
                    m_packageCount = 0;
                    ObexMsg ok = new ObexMsg(StatusCode.OkFinal);
                    m_TxQueue.Add(ok);
                    m_iData = 0;
                }
                else
                {
                    // Not the last packet: the count keeps the next packet on the same stream and
                    // file.
                    m_packageCount++;
                    ObexMsg c = new ObexMsg(StatusCode.ContinueFinal);
                    m_TxQueue.Add(c);
                }
            }

        }

        #endregion
        
        /// <summary>
        /// Only clears the loop flag. m_process ends after its current pass, so a read already in
        /// progress finishes first.
        /// </summary>
        internal virtual void Shutdown()
        {
            m_bConnected = false;
            if (debug)
            Console.WriteLine("Shuting down " + m_obexSession.RemoteDevice.Name);
        }

        /// <summary>
        /// Stops the loop and reports the error only when an error handler is subscribed. Without
        /// one the error is dropped and m_process keeps running, except where the caller breaks out
        /// itself.
        /// </summary>
        private void m_handleAsynchronousError(ErrorCode errorCode, string message)
        {
            if (m_serverExceptionHandler != null)
            {
                m_bConnected = false;
                m_serverExceptionHandler(m_obexSession, this, new ObexException(errorCode, message));
            }
        }

        /// <summary>
        /// Runs one work item. PUT and GET call the subscriber's handler with the current file and
        /// stream, and PROCESS runs the request loop under m_syncObject. When a PUT or GET fails,
        /// NOT_FOUND queues NotFound, while DENIED and any other non-success answer queue
        /// BadRequest, and the stream is closed.
        /// </summary>
        private void m_IOThreadWrapper(object state)
        {
            lock (state)
            {
                if (state.Equals(ThreadStateObject.PUT))
                {
                    switch(m_putRequestHandler(m_obexSession, m_obexFile, m_obexStream))
                    {
                        case Response.SUCCESS:
                            if (debug)
                            Console.WriteLine("Thread in PUT ended");
                            break;
                        case Response.NOT_FOUND:
                            ObexMsg notFound = new ObexMsg(StatusCode.Notfound);
                            m_TxQueue.Add(notFound);                        
                            m_obexStream.CloseStream();
                            break;
                        case Response.DENIED:
                        default:
                            ObexMsg denied = new ObexMsg(StatusCode.BadRequest);
                            m_TxQueue.Add(denied);                        
                            m_obexStream.CloseStream();
                            break;
                    }                 
                    // Signaled for every outcome, so the last PUT packet does not wait the full
                    // timeout once the handler has returned.
                    m_putDone.Set();
                }

                else if (state.Equals(ThreadStateObject.GET))
                {
                    // Unlike PUT, no event marks the end of a GET; m_getRequest learns it from the
                    // stream's IsDone and from negative reads.
                    switch(m_getRequestHandler(m_obexSession, m_obexFile, m_obexStream))
                    {
                        case Response.SUCCESS:
                            if (debug)
                            Console.WriteLine("Thread in Get Ended \n\n\n");
                            break;
                        case Response.NOT_FOUND:
                            ObexMsg notFound = new ObexMsg(StatusCode.Notfound);
                            m_TxQueue.Add(notFound);                            
                            m_obexStream.CloseStream();
                            break;
                        case Response.DENIED:
                        default:
                            ObexMsg denied = new ObexMsg(StatusCode.BadRequest);
                            m_TxQueue.Add(denied);                        
                            m_obexStream.CloseStream();
                            break;
                    }                   
                }

                else if (state.Equals(ThreadStateObject.PROCESS))
                {
                    lock (m_syncObject)
                    {
                        this.m_process();
                    }
                }
                    
            }
        }

        /// <summary>
        /// Converts between host order and big-endian so that BitConverter produces or reads
        /// network order. On a little-endian host 0x1234 becomes 0x3412; on a big-endian host the
        /// value is unchanged. Applying it twice restores the value.
        /// </summary>
        private ushort m_WriteBigEndianUInt16(ushort value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return Convert.ToUInt16((((value >> 8) | (value << 8)) & 0xFFFF));
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Same conversion for 32 bits, moving each byte to the mirrored position: 0x11223344
        /// becomes 0x44332211 on a little-endian host.
        /// </summary>
        private uint m_WriteBigEndianUInt32(uint value)
        {
            if (BitConverter.IsLittleEndian)
            {
                return Convert.ToUInt32(((value << 24) & 0xFF000000) | ((value << 8) & 0x00FF0000) | ((value >> 8) & 0x0000FF00) | ((value >> 24) & 0x000000FF));
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Accepts a name only if it is not . or .. and contains no directory or volume separator,
        /// so Path.Combine with a folder path adds at most one path level. An empty name passes.
        /// </summary>
        private bool m_isPlainName(string name)
        {
            if (name == "." || name == "..")
                return false;
            return name.IndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar }) < 0;
        }

        /// <summary>
        /// Requires equal length and equal content; both arrays must be non-null.
        /// </summary>
        private bool m_CompareTo(byte[] arr1, byte[] arr2)
        {
            if (arr1.Length != arr2.Length)
                return false;

            for (int i = 0; i < arr1.Length; i++)
            {
                if (arr1[i] != arr2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Prefixes a two-byte big-endian length that counts itself: a 5-byte array gives length 7,
        /// so the result is 00 07 followed by the 5 bytes. Arrays over 65533 bytes make
        /// Convert.ToUInt16 throw.
        /// </summary>
        private byte[] m_addHeaderLength(byte[] array)
        {
            byte[] lengthData = BitConverter.GetBytes(m_WriteBigEndianUInt16(Convert.ToUInt16(array.Length + 2)));
            byte[] data = new byte[array.Length + lengthData.Length];
            lengthData.CopyTo(data, 0);
            array.CopyTo(data, lengthData.Length);

            return data;
        }

        /// <summary>
        /// Copies count bytes starting at offset into a new array; used to trim a read buffer to
        /// the bytes actually read.
        /// </summary>
        private byte[] m_arrayCopy(byte[] array, int offset, int count)
        {
            byte[] buf = new byte[count];
            for (int i = 0; i < count; i++) 
                buf[i] = array[offset + i];

            return buf;
        }

    }
}
