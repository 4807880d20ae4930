/*
 * Sets the default rigging geometry for a chosen rig type on CRPP_Rigging, sized from the plan
 * dimensions of the current Load. SetType stores the type and resets the leg count, the pick
 * points, the user-dimension kinds and the sling legs. A switch on the type then assigns
 * pick-point offsets, which controls to show, spreader and snatch-block sizes and up to three leg
 * values, mostly as fixed offsets, fractions or caps of the load's length and width. Last,
 * SetToMinSupportingLegs and CalculateAllDimensions run on the values just set. A single try
 * covers all of it, and its catch discards any exception.
 */
using System;

using UnityEngine;

public partial class CRPP_Rigging  {

        /// <summary>
        /// The parameter has the same name as the Type member, so the body stores it through
        /// this.Type. Nothing is returned; the result is the members assigned below. Each call
        /// starts again from the reset block, so per-type values chosen by an earlier call do not
        /// carry over unless the new case leaves them untouched.
        /// </summary>
        public void SetType(RigType Type) {
        // Local helper, called once to set IsCylinder. It runs after Length and Width have been
        // read, so any change it makes to Load does not affect those two values.
        PossibleShapes localGetShapeType()
        {
            CRPP_BaseObject TargetLoad = Load;
            // Shapes.GetShapeType takes its argument by reference. Load is copied to a local,
            // passed in, and the local is written back, so whatever the call leaves in that
            // reference becomes Load. Only the returned shape kind goes back to the caller.
            PossibleShapes localGetShapeType = Shapes.GetShapeType(ref TargetLoad);
            Load = TargetLoad;
            return localGetShapeType;
        }
        // Every step from storing the type to the final recalculation sits in this try. The catch
        // discards any exception without rethrowing. A throw from a conversion, ReDimLeg or a
        // later call therefore ends the method: members already assigned keep their new values,
        // and the remaining steps are skipped, including SetToMinSupportingLegs and
        // CalculateAllDimensions.
        try
        {
        this.Type = Type;
        ReDimLeg(0);//reset number of legs to default 
           // Plan dimensions that the cases below size from. Length mostly drives the X pick
           // points, and Width drives the Z pick points, the spreader lengths and many of the leg
           // values.
           float Length, Width;
            // The type match is exact. GetType() == typeof(...) is false for a subclass of these
            // three types, so a derived object takes the else branch and reads its variables
            // unswapped.
            if (Load.GetType() == typeof(CrppObj_Beam) ||  Load.GetType() == typeof(CrppObj_LatticeSection) ||  Load.GetType() == typeof(CrppPrim_ZCylinder))
            {
                // For these three types the variables are read crosswise. A beam whose Width
                // variable is 20 and whose Length variable is 4 ends with Length 20 and Width 4,
                // so the X pick-point arithmetic below works from 20.
                Length = Convert.ToSingle(Load.GetVariable("Width"));
                Width = Convert.ToSingle(Load.GetVariable("Length"));
                float Height = Convert.ToSingle(Load.GetVariable("Depth"));
            }
            else
            {
                // All other load types read Length and Width straight through. A value that
                // Convert.ToSingle cannot turn into a float throws here, and the method then ends
                // in the catch.
                Length = Convert.ToSingle(Load.GetVariable("Length"));
                Width = Convert.ToSingle(Load.GetVariable("Width"));
                float Height = Convert.ToSingle(Load.GetVariable("Depth"));
            }

            // Evaluated once, before the switch. Only FourSlings, OneSpreaderTwoSlings,
            // TwoSpreaders, TwoSpreaders2, ThreeSpreaders and ThreeSpreaders2 read it. In those
            // cases it swaps the computed pick points for values near 70 percent.
            bool IsCylinder = localGetShapeType() == PossibleShapes.Cylinder;

            //reset all dimensions
            PickPointX = 0;
            PickPointZ = 0;
            // The second offsets are zeroed here. Only the snatch-block cases set them again, so
            // every other type ends with PickPointX2 and PickPointZ2 at zero.
            PickPointX2 = 0;
            PickPointZ2 = 0;
            // No case assigns ChokeAngle, so it stays zero through the switch for every rig type.
            ChokeAngle = 0;
            // Each user dimension starts as SlingAngle. A case switches one to LegHeight or
            // LegLength only where it also sets that leg's height or length. A case that only sets
            // LegNAngle leaves the kind at SlingAngle and needs no assignment.
            UserDim1 = UserDimensionType.SlingAngle;
            UserDim2 = UserDimensionType.SlingAngle;
            UserDim3 = UserDimensionType.SlingAngle;
            // Called after ReDimLeg(0) and the resets but before the switch. Any leg member the
            // switch assigns therefore ends with the switch's value, whatever this call set.
            InitializeSlingLegs();
            //set type specific rigging dimensions
            switch (Type)
            {
                // RigType.None hides the three pick-point controls, keeps every offset at zero and
                // gives leg 1 a height of 0. A Type with no case skips the switch and keeps only
                // the reset values. Members that the reset does not touch, such as Wraps,
                // RiggingRotation and the inner and outer distance flags, keep whatever they held
                // before the call.
                case RigType.None:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    UserDim1 = UserDimensionType.LegHeight;
                    Leg1Height = 0;
                    break;
                // OneSling and Custom share one setup: no pick-point offsets, and a fixed leg
                // height of 8 in place of an angle.
                case RigType.OneSling:
                case RigType.Custom:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    UserDim1 = UserDimensionType.LegHeight;
                    Leg1Height = 8;
                    break;
                // Places one Z offset two units in from the width, and shows only the distance
                // control. Width 10 gives PickPointZ 8. When Width is 2 or less, the subtraction
                // gives zero or less and the full width is used instead, so Width 1.5 gives 1.5,
                // not -0.5. Later cases that write Width - 2 use the same fallback.
                case RigType.TwoSlings:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = true;
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    // UserDim1 is still SlingAngle from the reset, so this case gives leg 1 an
                    // angle of 60 and no height or length.
                    Leg1Angle = 60;
                    break;
                // Offsets along X, at half the length less one, and uses exactly half when that
                // result is not positive. Length 12 gives 5. Length 1.6 gives -0.2, so 0.8 is
                // used.
                case RigType.ThreeSlings:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = true;
                    PickPointX = (Length / 2) - 1;
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length / 2;
                    }
                    Leg1Angle = 60;
                    break;
                // Sets both offsets two units in from Length and Width, with the non-positive
                // fallback, and shows the separate X and Z controls. Length 12 and Width 10 give
                // 10 and 8.
                case RigType.FourSlings:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    PickPointX = Length - 2;
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    // For a cylindrical load both offsets are replaced, not adjusted. The
                    // truncated 70 percent of the raw dimension overrides the minus-two result and
                    // its fallback. Length 12 and Width 10 give trunc(8.4) = 8 and trunc(7.0) = 7.
                    if (IsCylinder)
                    {
                        PickPointX = (float)System.Math.Truncate(Length * 0.7);
                        PickPointZ = (float)System.Math.Truncate(Width * 0.7);
                    }
                    Leg1Angle = 60;
                    break;
                // Reuses the Z offset of TwoSlings and sizes one spreader to it. Both hole
                // spacings equal PickPointZ, and the spreader is two units longer.
                case RigType.OneSpreader:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = true;
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    Leg1Angle = 60;
                    SpreaderUpperHoleSpacing = PickPointZ;
                    SpreaderLowerHoleSpacing = PickPointZ;
                    // The spreader length is derived from the spacing just set, so the two lines
                    // above must run first. Width 10 gives spacing 8 and SpreaderLength 10.
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    // SpreaderWidth 0.5 and SpreaderDepth 1 are the same in every spreader case
                    // below. Both hole heights are 0.25, except in the cases whose upper hole
                    // spacing is 0, where the upper hole is 0.5.
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    UserDim2 = UserDimensionType.LegHeight;
                    // Leg 2 gets a height that is the truncated 65 percent of the spreader length.
                    // SpreaderLength 10 gives trunc(6.5) = 6.
                    Leg2Height = (float)System.Math.Truncate(SpreaderLength * 0.65);
                    break;
                // Takes the FourSlings offsets, including the cylinder override, and adds one
                // spreader sized from PickPointZ. Both legs get an angle of 60.
                case RigType.OneSpreaderTwoSlings:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    PickPointX = Length - 2;
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    if (IsCylinder)
                    {
                        PickPointX = (float)System.Math.Truncate(Length * 0.7);
                        PickPointZ = (float)System.Math.Truncate(Width * 0.7);
                    }
                    Leg1Angle = 60;
                    // The spreader is sized after the cylinder override, so a cylindrical load
                    // with Width 10 gets PickPointZ 7, spacing 7 and SpreaderLength 9, where a
                    // non-cylinder gets 8 and 10.
                    SpreaderUpperHoleSpacing = PickPointZ;
                    SpreaderLowerHoleSpacing = PickPointZ;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    Leg2Angle = 60;
                    break;
                // Uses the FourSlings offsets, but the spreader runs along X. Its hole spacing
                // equals PickPointX, so Length 12 and Width 10 give spacing 10 and SpreaderLength
                // 12. Both legs take lengths instead of angles.
                case RigType.TwoSpreaders:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    PickPointX = Length - 2;
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    if (IsCylinder)
                    {
                        PickPointX = (float)System.Math.Truncate(Length * 0.7);
                        PickPointZ = (float)System.Math.Truncate(Width * 0.7);
                    }
                    UserDim1 = UserDimensionType.LegLength;
                    // The leg length follows the width but never goes below 8. Width 10 gives
                    // trunc(3.5) = 3, which is raised to 8. Width 30 gives 10.
                    Leg1Length = (float)System.Math.Truncate(Width * 0.35);
                    if (Leg1Length < 8)
                    {
                        Leg1Length = 8;
                    }
                    SpreaderUpperHoleSpacing = PickPointX;
                    SpreaderLowerHoleSpacing = PickPointX;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    UserDim2 = UserDimensionType.LegLength;
                    // Leg 2 uses the same width-based formula and the same minimum of 8 as leg 1,
                    // so the two start out equal.
                    Leg2Length = (float)System.Math.Truncate(Width * 0.35);
                    if (Leg2Length < 8)
                    {
                        Leg2Length = 8;
                    }
                    break;
                // Shows the X and Z controls and places the X offset at a third of the length less
                // two. This offset has no non-positive fallback: Length 14 gives 4, but Length 2
                // gives 0.
                case RigType.TwoSpreaders2:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    PickPointX = (Length-2) / 3;
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    if (IsCylinder)
                    {
                        // The cylinder value divides the 70 percent figure by three. Length 14
                        // gives trunc(9.8 / 3) = trunc(3.27) = 3.
                        PickPointX = (float)System.Math.Truncate(Length * 0.7 / 3);
                        PickPointZ = (float)System.Math.Truncate(Width * 0.7);
                    }
                    UserDim1 = UserDimensionType.LegLength;
                    // Leg 1 and the spreader both span twice the X offset, and leg 1 has a minimum
                    // of 8. Length 14 gives PickPointX 4, Leg1Length 8, spacing 8 and
                    // SpreaderLength 10.
                    Leg1Length = (float)System.Math.Truncate(PickPointX * 2);
                    if (Leg1Length < 8)
                    {
                        Leg1Length = 8;
                    }
                    SpreaderUpperHoleSpacing = PickPointX * 2;
                    SpreaderLowerHoleSpacing = PickPointX * 2;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    UserDim2 = UserDimensionType.LegLength;
                    // Leg 2 comes from the width, as in TwoSpreaders, and is not tied to the X
                    // offset.
                    Leg2Length = (float)System.Math.Truncate(Width * 0.35);
                    if (Leg2Length < 8)
                    {
                        Leg2Length = 8;
                    }
                    break;
                // Caps the X offset at 25 after the usual two-unit inset and fallback. Length 50
                // gives 48, which the cap cuts to 25. The cylinder override runs after the cap and
                // can exceed it: Length 50 gives trunc(35.0) = 35.
                case RigType.ThreeSpreaders:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    PickPointX = Length - 2;
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    if (PickPointX > (25))
                    {
                        PickPointX = (25);
                    }
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    if (IsCylinder)
                    {
                        PickPointX = (float)System.Math.Truncate(Length * 0.7);
                        PickPointZ = (float)System.Math.Truncate(Width * 0.7);
                    }
                    Leg1Angle = 60;
                    // The first spreader is PickPointZ + 2 long, capped at 25, and its hole
                    // spacings are two less. Width 10 gives 10 and 8. Width 40 gives 40, cut to
                    // 25, with spacing 23.
                    SpreaderLength = (PickPointZ + 2);
                    if (SpreaderLength > (25))
                    {
                        SpreaderLength = (25);
                    }
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleSpacing = SpreaderLength - 2;
                    SpreaderLowerHoleSpacing = SpreaderLength - 2;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    Leg2Angle = 60;
                    // The second spreader spans the X offset, and its length adds two. PickPointX
                    // 25 gives spacing 25 and Spreader2Length 27.
                    Spreader2Length = PickPointX + 2;
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleSpacing = PickPointX;
                    Spreader2LowerHoleSpacing = PickPointX;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    UserDim3 = UserDimensionType.LegLength;
                    // Leg 3 depends on the spreader cap. When SpreaderLength reached 25, the leg
                    // is 65 percent of what the width exceeds 25 by, truncated; otherwise it is 8.
                    // Width 40 gives trunc(15 × 0.65) = trunc(9.75) = 9. Width 10 gives 8.
                    if (SpreaderLength >= (25))
                    {
                        Leg3Length = (float)System.Math.Truncate((Width - SpreaderLength) * 0.65);
                    }
                    else
                    {
                        Leg3Length = 8;
                    }
                    // The minimum of 8 also covers the capped branch, where a width just over 25
                    // would give a small or negative product.
                    if (Leg3Length < 8)
                    {
                        Leg3Length = 8;
                    }
                    break;
                // Keeps the X offset at zero, shows only the distance control and sets Z to the
                // truncated third of the width, capped at 20. This offset has no non-positive
                // fallback. Width 30 gives 10; Width 90 gives 30, capped to 20.
                case RigType.ThreeSpreadersInline:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = true;
                    PickPointX = 0;
                    PickPointZ = (float)System.Math.Truncate(Width / 3);
                    if (PickPointZ > 20)
                    {
                        PickPointZ = 20;
                    }
                    Leg1Angle = 60;
                    // The first spreader is half the width, truncated, plus two, capped at 25, and
                    // its spacing is two less. Width 30 gives 17 and 15. The second spreader spans
                    // PickPointZ, giving 10 and 12, and leg 3 has a fixed length of 6.
                    SpreaderLength = (float)(System.Math.Truncate(Width / 2) + 2);
                    if (SpreaderLength > (25))
                    {
                        SpreaderLength = (25);
                    }
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleSpacing = SpreaderLength - 2;
                    SpreaderLowerHoleSpacing = SpreaderLength - 2;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    Leg2Angle = 60;
                    Spreader2Length = PickPointZ + 2;
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleSpacing = PickPointZ;
                    Spreader2LowerHoleSpacing = PickPointZ;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    UserDim3 = UserDimensionType.LegLength;
                    Leg3Length = 6;
                    break;
                // Uses the same spreader arithmetic as ThreeSpreadersInline, but shows the X and Z
                // controls and adds an X offset of Length - 2 with the fallback, capped at 20
                // rather than 25. This case has no cylinder override. Leg 3 takes an angle of 60,
                // so UserDim3 stays SlingAngle.
                case RigType.ThreeSpreadersInline2:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    PickPointX = Length - 2;
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    if (PickPointX > (20))
                    {
                        PickPointX = (20);
                    }
                    PickPointZ = (float)System.Math.Truncate(Width / 3);
                    if (PickPointZ > 20)
                    {
                        PickPointZ = 20;
                    }
                    Leg1Angle = 60;
                    SpreaderLength = (float)(System.Math.Truncate(Width / 2) + 2);
                    if (SpreaderLength > (25))
                    {
                        SpreaderLength = (25);
                    }
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleSpacing = SpreaderLength - 2;
                    SpreaderLowerHoleSpacing = SpreaderLength - 2;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    Leg2Angle = 60;
                    Spreader2Length = PickPointZ + 2;
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleSpacing = PickPointZ;
                    Spreader2LowerHoleSpacing = PickPointZ;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    Leg3Angle = 60;
                    break;
                // Caps X at 25 and sets Z to the truncated third of the width, capped at 20.
                // Unlike the other cylinder overrides, this one scales the already capped values,
                // not the raw dimensions. Length 50 gives 25 and then trunc(17.5) = 17.
                case RigType.ThreeSpreaders2:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    PickPointX = Length - 2;
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    if (PickPointX > (25))
                    {
                        PickPointX = (25);
                    }
                    PickPointZ = (float)System.Math.Truncate(Width / 3);
                    if (PickPointZ > 20)
                    {
                        PickPointZ = 20;
                    }
                    if (IsCylinder)
                    {
                        PickPointX = (float)System.Math.Truncate(PickPointX * 0.7);
                        PickPointZ = (float)System.Math.Truncate(PickPointZ * 0.7);
                    }
                    Leg1Angle = 60;
                    // The first spreader spans twice the Z offset plus two, with no cap. Width 30
                    // gives PickPointZ 10, SpreaderLength 22 and spacing 20. A cylinder gets Z 7
                    // and SpreaderLength 16.
                    SpreaderLength = PickPointZ * 2 + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleSpacing = SpreaderLength - 2;
                    SpreaderLowerHoleSpacing = SpreaderLength - 2;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    Leg2Angle = 60;
                    // The second spreader spans the X offset, including any cylinder scaling, plus
                    // two.
                    Spreader2Length = PickPointX + 2;
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleSpacing = PickPointX;
                    Spreader2LowerHoleSpacing = PickPointX;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    Leg3Angle = 60;
                    break;
                // The single basket and single choker share one setup: one wrap, no Z offset and a
                // leg height of 8. Leg1Angle is also set, but UserDim1 selects the height.
                case RigType.SingleBasket:
                case RigType.SingleChoker:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    Wraps = 1;
                    PickPointZ = 0;
                    Leg1Angle = 60;
                    UserDim1 = UserDimensionType.LegHeight;
                    Leg1Height = 8;
                    break;
                // The double variants use one wrap and the TwoSlings Z offset, with Width - 2 and
                // the fallback. Leg 1 keeps an angle of 60. No distance control is shown.
                case RigType.DoubleBasket:
                case RigType.DoubleChoker:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    Wraps = 1;
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    Leg1Angle = 60;
                    break;
                // Same as OneSpreader, with one wrap added. The spreader spacing equals
                // PickPointZ, and leg 2 is trunc(0.65 × SpreaderLength), so Width 10 gives 8, 10
                // and 6.
                case RigType.OneSpreaderDoubleBasket:
                case RigType.OneSpreaderDoubleChoker:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = true;
                    Wraps = 1;
                    PickPointZ = Width - 2;
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    Leg1Angle = 60;
                    SpreaderUpperHoleSpacing = PickPointZ;
                    SpreaderLowerHoleSpacing = PickPointZ;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = (float)System.Math.Truncate(SpreaderLength * 0.65);
                    break;

                // The snatch-block cases set the inner and outer distance flags themselves,
                // because the reset block leaves them alone. The Z offset is rounded with
                // Math.Round, whose default sends halves to the even neighbour. Width 10.5 gives
                // 8, Width 11.5 gives 10, and Width 2.4 rounds to 0, so the full 2.4 is used.
                case RigType.OneSnatchBlockZ:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = true;
                    ShowDistanceInnerPickPoint = false;
                    ShowDistanceOuterPickPoint = false;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointZ = (int)System.Math.Round(Width - 2);
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    UserDim1 = UserDimensionType.LegHeight;
                    // Leg 1 is half the Z offset high, so Width 10 gives PickPointZ 8 and
                    // Leg1Height 4. Leg 2 keeps an angle of 60.
                    Leg1Height = PickPointZ / 2;
                    Leg2Angle = 60;
                    break;
                // Sets two equal Z offsets, each the truncated third of Width - 2. When that is
                // not positive, each offset falls back to the unrounded third of the width. Width
                // 14 gives 4 and 4. Width 4 gives trunc(0.67) = 0, so 1.333 is used.
                case RigType.TwoSnatchBlocksZ:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointZ = (float)System.Math.Truncate((Width - 2) / 3);
                    if (PickPointZ <= 0)
                    {
                        PickPointZ =Width / 3;
                    }
                    PickPointZ2 = PickPointZ;
                    UserDim1 = UserDimensionType.LegHeight;
                    // Both legs are as high as the two offsets combined, so Width 14 gives 8 for
                    // leg 1 and leg 2.
                    Leg1Height = PickPointZ + PickPointZ2;
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = Leg1Height;
                    break;
                // Uses the same two Z offsets as TwoSnatchBlocksZ, with one spreader spanning
                // both. Width 14 gives spacing 8 and SpreaderLength 10.
                case RigType.OneSpreaderTwoSnatchBlocksZ:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointZ = (float)System.Math.Truncate((Width - 2) / 3);
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width / 3;
                    }
                    PickPointZ2 = PickPointZ;
                    SpreaderUpperHoleSpacing = PickPointZ + PickPointZ2;
                    SpreaderLowerHoleSpacing = PickPointZ + PickPointZ2;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    Leg1Angle = 60;
                    UserDim2 = UserDimensionType.LegHeight;
                    // Leg 2 is half the combined offsets, capped at 8. Leg 3 is 1.5 times the
                    // second offset. Width 14 gives 4 and 6. Width 50 gives offsets of 16, a leg 2
                    // of 16 capped to 8, and a leg 3 of 24.
                    Leg2Height = (float)((PickPointZ + PickPointZ2) * 0.5);
                    if (Leg2Height > 8)
                    {
                        Leg2Height = 8;
                    }
                    UserDim3 = UserDimensionType.LegHeight;
                    Leg3Height = (float)(PickPointZ2 * 1.5);
                    break;

                // This case and TwoSnatchBlocksX are the only ones that zero RiggingRotation. The
                // X offset is Length - 2, rounded to even, with the fallback. Length 14 gives
                // PickPointX 12, Leg1Height 6 and Leg2Height 12.
                case RigType.OneSnatchBlockX:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = true;
                    ShowDistanceInnerPickPoint = false;
                    ShowDistanceOuterPickPoint = false;
                    RiggingRotation = 0;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round(Length - 2);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    UserDim1 = UserDimensionType.LegHeight;
                    Leg1Height = PickPointX / 2;
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = PickPointX;
                    break;
                // Rounds the X offset as in OneSnatchBlockX and sets Z to about two thirds of the
                // width. Length 14 and Width 12 give 12 and round(8.004) = 8.
                case RigType.TwoSnatchBlocksX:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    RiggingRotation = 0;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round(Length - 2);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = (int)System.Math.Round(Width * 0.667);
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    UserDim1 = UserDimensionType.LegHeight;
                    // The leg heights come from the diagonal of the two offsets: sqrt(144 + 64) ≈
                    // 14.42 gives Leg1Height round(7.21) = 7 and Leg2Height 14.
                    Leg1Height = (int)System.Math.Round(System.Math.Sqrt(Mathf.Pow(PickPointX, 2) + Mathf.Pow(PickPointZ, 2)) / 2);
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = (int)System.Math.Round(System.Math.Sqrt(Mathf.Pow(PickPointX, 2) + Mathf.Pow(PickPointZ, 2)));
                    break;
                // Uses the offsets of TwoSnatchBlocksX and adds a spreader spanning PickPointZ,
                // but leaves RiggingRotation as it was. Leg 2 is half of PickPointX, capped at 8,
                // and leg 3 equals PickPointX. Length 14 gives 6 and 12. Length 30 gives 28, so
                // leg 2 is capped to 8.
                case RigType.OneSpreaderTwoSnatchBlocksX:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round(Length - 2);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = (int)System.Math.Round(Width * 0.667);
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    SpreaderUpperHoleSpacing = PickPointZ;
                    SpreaderLowerHoleSpacing = PickPointZ;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    Leg1Angle = 60;
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = (float)(PickPointX * 0.5);
                    if (Leg2Height > 8)
                    {
                        Leg2Height = 8;
                    }
                    UserDim3 = UserDimensionType.LegHeight;
                    Leg3Height = PickPointX * 1;
                    break;
                case RigType.OneSpreaderFourSnatchBlocksX:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = false;
                    ShowDistanceOuterPickPoint = false;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round(Length - 2);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    // Z is a third of Width - 2, rounded. When that is not positive, this case
                    // uses the full width, where the other thirds-based cases use a third. The
                    // spreader spacing is two thirds of Width - 2, rounded on its own. Width 14
                    // gives round(3.996) = 4, spacing round(8.004) = 8 and SpreaderLength 10.
                    PickPointZ = (int)System.Math.Round((Width - 2) * 0.333);
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    SpreaderUpperHoleSpacing = (int)System.Math.Round((Width-2) * 0.667);
                    SpreaderLowerHoleSpacing = (int) System.Math.Round((Width - 2) * 0.667);
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    Leg1Angle = 60;
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = (float)(PickPointX * 0.5);
                    if (Leg2Height > 8)
                    {
                        Leg2Height = 8;
                    }
                    UserDim3 = UserDimensionType.LegHeight;
                    Leg3Height = PickPointX * 1;
                    break;
                // Sets Z to half of Width - 2, rounded to even, so Width 7 gives round(2.5) = 2
                // and Width 14 gives 6. The first spreader has zero upper spacing, a lower spacing
                // of PickPointZ and a raised upper hole.
                case RigType.ThreeSpreadersTwoSnatchBlocksX:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = false;
                    ShowDistanceOuterPickPoint = false;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round(Length - 2);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = (int)System.Math.Round((Width - 2) * 0.5);
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width;
                    }
                    SpreaderUpperHoleSpacing = 0;
                    SpreaderLowerHoleSpacing = PickPointZ;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.5f;
                    SpreaderLowerHoleY = 0.25f;
                    Spreader2UpperHoleSpacing = 0;
                    Spreader2LowerHoleSpacing = 0;
                    // The second spreader's length is the first spreader's lower spacing less two,
                    // with both of its spacings zero. When that length is not positive, it becomes
                    // 4. Width 20 gives PickPointZ 9 and Spreader2Length 7. Width 14 gives 6 and
                    // 4. Width 6 gives 2 and 0, so 4 is used.
                    Spreader2Length = SpreaderLowerHoleSpacing - 2;
                    if (Spreader2Length <= 0)
                    {
                        Spreader2Length = 4;
                    }
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    // Leg 1 has a fixed height of 6, and leg 2 is as high as the X offset, so
                    // Length 14 gives 12.
                    UserDim1 = UserDimensionType.LegHeight;
                    Leg1Height = 6;
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = PickPointX * 1;
                    break;
                // Z is the truncated third of Width - 2, with the third-of-width fallback. The
                // first spreader spans twice that, and the second spreader spans it once. Width 14
                // gives PickPointZ 4, SpreaderLength 10 and Spreader2Length 6. The legs follow
                // ThreeSpreadersTwoSnatchBlocksX.
                case RigType.ThreeSpreadersFourSnatchBlocksX:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = false;
                    ShowDistanceOuterPickPoint = false;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round(Length - 2);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = (float)(System.Math.Truncate((Width - 2) / 3));
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width/3;
                    }
                    SpreaderUpperHoleSpacing = 0;
                    SpreaderLowerHoleSpacing = PickPointZ *2;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.5f;
                    SpreaderLowerHoleY = 0.25f;
                    Spreader2UpperHoleSpacing = 0;
                    Spreader2LowerHoleSpacing = PickPointZ;
                    Spreader2Length = Spreader2LowerHoleSpacing + 2;
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    UserDim1 = UserDimensionType.LegHeight;
                    Leg1Height = 6;
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = PickPointX * 1;
                    break;
                // Sets the size and diameter of both snatch-block groups, uses the
                // truncated-thirds Z offset and adds one spreader spanning twice that offset, with
                // zero upper spacing. Width 14 gives a lower spacing of 8 and SpreaderLength 10.
                case RigType.OneSpreaderSixSnatchBlocksX:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = false;
                    ShowDistanceOuterPickPoint = false;
                    SnatchBlock2Size = 1.5f;
                    SnatchBlock2Diameter = 1;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round(Length - 2);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = (float)(System.Math.Truncate((Width - 2) / 3));
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width / 3;
                    }
                    SpreaderUpperHoleSpacing = 0;
                    SpreaderLowerHoleSpacing = PickPointZ * 2;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.5f;
                    SpreaderLowerHoleY = 0.25f;
                    UserDim1 = UserDimensionType.LegLength;
                    // Leg 1 is twice the Z offset plus half of SnatchBlock2Diameter, rounded, with
                    // a minimum of 8. Width 14 gives PickPointZ 4 and Leg1Length 8.
                    Leg1Length = (int)System.Math.Round(PickPointZ * 2 + (SnatchBlock2Diameter / 2));
                    if (Leg1Length < 8)
                    {
                        Leg1Length = 8;
                    }
                    UserDim2 = UserDimensionType.LegHeight;
                    // Leg 2 is the rounded diagonal of the X offset and half the Z offset. Length
                    // 14 and Width 14 give sqrt(144 + 4) ≈ 12.17, which rounds to 12.
                    Leg2Height = (int)System.Math.Round(System.Math.Sqrt(Mathf.Pow(PickPointX, 2) + Mathf.Pow(PickPointZ / 2, 2)) * 1);
                    break;
                // Same as OneSpreaderSixSnatchBlocksX, plus a second spreader whose length is the
                // first spreader's lower spacing less two, or 4 when that is not positive. Width
                // 14 gives a spacing of 8 and Spreader2Length 6.
                case RigType.ThreeSpreadersSixSnatchBlocksX:
                    ShowXPickPoint = true;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = false;
                    ShowDistanceOuterPickPoint = false;
                    SnatchBlock2Size = 1.5f;
                    SnatchBlock2Diameter = 1;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round(Length - 2);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length;
                    }
                    PickPointZ = (float)(System.Math.Truncate((Width - 2) / 3));
                    if (PickPointZ <= 0)
                    {
                        PickPointZ = Width / 3;
                    }
                    SpreaderUpperHoleSpacing = 0;
                    SpreaderLowerHoleSpacing = PickPointZ * 2;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.5f;
                    SpreaderLowerHoleY = 0.25f;
                    Spreader2UpperHoleSpacing = 0;
                    Spreader2LowerHoleSpacing = 0;
                    Spreader2Length = SpreaderLowerHoleSpacing - 2;
                    if (Spreader2Length <= 0)
                    {
                        Spreader2Length = 4;
                    }
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    UserDim1 = UserDimensionType.LegLength;
                    Leg1Length = (int)System.Math.Round(PickPointZ * 2 + (SnatchBlock2Diameter / 2));
                    if (Leg1Length < 8)
                    {
                        Leg1Length = 8;
                    }
                    UserDim2 = UserDimensionType.LegHeight;
                    Leg2Height = (int)System.Math.Round(System.Math.Sqrt(Mathf.Pow(PickPointX, 2) + Mathf.Pow(PickPointZ / 2, 2)) * 1);
                    break;
                // Shows only the Z control. The X offset is a third of Length - 2, rounded, with
                // the unrounded third of the length as the fallback, and PickPointX2 copies it. Z
                // is the full width, with no inset, and the spreader spans it: Width 10.5 gives
                // spacing 10.5 and SpreaderLength trunc(12.5) = 12.
                case RigType.TwoSpreadersFourSnatchBlocksX:
                    ShowXPickPoint = false;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    PickPointX = (int)System.Math.Round((Length - 2) / 3);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length / 3;
                    }
                    PickPointX2 = PickPointX;
                    PickPointZ = Width;
                    SpreaderUpperHoleSpacing = PickPointZ;
                    SpreaderLowerHoleSpacing = PickPointZ;
                    SpreaderLength = (float)System.Math.Truncate(SpreaderLowerHoleSpacing + 2);
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.25f;
                    SpreaderLowerHoleY = 0.25f;
                    UserDim1 = UserDimensionType.SlingAngle;
                    Leg1Angle = 60;
                    UserDim2 = UserDimensionType.LegLength;
                    Leg2Length = 0;
                    UserDim3 = UserDimensionType.LegLength;
                    // Leg 2 has a length of 0. Since PickPointX2 equals PickPointX, leg 3 works
                    // out to round(3 × PickPointX), so Length 14 gives PickPointX 4 and Leg3Length
                    // 12.
                    Leg3Length = (int)System.Math.Round((PickPointX / 2 + PickPointX2) * 2);
                    break;
                // Uses the rounded-thirds X offset, copied to PickPointX2, and a Z offset of 0.
                // Both legs have length 3 × PickPointX + 2. Length 14 gives 4 and 14. Length 3
                // rounds 0.33 to 0, so the fallback X is 1 and the legs are 5.
                case RigType.ThreeSnatchBlocksX:
                    ShowXPickPoint = false;
                    ShowZPickPoint = false;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    SnatchBlock2Size = 1.5f;
                    SnatchBlock2Diameter = 1;
                    PickPointX = (int)System.Math.Round((Length - 2) / 3);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length / 3;
                    }
                    PickPointX2 = PickPointX;
                    PickPointZ = 0;
                    UserDim1 = UserDimensionType.LegLength;
                    Leg1Length = (int)System.Math.Round((PickPointX * 3) + 2);
                    UserDim2 = UserDimensionType.LegLength;
                    Leg2Length = (int)System.Math.Round((PickPointX * 3) + 2);
                    break;
                // Shows only the Z control and sets Z to half the width, with the cast to int
                // dropping any fraction, so Width 13 gives 6. The leg lengths are cast the same
                // way. A fractional fallback X from Length 2.5 is 0.833, and 4.5 becomes 4.
                case RigType.SixSnatchBlocksX:
                    ShowXPickPoint = false;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    SnatchBlock2Size = 1.5f;
                    SnatchBlock2Diameter = 1;
                    PickPointX = (int)System.Math.Round((Length - 2) / 3);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length/3;
                    }
                    PickPointX2 = PickPointX;
                    PickPointZ = (int)(Width / 2);
                    UserDim1 = UserDimensionType.LegLength;
                    Leg1Length = (int)((PickPointX * 3) + 2);
                    UserDim2 = UserDimensionType.LegLength;
                    Leg2Length = (int)((PickPointX * 3) + 2);
                    break;
                // Like SixSnatchBlocksX, but Z rounds half the width to even, so Width 13 gives 6
                // and Width 15 gives 8. It adds one spreader with zero upper spacing and a lower
                // spacing of PickPointZ. The legs round 3 × PickPointX + 2 instead of truncating
                // it.
                case RigType.OneSpreaderSixSnatchBlocksX2:
                    ShowXPickPoint = false;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    SnatchBlock2Size = 1.5f;
                    SnatchBlock2Diameter = 1;
                    PickPointX = (int)System.Math.Round((Length - 2) / 3);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length/3;
                    }
                    PickPointX2 = PickPointX;
                    PickPointZ = (int)System.Math.Round( Width / 2);
                    SpreaderUpperHoleSpacing = 0;
                    SpreaderLowerHoleSpacing = PickPointZ;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.5f;
                    SpreaderLowerHoleY = 0.25f;
                    UserDim1 = UserDimensionType.LegLength;
                    Leg1Length = (int)System.Math.Round((PickPointX * 3) + 2);
                    UserDim2 = UserDimensionType.LegLength;
                    Leg2Length = (int)System.Math.Round((PickPointX * 3) + 2);
                    break;
                // The X offset here drops its fraction through the int cast instead of rounding.
                // Length 13 gives 11 / 3 ≈ 3.67, so 3, where the rounding cases give 4. Z is half
                // the width with the fraction dropped.
                case RigType.ThreeSpreadersSixSnatchBlocksX2:
                    ShowXPickPoint = false;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    SnatchBlock2Size = 1.5f;
                    SnatchBlock2Diameter = 1;
                    PickPointX = (int)((Length - 2) / 3);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length / 3;
                    }
                    PickPointX2 = PickPointX;
                    PickPointZ = (int)(Width / 2);
                    SpreaderUpperHoleSpacing = 0;
                    SpreaderLowerHoleSpacing = PickPointZ;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.5f;
                    SpreaderLowerHoleY = 0.25f;
                    Spreader2LowerHoleSpacing = 0;
                    Spreader2UpperHoleSpacing = 0;
                    // The second spreader is the first spreader's lower spacing less two, with a
                    // minimum of 4 when that is not positive. Width 12 gives PickPointZ 6 and 4.
                    // Width 6 gives 3 and 1. Width 4 gives 2 and 0, so 4 is used.
                    Spreader2Length = SpreaderLowerHoleSpacing - 2;
                    if (Spreader2Length <= 0)
                    {
                        Spreader2Length = 4;
                    }
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    UserDim1 = UserDimensionType.LegLength;
                    Leg1Length = (int)System.Math.Round((PickPointX * 3) + 2);
                    UserDim2 = UserDimensionType.LegLength;
                    Leg2Length = (int)System.Math.Round((PickPointX * 3) + 2);
                    break;
                // Uses rounded thirds on both axes, each with the unrounded third as its fallback.
                // The first spreader spans twice the Z offset and the second spans it once. Width
                // 14 gives PickPointZ 4, SpreaderLength 10 and Spreader2Length 6. Length 14 gives
                // legs of 14.
                case RigType.ThreeSpreadersTwelveSnatchBlocksX:
                    ShowXPickPoint = false;
                    ShowZPickPoint = true;
                    ShowDistancePickPoint = false;
                    ShowDistanceInnerPickPoint = true;
                    ShowDistanceOuterPickPoint = true;
                    SnatchBlockSize = 1.5f;
                    SnatchBlockDiameter = 1;
                    SnatchBlock2Size = 1.5f;
                    SnatchBlock2Diameter = 1;
                    PickPointX = (int)System.Math.Round((Length - 2) / 3);
                    if (PickPointX <= 0)
                    {
                        PickPointX = Length / 3;
                    }
                    PickPointX2 = PickPointX;
                    PickPointZ = (int)System.Math.Round((Width - 2) / 3);
                    if (PickPointZ <= 0)
                    {
                        PickPointZ =Width / 3;
                    }
                    SpreaderUpperHoleSpacing = 0;
                    SpreaderLowerHoleSpacing = PickPointZ*2;
                    SpreaderLength = SpreaderLowerHoleSpacing + 2;
                    SpreaderWidth = 0.5f;
                    SpreaderDepth = 1;
                    SpreaderUpperHoleY = 0.5f;
                    SpreaderLowerHoleY = 0.25f;
                    Spreader2LowerHoleSpacing = PickPointZ;
                    Spreader2UpperHoleSpacing = 0;
                    Spreader2Length = Spreader2LowerHoleSpacing + 2;
                    Spreader2Width = 0.5f;
                    Spreader2Depth = 1;
                    Spreader2UpperHoleY = 0.25f;
                    Spreader2LowerHoleY = 0.25f;
                    UserDim1 = UserDimensionType.LegLength;
                    Leg1Length = (int)System.Math.Round((PickPointX * 3) + 2);
                    UserDim2 = UserDimensionType.LegLength;
                    Leg2Length = (int)System.Math.Round((PickPointX * 3) + 2);
                    break;
            }
            // These two calls run only after the switch has assigned this type's values, and only
            // when nothing above has thrown, so they work from the new pick points, spreaders and
            // leg dimensions and not from the reset values.
            SetToMinSupportingLegs();
            CalculateAllDimensions();
        }
        catch (System.Exception ex)
        {

        }
    }
}
