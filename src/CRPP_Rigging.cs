/*
 * CRPP_Rigging holds the state of a rigging setup: its RigType, the leg arrays, spreader and
 * snatch-block sizes, tensions, and a Load object with its weight, angle and centre of gravity.
 * From that state it works out weights and heights. get_NetLoadWeight adds the load's share and
 * the fixed weights, then adds the per-leg weights from get_NetRiggingComponentWeight.
 * TotalHeightIncludingHook calls TotalHeight, which adds the load depth to the result of
 * TotalRiggingHeight's per-type formula, and then adds TotalHookDepth. Init must run before these,
 * because it sizes the arrays and binds Load. Most members catch any exception and return 0, false
 * or null, so a bad index gives a default value instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Battlehub.RTEditor;
using UnityEngine;

public partial class CRPP_Rigging
{
    public int ID;
    private bool HighlightObjects;

    /// <summary>
    /// Backing store for Type; TotalRiggingHeight and all the type predicates below switch on it.
    /// </summary>
    private CRPP_Rigging.RigType _Type;
    public const float DefaultLineRadius = 0.13f;
    public CRPP_BaseObject[] SubObject;
    public CRPP_RiggingLeg[] Leg;
    public CRPP_RiggingLeg[] CustomLeg;

    /// <summary>
    /// Created on first read by the properties below, so those getters never return null.
    /// </summary>
    private List<UnityEngine.GameObject> _PositiveToNegativeZPositiveX;
    private List<UnityEngine.GameObject> _PositiveToNegativeZNegativeX;

    /// <summary>
    /// The first read creates an empty list, and each later read returns that same instance, so
    /// callers change its contents in place.
    /// </summary>
    public List<UnityEngine.GameObject> PositiveToNegativeZPositiveX
    {
        get
        {
            if (this._PositiveToNegativeZPositiveX == null)
                this._PositiveToNegativeZPositiveX = new List<UnityEngine.GameObject>();
            return this._PositiveToNegativeZPositiveX;
        }
        set
        {
        }
    }

    public List<UnityEngine.GameObject> PositiveToNegativeZNegativeX
    {
        get
        {
            if (this._PositiveToNegativeZNegativeX == null)
                this._PositiveToNegativeZNegativeX = new List<UnityEngine.GameObject>();
            return this._PositiveToNegativeZNegativeX;
        }
        set
        {
        }
    }

    public List<UnityEngine.GameObject> LoadTargets { get; set; }

    private float m_LoadCenterX;
    private float m_LoadCenterZ;
    private float m_HookY;

    public bool ShowXPickPoint { get; set; }

    public bool ShowZPickPoint { get; set; }

    public bool ShowDistancePickPoint { get; set; }

    public bool ShowDistanceInnerPickPoint { get; set; }

    public bool ShowDistanceOuterPickPoint { get; set; }

    /// <summary>
    /// Assigning the value already stored returns early and leaves the field untouched.
    /// </summary>
    public CRPP_Rigging.RigType Type
    {
        get
        {
            return this._Type;
        }
        set
        {
            if (value == this._Type)
                return;
            this._Type = value;
        }
    }

    public int NumLegs { get; set; }

    public int CurLeg { get; set; }

    public int CurCustomLeg { get; set; }

    public bool CustomLegIsSelected { get; set; }

    public float LoadWeight { get; set; }

    public float LoadRotation { get; set; }

    public float LoadAngle { get; set; }

    /// <summary>
    /// The setter compares X, Y and Z one by one and skips the store when all three match.
    /// ChokePoint, the Wrap and Snatch points, Offset, LoadLocation and LoadOffset follow the same
    /// pattern.
    /// </summary>
    public CRPP_Vector LoadCOG
    {
        get
        {
            return this._LoadCOG;
        }
        set
        {
            if (value.X == this._LoadCOG.X && value.Y == this._LoadCOG.Y && value.Z == this._LoadCOG.Z)
                return;
            this._LoadCOG = value;
        }
    }

    public float RiggingRotation { get; set; }

    public float RiggingAngle { get; set; }

    public CRPP_Vector Offset
    {
        get
        {
            return this._Offset;
        }
        set
        {
            if (value.X == this._Offset.X && value.Y == this._Offset.Y && value.Z == this._Offset.Z)
                return;
            this._Offset = value;
        }
    }

    public bool LockLoad { get; set; }

    public CRPP_Vector LoadLocation
    {
        get
        {
            return this._LoadLocation;
        }
        set
        {
            if (value.X == this._LoadLocation.X && value.Y == this._LoadLocation.Y && value.Z == this._LoadLocation.Z)
                return;
            this._LoadLocation = value;
        }
    }

    public bool TiltUpLoad { get; set; }

    public float RiggingWeight { get; set; }

    public float HookWeight { get; set; }

    public float BlockWeight { get; set; }

    public float LoadLineWeight { get; set; }

    public float RigWeight1 { get; set; }

    public float RigWeight2 { get; set; }

    public float RigWeight3 { get; set; }

    public float RigWeight4 { get; set; }

    public float RigWeight5 { get; set; }

    public float PickPointX { get; set; }

    public float PickPointZ { get; set; }

    public float PickPointX2 { get; set; }

    public float PickPointZ2 { get; set; }

    public float Leg1Length { get; set; }

    public float Leg1Height { get; set; }

    public float Leg1Angle { get; set; }

    public float Leg1Dist { get; set; }

    public float Leg2Length { get; set; }

    public float Leg2Height { get; set; }

    public float Leg2Angle { get; set; }

    public float Leg2Dist { get; set; }

    public float Leg3Length { get; set; }

    public float Leg3Height { get; set; }

    public float Leg3Angle { get; set; }

    public float Leg3Dist { get; set; }

    public float SpreaderDepth { get; set; }

    public float SpreaderLength { get; set; }

    public float SpreaderWidth { get; set; }

    public float SpreaderUpperHoleSpacing { get; set; }

    public float SpreaderLowerHoleSpacing { get; set; }

    public float SpreaderUpperHoleY { get; set; }

    public float SpreaderLowerHoleY { get; set; }

    public float Spreader2Depth { get; set; }

    public float Spreader2Length { get; set; }

    public float Spreader2Width { get; set; }

    public float Spreader2UpperHoleSpacing { get; set; }

    public float Spreader2LowerHoleSpacing { get; set; }

    public float Spreader2UpperHoleY { get; set; }

    public float Spreader2LowerHoleY { get; set; }

    public float SnatchBlockSize { get; set; }

    public float SnatchBlockDiameter { get; set; }

    public float SnatchBlock2Size { get; set; }

    public float SnatchBlock2Diameter { get; set; }

    public int Wraps { get; set; }

    public float ChokeAngle { get; set; }

    public Shapes.BoundingShape LoadBoundingShape { get; set; }

    public CRPP_Vector ChokePoint
    {
        get
        {
            return this._ChokePoint;
        }
        set
        {
            if (value.X == this._ChokePoint.X && value.Y == this._ChokePoint.Y && value.Z == this._ChokePoint.Z)
                return;
            this._ChokePoint = value;
        }
    }

    public CRPP_Vector WrapTop
    {
        get
        {
            return this._WrapTop;
        }
        set
        {
            if (value.X == this._WrapTop.X && value.Y == this._WrapTop.Y && value.Z == this._WrapTop.Z)
                return;
            this._WrapTop = value;
        }
    }

    public CRPP_Vector WrapMid
    {
        get
        {
            return this._WrapMid;
        }
        set
        {
            if (value.X == this._WrapMid.X && value.Y == this._WrapMid.Y && value.Z == this._WrapMid.Z)
                return;
            this._WrapMid = value;
        }
    }

    public CRPP_Vector WrapBot
    {
        get
        {
            return this._WrapBot;
        }
        set
        {
            if (value.X == this._WrapBot.X && value.Y == this._WrapBot.Y && value.Z == this._WrapBot.Z)
                return;
            this._WrapBot = value;
        }
    }

    public float EffectiveLegLength { get; set; }

    public float EffectiveLegHeight { get; set; }

    public float SnatchHeight { get; set; }

    public float Snatch2Height { get; set; }

    public float Snatch3Height { get; set; }

    public CRPP_Vector SnatchTop
    {
        get
        {
            return this._SnatchTop;
        }
        set
        {
            if (value.X == this._SnatchTop.X && value.Y == this._SnatchTop.Y && value.Z == this._SnatchTop.Z)
                return;
            this._SnatchTop = value;
        }
    }

    public CRPP_Vector SnatchMid
    {
        get
        {
            return this._SnatchMid;
        }
        set
        {
            if (value.X == this._SnatchMid.X && value.Y == this._SnatchMid.Y && value.Z == this._SnatchMid.Z)
                return;
            this._SnatchMid = value;
        }
    }

    public CRPP_Vector Snatch2Top
    {
        get
        {
            return this._Snatch2Top;
        }
        set
        {
            if (value.X == this._Snatch2Top.X && value.Y == this._Snatch2Top.Y && value.Z == this._Snatch2Top.Z)
                return;
            this._Snatch2Top = value;
        }
    }

    public CRPP_Vector Snatch2Mid
    {
        get
        {
            return this._Snatch2Mid;
        }
        set
        {
            if (value.X == this._Snatch2Mid.X && value.Y == this._Snatch2Mid.Y && value.Z == this._Snatch2Mid.Z)
                return;
            this._Snatch2Mid = value;
        }
    }

    public CRPP_Vector Snatch3Top
    {
        get
        {
            return this._Snatch3Top;
        }
        set
        {
            if (value.X == this._Snatch3Top.X && value.Y == this._Snatch3Top.Y && value.Z == this._Snatch3Top.Z)
                return;
            this._Snatch3Top = value;
        }
    }

    public CRPP_Vector Snatch3Mid
    {
        get
        {
            return this._Snatch3Mid;
        }
        set
        {
            if (value.X == this._Snatch3Mid.X && value.Y == this._Snatch3Mid.Y && value.Z == this._Snatch3Mid.Z)
                return;
            this._Snatch3Mid = value;
        }
    }

    public CRPP_Vector LoadOffset
    {
        get
        {
            return this._LoadOffset;
        }
        set
        {
            if (value.X == this._LoadOffset.X && value.Y == this._LoadOffset.Y && value.Z == this._LoadOffset.Z)
                return;
            this._LoadOffset = value;
        }
    }

    public int SupportingLegs { get; set; }

    public float Tension1 { get; set; }

    public float Tension2 { get; set; }

    public float Tension3 { get; set; }

    public float Tension4 { get; set; }

    public float ChokeTension { get; set; }

    public float ChokeAngleHorizontal { get; set; }

    public CRPP_Rigging.UserDimensionType UserDim1 { get; set; }

    public CRPP_Rigging.UserDimensionType UserDim2 { get; set; }

    public CRPP_Rigging.UserDimensionType UserDim3 { get; set; }

    public bool IsMultiCraneLift { get; set; }

    public float PrimaryLoadWeight { get; set; }

    public float PrimaryLoadRotation { get; set; }

    public float PrimaryLoadAngle { get; set; }

    /// <summary>
    /// Prepares the object for the height and weight members: one SubObject slot, empty leg arrays,
    /// then the sling legs, then the Load binding. Any exception is logged, and the object is left
    /// as far as it got.
    /// </summary>
    public void Init()
    {
        try
        {
            this.SubObject = new CRPP_BaseObject[1];
            this.ReDimLeg(0);
            this.ReDimCustomLeg(0);
            this.InitializeSlingLegs();
            // Load comes from the scene's LoadLogic object when one exists; otherwise a fresh
            // CRPP_BaseObject is used, so Load is set on either path unless the lookup throws.
            LoadLogic loadlogic = UnityEngine.Object.FindObjectOfType<LoadLogic>();
            if (loadlogic != null)
            {
                this.Load = loadlogic.gameObject.GetComponent<CRPP_BaseObject>();
            }
            else
            {
                this.Load = new CRPP_BaseObject();
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError((object)("CRPP_Rigging Error: " + ex.Message + "\n" + ex.StackTrace));
        }
    }

    /// <summary>
    /// Returns the leg being edited. A custom leg is returned only when CustomLegIsSelected is set
    /// and CurCustomLeg is between 1 and CustomLeg.Length - 1. Otherwise the method clears the
    /// custom selection and falls back to Leg[CurLeg].
    /// </summary>
    public CRPP_RiggingLeg GetCurLeg()
    {
        try
        {
            if (!this.CustomLegIsSelected)
                return this.Leg[this.CurLeg];
            int curCustomLeg = this.CurCustomLeg;
            int length1 = this.CustomLeg.Length;
            // CustomLeg slot 0 never counts as a selection. For example, with CurCustomLeg 0 or 5
            // and three custom legs, control drops to the fallback below.
            if (curCustomLeg < length1)
            {
                curCustomLeg = this.CurCustomLeg;
                if (curCustomLeg != 0)
                    return this.CustomLeg[this.CurCustomLeg];
            }
            // Clearing the flag here means later calls go straight to Leg until a custom leg is
            // selected again.
            this.CustomLegIsSelected = false;
            int curLeg = this.CurLeg;
            int length2 = this.Leg.Length;
            // Clamps an index that is too high; CurLeg 9 with four legs becomes 3. A negative
            // CurLeg, or an empty Leg array, still throws, and the catch then logs the error and
            // returns null.
            if (curLeg >= length2)
                this.CurLeg = length2 - 1;
            return this.Leg[this.CurLeg];
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError((object)("CRPP_Rigging GetCurLeg Error: " + ex.Message + "\n" + ex.StackTrace));
            return null;
        }
    }

    /// <summary>
    /// True when a rig type is set. A OneSling rig also needs a nonzero Leg1Length to count as
    /// present.
    /// </summary>
    public bool Exists
    {
        get
        {
            try
            {
                if (Type == CRPP_Rigging.RigType.None)
                    return false;
                if (Type == CRPP_Rigging.RigType.OneSling)
                    return (double)this.Leg1Length != 0.0;
                return true;
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogError((object)("CRPP_Rigging Exist Error: " + ex.Message + "\n" + ex.StackTrace));
                return false;
            }
        }
    }

    /// <summary>
    /// Sums the weight the chosen part of the rig carries. LegNum -1 (the default) or 0 includes
    /// the load line, hook and block; LegNum 1 drops the load line; LegNum 2 or more drops the hook
    /// and block as well. Any exception returns 0.
    /// </summary>
    public float get_NetLoadWeight(bool ExcludeLoad = false, int LegNum = -1)
    {
        try
        {

            float weight = 0;
            if (!ExcludeLoad)
            {
                // Only the LoadPercentage share of LoadWeight is added. For example, 10000 at a
                // share of 0.5 adds 5000.
                weight = weight + LoadWeight * LoadPercentage;
            }
            // RiggingWeight and RigWeight1 to RigWeight5 are added for every LegNum.
            weight = weight + RiggingWeight + RigWeight1 + RigWeight2 + RigWeight3 + RigWeight4 + RigWeight5;
            if (LegNum <= 0)
                weight += this.LoadLineWeight;
            if (LegNum <= 1)
                weight = weight + this.HookWeight + this.BlockWeight;
            // Leg weights are added last, and they start from the same LegNum, so both parts of
            // the sum agree on which legs are excluded.
            return weight + this.get_NetRiggingComponentWeight(LegNum);
        }
        catch (System.Exception ex)
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Sums get_TotalWeight over Leg from position LegNum - 1 up to NumLegs - 1, then over every
    /// CustomLeg from slot 1. NumLegs must not exceed Leg.Length; otherwise the indexing throws and
    /// the catch returns 0 for the whole sum.
    /// </summary>
    public float get_NetRiggingComponentWeight(int LegNum = -1)
    {
        try
        {
            float weight = 0.0f;
            // LegNum values below 1 are raised to 1, so -1 and 0 both start at Leg[0]. LegNum 3
            // starts at Leg[2] and skips Leg[0] and Leg[1].
            int index = LegNum;
            // Leg numbers start at 1 (the hook) and are held in Leg from index 0.
            if (index < 1)
                index = 1;
            int length1 = this.NumLegs;
            for (int index1 = index - 1; index1 < length1; ++index1)
                weight += this.Leg[index1].get_TotalWeight(index1 == 0);
            int length2 = this.CustomLeg.Length;
            // Custom legs are counted whatever LegNum is. Slot 0 is skipped, matching GetCurLeg's
            // rule that slot 0 is never a selection.
            for (int index1 = 1; index1 < length2; ++index1)
                weight += this.CustomLeg[index1].get_TotalWeight(false);
            return weight;
        }
        catch (System.Exception ex)
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Height from the top of the rigging to the bottom of the load. The load depth comes from
    /// Load's "Depth" and "Length" variables, and it is rotated by LoadAngle when
    /// AccountForLoadAngle is true. Any exception, such as a missing variable, returns 0.
    /// </summary>
    public float TotalHeight(bool AccountForLoadAngle = false)
    {
        try
        {
            float a = 0.0f;
            if (AccountForLoadAngle)
            {
                a = Convert.ToSingle(this.Load.GetVariable("Depth"));
                var length = Convert.ToSingle(this.Load.GetVariable("Length"));
                // The two bottom corners of the load, at half its length either side, shifted by
                // Offset.X and LoadCOG.X. Both sit Offset.Y - Depth below the pivot, so the offset
                // is already taken out of the height.
                CRPP_Vector crppVector1 = new CRPP_Vector(length / 2-this.Offset.X + this.LoadCOG.X, this.Offset.Y - a, 0.0f);
                CRPP_Vector crppVector2 = new CRPP_Vector(-(length / 2)-this.Offset.X + this.LoadCOG.X, this.Offset.Y- a, 0.0f);
                float loadAngleRadians = Crpp_Helper.DegreesToRadians(this.LoadAngle);
                // Rotating each corner by LoadAngle (in degrees, converted to radians) gives y·cos
                // − x·sin.
                float corner1Y = (float)((double)crppVector1.Y * (double)Mathf.Cos(loadAngleRadians) - (double)crppVector1.X * (double)Mathf.Sin(loadAngleRadians));
                float corner2Y = (float)((double)crppVector2.Y * (double)Mathf.Cos(loadAngleRadians) - (double)crppVector2.X * (double)Mathf.Sin(loadAngleRadians));
                // Keeps the lower corner and flips its sign, giving the depth below the pivot. For
                // example, with Depth 2, Length 4, Offset.Y 0.5 and COG and Offset.X at 0, an
                // angle of 0 gives 1.5. An angle of 90° gives 2, because the corner at x = 2 drops
                // to y = −2.
                a = corner1Y < corner2Y ? -corner1Y : -corner2Y;
            }
            else
                a = Convert.ToSingle(this.Load.GetVariable("Depth"));
            bool isChokerOrBasket;
            // This range test relies on RigType declaring the basket and choker types between
            // SingleBasket and OneSpreaderDoubleChoker.
            if (this.Type >= CRPP_Rigging.RigType.SingleBasket && this.Type <= CRPP_Rigging.RigType.OneSpreaderDoubleChoker)
                isChokerOrBasket = true;
            else
                isChokerOrBasket = false;

            // Total height is rigging height plus load depth less the vertical offset; the angled
            // depth already has the offset taken off. Example: rigging 6, depth 2, Offset.Y 0.5
            // gives 7.5.
            return (this.TotalRiggingHeight(isChokerOrBasket) + a-(AccountForLoadAngle ? 0.0f : Offset.Y));
        }
        catch (System.Exception ex)
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Adds up the vertical run of the rigging for the current Type. Each formula picks its own Leg
    /// entries (through get_TotalLength(true)) and its own height, spreader and snatch fields. A
    /// Leg entry missing from the array throws, and the catch returns 0.
    /// </summary>
    public float TotalRiggingHeight(bool IsChokerOrBasket = false)
    {
        try
        {
            IsChokerOrBasket = false;
            float height = 0.0f;
            switch (this.Type)
            {
                case CRPP_Rigging.RigType.None:
                    // With no legs the height is 0; otherwise only Leg[0] counts, with no
                    // leg-height fields added.
                    if (this.Leg.Length < 1)
                        return height;
                    height += this.Leg[0].get_TotalLength(true);
                    return height;
                case CRPP_Rigging.RigType.OneSling:
                case CRPP_Rigging.RigType.Custom:
                    if (this.Leg.Length < 1)
                        return height;
                    // This guard checks only for an empty array, yet Leg[2] is read, so these
                    // types need at least three legs to get a nonzero result.
                    height = ((height + this.Leg[0].get_TotalLength(true) + this.Leg1Height) + this.Leg[2].get_TotalLength(true));
                    return height;
                case CRPP_Rigging.RigType.TwoSlings:
                case CRPP_Rigging.RigType.FourSlings:
                case CRPP_Rigging.RigType.ThreeSlings:
                    height = ((height + this.Leg[0].get_TotalLength(true) + this.Leg1Height) + this.Leg[2].get_TotalLength(true));
                    return height;
                case CRPP_Rigging.RigType.OneSpreader:
                case CRPP_Rigging.RigType.OneSpreaderTwoSlings:
                    // Example: Leg[0] 1, Leg1Height 2, SpreaderDepth 0.5, hole Ys 0.1 each, Leg[2]
                    // 0.3, Leg[4] 0.4 and Leg2Height 1.5 sum to 5.9.
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.Leg1Height + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[2].get_TotalLength(true));
                    height = height + this.Leg[4].get_TotalLength(true) + this.Leg2Height;
                    return height;
                case CRPP_Rigging.RigType.TwoSpreaders:
                case CRPP_Rigging.RigType.TwoSpreaders2:
                    // Slant is passed to Mathf.Sin, so it is in radians. Only the middle span is
                    // scaled. For example, at a Slant of about 0.5236 (30°) a span of 4 adds 2,
                    // while Leg[0] and Leg[4] are added in full.
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)Mathf.Sin(this.Slant) * ((double)this.Leg1Height + (double)this.Leg2Height + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[2].get_TotalLength(true))) + this.Leg[4].get_TotalLength(true);
                    return height;
                case CRPP_Rigging.RigType.ThreeSpreaders:
                    // The += with height also on the right adds height twice; height is still zero here, so
                    // the sum equals one pass.
                    height += height + this.Leg[0].get_TotalLength(true) + this.Leg1Height + this.SpreaderDepth + this.SpreaderUpperHoleY + this.SpreaderLowerHoleY + this.Leg[2].get_TotalLength(true);
                    // The second spreader's span, Leg2Height through Leg[4], is scaled by
                    // sin(Slant) like the two-spreader case; Leg[6] is added unscaled.
                    height = (float)((double)height + (double)Mathf.Sin(this.Slant) * ((double)this.Leg2Height + (double)this.Leg3Height + (double)this.Spreader2Depth + (double)this.Spreader2UpperHoleY + (double)this.Spreader2LowerHoleY + (double)this.Leg[4].get_TotalLength(true))) + this.Leg[6].get_TotalLength(true);
                    return height;
                case CRPP_Rigging.RigType.ThreeSpreadersInline:
                case CRPP_Rigging.RigType.ThreeSpreadersInline2:
                case CRPP_Rigging.RigType.ThreeSpreaders2:
                    // Both spreader stacks are added at full height, with no Slant factor, through
                    // Leg[6].
                    height = height + this.Leg[0].get_TotalLength(true) + this.Leg1Height + this.SpreaderDepth + this.SpreaderUpperHoleY + this.SpreaderLowerHoleY + this.Leg[2].get_TotalLength(true) + this.Leg2Height + this.Spreader2Depth + this.Spreader2UpperHoleY + this.Spreader2LowerHoleY + this.Leg[4].get_TotalLength(true) + this.Leg3Height + this.Leg[6].get_TotalLength(true);
                    return height;
                case CRPP_Rigging.RigType.SingleBasket:
                case CRPP_Rigging.RigType.DoubleBasket:
                case CRPP_Rigging.RigType.SingleChoker:
                case CRPP_Rigging.RigType.DoubleChoker:
                    IsChokerOrBasket = true;
                    // Basket and choker rigs stop at Leg[0] plus Leg1Height; the part below the
                    // sling is not added.
                    height = height + this.Leg[0].get_TotalLength(true) + this.Leg1Height;
                    return height;
                case CRPP_Rigging.RigType.OneSpreaderDoubleBasket:
                case CRPP_Rigging.RigType.OneSpreaderDoubleChoker:
                    IsChokerOrBasket = true;
                    // Like OneSpreader, but without Leg[4], so the height ends at Leg2Height.
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.Leg1Height + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[2].get_TotalLength(true));
                    height = height + this.Leg2Height;
                    return height;
                case CRPP_Rigging.RigType.OneSnatchBlockZ:
                case CRPP_Rigging.RigType.TwoSnatchBlocksZ:
                case CRPP_Rigging.RigType.OneSnatchBlockX:
                case CRPP_Rigging.RigType.TwoSnatchBlocksX:
                    // SnatchHeight sits between the two leg heights, and Leg[4] closes the run.
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.Leg1Height + (double)this.SnatchHeight + (double)this.Leg2Height) + this.Leg[4].get_TotalLength(true);
                    return height;
                default:
                    break;
            }
            // Types not matched above reach this second switch. Its cases break instead of
            // returning, and the shared return below hands back the sum.
            switch (this.Type)
            {
                case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksZ:
                case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
                case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.Leg1Height + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[2].get_TotalLength(true) + (double)this.Leg2Height + (double)this.SnatchHeight + (double)this.Leg3Height + (double)this.Leg[6].get_TotalLength(true));
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
                case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
                    // These two types stack both spreaders through Leg[0], Leg[1] and Leg[2], add
                    // one snatch height between the leg heights, and end at Leg[6].
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[1].get_TotalLength(true) + (double)this.Spreader2Depth + (double)this.Spreader2UpperHoleY + (double)this.Spreader2LowerHoleY + (double)this.Leg[2].get_TotalLength(true) + (double)this.Leg1Height + (double)this.SnatchHeight + (double)this.Leg2Height + (double)this.Leg[6].get_TotalLength(true));
                    break;
                case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[1].get_TotalLength(true) + (double)this.SnatchHeight + (double)this.Leg1Height + (double)this.Snatch2Height + (double)this.Leg2Height + (double)this.Leg[6].get_TotalLength(true));
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[1].get_TotalLength(true) + (double)this.Spreader2Depth + (double)this.Spreader2UpperHoleY + (double)this.Spreader2LowerHoleY + (double)this.Leg[2].get_TotalLength(true) + (double)this.SnatchHeight + (double)this.Leg1Height + (double)this.Snatch2Height + (double)this.Leg2Height + (double)this.Leg[7].get_TotalLength(true));
                    break;
                case CRPP_Rigging.RigType.TwoSpreadersFourSnatchBlocksX:
                    // Only the span from Leg1Height through Leg[2] is scaled by sin(Slant); the
                    // snatch part below it is added at full height.
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)Mathf.Sin(this.Slant) * ((double)this.Leg1Height + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[2].get_TotalLength(true))) + (float)((double)this.Leg2Height + (double)this.SnatchHeight + (double)this.Leg3Height + (double)this.Leg[6].get_TotalLength(true));
                    break;
                case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
                case CRPP_Rigging.RigType.SixSnatchBlocksX:
                    // These types have no spreader or snatch-height terms and end at Leg[5].
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.Leg1Height + (double)this.Leg2Height + (double)this.Leg[5].get_TotalLength(true));
                    break;
                case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[1].get_TotalLength(true) + (double)this.Leg1Height + (double)this.Leg2Height + (double)this.Leg[6].get_TotalLength(true));
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
                case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
                    height = (float)((double)height + (double)this.Leg[0].get_TotalLength(true) + (double)this.SpreaderDepth + (double)this.SpreaderUpperHoleY + (double)this.SpreaderLowerHoleY + (double)this.Leg[1].get_TotalLength(true) + (double)this.Spreader2Depth + (double)this.Spreader2UpperHoleY + (double)this.Spreader2LowerHoleY + (double)this.Leg[2].get_TotalLength(true) + (double)this.Leg1Height + (double)this.Leg2Height + (double)this.Leg[7].get_TotalLength(true));
                    break;
            }
            // A Type matched in neither switch returns 0 here.
            return height;
        }
        catch (System.Exception ex)
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// With at most one part of line, the depth is the headache ball's Y plus its radius, but never
    /// less than 2. For example, Y 1.5 and radius 0.8 give 2.3, while Y 0.5 and radius 0.8 give
    /// 1.3, which is raised to 2. More parts of line return a fixed 3.73.
    /// </summary>
    public float TotalHookDepth
    {
        get
        {
            try
            {
                if (this.PartsOfLine <= 1)
                {
                    float minDepth = 2f;
                    // Either the radius or the Y being zero or negative makes ballDepth 0, so the
                    // minimum of 2 applies.
                    float ballDepth = (double)this.HeadacheBallRadius <= 0.0 || (double)this.HeadacheBallY <= 0.0 || this.PartsOfLine > 1 ? 0.0f : this.HeadacheBallY + this.HeadacheBallRadius;
                    return (double)ballDepth <= (double)minDepth ? minDepth : ballDepth;
                }
                return 3.73f;
            }
            catch (System.Exception ex)
            {
                return 0.0f;
            }
        }
    }

    /// <summary>
    /// Uses TotalHeight's default, so the load depth here is not rotated by LoadAngle.
    /// </summary>
    public float TotalHeightIncludingHook
    {
        get
        {
            try
            {
                return this.TotalHeight() + this.TotalHookDepth;
            }
            catch (System.Exception ex)
            {
                return 0.0f;
            }
        }
    }

    public float LoadCenterX
    {
        get
        {
            try
            {
                return this.m_LoadCenterX;
            }
            catch (System.Exception ex)
            {
                return 0.0f;
            }
        }
    }

    public float LoadCenterZ
    {
        get
        {
            try
            {
                return this.m_LoadCenterZ;
            }
            catch (System.Exception ex)
            {
                return 0.0f;
            }
        }
    }

    /// <summary>
    /// Lowest world Y of the load when one exists; otherwise falls back to m_HookY.
    /// </summary>
    public float LoadBottom
    {
        get
        {
            try
            {
                return this.Load.Exists ? this.Load.GetWorldMin().Y : this.m_HookY;
            }
            catch (System.Exception ex)
            {
                return 0.0f;
            }
        }
    }

    /// <summary>
    /// Vertical distance from the current pick point down to the load's lowest world point; 0 when
    /// there is no load.
    /// </summary>
    public float LoadCurDepth
    {
        get
        {
            try
            {
                return this.Load.Exists ? this.LoadCurPickPoint.Y - this.Load.GetWorldMin().Y : 0.0f;
            }
            catch (System.Exception ex)
            {
                return 0.0f;
            }
        }
    }

    /// <summary>
    /// SlingLegNum counts only Sling-type legs from Leg[1] on, starting at 1. For legs [any, Sling,
    /// Chain, Sling], SlingLegNum 2 picks Leg[3]. Unlike the members around it, this method has no
    /// catch, so exceptions reach the caller.
    /// </summary>
    public bool get_CanEditSlingLeg(int SlingLegNum)
    {
        int slingCount = 0;
        int length = this.Leg.Length;
        for (int index = 1; index < length; ++index)
        {
            if (this.Leg[index].Type == CRPP_RiggingLeg.LegType.Sling)
            {
                ++slingCount;
                if (slingCount == SlingLegNum)
                    return this.Leg[index].PrimaryObject.CanEditProperties;
            }
        }
        // A number with no matching sling, such as 0, a negative value or a count past the last
        // sling, allows editing.
        return true;
    }

    /// <summary>
    /// True exactly when IsBasket or IsChoker is true, so it covers the three basket and three
    /// choker types.
    /// </summary>
    public bool IsBasketOrChoker
    {
        get
        {
            try
            {
                return this.IsBasket || this.IsChoker;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

    }

    public bool IsBasket
    {
        get
        {
            try
            {
                CRPP_Rigging.RigType type = this.Type;
                return type == CRPP_Rigging.RigType.SingleBasket || type == CRPP_Rigging.RigType.DoubleBasket || type == CRPP_Rigging.RigType.OneSpreaderDoubleBasket;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
    }

    public bool IsChoker
    {
        get
        {
            try
            {
                CRPP_Rigging.RigType type = this.Type;
                return type == CRPP_Rigging.RigType.SingleChoker || type == CRPP_Rigging.RigType.DoubleChoker || type == CRPP_Rigging.RigType.OneSpreaderDoubleChoker;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Lists fourteen snatch-block X types. TwoSpreadersFourSnatchBlocksX is among them, but it is
    /// not in the lists used by CanRotate and CanAngle.
    /// </summary>
    public bool IsSnatchBlockX
    {
        get
        {
            try
            {
                switch (this.Type)
                {
                    case CRPP_Rigging.RigType.OneSnatchBlockX:
                    case CRPP_Rigging.RigType.TwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
                    case CRPP_Rigging.RigType.TwoSpreadersFourSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
                    case CRPP_Rigging.RigType.SixSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
                    case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
                    case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
                        return true;
                    default:
                        return false;
                }
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// False for the thirteen X snatch-block types listed here and true for all others.
    /// TwoSpreadersFourSnatchBlocksX is absent from this list, so it can rotate.
    /// </summary>
    public bool CanRotate
    {
        get
        {
            try
            {
                switch (this.Type)
                {
                    case CRPP_Rigging.RigType.OneSnatchBlockX:
                    case CRPP_Rigging.RigType.TwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
                    case CRPP_Rigging.RigType.SixSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
                    case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
                    case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
                        return false;
                    default:
                        return true;
                }
            }
            catch (System.Exception ex)
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Uses the same thirteen types as CanRotate with the results reversed, so for every Type
    /// exactly one of CanRotate and CanAngle is true.
    /// </summary>
    public bool CanAngle
    {
        get
        {
            try
            {
                switch (this.Type)
                {
                    case CRPP_Rigging.RigType.OneSnatchBlockX:
                    case CRPP_Rigging.RigType.TwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
                    case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
                    case CRPP_Rigging.RigType.SixSnatchBlocksX:
                    case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
                    case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
                    case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
                        return true;
                    default:
                        return false;
                }
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
    }
}
