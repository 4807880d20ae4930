using System;
using System.Collections.Generic;
using System.ComponentModel;
using Battlehub.RTEditor;
using Rigging;
using UnityEngine;

/// <summary>
/// Sends a command to add a load to modelsmenu
/// </summary>
public class AddRiggingLoadCommand : AbstractCommand
{
    private AddRiggingLoadParameter mSettings;
    /// <summary>
    /// Kept as Box when the shape string matches none of the names below.
    /// </summary>
    private PossibleShapes loadShape = PossibleShapes.Box;
    
    public GameObject riggingEditLoadPanelPrefab;

    public GameObject RiggingEditLoadPanel
    {
        get
        {
            if (!riggingEditLoadPanelPrefab)
            {
                // Instantiated on demand, so each read after the panel is destroyed creates a new
                // copy.
                riggingEditLoadPanelPrefab = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("RiggingEditLoadPanel"));
            }
            return riggingEditLoadPanelPrefab;
        }
    }

    private GameObject activeLoad;

    public AddRiggingLoadCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as AddRiggingLoadParameter;
    }

    /// <summary>
    /// This will create a new load using the default size for the the requested shape
    /// Once created, if no settings are sent it will update the Load with the defaults
    /// </summary>
    public override void Execute()
    {
        base.Execute();
        // Comparisons are exact and case-sensitive; "Lattice Section" contains a space.
        if (mSettings.Shape == "Box")
        {
            loadShape = PossibleShapes.Box;
        }
        else if (mSettings.Shape == "Building")
        {
            loadShape = PossibleShapes.ConstrBuilding;
        }
        else if (mSettings.Shape == "Beam")
        {
            loadShape = PossibleShapes.Beam;
        }
        else if (mSettings.Shape == "Lattice Section")
        {
            loadShape = PossibleShapes.LatticeSection;
        }
        else if (mSettings.Shape == "TiltUpPanel")
        {
            loadShape = PossibleShapes.TiltUpPanel;
        }
        else if (mSettings.Shape == "Rope")
        {
            loadShape = PossibleShapes.Rope;
        }
        else if (mSettings.Shape == "ZCylinder")
        {
            loadShape = PossibleShapes.ZCylinder;
        }
        else if (mSettings.Shape == "Cylinder")
        {
            loadShape = PossibleShapes.Cylinder;
        }
        else if (mSettings.Shape == "Sphere")
        {
            loadShape = PossibleShapes.Sphere;
        }
        else if (mSettings.Shape == "Ground")
        {
            loadShape = PossibleShapes.Ground;
        }
        else if (mSettings.Shape == "Complex")
        {
            loadShape = PossibleShapes.Complex;
        }
        else if (mSettings.Shape == "Custom")
        {
            loadShape = PossibleShapes.Custom;
        }
        else if (mSettings.Shape == "Load")
        {
            loadShape = PossibleShapes.LOAD;
        }
        else if (mSettings.Shape == "Text")
        {
            loadShape = PossibleShapes.Text;
        }

        CreateLoad(loadShape);
    }

    /// <summary>
    /// This is the init setup that uses the default model sizes per shape and creates the initial respective gameobject (custom shape load returns after setup to wait for mesh)
    /// </summary>
    private void CreateLoad(PossibleShapes newMode)
    {
        // Previous hook, rigging, pick points and factory state are cleared before the new load is
        // built.
        IXTELIXSingleton<RiggingController>.Instance.PreEngineeredRiggingActive = false;
        IXTELIXSingleton<RiggingController>.Instance.DeleteActiveHookAndRigging(false);
        IXTELIXSingleton<LoadPickPointManager>.Instance.ClearAll();
        IXTELIXSingleton<RiggingComponentFactory>.Instance.ClearFactoryVariables();

        // 1.524 m per side as the default before the requested size is applied.
        float width = 1.524f.ConvertMetrics(true);      //  Default Depth, center of load is lifted not bottom
        float length = 1.524f.ConvertMetrics(true);     //  Default Length
        float height = 1.524f.ConvertMetrics(true);     //  Default Height
        float diameter =  1.524f.ConvertMetrics(true);  //  Default Shape Cylinder
        float size = 0; //  Default
        float weight = 0; //  Default

        GameObject loadObject = IXTELIXSingleton<RiggingComponentFactory>.Instance.CreateLoad(length, width, height, diameter, size, weight, newMode);
        RiggingEditLoadPanelManager rm = RiggingEditLoadPanel.GetComponent<RiggingEditLoadPanelManager>();
        rm.Init(loadObject);

        // The panel's names are crossed on purpose of the panel axes: length comes from its width
        // and width from its height.
        height = rm.ObjectLength;
        length = rm.ObjectWidth;
        width = rm.ObjectHeight;
        diameter = rm.ObjectDiameter;
        if (newMode == PossibleShapes.ZCylinder)
        {
            // Lifted by half its size so the load rests on the ground, e.g. a 1.524 m default sits
            // at y 0.762.
            loadObject.transform.position = new Vector3(0, diameter.ConvertIfFeet(false) * 0.5f, 0);
        }
        else
        {
            loadObject.transform.position = new Vector3(0, width.ConvertIfFeet(false) * 0.5f, 0);
        }

        // Beam and lattice models are rotated on zero
        if (newMode == PossibleShapes.Beam || newMode == PossibleShapes.LatticeSection)
        {
            loadObject.transform.localEulerAngles = new Vector3(loadObject.transform.localEulerAngles.x, 90, loadObject.transform.localEulerAngles.z);
        }

        LoadLogic loadLogic = loadObject.GetComponent<LoadLogic>();
        if (null != loadLogic)
        {
            loadLogic.ObjectMode = newMode;
        }

        // The panel is destroyed after reading; the next access to RiggingEditLoadPanel makes a
        // new instance.
        Utilities.DestroyObject(RiggingEditLoadPanel);

        if (!String.IsNullOrEmpty(mSettings.Color))
        {
            if (loadLogic.gameObject.GetComponent<MeshRenderer>())
            {
                Material mat = loadLogic.gameObject.GetComponent<MeshRenderer>().material;
                // Only colors written with "#" are applied; other strings leave the material color
                // unchanged.
                if (mSettings.Color.Contains("#"))
                {
                    mat.color = ColorUtil.ColorFromHex(mSettings.Color);
                }
            }
        }

        loadLogic.MyDisplayName = mSettings.Name;

        activeLoad = loadObject;

        // Custom loads wait for an asset download and call UpdateLoadModel later from FinishMerge.
        if (newMode == PossibleShapes.Custom)
        {
            CreateCustomObject();
        }
        else
        {
            UpdateLoadModel();
        }
    }

    /// <summary>
    /// This will take the info thats sent from DTOModelsPanelManager for the load, and apply it to the already created load. 
    /// This will work for Custom shape as well, it handles that by just updating the required information then sending it to be merged with the desired 3d crppmodel
    /// </summary>
    public void UpdateLoadModel()
    {
        if (null == activeLoad)
        {
            return;
        }

        Battlehub.RTEditor.RiggingEditLoadPanelManager rm = RiggingEditLoadPanel.GetComponent<Battlehub.RTEditor.RiggingEditLoadPanelManager>();
        rm.Init(activeLoad);
        // Depth maps to height (y) and Width to z.
        Vector3 sizeVector = new Vector3(mSettings.Length, mSettings.Depth, mSettings.Width).ConvertMetrics();
        switch (loadShape)
        {
            case PossibleShapes.Custom:
            case PossibleShapes.Box:
            case PossibleShapes.ConstrBuilding:
            case PossibleShapes.Cylinder:
            case PossibleShapes.Sphere:
            case PossibleShapes.ZCylinder:
            case PossibleShapes.Beam:
                rm.ObjectLength = sizeVector.x;
                rm.ObjectHeight = sizeVector.y;
                rm.ObjectWidth = sizeVector.z;
                break;

            case PossibleShapes.LatticeSection:
                sizeVector = new Vector3(mSettings.Length, mSettings.BaseDepth, mSettings.BaseWidth).ConvertMetrics();
                rm.ObjectLength = sizeVector.x;
                rm.ObjectHeight = sizeVector.y;
                rm.ObjectWidth = sizeVector.z;
                break;

            // Tilt-up panel sizes are passed without metric conversion, unlike the other shapes.
            case PossibleShapes.TiltUpPanel:
                rm.ObjectLength = mSettings.Length;
                rm.ObjectHeight = mSettings.Depth;
                rm.ObjectWidth = mSettings.Width;
                break;
        }

        // Radius is doubled into a diameter, e.g. radius 2 gives diameter 4 before conversion.
        rm.ObjectDiameter = (mSettings.Radius * 2f).ConvertMetrics();

        LoadLogic ll = activeLoad.GetComponent<LoadLogic>();
        // ZCylinder takes the full size; other shapes take half of it.
        if (ll.ObjectMode == PossibleShapes.ZCylinder)
        {
            rm.ObjectSize = mSettings.Size.ConvertMetrics();
        }
        else
        {
            rm.ObjectSize = (mSettings.Size * 0.5f).ConvertMetrics();
        }

        // Size changes are pushed before the angles are set and pushed.
        rm.RemoteUpdateSize();

        rm.ObjectAngle = mSettings.Angle;
        rm.ObjectRotation = mSettings.Rotation;
        rm.ObjectTilt = mSettings.Tilt;

        rm.RemoteUpdateDegrees();

        Utilities.DestroyObject(RiggingEditLoadPanel);

        if (ll.ObjectMode == PossibleShapes.ZCylinder)
        {
            activeLoad.transform.position = new Vector3(0, mSettings.Radius.ConvertIfFeet(false), 0);
        }
        else if (ll.ObjectMode == PossibleShapes.Cylinder)
        {
            activeLoad.transform.position = new Vector3(0, mSettings.Size.ConvertIfFeet(false) * 0.5f, 0);
        }
        else
        {
            activeLoad.transform.position = new Vector3(0, rm.ObjectHeight.ConvertIfFeet(false) * 0.5f, 0);
        }

        // Openings are cut after the final panel size is applied so positions fit the resized
        // panel.
        if(loadShape == PossibleShapes.TiltUpPanel)
        {
            CreatePanelWindows();
        }

        UpdateCOG();

        // Falls back to the description when no name is given.
        ll.MyDisplayName = String.IsNullOrEmpty(mSettings.Name) ? mSettings.Description : mSettings.Name;
        ll.ObjectDescription = mSettings.Description;
        ll.Weight = mSettings.LoadWeight.ToTons();

        if (UnityEngine.Object.FindObjectOfType<DTOModelsPanelManager>())
        {
            Utilities.DestroyObject(UnityEngine.Object.FindObjectOfType<DTOModelsPanelManager>().gameObject);
            GlobalSettings.SetOverlayContentActive(false);
        }
        IXTELIXSingleton<RiggingController>.Instance.ActiveLoad = activeLoad;
        // The load is renamed to its ID last, so merged mesh names above use the previous name.
        activeLoad.name = mSettings.ID.ToString();
    }

    private void UpdateCOG()
    {
        LoadLogic ll = activeLoad.GetComponent<LoadLogic>();
        ll.COGX = mSettings.LoadCOGX;
        ll.COGY = mSettings.LoadCOGY;
        // Z COG and offset are negated, flipping the sender's Z axis into the scene's.
        ll.COGZ = -mSettings.LoadCOGZ;
        ll.XOffset = mSettings.OffsetX;
        ll.YOffset = mSettings.OffsetY;
        ll.ZOffset = -mSettings.OffsetZ;
    }

    private void CreatePanelWindows()
    {
        if(null == mSettings.Cutouts)
        {
            return;
        }

        // Each opening is added, sized, then placed by index, so cutout i matches settings entry
        // i.
        for (int i = 0; i < mSettings.Cutouts.Length; ++i)
        {
            AddNewOpening();
            SetWindowWidthHeight(i);
            SetWindowPosition(i);
        }
    }

    private void UpdateTiltPanel(CrppObj_TiltUpPanel tiltUpPanel, bool updateOptions = false)
    {
        if (tiltUpPanel == null)
        {
            return;
        }
        MergeChilds(tiltUpPanel.tiltUpObjs);
    }

    private void AddNewOpening()
    {
        CrppObj_TiltUpPanel tiltUpPanel = activeLoad.GetComponent<CrppObj_TiltUpPanel>();
        tiltUpPanel.Exists = true;
        tiltUpPanel.AddNewCutout();

        UpdateTiltPanel(tiltUpPanel, true);
    }
    
    private void SetWindowWidthHeight(int windowIndex)
    {
        CrppObj_TiltUpPanel tiltUpPanel = activeLoad.GetComponent<CrppObj_TiltUpPanel>();
        tiltUpPanel.Exists = true;
        var width = mSettings.Cutouts[windowIndex].W;
        var height = mSettings.Cutouts[windowIndex].H;
        tiltUpPanel.SetCutoutWH(windowIndex, width, height);

        UpdateTiltPanel(tiltUpPanel);
    }

    private void SetWindowPosition(int windowIndex)
    {
        CrppObj_TiltUpPanel tiltUpPanel = activeLoad.GetComponent<CrppObj_TiltUpPanel>();
        tiltUpPanel.Exists = true;
        var posX = mSettings.Cutouts[windowIndex].X.ConvertIfMetric(false);
        var posY = mSettings.Cutouts[windowIndex].Y.ConvertIfMetric(false);
        tiltUpPanel.SetCutoutPosition(windowIndex, new Vector2(posX, posY));

        UpdateTiltPanel(tiltUpPanel);
    }

    public class MergeInfos
    {
        public List<CombineInstance> toCombine;
        public Material material;

        public MergeInfos()
        {
            toCombine = new List<CombineInstance>();
        }
    }

    /// <summary>
    /// Merges children together so the whole load is just one object
    /// </summary>
    /// <param name="children"></param>
    public void MergeChilds(List<GameObject> children)
    {
        // Returns early on no children; otherwise newGameObject below stays null only when no
        // child has a MeshFilter.
        if (children.Count == 0)
            return;

        List<MeshFilter> meshFiltersToCopy = new List<MeshFilter>();

        for (int i = 0; i < children.Count; ++i)
        {
            MeshFilter mf = children[i].GetComponent<MeshFilter>();
            if (mf != null)
            {
                meshFiltersToCopy.Add(mf);
            }
        }

        MeshFilter[] meshFilters = meshFiltersToCopy.ToArray();

        Dictionary<Color, MergeInfos> foundPartsBasedOnMaterial = SortMeshFilters(meshFilters);

        int meshCount = 1;
        GameObject newGameObject = null;
        // SortMeshFilters puts every part in one group, so the one merged object is the whole load.
        foreach (Color renderedColor in foundPartsBasedOnMaterial.Keys)
        {
            // Merge parts into one mesh and return it
            newGameObject = MergeParts(renderedColor, foundPartsBasedOnMaterial[renderedColor]);
            newGameObject.name = this.activeLoad.name + "_mesh" + meshCount.ToString();
            newGameObject.transform.SetParent(Jobsite.Instance.transform);
            ++meshCount;
        }

        // Destroy the children that were just copied
        for (int i = 0; i < meshFilters.Length; ++i)
        {
            // Source parts are destroyed after their meshes were copied into CombineInstances.
            UnityEngine.Object.Destroy(meshFilters[i].gameObject);
        }

        newGameObject.transform.localPosition = Vector3.zero; this.activeLoad.GetComponent<MeshFilter>().mesh = newGameObject.GetComponent<MeshFilter>().mesh;
        this.activeLoad.GetComponent<MeshCollider>().sharedMesh = newGameObject.GetComponent<MeshFilter>().mesh;
        Utilities.DestroyObject(newGameObject);
    }

    private Dictionary<Color, MergeInfos> SortMeshFilters(MeshFilter[] aFilters)
    {
        Dictionary<Color, MergeInfos> toReturn = new Dictionary<Color, MergeInfos>();

        // Create a list of the combined instances for each mesh
        for (int i = 0; i < aFilters.Length; ++i)
        {
            // Every part goes in the first part's color group, as the load holds one mesh; reading
            // .material makes a per-renderer material copy.
            Color color = aFilters[0].GetComponent<Renderer>().material.color;
            // Create a new merge info if the found color material is not present
            if (toReturn.ContainsKey(color) == false)
            {
                MergeInfos mergeInfos = new MergeInfos();
                mergeInfos.material = aFilters[i].GetComponent<Renderer>().material;
                toReturn.Add(color, mergeInfos);
            }

            CombineInstance instance = new CombineInstance();
            instance.mesh = aFilters[i].sharedMesh;
            // World matrices are used, so the combined mesh is in world space.
            instance.transform = aFilters[i].transform.localToWorldMatrix;
            aFilters[i].gameObject.SetActive(true);
            toReturn[color].toCombine.Add(instance);
        }

        return toReturn;
    }

    private GameObject MergeParts(Color aRenderedColor, MergeInfos aParts)
    {
        // Merge parts into the one mesh
        GameObject goReturn = new GameObject();
        MeshRenderer mr = goReturn.AddComponent<MeshRenderer>();
        mr.material = aParts.material;
        mr.material.color = aRenderedColor;
        MeshFilter mf = goReturn.AddComponent<MeshFilter>();

        mf.mesh = new Mesh();
        mf.mesh.CombineMeshes(aParts.toCombine.ToArray());

        // If not the active load, clean the mesh, generate a mesh collider and 
        // assign it to the merged object
        if (goReturn != activeLoad)
        {
            Utilities.SetupColliders(goReturn);
        }

        return goReturn;
    }

    /// <summary>
    /// Creates a custom 3d object for the load
    /// </summary>
    private void CreateCustomObject()
    {
        // The new ID is also the object name, which the delayed merge uses to find the loaded
        // object.
        int newId = Utilities.AssignNewId();

        // Create new object
        WebCallsUtil.Add3DObject(
            Jobsite.Instance.gameObject.name, // SiteTool Name
            newId, // ID
            URILibrary.GetJobsiteObjectsAssetURL(mSettings.Filename), // Bundle name
            -1, // parent ID
            newId.ToString(), // object name
            Vector3.zero, // position
            Vector3.zero, // rotation
            Vector3.one, // scale
            0
            );

        // Must then delay function because the object is not loaded yet
        FunctionDelayer.Instance.DelayFunctionUntilObjectLoaded(() => Merge3DObjectIntoActiveLoad(newId.ToString()), 
            newId.ToString());
    }

    /// <summary>
    /// Merge currently loaded custom 3d obj with Active Load
    /// </summary>
    private void Merge3DObjectIntoActiveLoad(string objectID)
    {
        GameObject customObj = GameObject.Find(objectID);

        // Reset scale & rotation to do mesh bound logic
        activeLoad.transform.localEulerAngles = Vector3.zero;
        activeLoad.transform.localScale = Vector3.one;

        MergeIntoObject(customObj);        
        Utilities.DestroyObject(customObj);

        // Deferred a frame so the destroyed custom object is gone before bounds are measured.
        FunctionDelayer.Instance.DelayFunction(FinishMerge, 0.0f);
    }
    
    /// <summary>
    /// Final steps to complete mesh
    /// </summary>
    private void FinishMerge()
    {
        Vector3 objLHW = Utilities.GetObjectLHW(activeLoad);

        // DTO info for calculating scale
        AddObjectsDTOModel dtoObject = ServerObjectsManager.Instance.DTOObjects.Find(x => x.filename == mSettings.Filename);
        activeLoad.GetComponent<LoadLogic>().CustomObjectDefaultScale = objLHW;

        // Scale makes the mesh match the catalog default size, e.g. a 2 m mesh and a 4 m default
        // give scale 2.
        Vector3 sizeMeters = (new Vector3(dtoObject.defaultL, dtoObject.defaultD, dtoObject.defaultW)).ToMeters();

        // A zero bound on any axis gives an infinite scale.
        Vector3 startScale = new Vector3(sizeMeters.x / objLHW.x, sizeMeters.y / objLHW.y, sizeMeters.z / objLHW.z);
        activeLoad.transform.localScale = startScale;

        // Update size & resposition after setting scale vars
        Vector3 adjustedScale = Utilities.GetObjectLHW(activeLoad);
        Vector3 activeLoadPos = activeLoad.transform.localPosition;
        // Raised by half its scaled height so its base rests at the previous position.
        activeLoad.transform.localPosition = new Vector3(activeLoadPos.x, activeLoadPos.y + adjustedScale.y * 0.5f, activeLoadPos.z);

        // restore camera focus          
        IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(activeLoad, 5f, false);
        activeLoad.GetComponent<BaseLogic>().MyShape = PossibleShapes.Custom; // dont want it to default the shape to box
        
        activeLoad.AddComponent<CrppPrim_Custom>();
        // Reapplies the requested settings now that the custom mesh exists.
        UpdateLoadModel();
    }

    /// <summary>
    /// This moves whole load to be merged into the child's respective logic.
    /// </summary>
    public void MergeIntoObject(GameObject obj)
    {
        // Moved onto the load first so reparenting keeps the load's position.
        obj.transform.position = activeLoad.transform.position;
        if (obj.GetComponent<MeshFilter>())
        {
            MeshFilter mf = activeLoad.GetComponent<MeshFilter>() == null ? activeLoad.AddComponent<MeshFilter>() : activeLoad.GetComponent<MeshFilter>();
            MeshCollider mc = activeLoad.GetComponent<MeshCollider>() == null ? activeLoad.AddComponent<MeshCollider>() : activeLoad.GetComponent<MeshCollider>();
            MeshRenderer mr = activeLoad.GetComponent<MeshRenderer>() == null ? activeLoad.AddComponent<MeshRenderer>() : activeLoad.GetComponent<MeshRenderer>();
            mf.mesh = obj.GetComponent<MeshFilter>().mesh;
            mr.materials = obj.GetComponent<MeshRenderer>().materials;
            mc.sharedMesh = mf.mesh;
        }
        else
        {
            UnityEngine.Object.Destroy(activeLoad.GetComponent<MeshFilter>());
            UnityEngine.Object.Destroy(activeLoad.GetComponent<MeshCollider>());
            UnityEngine.Object.Destroy(activeLoad.GetComponent<MeshRenderer>());
        }


        // Hierarchy is reassigned after the mesh components are copied or removed.
        Utilities.AssignNewParent(activeLoad, obj, true);
    }

    Mesh CopyMesh(Mesh mesh)
    {
        return new Mesh
        {
            vertices = mesh.vertices,
            triangles = mesh.triangles,
            uv = mesh.uv,
            normals = mesh.normals,
            colors = mesh.colors,
            tangents = mesh.tangents,
        };
    }
}
