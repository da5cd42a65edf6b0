// Stand-in of the BlueTools SDK core (stubs/BlueTools): the service server of the local radio.
// An advertised service listens on a loopback TCP port; a connecting device first sends its own
// address (17 characters), then the connection is the service's byte stream. When the device
// closes the connection, the service raises ClientDisconnected.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Privitix.BlueTools
{
	public class Server
	{
		[DllImport("BlueTools.dll")]
		static extern int Server_Advertise(IntPtr nativeService, int port);
		[DllImport("BlueTools.dll")]
		static extern void Server_Deadvertise(IntPtr nativeService);

		private Network m_network;

		internal Server(Network network)
		{
			m_network = network;
		}

		public void Advertise(LocalService service)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			service.Listener = listener;
			Server_Advertise(service.Handle, ((IPEndPoint) listener.LocalEndpoint).Port);

			Thread thread = new Thread(new ParameterizedThreadStart(m_accept));
			thread.IsBackground = true;
			thread.Start(service);
			service.OnEvent(EventType.Advertised, new AdvertiseEventArgs(EventType.Advertised, this));
		}

		public void Deadvertise(LocalService service)
		{
			if (service.Listener == null)
				return;
			Server_Deadvertise(service.Handle);
			service.Listener.Stop();
			service.Listener = null;
			service.OnEvent(EventType.Deadvertised, new AdvertiseEventArgs(EventType.Deadvertised, this));
		}

		private void m_accept(object state)
		{
			LocalService service = (LocalService) state;
			TcpListener listener = service.Listener;
			while (true) {
				Socket socket;
				try {
					socket = listener.AcceptSocket();
				}
				catch (Exception) {
					return;		// deadvertised
				}

				try {
					byte[] peer = new byte[17];
					socket.ReceiveTimeout = 5000;
					for (int n = 0; n < peer.Length; ) {
						int read = socket.Receive(peer, n, peer.Length - n, SocketFlags.None);
						if (read == 0)
							throw new IOException("The connecting device sent no address");
						n += read;
					}
					socket.ReceiveTimeout = 0;
					Session session = new Session(m_network.GetRemoteDevice(Encoding.ASCII.GetString(peer)), socket);
					service.OnEvent(EventType.ClientConnected, new ConnectionEventArgs(EventType.ClientConnected, ConnectionEventType.Connected, session));
					Thread watch = new Thread(delegate() {
						session.WaitHangup();
						if (!session.Closed)
							service.OnEvent(EventType.ClientDisconnected, new ConnectionEventArgs(EventType.ClientDisconnected, ConnectionEventType.Disconnected, session));
					});
					watch.IsBackground = true;
					watch.Start();
				}
				catch (Exception ex) {
					Console.WriteLine(ex.Message);
					socket.Close();
				}
			}
		}
	}

	/// <summary>
	/// One service connection: the remote device and the byte stream.
	/// </summary>
	public class Session
	{
		[DllImport("BlueTools.dll")]
		static extern IntPtr Provider_Create(int socket);
		[DllImport("BlueTools.dll")]
		static extern void Provider_WaitHangup(IntPtr provider);

		private RemoteDevice m_remoteDevice;
		private ServiceStream m_stream;
		private IntPtr m_provider;
		private Socket m_socket;
		private bool m_closed = false;

		/// <summary>
		/// The stream works on its own copy of the socket's descriptor; the socket is kept open
		/// with the session (closing it shuts the connection down under Mono).
		/// </summary>
		internal Session(RemoteDevice remoteDevice, Socket socket)
		{
			m_remoteDevice = remoteDevice;
			m_socket = socket;
			m_provider = Provider_Create(socket.Handle.ToInt32());
			m_stream = new ServiceStream(m_provider);
		}

		public RemoteDevice RemoteDevice
		{
			get {
				return m_remoteDevice;
			}
		}

		public Stream Stream
		{
			get {
				if (m_closed)
					throw new ObjectDisposedException("Session");
				return m_stream;
			}
		}

		internal bool Closed
		{
			get {
				return m_closed;
			}
		}

		/// <summary>
		/// Returns when the remote device has closed the connection or this session is closed.
		/// </summary>
		internal void WaitHangup()
		{
			Provider_WaitHangup(m_provider);
		}

		public void Close()
		{
			if (m_closed)
				return;
			m_closed = true;
			m_stream.Close();
			m_socket.Close();
		}
	}
}
