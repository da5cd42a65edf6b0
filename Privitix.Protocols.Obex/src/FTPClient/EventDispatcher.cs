namespace Privitix.Protocols.Obex.FTPClient
{
	using System;


	/// <summary>
	/// Provides methods for dispatching asynchronous events waiting on events.
	/// </summary>
	internal class EventDispatcher
	{
		private ObexEventArgs m_EventArgs = null;
		private ObexEventHandler m_EventHandler = null;

		/// <summary>
		/// Initialize a new instance of the EventDispatcher class.
		/// </summary>
		/// <param name="obexEvent">
		/// The method that will handle asynchronous events.
		/// </param>
		/// <param name="obexEventArgs">
		/// The arguments for the obex event.
		/// </param>
		public EventDispatcher( ObexEventHandler obexEvent, ObexEventArgs obexEventArgs )
		{
			m_EventArgs = obexEventArgs;
			m_EventHandler = obexEvent;
		}

		/// <summary>
		/// Calls the Event handler with the supplied arguments.
		/// </summary>
		/// <param name="sender">
		/// An object that was the sender of the event.
		/// </param>
		/// <param name="evt">
		/// defines an empty event, to avoid full qualifieds path.
		/// </param>
		internal void Dispatch( object sender, EventArgs evt )
		{
			// The handler may be null. In that case Dispatch does nothing, so it can be posted
			// without first checking for subscribers.
			if (m_EventHandler != null)
				m_EventHandler( sender, m_EventArgs );
		}
	}
}
