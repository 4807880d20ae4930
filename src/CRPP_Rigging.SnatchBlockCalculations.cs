/*
 * Finds snatch-block rigging geometry by search: one routine handles a single block, another a top
 * block feeding a front and a rear lower block. Each search steps a vertical height, recomputes
 * sling lengths from 3D distances, and stops when the mismatch against the requested leg lengths
 * stops shrinking. The step is then reversed and cut tenfold, giving passes of 10, -1, 0.1, -0.01
 * and 0.001. Results go back through ref/out parameters and into shared instance fields such as
 * SnatchTop, SnatchMid and EffectiveLegLength. FillLoadInfo and Save copy the active hook's load
 * data into fields and then write them out.
 */
using Rigging;
using System;
using System.Text;
using UnityEngine;

public partial class CRPP_Rigging
{
  #region Private Methods 

  /// <summary>
  /// Solves a single-block layout by searching Hc so that the lower sling (two legs plus the bend
  /// round the sheave) matches LegLength2, with the upper sling fixed at LegLength1 plus
  /// SnatchSize. Returns an empty string on success or "Error: " plus the exception message. On
  /// return, XYAngle holds the final XYD in radians, not the value used for SlingAngle1.
  /// </summary>
  private string CalculateSnatchBlockSlingsX1b(float SnatchSize, float SnatchDiameter, ref float LegHeight1, ref float LegLength1, ref float SlingAngle1,
      ref float LegHeight2, ref float LegLength2, ref float SlingAngle2, float UpperXYLength, float UpperZ, float DistanceToInnerPickPointX,
      float DistBetweenPickPointsX, float DistBetweenPickPointsZ, ref float XYAngle)
  {
    try
    {
      float Hc = 0;      //Vertical Distance from Snatch Block to Snatch Block Pick Points
      float Snatch1Radius = SnatchDiameter / 2;
      // The midpoint between the two pick points on X. For example, inner distance 4 and spacing 6
      // give 7, with the pick points at Xa = 4 and Xa2 = 10.
      float PP1to2DistX = DistanceToInnerPickPointX + (DistBetweenPickPointsX / 2);
      float PP1to2DistZ = DistBetweenPickPointsZ / 2;
      float Xc, Yc, Zc, Yb, ZUpper, UpperLength;
      float Xa = DistanceToInnerPickPointX;
      float Xa2 = DistanceToInnerPickPointX + DistBetweenPickPointsX;
      float Yc2;
      float Temp;
      // π times the radius is half the full circumference, the length added for the sling's bend
      // round the sheave.
      float Snatch1Circumf = Mathf.PI * Snatch1Radius;
      // Zeroed here because this layout applies no load offset.
      LoadOffset.X = 0;
      LoadOffset.Y = 0;
      LoadOffset.Z = 0;
      float SlingLength;
      // Starts the search 10 units per step upward from Hc = 0.
      float Inc = 10;
      float LastDiff = 99999;
      int NumIncs = 0;
      float Tolerance = 0.05F;
      bool Done = false;
      bool Error = false;
      bool Error2 = false;
      float XYD, XZD, XscaleXYD, YAngle, AngleY2, AngleX2;

      // Each pass walks Hc until the mismatch stops improving, then reverses direction at a tenth
      // of the step. The outer condition ends the search after the 0.001 pass, because the next
      // step, -0.0001, is below 0.000833.
      do
      {
        Done = false;
        NumIncs = 0;
        do
        {
          NumIncs += 1;
          Temp = LastDiff;

          Hc = Hc + Inc;

          // Clamping at zero also ends the inner loop, since it requires Hc > 0.
          if (Hc < 0)
          {
            Hc = 0;
          }

          // The angle from the origin up to the point at height Hc above the pick-point midpoint.
          // XZD and XscaleXYD are the horizontal and vertical parts of UpperXYLength along that
          // angle.
          XYD = Mathf.Atan2(Hc, PP1to2DistX);

          XZD = UpperXYLength * Mathf.Cos(XYD);

          XscaleXYD = UpperXYLength * Mathf.Sin(XYD);

          ZUpper = UpperZ;

          // The straight distance from the end of the upper leg to the point (PP1to2DistX, Hc,
          // PP1to2DistZ).
          UpperLength = Mathf.Sqrt(Mathf.Pow(PP1to2DistX - XZD, 2) + Mathf.Pow(Hc - XscaleXYD, 2) + Mathf.Pow(PP1to2DistZ - ZUpper, 2));

          // Xc, Yc and Zc lie along that line at distance LegLength1 + SnatchSize from the upper
          // end, using the fraction of UpperLength.
          Xc = XZD + (((LegLength1 + SnatchSize) / UpperLength) * (PP1to2DistX - XZD));

          Yc = XscaleXYD + (((LegLength1 + SnatchSize) / UpperLength) * (Hc - XscaleXYD));

          Zc = ZUpper + (((LegLength1 + SnatchSize) / UpperLength) * (PP1to2DistZ - ZUpper));

          // Yb runs from the sheave's near edge (Xc - radius) to pick point Xa. Yc2 runs from the
          // far edge (Xc + radius) to Xa2.
          Yb = Mathf.Sqrt(Mathf.Pow(Xa - (Xc - Snatch1Radius), 2) + Mathf.Pow(Hc - Yc, 2) + Mathf.Pow(PP1to2DistZ - Zc, 2));

          Yc2 = Mathf.Sqrt(Mathf.Pow(Xa2 - (Xc + Snatch1Radius), 2) + Mathf.Pow(Hc - Yc, 2) + Mathf.Pow(PP1to2DistZ - Zc, 2));

          SlingLength = Yb + Snatch1Circumf + Yc2;

          LastDiff = Mathf.Abs(SlingLength - LegLength2);

          // Despite its name, this flag is true when the geometry is usable. The block must sit
          // above the upper end and below Hc, and both lower legs must have length.
          Error = (XscaleXYD >= 0 && Yc > XscaleXYD && Hc > Yc && Yb > 0 && Yc2 > 0);

          // A pass can stop only after a usable step has been seen. It then stops on the first
          // unusable step or when the mismatch grows. Error2 carries the last step's flag into the
          // next pass.
          Done = Error2 && (!Error || LastDiff >= Temp);

          if (Error)
          {
            Error2 = true;
          }
        } while ((Done == false) && (NumIncs <= 500) && (Hc > 0));

        // The loop exits one step past the best Hc, so the reversed, finer step walks back toward
        // it.
        Inc = -Inc / 10;

        Error2 = Error;
      } while (Mathf.Abs(Inc) >= 0.000833);

      XYAngle = Mathf.Atan2(Hc - XscaleXYD, Mathf.Sqrt(Mathf.Pow(PP1to2DistX - XZD, 2) + Mathf.Pow(PP1to2DistZ - ZUpper, 2)));

      AngleY2 = Mathf.Atan2(Hc - Yc, Mathf.Sqrt(Mathf.Pow(Xa - (Xc - Snatch1Radius), 2) + Mathf.Pow(PP1to2DistZ - Zc, 2)));

      AngleX2 = Mathf.Atan2(Hc - Yc, Mathf.Sqrt(Mathf.Pow(Xa2 - (Xc + Snatch1Radius), 2) + Mathf.Pow(PP1to2DistZ - Zc, 2)));

      YAngle = Mathf.Atan2(Hc - XscaleXYD, PP1to2DistZ - ZUpper);

      LegHeight1 = (Yc - XscaleXYD);

      // The upper sling angle in degrees, taken from the elevation of the upper leg above its
      // horizontal run.
      SlingAngle1 = XYAngle * 180 / Mathf.PI;

      LegHeight1 = LegLength1 * Mathf.Sin(XYAngle);

      // LegLength2 is overwritten with the solved length only when it differs by more than 0.05.
      if (!CRPPUnits.AlmostEqual(LegLength2, SlingLength, Tolerance))
      {
        LegLength2 = SlingLength;
      }

      LegHeight2 = Hc - Yc;

      // Reports the shallower of the two lower-leg angles, in degrees.
      SlingAngle2 = Mathf.Min(AngleY2 * 180 / Mathf.PI,
                                           AngleX2 * 180 / Mathf.PI);

      EffectiveLegHeight = LegHeight2;

      EffectiveLegLength = Yc2;

      SnatchHeight = SnatchSize * Mathf.Sin(XYAngle);

      // Y is negated so that positions below the hook come out negative.
      SnatchTop = new CRPP_Vector(Xc - (SnatchSize * Mathf.Cos(XYD)), -Yc + SnatchHeight, Zc - (SnatchSize * Mathf.Cos(YAngle)));

      SnatchMid = new CRPP_Vector(Xc, -Yc, Zc);

      XYAngle = XYD;

      return "";
    }
    catch (Exception Ex)
    {
      // Any exception is reported as a string rather than rethrown.
      return "Error: " + Ex.Message;
    }
  }//End CalculateSnatchBlockSlingsX1b

