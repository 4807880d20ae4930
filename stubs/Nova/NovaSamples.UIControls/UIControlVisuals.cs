// Stand-in for NovaSamples.UIControls.UIControlVisuals (Nova samples): the visuals of a sample control; a transition recolours its target block.
using Nova;

namespace NovaSamples.UIControls
{
    public abstract class UIControlVisuals : ItemVisuals
    {
        protected virtual UIBlock TransitionTargetFallback
        {
            get { return null; }
        }
    }
}
