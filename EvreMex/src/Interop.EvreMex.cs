namespace EvreMex
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Source interface the component fires its events through; the IID is the one Init asks the
    /// connection point container for. The event methods, their DispIds and their parameters are
    /// not given here, so it declares none.
    /// </summary>
    [ComImport()]
    [Guid("67C6C21D-9D19-401F-BA30-3061E031CA18")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IGPSInterfaceEvents
    {
    }
    
    /// <summary>
    /// Event interface of the component. _IGPSInterfaceEvents_EventProvider supplies add_ and
    /// remove_ for each event; no coclass here implements it, and it carries no members.
    /// </summary>
    [ComEventInterface(typeof(global::EvreMex._IGPSInterfaceEvents), typeof(global::EvreMex._IGPSInterfaceEvents_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IGPSInterfaceEvents_Event
    {
    }
    
    /// <summary>
    /// Handler types of the events. Their parameters are not given here, so they take none.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_DataUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_SatsUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_RefStationUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_BatteryUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_ModemResponseEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_PacketEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_DatumRTCMParametersUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_DatumRTCMGridResidualsUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_NtripErrorEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_GPSTiltDataUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_GPSReceiverFileListUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_GPSSessionListUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_GPSDataLoggingInfoUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_GPSDataLoggingFileStreamEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_GNSSConnectionUpdateEventHandler();
    
    [ComVisible(false)]
    public delegate void _IGPSInterfaceEvents_NtripByteCountEventHandler();
    
    /// <summary>
    /// One helper is created and advised for each handler added; the provider stores the handler
    /// and the Advise cookie in it.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IGPSInterfaceEvents_SinkHelper : global::EvreMex._IGPSInterfaceEvents
    {
        
        public global::EvreMex._IGPSInterfaceEvents_DataUpdateEventHandler m_DataUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_SatsUpdateEventHandler m_SatsUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_RefStationUpdateEventHandler m_RefStationUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_BatteryUpdateEventHandler m_BatteryUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_ModemResponseEventHandler m_ModemResponseDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_PacketEventHandler m_PacketDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_DatumRTCMParametersUpdateEventHandler m_DatumRTCMParametersUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_DatumRTCMGridResidualsUpdateEventHandler m_DatumRTCMGridResidualsUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_NtripErrorEventHandler m_NtripErrorDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_GPSTiltDataUpdateEventHandler m_GPSTiltDataUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_GPSReceiverFileListUpdateEventHandler m_GPSReceiverFileListUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_GPSSessionListUpdateEventHandler m_GPSSessionListUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_GPSDataLoggingInfoUpdateEventHandler m_GPSDataLoggingInfoUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_GPSDataLoggingFileStreamEventHandler m_GPSDataLoggingFileStreamDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_GNSSConnectionUpdateEventHandler m_GNSSConnectionUpdateDelegate;
        
        public global::EvreMex._IGPSInterfaceEvents_NtripByteCountEventHandler m_NtripByteCountDelegate;
        
        public int m_dwCookie;
    }
    
    /// <summary>
    /// Field types of GPSDataLoggingInfo; their values are not given here.
    /// </summary>
    public enum PP_SurveyMode
    {
    }
    
    public enum PP_SurveyType
    {
    }
    
    public enum PP_SessionState
    {
    }
    
    public enum PP_DynamicState
    {
    }
}
