/*
 * On every physics step, rotates this object so that its forward and up vectors match the scene
 * camera's, like a billboard.
 */
using TalraRix.Data;
using Unity.Profiling;
using UnityEngine;

public class IXTELIXLookAtCamera : MonoBehaviour
{
    public void FixedUpdate()
    {
        // Skips the step while no scene camera is set.
        if (null != IXTELIXSceneManager.Instance.SceneCamera)
        {
            transform.LookAt(
                                  transform.position
                                + IXTELIXSceneManager.Instance.SceneCamera.transform.rotation * Vector3.forward
                            ,
                                  IXTELIXSceneManager.Instance.SceneCamera.transform.rotation * Vector3.up);
        }
    }
}
