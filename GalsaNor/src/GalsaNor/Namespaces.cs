// Namespaces that the program still names in using directives but that hold no type today: the
// old homes of the canvas controls (PflCanvas), of the button tools (DALNEDOR_GUItools) and of the
// DalroRo controls (PMControlsCS). A marker type keeps each namespace.
namespace PflCanvas
{
	internal static class NamespaceMarker
	{
	}
}

namespace DALNEDOR_GUItools
{
	internal static class NamespaceMarker
	{
	}
}

namespace PMControlsCS
{
	internal static class NamespaceMarker
	{
	}
}
