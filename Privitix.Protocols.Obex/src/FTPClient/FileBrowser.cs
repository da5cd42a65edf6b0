using System;
using System.Collections;
using System.Text;
using Privitix.BlueTools;
using System.Xml;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using Privitix.Protocols.Obex;

namespace Privitix.Protocols.Obex.FTPClient
{
    /// <summary>
    /// The FileBrowser object is used for communication with remote file browse 
    /// services according to the specifications supplied by the IrDA Object
    /// Exchange (Obex) and Bluetooth organizations. Remote file browse services
    /// means that it is adhocc file sharing between devices. To share files via
    /// a dedicated server you need to use the FTPClient object. 
    /// 
    /// This implementation is related to 'Folder Browse' in Bluetooth and 'File 
    /// Transfer' in IrDA. Operations that are unique to Bluetooth and IrDA are
    /// requirements of the Obex and Object Push specification and must be
    /// guaranteed by the remote Obex service.
    /// 
    /// The methods are provided as a "synchronous"/"asynchronous" pair of methods
    /// together with events driven by the asynchronous methods. The synchronous
    /// methods provided by this class are the 'Connect', 'Disconnect', 'PutFile', 
    /// 'GetFile', 'GetPath', 'SetPath', 'CreateDirectory' and 'Delete'.
    /// The corresponding asynchronous methods provided by this class are
    /// 'ConnectAsync', 'DisconnectAsync', 'PutFileAsync', 'GetFileAsync',
    /// 'GetPathAsync', 'SetPathAsync', 'CreateDirectoryAsync' and 'DeleteAsync'.
    /// The property Items is populated by 'GetPath' and 'GetPathAsync'.
    /// Please note that if you choose to use the asynchronous method instead of
    /// the synchronous one, handling of event GetFileEnd with its
    /// ObexCopyEventArgs is vital to get hold of the data received from the
    /// remote device.
    /// </summary>
    public class FileBrowser
    {
        # region Events, event handlers
        /// <summary>
        /// Occurs when the connection progress begins.
        /// </summary>
        public event ObexEventHandler ConnectBegin;

        /// <summary>
        /// Occurs when the connection has been established.
        /// </summary>
        public event ObexEventHandler ConnectEnd;

        /// <summary>
        /// Occurs when disconnection begins.
        /// </summary>
        public event ObexEventHandler DisconnectBegin;
        
        /// <summary>
        /// Occurs when disconnection has been performed.
        /// </summary>
        public event ObexEventHandler DisconnectEnd;

        /// <summary>
        /// Occurs when SetCurrentDirectory operation begins.
        /// </summary>
        public event ObexEventHandler SetPathBegin;

        /// <summary>
        /// Occurs when SetCurrentDirectory operation has ended.
        /// </summary>
        public event ObexEventHandler SetPathEnd;

        /// <summary>
        /// Occurs when GetCurrentDirectory operation begins.
        /// </summary>
        public event ObexEventHandler GetPathBegin;

        /// <summary>
        /// Occurs when GetCurrentDirectory operation has ended.
        /// </summary>
        public event ObexEventHandler GetPathEnd;

        /// <summary>
        /// Occurs when CreateDirectory operation is about to begin.
        /// </summary>
        public event ObexEventHandler CreateDirectoryStart;

        /// <summary>
        /// Occurs when CreateDirectory operation has ended.
        /// </summary>
        public event ObexEventHandler CreateDirectoryEnd;

        /// <summary>
        /// Occurs before a file is deleted.
        /// </summary>
        public event ObexEventHandler DeleteBegin;

        /// <summary>
        /// OCcurs after a file has been deleted.
        /// </summary>
        public event ObexEventHandler DeleteEnd;

        /// <summary>
        /// Occurs when a file transfer begins.
        /// </summary>
        public event ObexEventHandler PutFileBegin;

        /// <summary>
        /// Occurs when a file transfer has ended.
        /// </summary>
        public event ObexEventHandler PutFileEnd;

        /// <summary>
        /// Occurs when file transfer has progressed.
        /// </summary>
        public event ObexEventHandler PutFileProgress;

        /// <summary>
        /// Occurs when a receive operation begins.
        /// </summary>
        public event ObexEventHandler GetFileBegin;

        /// <summary>
        /// Occurs when a receive operation has ended.
        /// </summary>
        public event ObexEventHandler GetFileEnd;

        /// <summary>
        /// Occurs when receiving of file has progressed.
        /// </summary>
        public event ObexEventHandler GetFileProgress;

        /// <summary>
        /// Occurs when an error occurs.
        /// </summary>
        public event ObexEventHandler Error;
        # endregion
        # region Private members
        private FileFolderList m_ArrayFileFolderList = new FileFolderList();
        private System.Windows.Forms.Control m_ControlParent = null;
        /// <summary>
        /// Stays at 255 until a connect reply supplies the remote maximum packet size through
        /// MaximumBufferSize.
        /// </summary>
        private UInt16 m_iServerBuf = 255;
        /// <summary>
        /// Passed unchanged to every reader and response parse as the wait limit, so -1 is whatever
        /// those readers treat as -1.
        /// </summary>
        private Int32 m_iTimeout = -1;
        private Boolean m_boolConnected = false;
        private Byte[] m_byteArrayConnID = null;
        private ErrorCode m_errorConnError = ErrorCode.NoError;
        private Boolean m_boolAborted = false;

        private Object m_objectSynchronizeFileFolder = new Object();
        private Object m_objectSynchronizeError = new Object();
        private Object m_objectSynchronizeCopy = new Object();
        private Object m_objectSynchronizeConnect = new Object();
        private Object m_objectSynchronizeParent = new Object();
        private Object m_objectSynchronizeAborted = new Object();
        private Object m_objectSynchronizeTimeout = new Object();

        // Queue system for all async execution.
        internal EventQueue m_QueueEventQueue = null;
        # endregion

        /// <summary>
        /// Constructs a new FileBrowser instance.
        /// </summary>
        public FileBrowser()
        {
            // The queue holds this instance so that it can call back into the internal methods
            // below when it dispatches a command.
            m_QueueEventQueue = new EventQueue(this);
        }

        /// <summary>
        /// Get or set the parent control of FTP connection client.
        /// </summary>
        public System.Windows.Forms.Control Parent
        {
            get
            {
                lock (m_objectSynchronizeParent)
                {
                    return m_ControlParent;
                }
            }
            set
            {
                lock (m_objectSynchronizeParent)
                {
                    m_ControlParent = value;
                }
            }
        }

        /// <summary>
        /// The timeout in milliseconds when we are waiting for a reply from the 
        /// remote Obex service. The default value is -1.
        /// </summary>
        public int Timeout
        {
            get
            {
                lock (m_objectSynchronizeTimeout)
                {
                    return m_iTimeout;
                }
            }
            set
            {
                lock (m_objectSynchronizeTimeout)
                {
                    m_iTimeout = value;
                }
            }
        }


        /// <summary>
        /// Returns true if the FileBrowser is busy. 
        /// </summary>

        public Boolean Busy
        {
            get
            {
                lock (m_QueueEventQueue)
                {
                    return m_QueueEventQueue.Busy;
                }
            }
        }

        /// <summary>
        /// Returns true if the FileBrowser is connected.
        /// </summary>
        public Boolean Connected
        {
            get
            {
                lock (m_objectSynchronizeConnect)
                {
                    return m_boolConnected;
                }
            }
        }

        /// <summary>
        /// Sets connection status to disconnected.
        /// </summary>
        private Boolean ConnectionError
        {
            set
            {
                lock (m_objectSynchronizeConnect)
                {
                    // true marks the link as disconnected; false marks it as connected again.
                    m_boolConnected = !value;
                }
            }
        }

        /// <summary>
        /// Returns all file and folders in the current directory on the ftp server.
        /// </summary>
        public FileFolderList Items
        {
            get
            {
                return m_ArrayFileFolderList;
            }
        }

        private ErrorCode ErrorStatus
        {
            get
            {
                lock (m_objectSynchronizeError)
                {
                    return m_errorConnError;
                }
            }
            set
            {
                lock (m_objectSynchronizeError)
                {
                    m_errorConnError = value;
                }
            }
        }

        private Boolean Aborted
        {
            get
            {
                lock (m_objectSynchronizeAborted)
                {
                    return m_boolAborted;
                }
            }
            set
            {
                lock (m_objectSynchronizeAborted)
                {
                    m_boolAborted = value;
                }
            }
        }

        internal UInt16 MaximumBufferSize
        {
            get
            {
                return m_iServerBuf;
            }
            set
            {
                m_iServerBuf = value;
            }
        } 
        #region Public synchronous methods
        /// <summary>
        /// Connects to a remote file transfer service using the Obex protocol as an underlying
        /// protocol.
        /// </summary>
        /// <param name="obexStream">
        /// Stream that provides a Obex or Irda lap communication line to the 
        /// remote device.
        /// </param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.AlreadyConnected </p>
        /// </td>
        /// <td> 
        /// <p>Already connected to an Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.BadRequest</p>
        /// </td>
        /// <td> 
        /// <p> Obex service did not understand connection request.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property 
        /// . </p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnableToConnect</p>
        /// </td>
        /// <td> 
        /// <p> Unable to connect to remote service. Verify that the remote Obex service is properly setup.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.ServiceUnavailable</p>
        /// </td>
        /// <td> 
        /// <p> Server did not provide the file browse service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Timeout</p>
        /// </td>
        /// <td> 
        /// <p>Server did not answer in time.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void Connect(Stream obexStream)
        {
            // The final true selects blocking mode: the command's worker throws exceptions instead
            // of raising the Error event.
            this.m_QueueEventQueue.Enqueue(
                StatusCode.Connect, new Object[] {obexStream}, true);
        }

        /// <summary>
        /// Disconnects from the remote file browse Obex service.
        /// Use this function when you are going to close the socket or exit the program.
        /// Use method "Connect" to connect again to a new file browse service.
        /// </summary>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.BadRequest </p>
        /// </td>
        /// <td> 
        /// <p>Obex service did not understand disconnection request or 
        /// disconnection cannot be performed right now. Try again later.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p>No connection established to an Obex service .</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property 
        /// . </p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        /// <remarks>
        /// <p>
        /// Use this function only when you want to have to create a new
        /// underlying connection to the remote device.
        /// </p>
        /// </remarks>
        public void Disconnect()
        {
            this.m_QueueEventQueue.Enqueue(
                StatusCode.Disconnect, new Object[]{}, true);
        }

        /// <summary>
        /// Deletes a file or an empty directory on a remote device.
        /// </summary>
        /// <param name="filename">Filename of object to delete.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.BadRequest </p>
        /// </td>
        /// <td> 
        /// <p>Obex service did not understand delete request.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.DeleteDirectoryFailed</p>
        /// </td>
        /// <td> 
        /// <p> Remote Obex server denied deletion of the folder because it 
        /// is only capable of deleting empty folders. Delete all files
        /// and subfolders in folder tobe deleted and retry folder deletion.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Forbidden</p>
        /// </td>
        /// <td> 
        /// <p> The server refuses to execute your command.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.InternalServerError</p>
        /// </td>
        /// <td> 
        /// <p> File browse service on the remote device experienced an error.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to a remote Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotFound</p>
        /// </td>
        /// <td> 
        /// <p> File specified not found on remote device.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotImplemented</p>
        /// </td>
        /// <td> 
        /// <p> The service does not provide the requested feature.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void Delete(String filename)
        {
            this.m_QueueEventQueue.Enqueue(
                StatusCode.Delete, new Object[] {filename}, true);
        }

