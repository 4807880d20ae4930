// Stand-in for the namespace crosstales.RTVoice.Samples (text-to-speech asset's samples): the program only imports it and calls nothing in it.
namespace crosstales.RTVoice.Samples
{
    internal static class NamespaceMarker
    {
    }
}
