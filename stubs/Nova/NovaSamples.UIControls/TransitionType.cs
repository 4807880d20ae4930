// Stand-in for NovaSamples.UIControls.TransitionType (Nova samples): how a control shows hover and press.
namespace NovaSamples.UIControls
{
    public enum TransitionType
    {
        None,
        Color
    }
}