  /// <summary>
  /// Solves a three-block layout, running an outer search on the top block's height H. For each H,
  /// inner searches place the front block (B) and the rear block (C), and the total mismatch of
  /// upper and lower sling lengths decides when to stop. The rear block reuses the front block's
  /// size and diameter. Always returns an empty string.
  /// </summary>
  public string CalculateSnatchBlockSlingsX2(float Snatch1Size, float Snatch1Diameter, float Snatch2Size, float Snatch2Diameter,
      ref float LegHeight1, ref float LegLength1, ref float SlingAngle1,
      ref float LegHeight2, ref float LegLength2, ref float SlingAngle2, ref float LoadAngle, ref float DistBetweenPickPointsX,
      ref float DistToOuterPickPointsX, ref float UpperZ, ref float DistBetweenPickPointsZ //Offsets
  )
  {
    var L = Load.GetComponent<Battlehub.RTEditor.LoadLogic>();
    Vector3 CenterOfGravityOffset = new Vector3(L.XOffset, L.YOffset, L.ZOffset);

    // ZZ is the Z gap between the upper pick point and the load pick points. SignZZ keeps its
    // direction for the Z offsets below.
    float ZZ = Mathf.Abs(DistBetweenPickPointsZ - UpperZ);      //Distance between two upper sling pick points

    float SignZZ = Mathf.Sign(DistBetweenPickPointsZ - UpperZ);

    float H = 50;  //Vertical Distance from Snatch Block to Snatch Block Pick Points

    float Inc = 10;

    float Inc2 = 10;

    float LastDiff = 99999f;

    float Diff1 = 99999f;

    float Temp;

    int NumIncs;

    float Tolerance = 0.05F;

    float Xa, Ya, Za, AngleX;

    float Snatch1Radius = Snatch1Diameter / 2;

    float La;

    float Snatch1Circumf = Mathf.PI * Snatch1Radius;

    float Snatch2Radius = Snatch2Diameter / 2;

    float Xb, Yb, Zb, Hb, Lb, L4;

    float Snatch2Circumf = Mathf.PI * Snatch2Radius;

    float Snatch3Size = Snatch2Size;

    float Snatch3Radius = Snatch2Diameter / 2;

    float Xc, Yc, Zc, Hc, Lc;

    float Snatch3Circumf = Mathf.PI * Snatch3Radius;

    float SA1 = 0;

    float SA3 = 0;

    float SA4, SA6, SA7, SA9, SAZ1, SAZ3, SAX1, SAX3, Hbot, Htop;

    // Overwrites the offset read above with one derived from the load's tilt angle and centre of
    // gravity.
    CenterOfGravityOffset = CalculateCOGPoints(LoadAngle);

    // Fills the inner, middle and outer pick-point X and Y positions for the front and back sides.
    // The inner-front X comes back as the return value.
    float Xif = GetPickPointsForRiggingCalc(LoadAngle, DistBetweenPickPointsX, DistToOuterPickPointsX, CenterOfGravityOffset, out float Xib, out float Xmf, out float Xmb, out float Xof, out float Xob, out float PPYif, out float PPYib, out float PPYmf, out float PPYmb, out float PPYof, out float PPYob);

    // The same reverse-and-shrink stepping as the single-block solver, with H starting at 50.
    // LastDiff is not reset between passes, so each new pass first compares against the previous
    // pass's last mismatch.
    do
    {
      NumIncs = 0;
      do
      {
        NumIncs = NumIncs + 1;

        Temp = LastDiff;

        H = H + Inc;

        if (H < 0)
        {
          H = 0;
        }

        // The elevation of the top block's line from H over half of ZZ. Ya and Za are the block's
        // vertical and Z extents along that line.
        AngleX = Mathf.Atan(H / (ZZ / 2));

        Xa = 0;

        Ya = Snatch1Size * Mathf.Sin(AngleX);

        Za = Snatch1Size * Mathf.Cos(AngleX) * SignZZ;

        // Returns the Z-plane angle toward the front-middle pick points. It also outputs the rear
        // Z angle, the X angles and the sling angles SA1 and SA3.
        SAZ1 = CalculateUpperSlings(ZZ, Za, Xmf, Snatch1Radius, Xa, Xmb, H, Ya, PPYmf, PPYmb, ref SA1, out SAZ3, ref SA3, out SAX1, out SAX3);

        //Set Up Loop to For Calculators
        Diff1 = 99999f;
        Inc2 = 10;
        // Each lower search restarts from zero height with step 10 for every trial H.
        Hb = 0;  //Vertical Distance from Snatch Block to Snatch Block Pick Points
        //End Setup Loop

        Yb = CalculateLowerFrontSlingsSnatchBlockB(LegLength2, Diff1, Hb, Inc2, PPYmf, H, Ya, SAX1, Snatch1Radius, Xa, ZZ, SignZZ, SAZ1, Xof, Snatch2Radius, PPYof, Xif, PPYif, Snatch2Circumf, out Xb, out Zb, out L4, out Lb, out SA4, out SA6);

        //Set Up Loop to For Calculators
        Diff1 = 99999f;
        Inc2 = 10;
        Hc = 0; //Vertical Distance from Snatch Block to Snatch Block Pick Points
        //End Setup Loop

        Yc = CalculateLowerRearSlingsSnatchBlockC(LegLength2, Diff1, Inc2, Hc, PPYmb, H, Ya, SAX3, Snatch1Radius, Xa, ZZ, SignZZ, SAZ3, Xob, Snatch3Radius, PPYob, Xib, PPYib, Snatch3Circumf, out Xc, out Zc, out Lc, out SA7, out SA9);

        // The total upper sling length, running from block B round the top sheave to block C, plus
        // the average lower height and the height above it.
        La = CalculateUpperSlings(Xb, Snatch1Radius, Xa, H, Yb, Ya, Zb, Za, Xc, Yc, Zc, Snatch1Circumf, out Hbot, out Htop);

        // The loop below ends when this summed error stops falling, after 500 steps, or when H has
        // hit zero while moving down or while above both lower blocks.
        LastDiff = CheckHowCloseToDesiredValue(Snatch2Size, LegLength1, LegLength2, La, Snatch3Size, Lb, Lc, Htop, Hbot, H, Yb, Yc, Temp, NumIncs, Inc);

      } while (!(LastDiff >= Temp || NumIncs > 500 || (H <= 0 && (Inc < 0 || H > Mathf.Max(Yb, Yc)))));

      Inc = -Inc / 10;
    } while (Mathf.Abs(Inc) >= 0.000833);

    // Copies the solved lengths, heights and angles into the caller's ref/out values.
    SetUpperAndLowerSlingProperties(Snatch2Size, out LegHeight1, ref LegLength1, out SlingAngle1, out LegHeight2, ref LegLength2, out SlingAngle2, La, Snatch3Size, Tolerance, Htop, SA1, SA3, Lb, Hbot, SA4, SA6, SA7, SA9);

    // The effective leg is the outer front leg of block B.
    EffectiveLegHeight = Yb - PPYof;
    EffectiveLegLength = L4;

    CRPP_Vector Origin = new CRPP_Vector(0, 0, 0);

    // A vector from the top block's sheave edge to block B. The three YAngleTo calls with
    // different flags give the angles used to place the block's top.
    CRPP_Vector SnatchBVector = new CRPP_Vector(Xb - Snatch1Radius - Xa, -(H - Ya - Yb), Zb - Za);
    float AngleToX = SnatchBVector.YAngleTo(Origin, false, true);
    float AngleToY = SnatchBVector.YAngleTo(Origin, false, false);
    float AngleToZ = SnatchBVector.YAngleTo(Origin, true, false);

    SnatchHeight = Snatch1Size * Mathf.Sin(AngleToZ);

    // The top block is centred at half of UpperZ. Lower blocks are offset from that same Z centre.
    SnatchTop = new CRPP_Vector(0, 0, UpperZ / 2);
    SnatchMid = new CRPP_Vector(Xa, -Ya, UpperZ / 2 + Za);

    Snatch2Height = Snatch2Size * Mathf.Sin(AngleToY);

    Snatch2Top = new CRPP_Vector(Xb - Snatch2Size * Mathf.Cos(AngleToX),
                                 -H + Yb + Snatch2Size * Mathf.Sin(AngleToY),
                                 UpperZ / 2 + Zb - Snatch2Size * Mathf.Cos(AngleToZ) * SignZZ);
    Snatch2Mid = new CRPP_Vector(Xb, -H + Yb, UpperZ / 2 + Zb);

    // Block C mirrors block B on the negative X side, so its X values are negated.
    CRPP_Vector SnatchCVector = new CRPP_Vector(-(Xc - Snatch1Radius), -(H - Ya - Yc), Zc - Za);
    AngleToX = SnatchCVector.YAngleTo(Origin, false, true);
    AngleToY = SnatchCVector.YAngleTo(Origin, false, false);
    AngleToZ = SnatchCVector.YAngleTo(Origin, true, false);

    Snatch3Height = Snatch3Size * Mathf.Sin(AngleToY);

    Snatch3Top = new CRPP_Vector(-Xc + Snatch3Size * Mathf.Cos(AngleToX),
                                 -H + Yc + Snatch3Size * Mathf.Sin(AngleToY),
                                 UpperZ / 2 + Zc - Snatch3Size * Mathf.Cos(AngleToZ) * SignZZ);
    Snatch3Mid = new CRPP_Vector(-Xc, -H + Yc, UpperZ / 2 + Zc);

    return "";
  }

