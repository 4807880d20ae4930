// Part of the Nova stand-in: the namespace Nova.Internal.Utilities, which the program's files import but take no type from; this empty internal class makes it exist.
namespace Nova.Internal.Utilities
{
    internal static class NamespaceAnchor
    {
    }
}
