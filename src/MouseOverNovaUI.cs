/*
 * Each frame casts a ray from the Nova camera through the mouse into Nova UI on layer 23. It
 * blocks all runtime scene input while the pointer is over a visible 2D block and unblocks once
 * the pointer leaves.
 */
using Nova;
using UnityEngine;
using TalraRix.Utilities;

public class MouseOverNovaUI : MonoBehaviour
{
    [SerializeField] Camera novaCamera;
    static Camera NovaCam { get; set; }

    private int targetLayer = 23;
    bool isPointerOverUI;

    void Update()
    {
        Ray ray = novaCamera.ScreenPointToRay(Input.mousePosition);
        // This bit mask has only bit 23 set, so the raycast ignores blocks on other layers.
        int layerMask = 1 << targetLayer;

        if (NovaCam == null)
        {
            NovaCam = novaCamera;
        }

        if (Interaction.Raycast(ray, out UIBlockHit raycastHit, float.PositiveInfinity, layerMask))
        {
            UIBlock uiBlock = raycastHit.UIBlock;

            if (uiBlock != null)
            {
                bool isTargetLayer = (1 << uiBlock.gameObject.layer & layerMask) != 0;

                if (isTargetLayer)
                {
                    if (!uiBlock.Visible)
                        return;

                    // Entering UI during a left-button press or hold does not block, so a scene
                    // drag that passes over UI is not cut off.
                    if (uiBlock is UIBlock2D && !isPointerOverUI && !InputUtils.GetMouseButtonDown(0) && !InputUtils.GetMouseButton(0))
                    {
                        isPointerOverUI = true;
                        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockAllRuntimeSceneInput = isPointerOverUI;
                        Debug.Log(uiBlock.gameObject.name + ": Pointer entered a Nova UI element");
                        return;
                    }
                }
            }
        }
        else
        {
            if (isPointerOverUI)
            {
                // Leaving UI while the button is held keeps input blocked until the button is
                // released.
                if (InputUtils.GetMouseButton(0))
                    return;

                isPointerOverUI = false;
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockAllRuntimeSceneInput = isPointerOverUI;
                Debug.Log("Pointer exited a Nova UI element");
            }
        }
    }
}
