// Part of the Nova stand-in: the namespace Nova.UIControls.LayoutElements, which the program's files import but take no type from; this empty internal class makes it exist.
namespace Nova.UIControls.LayoutElements
{
    internal static class NamespaceAnchor
    {
    }
}
