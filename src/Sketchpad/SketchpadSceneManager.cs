/*
 * Switches the parent scene into a top-down orthographic sketch view when the Sketchpad scene is
 * loaded additively, and switches back when leaving. OnEnable defers InitSketchpad, which enters
 * the view and then raises sketchpadSceneLoaded. Entering marks ActiveSubApp as Sketchpad, pushes
 * settings through WebCallsUtil, sets the grid thickness, switches the camera and gizmo, and sets
 * the camera's zoom and height. ReturnTo3DLPView undoes the camera, gizmo and grid changes and
 * unloads the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sketchpad
{
	/// <summary>
	/// Script used to setup the additive Sketchpad Scene
	/// </summary>
	public class SketchpadSceneManager : MonoBehaviour
	{
		public static event Action sketchpadSceneLoaded;
		[SerializeField]
		private GameObject SketchPadSectionSideMenuPrefab;

		private GameObject SketchPadSectionSideMenu;

		/// <summary>
		/// Pushed to IXTELIXGrid by SettingsEdited. ReturnTo3DLPView restores the stored preference
		/// instead.
		/// </summary>
		public int sketchpadGridThickness { get; set; } = 20;

		//Store the Menus Toggle References for the LP Menu in the parent scene
		private List<SetMenuState3DLP> _3dlpMenuSideDialogButtons = new List<SetMenuState3DLP>();

		private void OnEnable()
		{
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(InitSketchpad, () => 
			!UnityEngine.SceneManagement.SceneManager.GetSceneByName(Scenes._Sketchpad.ToString()).isLoaded);
		}

		private void InitSketchpad()
		{
			// Unlike the other designer scenes, no side menu is instantiated here before entering
			// the view.
			EnableSketchpadView(false);
			
			sketchpadSceneLoaded?.Invoke();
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
				// The gizmo is made orthographic before the top-down view is set. The else branch
				// mirrors each step: perspective gizmo, iso 1 view, gizmo shown.
				IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.SceneGizmo.IsOrthographic = true;

				GameObject.FindObjectOfType<ViewManager>().SetTopDown2DView();
				IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.HideSceneGizmo(true);
			}
			else
			{
				IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.SceneGizmo.IsOrthographic = false;

				GameObject.FindObjectOfType<ViewManager>().SetToIso1View();
				IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.HideSceneGizmo(false);
			}
		}

		public void SettingsEdited(bool isNewPlan)
		{
			// A new plan gets the full set of eight defaults, including ground 0 and origin
			// markers. An existing plan gets only four keys, so its ground and label settings stay
			// as they were.
			if (isNewPlan)
			{
				var _tuples = new List<Tuple<string, string>>();
				_tuples.Add(new Tuple<string, string>("Ground", "0"));
				// Values are strings, and bool.ToString() gives "True" or "False".
				_tuples.Add(new Tuple<string, string>("ShowGrid", true.ToString()));
				_tuples.Add(new Tuple<string, string>("ShowGridLabels", true.ToString()));
				_tuples.Add(new Tuple<string, string>("ShowJobsiteOrigin", true.ToString()));
				_tuples.Add(new Tuple<string, string>("ShowJobsiteOriginY", false.ToString()));
				_tuples.Add(new Tuple<string, string>("Shadows", false.ToString()));
				_tuples.Add(new Tuple<string, string>("CheckClearances", false.ToString()));
				_tuples.Add(new Tuple<string, string>("CheckCraneToCraneClearances", false.ToString()));

				WebCallsUtil.SettingsEdited(_tuples);
			}
			else
			{
				var _tuples = new List<Tuple<string, string>>();
				_tuples.Add(new Tuple<string, string>("ShowGrid", true.ToString()));
				_tuples.Add(new Tuple<string, string>("Shadows", false.ToString()));
				_tuples.Add(new Tuple<string, string>("CheckClearances", false.ToString()));
				_tuples.Add(new Tuple<string, string>("CheckCraneToCraneClearances", false.ToString()));

				WebCallsUtil.SettingsEdited(_tuples);
			}

			// Runs on both branches, so every entry sets thickness to sketchpadGridThickness,
			// which is 20 unless changed.
			IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridThickness(sketchpadGridThickness);
		}

		public void EnableSketchpadView(bool isNewPlan)
		{
			IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = SubApps.Sketchpad;
			SettingsEdited(isNewPlan);
			SetupBHUB(true);

			// An orthographic size of 37 means half the view's height spans 37 world units.
			IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.orthographicSize = 37;

			// After a 1 second delay, the camera's localPosition is replaced with its current
			// value passed through Y(7000).
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { 
				IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.localPosition = 
				IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.localPosition.Y(7000);  
			}, 1f);
		}

		public void ReturnTo3DLPView()
		{
			IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = SubApps.None;
			SetupBHUB(false);
			
			// First destroy object
			Utilities.DestroyObject(SketchPadSectionSideMenu);

			//Unload Sketchpad scene
			IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(()=> Utilities.ClickButton("StartPage"), 0f);
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(Scenes._Sketchpad.ToString());
			// Reads "gridThickness" from PlayerPrefsUtil, falling back to 20, to replace the
			// sketchpad thickness set on entry.
			IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridThickness(PlayerPrefsUtil.GetInt("gridThickness", 20));
		}
	}
}
