/*
 * Hides this GameObject whenever the active sub app is in appsToHideIn and shows it otherwise,
 * reacting to the static SubAppSet event and applying the current value once in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideInSubApp : MonoBehaviour
{
    [SerializeField]
    private List<SubApps> appsToHideIn = new List<SubApps>();

    private void Awake()
    {
        DoNotDestroyData.SubAppSet += OnSubAppChanged;

        OnSubAppChanged(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
    }

    private void OnDestroy()
    {
        DoNotDestroyData.SubAppSet -= OnSubAppChanged;
    }

    private void OnSubAppChanged(SubApps subApp)
    {
        // Changes that arrive while a scene load is in progress are ignored, leaving the object in
        // its last state.
        if (Utilities.changingScenes) { return; }

        for(int i = 0; i < appsToHideIn.Count; i++)
        {
            if(subApp == appsToHideIn[i])
            {
                gameObject?.SetActive(false);
                return;
            }
        }

        gameObject?.SetActive(true);
    }
}
