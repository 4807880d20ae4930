/*
 * Keeps the RuntimeSceneComponent's ActiveSubApp in step with DoNotDestroyData. It copies the
 * value once on enable, then again on each SubAppSet event until disabled.
 */
using Battlehub.RTHandles;
using UnityEngine;

public class SceneComponentSubAppTracker : MonoBehaviour
{
    [SerializeField] private RuntimeSceneComponent runtimeSceneComponent;


    void OnEnable()
    {
        runtimeSceneComponent.ActiveSubApp = DoNotDestroyData.Instance.ActiveSubApp;

        DoNotDestroyData.SubAppSet += SubAppSet;
    }

    private void OnDisable()
    {
        DoNotDestroyData.SubAppSet -= SubAppSet;
    }

    /// <summary>
    /// Reads the value from the singleton instead of the argument.
    /// </summary>
    public void SubAppSet(SubApps subApp)
    {
        runtimeSceneComponent.ActiveSubApp = DoNotDestroyData.Instance.ActiveSubApp;
    }
}
