/*
 * Works out the length, height and angle of each leg of a rig, and sets the size of every sling,
 * spreader and snatch block in the leg chain from those results. CalculateAllDimensions first
 * refreshes the load's bounding shape. It then clears the two dimensions of each leg that the user
 * did not choose, so the solvers derive them from the one that is kept. A switch on Type copies
 * the leg and pick point properties into locals, passes them by ref to CalculateSlings or to one
 * of the snatch block solvers, writes the solved values back, and sizes the chain pieces. Several
 * types also recompute Slant, and the snatch block types reset the user's dimension choice to leg
 * length for the legs they solve. Any exception is returned as a message string instead of being
 * thrown.
 */
using System;
using UnityEngine;

/* CRPP_Rigging
 
This class contains all the code that deals with rigging (i.e. slings, spreaders etc.)
 
*/

public partial class CRPP_Rigging
{
    /***************************** Public Class Functions *************************************/

    // Calculate all dimensions.
    public string CalculateAllDimensions()
    {
        // Everything runs inside the try, so a caller never sees an exception from this method. A
        // failing solver call, a missing chain entry or an index past the end of the leg array
        // comes back as a string starting with "Error: ". Property values written before the
        // failure are not rolled back.
        try
        {
            // Get bounding shape of the load.
            CRPP_BaseObject load = Load;
            // A property cannot be passed by ref in C#. Load is therefore copied into a local,
            // handed to GetBoundingShape, and assigned back on the next line. This keeps any
            // replacement object that the call puts into the variable.
            LoadBoundingShape = Shapes.GetBoundingShape(ref load);
            // This write-back must follow the call. Without it, any change GetBoundingShape makes
            // to the variable would stay in the local and be lost.
            Load = load;

            // If number of lifting legs was zero, then make it minimum supporting legs
            if (SupportingLegs == 0)
                SetToMinSupportingLegs();

            // First clear all dimensions for whatever user dimensions are required.
            switch (UserDim1)
            {
                // Each leg keeps only the dimension the user chose and zeroes the other two, so
                // the solver derives them from it. With LegHeight chosen, for example, a stored
                // height of 2 survives and length and angle become 0. The snatch block cases below
                // set UserDim values to LegLength, and those choices take effect through these
                // switches on the next call.
                case UserDimensionType.LegHeight:
                    Leg1Length = 0;
                    Leg1Angle = 0;
                    break;
                // With LegLength chosen, the length is kept and the height and angle are cleared
                // for the solver to fill.
                case UserDimensionType.LegLength:
                    Leg1Height = 0;
                    Leg1Angle = 0;
                    break;
                // With SlingAngle chosen, only the angle survives and length and height are
                // recomputed from it.
                case UserDimensionType.SlingAngle:
                    Leg1Length = 0;
                    Leg1Height = 0;
                    break;
            }
            // Leg 2 follows the same rule as leg 1. It only matters for types that solve a second
            // leg, such as the spreader and snatch block rigs.
            switch (UserDim2)
            {
                case UserDimensionType.LegHeight:
                    Leg2Length = 0;
                    Leg2Angle = 0;
                    break;
                case UserDimensionType.LegLength:
                    Leg2Height = 0;
                    Leg2Angle = 0;
                    break;
                case UserDimensionType.SlingAngle:
                    Leg2Length = 0;
                    Leg2Height = 0;
                    break;
            }
            // Leg 3 follows the same rule and is used by the three-level types, for example
            // ThreeSpreaders or OneSpreaderTwoSnatchBlocksX.
            switch (UserDim3)
            {
                case UserDimensionType.LegHeight:
                    Leg3Length = 0;
                    Leg3Angle = 0;
                    break;
                case UserDimensionType.LegLength:
                    Leg3Height = 0;
                    Leg3Angle = 0;
                    break;
                case UserDimensionType.SlingAngle:
                    Leg3Length = 0;
                    Leg3Height = 0;
                    break;
            }

            // Calculate angles between 1) load's longitudinal axis, 
            // and 2) the primary lift axis (main rigging angle + 'true' hook direction angle).
            float loadAngle = PrimaryLoadAngle;

            // Add each rigging angle to get resultant primary angle.
            loadAngle = loadAngle + RiggingAngle;

            // Working copies of leg dimensions, pick points and hole spacings passed to the calculations.
            float legHeight, legLength, legAngle, lowerHeight, lowerLength, lowerAngle;
            // These locals are assigned in each case before they are passed by ref, because C#
            // requires definite assignment for ref arguments. pointX2 is used only by the cases
            // that call CalculateSnatchBlockSlingsX2.
            float pointX, spacingX, pointZ, spacingZ, pointX2, pointZ2;
            // The sizing below counts the legs from 1 (Leg[1] is the hook), while the leg chain
            // counts them from 0, so it works on a copy shifted by one.
            CRPP_RiggingLeg[] Leg = new CRPP_RiggingLeg[this.Leg.Length + 1];
            // Array.Copy starts writing at index 1, so this.Leg[0] lands in Leg[1] and Leg[0] is
            // left at its default. A chain of N legs gives an array of N+1 entries. The largest
            // index used below is 7, so the six- and twelve-block types need a chain of at least
            // seven entries; a shorter chain throws IndexOutOfRangeException, which the catch
            // turns into a message.
            Array.Copy(this.Leg, 0, Leg, 1, this.Leg.Length);

            // Calculate slings, depending on rigging type.
            string error = "";
            // Every case follows the same order: copy the properties into locals, solve, write the
            // locals back, and only then size the chain entries from the written-back lengths.
            // Sizing before the write-back would use the lengths from the previous call.
            switch (Type)
            {
                case RigType.TwoSlings:
                    // The copy-in, solve, copy-back pattern exists because the leg dimensions are
                    // properties and cannot be passed by ref directly.
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    // Two slings spread only along Z. The pick point Z is passed in and whatever
                    // the solver leaves in pointZ becomes the new PickPointZ. X and both spacings
                    // are zero.
                    pointX = 0f; spacingX = 0f; pointZ = PickPointZ; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    PickPointZ = pointZ;
                    // Leg[2] is the first chain entry below the hook, Leg[1]. Its primary object
                    // is sized from the leg length just written back.
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    break;
                case RigType.ThreeSlings:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    // For three slings the X pick point is passed doubled, for example PickPointX
                    // 1.5 becomes 3. The solved pointX is not copied back, so PickPointX keeps its
                    // value.
                    pointX = PickPointX*2f; spacingX = 0f; pointZ = 0f; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    break;
                case RigType.FourSlings:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    // Four slings spread in both directions. Both pick point coordinates go in,
                    // and both solved values are copied back.
                    pointX = PickPointX; spacingX = 0f; pointZ = PickPointZ; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    PickPointX = pointX; PickPointZ = pointZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    break;
                case RigType.OneSpreader:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    // The upper sling runs to the spreader's upper holes. SpreaderUpperHoleSpacing
                    // is passed in the slot other types use for the Z pick point, so the solver
                    // can change the hole spacing, and that change is written back.
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    // The lower sling is solved from the spreader's lower holes, passed as
                    // spacingZ, to the load's Z pick point. The solved spacing and pick point are
                    // both written back.
                    pointX = 0f; spacingX = 0f; pointZ = PickPointZ; spacingZ = SpreaderLowerHoleSpacing;
                    string lowerError = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    // Only this type merges the two results. The upper sling's message is kept if
                    // there is one; otherwise the lower sling's result is used.
                    if (string.IsNullOrEmpty(error)) error = lowerError;
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    PickPointZ = pointZ; SpreaderLowerHoleSpacing = spacingZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    // A spreader's primary object size is its full vertical extent: the upper hole
                    // offset, plus the depth, plus the lower hole offset. For example, 0.1 + 0.5 +
                    // 0.1 gives 0.7.
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    // Leg[4] is the sling below the spreader, sized from the lower leg's solved
                    // length.
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    break;
                case RigType.OneSpreaderTwoSlings:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    // Same as OneSpreader, except the lower sling also gets the X pick point, so
                    // it is solved in both directions. Here the second call's result replaces
                    // error.
                    pointX = PickPointX; spacingX = 0f; pointZ = PickPointZ; spacingZ = SpreaderLowerHoleSpacing;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    PickPointX = pointX; PickPointZ = pointZ; SpreaderLowerHoleSpacing = spacingZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    break;
                case RigType.TwoSpreaders:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    // With two spreaders, the lower leg spreads along X instead of Z.
                    // SpreaderLowerHoleSpacing goes in as spacingX together with PickPointX, and
                    // both solved values are copied back.
                    pointX = PickPointX; spacingX = SpreaderLowerHoleSpacing; pointZ = 0f; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    PickPointX = pointX; SpreaderLowerHoleSpacing = spacingX;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    {
                        // Half of the Z pick point distance is used, for example PickPointZ 4
                        // gives 2.
                        var pp2 = PickPointZ/2;
                        // Adds up the vertical pieces from the hook down to the load: the upper
                        // leg height, the spreader's extent, the total length reported by the
                        // spreader entry Leg[3], and the lower leg height. It is read only after
                        // Leg[3]'s size has been set in this case.
                        var height = Leg1Height + SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY + Leg[3].get_TotalLength(true) + Leg2Height;
                        // Slant is overwritten here on every call for this type. Types that do not
                        // assign Slant leave the value from earlier calls in place.
                        Slant = GetSlant(pp2, height);
                    }
                    break;
                case RigType.TwoSpreaders2:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    // Unlike TwoSpreaders, the lower leg gets no lower hole spacing, only
                    // PickPointX. PickPointZ is left unchanged.
                    pointX = PickPointX; spacingX = 0f; pointZ = 0f; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    PickPointX = pointX;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    {
                        var pp2 = PickPointZ/2;
                        var height = Leg1Height + SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY + Leg[3].get_TotalLength(true) + Leg2Height;
                        Slant = GetSlant(pp2, height);
                    }
                    break;
                case RigType.ThreeSpreaders:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    // The second leg hangs from the second spreader's upper holes along X.
                    // Spreader2UpperHoleSpacing is passed as pointX and its solved value is
                    // written back.
                    pointX = Spreader2UpperHoleSpacing; spacingX = 0f; pointZ = 0f; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    Spreader2UpperHoleSpacing = pointX;
                    legHeight = Leg3Height; legLength = Leg3Length; legAngle = Leg3Angle;
                    // The third leg runs from the second spreader's lower holes, passed as
                    // spacingX, to the X pick point. Both solved values are written back.
                    pointX = PickPointX; spacingX = Spreader2LowerHoleSpacing; pointZ = 0f; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg3Height = legHeight; Leg3Length = legLength; Leg3Angle = legAngle;
                    PickPointX = pointX; Spreader2LowerHoleSpacing = spacingX;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    // Leg[5] is the second spreader. It is sized the same way as the first: upper
                    // hole offset plus depth plus lower hole offset.
                    Leg[5].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    Leg[6].SetPrimaryObjectSize(Leg3Length);
                    {
                        // The half-distance here is measured past the first spreader's lower
                        // holes. For example, PickPointZ 6 and SpreaderLowerHoleSpacing 2 give (6
                        // - 2)/2 = 2.
                        var pp2 = (PickPointZ - SpreaderLowerHoleSpacing)/2f;
                        // Unlike the two-spreader types, the height starts at leg 2. It covers leg
                        // 2, the second spreader, the total length of the spreader entry Leg[5]
                        // and leg 3, so only the part below the first spreader counts.
                        var height = Leg2Height + Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY + Leg[5].get_TotalLength(true) + Leg3Height;
                        Slant = GetSlant(pp2, height);
                    }
                    break;
                case RigType.ThreeSpreadersInline:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    // The inline variant keeps every level along Z. The second spreader's upper
                    // holes are passed as pointZ instead of pointX.
                    pointX = 0f; spacingX = 0f; pointZ = Spreader2UpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    Spreader2UpperHoleSpacing = pointZ;
                    legHeight = Leg3Height; legLength = Leg3Length; legAngle = Leg3Angle;
                    // The bottom leg is solved from Spreader2LowerHoleSpacing to PickPointZ along
                    // Z. Both solved values are written back.
                    pointX = 0f; spacingX = 0f; pointZ = PickPointZ; spacingZ = Spreader2LowerHoleSpacing;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg3Height = legHeight; Leg3Length = legLength; Leg3Angle = legAngle;
                    PickPointZ = pointZ; Spreader2LowerHoleSpacing = spacingZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    Leg[5].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    Leg[6].SetPrimaryObjectSize(Leg3Length);
                    break;
                case RigType.ThreeSpreadersInline2:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    pointX = 0f; spacingX = 0f; pointZ = Spreader2UpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    Spreader2UpperHoleSpacing = pointZ;
                    legHeight = Leg3Height; legLength = Leg3Length; legAngle = Leg3Angle;
                    // The same as ThreeSpreadersInline, except the bottom leg also gets
                    // PickPointX, so the last level spreads in both directions.
                    pointX = PickPointX; spacingX = 0f; pointZ = PickPointZ; spacingZ = Spreader2LowerHoleSpacing;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg3Height = legHeight; Leg3Length = legLength; Leg3Angle = legAngle;
                    PickPointX = pointX; PickPointZ = pointZ; Spreader2LowerHoleSpacing = spacingZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    Leg[5].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    Leg[6].SetPrimaryObjectSize(Leg3Length);
                    break;
                case RigType.ThreeSpreaders2:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    pointX = Spreader2UpperHoleSpacing; spacingX = 0f; pointZ = 0f; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    Spreader2UpperHoleSpacing = pointX;
                    legHeight = Leg3Height; legLength = Leg3Length; legAngle = Leg3Angle;
                    // The bottom leg combines the X hole spacing of the second spreader with both
                    // pick point coordinates. All three solved values are copied back.
                    pointX = PickPointX; spacingX = Spreader2LowerHoleSpacing; pointZ = PickPointZ; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg3Height = legHeight; Leg3Length = legLength; Leg3Angle = legAngle;
                    PickPointX = pointX; Spreader2LowerHoleSpacing = spacingX; PickPointZ = pointZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    Leg[5].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    Leg[6].SetPrimaryObjectSize(Leg3Length);
                    break;
                // A single sling, a basket and a choker share the same geometry here. All are sized
                // with zero pick point offsets.
                case RigType.OneSling:
                case RigType.SingleBasket:
                case RigType.SingleChoker:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = 0f; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    // No spreader or block follows, so only the sling below the hook is sized.
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    break;
                case RigType.DoubleBasket:
                case RigType.DoubleChoker:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    // Double baskets and chokers use the same inputs and write-backs as TwoSlings:
                    // a Z pick point with no spacing.
                    pointX = 0f; spacingX = 0f; pointZ = PickPointZ; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    PickPointZ = pointZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    break;
                case RigType.OneSpreaderDoubleBasket:
                case RigType.OneSpreaderDoubleChoker:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    // The same sequence as OneSpreader: the upper sling is solved to the
                    // spreader's upper holes, and the lower pair is solved from the lower holes to
                    // PickPointZ. Here the second call's result replaces error.
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    pointX = 0f; spacingX = 0f; pointZ = PickPointZ; spacingZ = SpreaderLowerHoleSpacing;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    PickPointZ = pointZ; SpreaderLowerHoleSpacing = spacingZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    break;
                case RigType.OneSnatchBlockZ:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    // The sling above the snatch block is solved like a single sling, with zero
                    // offsets.
                    pointX = 0f; spacingX = 0f; pointZ = 0f; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    // The block's size is set before the next solver call reads
                    // Leg[3].UpperRiggingLength from the same entry.
                    Leg[3].PrimaryObject.Size = SnatchBlockSize;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    pointX = 0f; spacingX = 0f; pointZ = PickPointZ; spacingZ = 0f;
                    // The first argument is the block's size plus the rigging above it, for
                    // example 0.3 + 0.2 = 0.5. It is passed together with the block diameter, and
                    // the lower leg is solved to the Z pick point.
                    error = CalculateSnatchBlockSlingsZ1(SnatchBlockSize + Leg[3].UpperRiggingLength, SnatchBlockDiameter, ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    PickPointZ = pointZ;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    break;
                case RigType.TwoSnatchBlocksZ:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    // The two Z pick point values are combined before the call, for example
                    // PickPointZ 3 and PickPointZ2 1 give 4. Only the solved pointZ2 is copied
                    // back; PickPointZ keeps its value.
                    spacingX = 0f; pointZ = PickPointZ + PickPointZ2; pointZ2 = PickPointZ2;
                    // CalculateSnatchBlockSlingsZ2 solves the upper and lower legs in one call and
                    // returns both sets of dimensions through the two groups of ref arguments.
                    error = CalculateSnatchBlockSlingsZ2(SnatchBlockSize + Leg[3].UpperRiggingLength, SnatchBlockDiameter, ref legHeight,
                        ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref spacingX, ref pointZ,
                        ref pointZ2);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointZ2 = pointZ2;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SnatchBlockSize;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    break;
                case RigType.OneSpreaderTwoSnatchBlocksZ:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    lowerHeight = Leg3Height; lowerLength = Leg3Length; lowerAngle = Leg3Angle;
                    // Below the spreader, the snatch block pair starts at the spreader's lower
                    // holes, passed as spacingX. The block entry is Leg[5], so its upper rigging
                    // is read from there.
                    spacingX = SpreaderLowerHoleSpacing; pointZ = PickPointZ + PickPointZ2; pointZ2 = PickPointZ2;
                    error = CalculateSnatchBlockSlingsZ2(SnatchBlockSize + Leg[5].UpperRiggingLength, SnatchBlockDiameter, ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref spacingX, ref pointZ,
                        ref pointZ2);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    Leg3Height = lowerHeight; Leg3Length = lowerLength; Leg3Angle = lowerAngle;
                    SpreaderLowerHoleSpacing = spacingX; PickPointZ2 = pointZ2;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    Leg[5].PrimaryObject.Size = SnatchBlockSize;
                    Leg[6].SetPrimaryObjectSize(Leg3Length);
                    break;
                case RigType.OneSnatchBlockX:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    pointX = PickPointX; spacingX = 0f; pointZ = 0f;
                    // CalculateSnatchBlockSlingsX1 solves both legs along X in one call.
                    // loadAngle, the primary load angle plus the rigging angle, is passed by ref
                    // as well.
                    error = CalculateSnatchBlockSlingsX1(SnatchBlockSize + Leg[3].UpperRiggingLength, SnatchBlockDiameter, ref legHeight, ref legLength, ref legAngle,
                        ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle, ref pointX, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointX = pointX;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SnatchBlockSize;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    // Both legs are switched to LegLength. On the next call the clearing switches
                    // at the top will zero their heights and angles, and the solver will work from
                    // the lengths found now.
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.TwoSnatchBlocksX:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    // The same as OneSnatchBlockX, except PickPointZ is also passed in and its
                    // solved value is written back.
                    pointX = PickPointX; spacingX = 0f; pointZ = PickPointZ;
                    error = CalculateSnatchBlockSlingsX1(SnatchBlockSize + Leg[3].UpperRiggingLength, SnatchBlockDiameter, ref legHeight, ref legLength, ref legAngle,
                        ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle, ref pointX, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointX = pointX; PickPointZ = pointZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SnatchBlockSize;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.OneSpreaderTwoSnatchBlocksX:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    lowerHeight = Leg3Height; lowerLength = Leg3Length; lowerAngle = Leg3Angle;
                    // The snatch block legs sit below the spreader, so the lower hole spacing goes
                    // in as spacingX, together with both pick point coordinates.
                    pointX = PickPointX; spacingX = SpreaderLowerHoleSpacing; pointZ = PickPointZ;
                    error = CalculateSnatchBlockSlingsX1(SnatchBlockSize + Leg[5].UpperRiggingLength, SnatchBlockDiameter, ref legHeight, ref legLength, ref legAngle,
                    ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle, ref pointX, ref spacingX, ref pointZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    Leg3Height = lowerHeight; Leg3Length = lowerLength; Leg3Angle = lowerAngle;
                    PickPointX = pointX; SpreaderLowerHoleSpacing = spacingX; PickPointZ = pointZ;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    Leg[5].PrimaryObject.Size = SnatchBlockSize;
                    Leg[6].SetPrimaryObjectSize(Leg3Length);
                    // Legs 2 and 3 are the snatch block legs in this type, so their choices are
                    // the ones forced to LegLength. Leg 1's choice is left as the user set it.
                    UserDim2 = UserDimensionType.LegLength;
                    UserDim3 = UserDimensionType.LegLength;
                    break;
                case RigType.OneSpreaderFourSnatchBlocksX:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                    lowerHeight = Leg3Height; lowerLength = Leg3Length; lowerAngle = Leg3Angle;
                    // pointZ is the lower hole spacing plus the Z pick point, for example 2 + 3 =
                    // 5. The solved pointZ is not written back.
                    pointX = PickPointX; spacingX = SpreaderLowerHoleSpacing; pointZ = SpreaderLowerHoleSpacing+PickPointZ;
                    error = CalculateSnatchBlockSlingsX1(SnatchBlockSize + Leg[5].UpperRiggingLength, SnatchBlockDiameter, 
                        ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle, 
                        ref pointX, ref spacingX, ref pointZ);
                    Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                    Leg3Height = lowerHeight; Leg3Length = lowerLength; Leg3Angle = lowerAngle;
                    PickPointX = pointX; SpreaderLowerHoleSpacing = spacingX;
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    Leg[5].PrimaryObject.Size = SnatchBlockSize;
                    Leg[6].SetPrimaryObjectSize(Leg3Length);
                    UserDim2 = UserDimensionType.LegLength;
                    UserDim3 = UserDimensionType.LegLength;
                    break;
                case RigType.ThreeSpreadersTwoSnatchBlocksX:
                    // No sling is solved above the spreaders here. The two spreaders are sized
                    // first, and Leg1 and Leg2 are the two legs around the snatch block, sized
                    // into Leg[4] and Leg[6].
                    Leg[2].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[3].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    pointX = PickPointX; spacingX = SpreaderLowerHoleSpacing; pointZ = PickPointZ;
                    error = CalculateSnatchBlockSlingsX1(SnatchBlockSize + Leg[5].UpperRiggingLength, SnatchBlockDiameter,
                        ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                        ref pointX, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointX = pointX; SpreaderLowerHoleSpacing = spacingX; PickPointZ = pointZ;
                    Leg[4].SetPrimaryObjectSize(Leg1Length);
                    Leg[5].PrimaryObject.Size = SnatchBlockSize;
                    Leg[6].SetPrimaryObjectSize(Leg2Length);
                    // Legs 1 and 2 are the snatch block legs in this type, so those are the ones
                    // forced to LegLength.
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.ThreeSpreadersFourSnatchBlocksX:
                    Leg[2].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[3].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    // The X spacing adds both spreaders' lower hole spacings, for example 2 + 1.5
                    // = 3.5. pointZ adds the first lower spacing to PickPointZ. Neither summed
                    // value is written back.
                    pointX = PickPointX; spacingX = SpreaderLowerHoleSpacing+Spreader2LowerHoleSpacing; pointZ = SpreaderLowerHoleSpacing+PickPointZ;
                    error = CalculateSnatchBlockSlingsX1(SnatchBlockSize + Leg[5].UpperRiggingLength, SnatchBlockDiameter,
                        ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                        ref pointX, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointX = pointX;
                    Leg[4].SetPrimaryObjectSize(Leg1Length);
                    Leg[5].PrimaryObject.Size = SnatchBlockSize;
                    Leg[6].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.OneSpreaderSixSnatchBlocksX:
                    Leg[2].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    // Leg[3] is the second snatch block. It sits between the spreader and the
                    // first snatch block entry at Leg[5].
                    Leg[3].PrimaryObject.Size = SnatchBlock2Size;
                    // Snatch2Height is the second block's size plus the rigging above it, read
                    // from the entry just sized.
                    Snatch2Height = SnatchBlock2Size + Leg[3].UpperRiggingLength;
                    {
                        var snatch1Height = 0f;
                        // Leg1Length is treated as one sling wrapped over the second block. Half
                        // of the block's circumference, pi times the diameter over 2, is removed
                        // and the rest is split into two straight parts. For example, Leg1Length
                        // 10 and diameter 0.4 give (10 - 0.628)/2 = 4.686.
                        var snatch1Length = (float)((Leg1Length - (float)Math.PI * SnatchBlock2Diameter / 2d) / 2d);
                        // Height and angle start at zero, as the clearing switch does when a
                        // length is kept, so the solver works from the straight length alone.
                        var snatch1Angle = 0f;
                        lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                        // The second block's diameter is added to the lower hole spacing, for
                        // example 2 + 0.4 = 2.4, so the X spacing reaches across the block.
                        pointX = PickPointX; spacingX = SpreaderLowerHoleSpacing + SnatchBlock2Diameter; pointZ = SpreaderLowerHoleSpacing + PickPointZ;
                        error = CalculateSnatchBlockSlingsX1(SnatchBlockSize + Leg[5].UpperRiggingLength, SnatchBlockDiameter,
                            ref snatch1Height, ref snatch1Length, ref snatch1Angle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                            ref pointX, ref spacingX, ref pointZ);
                        Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                        PickPointX = pointX;
                        Leg1Height = snatch1Height;
                        Leg1Angle = snatch1Angle;
                        // Undoes the split: twice the straight part plus the half circumference,
                        // pi times the radius. If the solver leaves snatch1Length at 4.686 with
                        // diameter 0.4, this gives back about 10.
                        Leg1Length = snatch1Length * 2f + (float)Math.PI * (SnatchBlock2Diameter / 2f);
                    }
                    // Leg[4] carries the whole wrapped sling length, and Leg[6] carries the leg
                    // below the first block.
                    Leg[4].SetPrimaryObjectSize(Leg1Length);
                    Leg[5].PrimaryObject.Size = SnatchBlockSize;
                    Leg[6].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.ThreeSpreadersSixSnatchBlocksX:
                    Leg[2].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[3].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    Leg[4].PrimaryObject.Size = SnatchBlock2Size;
                    // With the extra spreader, the second block moves down to Leg[4]. Every later
                    // index shifts by one compared with OneSpreaderSixSnatchBlocksX, ending at
                    // Leg[7].
                    Snatch2Height = SnatchBlock2Size + Leg[4].UpperRiggingLength;
                    {
                        var snatch1Height = 0f;
                        var snatch1Length = (float)((Leg1Length - (float)Math.PI * SnatchBlock2Diameter / 2d) / 2d);
                        var snatch1Angle = 0f;
                        lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                        pointX = PickPointX; spacingX = SpreaderLowerHoleSpacing + SnatchBlock2Diameter; pointZ = SpreaderLowerHoleSpacing + PickPointZ;
                        error = CalculateSnatchBlockSlingsX1(SnatchBlockSize + Leg[6].UpperRiggingLength, SnatchBlockDiameter,
                            ref snatch1Height, ref snatch1Length, ref snatch1Angle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                            ref pointX, ref spacingX, ref pointZ);
                        Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                        PickPointX = pointX;
                        Leg1Height = snatch1Height;
                        Leg1Angle = snatch1Angle;
                        Leg1Length = snatch1Length * 2f + (float)Math.PI * (SnatchBlock2Diameter / 2f);
                    }
                    Leg[5].SetPrimaryObjectSize(Leg1Length);
                    Leg[6].PrimaryObject.Size = SnatchBlockSize;
                    Leg[7].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.TwoSpreadersFourSnatchBlocksX:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    pointX = 0f; spacingX = 0f; pointZ = SpreaderUpperHoleSpacing; spacingZ = 0f;
                    error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    SpreaderUpperHoleSpacing = pointZ;
                    Leg[2].SetPrimaryObjectSize(Leg1Length);
                    Leg[3].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    // Leg[4] is sized here from the old Leg2Length, so its total length is current
                    // before X1b runs. It is sized again from the solved length afterwards.
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    {
                        // The height passed to X1b is the drop to the spreader's lower holes,
                        // without leg 2's height. Leg[4] is sized from Leg2Length before that leg
                        // is solved, and again after it.
                        var height = Leg1Height + SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY + Leg[3].get_TotalLength(true);
                        legHeight = Leg2Height; legLength = Leg2Length; legAngle = Leg2Angle;
                        lowerHeight = Leg3Height; lowerLength = Leg3Length; lowerAngle = Leg3Angle;
                        // Slant is a property, so it is copied into a local for the ref argument
                        // and written back once X1b returns.
                        var slant = Slant;
                        // X1b receives halves: the lower hole spacing and PickPointX are each
                        // divided by 2, for example 2 becomes 1 and 6 becomes 3. PickPointX2 and
                        // PickPointZ are passed as they are. These arguments go by value, so the
                        // pick points are not updated.
                        error = CalculateSnatchBlockSlingsX1b(SnatchBlockSize + Leg[5].UpperRiggingLength, SnatchBlockDiameter,
                            ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle,
                            height, SpreaderLowerHoleSpacing/2, PickPointX/2, PickPointX2, PickPointZ, ref slant);
                        Leg2Height = legHeight; Leg2Length = legLength; Leg2Angle = legAngle;
                        Leg3Height = lowerHeight; Leg3Length = lowerLength; Leg3Angle = lowerAngle;
                        Slant = slant;
                    }
                    Leg[4].SetPrimaryObjectSize(Leg2Length);
                    Leg[5].PrimaryObject.Size = SnatchBlockSize;
                    Leg[6].SetPrimaryObjectSize(Leg3Length);
                    UserDim2 = UserDimensionType.LegLength;
                    UserDim3 = UserDimensionType.LegLength;
                    break;
                case RigType.ThreeSnatchBlocksX:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    pointX = PickPointX; pointX2 = PickPointX2; spacingX = 0f; pointZ = 0f;
                    // CalculateSnatchBlockSlingsX2 handles two blocks. Leg[2] and Leg[4] are the
                    // blocks, and Leg[3] and Leg[5] are the legs above and below the second block.
                    // Each block is passed as its size plus its upper rigging, together with its
                    // diameter.
                    error = CalculateSnatchBlockSlingsX2(SnatchBlockSize + Leg[2].UpperRiggingLength, SnatchBlockDiameter,
                                SnatchBlock2Size + Leg[4].UpperRiggingLength, SnatchBlock2Diameter,
                                ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                                ref pointX, ref pointX2, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    // Both X pick points come back from the solver. PickPointZ is not passed here,
                    // so it is left unchanged.
                    PickPointX = pointX; PickPointX2 = pointX2;
                    Leg[2].PrimaryObject.Size = SnatchBlockSize;
                    Leg[3].SetPrimaryObjectSize(Leg1Length);
                    Leg[4].PrimaryObject.Size = SnatchBlock2Size;
                    Leg[5].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.SixSnatchBlocksX:
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    // The same as ThreeSnatchBlocksX, with PickPointZ also passed and its solved
                    // value written back.
                    pointX = PickPointX; pointX2 = PickPointX2; spacingX = 0f; pointZ = PickPointZ;
                    error = CalculateSnatchBlockSlingsX2(SnatchBlockSize + Leg[2].UpperRiggingLength, SnatchBlockDiameter,
                                SnatchBlock2Size + Leg[4].UpperRiggingLength, SnatchBlock2Diameter,
                                ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                                ref pointX, ref pointX2, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointX = pointX; PickPointX2 = pointX2; PickPointZ = pointZ;
                    Leg[2].PrimaryObject.Size = SnatchBlockSize;
                    Leg[3].SetPrimaryObjectSize(Leg1Length);
                    Leg[4].PrimaryObject.Size = SnatchBlock2Size;
                    Leg[5].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.OneSpreaderSixSnatchBlocksX2:
                    // The spreader sits at Leg[2], which moves the blocks to Leg[3] and Leg[5].
                    // The lower hole spacing is passed as spacingX and its solved value is written
                    // back.
                    Leg[2].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    pointX = PickPointX; pointX2 = PickPointX2; spacingX = SpreaderLowerHoleSpacing; pointZ = PickPointZ;
                    error = CalculateSnatchBlockSlingsX2(SnatchBlockSize + Leg[3].UpperRiggingLength, SnatchBlockDiameter,
                        SnatchBlock2Size + Leg[5].UpperRiggingLength, SnatchBlock2Diameter,
                        ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                        ref pointX, ref pointX2, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointX = pointX; PickPointX2 = pointX2; SpreaderLowerHoleSpacing = spacingX; PickPointZ = pointZ;
                    Leg[3].PrimaryObject.Size = SnatchBlockSize;
                    Leg[4].SetPrimaryObjectSize(Leg1Length);
                    Leg[5].PrimaryObject.Size = SnatchBlock2Size;
                    Leg[6].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.ThreeSpreadersSixSnatchBlocksX2:
                    // With a second spreader at Leg[3], the blocks move to Leg[4] and Leg[6], and
                    // the legs to Leg[5] and Leg[7].
                    Leg[2].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[3].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    pointX = PickPointX; pointX2 = PickPointX2; spacingX = SpreaderLowerHoleSpacing; pointZ = PickPointZ;
                    error = CalculateSnatchBlockSlingsX2(SnatchBlockSize + Leg[4].UpperRiggingLength, SnatchBlockDiameter,
                        SnatchBlock2Size + Leg[6].UpperRiggingLength, SnatchBlock2Diameter,
                        ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                        ref pointX, ref pointX2, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointX = pointX; PickPointX2 = pointX2; SpreaderLowerHoleSpacing = spacingX; PickPointZ = pointZ;
                    Leg[4].PrimaryObject.Size = SnatchBlockSize;
                    Leg[5].SetPrimaryObjectSize(Leg1Length);
                    Leg[6].PrimaryObject.Size = SnatchBlock2Size;
                    Leg[7].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                case RigType.ThreeSpreadersTwelveSnatchBlocksX:
                    Leg[2].PrimaryObject.Size = SpreaderUpperHoleY + SpreaderDepth + SpreaderLowerHoleY;
                    Leg[3].PrimaryObject.Size = Spreader2UpperHoleY + Spreader2Depth + Spreader2LowerHoleY;
                    legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                    lowerHeight = Leg2Height; lowerLength = Leg2Length; lowerAngle = Leg2Angle;
                    // Both lower hole spacings are summed for X, and the first is added to
                    // PickPointZ, for example 2 + 3 = 5. Only the X pick points are copied back.
                    pointX = PickPointX; pointX2 = PickPointX2; spacingX = SpreaderLowerHoleSpacing+Spreader2LowerHoleSpacing; pointZ = SpreaderLowerHoleSpacing+PickPointZ;
                    error = CalculateSnatchBlockSlingsX2(SnatchBlockSize + Leg[4].UpperRiggingLength, SnatchBlockDiameter,
                        SnatchBlock2Size + Leg[6].UpperRiggingLength, SnatchBlock2Diameter,
                        ref legHeight, ref legLength, ref legAngle, ref lowerHeight, ref lowerLength, ref lowerAngle, ref loadAngle,
                        ref pointX, ref pointX2, ref spacingX, ref pointZ);
                    Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                    Leg2Height = lowerHeight; Leg2Length = lowerLength; Leg2Angle = lowerAngle;
                    PickPointX = pointX; PickPointX2 = pointX2;
                    Leg[4].PrimaryObject.Size = SnatchBlockSize;
                    Leg[5].SetPrimaryObjectSize(Leg1Length);
                    Leg[6].PrimaryObject.Size = SnatchBlock2Size;
                    Leg[7].SetPrimaryObjectSize(Leg2Length);
                    UserDim1 = UserDimensionType.LegLength;
                    UserDim2 = UserDimensionType.LegLength;
                    break;
                // Nothing is solved or sized, and the empty error is returned.
                case RigType.None:
                    break;
                default:
                    // The default branch receives Custom and any type with no case of its own.
                    // Only Custom is solved, like a single sling with zero offsets; any other type
                    // returns an empty string with nothing changed.
                    if (Type == RigType.Custom)
                    {
                        legHeight = Leg1Height; legLength = Leg1Length; legAngle = Leg1Angle;
                        pointX = 0f; spacingX = 0f; pointZ = 0f; spacingZ = 0f;
                        error = CalculateSlings(ref legHeight, ref legLength, ref legAngle, ref pointX, ref spacingX, ref pointZ, ref spacingZ);
                        Leg1Height = legHeight; Leg1Length = legLength; Leg1Angle = legAngle;
                        Leg[2].SetPrimaryObjectSize(Leg1Length);
                        break;
                    }
                    break;
            }
            // Returns the string from the solver calls, or the initial empty string if no solver
            // ran. A caller cannot tell these two apart unless the solver returns a non-empty
            // message.
            return error;
        }
        catch (Exception ex)
        {
            // The message is prefixed so callers can tell a thrown failure from a solver message.
            // Any legs, pick points or chain sizes written before the throw keep their new values.
            return "Error: " + ex.Message;
        }
    }
}
