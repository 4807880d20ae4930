using TalraRix;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class CustomDimensionsManager : IXTELIXSingleton<CustomDimensionsManager>
{
	/// <summary>
	/// Stores all the custom dimensions
	/// </summary>
	public List<CustomDimension> customDimensions = new List<CustomDimension>();
	/// <summary>
	/// Reference to the dimension toggles in the UI
	/// </summary>
	public List<GameObject> toggles = new List<GameObject>();
	/// <summary>
	/// Parent object for all custom dimensions
	/// The reason this is private is because this object only exists once
	/// We need to reference this object whenever we spawn in new custom dimensions
	/// </summary>
	private Transform uiParent;
	public Transform UiParent
	{
		get
		{
			if (uiParent == null)
			{
                // The container is looked up once on first access and then cached. This throws if
                // no MeasuringToolPanelManager exists when it is first read.
                uiParent = FindFirstObjectByType<NovaEditors.MeasuringToolPanelManager>().measuringToolDimensionsContainer;
            }
			return uiParent;
		}
	}
	/// <summary>
	/// The toggle "slider" for turning dimensions on and off
	/// </summary>
	public GameObject ToggleDimensions;
	/// <summary>
	/// The dimension arrow
	/// </summary>
	public GameObject dimensionSphere;
	GameObject loadContainer;

	void AssignNewId(ref CustomDimension cd)
	{
		// Manual IDs count down from int.MaxValue, which keeps them apart from IDs supplied by the
		// site as long as those stay small.
		int id = int.MaxValue; // assume there are no custom dimensions yet
		SearchDimensionForDuplicates(ref id);
		cd.ID = id;
	}
	// if we find our ID already exists, reassign to another one
	void SearchDimensionForDuplicates(ref int id)
	{
		foreach(CustomDimension cd in customDimensions)
		{
			if (cd.ID == id)
			{
				id--;
				// Each clash lowers the candidate by one and rescans the whole list from the
				// start, so the final ID is the highest value at or below int.MaxValue that no
				// stored dimension uses. With stored IDs MaxValue and MaxValue-1, the result is
				// MaxValue-2.
				SearchDimensionForDuplicates(ref id); // look again
			}
		}
	}

    /// <summary>
    /// Add a new custom dimension
    /// </summary>
    /// <param name="customDimension"></param>
    /// <param name="useIDfromSite"></param>
    /// <param name="idFromSite"></param>
    /// The way this is set up is clunky; when we load a website we want to set the ID using the ID from the website, but for manually
    /// drawn dimensions we can just use a normal ID that won't affect the website version.  Two functions would be optimal but this works
    /// for now.
    public void AddNewCustomDimension(CustomDimension customDimension, bool useIDfromSite = false, int idFromSite = 0)
	{
		if (useIDfromSite)
		{
			customDimension.ID = idFromSite;
		}
		else
		{
            AssignNewId(ref customDimension);
        }
		customDimensions.Add(customDimension);
		// spawn in a dimension toggle from the prefab
		GameObject ddt = GameObject.Instantiate(ToggleDimensions);
		ddt.GetComponent<CustomDimensionToggler>().measurementDisplay = customDimension.measurementDisplay;
		ddt.transform.SetParent(UiParent);
		// The toggle is named after its index before it is added to the list, so names run 0, 1, 2
		// in the order they were added.
		ddt.name = toggles.Count.ToString();
		// The parented toggle has its local Z forced to 0, so it lies flat in the panel's plane.
		ddt.transform.localPosition = ddt.transform.localPosition.Z(0);
		ddt.transform.localScale = ToggleDimensions.transform.localScale;
        // The constructor sets this default name when none was given, so only unnamed dimensions
        // get a number appended to their label.
        if (customDimension.customName == "Custom Dimension")
        {
            ddt.GetComponent<CustomDimensionToggler>().label.text = customDimension.customName + " " + toggles.Count.ToString();
        }
        else
        {
			ddt.GetComponent<CustomDimensionToggler>().label.text = customDimension.customName;
        }
        toggles.Add(ddt);
		Utilities.ApplyColors();
    }
    public void DisplayCustomDimensions()
	{
	}
	public void DeleteAndUpdateUI(int index)
	{
		for (int i = 0; i < toggles.Count; i++) 
		{
			// Every toggle is destroyed and the list is cleared, while only the chosen dimension
			// is removed. After this the panel shows no toggles for the dimensions that remain.
			Destroy(toggles[i]);
		}

		// This overload removes the entry from the list but never destroys its scene object. An
		// index outside the list throws.
		customDimensions.RemoveAt(index);

		toggles.Clear();

		DisplayCustomDimensions();
	}
    public void DeleteAndUpdateUI(string ID)
    {
        for (int i = 0; i < customDimensions.Count; i++)
        {
			// IDs are matched as strings. Only the first match is deleted, and if nothing matches,
			// no dimension is removed.
			if(customDimensions[i].ID.ToString() == ID)
            {
                for (int j = toggles.Count - 1; j >= 0; j--)
                {
                    if (toggles[j].GetComponent<CustomDimensionToggler>().measurementDisplay == customDimensions[i].measurementDisplay)
                    {
                        Destroy(toggles[j]);
                        toggles.RemoveAt(j);
                    }
                }
                customDimensions[i].DeleteCustomDimension();
                customDimensions.RemoveAt(i);
                break;
            }
        }

        DisplayCustomDimensions();
    }
    public void DeleteandUpdateUI(Transform parent)
    {
        for (int i = 0; i < toggles.Count; i++)
        {
            Destroy(toggles[i]);
        }
        foreach(Transform child in parent)
        {
            CustomDimensionMeasurementDisplay cc = (child.gameObject.GetComponent<CustomDimensionMeasurementDisplay>());
            if(cc != null)
            {
                for(int j = 0; j < customDimensions.Count; j++)
                {
                    if (customDimensions[j].measurementDisplay == cc)
                    {
                        customDimensions[j].DeleteCustomDimension();
                        // Removing while j moves forward skips the element that slides into slot
                        // j. This is only harmless when each display appears in the list at most
                        // once.
                        customDimensions.RemoveAt(j);
                    }
                }
            }
        }
        

        toggles.Clear();

        DisplayCustomDimensions();
    }
    public void DrawLineFromWebsite(DimensionsSettingsParameter dimensionsSettingsParameter, string description)
    {
        // Any dimension already holding this ID is removed first, so loading the same site entry
        // again replaces it rather than duplicating it.
        DeleteAndUpdateUI(dimensionsSettingsParameter.ID.ToString());

        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.localScale = new Vector3(1, 0.1f, 1);

        Vector3 startPos = Vector3.zero;
        startPos.x = ExtensionMethods.ToMeters(dimensionsSettingsParameter.X1);
        // YOffset lifts the drawn line only. The distance below is taken from the raw coordinates,
        // so the offset never changes the measured length.
        startPos.y = ExtensionMethods.ToMeters(dimensionsSettingsParameter.Y1+dimensionsSettingsParameter.YOffset);
        // The Z axis is negated when converting stored coordinates into scene positions. The side
        // lines below apply the same flip, so their ends meet this line.
        startPos.z = ExtensionMethods.ToMeters(dimensionsSettingsParameter.Z1) * -1;

        Vector3 endPos = Vector3.zero;
        endPos.x = ExtensionMethods.ToMeters(dimensionsSettingsParameter.X2);
        endPos.y = ExtensionMethods.ToMeters(dimensionsSettingsParameter.Y2+dimensionsSettingsParameter.YOffset);
        endPos.z = ExtensionMethods.ToMeters(dimensionsSettingsParameter.Z2) * -1;

        cube.transform.position = startPos;
        // A temporary cube is aimed along the line so that Translate with Vector3.right moves each
        // end sideways in the line's own frame. Both ends get the same shift, so the offset line
        // stays parallel to the measured one.
        cube.transform.LookAt(endPos);
        cube.transform.Translate(Vector3.right * (dimensionsSettingsParameter.Offset / MathUtil.unitySpacing));
        // Each end is read back only after its sideways move. If the cube is not reset to endPos
        // before the second Translate, the end shift would be added on top of the start shift.
        startPos = cube.transform.position;
        cube.transform.position = endPos;
        cube.transform.Translate(Vector3.right * (dimensionsSettingsParameter.Offset / MathUtil.unitySpacing));
        endPos = cube.transform.position;

        Destroy(cube);

        GameObject dimensionObject = Instantiate(Resources.Load("Dimensions/CustomDimensionMeasurementPrefab")) as GameObject;
        CustomDimensionMeasurementDisplay customDimensionMeasurementDisplay = dimensionObject.GetComponent<CustomDimensionMeasurementDisplay>();
        dimensionObject.name = dimensionsSettingsParameter.ID.ToString();

        Utilities.SetObjectTransform(dimensionObject, Vector3.zero,
            Vector3.zero,
            Vector3.one,
            GameObject.Find(dimensionsSettingsParameter.Parent));

        Vector3 midPoint = Vector3.Lerp(startPos, endPos, 0.5f);
        customDimensionMeasurementDisplay.SetTextPosition(new Vector3(midPoint.x, midPoint.y, midPoint.z));
        string angleString = "";
        if (!string.IsNullOrEmpty(dimensionsSettingsParameter.Text) && dimensionsSettingsParameter.Text.Contains("@"))
        {
            // Text with no '@' leaves angleString empty. The part between '@' and
            // the next '#' is kept, with '&' and spaces removed, and then prefixed with "@" again.
            angleString = dimensionsSettingsParameter.Text.Split('@')[1].Split('#')[0].Replace("&", "");
            angleString = angleString.Replace(" ", "");
            angleString = "@" + angleString;
        }
        //Calculate the distance, we use values stored on the website to avoid any rounding errors due to translating back in to meters.
        float distance = Vector3.Distance(new Vector3(dimensionsSettingsParameter.X1, dimensionsSettingsParameter.Y1, dimensionsSettingsParameter.Z1), new Vector3(dimensionsSettingsParameter.X2, dimensionsSettingsParameter.Y2, dimensionsSettingsParameter.Z2));
        //Draw the lines
        customDimensionMeasurementDisplay.SetLinePosition(customDimensionMeasurementDisplay.measurementLine, new Vector3[] { startPos, endPos });
        // Side lines join the unshifted stored points, without YOffset, to the shifted ends of the
        // main line. This shows both the offset and the vertical lift.
        customDimensionMeasurementDisplay.SetLinePosition(customDimensionMeasurementDisplay.measurementSideLine1, AddOffsetSideLine1(startPos, dimensionsSettingsParameter));
        customDimensionMeasurementDisplay.SetLinePosition(customDimensionMeasurementDisplay.measurementSideLine2, AddOffsetSideLine2(endPos, dimensionsSettingsParameter));

        //Create our custom dimension
        AddNewCustomDimension(new CustomDimension(customDimensionMeasurementDisplay, distance, description, angleString, true),true, dimensionsSettingsParameter.ID);
    }
    /// <summary>
    /// Side line one runs from the first stored coordinate.
    /// </summary>
    /// <param name="connectPosition">Where to connect the line too.</param>
    /// <param name="dimensionsSettingsParameter"></param>
    /// <returns></returns>
    public Vector3[] AddOffsetSideLine1(Vector3 connectPosition, DimensionsSettingsParameter dimensionsSettingsParameter)
    {
        Vector3 newStartPos = Vector3.zero;
        newStartPos.x = ExtensionMethods.ToMeters(dimensionsSettingsParameter.X1);
        newStartPos.y = ExtensionMethods.ToMeters(dimensionsSettingsParameter.Y1);
        newStartPos.z = ExtensionMethods.ToMeters(dimensionsSettingsParameter.Z1) * -1;

        return new Vector3[] { newStartPos, connectPosition };
    }
    /// <summary>
    /// Side line two runs from the second stored coordinate.
    /// </summary>
    /// <param name="connectPosition">Where to connect the line too.</param>
    /// <param name="dimensionsSettingsParameter"></param>
    /// <returns></returns>
    public Vector3[] AddOffsetSideLine2(Vector3 connectPosition, DimensionsSettingsParameter dimensionsSettingsParameter)
    {
        Vector3 newEndPos = Vector3.zero;
        newEndPos.x = ExtensionMethods.ToMeters(dimensionsSettingsParameter.X2);
        newEndPos.y = ExtensionMethods.ToMeters(dimensionsSettingsParameter.Y2);
        newEndPos.z = ExtensionMethods.ToMeters(dimensionsSettingsParameter.Z2) * -1;

        return new Vector3[] { newEndPos, connectPosition };
    }
    public void SetMetricText()
	{
		for(int i = 0; i < customDimensions.Count; i++)
		{
            // Null entries are skipped so that a single empty slot does not stop the text refresh.
            if (customDimensions[i] != null)
            {
                customDimensions[i].SetMetricText();
            }
		}
	}

	/// <summary>
	/// Holds one dimension's display, its raw distance, its name and an optional angle suffix. The
	/// website flag controls which unit conversion is used.
	/// </summary>
	public class CustomDimension
	{
		public string angle = "";

		public float distance;

        public string customName = "";

		/// <summary>
		/// This is true if we loaded this dimension from the website
		/// </summary>
		bool bFromWebsite;

		public int ID;

		public CustomDimensionMeasurementDisplay measurementDisplay;

		[Header("UI")]
        //UI elements
        public Button newDimensionButton;

		/// <summary>
		/// Creates a custom dimension for a measurement display
		/// </summary>
		/// <param name="_measurementDisplay"></param>
		/// <param name="_distance"></param>
		/// <param name="_customName"></param>
		/// <param name="_angle"></param>
		/// <param name="_bFromWebsite"></param>
		public CustomDimension(
            CustomDimensionMeasurementDisplay _measurementDisplay,
			float _distance,
            string _customName,
            string _angle = "",
			bool _bFromWebsite = false)
		{
			measurementDisplay = _measurementDisplay;
			angle = _angle;
			distance = _distance;
			bFromWebsite = _bFromWebsite;
            if(string.IsNullOrEmpty(_customName))
			{
                customName = "Custom Dimension";
                // Passing a name marks the display as a rigging dimension, while an empty or null
                // name marks it as a plain custom one. The display must be non-null here.
                measurementDisplay.isRiggingDimension = false;
            }
            else
			{
                customName = _customName;
                measurementDisplay.isRiggingDimension = true;
            }
			// The text is set right away, so a new dimension shows its length before any change of
			// units.
			SetMetricText();
		}

		public void DeleteCustomDimension()
		{
			Utilities.DestroyObject(measurementDisplay.gameObject);
		}

		public void SetCustomDimensionActive(bool isActive)
		{
            measurementDisplay.gameObject.SetActive(isActive);
		}

		public void SetMetricText()
		{
            // Site-loaded and manually drawn distances are passed to ConvertMetrics with opposite
            // flags, which sets how the raw distance is interpreted. The result is shown with at
            // most one decimal, for example 12.34 shows as "12.3".
            if (!bFromWebsite)
            {

                float metricDistance = distance.ConvertMetrics(true);
                measurementDisplay.measurementText.text = metricDistance.ToString("0.#") + Utilities.GetMetricLabel() + angle;
            }
			else
			{
                measurementDisplay.measurementText.text = distance.ConvertMetrics(false).ToString("0.#") + Utilities.GetMetricLabel() + angle;
            }
		}
	}
}
