/*
 * Sets up the additively loaded Rigging Designer scene on top of the 3DLP parent scene. OnEnable
 * hands InitRD to FunctionDelayer. InitRD collects the parent's SetMenuState3DLP toggles, places
 * the section side menu at the top of _3DLPSidePanel, applies colors, enters the designer view and
 * raises RDSceneLoaded. ReturnTo3DLPView reverses this by clearing ActiveSubApp, destroying the
 * menu and unloading the _RiggingDesigner2 scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RiggingDesigner
{
	/// <summary>
	/// Script used to setup the additive Rigging Designer Scene
	/// </summary>
	public class RDSceneManager : MonoBehaviour
	{
		/// <summary>
		/// Static, so listeners need no reference to this component. It fires after EnableRDView
		/// has run.
		/// </summary>
		public static event Action RDSceneLoaded;
		[SerializeField]
		private GameObject RDSectionSideMenuPrefab;

		private GameObject RDSectionSideMenu;

		public int RDGridThickness { get; set; } = 20;

		//Store the Menus Toggle References for the LP Menu in the parent scene
		private List<SetMenuState3DLP> _3dlpMenuSideDialogButtons = new List<SetMenuState3DLP>();

		private void OnEnable()
		{
			// This waits on the scene named _RiggingDesigner2, the same name that ReturnTo3DLPView
			// unloads.
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(InitRD, () => 
			!UnityEngine.SceneManagement.SceneManager.GetSceneByName(Scenes._RiggingDesigner2.ToString()).isLoaded);
		}

		private void InitRD()
		{
			_3dlpMenuSideDialogButtons = FindObjectsOfType<SetMenuState3DLP>().ToList();
			
			var sidePanel = GameObject.Find("_3DLPSidePanel");
			RDSectionSideMenu = GameObject.Instantiate(RDSectionSideMenuPrefab, sidePanel.transform);
			RDSectionSideMenu.transform.SetAsFirstSibling();
			
			Utilities.ApplyColors();
			EnableRDView(false);
			
			RDSceneLoaded?.Invoke();
		}

		private void OnDisable()
		{
			//Reset Back to 'None' if the Scene is disabled.
			IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = SubApps.None;
		}

		public void SetupBHUB(bool onEnable)
		{
			if (onEnable)
			{
				// Here the view is reset through IXTELIXViewModeDropDownController. Either value
				// of onEnable gives the iso 1 view.
				GameObject.FindObjectOfType<IXTELIXViewModeDropDownController>().SetToIso1View();
			}
			else
			{
				GameObject.FindObjectOfType<IXTELIXViewModeDropDownController>().SetToIso1View();
			}
		}

		public void SettingsEdited(bool isNewPlan)
		{
		}

		public void EnableRDView(bool isNewPlan)
		{
			// The value set here is SubApps._RiggingDesigner, which OnDisable and ReturnTo3DLPView
			// overwrite with None.
			IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = SubApps._RiggingDesigner;
			SettingsEdited(isNewPlan);
			SetupBHUB(true);
			
			// Opens the side menu through a named button click, queued with a zero delay.
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(()=> Utilities.ClickButton("LoadSideMenu"), 0f);
		}

		public void ReturnTo3DLPView()
		{
			IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = SubApps.None;
			SetupBHUB(false);
			
			// First destroy object
			Utilities.DestroyObject(RDSectionSideMenu);

			//Unload Rigging Designer scene
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(()=> Utilities.ClickButton("StartPage"), 0f);
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(Scenes._RiggingDesigner2.ToString());
		}
	}
}
