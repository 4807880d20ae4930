// Stand-in for the namespace Cysharp.Threading.Tasks (UniTask library): the program only imports it and calls nothing in it.
namespace Cysharp.Threading.Tasks
{
    internal static class NamespaceMarker
    {
    }
}
