/*
 * Routes COM events from a source object to .NET delegates, one delegate per event kind such as
 * DataUpdate, SatsUpdate or NtripByteCount. The constructor keeps only the source's connection
 * point container; the first add_ call finds the connection point through Init and creates the
 * helper list. Each add_ call builds a fresh sink helper, registers it with Advise, stores the
 * returned cookie and the delegate in it, and appends it to one list shared by all event kinds.
 * Each remove_ call finds the first helper holding an equal delegate, unregisters it with that
 * cookie, and releases the connection point once the list has no helpers left. Every add_ and
 * remove_ body holds a lock on the provider instance for its whole run.
 */
namespace EvreMex
{
    using System;
    using System.Runtime.InteropServices;
    
    
    internal sealed partial class _IGPSInterfaceEvents_EventProvider : global::EvreMex._IGPSInterfaceEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Source object cast to its connection point container when the provider is built. It is
        /// never cleared, so Init can run again on the same object after the connection point has
        /// been released.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One list of sink helpers shared by every event kind, not one list per event. It is null
        /// until the first add_ call runs Init, and is set back to null when the last helper is
        /// removed, so each remove_ method tests it for null first.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point found by Init. The add_ methods use a null value here as the sign that
        /// Init must run. The remove_ methods set it back to null after releasing it, so the next
        /// add_ call looks it up again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// The cast does a QueryInterface on a COM object. If the object lacks the container
        /// interface, this throws InvalidCastException here and not at the first subscription. No
        /// connection point is looked up yet; that waits for the first add_ call.
        /// </summary>
        public _IGPSInterfaceEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Looks up the event connection point on the stored container and creates an empty helper
        /// list. Callers run it only while holding the instance lock and only when
        /// m_ConnectionPoint is null, so the list is never replaced while it still holds helpers.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            // Interface identifier of the event interface that the connection point must serve,
            // built from its sixteen bytes in System.Guid byte order.
            System.Guid tempGuid = new System.Guid(new byte[] {
                        29,
                        194,
                        198,
                        103,
                        25,
                        157,
                        31,
                        64,
                        186,
                        48,
                        48,
                        97,
                        224,
                        49,
                        202,
                        24});
            // The ComTypes signature of FindConnectionPoint turns a failing HRESULT into an
            // exception. If that happens, m_ConnectionPoint stays null and no list is made, so the
            // next add_ call tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tempConnectionPoint));

