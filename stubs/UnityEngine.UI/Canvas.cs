// Stand-in for UnityEngine.Canvas (Unity UI module): the root of a UI tree; holds the camera it would draw with, draws nothing headless.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}
