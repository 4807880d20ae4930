/*
 * Builds and drives a panel of per-object dimension toggles for a rigging scene. Init runs the
 * base setup first and then rebuilds two lists of toggler prefabs. One list has a row for each
 * ObjectDataDisplay whose BaseLogic layer is neither hoist line nor slings, and the other has a
 * row for each SlingLogic with a SlingDataDisplay. Each rebuild destroys the earlier rows first,
 * so the lists only reflect the latest scene scan. The EnableAll methods push a single on/off
 * value to every row in the matching list.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Rigging;

namespace Battlehub.RTEditor
{
	public class RiggingDimensionsPanelManager : PanelManager
	{
		[SerializeField]
		GameObject TitleHeader;

		[Header("Dimensions")]
		public Transform hardwareDimensionsContainer;
		public Transform slingDimensionsContainer;

		/// <summary>
		/// Togglers created by this panel; they are destroyed and the list cleared on every
		/// rebuild.
		/// </summary>
		List<RiggingHardwareDimensionsToggler> hardwareToggles = new List<RiggingHardwareDimensionsToggler>();
		List<RiggingSlingDimensionsToggler> slingAngleToggles = new List<RiggingSlingDimensionsToggler>();

		// Override function from parent class
		public override void CreateProperties()
        {
			// Call the base class implementation
			base.CreateProperties();
		}

		// Override function from parent class
		public override void Init()
		{
			// Call the base class implementation
			base.Init();
			// Properties and listeners are set up before the toggle rows are built.
			CreateProperties();
			SetupInputFieldListeners();

			UpdateHardwareToggles();
			UpdateSlingToggles();
		}

		// Override function from parent class
		public override void SetupInputFieldListeners()
        {
			// Call the base class implementation
			base.SetupInputFieldListeners();
		}

		public void EnableAllHardwareDimensions(bool isOn)
        {
			for (int i = 0; i < hardwareToggles.Count; i++)
			{
				RiggingHardwareDimensionsToggler toggler = hardwareToggles[i];
				toggler.lengthToggle.isOn = isOn;
				toggler.heightToggle.isOn = isOn;
				toggler.widthToggle.isOn = isOn;
				
				// After the three axis toggles are set, the container state is refreshed and the
				// dimensions are redrawn with the SCALE handle type, so the display matches the
				// toggles.
				toggler.objectDataDisplay.DimensionsContainer.UpdateContainerState(toggler.objectDataDisplay.gameObject);
				toggler.objectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
			}
		}

		public void UpdateHardwareToggles()
        {
			DestroyHardwareToggles();

			// The scene is scanned on each call, so objects added later only get a row when this
			// method runs again.
			List<ObjectDataDisplay> dimensionalObjects = GameObject.FindObjectsOfType(typeof(ObjectDataDisplay)).Cast<ObjectDataDisplay>().ToList();
			for (int i = 0; i < dimensionalObjects.Count; i++)
			{
				BaseLogic backend = dimensionalObjects[i].gameObject.GetComponent<BaseLogic>();
				if (backend != null)
				{
					// Hoist lines and slings are left out here because slings get their own rows
					// in UpdateSlingToggles; objects without a BaseLogic get no row.
					if (backend.LayerDescription != BaseLogic.LayerType.HOIST_LINE && backend.LayerDescription != BaseLogic.LayerType.SLINGS)
					{
						GameObject newGO = GameObject.Instantiate(Resources.Load("RiggingDesigner/Dimensions/HardwareDimensionToggler") as GameObject, hardwareDimensionsContainer);
						RiggingHardwareDimensionsToggler toggler = newGO.GetComponent<RiggingHardwareDimensionsToggler>();
						if (toggler != null)
						{
							hardwareToggles.Add(toggler);
							toggler.objectDataDisplay = dimensionalObjects[i];

							string iName = dimensionalObjects[i].gameObject.GetComponent<BaseLogic>().MyDisplayName;
							// The label falls back to the GameObject name when the display name is
							// null or empty; for example, a display name of Shackle gives the
							// label "Shackle:".
							if (!string.IsNullOrEmpty(iName))
							{
								toggler.label.text = iName + ":";
							}
							else
							{
								toggler.label.text = dimensionalObjects[i].gameObject.name + ":";
							}

							// The override flag is cleared before the toggles copy the container's
							// current length, height and width flags, and the container state is
							// then refreshed from the object.
							dimensionalObjects[i].DimensionsContainer.bOverrideContainerState = false;
							toggler.lengthToggle.isOn = toggler.objectDataDisplay.DimensionsContainer.isLengthVisible;
							toggler.heightToggle.isOn = toggler.objectDataDisplay.DimensionsContainer.isHeightDepthVisible;
							toggler.widthToggle.isOn = toggler.objectDataDisplay.DimensionsContainer.isWidthVisible;

							dimensionalObjects[i].DimensionsContainer.UpdateContainerState(toggler.objectDataDisplay.gameObject);
						}
					}
				}
			}

			// Setup Colors
			Utilities.ApplyColors();
		}

		void DestroyHardwareToggles()
        {
			for (int i = 0; i < hardwareToggles.Count; i++)
			{
				// The null check skips rows whose game objects are already destroyed, since Unity
				// compares destroyed objects as null.
				if(hardwareToggles[i] != null)
                {
					Utilities.DestroyObject(hardwareToggles[i].gameObject);
                }
			}

			hardwareToggles.Clear();
		}

		public void EnableAllSlingAngles(bool isOn)
		{
			for (int i = 0; i < slingAngleToggles.Count; i++)
			{
				RiggingSlingDimensionsToggler toggler = slingAngleToggles[i];
				toggler.dimensionToggle.isOn = isOn;
				toggler.legLengthToggle.isOn = isOn;

				toggler.ToggleCustomDimension(isOn);
			}
		}

		public void UpdateSlingToggles(bool useSelfState = false)
        {
			DestroySlingAngleToggles();
			List<SlingLogic> slingBackends = GameObject.FindObjectsOfType(typeof(SlingLogic)).Cast<SlingLogic>().ToList();
			for (int i = 0; i < slingBackends.Count; i++)
			{
				if (slingBackends[i].SlingDataDisplay != null)
				{
					GameObject newGO = GameObject.Instantiate(Resources.Load("RiggingDesigner/Dimensions/SlingDimensionToggler") as GameObject, slingDimensionsContainer);
					RiggingSlingDimensionsToggler toggler = newGO.GetComponent<RiggingSlingDimensionsToggler>();
					if (toggler != null)
					{
						slingAngleToggles.Add(toggler);

						// The toggler is initialised with its sling before the leg length
						// dimensions are set from the dimension toggle's state.
						toggler.Init(slingBackends[i]);

						toggler.label.text = slingBackends[i].MyDisplayName;

						toggler.ToggleLegLengthDimensions(toggler.dimensionToggle.isOn);
					}
				}
			}

			// Setup Colors
			Utilities.ApplyColors();
		}

		void DestroySlingAngleToggles()
        {
			for (int i = 0; i < slingAngleToggles.Count; i++)
			{
				if (slingAngleToggles[i] != null)
				{
					Utilities.DestroyObject(slingAngleToggles[i].gameObject);
				}
			}

			slingAngleToggles.Clear();
		}

        #region Visuals

        /// <summary>
        /// The flag is stored on the controller singleton, then applied to the MeshRenderer of each
        /// SlingCylinder found in the scene.
        /// </summary>
        void ShowSlingCylinders(bool isOn)
        {
			RiggingController.Instance.ShowSlingCylinders = isOn;
			SlingCylinder[] sCylinders = GameObject.FindObjectsOfType<SlingCylinder>();
			foreach (SlingCylinder cylinder in sCylinders)
			{
				cylinder.GetComponent<MeshRenderer>().enabled = RiggingController.Instance.ShowSlingCylinders;
			}
		}

        #endregion
    }
}
