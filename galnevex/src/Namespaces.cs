// Namespaces that galnevex's files still name in using directives but that hold no type today (old
// homes of the program's tools, map proxies and importers). A marker type keeps each namespace.
namespace utility.net { internal static class NamespaceMarker { } }
namespace MapView { internal static class NamespaceMarker { } }
namespace MapViewProxy { internal static class NamespaceMarker { } }
namespace Ralvitia.MapView { internal static class NamespaceMarker { } }
namespace PenStates { internal static class NamespaceMarker { } }
namespace PEToolbox { internal static class NamespaceMarker { } }
namespace PMWDCoreWrap { internal static class NamespaceMarker { } }
namespace Macro { internal static class NamespaceMarker { } }
namespace InFlight { internal static class NamespaceMarker { } }
namespace SetKeyboardVisible { internal static class NamespaceMarker { } }
namespace V_Tools { internal static class NamespaceMarker { } }
namespace FolderDlg { internal static class NamespaceMarker { } }
namespace CSV_Import { internal static class NamespaceMarker { } }
namespace GalneVex { internal static class NamespaceMarker { } }
namespace Blasts { internal static class NamespaceMarker { } }
namespace PenMap { internal static class NamespaceMarker { } }
