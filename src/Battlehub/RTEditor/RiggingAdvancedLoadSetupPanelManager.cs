/*
 * Drives a rigging setup panel where the user picks a load shape, sets its weight and dimensions,
 * and then moves on to rigging presets. A shape choice goes through CreateLoadDialogWarning, which
 * may ask for confirmation before CreateLoad clears the existing rigging and builds a default
 * load. OnLoadCreated then reads the new load's dimensions back into the panel. Later edits to the
 * input fields flow through the end-edit listeners into UpdateLoadModel and SetLoadWeight, which
 * resize or reweigh that load. Page navigation is a small state machine held in m_currentPage and
 * interpreted by LoadNextPage.
 */
using UnityEngine;
using UnityEngine.UI;
using Battlehub.RTCommon;
using System;

namespace Battlehub.RTEditor
{
	public class RiggingAdvancedLoadSetupPanelManager : PanelManager
	{
		private bool showSlingDimensions = true;
		private float loadWeight = 1000.0f;
		private int partsOfLine = 1;
		private float objectCenterY = 2.5f;

		/// <summary>
		/// Starts at its default value 0, which is PAGE_1_LoadWeightAndHeight; the Back and Next
		/// handlers step it by one and LoadNextPage decides what each value means.
		/// </summary>
		private RiggingPage m_currentPage;

		[SerializeField]
		GameObject TitleHeader;
		
		public GameObject CreateLoadSection;
		public GameObject LoadDimensionsSubSection;
		public GameObject RiggingPresetsSection;

		public Button BackButton;
		public Button NextButton;

		public Image boxImage;
		public Image cylImage;
		public Image sphereImage;

		[Header("Input Fields")]
		public BoolEditor m_ShowSlingDimensions;//show/hide sling dimensions in scene
		public FloatEditor LoadWeightEditor;

		public FloatEditor HookHeightEditor;//the height of the hook from the ground
		private float hookHeight = 0;
		public FloatEditor HeightEditor;//the height of the load object
		private float objectHeight = 0;
		public FloatEditor WidthEditor;//the width of the load object
		private float objectWidth = 0;
		public FloatEditor LengthEditor;//the length of the load object
		private float objectLength = 0;
		public FloatEditor DiameterEditor;//the diameter of the load object when its a cylinder or sphere
		private float objectDiameter = 0; 
		public IntEditor PartsOfLineEditor; //the number of straps that should be used

		/// <summary>
		/// The load built by this panel, or null before one exists; several methods use null here
		/// to skip work or to decide whether to warn.
		/// </summary>
		private GameObject createdLoad;

		public GameObject riggingEditLoadPanelPrefab;

		public float ObjectCenterY
		{
			get { return this.objectCenterY; }
			// Rounds to at most two decimals by formatting and parsing back, e.g. 1.2345 becomes
			// "1.23" and then 1.23; both steps use the current culture, so they stay consistent
			// with each other.
			set { this.objectCenterY = float.Parse(value.ToString("0.##")); }
		}

		public bool ShowSlingDimensions
		{
			// Persisted in PlayerPrefs, so the setting survives sessions, and the default is true
			// when no value has been saved.
			get { return PlayerPrefsUtil.GetBool("showSlingDimensions", true); }
			set { PlayerPrefsUtil.SetBool("showSlingDimensions", value); }
		}

		public float ObjectLength
		{
			get { return this.objectLength; }
			set { this.objectLength = float.Parse(value.ToString("0.##")); }
		}

		public float ObjectWidth
		{
			get { return this.objectWidth; }
			set { this.objectWidth = float.Parse(value.ToString("0.##")); }
		}

		public float ObjectHeight
		{
			get { return this.objectHeight; }
			set { this.objectHeight = float.Parse(value.ToString("0.##")); }
		}

		public float ObjectDiameter
		{
			get { return this.objectDiameter; }
			set { this.objectDiameter = float.Parse(value.ToString("0.##")); }
		}

		public int PartsOfLine
		{
			// Persisted under its own key; the field value 1 is only the fallback when nothing has
			// been saved yet.
			get { return PlayerPrefsUtil.GetInt("m_partsOfLine", this.partsOfLine); }
			set { PlayerPrefsUtil.SetInt("m_partsOfLine", value); }
		}

		private float LoadWeight
		{
			get { return this.loadWeight; }
			set { this.loadWeight = value; }
		}

