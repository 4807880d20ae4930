/*
 * Builds a 3D snatch block model in a Unity scene from a few size and angle settings.
 * InitVectors_Unity derives the sheave, plate, side panel, shackle and pin sizes from Size and
 * Diameter. It records each part as a CRPP primitive in SubObject_Unity and also creates a
 * matching Unity primitive, then parents, recolours and hides those primitives before calling the
 * SnatchBlockLogic component's Init. UpdateSize sets the two sizes, looks up the shackle and
 * thimble objects by the IDs that WebCallsUtil.LoadRiggingObject returns, then rebuilds; shackle1
 * must be found first, because the build instantiates a copy of it. SetVariable, GetVariable and
 * Save move the settings to and from name/value text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CrppObj_SnatchBlock : CRPP_BaseObject
{
    /// <summary>
    /// Picks the build inside InitVectors_Unity; geometry is produced only for Standard, and any
    /// other value goes straight on to InitSubObjectVectors_Unity.
    /// </summary>
    private SnatchBlockType _SnatchType;
    /// <summary>
    /// Total outside height (sih in the build); when it is not greater than ShackleDiameter, the
    /// two-part thimble layout is used instead. With the defaults, 1.5 is greater than 0.63, so the
    /// full block is built.
    /// </summary>
    private float _Size = 1.5f; // 1.5m
    /// <summary>
    /// Halved to give the sheave diameter, and ShackleDiameter adds 0.13 to that: the default 1
    /// gives 0.5 and 0.63. The thimble rigging object also takes it unchanged.
    /// </summary>
    private float _Diameter = 1; // 1m
    /// <summary>
    /// The block spans local X from -SheaveWidth/2 to +SheaveWidth/2, and the plate thickness is
    /// capped at a third of it; the default 0.40 caps it at 0.133, so the 0.08 thickness stands.
    /// </summary>
    private float _SheaveWidth = 0.40f;
    /// <summary>
    /// Rotation, Angle and Tilt are in degrees; Unity children get euler angles (Tilt, Rotation,
    /// Angle) for x, y, z, and Save reads them back from those same transform axes.
    /// </summary>
    private float _Rotation;
    private float _Angle;
    private float _Tilt;
    /// <summary>
    /// Carried through SetVariable, GetVariable and Save; the geometry code does not read it.
    /// </summary>
    private float _ExtraRotation;
    /// <summary>
    /// Flips the sign of Tilt on the right side panel's RotationX.
    /// </summary>
    private bool _IsZDirection;
    private bool _AddSidePanels; 
    /// <summary>
    /// Template found by name in UpdateSize; the build instantiates a copy of it for the shackle
    /// and then destroys the template, so each rebuild needs a fresh lookup.
    /// </summary>
    private GameObject shackle1;
    /// <summary>
    /// Looked up together with shackle1 and destroyed with it at the end of each build.
    /// </summary>
    private GameObject thimble;

    /// <summary>
    /// The integer values are what SetVariable parses and Save writes.
    /// </summary>
    public enum SnatchBlockType : int
    {
        Standard = 0,
        Thimble,
    }

    public SnatchBlockType SnatchType { get => _SnatchType; set => _SnatchType = value; }
    public float Size { get => _Size; set => _Size = value; }
    public float Diameter { get => _Diameter; set => _Diameter = value; }
    public float SheaveWidth { get => _SheaveWidth; set => _SheaveWidth = value; }
    public float Rotation { get => _Rotation; set => _Rotation = value; }
    public float Angle { get => _Angle; set => _Angle = value; }
    public float Tilt { get => _Tilt; set => _Tilt = value; }
    public float ExtraRotation { get => _ExtraRotation; set => _ExtraRotation = value; }
    public bool IsZDirection { get => _IsZDirection; set => _IsZDirection = value; }

    bool AddSidePanels { get => _AddSidePanels; set => _AddSidePanels = value; }

    public override void InitVectors()
    {
        // Any exception that escapes the build is dropped, so a failure leaves whatever parts had
        // been created.
        try
        {
            InitVectors_Unity();
        }
		catch (Exception)
		{
		}
	}

    public override void InitVectors_Unity()
    {
        // Collects every Unity primitive created below, so the loop after the try block can
        // parent, recolour and hide them even when the build throws partway through.
        List<GameObject> objs = new List<GameObject>();
        try
        {
            // Returning here skips everything after the catch as well: no template destroy, no
            // parenting and no SnatchBlockLogic init.
            if (!Exists)
                return;
            
            // RMX combines Rotation (RM1) with Tilt and Angle (RM2), each converted to radians.
            // Every CRPP endpoint goes through RMX, while the Unity primitives get their angles
            // back from the transformed endpoints.
            CRPP_Matrix RM1 = new(0, 0, 0, 0, Rotation.DegreesToRadiansF(), 0, 1, 1, 1);
            CRPP_Matrix RM2 = new(0, 0, 0, Tilt.DegreesToRadiansF(), 0, Angle.DegreesToRadiansF(), 1, 1, 1);
            CRPP_Matrix RMX;
            RMX = CRPP_Matrix.MatrixMultiply(RM1, RM2);

            if (SnatchType == SnatchBlockType.Standard)
            {
                // Worked defaults: Diameter 1 gives SheaveDiameter 0.5, ShackleDiameter 0.63 and
                // Thickness 0.08.
                float SheaveDiameter = Diameter / 2;
                float ShackleDiameter = (float)(SheaveDiameter + 0.13);
                float Thickness = 0.08f;

                // Total Sling Outside Height
                float sih = Size;
                
                // With sih 1.5 and ShackleDiameter 0.63: inside height 1.5 - 0.5292 = 0.9708, pin
                // location 0.9708 - 0.1764 = 0.7944, inner radius 0.63 * 0.7071 = 0.4455.
                float shackleSideInsideHeight = (float)(sih - (ShackleDiameter * 0.84));
                float ShackleSidePinLocation = (float)(shackleSideInsideHeight - (ShackleDiameter * 0.28));
                float ShackleInnerRadius = (float)(ShackleDiameter * 0.7071);

                // Keeps the middle sheave length SheaveWidth - 2 * Thickness at a third of the
                // width or more; for example, width 0.15 reduces Thickness to 0.05.
                if (Thickness > SheaveWidth / 3)
                {
                    Thickness = SheaveWidth / 3;
                }

                if (sih > ShackleDiameter)
                {
                    // Make room for all of the subobjects:
                    SubObject_Unity = new CRPP_BaseObject[9];

                    // Sheave 1 (Outside Panel)
                    CRPP_Vector O = new(-SheaveWidth / 2, 0, 0);
                    // The first outside plate runs along X from -SheaveWidth/2 for one Thickness.
                    // It is built with ShackleDiameter, so it is wider than the sheave, and it is
                    // stored at index 1.
                    CRPP_Vector O2 = new(-SheaveWidth / 2 + Thickness, 0, 0);
                    O = CRPP_Matrix.TransformVector(RMX, O);
                    O2 = CRPP_Matrix.TransformVector(RMX, O2);
                    CrppPrim_Cylinder O3 = new(O, O2, ShackleDiameter, Color);
                    SubObject_Unity[1] = O3;

                    // Make Outside Panel Plate for the Block
                    Vector3 POp1, POp2;
                    GameObject OPP;

                    POp1 = new Vector3(-SheaveWidth / 2, 0f, 0f);
                    POp2 = new Vector3(-SheaveWidth / 2 + Thickness, 0f, 0f);
                    // Unity counterpart of the plate; it is added to objs so the cleanup loop
                    // handles it.
                    OPP = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    objs.Add(OPP);
                    float distance = Vector3.Distance(POp1, POp2);

                    // Update the angles and centre
                    float p1Yr = (float)Utils.ToDegrees(Math.Atan2(O2.Y - O.Y, Math.Sqrt(Math.Pow(O2.X - O.X, 2) + Math.Pow(O2.Z - O.Z, 2))));
                    // p1Yr is the elevation of the transformed segment O to O2 above the XZ plane,
                    // and p1Xr is its heading in that plane. With no rotations, O2 - O is
                    // (Thickness, 0, 0), so both are 0.
                    float p1Xr = (float)Utils.ToDegrees(Math.Atan2(O2.Z - O.Z, O2.X - O.X));
                    Vector3 p = new((O.X + O2.X) / 2, (O.Y + O2.Y) / 2, (O.Z + O2.Z) / 2);

                    // Length of the transformed segment; the plate's Y scale below uses Thickness
                    // * 0.5 instead.
                    distance = (float)Math.Sqrt(Math.Pow(O2.X - O.X, 2) + Math.Pow(O2.Y - O.Y, 2) + Math.Pow(O2.Z - O.Z, 2));

                    OPP.transform.position = Vector3.zero;
                    // Unity's cylinder primitive is 1 unit across and 2 tall, so a Y scale of
                    // Thickness * 0.5 gives a plate Thickness thick, and an X/Z scale of 2 *
                    // ShackleDiameter sets the width across.
                    OPP.transform.localScale = new Vector3(ShackleDiameter * 2f, Thickness * 0.5f, ShackleDiameter * 2f).ToMeters();
                    OPP.transform.position = p.ToMeters();
                    // The cylinder's axis is local Y; the -90 turn about forward lays it along X,
                    // then the elevation and heading turns follow the transformed segment.
                    OPP.transform.Rotate(Vector3.forward, -90);
                    OPP.transform.Rotate(Vector3.forward, p1Yr);
                    OPP.transform.Rotate(Vector3.up, p1Xr);
                    OPP.name = "First Sheave Outside Panel";

                    // Sheave 2 (Middle)
                    O = new CRPP_Vector(-SheaveWidth / 2 + Thickness, 0, 0);
                    // The middle sheave fills the gap between the two plates, from -SheaveWidth/2
                    // + Thickness to SheaveWidth/2 - Thickness, using SheaveDiameter.
                    O2 = new CRPP_Vector(SheaveWidth / 2 - Thickness, 0, 0);
                    O = CRPP_Matrix.TransformVector(RMX, O);
                    O2 = CRPP_Matrix.TransformVector(RMX, O2);
                    O3 = new CrppPrim_Cylinder(O, O2, SheaveDiameter, UnityEngine.Color.HSVToRGB(60, 60, 60));
                    SubObject_Unity[2] = O3;

                    // Make Middle for the Block
                    POp1 = new Vector3(-SheaveWidth / 2 + Thickness, 0f, 0f);
                    POp2 = new Vector3(SheaveWidth / 2 - Thickness, 0f, 0f);
                    OPP = GameObject.CreatePrimitive(PrimitiveType.Cylinder);

                    objs.Add(OPP);
                    distance = Vector3.Distance(POp1, POp2);
                    p1Yr = (float)Utils.ToDegrees(Math.Atan2(O2.Y - O.Y, Math.Sqrt(Math.Pow(O2.X - O.X, 2) + Math.Pow(O2.Z - O.Z, 2))));
                    p1Xr = (float)Utils.ToDegrees(Math.Atan2(O2.Z - O.Z, O2.X - O.X));
                    p = new Vector3((O.X + O2.X) / 2, (O.Y + O2.Y) / 2, (O.Z + O2.Z) / 2);
                    OPP.transform.position = Vector3.zero;
                    // With the defaults, distance is 0.40 - 0.16 = 0.24, so the Y scale is 0.16
                    // before ToMeters.
                    OPP.transform.localScale = new Vector3(SheaveDiameter * 2f, distance - Thickness, SheaveDiameter * 2f).ToMeters();
                    OPP.transform.position = p.ToMeters();
                    OPP.transform.Rotate(Vector3.forward, -90f);
                    OPP.transform.Rotate(Vector3.forward, p1Yr);
                    OPP.transform.Rotate(Vector3.up, p1Xr);
                    OPP.name = "Sheave Middle";


                    // Sheave 3 (Outside Panel)
                    O = new CRPP_Vector(SheaveWidth / 2 - Thickness, 0, 0);
                    // The mirror plate on the +X side is stored at index 3, with the same size as
                    // index 1.
                    O2 = new CRPP_Vector(SheaveWidth / 2, 0, 0);
                    O = CRPP_Matrix.TransformVector(RMX, O);
                    O2 = CRPP_Matrix.TransformVector(RMX, O2);
                    O3 = new CrppPrim_Cylinder(O, O2, ShackleDiameter, Color);
                    SubObject_Unity[3] = O3;

                    // Make Outside Panel Plate for the Block
                    POp1 = new Vector3(SheaveWidth / 2 - Thickness, 0f, 0f);
                    POp2 = new Vector3(SheaveWidth / 2, 0f, 0f);
                    OPP = GameObject.CreatePrimitive(PrimitiveType.Cylinder);

                    objs.Add(OPP);
                    distance = Vector3.Distance(POp1, POp2);
                    p1Yr = (float)Utils.ToDegrees(Math.Atan2(O2.Y - O.Y, Math.Sqrt(Math.Pow(O2.X - O.X, 2) + Math.Pow(O2.Z - O.Z, 2))));
                    p1Xr = (float)Utils.ToDegrees(Math.Atan2(O2.Z - O.Z, O2.X - O.X));
                    p = new Vector3((O.X + O2.X) / 2, (O.Y + O2.Y) / 2, (O.Z + O2.Z) / 2);

                    OPP.transform.position = Vector3.zero;
                    OPP.transform.localScale = new Vector3(ShackleDiameter * 2f, Thickness * 0.5f, ShackleDiameter * 2f).ToMeters();
                    OPP.transform.position = p.ToMeters();
                    OPP.transform.Rotate(Vector3.forward, -90f);
                    OPP.transform.Rotate(Vector3.forward, p1Yr);
                    OPP.transform.Rotate(Vector3.up, p1Xr);
                    OPP.name = "Second Sheave Outside Panel";

                    // Add the side panels
                    // Forming the Right yellow side panel
                    O = new CRPP_Vector(SheaveWidth / 2, (ShackleInnerRadius + ShackleSidePinLocation) / 2, 0);
                    O2 = new CRPP_Vector(SheaveWidth / 2 - Thickness, (ShackleInnerRadius + ShackleSidePinLocation) / 2, 0);
                    O = CRPP_Matrix.TransformVector(RMX, O);
                    O2 = CRPP_Matrix.TransformVector(RMX, O2);
                    CrppPrim_Box O4 = new CrppPrim_Box(0, O, O2, ShackleDiameter * 1.4142f, Math.Abs(ShackleSidePinLocation - ShackleInnerRadius), Color, false, false);
                    // The right panel uses -Rotation, and its tilt sign follows IsZDirection; the
                    // left panel uses +Rotation and -Tilt.
                    O4.Rotation = -Rotation;
                    O4.RotationX = Tilt;

                    if (IsZDirection)
                    {
                        O4.RotationX = -Tilt;
                    }
                    else
                    {
                        O4.RotationX = Tilt;
                    }

                    // Top corners are shifted in Z by 0.575 * ShackleDiameter (0.362 with the
                    // defaults), inward on one side and outward on the other.
                    O4.TopRightOffset.Z = (float)(-0.575 * ShackleDiameter);
                    O4.TopLeftOffset.Z = (float)(0.575 * ShackleDiameter);
                    SubObject_Unity[4] = O4;

                    // Unity cube standing in for the right side panel; its mesh is reshaped below
                    // so that its top matches the box offsets.
                    GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    cube.name = "Cube1";
                    objs.Add(cube);

                    Vector3 p0 = new Vector3(SheaveWidth / 2, (ShackleInnerRadius + ShackleSidePinLocation) / 2, 0f);
                    Vector3 p1 = new Vector3(SheaveWidth / 2 - Thickness, (ShackleInnerRadius + ShackleSidePinLocation) / 2, 0f);
                    distance = Vector3.Distance(p0, p1);
                    p1Yr = (float)Utils.ToDegrees(Math.Atan2(O2.Y - O.Y, Math.Sqrt(Math.Pow(O2.X - O.X, 2) + Math.Pow(O2.Z - O.Z, 2))));
                    p1Xr = (float)Utils.ToDegrees(Math.Atan2(O2.Z - O.Z, O2.X - O.X));
                    float w = ShackleDiameter * 1.4142f;
                    float h = Math.Abs(ShackleSidePinLocation - ShackleInnerRadius);
                    p = new Vector3((O.X + O2.X) / 2, (O.Y + O2.Y) / 2, (O.Z + O2.Z) / 2);

                    cube.transform.position = Vector3.zero;

                    // The cube's X scale is the plate thickness, Y is the panel height and Z is
                    // the panel width, before ToMeters.
                    cube.transform.localScale = new Vector3(distance, h, w).ToMeters();
                    cube.transform.position = p.ToMeters();

                    // Cubes turn by heading then elevation, with no initial -90, because the
                    // cube's thickness axis is already X.
                    cube.transform.Rotate(Vector3.up, p1Xr);
                    cube.transform.Rotate(Vector3.forward, p1Yr);

                    // Raise Front
                    // Get the mesh
                    Mesh mesh = cube.GetComponent<MeshFilter>().mesh;
                    // MeshFilter.mesh hands back a mesh unique to this renderer, so reshaping it
                    // leaves the other cubes untouched.
                    if (null != mesh)
                    {
                        Vector3[] ve2 = mesh.vertices;

                        if (null != ve2 && ve2.Length > 0)
                        {
                            for (int I = 0; I < ve2.Length; I++)
                            {
                                // Top vertices (local y > 0 on the unit cube) have z set to plus
                                // or minus 0.575 * ShackleDiameter, passed through
                                // ToMeters(false), in mesh space before the Z scale applies.
                                // Bottom vertices keep their default z.
                                if (ve2[I].y > 0)
                                {
                                    float diff2 = 0.575f.ToMeters(false);

                                    if (ve2[I].z > 0)
                                    {
                                        ve2[I].z = diff2 * ShackleDiameter;
                                    }
                                    else
                                    {
                                        ve2[I].z = -diff2 * ShackleDiameter;
                                    }

                                }
                            }

                            // Mesh.vertices returns a copy, so the edited array must be assigned
                            // back; normals are recalculated because the faces moved.
                            mesh.vertices = ve2;
                            mesh.RecalculateNormals();
                        }
                    }

                    // Forming the Left yellow side panel
                    O = new CRPP_Vector(-SheaveWidth / 2, (ShackleInnerRadius + ShackleSidePinLocation) / 2, 0);
                    O2 = new CRPP_Vector(-SheaveWidth / 2 + Thickness, (ShackleInnerRadius + ShackleSidePinLocation) / 2, 0);
                    O = CRPP_Matrix.TransformVector(RMX, O);
                    O2 = CRPP_Matrix.TransformVector(RMX, O2);
                    O4 = new CrppPrim_Box(0, O, O2, ShackleDiameter * 1.4142f, Math.Abs(ShackleSidePinLocation - ShackleInnerRadius), Color, false, false);
                    O4.Rotation = Rotation;
                    O4.RotationX = -Tilt;
                    O4.TopRightOffset.Z = (float)(-0.575 * ShackleDiameter);
                    O4.TopLeftOffset.Z = (float)(0.575 * ShackleDiameter);
                    SubObject_Unity[5] = O4;

                    GameObject cube_L = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    cube_L.name = "Cube2";
                    objs.Add(cube_L);

                    p0 = new Vector3(-SheaveWidth / 2, (ShackleInnerRadius + ShackleSidePinLocation) / 2, 0f);
                    p1 = new Vector3(-SheaveWidth / 2 + Thickness, (ShackleInnerRadius + ShackleSidePinLocation) / 2, 0f);
                    distance = Vector3.Distance(p0, p1);
                    p1Yr = (float)Utils.ToDegrees(Math.Atan2(O2.Y - O.Y, Math.Sqrt(Math.Pow(O2.X - O.X, 2) + Math.Pow(O2.Z - O.Z, 2))));
                    p1Xr = (float)Utils.ToDegrees(Math.Atan2(O2.Z - O.Z, O2.X - O.X));
                    w = ShackleDiameter * 1.4142f;
                    h = Math.Abs(ShackleSidePinLocation - ShackleInnerRadius);
                    p = new Vector3((O.X + O2.X) / 2, (O.Y + O2.Y) / 2, (O.Z + O2.Z) / 2);
                    cube_L.transform.position = Vector3.zero;

                    cube_L.transform.localScale = new Vector3(distance, h, w).ToMeters();
                    cube_L.transform.position = p.ToMeters();

                    cube_L.transform.Rotate(Vector3.up, p1Xr);
                    cube_L.transform.Rotate(Vector3.forward, p1Yr);

                    // Raise Front
                    mesh = cube_L.GetComponent<MeshFilter>().mesh;
                    if (null != mesh)
                    {
                        Vector3[] ve2 = mesh.vertices;

                        if (null != ve2 && ve2.Length > 0)
                        {
                            for (int I = 0; I < ve2.Length; I++)
                            {
                                if (ve2[I].y > 0)
                                {
                                    float diff2 = 0.575f.ToMeters(false);

                                    if (ve2[I].z > 0)
                                    {
                                        ve2[I].z = diff2 * ShackleDiameter;
                                    }
                                    else
                                    {
                                        ve2[I].z = -diff2 * ShackleDiameter;
                                    }

                                }
                            }

                            mesh.vertices = ve2;
                            mesh.RecalculateNormals();
                        }
                    }

                    // Third Panel (Top Middle)
                    O = new CRPP_Vector(0, ShackleDiameter, 0);
                    O2 = new CRPP_Vector(0, ShackleSidePinLocation, 0);
                    O = CRPP_Matrix.TransformVector(RMX, O);
                    O2 = CRPP_Matrix.TransformVector(RMX, O2);
                    O4 = new CrppPrim_Box(0, O, O2, SheaveWidth - Thickness * 2, (float)(ShackleDiameter * 0.4), Color, false, false);
                    SubObject_Unity[6] = O4;

                    GameObject cube_T = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    cube_T.name = "Cube3";
                    objs.Add(cube_T);

                    p0 = new Vector3(0f, ShackleDiameter, 0f);
                    p1 = new Vector3(0f, ShackleSidePinLocation, 0f);
                    // With no rotations, the segment is (0, 0.1644, 0): p1Yr = atan2(0.1644, 0) =
                    // 90 and p1Xr = 0, so the cube's X length is turned upright.
                    distance = Vector3.Distance(p0, p1);
                    p1Yr = (float)Utils.ToDegrees(Math.Atan2(O2.Y - O.Y, Math.Sqrt(Math.Pow(O2.X - O.X, 2) + Math.Pow(O2.Z - O.Z, 2))));
                    p1Xr = (float)Utils.ToDegrees(Math.Atan2(O2.Z - O.Z, O2.X - O.X));
                    w = SheaveWidth - Thickness * 2;
                    h = (float)(ShackleDiameter * 0.4);
                    p = new Vector3((O.X + O2.X) / 2, (O.Y + O2.Y) / 2, (O.Z + O2.Z) / 2);

                    // Set the new size
                    cube_T.transform.position = Vector3.zero;
                    cube_T.transform.localScale = new Vector3(distance, h, w).ToMeters();
                    cube_T.transform.position = p.ToMeters();

                    cube_T.transform.Rotate(Vector3.up, p1Xr);
                    cube_T.transform.Rotate(Vector3.forward, p1Yr);

                    // Draw shackle
                    O = new CRPP_Vector(0, (sih + shackleSideInsideHeight) / 2, 0);
                    O = CRPP_Matrix.TransformVector(RMX, O);

                    // Copies the shackle1 template found by UpdateSize; the template itself is
                    // destroyed after the build.
                    GameObject SnatchShackle = UnityEngine.Object.Instantiate(shackle1);
                    objs.Add(SnatchShackle);
                    SnatchShackle.transform.position = new Vector3(O.X, O.Y, O.Z);
                    SnatchShackle.transform.localEulerAngles = new Vector3(Tilt, Rotation, Angle);

                    // The raw position set above is replaced: the transform is zeroed, given a
                    // uniform scale of sih - inside height (0.84 * ShackleDiameter = 0.5292), then
                    // moved to the ToMeters centre.
                    Vector3 center = new Vector3(O.X, O.Y, O.Z).ToMeters();
                    SnatchShackle.transform.position = Vector3.zero;
                    SnatchShackle.transform.localScale = new Vector3(sih - shackleSideInsideHeight, sih - shackleSideInsideHeight, sih - shackleSideInsideHeight).ToMeters();
                    SnatchShackle.transform.position = center;
                    SnatchShackle.name = "Shackle";

                    // Draw yellow pin
                    O = new CRPP_Vector(0, (float)(ShackleSidePinLocation + ShackleDiameter * 0.05), (float)(ShackleDiameter * -0.1));
                    O2 = new CRPP_Vector(0, (float)(ShackleSidePinLocation + ShackleDiameter * 0.05), (float)(ShackleDiameter * 0.1));
                    O = CRPP_Matrix.TransformVector(RMX, O);
                    O2 = CRPP_Matrix.TransformVector(RMX, O2);
                    // The pin diameter is inside height - pin location, which is 0.28 *
                    // ShackleDiameter (0.1764).
                    O3 = new CrppPrim_Cylinder(O, O2, shackleSideInsideHeight - ShackleSidePinLocation, Color);
                    SubObject_Unity[8] = O3;

                    // Makes the pin in the middle of the shackle
                    POp1 = new Vector3(0f, (float)(ShackleSidePinLocation + ShackleDiameter * 0.05), (float)(ShackleDiameter * -0.1));
                    POp2 = new Vector3(0f, (float)(ShackleSidePinLocation + ShackleDiameter * 0.05), (float)(ShackleDiameter * 0.1));
                    OPP = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    objs.Add(OPP);
                    distance = Vector3.Distance(POp1, POp2);

                    p1Yr = (float)Utils.ToDegrees(Math.Atan2(O2.Y - O.Y, Math.Sqrt(Math.Pow(O2.X - O.X, 2) + Math.Pow(O2.Z - O.Z, 2))));
                    p1Xr = (float)Utils.ToDegrees(Math.Atan2(O2.Z - O.Z, O2.X - O.X));
                    // p is already passed through ToMeters here, so it is assigned to position
                    // directly below.
                    p = new Vector3((O.X + O2.X) / 2, (O.Y + O2.Y) / 2, (O.Z + O2.Z) / 2).ToMeters();

                    OPP.transform.position = Vector3.zero;
                    OPP.transform.localScale = new Vector3((shackleSideInsideHeight - ShackleSidePinLocation) * 2f, Thickness, (shackleSideInsideHeight - ShackleSidePinLocation) * 2f).ToMeters();
                    OPP.transform.position = p;

                    // Fixed turns lay the cylinder axis along Z to match the pin's endpoints; they
                    // do not take p1Xr or p1Yr.
                    OPP.transform.Rotate(Vector3.up, 90f);
                    OPP.transform.Rotate(Vector3.forward, -90f);
                    OPP.name = "Shackle Pin";
                    // End draw rotation pin
                }
                else
                {
                    // Only 2 Components
                    SubObject_Unity = new CRPP_BaseObject[2];

                    // Small-size layout: for example, Size 0.5 with Diameter 1 (ShackleDiameter
                    // 0.63) fills only index 1, with a thimble rigging object at the
                    // RMX-transformed origin.
                    CRPP_Vector O = new(0, 0, 0);

                    O = CRPP_Matrix.TransformVector(RMX, O);
                    // The thimble model is built from Diameter, and its orientation is copied from
                    // the three angle settings.
                    CrppPrim_RiggingObject O2 = new("Thimble.wrl", Diameter);
                    O2.X = O.X;
                    O2.Y = O.Y;
                    O2.Z = O.Z;
                    O2.Rotation_unity = Rotation;
                    O2.Angle = Angle;
                    O2.Tilt = Tilt;

                    SubObject_Unity[1] = O2;

                    GameObject OPP = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    objs.Add(OPP);

                    // Unlike the full layout, this position is not passed through ToMeters, and
                    // the scale reuses 0.28 * ShackleDiameter and Thickness.
                    OPP.transform.position = new Vector3(O.X, O.Y, O.Z);
                    OPP.transform.localEulerAngles = new Vector3(Tilt, Rotation, Angle);
                    OPP.transform.localScale = new Vector3(shackleSideInsideHeight - ShackleSidePinLocation, Thickness, shackleSideInsideHeight - ShackleSidePinLocation).ToMeters();

                    OPP.name = "Thimble";
                }
            }

            // Runs only after SubObject_Unity has been filled; an exception above skips it.
            InitSubObjectVectors_Unity();
        }
        catch (Exception)
        {

        }

        // Destroy API Gameobjects
        Utilities.DestroyObject(shackle1);
        // Both templates are destroyed whether or not the build succeeded, because the catch block
        // falls through to here.
        Utilities.DestroyObject(thimble);

        // Each rebuild sets this GameObject's name to the same fixed value.
        name = "SuperSnatchBlock";

        // Set parent transform
        Utilities.SetObjectTransform(gameObject, Vector3.zero, Vector3.zero, Vector3.one, Jobsite.Instance.transform, true);

        // Merge and cleanup
        for (int I = 0; I < objs.Count; I++)
        {
            // Set parent transform
            objs[I].transform.SetParent(transform);

            MeshRenderer lr = objs[I].GetComponent<MeshRenderer>();
            // Only renderers with exactly one material are tinted grey.
            if (lr != null && lr.materials.Length == 1)
            {
                lr.material.color = Color.grey;
            }
            
            // The collider that CreatePrimitive adds is replaced by a MeshCollider built from the
            // current mesh, so the reshaped cube tops also count for collision.
            Collider c = objs[I].GetComponent<Collider>();
            if (c != null)
            {
                Collider.Destroy(c);
            }

            objs[I].AddComponent<MeshCollider>().sharedMesh = objs[I].GetComponent<MeshFilter>().mesh;

            // We need to hide the objs
            lr.enabled = false;
        }

        // Init runs last, after every child has been parented under this transform and hidden.
        SnatchBlockLogic snatchBlockLogic = gameObject.GetComponent<SnatchBlockLogic>();
        snatchBlockLogic.Init(); 
    }

    public override void SetVariable(string sVariable, string sValue, Color CustomColors)
    {
        try
        {
            // Keys are matched case-insensitively. A bad value or a null key throws, the exception
            // is caught, and the setting keeps its old value. IsZDirection is not read
            // here.
            switch (sVariable.ToString().ToLower() ?? "")
            {
                case "name": Name = sValue; break;
                case "description": Description = sValue; break;
                // Both the hex text and the parsed colour are kept.
                case "color": strColor = sValue; Color = ColorUtil.ColorFromHex(sValue); break;
                // Convert.ToSingle parses with the current culture, so the decimal separator the
                // text must use depends on it.
                case "x": X = Convert.ToSingle(sValue); break;
                case "y": Y = Convert.ToSingle(sValue); break;
                case "z": Z = Convert.ToSingle(sValue); break;
                case "level": Level = CRPP_BaseObject.GetLevelFromString(sValue); break;
                case "ignorecollisions": IgnoreCollisions = Convert.ToBoolean(sValue); break;
                // Any integer is accepted and cast, for example "1" gives Thimble; Save writes the
                // type in this integer form.
                case "snatchtype": SnatchType = (SnatchBlockType)int.Parse(sValue); break;
                case "size": Size = Convert.ToSingle(sValue); break;
                case "diameter": Diameter = Convert.ToSingle(sValue); break;
                case "sheavewidth": SheaveWidth = Convert.ToSingle(sValue); break;
                case "rotation": Rotation = Convert.ToSingle(sValue); break;
                case "angle": Angle = Convert.ToSingle(sValue); break;
                case "tilt": Tilt = Convert.ToSingle(sValue); break;
                case "extrarotation": ExtraRotation = Convert.ToSingle(sValue); break;
                default: break;
            }
        }
        catch (Exception)
        {
        }
    }

    public override object GetVariable(string sVariable)
    {
        try
        {
            // A null sVariable throws at ToString, and the catch returns null.
            switch (sVariable.ToString().ToLower() ?? "")
            {
                case "name": return Name;
                case "description": return Description;
                case "color": return Color;
                case "x": return X;
                case "y": return Y;
                case "z": return Z;
                case "level": return Level;
                case "ignorecollisions": return IgnoreCollisions;
                case "snatchtype": return SnatchType;
                case "size": return Size;
                case "diameter": return Diameter;
                case "sheavewidth": return SheaveWidth;
                case "rotation": return Rotation;
                case "angle": return Angle;
                case "extrarotation": return ExtraRotation;
                default: return null;
            }
        }
        catch (Exception)
        {
            return null;
        }
    }

    public override void Save(ref System.Text.StringBuilder SB, string strLead = "")
    {
        try
        {
            // Angles come from the live transform, not from the fields, so Rotation, Angle and
            // Tilt are saved as the transform's y, z and x.
            Vector3 position = transform.position.ToMeters();
            Vector3 scale = transform.localScale.ToMeters();
            Vector3 rotation = transform.localEulerAngles;
            float Y = rotation.y;
            float Z = rotation.z;
            float X = rotation.x;

            SnatchBlockLogic slogic = GetComponent<SnatchBlockLogic>();

            // Size and Diameter are read from the SnatchBlockLogic component through
            // ConvertMetrics, not from this object's fields; these locals hide the properties of
            // the same names.
            float Size = ExtensionMethods.ConvertMetrics(slogic.Size, true);
            float Diameter = ExtensionMethods.ConvertMetrics(slogic.Diameter, true);

            SB.AppendLine(strLead + "Type=" + GetType().ToString());
            SaveBaseParameters(ref SB, strLead);
            // Written as an integer so that SetVariable's int.Parse can read it back.
            SB.AppendLine(strLead + "SnatchType=" + ((int)SnatchType).ToString());
            SB.AppendLine(strLead + "Size=" + Size.ToString());
            SB.AppendLine(strLead + "Diameter=" + Diameter.ToString());
            SB.AppendLine(strLead + "SheaveWidth=" + SheaveWidth.ToString());
            SB.AppendLine(strLead + "Rotation=" + Y.ToString());
            SB.AppendLine(strLead + "Angle=" + Z.ToString());
            SB.AppendLine(strLead + "Tilt=" + X.ToString());
            SB.AppendLine(strLead + "ExtraRotation=" + ExtraRotation.ToString());
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Only sets the sizes and starts the loader coroutine; no geometry is built on this path.
    /// </summary>
    public void UpdateSizeInit(float _size, float _diameter, Action aFunctionToDelay = null)
    {
        this.Size = _size;
        this.Diameter = _diameter;
        // The ID returned by LoadRiggingObject is later used as the GameObject name to search for.
        string shackle1ID = WebCallsUtil.LoadRiggingObject("Shackle1", null, true).ToString();
        StartCoroutine(InitLoadSnatchBlockModels(shackle1ID));
    }

    /// <summary>
    /// Tests to see if the api objs is loaded
    /// </summary>
    System.Collections.IEnumerator InitLoadSnatchBlockModels(string shackle1ID, Action aFunctionToDelay = null)
    {
        shackle1 = null;
        thimble = null;

        // Polls once per frame with GameObject.Find until the object appears; if it never does,
        // the loop keeps running.
        while (shackle1 == null)
        {
            yield return null;
            shackle1 = GameObject.Find(shackle1ID.ToString());
        }

        // The thimble load is requested only after the shackle has been found, so the two loads
        // run one after the other.
        string thimbleID = WebCallsUtil.LoadRiggingObject("Thimble", null, true).ToString();

        while (thimble == null)
        {
            yield return null;
            thimble = GameObject.Find(thimbleID.ToString());
        }

        // Destroy the API Render
        Utilities.DestroyObject(shackle1);
        Utilities.DestroyObject(thimble);

        // Ends by destroying both loaded objects and this block's own GameObject.
        Utilities.DestroyObject(this.gameObject);
    }

    public void UpdateSize(float _size, float _diameter, Action aFunctionToDelay = null)
    {
        this.Size = _size;
        this.Diameter = _diameter;

        // Both fields are cleared first, so a name that is not found leaves them null rather than
        // pointing at old objects.
        shackle1 = null;
        thimble = null;

        string shackle1ID = WebCallsUtil.LoadRiggingObject("Shackle1", null, true).ToString();
        string thimbleID = WebCallsUtil.LoadRiggingObject("Thimble", null, true).ToString();

        // Find runs straight away, with none of the waiting the coroutine does; a name not yet in
        // the scene gives null.
        shackle1 = GameObject.Find(shackle1ID.ToString());
        thimble = GameObject.Find(thimbleID.ToString());

        // The rebuild uses the new Size and Diameter together with the shackle1 just looked up.
        InitVectors();

        // The callback runs synchronously once InitVectors returns.
        if (aFunctionToDelay != null)
        {
            aFunctionToDelay();
        }
    }

    /// <summary>
    /// Fills a mesh with the eight corners of a box: x from Length, y from Depth, z from Width,
    /// each centred on zero. Every corner adds the offsets of the faces and edges that meet there.
    /// </summary>
    private void CopyVectors(ref Mesh mesh, ref CrppPrim_Box O)
    {
        Vector3[] vertices = new Vector3[]
        {
            new Vector3((-O.Length / 2) + O.BottomLeftOffset.X + O.BackBottomOffset.X + O.BackLeftOffset.X, (-O.Depth / 2) + O.BottomLeftOffset.Y + O.BackBottomOffset.Y + O.BackLeftOffset.Y, (-O.Width / 2) + O.BottomLeftOffset.Z + O.BackBottomOffset.Z + O.BackLeftOffset.Z),
            new Vector3((O.Length / 2) + O.BottomLeftOffset.X + O.FrontBottomOffset.X + O.FrontLeftOffset.X, (-O.Depth / 2) + O.BottomLeftOffset.Y + O.FrontBottomOffset.Y + O.FrontLeftOffset.Y, (-O.Width / 2) + O.BottomLeftOffset.Z + O.FrontBottomOffset.Z + O.FrontLeftOffset.Z),
            new Vector3((O.Length / 2) + O.BottomRightOffset.X + O.FrontBottomOffset.X + O.FrontRightOffset.X, (-O.Depth / 2) + O.BottomRightOffset.Y + O.FrontBottomOffset.Y+O.FrontRightOffset.Y, (O.Width / 2) + O.BottomRightOffset.Z + O.FrontBottomOffset.Z+O.FrontRightOffset.Z),
            new Vector3((O.Length / 2) + O.BottomRightOffset.X + O.BackBottomOffset.X + O.BackRightOffset.X, (O.Depth / 2) + O.BottomRightOffset.Y + O.BackBottomOffset.Y + O.BackRightOffset.Y, (O.Width / 2)+O.BottomRightOffset.Z + O.BackBottomOffset.Z + O.BackRightOffset.Z),
            new Vector3((-O.Length / 2) + O.TopOffset.X + O.TopLeftOffset.X + O.BackTopOffset.X + O.BackLeftOffset.X, (O.Depth / 2) + O.TopLeftOffset.Y + O.BackTopOffset.Y + O.BackLeftOffset.Y, (-O.Width / 2) + O.TopOffset.Z + O.TopLeftOffset.Z + O.BackTopOffset.Z + O.BackLeftOffset.Z),
            new Vector3((O.Length / 2) + O.TopOffset.X + O.TopLeftOffset.X + O.FrontTopOffset.X + O.FrontLeftOffset.X, (O.Depth / 2) + O.TopLeftOffset.Y + O.FrontTopOffset.Y + O.FrontLeftOffset.Y, (-O.Width / 2) + O.TopOffset.Z + O.TopLeftOffset.Z + O.FrontTopOffset.Z + O.FrontLeftOffset.Z),
            new Vector3((O.Length / 2) + O.TopOffset.X + O.TopRightOffset.X + O.FrontTopOffset.X + O.FrontRightOffset.X, (O.Depth / 2) + O.TopRightOffset.Y + O.FrontTopOffset.Y + O.FrontRightOffset.Y, (O.Width / 2) + O.TopOffset.Z + O.TopRightOffset.Z + O.FrontTopOffset.Z + O.FrontRightOffset.Z),
            new Vector3((-O.Length / 2) + O.TopOffset.X + O.TopRightOffset.X + O.BackTopOffset.X + O.BackRightOffset.X, (O.Depth / 2) + O.TopRightOffset.Y + O.BackTopOffset.Y + O.BackRightOffset.Y, (O.Width / 2) + O.TopOffset.Z + O.TopRightOffset.Z + O.BackTopOffset.Z + O.BackRightOffset.Z),
        };

        // Clear removes the old vertices and triangles before the new corner array is assigned;
        // normals are then rebuilt from the result.
        mesh.Clear();
        mesh.vertices = vertices;
        mesh.Optimize();
        mesh.RecalculateNormals();
    }
}
