// Stand-in for the SourceGrid grid library (not served by NuGet): namespaces the callers import
// without using a type from them.
namespace SourceGrid.Utils { internal static class NamespaceMarker { } }
namespace SourceGrid.BindingHelpers { internal static class NamespaceMarker { } }
namespace SourceGrid.Conditions { internal static class NamespaceMarker { } }
namespace SourceGrid.Cells.Virtual { internal static class NamespaceMarker { } }
namespace SourceGrid.Cells.Editors.Validation { internal static class NamespaceMarker { } }