  /// <summary>
  /// Turns the centre-of-gravity height and the load tilt into an X/Y offset for the pick points.
  /// For example, COGX = 2 and LoadAngle = 45° give LoadCOGY = 2, x ≈ -1.414 and y ≈ 1.414.
  /// </summary>
  private Vector3 CalculateCOGPoints(float LoadAngle)
  {
    Vector3 CenterOfGravityOffset;

    // Half the load height, converted from metres to feet, minus the COG height and Y offset.
    float COGX = Convert.ToSingle(CRPPUnits.MetersToFeet(Load.transform.localScale.y) / 2
        - Load.GetComponent<Battlehub.RTEditor.LoadLogic>().COGY
        - Load.GetComponent<Battlehub.RTEditor.LoadLogic>().YOffset);
    // A tilt-up load gets no COG shift.
    if (TiltUpLoad)
    {
      COGX = 0;
    }

    float LoadCOGY = COGX * Mathf.Tan(LoadAngle * Mathf.PI / 180);

    // Near 90° the tangent becomes huge, so the value is replaced with ±COGX instead.
    if (LoadCOGY > 9999)
    {
      LoadCOGY = COGX;
    }

    if (LoadCOGY < -9999)
    {
      LoadCOGY = -COGX;
    }

    CenterOfGravityOffset.x = Convert.ToSingle(-LoadCOGY * Mathf.Cos(LoadAngle * Mathf.PI / 180));

    CenterOfGravityOffset.y = Convert.ToSingle(LoadCOGY * Mathf.Sin(LoadAngle * Mathf.PI / 180));

    CenterOfGravityOffset.z = 0;

    // Multi-crane lifts always return a zero offset.
    if (IsMultiCraneLift)
    {
      CenterOfGravityOffset.x = 0;
      CenterOfGravityOffset.y = 0;
      CenterOfGravityOffset.z = 0;
    }

    return CenterOfGravityOffset;
  }

