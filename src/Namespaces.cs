// The program's own namespaces that the panel files import with using directives but hold none of
// the types those files use. Declaring them lets the directives compile; nothing else lives here.
namespace A1 { }
namespace HelperUtilities { }
namespace IXTELIXSimObjects { }
namespace ProjectNameSpace { }
namespace QuickType { }
namespace SimpleMan { }
namespace Solderen.IXTELIXLibrary { }
namespace UIControls { }
