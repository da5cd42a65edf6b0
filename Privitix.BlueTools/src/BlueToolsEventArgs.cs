/*
 * Base event data that carries the EventType of a BlueTools event, plus a subclass that also
 * carries the Server an advertise event used.
 */
using System;

namespace Privitix.BlueTools
{
	public class BlueToolsEventArgs : EventArgs
	{
		private EventType eventType;

		internal BlueToolsEventArgs(EventType eventType)
		{
			this.eventType = eventType;
		}

		public EventType EventType
		{
			get {
				return eventType;
			}
		}

	}

	public class AdvertiseEventArgs : BlueToolsEventArgs
	{
		private Server m_server;

		internal AdvertiseEventArgs(EventType eventType, Server usedServer) : base(eventType)
		{
			m_server = usedServer;
		}

		public Server Server
		{
			get { return m_server; }
		}
	}
}
