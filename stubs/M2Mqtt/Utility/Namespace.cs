// Stand-in for the namespace uPLibrary.Networking.M2Mqtt.Utility (M2Mqtt MQTT client library): the program only imports it and calls nothing in it.
namespace uPLibrary.Networking.M2Mqtt.Utility
{
    internal static class NamespaceMarker
    {
    }
}
