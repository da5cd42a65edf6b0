/*
 * Tests the Bluetooth layer the OBEX code runs on: what a service advertises, and how clients find
 * and connect to it. It also checks how addresses and SDP attributes convert and how a session's
 * stream carries data. Services are looked up by type through ObexRig.Find, so each advertised
 * service is withdrawn before its test ends.
 */
using System;
using System.IO;
using System.Threading;
using Privitix.BlueTools;
using Privitix.BlueTools.SDP;
using Privitix.Protocols.Obex.OBEXService;
using Xunit;

namespace Tests.Obex
{
	/// <summary>
	/// The Bluetooth wrapper Privitix.BlueTools over the stand-in stack.
	/// </summary>
	public class BlueToolsTests
	{
		[Fact]
		public void ObexService_advertises_its_service_until_stopped()
		{
			// The temp folder serves as the FTP root, and nothing is written to it.
			string root = Path.GetTempPath();
			ObexService service = new ObexService(ObexServiceType.ObexFTP, "FTP", "test", new ObexFolder("root", root));
			service.Start();
			Service found = ObexRig.Find(ServiceType.OBEXFileTransfer);
			Assert.Equal("FTP", found.Name);
			service.Stop();
			Assert.Null(ObexRig.Find(ServiceType.OBEXFileTransfer));
			// The record found earlier is still held, but connecting to it fails once the service
			// has stopped.
			Assert.Throws<BlueToolsException>(() => ((RemoteService) found).Connect());
		}

		[Fact]
		public void Address_parses_formats_and_compares()
		{
			// The string is twelve hex digits with a channel after the last colon. The top 16 bits
			// become NAP 0x000A, the low 32 bits become SAP 0x3A100002, and 5 is the channel.
			Address a = new Address("00:0a:3a:10:00:02:5");
			Assert.Equal("00:0A:3A:10:00:02:5", a.ToString());
			Assert.Equal(0x000A, a.NAP);
			Assert.Equal(0x3A100002, a.SAP);
			Assert.Equal(5, a.ServiceChannelNumber);
			// Equality includes the channel. The same host with channel 5 is equal, but the bare
			// host address is not.
			Assert.Equal(new Address(a.HostAddress, 5), a);
			Assert.NotEqual(new Address(0x000A, 0x3A100002), a);
			BlueToolsException e = Assert.Throws<BlueToolsException>(() => new Address("not an address"));
			Assert.Equal(ErrorCode.InvalidAddress, e.ErrorCode);
		}

		[Fact]
		public void Discovery_lists_the_devices_of_the_settings_file()
		{
			// Discovery on the first network returns the two devices from the settings, and index
			// 1 is the remote phone.
			Device[] devices = Manager.GetManager().Networks[0].DiscoverDevices();
			Assert.Equal(2, devices.Length);
			Assert.IsType<RemoteDevice>(devices[1]);
			Assert.Equal("Field phone", devices[1].Name);
			Assert.Equal("00:0A:3A:10:00:03", devices[1].Address.ToString());
			Assert.Equal(DeviceClass.Phone, devices[1].MajorDevice);
			Assert.Equal(DeviceClass.SmartPhone, devices[1].MinorDevice);
		}

		[Fact]
		public void Service_record_attributes_convert_to_and_from_sdp_values()
		{
			LocalService service = new LocalService(ServiceType.OBEXObjectPush, "OPP", "test");
			AttributeList attributes = service.ServiceRecord.Attributes;
			// Attribute 0x0009 is the SDP profile descriptor list: a sequence holding a sequence
			// of the profile's UUID and version 0x0100. The ushort comes back as uint, so values
			// are converted to SDP types on set and back out on get.
			attributes[0x0009] = new object[] { new object[] { service.ServiceType.GUID, (ushort) 0x0100 } };
			object[] profile = (object[]) ((object[]) attributes[0x0009])[0];
			Assert.Equal(ServiceType.OBEXObjectPush.GUID, (Guid) profile[0]);
			Assert.Equal(0x0100u, (uint) profile[1]);
			Assert.Equal(ServiceType.OBEXObjectPush.GUID, service.ServiceRecord.ServiceClassIDList[0].GUID);
			// 0x0100 holds the service name given to the constructor. A double has no SDP type
			// here, so setting one is refused.
			Assert.Equal("OPP", attributes[0x0100]);
			Assert.Throws<SdpException>(() => attributes[0x0200] = 1.5);
		}

		[Fact]
		public void Service_stream_carries_bytes_both_ways_sync_and_async_until_the_client_hangs_up()
		{
			LocalService local = new LocalService(ServiceType.OBEXObjectPush, "echo", "test");
			Session server = null;
			ManualResetEvent connected = new ManualResetEvent(false), disconnected = new ManualResetEvent(false);
			// The server end arrives through ClientConnected on another thread, so the test waits
			// for that event before using it.
			local.ClientConnected += delegate(object sender, BlueToolsEventArgs e) { server = ((ConnectionEventArgs) e).Session; connected.Set(); };
			local.ClientDisconnected += delegate(object sender, BlueToolsEventArgs e) { disconnected.Set(); };
			Network network = Manager.GetManager().Networks[0];
			network.Server.Advertise(local);
			try {
				Session client = ((RemoteService) ObexRig.Find(ServiceType.OBEXObjectPush)).Connect();
				Assert.True(connected.WaitOne(10000));
				Assert.Equal("Penmap handheld", server.RemoteDevice.Name);

				client.Stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
				byte[] buffer = new byte[3];
				// The server reads asynchronously and the client writes synchronously, then the
				// reverse is done with a single byte.
				IAsyncResult read = server.Stream.BeginRead(buffer, 0, 3, null, null);
				Assert.True(read.AsyncWaitHandle.WaitOne(10000));
				Assert.Equal(3, server.Stream.EndRead(read));
				Assert.Equal(new byte[] { 1, 2, 3 }, buffer);

				server.Stream.WriteByte(9);
				Assert.Equal(9, client.Stream.ReadByte());
				// No disconnect within 200 ms shows the session stays up while open. Closing the
				// client raises ClientDisconnected, after which the server's stream is disposed.
				Assert.False(disconnected.WaitOne(200));
				client.Close();
				Assert.True(disconnected.WaitOne(10000));
				Assert.Throws<ObjectDisposedException>(() => server.Stream.ReadByte());
				server.Close();
			}
			finally {
				// The service is withdrawn even on failure, so later lookups for Object Push do
				// not find it.
				network.Server.Deadvertise(local);
			}
		}
	}
}
