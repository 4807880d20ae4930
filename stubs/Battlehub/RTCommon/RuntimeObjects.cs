// Stand-in for the runtime-editor asset's exposed-objects service (Battlehub.RTCommon): the program only holds it.
namespace Battlehub.RTCommon
{
    public class RuntimeObjects : IRuntimeObjects
    {
    }
}
