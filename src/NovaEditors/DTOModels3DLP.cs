/*
 * Runs a full-screen object catalogue. It takes the object list from ServerObjectsManager and
 * groups it into sub-category sections when a category is chosen, or shows a single result section
 * for a filename search. Each section is bound to a DTOSubCategoryVisual with its own grid.
 * License state is computed once in Awake from the account's expiration date, and CanViewObject
 * combines it with purchased filenames fetched from the server. Load3DModel routes a chosen
 * filename either to the load page or to the jobsite editor's newest custom object, then closes
 * the menu and re-enables scene selection.
 */
using TalraRix.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Nova;
using UnityEngine;
namespace NovaEditors
{
    public class DTOModels3DLP : MonoBehaviour
    {
        /// <summary>
        /// This is the manager's own list, read in Awake; searches and groupings only filter it.
        /// </summary>
        private List<AddObjectsDTOModel> DTOObjects { get; set; }
        public enum DTOCategory
        {
            NONE,
            _3D_GalraTix,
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
            Wind_Turbine
        }
        private string dtoImageURLBase = URILibrary.GetRemoteHost() + "/Images/Objects/";

        [Header("Licenses and Purchasing")]
        [SerializeField] GameObject licenseMessageParent;
        [SerializeField] TextBlock expirationDateText;
        /// <summary>
        /// The serialized default is replaced wholesale by the server reply; until the reply
        /// arrives, an expired account can view only the files already listed here.
        /// </summary>
        [SerializeField] string[] purchasedObjects;
        private DateTime expirationDate;
        private bool isExpired;

        [Header("Object Display")]
        [SerializeField] ListView subCategories;

        [Header("Object Selections")]
        [SerializeField] DropDownEditor ObjectCategory;
        [SerializeField] StringEditor Search;
        
        public GameObject SelectedObj { get; set; }

        private bool showingSearchResults;

        private void Awake()
        {
            DTOObjects = IXTELIXSingleton<ServerObjectsManager>.Instance.DTOObjects;
            SetupInputFieldListeners();
            CheckObjectLicense();
            RequestPurchasedObjectInfo();

            // The binder runs for each section the list view shows; data sources are set later by
            // category choice or by search.
            subCategories.AddDataBinder<List<AddObjectsDTOModel>, DTOSubCategoryVisual>(PopulateSubCategories);
        }

        private void OnEnable()
        {
            ObjectCategory.SetOptions<DTOCategory>(true);
            // Scene selection is turned off while this menu is open and restored in CloseMenu.
            IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
        }

        private void SetupInputFieldListeners()
        {
            ObjectCategory.ValueChanged += SetObjectCategory;
            Search.ValueChanged += SearchForDTOs;
        }

        public void CloseMenu()
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialogNova.CloseFullScreenMenu();
            IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;

            Destroy(gameObject);
        }

        public void Load3DModel(string _filename)
        {
            // Both sides are compared as object references, so this branch is taken only when the
            // active menu is that exact LoadPage panel.
            if ((object)_3DLPMenusLibrary.ActiveMenu == (object)GlobalSettings.MenuData.LoadPage)
            {
                _3DLPLoadPanelManager panelManager = GlobalSettings.ActivePanelManager as _3DLPLoadPanelManager;
                // If the active panel manager is not a load-panel manager, nothing happens and the
                // menu stays open.
                if (null != panelManager)
                {
                    panelManager.UpdateWebCommandWith3DObjLoad(_filename);
                    CloseMenu();
                }
            }
            else
            {
                // Inactive objects are included, so a hidden jobsite editor is still found.
                _3DLPEditJobsitePanelManager panelManager = UnityEngine.Object.FindFirstObjectByType<_3DLPEditJobsitePanelManager>(FindObjectsInactive.Include);
                if (panelManager != null)
                {
                    // The target is the custom object the editor added most recently; its settings
                    // ID identifies it in the rename call below.
                    SelectedObj = panelManager.recentlyAddedCustomObject;
                }
                else
                {
                    Debug.LogError("No Jobsite Menu Found - so we can't load custom object data");
                    return;
                }

                Utilities.AssignNewId();
                var settings = SelectedObj.GetComponent<CustomObjectLogic>().Settings as CustomSettingsParameter;
                WebCallsUtil.ChangeCustomObjectFileName(settings.ID, _filename);
                ProgressDialog.CreateNew("Loading object from the server. Please wait.", "Creating New Object").HideStopButton(true).HidePercentText(true).StartSpin().CloseOnObjectAdded();

                CloseMenu();
            }
        }

