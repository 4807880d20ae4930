using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using TMPro;
using Battlehub.RTCommon;
using UnityEngine.UI;

/// <summary>
/// Handles processes & logic related to measuring distances between two points & drawing horizontal angles.
/// </summary>
public class MeasuringToolDimensionsManager : IXTELIXSingleton<MeasuringToolDimensionsManager>
{
    /// <summary>
    /// Raised after every add, delete or remove of a dimension so listeners can refresh from
    /// customDimensions.
    /// </summary>
    public static Action MeasurementsChanged;
    public class CustomDimension
    {
        public  float distance;
        public int ID;
        public string angle = "";
        public string customName = "";
        [Header("UI")]
        public Button newDimensionButton;
        public CustomDimensionMeasurementDisplay measurementDisplay;
        public bool IsActive => measurementDisplay.gameObject.activeSelf;
        /// <summary>
        /// Created a custom measurement with displayed distance & custom name.
        /// </summary>
        public CustomDimension(CustomDimensionMeasurementDisplay _measurementDisplay, float _distance, string _customName, string _angle, int _id)
        {
            measurementDisplay = _measurementDisplay;
            angle = _angle;
            distance = _distance;
            // An empty or null name falls back to a generic label, but the rigging flag below
            // still tests the original argument, so a generic label never marks a rigging
            // dimension.
            customName = string.IsNullOrEmpty(_customName) ? "Custom Dimension" : _customName;
            measurementDisplay.isRiggingDimension = !string.IsNullOrEmpty(_customName) ? true : false;
            ID = _id;

            // The display keeps the length and writes it again when the units change.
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
            // The angle string is appended right after the unit label with no separator, so any
            // spacing has to be inside it. The display writes the text from the length in metres.
            measurementDisplay.angleAttachedText = angle;
            measurementDisplay.Measurement = distance.ToMeters(false);
        }
    }


    /// <summary>
    /// List that keeps track of current custom dimensions.
    /// </summary>
    public List<CustomDimension> customDimensions = new List<CustomDimension>();
    //Drawing dimensions coming from the website.
    public void DrawLineFromWebsite(DimensionsSettingsParameter dimensionsSettingsParameter, string description)
    {
        //I use this as a cheeky way to convert web points to Unity points (because I didn't feel like redoing a lot of clutter in the dimensions math function.
        GameObject testLine = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // The cube only serves as a temporary transform for offsetting the endpoints and is
        // destroyed before the dimension is built.
        testLine.transform.localScale = new Vector3(1, 0.1f, 1);

        Vector3 pos1 = Vector3.zero;
        pos1.x = dimensionsSettingsParameter.X1.ToMeters();
        pos1.y = (dimensionsSettingsParameter.Y1 + dimensionsSettingsParameter.YOffset).ToMeters();
        // Web Z is flipped to match Unity's axis, so both endpoints and the side-line anchors must
        // negate Z the same way.
        pos1.z = (dimensionsSettingsParameter.Z1.ToMeters()) * -1;

        Vector3 pos2 = Vector3.zero;
        pos2.x = dimensionsSettingsParameter.X2.ToMeters();
        pos2.y = (dimensionsSettingsParameter.Y2 + dimensionsSettingsParameter.YOffset).ToMeters();
        pos2.z = (dimensionsSettingsParameter.Z2.ToMeters()) * -1;

        testLine.transform.position = pos1;
        testLine.transform.LookAt(pos2);
        // Shifts the point sideways along the cube's local right axis, which LookAt has pointed at
        // pos2, so the dimension line runs parallel to the measured segment.
        testLine.transform.Translate(Vector3.right * (dimensionsSettingsParameter.Offset / MathUtil.unitySpacing));

        pos1 = testLine.transform.position;

        // The rotation from LookAt(pos2) is kept, so pos2 is shifted along the same side as pos1.
        testLine.transform.position = pos2;
        testLine.transform.Translate(Vector3.right * (dimensionsSettingsParameter.Offset / MathUtil.unitySpacing));

        pos2 = testLine.transform.position;

        Destroy(testLine);


        GameObject customDimension = Instantiate(Resources.Load<GameObject>("Dimensions/CustomDimensionMeasurementPrefab")) as GameObject;
        CustomDimensionMeasurementDisplay customDimensionMeasurementDisplay = customDimension.GetComponent<CustomDimensionMeasurementDisplay>();
        customDimension.name = dimensionsSettingsParameter.ID.ToString();


        // GameObject.Find returns null when no object has the Parent name; the dimension is then
        // placed with no parent.
        Utilities.SetObjectTransform(customDimension, Vector3.zero, Vector3.zero, Vector3.one, GameObject.Find(dimensionsSettingsParameter.Parent));
        Vector3 centerPos = Vector3.Lerp(pos1, pos2, 0.5f);
        customDimensionMeasurementDisplay.SetTextPosition(new Vector3(centerPos.x, centerPos.y, centerPos.z));

        string readID = "";

        if (!string.IsNullOrEmpty(dimensionsSettingsParameter.Text) && dimensionsSettingsParameter.Text.Contains("@"))
        {
            // Reads the text after the first '@'; text with no '@' leaves readID empty.
            // Example: "x@A 1#y" gives "@A1".
            readID = dimensionsSettingsParameter.Text.Split('@')[1].Split('#')[0].Replace("&", "");
            readID = readID.Replace(" ", "");
            readID = "@" + readID;
        }

        // Distance uses the raw web values, not the converted and offset points, so the offset
        // never changes the figure shown.
        float distance = Vector3.Distance(new Vector3(dimensionsSettingsParameter.X1, dimensionsSettingsParameter.Y1, dimensionsSettingsParameter.Z1),
                                           new Vector3(dimensionsSettingsParameter.X2, dimensionsSettingsParameter.Y2, dimensionsSettingsParameter.Z2));

        customDimensionMeasurementDisplay.SetLinePosition(customDimensionMeasurementDisplay.measurementLine, new Vector3[2] { pos1, pos2 });
        customDimensionMeasurementDisplay.SetLinePosition(customDimensionMeasurementDisplay.measurementSideLine1, AddOffsetSideLine1(pos1, dimensionsSettingsParameter));
        customDimensionMeasurementDisplay.SetLinePosition(customDimensionMeasurementDisplay.measurementSideLine2, AddOffsetSideLine2(pos2, dimensionsSettingsParameter));

        // description becomes the custom name, so a non-empty description marks the dimension as
        // rigging.
        customDimensions.Add(new CustomDimension(customDimensionMeasurementDisplay, distance, description, readID, dimensionsSettingsParameter.ID));

        MeasurementsChanged?.Invoke();
    }

