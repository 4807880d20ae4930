using System;
using System.Collections.Generic;
using Battlehub.RTCommon;
using UnityEngine;

/// <summary>
/// Logic of a jobsite object made from server settings (box, cylinder, sphere, text, custom
/// model, ground, map, pen ...). Setting Settings places the object: it is named by its ID, put
/// under the object named by Parent, moved to X, Y (its centre) and Z, sized, turned and coloured.
/// Settings carry feet with Z pointing the other way from the scene's z; the scene works in
/// metres. The getters give the panels the settings' values (feet); the Send methods edit one
/// setting through WebCallsUtil.EditObject, which applies it here and posts it to the page.
/// </summary>
public class BasicObjectLogic : AbstractObjectLogic
{
    /// <summary>
    /// Raised with the object's ID once an image was put on an object.
    /// </summary>
    public static event Action<int> TextureAppliedToObject;

    /// <summary>
    /// Set once the object exists with its settings (for a custom model, once the model loaded).
    /// </summary>
    public bool IsLoaded;

    [HideInInspector]
    public ExposeToEditor exposeToEditor;
    [HideInInspector]
    public LockAxes lockAxes;

    protected BaseObjectSettingsParameter mObjectSettings;
    protected List<EditObjectPanelEditors> mVisibleEditors = new List<EditObjectPanelEditors>();

    private PossibleShapes mShapeOverride = PossibleShapes.NONE;
    private string mAppliedImageURL;

    #region Settings

    /// <summary>
    /// The object's settings; setting them applies them to the object.
    /// </summary>
    public BaseObjectSettingsParameter Settings
    {
        get { return mObjectSettings; }
        set
        {
            mObjectSettings = value;
            mParam = value;
            if (value != null)
            {
                ApplySettings();
            }
        }
    }

    protected override void ApplySettings()
    {
        base.ApplySettings();

        gameObject.name = mObjectSettings.ID.ToString();
        if (!string.IsNullOrEmpty(mObjectSettings.Parent))
        {
            GameObject t_Parent = Jobsite.Instance.FindGameObjectInJobSite(mObjectSettings.Parent);
            if (t_Parent != null && t_Parent != gameObject && transform.parent != t_Parent.transform)
            {
                transform.SetParent(t_Parent.transform, false);
            }
        }

        gameObject.layer = (int)(IsPartOfCrane(gameObject) ? ObjectLayer.CRANE : ObjectLayer.OBSTRUCTION);
        // The crane's parts are what the clearance checkers measure from (tag "CraneObj").
        if (gameObject.layer == (int)ObjectLayer.CRANE)
        {
            gameObject.tag = "CraneObj";
        }

        transform.localPosition = new Vector3(mObjectSettings.X, mObjectSettings.Y, -mObjectSettings.Z).ToMeters();
        SetSize();
        SetAngle();
        SetShaderAndColor();

        ObjectDataDisplay t_Display = GetComponent<ObjectDataDisplay>();
        if (t_Display == null)
        {
            t_Display = gameObject.AddComponent<ObjectDataDisplay>();
        }
        t_Display.CurrentObjectLogic = this;

        AddExposeToEditorAndLockAxes();
        RefreshEditorList();
        RecomputeBounds();

        // The dimensions that the settings show are drawn.
        t_Display.DimensionsContainer.isLengthVisible = ShowX();
        t_Display.DimensionsContainer.isHeightDepthVisible = ShowY();
        t_Display.DimensionsContainer.isWidthVisible = ShowZ();
        t_Display.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
    }

    /// <summary>
    /// Scale from the settings: length on x, depth (the height) on y, width on z.
    /// </summary>
    protected virtual void SetSize()
    {
        transform.localScale = new Vector3(mObjectSettings.Length, mObjectSettings.Depth, mObjectSettings.Width).ToMeters();
    }

