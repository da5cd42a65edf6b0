namespace PFTSSFWriter
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface: same IID as ISSFWriter and no member of its own.
    /// </summary>
    [Guid("521FF6B7-8874-405F-AA3B-C7EE0B0E63E4")]
    [ComImport()]
    [CoClass(typeof(SSFWriterClass))]
    public interface SSFWriter : ISSFWriter, ISSFWriterEvents_Event
    {
    }

    /// <summary>
    /// Event interface of SSFWriter. The event provider supplies add_ and remove_ for each event,
    /// but SSFWriterClass declares no events, so the interface carries no members.
    /// </summary>
    [ComEventInterface(typeof(ISSFWriterEvents), typeof(ISSFWriterEvents_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ISSFWriterEvents_Event
    {
    }
}
