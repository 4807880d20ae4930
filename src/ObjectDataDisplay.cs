using UnityEngine;

/// <summary>
/// The measured data of a scene object (a jobsite object or a rigging part) and its dimension
/// lines: length along x, height along y and width along z, each drawn on the edge of the
/// object's bounds that faces the camera. Which dimensions show is kept in DimensionsContainer;
/// the lines are built from the "Dimensions/MeasurementPrefab" resource, and without it only the
/// values and flags are kept.
/// </summary>
public class ObjectDataDisplay : MonoBehaviour
{
    public enum HandleType
    {
        MOVE,
        ROTATE,
        SCALE
    }

    public BasicObjectLogic CurrentObjectLogic;

    /// <summary>
    /// The object's rigging logic; a load gets its logic after it is made, so it is looked up when first asked for.
    /// </summary>
    public BaseLogic CurrentBaseLogic
    {
        get
        {
            if (m_currentBaseLogic == null)
            {
                m_currentBaseLogic = GetComponent<BaseLogic>();
            }
            return m_currentBaseLogic;
        }
        set { m_currentBaseLogic = value; }
    }
    private BaseLogic m_currentBaseLogic;

    public ObjectDataDimensionsContainer DimensionsContainer = new ObjectDataDimensionsContainer();

    /// <summary>
    /// When set, every dimension counts as shown in saved plans.
    /// </summary>
    public bool DefaultDimensionsOn;

    /// <summary>
    /// A shape the load should change into on its next panel update; NONE when there is none.
    /// </summary>
    public PossibleShapes TransitionMode = PossibleShapes.NONE;

    /// <summary>
    /// The file of the 3D model shown, when the object is one.
    /// </summary>
    public string fileName = "";

    /// <summary>
    /// Length (x), height (y) and width (z) in metres, as the object stands.
    /// </summary>
    public Vector3 lengthHeightWidth => Utilities.GetObjectLHW(gameObject, false);

    private void Awake()
    {
        if (CurrentObjectLogic == null)
        {
            CurrentObjectLogic = GetComponent<BasicObjectLogic>();
        }
        DimensionsContainer.objectDataDisplay = this;
    }

    /// <summary>
    /// Reached by SendMessage when the object is selected: a rigging piece's data goes to the
    /// designer's open panel.
    /// </summary>
    private void OnSelected(bool bFromWeb)
    {
        if (CurrentBaseLogic != null && IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.UpdateObjectDataDisplayPanel(this);
        }
    }

    private void OnDestroy()
    {
        if (DimensionsContainer.w1MeasurementDisplay != null)
        {
            DimensionsContainer.DestroyContainer();
        }
    }

    /// <summary>
    /// The colour of the object's material (white when it has none).
    /// </summary>
    public Color ObjectColor
    {
        get
        {
            Renderer t_Renderer = GetComponent<Renderer>();
            if (t_Renderer == null)
            {
                t_Renderer = GetComponentInChildren<Renderer>();
            }
            return t_Renderer != null && t_Renderer.sharedMaterial != null ? t_Renderer.sharedMaterial.color : Color.white;
        }
    }

    /// <summary>
    /// Measures the object and draws the dimensions that are set to show.
    /// </summary>
    public void DrawDimensions(HandleType aHandle)
    {
        DimensionsContainer.objectDataDisplay = this;
        DimensionsContainer.Init();
        CreateDisplays();
        UpdateDimensionLines();
    }

    /// <summary>
    /// Measures the object again and moves the dimension lines to its edges.
    /// </summary>
    public void UpdateDimensionLines()
    {
        Bounds t_Bounds = Utilities.ComputeBounds(gameObject);
        Vector3 t_Min = t_Bounds.min;
        Vector3 t_Max = t_Bounds.max;

        // Width lines run along z on the front (largest x) or back bottom edge, length lines
        // along x on the left (smallest z) or right bottom edge, height lines up the corners.
        PlaceLine(DimensionsContainer.w1MeasurementDisplay, new Vector3(t_Max.x, t_Min.y, t_Min.z), new Vector3(t_Max.x, t_Min.y, t_Max.z));
        PlaceLine(DimensionsContainer.w2MeasurementDisplay, new Vector3(t_Min.x, t_Min.y, t_Min.z), new Vector3(t_Min.x, t_Min.y, t_Max.z));
        PlaceLine(DimensionsContainer.l1MeasurementDisplay, new Vector3(t_Min.x, t_Min.y, t_Min.z), new Vector3(t_Max.x, t_Min.y, t_Min.z));
        PlaceLine(DimensionsContainer.l2MeasurementDisplay, new Vector3(t_Min.x, t_Min.y, t_Max.z), new Vector3(t_Max.x, t_Min.y, t_Max.z));
        PlaceLine(DimensionsContainer.h1MeasurementDisplay, new Vector3(t_Min.x, t_Min.y, t_Max.z), new Vector3(t_Min.x, t_Max.y, t_Max.z));
        PlaceLine(DimensionsContainer.h2MeasurementDisplay, new Vector3(t_Max.x, t_Min.y, t_Max.z), new Vector3(t_Max.x, t_Max.y, t_Max.z));
        PlaceLine(DimensionsContainer.h3MeasurementDisplay, new Vector3(t_Min.x, t_Min.y, t_Min.z), new Vector3(t_Min.x, t_Max.y, t_Min.z));
        PlaceLine(DimensionsContainer.h4MeasurementDisplay, new Vector3(t_Max.x, t_Min.y, t_Min.z), new Vector3(t_Max.x, t_Max.y, t_Min.z));

        SetVisibleDimensionsAndDirection();
        // Without lines there is no container to show or hide.
        if (DimensionsContainer.w1MeasurementDisplay != null)
        {
            DimensionsContainer.UpdateContainerState(gameObject);
        }
    }

