/*
 * Clones a selected scene object a set number of times along one world axis, spaced evenly, and
 * reports each clone's settings onward. DuplicateObject stores an optional count and spacing, then
 * starts DuplicateObjectCo. For each copy, DuplicateObjectCo builds settings with a fresh ID,
 * instantiates the source under the same parent, offsets it through DuplicateDirection and passes
 * it to UpdateObjectData. UpdateObjectData writes the clone's transform back into its settings in
 * feet, with Z negated, and hands off to FinalizeEditing and FinalizeObject, which pick the
 * WebCallsUtil message by shape. copyAmount, copySpacing, copyIndex and activeDuplicateID are
 * instance fields shared across calls, so a count or spacing set by one call stays in effect for
 * the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DuplicateManager : IXTELIXSingleton<DuplicateManager>
{
    /// <summary>
    /// Names the axis and sign of the offset DuplicateDirection applies to each copy: X_FORWARD
    /// subtracts from world x, X_BACKWARD adds to x, Z_LEFT adds to z and Z_RIGHT subtracts from z.
    /// </summary>
    public enum DuplicateDir
    {
        X_FORWARD,
        X_BACKWARD,
        Z_LEFT,
        Z_RIGHT
    }

    //copyspacing, distance between duplicates
    float copySpacing = ExtensionMethods.ToMeters(10f);
    /// <summary>
    /// Plain accessor for copySpacing with no unit conversion or range check on set;
    /// DuplicateDirection decides at use time whether the stored value is converted.
    /// </summary>
    public float CopySpacing
    {
        get
        {
            return copySpacing;
        }
        set
        {
            copySpacing = value;
        }
    }

    //number of copies to create
    int copyAmount = 1;
    /// <summary>
    /// Plain accessor for copyAmount; zero or a negative value makes DuplicateObjectCo create no
    /// copies, since its loop starts at copyIndex 1 and runs while copyIndex &lt;= copyAmount.
    /// </summary>
    public int CopyAmount
    {
        get
        {
            return copyAmount;
        }
        set
        {
            copyAmount = value;
        }
    }

    /// <summary>
    /// Position of the copy now being built, counted from 1; DuplicateObjectCo sets it and
    /// DuplicateDirection multiplies the spacing by it, so copy n lands n spacings from the source.
    /// </summary>
    int copyIndex = 0;
    GameObject primative;
    public ObjectDataDisplay selectedObject;
    BasicObjectLogic mCurrentObjectLogic;

    /// <summary>
    /// ID of the most recent clone made by DuplicateObjectCo, assigned only after that clone has
    /// been selected; it stays -1 until the first copy, and CheckIncomingID compares against it.
    /// </summary>
    public int activeDuplicateID = -1;

    /// <summary>
    /// While true, DuplicateObjectCo exits before making any copy; CheckIncomingID clears it once
    /// the incoming ID equals activeDuplicateID.
    /// </summary>
    public bool bDuplicating;

    /// <summary>
    /// Lowers id until it matches no child of the object named Jobsite. A direct child named with
    /// id, or the first child of a child named New Game Object, makes id drop by one and starts a
    /// fresh scan. Example: with children named 7 and 6 and id 7, id moves to 6, then to 5, and 5
    /// matches nothing. Each match adds a recursion level, and the outer loop goes on comparing
    /// against the lowered id after the inner scan returns.
    /// </summary>
    void SearchJobsiteObstructions(ref int id)
    {
        foreach (Transform child in GameObject.Find("Jobsite").transform)
        {
            if (child.name == "New Game Object")
            {
                // Children named New Game Object are checked only through their first child and
                // then skipped by the continue, so their own name is never compared with id.
                if (child.transform.GetChild(0) != null && child.transform.GetChild(0).name == id.ToString())
                {
                    id = int.Parse(child.transform.GetChild(0).name);
                    id -= 1;
                    SearchJobsiteObstructions(ref id);
                }

                continue;
            }

            if (child.name == id.ToString())
            {
                id = int.Parse(child.name);
                id -= 1;
                SearchJobsiteObstructions(ref id);
            }
        }
    }

    /// <summary>
    /// Returns the int count widened to float.
    /// </summary>
    public float GetCopyAmount()
    {
        return copyAmount;
    }
    /// <summary>
    /// Same effect as the CopyAmount setter; no range check.
    /// </summary>
    public void SetCopyAmount(int _copyAmount)
    {
        copyAmount = _copyAmount;
    }

    public float GetCopySpacing()
    {
        return copySpacing;
    }
    /// <summary>
    /// Goes through the CopySpacing property, which stores the value unchanged.
    /// </summary>
    public void SetCopySpacing(float _spacing)
    {
        CopySpacing = _spacing;
    }

    /// <summary>
    /// Moves a freshly instantiated copy by copyIndex times the spacing along the axis that
    /// direction selects. Its local Euler angles are zeroed while the position is set and restored
    /// afterwards, so the copy ends with the source's orientation. Example: with spacing 3 and
    /// X_FORWARD, the third copy moves from x to x - 9.
    /// </summary>
    void DuplicateDirection(GameObject newObject, ObjectDataDisplay dimensions, DuplicateDir direction)
    {
        var rot = newObject.transform.localEulerAngles;
        newObject.transform.localEulerAngles = Vector3.zero;

        var size = dimensions.lengthHeightWidth;
        var width = dimensions.lengthHeightWidth.z;
        var thisObjLogic = dimensions.GetComponent<BasicObjectLogic>();

        var p = newObject.transform.position;

        //convert imperial spacing to meters if input is not metric
        float copyOffset = !ExtensionMethods.IsMetric ? ExtensionMethods.ToMeters(CopySpacing) : CopySpacing;

        //only the rigging designer keeps the converted spacing
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
            copyOffset = CopySpacing;

        //create spacing copyIndex times
        float spacing = (copyOffset * copyIndex);

        // The offset is added to the world position, so the axis is the world axis whatever the
        // copy's rotation or parent.
        switch (direction)
        {
            case DuplicateDir.X_FORWARD: // align to X axis
                newObject.transform.position = new Vector3(p.x - spacing, p.y, p.z);
                break;
            case DuplicateDir.X_BACKWARD: // align to X axis
                newObject.transform.position = new Vector3(p.x + spacing, p.y, p.z);
                break;
            case DuplicateDir.Z_LEFT: // Z axis
                newObject.transform.position = new Vector3(p.x, p.y, p.z + spacing);
                break;
            case DuplicateDir.Z_RIGHT: // Z axis
                newObject.transform.position = new Vector3(p.x, p.y, p.z - spacing);
                break;
        };
        newObject.transform.localEulerAngles = rot;
    }

    //specify which of the four axes on the skybox to place duplicates on; direction traveled in and amount and spacing can be specified, otherwise appSettings specifies them.
    public void DuplicateObject(ObjectDataDisplay objectDataDisplay, DuplicateDir direction, int _copyAmount = -1, float _copySpacing = -1)
    {
        // Objects tagged Load are never duplicated; the call returns before the count or spacing
        // is touched.
        if (objectDataDisplay.gameObject.tag == "Load")
            return;

        // Only positive arguments replace the stored values, so the -1 defaults keep the previous
        // count and spacing, and a value set here persists for later duplications.
        if (_copyAmount > 0)
            copyAmount = _copyAmount;

        if (_copySpacing > 0)
            copySpacing = _copySpacing;

        // The copies are built over several frames by the coroutine, so this call returns before
        // any copy exists.
        StartCoroutine(DuplicateObjectCo(objectDataDisplay, direction));
    }

    /// <summary>
    /// Creates copyAmount clones of objectDataDisplay, one per loop pass, waiting a frame before
    /// each clone and two frames after selecting it. Each clone gets settings from the shape's
    /// settings constructor and a fresh ID from Utilities.AssignNewId, used as both the settings ID
    /// and the GameObject name. It also gets the source's parent and a position offset by
    /// DuplicateDirection. Shapes not in the switch get no clone, yet the selection and index steps
    /// still run for them.
    /// </summary>
    public IEnumerator DuplicateObjectCo(ObjectDataDisplay objectDataDisplay, DuplicateDir direction)
    {
        if (bDuplicating)
            yield break;

        yield return null;

        // Reset to 1 on every run so the first copy sits one spacing away from the source rather
        // than on top of it.
        copyIndex = 1;

        while (copyIndex <= copyAmount)
        {
            yield return null;
            //create a duplicate
            CommLineIn commLineIn = FindObjectOfType(typeof(CommLineIn)) as CommLineIn;

            // The source's settings feed the shape-specific constructor below, and the cast to
            // that shape's settings class follows MyShape.
            var inheritSet = objectDataDisplay.CurrentObjectLogic.Settings;
            var id = Utilities.AssignNewId();
            var newSetting = new BaseObjectSettingsParameter();

            switch (objectDataDisplay.CurrentObjectLogic.MyShape)
            {
                case PossibleShapes.Box:
                    {
                        newSetting = new BoxSettingsParameter(inheritSet as BoxSettingsParameter);
                        newSetting.ID = id;
                        // Instantiate with the source's parent keeps the source's local transform,
                        // so the clone starts exactly where the source is before
                        // DuplicateDirection moves it.
                        var go = Instantiate(objectDataDisplay.gameObject, objectDataDisplay.transform.parent);
                        go.name = id.ToString();
                        go.GetComponent<BoxObjectLogic>().Settings = newSetting;

                        DuplicateDirection(go, objectDataDisplay, direction);
                        // Box, Ground, ZCylinder and Cylinder pass the new ID as duplicateID,
                        // which makes UpdateObjectData skip rewriting Box and Ground dimensions
                        // and rotations from the transform.
                        UpdateObjectData(go, id);
                        break;
                    }
                case PossibleShapes.Ground:
                    {
                        newSetting = new GroundSettingsParameter(inheritSet as GroundSettingsParameter);
                        newSetting.ID = id;
                        var go = Instantiate(objectDataDisplay.gameObject, objectDataDisplay.transform.parent);
                        go.name = id.ToString();
                        go.GetComponent<GroundObjectLogic>().Settings = newSetting;

                        DuplicateDirection(go, objectDataDisplay, direction);
                        UpdateObjectData(go, id);
                        break;
                    }
                case PossibleShapes.ZCylinder:
                    {
                        newSetting = new ZCylinderSettingsParameter(inheritSet as ZCylinderSettingsParameter);
                        newSetting.ID = id;
                        var go = Instantiate(objectDataDisplay.gameObject, objectDataDisplay.transform.parent);
                        go.name = id.ToString();
                        go.GetComponent<ZCylinderObjectLogic>().Settings = newSetting;

                        DuplicateDirection(go, objectDataDisplay, direction);
                        UpdateObjectData(go, id);
                        break;
                    }
                case PossibleShapes.Cylinder:
                    {
                        newSetting = new CylinderSettingsParameter(inheritSet as CylinderSettingsParameter);
                        newSetting.ID = id;
                        var go = Instantiate(objectDataDisplay.gameObject, objectDataDisplay.transform.parent);
                        go.name = id.ToString();
                        go.GetComponent<CylinderObjectLogic>().Settings = newSetting;

                        DuplicateDirection(go, objectDataDisplay, direction);
                        UpdateObjectData(go, id);
                        break;
                    }
                case PossibleShapes.Sphere:
                    {
                        newSetting = new SphereSettingsParameter(inheritSet as SphereSettingsParameter);
                        newSetting.ID = id;
                        var go = Instantiate(objectDataDisplay.gameObject, objectDataDisplay.transform.parent);
                        go.name = id.ToString();
                        go.GetComponent<SphereObjectLogic>().Settings = newSetting;

                        DuplicateDirection(go, objectDataDisplay, direction);
                        // Sphere passes no ID, so duplicateID stays -1 in UpdateObjectData and
                        // FinalizeObject.
                        UpdateObjectData(go);
                        break;
                    }
                case PossibleShapes.Custom:
                    {
                        newSetting = new CustomSettingsParameter(inheritSet as CustomSettingsParameter);
                        newSetting.ID = id;
                        var go = Instantiate(objectDataDisplay.gameObject, objectDataDisplay.transform.parent);
                        go.name = id.ToString();
                        // The clone's customObjectDefaultScale is set from the source's before its
                        // Settings are assigned.
                        go.GetComponent<CustomObjectLogic>().customObjectDefaultScale = objectDataDisplay.gameObject.GetComponent<CustomObjectLogic>().customObjectDefaultScale;
                        go.GetComponent<CustomObjectLogic>().Settings = newSetting;

                        DuplicateDirection(go, objectDataDisplay, direction);
                        // Custom and Complex pass the source's ID rather than the new one;
                        // FinalizeObject forwards it to WebCallsUtil together with the clone's
                        // settings, which carry the new ID.
                        UpdateObjectData(go, objectDataDisplay.CurrentObjectLogic.Settings.ID);
                        break;
                    }
                case PossibleShapes.Complex:
                    {
                        #region Complex

                        // A Complex copy's settings are built as a BoxSettingsParameter from the
                        // source settings plus the source's length, height and width, in feet,
                        // from Utilities.GetObjectLHW.
                        newSetting = new BoxSettingsParameter(inheritSet as WidthHeightLengthSettingsParameter, Utilities.GetObjectLHW(objectDataDisplay.gameObject).ToFeet());
                        newSetting.ID = id;
                        var go = Instantiate(objectDataDisplay.gameObject, objectDataDisplay.transform.parent);
                        //Create new material to change color, so the old objects maintain their colors
                        Transform[] topCheckList = objectDataDisplay.gameObject.transform.gameObject.GetComponentsInChildren<Transform>();
                        // Both arrays come from GetComponentsInChildren on the source and on its
                        // fresh clone. Index i is taken to be the same child in each, which holds
                        // because the clone's hierarchy mirrors the source right after
                        // Instantiate.
                        Transform[] goCheckList = go.gameObject.transform.gameObject.GetComponentsInChildren<Transform>();
                        // The color string is the source's ObjectColor written as #RRGGBB, so
                        // every copy takes the source's color.
                        newSetting.strColor = "#" + ColorUtility.ToHtmlStringRGB(objectDataDisplay.ObjectColor);
                        for (int i = 0; i < goCheckList.Length; i++)
                        {
                            //skip parent, but iterate over its children, and create new materials for them
                            if (goCheckList[i].gameObject != go)
                            {
                                // Each child of the clone gets its own copy of the matching source
                                // child's material, so the color set next changes the clone alone;
                                // every non-root child needs a MeshRenderer for this to run.
                                goCheckList[i].gameObject.GetComponent<MeshRenderer>().material = Instantiate(topCheckList[i].gameObject.GetComponent<MeshRenderer>().material);
                                // When the renderer has two materials the color goes on the second
                                // slot, otherwise on the main material.
                                if (goCheckList[i].gameObject.GetComponent<MeshRenderer>().materials.Length == 2)
                                {
                                    goCheckList[i].gameObject.GetComponent<MeshRenderer>().materials[1].color = ColorUtil.ColorFromHex(newSetting.strColor);
                                }
                                else
                                {
                                    goCheckList[i].gameObject.GetComponent<MeshRenderer>().material.color = ColorUtil.ColorFromHex(newSetting.strColor);
                                }
                            }
                        }

                        go.name = id.ToString();
                        go.GetComponent<ComplexObjectLogic>().Settings = newSetting;
                        DuplicateDirection(go, objectDataDisplay, direction);
                        UpdateObjectData(go, objectDataDisplay.CurrentObjectLogic.Settings.ID);

                        #endregion
                        break;
                    }
            }

            var newObj = GameObject.Find(id.ToString());
            // Selects the new copy through CommLineIn with a JSON string holding its ID, such as
            // {"ID":"42"} for id 42.
            commLineIn.SelectObject("{\"ID\":\"" + id.ToString() + "\"}");
            yield return null;

            // Set only after a frame has passed since selection, so CheckIncomingID always matches
            // against the latest copy.
            activeDuplicateID = id;
            yield return null;
            copyIndex++;
        }
    }

    /// <summary>
    /// Clears bDuplicating only when it is set and _id equals the last copy's ID; any other ID
    /// leaves the flag unchanged.
    /// </summary>
    public void CheckIncomingID(int _id)
    {
        if (bDuplicating && activeDuplicateID == _id)
            bDuplicating = false;
    }

    //Finalize the active object's editing state; refresh data to scene file, and show appropriate images within.
    public void FinalizeEditing(ObjectDataDisplay dimensions, BasicObjectLogic mCurrentObjectLogic)
    {
        //rectify the plane pos and edges post-input pos or scale manipulation
        if (mCurrentObjectLogic != null)
            if (mCurrentObjectLogic.MyShape == PossibleShapes.Ground)
                (mCurrentObjectLogic as GroundObjectLogic).ResetOrigin(-1);

        // Continues into the private overload, which chooses its branch by MyShape rather than by
        // the settings Type string.
        FinalizeObject(dimensions, mCurrentObjectLogic);
    }

    //Finalize the active object's editing state; refresh data to scene file, and show appropriate images within.
    void FinalizeObject(ObjectDataDisplay dimensions, BasicObjectLogic mCurrentObjectLogic)
    {
        // A null logic makes the call do nothing.
        if (mCurrentObjectLogic != null)
        {
            // Assigning Settings to itself runs the property's setter with the current value
            // before anything is reported.
            mCurrentObjectLogic.Settings = mCurrentObjectLogic.Settings;
            // Only the listed shapes are reported, and Custom and Complex get no call in this
            // overload; each cast is checked, and settings of another class are skipped without a
            // report.
            switch (mCurrentObjectLogic.MyShape)
            {
                case PossibleShapes.Ground:

                    GroundSettingsParameter settings = mCurrentObjectLogic.Settings as GroundSettingsParameter;
                    if (settings != null)
                    {
                        WebCallsUtil.GroundScalingFinished(settings);
                    }
                    break;

                case PossibleShapes.Box:

                    BoxSettingsParameter bsp = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                    if (bsp != null)
                    {
                        WebCallsUtil.BoxScalingFinished(bsp);
                    }
                    break;

                case PossibleShapes.ZCylinder:

                    ZCylinderSettingsParameter zsp = mCurrentObjectLogic.Settings as ZCylinderSettingsParameter;
                    if (zsp != null)
                    {
                        WebCallsUtil.ZCylinderScalingFinished(zsp);
                    }
                    break;
                case PossibleShapes.Cylinder:
                    CylinderSettingsParameter csp = mCurrentObjectLogic.Settings as CylinderSettingsParameter;
                    if (csp != null)
                    {
                        WebCallsUtil.CylinderScalingFinished(csp);
                    }
                    break;
                case PossibleShapes.Sphere:
                    SphereSettingsParameter ssp = mCurrentObjectLogic.Settings as SphereSettingsParameter;
                    if (ssp != null)
                    {
                        WebCallsUtil.SphereScalingFinished(ssp);
                    }
                    break;
                // Shapes built from pieces are reported with BoxScalingFinished and a message
                // name. Then they go to FinalizeComplexObject, so the report is sent before the
                // object is removed and destroyed.
                case PossibleShapes.ConstrBuilding:

                    //SBT-477
                    BoxSettingsParameter bspb = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                    if (bspb != null)
                    {
                        WebCallsUtil.BoxScalingFinished(bspb, "BuildingScalingFinished");
                        FinalizeComplexObject(bspb, mCurrentObjectLogic);
                    }
                    break;

                case PossibleShapes.Beam:
                    BoxSettingsParameter bspbe = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                    if (bspbe != null)
                    {
                        WebCallsUtil.BoxScalingFinished(bspbe, "BeamScalingFinished");
                        FinalizeComplexObject(bspbe, mCurrentObjectLogic);
                    }
                    break;

                case PossibleShapes.LatticeSection:
                    BoxSettingsParameter bspbl = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                    if (bspbl != null)
                    {
                        WebCallsUtil.BoxScalingFinished(bspbl, "LatticeScalingFinished");
                        FinalizeComplexObject(bspbl, mCurrentObjectLogic);
                    }
                    break;

                case PossibleShapes.TiltUpPanel:
                    BoxSettingsParameter bspbp = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                    if (bspbp != null)
                    {
                        WebCallsUtil.BoxScalingFinished(bspbp, "PanelScalingFinished");
                        FinalizeComplexObject(bspbp, mCurrentObjectLogic);
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Runs a RemoveObjectCommand for the given settings through the Commander singleton, then
    /// destroys the logic's GameObject. Unity's Destroy takes effect at the end of the frame, so
    /// the object is still reachable for the rest of this frame.
    /// </summary>
    void FinalizeComplexObject(BoxSettingsParameter BoxSettings, BasicObjectLogic mCurrentObjectLogic)
    {
        //remove any redundant instances of the building from the scene file
        RemoveObjectCommand roc = new RemoveObjectCommand(BoxSettings);
        IXTELIXSingleton<Commander>.Instance.ExecuteCommand(roc);

        //Destroy the parent prefab;  Updated JSON by SendJSON now contains the building pieces
        if (mCurrentObjectLogic != null && mCurrentObjectLogic.gameObject != null)
        {
            Destroy(mCurrentObjectLogic.gameObject);
        }
    }

    /// <summary>
    /// Maps the settings' Type string to a PossibleShapes value using an exact, case-sensitive
    /// match. Null settings give LOAD when a Description component's text contains Load, and Box
    /// otherwise; an unrecognised Type also gives Box.
    /// </summary>
    public PossibleShapes GetObjectType(BasicObjectLogic logic, bool isSpecific = false)
    {
        if (logic.Settings == null)
        {
            Description desc = logic.gameObject.GetComponent<Description>();

            if (desc != null && desc.description.Contains("Load"))
                return PossibleShapes.LOAD;
            else
                return PossibleShapes.Box;
        }

        //switch appropriate shape enum
        switch (logic.Settings.Type)
        {
            case "Box":
                return PossibleShapes.Box;
            case "ZCylinder":
                return PossibleShapes.ZCylinder;
            case "Cylinder":
                return PossibleShapes.Cylinder;
            case "Sphere":
                return PossibleShapes.Sphere;
            case "Ground":
                return PossibleShapes.Ground;
            case "Custom":
                return PossibleShapes.Custom;
            case "Complex":
                // With isSpecific, logic must be a ComplexObjectLogic, or the cast throws
                // InvalidCastException; its GetMode result is returned instead of Complex.
                if (isSpecific)
                    return ((ComplexObjectLogic)logic).GetMode();
                else
                    return PossibleShapes.Complex;
            case "Text":
                return PossibleShapes.Text;
            case "Verts":
                return PossibleShapes.Verts;
        }

        return PossibleShapes.Box;
    }

    /// <summary>
    /// Writes an object's current transform into its settings and passes them on through
    /// FinalizeEditing. Position and scale go through ToFeet, and only the position's Z is negated;
    /// for example, a center of (2, 1, 5) after conversion is stored as X 2, Y 1 and Z -5.
    /// Rotations are the raw local Euler angles in degrees.
    /// </summary>
    public void UpdateObjectData(GameObject currentObject, int duplicateID = -1)
    {
        // A null object returns before any settings are written or reported.
        if (currentObject == null)
            return;

        var box = currentObject.GetComponent<BasicObjectLogic>();
        var objectSettings = box.Settings;

        Vector3 objectCenter = currentObject.transform.position.ToFeet();

        objectSettings.X = objectCenter.x;
        objectSettings.Y = objectCenter.y;

        //we don't need a scaling flip, just the position flip for our object
        objectSettings.Z = -objectCenter.z;

        var size = currentObject.transform.localScale.ToFeet();

        Vector3 objectRot = currentObject.transform.localEulerAngles;

        // GetObjectType is called without isSpecific, so a Complex object takes the Complex branch
        // whatever its mode.
        switch (GetObjectType(box))
        {
            case PossibleShapes.Box:
                // With a duplicate ID, the Box dimensions and rotations stay as the settings
                // constructor set them, and only the position written above changes.
                if (duplicateID == -1)
                {
                    (objectSettings as BoxSettingsParameter).Length = size.x;
                    (objectSettings as BoxSettingsParameter).Depth = size.y;
                    (objectSettings as BoxSettingsParameter).Width = size.z;

                    (objectSettings as BoxSettingsParameter).RotationX = objectRot.x;
                    (objectSettings as BoxSettingsParameter).Rotation = objectRot.y;
                    (objectSettings as BoxSettingsParameter).Angle = objectRot.z;
                    (objectSettings as BoxSettingsParameter).ShowDepth = false;
                    (objectSettings as BoxSettingsParameter).ShowLength = false;
                    (objectSettings as BoxSettingsParameter).ShowWidth = false;
                }
                break;

            // Size is twice the y scale and Radius half the z scale, so a scale of (4, 3, 4) feet
            // gives Size 6 and Radius 2; only the y angle is kept as Rotation.
            case PossibleShapes.ZCylinder:
                (objectSettings as ZCylinderSettingsParameter).Rotation = objectRot.y;
                (objectSettings as ZCylinderSettingsParameter).ShowSize = false;
                (objectSettings as ZCylinderSettingsParameter).ShowDiameter = false;

                (objectSettings as ZCylinderSettingsParameter).Size = size.y * 2f;
                (objectSettings as ZCylinderSettingsParameter).Radius = size.z / 2f;
                objectSettings = (objectSettings as ZCylinderSettingsParameter) as BaseObjectSettingsParameter;
                break;

            // Sized like ZCylinder, but RotationX and Angle are forced to 0 and only the y angle
            // is kept.
            case PossibleShapes.Cylinder:
                (objectSettings as CylinderSettingsParameter).Rotation = objectRot.y;
                (objectSettings as CylinderSettingsParameter).RotationX = 0;
                (objectSettings as CylinderSettingsParameter).Angle = 0;
                (objectSettings as CylinderSettingsParameter).ShowSize = false;
                (objectSettings as CylinderSettingsParameter).ShowDiameter = false;

                (objectSettings as CylinderSettingsParameter).Size = size.y * 2f;
                (objectSettings as CylinderSettingsParameter).Radius = size.z / 2f;
                objectSettings = (objectSettings as CylinderSettingsParameter) as BaseObjectSettingsParameter;
                break;

            // Only Radius is set, from half the z scale; the x and y scale are not used.
            case PossibleShapes.Sphere:
                (objectSettings as SphereSettingsParameter).ShowDiameter = false;

                (objectSettings as SphereSettingsParameter).Radius = size.z / 2f;
                objectSettings = (objectSettings as SphereSettingsParameter) as BaseObjectSettingsParameter;
                break;

            // Ground follows the Box rule for dimensions. Its center then moves into OriginX,
            // OriginY and OriginZ, with Z negated, and X, Y and Z are zeroed, so the origin fields
            // carry the position.
            case PossibleShapes.Ground:
                if (duplicateID == -1)
                {
                    (objectSettings as BoxSettingsParameter).Length = size.x;
                    (objectSettings as BoxSettingsParameter).Depth = size.y;
                    (objectSettings as BoxSettingsParameter).Width = size.z;

                    (objectSettings as BoxSettingsParameter).RotationX = objectRot.x;
                    (objectSettings as BoxSettingsParameter).ShowDepth = false;
                    (objectSettings as BoxSettingsParameter).ShowLength = false;
                    (objectSettings as BoxSettingsParameter).ShowWidth = false;
                }

                (objectSettings as GroundSettingsParameter).OriginX = objectCenter.x;
                (objectSettings as GroundSettingsParameter).OriginY = objectCenter.y;
                (objectSettings as GroundSettingsParameter).OriginZ = -objectCenter.z;

                (objectSettings as GroundSettingsParameter).X = 0.0f;
                (objectSettings as GroundSettingsParameter).Y = 0.0f;
                (objectSettings as GroundSettingsParameter).Z = 0.0f;

                objectSettings = (objectSettings as GroundSettingsParameter) as BaseObjectSettingsParameter;
                break;

            // Custom only hides its dimension labels; its size is handled in FinalizeObject, which
            // recomputes bounds before sending.
            case PossibleShapes.Custom:
                CustomSettingsParameter cspd = objectSettings as CustomSettingsParameter;
                cspd.ShowDepth = false;
                cspd.ShowLength = false;
                cspd.ShowWidth = false;
                break;
        

            // Complex records all three rotation angles, then its overall extents from
            // Utilities.GetObjectLHW in feet: x as ComplexLength, y as ComplexDepth and z as
            // ComplexWidth.
            case PossibleShapes.Complex:
                {
                    #region Complex
                    (objectSettings as WidthHeightLengthSettingsParameter).RotationX = objectRot.x;
                    (objectSettings as WidthHeightLengthSettingsParameter).Rotation = objectRot.y;
                    (objectSettings as WidthHeightLengthSettingsParameter).Angle = objectRot.z;

                    (objectSettings as WidthHeightLengthSettingsParameter).ShowDepth = false;
                    (objectSettings as WidthHeightLengthSettingsParameter).ShowLength = false;
                    (objectSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;

                    objectSettings = (objectSettings as WidthHeightLengthSettingsParameter) as BaseObjectSettingsParameter;
                    WidthHeightLengthSettingsParameter whldsp = objectSettings as WidthHeightLengthSettingsParameter;
                    ObjectDataDisplay dimensions = box.gameObject.GetComponent<ObjectDataDisplay>();
                    Vector3 bldgSize = Utilities.GetObjectLHW(box.gameObject).ToFeet();
                    var length = bldgSize.x;
                    var height = bldgSize.y;
                    var width = bldgSize.z;
                    whldsp.ComplexLength = length;
                    whldsp.ComplexWidth = width;
                    whldsp.ComplexDepth = height;
                    #endregion
                }
                break;

            // These shapes keep only the position written above.
            case PossibleShapes.ConstrBuilding:
                break;

            case PossibleShapes.Rope:
                break;

            case PossibleShapes.LatticeSection:
                break;

            case PossibleShapes.Text:
                break;
        }

        //send new Ground values to sheer wind to recreate it
        FinalizeEditing(box, duplicateID);
    }

    //Finalize the active object's editing state; refresh data to scene file, and show appropriate images within.
    public void FinalizeEditing(BasicObjectLogic mCurrentObjectLogic, int duplicateID)
    {
        //rectify the plane pos and edges post-input pos or scale manipulation
        if (GetObjectType(mCurrentObjectLogic) == PossibleShapes.Ground && mCurrentObjectLogic != null)
            (mCurrentObjectLogic as GroundObjectLogic).ResetOrigin(duplicateID);

        // duplicateID goes on to FinalizeObject, where only the Custom and Complex branches use
        // it.
        FinalizeObject(mCurrentObjectLogic, duplicateID);
    }

    //Finalize the active object's editing state; refresh data to scene file, and show appropriate images within.
    public void FinalizeObject(BasicObjectLogic mCurrentObjectLogic, int duplicateID = -1)
    {
        // A null logic does nothing; otherwise the branch is chosen by GetObjectType from the
        // settings Type string.
        if (mCurrentObjectLogic != null)
        {
            // Runs the Settings setter with the current value before reporting.
            mCurrentObjectLogic.Settings = mCurrentObjectLogic.Settings;
            ObjectDataDisplay dimensions = mCurrentObjectLogic.gameObject.GetComponent<ObjectDataDisplay>();
            var colorHex = mCurrentObjectLogic.Settings.strColor;
            var colHex = dimensions.ObjectColor;
            var col = "#" + ColorUtility.ToHtmlStringRGB(dimensions.ObjectColor);

            var obj_type = GetObjectType(mCurrentObjectLogic);
            switch (obj_type)
            {
                case PossibleShapes.Box:
                    BoxSettingsParameter bsp = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                    if (bsp != null)
                    {
                        // A null ImageURL becomes an empty string before sending; the ZCylinder,
                        // Cylinder and Sphere branches do the same.
                        if (string.IsNullOrEmpty(bsp.ImageURL))
                            bsp.ImageURL = "";

                        WebCallsUtil.BoxScalingFinished(bsp);
                    }
                    break;

                case PossibleShapes.ZCylinder:
                    ZCylinderSettingsParameter zscp = mCurrentObjectLogic.Settings as ZCylinderSettingsParameter;
                    if (zscp != null)
                    {
                        if (string.IsNullOrEmpty(zscp.ImageURL))
                            zscp.ImageURL = "";

                        WebCallsUtil.ZCylinderScalingFinished(zscp);
                    }
                    break;
                case PossibleShapes.Cylinder:
                    CylinderSettingsParameter cscp = mCurrentObjectLogic.Settings as CylinderSettingsParameter;
                    if (cscp != null)
                    {
                        if (string.IsNullOrEmpty(cscp.ImageURL))
                            cscp.ImageURL = "";

                        WebCallsUtil.CylinderScalingFinished(cscp);
                    }
                    break;
                case PossibleShapes.Sphere:
                    SphereSettingsParameter sscp = mCurrentObjectLogic.Settings as SphereSettingsParameter;
                    if (sscp != null)
                    {
                        if (string.IsNullOrEmpty(sscp.ImageURL))
                            sscp.ImageURL = "";

                        WebCallsUtil.SphereScalingFinished(sscp);
                    }
                    break;
                case PossibleShapes.Ground:

                    GroundSettingsParameter settings = mCurrentObjectLogic.Settings as GroundSettingsParameter;
                    if (settings != null)
                    {
                        WebCallsUtil.GroundScalingFinished(settings);
                    }
                    break;

                case PossibleShapes.Custom:

                    CustomSettingsParameter cspt = mCurrentObjectLogic.Settings as CustomSettingsParameter;
                    if (cspt != null)
                    {
                        // Bounds are recomputed first so the settings sent match the current
                        // shape; with a duplicate ID, the overload that also takes that ID is
                        // used.
                        mCurrentObjectLogic.RecomputeBounds();//update shape boundaries prior to sending over.
                        if (duplicateID != -1)
                        {
                            WebCallsUtil.CustomScalingFinished(cspt, duplicateID);
                        }
                        else
                        {
                            WebCallsUtil.CustomScalingFinished(cspt);
                        }
                    }
                    break;

                case PossibleShapes.Complex:
                    WidthHeightLengthSettingsParameter whls = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                    if (whls != null)
                    {
                        mCurrentObjectLogic.RecomputeBounds();//update shape boundaries prior to sending over.
                        if (duplicateID != -1)
                        {
                            // Same pattern as Custom: bounds first, then the call with or without
                            // the duplicate ID.
                            WebCallsUtil.ComplexObjectScalingFinished(whls, duplicateID);
                        }
                        else
                        {
                            WebCallsUtil.ComplexObjectScalingFinished(whls);
                        }
                    }
                    break;

                // ConstrBuilding, Beam, Rope, LatticeSection and TiltUpPanel send nothing from
                // this overload.
                case PossibleShapes.ConstrBuilding:
                    break;

                case PossibleShapes.Beam:
                    break;

                case PossibleShapes.Rope:
                    break;

                case PossibleShapes.LatticeSection:
                    break;

                case PossibleShapes.TiltUpPanel:
                    break;

                case PossibleShapes.Text:
                    // Text objects are reported through TextScalingFinished with their settings
                    // cast to TextSettingsParameter.
                    WebCallsUtil.TextScalingFinished(mCurrentObjectLogic.Settings as TextSettingsParameter);
                    break;
            }
        }
    }
}
