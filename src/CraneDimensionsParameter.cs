/// <summary>
/// Tailswing plus six extents each for the carrier and the slewing part (left, right, front, back,
/// top, bottom), all floats.
/// </summary>
public class CraneDimensionsParameter : AbstractParameter
{
    public float Tailswing;
    public float CarrierLeft;
    public float CarrierRight;
    public float CarrierFront;
    public float CarrierBack;
    public float CarrierTop;
    public float CarrierBottom;
    public float SlewingLeft;
    public float SlewingRight;
    public float SlewingFront;
    public float SlewingBack;
    public float SlewingTop;
    public float SlewingBottom;
}
