// Stand-in for Battlehub.RTCommon.InputAxis (runtime-editor asset): the axis names the program's mirroring code passes around.
namespace Battlehub.RTCommon
{
    public enum InputAxis
    {
        None,
        X,
        Y,
        Z,
        Vertical
    }
}
