// Stand-in of the BlueTools SDK core (stubs/BlueTools): the stack manager and the local radio.
// The radio and the devices in range are read from a small settings file, BlueTools.devices beside
// this assembly (or the file that BLUETOOLS_DEVICES names): one device a line, "address class name",
// the first line being this machine's own radio. The air is the loopback interface (127.0.0.1).
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Privitix.BlueTools
{
	public class Manager
	{
		private static Manager m_manager = null;
		private static bool m_disposed = false;
		private static object m_lock = new object();
		private Network[] m_networks;
		private Control m_parent = null;

		private Manager()
		{
			string file = Environment.GetEnvironmentVariable("BLUETOOLS_DEVICES");
			if (file == null || file == "")
				file = Path.Combine(Path.GetDirectoryName(typeof(Manager).Assembly.Location), "BlueTools.devices");

			ArrayList devices = new ArrayList();
			foreach (string line in File.ReadAllLines(file)) {
				string s = line.Trim();
				if (s != "" && !s.StartsWith("#"))
					devices.Add(s.Split(new char[] {' ', '\t'}, 3, StringSplitOptions.RemoveEmptyEntries));
			}
			m_networks = new Network[] { new Network((string[][]) devices.ToArray(typeof(string[]))) };
		}

		public static Manager GetManager()
		{
			lock (m_lock) {
				if (m_manager == null) {
					m_manager = new Manager();
					m_disposed = false;
				}
				return m_manager;
			}
		}

		public static bool IsDisposed
		{
			get {
				return m_disposed;
			}
		}

		/// <summary>
		/// Events and stream callbacks run on this control's thread; without one, on the stack's thread.
		/// </summary>
		public Control Parent
		{
			get {
				return m_parent;
			}
			set {
				m_parent = value;
			}
		}

		public Network[] Networks
		{
			get {
				return m_networks;
			}
		}

		public void Dispose()
		{
			lock (m_lock) {
				m_disposed = true;
				m_manager = null;
			}
		}

		internal void Raise(BlueToolsEventHandler handler, object sender, BlueToolsEventArgs e)
		{
			if (handler == null)
				return;
			if (m_parent != null)
				m_parent.Invoke(handler, new object[] { sender, e });
			else
				handler(sender, e);
		}
	}

	/// <summary>
	/// The local radio: its server and the discovery of the devices in range.
	/// </summary>
	public class Network
	{
		[DllImport("BlueTools.dll", CharSet=CharSet.Unicode)]
		static extern IntPtr Device_Create(string name, string address, int deviceClass, bool remote);
		[DllImport("BlueTools.dll")]
		static extern IntPtr List_Create();
		[DllImport("BlueTools.dll")]
		static extern void DeviceList_Add(IntPtr nativeDeviceList, IntPtr nativeDevice);

		// address, device class, name; the first entry is this radio
		private string[][] m_devices;
		private Server m_server;

		internal Network(string[][] devices)
		{
			m_devices = devices;
			m_server = new Server(this);
		}

		public Server Server
		{
			get {
				return m_server;
			}
		}

		public string Name
		{
			get {
				return m_devices[0][2];
			}
		}

		public Address Address
		{
			get {
				return new Address(m_devices[0][0]);
			}
		}

		/// <summary>
		/// Lists the devices in range: those of the settings file after this radio.
		/// </summary>
		public Device[] DiscoverDevices()
		{
			IntPtr list = List_Create();
			for (int i = 1; i < m_devices.Length; i++)
				DeviceList_Add(list, Device_Create(m_devices[i][2], m_devices[i][0], Convert.ToInt32(m_devices[i][1], 16), true));
			return new DeviceList(list).Devices;
		}

		/// <summary>
		/// The device with this address, named as in the settings file (or by its address).
		/// </summary>
		internal RemoteDevice GetRemoteDevice(string address)
		{
			string name = address;
			int deviceClass = 0;
			foreach (string[] device in m_devices) {
				if (new Address(device[0]).Equals(new Address(address))) {
					name = device[2];
					deviceClass = Convert.ToInt32(device[1], 16);
				}
			}
			return new RemoteDevice(Device_Create(name, address, deviceClass, true));
		}
	}
}
