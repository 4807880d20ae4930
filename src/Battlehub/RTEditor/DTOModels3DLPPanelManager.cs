/*
 * Lists 3D catalog objects, grouped by category and subcategory or filtered by a filename search,
 * and shows each as a button with an image and a cost. Awake resolves localization and calls Init,
 * which takes the catalog from ServerObjectsManager, binds the Category and Search editors to
 * properties, sets up the parent dialog's buttons, checks the license expiry and asks the server
 * for the purchased-object list. Setting ObjectCategory rebuilds the list through
 * FindObjectsInCategory, and ending an edit in the search field rebuilds it through SearchForDTOs.
 * Both rebuilds destroy and clear the shared container and button lists first. The cost shown on
 * each button depends on isExpired and on whatever purchasedObjects holds when that button is
 * built.
 */
using Battlehub.UIControls.Dialogs;
using Battlehub.UIControls.TooltipControl;
using Battlehub.Utils;
using LitJson;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;

using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BH = Battlehub.RTCommon;

using Outline = Plugins.Outline.Outline;

namespace Battlehub.RTEditor
{
    public class DTOModels3DLPPanelManager : MonoBehaviour
    {
        private Battlehub.ILocalization m_localization;
        
        private Battlehub.UIControls.Dialogs.Dialog m_parentDialog;


        [SerializeField] private GameObject TitleHeader;
        /// <summary>
        /// Names map to catalog category strings in FindObjectsInCategory: a leading "_3D" becomes
        /// "3D" and every other underscore becomes a space, so Beams_and_Support matches "Beams and
        /// Support" and _3D_GalraTix matches "3D GalraTix".
        /// </summary>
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
            Wind_Turbine,
        }

        private string fileName;

        public GameObject editObjectPanel;

        /// <summary>
        /// Filenames the account has bought, replaced wholesale by ReceivePurchasedObjectInfo;
        /// CanViewObject looks up item.filename here.
        /// </summary>
        [SerializeField] private string[] purchasedObjects;
        private DateTime expirationDate;
        /// <summary>
        /// Also true when the expiry string fails to parse, because expirationDate is then
        /// DateTime.MinValue, which is earlier than now.
        /// </summary>
        private bool isExpired;
        [SerializeField] private GameObject licenseMessage;
        [SerializeField] private TextMeshProUGUI expirationDateText;

        [SerializeField] private GameObject objectPropertiesSection;

        [Header("Description")]
        [SerializeField] private Battlehub.RTEditor.EnumEditor m_ObjectCategory;
        private DTOCategory objectCategory;

        [SerializeField] private Battlehub.RTEditor.StringEditor m_Search;
        private string search;
        private List<AddObjectsDTOModel> DTOObjects { get; set; }
        /// <summary>
        /// Containers and buttons owned by the panel; each rebuild destroys everything listed here
        /// before creating new ones.
        /// </summary>
        private List<GameObject> activeSubcategoryContainers = new List<GameObject>();
        private List<GameObject> activeDTOObjects = new List<GameObject>();
        public GameObject SelectedObj { get; set; }
        /// <summary>
        /// The setter rebuilds the list at once, so a category picked in the editor refreshes the
        /// panel without any other call.
        /// </summary>
        public DTOCategory ObjectCategory { 
            get { return objectCategory; } 
            set 
            {  
                objectCategory = value;
                SetObjectCategory();
            } 
        }
        /// <summary>
        /// Only stores the text; the search itself runs when the input field finishes editing.
        /// </summary>
        public string Search
        {
            get { return search; }
            set
            {
                search = value;
            }
        }


        /// <summary>
        /// Image URLs are built as this base plus the filename plus ".png".
        /// </summary>
        private string dtoImageURLBase = URILibrary.GetRemoteHost(false) + "/Images/Objects/";
        private void CreateProperties()
        {
            BHPropertyUtil.CreateProperty(m_ObjectCategory, this, Strong.PropertyInfo((DTOModels3DLPPanelManager x) => x.ObjectCategory), m_localization, "ID_RTEditor_DTOModels3DLPPanel_ObjectCategory", "Category:");
            BHPropertyUtil.CreateProperty(m_Search, this, Strong.PropertyInfo((DTOModels3DLPPanelManager x) => x.Search),  m_localization, "ID_RTEditor_DTOModels3DLPPanel_Search", "Search:");
        }



        private void Awake()
        {
            m_localization = BH.IOC.Resolve<ILocalization>();
            Init();
        }