    /// <summary>
    /// Picks the edges that face the scene camera and shows the dimensions there.
    /// </summary>
    public void SetVisibleDimensionsAndDirection()
    {
        IXTELIXSceneManager t_SceneManager = FindObjectOfType<IXTELIXSceneManager>();
        Camera t_Camera = t_SceneManager != null ? t_SceneManager.SceneCamera : null;
        if (t_Camera != null)
        {
            Vector3 t_ToCamera = t_Camera.transform.position - transform.position;
            bool t_Front = t_ToCamera.x >= 0;
            bool t_Left = t_ToCamera.z < 0;
            DimensionsContainer.widthFacing = t_Front ? ObjectDataDimensionsContainer.CameraObjectView.FACING_FRONT : ObjectDataDimensionsContainer.CameraObjectView.FACING_BACK;
            DimensionsContainer.lengthFacing = t_Left ? ObjectDataDimensionsContainer.CameraObjectView.FACING_LEFT : ObjectDataDimensionsContainer.CameraObjectView.FACING_RIGHT;
            DimensionsContainer.widthFacingValue = Mathf.Abs(t_ToCamera.x);
            DimensionsContainer.lengthFacingValue = Mathf.Abs(t_ToCamera.z);
            if (t_Front)
            {
                DimensionsContainer.heightFacing = t_Left ? ObjectDataDimensionsContainer.CameraObjectView.FACING_FRONT_LEFT : ObjectDataDimensionsContainer.CameraObjectView.FACING_FRONT_RIGHT;
            }
            else
            {
                DimensionsContainer.heightFacing = t_Left ? ObjectDataDimensionsContainer.CameraObjectView.FACING_BACK_LEFT : ObjectDataDimensionsContainer.CameraObjectView.FACING_BACK_RIGHT;
            }
        }
        DimensionsContainer.SetHeightWidthDepth();
    }

    /// <summary>
    /// Tells the page which dimensions of the object show.
    /// </summary>
    public void SendVisibleDimensionsToWeb()
    {
        if (CurrentObjectLogic == null || CurrentObjectLogic.Settings == null)
        {
            return;
        }
        ObjectDataDimensionsContainer t_Dims = DimensionsContainer;
        WebCallsUtil.ObjectEdited(CurrentObjectLogic.Settings.ID, t_Dims.isLengthVisible, t_Dims.isWidthVisible,
            t_Dims.isHeightDepthVisible, t_Dims.isHeightDepthVisible, t_Dims.isLengthVisible || t_Dims.isWidthVisible);
    }

    private void CreateDisplays()
    {
        if (DimensionsContainer.w1MeasurementDisplay != null)
        {
            return;
        }
        GameObject t_Prefab = Resources.Load("Dimensions/MeasurementPrefab") as GameObject;
        if (t_Prefab == null)
        {
            return;
        }
        DimensionsContainer.CreatContainer(gameObject.name);
        DimensionsContainer.w1MeasurementDisplay = CreateDisplay(t_Prefab, "W1");
        DimensionsContainer.w2MeasurementDisplay = CreateDisplay(t_Prefab, "W2");
        DimensionsContainer.h1MeasurementDisplay = CreateDisplay(t_Prefab, "H1");
        DimensionsContainer.h2MeasurementDisplay = CreateDisplay(t_Prefab, "H2");
        DimensionsContainer.h3MeasurementDisplay = CreateDisplay(t_Prefab, "H3");
        DimensionsContainer.h4MeasurementDisplay = CreateDisplay(t_Prefab, "H4");
        DimensionsContainer.l1MeasurementDisplay = CreateDisplay(t_Prefab, "L1");
        DimensionsContainer.l2MeasurementDisplay = CreateDisplay(t_Prefab, "L2");
        DimensionsContainer.UpdateMeasurementDisplays();
    }

    private DimensionMeasurementDisplay CreateDisplay(GameObject aPrefab, string aName)
    {
        GameObject t_Object = Instantiate(aPrefab, DimensionsContainer.Container.transform);
        t_Object.name = aName;
        DimensionMeasurementDisplay t_Display = t_Object.GetComponent<DimensionMeasurementDisplay>();
        if (t_Display == null)
        {
            t_Display = t_Object.AddComponent<DimensionMeasurementDisplay>();
        }
        return t_Display;
    }

    private static void PlaceLine(DimensionMeasurementDisplay aDisplay, Vector3 aStart, Vector3 aEnd)
    {
        if (aDisplay == null)
        {
            return;
        }
        aDisplay.SetPosition(Vector3.Lerp(aStart, aEnd, 0.5f));
        if (aDisplay.measurementLine != null)
        {
            aDisplay.measurementLine.positionCount = 2;
            aDisplay.measurementLine.SetPosition(0, aStart);
            aDisplay.measurementLine.SetPosition(1, aEnd);
        }
        aDisplay.Measurement = Vector3.Distance(aStart, aEnd);
    }
}
