// Stand-in for Battlehub.RTCommon.GraphicsUtility (runtime-editor asset): the world size a gizmo needs at a point to keep its size on screen.
using UnityEngine;

namespace Battlehub.RTCommon
{
    public static class GraphicsUtility
    {
        // A tenth of the view's height in world units at that point; 1 without a camera.
        public static float GetScreenScale(Vector3 position, Camera camera)
        {
            if (camera == null)
            {
                return 1.0f;
            }
            if (camera.orthographic)
            {
                return camera.orthographicSize * 2.0f * 0.1f;
            }
            float distance = Vector3.Dot(position - camera.transform.position, camera.transform.forward);
            return Mathf.Abs(distance) * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad) * 2.0f * 0.1f;
        }
    }
}
