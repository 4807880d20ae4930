// Stand-in for NovaSamples.UIControls.ToggleVisuals (Nova samples): the visuals of a sample toggle, with its label.
using Nova;

namespace NovaSamples.UIControls
{
    public class ToggleVisuals : UIControlVisuals
    {
        public TextBlock Label;
    }
}
