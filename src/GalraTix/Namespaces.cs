// Namespaces the simulator's files import with using directives but take none of their types
// from. Declaring them lets the directives compile; nothing else lives here.
namespace IXTELIXWebCommunication { }
namespace Oz { }
