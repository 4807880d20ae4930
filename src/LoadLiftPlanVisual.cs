using NovaSamples.UIControls;
using Nova;

/// <summary>
/// Visual object to show the lift plan info
/// </summary>
public class LoadLiftPlanVisual : ButtonVisuals
{
    /// <summary>
    /// Text fields for one lift plan row.
    /// </summary>
    public TextBlock filename;
    public TextBlock description;
    public TextBlock customer;
    public Button button;
}
