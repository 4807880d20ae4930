/*
 * Shows a catalog of downloadable 3D models grouped by category and puts a chosen model into the
 * scene, either merged into an existing load object or added as a new custom object. On Awake it
 * resolves localization, binds the category and search editors to the ObjectCategory and Search
 * properties, sets up the dialog's buttons and reads the license state. Picking a category or
 * finishing a search edit rebuilds the subcategory containers and model buttons, which are tracked
 * in two lists. Load3DModel either requests the model as a separate object and, once it loads,
 * copies its mesh onto the target, rescales it to catalog size and raises it, or issues an
 * AddObjectCommand and selects the result. Both paths end in DestroyPanel, which closes the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using UnityEngine.UI;
using TMPro;
using Battlehub.RTCommon;




namespace Battlehub.RTEditor
{
    public class DTOModelsPanelManager : MonoBehaviour
    {
        /// <summary>
        /// Resolved in Awake before Init runs, because CreateProperties and the dialog's Cancel
        /// label both read it.
        /// </summary>
        Battlehub.ILocalization m_localization;
        Battlehub.UIControls.Dialogs.Dialog m_parentDialog;

        [SerializeField]
        private GameObject TitleHeader;
        /// <summary>
        /// Model catalog taken from ServerObjectsManager in Init; category listing, search and the
        /// size lookups all filter this list, by category or by filename.
        /// </summary>
        private List<AddObjectsDTOModel> DTOObjects { get; set; }
        /// <summary>
        /// The object that receives a merged model; set in Load3DModel and read later by the
        /// deferred merge steps.
        /// </summary>
        private GameObject SelectedObj = null;
        /// <summary>
        /// Filename of the model being loaded, kept so later deferred steps can find its catalog
        /// entry and read its default dimensions.
        /// </summary>
        private string fileName = "";

        /// <summary>
        /// When true, a chosen model is merged into the scene's LoadLogic object; when false, it is
        /// added as a new custom object through a command.
        /// </summary>
        public bool UseLoadObject { get; set; } = true;
        /// <summary>
        /// A model's thumbnail URL is this prefix followed by its filename and ".png".
        /// </summary>
        string dtoImageURLBase = URILibrary.GetRemoteHost(false) + "/Images/Objects/";
        /// <summary>
        /// Containers and buttons built by the last listing; both lists are destroyed and cleared
        /// before each rebuild so listings do not pile up.
        /// </summary>
        List<GameObject> activeSubcategoryContainers = new List<GameObject>();
        List<GameObject> activeDTOObjects = new List<GameObject>();

        /// <summary>
        /// Filenames the user owns; overwritten in Init from user settings and checked only once
        /// the license has expired.
        /// </summary>
        [SerializeField]
        private string[] purchasedObjects;
        /// <summary>
        /// Parsed from user settings; if parsing fails it keeps DateTime's default value, and that
        /// value counts as expired.
        /// </summary>
        DateTime expirationDate;
        bool isExpired = false;
        [SerializeField]
        private GameObject licenseMessage;
        [SerializeField]
        private TextMeshProUGUI expirationDateText;
        [SerializeField]
        private GameObject objectPropertiesSection;

        /// <summary>
        /// Enum names map to catalog category strings by turning underscores into spaces, so
        /// Trees_and_Shrubs matches the category "Trees and Shrubs".
        /// </summary>
        public enum DTOCategory
        {
            NONE,
            Basic_Shapes,
            Beams_and_Support,
            Buildings,
            Construction_Site,
            Fences_and_Walkways,
            Ground,
            Hooks_and_Rigging,
            Miscellaneous,
            People,
            Pipes,
            Power_Lines,
            Railroad,
            Refinery,
            Roads,
            Structures,
            Towers,
            Trees_and_Shrubs,
            Vehicles,
            Vessels,
            Wind_Turbine,

        }

        [Header("Description"), SerializeField]
        EnumEditor m_ObjectCategory;

        private DTOCategory objectCategory;

        [SerializeField]
        StringEditor m_Search;

        private string search;

        /// <summary>
        /// Setting a category, including through the bound enum editor, rebuilds the listing for it
        /// at once.
        /// </summary>
        public DTOCategory ObjectCategory
        {
            get { return objectCategory; }
            set
            {
                objectCategory = value;
                SetObjectCategory();
            }
        }
        public string Search
        {
            get { return search; }
            // The setter only stores the text; the listing is rebuilt when editing ends, through
            // the listener added in SetupInputFieldListeners.
            set
            {
                search = value;
            }
        }

        /// <summary>
        /// Binds each editor to its property through a strongly typed PropertyInfo and gives it a
        /// localized label, so m_localization must already be resolved.
        /// </summary>
        private void CreateProperties()
        {
            BHPropertyUtil.CreateProperty(
                m_ObjectCategory, this,
                Battlehub.Utils.Strong.PropertyInfo((DTOModelsPanelManager x) => x.ObjectCategory),
                m_localization.GetString("ID_RTEditor_RiggingDTOModelsPanel_ObjectCategory", "Category:"));

            BHPropertyUtil.CreateProperty(
               m_Search, this,
               Battlehub.Utils.Strong.PropertyInfo((DTOModelsPanelManager x) => x.Search),
               m_localization.GetString("ID_RTEditor_RiggingDTOModelsPanel_Search", "Search:"));

        }

        void Awake()
        {
            m_localization = IOC.Resolve<Battlehub.ILocalization>();
            Init();

        }

        /// <summary>
        /// DTOObjects is filled before any listing can run, and license state is read before the
        /// user can pick a category, so SetUpItemButton shows the right cost on the first listing.
        /// </summary>
        public void Init()
        {
            // Maximizes the window while the panel is open; DestroyPanel undoes this.
            GlobalSettings.MaximizeWindow(true);
            DTOObjects = IXTELIXSingleton<ServerObjectsManager>.Instance.DTOObjects;
            CreateProperties();
            SetupInputFieldListeners();
            m_parentDialog = GetComponentInParent<Battlehub.UIControls.Dialogs.Dialog>();
            if (m_parentDialog != null)
            {
                // Only Cancel, relabelled Close, is shown, because choosing a model closes the
                // panel itself.
                m_parentDialog.IsOkVisible = false;
                m_parentDialog.IsCancelVisible = true;
                m_parentDialog.CancelText = m_localization.GetString("ID_RTEditor_SettingsDialog_Close", "Close");
            }

            Utilities.ApplyColors();
            CheckObjectLicense();
            RequestPurchasedObjectInfo();
        }



        protected void OnDestroy()
        {

        }

        public void ClearPanel()
        {

        }

        public void UpdatePanel()
        {

        }



        /// <summary>
        /// Undoes Init's window and overlay changes, refreshes the active editors and then destroys
        /// the panel. The this != null check uses Unity's overloaded comparison, so a call that
        /// arrives after the panel is destroyed does not destroy it a second time.
        /// </summary>
        private void DestroyPanel()
        {
            GlobalSettings.MaximizeWindow(false);
            GlobalSettings.SetOverlayContentActive(false);
            GlobalSettings.ActivePanelManager.UpdateActiveEditors();
            if (this != null)
                Utilities.DestroyObject(gameObject);
        }


        void Load3DModel(string _filename)
        {
            // The target is the scene's LoadLogic object or, in command mode, the first selected
            // object.
            if (UseLoadObject)
            {
                SelectedObj = GameObject.FindObjectOfType<LoadLogic>().gameObject;
            }
            else if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count > 0)
            {
                SelectedObj = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects[0];
            }

            if (this.SelectedObj == null)
            {
                DestroyPanel();
            }

            // The new ID names the loaded object and keys the wait in FunctionDelayer;
            // Merge3DObjectIntoSelectedObject later finds the object by this ID as its name.
            int objId = Utilities.AssignNewId();
            fileName = _filename;
            if (UseLoadObject)
            {
                // Requests the model at zero position and rotation and unit scale, because it only
                // serves as a mesh source for the target.
                WebCallsUtil.Add3DObject(Jobsite.Instance.gameObject.name, objId, URILibrary.GetJobsiteObjectsAssetURL(_filename),
                                         -1, objId.ToString(), Vector3.zero, Vector3.zero, Vector3.one, 0);
                SelectedObj.GetComponent<ObjectDataDisplay>().fileName = _filename;
                // Merging has to wait until the requested object exists in the scene.
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() =>
                {
                    Merge3DObjectIntoSelectedObject(objId.ToString());

                }, objId.ToString());
            }
            else
            {
                AddObjectThroughCommand(URILibrary.GetJobsiteObjectsAssetURL(_filename));
            }


        }

        /// <summary>
        /// Builds parameters for a new custom object from the catalog entry of fileName. Length,
        /// width and depth start at the catalog defaults, and Y is half the default depth, so
        /// defaultD 4 gives Y 2.
        /// </summary>
        void AddObjectThroughCommand(string url)
        {
            AddObjectsDTOModel dto = this.DTOObjects.Find(x => x.filename == fileName);
            CustomSettingsParameter ObjectParams = new CustomSettingsParameter();
            ObjectParams.Type = "Custom";
            ObjectParams.Parent = "Jobsite";
            ObjectParams.ID = Utilities.AssignNewId();
            ObjectParams.strColor = "#808080";
            ObjectParams.IsCrane = true;
            ObjectParams.Transparent = false;
            ObjectParams.Level = 0;
            ObjectParams.X = 10;
            ObjectParams.Y = dto.defaultD * 0.5f;
            ObjectParams.Z = 0;
            ObjectParams.DefaultL = dto.defaultL;
            ObjectParams.DefaultD = dto.defaultD;
            ObjectParams.DefaultW = dto.defaultW;
            ObjectParams.Length = dto.defaultL;
            ObjectParams.Depth = dto.defaultD;
            ObjectParams.Width = dto.defaultW;
            ObjectParams.Rotation = 0;
            ObjectParams.ShowDepth = false;
            ObjectParams.ShowLength = false;
            ObjectParams.ShowWidth = false;
            ObjectParams.SubType = 0;
            ObjectParams.Description = "3D Object " + (FindObjectsOfType<CustomObjectLogic>() == null ? 0 : FindObjectsOfType<CustomObjectLogic>().Length);
            ObjectParams.URL = url;
            ObjectParams.Version = -1;

            AddObjectCommand command = new AddObjectCommand(ObjectParams);
            IXTELIXSingleton<Commander>.Instance.ExecuteCommand(command);
            // Reports the object's starting size and placement to the external host; Angle is sent
            // with whatever value CustomSettingsParameter starts with.
            WebCallsUtil.ExternalCall("CustomScalingFinished", new object[] { ObjectParams.ID, ObjectParams.Length, ObjectParams.Width, ObjectParams.Depth, ObjectParams.X, ObjectParams.Y, ObjectParams.Z, ObjectParams.Rotation, ObjectParams.Angle });
            // Selecting waits until the object with the new ID has loaded.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() =>
            {
                FinishAddObjectThroughCommand(ObjectParams.ID.ToString());
            }, ObjectParams.ID.ToString());
        }

        private void FinishAddObjectThroughCommand(string objectID)
        {
            // Schedules the selection through a zero-delay DelayFunction instead of running it
            // inline.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { SelectNewObj(objectID); }, 0);
        }

        /// <summary>
        /// Selects the new object by its ID as a name, then closes the panel through another
        /// zero-delay deferral.
        /// </summary>
        private void SelectNewObj(string objectID)
        {
            GameObject obj = GameObject.Find(objectID);
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(obj);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(DestroyPanel, 0);
        }

        /// <summary>
        /// Resets the target's rotation and, below, its scale before merging, so the size
        /// FinishMerge measures is the model's own unscaled size.
        /// </summary>
        void Merge3DObjectIntoSelectedObject(string objectID)
        {
            GameObject obj = GameObject.Find(objectID);
            SelectedObj.transform.localEulerAngles = Vector3.zero;
            // A load that already holds a merged model was raised by half its height; lower it back
            // to its base height before the new model is measured and raised.
            if (SelectedObj.GetComponent<CrppPrim_Custom>() != null)
            {
                Vector3 prevPos = SelectedObj.transform.localPosition;
                SelectedObj.transform.localPosition = new Vector3(prevPos.x, prevPos.y - Utilities.GetObjectLHW(SelectedObj, false).y * 0.5f, prevPos.z);
            }
            SelectedObj.transform.localScale = Vector3.one;

            // The mesh is copied onto the target, so the loaded source object can be destroyed
            // right after.
            MergeIntoObject(obj);
            Utilities.DestroyObject(obj);


            // Scaling and raising are deferred into FinishMerge.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(FinishMerge, 0);
        }

        /// <summary>
        /// Scales the target so its measured size matches the catalog size: defaultL, defaultD and
        /// defaultW, in meters, go to x, y and z. If the default depth is 2 m and the measured
        /// height is 0.5, y scale becomes 4.
        /// </summary>
        void FinishMerge()
        {

            Vector3 LHW = Utilities.GetObjectLHW(SelectedObj, false);
            AddObjectsDTOModel dto = this.DTOObjects.Find(x => x.filename == fileName);
            // Keeps the unscaled measured size as the load's default scale.
            SelectedObj.GetComponent<LoadLogic>().CustomObjectDefaultScale = LHW;
            //for custom objects, first get it's true scale per unity unit.
            //for each axis of the default scale, find scale per axis index of the current object, and multiply them to get the correct scale.
            Vector3 defScale = new Vector3(dto.defaultL, dto.defaultD, dto.defaultW).ToMeters();

            Vector3 relFactor = new Vector3(defScale.x / LHW.x, defScale.y / LHW.y, defScale.z / LHW.z);

            SelectedObj.transform.localScale = relFactor;
            Vector3 NewLHW = Utilities.GetObjectLHW(SelectedObj, false);
            //now the object has the correct scale, but its local position is also wrongly scaled, so we need to deterime how much it affects.
            //we need to find its true height.

            //first move it by half the height, as it should be, and then round the position.

            Vector3 pos = this.SelectedObj.transform.localPosition;
            // Raises the target by half its scaled height; Merge3DObjectIntoSelectedObject lowers
            // it by this amount before the next merge.
            this.SelectedObj.transform.localPosition = new Vector3(pos.x, pos.y + NewLHW.y * 0.5f, pos.z);

            IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(SelectedObj, 5f, false);

            SelectedObj.GetComponent<BaseLogic>().MyShape = PossibleShapes.Custom;
            // CrppPrim_Custom marks the load as already holding a merged model, which turns on the
            // lowering step in Merge3DObjectIntoSelectedObject the next time.
            SelectedObj.AddComponent<CrppPrim_Custom>();

           GlobalSettings.ActivePanelManager.UpdateEditorValues();

            // A MeshCollider is present only when the merged model brought a MeshFilter, so snap
            // points are made only for real meshes.
            if (SelectedObj.GetComponent<MeshCollider>() != null)
            {
                SelectedObj.GetComponent<LoadLogic>().CreateSnapPoints();
            }
            DestroyPanel();
            // After the panel closes, an open advanced load setup panel is told that the load was
            // created.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(CheckAndUpdateAdvanceLoad, 0);
        }

        private void CheckAndUpdateAdvanceLoad()
        {
            RiggingAdvancedLoadSetupPanelManager manager = FindObjectOfType<RiggingAdvancedLoadSetupPanelManager>();
            if (manager != null)
            {
                manager.OnLoadCreated();
            }
        }

        private void SetupInputFieldListeners()
        {
            BHPropertyUtil.OnEndEditListenerToIF(m_Search.transform, SearchForDTOs, false);
        }

        public void SetObjectCategory()
        {
            ClearPanel();
            FindObjectsInCategory(ObjectCategory);
        }

        /// <summary>
        /// Turns the enum name into a catalog category string and lists the matching models. A new
        /// subcategory container starts whenever the subcategory changes from the previous item, so
        /// models share a container only if they are next to each other in the catalog. "-1" is a
        /// start marker, and only the first container has its toggle switched on.
        /// </summary>
        void FindObjectsInCategory(DTOCategory category)
        {
            string categoryName = category.ToString().Replace("_3D", "3D"); //this is to solve editor/script automattic sugestion blocking 3D from appearing, when needed.
            categoryName = categoryName.ToString().Replace("_", " ");
            List<AddObjectsDTOModel> objects = this.DTOObjects.FindAll(x => x.category == categoryName);
            Utilities.DestroyObjectsInList(this.activeSubcategoryContainers);
            Utilities.DestroyObjectsInList(this.activeDTOObjects);
            this.activeSubcategoryContainers.Clear();
            this.activeDTOObjects.Clear();
            string currentSubcategory = "-1";

            foreach (AddObjectsDTOModel item in objects)
            {
                if (currentSubcategory != item.subCategory)
                {
                    this.activeSubcategoryContainers.Add(Instantiate(Resources.Load("DTOPrefabs/SelectDTOSubCategory") as GameObject, this.transform));
                    if (currentSubcategory == "-1")
                    {
                        this.activeSubcategoryContainers[this.activeSubcategoryContainers.Count - 1].GetComponentInChildren<Toggle>().isOn = true;
                    }
                    this.activeSubcategoryContainers[this.activeSubcategoryContainers.Count - 1].GetComponentInChildren<TextMeshProUGUI>().text = item.subCategory;
                    currentSubcategory = item.subCategory;
                }
                // Model buttons go under the first item of the container's object list.
                Transform dtoModelSelectionList = this.activeSubcategoryContainers[this.activeSubcategoryContainers.Count - 1].GetComponent<IXTELIXObjectList>().items[0].transform;
                GameObject dtoModelButtonObj = Instantiate(Resources.Load("DTOPrefabs/DTOModelButton") as GameObject, dtoModelSelectionList);
                SetUpItemButton(item, dtoModelButtonObj);
            }
            Utilities.ApplyColors();
        }

        /// <summary>
        /// Matches the search text as a case-insensitive substring of filenames in every category.
        /// All matches go into one container labelled "Search", which is created at the first
        /// match, so no match means no container.
        /// </summary>
        private void SearchForDTOs()
        {
            List<AddObjectsDTOModel> objects = this.DTOObjects.FindAll(x => x.filename.ToLower().Contains(this.Search.ToLower()));
            Utilities.DestroyObjectsInList(this.activeSubcategoryContainers);
            Utilities.DestroyObjectsInList(this.activeDTOObjects);
            this.activeSubcategoryContainers.Clear();
            this.activeDTOObjects.Clear();
            string currentSubcategory = "-1";

            foreach (AddObjectsDTOModel item in objects)
            {
                if (currentSubcategory != "Search")
                {
                    this.activeSubcategoryContainers.Add(Instantiate(Resources.Load("DTOPrefabs/SelectDTOSubCategory") as GameObject, this.transform));
                    if (currentSubcategory == "-1")
                    {
                        this.activeSubcategoryContainers[this.activeSubcategoryContainers.Count - 1].GetComponentInChildren<Toggle>().isOn = true;
                    }
                    this.activeSubcategoryContainers[this.activeSubcategoryContainers.Count - 1].GetComponentInChildren<TextMeshProUGUI>().text = "Search";
                    currentSubcategory = "Search";
                }
                Transform dtoModelSelectionList = this.activeSubcategoryContainers[this.activeSubcategoryContainers.Count - 1].GetComponent<IXTELIXObjectList>().items[0].transform;
                GameObject dtoModelButtonObj = Instantiate(Resources.Load("DTOPrefabs/DTOModelButton") as GameObject, dtoModelSelectionList);
                SetUpItemButton(item, dtoModelButtonObj);
            }
            Utilities.ApplyColors();
        }

        /// <summary>
        /// The button's name and tooltip are the filename. A price is shown only when the model
        /// can't be viewed, otherwise the cost is 0, and the thumbnail texture is registered under
        /// filename plus "Image" and fetched from dtoImageURLBase.
        /// </summary>
        void SetUpItemButton(AddObjectsDTOModel item, GameObject dtoModelButtonObj)
        {
            dtoModelButtonObj.name = item.filename;
            dtoModelButtonObj.GetComponent<Battlehub.UIControls.TooltipControl.Tooltip>().Text = item.filename;
            DTOModelButton button = dtoModelButtonObj.GetComponent<DTOModelButton>();
            if (!CanViewObject(item))
            {
                button.SetCost(item.price);
            }
            else
            {
                button.SetCost(0);
            }
            button.SetImageName(item.filename + "Image");
            WebCallsUtil.AddTexture(item.filename + "Image", dtoImageURLBase + item.filename + ".png", 0);
            this.activeDTOObjects.Add(dtoModelButtonObj);
        }

        /// <summary>
        /// Moves obj to the target's position and gives the target obj's mesh and materials,
        /// reusing the target's mesh components or adding any that are missing. When obj has no
        /// MeshFilter, the target's mesh components are removed instead.
        /// </summary>
        public void MergeIntoObject(GameObject obj)
        {
            obj.transform.position = SelectedObj.transform.position;

            if (obj.GetComponent<MeshFilter>())
            {
                MeshFilter meshFilter = this.SelectedObj.GetComponent<MeshFilter>() == null ? this.SelectedObj.AddComponent<MeshFilter>() : this.SelectedObj.GetComponent<MeshFilter>();
                MeshCollider meshCollider = this.SelectedObj.GetComponent<MeshCollider>() == null ? this.SelectedObj.AddComponent<MeshCollider>() : this.SelectedObj.GetComponent<MeshCollider>();
                MeshRenderer meshRenderer = this.SelectedObj.GetComponent<MeshRenderer>() == null ? this.SelectedObj.AddComponent<MeshRenderer>() : this.SelectedObj.GetComponent<MeshRenderer>();
                meshFilter.mesh = obj.GetComponent<MeshFilter>().mesh;
                meshRenderer.materials = obj.GetComponent<MeshRenderer>().materials;
                // The collider takes the mesh just given to the filter, so collisions follow the
                // merged shape.
                meshCollider.sharedMesh = meshFilter.mesh;
            }
            else
            {
                Destroy(this.SelectedObj.GetComponent<MeshFilter>());
                Destroy(this.SelectedObj.GetComponent<MeshCollider>());
                Destroy(this.SelectedObj.GetComponent<MeshRenderer>());
            }
            Utilities.AssignNewParent(this.SelectedObj, obj, true);
        }


        Mesh CopyMesh(Mesh mesh)
        {
            return new Mesh()
            {
                vertices = mesh.vertices,
                triangles = mesh.triangles,
                uv = mesh.uv,
                normals = mesh.normals,
                colors = mesh.colors,
                tangents = mesh.tangents
            };
        }


        /// <summary>
        /// The license counts as expired when the parsed date is before now. If parsing fails, the
        /// date stays at its default and isExpired is true, but the date text stays hidden because
        /// the date is not later than the default.
        /// </summary>
        private void CheckObjectLicense()
        {
            DateTime.TryParse(IXTELIXSingleton<DoNotDestroyData>.Instance.UserSettings.objectsExpirationDate, out this.expirationDate);
            this.isExpired = this.expirationDate < DateTime.Now;
            this.expirationDateText.gameObject.SetActive(this.isExpired && this.expirationDate > new DateTime());
            this.licenseMessage.SetActive(this.isExpired);
            this.expirationDateText.text = "License Expired: " + this.expirationDate.ToShortDateString();
        }

        /// <summary>
        /// A model can be viewed while the license is valid, or afterwards if its filename is among
        /// the purchased objects.
        /// </summary>
        private bool CanViewObject(AddObjectsDTOModel model)
        {
            return !this.isExpired || this.purchasedObjects.Contains(model.filename);
        }

        private void RequestPurchasedObjectInfo()
        {
            // Replaces the serialized array with the user's owned objects from settings.
            this.purchasedObjects = IXTELIXSingleton<DoNotDestroyData>.Instance.UserSettings.myObjects;
        }
    }
}
