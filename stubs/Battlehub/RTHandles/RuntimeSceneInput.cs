// Stand-in for Battlehub.RTHandles.RuntimeSceneInput (runtime-editor asset): the scene window's input, with the switches the program uses to block it while its own UI is in use.
namespace Battlehub.RTHandles
{
    public class RuntimeSceneInput : RuntimeSelectionInput
    {
        public bool BlockRuntimeSceneInput;
        public bool BlockAllRuntimeSceneInput;
    }
}
