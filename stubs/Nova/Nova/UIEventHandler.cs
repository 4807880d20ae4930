// Stand-in for Nova.UIEventHandler (Nova UI asset): a list-view handler called with an event, the item's visuals and the item's index.
namespace Nova
{
    public delegate void UIEventHandler<TEvent, TVisuals>(TEvent evt, TVisuals target, int index)
        where TVisuals : ItemVisuals;
}
