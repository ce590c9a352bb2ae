// Stand-in for the Xceed Grid and Xceed Editors libraries: the application imports these
// namespaces but calls none of their types. A namespace only exists in a referenced assembly when
// it holds a type, so each one carries an internal, empty marker class.

namespace Xceed.Grid.Printing
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xceed.Grid.Persistence
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xceed.Grid.Events
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xceed.Grid.DataSources
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xceed.Editors.UpDown
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xceed.Editors.Internal
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xceed.Utils.Drawing
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xceed.Utils.Exceptions
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xceed.Schema.Tools
{
    internal static class NamespaceMarker
    {
    }
}
