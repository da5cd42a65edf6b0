/*
 * Runs two OBEX round trips against a local folder. First an ObexFTP service serves the folder,
 * and a FileBrowser, reached over a session to the first discovered device's file-transfer
 * service, lists it, creates a folder, and uploads, downloads and deletes a file. Then an Object
 * Push service on an inbox subfolder receives a pushed file, which is read back from disk. Each
 * service is started before its session connects and stopped after that session closes.
 */
using System;
using System.IO;
using System.Text;
using Privitix.BlueTools;
using Privitix.Protocols.Obex.FTPClient;
using Privitix.Protocols.Obex.OBEXService;
using Privitix.Protocols.Obex.ObjectPush;

namespace ObexExample
{
	/// <summary>
	/// Example of the OBEX library: serves a folder with ObexService, browses it with FileBrowser and
	/// pushes a file with ObexObjectPush, over the Bluetooth stand-in (stubs/BlueTools).
	/// Usage: ObexExample.exe [folder]
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			// Without an argument the folder is "obex-example" under the temp path; readme.txt
			// gives the listing at least one entry.
			string root = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "obex-example");
			Directory.CreateDirectory(root);
			File.WriteAllText(Path.Combine(root, "readme.txt"), "Served over OBEX\n");

			ObexService ftp = new ObexService(ObexServiceType.ObexFTP, "OBEX File Transfer", "Survey files", new ObexFolder("root", root));
			ftp.Start();

			// Takes the first network and its first discovered device; an empty list throws.
			Device device = Manager.GetManager().Networks[0].DiscoverDevices()[0];
			Console.WriteLine("Device: " + device.Name + " (" + device.Address + ")");
			Session session = FindService(device, ServiceType.OBEXFileTransfer).Connect();

			FileBrowser browser = new FileBrowser();
			browser.Timeout = 5000;
			browser.Connect(session.Stream);
			browser.GetPath();
			// ToArray iterates a copy of Items, which GetPath filled; folders print in brackets.
			foreach (FileFolder item in browser.Items.ToArray())
				Console.WriteLine("  " + (item.IsFolder ? "[" + item.Name + "]" : item.Name));
			browser.CreateDirectory("reports");
			byte[] data = Encoding.UTF8.GetBytes("Point 1001 612345.120 5834567.890 312.45\n");
			browser.PutFile(new MemoryStream(data), "survey.txt");
			MemoryStream received = new MemoryStream();
			browser.GetFile(received, "survey.txt");
			Console.WriteLine("Downloaded: " + Encoding.UTF8.GetString(received.ToArray()).Trim());
			browser.Delete("survey.txt");
			browser.Disconnect();
			session.Close();
			ftp.Stop();
			Console.WriteLine("Folder now: " + string.Join(", ", Directory.GetFileSystemEntries(root)));

			string inbox = Path.Combine(root, "inbox");
			Directory.CreateDirectory(inbox);
			ObexService opp = new ObexService(ObexServiceType.ObexObjectPush, "OBEX Object Push", "Inbox", new ObexFolder("inbox", inbox));
			opp.Start();
			session = FindService(device, ServiceType.OBEXObjectPush).Connect();
			ObexObjectPush push = new ObexObjectPush(5000);
			push.PushFile(new MemoryStream(data), "point.txt", session.Stream);
			session.Close();
			opp.Stop();
			// The file is read straight from the inbox folder, so this shows what the push service
			// wrote to disk.
			Console.WriteLine("Pushed: " + File.ReadAllText(Path.Combine(inbox, "point.txt")).Trim());
			return 0;
		}

		/// <summary>
		/// Compares service type GUIDs and casts the first match to RemoteService; throws when the
		/// device offers none.
		/// </summary>
		static RemoteService FindService(Device device, ServiceType type)
		{
			foreach (Service service in device.Services)
				if (service.ServiceType.GUID == type.GUID)
					return (RemoteService) service;
			throw new Exception(device.Name + " offers no " + type.GUID);
		}
	}
}
