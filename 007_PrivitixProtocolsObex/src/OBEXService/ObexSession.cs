using System;
using Privitix.BlueTools;
namespace Privitix.Protocols.Obex.OBEXService
{
	/// <summary>
	/// General interface specification for an OBEX session.
	/// </summary>
	public class ObexSession
	{
		#region Constructors

		/// <summary>
		/// Internal constructor containing OBEX session information.
		/// </summary>
		/// <param name="currentFolder">Current Obex folder</param>
		/// <param name="remoteDevice">Remote Bluetooth device</param>
		internal ObexSession(ObexFolder currentFolder, RemoteDevice remoteDevice)
		{
			// The connection id is derived from the device address, so two sessions with the same
			// device start with the same id. The setter can replace it.
			m_currentObexFolder = currentFolder;
			m_remoteDevice = remoteDevice;
			m_iConnectionID = remoteDevice.Address.GetHashCode();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The current folder of the Object.
		/// </summary>
		public ObexFolder CurrentFolder
		{
			set{m_currentObexFolder = value;}
			get{return m_currentObexFolder;}
			
		}

		/// <summary>
		/// The client buffer size.
		/// </summary>
		public ushort ClientBufferSize
		{
			// Holds the smallest receive window of the client. Being a ushort, it cannot exceed
			// 65535.
			get{return m_clientBufferSize;}
			set{m_clientBufferSize = value;}
		}

		/// <summary>
		/// The remote Bluetooth device.
		/// </summary>
		public RemoteDevice RemoteDevice
		{
			get{return m_remoteDevice;}
			set{m_remoteDevice = value;}
		}

		/// <summary>
		/// Connection id used in as protocol attribute.
		/// </summary>
		public int ConnectionID
		{
			get{return m_iConnectionID;}
			set{m_iConnectionID = value;}
		}



		#endregion
		
		#region Members
		/// <summary>
		/// Obex session current folder.
		/// </summary>
		private ObexFolder m_currentObexFolder;
		
		/// <summary>
		/// Remote Bluetooth device.
		/// </summary>
		private RemoteDevice m_remoteDevice;
		
		/// <summary>
		/// Obex session connection Id.
		/// </summary>
		private int m_iConnectionID;
		
		/// <summary>
		/// Obex smallest recieve window the client has.
		/// </summary>
		private ushort m_clientBufferSize;

		#endregion
	}
}
