// Stand-in for the DevComponents DotNetBar library: namespaces the program imports but from
// which it calls nothing. Each holds one internal marker so that the namespace exists.
namespace DevComponents.DotNetBar.Rendering
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.DotNetBar.Ribbon
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.DotNetBar.SuperGrid.Style
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.DotNetBar.Layout
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.DotNetBar.Schedule
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.DotNetBar.ColorPicker
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.Editors.ComboTree
{
    internal static class NamespaceMarker
    {
    }
}
