/*
 * Answers questions about a rigging setup and resizes its leg arrays, all through shared instance
 * state: the Leg and CustomLeg arrays and the Type value. HasCustomRigging reads CustomLeg. The
 * two ReDim methods replace Leg or CustomLeg with a fresh array whose first slot holds a new leg.
 * GetPossibleSupportingLegs maps Type to an inclusive range of supporting-leg counts. Every member
 * wraps its work in a try block and swallows any exception, so a failure shows only as a false
 * result, an unchanged or partly built array, or zeroed bounds.
 */
using System;
using UnityEngine;

public partial class CRPP_Rigging
{
    /// <summary>
    /// True only when CustomLeg holds at least one element. A null CustomLeg throws
    /// NullReferenceException on Length, and the catch turns that into false, so null and empty
    /// both read as no custom rigging.
    /// </summary>
    public bool HasCustomRigging
    {
        get
        {
            try
            {
                if (CustomLeg.Length != 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Replaces Leg with an array of UpperBound + 1 slots, so UpperBound is the highest valid
    /// index: UpperBound 3 gives indices 0 to 3. Only slot 0 gets a leg, and the rest stay null.
    /// With UpperBound -1 the empty array is assigned, then the write to slot 0 throws and is
    /// swallowed, leaving Leg empty. A value below -1 fails at allocation and leaves Leg as it was.
    /// </summary>
    private void ReDimLeg(int UpperBound)
    {
        try
        {
            this.Leg = new CRPP_RiggingLeg[UpperBound + 1];
            this.Leg[0] = new CRPP_RiggingLeg();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same sizing rule as ReDimLeg, applied to CustomLeg. Any UpperBound of 0 or more leaves a
    /// one-or-more element array, so HasCustomRigging reads true afterward.
    /// </summary>
    private void ReDimCustomLeg(int UpperBound)
    {
        try
        {
            this.CustomLeg = new CRPP_RiggingLeg[UpperBound + 1];
            this.CustomLeg[0] = new CRPP_RiggingLeg();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Fills both ref parameters with the inclusive range of supporting-leg counts allowed for the
    /// current Type, so the caller reads Min and Max after the call.
    /// </summary>
    public void GetPossibleSupportingLegs(ref int Min, ref int Max)
    {
        try
        {
            // Both bounds are reset first, so a Type not listed in the switch yields 0 to 0 and
            // overwrites whatever values the caller passed in.
            Min = 0;
            Max = 0;
            switch (this.Type)
            {
                // None is treated like OneSling and Custom, with exactly one supporting leg.
                case CRPP_Rigging.RigType.None:
                    Min = 1;
                    Max = 1;
                    break;
                case CRPP_Rigging.RigType.OneSling:
                case CRPP_Rigging.RigType.Custom:
                    Min = 1;
                    Max = 1;
                    break;
                case CRPP_Rigging.RigType.TwoSlings:
                    Min = 2;
                    Max = 2;
                    break;
                // Sling and spreader types can allow a range: ThreeSlings gives Min 2 and Max 3,
                // so a count of 2 or 3 falls inside it, while TwoSlings pins both to 2.
                case CRPP_Rigging.RigType.ThreeSlings:
                    Min = 2;
                    Max = 3;
                    break;
                case CRPP_Rigging.RigType.FourSlings:
                    Min = 2;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.OneSpreader:
                    Min = 2;
                    Max = 2;
                    break;
                case CRPP_Rigging.RigType.OneSpreaderTwoSlings:
                    Min = 2;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.TwoSpreaders:
                    Min = 2;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.TwoSpreaders2:
                    Min = 2;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.ThreeSpreaders:
                    Min = 2;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersInline:
                    Min = 2;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersInline2:
                    Min = 2;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.ThreeSpreaders2:
                    Min = 2;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.SingleBasket:
                    Min = 1;
                    Max = 1;
                    break;
                case CRPP_Rigging.RigType.DoubleBasket:
                    Min = 2;
                    Max = 2;
                    break;
                case CRPP_Rigging.RigType.OneSpreaderDoubleBasket:
                    Min = 2;
                    Max = 2;
                    break;
                case CRPP_Rigging.RigType.SingleChoker:
                    Min = 1;
                    Max = 1;
                    break;
                case CRPP_Rigging.RigType.DoubleChoker:
                    Min = 2;
                    Max = 2;
                    break;
                case CRPP_Rigging.RigType.OneSpreaderDoubleChoker:
                    Min = 2;
                    Max = 2;
                    break;
                // Every snatch block case sets Min equal to Max, so the count is fixed at 2, 4, 8
                // or 16 depending on the type.
                case CRPP_Rigging.RigType.OneSnatchBlockZ:
                    Min = 2;
                    Max = 2;
                    break;
                case CRPP_Rigging.RigType.TwoSnatchBlocksZ:
                    Min = 4;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksZ:
                    Min = 4;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.OneSnatchBlockX:
                    Min = 2;
                    Max = 2;
                    break;
                case CRPP_Rigging.RigType.TwoSnatchBlocksX:
                    Min = 4;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
                    Min = 4;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
                    Min = 8;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
                    Min = 4;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
                    Min = 8;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
                    Min = 8;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
                    Min = 8;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.TwoSpreadersFourSnatchBlocksX:
                    Min = 8;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
                    Min = 4;
                    Max = 4;
                    break;
                case CRPP_Rigging.RigType.SixSnatchBlocksX:
                    Min = 8;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
                    Min = 8;
                    Max = 8;
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
                    Min = 8;
                    Max = 8;
                    break;
                // This is the largest fixed count in the table, 16 on both bounds, and the last
                // case before the switch falls through to leave unlisted types at 0 to 0.
                case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
                    Min = 16;
                    Max = 16;
                    break;
            }
        }
        catch (Exception)
        {
        }
    }
}
