/*
 * Lays out up to three stacked crane bars, sizing each active bar to 45 or, when minimized, 19.92,
 * and moving the layout root's top from its first recorded value by a sum of those sizes.
 * CraneContainer calls UpdateContainer on enable and disable, and MinimizeBar flips one bar's flag
 * and then re-lays out.
 */
using UnityEngine;

public class CranesContainer : MonoBehaviour
{
    public RectTransform LayoutRoot;

    public CraneContainer craneContainer1;

    public CraneContainer craneContainer2;

    public CraneContainer craneContainer3;

    private float maxmizedSize = 45.0f;

    private float minimizeSize = 19.92f;

    private float startRectTop = 0f;

    private bool bar1Minimized = false;
    private bool bar2Minimized = false;
    private bool bar3Minimized = false;

    void Start()
    {
        startRectTop = LayoutRoot.GetTop();
    }

    public void UpdateContainer()
    {
        // Bars can call this from their OnEnable before Start has run, so the starting top is also
        // captured here while it is still 0.
        if (startRectTop == 0.0f)
            startRectTop = LayoutRoot.GetTop();

        float expansionSizeAboveActiveCrane = 0;

        if (craneContainer1.gameObject.activeSelf)
        {
            // The first bar adds only its shrink (0 at full size, or 19.92 - 45 = -25.08
            // minimized) while the others add their whole height, so three full-size bars sum to 0
            // + 45 + 45 = 90.
            expansionSizeAboveActiveCrane += bar1Minimized ? minimizeSize - maxmizedSize : 0f;
            craneContainer1.GetComponent<RectTransform>().Height(bar1Minimized ? minimizeSize : maxmizedSize);
        }

        if (craneContainer2.gameObject.activeSelf)
        {
            expansionSizeAboveActiveCrane += bar2Minimized ? minimizeSize : maxmizedSize;
            craneContainer2.GetComponent<RectTransform>().Height(bar2Minimized ? minimizeSize : maxmizedSize);
        }

        if (craneContainer3.gameObject.activeSelf)
        {
            expansionSizeAboveActiveCrane += bar3Minimized ? minimizeSize : maxmizedSize;
            craneContainer3.GetComponent<RectTransform>().Height(bar3Minimized ? minimizeSize : maxmizedSize);
        }

        float height = expansionSizeAboveActiveCrane;

        LayoutRoot.Top(startRectTop + height);

    }

    public void MinimizeBar(int val)
    {
        if (val == 0)
            bar1Minimized = !bar1Minimized;

        if (val == 1)
            bar2Minimized = !bar2Minimized;

        if (val == 2)
            bar3Minimized = !bar3Minimized;
        
        UpdateContainer();
    }
}
