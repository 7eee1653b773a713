// Stand-in for the maker's module assemblies (namespaces A to L): the program names these namespaces
// in using directives; a namespace exists only with a type in it, so each holds an internal marker.

namespace ApplicationSettings { internal static class NamespaceMarker { } }
namespace AstralScanAPI { internal static class NamespaceMarker { } }
namespace BluePrintInfo { internal static class NamespaceMarker { } }
namespace ChangeManagement.DataObjects { internal static class NamespaceMarker { } }
namespace Correspondence.DataObjects { internal static class NamespaceMarker { } }
namespace CorrespondenceManagement { internal static class NamespaceMarker { } }
namespace DocMaster { internal static class NamespaceMarker { } }
namespace DynamicGanttChart { internal static class NamespaceMarker { } }
namespace ErrorLogger { internal static class NamespaceMarker { } }
namespace FactoryOrder { internal static class NamespaceMarker { } }
namespace FactoryOrder.Logics { internal static class NamespaceMarker { } }
namespace FactoryOrderProcess { internal static class NamespaceMarker { } }
namespace FormDesigner { internal static class NamespaceMarker { } }
namespace FormDesigner.DynamicEngin { internal static class NamespaceMarker { } }
namespace FormDesigner.FormDesigner { internal static class NamespaceMarker { } }
namespace Lassalle.Flow { internal static class NamespaceMarker { } }
