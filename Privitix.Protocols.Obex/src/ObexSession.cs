/*
 * Holds the per-client state that the server session shares with its handlers: current folder,
 * negotiated buffer size, remote device and connection id, all as plain settable properties.
 */
using Privitix.BlueTools;
using Privitix.Protocols.Obex.OBEXService;



namespace Privitix.Protocols.Obex
{
	/// <summary>
	/// State of one connected OBEX client: current folder, buffer size, device and connection id.
	/// </summary>
	public class ObexSession
	{
		private ObexFolder m_currentObexFolder = null;
		private ushort m_clientBufferSize = (ushort)0;
		private RemoteDevice m_remoteDevice = null;
        private int m_iConnectionID = 0;

		internal ObexSession(ObexFolder currentFolder, RemoteDevice remoteDevice)
		{
			m_currentObexFolder = currentFolder;
			m_remoteDevice = remoteDevice;
            // The connection id is the hash code of the remote device's address, so remoteDevice
            // must be non-null.
            m_iConnectionID = m_remoteDevice.Address.GetHashCode();
        }

		public ObexFolder CurrentFolder
		{
			get{return m_currentObexFolder;}
			set{m_currentObexFolder = value;}
		}

		public ushort ClientBufferSize
		{
			get{return m_clientBufferSize;}
			set{m_clientBufferSize = value;}
		}

		public RemoteDevice RemoteDevice
		{
			get{return m_remoteDevice;}
			set{m_remoteDevice = value;}
		}

        public int ConnectionID
        {
            get { return m_iConnectionID; }
            set { m_iConnectionID = value; }
        }
	}
	
}
