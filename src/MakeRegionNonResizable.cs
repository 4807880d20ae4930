/*
 * When enabled, stops docking-panel regions from being resized. It locks either the nearest Region
 * at or above this object, or every Region from here up to the root.
 */
using UnityEngine;
using Battlehub.UIControls.DockPanels;

public class MakeRegionNonResizable : MonoBehaviour
{
    [Tooltip("Works up the hierarchy and locks all parent regions it can find.")]
    [SerializeField] bool IncludeAllParents;


    private void OnEnable()
    {
        if (IncludeAllParents)
        {
            MakeAllParentsNonResizeable(transform);
            return;
        }
        //If we are not including all parents, then only do it for the first parent we find
        FindFirstParentWithRegion(transform).CanResize = false;
    }

    Transform MakeAllParentsNonResizeable(Transform _transform)
    {
        // The walk starts at this object and visits every ancestor. The returned Transform is null
        // in every case; the method is called only for its effect.
        if(_transform.TryGetComponent(out Region region))
        {
            region.CanResize = false;
        }
        if (_transform.parent != null)
        {
            return MakeAllParentsNonResizeable(_transform.parent);
        }
        return null;
    }

    Region FindFirstParentWithRegion(Transform parent)
    {
        if (parent == null)
        {
            return null;
        }

        // Checks this transform before its parent, so a Region on the object itself counts as the
        // first one.
        if (parent.TryGetComponent(out Region region))
        {
            return region;
        }

        return FindFirstParentWithRegion(parent.parent);
    }
}
