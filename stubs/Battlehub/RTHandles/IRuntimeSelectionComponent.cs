// Stand-in for Battlehub.RTHandles.IRuntimeSelectionComponent (runtime-editor asset): a window's selection and its handles.
using Battlehub.RTCommon;

namespace Battlehub.RTHandles
{
    public interface IRuntimeSelectionComponent
    {
        bool CanSelect { get; set; }
        RuntimeWindow Window { get; }
        PositionHandle PositionHandle { get; }
        RotationHandle RotationHandle { get; }
        ScaleHandle ScaleHandle { get; }
    }
}
