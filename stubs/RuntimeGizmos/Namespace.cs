// Stand-in for the namespace RuntimeGizmos (Runtime Transform Gizmos library): the program only imports it and calls nothing in it.
namespace RuntimeGizmos
{
    internal static class NamespaceMarker
    {
    }
}