    /// <summary>
    /// Turn from the settings: the object's rotation about y and its angle about z.
    /// </summary>
    protected virtual void SetAngle()
    {
        transform.localEulerAngles = new Vector3(0, Rotation(), Angle());
    }

    /// <summary>
    /// The settings' colour on every material; a transparent object is drawn see-through at
    /// half strength.
    /// </summary>
    protected virtual void SetShaderAndColor()
    {
        Color t_Color = ColorUtil.ColorFromHex(mObjectSettings.strColor);
        foreach (Renderer t_Renderer in GetComponents<Renderer>())
        {
            Material t_Material = t_Renderer.material;
            if (mObjectSettings.Transparent)
            {
                t_Color.a = 0.5f;
                StandardShaderUtils.ChangeRenderMode(t_Material, StandardShaderUtils.BlendMode.Transparent);
            }
            else
            {
                StandardShaderUtils.ChangeRenderMode(t_Material, StandardShaderUtils.BlendMode.Opaque);
            }
            t_Material.color = t_Color;
        }
    }

    /// <summary>
    /// Puts the image at aImageURL on the object (once per URL); TextureAppliedToObject is raised
    /// when it is on. aOnSides is kept by the image loader's material set-up.
    /// </summary>
    protected void ApplyImage(string aImageURL, bool aOnSides)
    {
        if (string.IsNullOrEmpty(aImageURL) || aImageURL == mAppliedImageURL)
        {
            return;
        }
        mAppliedImageURL = aImageURL;
        mHasImageAttached = true;
        AssetLoader.Instance.ApplyImageToTexture(aImageURL, this, () =>
        {
            UpdateImageShader();
            TextureAppliedToObject?.Invoke(mObjectSettings.ID);
        });
    }

    /// <summary>
    /// Puts every object below this one on this object's layer.
    /// </summary>
    protected void ApplyLayerToChildren()
    {
        Utilities.ChangeLayersRecursively(transform, gameObject.layer);
    }

    /// <summary>
    /// Gives every object below this one this object's tag.
    /// </summary>
    protected void ApplyTagsToChildren()
    {
        foreach (Transform t_Child in GetComponentsInChildren<Transform>(true))
        {
            t_Child.gameObject.tag = gameObject.tag;
        }
    }

    /// <summary>
    /// Lets the editor's handles select and move the object; the kinds of objects lock the axes
    /// they keep.
    /// </summary>
    public virtual void AddExposeToEditorAndLockAxes()
    {
        if (exposeToEditor == null)
        {
            exposeToEditor = GetComponent<ExposeToEditor>();
            if (exposeToEditor == null)
            {
                exposeToEditor = gameObject.AddComponent<ExposeToEditor>();
            }
        }
        if (lockAxes == null)
        {
            lockAxes = GetComponent<LockAxes>();
            if (lockAxes == null)
            {
                lockAxes = gameObject.AddComponent<LockAxes>();
            }
        }
    }

    #endregion

    #region Shape and editors

    /// <summary>
    /// The shape of the object, from its kind of logic; a tool may set it.
    /// </summary>
    public PossibleShapes MyShape
    {
        get
        {
            if (mShapeOverride != PossibleShapes.NONE)
            {
                return mShapeOverride;
            }
            switch (this)
            {
                case ComplexObjectLogic t_Complex:
                    return t_Complex.GetMode();
                case MapObjectLogic _:
                    return PossibleShapes.Map;
                case GroundObjectLogic _:
                    return PossibleShapes.Ground;
                case BoxObjectLogic _:
                    return PossibleShapes.Box;
                case ZCylinderObjectLogic _:
                    return PossibleShapes.ZCylinder;
                case CylinderObjectLogic _:
                    return PossibleShapes.Cylinder;
                case SphereObjectLogic _:
                    return PossibleShapes.Sphere;
                case TextObjectLogic _:
                    return PossibleShapes.Text;
                case CustomObjectLogic _:
                    return PossibleShapes.Custom;
                case PenObjectLogic _:
                    return PossibleShapes.Pen;
                case VertObjectLogic _:
                    return PossibleShapes.Verts;
                case SupportLinesLogic _:
                    return PossibleShapes.SupportLine;
                default:
                    return PossibleShapes.NONE;
            }
        }
        set { mShapeOverride = value; }
    }