        /// <summary>
        /// DTOObjects is assigned before the editors are bound, so a category rebuild finds the
        /// catalog already loaded.
        /// </summary>
        public void Init()
        {
            GlobalSettings.MaximizeWindow(true);
            
            DTOObjects = ServerObjectsManager.Instance.DTOObjects;

            CreateProperties();
            SetupInputFieldListeners();

            m_parentDialog = GetComponentInParent<Battlehub.UIControls.Dialogs.Dialog>();
            if (m_parentDialog != null)
            {
                m_parentDialog.IsOkVisible = false;
                m_parentDialog.IsCancelVisible = true;
                m_parentDialog.CancelText = m_localization.GetString("ID_RTEditor_SettingsDialog_Close", "Close");
            }           

            Utilities.ApplyColors();
            // The expiry check comes before the purchase request; CanViewObject needs isExpired,
            // and the purchase list arrives later through a callback.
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
        /// Restores the window and overlay, refreshes the active editors, then destroys this
        /// object; the this != null test uses Unity's overloaded equality, which is false once the
        /// object has been destroyed.
        /// </summary>
        private void DestroyPanel()
        {
            GlobalSettings.MaximizeWindow(false);
            GlobalSettings.SetOverlayContentActive(false);
            GlobalSettings.ActivePanelManager.UpdateActiveEditors();
            if (this != null)
                Utilities.DestroyObject(gameObject);
        }

        /// <summary>
        /// If the active panel's name contains "3DLPLoadPanel", the filename goes to that load
        /// panel's web command. Otherwise the first selected object gets its image URL changed.
        /// After DestroyPanel, a null selection falls back to the edit panel's SelectedObj, and a
        /// found object gets its filename changed.
        /// </summary>
        private void Load3DModel(string _filename)
        {
            //Added check for load 3D panel, moved to _3DLPLoadPanelManager for SOLID principles
            if (GlobalSettings.ActivePanelManager.name.Contains("3DLPLoadPanel"))
            {
                NovaEditors._3DLPLoadPanelManager loadPanelManager = GlobalSettings.ActivePanelManager as NovaEditors._3DLPLoadPanelManager;
                if (null != loadPanelManager)
                {                  
                    loadPanelManager.UpdateWebCommandWith3DObjLoad(_filename);
                }
            }
            else
            {

                // Only the first selected object is used when several are selected.
                if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count > 0)
                {
                    SelectedObj = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects[0];

                }

                if (SelectedObj == null)
                {
                    DestroyPanel();
                }
                else
                {
                    Utilities.AssignNewId();
                    fileName = _filename;

                    // The object's settings are cast to CustomSettingsParameter to get the ID sent
                    // with the changed image URL.
                    WebCallsUtil.ChangeCustomObject(((CustomSettingsParameter)SelectedObj.GetComponent<CustomObjectLogic>().Settings).ID, URILibrary.GetDTOImageFullURL(fileName));
                }
            }

            DestroyPanel();

            //This catches out of date objects that are loading via MEXUX Widgets Edit Gizmo
            if (SelectedObj == null && editObjectPanel != null)
            {
                _3DLPEditJobsitePanelManager editPanelManager = editObjectPanel.GetComponent<_3DLPEditJobsitePanelManager>();
                SelectedObj = editPanelManager.SelectedObj;
            }

            // Reached after DestroyPanel with either the selected object or the edit panel's
            // object; its stored filename is replaced on the server.
            if (SelectedObj != null)
            {
                Utilities.AssignNewId();
                fileName = _filename;
                WebCallsUtil.ChangeCustomObjectFileName(((CustomSettingsParameter)SelectedObj.GetComponent<CustomObjectLogic>().Settings).ID, fileName);
                DestroyPanel();
                return;
            }
            DestroyPanel();
        }

        private void SetupInputFieldListeners()
        {
            
            BHPropertyUtil.OnEndEditListenerToIF(m_Search.transform, SearchForDTOs);
        }

        public void SetObjectCategory()
        {
            ClearPanel();
            FindObjectsInCategory(ObjectCategory);
        }

        /// <summary>
        /// A new container starts whenever item.subCategory differs from the previous item's, so
        /// the list order decides the grouping. With subcategories A, A, B the result is two
        /// containers, and only the first one, flagged by the "-1" sentinel, has its toggle on.
        /// With A, B, A there are three. An empty match list leaves the panel with no containers.
        /// </summary>
        private void FindObjectsInCategory(DTOCategory category)
        {
            //had to do this because enum names can't start with a number
            string categoryName = (category.ToString()).Replace("_3D", "3D");
            categoryName = ((categoryName).ToString()).Replace("_", " ");
            List<AddObjectsDTOModel> list = DTOObjects.FindAll(x => x.category == categoryName);
            Utilities.DestroyObjectsInList(activeSubcategoryContainers);
            Utilities.DestroyObjectsInList(activeDTOObjects);
            activeSubcategoryContainers.Clear();
            activeDTOObjects.Clear();
            String prevSubcategory = "-1";
            foreach (AddObjectsDTOModel item in list)
            {
                if (prevSubcategory != item.subCategory)
                {
                    activeSubcategoryContainers.Add(Instantiate((UnityEngine.Resources.Load("DTOPrefabs/SelectDTOSubCategory") as GameObject), transform));
                    if (prevSubcategory == "-1")    activeSubcategoryContainers[activeSubcategoryContainers.Count - 1].GetComponentInChildren<Toggle>().isOn = true;

                    activeSubcategoryContainers[activeSubcategoryContainers.Count - 1].GetComponentInChildren<TextMeshProUGUI>().text = item.subCategory;
                    prevSubcategory = item.subCategory;
                }
                // Each button is parented under the first entry of the current container's
                // IXTELIXObjectList items.
                Transform holderObj = activeSubcategoryContainers[activeSubcategoryContainers.Count - 1].GetComponent<IXTELIXObjectList>().items[0].transform;
                GameObject dtoModelButtonObj = Instantiate((UnityEngine.Resources.Load("3DLP/Jobsite/DTOModelButton3DLP") as GameObject), holderObj);
                SetUpItemButton(item, dtoModelButtonObj);
            }

            Utilities.ApplyColors();
        }

