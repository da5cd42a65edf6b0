/*
 * Event data that adds an untyped discovery object to the base EventType; the receiver must check
 * its type.
 */
namespace Privitix.BlueTools
{
	public class DiscoveryEventArgs : BlueToolsEventArgs
	{
		private object discovery;

		internal DiscoveryEventArgs(EventType eventType, object discovery) : base(eventType)
		{
			this.discovery = discovery;
		}
		
		public object Discovery
		{
			get {
				return discovery;
			}
		}
	}
}
