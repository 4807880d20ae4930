// Stand-in for the Nova gesture handler delegate (Nova UI asset): a handler a UIBlock calls with a gesture and its item visuals.
namespace Nova
{
    public delegate void GestureHandler<TGesture, TVisuals>(TGesture evt, TVisuals target)
        where TGesture : struct
        where TVisuals : ItemVisuals;
}
