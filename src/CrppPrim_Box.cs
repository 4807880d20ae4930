/*
 * Models a box as eight corner points built from a center, three sizes, three angles in degrees
 * and thirteen offset vectors, and adds string-keyed access and a line-based save format. Each
 * constructor first marks the object as existing and calls DimVectors(8, true), then fills center,
 * size and orientation from one kind of input: center and sizes, a bottom and top point, a base
 * point plus direction, or two end points. InitVectors builds the local corners, adds the offsets
 * and transforms them by the center and angles; InitVectors_Unity builds the same corners without
 * that transform. SetVariable and GetVariable map lowercase keys to properties, and Save writes
 * Key=Value lines such as Length=2 or TopOffsetX=1, taking size and angles from the Unity
 * transform rather than the fields.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class CrppPrim_Box : CRPP_BaseObject
{
    /// <summary>
    /// Box extents, used only halved: InitVectors spreads Length on local X, Depth on local Y and
    /// Width on local Z, each centered on the origin before rotation.
    /// </summary>
    private float _Length;
    private float _Width;
    private float _Depth;
    /// <summary>
    /// Degrees; InitVectors converts _Rotation and _Angle to radians with Utils.ToRadians before
    /// building the transform.
    /// </summary>
    private float _Rotation;
    private float _Angle;
    private bool _IsGlass;
    private float _Transparency;
    /// <summary>
    /// Set by the ImageFile setter when a non-empty file name is replaced by null or an empty
    /// string.
    /// </summary>
    private bool RemoveImageFromScene;
    private bool _ImageOnSides;
    /// <summary>
    /// Starts as an empty string; the ImageFile setter treats null and "" as equal when deciding
    /// whether the name changed.
    /// </summary>
    private string _ImageFile = "";

    public float Length { get => _Length; 
        set {
              _Length = value; } 
    }
    public float Width { get => _Width; set { _Width = value;  } }
    public float Depth { get => _Depth; set { _Depth = value; } }
    public float RotationX { get; set; }
    public float Rotation { get => _Rotation; set { _Rotation = value;  } }
    public float Angle { get => _Angle; set { if (value != _Angle) { _Angle = value; } } }

    /// <summary>
    /// The setter replaces the stored vector only when a component differs. The getter returns the
    /// stored object itself, so code such as TopOffset.X = 1, used by a constructor and by
    /// SetVariable, changes the box's offset in place without going through the setter. InitVectors
    /// uses only the X and Z of TopOffset, shifting the four top corners sideways.
    /// </summary>
    public CRPP_Vector TopOffset
    {
        get => _TopOffset;
        set { if (value.X != _TopOffset.X || value.Y != _TopOffset.Y || value.Z != _TopOffset.Z) { _TopOffset = value; } }
    }
    private CRPP_Vector _TopOffset = new CRPP_Vector(0, 0, 0);
    /// <summary>
    /// The other twelve offsets follow the same pattern. InitVectors adds each one to the corners
    /// that share its name parts; for example, FrontBottomOffset moves V2 and V3.
    /// </summary>
    public CRPP_Vector FrontTopOffset
    {
        get => _FrontTopOffset;
        set { if (value.X != _FrontTopOffset.X || value.Y != _FrontTopOffset.Y || value.Z != _FrontTopOffset.Z) { _FrontTopOffset = value; } }
    }
    private CRPP_Vector _FrontTopOffset = new CRPP_Vector(0, 0, 0);
    public CRPP_Vector FrontBottomOffset
    {
        get => _FrontBottomOffset;
        set { if (value.X != _FrontBottomOffset.X || value.Y != _FrontBottomOffset.Y || value.Z != _FrontBottomOffset.Z) { _FrontBottomOffset = value; } }
    }
    private CRPP_Vector _FrontBottomOffset = new CRPP_Vector(0, 0, 0);

    public CRPP_Vector BackTopOffset
    {
        get => _BackTopOffset;
        set { if (value.X != _BackTopOffset.X || value.Y != _BackTopOffset.Y || value.Z != _BackTopOffset.Z) { _BackTopOffset = value; } }
    }
    private CRPP_Vector _BackTopOffset = new CRPP_Vector(0, 0, 0);
    public CRPP_Vector BackBottomOffset
    {
        get => _BackBottomOffset;
        set { if (value.X != _BackBottomOffset.X || value.Y != _BackBottomOffset.Y || value.Z != _BackBottomOffset.Z) { _BackBottomOffset = value; } }
    }
    private CRPP_Vector _BackBottomOffset = new CRPP_Vector(0, 0, 0);

    public CRPP_Vector TopRightOffset
    {
        get => _TopRightOffset;
        set { if (value.X != _TopRightOffset.X || value.Y != _TopRightOffset.Y || value.Z != _TopRightOffset.Z) { _TopRightOffset = value; } }
    }
    private CRPP_Vector _TopRightOffset = new CRPP_Vector(0, 0, 0);
    public CRPP_Vector TopLeftOffset
    {
        get => _TopLeftOffset;
        set { if (value.X != _TopLeftOffset.X || value.Y != _TopLeftOffset.Y || value.Z != _TopLeftOffset.Z) { _TopLeftOffset = value; } }
    }
    private CRPP_Vector _TopLeftOffset = new CRPP_Vector(0, 0, 0);
    public CRPP_Vector BottomRightOffset
    {
        get => _BottomRightOffset;
        set { if (value.X != _BottomRightOffset.X || value.Y != _BottomRightOffset.Y || value.Z != _BottomRightOffset.Z) { _BottomRightOffset = value; } }
    }
    private CRPP_Vector _BottomRightOffset = new CRPP_Vector(0, 0, 0);
    public CRPP_Vector BottomLeftOffset
    {
        get => _BottomLeftOffset;
        set { if (value.X != _BottomLeftOffset.X || value.Y != _BottomLeftOffset.Y || value.Z != _BottomLeftOffset.Z) { _BottomLeftOffset = value; } }
    }
    private CRPP_Vector _BottomLeftOffset = new CRPP_Vector(0, 0, 0);
    public CRPP_Vector FrontRightOffset
    {
        get => _FrontRightOffset;
        set { if (value.X != _FrontRightOffset.X || value.Y != _FrontRightOffset.Y || value.Z != _FrontRightOffset.Z) { _FrontRightOffset = value; } }
    }
    private CRPP_Vector _FrontRightOffset = new CRPP_Vector(0, 0, 0);
    public CRPP_Vector FrontLeftOffset
    {
        get => _FrontLeftOffset;
        set { if (value.X != _FrontLeftOffset.X || value.Y != _FrontLeftOffset.Y || value.Z != _FrontLeftOffset.Z) { _FrontLeftOffset = value; } }
    }
    private CRPP_Vector _FrontLeftOffset = new CRPP_Vector(0, 0, 0);
    public CRPP_Vector BackRightOffset
    {
        get => _BackRightOffset;
        set { if (value.X != _BackRightOffset.X || value.Y != _BackRightOffset.Y || value.Z != _BackRightOffset.Z) { _BackRightOffset = value; } }
    }
    private CRPP_Vector _BackRightOffset = new CRPP_Vector(0, 0, 0);

    public CRPP_Vector BackLeftOffset
    {
        get => _BackLeftOffset;
        set { if (value.X != _BackLeftOffset.X || value.Y != _BackLeftOffset.Y || value.Z != _BackLeftOffset.Z) { _BackLeftOffset = value; } }
    }
    private CRPP_Vector _BackLeftOffset = new CRPP_Vector(0, 0, 0);

    public bool IsGlass { get { return _IsGlass; } set { if (value != _IsGlass) { _IsGlass = value; } } }
    public float Transparency { get { return _Transparency; } set { if (value != _Transparency) { _Transparency = value; } } }
    /// <summary>
    /// The new value is always stored. The flag is raised only on a real change to null or empty:
    /// "a.png" to "" raises it, while "" to null does not, because both compare as "".
    /// </summary>
    public string ImageFile { get { return _ImageFile; } set { if ((value ?? "") != (_ImageFile ?? "") && string.IsNullOrEmpty(value)) RemoveImageFromScene = true; _ImageFile = value;} }
    public bool ImageOnSides { get { return _ImageOnSides; } set { _ImageOnSides = value; } }
   
    /// <summary>
    /// Sets Exists because InitVectors, InitVectors_Unity and CreateX3D return early without it.
    /// Calls DimVectors(8, true) before any geometry, because InitVectors writes corner indices 1
    /// to 8. All sizes stay 0 until set.
    /// </summary>
    public CrppPrim_Box()
    {
        try
        {
            Exists = true;
            DimVectors(8, true);
        }
        catch (Exception ex) { }
    }
    
    /// <summary>
    /// Takes the center and sizes directly. Any exception is caught and dropped, so fields assigned
    /// before the failure keep their values.
    /// </summary>
    public CrppPrim_Box(float CX, float CY, float CZ, float L, float W, float D, Color Color, bool IsGlass = false, bool ShrinkIfGlass = false)
    {
        try
        {
            Exists = true;
            DimVectors(8, true);
            X = CX;
            Y = CY;
            Z = CZ;
            Length = L;
            Width = W;
            Depth = D;
            this.Color = Color;
            this.strColor = Color.ToString();
            this.IsGlass = IsGlass;
            // The non-short-circuit & checks both flags. Each size loses 0.02 while the center
            // stays put, so L = 1 becomes 0.98 and every face moves 0.01 inward.
            if (IsGlass & ShrinkIfGlass) { 
                Length -= 0.02f; 
                Width -= 0.02f;
                Depth -= 0.02f;
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Same as the previous constructor, with the center read from the components of VC.
    /// </summary>
    public CrppPrim_Box(CRPP_Vector VC, float L, float W, float D, Color Color, bool IsGlass = false, bool ShrinkIfGlass = false)
    {
        try
        {
            Exists = true;
            DimVectors(8, true);
            X = VC.X;
            Y = VC.Y;
            Z = VC.Z;
            Length = L;
            Width = W;
            Depth = D;
            this.Color = Color;
            this.strColor = Color.ToString();
            this.IsGlass = IsGlass;
            if (IsGlass & ShrinkIfGlass)
            {
                Length -= 0.02f;
                Width -= 0.02f;
                Depth -= 0.02f;
            }
        }
        catch (Exception ex) { }
    }
    /// <summary>
    /// X and Z come from the bottom point, Y is the midpoint of the two heights, and Depth is the
    /// vertical span, which is negative if vTop lies below vBottom.
    /// </summary>
    public CrppPrim_Box(CRPP_Vector vBottom, CRPP_Vector vTop, float L, float W, Color Color, bool IsGlass = false, bool ShrinkIfGlass = false)
    {  // from exact bottom to exact top
        try
        {
            Exists = true;
            DimVectors(8, true);
            X = vBottom.X;
            Y = (vBottom.Y + vTop.Y) / 2;
            Z = vBottom.Z;
            Length = L;
            Width = W;
            Depth = vTop.Y - vBottom.Y;
            this.Color = Color;
            this.strColor = Color.ToString();
            this.IsGlass = IsGlass;
            // Only the horizontal shift of the top point goes into TopOffset, so the top face
            // slides over a bottom face centered at X and Z. For bottom (0,0,0) and top (1,4,0),
            // this gives Y = 2, Depth = 4 and TopOffset.X = 1. Shrinking afterwards changes Depth
            // but not the center already computed.
            this.TopOffset.X = vTop.X - vBottom.X;
            this.TopOffset.Z = vTop.Z - vBottom.Z;
            if (IsGlass & ShrinkIfGlass)
            {
                Length -= 0.02f;
                Width -= 0.02f;
                Depth -= 0.02f;
            }
        }
        catch (Exception ex) { }

    }
    /// <summary>
    /// The center lies half of L from vBase along a direction given by the angles, so vBase marks
    /// one end of the box's length.
    /// </summary>
    public CrppPrim_Box(CRPP_Vector vBase, float Angle, float Rotation, float L, float W, float D, Color Color, bool IsGlass = false, bool ShrinkIfGlass = false)
    { // from base to Stated Length
        try
        {
            Exists = true;
            DimVectors(8, true);
            // RotationX has not been assigned yet here, so it is 0: cos gives 1 and sin gives 0.
            // The center then stays at vBase.Z. For base (0,0,0), L = 2 and Angle = 90, the center
            // is about (0,1,0).
            X = vBase.X + ((L / 2) * (float)Math.Cos(Utils.ToRadians(RotationX)) * (float)Math.Cos(Utils.ToRadians(Angle)));
            Y = vBase.Y + ((L / 2) * (float)Math.Cos(Utils.ToRadians(RotationX)) * (float)Math.Sin(Utils.ToRadians(Angle)));
            Z = vBase.Z + ((L / 2) * (float)Math.Sin(Utils.ToRadians(RotationX)));
            this.Angle = Angle;
            // The Rotation argument only sets orientation for InitVectors; it does not enter the
            // center formula above.
            this.Rotation = Rotation;
            Length = L;
            Width = W;
            Depth = D;
            this.Color = Color;
            this.strColor = Color.ToString();
            this.IsGlass = IsGlass;
            if (IsGlass & ShrinkIfGlass)
            {
                Length -= 0.02f;
                Width -= 0.02f;
                Depth -= 0.02f;
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// The leading float only selects this overload over the previous one. Here RotationX is the
    /// parameter, so the center tilts with it: for base (0,0,0), L = 2, Angle = 0 and RotationX =
    /// 90, the center is about (0,0,1).
    /// </summary>
    public CrppPrim_Box(float dummy, CRPP_Vector vBase, float Angle, float RotationX, float L, float W, float D, Color Color, bool IsGlass = false, bool ShrinkIfGlass = false)
    { // from base to Stated Length
        try
        {
            Exists = true;
            DimVectors(8, true);
            X = vBase.X + ((L / 2) * (float)Math.Cos(Utils.ToRadians(RotationX)) * (float)Math.Cos(Utils.ToRadians(Angle)));
            Y = vBase.Y + ((L / 2) * (float)Math.Cos(Utils.ToRadians(RotationX)) * (float)Math.Sin(Utils.ToRadians(Angle)));
            Z = vBase.Z + ((L / 2) * (float)Math.Sin(Utils.ToRadians(RotationX)));
            this.Angle = Angle;
            this.RotationX = RotationX;
            Length = L;
            Width = W;
            Depth = D;
            this.Color = Color;
            this.strColor = Color.ToString();
            this.IsGlass = IsGlass;
            if (IsGlass & ShrinkIfGlass)
            {
                Length -= 0.02f;
                Width -= 0.02f;
                Depth -= 0.02f;
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// The int first argument only selects this overload. The box spans from V1 to V2, with W and D
    /// as its cross-section.
    /// </summary>
    public CrppPrim_Box(int dummy, CRPP_Vector V1, CRPP_Vector V2, float W, float D, Color Color, bool IsGlass = false, bool ShrinkIfGlass = false)
    {
        // narrow box (thin "ray" or cylinder) from point 1 to point 2
        try
        {
            Exists = true;
            DimVectors(8, true);

            Length = V1.DistanceFrom(V2);

            // Angle is the elevation in degrees above the XZ plane. Because the second Atan2
            // argument is never negative, it falls between -90 and 90. Rotation is the heading in
            // the XZ plane. For V1 (0,0,0) and V2 (3,4,0), this gives Length 5, Angle about 53.13,
            // Rotation 0 and center (1.5,2,0).
            Angle = (float)(Math.Atan2(V2.Y - V1.Y, Math.Sqrt(Math.Pow(V2.X - V1.X, 2) + Math.Pow(V2.Z - V1.Z, 2))) * 180 / Math.PI);
            Rotation = (float)(Math.Atan2(V2.Z - V1.Z, V2.X - V1.X) * 180 / Math.PI);

            // Negative elevations are moved up by 360, so -30 becomes 330.
            if (Angle < 0) Angle += 360;
            if ((Angle > 90) & (Angle < 270)) Rotation += 180;

            
                X = (V1.X + V2.X) / 2;
                Y = (V1.Y + V2.Y) / 2;
                Z = (V1.Z + V2.Z) / 2;
            

            Width = W;
            Depth = D;
            this.Color = Color;
            this.strColor = Color.ToString();
            this.IsGlass = IsGlass;
            if (IsGlass & ShrinkIfGlass)
            {
                // Shrinking happens after Length was taken from the distance, so a glass ray ends
                // 0.01 short of each point.
                Length -= 0.02f;
                Width -= 0.02f;
                Depth -= 0.02f;
            }
        }
        catch (Exception ex) { }

    }

    /// <summary>
    /// Recomputes the eight corner positions from the current fields, so it must run again after
    /// any size, offset, angle or center change. Does nothing when Exists is false.
    /// </summary>
    public override void InitVectors()
    {
        try
        {
            if (!Exists) return;

            // Slots 1 to 8 are used; slot 0 is not touched. V1 to V4 form the bottom (Y =
            // -Depth/2) and V5 to V8 the top (Y = +Depth/2). Going around, they are back-left,
            // front-left, front-right and back-right, where front is +X and right is +Z. For L =
            // 2, W = 1, D = 1 with no offsets, V1 is (-1,-0.5,-0.5).
            const int V1 = 1, V2 = 2, V3 = 3, V4 = 4, V5 = 5, V6 = 6, V7 = 7, V8 = 8;

            // calculate vectors before rotation            
            Vo[V1].X = (-Length / 2) + BottomLeftOffset.X + BackBottomOffset.X + BackLeftOffset.X;
            Vo[V1].Y = (-Depth / 2) + BottomLeftOffset.Y + BackBottomOffset.Y + BackLeftOffset.Y;
            Vo[V1].Z = (-Width / 2) + BottomLeftOffset.Z + BackBottomOffset.Z + BackLeftOffset.Z;

            Vo[V2].X = (Length / 2) + BottomLeftOffset.X + FrontBottomOffset.X + FrontLeftOffset.X;
            Vo[V2].Y = (-Depth / 2) + BottomLeftOffset.Y + FrontBottomOffset.Y + FrontLeftOffset.Y;
            Vo[V2].Z = (-Width / 2) + BottomLeftOffset.Z + FrontBottomOffset.Z + FrontLeftOffset.Z;

            Vo[V3].X = (Length / 2) + BottomRightOffset.X + FrontBottomOffset.X + FrontRightOffset.X;
            Vo[V3].Y = (-Depth / 2) + BottomRightOffset.Y + FrontBottomOffset.Y + FrontRightOffset.Y;
            Vo[V3].Z = (Width / 2) + BottomRightOffset.Z + FrontBottomOffset.Z + FrontRightOffset.Z;

            Vo[V4].X = (-Length / 2) + BottomRightOffset.X + BackBottomOffset.X + BackRightOffset.X;
            Vo[V4].Y = (-Depth / 2) + BottomRightOffset.Y + BackBottomOffset.Y + BackRightOffset.Y;
            Vo[V4].Z = (Width / 2) + BottomRightOffset.Z + BackBottomOffset.Z + BackRightOffset.Z;
                                
            // The top corners add TopOffset only in X and Z. Their height is Depth/2 plus the Y of
            // the other offsets they share.
            Vo[V5].X = (-Length / 2) + TopOffset.X + TopLeftOffset.X + BackTopOffset.X + BackLeftOffset.X;
            Vo[V5].Y = (Depth / 2) + TopLeftOffset.Y + BackTopOffset.Y + BackLeftOffset.Y;
            Vo[V5].Z = (-Width / 2) + TopOffset.Z + TopLeftOffset.Z + BackTopOffset.Z + BackLeftOffset.Z;
            
            Vo[V6].X = (Length / 2) + TopOffset.X + TopLeftOffset.X + FrontTopOffset.X + FrontLeftOffset.X;
            Vo[V6].Y = (Depth / 2) + TopLeftOffset.Y + FrontTopOffset.Y + FrontLeftOffset.Y;
            Vo[V6].Z = (-Width / 2) + TopOffset.Z + TopLeftOffset.Z + FrontTopOffset.Z + FrontLeftOffset.Z;
            
            Vo[V7].X = (Length / 2) + TopOffset.X + TopRightOffset.X + FrontTopOffset.X + FrontRightOffset.X;
            Vo[V7].Y = (Depth / 2) + TopRightOffset.Y + FrontTopOffset.Y + FrontRightOffset.Y;
            Vo[V7].Z = (Width / 2) + TopOffset.Z + TopRightOffset.Z + FrontTopOffset.Z + FrontRightOffset.Z;
            
            Vo[V8].X = (-Length / 2) + TopOffset.X + TopRightOffset.X + BackTopOffset.X + BackRightOffset.X;
            Vo[V8].Y = (Depth / 2) + TopRightOffset.Y + BackTopOffset.Y + BackRightOffset.Y;
            Vo[V8].Z = (Width / 2) + TopOffset.Z + TopRightOffset.Z + BackTopOffset.Z + BackRightOffset.Z;

            // rotate vectors around the center
            int i;
            CRPP_Vector vR;
            // The matrix takes the box center, the three angles converted to radians, and unit
            // scale. Each local corner is transformed by it.
            CRPP_Matrix m = new CRPP_Matrix(X, Y, Z, Utils.ToRadians(RotationX), Utils.ToRadians(Rotation), Utils.ToRadians(Angle), 1, 1, 1);

            for (i = 1; i <= 8; i++)
            {
                // The components are copied back into the existing Vo[i] objects, so after the
                // loop Vo holds transformed positions. A later call rebuilds them from the fields,
                // not from these values.
                vR = CRPP_Matrix.TransformVector(m, Vo[i]);
                Vo[i].X = vR.X;
                Vo[i].Y = vR.Y;
                Vo[i].Z = vR.Z;
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Fills Vo_Unity with the same local corners and offsets as InitVectors but applies no matrix.
    /// These corners stay relative to the box center and unrotated.
    /// </summary>
    public override void InitVectors_Unity()
    {
        try
        {
            if (!Exists) return;

            const int V1 = 1, V2 = 2, V3 = 3, V4 = 4, V5 = 5, V6 = 6, V7 = 7, V8 = 8;

            // calculate vectors before rotation
            Vo_Unity[V1].X = (-Length / 2) + BottomLeftOffset.X + BackBottomOffset.X + BackLeftOffset.X;
            Vo_Unity[V1].Y = (-Depth / 2) + BottomLeftOffset.Y + BackBottomOffset.Y + BackLeftOffset.Y;
            Vo_Unity[V1].Z = (-Width / 2) + BottomLeftOffset.Z + BackBottomOffset.Z + BackLeftOffset.Z;

            Vo_Unity[V2].X = (Length / 2) + BottomLeftOffset.X + FrontBottomOffset.X + FrontLeftOffset.X;
            Vo_Unity[V2].Y = (-Depth / 2) + BottomLeftOffset.Y + FrontBottomOffset.Y + FrontLeftOffset.Y;
            Vo_Unity[V2].Z = (-Width / 2) + BottomLeftOffset.Z + FrontBottomOffset.Z + FrontLeftOffset.Z;

            Vo_Unity[V3].X = (Length / 2) + BottomRightOffset.X + FrontBottomOffset.X + FrontRightOffset.X;
            Vo_Unity[V3].Y = (-Depth / 2) + BottomRightOffset.Y + FrontBottomOffset.Y + FrontRightOffset.Y;
            Vo_Unity[V3].Z = (Width / 2) + BottomRightOffset.Z + FrontBottomOffset.Z + FrontRightOffset.Z;

            Vo_Unity[V4].X = (-Length / 2) + BottomRightOffset.X + BackBottomOffset.X + BackRightOffset.X;
            Vo_Unity[V4].Y = (-Depth / 2) + BottomRightOffset.Y + BackBottomOffset.Y + BackRightOffset.Y;
            Vo_Unity[V4].Z = (Width / 2) + BottomRightOffset.Z + BackBottomOffset.Z + BackRightOffset.Z;

            Vo_Unity[V5].X = (-Length / 2) + TopOffset.X + TopLeftOffset.X + BackTopOffset.X + BackLeftOffset.X;
            Vo_Unity[V5].Y = (Depth / 2) + TopLeftOffset.Y + BackTopOffset.Y + BackLeftOffset.Y;
            Vo_Unity[V5].Z = (-Width / 2) + TopOffset.Z + TopLeftOffset.Z + BackTopOffset.Z + BackLeftOffset.Z;

            Vo_Unity[V6].X = (Length / 2) + TopOffset.X + TopLeftOffset.X + FrontTopOffset.X + FrontLeftOffset.X;
            Vo_Unity[V6].Y = (Depth / 2) + TopLeftOffset.Y + FrontTopOffset.Y + FrontLeftOffset.Y;
            Vo_Unity[V6].Z = (-Width / 2) + TopOffset.Z + TopLeftOffset.Z + FrontTopOffset.Z + FrontLeftOffset.Z;

            Vo_Unity[V7].X = (Length / 2) + TopOffset.X + TopRightOffset.X + FrontTopOffset.X + FrontRightOffset.X;
            Vo_Unity[V7].Y = (Depth / 2) + TopRightOffset.Y + FrontTopOffset.Y + FrontRightOffset.Y;
            Vo_Unity[V7].Z = (Width / 2) + TopOffset.Z + TopRightOffset.Z + FrontTopOffset.Z + FrontRightOffset.Z;

            Vo_Unity[V8].X = (-Length / 2) + TopOffset.X + TopRightOffset.X + BackTopOffset.X + BackRightOffset.X;
            Vo_Unity[V8].Y = (Depth / 2) + TopRightOffset.Y + BackTopOffset.Y + BackRightOffset.Y;
            Vo_Unity[V8].Z = (Width / 2) + TopOffset.Z + TopRightOffset.Z + BackTopOffset.Z + BackRightOffset.Z;
        }
        catch (Exception ex) { }
    }

    public override string CreateX3D(CRPPSettings Settings, string GroupName = "")
    {
        try
        {
            // sbX3D is replaced on every call, so output never accumulates across calls.
            sbX3D = new StringBuilder();

            if (!Exists) return sbX3D.ToString();
            Color DColor = this.Color;

            // Highlight3 is checked second, so when both highlights are set it wins with magenta.
            if (Highlight2) DColor = Color.green;
            if (Highlight3) DColor = Color.magenta;
            return sbX3D.ToString();
        }
        catch (Exception ex) { return ""; }
    }

    /// <summary>
    /// Keys are matched case-insensitively, and unknown keys are ignored. A null key, or a value
    /// that Convert cannot parse, throws inside the try and is dropped, leaving the property
    /// unchanged.
    /// </summary>
    public override void SetVariable(string sVariable, string sValue, Color CustomColors)
    {
        try
        {
            switch (sVariable.ToString().ToLower())
            {
                case "name": Name = sValue; break;
                case "description": Description = sValue; break;
                case "exists": Exists = Convert.ToBoolean(sValue); break;
                // Keeps the raw text in strColor and the parsed value in Color.
                case "color": strColor = sValue; Color = ColorUtil.ColorFromHex(sValue); break;
                case "transparent": Transparent = Convert.ToBoolean(sValue); break;
                case "x": X = Convert.ToSingle(sValue); break;
                case "y": Y = Convert.ToSingle(sValue); break;
                case "z": Z = Convert.ToSingle(sValue); break;
                case "level": Level = GetLevelFromString(sValue); break;
                case "requires": Requires = sValue; break;
                case "ignorecollisions": IgnoreCollisions = Convert.ToBoolean(sValue); break;
                case "showdim1":
                // Each dimension flag accepts two names; the empty cases fall through to the
                // shared assignment.
                case "showlength": ShowDim1 = Convert.ToBoolean(sValue); break;
                case "showdim2":
                case "showwidth": ShowDim2 = Convert.ToBoolean(sValue); break;
                case "showdim3":
                case "showdepth": ShowDim3 = Convert.ToBoolean(sValue); break;

                case "center x": X = Convert.ToSingle(sValue); break;
                case "center y": Y = Convert.ToSingle(sValue); break;
                case "center z": Z = Convert.ToSingle(sValue); break;
                case "length": Length = Convert.ToSingle(sValue); break;
                case "width": Width = Convert.ToSingle(sValue); break;
                case "depth": Depth = Convert.ToSingle(sValue); break;
                // "height" is an alias that writes Depth.
                case "height": Depth = Convert.ToSingle(sValue); break;
                // Sets the center so that the bottom face sits at the given value, using the Depth
                // already stored. With Depth = 4, bottom = 1 gives Y = 3. If "depth" is applied
                // after "bottom", the center is not recomputed.
                case "bottom": 
                    Y = (float)(Convert.ToDouble(sValue) + (Depth / 2)); 
                    break;
                case "rotation": Rotation = Convert.ToSingle(sValue); break;
                case "angle": Angle = Convert.ToSingle(sValue); break;

                // Writes into the stored offset objects in place, as the TopOffset getter returns
                // them.
                case "topoffsetx": TopOffset.X = Convert.ToSingle(sValue); break;
                case "topoffsety": TopOffset.Y = Convert.ToSingle(sValue); break;
                case "topoffsetz": TopOffset.Z = Convert.ToSingle(sValue); break;
                case "fronttopoffsetx": FrontTopOffset.X = Convert.ToSingle(sValue); break;
                case "fronttopoffsety": FrontTopOffset.Y = Convert.ToSingle(sValue); break;
                case "fronttopoffsetz": FrontTopOffset.Z = Convert.ToSingle(sValue); break;
                case "frontbottomoffsetx": FrontBottomOffset.X = Convert.ToSingle(sValue); break;
                case "frontbottomoffsety": FrontBottomOffset.Y = Convert.ToSingle(sValue); break;
                case "frontbottomoffsetz": FrontBottomOffset.Z = Convert.ToSingle(sValue); break;
                case "backtopoffsetx": BackTopOffset.X = Convert.ToSingle(sValue); break;
                case "backtopoffsety": BackTopOffset.Y = Convert.ToSingle(sValue); break;
                case "backtopoffsetz": BackTopOffset.Z = Convert.ToSingle(sValue); break;
                case "backbottomoffsetx": BackBottomOffset.X = Convert.ToSingle(sValue); break;
                case "backbottomoffsety": BackBottomOffset.Y = Convert.ToSingle(sValue); break;
                case "backbottomoffsetz": BackBottomOffset.Z = Convert.ToSingle(sValue); break;
                case "toprightoffsetx": TopRightOffset.X = Convert.ToSingle(sValue); break;
                case "toprightoffsety": TopRightOffset.Y = Convert.ToSingle(sValue); break;
                case "toprightoffsetz": TopRightOffset.Z = Convert.ToSingle(sValue); break;
                case "topleftoffsetx": TopLeftOffset.X = Convert.ToSingle(sValue); break;
                case "topleftoffsety": TopLeftOffset.Y = Convert.ToSingle(sValue); break;
                case "topleftoffsetz": TopLeftOffset.Z = Convert.ToSingle(sValue); break;
                case "bottomrightoffsetx": BottomRightOffset.X = Convert.ToSingle(sValue); break;
                case "bottomrightoffsety": BottomRightOffset.Y = Convert.ToSingle(sValue); break;
                case "bottomrightoffsetz": BottomRightOffset.Z = Convert.ToSingle(sValue); break;
                case "bottomleftoffsetx": BottomLeftOffset.X = Convert.ToSingle(sValue); break;
                case "bottomleftoffsety": BottomLeftOffset.Y = Convert.ToSingle(sValue); break;
                case "bottomleftoffsetz": BottomLeftOffset.Z = Convert.ToSingle(sValue); break;

                case "isglass": IsGlass = Convert.ToBoolean(sValue); break;
                case "transparency": Transparency = Convert.ToSingle(sValue); break;
                // Goes through the ImageFile setter, so clearing the name raises
                // RemoveImageFromScene.
                case "imagefile": ImageFile = sValue; break;
                // Accepted and ignored.
                case "imagelocation": break;
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Returns boxed values for known keys and null for anything else, including null keys, which
    /// throw and are caught.
    /// </summary>
    public override object GetVariable(string sVariable)
    {
        try
        {
            switch (sVariable.ToString().ToLower())
            {
                case "name": return Name;
                case "description": return Description;
                case "exists": return Exists;
                // Returns the Color value, not the hex text that SetVariable accepts.
                case "color": return Color;
                case "transparent": return Transparent;
                case "x": return X;
                case "y": return Y;
                case "z": return Z;
                case "level": return Level;
                case "requires": return Requires;
                case "ignorecollisions": return IgnoreCollisions;

                case "center x": return X;
                case "center y": return Y;
                case "center z": return Z;
                case "length": return Length;
                case "width": return Width;
                case "depth": return Depth;
                case "height": return Depth;
                // The inverse of SetVariable's "bottom": Y = 3 and Depth = 4 give 1.
                case "bottom": return Y - Depth / 2;
                case "rotation": return Rotation;
                // Readable here; SetVariable has no key for it, so RotationX is set only through
                // the property or the constructors.
                case "rotationx": return RotationX;
                case "angle": return Angle;
                case "transparency": return Transparency;
                case "imagefile": return ImageFile;
                case "imagelocation": return null;
            }
            return null;
        }
        catch (Exception ex) { return null; }
    }

    /// <summary>
    /// Writes this box as Key=Value lines, each prefixed with strLead. Size and angles come from
    /// the Unity transform, not from the fields, so the transform must already reflect the box. The
    /// locals below shadow the properties of the same names.
    /// </summary>
    public override void Save(ref StringBuilder SB, string strLead = "")
    {
        try
        {
            Vector3 ConvertedVector = base.transform.position.ToMeters();
            Vector3 VScale;

            // The scale axes map to box sizes as x to Length, z to Width and y to Depth, matching
            // the local axes InitVectors uses.
            VScale = base.transform.localScale.ToMeters();

            // Euler y is saved as Rotation and Euler z as Angle. Euler x is not written.
            Vector3 AOr = base.transform.localEulerAngles;

            float Length = VScale.x;
            float Width = VScale.z;
            float Height = VScale.y;
            float Rotation = AOr.y;
            float Angle = AOr.z;

            // The Shape line comes first, followed by the base-class parameters and then this
            // box's own values.
            SB.AppendLine(strLead + "Shape=" + PossibleShapes.Box.ToString());

            SaveBaseParameters(ref SB, strLead);

            SB.AppendLine(strLead + "Length=" + Length.ToString());
            SB.AppendLine(strLead + "Width=" + Width.ToString());
            SB.AppendLine(strLead + "Depth=" + Height.ToString());
            SB.AppendLine(strLead + "Rotation=" + Rotation.ToString());
            SB.AppendLine(strLead + "Angle=" + Angle.ToString());

            // Only non-zero components are written: TopOffset (1,0,0) produces the single line
            // TopOffsetX=1. A reader starting from a new box gets 0 for every omitted component.
            WriteVectorIfNotZero(ref SB, strLead + "TopOffset", this.TopOffset);
            WriteVectorIfNotZero(ref SB, strLead + "FrontTopOffset", this.FrontTopOffset);
            WriteVectorIfNotZero(ref SB, strLead + "FrontBottomOffset", this.FrontBottomOffset);
            WriteVectorIfNotZero(ref SB, strLead + "BackTopOffset", this.BackTopOffset);
            WriteVectorIfNotZero(ref SB, strLead + "BackBottomOffset", this.BackBottomOffset);
            WriteVectorIfNotZero(ref SB, strLead + "TopRightOffset", this.TopRightOffset);
            WriteVectorIfNotZero(ref SB, strLead + "TopLeftOffset", this.TopLeftOffset);
            WriteVectorIfNotZero(ref SB, strLead + "BottomRightOffset", this.BottomRightOffset);
            WriteVectorIfNotZero(ref SB, strLead + "BottomLeftOffset", this.BottomLeftOffset);
            WriteVectorIfNotZero(ref SB, strLead + "FrontRightOffset", this.FrontRightOffset);
            WriteVectorIfNotZero(ref SB, strLead + "FrontLeftOffset", this.FrontLeftOffset);
            WriteVectorIfNotZero(ref SB, strLead + "BackRightOffset", this.BackRightOffset);
            WriteVectorIfNotZero(ref SB, strLead + "BackLeftOffset", this.BackLeftOffset);

            // IsGlass is written only when true, and ImageFile only when non-empty; leaving them
            // out matches the defaults of a new box.
            if (this.IsGlass) SB.AppendLine(strLead + "IsGlass=" + this.IsGlass.ToString());

            WriteValueIfNotZero(ref SB, strLead + "Transparency", this.Transparency);

            if (!string.IsNullOrEmpty(ImageFile)) SB.AppendLine(strLead + "ImageFile=" + ImageFile);
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Uses an exact comparison with 0, so -0 is also skipped. Transparency 0.5 becomes
    /// "Transparency=0.5", formatted with the current culture, as Convert.ToSingle in SetVariable
    /// parses it.
    /// </summary>
    private void WriteValueIfNotZero(ref StringBuilder SB, string Label, float Value)
    {
        try
        {
            if (Value != 0) SB.AppendLine(Label + "=" + Value.ToString());
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Appends the axis letter to the label, so the lowercase forms of these keys, such as
    /// topoffsetx, match SetVariable's cases for the offsets it handles.
    /// </summary>
    private void WriteVectorIfNotZero(ref StringBuilder SB, string Label, CRPP_Vector V)
    {
        try
        {
            if (V.X != 0) SB.AppendLine(Label + "X=" + V.X.ToString());
            if (V.Y != 0) SB.AppendLine(Label + "Y=" + V.Y.ToString());
            if (V.Z != 0) SB.AppendLine(Label + "Z=" + V.Z.ToString());
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// The fixed type name for this class.
    /// </summary>
    protected override string GetTypeString()
    {
        return "Box";
    }
}