    /// <summary>
    /// The basic shape whose editors a shape uses: boxes, cylinders, spheres, text and ropes are
    /// themselves, every shape built from boxes (buildings, beams, panels, grounds, models ...)
    /// is a box.
    /// </summary>
    public PossibleShapes MyShapeComplex(PossibleShapes aShape)
    {
        switch (aShape)
        {
            case PossibleShapes.NONE:
            case PossibleShapes.Box:
            case PossibleShapes.Cylinder:
            case PossibleShapes.ZCylinder:
            case PossibleShapes.Sphere:
            case PossibleShapes.Text:
            case PossibleShapes.Rope:
                return aShape;
            default:
                return PossibleShapes.Box;
        }
    }

    /// <summary>
    /// The entry of the jobsite menu's shape list for this object.
    /// </summary>
    public virtual PossibleShapesForJobsiteMenu GetJobsiteMenuShape()
    {
        PossibleShapesForJobsiteMenu t_Shape;
        if (MyShape == PossibleShapes.Custom)
        {
            return PossibleShapesForJobsiteMenu._3D;
        }
        return Enum.TryParse(MyShape.ToString(), out t_Shape) ? t_Shape : PossibleShapesForJobsiteMenu.Box;
    }

    public ObjectLayer ObjectLayer
    {
        get { return (ObjectLayer)gameObject.layer; }
    }

    /// <summary>
    /// The editors of the edit panel that this object shows.
    /// </summary>
    public List<EditObjectPanelEditors> MyVisibleEditors
    {
        get { return mVisibleEditors; }
    }

    public List<EditObjectPanelEditors> GetVisibleEditors()
    {
        return mVisibleEditors;
    }

