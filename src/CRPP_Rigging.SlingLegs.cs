/*
 * Builds the default chain of rigging legs for the current rig Type and sets the supporting-leg
 * count to its minimum. InitializeSlingLegs empties Leg and the custom-leg store. It then picks a
 * case by Type, sets NumLegs, sizes Leg through ReDimLeg and fills it from index 0 down. Every
 * case starts with a Hook at index 0 and, except None, ends with a Load, with Sling, Spreader and
 * SnatchBlock legs in between. It finishes by setting CurLeg from NumLegs, while
 * SetToMinSupportingLegs copies the minimum reported by GetPossibleSupportingLegs into
 * SupportingLegs. Both methods catch and drop any exception, so a failure leaves fields as far as
 * they had been set.
 */
using System;

public partial class CRPP_Rigging
{

    /// <summary>
    /// Discards all existing legs and custom legs and rebuilds Leg from Type alone, so any per-leg
    /// values set before the call are replaced by the defaults written here.
    /// </summary>
    public void InitializeSlingLegs()
    {
        // Any exception thrown inside, including an index beyond the room ReDimLeg gave Leg, is
        // caught below and dropped; Leg can then be partly filled and CurLeg keeps its earlier
        // value.
        try
       {
            // Resizing to 0 first keeps no leg from the previous Type; a Type that matches no case
            // below leaves Leg at this size.
            ReDimLeg(0);
            // The custom store is cleared for every Type, Custom included, so a Custom rig also
            // starts from the three-leg default chain written below.
            ReDimCustomLeg(0);
            // The custom-leg cursor is reset together with the store emptied on the line above.
            CurCustomLeg = 0;

            // Each case sets NumLegs, sizes Leg to it, then writes indices 0 to NumLegs-1 in
            // order; NumLegs and the number of Leg writes must stay equal, or a slot is left unset
            // or written beyond the size given. There is no default branch, so an unmatched Type
            // leaves NumLegs unassigned here.
            switch (Type)
            {
                // A bare hook: the only case with a single leg and no Load at the end.
                case CRPP_Rigging.RigType.None:
                    NumLegs = 1;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    break;
                // OneSling and Custom share the shortest full chain, Hook, Sling, Load, with 1, 1,
                // -1 on every leg.
                case CRPP_Rigging.RigType.OneSling:
                case CRPP_Rigging.RigType.Custom:
                    NumLegs = 3;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 1, 1, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 1, 1, -1);
                    break;
                // From TwoSlings to FourSlings the Sling's first two numbers and the Load's first
                // number all equal the sling count, e.g. 2, 2 and 2 here, 3, 3 and 3 for
                // ThreeSlings, 4, 4 and 4 for FourSlings.
                case CRPP_Rigging.RigType.TwoSlings:
                    NumLegs = 3;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 2, 1, -1);
                    break;
                case CRPP_Rigging.RigType.ThreeSlings:
                    NumLegs = 3;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 3, 3, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 3, 1, -1);
                    break;
                case CRPP_Rigging.RigType.FourSlings:
                    NumLegs = 3;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // Five legs with a Spreader between two Sling levels; every first number is 2, and
                // the Spreader's second number is 1.
                case CRPP_Rigging.RigType.OneSpreader:
                    NumLegs = 5;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 2, 1, -1);
                    break;
                // Same shape as OneSpreader except that the lower Sling and the Load go from 2 to
                // 4.
                case CRPP_Rigging.RigType.OneSpreaderTwoSlings:
                    NumLegs = 5;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // The upper Sling already carries 4, 4 and the Spreader 4, 2, so every first
                // number below the Hook is 4.
                case CRPP_Rigging.RigType.TwoSpreaders:
                    NumLegs = 5;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 4, 2, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // Identical to TwoSpreaders except for the lower Sling and the Load, which carry 8
                // instead of 4.
                case CRPP_Rigging.RigType.TwoSpreaders2:
                    NumLegs = 5;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 4, 2, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 8, 8, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // Seven legs with two Spreader levels: the first numbers run 1, 2, 2, 4, 4, 4, 4
                // from Hook to Load, and the Spreaders' second numbers are 1 then 2.
                case CRPP_Rigging.RigType.ThreeSpreaders:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 4, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // Builds exactly the same legs as ThreeSpreaders, so an edit to one of these two
                // cases needs the same edit in the other.
                case CRPP_Rigging.RigType.ThreeSpreadersInline:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 4, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // Builds exactly the same legs as ThreeSpreaders2 below: like ThreeSpreaders, but
                // the lowest Sling and the Load carry 8.
                case CRPP_Rigging.RigType.ThreeSpreadersInline2:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 4, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 8, 8, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                case CRPP_Rigging.RigType.ThreeSpreaders2:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 4, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 8, 8, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // Same three legs as OneSling, with 1, 1, -1 throughout.
                case CRPP_Rigging.RigType.SingleBasket:
                case CRPP_Rigging.RigType.SingleChoker:
                    NumLegs = 3;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 1, 1, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 1, 1, -1);
                    break;
                // The Sling carries 2, 2 but the Load stays at 1, 1, whereas TwoSlings gives its
                // Load 2, 1.
                case CRPP_Rigging.RigType.DoubleBasket:
                case CRPP_Rigging.RigType.DoubleChoker:
                    NumLegs = 3;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 1, 1, -1);
                    break;
                // Same legs as OneSpreader except that the Load is 1, 1 instead of 2, 1.
                case CRPP_Rigging.RigType.OneSpreaderDoubleBasket:
                case CRPP_Rigging.RigType.OneSpreaderDoubleChoker:
                    NumLegs = 5;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 1, 1, -1);
                    break;
                // The Z and X variants of each snatch-block rig share their legs here. In this
                // pair every leg is 1, 1, -1 except the Load, whose first number is 2.
                case CRPP_Rigging.RigType.OneSnatchBlockZ:
                case CRPP_Rigging.RigType.OneSnatchBlockX:
                    NumLegs = 5;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 1, 1, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 1, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 1, 1, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 2, 1, -1);
                    break;
                // Each middle leg carries 2, 2 and the Load 4, 1, doubling the OneSnatchBlock
                // values.
                case CRPP_Rigging.RigType.TwoSnatchBlocksZ:
                case CRPP_Rigging.RigType.TwoSnatchBlocksX:
                    NumLegs = 5;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // A Spreader level followed by a SnatchBlock level: the first numbers are 2 down
                // to the lower Sling, then 4 on the Load.
                case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksZ:
                case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // Like the previous pair but widened below the Spreader: the lower Sling,
                // SnatchBlock and Sling carry 4, 4 and the Load 8, 1.
                case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // First case where a Spreader follows the Hook directly with no Sling between, and
                // where Spreader legs carry a last number other than -1, here 2 on both.
                case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 1, 1, 2);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 2, 2);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // Same shape as ThreeSpreadersTwoSnatchBlocksX, but the second Spreader has last
                // number 4 and the legs below it double, giving 4 on the Sling and SnatchBlock
                // levels and 8 on the Load.
                case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 1, 1, 2);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 2, 4);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // A Spreader, then two SnatchBlock and Sling pairs; the first numbers run 1, 1, 2,
                // 2, 4, 4, 8. OneSpreaderSixSnatchBlocksX2 below builds exactly the same legs.
                case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 1, 1, 2);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // Eight legs: two Spreaders followed by two SnatchBlock and Sling pairs.
                // ThreeSpreadersSixSnatchBlocksX2 below builds exactly the same legs.
                case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
                    NumLegs = 8;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 1, 1, 2);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 2, 2);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[7] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // Sling and Spreader on top as in TwoSpreaders, then Sling, SnatchBlock and Sling
                // at 4, then the Load at 8, 1.
                case CRPP_Rigging.RigType.TwoSpreadersFourSnatchBlocksX:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 4, 2, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 8, 4);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // Six legs with no Spreader: a SnatchBlock follows the Hook directly, and the
                // first numbers run 1, 1, 1, 2, 2, 4.
                case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
                    NumLegs = 6;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 1, 1, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 1, 1, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 4, 1, -1);
                    break;
                // Same six-leg shape as ThreeSnatchBlocksX with each level doubled: the first
                // numbers run 1, 2, 2, 4, 4, 8.
                case CRPP_Rigging.RigType.SixSnatchBlocksX:
                    NumLegs = 6;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // Builds exactly the same legs as OneSpreaderSixSnatchBlocksX above.
                case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
                    NumLegs = 7;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 1, 1, 2);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // Builds exactly the same legs as ThreeSpreadersSixSnatchBlocksX above.
                case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
                    NumLegs = 8;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 1, 1, 2);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 2, 2);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 2, 2, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 2, 2, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[7] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 8, 1, -1);
                    break;
                // The widest default chain: the first numbers double down the chain as 1, 1, 2, 4,
                // 4, 8, 8, 16, ending at 16 on the Load, and the second Spreader's last number is
                // 4.
                case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
                    NumLegs = 8;
                    ReDimLeg(NumLegs);
                    Leg[0] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Hook, 1, 1, -1);
                    Leg[1] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 1, 1, 2);
                    Leg[2] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Spreader, 2, 2, 4);
                    Leg[3] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 4, 4, -1);
                    Leg[4] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 4, 4, -1);
                    Leg[5] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.SnatchBlock, 8, 8, -1);
                    Leg[6] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Sling, 8, 8, -1);
                    Leg[7] = new CRPP_RiggingLeg(CRPP_RiggingLeg.LegType.Load, 16, 1, -1);
                    break;
            }

            // Every case above sets NumLegs to at least 1, so CurLeg becomes 1 for any matched
            // Type. The 0 branch is reached only when Type matched no case and NumLegs still held
            // 0 or less.
            if (NumLegs > 0)
            {
                CurLeg = 1;
            }
            else
            {
                CurLeg = 0;
            }
       }
       catch (Exception ex)
       {
       }
    }

    /// <summary>
    /// Set to minimum supporting legs
    /// </summary>
    public void SetToMinSupportingLegs()
    {
        // Any exception, including one from GetPossibleSupportingLegs, is caught and dropped, and
        // SupportingLegs then keeps its previous value.
        try
        {
            // Both start at 0, so if GetPossibleSupportingLegs returns without assigning
            // minSupLegs, SupportingLegs is set to 0.
            int minSupLegs = 0;
            int numLegs = 0;

            // Fills both values by reference; only the minimum is used here, and numLegs is
            // discarded after the call.
            GetPossibleSupportingLegs(ref minSupLegs, ref numLegs);

            // Only the lower bound is applied; no check against numLegs or the current leg chain
            // happens here.
            SupportingLegs = minSupLegs;
        }
        catch (Exception ex)
        {

        }
    }

}