		private float HookHeight
		{
			// Persisted like PartsOfLine; the default is 0 when nothing has been saved.
			get { return PlayerPrefsUtil.GetFloat("advancedLoadHookHeight", this.hookHeight); }
			set { PlayerPrefsUtil.SetFloat("advancedLoadHookHeight", value); }
		}

		public GameObject CreatedLoad
		{
			get { return this.createdLoad; }
			set { this.createdLoad = value; }
		}

		enum RiggingPage
		{
			PAGE_1_LoadWeightAndHeight = 0,
			PAGE_2_RiggingPresets = 1,
			MAX = 1
		}

		/// <summary>
		/// Binds each editor to one property through a selector lambda, a localization key and a
		/// fallback label. The editors then read and write this panel's values through those
		/// properties.
		/// </summary>
		public override void CreateProperties()
		{
			base.CreateProperties();

			BHPropertyUtil.CreateProperty(this.m_ShowSlingDimensions, this, x => x.ShowSlingDimensions, this.m_localization, "ID_RTEditor_EditLoadPanel_ShowSlingDimensions", "Show Sling Dimensions:");
			BHPropertyUtil.CreateProperty(this.LoadWeightEditor, this, x => LoadWeight, this.m_localization, "ID_RTEditor_EditLoadPanel_LoadWeight", "Load Weight:");
			BHPropertyUtil.CreateProperty(this.HeightEditor, this, x => x.ObjectHeight, this.m_localization, "ID_RTEditor_EditLoadPanel_ObjectHeight", "Object Height:");
			BHPropertyUtil.CreateProperty(this.WidthEditor, this, x => x.ObjectWidth, this.m_localization, "ID_RTEditor_EditLoadPanel_ObjectWidth", "Object Width:");
			BHPropertyUtil.CreateProperty(this.LengthEditor, this, x => x.ObjectLength, this.m_localization, "ID_RTEditor_EditLoadPanel_ObjectLength", "Object Length:");
			BHPropertyUtil.CreateProperty(this.DiameterEditor, this, x => x.ObjectDiameter, this.m_localization, "ID_RTEditor_EditLoadPanel_ObjectDiameter", "Object Diameter:");
			BHPropertyUtil.CreateProperty(this.PartsOfLineEditor, this, x => x.PartsOfLine, this.m_localization, "ID_RTEditor_EditLoadPanel_PartsOfLine", "Parts of Line:");
			BHPropertyUtil.CreateProperty(this.HookHeightEditor, this, x => HookHeight, this.m_localization, "ID_RTEditor_EditLoadPanel_HookHeight", "Hook Height:");
		}

		/// <summary>
		/// The properties must be bound before listeners are attached, and ClearPanel runs before
		/// the labels refresh. The panel then opens on the create-load section with the presets
		/// section hidden.
		/// </summary>
		public override void Init()
		{
			base.Init();
			// Converts the starting weight in place once per Init, before the editor is bound to
			// it.
			LoadWeight = LoadWeight.ConvertWeight(false);
			CreateProperties();
			SetupInputFieldListeners();
			ClearPanel();

			BHPropertyUtil.UpdateLabels();

			this.CreateLoadSection.SetActive(true);
			this.RiggingPresetsSection.SetActive(false);

			return;
		}

		public void OnDestroy()
		{
			// Skipped during app quit or scene change, so that LoadPickPointManager.Instance is
			// not touched while objects are being torn down.
			if (Utilities.appIsQuitting || Utilities.changingScenes)
				return;
			LoadPickPointManager.Instance.ShowMeasurementDisplays(false);
		}

		public override void ClearPanel()
		{
			base.ClearPanel();
			SetAllEditorsActive(false);
			TitleHeader.SetActive(true);
		}

		public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
		{
			base.UpdatePanel(_objectDataDisplay);
			UpdateActiveEditors();
			UpdateEditorValues();
		}

		public void ChangeActiveEditors()
		{
			ClearPanel();
			base.UpdateActiveEditors();
		}

		private void SetAllEditorsActive(bool bActive)
		{

		}

		public override void UpdateEditorValues(bool bTransformOnly = false)
		{
			base.UpdateEditorValues(bTransformOnly);
		}

