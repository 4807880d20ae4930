/*
 * Serializable payload for one crane boom configuration: crane ID, index, description, total boom
 * length and eight per-section float values.
 */
using System;

[Serializable]
public class AddBoomConfigParameter : AbstractParameter
{
    public string CraneID;
    public int Index;
    public string Description;
    public float BoomLength;
    public float Section1;
    public float Section2;
    public float Section3;
    public float Section4;
    public float Section5;
    public float Section6;
    public float Section7;
    public float Section8;
}
