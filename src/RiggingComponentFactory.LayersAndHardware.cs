using Battlehub.RTEditor;
using Battlehub.RTSaveLoad2.Interface;
using Battlehub.UIControls;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A singleton class created to handle creating rigging result objects AND linking rigging objects via slings.
/// </summary>
public partial class RiggingComponentFactory : IXTELIXSingleton<RiggingComponentFactory>
{
    #region Calculations

    #region Calc Functions

    /// <summary>
    /// Scores one trial geometry, where a lower score is a better fit. Each leg adds how far it
    /// misses its target length. Each height that drops below zero, or below the higher sling
    /// point, adds a penalty. Example: LegLength1=10, La=12 and both snatch sizes 0.5 give |10-11|
    /// = 1 from the first term.
    /// </summary>
    private static float CheckHowCloseToDesiredValue(float Snatch2Size, float LegLength1, float LegLength2, float La, float Snatch3Size, float Lb, float Lc, float Htop, float Hbot, float H, float Yb, float Yc, float LastDiff, int NumIncs, float Inc)
    {
        // Calculate the difference in lengths accounting for sling length and snatch block size
        var Difference = Mathf.Abs(LegLength1 - (La - Snatch2Size - Snatch3Size)) + (Mathf.Abs(LegLength2 - Lb) + Mathf.Abs(LegLength2 - Lc));

        // Adjust the difference if the top or bottom are below their calculation points
        if (Htop < 0)
        {
            // A negative height is added as a positive penalty, so an unreachable position never
            // scores better than a reachable one.
            Difference += Mathf.Abs(Htop);
        }
        if (Hbot < 0)
        {
            Difference += Mathf.Abs(Hbot);
        }

        // Adjust the difference if the hight is lower than the sling points
        if (H < Mathf.Max(Yb, Yc))
        {
            // This penalises a hook height below the higher of the two sling points by the size of
            // that shortfall.
            Difference += Mathf.Abs(H - Mathf.Max(Yb, Yc));
        }

        return Difference;
    }
    /// <summary>
    /// Adds the two upper sling runs from the hook to each snatch block and L2 to get the full leg
    /// length. Hbot is the mean of the two block heights, and Htop is the hook height above that
    /// mean.
    /// </summary>
    private static float CalculateUpperSlings(float Xb, float Snatch1Radius, float Xa, float H, float Yb, float Ya, float Zb, float Za, float Xc, float Yc, float Zc, float L2, out float Hbot, out float Htop)
    {
        // Calculate lengths of the upper slings
        var SlingLength1 = (float)Math.Sqrt(Mathf.Pow(Xb - Snatch1Radius - Xa, 2) + Mathf.Pow(H - Yb - Ya, 2) + Mathf.Pow(Zb - Za, 2));
        var SlingLength2 = (float)Math.Sqrt(Mathf.Pow(Xc - Snatch1Radius - Xa, 2) + Mathf.Pow(H - Yc - Ya, 2) + Mathf.Pow(Zc - Za, 2));

        // Calculate the vertical distance from where the upper slings end to the appropriate pick points
        var LegLength1 = SlingLength1 + L2 + SlingLength2;
        // Example: Yb=2 and Yc=4 give Hbot=3, so H=10 gives Htop=7.
        Hbot = (Yb + Yc) / 2;
        Htop = H - Hbot;

        return LegLength1;
    }
    /// <summary>
    /// Works out the outboard (SA7) and inboard (SA9) leg angles. Difference2 is how far Lc misses
    /// the wanted length.
    /// </summary>
    private static float CalculateLegAngles(float LegLength2, float Yc, float PPYob, float L7, float PPYib, float L9, float Lc, out float SA9, out float Difference2)
    {

        // Calculate the outboard leg angle from top pick point to snatch point outboard
        var SA7 = (Mathf.Abs((Yc + PPYob) / L7) > 1) ? 90 * Mathf.Deg2Rad : Mathf.Asin((Yc + PPYob) / L7);

        // Calculate the inboard leg angle from top pick point to snatch block point inboard
        SA9 = (Mathf.Abs((Yc + PPYib) / L9) > 1) ? 90 * Mathf.Deg2Rad : Mathf.Asin((Yc + PPYib) / L9);

        // Calculate rigging leg lengths
        Difference2 = Mathf.Abs(Lc - LegLength2);

        return SA7;
    }
    /// <summary>
    /// The outboard leg is measured to the block edge minus Snatch3Radius and the inboard leg to
    /// the edge plus it, so the two legs wrap opposite sides of the sheave. Lc is the sum of both
    /// legs plus L8.
    /// </summary>
    private static float CalculateLegLengths(float Xob, float Xc, float Snatch3Radius, float Yc, float PPYob, float ZZ, float SignZZ, float Zc, float Xib, float PPYib, float L8, out float L9, out float Lc)
    {

        // Calculate the lengths of the legs from the pick points to the snatch blocks
        var L7 = (float)Math.Sqrt(Mathf.Pow(Xob - Xc - Snatch3Radius, 2) + Mathf.Pow(Yc + PPYob, 2) + Mathf.Pow(ZZ / 2 * SignZZ - Zc, 2));

        // Calculate the lengths of the legs from the snatch blocks to the pick points
        L9 = (float)Math.Sqrt(Mathf.Pow(Xib - Xc + Snatch3Radius, 2) + Mathf.Pow(Yc + PPYib, 2) + Mathf.Pow(ZZ / 2 * SignZZ - Zc, 2));

        // Calculate the legs lengths from the pick point to pick points
        Lc = L7 + L8 + L9;

        return L7;
    }
    private static float CalculateCenterSnatchBlock(float PPYmb, float Hc, float H, float Ya, float SAX3, float Snatch1Radius, float Xa, float ZZ, float SignZZ, float SAZ3, out float Xc, out float Zc)
    {

        // Calculate the vertical distance from the middle of the hook to where the legs meet the load
        var SS3 = -PPYmb + Hc;

        // Calculate the x coordinate of the center snatch block
        Xc = (H - Ya - SS3) / Mathf.Tan(SAX3) + Snatch1Radius + Xa;

        // Calculate the y coordinate of the center snatch block
        Zc = ZZ / 2 * SignZZ - (SS3 + PPYmb) / Mathf.Tan(SAZ3) * SignZZ;

        return SS3;
    }
    /// <summary>
    /// One search step on Hc. It returns the difference from before the step so the caller can tell
    /// whether the step made things worse. Hc is clamped at 0 so the block never goes below the
    /// pick point.
    /// </summary>
    private static float IncrementVertDistFrontPPAndFrontSheave(float Difference2, float Inc2, ref int NumIncs2, ref float Hc)
    {
        // Set the difference
        var LastDiff = Difference2;

        // Count the increment
        NumIncs2++;

        // Increment the height
        Hc = Hc + Inc2;

        /// Bound the height values up or down from the original sheave
        /// Original comments -> This bounds it
        if (Hc < 0)
        {
            Hc = 0;
        }

        return LastDiff;
    }
    /// <summary>
    /// Offset of the centre of gravity from the pivot when the load is tilted by LoadAngle degrees.
    /// Example: half depth 2 at 45 degrees gives InstallPointX=2, then x=-1.414 and y=1.414.
    /// </summary>
    private Vector3 CalculateCOGPoints(float LoadAngle)
    {
        Vector3 PosCOG;

        /////Load Moved horizontally and vertically off of the ground by half the depth of the load
        // the hook is moved back to the middle of the load so the center of the depth of the load
        var LoadHalfDepth = Convert.ToSingle(Load.transform.localScale.y / 2 - LoadLogic.COGY - LoadLogic.YOffset);

        //if Load is easel then fake the install point
        if (TiltUpLoad)
        {
            // Tilt-up loads pivot at the install point itself, so a zero depth makes the offset
            // zero.
            LoadHalfDepth = 0;
        }

        // Calculate the horizontal distance from the pivot to the cog
        var InstallPointX = LoadHalfDepth * Mathf.Tan(LoadAngle * Mathf.PI / 180);

        //Check to see if ware about to divide by zero...if so then move to multi crane lift each crane will have 50% of the load
        if (InstallPointX > 9999f)
        {
            InstallPointX = LoadHalfDepth;
        }
        //Check to see if ware about to divide by zero...if so then move to multi crane lift each crane will have 50% of the load
        if (InstallPointX < -9999f)
        {
            InstallPointX = -LoadHalfDepth;
        }

        PosCOG.x = -InstallPointX * Mathf.Cos(LoadAngle * Mathf.PI / 180);
        PosCOG.y = InstallPointX * Mathf.Sin(LoadAngle * Mathf.PI / 180);
        PosCOG.z = 0;

        //////////might need to look into this later for 2 cranes
        if (IsMultiCraneLift)
        {
            PosCOG.x = 0;
            PosCOG.y = 0;
            PosCOG.z = 0;
        }

        return PosCOG;
    }
    /// <summary>
    /// Searches for the height Hb at which the front leg length Lb matches LegLength2. Hb and Inc2
    /// are the start point and first step. Xb, Zb, L4, Lb, SA4 and SA6 come from the last position
    /// tried.
    /// </summary>
    private static float CalculateLowerFrontSlingsSnatchBlockB(float LegLength2, float Difference2, float Hb, float Inc2, float PPYmf, float H, float Ya, float SAX1, float Snatch1Radius, float Xa,
        float ZZ, float SignZZ, float SAZ1, float Xof, float Snatch2Radius, float PPYof, float Xif, float PPYif, float L5, out float Xb, out float Zb, out float L4, out float Lb, out float SA4, out float SA6)
    {
        int NumIncs;
        float LastDiff;
        float SF3;

        //This outer loop runs the loop again at half the increment until approximately the top and bottom pick point are equally loaded
        do
        {
            // Reset the loop counter
            NumIncs = 0;

            // This is the inner loop that increments the vertical distance of
            //   the forward top pick point and the sheave at the top
            // This stops when the error in the calculation stops decreasing or the max loop count is reached
            do
            {
                // Cap the loop
                NumIncs++;

                // Set the difference 
                LastDiff = Difference2;

                // Increment the height of the vertical distance up or down
                Hb = Hb + Inc2;

                /// Bound the height values up or down from the original sheave
                /// Original comments -> This bounds it
                if (Hb < 0)
                {
                    // Hb is clamped at 0, which also ends the inner loop on the next check.
                    Hb = 0;
                }

                // Calculate the sling forward bottom pick point height
                SF3 = PPYmf + Hb;

                // Calculate the x coordinate of the top pick point snatch block
                Xb = (H - Ya - SF3) / Mathf.Tan(SAX1) + Snatch1Radius + Xa;

                // Calculate the y coordinate of the top pick point snatch block
                Zb = ZZ / 2 * SignZZ - (SF3 - PPYmf) / Mathf.Tan(SAZ1) * SignZZ;

                // Calculate the lengths of the legs from the pick points to the snatch blocks
                L4 = (float)Math.Sqrt(Mathf.Pow(Xof - Xb - Snatch2Radius, 2) + Mathf.Pow(SF3 - PPYof, 2) + Mathf.Pow(ZZ / 2 * SignZZ - Zb, 2));
                var L3 = (float)Math.Sqrt(Mathf.Pow(Xif - Xb + Snatch2Radius, 2) + Mathf.Pow(SF3 - PPYif, 2) + Mathf.Pow(ZZ / 2 * SignZZ - Zb, 2));

                // Calculate the legs lengths from the pick point to the pick points
                Lb = L4 + L5 + L3;

                // Calculate the leg angles from top pick point to snatch point outboard
                if (Mathf.Abs((SF3 - PPYof) / L4) > 1)
                {
                    // This pins the angle at 90 degrees in radians when the rise exceeds the leg
                    // length.
                    SA4 = 90 * Mathf.Deg2Rad;
                }
                else
                {
                    SA4 = Mathf.Asin((SF3 - PPYof) / L4);
                }
                // Calculate the leg angles from top pick point to snatch point outboard
                if (Mathf.Abs((SF3 - PPYif) / L3) > 1)
                {
                    SA6 = 90 * Mathf.Deg2Rad;
                }
                else
                {
                    SA6 = Mathf.Asin((SF3 - PPYif) / L3);
                }

                // Calculate difference in legs lengths from pick points to pick points
                Difference2 = Mathf.Abs(Lb - LegLength2);

                // These are the reasons we end this inner loop that incerements the up down height
                //      when there is less error in the leg calculations or the loop is stuck or it goes forever (500 loops)
                //      or we are already at our bounds of sheaves being able to exist(hb<=0)
            } while (!(Difference2 >= LastDiff) && NumIncs <= 500f && Hb > 0);

            // If the above loop ended early then cut the size of the height increment to find a better spot for the FB pick point
            Inc2 = -Inc2 / 10;

            // Keep trying from the nicer spot to see if we can find a better compromised error answer
        } while (Mathf.Abs(Inc2) >= 0.000833);

        return SF3;
    }
    /// <summary>
    /// Builds the angles of the upper slings from the hook to the front (mf) and back (mb) middle
    /// pick points. SF1 is the sideways run, and SS1 and SS3 are the forward and back runs. Angles
    /// are in radians.
    /// </summary>
    private static float CalculateUpperSlings(float ZZ, float Za, float Xmf, float Snatch1Radius, float Xa, float Xmb, float H, float Ya, float PPYmf, float PPYmb, ref float SA1, out float SAZ3, ref float SA3, out float SAX1, out float SAX3)
    {

        // SF1 is also the divisor for both SAZ angles.
        var SF1 = ZZ / 2 - Za;

        var SS1 = Xmf - Snatch1Radius - Xa;
        var SS3 = Xmb - Snatch1Radius - Xa;
        // Calculate the 3D slant distance from the hook to where the legs meet the load
        var SA2 = (float)Math.Sqrt(Mathf.Pow(SS1, 2) + Mathf.Pow(SF1, 2));
        // SA2 and SA4 are the plan-view distances. Dividing the rise by them gives the slope
        // angles in SA1 and SA3.
        var SA4 = (float)Math.Sqrt(Mathf.Pow(SS3, 2) + Mathf.Pow(SF1, 2));

        // Calculate the angle between the hook and where the legs meet the load
        var SAZ1 = (float)Math.Atan((H - Ya - PPYmf) / SF1);

        // Bound the angle
        if (SA1 < 0)
        {
            // A negative angle is moved into the 0 to 2π range by adding 2π.
            SA1 = SA1 + 2 * Mathf.PI;
        }

        // Calculate the vertical calc load pick point to be at the back of the load
        SAZ3 = (float)Math.Atan((H - Ya + PPYmb) / SF1);

        //Bound the angle
        if (SA3 < 0)
        {
            SA3 = SA3 + 2 * Mathf.PI;
        }

        // Calculate the planar angles that the slings make relative to the X axis from hook to load center
        SAX1 = (float)Math.Atan((H - Ya - PPYmf) / SS1);

        // Bound the angle
        if (SA1 < 0)
        {
            SA1 = SA1 + 2 * Mathf.PI;
        }

        SAX3 = (float)Math.Atan((H - Ya + PPYmb) / SS3);

        // Bound the angle
        if (SA3 < 0)
        {
            SA3 = SA3 + 2 * Mathf.PI;
        }

        // Calculate the angles that the slings make relative to the horizontal
        SA1 = (float)Math.Atan((H - Ya - PPYmf) / SA2);

        // Bound the angle
        if (SA1 < 0)
        {
            SA1 = SA1 + 2 * Mathf.PI;
        }

        SA3 = (float)Math.Atan((H - Ya + PPYmb) / SA4);

        // Bound the angle
        if (SA3 < 0)
        {
            SA3 = SA3 + 2 * Mathf.PI;
        }

        return SAZ1;
    }
    /// <summary>
    /// Pick points along the load, rotated by LoadAngle degrees. The inner points sit at half the
    /// spacing, the middle points at half plus half the outer distance, and the outer points at
    /// half plus the full outer distance. Front (f) values add the load offset and back (b) values
    /// subtract it. Example: spacing 4, outer 2, angle 0 and zero offset give X of 2, 3 and 4, and
    /// every Y of 0. The return value is the front inner X.
    /// </summary>
    private static float GetPickPointsForRiggingCalc(float LoadAngle, float DistBetweenPickPointsX, float DistToOuterPickPointsX, Vector3 LoadOffset, out float Xib, out float Xmf, out float Xmb, out float Xof, out float Xob, out float PPYif, out float PPYib, out float PPYmf, out float PPYmb, out float PPYof, out float PPYob)
    {
        var Xib2 = DistBetweenPickPointsX / 2 * Mathf.Cos(LoadAngle * Mathf.PI / 180) + LoadOffset.x;
        Xib = DistBetweenPickPointsX / 2 * Mathf.Cos(LoadAngle * Mathf.PI / 180) - LoadOffset.x;
        Xmf = (DistBetweenPickPointsX / 2 + DistToOuterPickPointsX / 2) * Mathf.Cos(LoadAngle * Mathf.PI / 180) + LoadOffset.x;
        Xmb = (DistBetweenPickPointsX / 2 + DistToOuterPickPointsX / 2) * Mathf.Cos(LoadAngle * Mathf.PI / 180) - LoadOffset.x;
        Xof = (DistBetweenPickPointsX / 2 + DistToOuterPickPointsX) * Mathf.Cos(LoadAngle * Mathf.PI / 180) + LoadOffset.x;
        Xob = (DistBetweenPickPointsX / 2 + DistToOuterPickPointsX) * Mathf.Cos(LoadAngle * Mathf.PI / 180) - LoadOffset.x;

        PPYif = DistBetweenPickPointsX / 2 * Mathf.Sin(LoadAngle * Mathf.PI / 180) + LoadOffset.y;
        PPYib = DistBetweenPickPointsX / 2 * Mathf.Sin(LoadAngle * Mathf.PI / 180) - LoadOffset.y;
        PPYmf = (DistBetweenPickPointsX / 2 + DistToOuterPickPointsX / 2) * Mathf.Sin(LoadAngle * Mathf.PI / 180) + LoadOffset.y;
        PPYmb = (DistBetweenPickPointsX / 2 + DistToOuterPickPointsX / 2) * Mathf.Sin(LoadAngle * Mathf.PI / 180) - LoadOffset.y;
        PPYof = (DistBetweenPickPointsX / 2 + DistToOuterPickPointsX) * Mathf.Sin(LoadAngle * Mathf.PI / 180) + LoadOffset.y;
        PPYob = (DistBetweenPickPointsX / 2 + DistToOuterPickPointsX) * Mathf.Sin(LoadAngle * Mathf.PI / 180) - LoadOffset.y;

        return Xib2;
    }
    #endregion
    #endregion

