/*
 * Adds a public Toggle reference to ToggleVisuals and nothing else.
 */
using NovaSamples.UIControls;

public class ToggleSelectVisuals : ToggleVisuals
{
    public Toggle toggle;

}
