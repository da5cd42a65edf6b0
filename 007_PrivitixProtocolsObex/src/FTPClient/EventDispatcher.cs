using System;

namespace Privitix.Protocols.Obex.FTPClient
{
	/// <summary>
	/// Dispatches ObexEvents for the FTPClient.
	/// </summary>
	internal class EventDispatcher
	{
		/// <summary>
		/// The arguments are fixed at construction, so every Dispatch sends the same ObexEventArgs.
		/// </summary>
		private ObexEventArgs m_EventArgs;
		private ObexEventHandler m_EventHandler;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="obexEvent">ObexEventHandler</param>
        /// <param name="obexEventArgs">ObexEventArgs</param>
		public EventDispatcher(ObexEventHandler obexEvent, ObexEventArgs obexEventArgs)
		{
			m_EventArgs = obexEventArgs;
			m_EventHandler = obexEvent;
		}
		
        /// <summary>
        /// Dispatches the current ObexEventArgs and ObexEventHandler
        /// </summary>
		internal void Dispatch(object sender, EventArgs evt)
		{
			// The evt argument is ignored. With a null handler, Dispatch does nothing.
			if(m_EventHandler != null)
				m_EventHandler(sender, m_EventArgs);
		}
	}
}
