/*
 * Builds and resets the rigging objects around a load: the load mesh, the spreader bar, the snatch
 * block, the hook with its slings, and the parameter set behind a pre-engineered rigging.
 * SetRiggingType shows a loading panel and defers SetRiggingTypeDelayed. That method clears the
 * active hook and rigging, copies the load's size, centre of gravity, rotation and corner position
 * into a fresh CurrentRigging, then hands it to ProcessRigging. ResetHook and ShowSlingDimensions
 * work on the hook, slings and layers that the RiggingController tracks, and Get4PickPoints reads
 * the pick spacing from CurrentRigging.
 */
using AlmostEngine.Preview;
using Rigging;
using System;
using System.Collections.Generic;
using Battlehub.RTEditor;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UIElements;

public partial class RiggingComponentFactory : IXTELIXSingleton<RiggingComponentFactory>
{
  /// <summary>
  /// Gives Load the mesh and collider of a temporary Unity primitive matching LoadType, then
  /// destroys the primitive. ZCylinder uses the upright cylinder turned 90 degrees about x, so its
  /// axis runs along z.
  /// </summary>
  void CreateLoadType()
  {
      GameObject copyObj = null;
      switch (LoadType)
      {
        case PossibleShapes.Box:
          Load.transform.localEulerAngles = Vector3.zero;
          copyObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
          break;
        case PossibleShapes.ZCylinder:
          Load.transform.localEulerAngles = new Vector3(90, 0, 0);
          copyObj = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
          break;
        case PossibleShapes.Cylinder:
          Load.transform.localEulerAngles = Vector3.zero;
          copyObj = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
          break;
        case PossibleShapes.Sphere:
          Load.transform.localEulerAngles = Vector3.zero;
          copyObj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
          break;
      }

      Utilities.ApplyMeshDataAndCollider(Load, copyObj, false);
      Utilities.DestroyObject(copyObj);
  }


  /// <summary>
  /// A hard reset destroys the hook, its dimensions container (found by the hook name plus
  /// "_Dimensions Container") and every sling. A soft reset only drops the references and leaves
  /// the objects in the scene. Nothing happens while Hook is null.
  /// </summary>
  public void ResetHook(bool _hardReset = true)
  {
    if (Hook != null)
    {
      if (_hardReset == true)
      {
        GameObject c = GameObject.Find(Hook.name + "_Dimensions Container");
        if (c != null)
          UnityEngine.Object.DestroyImmediate(c);

        UnityEngine.Object.DestroyImmediate(Hook);
      }
      Hook = null;
      if (m_slingList != null && m_slingList.Count > 0)
      {
        if (_hardReset == true)
        {
          foreach (var sling in m_slingList)
          {
            UnityEngine.Object.DestroyImmediate(sling);
          }
        }
        // The list is replaced only when it held slings, so an empty list is kept as it is.
        m_slingList.Clear();
        m_slingList = null;
        m_slingList = new List<GameObject>();
      }
    }
  }


  /// <summary>
  /// With useOverrideValues the arguments are written into the factory's own fields, so later calls
  /// without overrides build with those same values.
  /// </summary>
  public GameObject CreateSpreaderBar(bool useOverrideValues = false,
    float spreaderLength = 0, float spreaderWidth = 0, float spreaderHeight = 0,
    int upperLugCount = 0, int lowerLugCount = 0, float upperLugHeight = 0,
    float lowerLugHeight = 0, float upperLugDistance = 0,
    float lowerLugDistance = 0, Vector3 hookOffset = new Vector3())
  {
      if (useOverrideValues)
      {
          UpperLiftingLugCount = upperLugCount;
          LowerLiftingLugCount = lowerLugCount;

          Length = spreaderLength;
          Height = spreaderHeight;
          Width = spreaderWidth;

          YUpperDistance = upperLugHeight;
          YLowerDistance = lowerLugHeight;

          DistanceBetweenUpperHoles = upperLugDistance;
          DistanceBetweenLowerHoles = lowerLugDistance;
      }

    var spreaderBarGO = Instantiate(SpreaderBarPrefab, Jobsite.Instance.gameObject.transform);
    var logic = spreaderBarGO.GetComponent<SpreaderbarLogic>();

    if (logic != null)
    {
      // Init runs before CreateSpreaderBar on the same logic component.
      logic.Init();
      logic.CreateSpreaderBar(Length, Height, Width, UpperLiftingLugCount,
          DistanceBetweenUpperHoles, YUpperDistance, LowerLiftingLugCount,
          DistanceBetweenLowerHoles, YLowerDistance);

      //only register if created as an original. Not when instanced as Object in RTE
      if (logic.IsOriginal == true)
      {
        IXTELIXSingleton<RiggingController>.Instance.AddToTrack(logic.gameObject, false);
      }

      return spreaderBarGO;
    }

    return null;
  }