  /// <summary>
  /// Searches the rear block's height Hc until its two legs plus half the sheave circumference (L8)
  /// match LegLength2. It uses the same 10 to 0.001 reverse-and-shrink stepping. Returns the block
  /// height Hc - PPYmb, with Xc, Zc, the loop length and both leg angles as outputs.
  /// </summary>
  private static float CalculateLowerRearSlingsSnatchBlockC(float LegLength2, float Difference2, float Inc2, float Hc, float PPYmb, float H, float Ya, float SAX3, float Snatch1Radius, float Xa, float ZZ, float SignZZ, float SAZ3, float Xob, float Snatch3Radius, float PPYob, float Xib, float PPYib, float L8, out float Xc, out float Zc, out float Lc, out float SA7, out float SA9)
  {
    int NumIncs2;
    float Temp2, Temp;
    do
    {
      NumIncs2 = 0;
      do
      {
        //IncrementVertDistFrontPPAndFrontSheave
        Temp2 = IncrementVertDistFrontPPAndFrontSheave(Difference2, Inc2, ref NumIncs2, ref Hc);

        Temp = CalculateCenterSnatchBlock(PPYmb, Hc, H, Ya, SAX3, Snatch1Radius, Xa, ZZ, SignZZ, SAZ3, out Xc, out Zc);

        float L7 = CalculateLegLengths(Xob, Xc, Snatch3Radius, Temp, PPYob, ZZ, SignZZ, Zc, Xib, PPYib, L8, out float L9, out Lc);

        SA7 = CalculateLegAngles(LegLength2, Temp, PPYob, L7, PPYib, L9, Lc, out SA9, out Difference2);

      } while (!(Difference2 >= Temp2 | NumIncs2 > 500 | Hc <= 0));
      // A pass stops when the mismatch stops falling, after 500 steps, or when Hc is clamped at
      // zero. The non-short-circuit | gives the same result as ||.
      Inc2 = -Inc2 / 10;
    } while (Mathf.Abs(Inc2) >= 0.000833);
    return Temp;
  }

