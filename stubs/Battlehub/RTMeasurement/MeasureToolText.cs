// Stand-in for Battlehub.RTMeasurement.MeasureToolText (runtime-editor asset's measurement tools): a measurement label, told the window whose camera it faces.
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTMeasurement
{
    public class MeasureToolText : MonoBehaviour
    {
        public RuntimeWindow Window { get; set; }
    }
}
