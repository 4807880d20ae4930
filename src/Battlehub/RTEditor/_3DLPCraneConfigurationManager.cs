/*
 * Drives a crane configuration panel that narrows load charts through drop-down filters and lists
 * the matching charts in pages of rows. Init highlights the menu, binds the editors, asks the
 * server for data and opens a loading spinner. Each server reply comes in through UpdateMenu,
 * which closes the spinner, stores the parameter, refreshes the drop-downs and rebuilds the rows.
 * GetUpdatedParameter writes the editor values back into that same parameter object before it is
 * sent out. The paging methods move currentResultIndex and rebuild the rows from the stored list.
 * A row's button opens its chart and swaps the active menu for the lift simulation panel.
 */
using TalraRix.Line;
using System;
using System.Collections.Generic;
using static Battlehub.Utils.Strong;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq.Expressions;
using Battlehub.Utils;

namespace Battlehub.RTEditor
{
    public class _3DLPCraneConfigurationManager : NetworkedPanelManager
    {
        /// <summary>
        /// Holds the last parameter received or sent. UpdateMenu, GetUpdatedParameter and the
        /// paging methods all read and write this one instance.
        /// </summary>
        private CraneConfigurationMenuParameter panelParameter;

        [Header("Buttons")]
        [SerializeField]
        private Button clearSelectionButton;
        [SerializeField]
        private Button updateSelectionButton;

        [Header("Editors")]
        [SerializeField]
        private BoolEditor m_SelectPrimaryLoadChart;
        private bool selectPrimaryLoadChart;
        [SerializeField]
        private BoolEditor m_SelectSecondaryLoadChart;
        private bool selectSecondaryLoadChart;
        [SerializeField]
        private DropDownEditor m_Filter;
        private int filter;
        [SerializeField]
        private DropDownEditor m_CraneModel;
        private int craneModel;
        [SerializeField]
        private DropDownEditor m_BoomLength;
        private int boomLength;
        [SerializeField]
        private DropDownEditor m_BoomAngle;
        private int boomAngle;
        [SerializeField]
        private DropDownEditor m_JibLength;
        private int jibLength;
        [SerializeField]
        private DropDownEditor m_JibOffset;
        private int jibOffset;
        [SerializeField]
        private DropDownEditor m_UpperJibLength;
        private int upperJibLength;
        [SerializeField]
        private DropDownEditor m_MastLength;
        private int mastLength;

        [Header("Paging")]
        [SerializeField]
        private IntEditor m_PageNumber;
        private int pageNumber;

        /// <summary>
        /// Number of rows on one page. The default is 20, and the inspector keeps it at 10 or more.
        /// Every paging calculation divides or steps by this value.
        /// </summary>
        [SerializeField]
        [Min(10)]
        private int numResultsToShow = 20;

        [SerializeField]
        private Button prevResultsButton;
        [SerializeField]
        private Button nextResultsButton;

        /// <summary>
        /// Index into loadChartList of the first row on the current page. UpdateMenu does not reset
        /// it, so a server reply keeps the page the user was on.
        /// </summary>
        private int currentResultIndex;

        /// <summary>
        /// Row objects this panel created. LoadCraneConfigItem destroys all of them before it
        /// builds a new page, so rows never pile up across rebuilds.
        /// </summary>
        private List<GameObject> craneConfigItems = new List<GameObject>();

        /// <summary>
        /// Parent transform under which each row prefab is instantiated.
        /// </summary>
        public Transform lCDataTopBarProperties;

        /// <summary>
        /// Created lazily, so reads before the first server reply get an empty parameter instead of
        /// null.
        /// </summary>
        public CraneConfigurationMenuParameter PanelParameter{
            get
            {
                if(panelParameter == null)
                {
                    panelParameter = new CraneConfigurationMenuParameter();
                }
                return panelParameter;
            }
            set
            {
                panelParameter = value;
            }
        }

