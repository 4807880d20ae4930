// Stand-in for Nova.ScreenSpace (Nova UI asset): the camera and reference resolution a Nova hierarchy is laid out for.
using UnityEngine;

namespace Nova
{
    public class ScreenSpace : MonoBehaviour
    {
        public Camera TargetCamera;
        public Vector2 ReferenceResolution = new Vector2(1920, 1080);
    }
}
