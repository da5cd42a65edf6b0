/*
 * Connects .NET delegates to the COM connection point for the IGPSReceiverEvents source interface
 * of the object given to the constructor. The first add_ call runs Init, which looks up the
 * connection point and creates the helper list. Each add_ then registers a new sink helper with
 * Advise and keeps it with its cookie and one delegate. Each remove_ unadvises the first helper
 * holding an equal delegate for that event, and when the last helper goes it releases the
 * connection point so a later add_ starts over. All add_ and remove_ calls lock this instance, so
 * the two shared fields change together.
 */
namespace ValreFen
{
	using System.Runtime.InteropServices;
	using System.Collections;
	
	sealed internal class IGPSReceiverEvents_EventProvider : IGPSReceiverEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Source object cast once in the constructor; Init queries it for the connection point
		/// each time the provider has to reinitialise.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer ;
		/// <summary>
		/// One sink helper per successful add_ call, across all events. It is null before the first
		/// add_ and again after the last helper is removed, so a null list means nothing is
		/// advised.
		/// </summary>
		private ArrayList m_aEventSinkHelpers ;
		/// <summary>
		/// Null until Init runs and again after the last remove_; every add_ tests this field to
		/// decide whether Init must run first.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Must only run while m_ConnectionPoint is null: it replaces the helper list with a new
		/// empty one, so calling it while helpers were still advised would lose their cookies and
		/// they could no longer be unadvised.
		/// </summary>
		private void Init ()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null ;
			// Interface identifier of the event interface, built from raw bytes;
			// FindConnectionPoint matches the source's connection point by this value.
			System.Guid eventsGuid = new System.Guid (new byte []{95, 78, 187, 22, 205, 57, 159, 71, 155, 243, 223, 80, 212, 147, 219, 102});
			// If the container throws here, m_ConnectionPoint stays null and the helper list is
			// not created, so the next add_ tries Init again.
			m_ConnectionPointContainer.FindConnectionPoint (ref eventsGuid, out pCP) ;
			m_ConnectionPoint = pCP;
			// A fresh list is made only after the lookup succeeds, keeping a non-null list paired
			// with a live connection point.
			m_aEventSinkHelpers = new ArrayList () ;
		}

		/// <summary>
		/// Every call adds a separate subscription, even for a delegate already added, so the same
		/// handler given twice gets two helpers and needs two removals.
		/// </summary>
		public void add_NewPosition (IGPSReceiverEvents_NewPositionEventHandler newPositionDelegate)
		{
			// Monitor on this instance serialises every add_ and remove_, so a concurrent remove_
			// cannot release the connection point between the null check and Advise.
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					// Lazy set-up: the first subscription to any event, or the first after
					// everything was removed, finds the connection point again.
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				// The helper itself is handed to the source as the sink object, and the cookie
				// returned is the only handle for later Unadvise. If Advise throws, the helper is
				// never added to the list and the finally block still releases the lock.
				m_ConnectionPoint.Advise (helper, out cookie) ;
				// The cookie is stored on the helper so remove_ can find it again from the
				// matching delegate.
				helper.m_dwCookie = cookie;
				helper.m_NewPositionDelegate = newPositionDelegate;
				// The helper is added only after Advise succeeds, so every listed helper has a
				// valid cookie.
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Removes at most one subscription, the earliest added with an equal delegate for this
		/// event. If nothing matches, nothing changes.
		/// </summary>
		public void remove_NewPosition (IGPSReceiverEvents_NewPositionEventHandler newPositionDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				// A null list means no helpers are advised and no connection point is held, so
				// there is nothing to remove.
				if (m_aEventSinkHelpers != null)
				{
					// The count is taken before the loop. This is harmless because the loop breaks
					// straight after its single RemoveAt.
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						// Helpers registered for other events leave this delegate field null, so
						// the null check skips them before Equals is called.
						if ((helper.m_NewPositionDelegate != null) && (helper.m_NewPositionDelegate.Equals (newPositionDelegate)))
						{
							// The helper is taken out of the list before Unadvise, so if Unadvise
							// throws, the entry is already gone.
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							// numEventSinkHelpers is the count before removal, so a value of 1
							// means the list is now empty. Example: one NewPosition and one
							// NewPDOP handler give a count of 2, so removing one keeps the
							// connection point for the other.
							if (numEventSinkHelpers <= 1)
							{
								// Releases the reference held for the connection point once no
								// helper needs it; both fields are then nulled so the next add_
								// goes through Init.
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							// Stopping here keeps the loop from reading past the shortened list
							// and limits each call to one removal.
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Shares the connection point and helper list with the other events; only the delegate
		/// field set on the helper differs.
		/// </summary>
		public void add_NewConstellationInformation (IGPSReceiverEvents_NewConstellationInformationEventHandler newConstellationInformationDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				// The new helper's other delegate fields are left unset, which is what lets each
				// remove_ skip helpers registered for other events.
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewConstellationInformationDelegate = newConstellationInformationDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Matching uses Equals on the delegate, so a different delegate instance wrapping the same
		/// target and method still counts as equal.
		/// </summary>
		public void remove_NewConstellationInformation (IGPSReceiverEvents_NewConstellationInformationEventHandler newConstellationInformationDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewConstellationInformationDelegate != null) && (helper.m_NewConstellationInformationDelegate.Equals (newConstellationInformationDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							// The count includes helpers for every event, so releasing happens
							// only when this was the last subscription of any kind.
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Same lock, lazy Init and Advise order as the other add_ methods; changing this order
		/// here alone would break the pairing of list and connection point.
		/// </summary>
		public void add_NewCourseAndSpeed (IGPSReceiverEvents_NewCourseAndSpeedEventHandler newCourseAndSpeedDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewCourseAndSpeedDelegate = newCourseAndSpeedDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Removing a delegate that was added more than once takes out only the first copy; each
		/// further copy needs another call.
		/// </summary>
		public void remove_NewCourseAndSpeed (IGPSReceiverEvents_NewCourseAndSpeedEventHandler newCourseAndSpeedDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewCourseAndSpeedDelegate != null) && (helper.m_NewCourseAndSpeedDelegate.Equals (newCourseAndSpeedDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Each call costs a separate Advise on the source, so n subscriptions here mean n
		/// connections.
		/// </summary>
		public void add_NewBatteryLevel (IGPSReceiverEvents_NewBatteryLevelEventHandler newBatteryLevelDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewBatteryLevelDelegate = newBatteryLevelDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Unadvise uses the cookie stored on the matched helper, ending only that helper's
		/// connection.
		/// </summary>
		public void remove_NewBatteryLevel (IGPSReceiverEvents_NewBatteryLevelEventHandler newBatteryLevelDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewBatteryLevelDelegate != null) && (helper.m_NewBatteryLevelDelegate.Equals (newBatteryLevelDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Stores the handler on a new helper. The source reaches it through the helper that was
		/// advised, not directly.
		/// </summary>
		public void add_NewPDOP (IGPSReceiverEvents_NewPDOPEventHandler newPDOPDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewPDOPDelegate = newPDOPDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// If the list is empty but not null, the loop body never runs and nothing is released. The
		/// list only becomes empty through the release branch, which also sets it to null.
		/// </summary>
		public void remove_NewPDOP (IGPSReceiverEvents_NewPDOPEventHandler newPDOPDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewPDOPDelegate != null) && (helper.m_NewPDOPDelegate.Equals (newPDOPDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// If Init or Advise throws, the finally block still exits the monitor, so the provider
		/// stays usable.
		/// </summary>
		public void add_NewGPSStatus (IGPSReceiverEvents_NewGPSStatusEventHandler newGPSStatusDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewGPSStatusDelegate = newGPSStatusDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// The lock is held across Unadvise and the release, so no add_ can Advise on a connection
		/// point that is being released.
		/// </summary>
		public void remove_NewGPSStatus (IGPSReceiverEvents_NewGPSStatusEventHandler newGPSStatusDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewGPSStatusDelegate != null) && (helper.m_NewGPSStatusDelegate.Equals (newGPSStatusDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Uses the same shared helper list as every other event, so helpers of all events sit
		/// together in the order they were added.
		/// </summary>
		public void add_NewDGPSStatus (IGPSReceiverEvents_NewDGPSStatusEventHandler newDGPSStatusDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewDGPSStatusDelegate = newDGPSStatusDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// When a match is found after other helpers, only that index is removed, and the remaining
		/// helpers keep their relative order.
		/// </summary>
		public void remove_NewDGPSStatus (IGPSReceiverEvents_NewDGPSStatusEventHandler newDGPSStatusDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewDGPSStatusDelegate != null) && (helper.m_NewDGPSStatusDelegate.Equals (newDGPSStatusDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Like the other add_ methods, this never checks newErrorDelegate for null before storing
		/// it on the advised helper.
		/// </summary>
		public void add_NewError (IGPSReceiverEvents_NewErrorEventHandler newErrorDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewErrorDelegate = newErrorDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// A stored null delegate never matches, because the null check comes before Equals.
		/// </summary>
		public void remove_NewError (IGPSReceiverEvents_NewErrorEventHandler newErrorDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewErrorDelegate != null) && (helper.m_NewErrorDelegate.Equals (newErrorDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// If m_ConnectionPoint is still set, Init is skipped and the existing helper list is added
		/// to.
		/// </summary>
		public void add_NewDGPSSource (IGPSReceiverEvents_NewDGPSSourceEventHandler newDGPSSourceDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewDGPSSourceDelegate = newDGPSSourceDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// A remove_ before any add_ finds a null list and returns without touching the container.
		/// </summary>
		public void remove_NewDGPSSource (IGPSReceiverEvents_NewDGPSSourceEventHandler newDGPSSourceDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewDGPSSourceDelegate != null) && (helper.m_NewDGPSSourceDelegate.Equals (newDGPSSourceDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// The cookie is copied into the helper right after Advise, before the helper is listed, so
		/// every list entry is complete.
		/// </summary>
		public void add_NewHDOP (IGPSReceiverEvents_NewHDOPEventHandler newHDOPDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewHDOPDelegate = newHDOPDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Breaking after the first match keeps the captured count safe even though RemoveAt
		/// shortens the list.
		/// </summary>
		public void remove_NewHDOP (IGPSReceiverEvents_NewHDOPEventHandler newHDOPDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewHDOPDelegate != null) && (helper.m_NewHDOPDelegate.Equals (newHDOPDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Follows the same subscribe steps as the other add_ methods; only the delegate field on
		/// the new helper differs.
		/// </summary>
		public void add_NewExternalSourceStatus (IGPSReceiverEvents_NewExternalSourceStatusEventHandler newExternalSourceStatusDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewExternalSourceStatusDelegate = newExternalSourceStatusDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// Releasing the connection point here affects all events, which is why it waits until the
		/// helper list is empty.
		/// </summary>
		public void remove_NewExternalSourceStatus (IGPSReceiverEvents_NewExternalSourceStatusEventHandler newExternalSourceStatusDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewExternalSourceStatusDelegate != null) && (helper.m_NewExternalSourceStatusDelegate.Equals (newExternalSourceStatusDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// The connection point is found again only when it is null, so subscriptions that follow
		/// each other reuse the same connection point.
		/// </summary>
		public void add_NewAntennaStatus (IGPSReceiverEvents_NewAntennaStatusEventHandler newAntennaStatusDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init () ;
				}
				IGPSReceiverEvents_SinkHelper helper = new IGPSReceiverEvents_SinkHelper () ;
				int cookie = 0 ;
				m_ConnectionPoint.Advise (helper, out cookie) ;
				helper.m_dwCookie = cookie;
				helper.m_NewAntennaStatusDelegate = newAntennaStatusDelegate;
				m_aEventSinkHelpers.Add (helper);
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// After the final removal both shared fields are null, so the provider is in the same
		/// state as after construction.
		/// </summary>
		public void remove_NewAntennaStatus (IGPSReceiverEvents_NewAntennaStatusEventHandler newAntennaStatusDelegate)
		{
			System.Threading.Monitor.Enter (this) ;
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count ;
					for (int i = 0 ; i < numEventSinkHelpers ; i ++)
					{
						IGPSReceiverEvents_SinkHelper helper = (IGPSReceiverEvents_SinkHelper) m_aEventSinkHelpers [i] ;
						if ((helper.m_NewAntennaStatusDelegate != null) && (helper.m_NewAntennaStatusDelegate.Equals (newAntennaStatusDelegate)))
						{
							m_aEventSinkHelpers.RemoveAt (i) ;
							m_ConnectionPoint.Unadvise (helper.m_dwCookie) ;
							if (numEventSinkHelpers <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint) ;
								m_ConnectionPoint = null ;
								m_aEventSinkHelpers = null ;
							}
							break ;
						}
					}
				}
			}finally{
				System.Threading.Monitor.Exit  (this) ;
			}
		}
		/// <summary>
		/// The cast throws InvalidCastException if the object does not implement
		/// IConnectionPointContainer. No connection point is looked up until the first add_.
		/// </summary>
		public IGPSReceiverEvents_EventProvider (object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container ;
		}
		
		/// <summary>
		/// Does not unadvise helpers or release m_ConnectionPoint itself; it only runs the Finalize
		/// method found by reflection.
		/// </summary>
		public void Dispose ()
		{
			// Looks up the instance method named Finalize, including non-public ones, and calls it
			// on this object with no arguments.
			GetType ().GetMethod ("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke (this, null) ;
			// Tells the collector not to finalize this object again, since Finalize was just run
			// explicitly.
			System.GC.SuppressFinalize (this) ;
		}
	}
}