            // The list is created only after the lookup succeeds, so a non-null list always goes
            // with a live connection point.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a DataUpdate handler. It registers a new sink helper with the source for each
        /// call, so adding the same delegate twice gives two helpers, two cookies and two calls per
        /// event. Removing that delegate once then takes away only one of them.
        /// </summary>
        public void add_DataUpdate(global::EvreMex._IGPSInterfaceEvents_DataUpdateEventHandler eventSink)
        {
            // The lock on this covers the lazy Init, the Advise call and the list append, so two
            // threads cannot both run Init or add to the list at once. Any other code that locks
            // the provider object contends for the same monitor.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means either that nothing has subscribed yet or that the
                // last helper was removed. In both cases the list is also null, so Init must run
                // before the list is used below.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // Each subscription gets its own helper, and only the one delegate field for this
                // event kind is set on it, so a helper serves exactly one event kind.
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                // Advise registers the helper as a sink and returns the cookie that identifies
                // this registration. If Advise throws, the helper is never added to the list, the
                // finally block still releases the lock, and Init's state is kept for later calls.
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                // The cookie is kept on the helper because Unadvise in the matching remove_ call
                // needs this exact value to detach this registration and no other.
                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // The delegate is stored after Advise returns. remove_DataUpdate matches only
                // helpers whose delegate field is non-null, so a helper added with a null handler
                // is never matched there.
                eventSinkHelper.m_DataUpdateDelegate = eventSink;

                // Appended at the end, so the list keeps subscription order across all event
                // kinds, and removal always finds the earliest matching subscription.
                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                // Exit sits in finally so the monitor is released even when Init or Advise throws
                // a COM exception.
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one DataUpdate handler. Example: after add_DataUpdate(A), add_SatsUpdate(B)
        /// and add_DataUpdate(A), the list is [A1, B, A2]. remove_DataUpdate(A) removes A1, the
        /// first match at index 0, and calls Unadvise with its cookie. Because count was 3, the
        /// connection point stays. Removing B and then A2 leaves an empty list, and only on that
        /// last call is the connection point released.
        /// </summary>
        public void remove_DataUpdate(global::EvreMex._IGPSInterfaceEvents_DataUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no subscription is active, because none was added or the last
                // one was removed. The call then does nothing instead of throwing.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    // Count is read once before the loop. It serves as the loop bound and also as
                    // the test of whether the helper being removed is the last one left.
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            // The cast assumes every list entry is a sink helper; only the add_
                            // methods put entries in the list, and each adds one helper.
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The null check skips helpers created for other event kinds, whose
                            // DataUpdate field was never set. Delegate.Equals matches on the same
                            // target and method, so an equal delegate built again by the caller
                            // also matches.
                            if (((eventSinkHelper.m_DataUpdateDelegate != null) 
                                        && eventSinkHelper.m_DataUpdateDelegate.Equals((eventSink))))
                            {
                                // The helper is removed from the list before Unadvise. If Unadvise
                                // then throws, the list no longer holds this helper, but the
                                // source may still have it registered.
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // A count of 1 means the list held only this helper and is now
                                // empty. Releasing here drops the connection point, and nulling
                                // both fields returns the provider to its state before the first
                                // add_ call.
                                if ((count == 1))
                                {
                                    // ReleaseComObject lowers the runtime callable wrapper's
                                    // reference count on the connection point, so the provider
                                    // lets go of it now instead of waiting for garbage collection.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Break is required: RemoveAt has shifted the later entries down
                                // and count is stale, so going on would skip an entry or index
                                // past the end. It also means one call removes at most one
                                // subscription.
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a SatsUpdate handler by the same steps as add_DataUpdate. The helper goes
        /// into the shared list next to helpers for other event kinds, and it keeps the connection
        /// point alive until it is removed.
        /// </summary>
        public void add_SatsUpdate(global::EvreMex._IGPSInterfaceEvents_SatsUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The first subscription of any event kind triggers Init, so a SatsUpdate handler
                // added after a DataUpdate handler reuses the connection point already found.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                // Every handler gets its own registration with the source. Two SatsUpdate handlers
                // therefore mean two Advise calls and two cookies, not one sink that fans out to
                // both.
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Only the SatsUpdate field is set, so remove_SatsUpdate can find this helper and
                // the remove_ methods for other events skip it.
                eventSinkHelper.m_SatsUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes the first SatsUpdate helper holding an equal delegate. If no helper
        /// matches, or the handler is null, the loop ends with no change, and no exception tells
        /// the caller.
        /// </summary>
        public void remove_SatsUpdate(global::EvreMex._IGPSInterfaceEvents_SatsUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    // Count covers helpers of all event kinds. A SatsUpdate removal releases the
                    // connection point only when no helper of any kind is left.
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // A helper made by a different add_ method has a null SatsUpdate field
                            // and is passed over, even if the same delegate object was stored in
                            // its own field.
                            if (((eventSinkHelper.m_SatsUpdateDelegate != null) 
                                        && eventSinkHelper.m_SatsUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                // The cookie saved at subscription time tells the source which of
                                // possibly several registrations to detach.
                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // Example: with list [B] alone, count is 1. After RemoveAt the
                                // list is empty, so the connection point is released and the next
                                // add_ call runs Init again.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Stops after the first match, so a handler added twice needs two
                                // remove_SatsUpdate calls.
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a RefStationUpdate handler. It runs Init lazily under the instance lock,
        /// calls Advise, keeps the cookie and appends the helper to the shared list.
        /// </summary>
        public void add_RefStationUpdate(global::EvreMex._IGPSInterfaceEvents_RefStationUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Init runs only while the connection point is null; while any helper of any kind
                // is listed, it stays set.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                // The helper is handed to the source as the sink object, so the source calls into
                // it and the helper passes the event on to its stored delegate.
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                eventSinkHelper.m_RefStationUpdateDelegate = eventSink;

                // Because the list is shared, the position of this helper depends on every earlier
                // add_ call of any event kind.
                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one RefStationUpdate handler by a linear scan of the shared list; the cost
        /// grows with the total number of subscriptions of all kinds.
        /// </summary>
        public void remove_RefStationUpdate(global::EvreMex._IGPSInterfaceEvents_RefStationUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    // Taken before any removal, so a value of 1 shows that this call empties the
                    // list.
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only helpers whose RefStationUpdate field holds an equal delegate
                            // qualify.
                            if (((eventSinkHelper.m_RefStationUpdateDelegate != null) 
                                        && eventSinkHelper.m_RefStationUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                // Detaches only this helper's registration; other helpers remain
                                // advised on the same connection point.
                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // When other helpers remain, the connection point and list are
                                // kept as they are for them.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a BatteryUpdate handler with its own helper and cookie. While it is listed,
        /// it keeps the connection point in place.
        /// </summary>
        public void add_BatteryUpdate(global::EvreMex._IGPSInterfaceEvents_BatteryUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The same lazy lookup used by every add_ method; at most one Init call succeeds
                // between releases because the lock covers the check and the call.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                // Advise may call into the source process or thread; it runs while the provider
                // lock is held, so other subscribe and unsubscribe calls wait until it returns.
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Sets the one field that remove_BatteryUpdate matches against.
                eventSinkHelper.m_BatteryUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes the earliest BatteryUpdate helper holding an equal delegate, using its
        /// cookie, and tears down the connection point if that helper was the last one in the list.
        /// </summary>
        public void remove_BatteryUpdate(global::EvreMex._IGPSInterfaceEvents_BatteryUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Removing before any subscription, or after everything was removed, returns at
                // once because the list is null.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Delegate.Equals on a multicast delegate compares its whole
                            // invocation list, so it matches only a helper holding that same
                            // combined delegate.
                            if (((eventSinkHelper.m_BatteryUpdateDelegate != null) 
                                        && eventSinkHelper.m_BatteryUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // Count was read before RemoveAt, so this tests the size before
                                // the removal.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a ModemResponse handler; each call adds one sink registration at the source
        /// and one helper to the shared list.
        /// </summary>
        public void add_ModemResponse(global::EvreMex._IGPSInterfaceEvents_ModemResponseEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means the list is null too, so running Init first keeps
                // the Add below from hitting a null list.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                // The cookie comes back through an out parameter and is copied into the helper
                // right after.
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // The handler is kept by reference on the helper; the provider's list keeps the
                // helper, and so the handler, alive until it is removed.
                eventSinkHelper.m_ModemResponseDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one ModemResponse handler. Example: with list [ModemResponse M, Packet P],
        /// removing M finds it at index 0, calls Unadvise, sees count 2 and keeps the connection
        /// point for P.
        /// </summary>
        public void remove_ModemResponse(global::EvreMex._IGPSInterfaceEvents_ModemResponseEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    // With a non-null but empty list, count is 0 and the loop is skipped.
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Skips helpers of other event kinds and ModemResponse helpers holding
                            // a different delegate.
                            if (((eventSinkHelper.m_ModemResponseDelegate != null) 
                                        && eventSinkHelper.m_ModemResponseDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // Only the removal that empties the list releases the connection
                                // point.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a Packet handler by the shared add_ pattern: lazy Init, Advise, keep the
        /// cookie, append the helper.
        /// </summary>
        public void add_Packet(global::EvreMex._IGPSInterfaceEvents_PacketEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                // Passes the helper as object; the cast to object has no effect on which sink
                // interface the source queries for.
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // remove_Packet later compares against this field only.
                eventSinkHelper.m_PacketDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one Packet handler; a handler that was never added or was already removed
        /// leaves the list unchanged.
        /// </summary>
        public void remove_Packet(global::EvreMex._IGPSInterfaceEvents_PacketEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // A Packet field that is null or holds an unequal delegate means the
                            // scan moves on.
                            if (((eventSinkHelper.m_PacketDelegate != null) 
                                        && eventSinkHelper.m_PacketDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                // Unadvise runs while the lock is held, so no other add_ or
                                // remove_ call can change the list or the connection point during
                                // it.
                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                if ((count == 1))
                                {
                                    // After the release, the container reference remains, so a
                                    // later add_ of any kind can find the connection point again
                                    // through Init.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a DatumRTCMParametersUpdate handler, adding one helper and one advised
        /// registration for each call.
        /// </summary>
        public void add_DatumRTCMParametersUpdate(global::EvreMex._IGPSInterfaceEvents_DatumRTCMParametersUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Init is skipped while earlier subscriptions of any kind are still listed.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Only this field is set; the helper's other delegate fields stay null.
                eventSinkHelper.m_DatumRTCMParametersUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes the first DatumRTCMParametersUpdate helper holding an equal delegate,
        /// detaching it with its cookie and releasing the connection point if it was the only
        /// helper left.
        /// </summary>
        public void remove_DatumRTCMParametersUpdate(global::EvreMex._IGPSInterfaceEvents_DatumRTCMParametersUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // An equal delegate stored in a different event field of another
                            // helper does not count here.
                            if (((eventSinkHelper.m_DatumRTCMParametersUpdateDelegate != null) 
                                        && eventSinkHelper.m_DatumRTCMParametersUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                // Uses the cookie recorded when that same helper was advised.
                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // Example: list [D] alone, count 1. D is removed, Unadvise runs,
                                // and both fields go to null.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a DatumRTCMGridResidualsUpdate handler with its own helper; adding the same
        /// delegate again creates a second, independent registration.
        /// </summary>
        public void add_DatumRTCMGridResidualsUpdate(global::EvreMex._IGPSInterfaceEvents_DatumRTCMGridResidualsUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The lazy Init keeps this add_ call from depending on any earlier subscription
                // having run.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // The helper is tied to this event kind by this one field.
                eventSinkHelper.m_DatumRTCMGridResidualsUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one DatumRTCMGridResidualsUpdate handler; with duplicates, only the one
        /// earliest in the list is removed.
        /// </summary>
        public void remove_DatumRTCMGridResidualsUpdate(global::EvreMex._IGPSInterfaceEvents_DatumRTCMGridResidualsUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Matches on delegate equality within this event field only.
                            if (((eventSinkHelper.m_DatumRTCMGridResidualsUpdateDelegate != null) 
                                        && eventSinkHelper.m_DatumRTCMGridResidualsUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // A count greater than 1 leaves the connection point active for
                                // the remaining helpers.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes an NtripError handler by the same lazy-init, Advise and append steps as the
        /// other add_ methods.
        /// </summary>
        public void add_NtripError(global::EvreMex._IGPSInterfaceEvents_NtripErrorEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The connection point is shared by every event kind, so one lookup serves all of
                // them.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Sets the NtripError field; remove_NtripError matches on it.
                eventSinkHelper.m_NtripErrorDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes the earliest NtripError helper holding an equal delegate. It leaves other
        /// event kinds untouched unless this removal empties the list.
        /// </summary>
        public void remove_NtripError(global::EvreMex._IGPSInterfaceEvents_NtripErrorEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Helpers for other events have a null NtripError field and are
                            // skipped by the null check before Equals is called.
                            if (((eventSinkHelper.m_NtripErrorDelegate != null) 
                                        && eventSinkHelper.m_NtripErrorDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                // The source stops calling this helper once Unadvise succeeds.
                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // Releasing and nulling together keep the rule that the list and
                                // the connection point are either both set or both null.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a GPSTiltDataUpdate handler; each call adds one helper, one cookie and one
        /// source registration.
        /// </summary>
        public void add_GPSTiltDataUpdate(global::EvreMex._IGPSInterfaceEvents_GPSTiltDataUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If an earlier Init threw, the connection point is still null and this call tries
                // the lookup again.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Only the GPSTiltDataUpdate field is filled.
                eventSinkHelper.m_GPSTiltDataUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one GPSTiltDataUpdate handler; a null handler never matches, because Equals
        /// with a null argument returns false.
        /// </summary>
        public void remove_GPSTiltDataUpdate(global::EvreMex._IGPSInterfaceEvents_GPSTiltDataUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The field is tested for null before Equals so that helpers of other
                            // kinds do not throw here.
                            if (((eventSinkHelper.m_GPSTiltDataUpdateDelegate != null) 
                                        && eventSinkHelper.m_GPSTiltDataUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                // Detaches the registration made when this helper was added.
                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a GPSReceiverFileListUpdate handler and adds its helper to the shared list.
        /// </summary>
        public void add_GPSReceiverFileListUpdate(global::EvreMex._IGPSInterfaceEvents_GPSReceiverFileListUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Same lazy Init as every other add_ method.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // The helper now serves GPSReceiverFileListUpdate only.
                eventSinkHelper.m_GPSReceiverFileListUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes the earliest matching GPSReceiverFileListUpdate helper and releases the
        /// connection point only if that helper was the last one.
        /// </summary>
        public void remove_GPSReceiverFileListUpdate(global::EvreMex._IGPSInterfaceEvents_GPSReceiverFileListUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Matches only helpers created by add_GPSReceiverFileListUpdate with
                            // an equal delegate.
                            if (((eventSinkHelper.m_GPSReceiverFileListUpdateDelegate != null) 
                                        && eventSinkHelper.m_GPSReceiverFileListUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // A count of 1 before RemoveAt means the list is now empty.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a GPSSessionListUpdate handler; the lock keeps its Init, Advise and append
        /// from interleaving with other calls.
        /// </summary>
        public void add_GPSSessionListUpdate(global::EvreMex._IGPSInterfaceEvents_GPSSessionListUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Init runs only when nothing is subscribed.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Ties the helper to GPSSessionListUpdate.
                eventSinkHelper.m_GPSSessionListUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one GPSSessionListUpdate handler through the same scan, Unadvise and
        /// last-helper release as the other remove_ methods.
        /// </summary>
        public void remove_GPSSessionListUpdate(global::EvreMex._IGPSInterfaceEvents_GPSSessionListUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Helpers for other events and non-matching delegates are passed over.
                            if (((eventSinkHelper.m_GPSSessionListUpdateDelegate != null) 
                                        && eventSinkHelper.m_GPSSessionListUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                // The cookie identifies this registration among all the
                                // registrations on the connection point.
                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a GPSDataLoggingInfoUpdate handler with its own advised helper.
        /// </summary>
        public void add_GPSDataLoggingInfoUpdate(global::EvreMex._IGPSInterfaceEvents_GPSDataLoggingInfoUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Lazy lookup, as in every add_ method.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Only this event field is set on the new helper.
                eventSinkHelper.m_GPSDataLoggingInfoUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes the earliest GPSDataLoggingInfoUpdate helper holding an equal delegate.
        /// </summary>
        public void remove_GPSDataLoggingInfoUpdate(global::EvreMex._IGPSInterfaceEvents_GPSDataLoggingInfoUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Skips helpers without this delegate set and those holding a
                            // different one.
                            if (((eventSinkHelper.m_GPSDataLoggingInfoUpdateDelegate != null) 
                                        && eventSinkHelper.m_GPSDataLoggingInfoUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // The teardown happens only when this removal empties the shared
                                // list.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a GPSDataLoggingFileStream handler, giving it a separate registration and
        /// cookie.
        /// </summary>
        public void add_GPSDataLoggingFileStream(global::EvreMex._IGPSInterfaceEvents_GPSDataLoggingFileStreamEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Init runs only when no helper of any kind is listed.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // The helper carries only this delegate.
                eventSinkHelper.m_GPSDataLoggingFileStreamDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one GPSDataLoggingFileStream handler; with no match, nothing changes.
        /// </summary>
        public void remove_GPSDataLoggingFileStream(global::EvreMex._IGPSInterfaceEvents_GPSDataLoggingFileStreamEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The first helper holding an equal GPSDataLoggingFileStream delegate
                            // is chosen.
                            if (((eventSinkHelper.m_GPSDataLoggingFileStreamDelegate != null) 
                                        && eventSinkHelper.m_GPSDataLoggingFileStreamDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // If other helpers remain, the connection point is kept.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes a GNSSConnectionUpdate handler by the shared add_ steps.
        /// </summary>
        public void add_GNSSConnectionUpdate(global::EvreMex._IGPSInterfaceEvents_GNSSConnectionUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Same lazy Init as the other add_ methods.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Marks this helper for GNSSConnectionUpdate.
                eventSinkHelper.m_GNSSConnectionUpdateDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes the earliest matching GNSSConnectionUpdate helper and detaches it at the
        /// source.
        /// </summary>
        public void remove_GNSSConnectionUpdate(global::EvreMex._IGPSInterfaceEvents_GNSSConnectionUpdateEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only GNSSConnectionUpdate helpers holding an equal delegate match.
                            if (((eventSinkHelper.m_GNSSConnectionUpdateDelegate != null) 
                                        && eventSinkHelper.m_GNSSConnectionUpdateDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // When this was the last helper, the connection point is released
                                // and the provider returns to its unsubscribed state.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Subscribes an NtripByteCount handler, with one helper and one cookie for each call.
        /// </summary>
        public void add_NtripByteCount(global::EvreMex._IGPSInterfaceEvents_NtripByteCountEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Lazy lookup, as in every add_ method.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = new global::EvreMex._IGPSInterfaceEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(eventSinkHelper)), out cookie);

                eventSinkHelper.m_dwCookie = ((int)(cookie));
                // Only the NtripByteCount field is set.
                eventSinkHelper.m_NtripByteCountDelegate = eventSink;

                this.m_aEventSinkHelpers.Add(((object)(eventSinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Unsubscribes one NtripByteCount handler; duplicates need one call each.
        /// </summary>
        public void remove_NtripByteCount(global::EvreMex._IGPSInterfaceEvents_NtripByteCountEventHandler eventSink)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    if ((0 < count))
                    {
                        for (
                        ; (index < count); 
                            index = (index + 1))
                        {
                            global::EvreMex._IGPSInterfaceEvents_SinkHelper eventSinkHelper = ((global::EvreMex._IGPSInterfaceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Matches on this event field only.
                            if (((eventSinkHelper.m_NtripByteCountDelegate != null) 
                                        && eventSinkHelper.m_NtripByteCountDelegate.Equals((eventSink))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(((int)(index)));

                                this.m_ConnectionPoint.Unadvise(((int)(eventSinkHelper.m_dwCookie)));
                                // Release happens only when the list held just this helper.
                                if ((count == 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(((object)(this)));
            }
        }
        
        /// <summary>
        /// Runs the non-public instance Finalize method found by reflection on this type, then
        /// tells the runtime not to finalize the object again. Calling it does not go through the
        /// remove_ methods, so the helper list is left as it is.
        /// </summary>
        public void Dispose()
        {
            typeof(global::EvreMex._IGPSInterfaceEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // SuppressFinalize keeps the garbage collector from running that cleanup a second time
            // after Dispose.
            System.GC.SuppressFinalize(this);
        }
    }
}
