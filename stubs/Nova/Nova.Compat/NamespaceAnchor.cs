// Part of the Nova stand-in: the namespace Nova.Compat, which the program's files import but take no type from; this empty internal class makes it exist.
namespace Nova.Compat
{
    internal static class NamespaceAnchor
    {
    }
}
