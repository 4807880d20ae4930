/*
 * Places a rigging hardware item from the server catalogue on a rigging layer, or changes the
 * sling type or colour on that layer. Execute matches a catalogue model by type, subtype, filename
 * and name and copies it. It stores the copy at the chosen hardware layer and then overlays any
 * non-default values from the parameter. If a 3D graphic is needed, it is loaded asynchronously
 * under the command's ID, and a delayed callback finishes the work once the object exists.
 * mSettings and activeRiggingHardwareDTOModel carry state across these steps, so the finish
 * callbacks read the values Execute left behind.
 */
using System;
using System.Collections.Generic;
using Battlehub.RTEditor;
using Rigging;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using static Battlehub.RTEditor.RiggingHardwareDTOPanelManager;

public class AddCustomRiggingHardwareCommand : AbstractCommand
{
    //----------------------------------------
    // Private Attributes
    //----------------------------------------

    private AddCustomRiggingHardwareParameter mSettings;
    private GameObject mAddedObject;
    private RiggingHardwareDTOModel activeRiggingHardwareDTOModel;
    /// <summary>
    /// Colour used by SetSlingToColor when the sling name contains none of the known colour words.
    /// </summary>
    private Color defaultSlingColor = new Color(50/255f, 50/255f, 50/255f, 255);
    

    //----------------------------------------
    // Properties
    //----------------------------------------
    #region Properties



    #endregion Properties

    //----------------------------------------
    // Public Methods
    //----------------------------------------
    #region PublicMethods

    //constructor
    public AddCustomRiggingHardwareCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as AddCustomRiggingHardwareParameter;

