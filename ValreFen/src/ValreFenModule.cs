/*
 * Declares the managed view of a COM automation library for a GPS receiver: int-backed enums whose
 * values cross the boundary unchanged, coclass wrappers whose members have no managed body, and
 * dual interfaces that describe the same members by vtable slot and dispatch id. Constructing a
 * wrapper asks COM to create the object registered under that class's Guid, and each call is then
 * forwarded through the runtime callable wrapper to native code. Receiver queries can return
 * further COM objects; for example, a constellation object returned by the receiver is then read
 * one satellite at a time by index.
 */
using System;
using System.Runtime.InteropServices;

namespace ValreFen
{
    /// <summary>
    /// Marshalled as a plain int. An unlisted value from the native side still arrives as a cast
    /// number rather than failing, so switches over it need a default branch.
    /// </summary>
    public enum DGPSStatusCode : int
    {
        pfNoDGPSSourceSelected = 0,
        pfDGPSOperating = 1,
        pfDGPSNotOperating = 2,
    }


    /// <summary>
    /// With ComImport and a Guid, `new DGPSStatusDetailsClass()` creates the COM object registered
    /// under that Guid. ClassInterfaceType.None stops the runtime from generating a class
    /// interface, so callers reach the members only through the listed interfaces.
    /// </summary>
    [ComImport, Guid("AA58F275-E13A-41D8-894E-F3507DBFA4AF"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class DGPSStatusDetailsClass : IDGPSStatusDetails, DGPSStatusDetails
    {
        /// <summary>
        /// Without PreserveSig, a failing HRESULT is thrown as an exception, and the bool result is
        /// the native VARIANT_BOOL retval. A false result therefore comes from the native code
        /// itself and is not a transport failure.
        /// </summary>
        [DispId(1)]
        public virtual extern bool GetDGPSStatus(out DGPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(2)]
        public virtual extern bool GetChannelStatus(out DGPSChannelStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(4)]
        public virtual extern bool GetServiceStatus(out ComSatelliteServiceStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(5)]
        public virtual extern bool GetDecoderStatus(out ComSatelliteDecoderStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        /// <summary>
        /// The age arrives as a 16-bit short, so any value above 32767 cannot be represented here.
        /// </summary>
        [DispId(6)]
        public virtual extern bool GetRTCMAge(out short Age);
        [DispId(7)]
        public virtual extern bool GetSyncAge(out short Age);
        [DispId(8)]
        public virtual extern bool GetSignalStrength(out float Strength);
        [DispId(9)]
        public virtual extern bool GetUserID([MarshalAs(UnmanagedType.BStr)] out string ID);
        /// <summary>
        /// By default, DateTime crosses COM as an OLE Automation DATE, so the value has the
        /// precision and range of that format.
        /// </summary>
        [DispId(10)]
        public virtual extern bool GetDeactivationDate(out DateTime Date);
        [DispId(11)]
        public virtual extern bool GetExternalSourceStatus(out DGPSSourceType Source, out ExternalSourceStatusCode StatusCode);
        [DispId(12)]
        public virtual extern bool GetSignalQuality(out short SignalQuality);
        [DispId(13)]
        public virtual extern bool GetServiceLevel(out ComSatelliteServiceLevel ServiceLevel, [MarshalAs(UnmanagedType.BStr)] out string ServiceLevelString);
        [DispId(25)]
        public virtual extern bool GetActivationTimeRemaining(out int Time);
        [DispId(27)]
        public virtual extern bool GetSBASPrn(out short Prn);
        [DispId(29)]
        public virtual extern bool GetDGPSSource(out DGPSStatusSource SourceStatusType, [MarshalAs(UnmanagedType.BStr)] out string SourceString);
        [DispId(31)]
        public virtual extern bool GetConnectionTime(out int TimeInSeconds);
        [DispId(33)]
        public virtual extern bool GetDataBytesReceived(out int DataBytes);
        [DispId(35)]
        public virtual extern bool GetVRSMode(out VRSMode Mode, [MarshalAs(UnmanagedType.BStr)] out string ModeString);
        [DispId(36)]
        public virtual extern bool GetRTXSubscriptionType(out RTXSubscriptionType SubscriptionType, [MarshalAs(UnmanagedType.BStr)] out string SubscriptionTypeString);
    }


    /// <summary>
    /// Numeric values must stay exactly as declared, because native code compares them as raw
    /// integers.
    /// </summary>
    public enum DGPSStatusSource : int
    {
        pfDGPSStatusSourceNone = 0,
        pfDGPSStatusSourceIntegratedSatellite = 2,
        pfDGPSStatusSourceIntegratedSBAS = 3,
        pfDGPSStatusSourceExternal = 4,
        pfDGPSStatusSourceRTX = 5,
    }

    public enum DOPTypeCode : int
    {
        pfDOPTypePDOP = 0,
        pfDOPTypeHDOP = 1,
    }


    /// <summary>
    /// Creatable wrapper whose only member opens a native modem properties dialog, so the call
    /// blocks for as long as that UI is open.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("04D875DA-10D0-4F51-B9DC-94E38DD88678")]
    public class ExternalDirectDialSettingsClass : IExternalDirectDialSettings, ExternalDirectDialSettings
    {
        [DispId(6)]
        public virtual extern bool ShowModemProperties();
    }

    /// <summary>
    /// The selected NTRIP source table record is returned as a BSTR that the marshaller copies into
    /// a managed string and then frees.
    /// </summary>
    [ComImport, Guid("11283CE5-F675-4F74-B32A-A36716F316F2"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ExternalInternetSettingsClass : IExternalInternetSettings, ExternalInternetSettings
    {
        [DispId(11)]
        public virtual extern bool ShowNTRIPServerList([MarshalAs(UnmanagedType.BStr)] out string SourceTableRecord);
    }


    public enum ExternalSourceStatusCode : int
    {
        pfExternalSourceStatusNotConnected = 0,
        pfExternalSourceStatusConnected = 1,
    }

    /// <summary>
    /// Used as an out value of GetSatelliteInformation to say which system each listed satellite
    /// belongs to, so the numbering must match the native list.
    /// </summary>
    public enum GNSSType : int
    {
        pfGPS = 0,
        pfSBAS = 1,
        pfGLONASS = 2,
        pfGalileo = 3,
        pfQZSS = 4,
        pfBeiDou = 5,
    }


    /// <summary>
    /// Instances normally come back from GPSReceiverClass.GetConstellationInformation rather than
    /// being created directly, although FCanCreate also allows `new`.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("9364BA4D-BC07-4D77-BD04-3D4D1FBCE297")]
    public class GPSConstellationClass : IGPSConstellation, GPSConstellation
    {
        /// <summary>
        /// Every satellite field is returned at once for the given list index. L1SNR and L2SNR are
        /// separate doubles, and IsUsable and IsUsed are separate flags, so a satellite can be
        /// reported as usable without being used.
        /// </summary>
        [DispId(2)]
        public virtual extern void GetSatelliteInformation([In] short SatelliteListIndex, out GNSSType Type, out short Prn, out double ElevationAngle, out double Azimuth, out double L1SNR, out double L2SNR, out bool IsUsable, out bool IsUsed);
    }

    /// <summary>
    /// ComSourceInterfaces names the event source interface as a null-terminated list. Implementing
    /// IGPSReceiverEvents_Event lets .NET code attach handlers with += to the native connection
    /// point.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ValreFen.IGPSReceiverEvents\0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("ABAEBDD2-B611-4A86-93BC-F152534852DB")]
    public class GPSReceiverClass : IGPSReceiver, GPSReceiver, IGPSReceiverEvents_Event
    {
        [DispId(50)]
        public virtual extern bool ShowPropertyPages();
        [DispId(52)]
        public virtual extern bool IsTracking();
        /// <summary>
        /// Tracking state lives in the native object. IsTracking reports it, while StartTracking
        /// and StopTracking change it, with their bool result coming from native code.
        /// </summary>
        [DispId(53)]
        public virtual extern bool StartTracking();
        [DispId(54)]
        public virtual extern bool StopTracking();
        /// <summary>
        /// The log file name is passed in as a BSTR, and the log itself is written by the native
        /// side until DisableDebugLog is called.
        /// </summary>
        [DispId(55)]
        public virtual extern bool EnableDebugLog([In, MarshalAs(UnmanagedType.BStr)] string LogFileName);
        [DispId(56)]
        public virtual extern bool DisableDebugLog();
        /// <summary>
        /// The returned position is a COM interface that the runtime wraps in its own callable
        /// wrapper, and that wrapper holds a native reference until it is released or collected.
        /// </summary>
        [DispId(57)]
        public virtual extern bool GetPosition([MarshalAs(UnmanagedType.Interface)] out GPSPosition Position);
        [DispId(58)]
        public virtual extern bool GetConstellationInformation([MarshalAs(UnmanagedType.Interface)] out GPSConstellation Constellation);
        [DispId(59)]
        public virtual extern bool GetCourseAndSpeed(out double Course, out double Speed);
        [DispId(60)]
        public virtual extern bool GetBatteryLevel(out BatteryLevel Level, out double Voltage, out double PercentageRemaining);
        /// <summary>
        /// PDOP and HDOP each have their own getter. DOPTypeCode, GPSStatusCode.pfHighPDOP and
        /// GPSStatusCode.pfHighHDOP keep the two kinds separate.
        /// </summary>
        [DispId(61)]
        public virtual extern bool GetPDOP(out double PDOP);
        [DispId(62)]
        public virtual extern bool GetGPSStatus(out GPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(63)]
        public virtual extern bool GetReceiverIdentification(out ReceiverType ReceiverType, [MarshalAs(UnmanagedType.BStr)] out string ReceiverName, [MarshalAs(UnmanagedType.BStr)] out string SerialNumber, [MarshalAs(UnmanagedType.BStr)] out string FirmwareVersion);
        [DispId(64)]
        public virtual extern bool GetDGPSStatus(out DGPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(65)]
        public virtual extern bool ResetGPSReceiver();
        [DispId(74)]
        public virtual extern bool GetDGPSSource(out DGPSStatusSource SourceType, [MarshalAs(UnmanagedType.BStr)] out string SourceString);
        [DispId(76)]
        public virtual extern bool GetHDOP(out double HDOP);
        [DispId(78)]
        public virtual extern bool GetAntennaStatus(out AntennaStatusCode Status, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(80)]
        public virtual extern bool ConnectExternalSource();
        [DispId(81)]
        public virtual extern bool DisconnectExternalSource();
        /// <summary>
        /// Both license readers take an application token next to the license source, and their
        /// outcome is then available through GetLicenseStatus.
        /// </summary>
        [DispId(82)]
        public virtual extern bool ReadLicenseFromFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string AppToken);
        [DispId(83)]
        public virtual extern bool ReadLicenseFromString([In, MarshalAs(UnmanagedType.BStr)] string LicenseText, [In, MarshalAs(UnmanagedType.BStr)] string AppToken);
        /// <summary>
        /// The expiry date comes back as a string rather than a DateTime, while DaysRemaining is a
        /// separate int.
        /// </summary>
        [DispId(84)]
        public virtual extern bool GetLicenseStatus(out LicenseStatusCode Status, [MarshalAs(UnmanagedType.BStr)] out string StatusString, [MarshalAs(UnmanagedType.BStr)] out string LicenseDescription, [MarshalAs(UnmanagedType.BStr)] out string ExpiryDate, out int DaysRemaining);
        /// <summary>
        /// The reserved negative dispatch id and FHidden mark AboutBox as the standard control
        /// About entry, which is hidden from type browsers.
        /// </summary>
        [DispId(-552), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// These numbers are error values reported by the native receiver. Keep them unchanged, because
    /// any renumbering would misread native codes.
    /// </summary>
    public enum GPSReceiverErrorCode : int
    {
        pfReceiverSuccess = 0,
        pfReceiverTimeout = 1,
        pfReceiverBadFrame = 2,
        pfReceiverBadData = 3,
        pfReceiverFrameNotSent = 4,
        pfReceiverCommError = 5,
        pfReceiverReadError = 6,
        pfReceiverWriteError = 7,
        pfReceiverParityError = 8,
        pfReceiverFramingError = 9,
        pfReceiverBufferOverrun = 10,
        pfReceiverSimulateGPSDataError = 11,
        pfReceiverNotSupportedByPFToolkit = 12,
        pfReceiverInvalidDGPSSourceTypeSelected = 13,
        pfReceiverTrackingStoppedDueToDeadBattery = 14,
        pfReceiverAntennaFeedFault = 15,
        pfReceiverDGPSPortClash = 16,
        pfReceiverExternalSourceTimeout = 17,
        pfReceiverExternalSourceCommError = 18,
        pfReceiverLicenseError = 19,
        pfReceiverExternalSourceNotAuthorized = 20,
    }

    public enum GPSSimulationDataSource : int
    {
        pfGPSSimulationFromDataFile = 0,
        pfGPSSimulationInCircle = 1,
    }

    /// <summary>
    /// The solution kinds are distinguished only by int value, so comparisons with native results
    /// depend on these exact numbers.
    /// </summary>
    public enum GPSSolutionType : int
    {
        pfAutonomusSolution = 0,
        pfCodeCorrectedSolution = 1,
        pfCarrierFloatSolution = 2,
        pfNonGPSSolution = 3,
    }

    /// <summary>
    /// Returned by GetGPSStatus next to a descriptive string. The string is for display, and the
    /// enum is the value to branch on.
    /// </summary>
    public enum GPSStatusCode : int
    {
        pfCalculatingPositions = 0,
        pfWaitingForGPSTime = 1,
        pfHighPDOP = 2,
        pfWaitingForSatellites = 3,
        pfSimulationFromFile = 4,
        pfSimulationFromStartData = 5,
        pfHighHDOP = 6,
        pfWaitingForRealtime = 7,
    }


    /// <summary>
    /// FDual with FDispatchable means callers can bind either through the vtable or through
    /// IDispatch using the DispId values.
    /// </summary>
    [ComImport, Guid("CC3D3714-4ECB-4101-9CBC-FB67999CAE47"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDGPSSettings
    {
        /// <summary>
        /// Unlike the bool-returning members, this returns a coordinate-transformer error code, so
        /// callers must inspect the value rather than a flag.
        /// </summary>
        [DispId(15)]
        DGPSCoordinateTransformerErrorCode InitializeCorrectionDatums([In, MarshalAs(UnmanagedType.BStr)] string CSWFileName);
    }


    /// <summary>
    /// For a vtable-bound COM interface, member order sets slot order, so reordering these
    /// declarations would send calls to the wrong native methods even though the DispIds would
    /// still match.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("A4304D03-D04B-4168-9533-860AA37C0A55")]
    public interface IDGPSStatusDetails
    {
        /// <summary>
        /// Same dispatch id and signature as the matching member of DGPSStatusDetailsClass. The
        /// class only re-exposes this interface, so the two must stay in step.
        /// </summary>
        [DispId(1)]
        bool GetDGPSStatus(out DGPSStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(2)]
        bool GetChannelStatus(out DGPSChannelStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(4)]
        bool GetServiceStatus(out ComSatelliteServiceStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(5)]
        bool GetDecoderStatus(out ComSatelliteDecoderStatusCode StatusCode, [MarshalAs(UnmanagedType.BStr)] out string StatusString);
        [DispId(6)]
        bool GetRTCMAge(out short Age);
        [DispId(7)]
        bool GetSyncAge(out short Age);
        [DispId(8)]
        bool GetSignalStrength(out float Strength);
        [DispId(9)]
        bool GetUserID([MarshalAs(UnmanagedType.BStr)] out string ID);
        [DispId(10)]
        bool GetDeactivationDate(out DateTime Date);
        [DispId(11)]
        bool GetExternalSourceStatus(out DGPSSourceType Source, out ExternalSourceStatusCode StatusCode);
        [DispId(12)]
        bool GetSignalQuality(out short SignalQuality);
        [DispId(13)]
        bool GetServiceLevel(out ComSatelliteServiceLevel ServiceLevel, [MarshalAs(UnmanagedType.BStr)] out string ServiceLevelString);
        [DispId(25)]
        bool GetActivationTimeRemaining(out int Time);
        [DispId(27)]
        bool GetSBASPrn(out short Prn);
        [DispId(29)]
        bool GetDGPSSource(out DGPSStatusSource SourceStatusType, [MarshalAs(UnmanagedType.BStr)] out string SourceString);
        [DispId(31)]
        bool GetConnectionTime(out int TimeInSeconds);
        [DispId(33)]
        bool GetDataBytesReceived(out int DataBytes);
        [DispId(35)]
        bool GetVRSMode(out VRSMode Mode, [MarshalAs(UnmanagedType.BStr)] out string ModeString);
        [DispId(36)]
        bool GetRTXSubscriptionType(out RTXSubscriptionType SubscriptionType, [MarshalAs(UnmanagedType.BStr)] out string SubscriptionTypeString);
    }

    [ComImport, Guid("5B85B26F-9BE6-4132-898E-D672477F276A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IExternalDirectDialSettings
    {
        [DispId(6)]
        bool ShowModemProperties();
    }

    /// <summary>
    /// FDual lets this single member be reached either through IDispatch with id 11 or through its
    /// vtable position.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("009EC288-5278-4B27-8134-FB1598FCE49C")]
    public interface IExternalInternetSettings
    {
        [DispId(11)]
        bool ShowNTRIPServerList([MarshalAs(UnmanagedType.BStr)] out string SourceTableRecord);
    }

    [ComImport, Guid("7C6BF360-2D8F-41FD-B78E-FB99AA24A20D"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IGPSConstellation
    {
        /// <summary>
        /// Identical to the coclass declaration, including the parameter order. The marshaller
        /// copies each out value back in that order after the native call returns.
        /// </summary>
        [DispId(2)]
        void GetSatelliteInformation([In] short SatelliteListIndex, out GNSSType Type, out short Prn, out double ElevationAngle, out double Azimuth, out double L1SNR, out double L2SNR, out bool IsUsable, out bool IsUsed);
    }
}
