/*
 * Declares the managed view of a COM GPS receiver component, whose members have no managed bodies:
 * the runtime forwards every call to the COM object through the Guid, DispId and marshaling
 * attributes, so these must keep matching the component's type library. IGPSReceiver carries the
 * calls, each returning a bool and handing data back through out parameters. IGPSReceiverEvents is
 * the dispatch interface the component raises notifications on, and each delegate mirrors one of
 * those notifications for use as a .NET handler. A collection interface and class hold SBAS
 * tracking state entries, a settings interface and class open a simulation dialog, and the enums
 * are the integer codes passed through all of these.
 */
namespace ValreFen
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Collections;

    /// <summary>
    /// Flags 4160 (0x1040) mark the interface as dual and dispatchable. With no InterfaceType
    /// attribute the runtime binds it as dual, calling through the vtable, so the member order
    /// below must match the component's; moving a method would call the wrong slot.
    /// </summary>
    [TypeLibType(((short) 4160))]
    [Guid("AF97ED65-F23C-4A19-AC61-BC4928C27168")]
    [ComImport]
    public interface IGPSReceiver
    {
        /// <summary>
        /// PreserveSig is not set here, so the bool is the method's marshaled return value and a
        /// failing HRESULT from the component is thrown as a COMException rather than coming back
        /// as false.
        /// </summary>
        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ShowPropertyPages();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(52)]
        bool IsTracking();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(53)]
        bool StartTracking();
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool StopTracking();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(55)]
        bool EnableDebugLog([MarshalAs(UnmanagedType.BStr), In] string LogFileName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(56)]
        bool DisableDebugLog();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(57)]
        bool GetPosition([MarshalAs(UnmanagedType.Interface)] out GPSPosition Position);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(58)]
        bool GetConstellationInformation([MarshalAs(UnmanagedType.Interface)] out GPSConstellation Constellation);
        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetCourseAndSpeed(out double Course, out double Speed);
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetBatteryLevel(out BatteryLevel Level, out double Voltage, out double PercentageRemaining);
        /// <summary>
        /// DispIds switch to hex here: 0x3d is 61, continuing the decimal run 50 to 60. Later ones
        /// skip numbers (0x41 is 65, then 0x4a is 74), so they must not be renumbered to be
        /// consecutive.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x3d)]
        bool GetPDOP(out double PDOP);
        [DispId(0x3e)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetGPSStatus(out GPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x3f)]
        bool GetReceiverIdentification(out ReceiverType ReceiverType, [MarshalAs(UnmanagedType.BStr)] out string ReceiverName, [MarshalAs(UnmanagedType.BStr)] out string SerialNumber, [MarshalAs(UnmanagedType.BStr)] out string FirmwareVersion);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x40)]
        bool GetDGPSStatus(out DGPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(0x41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ResetGPSReceiver();
        [DispId(0x4a)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetDGPSSource(out DGPSStatusSource SourceType, [MarshalAs(UnmanagedType.BStr)] out string SourceString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x4c)]
        bool GetHDOP(out double HDOP);
        [DispId(0x4e)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetAntennaStatus(out AntennaStatusCode Status, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(80)]
        bool ConnectExternalSource();
        [DispId(0x51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool DisconnectExternalSource();
        /// <summary>
        /// Both strings go in as BSTRs; the license is loaded from a path here and from its text in
        /// ReadLicenseFromString.
        /// </summary>
        [DispId(0x52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ReadLicenseFromFile([MarshalAs(UnmanagedType.BStr), In] string FileName, [MarshalAs(UnmanagedType.BStr), In] string AppToken);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x53)]
        bool ReadLicenseFromString([MarshalAs(UnmanagedType.BStr), In] string LicenseText, [MarshalAs(UnmanagedType.BStr), In] string AppToken);
        /// <summary>
        /// Five out values come back together. Status is a LicenseStatusCode, ExpiryDate arrives as
        /// a string rather than a date type, and DaysRemaining is a plain int.
        /// </summary>
        [DispId(0x54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetLicenseStatus(out LicenseStatusCode Status, [MarshalAs(UnmanagedType.BStr)] out string StatusString, [MarshalAs(UnmanagedType.BStr)] out string LicenseDescription, [MarshalAs(UnmanagedType.BStr)] out string ExpiryDate, out int DaysRemaining);
        /// <summary>
        /// DispId -552 is the standard about-box dispatch ID, and TypeLibFunc 0x40 marks the method
        /// hidden in the type library; unlike the others it returns nothing.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [TypeLibFunc(((short) 0x40))]
        void AboutBox();
    }

    /// <summary>
    /// This is a pure IDispatch interface, so the component reaches each member by DispId, not by
    /// position. The DispIds matter and member order does not. The component calls these methods on
    /// a sink; client code does not call them.
    /// </summary>
    [TypeLibType(((short) 0x1000)), Guid("16BB4E5F-39CD-479F-9BF3-DF50D493DB66"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IGPSReceiverEvents
    {
        /// <summary>
        /// PreserveSig keeps the raw signature, so these void methods return no translated HRESULT.
        /// DispIds run consecutively from 0x3e9 (1001) to 0x3f4 (1012).
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3e9)]
        void NewPosition([MarshalAs(UnmanagedType.Interface)] GPSPosition Position);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3ea)]
        void NewConstellationInformation([MarshalAs(UnmanagedType.Interface)] GPSConstellation Constellation);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3eb)]
        void NewCourseAndSpeed(double Course, double Speed);
        [DispId(0x3ec)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void NewBatteryLevel(BatteryLevel Level, double Voltage, double PercentageRemaining);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3ed)]
        void NewPDOP(double PDOP);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3ee)]
        void NewGPSStatus(GPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] string StatusString);
        [DispId(0x3ef), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void NewDGPSStatus(DGPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] string StatusString);
        [DispId(0x3f0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void NewError(GPSReceiverErrorCode ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorString);
        [DispId(0x3f1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void NewDGPSSource(DGPSStatusSource SourceType, [MarshalAs(UnmanagedType.BStr)] string SourceString);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3f2)]
        void NewHDOP(double HDOP);
        /// <summary>
        /// This event reports its source as DGPSSourceType, while NewDGPSSource above uses
        /// DGPSStatusSource; handlers must take the type each one declares.
        /// </summary>
        [DispId(0x3f3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void NewExternalSourceStatus(DGPSSourceType Source, ExternalSourceStatusCode SourceStatusCode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3f4)]
        void NewAntennaStatus(AntennaStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] string StatusString);
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of any COM export. Each delegate has the same
    /// parameter list as the like-named event method, so the event's arguments can be passed
    /// straight through; changing an event signature means changing its delegate too.
    /// </summary>
    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewAntennaStatusEventHandler(AntennaStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] string StatusString);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewBatteryLevelEventHandler(BatteryLevel Level, double Voltage, double PercentageRemaining);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewConstellationInformationEventHandler([MarshalAs(UnmanagedType.Interface)] GPSConstellation Constellation);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewCourseAndSpeedEventHandler(double Course, double Speed);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewDGPSSourceEventHandler(DGPSStatusSource SourceType, [MarshalAs(UnmanagedType.BStr)] string SourceString);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewDGPSStatusEventHandler(DGPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] string StatusString);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewErrorEventHandler(GPSReceiverErrorCode ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorString);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewExternalSourceStatusEventHandler(DGPSSourceType Source, ExternalSourceStatusCode SourceStatusCode);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewGPSStatusEventHandler(GPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] string StatusString);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewHDOPEventHandler(double HDOP);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewPDOPEventHandler(double PDOP);

    [ComVisible(false)]
    public delegate void IGPSReceiverEvents_NewPositionEventHandler([MarshalAs(UnmanagedType.Interface)] GPSPosition Position);

    /// <summary>
    /// Dual and dispatchable like IGPSReceiver, and it also inherits IEnumerable, so a foreach over
    /// the collection goes through the enumerator below.
    /// </summary>
    [Guid("13DC7184-6C6F-4619-9638-DC64C5C551DC"), TypeLibType(((short) 0x1040))]
    [ComImport]
    public interface ISBASTrackingStateCollection : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard new-enum dispatch ID, and TypeLibFunc 1 marks it restricted.
        /// The custom marshaler turns the COM variant enumerator into an IEnumerator, and `new`
        /// hides IEnumerable.GetEnumerator with this marshaled version.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(((short) 1))]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// The entry goes in as an interface pointer, so the collection holds the COM object
        /// itself.
        /// </summary>
        [DispId(0x60020003)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add([MarshalAs(UnmanagedType.Interface), In] SBASTrackingStateEntry pVal);
        /// <summary>
        /// Removes by integer position; nothing here says whether the index starts at zero or one.
        /// </summary>
        [DispId(0x60020004)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Remove([In] int Index);
        [DispId(0x60020005)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveAll();
    }

    /// <summary>
    /// ComImport with ClassInterfaceType.None means `new` creates the COM object registered under
    /// this Guid, and TypeLibType 2 marks the class creatable. Each extern member forwards to that
    /// object with the same DispId as the interface, so both views reach the same method.
    /// </summary>
    [ComImport, TypeLibType(((short) 2)), ClassInterface(ClassInterfaceType.None), Guid("0AA2ACBB-08CA-4324-A7D9-20F5E618D8B6")]
    public class SBASTrackingStateCollectionClass : ISBASTrackingStateCollection, SBASTrackingStateCollection, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-4)]
        [TypeLibFunc(((short) 1))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x60020003)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface), In] SBASTrackingStateEntry pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x60020004)]
        public virtual extern void Remove([In] int Index);
        [DispId(0x60020005)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveAll();
    }

    /// <summary>
    /// Dual and dispatchable, with a single member.
    /// </summary>
    [ComImport, Guid("D8DC3C89-F951-454A-BF08-00576994D8B0"), TypeLibType(((short) 0x1040))]
    public interface ISimulationSettings
    {
        /// <summary>
        /// DispId 8 is the only dispatch ID this interface exposes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        bool ShowSimulationDialog();
    }

    /// <summary>
    /// Enum values cross COM as plain integers counted from 0 unless set, so here Default is 0 and
    /// NTRIP is 1; inserting a member would shift every later value.
    /// </summary>
    public enum InternetServerType
    {
        pfInternetServerTypeDefault,
        pfInternetServerTypeNTRIP
    }

    /// <summary>
    /// pfLicenseValid is 0, so a default-initialized LicenseStatusCode reads as valid. The last
    /// member, pfLicenseExpired, is 8.
    /// </summary>
    public enum LicenseStatusCode
    {
        pfLicenseValid,
        pfLicenseNotChecked,
        pfLicenseCheckFailed,
        pfLicenseFileNotFound,
        pfLicenseInvalid,
        pfLicenseForAnotherProduct,
        pfLicenseForAnotherDevice,
        pfLicenseOutsideMaintenancePeriod,
        pfLicenseExpired
    }

    /// <summary>
    /// Values run 0 to 4 in declaration order, from pfParityNone to pfParitySpace.
    /// </summary>
    public enum ParityCode
    {
        pfParityNone,
        pfParityOdd,
        pfParityEven,
        pfParityMark,
        pfParitySpace
    }

    /// <summary>
    /// Internet connection is 0 and satellite connection is 1.
    /// </summary>
    public enum RTXConnectionMethod
    {
        pfRTXInternetConnection,
        pfRTXSatelliteConnection
    }

    /// <summary>
    /// pfRTXNone is 0, so an unset subscription type means none.
    /// </summary>
    public enum RTXSubscriptionType
    {
        pfRTXNone,
        pfRTXCenterPoint,
        pfRTXRangePoint,
        pfRTXViewPoint
    }

    /// <summary>
    /// RTCM is 0 and CMR is 1.
    /// </summary>
    public enum RealtimeProtocolType
    {
        pfRealtimeProtocolRTCM,
        pfRealtimeProtocolCMR
    }

    /// <summary>
    /// Values 0 to 2 are the numbered ports and 3 to 5 the Bluetooth ones.
    /// </summary>
    public enum ReceiverPortType
    {
        pfPort1,
        pfPort2,
        pfPort3,
        pfBluetooth1,
        pfBluetooth2,
        pfBluetooth3
    }

    /// <summary>
    /// Values mix decimal and hex: after 0 they jump to 11 and 12, then 0x13 (19) through 0x30 (48)
    /// with no gaps, since 20, 30 and 40 sit between hex neighbours. A code of 1 to 10 or 13 to 18
    /// from the component still casts, but ToString then gives only the number.
    /// </summary>
    public enum ReceiverType
    {
        pfUnknownReceiver,
        pfPathfinderProXTReceiver = 11,
        pfPathfinderProXHReceiver = 12,
        pfNomadReceiver = 0x13,
        pfPathfinderProXRT = 20,
        pfGeoXT2008 = 0x15,
        pfGeoXM2008 = 0x16,
        pfGeoXH2008 = 0x17,
        pfJunoSBReceiver = 0x18,
        pfJunoSCReceiver = 0x19,
        pfYumaReceiver = 0x1a,
        pfJunoSDReceiver = 0x1b,
        pfNomad900GReceiver = 0x1c,
        pfJunoSAReceiver = 0x1d,
        pfGeoXT6000 = 30,
        pfGeoXH6000 = 0x1f,
        pfJuno3BReceiver = 0x20,
        pfJuno3DReceiver = 0x21,
        pfPro6TReceiver = 0x22,
        pfPro6HReceiver = 0x23,
        pfJuno3EReceiver = 0x24,
        pfGeo5T = 0x25,
        pfJuno5Receiver = 0x26,
        pfJunoT41Receiver = 0x27,
        pfYuma2Receiver = 40,
        pfGeoXH6000cm = 0x29,
        pfGeo7X = 0x2a,
        pfGeo7XHStar = 0x2b,
        pfGeo7Xcm = 0x2c,
        pfTSC3Receiver = 0x2d,
        pfR1OrPG200Receiver = 0x2e,
        pfR2Receiver = 0x2f,
        pfNomad1050Receiver = 0x30
    }

    /// <summary>
    /// Auto is 0 and Custom is 1.
    /// </summary>
    public enum SBASTrackingMode
    {
        pfSBASTrackingModeAuto,
        pfSBASTrackingModeCustom
    }

    /// <summary>
    /// Values 0 to 2: disabled, enabled heeding health, enabled overriding health.
    /// </summary>
    public enum SBASTrackingState
    {
        pfSBASTrackingStateDisabled,
        pfSBASTrackingStateEnabledHeedHealth,
        pfSBASTrackingStateEnabledOverrideHealth
    }

    /// <summary>
    /// Created with `new` like the collection class; its single extern method forwards to the COM
    /// object under DispId 8.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("FAD70B81-7811-432F-8C8E-7876CAF457CA"), TypeLibType(((short) 2))]
    public class SimulationSettingsClass : ISimulationSettings, SimulationSettings
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(8)]
        public virtual extern bool ShowSimulationDialog();
    }

    /// <summary>
    /// pfSourceBaseTypeUnknown is 0, so a default value reads as unknown.
    /// </summary>
    public enum SourceBaseType
    {
        pfSourceBaseTypeUnknown,
        pfSourceBaseTypeSingle,
        pfSourceBaseTypeVRS
    }

    /// <summary>
    /// pfVRSModeOff is 0, so a default value reads as off.
    /// </summary>
    public enum VRSMode
    {
        pfVRSModeOff,
        pfVRSModeVirtual,
        pfVRSModeSingleBase
    }
}
