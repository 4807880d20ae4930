/*
 * Works out rigging sling geometry for a lift. Each calculation takes whichever of leg length, leg
 * height or sling angle is positive, derives the other two, and writes all three back through its
 * ref parameters, with angles in degrees from the horizontal. The plain two-leg case and the
 * single snatch-block case use closed-form trigonometry. The choker and two-leg snatch-block cases
 * run a coarse-to-fine search instead: a trial value is stepped by 10, then by -1, 0.1, -0.01 and
 * 0.001, and each pass stops once the mismatch with the given input stops shrinking. These methods
 * also overwrite class members (ChokePoint, WrapTop, WrapBot, WrapMid, EffectiveLegHeight,
 * EffectiveLegLength, SnatchHeight, SnatchTop, SnatchMid, LoadOffset) on every call. Each returns
 * an empty string on success or "Error: " plus the exception message, and any ref writes made
 * before the exception stay in place.
 */
using System.Xml.Linq;
using TMPro;
using UnityEngine;
using static UnityEngine.GraphicsBuffer;

public partial class CRPP_Rigging
{

    /// <summary>
    /// Returns, in radians, the angle whose cosine is X / Y. When X exceeds Y it returns the value
    /// Crpp_Helper.DegreesToRadians gives for 1, and when X is zero the value it gives for 90, so
    /// for positive Y Acos never sees a ratio above 1. Example: X = 5, Y = 10 gives Acos(0.5) ≈
    /// 1.047, which is 60 degrees.
    /// </summary>
    private float GetSlant(float X, float Y)
	{
		try
		{
			// This test runs before the zero test, so X = 0 with a negative Y also lands here
			// rather than in the 90-degree case.
			if (X > Y)
			{
				return Crpp_Helper.DegreesToRadians(1);
			}

			if (X == 0)
			{
				return Crpp_Helper.DegreesToRadians(90);
			}

			return Mathf.Acos(X / Y);
		}
		catch (System.Exception ex)
		{
			// Any exception inside is turned into the 90-degree value rather than passed on to the
			// caller.
			return Crpp_Helper.DegreesToRadians(90);
		}
	}

	/// <summary>
	/// Solves a symmetric two-leg sling between a lower and an upper point, each leg spanning half
	/// their horizontal distance. The first positive input among LegLength, LegHeight and
	/// SlingAngle, tested in that order, is treated as given and the other two are overwritten. If
	/// none is positive, nothing changes.
	/// </summary>
	private string CalculateSlings(ref float LegHeight, ref float LegLength, ref float SlingAngle, ref float LowerX, ref float UpperX, ref float LowerZ, ref float UpperZ)
	{
        try
		{
            float dx = LowerX - UpperX;
            float dz = LowerZ - UpperZ;
            // Straight-line distance in the X-Z plane; Y plays no part. Example: dx = 6, dz = 8
            // gives 10.
            float DistBetweenLegs = Mathf.Sqrt(Mathf.Pow(dx, 2) + Mathf.Pow(dz, 2));
            if (LegLength > 0)
            {
                // If a leg is no longer than half the span, Acos would get a ratio of 1 or more,
                // so the leg is lengthened to half the span plus 1. Example: span 12 with
                // LegLength 5 gives 6 / 5 = 1.2, so LegLength becomes 7.
                if((DistBetweenLegs / 2.0) / LegLength >= 1)
				{
					LegLength = (float)(DistBetweenLegs / 2.0 + 1);
				}
                // Angle from the horizontal. Example: span 8 with LegLength 5 gives Acos(4 / 5) ≈
                // 36.87 degrees, and the branch below then gives a height of tan(36.87°) × 4 = 3.
                SlingAngle = Mathf.Acos((float)((DistBetweenLegs / 2.0) / LegLength)) * 180.0f / Mathf.PI;
                // For a vertical leg Tan would head toward infinity, so the height is taken as the
                // leg length itself.
                if (SlingAngle == 90)
				{
					LegHeight = LegLength;
				}
				else
				{
					LegHeight = Mathf.Tan(SlingAngle * Mathf.PI / 180.0f) * DistBetweenLegs / 2.0f;
				}
			}
            else if (LegHeight > 0)
            {
				// A zero span would put a zero divisor in the Atan argument, so the vertical angle
				// is set directly instead.
				if (DistBetweenLegs == 0)
				{
					SlingAngle = 90;
				}
				else
				{
					// This is Atan(height / half-span). Example: LegHeight 3 over span 8 gives
					// Atan(6 / 8) ≈ 36.87 degrees, and the length below is 3 / 0.6 = 5.
					SlingAngle = Mathf.Atan((2.0f * LegHeight) / DistBetweenLegs) * 180.0f / Mathf.PI;
				}
                LegLength = LegHeight / Mathf.Sin(SlingAngle * Mathf.PI / 180.0f);
			}
            else if (SlingAngle > 0)
            {
				LegHeight = Mathf.Tan(SlingAngle * Mathf.PI / 180.0f) * DistBetweenLegs / 2.0f;
				// Near-vertical angles make Tan huge. When the height exceeds 500 and the angle is
				// within 5 degrees of 90, the angle is pulled to 85 and the height recomputed.
				// Example: span 100 at 89 degrees gives about 2864, so the angle becomes 85 and
				// the height about 571.5.
				if(LegHeight > 500.0f & Mathf.Abs(90 - Mathf.Abs(SlingAngle)) < 5f)
				{
					SlingAngle = 85.0f;
					LegHeight = Mathf.Tan(SlingAngle * Mathf.PI / 180.0f) * DistBetweenLegs / 2.0f;
				}
                // The length follows from the possibly adjusted height and angle as height /
                // sin(angle).
                LegLength = LegHeight / Mathf.Sin(SlingAngle * Mathf.PI / 180.0f);
			}
            return "";
        }
		catch (System.Exception ex)
		{
			return "Error: " + ex.Message;
		}
	}

