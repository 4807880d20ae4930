/*
 * Registers this object with the scene manager singleton by its GameObject name at start. When the
 * object is the scene camera, it also refreshes the dimensions shown by every ObjectDataDisplay on
 * each frame in which the camera transform has changed.
 */
using UnityEngine;

public class FaceCameraHelper : MonoBehaviour
{
    public void Start()
    {
        if (name == "SceneGizmo")
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneGizmo = gameObject.GetComponent<Battlehub.RTHandles.SceneGizmo>();
        }
        else if (name == "SceneCamera")
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera = gameObject.GetComponent<Camera>();
        }
    }

    private void Update()
    {
        // Update visible dimensions when scenecam updates
        if (name == "SceneCamera")
        {
            UpdateObjectDataDisplayingDimensionsToCamera();
        }
    }

    void UpdateObjectDataDisplayingDimensionsToCamera()
    {
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera != null && IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.hasChanged)
        {
            // Clearing hasChanged makes the refresh run once per camera move; without it, every
            // ObjectDataDisplay would be updated on every later frame.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.hasChanged = false;
            foreach (ObjectDataDisplay obj in FindObjectsOfType<ObjectDataDisplay>())
            {
                obj.SetVisibleDimensionsAndDirection();
            }
        }
    }

}
