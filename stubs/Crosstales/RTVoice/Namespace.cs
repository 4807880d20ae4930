// Stand-in for the namespace Crosstales.RTVoice (text-to-speech asset): the program only imports it and calls nothing in it.
namespace Crosstales.RTVoice
{
    internal static class NamespaceMarker
    {
    }
}