		/// <summary>
		/// Dimension fields all route to UpdateLoadModel, which pushes every dimension at once
		/// rather than only the one that changed.
		/// </summary>
		public override void SetupInputFieldListeners()
		{
			base.SetupInputFieldListeners();
			BHPropertyUtil.OnEndEditListenerToToggle(this.m_ShowSlingDimensions.transform, OnShowSlingDimensionsChanged);
			BHPropertyUtil.OnEndEditListenerToIF(this.LoadWeightEditor.transform, SetLoadWeight);
			BHPropertyUtil.OnEndEditListenerToIF(this.HeightEditor.transform, UpdateLoadModel);
			BHPropertyUtil.OnEndEditListenerToIF(this.WidthEditor.transform, UpdateLoadModel);
			BHPropertyUtil.OnEndEditListenerToIF(this.LengthEditor.transform, UpdateLoadModel);
			BHPropertyUtil.OnEndEditListenerToIF(this.DiameterEditor.transform, UpdateLoadModel);
		}

		/// <summary>
		/// Resets the hook and rigging, the pick points and the factory state before the new
		/// default shape is built, so nothing from the previous load carries over.
		/// </summary>
		private void CreateLoad(PossibleShapes newMode)
		{
			Rigging.RiggingController.Instance.DeleteActiveHookAndRigging();
			LoadPickPointManager.Instance.ClearAll();//reset the pickpoint manager
			RiggingComponentFactory.Instance.ClearFactoryVariables();//reset the factory;
			ToggleLoadImage(newMode);
			switch(newMode)
			{
				case PossibleShapes.Box:
					new LoadSettingsIO().CreateDefaultBox();
					break;
				case PossibleShapes.ConstrBuilding:
					new LoadSettingsIO().CreateDefaultBuilding();
					break;
				case PossibleShapes.Beam:
					new LoadSettingsIO().CreateDefaultBeam();
					break;
				case PossibleShapes.LatticeSection:
					new LoadSettingsIO().CreateDefaultLattice();
					break;
				case PossibleShapes.TiltUpPanel:
					new LoadSettingsIO().CreateDefaultPanel();
					break;
				case PossibleShapes.ZCylinder:
					new LoadSettingsIO().CreateDefaultZCylinder();
					break;
				case PossibleShapes.Cylinder:
					new LoadSettingsIO().CreateDefaultCylinder();
					break;
				case PossibleShapes.Sphere:
					new LoadSettingsIO().CreateDefaultSphere();
					break;
				// Builds a default box first, then opens the object selection panel in the overlay
				// and returns early, so OnLoadCreated is not scheduled for this shape.
				case PossibleShapes.Custom:

					new LoadSettingsIO().CreateDefaultBox();
					GameObject customObjectMenu = Instantiate(Resources.Load("SelectDTOPanel") as GameObject, IXTELIXSceneManager.Instance.RDMenuDialog.OverlayContentPanel);	

					
					GlobalSettings.SetOverlayContentActive(true);
					return;
			}

			// OnLoadCreated is handed to FunctionDelayer along with a predicate that is true while
			// no LoadLogic is found in the scene. OnLoadCreated itself expects a LoadLogic to
			// exist when it runs.
			FunctionDelayer.Instance.DelayFunctionUntil(OnLoadCreated, () => {
				return FindObjectOfType<LoadLogic>() == null;
				});
		}

		/// <summary>
		/// Hides all three preview images and then shows exactly one. Cylinder and ZCylinder use
		/// the cylinder image, Sphere uses the sphere image, and every other shape, Custom
		/// included, falls back to the box image.
		/// </summary>
		private void ToggleLoadImage(PossibleShapes mode)
		{
			boxImage.enabled = false;
			cylImage.enabled = false;
			sphereImage.enabled = false;
			if(mode == PossibleShapes.Cylinder || mode == PossibleShapes.ZCylinder)
			{
				cylImage.enabled = true;
			}
			else if (mode == PossibleShapes.Sphere)
			{
				sphereImage.enabled = true;
			}
			else
			{
				boxImage.enabled = true;
			}
		}

		/// <summary>
		/// Takes the first LoadLogic in the scene as the created load, gives it the panel's weight,
		/// and copies its measured dimensions back into the panel. The dimensions pass through the
		/// rounding setters. The load's bottom is then set to 0, and UpdateFieldVisibility enables
		/// Next because CreatedLoad is now set.
		/// </summary>
		public void OnLoadCreated()
		{
			CreatedLoad = FindObjectOfType<LoadLogic>().gameObject;
			CreatedLoad.GetComponent<LoadLogic>().Weight = loadWeight.ConvertIfLbs();

			ObjectInfo objectInfo = new ObjectInfo();
			objectInfo.Init(CreatedLoad);

			ObjectLength = objectInfo.ObjectLength.ConvertMetrics(true);
			ObjectWidth = objectInfo.ObjectWidth.ConvertMetrics(true);
			ObjectHeight = objectInfo.ObjectHeight.ConvertMetrics(true);
			ObjectDiameter = objectInfo.ObjectDiameter.ConvertMetrics(true);

			objectInfo.SetObjectBottom(0.0f);

			UpdateFieldVisibility();
		}