        // Every '+' in the incoming text becomes a double quote before GetActiveModel compares
        // these strings with catalogue entries. All four strings must be non-null, or Replace
        // throws here.
        mSettings.ObjType = mSettings.ObjType.Replace("+", "\"");
        mSettings.Name = mSettings.Name.Replace("+", "\"");
        mSettings.ObjFilename = mSettings.ObjFilename.Replace("+", "\"");
        mSettings.ObjSubType = mSettings.ObjSubType.Replace("+", "\"");
    }



    public override void Execute()
    {
        base.Execute();

        // The stored integer is cast straight to the enum, so its value must match a HardwareLayer
        // member.
        var HardwareAction = (HardwareLayer)mSettings.hardwareLayer;

        activeRiggingHardwareDTOModel = GetActiveModel();

        // With no catalogue match the model stays null, and the branches below only change the
        // sling type or clear hardware.
        if (activeRiggingHardwareDTOModel != null)
        {
            // Work on a copy so the shared catalogue entry keeps its own values.
            activeRiggingHardwareDTOModel = new RiggingHardwareDTOModel(activeRiggingHardwareDTOModel);
            // Rotation and angle are taken from the parameter even when zero; ApplyCustomizations
            // later overrides the other values only when they are non-zero.
            activeRiggingHardwareDTOModel.rotation = mSettings.Rotation;
            activeRiggingHardwareDTOModel.angle = mSettings.Angle;
            // This must run before ApplyCustomizations, which reads the stored model back from the
            // layer and compares it with the active copy.
            IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(mSettings.riggingLayerID).SetHardwareAtLayer(HardwareAction, activeRiggingHardwareDTOModel);
            ApplyCustomizations();
        }

        // Middle layer: load the sling graphic when a model was found, otherwise just change the
        // sling type. Other layers: load the hardware graphic, or pass null to
        // UpdateHardwareOnSlings when no model was found.
        if (HardwareAction == HardwareLayer.MIDDLE_LAYER)
        {
            if (activeRiggingHardwareDTOModel != null)
                LoadSlingObject();
            else
                ChangeSlingType();
        }
        else if (activeRiggingHardwareDTOModel != null)
            LoadObject();
        else
        	UpdateHardwareOnSlings(null);
    }

    /// <summary>
    /// Reads the model stored at the layer and continues only when its subtype, filename, name and
    /// graphic filename all equal those of the active copy. Type and graphicSize are then copied
    /// from that model. For the other fields, a parameter value wins unless it is the default; for
    /// example, Capacity 0 keeps the model's capacity.
    /// </summary>
    private void ApplyCustomizations()
    {
        RiggingHardwareDTOModel model = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(mSettings.riggingLayerID).GetHardwareAtLayer((HardwareLayer)mSettings.hardwareLayer);
        if (model == null || activeRiggingHardwareDTOModel == null || model.subType != activeRiggingHardwareDTOModel.subType ||
            model.filename != activeRiggingHardwareDTOModel.filename || model.name != activeRiggingHardwareDTOModel.name ||
            model.graphicFilename != activeRiggingHardwareDTOModel.graphicFilename)
        {
            return;
        }
        activeRiggingHardwareDTOModel.type = model.type;
        // Size treats 1 as "unset", so Size 1 keeps the model size while Size 2 replaces it.
        activeRiggingHardwareDTOModel.size = mSettings.Size != 1 ? mSettings.Size : model.size;
        activeRiggingHardwareDTOModel.graphicSize = model.graphicSize;
        if (mSettings.ObjSubType == "_custom")
        {
            // Custom hardware weights pass through ToTons; catalogue weights are used as given.
            activeRiggingHardwareDTOModel.weight = mSettings.Weight != 0 ? ExtensionMethods.ToTons(mSettings.Weight) : model.weight;
        }
        else
        {
            activeRiggingHardwareDTOModel.weight = mSettings.Weight != 0 ? mSettings.Weight : model.weight;
        }
        activeRiggingHardwareDTOModel.capacity = mSettings.Capacity != 0 ? mSettings.Capacity : model.capacity;
        activeRiggingHardwareDTOModel.rotation = mSettings.Rotation != 0 ? mSettings.Rotation : model.rotation;
        activeRiggingHardwareDTOModel.angle = mSettings.Angle != 0 ? mSettings.Angle : model.angle;
        activeRiggingHardwareDTOModel.width = mSettings.Width != 0 ? mSettings.Width : model.width;
    }

    /// <summary>
    /// Strips ".wrl" from the graphic filename to build the asset URL and loads it under the
    /// command's ID. FinishCustomHardwareSetup runs once an object with that name is loaded.
    /// </summary>
    private void LoadObject()
    {
        string filteredURL = activeRiggingHardwareDTOModel.graphicFilename.Replace(".wrl", "");
        WebCallsUtil.Add3DObject(Jobsite.Instance.gameObject.name, mSettings.ID, URILibrary.GetRiggingAssetURL(filteredURL), -1, mSettings.ID.ToString(), Vector3.zero, Vector3.zero, Vector3.one);
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() =>
        {
            FinishCustomHardwareSetup(mSettings.ID.ToString());
        }, mSettings.ID.ToString());
    }

    private void LoadSlingObject()
    {
        // Only non-custom items whose graphic filename contains ".wrl" get a graphic loaded;
        // FinishSlingSetup destroys that graphic after tagging it. All other items go straight to
        // ChangeSlingType.
        if (activeRiggingHardwareDTOModel.subType != "_custom" && activeRiggingHardwareDTOModel.graphicFilename.Contains(".wrl"))
        {
            string filteredURL = activeRiggingHardwareDTOModel.graphicFilename.Replace(".wrl", "");
            WebCallsUtil.Add3DObject(Jobsite.Instance.gameObject.name, mSettings.ID, URILibrary.GetRiggingAssetURL(filteredURL), -1, mSettings.ID.ToString(), Vector3.zero, Vector3.zero, Vector3.one);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() =>
            {
                FinishSlingSetup(mSettings.ID.ToString());
            }, mSettings.ID.ToString());
            return;
        }
        ChangeSlingType();
    }

    /// <summary>
    /// Filters the catalogue by type and tries three matches in turn. The first uses the name as
    /// given. The second uses the name after one pass that turns double spaces into single ones.
    /// The third uses ObjName instead of Name. Returns null when none match.
    /// </summary>
    private RiggingHardwareDTOModel GetActiveModel()
    {
        List<RiggingHardwareDTOModel> models = IXTELIXSingleton<ServerObjectsManager>.Instance.RiggingHardwareDTOModels.FindAll(x => x.type == mSettings.ObjType);
        RiggingHardwareDTOModel model = models.Find(x => x.subType == mSettings.ObjSubType && x.filename == mSettings.ObjFilename && x.name == mSettings.Name);
        if (model == null)
        {
            // This changes mSettings.Name for the rest of the command, including the name checks
            // in ChangeSling. A single pass turns three spaces into two, not one.
            mSettings.Name = mSettings.Name.Replace("  ", " ");
            model = models.Find(x => x.subType == mSettings.ObjSubType && x.filename == mSettings.ObjFilename && x.name == mSettings.Name);
        }
        if (model == null)
        {
            model = models.Find(x => x.subType == mSettings.ObjSubType && x.filename == mSettings.ObjFilename && x.name == mSettings.ObjName);
        }
        return model;
    }

    private void FinishCustomHardwareSetup(string objectID)
    {
        // The loaded object is found by its ID name. If it is missing, no hardware is added to
        // slings, but the panel list is still refreshed.
        mAddedObject = GameObject.Find(objectID);
        if (mAddedObject != null)
        {
            mAddedObject.AddComponent<CustomHardwareInfo>().Init(activeRiggingHardwareDTOModel);
            UpdateHardwareOnSlings(mAddedObject);
        }
        if (IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
        {
            IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
        }
    }

    private void FinishSlingSetup(string objectID)
    {
        // The loaded graphic only carries CustomHardwareInfo until the sling type is changed, and
        // then it is destroyed.
        mAddedObject = GameObject.Find(objectID);
        if (mAddedObject != null)
        {
            mAddedObject.AddComponent<CustomHardwareInfo>().Init(activeRiggingHardwareDTOModel);
        }
        ChangeSlingType();
        Utilities.DestroyObject(mAddedObject);
        if (IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
        {
            IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
        }
    }

    /// <summary>
    /// A null hardwareObj makes each sling receive null for this layer. A non-null one serves as a
    /// template that is cloned per sling and destroyed afterwards. If the layer is missing, nothing
    /// happens and the list is not refreshed.
    /// </summary>
    public void UpdateHardwareOnSlings(GameObject hardwareObj)
    {
        RiggingLayer ActiveRiggingLayer = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(mSettings.riggingLayerID);
        if (ActiveRiggingLayer == null)
        {
            return;
        }
        var HardwareAction = (HardwareLayer)mSettings.hardwareLayer;

        if (ActiveRiggingLayer.LayerDescription == BaseLogic.LayerType.SLINGS)
        {
            AddHardwareToSlings(hardwareObj, ActiveRiggingLayer, HardwareAction);
        }
        else
        {
            AddHardwareToRigging(hardwareObj, ActiveRiggingLayer, HardwareAction);
        }
        Utilities.DestroyObject(hardwareObj);
        if (IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
        {
            IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
        }
    }

    private void AddHardwareToSlings(GameObject hardwareObj, RiggingLayer ActiveRiggingLayer, HardwareLayer hardwareLayer)
    {
        // On a slings layer, each layer object is expected to carry its own SlingLogic.
        for (int i = 0; i < ActiveRiggingLayer.LayerObjects.Count; i++)
        {
            SlingLogic slingLogic = ActiveRiggingLayer.LayerObjects[i].GetComponent<SlingLogic>();
            AddCustomHardware(hardwareObj, slingLogic, hardwareLayer);
        }
    }

    private void AddHardwareToRigging(GameObject hardwareObj, RiggingLayer ActiveRiggingLayer, HardwareLayer hardwareLayer)
    {
        for (int i = 0; i < ActiveRiggingLayer.LayerObjects.Count; i++)
        {
            BaseLogic baseObj = ActiveRiggingLayer.LayerObjects[i].GetComponent<BaseLogic>();
            // Layers whose enum name contains "ABOVE" use the base object's upper slings; all
            // others use the lower slings.
            List<GameObject> ActiveSlings = hardwareLayer.ToString().Contains("ABOVE") ? baseObj.UpperSlings : baseObj.LowerSlings;
            if (ActiveSlings != null)
            {
                for (int j = 0; j < ActiveSlings.Count; j++)
                {
                    SlingLogic slingLogic = ActiveSlings[j].GetComponent<SlingLogic>();
                    AddStaticCustomHardware(hardwareObj, slingLogic, hardwareLayer);
                    // The sling cylinder is rebuilt after each sling's hardware changes.
                    slingLogic.UpdateCylinderBetweenPoints();
                }
            }
        }
    }

    private void AddCustomHardware(GameObject hardwareObj, SlingLogic slingLogic, HardwareLayer hardwareLayer)
    {
        if (hardwareObj != null)
        {
            // Each sling gets its own clone with a fresh ID as its name, so the template can be
            // destroyed once all slings are done.
            GameObject GO = GameObject.Instantiate(hardwareObj);
            GO.name = Utilities.AssignNewId().ToString();
            // The flag passed here is true for "ABOVE" layers; AddStaticCustomHardware passes the
            // negation.
            slingLogic.AddCustomHardware(GO, (int)hardwareLayer, hardwareLayer.ToString().Contains("ABOVE"));
        }
        else
        {
            slingLogic.AddCustomHardware(null, (int)hardwareLayer, hardwareLayer.ToString().Contains("ABOVE"));
        }
    }

    private void AddStaticCustomHardware(GameObject hardwareObj, SlingLogic slingLogic, HardwareLayer hardwareLayer)
    {
        if (hardwareObj != null)
        {
            GameObject GO = GameObject.Instantiate(hardwareObj);
            GO.name = Utilities.AssignNewId().ToString();
            slingLogic.AddStaticCustomHardware(GO, (int)hardwareLayer, !hardwareLayer.ToString().Contains("ABOVE"));
        }
        else
        {
            slingLogic.AddStaticCustomHardware(null, (int)hardwareLayer, !hardwareLayer.ToString().Contains("ABOVE"));
        }
    }

    /// <summary>
    /// Each layer object is handed to ChangeSling as a SlingLogic; objects that are not slings
    /// arrive as null and are skipped there.
    /// </summary>
    private void ChangeSlingType()
    {
        RiggingLayer ActiveRiggingLayer = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(mSettings.riggingLayerID);
        if (ActiveRiggingLayer == null)
        {
            return;
        }
        foreach (BaseLogic child in ActiveRiggingLayer.LayerObjects)
        {
            ChangeSling(child as SlingLogic);
        }
    }

    private void ChangeSling(SlingLogic slingLogic)
    {
        if (slingLogic != null)
        {
            // Checks run in order with case-sensitive substrings, so a name containing both
            // "Chain" and "Synthetic" becomes chain. Only names matching none of the three fall
            // through to colouring.
            if (mSettings.Name.Contains("Chain"))
            {
                slingLogic.ChangeSlingToChain();
            }
            else if (mSettings.Name.Contains("Synthetic"))
            {
                slingLogic.ChangeSlingToSynthetic();
            }
            else if (mSettings.Name.Contains("Wire Rope"))
            {
                slingLogic.ChangeSlingToWireRope();
            }
            else
            {
                string activeColor = HasColor();
                SetSlingToColor(slingLogic, activeColor);
            }
        }
    }

    /// <summary>
    /// Returns the first colour word found in the lower-cased name, or an empty string when none is
    /// found.
    /// </summary>
    private string HasColor()
    {
        var colors = new string[] { "white", "black", "red", "green", "blue", "cyan", "yellow", "gray", "grey", "purple", "tan", "orange" };
        for(int i = 0; i < colors.Length; i++)
        {
            if (mSettings.Name.ToLower().Contains(colors[i]))
            {
                return colors[i];
            }
        }
        return "";
    }

    private void SetSlingToColor(SlingLogic slingLogic, string activeColor)
    {
        var colors = new string[] { "white", "black", "red", "green", "blue", "cyan", "yellow", "gray", "grey", "purple", "tan", "orange" };
        Color newColor = defaultSlingColor;
        // The loop does not stop at the first match, so the last matching colour in array order
        // wins. For example, "Gray Orange Sling" matches gray at index 7 and orange at index 11,
        // and ends up orange.
        for (int j = 0; j < colors.Length; j++)
        {
            if (mSettings.Name.ToLower().Contains(colors[j]))
            {
                if (j == 0)
                {
                    newColor = Color.white;
                }
                if (j == 1)
                {
                    newColor = Color.black;
                }
                if (j == 2)
                {
                    newColor = Color.red;
                }
                if (j == 3)
                {
                    newColor = Color.green;
                }
                if (j == 4)
                {
                    newColor = Color.blue;
                }
                if (j == 5)
                {
                    newColor = Color.cyan;
                }
                if (j == 6)
                {
                    newColor = Color.yellow;
                }
                if (j == 7)
                {
                    newColor = Color.gray;
                }
                if (j == 8)
                {
                    newColor = Color.grey;
                }
                if (j == 9)
                {
                    // Purple, tan and orange have no built-in Unity colour, so their RGB
                    // components are given as fractions of 255.
                    newColor = new Color(219/255f, 160/255f, 219/255f, 255);
                }
                if (j == 10)
                {
                    newColor = new Color(209/255f, 178/255f, 140/255f, 255);
                }
                if (j == 11)
                {
                    newColor = new Color(1, 164/255f, 0, 255);
                }
            }
        }
        slingLogic.ChangeSlingColor(newColor);
    }
    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

    #endregion PrivateMethods

}
