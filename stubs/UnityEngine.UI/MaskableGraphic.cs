// Stand-in for UnityEngine.UI.MaskableGraphic (Unity UI): a graphic a Mask can clip; nothing is clipped headless.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
