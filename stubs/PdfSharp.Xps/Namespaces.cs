// Stand-in for PdfSharp.Xps, written from the project's callers: the callers import the namespaces
// PdfSharp.Xps.Printing and PdfSharp.Xps.Rendering but use nothing from them. These internal
// markers only make the namespaces exist.
namespace PdfSharp.Xps.Printing
{
    internal static class NamespaceMarker { }
}

namespace PdfSharp.Xps.Rendering
{
    internal static class NamespaceMarker { }
}
