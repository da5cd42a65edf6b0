// Stand-in of the BlueTools SDK core (stubs/BlueTools): services (local ones that this radio
// advertises, remote ones that a device offers) and remote devices.
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using Privitix.BlueTools.SDP;

namespace Privitix.BlueTools
{
	public class Service : Entity
	{
		[DllImport("BlueTools.dll")]
		static extern void Service_GetServiceType(IntPtr nativeService, byte[] guid);

		internal Service(IntPtr nativeService) : base(nativeService)
		{
		}

		internal static Service Create(IntPtr nativeService)
		{
			if (Entity_IsRemote(nativeService))
				return new RemoteService(nativeService);
			return new Service(nativeService);
		}

		public ServiceType ServiceType
		{
			get {
				byte[] guid = new byte[16];
				Service_GetServiceType(Handle, guid);
				return new ServiceType(new Guid(guid));
			}
		}
	}

	public class RemoteService : Service
	{
		[DllImport("BlueTools.dll")]
		static extern int Service_GetPort(IntPtr nativeService);

		internal RemoteService(IntPtr nativeService) : base(nativeService)
		{
		}

		/// <summary>
		/// Opens a connection to the service.
		/// </summary>
		public Session Connect()
		{
			Network network = Manager.GetManager().Networks[0];
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try {
				socket.Connect(new IPEndPoint(IPAddress.Loopback, Service_GetPort(Handle)));
				socket.Send(Encoding.ASCII.GetBytes(network.Address.ToString()));
			}
			catch (SocketException ex) {
				socket.Close();
				throw new BlueToolsException(ErrorCode.SocketError, "Unable to connect to " + Name + ": " + ex.Message);
			}
			return new Session(network.GetRemoteDevice(Address.HostAddress.ToString()), socket);
		}
	}

	public class LocalService : Service
	{
		[DllImport("BlueTools.dll", CharSet=CharSet.Unicode)]
		static extern IntPtr Service_Create(string name, string address, byte[] guid);
		[DllImport("BlueTools.dll")]
		static extern IntPtr ServiceRecord_Create();

		private ServiceRecord m_serviceRecord;
		internal System.Net.Sockets.TcpListener Listener = null;

		public event BlueToolsEventHandler Advertised;
		public event BlueToolsEventHandler Deadvertised;
		public event BlueToolsEventHandler ClientConnected;
		public event BlueToolsEventHandler ClientDisconnected;

		public LocalService(ServiceType serviceType, string name, string description)
			: base(Service_Create(name, Manager.GetManager().Networks[0].Address.ToString(), serviceType.GUID.ToByteArray()))
		{
			m_serviceRecord = new ServiceRecord(ServiceRecord_Create());
			m_serviceRecord.Attributes[0x0001] = new object[] { serviceType.GUID };
			m_serviceRecord.Attributes[0x0100] = name;
			m_serviceRecord.Attributes[0x0101] = description;
		}

		public ServiceRecord ServiceRecord
		{
			get {
				return m_serviceRecord;
			}
		}

		internal void OnEvent(EventType eventType, BlueToolsEventArgs e)
		{
			BlueToolsEventHandler handler = null;
			switch (eventType) {
				case EventType.Advertised:
					handler = Advertised;
					break;
				case EventType.Deadvertised:
					handler = Deadvertised;
					break;
				case EventType.ClientConnected:
					handler = ClientConnected;
					break;
				case EventType.ClientDisconnected:
					handler = ClientDisconnected;
					break;
			}
			Manager.GetManager().Raise(handler, this, e);
		}
	}

	public class RemoteDevice : Device
	{
		internal RemoteDevice(IntPtr nativeDevice) : base(nativeDevice)
		{
		}
	}
}
