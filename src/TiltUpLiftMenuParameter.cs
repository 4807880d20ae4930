/*
 * Tilt-up lift payload with an on flag, an integer fixed load edge, load position, angle, rotation
 * and a rotatesWithLoad flag.
 */
using Sirenix.OdinInspector;
public class TiltUpLiftMenuParameter : AbstractParameter
{
    public bool performATiltUpLift = false;
    public int fixedEdgeOfLoad;
    public float loadLocationX;
    public float loadLocationY;
    public float loadLocationZ;
    public float loadAngle;
    public float loadRotation;
    public bool rotatesWithLoad = false;
}
