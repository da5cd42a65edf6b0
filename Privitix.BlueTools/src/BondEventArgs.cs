/*
 * Event data that adds the RemoteDevice involved in a bond event to the base EventType.
 */
namespace Privitix.BlueTools
{
	public class BondEventArgs : BlueToolsEventArgs
	{
		private RemoteDevice bondedDevice;

		internal BondEventArgs(EventType eventType, RemoteDevice bondedDevice) : base(eventType)
		{
			this.bondedDevice = bondedDevice;
		}

		public RemoteDevice BondedDevice 
		{
			get { return bondedDevice; }
		}

	}
}