    #region Loads and Hooks
    /// <summary>
    /// LoadLogic is looked up on first use. A ZCylinder stands on its z extent, so half of z is its
    /// height above centre; other shapes use half of y.
    /// </summary>
    private Vector3 GetLoadTopCenter
    {
        get
        {
            if (Load != null && LoadLogic == null)
            {
                LoadLogic = Load.GetComponent<LoadLogic>();
            }

            if (LoadLogic.ObjectMode == PossibleShapes.ZCylinder)
            {
                return new Vector3(Load.transform.position.x, Load.transform.position.y + Utilities.GetObjectLHW(Load).z * .5f, Load.transform.position.z);
            }
            else
            {
                return new Vector3(Load.transform.position.x, Load.transform.position.y + Utilities.GetObjectLHW(Load).y * .5f, Load.transform.position.z);
            }
        }
    }
    #endregion

    #region Snatch Blocks
    /// <summary>
    /// Saved positions and rotations are used only when both arrays are given and have exactly
    /// snatchCount entries. Otherwise every block starts at the hook.
    /// </summary>
    private SnatchBlockLogic[] CreateSnatchBlockLayer(int snatchCount, Vector3[] positions = null, Vector3[] rotations = null)
    {
        var hookEnd = Hook.transform.position;

        var snatches = new SnatchBlockLogic[snatchCount];

        // Move the snatch blocks to the right end of the spreader
        for (int i = 0; i < snatchCount; i++)
        {
            var snatchObj = CreateSnatchBlock();

            if (positions != null && rotations != null && positions.Length == rotations.Length && positions.Length == snatchCount)
            {
                var correctRotation = Quaternion.identity;

                correctRotation.eulerAngles = rotations[i];

                snatchObj.transform.SetPositionAndRotation(positions[i], correctRotation);
            }
            else
            {
                snatchObj.transform.SetPositionAndRotation(hookEnd, Quaternion.identity);
            }
            snatches[i] = snatchObj.GetComponent<SnatchBlockLogic>();
        }

        return snatches;
    }
    /// <summary>
    /// Places objToPlace at start minus (start - end) × legLength, then tilts it about z by 90
    /// degrees minus its angle from horizontal. Example: start (0,1,0) and end (1,0,0) give a=1,
    /// c=1.414, an angle of 45 and a 45 degree turn. A near-vertical line (within 0.1 degrees) is
    /// left unrotated.
    /// </summary>
    private void MatchLayerAngle(Vector3 start, Vector3 end, GameObject objToPlace, float legLength, bool negateAngle = false)
    {
        var len1 = legLength;

        var startingOffset = (start - end) * len1;

        Vector3 Refpt2 = end;
        Vector3 Refpt = start;
        Vector3 Refpt3 = Refpt;
        Refpt3.y = Refpt2.y;  // this is a reference point to form a horz line

        var a = Vector3.Distance(Refpt3, Refpt2);
        var c = Vector3.Distance(Refpt, Refpt2);

        var Angle1 = Math.Acos(a / c) * 180 / Math.PI;

        objToPlace.transform.position = start - startingOffset;
        if (!CRPPUnits.AlmostEqual(90, (float)Angle1, 0.1f))
        {
            var rotAmt = negateAngle ? -1 * (float)(90 - Angle1) : 90 - (float)Angle1;
            objToPlace.transform.Rotate(Vector3.forward, rotAmt);
        }
    }
    #endregion

