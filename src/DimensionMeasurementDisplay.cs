/*
 * Adds nothing to MeasurementDisplay, so it behaves exactly as its base class.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TalraRix.Reloadify_UnityGameClient.Base;

public class DimensionMeasurementDisplay : MeasurementDisplay
{
}
