/*
 * Runs the print capture panel. The user picks a background (white or the normal sky and terrain)
 * and an image type (lift plan shows ground objects, rigging design hides them), and both choices
 * are sent to the server. UpdateMenu turns the server's image counter into a label and button
 * states. Once the counter passes the maximum, the scene is restored and the print page button is
 * enabled. Taking a screenshot hands the parameter to PrintManager, hides the grid text and
 * deactivates this panel. OnDestroy puts the sky, terrain, grid text and overlay back.
 */
using Battlehub.RTEditor;
using UnityEngine;
using Nova;
using AlmostEngine.Screenshot;
using AlmostEngine.Examples;
using NovaSamples.UIControls;

namespace NovaEditors
{
	public class _3DLPPrintCaptureManager : NetworkedPanelManager
	{
		[Header("Menu Sub Sections")]
		[SerializeField] private Transform TiltUpLiftSection;

		[Header("Tilt Up Lift")]
		[SerializeField] private DropDownEditor Background;
		[SerializeField] private DropDownEditor ImageType;

		[Header("Menu Buttons")]
		[SerializeField] private TextBlock imageCountText;
		[SerializeField] private Button TakeScreenShot;
		[SerializeField] private Button BackButton;
		[SerializeField] private Button OpenPrintButton;

		/// <summary>
		/// The values follow the dropdown indices: ChangeBackground treats index 0 (White) as the
		/// white background, and ChangeImageType compares against LiftPlan.
		/// </summary>
		public enum BackgroundEnums { White, Color }
		public enum ImageTypeEnums { LiftPlan, RiggingDesign }

		private TextField[] textFields;
		private PrintCaptureParameter PanelParameter
		{
			get => panelParameter ?? (panelParameter = new PrintCaptureParameter());
			set => panelParameter = value;
		}
		private PrintCaptureParameter panelParameter;
		/// <summary>
		/// Both are found once and reused. ToggleObstructions works only on the objects tagged at
		/// that time.
		/// </summary>
		private GameObject baseTerrain;
		private GameObject[] obstructions;
		private void OnEnable()
		{
			textFields = GetComponentsInChildren<TextField>(true);

			CommLineOut.PostToServerComplete += RequestServerUpdate;
			PrintCaptureCommand.OnSettingsChanged += UpdateMenu;
			SetupInputFieldListeners();
			RequestServerUpdate();

			TakeScreenShot.Clicked += TakeScreenShotListener;
			BackButton.Clicked += PreviousPanel.LoadMenu;
			OpenPrintButton.Clicked += OpenPrintListener;
			TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

			// The options are rebuilt from the enums on each enable, before the server reply sets
			// the selected values.
			Background.SetOptions<BackgroundEnums>(true);
			ImageType.SetOptions<ImageTypeEnums>(true);
			// Found on the first enable, so ground objects added later are not toggled by
			// ToggleObstructions.
			if (baseTerrain == null)
				baseTerrain = GameObject.Find("BaseTerrain");
			if (obstructions == null)
				obstructions = GameObject.FindGameObjectsWithTag("GroundObject");
		}

		private void OnDisable()
		{
			PrintCaptureCommand.OnSettingsChanged -= UpdateMenu;
			RemoveInputFieldListeners();
			CommLineOut.PostToServerComplete -= RequestServerUpdate;

			TakeScreenShot.RemoveAllClickListeners();
			BackButton.RemoveAllClickListeners();
			OpenPrintButton.RemoveAllClickListeners();
			TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
		}
		/// <summary>
		/// Restores the normal scene when the panel is destroyed, so a white background, hidden
		/// grid text or capture overlay does not outlast the panel.
		/// </summary>
		private void OnDestroy()
		{
			RevertGroundAndSky();
			ToggleGridText(true);
			PrintCaptureOverlay printCaptureComp = FindFirstObjectByType<PrintCaptureOverlay>();
			if (printCaptureComp)
				printCaptureComp.gameObject.SetActive(false);
		}

		public override void SetupInputFieldListeners()
		{
			Background.ValueChanged += ChangeBackground;
			ImageType.ValueChanged += ChangeImageType;
		}

		public void RemoveInputFieldListeners()
		{
			Background.ValueChanged -= ChangeBackground;
			ImageType.ValueChanged -= ChangeImageType;
		}

		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			PanelParameter = (PrintCaptureParameter)_abstractParameter;