		/// <summary>
		/// A confirmation is only asked for when some BaseLogic already exists but this panel has
		/// not created a load yet. If RDMenuDialog is null in that case, nothing happens.
		/// </summary>
		private void CreateLoadDialogWarning(PossibleShapes mode)
		{
			if (FindObjectOfType<BaseLogic>() != null && CreatedLoad == null)
			{
				RiggingMenuDialog rigDialog = IXTELIXSceneManager.Instance.RDMenuDialog;
				if (null != rigDialog)
				{
					GlobalDialogs.CustomWarningDialog("Warning!", "Your current rigging design will be cleared if you proceed.", () =>
					{
						CreateLoad(mode);
					}, () =>
					{
						this.Cancel();
					}, "AdvancedLoadSetupOverwriteWarning");
				}
			}
			else
			{
				// On the direct path, pre-engineered rigging is switched off before the load is
				// built.
				Rigging.RiggingController.Instance.PreEngineeredRiggingActive = false;
				CreateLoad(mode);
			}
		}

		private void Cancel()
		{

		}

		/// <summary>
		/// Each ChangeInto method only picks a shape and goes through the same warning-and-create
		/// path.
		/// </summary>
		private void ChangeInto3DObject()
		{
			this.CreateLoadDialogWarning(PossibleShapes.Custom);
		}

		private void ChangeIntoBox()
		{
			this.CreateLoadDialogWarning(PossibleShapes.Box);
		}

		private void ChangeIntoZCylinder()
		{
			this.CreateLoadDialogWarning(PossibleShapes.ZCylinder);
		}

		private void ChangeIntoCylinder()
		{
			this.CreateLoadDialogWarning(PossibleShapes.Cylinder);
		}

		private void ChangeIntoSphere()
		{
			this.CreateLoadDialogWarning(PossibleShapes.Sphere);
		}

		private void ChangeIntoBuilding()
		{
			this.CreateLoadDialogWarning(PossibleShapes.ConstrBuilding);
		}

		private void ChangeIntoBeam()
		{
			this.CreateLoadDialogWarning(PossibleShapes.Beam);
		}

		private void ChangeIntoLattice()
		{
			this.CreateLoadDialogWarning(PossibleShapes.LatticeSection);
		}

		private void ChangeIntoPanel()
		{
			this.CreateLoadDialogWarning(PossibleShapes.TiltUpPanel);
		}

		/// <summary>
		/// Applies the page index after Back or Next has changed it. Page 1 enables Next only when
		/// a load exists and disables Back. Page 2 enables both buttons and swaps the visible
		/// section.
		/// </summary>
		private void LoadNextPage()
		{
            if (m_currentPage == RiggingPage.PAGE_1_LoadWeightAndHeight)
			{
				this.NextButton.interactable = this.CreatedLoad != null ? true : false;
				this.BackButton.interactable = false;
                this.CreateLoadSection.SetActive(true);
				this.RiggingPresetsSection.SetActive(false);

				UpdateFieldVisibility();
			}
			else if (m_currentPage == RiggingPage.PAGE_2_RiggingPresets)
			{
				this.NextButton.interactable = true;
				this.BackButton.interactable = true;
				this.CreateLoadSection.SetActive(false);
				this.RiggingPresetsSection.SetActive(true);
			}
			else 
			{
				// Stepping past page 2 hands control to the rigging details menu, and
				// m_currentPage keeps its out-of-range value. Stepping below page 1, e.g. pressing
				// Back from 0 to get -1, resets the index to 0, and the visible sections stay as
				// they were.
				if(m_currentPage > RiggingPage.PAGE_2_RiggingPresets)
				{
					IXTELIXSceneManager.Instance.RDMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS;
                }
				else if (m_currentPage < RiggingPage.PAGE_1_LoadWeightAndHeight)
				{
					m_currentPage = RiggingPage.PAGE_1_LoadWeightAndHeight;
				}
			}

			BHPropertyUtil.UpdateLabels();
		}

