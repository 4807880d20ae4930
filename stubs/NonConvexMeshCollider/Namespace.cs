// Stand-in for the namespace NonConvexCollider (an older Non-Convex Mesh Collider version): the program only imports it and calls nothing in it.
namespace NonConvexCollider
{
    internal static class NamespaceMarker
    {
    }
}
