/*
 * Tints the shadow of this object's UIBlock2D green when the active sub-app matches the configured
 * one, and semi-transparent white otherwise. It refreshes on each SubAppSet event while enabled.
 */
using Nova;
using UnityEngine;

/// <summary>
/// Sets the hightlight of the subapps.
/// </summary>
public class SubAppButtonHightlight : MonoBehaviour
{
    [SerializeField] SubApps subApp;

    private UIBlock2D block;

    private void Awake()
    {
        block = GetComponent<UIBlock2D>();
    }

    private void OnEnable()
    {
        DoNotDestroyData.SubAppSet += OnSubAppChanged;

        // Applies the current sub-app at once, so the highlight is right before any event arrives.
        OnSubAppChanged(DoNotDestroyData.Instance.ActiveSubApp);
    }


    private void OnDisable()
    {
        DoNotDestroyData.SubAppSet -= OnSubAppChanged;
    }

    private void OnSubAppChanged(SubApps apps)
    {
        if(apps == subApp)
        {
            block.Shadow.Color = new Color(0.62f, 0.79f, 0.25f, 1f);


        }
        else
        {
            // An alpha of 128/256 is 0.5.
            block.Shadow.Color = new Color(1, 1, 1, 128f / 256f);
        }
    }
}