  /// <summary>
  /// LegLength1 excludes both lower blocks' sizes from the upper loop length. LegLength2 is
  /// compared only with the front loop Lb. Only values beyond the 0.05 tolerance are replaced.
  /// </summary>
  private static void SetUpperAndLowerSlingProperties(float Snatch2Size, out float LegHeight1, ref float LegLength1, out float SlingAngle1, out float LegHeight2, ref float LegLength2, out float SlingAngle2, float La, float Snatch3Size, float Tolerance, float Htop, float SA1, float SA3, float Lb, float Hbot, float SA4, float SA6, float SA7, float SA9)
  {
    if (!CRPPUnits.AlmostEqual(LegLength1, La - Snatch2Size - Snatch3Size, Tolerance))
    {
      LegLength1 = La - Snatch2Size - Snatch3Size;
    }
    LegHeight1 = Htop;
    // The upper angle is the larger of SA1 and SA3, converted to degrees.
    if (SA1 > SA3)
    {
      SlingAngle1 = SA1 * 180 / Mathf.PI;
    }
    else
    {
      SlingAngle1 = SA3 * 180 / Mathf.PI;
    }
    if (!CRPPUnits.AlmostEqual(LegLength2, Lb, Tolerance))
    {
      LegLength2 = Lb;
    }
    LegHeight2 = Hbot;
    // The lower angle is the smallest of the four lower-leg angles, in degrees.
    SlingAngle2 = Mathf.Min(Mathf.Min(SA4 * 180 / Mathf.PI, SA6 * 180 / Mathf.PI), Mathf.Min(SA7 * 180 / Mathf.PI, SA9 * 180 / Mathf.PI));
  }

  //Check to see how close to the desired value we are for things
  private static float CheckHowCloseToDesiredValue(float Snatch2Size, float LegLength1, float LegLength2, float La, float Snatch3Size, float Lb, float Lc, float Htop, float Hbot, float H, float Yb, float Yc, float LastDiff, int NumIncs, float Inc)
  {
    // Sums the absolute length errors of the upper loop and both lower loops, then adds penalties
    // for negative heights and for H below either lower block. For example, LegLength1 20, La 26
    // and sizes 2 and 2 give 2. LegLength2 15 with Lb 15.5 and Lc 14.8 add 0.7, for a total of
    // 2.7.
    float LD = Mathf.Abs(LegLength1 - (La - Snatch2Size - Snatch3Size));
    
    LD += Mathf.Abs(LegLength2 - Lb);
    
    LD += Mathf.Abs(LegLength2 - Lc);
    
    if (Htop < 0)
    {
      LD += Mathf.Abs(Htop);
    }
    if (Hbot < 0)
    {
      LD += Mathf.Abs(Hbot);
    }
    if (H < Mathf.Max(Yb, Yc))
    {
      LD += Mathf.Abs(H - Mathf.Max(Yb, Yc));
    }
    float Answer = LD;

    return Answer;
  }

