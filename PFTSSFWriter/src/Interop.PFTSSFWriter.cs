#pragma warning disable CS1591

namespace PFTSSFWriter
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Receives ISSFWriterEvents calls from the COM source. FHidden keeps it out of type library
    /// browsers, and ClassInterfaceType.None means COM sees only the interface it implements. Each
    /// instance is advised once and carries one handler, so the provider holds as many sinks as
    /// there are subscriptions.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ISSFWriterEvents_SinkHelper : ISSFWriterEvents
    {
        
        /// <summary>
        /// Set only by add_NewPositionLogged. It stays null on sinks created for the other three
        /// events, so NewPositionLogged calls on those sinks do nothing.
        /// </summary>
        public ISSFWriterEvents_NewPositionLoggedEventHandler m_NewPositionLoggedDelegate;
        
        /// <summary>
        /// Set only by add_NewError. remove_NewError finds its sink by comparing this field with
        /// the handler it is given.
        /// </summary>
        public ISSFWriterEvents_NewErrorEventHandler m_NewErrorDelegate;
        
        /// <summary>
        /// Set only by add_NewCarrierStatus and matched by remove_NewCarrierStatus in the same way.
        /// </summary>
        public ISSFWriterEvents_NewCarrierStatusEventHandler m_NewCarrierStatusDelegate;
        
        /// <summary>
        /// Set only by add_NewPredictedPostprocessedAccuracy and matched by its remove_
        /// counterpart.
        /// </summary>
        public ISSFWriterEvents_NewPredictedPostprocessedAccuracyEventHandler m_NewPredictedPostprocessedAccuracyDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink. The remove_ methods pass it to
        /// Unadvise so the source stops calling this sink.
        /// </summary>
        public int m_dwCookie;
        
        // Methods
        
        public void NewPositionLogged()
        {
            // Every advised sink receives every event on the interface, so this null check lets a
            // sink made for another event ignore the call. Example: with one NewError handler and
            // one NewPositionLogged handler subscribed, two sinks exist. Each NewPositionLogged
            // call reaches both sinks, but only one of them invokes a delegate.
            if ((this.m_NewPositionLoggedDelegate != null))
            {
                this.m_NewPositionLoggedDelegate();
            }
        }
        
        /// <summary>
        /// Forwards the error code and text unchanged, but only if this sink was created for
        /// NewError.
        /// </summary>
        public void NewError(SSFWriterErrorCode errorCode, string errorString)
        {
            if ((this.m_NewErrorDelegate != null))
            {
                this.m_NewErrorDelegate(errorCode, errorString);
            }
        }
        
        /// <summary>
        /// Passes the status, lock time and text through in the order the source supplied them.
        /// </summary>
        public void NewCarrierStatus(CarrierStatusCode statusCode, int carrierLockTime, string statusString)
        {
            if ((this.m_NewCarrierStatusDelegate != null))
            {
                this.m_NewCarrierStatusDelegate(statusCode, carrierLockTime, statusString);
            }
        }
        
        /// <summary>
        /// Invokes the accuracy handler with the value the source sent; sinks made for other events
        /// drop it.
        /// </summary>
        public void NewPredictedPostprocessedAccuracy(double accuracy)
        {
            if ((this.m_NewPredictedPostprocessedAccuracyDelegate != null))
            {
                this.m_NewPredictedPostprocessedAccuracyDelegate(accuracy);
            }
        }
        
        // Constructors
        
        internal ISSFWriterEvents_SinkHelper()
        {
            // Starts with no cookie and no handlers. The provider fills in the cookie after Advise
            // and then sets exactly one of the four delegates.
            this.m_dwCookie = 0;
            this.m_NewPositionLoggedDelegate = null;
            this.m_NewErrorDelegate = null;
            this.m_NewCarrierStatusDelegate = null;
            this.m_NewPredictedPostprocessedAccuracyDelegate = null;
        }
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegate types out of COM's view; they are used only by .NET
    /// subscribers and stored in the sink helper. This one takes no arguments, matching the
    /// parameterless NewPositionLogged event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISSFWriterEvents_NewPositionLoggedEventHandler();

    /// <summary>
    /// Mirrors ISSFWriterEvents.NewError, with the error text marshaled as a BSTR.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISSFWriterEvents_NewErrorEventHandler([In()] SSFWriterErrorCode ErrorCode, [In()] [MarshalAs(UnmanagedType.BStr)] string ErrorString);

    /// <summary>
    /// Mirrors NewCarrierStatus: a status code, an int lock time and a BSTR description.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISSFWriterEvents_NewCarrierStatusEventHandler(CarrierStatusCode StatusCode, int CarrierLockTime, [MarshalAs(UnmanagedType.BStr)] string StatusString);

    /// <summary>
    /// Mirrors NewPredictedPostprocessedAccuracy, carrying a single double.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISSFWriterEvents_NewPredictedPostprocessedAccuracyEventHandler(double PPA);
    
    internal sealed partial class ISSFWriterEvents_EventProvider : ISSFWriterEvents_Event, IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor and kept for the life of the provider. Init can run again
        /// after the connection point has been released, and it uses this field each time.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per active subscription across all four events. It is null until
        /// the first add_ call and is set back to null when the last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not connected. Every add_ method checks it and calls Init first, and removing
        /// the last sink releases it and clears it.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        // Methods
        
        private void Init()
        {
            // Called only from add_ methods, and only when no connection point is held. Each call
            // starts a fresh connection and a fresh sink list.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The sixteen bytes form the interface ID passed to FindConnectionPoint; the
            // Guid(byte[]) constructor requires exactly sixteen.
            System.Guid eventsInterfaceId = new System.Guid(new byte[] {
                    189,
                    5,
                    229,
                    35,
                    151,
                    88,
                    137,
                    65,
                    182,
                    185,
                    78,
                    133,
                    236,
                    117,
                    217,
                    197});
            // The ID goes in by ref and the connection point comes back through the out parameter.
            // If the call throws, m_ConnectionPoint stays null and the add_ method that called
            // Init does not advise anything.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterfaceId, out connectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint));
            // A new list is created here, so no sink from an earlier connection is carried over.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Synchronized locks on this instance. As a result, all eight add_ and remove_ methods run
        /// one at a time against the shared connection point and sink list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
        public void add_NewPositionLogged(ISSFWriterEvents_NewPositionLoggedEventHandler handler)
        {
            // Connects lazily: a null connection point means either this is the first subscription
            // or the last one was removed earlier.
            if ((this.m_ConnectionPoint == null))
            {
                this.Init();
            }
            // A new sink is made on every call. Adding the same handler twice therefore advises
            // two sinks, and the handler runs twice per event.
            ISSFWriterEvents_SinkHelper sinkHelper = new ISSFWriterEvents_SinkHelper();
            int cookie = 0;
            // Advise hands the sink to the COM source and returns the cookie. The delegate is set
            // only after this call, so an event the source sends in between finds a null delegate
            // and is ignored.
            this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
            sinkHelper.m_dwCookie = cookie;
            sinkHelper.m_NewPositionLoggedDelegate = handler;
            // Recorded so the matching remove_ method can find the sink, unadvise it by its cookie
            // and drop it.
            this.m_aEventSinkHelpers.Add(sinkHelper);
        }
        
        /// <summary>
        /// Removes the first sink whose NewPositionLogged delegate equals the handler. Delegate
        /// equality compares target and method, so a newly created delegate for the same method on
        /// the same object still matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
        public void remove_NewPositionLogged(ISSFWriterEvents_NewPositionLoggedEventHandler handler)
        {
            // A null list means nothing is subscribed, so removal does nothing. An unknown handler
            // likewise falls through the loop with no change.
            if ((this.m_aEventSinkHelpers != null))
            {
                // Count is read before any removal. The loop never continues after RemoveAt, so
                // this stale bound is never used against the shorter list.
                int count = this.m_aEventSinkHelpers.Count;
                for (int index = 0; (index < count); index = (index + 1))
                {
                    ISSFWriterEvents_SinkHelper sinkHelper = ((ISSFWriterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                    if (((sinkHelper.m_NewPositionLoggedDelegate != null) 
                                && sinkHelper.m_NewPositionLoggedDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // count is the size before RemoveAt, so count <= 1 means the list is now
                        // empty. Example: with one subscriber, count is 1, so after unadvising it
                        // the connection point is released and both fields are set to null. With
                        // three subscribers, count is 3 and the connection stays open.
                        if ((count <= 1))
                        {
                            // Drops the runtime wrapper's reference to the connection point.
                            // Clearing the field afterwards makes the next add_ call run Init
                            // again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        // Stops at the first match. If the same handler was added twice, one
                        // remove_ call unsubscribes only one of its two sinks.
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same steps as add_NewPositionLogged, except the handler goes into the sink's NewError
        /// slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
        public void add_NewError(ISSFWriterEvents_NewErrorEventHandler handler)
        {
            if ((this.m_ConnectionPoint == null))
            {
                this.Init();
            }
            ISSFWriterEvents_SinkHelper sinkHelper = new ISSFWriterEvents_SinkHelper();
            int cookie = 0;
            this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
            sinkHelper.m_dwCookie = cookie;
            sinkHelper.m_NewErrorDelegate = handler;
            this.m_aEventSinkHelpers.Add(sinkHelper);
        }
        
        /// <summary>
        /// Matches only sinks whose NewError delegate equals the handler. It also releases the
        /// connection point if the removed sink was the last one of any kind.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
        public void remove_NewError(ISSFWriterEvents_NewErrorEventHandler handler)
        {
            if ((this.m_aEventSinkHelpers != null))
            {
                int count = this.m_aEventSinkHelpers.Count;
                for (int index = 0; (index < count); index = (index + 1))
                {
                    ISSFWriterEvents_SinkHelper sinkHelper = ((ISSFWriterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                    if (((sinkHelper.m_NewErrorDelegate != null) 
                                && sinkHelper.m_NewErrorDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The last-sink test counts sinks for all four events, so the connection
                        // stays open while any other event still has a subscriber.
                        if ((count <= 1))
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
        
        /// <summary>
        /// Same lazy connect and per-handler sink as the other add_ methods, filling the carrier
        /// status slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
        public void add_NewCarrierStatus(ISSFWriterEvents_NewCarrierStatusEventHandler handler)
        {
            if ((this.m_ConnectionPoint == null))
            {
                this.Init();
            }
            ISSFWriterEvents_SinkHelper sinkHelper = new ISSFWriterEvents_SinkHelper();
            int cookie = 0;
            this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
            sinkHelper.m_dwCookie = cookie;
            sinkHelper.m_NewCarrierStatusDelegate = handler;
            this.m_aEventSinkHelpers.Add(sinkHelper);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
        public void remove_NewCarrierStatus(ISSFWriterEvents_NewCarrierStatusEventHandler handler)
        {
            if ((this.m_aEventSinkHelpers != null))
            {
                int count = this.m_aEventSinkHelpers.Count;
                for (int index = 0; (index < count); index = (index + 1))
                {
                    ISSFWriterEvents_SinkHelper sinkHelper = ((ISSFWriterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                    // Sinks created for the other events have null here; the null test skips them
                    // before Equals is called.
                    if (((sinkHelper.m_NewCarrierStatusDelegate != null) 
                                && sinkHelper.m_NewCarrierStatusDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if ((count <= 1))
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
        
        /// <summary>
        /// Subscribes an accuracy handler the same way; the sink it creates ignores the other three
        /// events.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
        public void add_NewPredictedPostprocessedAccuracy(ISSFWriterEvents_NewPredictedPostprocessedAccuracyEventHandler handler)
        {
            if ((this.m_ConnectionPoint == null))
            {
                this.Init();
            }
            ISSFWriterEvents_SinkHelper sinkHelper = new ISSFWriterEvents_SinkHelper();
            int cookie = 0;
            this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
            sinkHelper.m_dwCookie = cookie;
            sinkHelper.m_NewPredictedPostprocessedAccuracyDelegate = handler;
            this.m_aEventSinkHelpers.Add(sinkHelper);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
        public void remove_NewPredictedPostprocessedAccuracy(ISSFWriterEvents_NewPredictedPostprocessedAccuracyEventHandler handler)
        {
            if ((this.m_aEventSinkHelpers != null))
            {
                int count = this.m_aEventSinkHelpers.Count;
                for (int index = 0; (index < count); index = (index + 1))
                {
                    ISSFWriterEvents_SinkHelper sinkHelper = ((ISSFWriterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                    // Compares only the accuracy delegate, so a handler subscribed to a different
                    // event is never removed by this method.
                    if (((sinkHelper.m_NewPredictedPostprocessedAccuracyDelegate != null) 
                                && sinkHelper.m_NewPredictedPostprocessedAccuracyDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if ((count <= 1))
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
        
        // Constructors
        
        public ISSFWriterEvents_EventProvider(object connectionPointContainer)
        {
            // Casting a COM object to IConnectionPointContainer queries the object for that
            // interface and throws if it is not supported. No connection is made until the first
            // add_ call.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(connectionPointContainer));
        }
        
        /// <summary>
        /// Finds the instance's non-public Finalize method by reflection and invokes it directly.
        /// It then suppresses finalization so the garbage collector does not run Finalize a second
        /// time.
        /// </summary>
        public void Dispose()
        {
            this.GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Methods are numbered 0 to 9. None uses int.MaxValue, far outside that range. These values go
    /// into SetAntennaSettings and come back from GetAntennaSettings.
    /// </summary>
    public enum AntennaMeasurementMethod
    {
        
        pfAntennaMeasurementMethod0 = 0,
        
        pfAntennaMeasurementMethod1 = 1,
        
        pfAntennaMeasurementMethod2 = 2,
        
        pfAntennaMeasurementMethod3 = 3,
        
        pfAntennaMeasurementMethod4 = 4,
        
        pfAntennaMeasurementMethod5 = 5,
        
        pfAntennaMeasurementMethod6 = 6,
        
        pfAntennaMeasurementMethod7 = 7,
        
        pfAntennaMeasurementMethod8 = 8,
        
        pfAntennaMeasurementMethod9 = 9,
        
        pfAntennaMeasurementMethodNone = 2147483647,
    }
    
    /// <summary>
    /// Values rise as the distance band shrinks, from 200 km or more at 0 to under 10 km at 4.
    /// </summary>
    public enum BaseDistance
    {
        
        pf200kmOrMore = 0,
        
        pfLessThan200km = 1,
        
        pfLessThan80km = 2,
        
        pfLessThan25km = 3,
        
        pfLessThan10km = 4,
    }
    
    /// <summary>
    /// Reported both by the NewCarrierStatus event and by GetCarrierStatus.
    /// </summary>
    public enum CarrierStatusCode
    {
        
        pfCarrierDisabled = 0,
        
        pfCarrierHasLock = 1,
        
        pfCarrierNoLock = 2,
    }
    
    /// <summary>
    /// The value passed to StartFeature.
    /// </summary>
    public enum FeatureType
    {
        
        pfPointFeature = 0,
        
        pfLineFeature = 1,
        
        pfAreaFeature = 2,
    }
    
    /// <summary>
    /// Dual interface, so callers can bind through the vtable or through IDispatch using the
    /// DispIds. Fifteen of its twenty methods return an SSFWriterErrorCode. The other five return a
    /// bool or an int, and two of those also fill out parameters.
    /// </summary>
    [Guid("521FF6B7-8874-405F-AA3B-C7EE0B0E63E4")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ISSFWriter
    {
        /// <summary>
        /// The receiver is marshaled as a raw IUnknown, so any COM object can be passed without a
        /// typed interface.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(57)]
        SSFWriterErrorCode AttachToGPSReceiverObject([In()] [MarshalAs(UnmanagedType.IUnknown)] object Receiver);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(58)]
        SSFWriterErrorCode DetachFromGPSReceiverObject();
        
        /// <summary>
        /// Directory and file name travel as two separate BSTRs, and AppendSSFFile takes the same
        /// pair.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(59)]
        SSFWriterErrorCode StartSSFFile([In()] [MarshalAs(UnmanagedType.BStr)] string Directory, [In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(60)]
        SSFWriterErrorCode EndSSFFile();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(61)]
        bool IsSSFFileInProgress();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(62)]
        SSFWriterErrorCode StartFeature([In()] FeatureType Type);
        
        /// <summary>
        /// EndFeature takes a comment string; CancelFeature takes no arguments.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(63)]
        SSFWriterErrorCode EndFeature([In()] [MarshalAs(UnmanagedType.BStr)] string Comment);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(64)]
        SSFWriterErrorCode CancelFeature();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(65)]
        bool IsFeatureInProgress();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(66)]
        int NumberOfPositionsLoggedInFeature();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(67)]
        SSFWriterErrorCode AppendSSFFile([In()] [MarshalAs(UnmanagedType.BStr)] string Directory, [In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// The point offset methods take a bearing plus either horizontal and vertical distances or
        /// a slope distance and inclination, all as single-precision floats.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(68)]
        SSFWriterErrorCode WritePointHVOffset([In()] float Bearing, [In()] float HorizontalDistance, [In()] float VerticalDistance);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(69)]
        SSFWriterErrorCode WritePointSIOffset([In()] float Bearing, [In()] float SlopeDistance, [In()] float Inclination);
        
        /// <summary>
        /// The line and area forms replace the bearing with a PFOffsetDirection of left or right.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(70)]
        SSFWriterErrorCode WriteLineAreaHVOffset([In()] PFOffsetDirection OffsetDirection, [In()] float HorizontalDistance, [In()] float VerticalDistance);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(71)]
        SSFWriterErrorCode WriteLineAreaSIOffset([In()] PFOffsetDirection OffsetDirection, [In()] float SlopeDistance, [In()] float Inclination);
        
        /// <summary>
        /// Returns a bool and fills the same three kinds of values that the NewCarrierStatus event
        /// delivers, so callers can read the status without subscribing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(72)]
        bool GetCarrierStatus([Out()] out CarrierStatusCode CarrierStatus, [Out()] out int CarrierLockTime, [Out()] [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        
        /// <summary>
        /// Returns five values through out parameters, including display names for the antenna and
        /// the method. SetAntennaSettings takes only the name, method and height.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(75)]
        SSFWriterErrorCode GetAntennaSettings([Out()] [MarshalAs(UnmanagedType.BStr)] out string AntennaName, [Out()] [MarshalAs(UnmanagedType.BStr)] out string AntennaDisplayName, [Out()] out AntennaMeasurementMethod MeasurementMethod, [Out()] [MarshalAs(UnmanagedType.BStr)] out string MeasurementMethodDisplayName, [Out()] out double HeightInMeters);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(76)]
        SSFWriterErrorCode SetAntennaSettings([In()] [MarshalAs(UnmanagedType.BStr)] string AntennaName, [In()] AntennaMeasurementMethod MeasurementMethod, [In()] double HeightInMeters);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(77)]
        SSFWriterErrorCode ShowAntennaSettingsDialog([In()] LengthUnits Units);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(78)]
        bool GetPredictedPostprocessedAccuracy([Out()] out double PPA);
    }
    
    /// <summary>
    /// Dispatch-only event interface: the COM source calls these members on advised sinks through
    /// IDispatch, using DispIds 2001 to 2004. Those IDs must stay as declared for the calls to
    /// reach the sink helper's methods.
    /// </summary>
    [Guid("23E505BD-5897-4189-B6B9-4E85EC75D9C5")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ISSFWriterEvents
    {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2001)]
        void NewPositionLogged();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2002)]
        void NewError([In()] SSFWriterErrorCode ErrorCode, [In()] [MarshalAs(UnmanagedType.BStr)] string ErrorString);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2003)]
        void NewCarrierStatus(CarrierStatusCode StatusCode, int CarrierLockTime, [MarshalAs(UnmanagedType.BStr)] string StatusString);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2004)]
        void NewPredictedPostprocessedAccuracy(double PPA);
    }
    
    /// <summary>
    /// Thirteen units numbered 0 to 12, taken by ShowAntennaSettingsDialog.
    /// </summary>
    public enum LengthUnits
    {
        
        pfMeters = 0,
        
        pfFeet = 1,
        
        pfInches = 2,
        
        pfYards = 3,
        
        pfKilometers = 4,
        
        pfMiles = 5,
        
        pfNauticalMiles = 6,
        
        pfUSSurveyFeet = 7,
        
        pfMillimeters = 8,
        
        pfNamibianMeters = 9,
        
        pfChains = 10,
        
        pfLinks = 11,
        
        pfCentimeters = 12,
    }
    
    /// <summary>
    /// The side used by WriteLineAreaHVOffset and WriteLineAreaSIOffset.
    /// </summary>
    public enum PFOffsetDirection
    {
        
        pfOffsetLeft = 0,
        
        pfOffsetRight = 1,
    }
    
    /// <summary>
    /// ComImport class: constructing it asks COM for the class with this CLSID, and its extern
    /// methods have no .NET body, so each call runs in the COM object. ComSourceInterfaces names
    /// ISSFWriterEvents as the event source, with the string ending in two null characters as the
    /// attribute's list format expects.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("4B0D5CDA-6594-4439-8FEE-BD48CE2E166A")]
    [ComImport()]
    [ComSourceInterfaces("PFTSSFWriter.ISSFWriterEvents\0\0")]
    public class SSFWriterClass : ISSFWriter, SSFWriter, ISSFWriterEvents_Event
    {
        
        // Methods
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(57)]
        public virtual extern SSFWriterErrorCode AttachToGPSReceiverObject([In()] [MarshalAs(UnmanagedType.IUnknown)] object Receiver);
        
        /// <summary>
        /// Each member here repeats its ISSFWriter counterpart with the same DispId and marshaling,
        /// so calls through the class and through the interface reach the same COM method.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(58)]
        public virtual extern SSFWriterErrorCode DetachFromGPSReceiverObject();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(59)]
        public virtual extern SSFWriterErrorCode StartSSFFile([In()] [MarshalAs(UnmanagedType.BStr)] string Directory, [In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(60)]
        public virtual extern SSFWriterErrorCode EndSSFFile();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(61)]
        public virtual extern bool IsSSFFileInProgress();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(62)]
        public virtual extern SSFWriterErrorCode StartFeature([In()] FeatureType Type);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(63)]
        public virtual extern SSFWriterErrorCode EndFeature([In()] [MarshalAs(UnmanagedType.BStr)] string Comment);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern SSFWriterErrorCode CancelFeature();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(65)]
        public virtual extern bool IsFeatureInProgress();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(66)]
        public virtual extern int NumberOfPositionsLoggedInFeature();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(67)]
        public virtual extern SSFWriterErrorCode AppendSSFFile([In()] [MarshalAs(UnmanagedType.BStr)] string Directory, [In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(68)]
        public virtual extern SSFWriterErrorCode WritePointHVOffset([In()] float Bearing, [In()] float HorizontalDistance, [In()] float VerticalDistance);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(69)]
        public virtual extern SSFWriterErrorCode WritePointSIOffset([In()] float Bearing, [In()] float SlopeDistance, [In()] float Inclination);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(70)]
        public virtual extern SSFWriterErrorCode WriteLineAreaHVOffset([In()] PFOffsetDirection OffsetDirection, [In()] float HorizontalDistance, [In()] float VerticalDistance);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(71)]
        public virtual extern SSFWriterErrorCode WriteLineAreaSIOffset([In()] PFOffsetDirection OffsetDirection, [In()] float SlopeDistance, [In()] float Inclination);
        
        /// <summary>
        /// The three out values, including the BSTR status string converted to a .NET string, are
        /// marshaled back from the COM object after the call returns.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(72)]
        public virtual extern bool GetCarrierStatus([Out()] out CarrierStatusCode CarrierStatus, [Out()] out int CarrierLockTime, [Out()] [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(75)]
        public virtual extern SSFWriterErrorCode GetAntennaSettings([Out()] [MarshalAs(UnmanagedType.BStr)] out string AntennaName, [Out()] [MarshalAs(UnmanagedType.BStr)] out string AntennaDisplayName, [Out()] out AntennaMeasurementMethod MeasurementMethod, [Out()] [MarshalAs(UnmanagedType.BStr)] out string MeasurementMethodDisplayName, [Out()] out double HeightInMeters);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(76)]
        public virtual extern SSFWriterErrorCode SetAntennaSettings([In()] [MarshalAs(UnmanagedType.BStr)] string AntennaName, [In()] AntennaMeasurementMethod MeasurementMethod, [In()] double HeightInMeters);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(77)]
        public virtual extern SSFWriterErrorCode ShowAntennaSettingsDialog([In()] LengthUnits Units);
        
        /// <summary>
        /// Like every member of this class, it is virtual and extern, and it carries the same
        /// DispId as its ISSFWriter counterpart.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(78)]
        public virtual extern bool GetPredictedPostprocessedAccuracy([Out()] out double PPA);
    }
}
