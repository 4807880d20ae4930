/*
 * Builds a lattice truss section: a beam that runs along X from a base face at X=0 to a top face
 * at X=Length, where each face is a rectangle with its own width, depth and offset. Settings
 * arrive as key/value strings through SetVariable or through the Update methods. InitVectors_Unity
 * turns them into corner points and then into either one CrppPrim_Box (style "solid") or a set of
 * cube GameObjects: main bars along the frame edges and zigzag lattice bars between them. The
 * cubes are parented under Parent and tracked in latticeSections. GetVariable and Save read the
 * same keys back out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CrppObj_LatticeSection : CRPP_BaseObject
{

    // Specific to this type of object:
    private bool _XisCenter = false;
    /// <summary>
    /// Shape 1 pulls every +Y corner onto the face's centre Z, giving a triangular cross-section,
    /// and drops the lattice bars on the +Y face.
    /// </summary>
    private int _Shape = 0;
    private float _Angle = 0f;
    private float _Rotation = 0f;
    private float _Length = 0f;
    private float _BaseDepth = 0f;
    private float _BaseWidth = 0f;
    private float _TopDepth = 0f;
    private float _TopWidth = 0f;
    /// <summary>
    /// Working bar radii used by the two bar builders. They are recomputed on every rebuild, either
    /// from the size formula or copied from MainBarRadius and LatticeBarRadius, so they can differ
    /// from those properties.
    /// </summary>
    private float m_MainBarRadius;
    private float m_LatticeBarRadius;

    /// <summary>
    /// When true, the working dimensions shrink by one main bar diameter and the frame shifts by
    /// half its length toward -X. "center x" then maps straight to X.
    /// </summary>
    public bool XisCenter
    {
        get { return _XisCenter; }
        set
        {
            // Every setter in this class assigns only on a real change and does not rebuild
            // anything. Call InitVectors or one of the Update methods afterwards to regenerate the
            // bars.
            if (value != _XisCenter)
            {
                _XisCenter = value;
            }
        }
    }
    /// <summary>
    /// Recognised values are "solid" (one box), "none" (frame only) and "nosides" (no diagonals on
    /// the ±Z faces). Any other value draws the full lattice.
    /// </summary>
    private string _LatticeStyle = "";
    public string LatticeStyle
    {
        get { return _LatticeStyle; }
        set
        {
            // Null and empty count as equal here, so switching between them leaves the stored
            // value as it was.
            if ((value ?? "") != (_LatticeStyle ?? ""))
            {
                _LatticeStyle = value;
            }
        }
    }
    public int Shape
    {
        get { return _Shape; }
        set
        {
            if (value != _Shape)
            {
                _Shape = value;
            }
        }
    }
    public float Angle
    {
        get { return _Angle; }
        set
        {
            if (value != _Angle)
            {
                _Angle = value;
            }
        }
    }
    public float Rotation
    {
        get { return _Rotation; }
        set
        {
            if (value != _Rotation)
            {
                _Rotation = value;
            }
        }
    }
    public float Length
    {
        get { return _Length; }
        set
        {
            if (value != _Length)
            {
                _Length = value;
            }
        }
    }
    public float BaseDepth
    {
        get { return _BaseDepth; }
        set
        {
            if (value != _BaseDepth)
            {
                _BaseDepth = value;
            }
        }
    }
    public float BaseWidth
    {
        get { return _BaseWidth; }
        set
        {
            if (value != _BaseWidth)
            {
                _BaseWidth = value;
            }
        }
    }

    /// <summary>
    /// CRPP_Vector is a reference type, so SetVariable changes components through this getter and
    /// never runs the setter below.
    /// </summary>
    private CRPP_Vector _BaseOffset = new CRPP_Vector(0, 0, 0);

    public CRPP_Vector BaseOffset
    {
        get { return _BaseOffset; }
        set
        {
            // The non-short-circuit | evaluates all three comparisons. The result is the same as
            // ||: any differing component triggers the assignment.
            if (value.X != _BaseOffset.X |
                value.Y != _BaseOffset.Y |
                value.Z != _BaseOffset.Z)
            {
                _BaseOffset = value;
            }
        }
    }

    public float TopDepth
    {
        get { return _TopDepth; }
        set
        {
            if (value != _TopDepth)
            {
                _TopDepth = value;
            }
        }
    }
    public float TopWidth
    {
        get { return _TopWidth; }
        set
        {
            if (value != _TopWidth)
            {
                _TopWidth = value;
            }
        }
    }

    private CRPP_Vector _TopOffset = new CRPP_Vector(0, 0, 0);

    public CRPP_Vector TopOffset
    {
        get { return _TopOffset; }
        set
        {
            if (value.X != _TopOffset.X |
                value.Y != _TopOffset.Y |
                value.Z != _TopOffset.Z)
            {
                _TopOffset = value;
            }
        }
    }

    /// <summary>
    /// This default and the 0.130 default of LatticeBarRadius are what InitVectors_Unity tests for.
    /// While both stay at these values, bar thickness is sized automatically from the section's
    /// dimensions.
    /// </summary>
    private float _MainBarRadius = 0.2f;

    public float MainBarRadius
    {
        get { return _MainBarRadius; }
        set
        {
            if (value != _MainBarRadius)
            {
                _MainBarRadius = value;
            }
        }
    }
    private float _LatticeBarRadius = 0.130f;

    public float LatticeBarRadius
    {
        get { return _LatticeBarRadius; }
        set
        {
            if (value != _LatticeBarRadius)
            {
                _LatticeBarRadius = value;
            }
        }
    }
    /// <summary>
    /// Controls only the four main bars that close the rectangle at the base end. The top-end
    /// rectangle is always drawn.
    /// </summary>
    private bool _DrawBottom = true;

    public bool DrawBottom
    {
        get { return _DrawBottom; }
        set
        {
            if (value != _DrawBottom)
            {
                _DrawBottom = value;
            }
        }
    }
    /// <summary>
    /// A positive value replaces the automatic spacing estimate. It is still turned into a whole
    /// bar count, and the length is re-divided by that count so the last bar lands exactly on the
    /// far end.
    /// </summary>
    private float _BarSpacing = 0f;

    public float BarSpacing
    {
        get { return _BarSpacing; }
        set
        {
            if (value != _BarSpacing)
            {
                _BarSpacing = value;
            }
        }
    }
    /// <summary>
    /// Holds the cube GameObjects from the latest rebuild. They are destroyed at the start of the
    /// next rebuild. GetSections hands out this same list instance.
    /// </summary>
    List<GameObject> latticeSections = new List<GameObject>();

    /// <summary>
    /// Gets the sections created on this object
    /// </summary>
    /// <returns>List of gameObjects</returns>
    public List<GameObject> GetSections()
    {
        return latticeSections;
    }
    public override CRPP_BaseObject.SubTypes SubType { get; set; } = CRPP_BaseObject.SubTypes.LatticeSection;


    /// <summary>
    /// Runs the Unity build and discards any exception, so a failed rebuild leaves whatever bars it
    /// had created before the failure.
    /// </summary>
    public override void InitVectors()
    {
        try
        {
            InitVectors_Unity();
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Backing field for Parent, the transform every new bar cube is attached to.
    /// </summary>
    Transform m_parentTarget;
    /// <summary>
    /// Appends a box primitive between V1 and V2 to SubObject, with a square cross-section one main
    /// bar diameter wide. The array grows by two, and the box goes into the last slot.
    /// </summary>
    private void AddLatticeMainBar(CRPP_Vector V1, CRPP_Vector V2)
    {
        try
        {
            Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
            SubObject[SubObject.Length - 1] = new CrppPrim_Box(0, V1, V2, m_MainBarRadius * 2, m_MainBarRadius * 2, Color, false);

        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Same as AddLatticeMainBar, but the box uses the lattice bar diameter.
    /// </summary>
    private void AddLatticeBar(CRPP_Vector V1, CRPP_Vector V2)
    {
        try
        {
            Array.Resize(ref SubObject, SubObject.Length + 1 + 1);
            SubObject[SubObject.Length - 1] = new CrppPrim_Box(0, V1, V2, m_LatticeBarRadius * 2, m_LatticeBarRadius * 2, Color, false);

        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// The bars are built as cube GameObjects under Parent and added to latticeSections. Earlier
    /// bars are destroyed first, so each rebuild replaces the full set.
    /// </summary>
    public override void InitVectors_Unity()
    {
        try
        {
            // A non-existent object returns before destroying anything, so its previous bars
            // remain in the scene.
            if (!Exists) { return; }
            // Old cubes are destroyed before new ones are made. Without this, each rebuild would
            // stack a second set of bars on top of the first.
            foreach (GameObject oldBar in latticeSections)
            {
                if (oldBar != null) { UnityEngine.Object.Destroy(oldBar); }
            }
            latticeSections.Clear();
            // SubObject_Unity restarts as a one-slot array on every build. Only the solid style
            // appends to it.
            SubObject_Unity = new CRPP_BaseObject[1];
            float BarrelRad = 0.2f;
            // The sl* variables are working copies that XisCenter shrinks. The unshrunk properties
            // are still used later for the outer corners stored in Vo_Unity.
            float slL = Length;
            float slWb = BaseWidth;
            float slWt = TopWidth;
            float slHb = BaseDepth;
            float slHt = TopDepth;
            float _offsetx = 0;
            float _offsety = 0;
            // Auto-sizing runs only when Utils.AreEqual, called with a third argument of 0.01,
            // reports both radii at their defaults of 0.2 and 0.13. Any user-chosen radius skips
            // to the else branch.
            if (Utils.AreEqual(MainBarRadius, 0.2f, 0.01f) & Utils.AreEqual(LatticeBarRadius, 0.13f, 0.01f))
            {
                float maxdimmin, maxdimmax;
                // Drops the largest of length, width and depth, and keeps the other two for the
                // formula. Example: L=20, Wb=3, Hb=3 keeps 3 and 3.
                if (slL > slWb & slL > slHb) { maxdimmin = slWb; maxdimmax = slHb; }
                else if (slWb > slHb) { maxdimmin = slL; maxdimmax = slHb; }
                else { maxdimmin = slL; maxdimmax = slWb; }
                // Example: kept dimensions 10 and 10 give 0.2 + (20 − 9) × 0.035 = 0.585. Kept
                // dimensions 3 and 3 give 0.095, which the clamp below raises to 0.2.
                float b1 = (float)(0.2 + (maxdimmin + maxdimmax - 9) * 0.035);
                if (slL > slWt & slL > slHt) { maxdimmin = slWt; maxdimmax = slHt; }
                else if (slWt > slHt) { maxdimmin = slL; maxdimmax = slHt; }
                else { maxdimmin = slL; maxdimmax = slWt; }
                float b2 = (float)(0.2 + (maxdimmin + maxdimmax - 9) * 0.035);
                // The thicker of the base-face and top-face results sets the radius, so the whole
                // section uses one size.
                BarrelRad = Math.Max(b1, b2);
                m_MainBarRadius = BarrelRad;
                // The lattice bar is two thirds of the main bar. Example: 0.585 gives 0.39, which
                // lies inside its clamp.
                m_LatticeBarRadius = (float)(BarrelRad * 0.666667);
                // Main bars are clamped to 0.2–0.6 and lattice bars to 0.13–0.4.
                if (m_MainBarRadius < 0.2) { m_MainBarRadius = 0.2f; }
                if (m_LatticeBarRadius < 0.13) { m_LatticeBarRadius = 0.13f; }
                if (m_MainBarRadius > 0.6) { m_MainBarRadius = 0.6f; }
                if (m_LatticeBarRadius > 0.4) { m_LatticeBarRadius = 0.4f; }
            }
            else
            {
                m_MainBarRadius = MainBarRadius;
                m_LatticeBarRadius = LatticeBarRadius;
            }

            if (XisCenter)
            {
                // Subtracting a full diameter puts the bar centrelines inside the outer size.
                // Example: width 3 with radius 0.2 becomes 2.6.
                slL = slL - m_MainBarRadius * 2;
                slWb = slWb - m_MainBarRadius * 2;
                slWt = slWt - m_MainBarRadius * 2;
                slHb = slHb - m_MainBarRadius * 2;
                slHt = slHt - m_MainBarRadius * 2;
            }

            _offsetx = 0;
            _offsety = 0;
            if (XisCenter)
            {
                // Centres the frame on X=0, so it spans −slL/2 to +slL/2 before the offsets are
                // applied.
                _offsetx = -slL / 2;
                _offsety = 0;
            }
            // Corner naming: the first letter L sits at the base end (x = BaseOffset.X) and U at
            // the top end (x + slL). Lowercase l is +Z half-width and r is −Z. Trailing b is +Y
            // half-depth and f is −Y. The frame and lattice use these shrunk corners.
            CRPP_Vector VoLlb = new CRPP_Vector((float)(_offsetx + BaseOffset.X), (float)(_offsety + BaseOffset.Y + (slHb) / 2), (float)(BaseOffset.Z + (slWb) / 2));
            CRPP_Vector VoLlf = new CRPP_Vector((float)(_offsetx + BaseOffset.X), (float)(_offsety + BaseOffset.Y - (slHb) / 2), (float)(BaseOffset.Z + (slWb) / 2));
            CRPP_Vector VoLrf = new CRPP_Vector((float)(_offsetx + BaseOffset.X), (float)(_offsety + BaseOffset.Y - (slHb) / 2), (float)(BaseOffset.Z - (slWb) / 2));
            CRPP_Vector VoLrb = new CRPP_Vector((float)(_offsetx + BaseOffset.X), (float)(_offsety + BaseOffset.Y + (slHb) / 2), (float)(BaseOffset.Z - (slWb) / 2));
            CRPP_Vector VoUlb = new CRPP_Vector((float)(_offsetx + TopOffset.X + slL), (float)(_offsety + TopOffset.Y + (slHt) / 2), (float)(TopOffset.Z + (slWt) / 2));
            CRPP_Vector VoUlf = new CRPP_Vector((float)(_offsetx + TopOffset.X + slL), (float)(_offsety + TopOffset.Y - (slHt) / 2), (float)(TopOffset.Z + (slWt) / 2));
            CRPP_Vector VoUrf = new CRPP_Vector((float)(_offsetx + TopOffset.X + slL), (float)(_offsety + TopOffset.Y - (slHt) / 2), (float)(TopOffset.Z - (slWt) / 2));
            CRPP_Vector VoUrb = new CRPP_Vector((float)(_offsetx + TopOffset.X + slL), (float)(_offsety + TopOffset.Y + (slHt) / 2), (float)(TopOffset.Z - (slWt) / 2));
            // This second corner set uses the unshrunk Length, widths and depths. These corners
            // feed only Vo_Unity when XisCenter is true.
            CRPP_Vector VoLbb = new CRPP_Vector((float)(_offsetx + BaseOffset.X), (float)(_offsety + BaseOffset.Y + (BaseDepth) / 2), (float)(BaseOffset.Z + (BaseWidth) / 2));
            CRPP_Vector VoLbf = new CRPP_Vector((float)(_offsetx + BaseOffset.X), (float)(_offsety + BaseOffset.Y - (BaseDepth) / 2), (float)(BaseOffset.Z + (BaseWidth) / 2));
            CRPP_Vector VoLtf = new CRPP_Vector((float)(_offsetx + BaseOffset.X), (float)(_offsety + BaseOffset.Y - (BaseDepth) / 2), (float)(BaseOffset.Z - (BaseWidth) / 2));
            CRPP_Vector VoLtb = new CRPP_Vector((float)(_offsetx + BaseOffset.X), (float)(_offsety + BaseOffset.Y + (BaseDepth) / 2), (float)(BaseOffset.Z - (BaseWidth) / 2));
            CRPP_Vector VoUbb = new CRPP_Vector((float)(_offsetx + TopOffset.X + Length), (float)(_offsety + TopOffset.Y + (TopDepth) / 2), (float)(TopOffset.Z + (TopWidth) / 2));
            CRPP_Vector VoUbf = new CRPP_Vector((float)(_offsetx + TopOffset.X + Length), (float)(_offsety + TopOffset.Y - (TopDepth) / 2), (float)(TopOffset.Z + (TopWidth) / 2));
            CRPP_Vector VoUtf = new CRPP_Vector((float)(_offsetx + TopOffset.X + Length), (float)(_offsety + TopOffset.Y - (TopDepth) / 2), (float)(TopOffset.Z - (TopWidth) / 2));
            CRPP_Vector VoUtb = new CRPP_Vector((float)(_offsetx + TopOffset.X + Length), (float)(_offsety + TopOffset.Y + (TopDepth) / 2), (float)(TopOffset.Z - (TopWidth) / 2));

            // For Shape 1 the two +Y corners of each face share one Z, so the +Y edge is a single
            // line. The bars drawn between them have zero length.
            if (Shape == 1)
            {
                VoLtb.Z = BaseOffset.Z;
                VoLbb.Z = BaseOffset.Z;
                VoUbb.Z = TopOffset.Z;
                VoUtb.Z = TopOffset.Z;
                VoLlb.Z = BaseOffset.Z;
                VoLrb.Z = BaseOffset.Z;
                VoUlb.Z = TopOffset.Z;
                VoUrb.Z = TopOffset.Z;
            }
            // The solid style skips all bar cubes and builds one box spanning 0 to Length. Its
            // back faces follow the base offsets and its front faces follow the top offsets.
            if (LatticeStyle == "solid")
            {
                CrppPrim_Box newObj = new CrppPrim_Box();
                newObj.Color = Color;
                newObj.X = (float)(Length / 2);
                newObj.Length = (float)(Length);
                newObj.Width = (float)(BaseWidth);
                newObj.Depth = (float)(BaseDepth);
                newObj.BackBottomOffset.Y = BaseOffset.Y;
                newObj.BackTopOffset.Y = BaseOffset.Y;
                newObj.BackLeftOffset.Z = BaseOffset.Z;
                newObj.BackRightOffset.Z = BaseOffset.Z;

                newObj.FrontBottomOffset.Y = TopOffset.Y;
                newObj.FrontTopOffset.Y = TopOffset.Y;
                newObj.FrontLeftOffset.Z = TopOffset.Z;
                newObj.FrontRightOffset.Z = TopOffset.Z;

                // Spreads the front face by half the size difference on each side. Example:
                // BaseDepth 2 and TopDepth 1 with zero offsets give FrontTopOffset.Y −0.5 and
                // FrontBottomOffset.Y +0.5.
                newObj.FrontTopOffset.Y += (TopDepth - BaseDepth) / 2;
                newObj.FrontBottomOffset.Y -= (TopDepth - BaseDepth) / 2;
                newObj.FrontRightOffset.Z += (TopWidth - BaseWidth) / 2;
                newObj.FrontLeftOffset.Z -= (TopWidth - BaseWidth) / 2;

                Array.Resize(ref SubObject_Unity, SubObject_Unity.Length + 1 + 1);
                SubObject_Unity[SubObject_Unity.Length - 1] = newObj;
            }
            else
            {
                // The four longitudinal edges of the frame, each running from a base corner to the
                // matching top corner.
                AddLatticeMainBar_Unity(VoLlb, VoUlb);
                AddLatticeMainBar_Unity(VoLlf, VoUlf);
                AddLatticeMainBar_Unity(VoLrf, VoUrf);
                AddLatticeMainBar_Unity(VoLrb, VoUrb);
                if (DrawBottom)
                {
                    // Closes the base-end rectangle. These bars are skipped when DrawBottom is
                    // false.
                    AddLatticeMainBar_Unity(VoLlb, VoLlf);
                    AddLatticeMainBar_Unity(VoLlf, VoLrf);
                    AddLatticeMainBar_Unity(VoLrf, VoLrb);
                    AddLatticeMainBar_Unity(VoLrb, VoLlb);
                }
                // Closes the top-end rectangle. This is always drawn.
                AddLatticeMainBar_Unity(VoUlb, VoUlf);
                AddLatticeMainBar_Unity(VoUlf, VoUrf);
                AddLatticeMainBar_Unity(VoUrf, VoUrb);
                AddLatticeMainBar_Unity(VoUrb, VoUlb);


                if (LatticeStyle != "none")
                {
                    // By default, bars advance along X. The frame has already been drawn when this
                    // runs.
                    var LatticeType = "X";
                    float LatticeMax = slL;
                    // Y or Z stepping is considered only for a centred section whose two faces
                    // match. The cross dimension must also be longer than the length. Example: slL
                    // 2, slW 5, slH 4 gives "Z".
                    if (XisCenter & slWt == slWb & slHt == slHb)
                    {
                        if (slWt > LatticeMax) { LatticeMax = slWt; LatticeType = "Z"; }
                        if (slWb > LatticeMax) { LatticeMax = slWb; LatticeType = "Z"; }
                        if (slHt > LatticeMax) { LatticeMax = slHt; LatticeType = "Y"; }
                        if (slHb > LatticeMax) { LatticeMax = slHb; LatticeType = "Y"; }
                    }
                    float stepX = 0;
                    float stepY = 0;
                    float stepZ = 0;
                    float slopeY = 0;
                    float slopeZ = 0;
                    switch (LatticeType ?? "")
                    {
                        case "X":
                            bool startAtTop = false;
                            if (BarSpacing > 0)
                            {
                                stepX = BarSpacing;
                            }
                            else
                            {
                                // When the base face is shallower than the top, the walk starts at
                                // the top end and steps back toward the base. The spacing estimate
                                // is the mean of that face's width and depth, or the width alone
                                // for "nosides".
                                if (slHb < slHt)
                                {
                                    startAtTop = true;
                                    stepX = (slWt + slHt) / 2;
                                    if (LatticeStyle == "nosides")
                                    {
                                        stepX = slWt;
                                    }
                                }
                                else
                                {
                                    startAtTop = false;
                                    stepX = (slWb + slHb) / 2;
                                    if (LatticeStyle == "nosides")
                                    {
                                        stepX = slWb;
                                    }
                                }
                            }
                            // Guards the division below against a zero or negative step, which
                            // shrunk or empty dimensions can produce.
                            if (stepX <= 0) { stepX = 1; }
                            // The factor 1.9 gives roughly two bars per spacing. Example: slL 10
                            // with step 2 gives Math.Round(9.5), which is 10 because .NET rounds
                            // ties to even.
                            int NumBarsX = (int)Math.Round(slL * 1.9 / stepX);
                            // A count of zero skips the loop, so no lattice bars are added.
                            if (NumBarsX > 0)
                            {
                                // Including TopOffset.X makes the last station reach the top face.
                                // stepY and stepZ grow each side by half the face difference per
                                // bar. The slopes move the centre line from BaseOffset to
                                // TopOffset. Example: depth 2 to 4 over 10 bars adds 0.1 per side
                                // each step.
                                stepX = (slL + TopOffset.X) / NumBarsX;
                                stepY = ((slHt - slHb) / NumBarsX / 2);
                                stepZ = ((slWt - slWb) / NumBarsX / 2);
                                slopeY = (TopOffset.Y - BaseOffset.Y) / NumBarsX / 1;
                                slopeZ = (TopOffset.Z - BaseOffset.Z) / NumBarsX / 1;
                            }
                            // Walking from the top end back toward the base needs every increment
                            // reversed.
                            if (startAtTop)
                            {
                                stepX = -stepX;
                                stepY = -stepY;
                                stepZ = -stepZ;
                                slopeY = -slopeY;
                                slopeZ = -slopeZ;
                            }
                            {
                                CRPP_Vector curLb = new CRPP_Vector();
                                CRPP_Vector curLf = new CRPP_Vector();
                                CRPP_Vector curRf = new CRPP_Vector();
                                CRPP_Vector curRb = new CRPP_Vector();
                                CRPP_Vector nextLb = new CRPP_Vector();
                                CRPP_Vector nextLf = new CRPP_Vector();
                                CRPP_Vector nextRf = new CRPP_Vector();
                                CRPP_Vector nextRb = new CRPP_Vector();
                                // True unless the style is "nosides". When true, diagonals are
                                // drawn on the ±Z faces. "nosides" instead places straight struts
                                // across those faces at every even station.
                                bool NoDiagonal = LatticeStyle != "nosides";
                                if (startAtTop)
                                {
                                    curLb.SetEqualTo(VoUlb);
                                    curLf.SetEqualTo(VoUlf);
                                    curRf.SetEqualTo(VoUrf);
                                    curRb.SetEqualTo(VoUrb);
                                }
                                else
                                {
                                    curLb.SetEqualTo(VoLlb);
                                    curLf.SetEqualTo(VoLlf);
                                    curRf.SetEqualTo(VoLrf);
                                    curRb.SetEqualTo(VoLrb);
                                }
                                for (int i = 1; i <= NumBarsX; i++)
                                {
                                    // Each corner moves outward by its own signs: +Y corners gain
                                    // stepY and −Y corners lose it, while +Z corners gain stepZ
                                    // and −Z corners lose it. The face therefore widens or narrows
                                    // as it travels.
                                    nextLb.SetEqualTo(curLb);
                                    nextLb.X = nextLb.X + stepX;
                                    nextLb.Y = nextLb.Y + stepY;
                                    nextLb.Z = nextLb.Z + stepZ;
                                    nextLf.SetEqualTo(curLf);
                                    nextLf.X = nextLf.X + stepX;
                                    nextLf.Y = nextLf.Y - stepY;
                                    nextLf.Z = nextLf.Z + stepZ;
                                    nextRf.SetEqualTo(curRf);
                                    nextRf.X = nextRf.X + stepX;
                                    nextRf.Y = nextRf.Y - stepY;
                                    nextRf.Z = nextRf.Z - stepZ;
                                    nextRb.SetEqualTo(curRb);
                                    nextRb.X = nextRb.X + stepX;
                                    nextRb.Y = nextRb.Y + stepY;
                                    nextRb.Z = nextRb.Z - stepZ;
                                    nextLb.Y = nextLb.Y + slopeY;
                                    nextLf.Y = nextLf.Y + slopeY;
                                    nextRf.Y = nextRf.Y + slopeY;
                                    nextRb.Y = nextRb.Y + slopeY;
                                    nextLb.Z = nextLb.Z + slopeZ;
                                    nextLf.Z = nextLf.Z + slopeZ;
                                    nextRf.Z = nextRf.Z + slopeZ;
                                    nextRb.Z = nextRb.Z + slopeZ;
                                    // A test for even i: 2/2.0 equals Math.Round(1.0), while 3/2.0
                                    // = 1.5 rounds to 2 and does not match. Even and odd stations
                                    // run the diagonals in opposite directions, which makes the
                                    // zigzag.
                                    if (i / 2.0 == (int)Math.Round(i / 2.0))
                                    {
                                        if (NoDiagonal)
                                        {
                                            AddLatticeBar_Unity(curLb, nextLf);
                                            AddLatticeBar_Unity(curRf, nextRb);
                                        }
                                        else
                                        {
                                            AddLatticeBar_Unity(curLb, curLf);
                                            AddLatticeBar_Unity(curRf, curRb);
                                        }
                                        // The +Y face diagonal is skipped for Shape 1, because
                                        // that face has collapsed to a line.
                                        if (Shape != 1) { AddLatticeBar_Unity(curLb, nextRb); }
                                        AddLatticeBar_Unity(curRf, nextLf);
                                    }
                                    else
                                    {
                                        // Odd stations mirror the even ones. The ±Z face diagonals
                                        // start from the −Y and −Z corners instead.
                                        if (NoDiagonal)
                                        {
                                            AddLatticeBar_Unity(curLf, nextLb);
                                            AddLatticeBar_Unity(curRb, nextRf);
                                        }
                                        if (Shape != 1) { AddLatticeBar_Unity(curRb, nextLb); }
                                        AddLatticeBar_Unity(curLf, nextRf);
                                    }
                                    // The next station becomes the current one, so consecutive
                                    // bars share end points.
                                    curLb.SetEqualTo(nextLb);
                                    curLf.SetEqualTo(nextLf);
                                    curRf.SetEqualTo(nextRf);
                                    curRb.SetEqualTo(nextRb);
                                }
                            }
                            break;
                        case "Y":
                            // Y stepping walks the −Y face rectangle upward. It adds ±Z face
                            // diagonals and base-end and top-end cross diagonals at each step.
                            if (BarSpacing > 0)
                            {
                                stepY = BarSpacing;
                            }
                            else
                            {
                                // Without BarSpacing, the estimate averages the base width and the
                                // length. The count then uses slHt with the same 1.9 factor as the
                                // X case.
                                stepY = (slWb + slL) / 2;
                            }
                            if (stepY <= 0) { stepY = 1; }
                            int NumBarsY = (int)Math.Round(slHt * 1.9 / stepY);
                            if (NumBarsY > 0)
                            {
                                stepX = 0;
                                // Only Y advances, so the ± signs on stepX and stepZ below add
                                // zero.
                                stepY = slHt / NumBarsY;
                                stepZ = 0;
                            }
                            {
                                CRPP_Vector curA = new CRPP_Vector();
                                CRPP_Vector curB = new CRPP_Vector();
                                CRPP_Vector curC = new CRPP_Vector();
                                CRPP_Vector curD = new CRPP_Vector();
                                CRPP_Vector nextA = new CRPP_Vector();
                                CRPP_Vector nextB = new CRPP_Vector();
                                CRPP_Vector nextC = new CRPP_Vector();
                                CRPP_Vector nextD = new CRPP_Vector();
                                // Corners A to D are the −Y corners in the order base +Z, top +Z,
                                // top −Z, base −Z.
                                curA.SetEqualTo(VoLlf);
                                curB.SetEqualTo(VoUlf);
                                curC.SetEqualTo(VoUrf);
                                curD.SetEqualTo(VoLrf);
                                for (int i = 1; i <= NumBarsY; i++)
                                {
                                    nextA.SetEqualTo(curA);
                                    nextA.X = nextA.X + stepX;
                                    nextA.Y = nextA.Y + stepY;
                                    nextA.Z = nextA.Z + stepZ;
                                    nextB.SetEqualTo(curB);
                                    nextB.X = nextB.X + stepX;
                                    nextB.Y = nextB.Y + stepY;
                                    nextB.Z = nextB.Z - stepZ;
                                    nextC.SetEqualTo(curC);
                                    nextC.X = nextC.X - stepX;
                                    nextC.Y = nextC.Y + stepY;
                                    nextC.Z = nextC.Z - stepZ;
                                    nextD.SetEqualTo(curD);
                                    nextD.X = nextD.X - stepX;
                                    nextD.Y = nextD.Y + stepY;
                                    nextD.Z = nextD.Z + stepZ;
                                    // Even steps run A→B′, C→D′, A→D′ and C→B′, while odd steps
                                    // start from B and D. Alternating the start corner makes each
                                    // face zigzag.
                                    if (i / 2.0 == (int)Math.Round(i / 2.0))
                                    {
                                        AddLatticeBar_Unity(curA, nextB);
                                        AddLatticeBar_Unity(curC, nextD);
                                        AddLatticeBar_Unity(curA, nextD);
                                        AddLatticeBar_Unity(curC, nextB);
                                    }
                                    else
                                    {
                                        AddLatticeBar_Unity(curB, nextA);
                                        AddLatticeBar_Unity(curD, nextC);
                                        AddLatticeBar_Unity(curD, nextA);
                                        AddLatticeBar_Unity(curB, nextC);
                                    }
                                    curA.SetEqualTo(nextA);
                                    curB.SetEqualTo(nextB);
                                    curC.SetEqualTo(nextC);
                                    curD.SetEqualTo(nextD);
                                }
                            }
                            break;
                        case "Z":
                            // Z stepping walks the −Z face rectangle toward +Z. It adds ±Y face
                            // diagonals and end-face diagonals.
                            if (BarSpacing > 0)
                            {
                                stepZ = BarSpacing;
                            }
                            else
                            {
                                stepZ = (slHb + slL) / 2;
                            }
                            if (stepZ <= 0) { stepZ = 1; }
                            // The same count rule as the X case, applied to the top width.
                            // Example: slWt 6 with step 3 gives Math.Round(3.8) = 4, and the
                            // re-divided step becomes 1.5.
                            int NumBarsZ = (int)Math.Round((double)(slWt * 1.9 / stepZ));
                            if (NumBarsZ > 0)
                            {
                                stepX = 0;
                                stepY = 0;
                                stepZ = (slWt / NumBarsZ);
                            }
                            {
                                CRPP_Vector curA = new CRPP_Vector();
                                CRPP_Vector curB = new CRPP_Vector();
                                CRPP_Vector curC = new CRPP_Vector();
                                CRPP_Vector curD = new CRPP_Vector();
                                CRPP_Vector nextA = new CRPP_Vector();
                                CRPP_Vector nextB = new CRPP_Vector();
                                CRPP_Vector nextC = new CRPP_Vector();
                                CRPP_Vector nextD = new CRPP_Vector();
                                // Corners A to D are the −Z corners in the order base −Y, top −Y,
                                // top +Y, base +Y.
                                curA.SetEqualTo(VoLrf);
                                curB.SetEqualTo(VoUrf);
                                curC.SetEqualTo(VoUrb);
                                curD.SetEqualTo(VoLrb);
                                for (int bar = 1; bar <= NumBarsZ; bar++)
                                {
                                    nextA.SetEqualTo(curA);
                                    nextA.X = nextA.X + stepX;
                                    nextA.Y = nextA.Y + stepY;
                                    nextA.Z = nextA.Z + stepZ;
                                    nextB.SetEqualTo(curB);
                                    nextB.X = nextB.X + stepX;
                                    nextB.Y = nextB.Y - stepY;
                                    nextB.Z = nextB.Z + stepZ;
                                    nextC.SetEqualTo(curC);
                                    nextC.X = nextC.X - stepX;
                                    nextC.Y = nextC.Y - stepY;
                                    nextC.Z = nextC.Z + stepZ;
                                    nextD.SetEqualTo(curD);
                                    nextD.X = nextD.X - stepX;
                                    nextD.Y = nextD.Y + stepY;
                                    nextD.Z = nextD.Z + stepZ;
                                    // Even and odd steps alternate the start corner, as in the Y
                                    // case.
                                    if (bar / 2.0 == (int)Math.Round(bar / 2.0))
                                    {
                                        AddLatticeBar_Unity(curA, nextB);
                                        AddLatticeBar_Unity(curC, nextD);
                                        AddLatticeBar_Unity(curA, nextD);
                                        AddLatticeBar_Unity(curC, nextB);
                                    }
                                    else
                                    {
                                        AddLatticeBar_Unity(curB, nextA);
                                        AddLatticeBar_Unity(curD, nextC);
                                        AddLatticeBar_Unity(curD, nextA);
                                        AddLatticeBar_Unity(curB, nextC);
                                    }
                                    curA.SetEqualTo(nextA);
                                    curB.SetEqualTo(nextB);
                                    curC.SetEqualTo(nextC);
                                    curD.SetEqualTo(nextD);
                                }
                            }
                            break;
                    }
                }
            }
            if (XisCenter)
            {
                // Index 0 is left unassigned, and the eight outer corners fill slots 1 to 8. Those
                // outer corners come from the unshrunk dimensions.
                Vo_Unity = new CRPP_Vector[9];
                Vo_Unity[1] = VoLtf;
                Vo_Unity[2] = VoUtf;
                Vo_Unity[3] = VoUbf;
                Vo_Unity[4] = VoLbf;
                Vo_Unity[5] = VoLtb;
                Vo_Unity[6] = VoUtb;
                Vo_Unity[7] = VoUbb;
                Vo_Unity[8] = VoLbb;
            }



            // Runs last, after SubObject_Unity has been rebuilt above.
            InitSubObjectVectors_Unity();
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Set this before any rebuild. A null value attaches new bars at the scene root, because
    /// Transform.SetParent accepts null.
    /// </summary>
    public Transform Parent
    {
        get
        {
            return m_parentTarget;
        }
        set
        {
            m_parentTarget = value;
        }
    }

    /// <summary>
    /// Creates a unit cube stretched along its local X to the distance from V1 to V2. Its Y and Z
    /// scale equal the main bar diameter. It is centred at the segment midpoint in Parent's local
    /// space and rotated to lie along the segment.
    /// </summary>
    private void AddLatticeMainBar_Unity(CRPP_Vector V1, CRPP_Vector V2)
    {
        try
        {
            // We will need to make barrels between point 1 and 2
            GameObject node = GameObject.CreatePrimitive(PrimitiveType.Cube);
            Vector3 P1 = new Vector3(V1.X, V1.Y, V1.Z);
            Vector3 P2 = new Vector3(V2.X, V2.Y, V2.Z);

            float scale = Vector3.Distance(P1, P2);

            // Elevation of the segment above the horizontal, from atan2(dy, horizontal distance).
            // Example: V1 (0,0,0) to V2 (3,4,0) gives about 53.13, a length of 5 and a midpoint of
            // (1.5,2,0).
            float TerrainAngle = (float)(Utils.ToDegrees(Math.Atan2(V2.Y - V1.Y, Math.Sqrt(Math.Pow(V2.X - V1.X, 2) + Math.Pow(V2.Z - V1.Z, 2)))));

            // Now calculate rotation from north point of view
            float BearingAngle = (float)(Utils.ToDegrees(Math.Atan2(V2.Z - V1.Z, V2.X - V1.X)));

            // Negative elevations are shifted into the 270–360 range before the test below.
            if (TerrainAngle < 0)
                TerrainAngle += 360;
            if (TerrainAngle > 90 & TerrainAngle < 270)
                BearingAngle += 180;
            Debug.Log(name + " angle: " + TerrainAngle + " rotation: " + BearingAngle);
            float OutOfPlaneScale = m_MainBarRadius * 2;
            float HypotenusePlaneScale = m_MainBarRadius * 2;
            Vector3 Offeset = new Vector3(((V1.X) + (V2.X)) / 2, ((V1.Y) + (V2.Y)) / 2, ((V1.Z) + (V2.Z)) / 2);
            // SetParent uses its default of keeping the world transform. The position is then
            // reassigned as a local midpoint.
            node.transform.position = Vector3.zero;
            node.transform.localScale = new Vector3(scale, HypotenusePlaneScale, OutOfPlaneScale);
            node.transform.SetParent(Parent);
            node.transform.localPosition = Offeset;
            // Rotate works in the cube's own space. Here it pitches about forward first, then
            // turns about its local up by the negative heading.
            node.transform.Rotate(Vector3.forward, TerrainAngle);
            node.transform.Rotate(Vector3.up, -BearingAngle);
            latticeSections.Add(node);
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Same construction as AddLatticeMainBar_Unity, but with the lattice bar diameter. The two
    /// rotations are applied in the opposite order.
    /// </summary>
    private void AddLatticeBar_Unity(CRPP_Vector V1, CRPP_Vector V2)
    {
        try
        {
            // We will need to make barrels between point 1 and 2
            GameObject node = GameObject.CreatePrimitive(PrimitiveType.Cube);
            Vector3 P1 = new Vector3(V1.X, V1.Y, V1.Z);
            Vector3 P2 = new Vector3(V2.X, V2.Y, V2.Z);
            float scale = Vector3.Distance(P1, P2);

            float TerrainAngle = (float)(Utils.ToDegrees(Math.Atan2(V2.Y - V1.Y, Math.Sqrt(Math.Pow(V2.X - V1.X, 2) + Math.Pow(V2.Z - V1.Z, 2)))));

            // Now calculate rotation from north point of view
            float BearingAngle = (float)(Utils.ToDegrees(Math.Atan2(V2.Z - V1.Z, V2.X - V1.X)));

            if (TerrainAngle < 0)
                TerrainAngle += 360;
            if (TerrainAngle > 90 & TerrainAngle < 270)
                BearingAngle += 180;
            Debug.Log(name + " angle: " + TerrainAngle + " rotation: " + BearingAngle);
            float OutOfPlaneScale = m_LatticeBarRadius * 2;
            float HypotenusePlaneScale = m_LatticeBarRadius * 2;
            Vector3 Offeset = new Vector3(((V1.X) + (V2.X)) / 2, ((V1.Y) + (V2.Y)) / 2, ((V1.Z) + (V2.Z)) / 2);
            node.transform.position = Vector3.zero;
            node.transform.localScale = new Vector3(scale, HypotenusePlaneScale, OutOfPlaneScale);
            node.transform.SetParent(Parent);
            node.transform.localPosition = Offeset;
            // Turning by the negative heading first swings the cube's X axis onto the segment's
            // horizontal direction. Pitching about the new local forward then tilts it by the
            // elevation, so X lies along V1→V2.
            node.transform.Rotate(Vector3.up, -BearingAngle);
            node.transform.Rotate(Vector3.forward, TerrainAngle);
            latticeSections.Add(node);

        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Set a single variable from string
    /// </summary>
    /// <param name="sVariable">The variable name</param>
    /// <param name="sValue">The variable value</param>
    /// <param name="CustomColors">Colors object</param>
    public override void SetVariable(string sVariable, string sValue, Color CustomColors)
    {
        try
        {
            // Keys match without regard to case, and unknown keys are ignored. A bad number or
            // boolean throws inside a case and is swallowed, so that key keeps its old value.
            switch ((sVariable).ToString().ToLower() ?? "")
            {
                case "name":
                    Name = sValue;
                    break;
                case "description":
                    Description = sValue;
                    break;
                case "color":
                    // Keeps the raw hex text alongside the parsed Color.
                    strColor = sValue;
                    Color = ColorUtil.ColorFromHex(sValue);
                    break;
                case "x":
                    X = System.Convert.ToSingle(sValue);
                    break;
                case "y":
                    Y = System.Convert.ToSingle(sValue);
                    break;
                case "z":
                    Z = System.Convert.ToSingle(sValue);
                    break;
                case "level":
                    Level = CRPP_BaseObject.GetLevelFromString(sValue);
                    break;
                case "requires":
                    Requires = sValue;
                    break;
                case "ignorecollisions":
                    IgnoreCollisions = System.Convert.ToBoolean(sValue);
                    break;
                case "showdim1":
                case "showlength":
                    ShowDim1 = System.Convert.ToBoolean(sValue);
                    break;
                case "showdim2":
                case "showwidth":
                    ShowDim2 = System.Convert.ToBoolean(sValue);
                    break;
                case "showdim3":
                case "showdepth":
                    ShowDim3 = System.Convert.ToBoolean(sValue);
                    break;
                case "showdim4":
                    ShowDim4 = System.Convert.ToBoolean(sValue);
                    break;

                case "xiscenter":
                    XisCenter = System.Convert.ToBoolean(sValue);
                    break;
                case "latticestyle":
                    LatticeStyle = sValue;
                    break;
                case "shape":
                    Shape = System.Convert.ToInt32(sValue);
                    break;
                case "angle":
                    Angle = System.Convert.ToSingle(sValue);
                    break;
                case "rotation":
                    Rotation = System.Convert.ToSingle(sValue);
                    break;
                case "length":
                    Length = System.Convert.ToSingle(sValue);
                    break;
                case "basedepth":
                    BaseDepth = System.Convert.ToSingle(sValue);
                    break;
                case "basewidth":
                    BaseWidth = System.Convert.ToSingle(sValue);
                    break;

                case "baseoffsetx":
                    // This component write goes through the property getter into the shared
                    // vector, so the setter's change check never runs.
                    BaseOffset.X = System.Convert.ToSingle(sValue);
                    break;
                case "baseoffsety":
                    BaseOffset.Y = System.Convert.ToSingle(sValue);
                    break;
                case "baseoffsetz":
                    BaseOffset.Z = System.Convert.ToSingle(sValue);
                    break;

                case "topdepth":
                    TopDepth = System.Convert.ToSingle(sValue);
                    break;
                case "topwidth":
                    TopWidth = System.Convert.ToSingle(sValue);
                    break;
                case "topoffsetx":
                    TopOffset.X = System.Convert.ToSingle(sValue);
                    break;
                case "topoffsety":
                    TopOffset.Y = System.Convert.ToSingle(sValue);
                    break;
                case "topoffsetz":
                    TopOffset.Z = System.Convert.ToSingle(sValue);
                    break;

                case "mainbarradius":
                    MainBarRadius = System.Convert.ToSingle(sValue);
                    break;
                case "latticebarradius":
                    LatticeBarRadius = System.Convert.ToSingle(sValue);
                    break;
                case "drawbottom":
                    DrawBottom = System.Convert.ToBoolean(sValue);
                    break;
                case "barspacing":
                    BarSpacing = System.Convert.ToSingle(sValue);
                    break;
                // Sets both faces to the same depth. If the value does not parse, TopDepth fails
                // first and neither depth changes.
                case "depth":
                case "height":
                    TopDepth = System.Convert.ToSingle(sValue);
                    BaseDepth = System.Convert.ToSingle(sValue);
                    break;
                case "width":
                    TopWidth = System.Convert.ToSingle(sValue);
                    BaseWidth = System.Convert.ToSingle(sValue);
                    break;
                // When X is not the centre, it is the start of the section, so half the current
                // Length is subtracted. Example: 10 with Length 4 gives X 8. Length must already
                // be set when this key is read.
                case "center x":
                    if (XisCenter)
                    {
                        X = System.Convert.ToSingle(sValue);
                    }
                    else
                    {
                        X = (float)(System.Convert.ToDouble(sValue) - (Length / 2));
                    }
                    break;
                case "center z":
                    Z = System.Convert.ToSingle(sValue);
                    break;
                case "center y":
                    Y = System.Convert.ToSingle(sValue);
                    break;
                // X and Y are converted the same way. Example: bottom 0 with BaseDepth 3 gives Y
                // 1.5, so BaseDepth has to be set first.
                case "bottom":
                    Y = (float)(System.Convert.ToDouble(sValue) + (BaseDepth / 2));
                    break;
            }
        }
        catch (Exception ex) { }
    }
    /// <summary>
    /// GetVariable from sVariable name
    /// </summary>
    /// <param name="sVariable">the variable name</param>
    /// <returns>Variable Value (string)</returns>
    public override object GetVariable(string sVariable)
    {
        try
        {
            // Values come back boxed in their own types. "color" returns the Color struct, not its
            // hex text.
            switch ((sVariable).ToString().ToLower() ?? "")
            {
                case "name":
                    return Name;
                case "description":
                    return Description;
                case "color":
                    return Color;
                case "x":
                    return X;
                case "y":
                    return Y;
                case "z":
                    return Z;
                case "level":
                    return Level;
                case "ignorecollisions":
                    return IgnoreCollisions;

                case "xiscenter":
                    return XisCenter;
                case "latticestyle":
                    return LatticeStyle;
                case "shape":
                    return Shape;
                case "angle":
                    return Angle;
                case "rotation":
                    return Rotation;
                case "length":
                    return Length;
                case "basedepth":
                    return BaseDepth;
                case "basewidth":
                    return BaseWidth;
                case "baseoffsetx":
                    return BaseOffset.X;
                case "baseoffsety":
                    return BaseOffset.Y;
                case "baseoffsetz":
                    return BaseOffset.Z;
                case "topdepth":
                    return TopDepth;
                case "topwidth":
                    return TopWidth;
                case "topoffsetx":
                    return TopOffset.X;
                case "topoffsety":
                    return TopOffset.Y;
                case "topoffsetz":
                    return TopOffset.Z;
                case "mainbarradius":
                    return MainBarRadius;
                case "latticebarradius":
                    return LatticeBarRadius;
                case "drawbottom":
                    return DrawBottom;
                case "barspacing":
                    return BarSpacing;

                // The combined keys report only the top face's value.
                case "depth":
                case "height":
                    return TopDepth;
                case "width":
                    return TopWidth;
                case "center x":
                    if (XisCenter)
                    {
                        return X;
                    }
                    // This inverts the SetVariable conversion. Example: X 8 with Length 4 returns
                    // 10.
                    return X + (Length / 2);
                case "center z":
                    return Z;
                case "center y":
                    return Y;
                case "bottom":
                    return Y - (BaseDepth / 2);
            }
            // Unknown keys and any exception both return an empty string.
            return "";
        }
        catch (Exception ex)
        {
            return "";
        }
    }
    /// <summary>
    /// Create a string for saving to file
    /// </summary>
    /// <param name="SB">A referenced string builder that will store the created string</param>
    /// <param name="strLead">A string for indenting the subobjects on a parent (normally empty)</param>
    public override void Save(ref System.Text.StringBuilder SB, string strLead = "")
    {

        try
        {
            // Length, width and height here come from the vector returned by
            // Utilities.GetObjectLHW, converted with ToMeters. They do not come from the stored
            // properties.
            Vector3 pos = base.transform.position.ToMeters();
            Vector3 lhw = Utilities.GetObjectLHW(gameObject).ToMeters();
            Vector3 rot = base.transform.localEulerAngles;
            float lngth = lhw.x;
            float wdth = lhw.z;
            float hght = lhw.y;
            // Rotation and Angle are taken from the local Euler Y and Z angles of the transform.
            float rotation = rot.y;
            float angle = rot.z;
            // The first line names the object kind under the key Shape. The numeric Shape value is
            // written later under the same key.
            SB.AppendLine(strLead + "Shape=Lattice Section");
            SaveBaseParameters(ref SB, strLead);
            SB.AppendLine(strLead + "XisCenter=" + XisCenter.ToString());
            SB.AppendLine(strLead + "LatticeStyle=" + LatticeStyle);
            SB.AppendLine(strLead + "Shape=" + Shape.ToString());
            SB.AppendLine(strLead + "Length=" + lngth.ToString());
            SB.AppendLine(strLead + "Angle=" + angle.ToString());
            SB.AppendLine(strLead + "Rotation=" + rotation.ToString());
            // BaseDepth and TopDepth both take hght, and BaseWidth and TopWidth both take wdth.
            // Offsets, radii, DrawBottom and BarSpacing come from the properties.
            SB.AppendLine(strLead + "BaseDepth=" + hght.ToString());
            SB.AppendLine(strLead + "BaseWidth=" + wdth.ToString());
            SB.AppendLine(strLead + "BaseOffsetX=" + BaseOffset.X.ToString());
            SB.AppendLine(strLead + "BaseOffsetY=" + BaseOffset.Y.ToString());
            SB.AppendLine(strLead + "BaseOffsetZ=" + BaseOffset.Z.ToString());
            SB.AppendLine(strLead + "TopDepth=" + hght.ToString());
            SB.AppendLine(strLead + "TopWidth=" + wdth.ToString());
            SB.AppendLine(strLead + "TopOffsetX=" + TopOffset.X.ToString());
            SB.AppendLine(strLead + "TopOffsetY=" + TopOffset.Y.ToString());
            SB.AppendLine(strLead + "TopOffsetZ=" + TopOffset.Z.ToString());
            SB.AppendLine(strLead + "MainBarRadius=" + MainBarRadius.ToString());
            SB.AppendLine(strLead + "LatticeBarRadius=" + LatticeBarRadius.ToString());
            SB.AppendLine(strLead + "DrawBottom=" + DrawBottom.ToString());
            SB.AppendLine(strLead + "BarSpacing=" + BarSpacing.ToString());
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Update the section size
    /// </summary>
    /// <param name="_length">Length in Meters</param>
    public void UpdateSize(float _length, float _topWidth, float _topDepth, float _baseWidth, float _baseDepth)
    {
        // Applies all five dimensions before one rebuild, so the bars are regenerated once instead
        // of after each value.
        Length = _length;
        TopWidth = _topWidth;
        TopDepth = _topDepth;
        BaseWidth = _baseWidth;
        BaseDepth = _baseDepth;
        InitVectors();
    }

    public void UpdateAngle(float angle)
    {
        // Stores the angle and rebuilds.
        Angle = angle;
        InitVectors();
    }
    public void UpdateRotation(float rotation)
    {
        // Stores the rotation and rebuilds.
        Rotation = rotation;
        InitVectors();
    }

}
