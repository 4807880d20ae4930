/*
 * Maps an input to an output along straight lines between curve points, working on the input's
 * magnitude and restoring its sign afterwards. Points must be sorted by x; the default curve
 * returns inputs up to 1 unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GalraTix
{
    [Serializable]
    public class ControlCurve
    {
        [SerializeField]
        private List<Vector2> controlCurvePts = new List<Vector2>();

        public ControlCurve()
        {
            controlCurvePts = new List<Vector2>()
            {
                new Vector2(0, 0),
                new Vector2(1, 1)
            };
        }

        public ControlCurve(List<Vector2> controlCurvePts)
        {
            // The list is kept as given, so later changes to it alter the curve.
            this.controlCurvePts = controlCurvePts;
        }

        public float GetControlValue(float inputValue, bool normalizeOutput = true)
        {
            if (inputValue == 0)
            {
                return 0;
            }
            if (Mathf.Abs(inputValue) == 1)
            {
                return inputValue;
            }

            Vector2 lowerPoint = Vector2.zero;
            Vector2 upperPoint = Vector2.zero;
            bool pointsFound = false;
            for (int i = 0; i < controlCurvePts.Count; i++)
            {
                // The chosen pair always has lower.x at or below the magnitude and upper.x above
                // it, so the slope never divides by zero.
                if (controlCurvePts[i].x > Mathf.Abs(inputValue))
                {
                    if (i == 0)
                    {
                        break;
                    }
                    lowerPoint = controlCurvePts[i - 1];
                    upperPoint = controlCurvePts[i];
                    pointsFound = true;
                    break;
                }
            }

            // Magnitudes at or past the last point, or below the first, are logged and returned
            // unchanged.
            if (!pointsFound)
            {
                Debug.LogError(string.Format("Something went wrong with {0}", inputValue));
                return inputValue;
            }

            float slope = (upperPoint.y - lowerPoint.y) / (upperPoint.x - lowerPoint.x);
            float outputValue = slope * (Mathf.Abs(inputValue) - upperPoint.x) + upperPoint.y;
            return Mathf.Sign(inputValue) * outputValue;
        }
    }
}