    /// <summary>
    /// Searches for the height of the choke point above a choked load with a Box or ZCyl bounding
    /// shape, so that the sling matches the given input. It then writes back leg length, leg height
    /// above myLoadDim, and sling angle. LegLength is matched if positive, otherwise LegHeight,
    /// otherwise SlingAngle. Any other bounding shape leaves the refs untouched and returns an
    /// empty string.
    /// </summary>
    private string CalculateChokerSlings(ref float LegHeight, ref float LegLength, ref float SlingAngle, ref float ChokeAngle, ref float UpperGapX, ref float UpperGapZ, ref float PickPtZ)
    {
        try
        {
            // At least one wrap is needed, because the extra-wrap length below uses Wraps - 1 and
            // would go negative for zero or fewer.
            if (Wraps < 1)
            {
                Wraps = 1;
            }
            // Load sizes are read through Load.GetVariable and converted to float. myLoadDim adds
            // Offset.Y and is the lowest height the search lets the choke point take.
            float LoadDim = System.Convert.ToSingle(Load.GetVariable("Height"));
            float myLoadDim = LoadDim + Offset.Y;
            float pickAngle;
            float legAngle;
            float chokeAngle = ChokeAngle * Mathf.PI / 180.0f;
            // ChokeAngle is in degrees. Below 98, the choke point is offset along the leg;
            // otherwise it sits at the trial height directly.
            bool isChokeoverLoad = ChokeAngle < 98;

            // Search state: NewChokeDim is the trial height and Step its increment. MinClearance
            // holds the previous trial's mismatch; it starts at 99999 so the first trial counts as
            // an improvement. counter caps each pass at about 500 trials.
            float NewChokeDim = LoadDim;
            float Step = 10;
            float MinClearance = 99999;
            float NewMinClearance;
            float LegLetTemp;
            int counter = 0;
            float length;
            float tolerance = 0.05f;
            
            switch (LoadBoundingShape)
            {
                case Shapes.BoundingShape.Box:
                    float LoadLen = System.Convert.ToSingle(Load.GetVariable("Length"));
                    float LoadWidth = System.Convert.ToSingle(Load.GetVariable("Width"));
                    // At a rigging rotation of 90, length and width swap, so the rest of the box
                    // calculation uses the other horizontal dimension as LoadLen.
                    if (RiggingRotation == 90)
                    {
                        float temp999 = LoadLen;
                        LoadLen = LoadWidth;
                        LoadWidth = temp999;
                    }
                    
                    
                    float Hypotenuse_to_ChokePoint = 0;
                    float LengthLowerWrap;
                    float LengthUpperWrap;
                    // The first wrap adds the load length once; extra wraps are added later as
                    // full perimeters.
                    float WrapGirth = LoadLen;

                    float WrapsLen;
                    // ExposedChokePoint sits at the trial height at half of UpperGapZ, and
                    // ChokePoint starts as a copy of it.
                    CRPP_Vector ExposedChokePoint = new CRPP_Vector(0, NewChokeDim, UpperGapZ / 2);
                    ChokePoint.X = ExposedChokePoint.X;
                    ChokePoint.Y = ExposedChokePoint.Y;
                    ChokePoint.Z = ExposedChokePoint.Z;

                    // WrapBot is fixed for the whole search, at half the load length and half of
                    // PickPtZ, on the ground plane.
                    WrapBot.X = LoadLen / 2;
                    WrapBot.Y = 0;
                    WrapBot.Z = PickPtZ / 2;
                    // Each inner pass walks NewChokeDim by Step until the mismatch stops
                    // shrinking, and then Step becomes -Step / 10. Passes therefore run at 10, -1,
                    // 0.1, -0.01 and 0.001, and the outer test ends at -0.0001. A given LegHeight
                    // fixes the height, so both loops stop after one trial.
                    do
                    {
                        counter = 0;
                        do
                        {
                            counter++;
                            // The previous mismatch is kept so the loop test can tell whether this
                            // trial improved on it.
                            LegLetTemp = MinClearance;
                            NewChokeDim += Step;
                            // The choke point never goes below myLoadDim, and reaching that floor
                            // also ends the pass.
                            if (NewChokeDim < myLoadDim)
                            {
                                NewChokeDim = myLoadDim;
                            }
                            // A given LegHeight pins the trial height to LegHeight above
                            // myLoadDim, overriding the step.
                            if (LegHeight > 0)
                            {
                                NewChokeDim = LegHeight + myLoadDim; 
                            }
                            
                            ExposedChokePoint.Y = NewChokeDim;
                            // Leg angle from the horizontal is the rise NewChokeDim over half the
                            // difference of PickPtZ and UpperGapZ. Example: a rise of 6 over a
                            // half-difference of 6 gives 45 degrees.
                            legAngle = Mathf.Atan(NewChokeDim / ((PickPtZ - UpperGapZ) / 2));

                            WrapTop.X = LoadLen / 2;
							WrapTop.Y = LoadDim;
							// WrapTop is where the line from WrapBot at legAngle reaches height
							// LoadDim, which is LoadDim / tan(legAngle) back in Z. Example:
							// LoadDim 2 at 45 degrees puts it 2 back from WrapBot.Z.
							WrapTop.Z = WrapBot.Z - (LoadDim / Mathf.Tan(legAngle));

                            if (isChokeoverLoad)
                            {
                                
                                // The choke is pushed along the leg by WrapTop.X ×
                                // tan(chokeAngle). ChokePoint rises by the sine share of that
                                // distance and moves back in Z by the cosine share.
                                float extentOfChoke = WrapTop.X * Mathf.Tan(chokeAngle);
                                
                                ChokePoint.X = 0;
                                ChokePoint.Y = WrapTop.Y + extentOfChoke * Mathf.Sin(legAngle);
                                ChokePoint.Z = WrapTop.Z - extentOfChoke * Mathf.Cos(legAngle);

                                // Only this branch counts the segment from the choke to the
                                // exposed point; in the other branch Hypotenuse_to_ChokePoint
                                // stays 0.
                                Hypotenuse_to_ChokePoint = ChokePoint.DistanceFrom(ExposedChokePoint);
                                
                                pickAngle = Mathf.Abs(ChokePoint.YAngleTo(ExposedChokePoint,false, false));
                                
                            }
                            else
                            {
                                // Without the offset, the choke point is raised to the trial
                                // height and the pick angle is taken from WrapTop instead.
                                ChokePoint.Y = NewChokeDim;
                                pickAngle = Mathf.Abs(WrapTop.YAngleTo(ExposedChokePoint,false,false));
                            }
                            LengthUpperWrap = WrapTop.DistanceFrom(ChokePoint);
                            LengthLowerWrap = (WrapBot.Z - WrapTop.Z)/Mathf.Cos(legAngle);
                            // Each extra wrap adds the box perimeter 2 × LoadDim + 2 × LoadLen.
                            // Example: Wraps 3, LoadDim 2 and LoadLen 4 add 2 × 12 = 24.
                            WrapsLen = (Wraps-1)*(LoadDim*2 + LoadLen*2);
                            // The total sling is the choke segment, plus two upper and two lower
                            // wrap segments, plus WrapGirth and the extra wraps.
                            length = Hypotenuse_to_ChokePoint + 2*LengthUpperWrap + 2*LengthLowerWrap + WrapGirth + WrapsLen;

                            // The mismatch is measured against whichever input drives the search:
                            // length, height above myLoadDim, or sling angle in degrees.
                            if (LegLength > 0)
                            {
                                NewMinClearance = Mathf.Abs(length - LegLength);
                            } else if(LegHeight > 0 )
                            {
                                NewMinClearance = Mathf.Abs(NewChokeDim - (LegHeight + myLoadDim));
                            }
                            else
                            {
                                NewMinClearance = Mathf.Abs((pickAngle * 180 / Mathf.PI) - SlingAngle);
                            }
                            // The pass ends on the first trial that is no better than the previous
                            // one, after 500 trials, at the height floor, or at once when
                            // LegHeight is given.
                            MinClearance = NewMinClearance;

                        } while (!(NewMinClearance >= LegLetTemp | counter > 500 | NewChokeDim <= myLoadDim | LegHeight > 0));
                        // The step is reversed and cut to a tenth, so the next pass walks back
                        // over the overshoot in finer steps.
                        Step = -Step / 10;

                    } while (!(Mathf.Abs(Step) < 0.000833 | LegHeight > 0));

                    // The given input is replaced only when CRPPUnits.AlmostEqual, with tolerance
                    // 0.05, reports that it differs from the solved value; the other two are
                    // always overwritten. All values come from the last trial evaluated.
                    if(LegLength > 0)
					{
						if(!CRPPUnits.AlmostEqual(LegLength  , length, tolerance))
						{
							LegLength = length;
						}

						LegHeight = NewChokeDim - myLoadDim;
						SlingAngle = pickAngle * 180 / Mathf.PI;

                    } else if (LegHeight > 0)
					{
						if(!CRPPUnits.AlmostEqual(LegHeight + myLoadDim, NewChokeDim, tolerance))
						{
							LegHeight = NewChokeDim - myLoadDim;
						}
						LegLength = length;
						SlingAngle = pickAngle * 180 / Mathf.PI;

                    }
					else
					{
						if(!CRPPUnits.AlmostEqual(SlingAngle, pickAngle * 180 / Mathf.PI, tolerance))
						{
							SlingAngle = pickAngle * 180 / Mathf.PI;
						}
						LegLength = length;
						LegHeight = NewChokeDim - myLoadDim;
					}

					// The effective leg runs from WrapTop, moved to X = 0, up to the exposed choke
					// point.
					EffectiveLegHeight = NewChokeDim - myLoadDim;
                    CRPP_Vector WrapUnderload = new CRPP_Vector(0, WrapTop.Y, WrapTop.Z);
                    EffectiveLegLength = WrapUnderload.DistanceFrom(ExposedChokePoint);



					break;
                // Same search as the box case, but the load section is round with LoadRadius, and
                // the lower wrap is measured as part of an ellipse perimeter.
                case Shapes.BoundingShape.ZCyl:
                    LoadLen = System.Convert.ToSingle(Load.GetVariable("Length"));
                    float LoadRadius = System.Convert.ToSingle(Load.GetVariable("Radius"));

					Hypotenuse_to_ChokePoint = 0;
					float LegersLength;

                    CRPP_Vector ChokeLocation = new CRPP_Vector(0, NewChokeDim, UpperGapZ / 2);
                    ChokePoint.X = ChokeLocation.X;
                    ChokePoint.Y = ChokeLocation.Y;
                    ChokePoint.Z = ChokeLocation.Z;

                    // Here WrapBot sits at X = 0 and half of PickPtZ.
                    WrapBot.X = 0;
                    WrapBot.Y = 0;
                    WrapBot.Z = PickPtZ / 2;
                    do
                    {
                        counter = 0;
                        do
                        {
                            counter++;
                            LegLetTemp = MinClearance;
                            NewChokeDim += Step;
                            if (NewChokeDim < myLoadDim)
                            {
                                NewChokeDim = myLoadDim;
                            }
                            if (LegHeight > 0)
                            {
                                NewChokeDim = LegHeight + myLoadDim; 
                            }

                            ChokeLocation.Y = NewChokeDim;
                            legAngle = Mathf.Atan(NewChokeDim / ((PickPtZ - UpperGapZ) / 2));

                            
							float WrapAngleTilt;
							
							float WrapLen_Mid;
							
							// LegersLength is LoadRadius / sin(legAngle), used together with
							// LoadRadius as the two semi-axes of the ellipse below. Example: R = 1
							// at 30 degrees gives 2.
							LegersLength = Mathf.Abs(LoadRadius / Mathf.Sin(legAngle));
							// Equal semi-axes mean a circle, so the exact circumference 2πR is
							// used.
							if (LegersLength == LoadRadius)
							{
								WrapLen_Mid = 2f * Mathf.PI * LoadRadius;
							}
							else
							{
								// This is a standard ellipse-perimeter approximation, π(a + b)(1 +
								// 3h / (10 + √(4 − 3h))) with h = ((a − b) / (a + b))². Example: a
								// = 2, b = 1 gives h = 1/9 and about 9.688.
								WrapLen_Mid = (float)(Mathf.PI * (LegersLength + LoadRadius) * (1.0 + 3.0 * Mathf.Pow((LegersLength - LoadRadius) / (LegersLength + LoadRadius), 2) / (10.0 + Mathf.Sqrt(4 - 3 * Mathf.Pow((LegersLength - LoadRadius) / (LegersLength + LoadRadius), 2)))));
								WrapLen_Mid = (float)(Mathf.PI * (LegersLength + LoadRadius) * (1.0 + 3.0 * Mathf.Pow((LegersLength - LoadRadius) / (LegersLength + LoadRadius), 2) / (10.0 + Mathf.Sqrt(4 - 3 * Mathf.Pow((LegersLength - LoadRadius) / (LegersLength + LoadRadius), 2)))));
							}
							
							WrapMid.X = 0;
							WrapMid.Y = LoadRadius;
							// WrapMid is where the line from WrapBot at legAngle reaches Y =
							// LoadRadius.
							WrapMid.Z = WrapBot.Z - (LoadRadius / Mathf.Tan(legAngle));
							
							// With the choke offset, the tilt around the section is the choke
							// angle itself. Otherwise it is Acos(R / d), the tangent angle from a
							// point d = NewChokeDim − R above the centre. Example: R = 1 and
							// NewChokeDim 3 give Acos(0.5) = 60 degrees.
							if(isChokeoverLoad){
								WrapAngleTilt = chokeAngle;
								// WrapTop lies on the circle at that tilt from the top, and is
								// carried back in Z by its height over tan(legAngle).
								WrapTop.Y = LoadRadius + LoadRadius * Mathf.Cos(WrapAngleTilt);
								WrapTop.X = LoadRadius * Mathf.Sin(WrapAngleTilt);
								WrapTop.Z =WrapBot.Z - (WrapTop.Y / Mathf.Tan(legAngle));
							} else {
								WrapAngleTilt = Mathf.Acos(LoadRadius/(NewChokeDim - LoadRadius));
								WrapTop.Y = LoadRadius + LoadRadius * Mathf.Cos(WrapAngleTilt);
								WrapTop.X = LoadRadius * Mathf.Sin(WrapAngleTilt);
								WrapTop.Z = WrapBot.Z - (WrapTop.Y / Mathf.Tan(legAngle));
							}

							
							if(isChokeoverLoad){
								
								// As in the box case, the choke is pushed along the leg. Abs keeps
								// the vertical offset upward, and Sign ties the Z offset to the
								// sign of legAngle.
								float extentOfChoke = WrapTop.X * Mathf.Tan(chokeAngle);
								
								ChokePoint.X = 0;
								ChokePoint.Y = WrapTop.Y + Mathf.Abs(extentOfChoke * Mathf.Sin(legAngle));
								ChokePoint.Z = WrapTop.Z - extentOfChoke * Mathf.Cos(legAngle) * Mathf.Sign(legAngle);
								
								Hypotenuse_to_ChokePoint = ChokePoint.DistanceFrom(ChokeLocation);
								
								pickAngle = Mathf.Abs(ChokePoint.YAngleTo(ChokeLocation,false, false));
								
							}
							else
							{
								ChokePoint.Y = NewChokeDim;
								pickAngle = Mathf.Abs(WrapTop.YAngleTo(ChokeLocation,false,false));
							}
                            LengthUpperWrap = WrapTop.DistanceFrom(ChokePoint);
                            // The lower wrap covers half the ellipse plus a 2 × WrapAngleTilt
                            // share of it: tilt 0 gives half the perimeter, and tilt π/2 gives the
                            // whole perimeter.
                            LengthLowerWrap = WrapLen_Mid * (Mathf.PI + (2 * WrapAngleTilt)) / (2 * Mathf.PI);
                            // Each extra wrap adds one full circle, 2πR.
                            WrapsLen = (Wraps-1) * (2 * Mathf.PI * LoadRadius);
                            length = Hypotenuse_to_ChokePoint + 2*LengthUpperWrap + LengthLowerWrap + WrapsLen;
							
							
                            if (LegLength > 0)
                            {
                                NewMinClearance = Mathf.Abs(length - LegLength);
                            } else if (LegHeight > 0 )
                            {
                                NewMinClearance = Mathf.Abs(NewChokeDim - LegHeight);
                            }
                            else
                            {
                                NewMinClearance = Mathf.Abs((pickAngle * 180 / Mathf.PI) - SlingAngle);
                            }
                            MinClearance = NewMinClearance;

                        } while (!(NewMinClearance >= LegLetTemp | counter > 500 | NewChokeDim <= myLoadDim | LegHeight > 0));
                        Step = -Step / 10;

						

                    } while (!(Mathf.Abs(Step) < 0.000833 | LegHeight > 0));


                    

					if(LegLength > 0)
					{
						if(!CRPPUnits.AlmostEqual(LegLength  , length, tolerance))
						{
							LegLength = length;
						}

						LegHeight = NewChokeDim - myLoadDim;
						SlingAngle = pickAngle * 180 / Mathf.PI; 

                    } else if (LegHeight > 0)
					{
						if(!CRPPUnits.AlmostEqual(LegHeight + myLoadDim, NewChokeDim, tolerance))
						{
							LegHeight = NewChokeDim - myLoadDim;
						}
						LegLength = length;
						SlingAngle = pickAngle * 180 / Mathf.PI; 

                    } else {

						if(!CRPPUnits.AlmostEqual(SlingAngle, pickAngle * 180 / Mathf.PI, tolerance))
						{
							SlingAngle = pickAngle * 180 / Mathf.PI; 
						}
						LegLength = length;
						LegHeight = NewChokeDim - myLoadDim;
					}

					EffectiveLegHeight = NewChokeDim - myLoadDim;
                    // The effective length runs from WrapMid to the choke location, less the
                    // semi-axis LegersLength.
                    EffectiveLegLength = WrapMid.DistanceFrom(ChokeLocation) - LegersLength;

					break;
            }
            return "";
        }
        catch (System.Exception ex)
        {
            return "Error: " + ex.Message;
        }
    }

    
    /// <summary>
    /// Closed-form solve for one sling passing over a snatch block of diameter SnatchDiameter. The
    /// total length includes half the block's circumference, π × D / 2, and each side covers
    /// (LegLength − πD/2) / 2. The first positive of LegLength, LegHeight and SlingAngle drives the
    /// result, as in CalculateSlings.
    /// </summary>
    private string CalculateSnatchBlockSlingsZ1(float SnatchSize, float SnatchDiameter, ref float LegHeight, ref float LegLength, ref float SlingAngle, ref float LowerX, ref float UpperX, ref float LowerZ, ref float UpperZ)
    {
        try
        {
            float dx = LowerX - UpperX;
            float dz = LowerZ - UpperZ;
            // Per-side horizontal reach is half the X-Z distance less the block radius. Example:
            // distance 14 with diameter 2 gives 6.
            float DistBetweenLegs = Mathf.Sqrt(Mathf.Pow(dx, 2) + Mathf.Pow(dz, 2)) / 2 - SnatchDiameter / 2;
            if (LegLength > 0)
            {
                float ActualLength = (LegLength - Mathf.PI * SnatchDiameter / 2) / 2;
                // If a side cannot reach, the total is raised so that each side becomes the reach
                // plus 0.5. Example: reach 6, diameter 2 and LegLength 10 give a side of about
                // 3.43, so LegLength becomes 12 + π + 1 and each side 6.5.
                if(DistBetweenLegs / ActualLength >= 1)
				{
					LegLength = DistBetweenLegs * 2 + Mathf.PI * SnatchDiameter / 2 + 1;
                    ActualLength = (LegLength - Mathf.PI * SnatchDiameter / 2) / 2;
				}
                // Example: reach 6, diameter 2 and LegLength 20 + π give a side of 10, then
                // Acos(0.6) ≈ 53.13 degrees and a height of 8.
                SlingAngle = Mathf.Acos((float)(DistBetweenLegs / ActualLength)) * 180.0f / Mathf.PI;
                if (SlingAngle == 90)
				{
					LegHeight = ActualLength;
				}
				else
				{
					LegHeight = Mathf.Tan(SlingAngle * Mathf.PI / 180.0f) * DistBetweenLegs;
				}
            }
            else if (LegHeight > 0)
            {
				if (DistBetweenLegs == 0)
				{
					SlingAngle = 90;
				}
				else 
				{
					// DistBetweenLegs is already the per-side reach here, so the height is not
					// doubled. The length is twice h / sin plus the arc: height 8 at reach 6 gives
					// 2 × 10 + π.
					SlingAngle = Mathf.Atan(LegHeight / DistBetweenLegs) * 180.0f / Mathf.PI;
				}
                LegLength = (float)(LegHeight * 2 / Mathf.Sin(SlingAngle * Mathf.PI / 180.0f)) + Mathf.PI * SnatchDiameter / 2;

            }
            else if (SlingAngle > 0)
            {
				LegHeight = Mathf.Tan(SlingAngle * Mathf.PI / 180.0f) * DistBetweenLegs;
				LegLength = (float)(LegHeight * 2 / Mathf.Sin(SlingAngle * Mathf.PI / 180.0f)) + Mathf.PI * SnatchDiameter / 2;
            }
            // SnatchHeight is fixed at SnatchSize, and both block points are put at the origin,
            // replacing whatever the two-leg solves left there.
            SnatchHeight = SnatchSize;
            SnatchTop = new CRPP_Vector(0, 0, 0);
            SnatchMid = new CRPP_Vector(0, 0, 0);
            return "";
        }
        catch (System.Exception ex)
        {
            return "Error: " + ex.Message;
        }
    }

    
    /// <summary>
    /// Solves two legs that share a snatch block by searching one trial value: ExposedHeight when
    /// SlingAngle1 is positive, otherwise NewLocation. Leg 1 runs at pickAngle to the block; leg 2
    /// is two straight pieces, WrapLen and B_x, joined by the block's half-circle. The search
    /// minimises the summed mismatch of both legs against their given inputs, then sets the block
    /// positions.
    /// </summary>
    private string CalculateSnatchBlockSlingsZ2(float SnatchSize, float SnatchDiameter, ref float LegHeight1, ref float LegLength1, ref float SlingAngle1, ref float LegHeight2, ref float LegLength2, ref float SlingAngle2, ref float UpperZ, ref float DistBetweenPickPointCenters, ref float DistBetweenPickPoints)
    {
        try
        {
            // ChokeDim is the unsigned Z gap between the pick-point centre distance and UpperZ.
            // ChZSign keeps its side so the block points are placed back on that side.
            float ChokeDim = Mathf.Abs(DistBetweenPickPointCenters - UpperZ);
            float ChZSign = Mathf.Sign(DistBetweenPickPointCenters - UpperZ);
            float NewLocation = 0;
            float Step = 10;
            float MinClearance = 99999;
            float NewMinClearance;
            float LegLetTemp;
            int counter = 0;
            float tolerance = 0.05f;
            float SnatchRadius = SnatchDiameter / 2;
            // Half the block's circumference, the length of sling that runs over it.
            float SnatchArc = Mathf.PI * SnatchRadius;
            float pickAngle;
            float AngleB;
            float NewExposedHeight;
            float ExposedHeight = 0;
            float Len_1 = 0;
            float WrapTop_y;
            float WrapLen;
            float B_x;
            float Len_2;
            // Same coarse-to-fine search as the choker, with steps 10, -1, 0.1, -0.01 and 0.001.
            // Each pass ends when the summed mismatch stops falling, after 500 trials, or once
            // NewLocation reaches 0.
            do
            {
                counter = 0;
                do
                {
                    counter++;
                    LegLetTemp = MinClearance;
                    // A given SlingAngle1 fixes pickAngle, so the trial value becomes
                    // ExposedHeight, capped at the full rise (ChokeDim / 2) × tan(pickAngle). This
                    // choice tests SlingAngle1 first, while the mismatch and write-back test
                    // LegLength1 first.
                    if (SlingAngle1 > 0)
                    {
                        ExposedHeight += Step;
                        if (ExposedHeight < 0)
                        {
                            ExposedHeight = 0;
                        }

                        pickAngle = SlingAngle1 * Mathf.PI / 180;
                        NewLocation = ChokeDim / 2 * Mathf.Tan(pickAngle);
                        if (ExposedHeight > NewLocation)
                        {
                            ExposedHeight = NewLocation;
                        }

                        // A zero sine would divide by zero, so the leg length is taken as 0.
                        if (Mathf.Sin(pickAngle) == 0)
                        {
                            Len_1 = 0;
                        }
                        else
                        {
                            Len_1 = ExposedHeight / Mathf.Sin(pickAngle);
                        }
                    }
                    else
                    {
                        NewLocation += Step;
                        if (NewLocation < 0)
                        {
                            NewLocation = 0;
                        }

                        // pickAngle is the trial rise over half of ChokeDim. Example: NewLocation
                        // 3 with ChokeDim 8 gives Atan(0.75) ≈ 36.87 degrees.
                        pickAngle = Mathf.Atan(NewLocation / (ChokeDim / 2));

                        if (LegHeight1 > 0)
                        {
                            // ExposedHeight adds the block's own rise, SnatchSize ×
                            // sin(pickAngle), on top of the given LegHeight1; likewise the given
                            // length below excludes SnatchSize.
                            ExposedHeight = LegHeight1 + SnatchSize * Mathf.Sin(pickAngle);
                            if (Mathf.Sin(pickAngle) == 0)
                            {
                                Len_1 = 0;
                            }
                            else
                            {
                                Len_1 = ExposedHeight / Mathf.Sin(pickAngle);
                            }
                        }
                        else if (LegLength1 > 0)
                        {
                            Len_1 = LegLength1 + SnatchSize;
                            ExposedHeight = Len_1 * Mathf.Sin(pickAngle);
                        }

                    }

                    // WrapTop_y is leg 1's horizontal reach, and NewExposedHeight is the rise left
                    // over for leg 2.
                    WrapTop_y = Len_1 * Mathf.Cos(pickAngle);
                    NewExposedHeight = NewLocation - ExposedHeight;
                    // Each piece of leg 2 is the hypotenuse of that leftover rise and a horizontal
                    // run. The run goes from the block rim (WrapTop_y ± SnatchRadius) to half of
                    // ChokeDim ± half of DistBetweenPickPoints.
                    WrapLen = Mathf.Sqrt(Mathf.Pow(NewExposedHeight, 2) + Mathf.Pow((ChokeDim / 2 + DistBetweenPickPoints / 2) - (WrapTop_y + SnatchRadius), 2));
                    B_x = Mathf.Sqrt(Mathf.Pow(NewExposedHeight, 2) + Mathf.Pow((ChokeDim / 2 - DistBetweenPickPoints / 2) - (WrapTop_y - SnatchRadius), 2));

                    Len_2 = WrapLen + SnatchArc + B_x;

                    // Asin is only defined within ±1, so beyond that AngleB is set to 90 degrees.
                    if (Mathf.Abs(NewExposedHeight / WrapLen) > 1)
                    {
                        AngleB = Mathf.PI / 2;
                    }
                    else
                    {
                        AngleB = Mathf.Asin(NewExposedHeight / WrapLen);
                    }

                    if (LegLength1 > 0)
                    {
                        NewMinClearance = Mathf.Abs(Len_1 - (LegLength1 + SnatchSize));
                    }
                    else if (LegHeight1 > 0)
                    {
                        NewMinClearance = Mathf.Abs(ExposedHeight - (LegHeight1 + SnatchSize * Mathf.Sin(pickAngle)));
                    }
                    else
                    {
                        NewMinClearance = Mathf.Abs((pickAngle * 180 / Mathf.PI) - SlingAngle1);
                    }

                    // Leg 2's mismatch is added to leg 1's, so the search balances both legs at
                    // once.
                    if (LegLength2 > 0)
                    {
                        NewMinClearance += Mathf.Abs(Len_2 - (LegLength2));
                    }
                    else if (LegHeight2 > 0)
                    {
                        NewMinClearance += Mathf.Abs(NewExposedHeight - LegHeight2);
                    }
                    else
                    {
                        NewMinClearance += Mathf.Abs((AngleB * 180 / Mathf.PI) - SlingAngle2);
                    }

                    // Negative heights add their size as a penalty, pushing the search back toward
                    // non-negative heights.
                    if (ExposedHeight < 0)
                    {
                        NewMinClearance += Mathf.Abs(ExposedHeight);
                    }
                    if (NewExposedHeight < 0)
                    {
                        NewMinClearance += Mathf.Abs(NewExposedHeight);
                    }
                    MinClearance = NewMinClearance;

                } while (!(NewMinClearance >= LegLetTemp | counter > 500 | NewLocation <= 0));
                Step = -Step / 10;

            } while (Mathf.Abs(Step) >= 0.000833);

            // The reported length and height take the block's share back out (SnatchSize, and
            // SnatchSize × sin(pickAngle)). A given input is replaced only when AlmostEqual, with
            // tolerance 0.05, reports a difference.
            if (LegLength1 > 0)
            {
                if(!CRPPUnits.AlmostEqual(LegLength1, Len_1 - SnatchSize, tolerance))
                {
                    LegLength1 = Len_1 - SnatchSize;
                }

                LegHeight1 = ExposedHeight - SnatchSize * Mathf.Sin(pickAngle);
                SlingAngle1 = pickAngle * 180 / Mathf.PI;

			} else if (LegHeight1 > 0)
            {
				if(!CRPPUnits.AlmostEqual(LegHeight1, ExposedHeight - SnatchSize * Mathf.Sin(pickAngle), tolerance))
				{
					LegHeight1 = ExposedHeight - SnatchSize * Mathf.Sin(pickAngle);
				} 
                LegLength1 = Len_1 - SnatchSize;
				SlingAngle1 = pickAngle * 180 / Mathf.PI;

			} else
			{
				if(!CRPPUnits.AlmostEqual(SlingAngle1, pickAngle * 180 / Mathf.PI, tolerance))
				{
					SlingAngle1 = pickAngle * 180 / Mathf.PI;
				}
				LegLength1 = Len_1 - SnatchSize;
				LegHeight1 = ExposedHeight - SnatchSize * Mathf.Sin(pickAngle);
			}
			
			if (LegLength2 > 0)
			{
				if(!CRPPUnits.AlmostEqual(LegLength2, Len_2, tolerance))
				{
					LegLength2 = Len_2;
				}
				LegHeight2 = NewExposedHeight;
				SlingAngle2 = AngleB * 180 / Mathf.PI; 

			} else if (LegHeight2 > 0)
            {
				if(!CRPPUnits.AlmostEqual(LegHeight2, NewExposedHeight, tolerance))
				{
					LegHeight2 = NewExposedHeight;
				} 
                LegLength2 = Len_2;
				SlingAngle2 = AngleB * 180 / Mathf.PI; 

			} else
			{
				if(!CRPPUnits.AlmostEqual(SlingAngle2, AngleB * 180 / Mathf.PI, tolerance))
				{
					SlingAngle2 = AngleB * 180 / Mathf.PI;
				}
				LegLength2 = Len_2;
				LegHeight2 = NewExposedHeight;
			}


            // The effective leg values describe the WrapLen piece of leg 2.
            EffectiveLegHeight = NewExposedHeight;
            EffectiveLegLength = WrapLen;
            SnatchHeight = SnatchSize * Mathf.Sin(Mathf.Abs(pickAngle));
            // SnatchMid sits ExposedHeight below the origin, and SnatchTop sits higher by the
            // block's rise. In Z both are at half of UpperZ plus leg 1's reach on the ChZSign
            // side, with SnatchTop pulled back by SnatchSize × cos(pickAngle).
            SnatchTop = new CRPP_Vector(0, -ExposedHeight + SnatchSize * Mathf.Sin(pickAngle), UpperZ / 2 + WrapTop_y * ChZSign - SnatchSize * Mathf.Cos(pickAngle) * ChZSign);
            SnatchMid = new CRPP_Vector(0, -ExposedHeight, UpperZ / 2 + WrapTop_y * ChZSign);

            
            return "";
        }
        catch (System.Exception ex)
        {
            return "Error: " + ex.Message;
        }
    }

