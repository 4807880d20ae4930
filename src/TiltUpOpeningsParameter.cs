/*
 * Tilt-up openings payload with the current opening index, a CutoutType array, and add and remove
 * flags.
 */
using Sirenix.OdinInspector;
public class TiltUpOpeningsParameter : AbstractParameter
{
    public int currentOpening;
    public CutoutType[] openings;
    public bool addOpening;
    public bool removeOpening;
}
