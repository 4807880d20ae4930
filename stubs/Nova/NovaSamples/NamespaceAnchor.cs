// Part of the Nova stand-in: the namespace NovaSamples, which the program's files import but take no type from; this empty internal class makes it exist.
namespace NovaSamples
{
    internal static class NamespaceAnchor
    {
    }
}
