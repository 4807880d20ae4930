/*
 * Keeps a two-point LineRenderer drawn between two transforms. Each constructor draws the line
 * once, and callers must call UpdateLine again whenever the points move; it does nothing while the
 * renderer or either point is missing.
 */
using UnityEngine;

namespace GalraTix
{
    public class RiggingLineData
    {
        public Transform point1;
        public Transform point2;

        public LineRenderer lineRenderer;

        /// <summary>
        /// This overload uses the two joints' transforms as the endpoints.
        /// </summary>
        public RiggingLineData(FixedJoint joint1, FixedJoint joint2, LineRenderer lineRenderer)
        {
            this.point1 = joint1.transform;
            this.point2 = joint2.transform;
            this.lineRenderer = lineRenderer;

            UpdateLine();
        }

        public RiggingLineData(Transform point1, Transform point2, LineRenderer lineRenderer)
        {
            this.point1 = point1;
            this.point2 = point2;
            this.lineRenderer = lineRenderer;

            UpdateLine();
        }

        public void UpdateLine()
        {
            if (lineRenderer == null || point1 == null || point2 == null)
            {
                return;
            }

            lineRenderer.SetPosition(0, point1.position);
            lineRenderer.SetPosition(1, point2.position);
        }
    }

}
