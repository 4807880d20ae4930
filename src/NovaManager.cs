/*
 * Holds a Nova ScreenSpace and a coroutine that waits until the scene manager has a camera, then
 * makes that camera the screen space's target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nova;

public class NovaManager : MonoBehaviour
{
    [SerializeField] private GameObject novaCamera;
    [SerializeField] private Nova.ScreenSpace screenSpace;

    #region Unity Event Functions

    void Start()
    {
    }
    #endregion

    #region Custom Functions

    private IEnumerator WaitForSceneCamera()
    {
        // WaitUntil checks its condition once per frame until it is true.
        yield return new WaitUntil(() => IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera != null);

        screenSpace.TargetCamera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
    }

    #endregion
}