    #region Spreaders
    /// <summary>
    /// Builds a spreader bar under the hook. Unless override values are given, its size follows the
    /// load width. Example: a load z scale of 10 with factor 1 gives a length of 12, an eye spacing
    /// of 4 and a lug spacing of 8. Lengths are converted with ToMeters before building.
    /// </summary>
    public SpreaderbarLogic Spreader(
        bool doNotCreateHook = false,
        bool useSmallFactor = false,
        bool useOverrideValues = false,
        float spreaderLen = 10.0f,
        float spreaderWid = .5f,
        float spreaderHeight = 1.0f,
        int upperLugCount = 2,
        int lowerLugCount = 2,
        float upperLugSpace = 8f,
        float lowerLugSpace = 8f,
        float upperLugHeight = .25f,
        float lowerLugHeight = .25f)
    {
        if (!doNotCreateHook)
        {
            CreateHook(true);
            // A newly created hook is raised to a fixed height so that the bar placed 5 units
            // below it clears the load.
            Hook.transform.position = new Vector3(Hook.transform.position.x, ExtensionMethods.ToMeters(100f), Hook.transform.position.z);
        }

        if (!useOverrideValues)
        {
            //reset values for width
            //Make the factor larger so the length is longer and it's easier to rig to the spreader
            var factor = useSmallFactor ? 7 / 10f : 1;

            var loadWidth = Load.transform.localScale.z * factor;

            var eyeSpacing = (loadWidth - 2f) * .5f;

            spreaderLen = loadWidth + 2f;

            upperLugSpace = lowerLugSpace = eyeSpacing * 2;
        }

        var spreaderObj = CreateSpreaderBar(true,
            ExtensionMethods.ToMeters(spreaderLen),
            ExtensionMethods.ToMeters(spreaderWid),
            ExtensionMethods.ToMeters(spreaderHeight),
            upperLugCount, lowerLugCount,
            ExtensionMethods.ToMeters(upperLugHeight),
            ExtensionMethods.ToMeters(lowerLugHeight),
            ExtensionMethods.ToMeters(upperLugSpace),
            ExtensionMethods.ToMeters(lowerLugSpace), new Vector3());
        var spreader = spreaderObj.GetComponent<SpreaderbarLogic>();
        spreader.transform.position = Hook.transform.position;
        spreader.transform.Translate(0, -5f, 0);
        spreader.MyDisplayName = "Spreader Bar";
        return spreader;
    }
    #endregion