    /// <summary>
    /// The side line joins the original, un-offset first point to its offset copy, closing the
    /// dimension bracket; YOffset is not applied here.
    /// </summary>
    public Vector3[] AddOffsetSideLine1(Vector3 connectPosition, DimensionsSettingsParameter dimensionsSettingsParameter)
    {
        Vector3 initialPosition = Vector3.zero;
        initialPosition.x = dimensionsSettingsParameter.X1.ToMeters();
        initialPosition.y = dimensionsSettingsParameter.Y1.ToMeters();
        initialPosition.z = (dimensionsSettingsParameter.Z1.ToMeters()) * -1;

        return new Vector3[2] { initialPosition, connectPosition };
    }

    public Vector3[] AddOffsetSideLine2(Vector3 connectPosition, DimensionsSettingsParameter dimensionsSettingsParameter)
    {
        Vector3 initialPosition = Vector3.zero;
        initialPosition.x = dimensionsSettingsParameter.X2.ToMeters();
        initialPosition.y = dimensionsSettingsParameter.Y2.ToMeters();
        initialPosition.z = (dimensionsSettingsParameter.Z2.ToMeters()) * -1;

        return new Vector3[2] { initialPosition, connectPosition };
    }

    //Deleting dimensions.
    /// <summary>
    /// Called to delete the measurement from the UI and remove it from the measurement list.
    /// </summary>
    /// <param name="customDimensionMeasurementDisplay"></param>
    public void DeleteMeasurement(CustomDimensionMeasurementDisplay customDimensionMeasurementDisplay)
    {
        // Matches by display reference; only the first match is affected.
        CustomDimension measureKeep = customDimensions.FirstOrDefault(cd => cd.measurementDisplay == customDimensionMeasurementDisplay);

        if (measureKeep != null)
        {
            measureKeep.DeleteCustomDimension();
            customDimensions.Remove(measureKeep);

            // Raised only when a match was found, so an unknown display deletes nothing and
            // notifies no one.
            MeasurementsChanged?.Invoke();
        }
    }

    /// <summary>
    /// Called to remove the measurement from the measurement list WITHOUT destroying the UI element.
    /// </summary>
    /// <param name="customDimensionMeasurementDisplay"></param>
    public void RemoveMeasurement(CustomDimensionMeasurementDisplay customDimensionMeasurementDisplay)
    {
        CustomDimension measureKeep = customDimensions.FirstOrDefault(cd => cd.measurementDisplay == customDimensionMeasurementDisplay);

        if (measureKeep != null)
        {
            // The display object stays in the scene, so the caller owns and must destroy it.
            customDimensions.Remove(measureKeep);

            MeasurementsChanged?.Invoke();
        }
    }
}