    /// <summary>
    /// Works like CalculateSnatchBlockSlingsZ2, but leg 2's two pick points lie apart in X by
    /// DistBetweenPickPointsX and turn with LoadAngle in degrees. Each piece of leg 2 is therefore
    /// a 3D distance, and leg 2's angle is the smaller of its two pieces. LoadOffset is set from
    /// the load before the search.
    /// </summary>
    private string CalculateSnatchBlockSlingsX1(float SnatchSize, float SnatchDiameter, ref float LegHeight1, ref float LegLength1, ref float SlingAngle1, ref float LegHeight2, ref float LegLength2, ref float SlingAngle2, ref float LoadAngle, ref float DistBetweenPickPointsX, ref float UpperZ, ref float DistBetweenPickPointsZ)
    {
        try
        {
            float ChokeDim = Mathf.Abs(DistBetweenPickPointsZ - UpperZ);
            float ChZSign = Mathf.Sign(DistBetweenPickPointsZ - UpperZ);
            float NewLocation = 0;
            float Step = 10;
            float MinClearance = 99999;
            float NewMinClearance;
            float LegLetTemp;
            int counter = 0;
            float tolerance = 0.05f;
            float SnatchRadius = SnatchDiameter / 2;
            float SnatchArc = Mathf.PI * SnatchRadius;
            float pickAngle;
            float AngleB;
            float AngleC;
            float NewExposedHeight;
            float ExposedHeight = 0;
            float Len_1 = 0;
            float WrapTop_y;
            float WrapLen;
            float B;
            float Len_2;


            // LoadTemp is half the load's Y scale, converted by CRPPUnits.MetersToFeet, less the
            // LoadLogic COGY and YOffset values. TiltUpLoad zeroes it.
            float LoadTemp = System.Convert.ToSingle(CRPPUnits.MetersToFeet(Load.transform.localScale.y) / 2 - Load.GetComponent<Battlehub.RTEditor.LoadLogic>().COGY  - Load.GetComponent<Battlehub.RTEditor.LoadLogic>().YOffset);
            if (TiltUpLoad)
            {
                LoadTemp = 0;
            }
            // Near 90 degrees Tan grows without bound, so LengthTemp values beyond ±9999 are
            // replaced by ±LoadTemp.
            float LengthTemp = LoadTemp * Mathf.Tan(LoadAngle * Mathf.PI / 180);
            if (LengthTemp > 9999)
            {
                LengthTemp = LoadTemp;
            }

            if (LengthTemp < -9999)
            {
                LengthTemp = -LoadTemp;
            }

            // LoadOffset turns LengthTemp by LoadAngle with X negated; a multi-crane lift drops
            // the offset entirely.
            LoadOffset.X = -LengthTemp * Mathf.Cos(LoadAngle * Mathf.PI / 180);
            LoadOffset.Y = LengthTemp * Mathf.Sin(LoadAngle * Mathf.PI / 180);
            LoadOffset.Z = 0;

            if (IsMultiCraneLift)
            {
                LoadOffset.X = 0;
                LoadOffset.Y = 0;
                LoadOffset.Z = 0;
            }

            // Each side's X and Y distance from centre is half of DistBetweenPickPointsX turned by
            // LoadAngle, shifted by LoadOffset in opposite directions for sides 1 and 2. Example:
            // 10 at 30 degrees with no offset gives X 4.33 and Y 2.5 on both sides.
            float DistanceOffCenterX_1 = DistBetweenPickPointsX / 2 * Mathf.Cos(LoadAngle * Mathf.PI / 180) + LoadOffset.X;
            float DistanceOffCenterX_2 = DistBetweenPickPointsX / 2 * Mathf.Cos(LoadAngle * Mathf.PI / 180) - LoadOffset.X;

            float DistanceOffCenterY_1 = DistBetweenPickPointsX / 2 * Mathf.Sin(LoadAngle * Mathf.PI / 180) + LoadOffset.Y;
            float DistanceOffCenterY_2 = DistBetweenPickPointsX / 2 * Mathf.Sin(LoadAngle * Mathf.PI / 180) - LoadOffset.Y;

            do
            {
                counter = 0;
                do
                {
                    counter++;
                    LegLetTemp = MinClearance;
                    if (SlingAngle1 > 0)
                    {
                        ExposedHeight += Step;
                        if (ExposedHeight < 0)
                        {
                            ExposedHeight = 0;
                        }

                        pickAngle = SlingAngle1 * Mathf.PI / 180;
                        NewLocation = ChokeDim / 2 * Mathf.Tan(pickAngle);
                        if (ExposedHeight > NewLocation)
                        {
                            ExposedHeight = NewLocation;
                        }

                        if (Mathf.Sin(pickAngle) == 0)
                        {
                            Len_1 = 0;
                        }
                        else
                        {
                            Len_1 = ExposedHeight / Mathf.Sin(pickAngle);
                        }
                    }
                    else
                    {
                        NewLocation += Step;
                        if (NewLocation < 0)
                        {
                            NewLocation = 0;
                        }

                        pickAngle = Mathf.Atan(NewLocation / (ChokeDim / 2));

                        // Keeps pickAngle within 0 to 2π if Atan returns a negative value.
                        if (pickAngle < 0)
                        {
                            pickAngle += 2 * Mathf.PI;
                        }

                        if (LegHeight1 > 0)
                        {
                            ExposedHeight = LegHeight1 + SnatchSize * Mathf.Sin(pickAngle);
                            if (Mathf.Sin(pickAngle) == 0)
                            {
                                Len_1 = 0;
                            }
                            else
                            {
                                Len_1 = ExposedHeight / Mathf.Sin(pickAngle);
                            }
                        }
                        else if (LegLength1 > 0)
                        {
                            Len_1 = LegLength1 + SnatchSize;
                            ExposedHeight = Len_1 * Mathf.Sin(pickAngle);
                        }

                    }

                    WrapTop_y = Len_1 * Mathf.Cos(pickAngle);
                    NewExposedHeight = NewLocation - ExposedHeight;

                    // Both pieces of leg 2 are 3D distances. The X run is from the block rim to
                    // each side. The Y difference is between the leftover rise and each side's
                    // height offset, minus for side 1 and plus for side 2. The Z run is from leg
                    // 1's reach to half of ChokeDim.
                    WrapLen = Mathf.Sqrt(Mathf.Pow(DistanceOffCenterX_1 - SnatchRadius, 2) + Mathf.Pow(NewExposedHeight - DistanceOffCenterY_1, 2) + Mathf.Pow(ChokeDim / 2 - WrapTop_y, 2));
                    B = Mathf.Sqrt(Mathf.Pow(DistanceOffCenterX_2 - SnatchRadius, 2) + Mathf.Pow(NewExposedHeight + DistanceOffCenterY_2, 2) + Mathf.Pow(ChokeDim / 2 - WrapTop_y, 2));

                    Len_2 = WrapLen + SnatchArc + B;

                    // AngleB and AngleC are the rise angles of the two pieces, set to 90 degrees
                    // when the ratio leaves ±1.
                    if (Mathf.Abs((NewExposedHeight - DistanceOffCenterY_1) / WrapLen) > 1)
                    {
                        AngleB = Mathf.PI / 2;
                    }
                    else
                    {
                        AngleB = Mathf.Asin((NewExposedHeight - DistanceOffCenterY_1) / WrapLen);
                    }

                    if (Mathf.Abs((NewExposedHeight + DistanceOffCenterY_2) / B) > 1)
                    {
                        AngleC = Mathf.PI / 2;
                    }
                    else
                    {
                        AngleC = Mathf.Asin((NewExposedHeight + DistanceOffCenterY_2) / B);
                    }

                    if (LegLength1 > 0)
                    {
                        NewMinClearance = Mathf.Abs(Len_1 - (LegLength1 + SnatchSize));
                    }
                    else if (LegHeight1 > 0)
                    {
                        NewMinClearance = Mathf.Abs(ExposedHeight - (LegHeight1 + SnatchSize * Mathf.Sin(pickAngle)));
                    }
                    else
                    {
                        NewMinClearance = Mathf.Abs((pickAngle * 180 / Mathf.PI) - SlingAngle1);
                    }

                    if (LegLength2 > 0)
                    {
                        NewMinClearance += Mathf.Abs(Len_2 - (LegLength2));
                    }
                    else if (LegHeight2 > 0)
                    {
                        NewMinClearance += Mathf.Abs(NewExposedHeight - LegHeight2);
                    }
                    else
                    {
                        // When SlingAngle2 drives the search, it is compared with the flatter of
                        // the two pieces.
                        if(AngleB < AngleC)
                        {
                            NewMinClearance += Mathf.Abs((AngleB * 180 / Mathf.PI) - SlingAngle2);
                        }
						else
						{
						    NewMinClearance += Mathf.Abs((AngleC * 180 / Mathf.PI) - SlingAngle2);
						}
                    }

                    // A negative height sets the mismatch to one below the previous one, which
                    // counts as an improvement, so the pass keeps stepping rather than stopping
                    // there.
                    if (ExposedHeight < 0 || NewExposedHeight < 0)
                    {
                        NewMinClearance = LegLetTemp - 1;
                    }
                    MinClearance = NewMinClearance;

                } while (!(NewMinClearance >= LegLetTemp | counter > 500 | NewLocation <= 0));
                Step = -Step / 10;

            } while (Mathf.Abs(Step) >= 0.000833);

            if (LegLength1 > 0)
            {
                if (!CRPPUnits.AlmostEqual(LegLength1, Len_1 - SnatchSize, tolerance))
                {
                    LegLength1 = Len_1 - SnatchSize;
                }

                LegHeight1 = ExposedHeight - SnatchSize * Mathf.Sin(pickAngle);
                SlingAngle1 = pickAngle * 180 / Mathf.PI;

            }
            else if (LegHeight1 > 0)
            {
                if (!CRPPUnits.AlmostEqual(LegHeight1, ExposedHeight - SnatchSize * Mathf.Sin(pickAngle), tolerance))
                {
                    LegHeight1 = ExposedHeight - SnatchSize * Mathf.Sin(pickAngle);
                }
                LegLength1 = Len_1 - SnatchSize;
                SlingAngle1 = pickAngle * 180 / Mathf.PI;

            }
            else
            {
                if (!CRPPUnits.AlmostEqual(SlingAngle1, pickAngle * 180 / Mathf.PI, tolerance))
                {
                    SlingAngle1 = pickAngle * 180 / Mathf.PI;
                }
                LegLength1 = Len_1 - SnatchSize;
                LegHeight1 = ExposedHeight - SnatchSize * Mathf.Sin(pickAngle);
            }

            if (LegLength2 > 0)
            {
                if (!CRPPUnits.AlmostEqual(LegLength2, Len_2, tolerance))
                {
                    LegLength2 = Len_2;
                }
                LegHeight2 = NewExposedHeight;
                // The reported leg 2 angle is the smaller of AngleB and AngleC, in degrees.
                SlingAngle2 = Mathf.Min(AngleB * 180 / Mathf.PI, AngleC * 180 / Mathf.PI);

            }
            else if (LegHeight2 > 0)
            {
                if (!CRPPUnits.AlmostEqual(LegHeight2, NewExposedHeight, tolerance))
                {
                    LegHeight2 = NewExposedHeight;
                }
                LegLength2 = Len_2;
                SlingAngle2 = Mathf.Min(AngleB * 180 / Mathf.PI, AngleC * 180 / Mathf.PI);

            }
            else
            {
                if(AngleB < AngleC)
                {
                    if (!CRPPUnits.AlmostEqual(SlingAngle2, AngleB * 180 / Mathf.PI, tolerance))
                    {
                        SlingAngle2 = AngleB * 180 / Mathf.PI;
                    }
                }
				else
				{
				    if (!CRPPUnits.AlmostEqual(SlingAngle2, AngleC * 180 / Mathf.PI, tolerance))
				    {
				        SlingAngle2 = AngleC * 180 / Mathf.PI;
				    }
				}
                LegLength2 = Len_2;
                LegHeight2 = NewExposedHeight;
            }


            EffectiveLegHeight = NewExposedHeight;
            EffectiveLegLength = WrapLen;
            // SnatchHeight is computed first because SnatchTop's Y reuses it.
            SnatchHeight = SnatchSize * Mathf.Sin(pickAngle);
            SnatchTop = new CRPP_Vector(0, -ExposedHeight + SnatchHeight, UpperZ / 2 + WrapTop_y * ChZSign - SnatchSize * Mathf.Cos(pickAngle) * ChZSign);
            SnatchMid = new CRPP_Vector(0, -ExposedHeight, UpperZ / 2 + WrapTop_y * ChZSign);

            return "";
        }
        catch (System.Exception ex)
        {
            return "Error: " + ex.Message;
        }
    }

}
