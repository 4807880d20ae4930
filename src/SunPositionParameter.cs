using UnityEngine;
/// <summary>
/// Parameter holding a sun angle and an X and Z position as whole numbers.
/// </summary>
class SunPositionParameter : AbstractParameter
{
    public int Angle;
    public int PositionX;
    public int PositionZ;

}
