// Stand-in for Telerik's WPF control library, written from the project's callers. The callers import
// these namespaces but use nothing from them; the internal markers only make the namespaces exist.
namespace Telerik.Windows.Data
{
    internal static class NamespaceMarker { }
}

namespace Telerik.Windows.Controls.Navigation
{
    internal static class NamespaceMarker { }
}

namespace Telerik.Windows.Controls.TreeView
{
    internal static class NamespaceMarker { }
}

namespace Telerik.Windows.Controls.RibbonView
{
    internal static class NamespaceMarker { }
}
