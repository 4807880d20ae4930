using NovaSamples.UIControls;
using Nova;

/// <summary>
/// Visual class to display print PDF report panel
/// </summary>
public class PrintCraneInfoVisuals : ItemVisuals
{
    /// <summary>
    /// Toggles that choose the sections of the printed report.
    /// </summary>
    public TextBlock headerLabel;
    public Toggle showCraneInfo;
    public Toggle showLoadInfo;
    public Toggle showRiggingDetails;
    public Toggle showSlingTension;
}
