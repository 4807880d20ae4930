/*
 * Fourth quick-lift page payload. Each side (left, right and rear) has a flag for whether an
 * obstruction exists, plus its length, width, height and distance.
 */
using Sirenix.OdinInspector;
using static BackendUIModel;
public class QuickLiftSetupPg4Parameter : AbstractParameter
{
    /// <summary>
    /// All three flags start false, and every float starts at 0.
    /// </summary>
    public bool leftObstruction = false;
    public bool rightObstruction = false;
    public bool rearObstruction = false;
    public float leftLength;
    public float leftWidth;
    public float leftHeight;
    public float leftDistance;
    public float rightLength;
    public float rightWidth;
    public float rightHeight;
    public float rightDistance;
    public float rearLength;
    public float rearWidth;
    public float rearHeight;
    public float rearDistance;

}
