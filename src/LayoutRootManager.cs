using UnityEngine;
using UnityEngine.UI;
#if NOVA
using NovaSamples.UIControls;
#endif
public class LayoutRootManager : MonoBehaviour
{
    //--TOP BAR--//
    private RectTransform topBar;

    //--MIDDLE BAR--//
    private RectTransform middleBar;
        
    //--BOTTOM BAR--//
    private RectTransform bottomBar;
        
    //--COMMON--//
    private RectTransform myRect;
    private float rectLeft;
    private float rectRight;
    private float rectTop;
    private float rectBottom;
        
    private void Awake()
    {
        myRect = gameObject.GetComponent<RectTransform>();
        rectLeft = myRect.GetLeft();
        rectRight = myRect.GetRight();
        rectTop = myRect.GetTop();
        rectBottom = myRect.GetBottom();
    }
        
    private void OnEnable()
    {
        DoNotDestroyData.SubAppSet += OnSubAppChanged;
    }

    private void OnDisable()
    {
        DoNotDestroyData.SubAppSet -= OnSubAppChanged;
    }

    private void OnSubAppChanged(SubApps apps)
    {
        if (this == null)
        {
            return;
        }
        
        switch(apps)
        {
            case SubApps.Sketchpad:
            {
                SetBottomBarVisible(false);
                break;
            }

            case SubApps.JobsiteDesigner:
            {
                SetBottomBarVisible(false);
                break;
            }

            case SubApps._RiggingDesigner:
            {
                SetBottomBarVisible(false);
                break;
            }

            case SubApps.None:
            {
                SetBottomBarVisible(true);
                break;
            }
        }
    }

    public void SetBottomBarVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.GetComponent<RectTransform>().Bottom(rectBottom);
        }
        else
        {
            gameObject.GetComponent<RectTransform>().Bottom(0);
        }
    }
}
