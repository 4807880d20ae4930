using UnityEngine;

/// <summary>
/// Keeps its object's size in the world while the objects it hangs under are scaled: with
/// bKeepSize, the world scale it had when it was added (before it is hung under anything) is
/// restored after each frame's changes (the load's snap spheres stay the same size whatever size the load gets).
/// </summary>
public class PreserveTransform : MonoBehaviour
{
    public bool bKeepSize;

    private Vector3 worldSize;

    private void Awake()
    {
        worldSize = transform.lossyScale;
    }

    private void LateUpdate()
    {
        if (!bKeepSize)
        {
            return;
        }
        Vector3 parentSize = transform.parent != null ? transform.parent.lossyScale : Vector3.one;
        if (parentSize.x == 0 || parentSize.y == 0 || parentSize.z == 0)
        {
            return;
        }
        transform.localScale = new Vector3(worldSize.x / parentSize.x, worldSize.y / parentSize.y, worldSize.z / parentSize.z);
    }
}
