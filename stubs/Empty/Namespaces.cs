// Stand-ins for Fasterflect and the Facebook SDK: src/ only imports their namespaces, so each is an
// empty namespace here, holding one internal marker so that it exists in the built library.
namespace Fasterflect { internal static class NamespaceMarker { } }
namespace Facebook.Unity { internal static class NamespaceMarker { } }
namespace Facebook.MiniJSON { internal static class NamespaceMarker { } }
