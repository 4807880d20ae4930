/*
 * Parameter pairing a crane's integer ID with a lift chart radius.
 */
using UnityEngine;

public class UpdateCraneLiftRadiusParameter : AbstractParameter
{
    public int CraneID;
    public float LiftChartRadius;
}
