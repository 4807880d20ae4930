// Stand-in for UnityEngine.Light (Unity engine): a light component; the headless host lights nothing.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}