        void SetObjectCategory()
        {
            Search.SetValue("", false);
            // The search text is cleared so the field agrees with the category view that follows.
            FindObjectsInCategory((DTOCategory)ObjectCategory.GetValue().Item1);
        }

        void FindObjectsInCategory(DTOCategory category)
        {
            // Enum names are turned into catalogue labels: "_3D_GalraTix" becomes "3D Lift
            // Vision", "Basic_Shapes" becomes "Basic Shapes".
            string categoryName = category.ToString().Replace("_3D", "3D").Replace("_", " ");
            // The match on the label is exact and case-sensitive, so a catalogue category spelled
            // differently from the transformed enum name yields no sections.
            List<AddObjectsDTOModel> tempArray = DTOObjects.FindAll(x => x.category == categoryName);
            Dictionary<string, List<AddObjectsDTOModel>> subCats = new Dictionary<string, List<AddObjectsDTOModel>>();
            // Items are grouped by subCategory: items with sub-categories A, B, A give two
            // sections, [A, A] and [B]. An empty category gives an empty section list.
            foreach(var temp in tempArray)
            {
                if(!subCats.ContainsKey(temp.subCategory))
                {
                    subCats.Add(temp.subCategory, new List<AddObjectsDTOModel>());
                }
                subCats[temp.subCategory].Add(temp);
            }

            // The flag is cleared so headers show sub-category names again after a search.
            showingSearchResults = false;
            subCategories.SetDataSource(subCats.Values.ToList());
        }

        void SearchForDTOs()
        {

            // This is a case-insensitive substring match on filename only; an empty search string
            // matches every object.
            List<AddObjectsDTOModel> tempArray = DTOObjects.FindAll(x => x.filename.ToLower().Contains(Search.GetValue().ToLower()));
            if(tempArray.Count > 0)
            {
                // The single result group is given the "Search Results" header when it is bound.
                showingSearchResults = true;
            }
            // There is always exactly one section, even when empty; the binder then labels it No
            // Results Found.
            subCategories.SetDataSource(new List<List<AddObjectsDTOModel>>() { tempArray });
        }

        private void PopulateSubCategories(Nova.Data.OnBind<List<AddObjectsDTOModel>> evt, DTOSubCategoryVisual target, int index)
        {
            string subCategory;

            // Null or empty sections get a fallback header but are still passed to the grid.
            if(evt.UserData == null || evt.UserData.Count == 0)
            {
                subCategory = "No Results Found";
            }
            else
            {
                subCategory = evt.UserData[0].subCategory.ToString().Replace("_3D", "3D").Replace("_", " ");
                // An item with an empty sub-category is labelled by its category instead, with the
                // same underscore-to-space conversion, so "Power_Lines" becomes "Power Lines".
                if(string.IsNullOrEmpty(subCategory))
                {
                    subCategory = evt.UserData[0].category.ToString().Replace("_3D", "3D").Replace("_", " ");
                }
                // The search header is checked last, so it overrides both names.
                if(showingSearchResults)
                {
                    subCategory = "Search Results";
                }
            }

            target.Header.Text = subCategory;
            target.SetUpGridView(this);
            target.gridView.SetDataSource(evt.UserData);
        }


        void CheckObjectLicense()
        {
            // A missing or unparsable date leaves expirationDate at default(DateTime), which is
            // earlier than now, so the license counts as expired.
            DateTime.TryParse(IXTELIXSingleton<DoNotDestroyData>.Instance.Account.objectLicenseExpiration, out expirationDate);
            isExpired = expirationDate < DateTime.Now;

            // The date line is hidden for that default value, so an unparsable date shows the
            // license message without a date.
            expirationDateText.gameObject.SetActive(isExpired && expirationDate > default(DateTime));
            licenseMessageParent.SetActive(isExpired);

            expirationDateText.Text = "License Expired: " + expirationDate.ToShortDateString();
    
        }

        public bool CanViewObject(AddObjectsDTOModel model)
        {
            // An unexpired license sees everything; otherwise an item is viewable only if its
            // filename is in the purchased list.
            return !isExpired || purchasedObjects.Contains(model.filename);
        }

        void RequestPurchasedObjectInfo()
        {
            // The reply arrives later, and purchasedObjects is replaced only then.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.Purchased3DObjects(), ReceivePurchasedObjectInfo);
        }

        void ReceivePurchasedObjectInfo(string aParams)
        {
            PurchasedObjectsParameter parameter = JsonMapper.ToObject<PurchasedObjectsParameter>(aParams);
            purchasedObjects = parameter.myPurchasedObjects;
        }
    }
}
