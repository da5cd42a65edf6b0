using System;
using System.Runtime.InteropServices;

namespace ValreFen
{
    /// <summary>
    /// Coclass interfaces: each carries the IID of the I-interface it extends and adds no member of
    /// its own, since the Class that implements it implements only the I-interface's members.
    /// </summary>
    [ComImport, Guid("AF97ED65-F23C-4A19-AC61-BC4928C27168"), CoClass(typeof(GPSReceiverClass))]
    public interface GPSReceiver : IGPSReceiver, IGPSReceiverEvents_Event
    {
    }

    [ComImport, Guid("CC3D3714-4ECB-4101-9CBC-FB67999CAE47"), CoClass(typeof(DGPSSettingsClass))]
    public interface DGPSSettings : IDGPSSettings
    {
    }

    [ComImport, Guid("A4304D03-D04B-4168-9533-860AA37C0A55"), CoClass(typeof(DGPSStatusDetailsClass))]
    public interface DGPSStatusDetails : IDGPSStatusDetails
    {
    }

    [ComImport, Guid("5B85B26F-9BE6-4132-898E-D672477F276A"), CoClass(typeof(ExternalDirectDialSettingsClass))]
    public interface ExternalDirectDialSettings : IExternalDirectDialSettings
    {
    }

    [ComImport, Guid("009EC288-5278-4B27-8134-FB1598FCE49C"), CoClass(typeof(ExternalInternetSettingsClass))]
    public interface ExternalInternetSettings : IExternalInternetSettings
    {
    }

    [ComImport, Guid("7C6BF360-2D8F-41FD-B78E-FB99AA24A20D"), CoClass(typeof(GPSConstellationClass))]
    public interface GPSConstellation : IGPSConstellation
    {
    }

    [ComImport, Guid("13DC7184-6C6F-4619-9638-DC64C5C551DC"), CoClass(typeof(SBASTrackingStateCollectionClass))]
    public interface SBASTrackingStateCollection : ISBASTrackingStateCollection
    {
    }

    [ComImport, Guid("D8DC3C89-F951-454A-BF08-00576994D8B0"), CoClass(typeof(SimulationSettingsClass))]
    public interface SimulationSettings : ISimulationSettings
    {
    }

    /// <summary>
    /// Event interface of GPSReceiver. The event provider supplies add_ and remove_ for each event,
    /// but GPSReceiverClass declares no events, so the interface carries no members.
    /// </summary>
    [ComEventInterface(typeof(IGPSReceiverEvents), typeof(IGPSReceiverEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IGPSReceiverEvents_Event
    {
    }

    /// <summary>
    /// Passed only as an interface pointer (GetPosition, NewPosition). Its IID and members are not
    /// given here, so it is not ComImport and no member can be read through it.
    /// </summary>
    public interface GPSPosition
    {
    }

    /// <summary>
    /// Passed only as an interface pointer (ISBASTrackingStateCollection.Add). Its IID and members
    /// are not given here, so it is not ComImport.
    /// </summary>
    public interface SBASTrackingStateEntry
    {
    }
}
