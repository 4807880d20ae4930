/*
 * Runs the crane configuration panel. Its eight dropdowns and two load-chart toggles are filled
 * from a CraneConfigurationMenuParameter delivered through SettingsChanged. GetUpdatedParameter
 * writes the user's edits back into that same object for sending. The load-chart list is shown a
 * page at a time: currentResultIndex and numResultsToShow pick the slice that LoadCraneConfigItem
 * hands to the list view. Its binder, PopulateLoadChart, fills each row and wires the row's button
 * to OpenLoadChart. A wait dialog opened on enable or on a model change stays up until the next
 * UpdateMenu closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NovaSamples.UIControls;
using static BackendUIModel;
using Nova;

namespace NovaEditors
{
	public class _3DLPCraneConfigurationManager : Battlehub.RTEditor.NetworkedPanelManager
	{

		#region Class Variables
		TextField[] textFields;
		private CraneConfigurationMenuParameter panelParameter;
		/// <summary>
		/// The parameter is created empty on first read, so code that runs before the first
		/// UpdateMenu does not get null. UpdateMenu replaces it with the received object.
		/// </summary>
		private CraneConfigurationMenuParameter PanelParameter { get => panelParameter ?? (panelParameter = new CraneConfigurationMenuParameter()); set => panelParameter = value; }

		/// <summary>
		/// This holds only the latest wait dialog, because each OpenSpiningWheelThingy call
		/// replaces the reference.
		/// </summary>
		DialogPopUp dialogPop;

		#endregion

		#region Attributes
		[Header("Menu Sub Sections")]
		//section Attributes
		#region Information
		[SerializeField] Transform InformationSection;
		[Header("Information 1")]
		[SerializeField] BoolEditor SelectPrimaryLoadChart;
		[SerializeField] BoolEditor SelectSecondaryLoadChart;
		[SerializeField] DropDownEditor Filter;
		[SerializeField] DropDownEditor CraneModel;

		[SerializeField] Transform InformationSection1;
		[Header("Information 2")]
		[SerializeField] DropDownEditor BoomLength;
		[SerializeField] DropDownEditor BoomAngle;
		[SerializeField] DropDownEditor JibLength;

		[SerializeField] Transform InformationSection2;
		[SerializeField] Transform InformationSection3;
		[Header("Information 3")]
		[SerializeField] DropDownEditor JibOffset;
		[SerializeField] DropDownEditor UpperJibLength;
		[SerializeField] DropDownEditor MastLength;
		#endregion
		#region Load Chart
		[SerializeField] Transform LoadChartSection;
		[Header("Load Chart")]
		[SerializeField] ListView LoadChartParent;
		[SerializeField] UIBlock ChartHeader;
		[SerializeField] Scroller ChartScroller;

		[SerializeField] Transform LoadChartSection1;
		[Header("Paging")]
		[SerializeField] NumberEditor PageNumber;
		[SerializeField] Button prevResultsButton;
		[SerializeField] Button nextResultsButton;
		[SerializeField] Button goToPageNumber;
		/// <summary>
		/// This is the page size, and the inspector keeps it at 10 or more. currentResultIndex is
		/// the list index of the first row shown and moves in steps of this size.
		/// </summary>
		[SerializeField, Min(10)] private int numResultsToShow = 20;
		private int currentResultIndex = 0;
		#endregion
		#region Menu Buttons
		[SerializeField] Transform LoadChartSection2;
		[Header("Buttons")]
		[SerializeField] Button CloseButton;
		[SerializeField] Button BackButton;
		#endregion
		#endregion

		#region Unity Functions

		private void Awake()
		{
			// Awake runs once per object, so the binder is not added again when the panel is
			// re-enabled.
			LoadChartParent.AddDataBinder<LoadChartModel, CraneConfigVisuals>(PopulateLoadChart);
		}

		private void OnEnable()
		{
			textFields = GetComponentsInChildren<TextField>(true);

			CommLineOut.PostToServerComplete += RequestServerUpdate;
			CraneConfigurationMenuCommand.SettingsChanged += UpdateMenu;
			ChartScroller.ScrollbarHidden += ResizeChartHeader;
			SetupInputFieldListeners();

			// The request comes after the SettingsChanged handler is attached, so the reply
			// reaches UpdateMenu, which closes the wait dialog opened below.
			RequestServerUpdate();

			prevResultsButton.Clicked += ShowPrevious20Results;
			nextResultsButton.Clicked += ShowNext20Results;
			goToPageNumber.Clicked += GoToPageNumber;
			CloseButton.Clicked += CloseMenu;
			BackButton.Clicked += PreviousPanel.LoadMenu;

			TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

			OpenSpiningWheelThingy();
		}

		private void OnDisable()
		{
			CraneConfigurationMenuCommand.SettingsChanged -= UpdateMenu;
			ChartScroller.ScrollbarHidden -= ResizeChartHeader;
			RemoveInputFieldListeners();

			CommLineOut.PostToServerComplete -= RequestServerUpdate;

			prevResultsButton.Clicked -= ShowPrevious20Results;
			nextResultsButton.Clicked -= ShowNext20Results;
			goToPageNumber.Clicked -= GoToPageNumber;
			CloseButton.Clicked -= CloseMenu;
			BackButton.Clicked -= PreviousPanel.LoadMenu;

			TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
		}

		#endregion

		#region InputField Functions
		public override void SetupInputFieldListeners()
		{
			SelectPrimaryLoadChart.ValueChanged += OnSelectPrimaryLoadChartChanged;
			SelectSecondaryLoadChart.ValueChanged += OnSelectSecondaryLoadChartChanged;
			Filter.ValueChanged += SendUpdatesAtEndOfFrame;
			CraneModel.ValueChanged += SendUpdatesAtEndOfFrame;
			BoomLength.ValueChanged += SendUpdatesAtEndOfFrame;
			BoomAngle.ValueChanged += SendUpdatesAtEndOfFrame;
			JibLength.ValueChanged += SendUpdatesAtEndOfFrame;
			JibOffset.ValueChanged += SendUpdatesAtEndOfFrame;
			UpperJibLength.ValueChanged += SendUpdatesAtEndOfFrame;
			MastLength.ValueChanged += SendUpdatesAtEndOfFrame;
			PageNumber.ValueChanged += GoToPageNumber;
		}
		public void RemoveInputFieldListeners()
		{
			SelectPrimaryLoadChart.ValueChanged -= OnSelectPrimaryLoadChartChanged;
			SelectSecondaryLoadChart.ValueChanged -= OnSelectSecondaryLoadChartChanged;
			Filter.ValueChanged -= SendUpdatesAtEndOfFrame;
			CraneModel.ValueChanged -= SendUpdatesAtEndOfFrame;
			BoomLength.ValueChanged -= SendUpdatesAtEndOfFrame;
			BoomAngle.ValueChanged -= SendUpdatesAtEndOfFrame;
			JibLength.ValueChanged -= SendUpdatesAtEndOfFrame;
			JibOffset.ValueChanged -= SendUpdatesAtEndOfFrame;
			UpperJibLength.ValueChanged -= SendUpdatesAtEndOfFrame;
			MastLength.ValueChanged -= SendUpdatesAtEndOfFrame;
			PageNumber.ValueChanged -= GoToPageNumber;
		}

		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			if (dialogPop != null)
			{
				dialogPop.Close();
			}
			PanelParameter = (CraneConfigurationMenuParameter)_abstractParameter;
			// The primary toggle is set as the inverse of the secondary flag, so exactly one
			// toggle shows selected whatever primaryLoadChartToggle holds.
			SelectPrimaryLoadChart.SetValue(!PanelParameter.secondaryLoadChartToggle.value);
			SelectSecondaryLoadChart.SetValue(PanelParameter.secondaryLoadChartToggle.value);
			// hide is true when the secondary chart is off. Only then are the eight dropdowns
			// editable and refilled; otherwise they keep their last options and values.
			bool hide = !PanelParameter.secondaryLoadChartToggle.value;
			{//Information Section 1
				Filter.Interactable = hide;
				CraneModel.Interactable = hide;

				//Information Section 2
				BoomAngle.Interactable = hide;
				BoomLength.Interactable = hide;
				JibLength.Interactable = hide;

				//Information Section 3
				JibOffset.Interactable = hide;
				UpperJibLength.Interactable = hide;
				MastLength.Interactable = hide;
				if (hide)
				{
					//Information Section 1
					Filter.SetOptions(PanelParameter.craneMakeList.listValues);
					Filter.SetValue(PanelParameter.craneMakeList.selectedIndex);
					CraneModel.SetOptions(PanelParameter.craneModelList.listText);
					CraneModel.SetValue(PanelParameter.craneModelList.selectedIndex);

					//Information Section 2
					BoomAngle.SetOptions(PanelParameter.boomAngle.listText);
					BoomAngle.SetValue(PanelParameter.boomAngle.selectedIndex);
					BoomLength.SetOptions(PanelParameter.boomLength.listText);
					BoomLength.SetValue(PanelParameter.boomLength.selectedIndex);
					JibLength.SetOptions(PanelParameter.jibLength.listText);
					JibLength.SetValue(PanelParameter.jibLength.selectedIndex);

					//Information Section 3
					JibOffset.SetOptions(PanelParameter.jibOffset.listText);
					JibOffset.SetValue(PanelParameter.jibOffset.selectedIndex);
					UpperJibLength.SetOptions(PanelParameter.upperJibLength.listText);
					UpperJibLength.SetValue(PanelParameter.upperJibLength.selectedIndex);
					MastLength.SetOptions(PanelParameter.mastLength.listText);
					MastLength.SetValue(PanelParameter.mastLength.selectedIndex);
				}
			}

			// The page is rebuilt from the existing currentResultIndex, so a newly received list
			// opens on the same page.
			LoadCraneConfigItem(PanelParameter);

			// Listeners are registered afresh on the first update while the flag is still unset.
			if (!initialized)
			{
				RemoveInputFieldListeners();
				SetupInputFieldListeners();
				initialized = true;
			}

			HideFieldVisuals();
		}

        #endregion


        #region Load Chart
        private void LoadCraneConfigItem(CraneConfigurationMenuParameter parameter)
		{
			// index1 is the first row and index2 is one past the last. With 45 items, 20 per page
			// and currentResultIndex 40, index1 is 40 and index2 is 60, cut to 45 below, so rows
			// 40 to 44 show. An index1 equal to the count gives an empty page.
			int index1 = currentResultIndex, index2 = currentResultIndex + numResultsToShow;

			// When the start lies past the end, it is pulled back one page from the end; with 15
			// items and 20 per page it is held at 0.
			if (index1 > PanelParameter.loadChartList.Count)
			{
				index1 = Math.Max(0, PanelParameter.loadChartList.Count - numResultsToShow);
				index2 = index1 + numResultsToShow;
			}
			if (index2 >= PanelParameter.loadChartList.Count)
			{
				index2 = PanelParameter.loadChartList.Count;
			}
			// The count checks read PanelParameter and the range comes from parameter. Every
			// caller passes PanelParameter, so both name the same list.
			List<LoadChartModel> pageList = parameter.loadChartList.GetRange(index1, index2 - index1);

			LoadChartParent.SetDataSource(pageList);
		}

		private void PopulateLoadChart(Data.OnBind<LoadChartModel> evt, CraneConfigVisuals target, int index)
		{
			// index is the row's position within the current page slice, not within the full list.
			target.PopulateChartData(evt.UserData);
			target.SetRowColor(index);
			// The row button gets OpenLoadChart together with this entry's path and file name.
			target.AssignButtonOnClick(OpenLoadChart, evt.UserData.path, evt.UserData.fileName);
		}

		void ResizeChartHeader(bool scrollbarIsHidden)
		{
			// The header is made wider when the scrollbar is hidden and narrower when it shows.
			ChartHeader.Size.X.Value = scrollbarIsHidden ? 1430 : 1415;
		}

		private void OpenLoadChart(OpenLoadChartParameter parameterToSend)
		{
			// The post is sent before the lift simulation menu loads.
			CommLineOut.Instance.PostMenuToServer(URILibrary.OpenLoadChart(), parameterToSend);
			GlobalSettings.MenuData.LiftSimulation.LoadMenu();
		}

		private void SetWidthOfItem(Transform itemObject)
		{
			// The title bar is looked up by name on each call, and nothing changes if it is
			// absent. The row's grandparent takes the width of the title-bar child with the same
			// name and keeps its own height.
			GameObject titleBarItem = GameObject.Find("LCDataTitleBar");

			if (titleBarItem != null)
			{
				RectTransform resultItemBlockRect = itemObject.parent.parent.GetComponent<RectTransform>();
				RectTransform titleItemBlockRect = titleBarItem.transform.Find(resultItemBlockRect.name).GetComponent<RectTransform>();
				resultItemBlockRect.sizeDelta = new Vector2(titleItemBlockRect.sizeDelta.x, resultItemBlockRect.sizeDelta.y);
			}
		}

		public void ShowNext20Results()
		{
			// The index advances only when items lie beyond the current page. With 45 items and 20
			// per page, index 20 moves to 40, but index 40 stays because 45 is not above 60.
			if (PanelParameter.loadChartList.Count > currentResultIndex + numResultsToShow)
			{
				currentResultIndex += numResultsToShow;
				LoadCraneConfigItem(PanelParameter);
				PageNumber.SetValue(PageNumber.GetValue() + 1);
			}
		}

		public void ShowPrevious20Results()
		{
			// On the first page nothing changes. Otherwise the index drops one page, is held at 0,
			// and the page number falls by one before the rows reload.
			if (currentResultIndex == 0)
			{
				return;
			}
			currentResultIndex -= numResultsToShow;
			if (currentResultIndex < 0)
			{
				currentResultIndex = 0;
			}
			PageNumber.SetValue(PageNumber.GetValue() - 1);
			LoadCraneConfigItem(PanelParameter);
		}

		public void GoToPageNumber()
		{
			// Pages count from 0 here. The count is divided as integers before rounding, so with
			// 45 items and 20 per page the limit is 2, and page 2 starts at index 40. The entered
			// page is held between 0 and that limit.
			int limit = Mathf.CeilToInt(PanelParameter.loadChartList.Count / numResultsToShow);
			if (PageNumber.GetValue() > limit)
			{
				PageNumber.SetValue(limit);
			}
			if (PageNumber.GetValue() < 0)
			{
				PageNumber.SetValue(0);
			}
			currentResultIndex = numResultsToShow * PageNumber.GetIntValue();
			LoadCraneConfigItem(PanelParameter);
		}

		#endregion
		#region Parameter Functions
		void OpenSpiningWheelThingy()
		{
			// The reference is kept so that UpdateMenu can close this dialog once new settings
			// arrive.
			dialogPop = DialogPopUp.CreateNew("Updating Results", "Getting Results")
				.HideDoNotShow()
				.SetWidth(400);
		}


		public override string GetURI()
		{
			return URILibrary.CraneConfiguration();
		}

		public override string GetCommandName()
		{
			return "CraneConfigurationMenuCommand";
		}

		public override AbstractParameter GetUpdatedParameter()
		{
			// The editors' state is written into the shared parameter object, and that object is
			// returned rather than a copy. Item1 of each dropdown value serves as its index.
			PanelParameter.primaryLoadChartToggle.value = SelectPrimaryLoadChart.GetValue();
			PanelParameter.secondaryLoadChartToggle.value = SelectSecondaryLoadChart.GetValue();

			PanelParameter.craneMakeList.selectedIndex = Filter.GetValue().Item1;
			PanelParameter.craneModelList.selectedIndex = CraneModel.GetValue().Item1;
			PanelParameter.boomAngle.selectedIndex = BoomAngle.GetValue().Item1;
			PanelParameter.boomLength.selectedIndex = BoomLength.GetValue().Item1;
			PanelParameter.jibLength.selectedIndex = JibLength.GetValue().Item1;
			PanelParameter.jibOffset.selectedIndex = JibOffset.GetValue().Item1;
			PanelParameter.upperJibLength.selectedIndex = UpperJibLength.GetValue().Item1;
			PanelParameter.mastLength.selectedIndex = MastLength.GetValue().Item1;
			// A model index other than 0 opens the wait dialog, and the next UpdateMenu closes it.
			if (CraneModel.GetValue().Item1 != 0)
			{
				OpenSpiningWheelThingy();
			}
			return PanelParameter;
		}
        #endregion

        #region Other Functions
        private void HideFieldVisuals()
		{
			foreach (TextField textField in textFields)
			{
				textField.HideAllVisuals();
			}
		}
		private void OnSelectPrimaryLoadChartChanged()
		{
			// The primary flag is taken from the editor and the secondary flag set to its
			// opposite. UpdateMenu then redraws and sets whether the dropdowns are editable.
			PanelParameter.primaryLoadChartToggle.value = SelectPrimaryLoadChart;
			PanelParameter.secondaryLoadChartToggle.value = !SelectPrimaryLoadChart;
			UpdateMenu(PanelParameter);
		}
		private void OnSelectSecondaryLoadChartChanged()
		{
            PanelParameter.primaryLoadChartToggle.value = !SelectSecondaryLoadChart;
            PanelParameter.secondaryLoadChartToggle.value = SelectSecondaryLoadChart;
            UpdateMenu(PanelParameter);
		}
		private void CloseMenu()
		{
			// Destroying an active GameObject runs OnDisable, which detaches this panel's
			// handlers.
			IXTELIXSceneManager.Instance.LPMenuDialogNova.CloseFullScreenMenu();
			Destroy(this.gameObject);
		}
		#endregion
	}

}