        /// <summary>
        /// Change current working directory on the remote device. In Obex terminology this
        /// is known as changing the Obex object folder.
        /// </summary>
        /// <param name="path">Sub directory of the directory to change to. '..' 
        /// for moving up one level in the directory hierarchy.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.BadRequest </p>
        /// </td>
        /// <td> 
        /// <p>Obex service did not understand setpath request.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Forbidden</p>
        /// </td>
        /// <td> 
        /// <p> The remote device refuses to execute your command.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.InternalServerError</p>
        /// </td>
        /// <td> 
        /// <p> File browse service on the remote device experienced an error.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to an Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotFound</p>
        /// </td>
        /// <td> 
        /// <p> Directory specified not found on remote device.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotImplemented</p>
        /// </td>
        /// <td> 
        /// <p> The service does not provide the requested feature.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void SetPath(String path)
        {
            this.m_QueueEventQueue.Enqueue(
               StatusCode.SetPath, new Object[] { path }, true);
        }

        /// <summary>
        /// Create a new directory on the remote device. This is done by first
        /// changing the current working directory to the new directory to be
        /// created and then changing the working directory back to the original
        /// working directory. The changing of the working directories are two
        /// separate Obex folder operations and each one can cause its own
        /// exceptions. Look up exception codes for both FTPClient.SetPath and
        /// for exceptions926 specific for this function.        
        /// </summary>
        /// <remarks>
        /// <p>
        /// Directory creation might fail because the new directory already exists.
        /// How &amp; if this is dealt with is a question of implementation.
        /// </p>
        /// </remarks>
        /// <param name="path">Directory name of directory to be created. Can not be '.' or '..'.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.CreateFolderDenied </p>
        /// </td>
        /// <td> 
        /// <p> Remote Obex server denied the requested folder creation.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to an Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void CreateDirectory(String path )
        {
            this.m_QueueEventQueue.Enqueue(
                StatusCode.CreateDirectory, new Object[] { path }, true);
        }

        /// <summary>
        /// Get the current working directory of the remote Obex service.
        /// </summary>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%">
        /// <p> ErrorCode.NoConnection </p>
        /// </td>
        /// <td>
        /// <p>Not connected to an Obex file browse service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.BadRequest</p>
        /// </td>
        /// <td> 
        /// <p> Obex service did not understand getpath request.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Forbidden</p>
        /// </td>
        /// <td> 
        /// <p> The remote device refuses to execute your command.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.InternalServerError</p>
        /// </td>
        /// <td> 
        /// <p> File browse service on the remote device experienced an error.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// </table></exception>
        public void GetPath()
        {
            this.m_QueueEventQueue.Enqueue(
                StatusCode.GetPath, new Object[] {}, true);
        }

        /// <summary>
        /// Send a file. This function uploads a file to the remote Obex service.
        /// </summary>
        /// <param name="input">Local Stream to input file.</param>
        /// <param name="remotename">Remote filename on remote device.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.Aborted </p>
        /// </td>
        /// <td> 
        /// <p> The transfer was aborted, see ErrorEventArgs.SystemException for details.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.SecurityAbort </p>
        /// </td>
        /// <td> 
        /// <p> The transfer was aborted for security reasons.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.DatabaseFull</p>
        /// </td>
        /// <td> 
        /// <p> The Obex service on the remote device reported that it could not handle more data.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to an Obex file browse service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.SendDenied</p>
        /// </td>
        /// <td> 
        /// <p> Remote Obex service denied the transfer request.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError or ErrorCode.SourceLost</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream that is accessed to send the data is
        /// closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnsupportedMediaType</p>
        /// </td>
        /// <td> 
        /// <p> The Obex service on the remote device reported that it does not
        /// allow this type of media to be stored locally. This is often due
        /// to the device being unable to properly display or output this type
        /// of media. </p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void PutFile(Stream input, String remotename)
        {
            this.m_QueueEventQueue.Enqueue(
                StatusCode.PushFile, new Object[] { input, remotename }, true);
        }

        /// <summary>
        /// Get a file. This function downloads a file from the remote file browse service.
        /// </summary>
        /// <param name="output">Local Stream to copy the file to.</param>
        /// <param name="remotename">Filename of the remote file to downlod.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.Aborted </p>
        /// </td>
        /// <td> 
        /// <p> The transfer was aborted, see ErrorEventArgs.SystemException for details.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.SecurityAbort </p>
        /// </td>
        /// <td> 
        /// <p> The transfer was aborted for security reasons.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.BadRequest</p>
        /// </td>
        /// <td> 
        /// <p> The remote file browse service did not understand getfile request.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Forbidden</p>
        /// </td>
        /// <td> 
        /// <p> The remote device refuses to execute your command.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.InternalServerError</p>
        /// </td>
        /// <td> 
        /// <p> File browse service on the remote device experienced an error.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to an Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotFound</p>
        /// </td>
        /// <td> 
        /// <p> File specified not found on remote device.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotImplemented</p>
        /// </td>
        /// <td> 
        /// <p> The service does not provide the requested feature.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        /// <remarks>
        /// <b>Note:</b>If remote service can not tell us the size of the file,
        /// we can not tell you either.
        /// <p>
        /// The output stream is left opened when this method finishes.
        /// </p>
        /// </remarks>
        public void GetFile(Stream output, String remotename)
        {
            this.m_QueueEventQueue.Enqueue(
                StatusCode.PullFile, new Object[] { output, remotename}, true);
        }

        /// <summary>
        /// Abort the current transfer in either direction. During a transfer indicated by the 
        /// events PutFileProgress and GetFileProgress, you can call this method to break of
        /// the current transfer. 
        /// </summary>
        /// <remarks>
        /// The remote device will not have been informed about the error before a new command 
        /// is issued.
        /// </remarks>
        /// <example>
        /// <code>
        /// ftpClient.Abort();
        /// </code>
        /// </example>
        public void Abort()
        {
            // Only sets a flag. SendFile and ReceiveFile check it between packets, so a transfer
            // stops at the next packet boundary, not at once.
            Aborted = true;
        } 
        #endregion

        #region Public asynchronous methods
        /// <summary>
        /// Connects to a remote file transfer service using the Obex protocol as an underlying
        /// protocol.
        /// </summary>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.AlreadyConnected </p>
        /// </td>
        /// <td> 
        /// <p>Already connected to an Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.BadRequest</p>
        /// </td>
        /// <td> 
        /// <p> Obex service did not understand connection request.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property 
        /// . </p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnableToConnect</p>
        /// </td>
        /// <td> 
        /// <p> Unable to connect to remote service. Verify that the remote Obex service is properly setup.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.ServiceUnavailable</p>
        /// </td>
        /// <td> 
        /// <p> Server did not provide the file browse service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Timeout</p>
        /// </td>
        /// <td> 
        /// <p>Server did not answer in time.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void ConnectAsync(Stream obexstream)
        {
            // The final false selects background mode: failures are reported through the Error
            // event and never thrown.
            this.m_QueueEventQueue.Enqueue(StatusCode.Connect,
                new Object[] { obexstream }, false);
        }

        /// <summary>
        /// Disconnects from the remote file browse Obex service.
        /// Use this function when you are going to close the socket or exit the program.
        /// Use method "Connect" to connect again to a new file browse service.
        /// </summary>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.BadRequest </p>
        /// </td>
        /// <td> 
        /// <p>Obex service did not understand disconnection request or 
        /// disconnection cannot be performed right now. Try again later.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p>No connection established to an Obex service .</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property 
        /// . </p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void DisconnectAsync()
        {
            this.m_QueueEventQueue.Enqueue(StatusCode.Disconnect,
                new Object[] {}, false);
        }

        /// <summary>
        /// Deletes a file or an empty directory on a remote device.
        /// </summary>
        /// <param name="filename">Filename of object to delete.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.BadRequest </p>
        /// </td>
        /// <td> 
        /// <p>Obex service did not understand delete request.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.DeleteDirectoryFailed</p>
        /// </td>
        /// <td> 
        /// <p> Remote Obex server denied deletion of the folder because it 
        /// is only capable of deleting empty folders. Delete all files
        /// and subfolders in folder tobe deleted and retry folder deletion.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Forbidden</p>
        /// </td>
        /// <td> 
        /// <p> The server refuses to execute your command.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.InternalServerError</p>
        /// </td>
        /// <td> 
        /// <p> File browse service on the remote device experienced an error.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to a remote Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotFound</p>
        /// </td>
        /// <td> 
        /// <p> File specified not found on remote device.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotImplemented</p>
        /// </td>
        /// <td> 
        /// <p> The service does not provide the requested feature.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void DeleteAsync(String filename)
        {
            this.m_QueueEventQueue.Enqueue(StatusCode.Delete,
                new Object[] { filename }, false);
        }

        /// <summary>
        /// Change current working directory on the remote device. In Obex terminology this
        /// is known as changing the Obex object folder.
        /// </summary>
        /// <param name="path">Sub directory of the directory to change to. '..' 
        /// for moving up one level in the directory hierarchy.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.BadRequest </p>
        /// </td>
        /// <td> 
        /// <p>Obex service did not understand setpath request.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Forbidden</p>
        /// </td>
        /// <td> 
        /// <p> The remote device refuses to execute your command.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.InternalServerError</p>
        /// </td>
        /// <td> 
        /// <p> File browse service on the remote device experienced an error.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to an Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotFound</p>
        /// </td>
        /// <td> 
        /// <p> Directory specified not found on remote device.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotImplemented</p>
        /// </td>
        /// <td> 
        /// <p> The service does not provide the requested feature.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void SetPathAsync(String path)
        {
            this.m_QueueEventQueue.Enqueue(StatusCode.SetPath,
                new Object[] { path }, false);
        }

        /// <summary>
        /// Get the current working directory of the remote Obex service.
        /// </summary>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%">
        /// <p> ErrorCode.NoConnection </p>
        /// </td>
        /// <td>
        /// <p>Not connected to an Obex file browse service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.BadRequest</p>
        /// </td>
        /// <td> 
        /// <p> Obex service did not understand getpath request.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Forbidden</p>
        /// </td>
        /// <td> 
        /// <p> The remote device refuses to execute your command.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.InternalServerError</p>
        /// </td>
        /// <td> 
        /// <p> File browse service on the remote device experienced an error.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// </table></exception>
        public void GetPathAsync()
        {
            this.m_QueueEventQueue.Enqueue(StatusCode.GetPath,
                new Object[] { }, false);
        }

        /// <summary>
        /// Create a new directory on the remote device. This is done by first
        /// changing the current working directory to the new directory to be
        /// created and then changing the working directory back to the original
        /// working directory. The changing of the working directories are two
        /// separate Obex folder operations and each one can cause its own
        /// exceptions. Look up exception codes for both FTPClient.SetPath and
        /// for exceptions926 specific for this function.        
        /// </summary>
        /// <remarks>
        /// <p>
        /// Directory creation might fail because the new directory already exists.
        /// How &amp; if this is dealt with is a question of implementation.
        /// </p>
        /// </remarks>
        /// <param name="path">Directory name of directory to be created. Can not be '.' or '..'.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.CreateFolderDenied </p>
        /// </td>
        /// <td> 
        /// <p> Remote Obex server denied the requested folder creation.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to an Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void CreateDirectoryAsync(String path)
        {
            this.m_QueueEventQueue.Enqueue(StatusCode.CreateDirectory,
                new Object[] { path }, false);
        }

