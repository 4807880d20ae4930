// Stand-in for Battlehub.RTHandles.IRuntimeSceneComponent (runtime-editor asset): the scene window's component.
using UnityEngine;

namespace Battlehub.RTHandles
{
    public interface IRuntimeSceneComponent : IRuntimeSelectionComponent
    {
        GameObject GameObject { get; }
    }
}
