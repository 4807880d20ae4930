/*
 * Item visual that exposes a single UIBlock2D for a dragged image.
 */
using Nova;
using UnityEngine;
using UnityEngine.UI;

public class ImageDraggingVisual : ItemVisuals
{
    public UIBlock2D block;

}