    #region Slings
    /// <summary>
    /// This function Creates 1 to many slings that connect 2 rigging pieces layered on top of each other with rigging hardware. 
    /// Be careful when using hardware pieces that only have 1 origin.. the others will be generated along the 
    /// </summary>
    private SlingLogic[] LayerConnector(int numSlings, Transform[] upperAttachPoint, Transform[] lowerAttachPoint, GameObject optionalLoadTarget = null)
    {
        // Sanity check
        if (upperAttachPoint == null || lowerAttachPoint == null || numSlings <= 0) return null;

        //Used to collect the result slings 
        var slingsMade = new List<SlingLogic>();

        // The below code is for connecting 2 snatch blocks
        int iUpperCount = 0;
        int iLowerCount = 0;
        bool oneParent = upperAttachPoint.Length == 1;
        bool oneLowerParent = lowerAttachPoint.Length == 1;

        // Only the first sling is created without sharesLayer. Every later sling passes true.
        for (int i = 0; i < numSlings; i++)
        {
            iUpperCount = ProcessLayerConnections(upperAttachPoint, lowerAttachPoint, optionalLoadTarget, i, oneParent, iUpperCount, oneLowerParent, slingsMade, ref iLowerCount, i != 0);
        }

        // Return the output of the result slings
        return slingsMade.ToArray();
    }
    private int ProcessLayerConnections(Transform[] upperAttachPoint, Transform[] lowerAttachPoint, GameObject optionalLoadTarget, int i, bool oneParent, int iUpperCount, bool oneLowerParent, List<SlingLogic> slingsMade, ref int iLowerCount, bool sharesLayer)
    {
        // Create a sling to attach one piece of rigging to another
        GameObject obj1;
        SlingLogic slogic1;

        obj1 = CreateLayerConnectSling(i, out slogic1);

        if (null != slogic1)
        {
            FillSlingLogic(upperAttachPoint, lowerAttachPoint, optionalLoadTarget, oneParent, iUpperCount, oneLowerParent, iLowerCount, slogic1, sharesLayer);
        }

        m_slingList.Add(obj1);

        /// The upper connector increments as we go through each sling
        if (upperAttachPoint.Length > 1 && iUpperCount < upperAttachPoint.Length - 1)
        {
            iUpperCount++;
        }

        if(lowerAttachPoint.Length > 1 && iLowerCount < lowerAttachPoint.Length - 1)
        {
            iLowerCount++;
        }

        //After all of the variables are set we add the new sling to the list
        slingsMade.Add(slogic1);
        return iUpperCount;
    }
    private GameObject CreateLayerConnectSling(int i, out SlingLogic slogic1)
    {
        // Instantiate the connection sling
        var obj1 = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
        obj1.name = "connectorsling" + i;

        // Move it offscreen until it's placed by snap targets
        obj1.transform.position = new Vector3(0, -9999, 0);

        // Custom init for result slings by the factory only
        slogic1 = obj1.GetComponent<SlingLogic>();
        return obj1;
    }
    private void FillSlingLogic(Transform[] upperAttachPoint, Transform[] lowerAttachPoint, GameObject optionalLoadTarget, bool oneParent, int iUpperCount, bool oneLowerParent, int iLowerCount, SlingLogic slogic1, bool sharesLayer)
    {
        //Calls into to see if their is only one parent (for dualhook objects) doesn't include lower iteration
        var attachPoint1 = upperAttachPoint[oneParent ? 0 : iUpperCount].position;
        var attachPoint2 = lowerAttachPoint[oneLowerParent ? 0 : iLowerCount].position;

        //Setting up Attachment points on the lower and upper object
        var upperTransform = oneParent ? upperAttachPoint[0] : upperAttachPoint[iUpperCount];
        var lowerTransform = oneLowerParent ? lowerAttachPoint[0] : lowerAttachPoint[iLowerCount];
        var upperObj = oneParent ? upperAttachPoint[0].gameObject : upperAttachPoint[iUpperCount].gameObject;
        var lowerObj = oneLowerParent ? lowerAttachPoint[0].gameObject : lowerAttachPoint[iLowerCount].gameObject;


        // Set their positions/parents to the rigging items
        slogic1.StartSnapTarget.transform.position = attachPoint1;
        slogic1.EndSnapTarget.transform.position = attachPoint2;

        slogic1.StartSnapTarget.transform.SetParent(upperTransform);
        slogic1.EndSnapTarget.transform.SetParent(lowerTransform);

        // Attach them to the targets
        slogic1.StartSnapTarget.AttachedTarget = upperObj;
        slogic1.EndSnapTarget.AttachedTarget = lowerObj;

        // The sling replaces the last attached snap target and we need to add the load back
        //  since RefreshParentSling resets it when editing.
        if (optionalLoadTarget != null)
        {
            slogic1.EndSnapTarget.transform.SetParent(optionalLoadTarget.transform);
            slogic1.EndSnapTarget.AttachedTarget = optionalLoadTarget;
            // LoadTargets is created on first use, so the Add below has a list to add to.
            if (CurrentRigging != null && CurrentRigging.LoadTargets == null)
            {
                CurrentRigging.LoadTargets = new List<GameObject>();
            }
            if (CurrentRigging != null)
            {
                CurrentRigging.LoadTargets.Add(lowerObj);
            }
        }

        // Initialize the sling
        slogic1.Init(false, Battlehub.RTCommon.InputAxis.Vertical);
    }
    #endregion