  private static float CalculateUpperSlings(float Xb, float Snatch1Radius, float Xa, float H, float Yb, float Ya, float Zb, float Za, float Xc, float Yc, float Zc, float L2, out float Hbot, out float Htop)
  {
    // L1 and L3 run from the top sheave's edge to blocks B and C. L2 is the half circumference
    // passed in.
    float L1 = Mathf.Sqrt(Mathf.Pow(Xb - Snatch1Radius - Xa, 2) + Mathf.Pow(H - Yb - Ya, 2) + Mathf.Pow(Zb - Za, 2));
    float L3 = Mathf.Sqrt(Mathf.Pow(Xc - Snatch1Radius - Xa, 2) + Mathf.Pow(H - Yc - Ya, 2) + Mathf.Pow(Zc - Za, 2));
    float Temp = L1 + L2 + L3;
    // Hbot is the average of the two lower heights, and Htop is what remains of H above it.
    Hbot = (Yb + Yc) / 2;
    Htop = (H - Hbot);
    return Temp;
  }

  /// <summary>
  /// Gives the elevation angles of the rear block's outer (L7) and inner (L9) legs, plus its loop
  /// mismatch against LegLength2.
  /// </summary>
  private static float CalculateLegAngles(float LegLength2, float Yc, float PPYob, float L7, float PPYib, float L9, float Lc, out float SA9, out float Difference2)
  {
    float Temp;
    // A ratio beyond ±1 would make Asin return NaN, so the angle is clamped to π/2 instead.
    if (Mathf.Abs((Yc + PPYob) / L7) > 1)
    {
      Temp = 1.5707964F;
    }
    else
    {
      Temp = Mathf.Asin((Yc + PPYob) / L7);
    }

    if (Mathf.Abs((Yc + PPYib) / L9) > 1)
    {
      SA9 = 1.5707964F;
    }
    else
    {
      SA9 = Mathf.Asin((Yc + PPYib) / L9);
    }

    Difference2 = Mathf.Abs(Lc - LegLength2);
    return Temp;
  }

  private static float CalculateLegLengths(float Xob, float Xc, float Snatch3Radius, float Yc, float PPYob, float ZZ, float SignZZ, float Zc, float Xib, float PPYib, float L8, out float L9, out float Lc)
  {
    // The outer leg goes from Xob to the sheave edge at Xc + radius, and the inner leg from Xib to
    // Xc - radius. Both share the Z run to ZZ/2 on the SignZZ side.
    float L7 = Mathf.Sqrt(Mathf.Pow(Xob - Xc - Snatch3Radius, 2) + Mathf.Pow(Yc + PPYob, 2) + Mathf.Pow(ZZ / 2 * SignZZ - Zc, 2));
    L9 = Mathf.Sqrt(Mathf.Pow(Xib - Xc + Snatch3Radius, 2) + Mathf.Pow(Yc + PPYib, 2) + Mathf.Pow(ZZ / 2 * SignZZ - Zc, 2));
    Lc = L7 + L8 + L9;
    return L7;
  }

  /// <summary>
  /// Places the rear block on the upper rear sling. The X run is the remaining drop below the top
  /// block divided by tan(SAX3), beyond the top sheave edge. The Z run is Hc divided by tan(SAZ3).
  /// </summary>
  private static float CalculateCenterSnatchBlock(float PPYmb, float Hc, float H, float Ya, float SAX3, float Snatch1Radius, float Xa, float ZZ, float SignZZ, float SAZ3, out float Xc, out float Zc)
  {
    float Temp = -PPYmb + Hc;
    Xc = (H - Ya - Temp) / Mathf.Tan(SAX3) + Snatch1Radius + Xa;
    Zc = ZZ / 2 * SignZZ - ((Temp + PPYmb) / Mathf.Tan(SAZ3) * SignZZ);
    return Temp;
  }

  /// <summary>
  /// Counts a step, returns the previous mismatch for comparison, and moves Hc by Inc2, clamped at
  /// zero.
  /// </summary>
  private static float IncrementVertDistFrontPPAndFrontSheave(float Difference2, float Inc2, ref int NumIncs2, ref float Hc)
  {
    NumIncs2 = NumIncs2 + 1;
    float Temp2 = Difference2;
    Hc = Hc + Inc2;
    if (Hc < 0)
    {
      Hc = 0;
    }

    return Temp2;
  }

