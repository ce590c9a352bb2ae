// Stand-in for the PDM server's client library: namespaces the program imports but takes no type
// from; a namespace exists in an assembly only when it holds a type.
namespace Autodesk.Connectivity.WSServices
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.Connectivity.WebService.Ext
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.Connectivity.WebService.Util
{
    internal static class NamespaceMarker { }
}
