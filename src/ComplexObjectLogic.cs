/*
 * Manages a composite scene object that is either assembled from child meshes or generated from
 * beam, lattice section or tilt-up panel helper components. MergeChilds runs once per object: it
 * collapses eligible child meshes into one combined mesh per material color, or, for ropes,
 * derives endpoints, radius and sag from the child segments. It then writes the measured size back
 * into the width/height/length settings. ApplySettings reapplies rotation and, inside the Rigging
 * Designer sub-app, either rebuilds the geometry through CreateObject when the derived shape
 * changes or resizes it through SetLHW. The mode field carries the last derived shape between
 * these paths, and the rope getters and size reports return values converted to feet.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ComplexObjectLogic : BasicObjectLogic
{
    /// <summary>
    /// Loaded from Resources the first time any instance merges. Because it is static, the load
    /// happens once and every instance shares the reference.
    /// </summary>
    private static Material mDefaultMaterial;
    /// <summary>
    /// Collects the meshes that share one exact color, plus the material taken from the first
    /// renderer found with that color, so they can be combined into a single mesh.
    /// </summary>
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
    /// Holds the last result of GetMode. GetMode never returns NONE, so the first ApplySettingsRD
    /// call on an object that never ran MergeChilds always sees a change and rebuilds the object.
    /// </summary>
    PossibleShapes mode = PossibleShapes.NONE;
    Vector3 mDefaultSize = new Vector3(0,0,0);
    private int mCurrentNbrChild;
    /// <summary>
    /// Set by MergeChilds so a second call returns at once. ApplySettings also reads it to decide
    /// whether to force the rotation from settings.
    /// </summary>
    private bool mMerged;


    /// <summary>
    /// Filled by UpdateRopeData in scene units; the X1..Sag getters convert each value with ToFeet
    /// on read.
    /// </summary>
    public RopeSettingsParameter ropeSettings = new RopeSettingsParameter();
    /// <summary>
    /// Cached cast of mParam, refreshed in ApplySettings and SetLHW. It is null when mParam is a
    /// different settings type.
    /// </summary>
    private WidthHeightLengthSettingsParameter settings;
    public bool Merged {
        get => mMerged;
        set => mMerged = value;
    }

    /// <summary>
    /// Rebuilds the default rotation from settings, forces the live rotation for merged objects
    /// that are not crane parts, and hands Rigging Designer work to ApplySettingsRD. Finally it
    /// queues an editor panel refresh.
    /// </summary>
    protected override void ApplySettings()
    {
        settings = mParam as WidthHeightLengthSettingsParameter;
        base.ApplySettings();
        // Uses GetRotation-processed angles for the stored default, whereas the live rotation
        // below uses the raw setting values directly as degrees. The axes map as RotationX to x,
        // Rotation to y and Angle to z.
        mDefaultRotation = Quaternion.Euler(GetRotation(settings.RotationX), GetRotation(settings.Rotation), GetRotation(settings.Angle));

        if (mMerged == true && IsPartOfCrane(gameObject) == false)
        {
            transform.localRotation = Quaternion.Euler(new Vector3(settings.RotationX, settings.Rotation, settings.Angle));
        }

        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            ApplySettingsRD();
        }

        // The refresh is routed through FunctionDelayer with a delay of 0 rather than called
        // directly, so it runs through the delayer after this method finishes.
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(UpdateEditorValues, 0);
    }

    private void UpdateEditorValues()
    {
        if (GlobalSettings.ActivePanelManager != null)
        {
            GlobalSettings.ActivePanelManager.UpdateEditorValues(false);
        }
    }

    /// <summary>
    /// Derives the rope parameters only in Rope mode, and only when there are exactly 10 segment
    /// children or exactly 1. Any other child count leaves ropeSettings unchanged.
    /// </summary>
    private void UpdateRopeData()
    {
        if (mode != PossibleShapes.Rope)
        {
            return;
        }
        if (transform.childCount == 10)
        {
            Transform first = transform.GetChild(0);
            Transform last = transform.GetChild(9);
            // Child index 4 serves as the middle sample; its top face is treated as the lowest
            // point of the hanging rope.
            Transform secondFromLast = transform.GetChild(4);
            ObjectInfoUtil infoUtil = new ObjectInfoUtil();
            Vector3 firstPoint = infoUtil.FindTargetFacePosition(first.gameObject, ObjectInfoUtil.Face.BOTTOM);
            Vector3 lastPoint = infoUtil.FindTargetFacePosition(last.gameObject, ObjectInfoUtil.Face.TOP);
            ropeSettings.X1 = firstPoint.x;
            ropeSettings.Y1 = firstPoint.y;
            ropeSettings.Z1 = firstPoint.z;
            ropeSettings.X2 = lastPoint.x;
            ropeSettings.Y2 = lastPoint.y;
            ropeSettings.Z2 = lastPoint.z;
            // Sag is measured from the lower endpoint. For example, endpoints at y 5 and y 8 with
            // a middle at y 2 pick y 5 and give a sag of 3.
            Vector3 lowestPoint = (firstPoint.y < lastPoint.y) ? firstPoint : lastPoint;
            Vector3 middlePoint = infoUtil.FindTargetFacePosition(secondFromLast.gameObject, ObjectInfoUtil.Face.TOP);
            // The radius is half the first segment's local x scale, so a segment scaled 0.1 gives
            // a radius of 0.05.
            ropeSettings.Radius = first.localScale.x * 0.5f;
            ropeSettings.Sag = lowestPoint.y - middlePoint.y;
        }
        else if (transform.childCount == 1)
        {
            // With a single segment, the same child supplies both ends: its bottom face is the
            // start and its top face is the end, and there is no sag.
            Transform first = transform.GetChild(0);
            Transform last = transform.GetChild(0);
            Transform secondFromLast = transform.GetChild(0);
            ObjectInfoUtil infoUtil = new ObjectInfoUtil();
            Vector3 firstPoint = infoUtil.FindTargetFacePosition(first.gameObject, ObjectInfoUtil.Face.BOTTOM);
            Vector3 lastPoint = infoUtil.FindTargetFacePosition(last.gameObject, ObjectInfoUtil.Face.TOP);
            ropeSettings.X1 = firstPoint.x;
            ropeSettings.Y1 = firstPoint.y;
            ropeSettings.Z1 = firstPoint.z;
            ropeSettings.X2 = lastPoint.x;
            ropeSettings.Y2 = lastPoint.y;
            ropeSettings.Z2 = lastPoint.z;
            ropeSettings.Radius = first.localScale.x * 0.5f;
            ropeSettings.Sag = 0;
        }
    }

  
    /// <summary>
    /// Runs once per object. Ropes only compute their rope data; every other shape filters and
    /// groups its child meshes, and the result is then measured and written back into settings.
    /// </summary>
    public void MergeChilds()
    {

        if (mMerged == true)
        {
            return;
        }
        
        mode = GetMode();

        // Ropes are marked merged without combining or destroying any meshes.
        if (mode == PossibleShapes.Rope)
        {
            UpdateRopeData();
            mMerged = true;
            return;
        }


        if (mDefaultMaterial == null)
        {
            mDefaultMaterial = Resources.Load("Materials/Complex") as Material;
        }

        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        // Skips children that lack object logic, carry an image, or are themselves complex, crane,
        // crane-part or custom objects, so nested objects keep their own meshes.
        filters = Array.FindAll(filters, ShouldMerge);

        Dictionary<Color, MergeInfos> renderedPerColor = SortMeshFilters(filters);

        //concate each mesh with same color
        int index = 1;

        // Only ground-tagged objects have their meshes actually combined and their source children
        // destroyed. Other objects are only activated, measured and marked merged.
        if (gameObject.tag == TagsUtil.GroundObject)
        {
            foreach (Color renderedColor in renderedPerColor.Keys)
            {
                // Each color group becomes one child named with a running suffix, for example
                // "_mesh1" and "_mesh2" for two colors.
                var merged = MergeParts(renderedColor, renderedPerColor[renderedColor]);
                merged.name = gameObject.name + "_mesh" + index;
                // The merged object is created at the world origin and its vertices are already in
                // world space. SetParent keeps the world pose, so the mesh stays where the source
                // parts were.
                merged.transform.SetParent(transform);
                index++;
            }

            //remove child
            for (int i = 0; i < filters.Length; i++)
            {
                Destroy(filters[i].gameObject);
            }
        }

        gameObject.SetActive(true);

        mMerged = true;
        // Bounds and the default size are recorded only after merging, so they describe the merged
        // geometry.
        mObjectBounds = Utilities.ComputeBounds(gameObject);
        mDefaultSize = mObjectBounds.size;
        var settings = mParam as WidthHeightLengthSettingsParameter;
        transform.localRotation = Quaternion.Euler(new Vector3(settings.RotationX, settings.Rotation, settings.Angle));

        // The measured size in feet goes back into settings, with x becoming Length, y becoming
        // Depth and z becoming Width. SetLHW later reads these same fields when resizing.
        Vector3 scale = (Utilities.GetObjectLHW(gameObject, false)).ToFeet();

        settings.Length = scale.x;
        settings.Depth = scale.y;
        settings.Width = scale.z;

        // Layers and tags are reapplied last so the newly created merged children receive them
        // too.
        ApplyLayerToChildren();
        ApplyTagsToChildren();
    }

    /// <summary>
    /// Groups filters by exact Color equality, so colors that differ in any channel form separate
    /// groups.
    /// </summary>
    private Dictionary<Color,MergeInfos> SortMeshFilters(MeshFilter[] aFilters)
    {
        Dictionary<Color,MergeInfos> sortedFilters = new Dictionary<Color, MergeInfos>();
        //search each mesh for color matching
        foreach (MeshFilter filter in aFilters)
        {
            // Reading Renderer.material gives each renderer its own material instance, and the
            // first one seen per color is kept for the merged mesh.
            Color color = filter.GetComponent<Renderer>().material.color;

            if (sortedFilters.ContainsKey(color) == false)
            {
                MergeInfos info = new MergeInfos();
                info.material = filter.GetComponent<Renderer>().material;
                sortedFilters.Add(color, info);
            }

            CombineInstance instance = new CombineInstance();
            instance.mesh = filter.sharedMesh;
            // Baking each part's local-to-world matrix places all combined vertices in world
            // space.
            instance.transform = filter.transform.localToWorldMatrix;
            filter.gameObject.SetActive(true);
            sortedFilters[color].toCombine.Add(instance);
        }

        return sortedFilters;
    }

    /// <summary>
    /// Builds one new object holding the combined mesh of a color group, with that group's material
    /// and color and a box collider added.
    /// </summary>
    private GameObject MergeParts(Color aRenderedColor, MergeInfos aParts)
    {
        GameObject parentObject = new GameObject();
        MeshRenderer renderer = parentObject.AddComponent<MeshRenderer>();
        renderer.material = aParts.material;
        renderer.material.color = aRenderedColor;
        MeshFilter filter = parentObject.AddComponent<MeshFilter>();
        filter.mesh = new Mesh();
        filter.mesh.CombineMeshes(aParts.toCombine.ToArray());

        if (parentObject != gameObject)
        {
            parentObject.AddComponent<BoxCollider>();
        }
        return parentObject;
    }

    private bool ShouldMerge(MeshFilter aFilter)
    {
        AbstractObjectLogic logic = aFilter.GetComponent<AbstractObjectLogic>();
        if (logic == null || logic.HasImageAttached == true)
        {
            return false;
        }

        if (aFilter.GetComponent<ComplexObjectLogic>() != null) return false;
        if (aFilter.GetComponent<CraneLogic>() != null) return false;
        if (aFilter.GetComponent<CranePartLogic>() != null) return false;
        if (aFilter.GetComponent<CustomObjectLogic>() != null) return false;
        return true;
    }

    /// <summary>
    /// An explicit subtype wins. Otherwise the description is scanned for keywords in a fixed order
    /// and the first match decides, so "Ground Beam" yields Beam because "Beam" is checked before
    /// "Ground".
    /// </summary>
    public PossibleShapes GetMode()
    {
            switch ((ComplexShapeSubTypes)Settings.SubType)
            {
                case ComplexShapeSubTypes.ConstrBuilding:
                    return PossibleShapes.ConstrBuilding;
                case ComplexShapeSubTypes.Beam:
                    return PossibleShapes.Beam;
                case ComplexShapeSubTypes.LatticeSection:
                    return PossibleShapes.LatticeSection;
                case ComplexShapeSubTypes.TiltUpPanel:
                    return PossibleShapes.TiltUpPanel;
                case ComplexShapeSubTypes.Rope:
                    return PossibleShapes.Rope;
                default:
                    {
                        // A null or empty description, like a description that matches no keyword,
                        // falls through to Box.
                        if (string.IsNullOrEmpty(Settings.Description))
                        {
                            return PossibleShapes.Box;
                        }

                        if (Settings.Description.Contains("Building"))
                        {
                            return PossibleShapes.ConstrBuilding;
                        }
                        else if (Settings.Description.Contains("Beam"))
                        {
                            return PossibleShapes.Beam;
                        }
                        else if (Settings.Description.Contains("Lattice"))
                        {
                            return PossibleShapes.LatticeSection;
                        }
                        else if (Settings.Description.Contains("Ground"))
                        {
                            return PossibleShapes.Ground;
                        }
                        else if (Settings.Description.Contains("Panel"))
                        {
                            return PossibleShapes.TiltUpPanel;
                        }
                        else if (Settings.Description.Contains("Rope"))
                        {
                            return PossibleShapes.Rope;
                        }
                        else if (Settings.Description.Contains("Load"))
                        {
                            return PossibleShapes.LOAD;
                        }
                    }
                    break;
            }
        
        return PossibleShapes.Box;
    }

    /// <summary>
    /// Maps the current shape to its jobsite menu entry. Box, Ground, LOAD and any other unlisted
    /// shape all fall back to ConstrBuilding.
    /// </summary>
    public override PossibleShapesForJobsiteMenu GetJobsiteMenuShape()
    {
        switch (MyShape)
        {
            case PossibleShapes.ConstrBuilding:
                return PossibleShapesForJobsiteMenu.ConstrBuilding;
            case PossibleShapes.Beam:
                return PossibleShapesForJobsiteMenu.Beam;
            case PossibleShapes.LatticeSection:
                return PossibleShapesForJobsiteMenu.LatticeSection;
            case PossibleShapes.TiltUpPanel:
                return PossibleShapesForJobsiteMenu.TiltUpPanel;
            case PossibleShapes.Rope:
                return PossibleShapesForJobsiteMenu.Rope;

            default:
                {
                    return PossibleShapesForJobsiteMenu.ConstrBuilding;
                }
        }
    }

    /// <summary>
    /// Rebuilds the visible editor list from scratch on every call. Five common containers come
    /// first, then the shape adds its own editors; Box, Ground and LOAD get only the common set.
    /// </summary>
    public override void RefreshEditorList()
    {
        MyVisibleEditors.Clear();
        MyVisibleEditors.Add(EditObjectPanelEditors.DescriptionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.PositionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DimensionsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.CustomizationsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DuplicateContainer);
        
        switch (MyShape)
        {
            case PossibleShapes.ConstrBuilding:
                ConstrBuildingRefreshEditorList();
                break;

            case PossibleShapes.Beam:
                BeamRefreshEditorList();
                break;

            case PossibleShapes.LatticeSection:
                LatticeSectionBuildingRefreshEditorList();
                break;

            case PossibleShapes.TiltUpPanel:
                TiltUpPanelBuildingRefreshEditorList();
                break;

            case PossibleShapes.Rope:
                RopeRefreshEditorList();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Building editors are the same as the beam list, minus the angle editor and plus floors and
    /// hollow.
    /// </summary>
    private void ConstrBuildingRefreshEditorList()
    {
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);

        // A nonzero local z Euler angle swaps the bottom editor for a center-Y editor. Because
        // localEulerAngles is reported from 0 to 360, a tilt that reads as 359.9 still counts as
        // tilted.
        if (transform.localEulerAngles.z != 0)
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterY);
        }
        else
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        }

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectLength);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectWidth);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectHeight);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectRotation);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectTransparent);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_Floors);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Hollow);
    }

    /// <summary>
    /// Adds the shared size and position editors plus the angle editor. The lattice list that
    /// follows is identical.
    /// </summary>
    private void BeamRefreshEditorList()
    {
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);

        if (transform.localEulerAngles.z != 0)
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterY);
        }
        else
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        }

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectLength);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectWidth);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectHeight);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectRotation);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectAngle);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectTransparent);
    }
   
    private void LatticeSectionBuildingRefreshEditorList()
    {
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);

        if (transform.localEulerAngles.z != 0)
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterY);
        }
        else
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        }

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectLength);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectWidth);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectHeight);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectRotation);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectAngle);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectTransparent);
    }

    /// <summary>
    /// Same as the beam list, with the tilt-up panel container appended for cutout editing.
    /// </summary>
    private void TiltUpPanelBuildingRefreshEditorList()
    {
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);

        if (transform.localEulerAngles.z != 0)
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterY);
        }
        else
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        }

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectLength);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectWidth);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectHeight);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectRotation);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectAngle);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectTransparent);

        MyVisibleEditors.Add(EditObjectPanelEditors.TiltUpPanelContainer);
    }

    /// <summary>
    /// Ropes expose their endpoints, radius, sag and color instead of box dimensions.
    /// </summary>
    private void RopeRefreshEditorList()
    {
        MyVisibleEditors.Add(EditObjectPanelEditors.m_X1);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Y1);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Z1);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_X2);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Y2);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Z2);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Radius);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Sag);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
    }

    /// <summary>
    /// Measures the current geometry rather than reading settings, so the result reflects any
    /// scaling already applied.
    /// </summary>
    override public Vector3 GetLHW()
    {
        return (Utilities.GetObjectLHW(gameObject, false).ToFeet());
    }

    /// <summary>
    /// Each rope getter converts the stored scene-unit value with ToFeet.
    /// </summary>
    public override float X1()
    {
        return ropeSettings.X1.ToFeet();
    }

    public override float Y1()
    {
        return ropeSettings.Y1.ToFeet();
    }

    public override float Z1()
    {
        return ropeSettings.Z1.ToFeet();
    }

    public override float X2()
    {
        return ropeSettings.X2.ToFeet();
    }

    public override float Y2()
    {
        return ropeSettings.Y2.ToFeet();
    }
    public override float Z2()
    {
        return ropeSettings.Z2.ToFeet();
    }

    public override float Radius()
    {
        return ropeSettings.Radius.ToFeet();
    }

    public override float Sag()
    {
        return ropeSettings.Sag.ToFeet();
    }

    /// <summary>
    /// Only obstruction-layer objects are exposed to the runtime editor. Their selection gizmo is
    /// hidden, and ropes additionally get CanTransform set to false.
    /// </summary>
    public override void AddExposeToEditorAndLockAxes()
    {
        if (ObjectLayer != ObjectLayer.OBSTRUCTION)
        {
            return;
        }

        base.AddExposeToEditorAndLockAxes();

        exposeToEditor.ShowSelectionGizmo = false;

        if (MyShape == PossibleShapes.Rope)
        {
            exposeToEditor.CanTransform = false;
        }
    }
    
    /// <summary>
    /// Compares the newly derived shape with the previous one. A change, for example a description
    /// going from "Beam" to "Lattice", triggers a full rebuild; otherwise only the size and
    /// rotation are reapplied.
    /// </summary>
    private void ApplySettingsRD()
    {

        PossibleShapes oldMode = mode;
        
        mode=  GetMode();

        if (oldMode != mode)
        {
            CompleteComplexObject();
        }
        else
        {
            SetLHW();
        }
    }

    
    /// <summary>
    /// Combines the given generated parts into one mesh on this object's own renderer, filter and
    /// mesh collider, then destroys both the parts and the temporary merged object. An empty list
    /// returns without changes.
    /// </summary>
    public void MergeChildsCRPP( List<GameObject> children)
    {
        if (children.Count == 0)
            return;

        List<MeshFilter> mf = new List<MeshFilter>();
        for (int i = 0; i < children.Count; i++)
        {
            MeshFilter child = children[i].GetComponent<MeshFilter>();
            if (null != child)
                mf.Add(child);
        }

        var filters = mf.ToArray();
        Dictionary<Color, MergeInfos> renderedPerColor = SortMeshFiltersCRPP(filters);

        //concate each mesh with same color
        int index = 1;
        GameObject merged = null;
        // SortMeshFiltersCRPP yields a single group, so this loop produces one merged object,
        // which the code below reads.
        foreach (var renderedColor in renderedPerColor.Keys)
        {
            merged = MergePartsCRPP(renderedColor, renderedPerColor[renderedColor]);
            merged.name = gameObject.name + "_mesh" + index;
            merged.transform.SetParent(Jobsite.Instance.transform);
            index++;
        }

        //remove child
        for (int i = 0; i < filters.Length; i++)
        {
            Destroy(filters[i].gameObject);
        }

        merged.transform.localPosition = transform.position;

        MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
        if (mr == null) mr = gameObject.AddComponent<MeshRenderer>();
        // The material comes from the merged object, but its color is overridden with the hex
        // color from this object's settings.
        mr.material = merged.GetComponent<MeshRenderer>().material;
        mr.material.color = mObjectSettings.strColor.ColorFromHex();

        MeshFilter mshfl = gameObject.GetComponent<MeshFilter>();
        if (mshfl == null) mshfl = gameObject.AddComponent<MeshFilter>();
        mshfl.mesh = merged.GetComponent<MeshFilter>().mesh;

        MeshCollider meshCol = gameObject.GetComponent<MeshCollider>();
        if (meshCol == null) meshCol = gameObject.AddComponent<MeshCollider>();
        // The collider shares the same combined mesh as the filter, so clicks hit the generated
        // shape.
        meshCol.sharedMesh = merged.GetComponent<MeshFilter>().mesh;

        Utilities.DestroyObject(merged);
    }
    
    /// <summary>
    /// Unlike SortMeshFilters, this puts every filter under the first filter's color, so all parts
    /// fall into one group using the first filter's material.
    /// </summary>
    private Dictionary<Color, MergeInfos> SortMeshFiltersCRPP(MeshFilter[] aFilters)
    {
        Dictionary<Color, MergeInfos> sortedFilters = new Dictionary<Color, MergeInfos>();

        //search each mesh for color matching
        Color color = aFilters[0].GetComponent<Renderer>().material.color;

        foreach (MeshFilter filter in aFilters)
        {
            if (sortedFilters.ContainsKey(color) == false)
            {
                MergeInfos info = new MergeInfos();
                info.material = filter.GetComponent<Renderer>().material;
                sortedFilters.Add(color, info);
            }

            CombineInstance instance = new CombineInstance();
            instance.mesh = filter.sharedMesh;
            instance.transform = filter.transform.localToWorldMatrix;
            filter.gameObject.SetActive(true);
            sortedFilters[color].toCombine.Add(instance);
        }

        return sortedFilters;
    }

    /// <summary>
    /// Same as MergeParts, except that colliders are configured through Utilities.SetupColliders
    /// instead of adding a box collider.
    /// </summary>
    private GameObject MergePartsCRPP(Color aRenderedColor, MergeInfos aParts)
    {
        GameObject parentObject = new GameObject();
        MeshRenderer renderer = parentObject.AddComponent<MeshRenderer>();
        renderer.material = aParts.material;
        renderer.material.color = aRenderedColor;
        MeshFilter filter = parentObject.AddComponent<MeshFilter>();
        filter.mesh = new Mesh();
        filter.mesh.CombineMeshes(aParts.toCombine.ToArray());

        if (parentObject != gameObject)
        {
            Utilities.SetupColliders(parentObject);
        }
        return parentObject;
    }

    /// <summary>
    /// Converts the setting sizes from feet to meters and scales against the shape's default size,
    /// then reapplies rotation. For example, a beam Length of 24 ft is 7.315 m, and 7.315 divided
    /// by 3.658 gives an x scale of 2.
    /// </summary>
    private void SetLHW()
    {
        settings = mParam as WidthHeightLengthSettingsParameter;
        Vector3 sizeInMeters = (new Vector3(settings.Length, settings.Depth, settings.Width)).ToMeters();
        Vector3 scale = transform.localScale;

        // Shapes not listed here keep their current scale and only have their rotation reapplied.
        switch (mode)
        {
            case PossibleShapes.Beam:
                scale = new Vector3(sizeInMeters.x / beamDefaultSize.x, sizeInMeters.y / beamDefaultSize.y, sizeInMeters.z / beamDefaultSize.z);
                break;
            case PossibleShapes.LatticeSection:
                scale = new Vector3(sizeInMeters.x / latticeDefaultSize.x, sizeInMeters.y / latticeDefaultSize.y, sizeInMeters.z / latticeDefaultSize.z);
                break;
            case PossibleShapes.TiltUpPanel:
                // Panels are regenerated at the requested size and merged again instead of scaled,
                // then return early so the scale assignment below is skipped.
                CrppObj_TiltUpPanel panel = gameObject.GetComponent<CrppObj_TiltUpPanel>();
                panel.UpdateSize(new Vector3(settings.Length, settings.Depth, settings.Width));
                MergeChildsCRPP(panel.tiltUpObjs);
                transform.localRotation = Quaternion.Euler(new Vector3(settings.RotationX, settings.Rotation, settings.Angle));
                return;
        }

        transform.localScale = scale;
        transform.localRotation = Quaternion.Euler(new Vector3(settings.RotationX, settings.Rotation, settings.Angle));
    }

    /// <summary>
    /// Destroys all existing children first, then builds geometry for beam, lattice and panel
    /// subtypes. Any other subtype leaves the object with no children.
    /// </summary>
    public void CreateObject()
    {
        Utilities.DestroyChildren(gameObject);

        switch ((PossibleShapes)Settings.SubType)
        {
            case PossibleShapes.Beam:
                CreateBeam();
                break;

            case PossibleShapes.LatticeSection:
                CreateLattice();
                break;

            case PossibleShapes.TiltUpPanel:
                CreatePanel();
                break;

        }
    }

    /// <summary>
    /// The beam default is 12 ft by 1.5 ft by 1 ft expressed in meters, and SetLHW divides by it to
    /// get the scale.
    /// </summary>
    Vector3 beamDefaultSize = new Vector3(3.658f, .457f, .305f); //in meters
    /// <summary>
    /// These values are passed to the lattice builder as feet, and SetLHW also divides by them.
    /// </summary>
    Vector3 latticeDefaultSize = new Vector3(15f, 5f, 5f); //feet
    /// <summary>
    /// Resets scale and rotation so the helper builds at unit scale, merges the generated sections
    /// into this object, then lets SetLHW scale the result to the requested size.
    /// </summary>
    private void CreateBeam()
    {
        transform.localScale = Vector3.one;
        transform.localEulerAngles = Vector3.zero;
        CrppObj_Beam beam = gameObject.AddComponent<CrppObj_Beam>();
        beam.Parent = Jobsite.Instance.transform;
        beam.Exists = true;
        beam.UpdateSize(beamDefaultSize);
        MergeChildsCRPP(beam.GetSections());

        SetLHW();
    }

    /// <summary>
    /// Builds a lattice centered on x, using x = 15 for the length and taking B and D from the z
    /// default and C and E from the y default, all 5. It then merges the sections and scales them
    /// like the beam.
    /// </summary>
    private void CreateLattice()
    {
        transform.localScale = Vector3.one;
        transform.localEulerAngles = Vector3.zero;
        CrppObj_LatticeSection lattice = gameObject.AddComponent<CrppObj_LatticeSection>();
        lattice.XisCenter = true;      

        lattice.Exists = true;
        float xSizeFt = latticeDefaultSize.x;
        float bSizeFt = latticeDefaultSize.z;
        float cSizeFt = latticeDefaultSize.y;
        float dSizeFt = latticeDefaultSize.z;
        float eSizeFt = latticeDefaultSize.y;

        lattice.UpdateSize(xSizeFt, bSizeFt, cSizeFt, dSizeFt, eSizeFt);
        MergeChildsCRPP(lattice.GetSections());

        SetLHW();
    }

    /// <summary>
    /// The panel default is 20 ft by 0.75 ft by 15 ft stored in meters; CreatePanel converts it to
    /// feet before building.
    /// </summary>
    Vector3 panelDefaultSize = new Vector3(6.096f, 0.229f, 4.572f); //meters
    /// <summary>
    /// SetLHW runs before the cutouts are created, so the panel is first regenerated at the
    /// requested size. A null cutout array adds one default cutout, while an empty array adds none.
    /// </summary>
    private void CreatePanel()
    {

        transform.localScale = Vector3.one;
        transform.localEulerAngles = Vector3.zero;

        CrppObj_TiltUpPanel panel = gameObject.AddComponent<CrppObj_TiltUpPanel>();
        panel.Parent = Jobsite.Instance.transform;
        panel.Exists = true;

        panel.UpdateSize(panelDefaultSize.ToFeet());

        SetLHW();
        if (settings.Cutouts == null)
        {
            panel.AddNewCutout();
            MergeChildsCRPP(panel.tiltUpObjs);
        }
        else
        {
            CreatePanelWindows();
        }
    }

    /// <summary>
    /// Recreates every stored cutout in order by adding, sizing and positioning it, with each step
    /// re-merging the panel. This relies on cutout i on the panel matching settings.Cutouts[i].
    /// </summary>
    private void CreatePanelWindows()
    {
        if (settings.Cutouts == null)
            return;

        for (int i = 0; i < settings.Cutouts.Length; i++)
        {
            AddNewOpening();
            SetWindowWidthHeight(i);
            SetWindowPosition(i);
        }
    }

    /// <summary>
    /// Re-merges the panel's generated parts into this object's mesh, and does nothing when the
    /// panel is null.
    /// </summary>
    private void UpdateTiltPanel(CrppObj_TiltUpPanel tiltUpPanel, bool updateOptions = false)
    {
        if (tiltUpPanel == null)
            return;

        MergeChildsCRPP(tiltUpPanel.tiltUpObjs);
    }

    private void AddNewOpening()
    {
        CrppObj_TiltUpPanel tiltUpPanel = gameObject.GetComponent<CrppObj_TiltUpPanel>();
        tiltUpPanel.Exists = true;
        tiltUpPanel.AddNewCutout();
        UpdateTiltPanel(tiltUpPanel, true);
    }

    /// <summary>
    /// Width and height are passed through as stored, while SetWindowPosition converts its values
    /// with ConvertIfMetric.
    /// </summary>
    private void SetWindowWidthHeight(int windowIndex)
    {
        CrppObj_TiltUpPanel tiltUpPanel = gameObject.GetComponent<CrppObj_TiltUpPanel>();
        tiltUpPanel.Exists = true;
        float w = settings.Cutouts[windowIndex].W;
        float h = settings.Cutouts[windowIndex].H;
        tiltUpPanel.SetCutoutWH(windowIndex, w, h);
        UpdateTiltPanel(tiltUpPanel);
    }

    private void SetWindowPosition(int windowIndex)
    {
        CrppObj_TiltUpPanel tiltUpPanel = gameObject.GetComponent<CrppObj_TiltUpPanel>();
        tiltUpPanel.Exists = true;
        float x = settings.Cutouts[windowIndex].X.ConvertIfMetric(false);
        float y = settings.Cutouts[windowIndex].Y.ConvertIfMetric(false);
        tiltUpPanel.SetCutoutPosition(windowIndex, new Vector2(x, y));
        UpdateTiltPanel(tiltUpPanel);
    }

    /// <summary>
    /// Rebuilds the geometry, then refreshes the data display panel only when this object has an
    /// ObjectDataDisplay and is currently selected.
    /// </summary>
    private void CompleteComplexObject()
    {
        CreateObject();
        ObjectDataDisplay display= gameObject.GetComponent<ObjectDataDisplay>();
        if (display != null)
        {
            if (IXTELIXSingleton<A1ABHEventController>.Instance.IsSelected(gameObject))
            {
                IXTELIXSingleton<A1ABHEventController>.Instance.UpdateObjectDataDisplayPanel(display);
            }
        }
    }
}
