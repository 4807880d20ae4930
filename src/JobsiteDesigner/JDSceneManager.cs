/*
 * Sets up the additively loaded Jobsite Designer scene inside the 3DLP parent scene. OnEnable
 * defers InitJD, which adds the section side menu to the parent's side panel, enters the designer
 * view and then raises JDSceneLoaded. The shared DoNotDestroyData.ActiveSubApp is JobsiteDesigner
 * while the view is active, and ReturnTo3DLPView or OnDisable resets it to None.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NovaEditors;
using UnityEngine;

namespace JobsiteDesigner
{
	/// <summary>
	/// Script used to setup the additive Jobsite Designer Scene
	/// </summary>
	public class JDSceneManager : MonoBehaviour
	{
		/// <summary>
		/// Raised last in InitJD, so by then subscribers see ActiveSubApp already set to
		/// JobsiteDesigner.
		/// </summary>
		public static event Action JDSceneLoaded;
		[SerializeField]
		private GameObject JDSectionSideMenuPrefab;

		private GameObject JDSectionSideMenu;

		public int JDGridThickness { get; set; } = 20;

		//Store the Menus Toggle References for the LP Menu in the parent scene
		private List<SetMenuState3DLP> _3dlpMenuSideDialogButtons = new List<SetMenuState3DLP>();

		private void OnEnable()
		{
			// The predicate is true while GetSceneByName reports the _JobsiteDesigner scene as not
			// loaded.
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(InitJD, () => 
			!UnityEngine.SceneManagement.SceneManager.GetSceneByName(Scenes._JobsiteDesigner.ToString()).isLoaded);
		}

		private void InitJD()
		{
			_3dlpMenuSideDialogButtons = FindObjectsOfType<SetMenuState3DLP>().ToList();
			
			var sidePanel = GameObject.Find("_3DLPSidePanel");
			JDSectionSideMenu = GameObject.Instantiate(JDSectionSideMenuPrefab, sidePanel.transform);
			// Index 0 puts the new menu before the panel's existing children.
			JDSectionSideMenu.transform.SetAsFirstSibling();
			
			Utilities.ApplyColors();
			EnableJDView(false);
			
			JDSceneLoaded?.Invoke();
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
				// Both branches call SetToIso1View, so entering and leaving end in the same view.
				GameObject.FindObjectOfType<ViewManager>().SetToIso1View();
			}
			else
			{
				GameObject.FindObjectOfType<ViewManager>().SetToIso1View();
			}
		}

		public void SettingsEdited(bool isNewPlan)
		{
		}

		public void EnableJDView(bool isNewPlan)
		{
			IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = SubApps.JobsiteDesigner;
			SettingsEdited(isNewPlan);
			SetupBHUB(true);
			
			// The JobsiteMenu click goes through FunctionDelayer with a zero delay rather than
			// being made inline.
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(()=> Utilities.ClickButton("JobsiteMenu"), 0f);
		}

		public void ReturnTo3DLPView()
		{
			IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = SubApps.None;
			SetupBHUB(false);
			
			// First destroy object
			Utilities.DestroyObject(JDSectionSideMenu);

			//Unload Jobsite Designer scene
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(()=> Utilities.ClickButton("StartPage"), 0f);
			// The unload starts only after the side menu is destroyed and the StartPage click is
			// queued.
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(Scenes._JobsiteDesigner.ToString());
		}
	}
}