        public bool SelectPrimaryLoadChart
        {
            get
            {
                return selectPrimaryLoadChart;
            }
            set
            {
                selectPrimaryLoadChart = value;
            }
        }
        public bool SelectSecondaryLoadChart
        {
            get
            {
                return selectSecondaryLoadChart;
            }
            set
            {
                selectSecondaryLoadChart = value;
            }
        }
        public int Filter
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value;
            }
        }
        public int CraneModel
        {
            get
            {
                return craneModel;
            }
            set
            {
                craneModel = value;
            }
        }
        public int BoomLength
        {
            get
            {
                return boomLength;
            }
            set
            {
                boomLength = value;
            }
        }
        public int BoomAngle
        {
            get
            {
                return boomAngle;
            }
            set
            {
                boomAngle = value;
            }
        }
        public int JibLength
        {
            get
            {
                return jibLength;
            }
            set
            {
                jibLength = value;
            }
        }
        public int JibOffset
        {
            get
            {
                return jibOffset;
            }
            set
            {
                jibOffset = value;
            }
        }
        public int UpperJibLength
        {
            get
            {
                return upperJibLength;
            }
            set
            {
                upperJibLength = value;
            }
        }
        public int MastLength
        {
            get
            {
                return mastLength;
            }
            set
            {
                mastLength = value;
            }
        }
        public int PageNumber
        {
            get
            {
                return pageNumber;
            }
            set
            {
                pageNumber = value;
            }
        }

        /// <summary>
        /// Replaces the serialized editor references with the editors found by property name. An
        /// editor of the wrong type becomes null through the `as` cast. m_PageNumber is not looked
        /// up here and keeps its serialized reference.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();

            m_SelectPrimaryLoadChart = FindPropertyEditor(nameof(SelectPrimaryLoadChart)) as BoolEditor;
            m_SelectSecondaryLoadChart = FindPropertyEditor(nameof(SelectSecondaryLoadChart)) as BoolEditor;
            m_Filter = FindPropertyEditor(nameof(Filter)) as DropDownEditor;
            m_CraneModel = FindPropertyEditor(nameof(CraneModel)) as DropDownEditor;
            m_BoomLength = FindPropertyEditor(nameof(BoomLength)) as DropDownEditor;
            m_BoomAngle = FindPropertyEditor(nameof(BoomAngle)) as DropDownEditor;
            m_JibLength = FindPropertyEditor(nameof(JibLength)) as DropDownEditor;
            m_JibOffset = FindPropertyEditor(nameof(JibOffset)) as DropDownEditor;
            m_UpperJibLength = FindPropertyEditor(nameof(UpperJibLength)) as DropDownEditor;
            m_MastLength = FindPropertyEditor(nameof(MastLength)) as DropDownEditor;
        }

        /// <summary>
        /// Hands each editor this instance, the PropertyInfo of its property, a localization key
        /// and label text. Every filter editor shares one key, and the page number editor has its
        /// own. InitInspectors must run first, or these calls use whatever references were
        /// serialized.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            m_SelectPrimaryLoadChart.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, bool>(x => x.SelectPrimaryLoadChart), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Select Primary Load Chart: ");
            m_SelectSecondaryLoadChart.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, bool>(x => x.SelectSecondaryLoadChart), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Select Secondary Load Chart: ");
            m_Filter.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.Filter), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Filter: ");
            m_CraneModel.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.CraneModel), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Crane Model: ");
            m_BoomLength.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.BoomLength), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Boom Length: ");
            m_BoomAngle.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.BoomAngle), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Boom Angle: ");
            m_JibLength.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.JibLength), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Jib Length: ");
            m_JibOffset.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.JibOffset), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Jib Offset: ");
            m_UpperJibLength.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.UpperJibLength), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Upper Jib Length: ");
            m_MastLength.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.MastLength), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__3DLPCraneConfigurationManager", "Mast Length: ");
            m_PageNumber.GetAndShowProperty(this, PropertyInfo<_3DLPCraneConfigurationManager, int>(x => x.PageNumber), m_localization, "ID_RTEditor__3DLPCraneConfigurationManager__PageNumber", "Page #");
        }

        /// <summary>
        /// The order matters here. The editors are bound before ClearPanel and before the server
        /// request, and the spinner opened last stays up until UpdateMenu closes it.
        /// </summary>
        public override void Init()
        {
            base.Init();

            IXTELIXSceneManager.Instance.LPMenuDialog.FindAndShowMenuSelected("CraneConfiguration");

            CreateProperties();

            ClearPanel();

            RequestServerUpdate();
            OpenSpiningWheelThingy();

            // These listeners are added every time Init runs and removed in OnDisable, so the two
            // calls need to stay paired.
            clearSelectionButton.onClick.AddListener(ClearSelections);
            updateSelectionButton.onClick.AddListener(SendUpdatesAtEndOfFrame);
        }

        void OnDisable()
        {
            clearSelectionButton.onClick.RemoveListener(ClearSelections);
            updateSelectionButton.onClick.RemoveListener(SendUpdatesAtEndOfFrame);
        }

        /// <summary>
        /// The override is empty, so nothing runs on destroy and base.OnDestroy is not called from
        /// here.
        /// </summary>
        public override void OnDestroy()
        {
            
        }

        /// <summary>
        /// Handles a parameter from the server, or one passed back in by the load chart toggle
        /// handlers. The cast throws if the parameter is of another type.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // This lookup has no null check, unlike OpenSpiningWheelThingy.
            FindObjectOfType<SearchProgressManager>().GetComponent<LoadingPanel>().CloseLoadingPlanel(false);
            PanelParameter = (CraneConfigurationMenuParameter)_abstractParameter;
            // Both toggles come from the secondary flag alone, so exactly one of them is always
            // true after this point.
            SelectPrimaryLoadChart = !PanelParameter.secondaryLoadChartToggle.value;
            SelectSecondaryLoadChart = PanelParameter.secondaryLoadChartToggle.value;
            // In secondary mode, all eight drop-downs are locked and keep their old options. Only
            // the primary mode refreshes their option lists and selected indices from the
            // parameter.
            bool showPrimaryData = !PanelParameter.secondaryLoadChartToggle.value;
            m_Filter.m_input.interactable = showPrimaryData;
            m_CraneModel.m_input.interactable = showPrimaryData;
            m_BoomAngle.m_input.interactable = showPrimaryData;
            m_BoomLength.m_input.interactable = showPrimaryData;
            m_JibLength.m_input.interactable = showPrimaryData;
            m_JibOffset.m_input.interactable = showPrimaryData;
            m_UpperJibLength.m_input.interactable = showPrimaryData;
            m_MastLength.m_input.interactable = showPrimaryData; 

            if (showPrimaryData)
            {
                // The make filter is filled from listValues, while every other drop-down is filled
                // from listText.
                m_Filter.UpdateOptions(PanelParameter.craneMakeList.listValues);
                m_Filter.LinkedSetInputField(PanelParameter.craneMakeList.selectedIndex);

                m_CraneModel.UpdateOptions(PanelParameter.craneModelList.listText);
                m_CraneModel.LinkedSetInputField(PanelParameter.craneModelList.selectedIndex);

                m_BoomAngle.UpdateOptions(PanelParameter.boomAngle.listText);
                m_BoomAngle.LinkedSetInputField(PanelParameter.boomAngle.selectedIndex);

                m_BoomLength.UpdateOptions(PanelParameter.boomLength.listText);
                m_BoomLength.LinkedSetInputField(PanelParameter.boomLength.selectedIndex);

                m_JibLength.UpdateOptions(PanelParameter.jibLength.listText);
                m_JibLength.LinkedSetInputField(PanelParameter.jibLength.selectedIndex);

                m_JibOffset.UpdateOptions(PanelParameter.jibOffset.listText);
                m_JibOffset.LinkedSetInputField(PanelParameter.jibOffset.selectedIndex);

                m_UpperJibLength.UpdateOptions(PanelParameter.upperJibLength.listText);
                m_UpperJibLength.LinkedSetInputField(PanelParameter.upperJibLength.selectedIndex);

                m_MastLength.UpdateOptions(PanelParameter.mastLength.listText);
                m_MastLength.LinkedSetInputField(PanelParameter.mastLength.selectedIndex);
            }
           
            // The rows are rebuilt from the stored parameter in both modes, at the current page
            // offset.
            LoadCraneConfigItem(PanelParameter);
            // The initialized flag comes from the base class. It keeps the end-edit listeners from
            // being attached again on later replies.
            if (!initialized)
            {
                SetupInputFieldListeners();
                initialized = true;
            }
        }

        public override string GetURI()
        {
            return URILibrary.CraneConfiguration();
        }

        public override string GetCommandName()
        {
            return "CraneConfigurationMenuCommand";
        }

        /// <summary>
        /// Copies every editor value into PanelParameter and returns that same object, not a copy.
        /// The spinner opens only when CraneModel is not index 0.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            PanelParameter.primaryLoadChartToggle.value = SelectPrimaryLoadChart;
            PanelParameter.secondaryLoadChartToggle.value = SelectSecondaryLoadChart;
            PanelParameter.craneMakeList.selectedIndex = Filter;
            PanelParameter.craneModelList.selectedIndex = CraneModel;
            PanelParameter.boomAngle.selectedIndex = BoomAngle;
            PanelParameter.boomLength.selectedIndex = BoomLength;
            PanelParameter.jibLength.selectedIndex = JibLength;
            PanelParameter.jibOffset.selectedIndex = jibOffset;
            PanelParameter.upperJibLength.selectedIndex = UpperJibLength;
            PanelParameter.mastLength.selectedIndex = mastLength;
            if (CraneModel != 0)
            {
                OpenSpiningWheelThingy();
            }
            return PanelParameter;
        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        /// <summary>
        /// Used as the click callback of every row. It posts the chart request with a null third
        /// argument, then replaces the active menu with the lift simulation prefab loaded from
        /// Resources.
        /// </summary>
        private void OpenLoadChart(OpenLoadChartParameter parameterToSend)
        {
            CommLineOut.Instance.PostMenuToServer(URILibrary.OpenLoadChart(), parameterToSend, null);
            IXTELIXSceneManager.Instance.ActiveDialog.OverrideActiveMenu(Resources.Load("3DLP/LiftPlan/3DLPLiftSimulationPanel") as GameObject, false);
        }
        /// <summary>
        /// Resets the six dimension drop-downs to index 0. The make filter and crane model keep
        /// their values, and nothing is sent until the update button is pressed.
        /// </summary>
        public void ClearSelections()
        {
            m_BoomAngle.LinkedSetInputField(0);
            m_BoomLength.LinkedSetInputField(0);
            m_JibLength.LinkedSetInputField(0);
            m_JibOffset.LinkedSetInputField(0);
            m_UpperJibLength.LinkedSetInputField(0);
            m_MastLength.LinkedSetInputField(0);
        }

        /// <summary>
        /// Runs only once, guarded in UpdateMenu. Only the toggles, the make filter and the crane
        /// model react on end-edit. The other handlers are empty, so changes to the lengths, angle
        /// and offset wait for the update button.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            m_SelectPrimaryLoadChart.transform.OnEndEditListenerToToggle(OnSelectPrimaryLoadChartChanged, false);
            m_SelectSecondaryLoadChart.transform.OnEndEditListenerToToggle(OnSelectSecondaryLoadChartChanged, false);
            m_Filter.transform.OnEndEditListenerToEnumField(OnFilterChanged, false);
            m_CraneModel.transform.OnEndEditListenerToEnumField(OnCraneModelChanged, false);
            m_BoomLength.transform.OnEndEditListenerToEnumField(OnBoomLengthChanged, false);
            m_BoomAngle.transform.OnEndEditListenerToEnumField(OnBoomAngleChanged, false);
            m_JibLength.transform.OnEndEditListenerToEnumField(OnJibLengthChanged, false);
            m_JibOffset.transform.OnEndEditListenerToEnumField(OnJibOffsetChanged, false);
            m_UpperJibLength.transform.OnEndEditListenerToEnumField(OnUpperJibLengthChanged, false);
            m_MastLength.transform.OnEndEditListenerToEnumField(OnMastLengthChanged, false);
        }

        /// <summary>
        /// Sets the two toggles so they stay opposite, then runs UpdateMenu on the local parameter.
        /// That relocks the drop-downs and rebuilds the rows without contacting the server.
        /// </summary>
        private void OnSelectPrimaryLoadChartChanged()
        {
            PanelParameter.primaryLoadChartToggle.value = SelectPrimaryLoadChart;
            PanelParameter.secondaryLoadChartToggle.value = !SelectPrimaryLoadChart;
            UpdateMenu(PanelParameter);
        }
        /// <summary>
        /// Mirrors OnSelectPrimaryLoadChartChanged, with the secondary value as the source of both
        /// toggles.
        /// </summary>
        private void OnSelectSecondaryLoadChartChanged()
        {
            PanelParameter.primaryLoadChartToggle.value = !SelectSecondaryLoadChart;
            PanelParameter.secondaryLoadChartToggle.value = SelectSecondaryLoadChart;
            UpdateMenu(PanelParameter);
        }
        /// <summary>
        /// A change of make or model sends an update at once, so the server can return the narrowed
        /// lists.
        /// </summary>
        private void OnFilterChanged()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void OnCraneModelChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnBoomLengthChanged()
        {
            
        }
        private void OnBoomAngleChanged()
        {
           
        }
        private void OnJibLengthChanged()
        {
           
        }
        private void OnJibOffsetChanged()
        {
            
        }
        private void OnUpperJibLengthChanged()
        {
            
        }
        private void OnMastLengthChanged()
        {
            
        }

        /// <summary>
        /// Clamps the page window to the list before it builds rows. With 45 charts and 20 per
        /// page: index 40 gives start 40 and end 60, and the end is clamped to 45. Index 60 is past
        /// the count, so start becomes 45 - 20 = 25 and end 45. With 10 charts and index 20, the
        /// start goes to -10, is raised to 0, and the end is clamped to 10. An empty list builds no
        /// rows.
        /// </summary>
        private void LoadCraneConfigItem(CraneConfigurationMenuParameter parameter)
        {
            Utilities.DestroyObjectsInList(craneConfigItems);
            int startIndex = currentResultIndex;
            int endIndex = currentResultIndex + numResultsToShow; 
            if (startIndex > PanelParameter.loadChartList.Count)
            {
                startIndex = PanelParameter.loadChartList.Count - numResultsToShow;
                if (startIndex < 0)
                {
                    startIndex = 0;
                }
                endIndex = startIndex + numResultsToShow;
            }
            if (endIndex > PanelParameter.loadChartList.Count)
            {
                endIndex = PanelParameter.loadChartList.Count;
            }

            for (int i = startIndex; i < endIndex; i++)
            {
                // Each row is a new instance of a Resources prefab. Its CraneConfigItemData
                // supplies the text fields, the button and the background image.
                GameObject newCraneConfigItem = Instantiate(Resources.Load("3DLP/CraneConfigItem") as GameObject, lCDataTopBarProperties);
                CraneConfigItemData craneConfigItemInfo = newCraneConfigItem.GetComponent<CraneConfigItemData>();
                // The row data comes from PanelParameter, but the button below reads path and
                // fileName from the parameter argument. Every caller passes PanelParameter, so the
                // two match.
                craneConfigItemInfo.Boom.text = PanelParameter.loadChartList[i].boomDescription;
                craneConfigItemInfo.Jib.text = PanelParameter.loadChartList[i].jibDescription;
                craneConfigItemInfo.Base.text = PanelParameter.loadChartList[i].baseDescription;
                craneConfigItemInfo.Counterweight.text = PanelParameter.loadChartList[i].counterWeightDescription;
                craneConfigItemInfo.Range.text = PanelParameter.loadChartList[i].restrictionDescription;
                craneConfigItemInfo.Capacity.text = PanelParameter.loadChartList[i].capacityDescription;
                craneConfigItemInfo.ChartID.text = PanelParameter.loadChartList[i].chartIDDescription;

                // Each cell is sized to the matching title bar column after its text is set, so
                // the rows line up under the headers.
                SetWidthOfItem(craneConfigItemInfo.Boom.transform);
                SetWidthOfItem(craneConfigItemInfo.Jib.transform);
                SetWidthOfItem(craneConfigItemInfo.Base.transform);

                SetWidthOfItem(craneConfigItemInfo.Counterweight.transform);
                SetWidthOfItem(craneConfigItemInfo.Range.transform);
                SetWidthOfItem(craneConfigItemInfo.Capacity.transform);

                SetWidthOfItem(craneConfigItemInfo.ChartID.transform);

                craneConfigItemInfo.AssignButton(OpenLoadChart, parameter.loadChartList[i].path, parameter.loadChartList[i].fileName);

                // The shade is chosen from the absolute list index i, not the row's position on
                // the page. Even indices get the lighter grey.
                if (i % 2 == 0)
                {
                    craneConfigItemInfo.bgImage.color = new Color32(178, 178, 178, 255);
                }
                else
                {
                    craneConfigItemInfo.bgImage.color = new Color32(140, 140, 140, 255);
                }
                craneConfigItems.Add(newCraneConfigItem);
            }
            // Runs after all rows exist, so the newly created rows are included when colors are
            // applied.
            IXTELIXSceneManager.Instance.RTEAppearance.ApplyColors();
        }
        
        /// <summary>
        /// Copies the width of the title bar column whose name matches the cell's grandparent
        /// object, and keeps the cell's own height. The title bar is looked up by name on every
        /// call, and nothing changes if it is not found. A title bar without a child of that name
        /// makes Find return null.
        /// </summary>
        private void SetWidthOfItem(Transform itemObject)
        {
            GameObject titleBarParent = GameObject.Find("LCDataTitleBar");
            if (titleBarParent != null)
            {
                RectTransform boomRectTransform = itemObject.parent.parent.GetComponent<RectTransform>();
                RectTransform titleRectTransform = titleBarParent.transform.Find(boomRectTransform.name).GetComponent<RectTransform>();
                boomRectTransform.sizeDelta = new Vector2(titleRectTransform.sizeDelta.x, boomRectTransform.sizeDelta.y);
            }
        }

        /// <summary>
        /// Advances only when charts exist beyond the current page. With 45 charts and 20 per page,
        /// index 20 moves to 40 because 45 &gt; 40. At index 40 the check 45 &gt; 60 fails, and
        /// nothing changes, not even PageNumber.
        /// </summary>
        public void ShowNext20Results()
        {
            if (PanelParameter.loadChartList.Count > (currentResultIndex + numResultsToShow))
            {
                currentResultIndex = currentResultIndex + numResultsToShow;
                LoadCraneConfigItem(PanelParameter);
                PageNumber++;
            }
        }
        /// <summary>
        /// On the first page it returns early. Otherwise it steps back one page and clamps at 0, so
        /// index 10 with 20 per page goes to 0. PageNumber drops by one in either case.
        /// </summary>
        public void ShowPrevious20Results()
        {
            if (currentResultIndex == 0)
            {
                return;
            }
            currentResultIndex = currentResultIndex - numResultsToShow;
            if (currentResultIndex < 0)
            {
                currentResultIndex = 0;
            }
            PageNumber--;
            LoadCraneConfigItem(PanelParameter);
        }

        /// <summary>
        /// The division is between ints, so it truncates before CeilToInt runs. With 45 charts and
        /// 20 per page, maxPageNumber is 2. The page is clamped to the range 0 through
        /// maxPageNumber, and the start index becomes page times page size, here 40.
        /// LoadCraneConfigItem then clamps the window again.
        /// </summary>
        public void GoToPageNumber()
        {
            int maxPageNumber = Mathf.CeilToInt(PanelParameter.loadChartList.Count / numResultsToShow);
            if(PageNumber > maxPageNumber)
            {
                PageNumber = maxPageNumber;
            }
            if(PageNumber < 0)
            {
                PageNumber = 0;
            }
            currentResultIndex = numResultsToShow * PageNumber;
            LoadCraneConfigItem(PanelParameter);
        }

        /// <summary>
        /// Finds the scene's SearchProgressManager and opens its LoadingPanel. The panel shows a
        /// Cancel button, is set interactable and blocks raycasts. If no manager exists, it logs an
        /// error and leaves the panel closed, and the matching close call in UpdateMenu has no such
        /// guard.
        /// </summary>
        private void OpenSpiningWheelThingy()
        {
            SearchProgressManager spinningCircle = FindObjectOfType<SearchProgressManager>();
            if(spinningCircle == null)
            {
                Debug.LogError("Can't find the search progress manager.");
                return;
            }
            LoadingPanel loadingPanelScript = spinningCircle.GetComponent<LoadingPanel>();
            loadingPanelScript.OpenLoadingPanel("Updating Results", true, "Cancel");
            loadingPanelScript.SetInteractable(true);
            loadingPanelScript.SetBlocksRayCast(true);
        }
    }
}