		/// <summary>
		/// With no load it only hides the diameter field. Otherwise it enables Next and shows the
		/// editors that fit the load's shape: diameter alone for spheres, diameter and height for
		/// both cylinder kinds, and height, width and length for every other shape.
		/// </summary>
		void UpdateFieldVisibility()
		{
			if (this.CreatedLoad == null)
			{
				this.DiameterEditor.gameObject.SetActive(false);
				return;
			}

			this.NextButton.interactable = true;

			LoadDimensionsSubSection.SetActive(true);

			PossibleShapes mode = this.CreatedLoad.GetComponent<BaseLogic>().MyShape;

			switch (mode)
			{
				case PossibleShapes.Sphere:
					this.DiameterEditor.gameObject.SetActive(true);
					this.HeightEditor.gameObject.SetActive(false);
					this.WidthEditor.gameObject.SetActive(false);
					this.LengthEditor.gameObject.SetActive(false);
					break;
				case PossibleShapes.Cylinder:
				case PossibleShapes.ZCylinder:
					this.DiameterEditor.gameObject.SetActive(true);
					this.HeightEditor.gameObject.SetActive(true);
					this.WidthEditor.gameObject.SetActive(false);
					this.LengthEditor.gameObject.SetActive(false);
					break;
				//default to box
				default:
					this.DiameterEditor.gameObject.SetActive(false);
					this.HeightEditor.gameObject.SetActive(true);
					this.WidthEditor.gameObject.SetActive(true);
					this.LengthEditor.gameObject.SetActive(true);
					break;
			}
			BHPropertyUtil.UpdateLabels();
		}

		private void BackButtonOnClick()
		{
			this.m_currentPage--;

			this.LoadNextPage();
		}

		private void NextButtonOnClick()
		{
			this.m_currentPage++;

			this.LoadNextPage();
		}

		/// <summary>
		/// Resizes the load by creating a temporary edit-load panel from the prefab. It copies this
		/// panel's dimensions into it, with height also used as ObjectSize, asks it to apply the
		/// size, and then destroys the temporary object.
		/// </summary>
		private void UpdateLoadModel()
		{
			if (null == this.CreatedLoad)
			{
				return;
			}

			GameObject tempObjectToGetEditor = Instantiate(riggingEditLoadPanelPrefab, null);
			RiggingEditLoadPanelManager tempEditLoadPanel = tempObjectToGetEditor.GetComponent<RiggingEditLoadPanelManager>();

			tempEditLoadPanel.Init(this.CreatedLoad);
			tempEditLoadPanel.ObjectLength = this.ObjectLength;
			tempEditLoadPanel.ObjectWidth = this.ObjectWidth;
			tempEditLoadPanel.ObjectHeight = this.ObjectHeight;
			tempEditLoadPanel.ObjectDiameter = this.ObjectDiameter;
			tempEditLoadPanel.ObjectSize = this.ObjectHeight;
			tempEditLoadPanel.RemoteUpdateSize();
			Utilities.DestroyObject(tempObjectToGetEditor);
			
			LoadLogic logic = this.CreatedLoad.GetComponent<LoadLogic>();
			// After resizing, the bottom is put back at 0 and the centre of gravity is moved to
			// the load's own position, so both follow the new size.
			tempEditLoadPanel.ObjectBottom = 0.0f;
			tempEditLoadPanel.SetObjectBottom();
			logic.MyCenterOfGravity.transform.position = CreatedLoad.transform.position;

			this.UpdateFieldVisibility();
        }

		private void SetHookHeight()
		{
			this.HookHeight.ConvertIfFeet();
		}

		/// <summary>
		/// Does nothing until a load exists. It reads the field that the weight editor writes
		/// through LoadWeight and converts it with ConvertIfLbs before storing it on the load.
		/// </summary>
		private void SetLoadWeight()
		{
			if (null == this.CreatedLoad)
			{
				return;
			}

			this.CreatedLoad.GetComponent<LoadLogic>().Weight = this.loadWeight.ConvertIfLbs();
		}

		/// <summary>
		/// Reads the persisted setting, which the toggle editor writes through ShowSlingDimensions,
		/// and passes it to the factory.
		/// </summary>
		private void OnShowSlingDimensionsChanged()
		{
			RiggingComponentFactory.Instance.ShowSlingDimensions(this.ShowSlingDimensions);
		}
	}
}