        /// <summary>
        /// Send a file. This function uploads a file to the remote Obex service.
        /// </summary>
        /// <param name="input">Local Stream to input file.</param>
        /// <param name="remotename">Remote filename on remote device.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.Aborted </p>
        /// </td>
        /// <td> 
        /// <p> The transfer was aborted, see ErrorEventArgs.SystemException for details.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.SecurityAbort </p>
        /// </td>
        /// <td> 
        /// <p> The transfer was aborted for security reasons.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.DatabaseFull</p>
        /// </td>
        /// <td> 
        /// <p> The Obex service on the remote device reported that it could not handle more data.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to an Obex file browse service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.SendDenied</p>
        /// </td>
        /// <td> 
        /// <p> Remote Obex service denied the transfer request.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError or ErrorCode.SourceLost</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream that is accessed to send the data is
        /// closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnsupportedMediaType</p>
        /// </td>
        /// <td> 
        /// <p> The Obex service on the remote device reported that it does not
        /// allow this type of media to be stored locally. This is often due
        /// to the device being unable to properly display or output this type
        /// of media. </p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        public void PutFileAsync(Stream input, String remotename)
        {
            this.m_QueueEventQueue.Enqueue(StatusCode.PushFile,
                new Object[] { input, remotename }, false);
        }

        /// <summary>
        /// Get a file. This function downloads a file from the remote Obex file browse service.
        /// </summary>
        /// <param name="output">Local Stream to copy the file to.</param>
        /// <param name="remotename">Filename of the remote file to download.</param>
        /// <exception cref="T:Privitix.Obex.ObexException">
        /// <p> Common error codes associated with this call: </p>
        /// <table width="100%" cellspacing="2">
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.Aborted </p>
        /// </td>
        /// <td> 
        /// <p> The transfer was aborted, see ErrorEventArgs.SystemException for details.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p> ErrorCode.SecurityAbort </p>
        /// </td>
        /// <td> 
        /// <p> The transfer was aborted for security reasons.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.BadRequest</p>
        /// </td>
        /// <td> 
        /// <p> The remote file browse service did not understand getfile request.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.Forbidden</p>
        /// </td>
        /// <td> 
        /// <p> The remote device refuses to execute your command.</p>
        /// </td>
        /// </tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.InternalServerError</p>
        /// </td>
        /// <td> 
        /// <p> File browse service on the remote device experienced an error.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NoConnection</p>
        /// </td>
        /// <td> 
        /// <p> Not connected to an Obex service.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotFound</p>
        /// </td>
        /// <td> 
        /// <p> File specified not found on remote device.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.NotImplemented</p>
        /// </td>
        /// <td> 
        /// <p> The service does not provide the requested feature.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.StreamError</p>
        /// </td>
        /// <td> 
        /// <p> The underlying Stream was closed or disposed.</p>
        /// </td>
        /// </tr>
        /// <tr>
        /// <td valign="top" width="10%"> 
        /// <p>ErrorCode.UnknownObexError</p>
        /// </td>
        /// <td> 
        /// <p> Remote device reported unknown error. Use ExceptionCode property.</p>
        /// </td>
        /// </tr>
        /// </table>
        /// 
        /// 
        /// </exception>
        /// <remarks>
        /// <b>Note:</b>If remote service can not tell us the size of the file,
        /// we can not tell you either.
        /// </remarks>
        public void GetFileAsync(Stream output, String remotename)
        {
            this.m_QueueEventQueue.Enqueue(StatusCode.PullFile,
                new Object[] { output, remotename }, false);
        }
        #endregion

        #region Common dispatcher for monitor objects.

        private void CommonInvoke(EventDispatcher eventDispatcher)
        {
            try
            {
                // Control.Invoke runs the handler on the parent's UI thread and waits for it to
                // return. Any exception, from the handler or from a control without a window
                // handle, is swallowed here, so it never reaches the operation that raised the
                // event.
                Parent.Invoke(new EventHandler(eventDispatcher.Dispatch));
            }
            catch (Exception)
            {
                ; //do nothing
            } 
        }

        #endregion

        #region Event definitions

