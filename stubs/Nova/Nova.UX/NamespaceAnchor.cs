// Part of the Nova stand-in: the namespace Nova.UX, which the program's files import but take no type from; this empty internal class makes it exist.
namespace Nova.UX
{
    internal static class NamespaceAnchor
    {
    }
}
