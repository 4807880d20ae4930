using System.Collections.Generic;
using Sirenix.OdinInspector;
/// <summary>
/// Lift simulation page. Each group (boom, tower, VPC, jib, load, clearances) is shown only when
/// its visible flag is set; the lst lists fill the dropdowns and the current indices select in
/// them.
/// </summary>
public class LiftSimulationMenuParameter : AbstractParameter
{
    public bool boomGroupVisible;
    public bool boomPctDivisionVisible;
    public string boomPercentages;
    public bool intermediateBoomLengthVisible;
    public bool useInteredimateBoomLength;
    public float boomLength;
    public List<string> lstBoomLength = new List<string>();
    public int currentBoomLengthIndex;
    public bool overrideBoomAngleVisible;
    public bool overrideBoomAngle;
    public float boomAngle;
    public List<string> lstBoomAngles = new List<string>();
    public int currentBoomAngleIndex;
    public bool showCraneSetup;

    public bool towerUIGroupVisible;
    public List<string> lstTowerHeights = new List<string>();
    public int currentTowerHeightIndex;

    public bool vpcIsVisible;
    public float vpcRadius;
    public bool lockVPCVisible;
    public bool lockVPC;

    public bool jibUIGroupVisible;
    public List<string> lstJibLength = new List<string>();
    public int currentJibLengthIndex;

    public bool canEditLoadContols;
    public float loadAngle;
    public float loadRotation;
    public bool rotatesWithBoom;
    public bool tiltup;

    public bool clearancesVisible;
    public bool checkCraneToObstructionClearances;
    public bool checkCraneToCraneClearances;
}
