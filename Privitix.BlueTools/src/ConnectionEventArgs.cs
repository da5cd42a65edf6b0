/*
 * Event data that adds the Session of a connection event to the EventType taken from the first
 * argument.
 */
namespace Privitix.BlueTools
{
	public class ConnectionEventArgs : BlueToolsEventArgs
	{
		private Session session;

		internal ConnectionEventArgs(EventType eventType, ConnectionEventType connectionEventType, Session session) : base(eventType)
		{
			this.session = session;
		}

		public Session Session
		{
			get {
				return session;
			}
		}
	}
}