  /// <summary>
  /// Front-block counterpart of the rear search, with the steps written inline. Its height is PPYmf
  /// + Hb, where the rear block uses -PPYmb + Hc. L5 is the half circumference. Returns the block
  /// height and outputs the outer leg L4 and loop length Lb.
  /// </summary>
  private static float CalculateLowerFrontSlingsSnatchBlockB(float LegLength2, float Difference2, float Hb, float Inc2, float PPYmf, float H, float Ya, float SAX1, float Snatch1Radius, float Xa, float ZZ, float SignZZ, float SAZ1, float Xof, float Snatch2Radius, float PPYof, float Xif, float PPYif, float L5, out float Xb, out float Zb, out float L4, out float Lb, out float SA4, out float SA6)
  {
    int NumIncs2;
    float Temp2, Temp;
    do
    {
      NumIncs2 = 0;
      do
      {
        //IncrementVertDistFrontPPAndFrontSheave
        NumIncs2 = NumIncs2 + 1;
        Temp2 = Difference2;
        Hb = Hb + Inc2;
        if (Hb < 0)
        {
          Hb = 0;
        }

        Temp = PPYmf + Hb;
        Xb = (H - Ya - Temp) / Mathf.Tan(SAX1) + Snatch1Radius + Xa;
        // The Z offset depends only on Hb, because Temp - PPYmf equals Hb.
        Zb = ZZ / 2 * SignZZ - ((Temp - PPYmf) / Mathf.Tan(SAZ1) * SignZZ);

        //CalculateLowerFrontSlingsSnatchBlockB
        L4 = Mathf.Sqrt(Mathf.Pow(Xof - Xb - Snatch2Radius, 2) + Mathf.Pow(Temp - PPYof, 2) + Mathf.Pow(ZZ / 2 * SignZZ - Zb, 2));
        float L6 = Mathf.Sqrt(Mathf.Pow(Xif - Xb + Snatch2Radius, 2) + Mathf.Pow(Temp - PPYif, 2) + Mathf.Pow(ZZ / 2 * SignZZ - Zb, 2));
        Lb = L4 + L5 + L6;
        if (Mathf.Abs((Temp - PPYof) / L4) > 1)
        {
          SA4 = 1.5707964F;
        }
        else
        {
          SA4 = Mathf.Asin((Temp - PPYof) / L4);
        }
        if (Mathf.Abs((Temp - PPYif) / L6) > 1)
        {
          SA6 = 1.5707964F;
        }
        else
        {
          SA6 = Mathf.Asin((Temp - PPYif) / L6);
        }
        // The mismatch against LegLength2 that drives the stop test below.
        Difference2 = Mathf.Abs(Lb - LegLength2);

      } while (!(Difference2 >= Temp2 | NumIncs2 > 500 | Hb <= 0));
      Inc2 = -Inc2 / 10;
    } while (Mathf.Abs(Inc2) >= 0.000833);

    return Temp;
  }

  /// <summary>
  /// Derives the top block's sling angles toward the middle pick points from the horizontal runs
  /// and the drop H - Ya, adjusted by each side's pick-point height. Returns the front Z-plane
  /// angle.
  /// </summary>
  private static float CalculateUpperSlings(float ZZ, float Za, float Xmf, float Snatch1Radius, float Xa, float Xmb, float H, float Ya, float PPYmf, float PPYmb, ref float SA1, out float SAZ3, ref float SA3, out float SAX1, out float SAX3)
  {
    // The Z run from the top block's extent to the pick-point plane.
    float Hta = ZZ / 2 - Za;
    float Xmf2 = Xmf - Snatch1Radius - Xa;
    float Xmb2 = Xmb - Snatch1Radius - Xa;
    float L2 = Mathf.Sqrt(Mathf.Pow(Xmf2, 2) + Mathf.Pow(Hta, 2));
    float L6 = Mathf.Sqrt(Mathf.Pow(Xmb2, 2) + Mathf.Pow(Hta, 2));
    float Temp = Mathf.Atan((H - Ya - PPYmf) / Hta);

    //Calculate SA1, SA3 between 0 and 2*Pi
    if (SA1 < 0)
    {
      SA1 = SA1 + 2 * Mathf.PI;
    }
    SAZ3 = Mathf.Atan((H - Ya + PPYmb) / Hta);
    if (SA3 < 0)
    {
      SA3 = SA3 + 2 * Mathf.PI;
    }
    SAX1 = Mathf.Atan((H - Ya - PPYmf) / Xmf2);
    if (SA1 < 0)
    {
      SA1 = SA1 + 2 * Mathf.PI;
    }
    SAX3 = Mathf.Atan((H - Ya + PPYmb) / Xmb2);
    if (SA3 < 0)
    {
      SA3 = SA3 + 2 * Mathf.PI;
    }
    // Only these final checks affect the returned SA1 and SA3. Atan returns values in (-π/2, π/2),
    // so a negative result is shifted up by 2π; for example, -0.1 becomes about 6.183.
    SA1 = Mathf.Atan((H - Ya - PPYmf) / L2);
    if (SA1 < 0)
    {
      SA1 = SA1 + 2 * Mathf.PI;
    }
    SA3 = Mathf.Atan((H - Ya + PPYmb) / L6);
    if (SA3 < 0)
    {
      SA3 = SA3 + 2 * Mathf.PI;
    }

    return Temp;
  }