  public GameObject CreateSnatchBlock()
  {
    // The prefab comes from Resources by name and is instantiated without a parent, unlike the
    // spreader bar, which goes under the jobsite.
    GameObject snatchBlockGO = Instantiate(Resources.Load("KingSnatchBlock") as GameObject);

    var snatchBlockLogic = snatchBlockGO.GetComponent<SnatchBlockLogic>();
    
    snatchBlockLogic.CreateSnatchblock(false);

    return snatchBlockGO;
  }

  public CRPP_Rigging CurrentRigging { get; set; }
  public float RiggingHeight { get; set; }
  public float Diameter
  {
    get { return m_diameter; }
    // Rounds to two decimals by formatting and parsing again; 1.236 is stored as 1.24 and 2.5
    // stays 2.5.
    set { m_diameter = float.Parse(value.ToString("0.##")); }
  }

  public float Size
  {
    get { return m_size; }
    set { m_size = float.Parse(value.ToString("0.##")); }
  }


  /// <summary>
  /// For each sling layer only its bottom-right sling is touched. Hiding switches off all three
  /// axes. Showing turns on just height/depth, once per upper attached object, and only for the
  /// first sling whose lower end sits on a load.
  /// </summary>
  public void ShowSlingDimensions(bool _showSlingDimensions)
  {

    List<RiggingLayer> Layers = IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList;
    bool once = false;
    List<Transform> tList = new List<Transform>();
    for (int i = 0; i < Layers.Count; i++)
    {
      if (Layers[i].LayerDescription == BaseLogic.LayerType.SLINGS)
      {
        SlingLogic sl = Layers[i].GetBottomRightSling();
        if (_showSlingDimensions == false)
        {
          ObjectDataDisplay objDataDisplay = sl.gameObject.GetComponent<ObjectDataDisplay>();
          objDataDisplay.DimensionsContainer.isWidthVisible = false;
          objDataDisplay.DimensionsContainer.isHeightDepthVisible = false;
          objDataDisplay.DimensionsContainer.isLengthVisible = false;
          objDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
          objDataDisplay.DimensionsContainer.UpdateContainerState(objDataDisplay.gameObject);
          continue;
        }

        BaseLogic TopObject = sl.UpperPointAttachedObj().transform.GetComponentInParent<BaseLogic>();
        LoadLogic BottomObject = sl.LowerPointAttachedObj().transform.GetComponentInParent<LoadLogic>();
        // An upper object already in tList has had one sling dimensioned, so further slings under
        // it are skipped.
        if (tList.Contains(TopObject.transform)) continue;
        if (BottomObject != null)
        {
          if (once == true)
            continue;
        }
        ObjectDataDisplay objDataDisplay1 = sl.gameObject.GetComponent<ObjectDataDisplay>();
        objDataDisplay1.DimensionsContainer.isWidthVisible = false;
        objDataDisplay1.DimensionsContainer.isHeightDepthVisible = true;
        objDataDisplay1.DimensionsContainer.isLengthVisible = false;
        objDataDisplay1.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
        objDataDisplay1.DimensionsContainer.UpdateContainerState(objDataDisplay1.gameObject);
        tList.Add(TopObject.transform);
        if (BottomObject != null)
          once = true;
      }
    }
  }
  private void SetRiggingType(int rigType)
  {
    print("Start Process");
    // The panel is opened and set to block raycasts before the work is queued through
    // FunctionDelayer with zero delay, instead of running SetRiggingTypeDelayed inline.
    loadingPanel.OpenLoadingPanel("Loading Rigging", true, "Cancel");
    loadingPanel.SetBlocksRayCast(true);
    IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate
    {
      SetRiggingTypeDelayed(rigType);
    }, 0f);

  }
  public void SetRiggingTypeDelayed(int rigType)
  {
    // The old hook and rigging are removed before a new CRPP_Rigging replaces CurrentRigging.
    IXTELIXSingleton<RiggingController>.Instance.DeleteActiveHookAndRigging(true);
    IXTELIXSingleton<RiggingController>.Instance.PreEngineeredRiggingActive = true;
    CurrentRigging = null;
    CurrentRigging = new CRPP_Rigging();

    Vector3 lhw = Load.GetComponent<ObjectDataDisplay>().lengthHeightWidth;

    // Length, height and width are stored in feet, while the x, y and z position values below are
    // written without that conversion.
    Vector3 lhw_feet = ExtensionMethods.ToFeet(lhw);
    
    Vector3 loadpos2 = Load.transform.position;

    LoadType = Load.GetComponent<BaseLogic>().MyShape;

    CurrentRigging.Load = Load.GetComponent<CRPP_BaseObject>();

    if (CurrentRigging.Load == null) { CurrentRigging.Load = new CRPP_BaseObject(); }




    LoadLogic = Load.GetComponent<LoadLogic>();

    // Tilt-up panels get no size or centre-of-gravity variables here.
    if (null != LoadLogic && LoadLogic.ObjectMode != PossibleShapes.TiltUpPanel)
    { 
      CurrentRigging.Load.SetVariable("length", lhw_feet.x.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("height", lhw_feet.y.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("width", lhw_feet.z.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("loadcogx", LoadLogic.COGX.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("loadcogy", LoadLogic.COGY.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("loadcogz", LoadLogic.COGZ.ToString(), Color.clear); 
    }

    // The load's minimum corner is the position minus half of each extent. A load at (10, 0, 5)
    // with extents (4, 2, 6) gives (8, -1, 2).
    Vector3 initialLoadPosRaw = new Vector3(
    loadpos2.x - 0.5f * lhw.x, 
    loadpos2.y - 0.5f * lhw.y,
    loadpos2.z - 0.5f * lhw.z);

    //by some reason the bottom left point is wrong at load pad. Only calculate the problem further away from 0,0,0
    //Potentially the y axis doesn't work either. but we use the ground
    // The x offset from the centre is halved, not the world x, so the point keeps its place
    // against the load wherever the load stands.
    if(LoadLogic.ObjectMode == PossibleShapes.ZCylinder)
    {
      // With the example above, x becomes 10 + (8 - 10) * 0.5 = 9, a quarter of the length from
      // the centre rather than a half.
      initialLoadPosRaw = new Vector3(
      loadpos2.x + (initialLoadPosRaw.x - loadpos2.x) * 0.5f, 
      initialLoadPosRaw.y,
      initialLoadPosRaw.z);
    }


    if (LoadLogic.ObjectMode != PossibleShapes.TiltUpPanel)
    {
      CurrentRigging.Load.SetVariable("loadrotation", Load.transform.eulerAngles.y.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("loadangle", Load.transform.eulerAngles.y.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("x", initialLoadPosRaw.x.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("y", initialLoadPosRaw.y.ToString(), Color.clear);
      CurrentRigging.Load.SetVariable("z", initialLoadPosRaw.z.ToString(), Color.clear); 
    }

    // The cast expects rigType to match a CRPP_Rigging.RigType value.
    CurrentRigging.SetType((CRPP_Rigging.RigType)rigType);

    // Parts of line are read from player preferences and default to 1 when none are saved.
    CurrentRigging.PartsOfLine = PlayerPrefsUtil.GetInt("m_partsOfLine", 1);

    // The height is computed before ProcessRigging runs, from the type and variables set so far.
    RiggingHeight = CurrentRigging.TotalRiggingHeight(false);



    // A non-null LoadTargets list is ensured before ProcessRigging gets the rigging.
    if (CurrentRigging.LoadTargets == null)
    {
      CurrentRigging.LoadTargets = new List<GameObject>();
    }





    ProcessRigging(CurrentRigging);

    DestroyRiggingLegs();

  }

  /// <summary>
  /// Groups every BaseLogic in the scene by display name and merges each group into one rigging
  /// layer. Names are taken only from entries that are neither hoist line nor load, but each group
  /// collects every entry with that name, whatever its layer type.
  /// </summary>
  public void CreateAllLayers()
  {
    List<BaseLogic> bl_Entries = FindObjectsOfType<BaseLogic>().ToList();
    List<string> uniqueNames = new List<string>();
    for (int i = 0; i < bl_Entries.Count; i++)
    {
      if (!uniqueNames.Contains(bl_Entries[i].MyDisplayName)
        && bl_Entries[i].LayerDescription != BaseLogic.LayerType.HOIST_LINE
        && bl_Entries[i].LayerDescription != BaseLogic.LayerType.LOAD)
      { uniqueNames.Add(bl_Entries[i].MyDisplayName); }
    }

    for (int i = 0; i < uniqueNames.Count; i++)
    {
      List<BaseLogic> temp = bl_Entries.FindAll(x => x.MyDisplayName == uniqueNames[i]);
      IXTELIXSingleton<RiggingController>.Instance.
        MergeIntoRiggingLayer(temp);
    }
  }
  /// <summary>
  /// Returns the four corners of the pick rectangle at the load's top centre height, each half of
  /// PickPointX and PickPointZ away after conversion to metres. The order is (+x,+z), (+x,-z),
  /// (-x,-z), (-x,+z), so consecutive points are adjacent corners.
  /// </summary>
  private Vector3[] Get4PickPoints()
  {
    Vector3 topCenter = GetLoadTopCenter;
    Vector3[] pickPoints = new Vector3[4];
    float half_x = ExtensionMethods.ToMeters(CurrentRigging.PickPointX * 0.5f, false);
    float half_z = ExtensionMethods.ToMeters(CurrentRigging.PickPointZ * 0.5f, false);
    pickPoints[0] = new Vector3(topCenter.x + half_x, topCenter.y, topCenter.z + half_z);
    pickPoints[1] = new Vector3(topCenter.x + half_x, topCenter.y, topCenter.z - half_z);
    pickPoints[2] = new Vector3(topCenter.x - half_x, topCenter.y, topCenter.z - half_z);
    pickPoints[3] = new Vector3(topCenter.x - half_x, topCenter.y, topCenter.z + half_z);
    return pickPoints;
  }
}
