using System.Linq;
using UnityEngine;

public abstract class PopUpBase : MonoBehaviour
{
    public virtual void Close()
    {
        Destroy(this.gameObject);
    }

    protected static Canvas GetOverlayCanvas()
    {
        // Prefers a canvas named OverlayCanvas. Otherwise it picks the canvas with the highest
        // sibling index. With no canvases at all, First throws.
        var canvases = FindObjectsOfType<Canvas>();
        if (canvases.Any(c => c.gameObject.name == "OverlayCanvas"))
        {
            return canvases.First(c => c.gameObject.name == "OverlayCanvas");
        }

        //otherwise take the canvas that's most likely to be top most
        return FindObjectsOfType<Canvas>().OrderByDescending(c => c.transform.GetSiblingIndex()).First();
    }

    /// <summary>
    /// Where pop-ups are parented: the overlay canvas.
    /// </summary>
    protected static Transform GetCanvas()
    {
        return GetOverlayCanvas().transform;
    }
}