  /// <summary>
  /// Rotates three distances by LoadAngle: half the spacing (inner), plus half the outer distance
  /// (middle), plus the full outer distance (outer). Front points add the offset and back points
  /// subtract it. For example, spacing 10, outer 4, angle 0 and offset x 1 give Xif 6, Xib 4, Xmf
  /// 8, Xof 10.
  /// </summary>
  private static float GetPickPointsForRiggingCalc(float LoadAngle, float DistBetweenPickPointsX, float DistToOuterPickPointsX, Vector3 LoadOffset, out float Xib, out float Xmf, out float Xmb, out float Xof, out float Xob, out float PPYif, out float PPYib, out float PPYmf, out float PPYmb, out float PPYof, out float PPYob)
  {
    float Xif = DistBetweenPickPointsX / 2 * Mathf.Cos(LoadAngle * Mathf.PI / 180) + LoadOffset.x;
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
    return Xif;
  }

  /// <summary>
  /// FillLoadInfo fills the instance variables with
  /// the current information from the builder.
  /// </summary>
  private void FillLoadInfo()
  {
    // Reads the active hook's load. Nothing is changed when the hook carries no load.
    RiggingController Controller = IXTELIXSingleton<RiggingController>.Instance;

    var colHook = Controller.ActiveHook.GetComponent<HookLogic>().Load;
    if (colHook == null) return;

    var load = colHook.GetComponent<Battlehub.RTEditor.LoadLogic>();
    var Hook = Controller.ActiveHook.GetComponent<HookLogic>();

    if ((load != null) && (Hook != null))
    {
      var RollBlock = Hook.transform.GetComponentInChildren<RollBlockLogic>();

      // Load angle, rigging rotation and angle are reset to zero here, whatever they were before.
      LoadWeight = load.Weight.ConvertWeight(true);
      LoadRotation = load.LoadRotation;
      LoadRotatesWithBoom = false;
      LoadAngle = 0;

      LoadCOG.X = load.COGX;
      LoadCOG.Y = load.COGY;
      LoadCOG.Z = load.COGZ;

      RiggingRotation = 0;
      RiggingAngle = 0;

      Offset.X = load.XOffset;
      Offset.Y = load.YOffset;
      Offset.Z = load.ZOffset;

      // Parts of line come from the roll block found among the hook's children.
      PartsOfLine = RollBlock.RollBlockCount;
      LoadLineWeight = Hook.HoistLineWeight;
      BlockWeight = Hook.Weight;

      RigWeight1 = (Controller.RiggingCustomWeightFloat1).ConvertWeight(true);
      RigWeight2 = (Controller.RiggingCustomWeightFloat2).ConvertWeight(true);
      RigWeight3 = (Controller.RiggingCustomWeightFloat3).ConvertWeight(true);
      RigWeight4 = (Controller.RiggingCustomWeightFloat4).ConvertWeight(true);
      RigWeight5 = (Controller.RiggingCustomWeightFloat5).ConvertWeight(true);

      RigWeightLabel1 = Controller.RiggingCustomWeightString1;
      RigWeightLabel2 = Controller.RiggingCustomWeightString2;
      RigWeightLabel3 = Controller.RiggingCustomWeightString3;
      RigWeightLabel4 = Controller.RiggingCustomWeightString4;
      RigWeightLabel5 = Controller.RiggingCustomWeightString5;

      var LoadPosition = colHook.transform.position.ToFeet();
      LoadLocation.X = LoadPosition.x;
      LoadLocation.Y = LoadPosition.y;
      LoadLocation.Z = LoadPosition.z;

      // The leg is the straight distance from the roll block's snap sphere to the top face of the
      // load, in feet.
      float LegHeight = Vector3.Distance(RollBlock.SnapSphere.transform.position.ToFeet(),
        FindObjectFacesHelper.FindTargetFaceStatic(load.gameObject, Face.TOP).ToFeet());

      // Describes a single vertical leg at 90°, with leg length as the only user dimension.
      Leg1Length = LegHeight;
      Leg1Height = LegHeight;
      Leg1Angle = 90;
      SupportingLegs = 1;
      UserDim1 = UserDimensionType.LegLength;
      UserDim2 = UserDimensionType.None;
      UserDim3 = UserDimensionType.None;
    }
  }

  public void Save(ref StringBuilder SB, string strLead = "")
  {
    try
    {
      // Runs first, so the fields it sets hold the current hook and load values before any writer
      // runs.
      FillLoadInfo();

      WriteLoadParameters(SB, strLead);

      FillPreEngineeredParameters(ref SB, strLead);

      // A marker line, followed by the load's own data indented one extra space.
      SB.AppendLine(strLead + "^^^ Load");
      Load.Save(ref SB, strLead + " ");

      SaveRiggingLegs(ref SB, ref strLead);
    }
    catch (Exception Ex)
    {
      // The error is logged with its stack trace and then rethrown to the caller.
      Debug.LogError("CRPP_Rigging Save Error: " + Ex.Message + "\n" + Ex.StackTrace);
      throw;
    }
  }

  #endregion Private Methods
}
