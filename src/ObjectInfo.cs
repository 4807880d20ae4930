/*
 * Captures a scene object's placement, size, rotation, color and dimension-display settings as
 * plain properties, and can move the object back by setting its bottom height. UpdateEditorValues
 * takes an ObjectDataDisplay, whose property setter caches the object and its BaseLogic and
 * BasicObjectLogic components. It then fills the dimension properties from the transform according
 * to shape, and last copies name, weight and center-of-gravity data from those components. Init is
 * the entry point from a GameObject, and SetObjectBottom depends on an earlier read for its cached
 * object and dimensions.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the dimensions and display values read from a selected object.
/// </summary>
public class ObjectInfo
    {
    #region Variables
    private ObjectDataDisplay objectDataDisplay;

    private GameObject overlayPanel;
    #endregion

    #region property's
    public Material loadMat;

    /// <summary>
    /// Setting null clears only the backing field; the object and components cached from the
    /// previous display stay.
    /// </summary>
    private ObjectDataDisplay ObjectDataDisplay
        {
        get { return objectDataDisplay; }
        set
            {
            objectDataDisplay = value;
            if (objectDataDisplay == null)
                return;
            SelectedObj = objectDataDisplay.gameObject;
            BaseLogic = objectDataDisplay.gameObject.GetComponent<BaseLogic>();
            BasicObjectLogic = objectDataDisplay.gameObject.GetComponent<BasicObjectLogic>();
            }
        }

    private GameObject SelectedObj { get; set; }
    private BaseLogic BaseLogic { get; set; }
    private BasicObjectLogic BasicObjectLogic { get; set; }

    public string DisplayName { get; set; }
    public PossibleShapes ObjectShape { get; set; }
    public bool MoveRiggingWithLoad { get; set; }


    public float ObjectCenterX { get; set; }
    public float ObjectCenterY { get; set; }
    public float ObjectCenterZ { get; set; }
    public float ObjectBottom { get; set; }

    public bool ShowX { get; set; }
    public bool ShowY { get; set; }
    public bool ShowZ { get; set; }

    public float ObjectLength { get; set; }
    public float ObjectWidth { get; set; }
    public float ObjectHeight { get; set; }
    public float ObjectDepth { get; set; }
    public float ObjectSize { get; set; }
    public float ObjectDiameter { get; set; }

    public float ObjectRotation { get; set; }
    public float ObjectAngle { get; set; }
    public float ObjectTilt { get; set; }

    public float Weight { get; set; }
    public float WindowOpeningX { get; set; }
    public float WindowOpeningY { get; set; }
    public float WindowWidth { get; set; }
    public float WindowHeight { get; set; }

    public Color ObjectColor { get; set; }
    public bool ObjectTransparent { get; set; }

    public float CogCenterX { get; set; }
    public float CogCenterY { get; set; }
    public float CogCenterZ { get; set; }
    public bool CogIsVisible { get; set; }
    #endregion

    Vector3 panelDefaultSize = new Vector3(6.096f, 0.229f, 4.572f);
    Vector3 beamDefaultSize = new Vector3(3.658f, 0.457f, 0.305f);
    Vector3 latticeDefaultSize = new Vector3(15f, 5f, 5f);
    Vector3 latticeStartSize = new Vector3(4.572f, 1.524f, 1.524f);

    bool dontFinishLoad = false;

    public ObjectInfo()
    {
    }

    /// <summary>
    /// Reads the values of the given object.
    /// </summary>
    public void Init(GameObject obj)
    {
        dontFinishLoad = true;

        GameObject temp = obj;
        if (temp != null)
        {
            UpdateEditorValues(temp.GetComponent<ObjectDataDisplay>());
        }
    }

    #region OLD LOAD SCRIPTS
    /// <summary>
    /// Gets is data from the Base Logic, which is attached to most objects.
    /// </summary>
    private void UpdateBaseLogicValues()
    {
        // The CogCenter properties are copied only when the same object carries a LoadLogic;
        // otherwise they keep earlier values.
        if (BaseLogic == null) return;

        DisplayName = BaseLogic.MyDisplayName;
        
        Weight = BaseLogic.Weight;
        //Checks if the LoadLogic is the main load. If so it saves off the data for cog.
        if (objectDataDisplay.gameObject.GetComponent<Battlehub.RTEditor.LoadLogic>() != null)
        {
            Battlehub.RTEditor.LoadLogic LL = objectDataDisplay.gameObject.GetComponent<Battlehub.RTEditor.LoadLogic>();
            CogCenterX = LL.COGX;
            CogCenterY = LL.COGY;
            CogCenterZ = LL.COGZ;
        }
    }
    #endregion

    #region New LOAD SCRIPTS

    /// <summary>
    /// Updates values from BasicObjectLogic
    /// </summary>
    private void UpdateBasicLogicValues()
    {
        // Runs after UpdateBaseLogicValues, so for an object with both components the GameObject
        // name replaces BaseLogic's display name.
        if (BasicObjectLogic == null) return;

        DisplayName = SelectedObj.name;
    }

    private PossibleShapes MyShape(ObjectDataDisplay _objectDataDisplay)
    {
        // The object logic's shape wins; the base logic is used only when CurrentObjectLogic is
        // null.
        if (_objectDataDisplay.CurrentObjectLogic == null)
            return _objectDataDisplay.CurrentBaseLogic.MyShape;
        else
            return _objectDataDisplay.CurrentObjectLogic.MyShape;
    }

    /// <summary>
    /// Updates the values with the selected item's information
    /// </summary>
    public void UpdateEditorValues(ObjectDataDisplay _objectDataDisplay)
        {
        ObjectDataDisplay = _objectDataDisplay;
        if (ObjectDataDisplay == null)
            return;
            
        ObjectShape = MyShape(ObjectDataDisplay);

        // scale holds the world position and localScale the transform's scale; Z is negated on the
        // way in, and SetObjectBottom negates it again when writing the position back.
        Vector3 scale = ObjectDataDisplay.transform.position;
        Vector3 localScale = ObjectDataDisplay.transform.localScale;
        Vector3 angles = ObjectDataDisplay.transform.localEulerAngles;

        ObjectCenterX = scale.x;
        ObjectCenterY = scale.y;
        ObjectCenterZ = -scale.z;
        
        // Custom, lattice and panel shapes are measured through Utilities.GetObjectLHW instead of
        // the transform scale, and the result replaces localScale, so the next switch uses it too.
        // Every branch sets Depth equal to Height, both from the Y value.
        switch (MyShape(_objectDataDisplay))
        {
            
            case PossibleShapes.Custom:
                localScale = Utilities.GetObjectLHW(SelectedObj);
                ObjectLength = localScale.x;
                ObjectHeight = localScale.y;
                ObjectWidth = localScale.z;
                ObjectDepth = localScale.y;  
                break;
            case PossibleShapes.LatticeSection:
            case PossibleShapes.TiltUpPanel:
                localScale = Utilities.GetObjectLHW(SelectedObj);
                ObjectLength = localScale.x;
                ObjectHeight = localScale.y;
                ObjectWidth = localScale.z;
                ObjectDepth = localScale.y;
                break;
            default:
                ObjectLength = localScale.x;
                ObjectHeight = localScale.y;
                ObjectWidth = localScale.z;
                ObjectDepth = localScale.y;
                break;
        }

        // For a cylinder with local scale (2, 1.5, 3) at Y 4, Height and Size become 3, Diameter 3
        // and Bottom 4 - 1.5 = 2.5. A ZCylinder's bottom uses half the diameter instead, a
        // sphere's Size is its Z scale, and other shapes get zero Size and Diameter.
        switch (MyShape(_objectDataDisplay))
        {
            case PossibleShapes.Cylinder:
                ObjectHeight = localScale.y * 2f;
                ObjectSize = localScale.y * 2f;
                ObjectDiameter = localScale.z;
                ObjectBottom = scale.y - (ObjectHeight / 2f);
                break;
            case PossibleShapes.ZCylinder:
                ObjectHeight = localScale.y * 2f;
                ObjectSize = localScale.y * 2f;
                ObjectDiameter = localScale.z;
                ObjectBottom = scale.y - (ObjectDiameter / 2f);
                break;
            case PossibleShapes.Sphere:
                ObjectDiameter = localScale.z;
                ObjectSize = ObjectDiameter;
                ObjectBottom = scale.y - (ObjectHeight / 2f);
                break;
            default:
                ObjectSize = 0;
                ObjectDiameter = 0;
                ObjectBottom = scale.y - (ObjectHeight / 2f);
                break;
        }

        // Euler Y is stored as the rotation, Z as the angle and X as the tilt.
        ObjectRotation = angles.y;
        ObjectAngle = angles.z;
        ObjectTilt = angles.x;

        // Without a MeshRenderer the object reports white and opaque; otherwise a color alpha
        // below 1 marks it transparent.
        if (SelectedObj.GetComponent<MeshRenderer>() == null)
        {
            ObjectColor = Color.white;
            ObjectTransparent = false;
        }
        else
        {
            Material obj = SelectedObj.GetComponent<MeshRenderer>().material;
            ObjectColor = obj.color;
            ObjectTransparent = obj.color.a < 1f;
        }

        // An axis shows when its dimension line is visible or default dimensions are on for the
        // object.
        ShowX = ObjectDataDisplay.DimensionsContainer.isWidthVisible || ObjectDataDisplay.DefaultDimensionsOn;
        ShowY = ObjectDataDisplay.DimensionsContainer.isHeightDepthVisible || ObjectDataDisplay.DefaultDimensionsOn;
        ShowZ = ObjectDataDisplay.DimensionsContainer.isLengthVisible || ObjectDataDisplay.DefaultDimensionsOn;

        UpdateBaseLogicValues();
        UpdateBasicLogicValues();
            
        
        }
    #endregion

    /// <summary>
    /// Sets the object Y center information based on the local scale of the prefab.
    /// </summary>
    /// <param name="val">User entered value.</param>
    public void SetObjectBottom(float val)
        {
        // Inverts the bottom formula in UpdateEditorValues: center Y is the bottom plus half the
        // height, or half the diameter for a ZCylinder, so bottom 0 with height 4 gives center Y
        // 2. It needs a prior UpdateEditorValues with a non-null display, since it uses the cached
        // object and shape.
        ObjectBottom = val;
        switch (MyShape(ObjectDataDisplay))
            {
            case PossibleShapes.Cylinder:
                ObjectCenterY = (ObjectBottom + (ObjectHeight / 2f));
                break;
            case PossibleShapes.ZCylinder:
                ObjectCenterY = (ObjectBottom + (ObjectDiameter / 2f));
                break;
            default:
                ObjectCenterY = (ObjectBottom + (ObjectHeight / 2f));
                break;
            }

        // X and Z are the values from the last read, with Z negated back to world space, so only Y
        // differs from that read.
        SelectedObj.transform.position = new Vector3(ObjectCenterX, ObjectCenterY, -ObjectCenterZ);
        }
    }
