using System;
using System.IO;
using Privitix.BlueTools;
using Privitix.Protocols.Obex.FTPClient;
using Privitix.Protocols.Obex.OBEXService;

namespace Tests.Obex
{
	/// <summary>
	/// An OBEX server on a fresh temporary folder and a FileBrowser connected to it through the
	/// Bluetooth stand-in (a remote device's service, as discovery lists it).
	/// </summary>
	internal class ObexRig : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "obex-test-" + Guid.NewGuid().ToString("N"));
		public readonly ObexService Service;
		public readonly Session Session;
		public readonly FileBrowser Browser = new FileBrowser();

		public ObexRig(ObexServiceType type)
		{
			Directory.CreateDirectory(Root);
			Service = new ObexService(type, "OBEX test", "test folder", new ObexFolder("root", Root));
			Service.Start();
			Session = ((RemoteService) Find(type == ObexServiceType.ObexFTP ? ServiceType.OBEXFileTransfer : ServiceType.OBEXObjectPush)).Connect();
			Browser.Timeout = 5000;
		}

		public static Device Device
		{
			get { return Manager.GetManager().Networks[0].DiscoverDevices()[0]; }
		}

		public static Service Find(ServiceType type)
		{
			foreach (Service service in Device.Services)
				if (service.ServiceType.GUID == type.GUID)
					return service;
			return null;
		}

		public string Write(string name, int size)
		{
			byte[] data = new byte[size];
			new Random(size).NextBytes(data);
			File.WriteAllBytes(Path.Combine(Root, name), data);
			return Path.Combine(Root, name);
		}

		public void Dispose()
		{
			Service.Stop();
			Session.Close();
			try {
				Directory.Delete(Root, true);
			} catch (IOException) {
				// an upload left unfinished may still be writing its file
			}
		}
	}
}
