/*
 * Keeps this object's world position fixed while a dock panel is resized. The position is recorded
 * when any resize begins and restored on each resize step that follows.
 */
using Battlehub.UIControls.DockPanels;
using UnityEngine;

public class MaintainCameraLocalPositionOnResize : MonoBehaviour
{
    private Vector3 resizeStartLocation;

    private void OnEnable()
    {
        Resizer.BeginResize += SetLocation;
        Resizer.Resize += MaintainPosition;
    }

    private void OnDisable()
    {
        Resizer.BeginResize -= SetLocation;
        Resizer.Resize -= MaintainPosition;
    }

    void MaintainPosition(Resizer resizer, Region region)
    {
        transform.position = resizeStartLocation;
    }

    void SetLocation(Resizer resizer, Region region)
    {
        resizeStartLocation = transform.position;
    }
}
