// Replacement of the EvvaVex library under test: namespaces of the library that the suite imports but takes
// no type from. A namespace of another assembly exists for the compiler only through a type in it, so each
// holds this marker.
namespace Zentevik.EvvaVex.Private.Base.Utilities.BuildDetails { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.MessageEncoding { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Public.Base.Foundation.ToolKit.Marshalling { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Private.Base.Utilities.Logging { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Private.Base.Utilities.String { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Public.Interfaces.Miscellaneous.Brokering { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Private.Base.Utilities.Marshalling { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Private.Base.Utilities.Configuration { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataOperations { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Private.Interfaces.DataAccess.DataOperations { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Private.Interfaces.Miscellaneous { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataRepresentations { internal static class NamespaceMarker { } }
namespace Zentevik.EvvaVex.Public.Interfaces.DataAccess.StructuralDefinition { internal static class NamespaceMarker { } }
