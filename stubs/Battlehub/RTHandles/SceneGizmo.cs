// Stand-in for Battlehub.RTHandles.SceneGizmo (runtime-editor asset): the scene's view cube; switches the scene camera between perspective and orthographic.
using UnityEngine;

namespace Battlehub.RTHandles
{
    public class SceneGizmo : MonoBehaviour
    {
        public Camera SceneCamera;

        // The axis the view is turned to; the program sets it when it picks a view.
        public Vector3 OverrideAxis { get; set; }

        public bool IsOrthographic
        {
            get { return SceneCamera != null && SceneCamera.orthographic; }
            set
            {
                if (SceneCamera != null)
                {
                    SceneCamera.orthographic = value;
                }
            }
        }
    }
}