        /// <summary>
        /// Matches by case-insensitive substring on filename across all categories and puts every
        /// hit in one container titled "Search". An empty search string matches every object,
        /// because Contains("") is true.
        /// </summary>
        private void SearchForDTOs()
        {
            List<AddObjectsDTOModel> list = DTOObjects.FindAll(x => x.filename.ToLower().Contains(Search.ToLower()));
           
            Utilities.DestroyObjectsInList(activeSubcategoryContainers);
            Utilities.DestroyObjectsInList(activeDTOObjects);
            activeSubcategoryContainers.Clear();
            activeDTOObjects.Clear();
            String prevSubcategory = "-1";
            foreach (AddObjectsDTOModel item in list)
            {
                if (prevSubcategory != "Search")
                {
                    activeSubcategoryContainers.Add(Instantiate((UnityEngine.Resources.Load("DTOPrefabs/SelectDTOSubCategory") as GameObject), transform));
                    if (prevSubcategory == "-1") activeSubcategoryContainers[activeSubcategoryContainers.Count - 1].GetComponentInChildren<Toggle>().isOn = true;

                    activeSubcategoryContainers[activeSubcategoryContainers.Count - 1].GetComponentInChildren<TextMeshProUGUI>().text = "Search";
                    prevSubcategory = "Search";
                }
                Transform holderObj = activeSubcategoryContainers[activeSubcategoryContainers.Count - 1].GetComponent<IXTELIXObjectList>().items[0].transform;
                GameObject dtoModelButtonObj = Instantiate((UnityEngine.Resources.Load("3DLP/Jobsite/DTOModelButton3DLP") as GameObject), holderObj);
                SetUpItemButton(item, dtoModelButtonObj);
            }

            Utilities.ApplyColors();
        }

        /// <summary>
        /// The filename sets the button's name and tooltip. The cost shown is item.price when
        /// CanViewObject is false and 0 otherwise. The image is registered with WebCallsUtil under
        /// the key filename + "Image", the same key handed to the button.
        /// </summary>
        private void SetUpItemButton(AddObjectsDTOModel item, GameObject dtoModelButtonObj)
        {
            dtoModelButtonObj.name = item.filename;
            dtoModelButtonObj.GetComponent<Tooltip>().Text = item.filename;

            //cost
            DTOModelButton dtoModelButton;
            dtoModelButton = dtoModelButtonObj.GetComponent<DTOModelButton>();
            if (!CanViewObject(item))
            {
                dtoModelButton.SetCost(item.price);
            }
            else
            {
                dtoModelButton.SetCost(0);
            }
            dtoModelButton.SetImageName(item.filename + "Image");

            //image
            WebCallsUtil.AddTexture(item.filename + "Image", dtoImageURLBase + item.filename + ".png", 0);

            activeDTOObjects.Add(dtoModelButtonObj);
        }

        private void CheckObjectLicense()
        {
            DateTime.TryParse(DoNotDestroyData.Instance.Account.objectLicenseExpiration, out expirationDate);
            isExpired = expirationDate < DateTime.Now;
            // The date text shows only for a real parsed date in the past; an unparsed date still
            // shows the license message but hides the date.
            expirationDateText.gameObject.SetActive(isExpired && expirationDate > DateTime.MinValue);
            licenseMessage.SetActive(isExpired);

            expirationDateText.text = "License Expired: " + expirationDate.ToShortDateString();
        }
        /// <summary>
        /// True while the license is unexpired, or for an object whose filename is in
        /// purchasedObjects.
        /// </summary>
        private bool CanViewObject(AddObjectsDTOModel model)
        {
            return (!isExpired || purchasedObjects.Contains(model.filename));
        }

        private void RequestPurchasedObjectInfo()
        {
            // The reply arrives asynchronously; buttons already built keep the cost they were
            // given.
            CommLineOut.Instance.ReceiveDataFromServer(URILibrary.Purchased3DObjects(), (aParams) => ReceivePurchasedObjectInfo(aParams)); 
        }
        private void ReceivePurchasedObjectInfo(String aParams)
        {
            PurchasedObjectsParameter res = JsonMapper.ToObject<PurchasedObjectsParameter>(aParams);
            purchasedObjects = res.myPurchasedObjects;
        }


    }
}
