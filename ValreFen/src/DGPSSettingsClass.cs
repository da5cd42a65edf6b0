/*
 * Declares a COM-imported class: creating it makes the runtime start the COM object registered
 * under the class GUID. Its method has no managed body, so every call is marshalled through COM
 * interop to that object, and the result comes back the same way.
 */
namespace ValreFen {

[global::System.Runtime.InteropServices.GuidAttribute("C909778D-B70C-4E54-8975-3E3A93F35685")]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
[global::System.Runtime.InteropServices.ClassInterfaceAttribute(((short)(0)))]
[global::System.Runtime.InteropServices.ComImportAttribute()]
public class DGPSSettingsClass : IDGPSSettings, DGPSSettings {
    
    /// <summary>
    /// The file name is passed as a BSTR, and the outcome comes back as the returned code, so
    /// callers test it against pfDGPSCoordinateTransformerSuccess (0); DispId 15 is the number
    /// late-bound COM callers use.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(15)]
    public virtual extern DGPSCoordinateTransformerErrorCode InitializeCorrectionDatums([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string CSWFileName);
}
}
