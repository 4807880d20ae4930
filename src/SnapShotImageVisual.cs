/*
 * Holds references to a snapshot item's name text and its load, delete and video buttons, and has
 * no behavior of its own.
 */
using Nova;
using NovaSamples.UIControls;

public class SnapShotImageVisual : ItemVisuals
{
    public TextBlock imageName;
    public Button loadButton;
    public Button deleteButton;
    public Button videoButton;
}
