/*
 * Exercises the OBEX client against the OBEX server through an ObexRig, where each test gets a
 * fresh temporary root folder, a started server and a connected session stream. Most tests connect
 * a FileBrowser to that stream, call one operation, and then check both what the browser reports
 * and what changed on disk under the rig's Root. Some tests write raw OBEX packets to the same
 * stream and read the response bytes back to check the server's side of the protocol. Errors are
 * checked through the ErrorCode carried by ObexException or by the Error event.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Privitix.Protocols.Obex;
using Privitix.Protocols.Obex.FTPClient;
using Privitix.Protocols.Obex.OBEXService;
using Privitix.Protocols.Obex.ObjectPush;
using Xunit;
using ObexErrorCode = Privitix.Protocols.Obex.ErrorCode;

namespace Tests.Obex
{
	/// <summary>
	/// The OBEX client (FileBrowser, ObexObjectPush) against the OBEX server (ObexService) over the
	/// Bluetooth stand-in.
	/// </summary>
	public class ObexTests
	{
		[Fact]
		public void Connect_and_disconnect()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				rig.Browser.Connect(rig.Session.Stream);
				Assert.True(rig.Browser.Connected);
				rig.Browser.Disconnect();
				Assert.False(rig.Browser.Connected);
			}
		}

		[Fact]
		public void GetPath_lists_the_files_and_folders_of_the_current_folder()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				rig.Write("a.txt", 10);
				Directory.CreateDirectory(Path.Combine(rig.Root, "sub"));
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.GetPath();
				FileFolder[] items = rig.Browser.Items.ToArray();
				// The listing must hold exactly the one file and the one folder, and no other
				// entries.
				Assert.Equal(2, items.Length);
				FileFolder file = Array.Find(items, i => i.Name == "a.txt");
				Assert.False(file.IsFolder);
				// The rig's Write filled the file with 10 random bytes, so the listed size must be
				// 10.
				Assert.Equal(10, file.FileSize);
				Assert.True(Array.Find(items, i => i.Name == "sub").IsFolder);
			}
		}

		[Fact]
		public void GetPath_refused_by_the_server_keeps_the_connection_and_reads_a_listing_without_declaration()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				Directory.CreateDirectory(Path.Combine(rig.Root, "sub"));
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.SetPath("sub");
				// The folder is removed on disk after the server has entered it, so the server's
				// current folder no longer exists when the listing is requested.
				Directory.Delete(Path.Combine(rig.Root, "sub"));
				ObexException e = Assert.Throws<ObexException>(() => rig.Browser.GetPath());
				Assert.Equal(ObexErrorCode.NotFound, e.ErrorCode);
				Assert.True(rig.Browser.Connected);
				// Another server's listing may start at once with its folder-listing tag.
				Reflect.Call(rig.Browser, "m_extractFileFolder", "<folder-listing version=\"1.0\"><file name=\"a.txt\" size=\"3\"/></folder-listing>");
				Assert.Equal("a.txt", rig.Browser.Items[0].Name);
			}
		}

		[Fact]
		public void GetPath_keeps_characters_split_between_packets_whole()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				string[] names = new string[100];
				for (int i = 0; i < names.Length; i++)
					Directory.CreateDirectory(Path.Combine(rig.Root, names[i] = i.ToString("D2") + new string('\u20AC', 84)));
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.GetPath();
				string[] listed = Array.ConvertAll(rig.Browser.Items.ToArray(), i => i.Name);
				// The two-digit prefixes 00 to 99 make an ordinal sort restore the creation order,
				// so the sorted listing can be compared with names element by element.
				Array.Sort(listed, StringComparer.Ordinal);
				Assert.Equal(names, listed);
			}
		}

		[Fact]
		public void SetPath_with_no_name_goes_back_to_the_root()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				Directory.CreateDirectory(Path.Combine(rig.Root, "sub", "deeper"));
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.SetPath("sub");
				rig.Browser.SetPath("deeper");
				Stream stream = rig.Session.Stream;
				// This is a raw SETPATH packet: opcode 0x85, then a two-byte length of 5, then the
				// flags byte and a constants byte. It goes straight to the session stream and
				// bypasses the browser.
				stream.Write(new byte[] { 0x85, 0, 5, 0x02, 0 }, 0, 5);		// flags 2, no NAME header
				// The server must answer with 0xA0 (Success) and a total length of 3, with no
				// headers.
				Assert.Equal(new int[] { 0xA0, 0, 3 }, new int[] { stream.ReadByte(), stream.ReadByte(), stream.ReadByte() });
				rig.Browser.GetPath();
				// Back at the root, the listing shows sub rather than the contents of deeper.
				Assert.Equal("sub", rig.Browser.Items[0].Name);
			}
		}

		[Fact]
		public void SetPath_enters_a_folder_and_goes_back_up_but_not_above_the_root()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				Directory.CreateDirectory(Path.Combine(rig.Root, "sub"));
				File.WriteAllText(Path.Combine(rig.Root, "sub", "inner.txt"), "x");
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.SetPath("sub");
				rig.Browser.GetPath();
				Assert.Equal("inner.txt", rig.Browser.Items[0].Name);
				rig.Browser.SetPath("..");
				rig.Browser.GetPath();
				Assert.Equal("sub", rig.Browser.Items[0].Name);
				// The browser is at the root again at this point, so going up once more must be
				// refused with Forbidden.
				ObexException e = Assert.Throws<ObexException>(() => rig.Browser.SetPath(".."));
				Assert.Equal(ObexErrorCode.Forbidden, e.ErrorCode);
			}
		}

		[Fact]
		public void CreateDirectory_makes_the_folder_and_stays_in_the_current_one()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.CreateDirectory("reports");
				Assert.True(Directory.Exists(Path.Combine(rig.Root, "reports")));
				rig.Browser.GetPath();
				Assert.Equal("reports", rig.Browser.Items[0].Name);
			}
		}

		[Fact]
		public void Delete_removes_a_file_and_reports_a_missing_one()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				string path = rig.Write("old.txt", 5);
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.Delete("old.txt");
				Assert.False(File.Exists(path));
				ObexException e = Assert.Throws<ObexException>(() => rig.Browser.Delete("old.txt"));
				Assert.Equal(ObexErrorCode.NotFound, e.ErrorCode);
			}
		}

		[Fact]
		public void PutFile_uploads_over_several_packets_with_progress()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				byte[] data = new byte[20000];
				new Random(1).NextBytes(data);
				int progress = 0;
				// The handler counts progress events. More than one event for 20000 bytes shows
				// that the upload was sent in several PUT packets.
				rig.Browser.PutFileProgress += delegate { progress++; };
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.PutFile(new MemoryStream(data), "up.bin");
				rig.Browser.Disconnect();
				Assert.True(progress > 1);
				Assert.Equal(data, File.ReadAllBytes(Path.Combine(rig.Root, "up.bin")));
			}
		}

		[Fact]
		public void GetFile_downloads_over_several_packets()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				string path = rig.Write("down.bin", 20000);
				MemoryStream output = new MemoryStream();
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.GetFile(output, "down.bin");
				Assert.Equal(File.ReadAllBytes(path), output.ToArray());
			}
		}

		[Fact]
		public void Abort_stops_an_upload()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				// Abort is called from inside the first progress callback, while PutFile is still
				// sending. When the rig is disposed, it ignores an IOException from a file that is
				// still being written.
				rig.Browser.PutFileProgress += delegate { rig.Browser.Abort(); };
				rig.Browser.Connect(rig.Session.Stream);
				ObexException e = Assert.Throws<ObexException>(() => rig.Browser.PutFile(new MemoryStream(new byte[50000]), "big.bin"));
				Assert.Equal(ObexErrorCode.Aborted, e.ErrorCode);
			}
		}

		[Fact]
		public void Async_operations_raise_their_events_and_errors()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				rig.Write("a.txt", 3);
				ManualResetEvent listed = new ManualResetEvent(false), failed = new ManualResetEvent(false);
				ObexErrorEventArgs error = null;
				rig.Browser.GetPathEnd += delegate { listed.Set(); };
				// The handler stores the event arguments, which may be set on another thread, and
				// then signals. The value is read only after WaitOne has succeeded.
				rig.Browser.Error += delegate(object sender, ObexEventArgs e) { error = (ObexErrorEventArgs) e; failed.Set(); };
				rig.Browser.Connect(rig.Session.Stream);
				rig.Browser.GetPathAsync();
				Assert.True(listed.WaitOne(10000));
				Assert.Equal("a.txt", rig.Browser.Items[0].Name);
				// Before the next async call is started, the test waits for Busy to clear as well.
				// It does not rely on the order in which GetPathEnd is raised and the browser is
				// released.
				Assert.True(SpinWait.SpinUntil(() => !rig.Browser.Busy, 10000));
				rig.Browser.DeleteAsync("missing.txt");
				Assert.True(failed.WaitOne(10000));
				Assert.Equal(ObexErrorCode.NotFound, error.Error);
			}
		}

		[Fact]
		public void ObjectPush_sends_a_file_to_the_push_service()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexObjectPush)) {
				byte[] data = Encoding.UTF8.GetBytes("BEGIN:VCARD\r\nFN:Survey point\r\nEND:VCARD\r\n");
				// ObjectPush uses the push service's session stream directly, with no FileBrowser
				// and no connect step.
				new ObexObjectPush(5000).PushFile(new MemoryStream(data), "point.vcf", rig.Session.Stream);
				Assert.Equal(data, File.ReadAllBytes(Path.Combine(rig.Root, "point.vcf")));
			}
		}

		[Fact]
		public void Server_takes_a_put_without_a_body_as_the_start_of_an_upload()
		{
			using (ObexRig rig = new ObexRig(ObexServiceType.ObexFTP)) {
				rig.Write("keep.txt", 4);
				rig.Browser.Connect(rig.Session.Stream);
				// A first, non-final PUT packet with only a NAME header (as other clients send it).
				byte[] name = Encoding.BigEndianUnicode.GetBytes("keep.txt\0");
				MemoryStream packet = new MemoryStream();
				// The PUT opcode is 0x02 without the final bit, and the length bytes hold only the
				// low byte. For "keep.txt\0", the name is 18 bytes, so the NAME header (0x01) has
				// a length of 21 and the packet a length of 24.
				packet.Write(new byte[] { 0x02, 0, (byte) (6 + name.Length), 0x01, 0, (byte) (3 + name.Length) }, 0, 6);
				packet.Write(name, 0, name.Length);
				Stream stream = rig.Session.Stream;
				stream.Write(packet.ToArray(), 0, (int) packet.Length);
				Assert.Equal(0x90, stream.ReadByte());		// Continue, not the OK of a delete
			}
		}
	}
}
