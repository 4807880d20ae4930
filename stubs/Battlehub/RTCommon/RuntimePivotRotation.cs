// Stand-in for Battlehub.RTCommon.RuntimePivotRotation (runtime-editor asset): handles aligned to the world or to the target.
namespace Battlehub.RTCommon
{
    public enum RuntimePivotRotation
    {
        Local,
        Global
    }
}