    #region Factory Clearing

    private void ClearSlingLogics()
    {
        for (int i = 0; i < m_slingLogics.Count; i++)
        {
            Destroy(m_slingLogics[i]);
        }

        m_slingLogics.Clear();
        // A new list replaces the cleared one, so any other holder of the old reference keeps an
        // empty list.
        m_slingLogics = new List<SlingLogic>();
    }
    private void ClearSlingLists()
    {
        for (int i = 0; i < m_slingList.Count; i++)
        {
            Destroy(m_slingList[i]);
        }

        m_slingList.Clear();
        m_slingList = new List<GameObject>();
    }
    private void ClearLoadAndHook()
    {
        if (null != Load) Destroy(Load);
        if (null != Hook) Destroy(Hook);

        Load = null;
        Hook = null;
    }
    /// <summary>
    /// Slings are destroyed before the load and hook they attach to.
    /// </summary>
    public void ClearFactoryVariables()
    {
        ClearSlingLists();
        ClearSlingLogics();
        ClearLoadAndHook();
    }
    #endregion

    #region Hardware Commands /rigging update
    public void LoadRiggingHardware()
    {
        StartCoroutine(WaitAndLoadRiggingHardware());
    }
    /// <summary>
    /// Waits one frame before adding hardware. It waits another before destroying the legs, so the
    /// add commands run while the leg data still exists.
    /// </summary>
    private IEnumerator WaitAndLoadRiggingHardware()
    {
        yield return null;
        ProcessRiggingHardware();

        ProcessCustomRiggingHardware();

        yield return null;

        DestroyRiggingLegs();
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS;
    }
    public void ProcessRiggingHardware()
    {
        try
        {
            int i = 1;

            // Null entries are dropped first because the list count below chooses which Jobsite
            // child each leg maps to.
            riggingLegsForHardware.RemoveAll(x => x == null);

            foreach (CRPP_RiggingLeg riggingLeg in riggingLegsForHardware)
            {
                if (riggingLeg != null)
                {
                    // Legs map to Jobsite children in reverse order. The first leg takes child
                    // Count-1 and the last takes child 0.
                    BaseLogic parentObj = Jobsite.Instance.transform.GetChild(riggingLegsForHardware.Count - i).gameObject.GetComponentInChildren<BaseLogic>();

                    Rigging.RiggingLayer riggingLayer = null;
                    if (null != parentObj)
                    {
                        riggingLayer = Rigging.RiggingController.Instance.GetRiggingLayer(parentObj);
                    }

                    if (null == riggingLayer)
                    {
                        i++;
                        continue;
                    }

                    // Each leg has three upper and three lower hardware slots. Upper slots use
                    // hardware layers 0–2, the sling uses 3, and lower slots use 4–6.
                    for (int j = 0; j < 3; j++)
                    {
                        ProcessUpperHardware(riggingLeg, j, riggingLayer);
                        ProcessLowerHardware(riggingLeg, j, riggingLayer);
                    }

                    ProcessSlingHardware(riggingLeg, riggingLayer);
                    i++;
                }
            }
        }
        catch (Exception e)
        {
            // The error is logged with its stack trace and then rethrown, so the coroutine stops
            // at the first failing leg.
            Debug.LogError("ProcessRiggingHardwareError: " + e.Message + "\n" + e.StackTrace);
            throw;
        }
    }
    public void ProcessCustomRiggingHardware()
    {
        try
        {
            int i = 0;

            customRiggingLegsForHardware.RemoveAll(x => x == null);

            foreach (CRPP_RiggingLeg riggingLeg in customRiggingLegsForHardware)
            {
                if(riggingLeg != null)
                {
                    // Custom legs map to the Jobsite children that come after the standard legs,
                    // starting at index riggingLegsForHardware.Count.
                    BaseLogic parentObj = Jobsite.Instance.transform.GetChild(riggingLegsForHardware.Count + i).gameObject.GetComponentInChildren<BaseLogic>();

                    Rigging.RiggingLayer riggingLayer = null;
                    if (null != parentObj)
                    {
                        riggingLayer = Rigging.RiggingController.Instance.GetRiggingLayer(parentObj);
                    }

                    if (null == riggingLayer)
                    {
                        i++;
                        continue;
                    }

                    for (int j = 0; j < 3; j++)
                    {
                        ProcessUpperHardware(riggingLeg, j, riggingLayer);
                        ProcessLowerHardware(riggingLeg, j, riggingLayer);
                    }

                    ProcessSlingHardware(riggingLeg, riggingLayer);
                    i++;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("ProcessRiggingHardwareError: " + e.Message + "\n" + e.StackTrace);
            throw;
        }
    }
    private void ProcessUpperHardware(CRPP_RiggingLeg riggingLeg, int i, Rigging.RiggingLayer riggingLayer)
    {        
        if (null != riggingLeg.UpperObjects && riggingLeg.UpperObjects.Length > 0)
        {
            // Indexes 0–2 are read directly, so a non-empty array must hold at least three
            // entries.
            var upperObject = riggingLeg.UpperObjects[i];

            if (null != upperObject && !string.IsNullOrEmpty(upperObject.ObjName))
            {
                var addCommand = new AddCustomRiggingHardwareParameter
                {
                    ID = Utilities.AssignNewId(),
                    hookId = Rigging.RiggingController.Instance.ActiveHook.GetComponent<HookLogic>().ID,
                    riggingLayerID = riggingLayer.LayerID,
                    hardwareLayer = i,
                    ObjType = upperObject.ObjType,
                    ObjSubType = upperObject.ObjSubType,
                    ObjFilename = upperObject.ObjFilename,
                    GraphicFilename = upperObject.GraphicFileName,
                    ObjName = upperObject.ObjName,
                    Name = upperObject.Name,
                    Size = upperObject.Size,
                    Rotation = upperObject.Rotate ? 0 : 90,
                    Angle = upperObject.Flip ? 0 : 180
                };
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddCustomRiggingHardware(addCommand);
            }
        }
    }
    private void ProcessLowerHardware(CRPP_RiggingLeg riggingLeg, int i, Rigging.RiggingLayer riggingLayer)
    {
        if (null != riggingLeg.LowerObjects && riggingLeg.LowerObjects.Length > 0)
        {
            var lowerObject = riggingLeg.LowerObjects[i];
            if (null != lowerObject && !string.IsNullOrEmpty(lowerObject.ObjName))
            {
                var addCommand = new AddCustomRiggingHardwareParameter
                {
                    ID = Utilities.AssignNewId(),
                    hookId = Rigging.RiggingController.Instance.ActiveHook.GetComponent<HookLogic>().ID,
                    riggingLayerID = riggingLayer.LayerID,
                    hardwareLayer = i + 4,
                    ObjType = lowerObject.ObjType,
                    ObjSubType = lowerObject.ObjSubType,
                    ObjFilename = lowerObject.ObjFilename,
                    GraphicFilename = lowerObject.GraphicFileName,
                    ObjName = lowerObject.ObjName,
                    Name = lowerObject.Name,
                    Size = lowerObject.Size,
                    Rotation = lowerObject.Rotate ? 90 : 0,
                    Angle = lowerObject.Flip ? 180 : 0
                };
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddCustomRiggingHardware(addCommand);
            }
        }
    }
    private void ProcessSlingHardware(CRPP_RiggingLeg riggingLeg, Rigging.RiggingLayer riggingLayer)
    {
        if (null != riggingLeg.PrimaryObject && !string.IsNullOrEmpty(riggingLeg.PrimaryObject.ObjType))
        {
            var slingObject = riggingLeg.PrimaryObject;

            var addCommand = new AddCustomRiggingHardwareParameter
            {
                ID = Utilities.AssignNewId(),
                hookId = Rigging.RiggingController.Instance.ActiveHook.GetComponent<HookLogic>().ID,
                riggingLayerID = riggingLayer.LayerID,
                hardwareLayer = 3,
                ObjType = slingObject.ObjType,
                ObjSubType = slingObject.ObjSubType,
                ObjFilename = slingObject.ObjFilename,
                GraphicFilename = slingObject.GraphicFileName,
                ObjName = slingObject.ObjName,
                Name = slingObject.Name,
                Size = slingObject.Size,
                Rotation = slingObject.Rotate ? 0 : 90,
                Angle = slingObject.Flip ? 0 : 180
            };
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddCustomRiggingHardware(addCommand);
        }
    }
    public void DestroyRiggingLegs()
    {
        foreach (var item in RiggingLegs)
        {
            Destroy(item);
        }

        // Both leg lists are cleared after the objects are destroyed, so a later load does not add
        // the same hardware again.
        customRiggingLegsForHardware.Clear();
        riggingLegsForHardware.Clear();
    }
    #endregion
}