    public virtual void RefreshEditorList()
    {
        mVisibleEditors.Clear();
        mVisibleEditors.Add(EditObjectPanelEditors.DescriptionContainer);
        mVisibleEditors.Add(EditObjectPanelEditors.PositionContainer);
        mVisibleEditors.Add(EditObjectPanelEditors.DimensionsContainer);
        mVisibleEditors.Add(EditObjectPanelEditors.CustomizationsContainer);
        mVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);
        mVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        mVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);
        mVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
    }

    /// <summary>
    /// The crane level this object is on (its parent's level number), 0 for jobsite objects.
    /// </summary>
    public int GetCraneLevel()
    {
        CranePartLogic t_Part = GetComponentInParent<CranePartLogic>();
        if (t_Part != null && t_Part.Parameter != null)
        {
            return t_Part.Parameter.Level;
        }
        return mObjectSettings != null ? mObjectSettings.Level : 0;
    }

    public new bool IsPartOfCrane(GameObject aObject)
    {
        return base.IsPartOfCrane(aObject);
    }

    public new float GetRotation(float aAngle)
    {
        return base.GetRotation(aAngle);
    }

    #endregion

    #region Selection and life

    /// <summary>
    /// Reached by SendMessage when the object is selected; a selection made in the scene is
    /// told to the page.
    /// </summary>
    public virtual void OnSelected(bool bFromWeb)
    {
        mSelected = true;
        if (!bFromWeb && mObjectSettings != null)
        {
            WebCallsUtil.SelectObject(mObjectSettings.ID.ToString());
        }
    }

    public virtual void OnUnselected()
    {
        mSelected = false;
    }

    /// <summary>
    /// Asks the page to create a jobsite object of this (drawn) object's shape, place and size,
    /// then removes this drawn one: the real object comes back from the server.
    /// </summary>
    public virtual void CreateJobsiteObject()
    {
        Vector3 t_Position = transform.position.ToFeet();
        // The scale times the mesh's own size (a cylinder's mesh is two units tall).
        Vector3 t_Size = Vector3.Scale(new Vector3(Mathf.Abs(transform.localScale.x), Mathf.Abs(transform.localScale.y), Mathf.Abs(transform.localScale.z)), GetComponent<MeshFilter>().sharedMesh.bounds.size).ToFeet();
        WebCallsUtil.ExternalCall("CreateJobsiteObject",
            "{" + WebCallsUtil.CreateParamNoBrackets("Shape", (int)MyShape) +
            "," + WebCallsUtil.CreateParamNoBrackets("Length", t_Size.x) +
            "," + WebCallsUtil.CreateParamNoBrackets("Width", t_Size.z) +
            "," + WebCallsUtil.CreateParamNoBrackets("Height", t_Size.y) +
            "," + WebCallsUtil.CreateParamNoBrackets("Diameter", t_Size.x) +
            "," + WebCallsUtil.CreateParamNoBrackets("X", t_Position.x) +
            "," + WebCallsUtil.CreateParamNoBrackets("Bottom", t_Position.y - t_Size.y * 0.5f) +
            "," + WebCallsUtil.CreateParamNoBrackets("Z", -t_Position.z) +
            "," + WebCallsUtil.CreateParamNoBrackets("Rotation", transform.localEulerAngles.y) + "}");
        Destroy(gameObject);
    }

    /// <summary>
    /// Makes aCopies copies of the object, aSpacing feet apart (the panel's number fields hold
    /// feet; the manager places the copies in metres), in direction aDirection (a
    /// DuplicateManager.DuplicateDir: 0 and 1 along x, 2 and 3 along z).
    /// </summary>
    public void DuplicateJobsiteObject(int aDirection, float aCopies, float aSpacing)
    {
        IXTELIXSingleton<DuplicateManager>.Instance.DuplicateObject(GetComponent<ObjectDataDisplay>(), (DuplicateManager.DuplicateDir)aDirection, Mathf.RoundToInt(aCopies), aSpacing.ToMeters(false));
    }

    #endregion

    #region Values for the panels (feet)

    public string Name()
    {
        return mObjectSettings != null ? mObjectSettings.Description : "";
    }

    public float CenterX() { return mObjectSettings.X; }
    public float CenterY() { return mObjectSettings.Y; }
    public float CenterZ() { return mObjectSettings.Z; }

    /// <summary>
    /// The height of the object's base: its centre less half its height (half its diameter for
    /// a cylinder lying along z).
    /// </summary>
    public virtual float Bottom()
    {
        if (mObjectSettings is ZCylinderSettingsParameter)
        {
            return CenterY() - Diameter() * 0.5f;
        }
        return CenterY() - Height() * 0.5f;
    }

    public float Length()
    {
        return mObjectSettings.Length;
    }

    public float Width()
    {
        return mObjectSettings.Width;
    }

    public float Height()
    {
        switch (mObjectSettings)
        {
            case CylinderSettingsParameter t_Cylinder:
                return t_Cylinder.Size;
            case SphereSettingsParameter t_Sphere:
                return t_Sphere.Radius * 2f;
            case ZCylinderSettingsParameter t_ZCylinder:
                return t_ZCylinder.Radius * 2f;
            default:
                return mObjectSettings.Depth;
        }
    }

    public float Depth()
    {
        return mObjectSettings.Depth;
    }

    public virtual float Size()
    {
        switch (mObjectSettings)
        {
            case CylinderSettingsParameter t_Cylinder:
                return t_Cylinder.Size;
            case ZCylinderSettingsParameter t_ZCylinder:
                return t_ZCylinder.Size;
            default:
                return 0;
        }
    }

    public float Diameter()
    {
        switch (mObjectSettings)
        {
            case CylinderSettingsParameter t_Cylinder:
                return t_Cylinder.Radius * 2f;
            case ZCylinderSettingsParameter t_ZCylinder:
                return t_ZCylinder.Radius * 2f;
            case SphereSettingsParameter t_Sphere:
                return t_Sphere.Radius * 2f;
            default:
                return 0;
        }
    }

    public virtual float Radius()
    {
        return Diameter() * 0.5f;
    }

    public float Rotation()
    {
        switch (mObjectSettings)
        {
            case WidthHeightLengthSettingsParameter t_Box:
                return t_Box.Rotation;
            case CylinderSettingsParameter t_Cylinder:
                return t_Cylinder.Rotation;
            case ZCylinderSettingsParameter t_ZCylinder:
                return t_ZCylinder.Rotation;
            default:
                return 0;
        }
    }

    public float Angle()
    {
        switch (mObjectSettings)
        {
            case WidthHeightLengthSettingsParameter t_Box:
                return t_Box.Angle;
            case CylinderSettingsParameter t_Cylinder:
                return t_Cylinder.Angle;
            default:
                return 0;
        }
    }

    public bool Transparent()
    {
        return mObjectSettings.Transparent;
    }

    public virtual bool ShowX()
    {
        switch (mObjectSettings)
        {
            case WidthHeightLengthSettingsParameter t_Box:
                return t_Box.ShowLength;
            case CylinderSettingsParameter t_Cylinder:
                return t_Cylinder.ShowDiameter;
            case ZCylinderSettingsParameter t_ZCylinder:
                return t_ZCylinder.ShowSize;
            default:
                return false;
        }
    }

    public virtual bool ShowY()
    {
        switch (mObjectSettings)
        {
            case WidthHeightLengthSettingsParameter t_Box:
                return t_Box.ShowDepth;
            case CylinderSettingsParameter t_Cylinder:
                return t_Cylinder.ShowSize;
            case ZCylinderSettingsParameter t_ZCylinder:
                return t_ZCylinder.ShowDiameter;
            default:
                return false;
        }
    }

    public virtual bool ShowZ()
    {
        switch (mObjectSettings)
        {
            case WidthHeightLengthSettingsParameter t_Box:
                return t_Box.ShowWidth;
            case CylinderSettingsParameter t_Cylinder:
                return t_Cylinder.ShowDiameter;
            default:
                return false;
        }
    }

    /// <summary>
    /// Length, height and width of what the object shows, in feet.
    /// </summary>
    public virtual Vector3 GetLHW()
    {
        return Utilities.GetObjectLHW(gameObject).ToFeet();
    }

    // Text objects, ropes and pens override these; other objects have none of them.
    public virtual string Text() { return ""; }
    public virtual bool Background() { return false; }
    public virtual Color BackgroundColor() { return UnityEngine.Color.white; }
    public virtual Color OutlineColor() { return UnityEngine.Color.black; }
    public virtual float OutlineThickness() { return 0; }
    public virtual bool Bold() { return false; }
    public virtual bool Underline() { return false; }
    public virtual float X1() { return 0; }
    public virtual float Y1() { return 0; }
    public virtual float Z1() { return 0; }
    public virtual float X2() { return 0; }
    public virtual float Y2() { return 0; }
    public virtual float Z2() { return 0; }
    public virtual float Sag() { return 0; }
    public virtual float Thickness() { return 0; }

    // Map values; objects that are no map give the settings' defaults.
    private MapObjectSettingsParameter MapSettings
    {
        get { return mObjectSettings as MapObjectSettingsParameter; }
    }

    public string Address() { return MapSettings != null ? MapSettings.Address : ""; }
    public float Latitude() { return MapSettings != null ? MapSettings.Latitude : 0; }
    public float Longitude() { return MapSettings != null ? MapSettings.Longitude : 0; }
    public bool ShowMap() { return MapSettings != null && MapSettings.ShowMap; }
    public bool ShowBuildings() { return MapSettings != null && MapSettings.ShowBuildings; }
    public bool UseColliders() { return MapSettings != null && MapSettings.UseColliders; }
    public bool Labels() { return MapSettings != null && MapSettings.Labels; }
    public int MapProvider() { return MapSettings != null ? MapSettings.MapProvider : 0; }
    public int MapType() { return MapSettings != null ? MapSettings.MapType : 0; }
    public float MapSize() { return MapSettings != null ? MapSettings.MapArea : 0; }
    public float HeightScale() { return MapSettings != null ? MapSettings.HeightScale : 0; }
    public float MinFloors() { return MapSettings != null ? MapSettings.MinFloors : 0; }
    public float MaxFloors() { return MapSettings != null ? MapSettings.MaxFloors : 0; }
    public float FloorHeight() { return MapSettings != null ? MapSettings.FloorHeight : 0; }

    /// <summary>
    /// The width of the ground the map covers, in metres.
    /// </summary>
    public float MapSizePhysical()
    {
        return transform.lossyScale.x;
    }

    public List<string> GetMapsProviderNames()
    {
        return new List<string>(Enum.GetNames(typeof(MapObjectLogic.MapProviders)));
    }

    public List<string> GetMapTypes()
    {
        return new List<string>(Enum.GetNames(typeof(MapObjectLogic.MapTypes)));
    }

    /// <summary>
    /// Looks up the place of the map's address; only maps can.
    /// </summary>
    public void FindMyLocation()
    {
        MapObjectLogic t_Map = this as MapObjectLogic;
        if (t_Map != null)
        {
            t_Map.FindMyLocation(true);
        }
    }

    #endregion

    #region Edits

    public void EditObject(string aName, float aValue)
    {
        WebCallsUtil.EditObject(GetComponent<ObjectDataDisplay>(), mObjectSettings.ID, aName, aValue);
    }

    public void EditObject(string aName, int aValue)
    {
        WebCallsUtil.EditObject(GetComponent<ObjectDataDisplay>(), mObjectSettings.ID, aName, aValue);
    }

    public void EditObject(string aName, bool aValue)
    {
        WebCallsUtil.EditObject(GetComponent<ObjectDataDisplay>(), mObjectSettings.ID, aName, aValue);
    }

    public void EditObject(string aName, string aValue)
    {
        WebCallsUtil.EditObject(GetComponent<ObjectDataDisplay>(), mObjectSettings.ID, aName, aValue, true);
    }

    public void SendDescription(string aValue) { EditObject("Description", aValue); }
    public void SendCenterX(float aValue) { EditObject("X", aValue); }
    public void SendCenterY(float aValue) { EditObject("Y", aValue); }
    public void SendCenterZ(float aValue) { EditObject("Z", aValue); }

    /// <summary>
    /// Places the object's base at aBottom: its centre goes half its height (half its diameter
    /// for a cylinder lying along z) above it.
    /// </summary>
    public virtual void SendObjectBottom(float aBottom, float aHeight, float aDiameter)
    {
        float t_Half = (mObjectSettings is ZCylinderSettingsParameter ? aDiameter : aHeight) * 0.5f;
        EditObject("Y", aBottom + t_Half);
    }

    public virtual void SendShowX(bool aValue)
    {
        EditObject(mObjectSettings is CylinderSettingsParameter ? "ShowDiameter" : mObjectSettings is ZCylinderSettingsParameter ? "ShowSize" : "ShowLength", aValue);
    }

    public virtual void SendShowY(bool aValue)
    {
        EditObject(mObjectSettings is CylinderSettingsParameter ? "ShowSize" : mObjectSettings is ZCylinderSettingsParameter ? "ShowDiameter" : "ShowDepth", aValue);
    }

    public virtual void SendShowZ(bool aValue)
    {
        EditObject(mObjectSettings is CylinderSettingsParameter ? "ShowDiameter" : "ShowWidth", aValue);
    }

    public void SendLength(float aValue) { EditObject("Length", aValue); }
    public void SendWidth(float aValue) { EditObject("Width", aValue); }
    public void SendDepth(float aValue) { EditObject("Depth", aValue); }

    /// <summary>
    /// The height is the size of a cylinder and the depth of a box.
    /// </summary>
    public void SendHeight(float aValue)
    {
        EditObject(mObjectSettings is CylinderSettingsParameter ? "Size" : "Depth", aValue);
    }

    public void SendSize(float aValue) { EditObject("Size", aValue); }

    /// <summary>
    /// Round objects keep their radius: half the diameter.
    /// </summary>
    public void SendDiameter(float aValue) { EditObject("Radius", aValue * 0.5f); }

    public void SendRotation(float aValue) { EditObject("Rotation", aValue); }
    public void SendAngle(float aValue) { EditObject("Angle", aValue); }
    public void SendColor(Color aValue) { EditObject("strColor", "#" + ColorUtility.ToHtmlStringRGB(aValue)); }
    public void SendTransparent(bool aValue) { EditObject("Transparent", aValue); }
    public void SendThickness(float aValue) { EditObject("PenThickness", aValue); }

    public void SendTextToDisplay(string aValue) { EditObject("TextToDisplay", aValue); }
    public void SendTextFontSize(float aValue) { EditObject("Size", aValue); }
    public void SendTextBackground(bool aValue) { EditObject("Background", aValue); }
    public void SendTextOutlineThickness(float aValue) { EditObject("OutlineThickness", aValue); }
    public void SendTextBold(bool aValue) { EditObject("Bold", aValue); }
    public void SendTextUnderline(bool aValue) { EditObject("Underline", aValue); }
    public void SendBackgroundColor(Color aValue) { EditObject("BackgroundColor", "#" + ColorUtility.ToHtmlStringRGB(aValue)); }
    public void SendTextOutlineColor(Color aValue) { EditObject("OutlineColor", "#" + ColorUtility.ToHtmlStringRGB(aValue)); }

    public void SendAddress(string aValue) { EditObject("Address", aValue); }

    public void SendLatitudeLongitude(float aLatitude, float aLongitude)
    {
        EditObject("Latitude", aLatitude);
        EditObject("Longitude", aLongitude);
    }

    /// <summary>
    /// Forgets the map's place: no address, latitude and longitude 0.
    /// </summary>
    public void SendClearMap()
    {
        EditObject("Address", "");
        SendLatitudeLongitude(0, 0);
    }

    public void SendShowMap(bool aValue) { EditObject("ShowMap", aValue); }
    public void SendShowBuildings(bool aValue) { EditObject("ShowBuildings", aValue); }
    public void SendUseColliders(bool aValue) { EditObject("UseColliders", aValue); }
    public void SendMapLabels(bool aValue) { EditObject("Labels", aValue); }
    public void SendMapProvider(int aValue) { EditObject("MapProvider", aValue); }
    public void SendMapType(int aValue) { EditObject("MapType", aValue); }
    public void SendMapSize(float aValue) { EditObject("MapArea", aValue); }
    public void SendHeightScale(float aValue) { EditObject("HeightScale", aValue); }
    public void SendMinFloors(float aValue) { EditObject("MinFloors", aValue); }
    public void SendMaxFloors(float aValue) { EditObject("MaxFloors", aValue); }
    public void SendFloorHeight(float aValue) { EditObject("FloorHeight", aValue); }

    /// <summary>
    /// Asks the page to turn the object into another shape.
    /// </summary>
    public void SendShape(PossibleShapes aShape)
    {
        WebCallsUtil.ChangeObjectShape(mObjectSettings.ID, (int)aShape);
    }

    #endregion
}