        /// <summary>
        /// Dispatches state event.
        /// </summary>
        protected virtual void OnConnectBegin()
        {
            // Every On method follows this pattern: with a Parent the handler runs on the UI
            // thread through CommonInvoke, and without one it runs on the thread doing the
            // operation.
            if ((this.ConnectBegin != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(ConnectBegin,
                    new ObexEventArgs(EventType.ConnectBegin));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.ConnectBegin != null)
                this.ConnectBegin(this, new ObexEventArgs(EventType.ConnectBegin));
        }

        /// <summary>
        /// Dispatches end negotiating event.
        /// </summary>
        protected virtual void OnConnectEnd()
        {
            if ((this.ConnectEnd != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(ConnectEnd,
                    new ObexEventArgs(EventType.ConnectEnd));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.ConnectEnd != null)
                this.ConnectEnd(this, new ObexEventArgs(EventType.ConnectEnd));
        }

        /// <summary>
        /// Dispatches disconnect has begun.
        /// </summary>
        protected virtual void OnDisconnectBegin()
        {
            if ((this.DisconnectBegin != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(
                        DisconnectBegin, 
                        new ObexEventArgs(EventType.DisconnectBegin));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.DisconnectBegin != null)
                    this.DisconnectBegin(
                        this, 
                        new ObexEventArgs(EventType.DisconnectBegin));
        }

        /// <summary>
        /// Dispatches disconnect has completed.
        /// </summary>
        protected virtual void OnDisconnectEnd()
        {
            if ((this.DisconnectEnd != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(
                        DisconnectEnd, 
                        new ObexEventArgs(EventType.DisconnectEnd));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.DisconnectEnd != null)
                    this.DisconnectEnd(
                        this, 
                        new ObexEventArgs(EventType.DisconnectEnd));
        }

        /// <summary>
        /// Dispatches upload begins.
        /// </summary>
        protected virtual void OnPutFileBegin(long position, long length, Stream input)
        {
            if ((this.PutFileBegin != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(
                        PutFileBegin, 
                        new ObexCopyEventArgs(
                            EventType.PutFileBegin, position, length, input));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.PutFileBegin != null)
                    this.PutFileBegin(
                        this, 
                        new ObexCopyEventArgs(
                            EventType.PutFileBegin, position, length, input));
        }

        /// <summary>
        /// Dispatches upload has ended.
        /// </summary>
        protected virtual void OnPutFileEnd(long position, long length, Stream input)
        {
            if ((this.PutFileEnd != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(
                        PutFileEnd, 
                        new ObexCopyEventArgs(
                            EventType.PutFileEnd, position, length, input));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.PutFileEnd != null)
                    this.PutFileEnd(
                        this, 
                        new ObexCopyEventArgs(
                            EventType.PutFileEnd, position, length, input));
        }

        /// <summary>
        /// Dispatches download begins.
        /// </summary>
        protected virtual void OnGetFileBegin(long position, long length, Stream output)
        {
            if ((this.GetFileBegin != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(
                        GetFileBegin, 
                        new ObexCopyEventArgs(
                            EventType.GetFileBegin, position, length, output));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.GetFileBegin != null)
                    this.GetFileBegin(
                        this, 
                        new ObexCopyEventArgs(
                            EventType.GetFileBegin, position, length, output));
        }

        /// <summary>
        /// Dispatches download has ended.
        /// </summary>
        protected virtual void OnGetFileEnd(long position, long length, Stream output)
        {
            // Unlike the other On methods, only Parent is checked here, so a dispatch is built
            // even when no handler is attached. Anything that fails in that dispatch is swallowed
            // by CommonInvoke.
            if (Parent != null)
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(GetFileEnd,
                    new ObexCopyEventArgs(
                        EventType.GetFileEnd, position, length, output));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.GetFileEnd != null)
                    this.GetFileEnd(
                        this, 
                        new ObexCopyEventArgs(
                            EventType.GetFileEnd, position, length, output));
        }

        /// <summary>
        /// Dispatches delete file begins.
        /// </summary>
        protected virtual void OnDeleteBegin()
        {
            if ((this.DeleteBegin != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                new EventDispatcher(DeleteBegin,
                new ObexEventArgs(EventType.DeleteBegin));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.DeleteBegin != null)
                this.DeleteBegin(this, new ObexEventArgs(EventType.DeleteBegin));
        }

        /// <summary>
        /// Dispatches delete file had ended.
        /// </summary>
        protected virtual void OnDeleteEnd()
        {
            if ((this.DeleteEnd != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                new EventDispatcher(DeleteEnd,
                new ObexEventArgs(EventType.DeleteEnd));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.DeleteEnd != null)
                this.DeleteEnd(this, new ObexEventArgs(EventType.DeleteEnd));
        }

        /// <summary>
        /// Dispatches copy file has reported progress.
        /// </summary>
        protected virtual void OnPutFileProgress(long position, long length, Stream input)
        {
            if ((this.PutFileProgress != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(PutFileProgress,
                    new ObexCopyEventArgs(
                    EventType.PutFileProgress, position, length, input));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.PutFileProgress != null)
                this.PutFileProgress(this, new ObexCopyEventArgs(
                        EventType.PutFileProgress, position, length, input));
        }

        /// <summary>
        /// Dispatches file receive has reported progress.
        /// </summary>
        protected virtual void OnGetFileProgress(long position, long length, Stream output) 
        {
            if ((this.GetFileProgress != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(GetFileProgress,
                    new ObexCopyEventArgs(
                    EventType.GetFileProgress, position, length, output));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.GetFileProgress != null)
                this.GetFileProgress(this, new ObexCopyEventArgs(
                        EventType.GetFileProgress, position, length, output));
        }

        /// <summary>
        /// Dispatches directory change has begun.
        /// </summary>
        protected virtual void OnSetPathBegin()
        {
            if ((this.SetPathBegin != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                new EventDispatcher(SetPathBegin,
                new ObexEventArgs(EventType.SetPathBegin));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.SetPathBegin != null)
                this.SetPathBegin(this, new ObexEventArgs(EventType.SetPathBegin));
        }
        
        /// <summary>
        /// Dispatches directory change has ended.
        /// </summary>
        protected virtual void OnSetPathEnd()
        {
            if ((this.SetPathEnd != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                new EventDispatcher(SetPathEnd,
                new ObexEventArgs(EventType.SetPathEnd));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.SetPathEnd != null)
                this.SetPathEnd(this, new ObexEventArgs(EventType.SetPathEnd));
        }

        /// <summary>
        /// Dispatches create directory has begun.
        /// </summary>
        protected virtual void OnCreateDirectoryStart()
        {
            if ((this.CreateDirectoryStart != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                new EventDispatcher(CreateDirectoryStart,
                new ObexEventArgs(EventType.CreateDirectoryStart));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.CreateDirectoryStart != null)
                this.CreateDirectoryStart(this, new ObexEventArgs(EventType.CreateDirectoryStart));
        }

        /// <summary>
        /// Dispatches create directory has ended.
        /// </summary>
        protected virtual void OnCreateDirectoryEnd()
        {
            if ((this.CreateDirectoryEnd != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                new EventDispatcher(CreateDirectoryEnd,
                new ObexEventArgs(EventType.CreateDirectoryEnd));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.CreateDirectoryEnd != null)
                this.CreateDirectoryEnd(this, new ObexEventArgs(EventType.CreateDirectoryEnd));
        }

        /// <summary>
        /// Dispatches current directory numlist has begun.
        /// </summary>
        protected virtual void OnGetPathBegin()
        {
            if ((this.GetPathBegin != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                new EventDispatcher(GetPathBegin,
                new ObexEventArgs(EventType.GetPathBegin));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.GetPathBegin != null)
                this.GetPathBegin(this, new ObexEventArgs(EventType.GetPathBegin));
        }

        /// <summary>
        /// Dispatches current directory numlist has ended.
        /// </summary>
        protected virtual void OnGetPathEnd()
        {
            if ((this.GetPathEnd != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                new EventDispatcher(GetPathEnd,
                new ObexEventArgs(EventType.GetPathEnd));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.GetPathEnd != null)
                this.GetPathEnd(this, new ObexEventArgs(EventType.GetPathEnd));
        }
        
        /// <summary>
        /// Dispatches error event.
        /// </summary>
        protected virtual void OnError(
            ErrorCode errorCode, 
            String errorMessage, 
            System.Exception exc)
        {
            if ((this.Error != null) && (Parent != null))
            {
                EventDispatcher eventDispatcher =
                    new EventDispatcher(Error,
                    new ObexErrorEventArgs(
                        errorCode, errorMessage, exc));
                CommonInvoke(eventDispatcher);
            }
            else
                if (this.Error != null)
                    this.Error(
                        this, 
                        new ObexErrorEventArgs(
                            errorCode, errorMessage, exc));
        }

        #endregion

        #region Functions that are added to the queue. (Internal)

        /// <summary>
        /// Add a command to the command queue. 
        /// </summary>
        /// <param name="commandCode">
        /// Command.
        /// </param>
        /// <param name="objectParam">
        /// Command parameters.
        /// </param>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        internal void pushCommand(StatusCode commandCode, object[] objectParam, bool synchronous)
        {
            m_QueueEventQueue.Enqueue( commandCode, objectParam, synchronous);
        }


        /// <summary>
        /// Called when queue dispatches a connect command.
        /// </summary>
        /// <param name="streamObex">
        /// Obex stream to use.
        /// </param>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        internal void ConnectToObexServer(Stream streamObex, bool synchronous)
        {
            // ErrorStatus is reset at the start of each command. The later steps test it to decide
            // whether to keep going, so a failure from an earlier command must not leak into this
            // one.
            this.ErrorStatus = ErrorCode.NoError;
            
            // In background mode a null stream only records SystemError and reports it. The method
            // goes on, but because ErrorStatus is no longer NoError the connect is skipped and the
            // else branch also reports NoConnection.
            if (streamObex == null)
            {
                if (synchronous)
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    ArgumentNullException exc = new ArgumentNullException();
                    m_handleAsynchronousError(ErrorCode.SystemError, exc);
                }
            }

            this.OnConnectBegin();

            if (this.ErrorStatus == ErrorCode.NoError)
            {

                /*** Do the connect ***/

                ObexMsg connectMsg =
                    new ObexMsg(StatusCode.Connect);

                // These fixed headers make up the connect request. The Target value identifies the
                // service being asked for, and the WHO check below compares against the same value
                // without its first two bytes.
                connectMsg.AddHeader(Header.PRIORITY, new byte[]{(byte)0x10});
                connectMsg.AddHeader(Header.WINDOWSIZE, new byte[]{0});
                connectMsg.AddHeader(
                    Header.BUFFERSIZE, 
                    new byte[]{(byte)0xff, (byte)0xff});
                connectMsg.AddHeader(
                    Header.TARGET, 
                    new byte[]{
                                  0x00, 0x13, 0xF9, 0xEC, 0x7B, 0xC4, 0x95, 0x3C, 
                                  0x11, 0xD2, 0x98, 0x4E, 0x52, 0x54, 0x00, 0xDC, 
                                  0x9E, 0x09
                              }
                );

                bool wrongservice=false;

                try
                {
                    sendMessageSync(streamObex, connectMsg.GetBytes());

                    BigEndianBinaryReader reader = null;
                    reader = new BigEndianBinaryReader(streamObex, Timeout);

                    // The first byte of the reply is the response code, and it decides how the
                    // rest of the packet is read.
                    StatusCode response = (StatusCode)reader.ReadOneByte();
                    switch (response)
                    {
                        case StatusCode.OkFinal:
                        {
                            // bytesRead counts how much of the reply packet has been consumed,
                            // starting with the response byte. The header loop stops once it
                            // reaches the packet length read next.
                            UInt16 bytesRead = 1;

                            UInt16 length = reader.readBigEndianUInt16();
                            bytesRead += 2;

                            reader.ReadInt();
                            bytesRead += 2;

                            // The remote maximum packet size replaces the 255 default. SendFile
                            // uses it to size each upload chunk.
                            this.MaximumBufferSize = reader.readBigEndianUInt16();
                            bytesRead += 2;

                            while (bytesRead < length)
                            {
                                Header header = (Header)reader.ReadOneByte();
                                bytesRead += 1;

                                switch (header)
                                {
                                    // The connection id is a fixed four-byte value with no length
                                    // prefix. It is kept and added to later requests so the server
                                    // can tie them to this session.
                                    case Header.CONNID:
                                    {
                                        m_byteArrayConnID = reader.ReadByteArray(4);
                                        bytesRead += 4;

                                        break;
                                    }

                                    case Header.WHO:
                                    {
                                        // The WHO length counts the header id byte and the two
                                        // length bytes as well. With a length of 19, for example,
                                        // 16 payload bytes follow.
                                        UInt16 headerLength = 
                                            reader.readBigEndianUInt16();
                                        bytesRead += 2;

                                        Byte[] guid = 
                                            reader.ReadByteArray(m_payloadLength(headerLength, 3));
                                        bytesRead += (UInt16)(headerLength - 3);

                                        byte[] compareto = new byte[]{
                                                                         0xF9, 0xEC, 0x7B, 0xC4, 0x95, 0x3C, 
                                                                         0x11, 0xD2, 0x98, 0x4E, 0x52, 0x54, 0x00, 0xDC, 
                                                                         0x9E, 0x09
                                                                     };

                                        // A missing, short or different WHO value only sets
                                        // wrongservice. The link is still marked connected below,
                                        // and WrongService is reported after that.
                                        if (guid == null || guid.Length < compareto.Length)
                                            wrongservice=true;
                                        else
                                            for(int i=0;i<compareto.Length;i++)
                                                if(guid[i] != compareto[i])
                                                    wrongservice=true;

                                        break;
                                    }

                                    default:
                                    {
                                        // Headers this client does not use are read and thrown
                                        // away so the reader stays aligned with the next header.
                                        // A four-byte or one-byte header has no length prefix.
                                        if (((byte)header & 0xC0) == 0xC0)
                                        {
                                            reader.ReadByteArray(4);
                                            bytesRead += 4;
                                            break;
                                        }
                                        if (((byte)header & 0xC0) == 0x80)
                                        {
                                            reader.ReadOneByte();
                                            bytesRead += 1;
                                            break;
                                        }
                                        UInt16 headerLength = 
                                            reader.readBigEndianUInt16();
                                        reader.ReadByteArray(m_payloadLength(headerLength, 3));
                                        bytesRead += (UInt16)(headerLength - 1);

                                        break;
                                    }
                                }
                            }
                            break;
                        }

                        case StatusCode.ServiceUnavailable:
                        {
                            // Error replies still have their rest read off the stream, so that a
                            // later command does not start reading inside this packet.
                            UInt16 length = reader.readBigEndianUInt16();
                            reader.ReadByteArray(m_payloadLength(length, 3));

                            if (synchronous)
                                throw new ObexException(
                                    ErrorCode.ServiceUnavailable,
                                    "Service was not available on remote device.");
                            else
                                m_handleAsynchronousError(
                                    ErrorCode.ServiceUnavailable, 
                                    null);

                            break;
                        }

                        case StatusCode.Forbidden:
                        {
                            UInt16 length = reader.readBigEndianUInt16();
                            reader.ReadByteArray(m_payloadLength(length, 3));

                            if (synchronous)
                                throw new ObexException(
                                    ErrorCode.Forbidden,
                                    "The Obex connection was denied by the remote Obex service.");
                            else
                                m_handleAsynchronousError(
                                    ErrorCode.Forbidden, null);

                            break;
                        }

                        // Any response code not handled above is reported as UnableToConnect.
                        default:
                        {
                            UInt16 length = reader.readBigEndianUInt16();
                            reader.ReadByteArray(m_payloadLength(length, 3));

                            if (synchronous)
                                throw new ObexException(
                                    ErrorCode.UnableToConnect,
                                    "Unable to connect to remote Obex service.");
                            else
                                m_handleAsynchronousError(
                                    ErrorCode.UnableToConnect, null);

                            break;
                        }
                    }
                }
                catch (ObexException exc)
                {
                    // Protocol errors leave the connection state unchanged, because the link
                    // itself still works.
                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(exc.ErrorCode, null);
                }
                catch (Exception exc)
                {
                    // Any other exception means the stream itself failed, so the link is marked
                    // disconnected before the error is passed on.
                    this.ConnectionError = true;

                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.StreamError, exc);
                }

                // Connected is set only if nothing recorded an error. A background failure above
                // leaves the browser disconnected.
                if (this.ErrorStatus == ErrorCode.NoError)
                {
                    lock (m_objectSynchronizeConnect)
                    {
                        m_boolConnected = true;
                    }

                    if(wrongservice)
                    {
                        if (synchronous)
                            throw new ObexException(
                                ErrorCode.WrongService, 
                                "Remote Obex service responded that we are connected to another service than file-browse.");
                        else
                            m_handleAsynchronousError(
                                ErrorCode.WrongService, null);
                    }
                }
            }
            else
            {
                // This branch is reached only when ErrorStatus was already set before connecting,
                // which in practice means the null-stream case.
                if (synchronous)
                    throw new ObexException(ErrorCode.NoConnection, "No connection established to remote Obex service.");
                else
                    m_handleAsynchronousError(ErrorCode.NoConnection, null);
            }
            this.OnConnectEnd();
        }

	 /// <summary>
	 /// Pusha objektet file till OPP-servern
	 /// Används istället för SendFile eftersom det är en engångs-connection som ska göras
        /// </summary>
        /// <param name="streamObex">
        /// Obex stream to use.
        /// </param>
        /// <param name="input">
        /// Stream with some data.
        /// </param>
        /// <param name="filename">
        /// Filename to send the data as.
        /// </param>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        internal void PushToOPP(Stream streamObex, Stream input, string filename, bool synchronous)
        {
            this.ErrorStatus = ErrorCode.NoError;
            
            if (streamObex == null)
            {
                if (synchronous)
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    ArgumentNullException exc = new ArgumentNullException();
                    m_handleAsynchronousError(ErrorCode.SystemError, exc);
                }
            }

            if (this.m_errorConnError == ErrorCode.NoError)
            {

                /*** Do the connect ***/

                ObexMsg connectMsg =
                    new ObexMsg(StatusCode.Connect);

                connectMsg.AddHeader(Header.PRIORITY, new byte[]{(byte)0x10});
                connectMsg.AddHeader(Header.WINDOWSIZE, new byte[]{0});
                connectMsg.AddHeader(Header.BUFFERSIZE, new byte[]{(byte)0xff, (byte)0xff});
                
                try
                {
                    sendMessageSync(streamObex, connectMsg.GetBytes());

                    BigEndianBinaryReader reader = null;
                    reader = new BigEndianBinaryReader(streamObex, Timeout);

                    //Behandla receiven
                    StatusCode response = (StatusCode)reader.ReadOneByte();

                    // The fixed part of the connect reply is 7 bytes: the response byte, the
                    // packet length, two bytes skipped here, and the remote buffer size.
                    // Everything after those 7 bytes is discarded unread.
                    UInt16 packetlength = reader.readBigEndianUInt16();
                    reader.readBigEndianUInt16();
                    UInt16 buffersize = reader.readBigEndianUInt16();

                    reader.ReadByteArray(m_payloadLength(packetlength, 7));

                    MaximumBufferSize = buffersize;
                        
                    // m_handleResponse throws on any response other than success or continue. In
                    // that case the connected flag below is never set.
                    m_handleResponse(response);
                        
                    lock (m_objectSynchronizeConnect)
                    {
                        m_boolConnected = true;
                    }
                }
                catch(ObexTimeoutException)
                {
                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.Timeout, null);

                }
                catch (Exception exc)
                {
                    this.ConnectionError = true;

                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.StreamError, exc);
                }
            } 
            else
            {
                if (synchronous)
                    throw new ObexException(ErrorCode.NoConnection, "No connection established to a remote Obex service.");
                else
                    m_handleAsynchronousError(ErrorCode.NoConnection, null);
            }


            // The file is sent only if the connect succeeded. The session is then closed unless
            // the stream broke or timed out, since a disconnect would fail on that channel anyway.
            if (this.ErrorStatus == ErrorCode.NoError)
                SendFile(input, filename, synchronous, streamObex);

            // Only disconnect if the channel is still usable
            if (this.ErrorStatus != ErrorCode.StreamError &&
                this.ErrorStatus != ErrorCode.Timeout)
                DisconnectFromObexServer(synchronous, streamObex);
        }


        /// <summary>
        /// Cause disconnect from the remote Obex service.
        /// </summary>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        /// <param name="streamObex">
        /// Obex stream to use.
        /// </param>
        internal void DisconnectFromObexServer(bool synchronous, Stream streamObex)
        {
            // This writes the field directly, not through the locked ErrorStatus property.
            this.m_errorConnError = ErrorCode.NoError;

            this.OnDisconnectBegin();

            /********** Connect disconnect using synchronous channel ************/

            if (this.Connected == true)
            {
                /*** Mark connection as dropped. If it fails, it is dropped anyway ***/

                lock (m_objectSynchronizeConnect)
                {
                    // The link is marked dropped before the request is sent. A disconnect that
                    // then fails still leaves the browser disconnected.
                    m_boolConnected = false;
                }

                // A blocking disconnect is refused while other commands are still queued.
                if (synchronous && m_QueueEventQueue.Busy)
                    throw new ObexException(ErrorCode.BadRequest, "There are operations in queue.");

                ObexMsg disconnect = new ObexMsg(StatusCode.Disconnect);

                try
                {
                    sendMessageSync(streamObex, disconnect.GetBytes());

                    BigEndianBinaryReader reader = null;
                    ObexMsg respmessage = null;
                    reader = new BigEndianBinaryReader(streamObex, Timeout);
                    // The reply is read off the stream, but its status is not examined.
                    respmessage = new ObexMsg(streamObex, Timeout);
                }
                catch(ObexTimeoutException)
                {
                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.Timeout, null);
                }
                catch (Exception exc)
                {
                    this.ConnectionError = true;

                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.StreamError, exc);
                }
            }
            else
            {
                if (synchronous)
                    throw new ObexException(ErrorCode.NoConnection, "Not connected to Obex service.");
                else
                    m_handleAsynchronousError(ErrorCode.NoConnection, null);
            }

            this.OnDisconnectEnd();
        }


        /// <summary>
        /// Called after a queue has dispatched a file delete command.
        /// </summary>
        /// <param name="filename">
        /// Filename or directory to delete.
        /// </param>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        /// <param name="streamObex">
        /// Obex stream to use.
        /// </param>
        internal void DeleteFile(string filename, bool synchronous, Stream streamObex)
        {
            this.ErrorStatus = ErrorCode.NoError;

            this.OnDeleteBegin();

            // Check if connected.
            if (this.Connected == true)
            {
                // Names go on the wire as UTF-16 big-endian text followed by a null character. For
                // example, "a.txt" becomes 12 bytes.
                byte[] abytesName = Encoding.BigEndianUnicode.GetBytes(filename + '\x0');
                ObexMsg deleteMessage = new ObexMsg(StatusCode.Delete);

                if (this.m_byteArrayConnID != null)
                    deleteMessage.AddHeader(Header.CONNID, this.m_byteArrayConnID);

                deleteMessage.AddHeader(Header.NAME, abytesName);

                try
                {
                    sendMessageSync(streamObex, deleteMessage.GetBytes());

                    ObexMsg respmessage = null;

                    respmessage = new ObexMsg(streamObex, Timeout);
                        
                    // Any status other than success or continue becomes an ObexException and is
                    // handled by the catch below.
                    if(respmessage != null) m_handleResponse(respmessage.StatusCode);
                }
                catch (ObexException exc)
                {
                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(exc.ErrorCode, null);
                }
                catch (Exception exc)
                {
                    this.ConnectionError = true;

                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.StreamError, exc);
                }
            }
            else
            {
                if (synchronous)
                    throw new ObexException(
                        ErrorCode.NoConnection, "Not connected to Obex service.");
                else
                    m_handleAsynchronousError(ErrorCode.NoConnection, null);
            }

            this.OnDeleteEnd();

            return;

        }


        /// <summary>
        /// Called after a queue has dispatched a directory change request.
        /// </summary>
        /// <param name="filepath">
        /// Directory name to change to.
        /// </param>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        /// <param name="obexStream">
        /// Obex stream to use.
        /// </param>
        internal void SetCurrentDirectory(string filepath, bool synchronous, Stream obexStream)
        {
            this.ErrorStatus = ErrorCode.NoError;

            this.OnSetPathBegin();

            // Check if connected.
            if (this.Connected == true)
            {
                ObexMsg setPath =
                    new ObexMsg(StatusCode.SetPath);

                // UnicodeEncoding(true, false) gives the same big-endian UTF-16 bytes without a
                // byte order mark, matching the other name headers.
                UnicodeEncoding ue = new UnicodeEncoding(true, false);
                byte[] abytesName = ue.GetBytes(filepath + '\x0');
            
                // Flags 3 (back up, do not create) moves to the parent folder and carries no name.
                // Flags 2 enters the named folder without creating it.
                if (filepath.Equals("..")) 
                    setPath.AddHeader(Header.FLAGS, new byte[]{3});
                else
                {
                    setPath.AddHeader(Header.NAME, abytesName);
                    setPath.AddHeader(Header.FLAGS, new byte[]{2});
                }
                
                // The constants byte is always zero.
                setPath.AddHeader(Header.CONSTANTS, new byte[]{0});

                if (this.m_byteArrayConnID != null)
                    setPath.AddHeader(Header.CONNID, this.m_byteArrayConnID);

                try
                {
                    sendMessageSync(obexStream, setPath.GetBytes());

                    ObexMsg respmessage = null;
                    respmessage = new ObexMsg(obexStream, Timeout);
                        
                    if(respmessage != null) m_handleResponse(respmessage.StatusCode);
                }
                catch(ObexTimeoutException)
                {
                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.Timeout, null);
                }
                catch (ObexException exc)
                {
                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(exc.ErrorCode, null);
                }
                catch (Exception exc)
                {
                    this.ConnectionError = true;

                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.StreamError, exc);
                }
            }
            else
            {
                if (synchronous)
                    throw new ObexException(ErrorCode.NoConnection, "Not connected to Obex service.");
                else
                    m_handleAsynchronousError(ErrorCode.NoConnection, null);
            }

            this.OnSetPathEnd();
        }


        /// <summary>
        /// Called after a queue has dispatched a create directory command.
        /// </summary>
        /// <param name="filepath">
        /// Directory to create.
        /// </param>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        /// <param name="obexStream">
        /// Obex stream to use.
        /// </param>
        internal void CreateSubDirectory(string filepath, bool synchronous, Stream obexStream)
        {
            this.ErrorStatus = ErrorCode.NoError;

            this.OnCreateDirectoryStart();

            // Check if connected.
            if (this.Connected == true)
            {
                ObexMsg setPath =
                    new ObexMsg(StatusCode.SetPath);

                UnicodeEncoding ue = new UnicodeEncoding(true, false);
                byte[] abytesName = ue.GetBytes(filepath + '\x0');

                // Flags 0 lets the server create the folder if it is missing, and this SetPath
                // also moves into it.
                setPath.AddHeader(Header.FLAGS, new byte[]{0});
                setPath.AddHeader(Header.NAME, abytesName);
                setPath.AddHeader(Header.CONSTANTS, new byte[]{0});

                if (this.m_byteArrayConnID != null)
                    setPath.AddHeader(Header.CONNID, this.m_byteArrayConnID);

                // The first pass creates and enters the folder. The second pass sends flags 3 with
                // no name to return to the folder the browser started in. The second pass runs
                // only if the first left ErrorStatus at NoError. In blocking mode an exception
                // from the first pass ends the loop.
                for (int i=0; i<2; i++)
                {
                    if (this.ErrorStatus == ErrorCode.NoError)
                    {
                        try
                        {
                            sendMessageSync(obexStream, setPath.GetBytes());

                            ObexMsg respmessage = null;
                            respmessage = new ObexMsg(obexStream, Timeout);
                        
                            if(respmessage != null) m_handleResponse(respmessage.StatusCode);
                        }
                        catch (ObexException exc)
                        {
                            ErrorCode errorCode = exc.ErrorCode;

                            // Refusal codes are reported as CreateFolderDenied in background mode.
                            // In blocking mode the original exception is rethrown, so callers see
                            // the server's own code.
                            switch(errorCode)
                            {
                                case ErrorCode.NotAcceptable:
                                case ErrorCode.Forbidden:
                                case ErrorCode.UnknownObexError:
                                {
                                    errorCode = 
                                        ErrorCode.CreateFolderDenied;
                                    break;
                                }
                            }
                        
                            if (synchronous)
                                throw;
                            else
                                m_handleAsynchronousError(
                                    errorCode, null);
                        }
                        catch (Exception exc)
                        {
                            this.ConnectionError = true;

                            if (synchronous)
                                throw;
                            else
                                m_handleAsynchronousError(ErrorCode.StreamError, exc);
                        }

                        if (i == 0)
                        {
                            // The name and flags are replaced, not added to, so the second request
                            // holds only flags 3, the constants byte and the connection id.
                            setPath.RemoveHeader(Header.FLAGS);
                            setPath.RemoveHeader(Header.NAME);
                            setPath.AddHeader(Header.FLAGS, new byte[]{3});
                        }
                    }
                }
            }
            else
            {
                if (synchronous)
                    throw new ObexException(ErrorCode.NoConnection, "Not connected to Obex service.");
                else
                    m_handleAsynchronousError(ErrorCode.NoConnection, null);
            }

            this.OnCreateDirectoryEnd();
        }


        /// <summary>
        /// Called after a queue has dispatched a get current directory command.
        /// </summary>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        /// <param name="streamObex">
        /// Obex stream to use.
        /// </param>
        internal void GetCurrentDirectory(bool synchronous, Stream streamObex)
        {
            this.ErrorStatus = ErrorCode.NoError;

            this.OnGetPathBegin();

            // Check if connected.
            if (this.Connected == true)
            {
                ObexMsg getMessage = new ObexMsg(StatusCode.GetPath);

                if (this.m_byteArrayConnID != null)
                    getMessage.AddHeader(Header.CONNID, this.m_byteArrayConnID);

                // Fixed bytes sent as the Type header of the listing request.
                getMessage.AddHeader(Header.TYPE, new byte[] {
                                                                 0x00, 0x19, 0x78, 0x2D, 0x6F, 0x62, 0x65, 0x78, 
                                                                 0x2F, 0x66, 0x6F, 0x6C, 0x64, 0x65, 0x72, 0x2D, 
                                                                 0x6C, 0x69, 0x73, 0x74, 0x69, 0x6E, 0x67, 0x00
                                                             }
                );

                // If the request fails, totalData stays empty and the parse below leaves Items
                // unchanged.
                string totalData = "";
                MemoryStream listing = new MemoryStream();

                try
                {
                    sendMessageSync(streamObex, getMessage.GetBytes());

                    ObexMsg respmessage = null;
                    respmessage = new ObexMsg(streamObex, Timeout);

                    if(respmessage != null) m_handleResponse(respmessage.StatusCode);

                    // Collect body data.
                    if(respmessage.HeaderExists(Header.BODY))
                    {
                        byte[] bodyData = respmessage.GetHeader(Header.BODY);
                        // Body chunks are joined as bytes and decoded as UTF-8 once, so a
                        // character split between two packets stays whole.
                        listing.Write(bodyData, 0, bodyData.Length);
                    }

                    // Ask for more data if more is found.
                    while(respmessage.StatusCode == StatusCode.ContinueFinal)
                    {
                        ObexMsg getMessage2 =
                            new ObexMsg(StatusCode.GetPath);
                        
                        sendMessageSync(streamObex, getMessage2.GetBytes());
                        respmessage = new ObexMsg(streamObex, Timeout);
                        
                        // Collect body data.
                        if(respmessage != null && respmessage.HeaderExists(Header.BODY))
                        {
                            byte[] bodyData = respmessage.GetHeader(Header.BODY);
                            listing.Write(bodyData, 0, bodyData.Length);
                        }                        
                    }
                }
                catch(ObexTimeoutException)
                {
                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.Timeout, null);
                }
                catch (ObexException exc)
                {
                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(exc.ErrorCode, null);
                }
                catch (Exception exc)
                {
                    this.ConnectionError = true;

                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.StreamError, exc);
                }

                // The listing is parsed even after a transfer error, using whatever text was
                // collected.
                totalData = new UTF8Encoding().GetString(listing.ToArray());
                try
                {
                    m_extractFileFolder(totalData.Trim());
                }
                catch (System.Xml.XmlException exc)
                {
                    if (synchronous)
                        throw;
                    else
                        OnError(ErrorCode.SystemError, "Xml data is not valid.", exc);
                }        
            }
            else
            {
                if (synchronous)
                    throw new ObexException(ErrorCode.NoConnection, "Not connected to Obex service.");
                else
                    OnError(ErrorCode.NoConnection, "Not connected to Obex service.", null);
            }

            this.OnGetPathEnd();
        }


        /// <summary>
        /// Called after a queue has dispatched a file send command.
        /// </summary>
        /// <param name="input">
        /// Stream of data to send.
        /// </param>
        /// <param name="remoteName">
        /// Filename to send the data as.
        /// </param>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        /// <param name="streamObex">
        /// Obex stream to use.
        /// </param>
        internal void SendFile(Stream input, string remoteName, bool synchronous, Stream streamObex)
        {
            this.ErrorStatus = ErrorCode.NoError;
            // The abort flag is cleared at the start so that an Abort called before this transfer
            // does not cut it short.
            this.Aborted = false;

            if (input == null)
            {
                if (synchronous)
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    ArgumentNullException exc = new ArgumentNullException();
                    m_handleAsynchronousError(ErrorCode.SystemError, exc);
                }
            }


            // -1 means the length is unknown. It switches both the Length header and the chunking
            // below to the unknown-length path.
            long fileLength = -1;
            long filePosition = 0;

            if (this.ErrorStatus == ErrorCode.NoError)
            {
                try
                {
                    // Kolla storlek.
                    fileLength = input.Length;
                    filePosition = input.Position;
                }
                catch (ObjectDisposedException exc)
                {
                    this.ErrorStatus = ErrorCode.SourceLost;
                    filePosition = 0;
                    fileLength = -1;

                    if (synchronous)
                    {
                        throw;
                    }
                    else
                    {
                        m_handleAsynchronousError(ErrorCode.SourceLost, exc);
                    }
                }
                catch (NotSupportedException)
                {
                    filePosition = 0;
                    fileLength = -1;
                }
                catch (Exception exc)
                {
                    filePosition = 0; 
                    fileLength = -1;

                    if (synchronous)
                    {
                        throw;
                    }
                    else
                    {
                        m_handleAsynchronousError(ErrorCode.SystemError, exc);
                    }
                }
            }

            // Check if connected.
            if (this.Connected == true)
            {
                // The Begin event reports the bytes still to send from the current position. With
                // an unknown length, this value is negative.
                this.OnPutFileBegin(0, fileLength - filePosition, input);

                // Start transmitting.
                if (this.ErrorStatus == ErrorCode.NoError)
                {
                    // Startup packets.
                    int packetCount = 0;
                    byte[] abytesNameString = Encoding.BigEndianUnicode.GetBytes(remoteName + '\x0');

                    ObexMsg firstpacket = null;
                    ObexMsg respmessage = null;

                    // Create packet and send it.

                    firstpacket = new ObexMsg(StatusCode.Put);

                    // Add connection ID.
                    if (this.m_byteArrayConnID != null)
                        firstpacket.AddHeader(Header.CONNID, this.m_byteArrayConnID);

                    firstpacket.AddHeader(Header.NAME, abytesNameString);


                    if (fileLength != -1)
                    {
                        // The Length header holds four bytes, so it is sent only when the size is
                        // below 4294967295. Larger files and files of unknown size are sent
                        // without it.
                        if (fileLength < 4294967295)
                        {
                            MemoryStream ms = new MemoryStream();
                            BigEndianBinaryWriter writer = 
                                new BigEndianBinaryWriter(ms);
                                
                            writer.writeBigEndianInt32(
                                Convert.ToUInt32(fileLength));

                            firstpacket.AddHeader(Header.LENGTH, ms.ToArray());
                        }
                    }

                    // Add body to packet and send it.

                    firstpacket.AddHeader(Header.BODY, new Byte[]{});

                    try
                    {
                        sendMessageSync(streamObex, firstpacket.GetBytes());

                        respmessage = new ObexMsg(streamObex, Timeout);
                    }
                    catch (ObexException exc)
                    {
                        if (synchronous)
                        {
                            throw;
                        }
                        else
                        {
                            m_handleAsynchronousError(exc.ErrorCode, null);
                        }
                    }
                    catch (Exception exc)
                    {
                        this.ConnectionError = true;

                        if (synchronous)
                        {
                            throw;
                        }
                        else
                        {
                            m_handleAsynchronousError(ErrorCode.StreamError, exc);
                        }
                    }

                    // Handle response packet.

                    if (this.ErrorStatus == ErrorCode.NoError)
                    {
                        try
                        {
                            if (respmessage != null) 
                                m_handleTransferResponse(respmessage.StatusCode, streamObex, synchronous);
                        }
                        catch
                        {
                            throw;
                        }
                    }

                    bool eofreached = false;
                    byte[] bytesBuffer = null;

                    while (!eofreached && this.ErrorStatus == ErrorCode.NoError)
                    {
                        // Fill a buffer.
                        int bytesRead = 0;
                        // Bytes reserved for headers in each packet, subtracted from the remote
                        // maximum to get the data per packet. For example, "a.txt" gives 12 + 19 =
                        // 31, so a 255-byte maximum leaves 224 data bytes.
                        long maximumBufferSizeWithHeaders = 
                            abytesNameString.Length + 5 + 5 + 3 + 3 + 3;

                        try
                        {
                            if ((fileLength != -1))
                            {
                                // If more than Int32.MaxValue bytes remain, Convert.ToInt32
                                // throws. That exception is caught below as SystemError.
                                int bytesleft = 
                                    Convert.ToInt32(fileLength - filePosition);
                                    
                                // The last chunk is the one that fits in the remaining space, and
                                // it ends the loop. Every earlier chunk is exactly the maximum
                                // size minus the header reserve.
                                if (bytesleft < 
                                    this.MaximumBufferSize 
                                    - maximumBufferSizeWithHeaders)
                                {
                                    bytesRead = bytesleft;
                                    eofreached = true;
                                }
                                else
                                {
                                    bytesRead = 
                                        Convert.ToInt32(
                                            this.MaximumBufferSize - 
                                            maximumBufferSizeWithHeaders);
                                }
                                    
                                bytesBuffer = new byte[bytesRead];
                                input.Read(bytesBuffer, 0, bytesRead);
                                filePosition = filePosition + bytesRead;
                            }
                            else
                            {
                                // File length unknown.
                                bytesBuffer = 
                                    new byte[(int)this.MaximumBufferSize];

                                // With an unknown length, bytes are read one at a time into the
                                // buffer starting at the header-reserve offset. The loop stops
                                // when the buffer is full or Read returns 0.
                                for (int bytePosition = 
                                         (int)maximumBufferSizeWithHeaders; 
                                     bytePosition < this.MaximumBufferSize; 
                                     bytePosition++)
                                {
                                    if ((input.Read(
                                        bytesBuffer, bytePosition, 1) == 0) 
                                        || 
                                        (filePosition == fileLength))
                                    {
                                        eofreached = true;
                                        break;
                                    }

                                    // Read 1 byte.
                                    filePosition = filePosition + 1;
                                    bytesRead = bytesRead + 1;
                                }
                            }

                        }
                        catch (ObjectDisposedException)
                        {
                            if (synchronous)
                            {
                                throw;
                            }
                            else
                            {
                                m_handleAsynchronousError(
                                    ErrorCode.SourceLost, null);
                            }
                        }
                        catch (Exception exc)
                        {
                            if (synchronous)
                            {
                                throw;
                            }
                            else
                            {
                                m_handleAsynchronousError(
                                    ErrorCode.SystemError, exc);
                            }
                        }

                        // Trim byte array if buffer size is smaller than bytes read.
                        if (this.ErrorStatus == ErrorCode.NoError)
                        {
                            // Only the unknown-length path leaves the buffer larger than the data.
                            // The data is copied out from the reserve offset, so with a 31-byte
                            // reserve and 40 bytes read, bytes 31 to 70 become the 40-byte packet
                            // body.
                            if (bytesRead != bytesBuffer.Length)
                            {
                                byte[] tempbytes = new byte[bytesRead];
                                Array.Copy(
                                    bytesBuffer, 
                                    maximumBufferSizeWithHeaders, 
                                    tempbytes, 
                                    0, 
                                    bytesRead);
                                    
                                bytesBuffer = tempbytes;
                            }

                            // Create packet.
                            if (eofreached)
                            {
                                firstpacket = 
                                    new ObexMsg(StatusCode.Delete);
                                    
                                firstpacket.AddHeader(
                                    Header.EOBODY, bytesBuffer);

                                // Add connection ID.
                                if (this.m_byteArrayConnID != null)
                                    firstpacket.AddHeader(
                                        Header.CONNID, this.m_byteArrayConnID);
                            }
                            else
                            {
                                firstpacket = 
                                    new ObexMsg(StatusCode.Put);
                                    
                                // Add connection ID.
                                if (this.m_byteArrayConnID != null)
                                    firstpacket.AddHeader(
                                        Header.CONNID, this.m_byteArrayConnID);

                                firstpacket.AddHeader(
                                    Header.BODY, bytesBuffer);
                            }

                            // Send file packet.
                            try
                            {
                                // Abort is checked once per packet. When it is set, the fixed
                                // three-byte abort packet is sent in place of the data packet, and
                                // ErrorStatus Aborted ends the loop after that reply is read.
                                if (!this.Aborted)
                                    sendMessageSync(
                                        streamObex, firstpacket.GetBytes());
                                else
                                {
                                    ErrorStatus = ErrorCode.Aborted;
                                    sendMessageSync(
                                        streamObex, 
                                        new byte[]{0xFF, 0x00, 0x03});
                                }

                                packetCount += 1;

                                respmessage = 
                                    new ObexMsg(streamObex, Timeout);
                            }
                            catch (ObexException exc)
                            {
                                if (synchronous)
                                {
                                    throw;
                                }
                                else
                                {
                                    m_handleAsynchronousError(
                                        exc.ErrorCode, null);
                                }
                            }
                            catch (Exception exc)
                            {
                                this.ConnectionError = true;

                                if (synchronous)
                                {
                                    throw;
                                }
                                else
                                {
                                    m_handleAsynchronousError(
                                        ErrorCode.StreamError, exc);
                                }
                            }
                        }

                        // Handle response packet.

                        if (this.ErrorStatus == ErrorCode.NoError)
                        {
                            try
                            {
                                if (respmessage != null) 
                                    m_handleTransferResponse(
                                        respmessage.StatusCode, 
                                        streamObex, 
                                        synchronous);
                            }
                            catch
                            {
                                throw;
                            }
                        }

                        // The reported length is never smaller than the position, so with an
                        // unknown length the total simply grows with the bytes sent.
                        this.OnPutFileProgress(
                            filePosition, 
                            (fileLength < filePosition) ? filePosition : fileLength, 
                            input);
                    }
                }
            } 
            else
            {
                if (synchronous)
                {
                    throw new ObexException(
                        ErrorCode.NoConnection, 
                        "Not connected to Obex service.");
                }
                else
                {
                    m_handleAsynchronousError(ErrorCode.NoConnection, null);
                }
            }

            // An abort is reported after the loop, so the caller sees it only after the abort
            // packet has been sent and its reply read.
            if ((this.ErrorStatus == ErrorCode.Aborted))
            {
                if (synchronous)
                {
                    throw new ObexException(
                              ErrorCode.Aborted, "Sending was aborted.");
                }
                else
                {
                    m_handleAsynchronousError(ErrorStatus, null);
                }
            }

            this.OnPutFileEnd(filePosition, fileLength < filePosition ? filePosition : fileLength, input);
        }


        /// <summary>
        /// Called after a queue has dispatched a file receive command.
        /// </summary>
        /// <param name="output">
        /// Stream to receive the data into.
        /// </param>
        /// <param name="remotename">
        /// Filename to receive.
        /// </param>
        /// <param name="synchronous">
        /// Sync or Async?
        /// </param>
        /// <param name="streamObex">
        /// Obex stream to use.
        /// </param>
        internal void ReceiveFile(Stream output, string remotename, bool synchronous, Stream streamObex)
        {
            this.ErrorStatus = ErrorCode.NoError;
            this.Aborted = false;

            if (output == null)
            {
                if (synchronous)
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    ArgumentNullException exc = new ArgumentNullException();
                    m_handleAsynchronousError(ErrorCode.SystemError, exc);
                }
            }


            long filePosition = 0;
            // The Begin event always fires with length -1, because the size is known only once the
            // first reply arrives.
            this.OnGetFileBegin(filePosition, (long)-1, output);

            long fileLength = -1;

            // Check if connected.
            if (this.Connected == true)
            {
                if (this.ErrorStatus == ErrorCode.NoError)
                {
                    // Create a Get-packet.
                    byte[] abytesFilename = Encoding.BigEndianUnicode.GetBytes(remotename + '\x0');

                    ObexMsg getPacket = 
                        new ObexMsg(StatusCode.GetPath);
 
                    if (this.m_byteArrayConnID != null)
                        getPacket.AddHeader(Header.CONNID, this.m_byteArrayConnID);
                    getPacket.AddHeader(Header.NAME, abytesFilename);

                    // Send get packet.
                    ObexMsg respmessage = null;

                    try
                    {
                        sendMessageSync(streamObex, getPacket.GetBytes());

                        respmessage = new ObexMsg(streamObex, Timeout);

                        byte[] sizebytes = respmessage.GetHeader(
                            Header.LENGTH);

                        // The Length header is a four-byte big-endian count. For example, 00 00 01
                        // 00 gives 256. With no header, the length stays -1 in every progress
                        // event.
                        if (sizebytes != null && sizebytes.Length >= 4)
                            fileLength = 
                                Convert.ToInt64(
                                    (sizebytes[0] << 24) 
                                    | (sizebytes[1] << 16) 
                                    | (sizebytes[2] << 8) | (sizebytes[3]));
                        
                        // Proceed with number listening if response packet is ok.
                        while (respmessage!= null &&
                                   (respmessage.StatusCode == StatusCode.ContinueFinal && 
                                   this.ErrorStatus == ErrorCode.NoError))
                        {
                            byte[] bodybytes = respmessage.GetHeader(Header.BODY);

                            if (bodybytes != null)
                            {
                                try
                                {
                                    output.Write(
                                        bodybytes, 
                                        0, 
                                        bodybytes.Length);
                                    
                                    // Progress is taken from output.Position, so an output stream
                                    // that already had data reports positions from that earlier
                                    // offset.
                                    filePosition = output.Position;
                                }
                                catch (Exception exc)
                                {
                                    if (synchronous)
                                    {
                                        throw;
                                    }
                                    else
                                    {
                                        m_handleAsynchronousError(
                                            ErrorCode.SystemError, exc);
                                    }
                                }
                            }

                            this.OnGetFileProgress(filePosition, fileLength, output);

                            if (this.ErrorStatus == ErrorCode.NoError)
                            {
                                getPacket = new ObexMsg(StatusCode.GetPath);

                                // On abort, the fixed abort packet goes out in place of the next
                                // request, and the server's reply to it ends the loop.
                                if (!this.Aborted)
                                    sendMessageSync(
                                        streamObex, getPacket.GetBytes());
                                else
                                    sendMessageSync(
                                        streamObex, 
                                        new byte[]{0xFF, 0x00, 0x03});

                                respmessage = 
                                    new ObexMsg(streamObex, Timeout);
                            }
                        }
                    }
                    catch(ObexTimeoutException)
                    {
                        if (synchronous)
                        {
                            throw;
                        }
                        else
                        {
                            m_handleAsynchronousError(
                                ErrorCode.Timeout, null);
                        }
                    }
                    catch (Exception exc)
                    {
                        if (synchronous)
                        {
                            throw;
                        }
                        else
                        {
                            m_handleAsynchronousError(
                                ErrorCode.StreamError, exc);
                        }
                    }

                    // The last reply decides the outcome. OkFinal may still carry a final chunk in
                    // an end-of-body header.
                    if (respmessage != null)
                    {
                        switch ((int)respmessage.StatusCode)
                        {
                            case (int) StatusCode.OkFinal:
                            {
                                byte[] eofPacket = 
                                    respmessage.GetHeader(Header.EOBODY);
                                    
                                if (eofPacket != null)
                                {
                                    try
                                    {
                                        output.Write(
                                            eofPacket, 0, eofPacket.Length);

                                        filePosition = output.Position;
                                    }
                                    catch (Exception exc)
                                    {
                                        if (synchronous)
                                        {
                                            throw;
                                        }
                                        else
                                        {
                                            m_handleAsynchronousError(
                                                ErrorCode.SystemError, exc);
                                        }
                                    }
                                }
                                break;
                            }

                            case (int) StatusCode.Abort:
                            {
                                // An Abort reply from the server is answered with a fixed
                                // three-byte packet before the error is reported.
                                sendMessageSync(
                                    streamObex, 
                                    new byte[]{0xA0, 0x00, 0x03});

                                if (synchronous)
                                {
                                    throw new ObexException(
                                        ErrorCode.Aborted, 
                                        "Transfer was aborted.");
                                }
                                else
                                {
                                    m_handleAsynchronousError(
                                        ErrorCode.Aborted, null);
                                }

                                break;
                            }

                            case (int) StatusCode.Forbidden:
                            {
                                if (synchronous)
                                {
                                    throw new ObexException(
                                        ErrorCode.SecurityAbort, 
                                        "Transfer was aborted for security reasons.");
                                }
                                else
                                {
                                    m_handleAsynchronousError(
                                        ErrorCode.SecurityAbort, null);
                                }

                                break;
                            }

                            default:
                            {
                                // Any other status goes through m_handleResponse, so failure codes
                                // become the matching ErrorCode.
                                if (respmessage != null)
                                {
                                    try
                                    {
                                        m_handleResponse(respmessage.StatusCode);
                                    }
                                    catch (ObexException exc)
                                    {
                                        if (synchronous)
                                        {
                                            throw;
                                        }
                                        else
                                        {
                                            m_handleAsynchronousError(exc.ErrorCode, null);
                                        }
                                    }
                                }

                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (synchronous)
                {
                    throw new ObexException(
                              ErrorCode.NoConnection, 
                              "Not connected to Obex service.");
                }
                else
                {
                    m_handleAsynchronousError(ErrorCode.NoConnection, null);
                }
            }

            // The final position comes from the output stream, which is left open for the caller.
            if (this.ErrorStatus == ErrorCode.NoError)
            {
                try
                {
                    filePosition = output.Position;
                }
                catch (ObjectDisposedException exc)
                {
                    filePosition = 0;

                    if (synchronous)
                        throw;
                    else
                        m_handleAsynchronousError(ErrorCode.SystemError, exc);
                }
            }

            // The abort flag is checked even when the transfer ended normally, so an Abort that
            // arrives after the last chunk still reports Aborted.
            if (this.Aborted)
            {
                if (synchronous)
                {
                    throw new ObexException(
                        ErrorCode.Aborted, "Transfer was aborted.");
                }
                else
                {
                    m_handleAsynchronousError(ErrorCode.Aborted, null);
                }
            }


            this.OnGetFileEnd(filePosition, fileLength, output);
        }

        #endregion

        #region Error handling and logging.


        /// <summary>
        /// Handle asynchronous and connection errors.
        /// </summary>
        private void m_handleAsynchronousError(ErrorCode error, Exception exc)
        {
            // ErrorStatus is set before the event fires, so a handler and the steps after this
            // call both see the failure and skip the remaining work.
            this.ErrorStatus = error;

            switch (error)
            {
                case ErrorCode.Aborted:
                {
                    OnError(ErrorCode.Aborted, 
                        "Operation was aborted.", 
                        exc);
                    break;
                }
                case ErrorCode.AlreadyConnected:
                {
                    OnError(ErrorCode.AlreadyConnected, 
                        "A connection is already established.", 
                        exc);
                    break;
                }

                case ErrorCode.AlreadyCopying:
                {
                    OnError(ErrorCode.AlreadyCopying, 
                        "A copy operation is already running.", 
                        exc);
                    break;
                }
                
                case ErrorCode.BadRequest:
                {
                    OnError(ErrorCode.BadRequest, "Remote Obex service did not understand request", exc);
                    break;
                }

                case ErrorCode.SecurityAbort:
                {
                    OnError(ErrorCode.SecurityAbort, "File transfer was aborted for security reasons.", exc);
                    break;
                }

                case ErrorCode.DeleteDirectoryFailed:
                {
                    OnError(ErrorCode.DeleteDirectoryFailed, 
                      "The remote Obex server only support deletion of empty folders. Delete the files inside before deleting the folder itself.", 
                      null);
                    break;
                }

                case ErrorCode.DisconnectFailed:
                {
                    OnError(ErrorCode.DisconnectFailed, 
                        "Failed to disconnect from the remote Obex service.", 
                        exc);
                    break;
                }

                case ErrorCode.Forbidden:
                {
                    OnError(ErrorCode.Forbidden, "The request was aborted for security reasons.", exc);
                    break;
                }

                case ErrorCode.InternalServerError:
                {
                    OnError(ErrorCode.InternalServerError, 
                        "Request caused an internal server error on the remote Obex service.This is likely because the remote device do not allow the requested operation.", 
                        exc);
                    break;
                }

                case ErrorCode.CreateFolderDenied:
                {
                    OnError(ErrorCode.CreateFolderDenied, 
                        "Server denied the creation of the new folder", 
                        null);
                    break;
                }

                case ErrorCode.SendDenied:
                {
                    OnError(
                        ErrorCode.SendDenied, 
                        "The file transfer was denied by the device.", 
                        null);
                    break;
                }

                case ErrorCode.NoConnection:
                {
                    OnError(ErrorCode.NoConnection, "No connection established to a remote Obex service.", exc);
                    break;
                }
                
                // NoError raises no event. Codes not listed in this switch (Conflict,
                // NotAcceptable, UnsupportedMediaType, OperationsPending) raise it under their name.
                case ErrorCode.NoError:
                {
                    break;
                }

                default:
                {
                    OnError(error, error.ToString(), exc);
                    break;
                }

                case ErrorCode.SourceLost:
                {
                    OnError(ErrorCode.SourceLost, 
                                "The Stream that provides the data to send was lost.", 
                                exc);
                    break;
                }

                case ErrorCode.NotFound:
                {
                    OnError(ErrorCode.NotFound, "File or folder not found on device.", exc);
                    break;
                }

                case ErrorCode.NotImplemented:
                {
                    OnError(ErrorCode.NotImplemented, 
                        "Requested feature is not implemented on the Obex server running on the remote device.", 
                        exc);
                    break;
                }

                case ErrorCode.ServiceUnavailable:
                {
                    OnError(ErrorCode.ServiceUnavailable, "Service was unavailable from remote device.", exc);
                    break;
                }

                case ErrorCode.StreamError:
                {
                    // A stream error always marks the link as disconnected, whatever operation hit
                    // it.
                    this.ConnectionError = true;
                    OnError(ErrorCode.StreamError, 
                        "The communication with the device was lost. Either the transport layer (e.g. a Stream) was closed or disposed." +
                        "\nIt could also be that the receiving end crashed or ended the connection abruptly.", 
                        exc);
                    break;
                }

                case ErrorCode.SystemError:
                {
                    OnError(ErrorCode.SystemError, 
                        "There was an unknown general error. Check the SystemException property to determine the cause of it.", 
                        exc);
                    break;
                }

                case ErrorCode.Timeout:
                {
                    OnError(ErrorCode.Timeout, "Reading from remote Obex service timed out.", exc);
                    break;
                }

                case ErrorCode.DatabaseFull:
                {
                    OnError(ErrorCode.DatabaseFull, "Device reported it could not handle more data.", exc);
                    break;
                }
                 
                case ErrorCode.UnableToConnect:
                {
                    OnError(ErrorCode.UnableToConnect, "Unable to connect to remote Obex service.", exc);
                    break;
                }

                case ErrorCode.UnknownObexError:
                {
                    OnError(ErrorCode.UnknownObexError, "The Obex service answered something this client does not understand.", exc);
                    break;
                }

                case ErrorCode.WrongService:
                {
                    OnError(ErrorCode.WrongService, "Remote Obex service responded that we are connected to another service than the file-browser.", exc);
                    break;
                }
            }
        }



        private void m_handleTransferResponse(StatusCode response, Stream streamObex, bool synchronous)
        {
            switch ((int) response)
            {
                // A server Abort during upload is acknowledged with the fixed packet. No error is
                // recorded for it here.
                case (int) StatusCode.Abort:
                {
                    sendMessageSync(
                        streamObex, new byte[]{0xA0, 0x00, 0x03});
                
                    break;
                }

                case (int) StatusCode.Forbidden:
                {
                    if (synchronous)
                    {
                        throw new ObexException(
                            ErrorCode.SecurityAbort, 
                            "Transfer was aborted for security reasons.");
                    }
                    else
                    {
                        m_handleAsynchronousError(
                            ErrorCode.SecurityAbort, null);
                    }

                    break;
                }

                default:
                {
                    try
                    {
                        m_handleResponse(response);
                    }
                    catch (ObexException)
                    {
                        // In background mode every other refusal is reported as SendDenied. In
                        // blocking mode the specific exception from m_handleResponse is rethrown.
                        if (synchronous)
                        {
                            throw;
                        }
                        else
                        {
                            m_handleAsynchronousError(
                                ErrorCode.SendDenied, null);
                        }
                    }

                    break;
                }
            }
        }



        /// <summary>
        /// Handle Server Obex responses.
        /// </summary>
        /// <exception cref="ObexException" />
        private void m_handleResponse(StatusCode response)
        {
            // Convert status codes to exceptions.

            switch ((int) response)
            {
                // Only Continue and OK return normally. Every other status becomes an
                // ObexException, and Abort and Conflict also set ErrorStatus before throwing.
                case (int) StatusCode.BadRequest:
                {
                    throw new ObexException(
                              ErrorCode.BadRequest, 
                              "Server did not understand request.");
                }
               case (int) StatusCode.Forbidden:
                {
                    throw new ObexException(
                              ErrorCode.Forbidden, 
                              "Server understood request but refuses to execute.");
                }
                case (int) StatusCode.InternalServerError:
                {
                    throw new ObexException(
                              ErrorCode.InternalServerError, 
                              "Request caused an internal server error.");
                }
                case (int) StatusCode.Notfound:
                {
                    throw new ObexException(
                              ErrorCode.NotFound, 
                              "File or folder not found on remote device.");
                }
                case (int) StatusCode.PreconditionFailed:
                {
                    throw new ObexException(
                              ErrorCode.DeleteDirectoryFailed, 
                              "The remote Obex server only support deletion of empty folders. Delete the files inside before deleting the folder itself.",
                              (Exception)null);
                }
                case (int) StatusCode.NotImplemented:
                {
                    throw new ObexException(
                              ErrorCode.NotImplemented, 
                              "Server have not implemented that operation.");
                }
                case (int) StatusCode.Timeout:
                {
                    throw new ObexException(
                              ErrorCode.Timeout, 
                              "Server did not understand request.");
                }
                case (int) StatusCode.DatabaseFull:
                {
                    throw new ObexException(
                              ErrorCode.DatabaseFull, 
                              "Server could not handle more data.");
                }
                case (int) StatusCode.Unauthorized:
                {
                    throw new ObexException(
                              ErrorCode.Forbidden, 
                              "Server did not understand request.");
                }
                case (int) StatusCode.NotAcceptable:
                {
                    throw new ObexException(
                              ErrorCode.NotAcceptable, 
                              "Server did not accept the transfer request.");
                }
                case (int) StatusCode.UnsupportedMediaType:
                {
                    throw new ObexException(
                              ErrorCode.UnsupportedMediaType, 
                              "Server did not allow this type of media to be " +
                              "stored. This is often due to the device being " +
                              "unable to properly display or output this type of media.");
                }
                case (int) StatusCode.ContinueFinal:
                {
                    break;
                }
                case (int) StatusCode.OkFinal:
                {
                    break;
                }
                case (int) StatusCode.Abort:
                {
                    this.ErrorStatus = ErrorCode.Aborted;
                    throw new ObexException(
                        ErrorCode.Aborted, "Server aborted the operation.");
                }
                case (int) StatusCode.Conflict:
                {
                    this.ErrorStatus = ErrorCode.Conflict;
                    throw new ObexException(
                              ErrorCode.Conflict, 
                              "Operation caused a conflict in server. This " +
                              "can either be due to server being busy or a sharing violation.");
                }
                // An unknown status code is reported as BadRequest, with the raw code in hex in
                // the message. For example, 0x55 appears as "(55)".
                default:
                {
                    throw new ObexException(
                              ErrorCode.BadRequest, 
                              "Remote Obex service answered something we did not understand. " +
                              "(" + String.Format("{0:x2}", (int)response) + ")");
                }
            }
        }

        #endregion

        #region Konvertering av xml till arrayer.

        /// <summary>
        /// Creates list of all files in folder.
        /// </summary>
        /// <param name="xmlData">
        /// Xml with a list of all files and folders.
        /// </param>
        /// <exception cref="System.Xml.XmlException" />
        private void m_extractFileFolder(string xmlData)
        {
            try
            {
                if (xmlData.Length > 0)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    // With no resolver set, a DOCTYPE in the listing is never fetched or resolved.
                    xmldoc.XmlResolver = null;

                    // Everything between the end of the first tag, normally the XML declaration,
                    // and the folder-listing start tag is removed. That drops any DOCTYPE before
                    // parsing. Both the versioned start tag and the plain one are tried. A listing
                    // that starts with its start tag has nothing before it to remove.
                    int closebrace = xmlData.IndexOf(">");
                    int begintag = xmlData.IndexOf("<folder-listing version=\"1.0\">");

                    if (begintag == -1)
                        begintag = xmlData.IndexOf("<folder-listing>");

                    if ((closebrace != -1) && (begintag > closebrace))
                    {
                        xmlData = xmlData.Remove(
                            closebrace + 1, 
                            begintag - (closebrace + 1));
                    }

                    // Remove unwanted trash.

                    int endtag = 
                        xmlData.IndexOf("</folder-listing>") + 
                        "</folder-listing>".Length;
                        
                    xmlData = 
                        xmlData.Remove( 
                            endtag, 
                            xmlData.Length - endtag);

                    // Load data into an xml document and select all folder and file elements.

                    xmldoc.LoadXml(xmlData);

                    XmlNodeList aFolder = xmldoc.GetElementsByTagName("folder");
                    XmlNodeList aFile = xmldoc.GetElementsByTagName("file");

                    // Empty list.

                    lock (m_objectSynchronizeFileFolder)
                    {
                        // The list is cleared only after the document has loaded, so a listing
                        // that fails to parse leaves the previous Items untouched. Folders are
                        // added before files, whatever order the server sent them in.
                        m_ArrayFileFolderList.Clear();

                        // Move all folders/files to list.
                        for (int counterFolder = 0; counterFolder < aFolder.Count; counterFolder++)
                        {
                            if (aFolder.Count > 0)
                            {
                                XmlNode nodeFolder = aFolder.Item(counterFolder);
                                FileFolder tmpListItem = new FileFolder(nodeFolder);
                                m_ArrayFileFolderList.Add(tmpListItem);
                            }
                        }

                        for (int counterFile = 0; counterFile < aFile.Count; counterFile++)
                        {
                            if (aFile.Count > 0)
                            {
                                XmlNode nodeFile = aFile.Item(counterFile);
                                FileFolder tmpListItem = new FileFolder(nodeFile);
                                this.m_ArrayFileFolderList.Add(tmpListItem);
                            }   
                        }                    
                    }
                }
            }
            catch (System.Xml.XmlException)
            {
                throw;
            }
        }

        #endregion

        #region Common send functions.

        /// <summary>
        /// Returns the number of payload bytes that follow a length field
        /// covering the given number of already consumed bytes.
        /// </summary>
        private static int m_payloadLength(UInt16 length, int overhead)
        {
            // A length smaller than the bytes already consumed would make the subtraction
            // negative. It is rejected as BadRequest instead. For example, a length of 3 with an
            // overhead of 3 gives 0 bytes, while a length of 2 throws.
            if (length < overhead)
                throw new ObexException(
                    ErrorCode.BadRequest,
                    "Remote Obex service sent a packet with an invalid length.");
            return length - overhead;
        }

        /// <summary>
        /// Writes a message to the Obex stream and flushes it.
        /// </summary>
        /// <param name="streamObex">
        /// Stream over which the message should be sent.
        /// </param>
        /// <param name="msg">
        /// Message to send.
        /// </param>
        internal void sendMessageSync(Stream streamObex, byte[] msg)
        {
            try
            {
                streamObex.Write(msg, 0, msg.Length);
                // Each message is flushed at once, so the request is on the wire before the reply
                // is read.
                streamObex.Flush();
            }
            catch(ObjectDisposedException)
            {
                throw;
            }
            catch(System.IO.IOException)
            {
                throw;
            }
        }

        #endregion
    }
}
