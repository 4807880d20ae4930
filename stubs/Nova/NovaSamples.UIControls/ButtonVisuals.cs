// Stand-in for NovaSamples.UIControls.ButtonVisuals (Nova samples): the visuals of a sample button.
namespace NovaSamples.UIControls
{
    public class ButtonVisuals : UIControlVisuals
    {
    }
}
