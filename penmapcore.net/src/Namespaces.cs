// Sub-namespaces of the core that the programs name in their using lines; the core's types live in
// penmapcore.net itself.
namespace penmapcore.net.survey { internal static class NamespaceMarker { } }
namespace penmapcore.net.InstanceData { internal static class NamespaceMarker { } }
namespace penmapcore.net.FeatureHandling { internal static class NamespaceMarker { } }
namespace penmapcore.net.pointsystem { internal static class NamespaceMarker { } }
namespace penmapcore.net.suggestions { internal static class NamespaceMarker { } }
namespace penmapcore.net.HelpUserForm { internal static class NamespaceMarker { } }
namespace penmapcore.net.GPSandWAAS.NMEA { internal static class NamespaceMarker { } }