			// Both buttons switch at the same threshold. For example, with current 3 and max 2,
			// the screenshot button is disabled, the print button is enabled and the menu switches
			// to view mode.
			TakeScreenShot.Interactable = PanelParameter.currentImageNumber <= PanelParameter.maxImageNumber;
			OpenPrintButton.Interactable = PanelParameter.currentImageNumber > PanelParameter.maxImageNumber;
			if (OpenPrintButton.Interactable)
				WebCallsUtil.SetMenuState(EUserModes.View);

			string strImageText;
			if (PanelParameter.currentImageNumber <= PanelParameter.maxImageNumber)
				strImageText = $"Image #{PanelParameter.currentImageNumber} of {PanelParameter.maxImageNumber}";
			else
			{
				strImageText = "All Images Captured.";
				RevertGroundAndSky();
				ToggleObstructions(true);
			}
			// The counter label is shown only when more than one image is expected.
			imageCountText.gameObject.SetActive(PanelParameter.maxImageNumber > 1);
			imageCountText.Text = strImageText;

			Background.SetValue(PanelParameter.backgroundColor);
			ImageType.SetValue(PanelParameter.imageType);

			HideFieldVisuals();
		}
		public override string GetURI()
		{
			return URILibrary.PrintCapture();
		}
		public override string GetCommandName()
		{
			return "PrintCaptureCommand";
		}
		public override AbstractParameter GetUpdatedParameter()
		{
			PanelParameter.backgroundColor = Background.GetValue().Item1;
			PanelParameter.imageType = ImageType.GetValue().Item1;

			return PanelParameter;
		}
		private void HideFieldVisuals()
		{
			foreach (var field in textFields)
				field.HideAllVisuals();
		}
		public void TakeScreenShotListener()
		{
			// Deactivating the panel's GameObject runs OnDisable, which detaches this panel's
			// listeners until it is enabled again.
			FindFirstObjectByType<PrintManager>().SetUpForScreenShot(PanelParameter);
			ToggleGridText(false);
			gameObject.SetActive(false);
		}
		public void OpenPrintListener()
		{
			Application.OpenURL(URILibrary.Open3DLPLiftPlanPrintPage());
		}
		private void ChangeBackground()
		{
			// Index 0 gives a white background and any other index restores the normal background.
			if (Background.GetValue().Item1 == 0)
				HideGroundAndSky();
			else
				RevertGroundAndSky();

			SendUpdatesAtEndOfFrame();
		}
		private void HideGroundAndSky()
		{
			// The current settings are read before the camera and terrain change and then applied
			// again.
			Settings settings = SettingsManager.Instance.CurrentSettings;
			SkyboxHandler.Instance.ToggleSkyBox(false);
			IXTELIXSceneManager.Instance.SceneCamera.clearFlags = CameraClearFlags.SolidColor;
			IXTELIXSceneManager.Instance.SceneCamera.backgroundColor = Color.white;
			// GameObject.Find returns only active objects, so this lookup succeeds only while the
			// terrain is still active.
			if (baseTerrain == null)
				baseTerrain = GameObject.Find("BaseTerrain");
			baseTerrain.SetActive(false);
			SettingsManager.Instance.ChangeSettings(settings);
		}

		private void RevertGroundAndSky()
		{
			Settings settings = SettingsManager.Instance.CurrentSettings;
			SkyboxHandler.Instance.ToggleSkyBox(true);
			// The camera goes back to skybox clearing with a fixed background color.
			IXTELIXSceneManager.Instance.SceneCamera.backgroundColor = new Color32(49, 77, 121, 0);
			IXTELIXSceneManager.Instance.SceneCamera.clearFlags = CameraClearFlags.Skybox;
			if (baseTerrain == null)
				baseTerrain = GameObject.Find("BaseTerrain");
			baseTerrain.SetActive(true);
			SettingsManager.Instance.ChangeSettings(settings);
		}

		private void ChangeImageType()
		{
			// The lift plan image shows the ground objects and the rigging design image hides
			// them.
			ToggleObstructions(ImageType.GetValue().Item1 == (int)ImageTypeEnums.LiftPlan);

			SendUpdatesAtEndOfFrame();
		}

		/// <summary>
		/// Sets each cached object and its direct children. Deeper descendants are not set here and
		/// keep their own active flags.
		/// </summary>
		private void ToggleObstructions(bool bActive)
		{
			for (int i = 0; i < obstructions.Length; i++)
			{
				obstructions[i].SetActive(bActive);
				foreach (Transform child in obstructions[i].transform)
					child.gameObject.SetActive(bActive);
			}
		}
		private void ToggleGridText(bool isOn)
		{
			IXTELIXGrid.Instance.ToggleGridText(isOn);
		}
	}
}
