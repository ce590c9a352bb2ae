// Stand-in for the PDM server's client library: namespaces the program imports but takes no type
// from; a namespace exists in an assembly only when it holds a type.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Credentials
{
    /// <summary>
    /// Each marker is internal, so these namespaces offer no public type, unlike the library's,
    /// which hold its public classes. Code that names a type from one of them fails to build
    /// against the stub.
    /// </summary>
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Interfaces
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Services
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FilePathFormatting
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.PendingItems
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.FolderCategorization
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.Forms
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.SearchQueries
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Settings
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.VDF
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.VDF.Interfaces
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.VDF.Results
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.VaultConfiguration
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.ExplorerUtilities.Dialogs
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.ExtensibilityTools
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency
{
    internal static class NamespaceMarker { }
}
