/*
 * Manages a sling's angle label and the bezier curve that points to it. InitObjects creates both
 * from prefabs under GlobalTextContainer the first time it is needed. DisplaySlingAngleText places
 * the label near the lower snap point, offsets it sideways by the end target's nearest corner,
 * builds the curve between the high and low points and sets the label to myLogic.MyAngle(). The
 * first display hides both objects, SetSlingAngleActive shows or hides them together, and Destroy
 * removes them.
 */
using UnityEngine;

public class SlingDataDisplay
{
    public SlingMeasurementDisplay endSlingTextObjData;

    Transform globalTextContainer;
    public BezierCurve bezierCurve;

    public bool SlingAngleActive { get; set; }

    public SlingLogic myLogic;

    bool bInitSlingText = true;
    public void InitObjects()
    {
        // Only the label is checked; the curve is created in the same branch, so both exist after
        // this call. A scene object named GlobalTextContainer must exist.
        if (endSlingTextObjData == null)
        {
            globalTextContainer = GameObject.Find("GlobalTextContainer").transform;
            endSlingTextObjData = (Object.Instantiate(Resources.Load("Rigging/Slings/SlingMeasurementPrefab"), globalTextContainer) as GameObject).GetComponent<SlingMeasurementDisplay>();
            bezierCurve = (Object.Instantiate(Resources.Load("LineRenderers/BezierCurvePrefab"), globalTextContainer) as GameObject).GetComponent<BezierCurve>();
        }
    }

    public void DisplaySlingAngleText(Transform _sling, RiggingSnapTarget _startSnapTarget, RiggingSnapTarget _endSnapTarget, Vector3 _adjustedStartPos, Vector3 _adjustedEndPos)
    {
        InitObjects();

        // These temporary spheres only hold the two positions and are destroyed at the end of the
        // method.
        GameObject startRigPointObjData = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        GameObject endRigPointObjData = GameObject.CreatePrimitive(PrimitiveType.Sphere);

        Utilities.CopyObjectTransform(startRigPointObjData, _startSnapTarget.gameObject);
        Utilities.CopyObjectTransform(endRigPointObjData, _startSnapTarget.gameObject);
        startRigPointObjData.transform.position = _adjustedStartPos;
        endRigPointObjData.transform.position = _adjustedEndPos;

        Vector3 highPoint = startRigPointObjData.transform.position;
        Vector3 lowPoint = endRigPointObjData.transform.position;
        
        // The start point stays high unless it is strictly lower, so on equal heights the start is
        // the high point.
        if (startRigPointObjData.transform.position.y < endRigPointObjData.transform.position.y)
        {
            highPoint = endRigPointObjData.transform.position;
            lowPoint = startRigPointObjData.transform.position;
        }

        float rotX = _sling.localEulerAngles.x;
        float rotZ = _sling.localEulerAngles.z;

        // Chooses the offset axis from the larger local rotation. For example, x 20 and z 5 give
        // forward. localEulerAngles range from 0 to 360, so a small negative tilt such as -10
        // reads as 350 and usually wins.
        bool bIsAngledOnXAxis = Mathf.Abs(rotX) > Mathf.Abs(rotZ);
        Vector3 slingAngle = bIsAngledOnXAxis ? Vector3.forward : Vector3.left;

        endSlingTextObjData.transform.position = lowPoint;
        // For an end target TextSpawnSide returns ±1.7. The value is negated and applied along the
        // label's local axis, so a right-side corner moves it +1.7 along that axis, and the next
        // line raises it by 0.3.
        endSlingTextObjData.transform.Translate(slingAngle * -TextSpawnSide(_endSnapTarget, false));
        endSlingTextObjData.transform.Translate(Vector3.up * 0.3f);

        // Generate control points for the bezier curve
        bezierCurve.CreateCurvePoints(highPoint, lowPoint, bIsAngledOnXAxis);

        // The label's leader line starts halfway between control points 2 and 3, so the curve must
        // have at least four points.
        endSlingTextObjData.lrStartPosition =  Vector3.Lerp(bezierCurve.controlPoints[2].position, bezierCurve.controlPoints[3].position, 0.5f);
        endSlingTextObjData.Measurement = myLogic.MyAngle();

        // Only the first call hides the label and the curve; later calls leave their visibility as
        // the user set it.
        if (bInitSlingText) { SetSlingAngleActive(false); bInitSlingText = false; }
        Utilities.DestroyObject(startRigPointObjData);
        Utilities.DestroyObject(endRigPointObjData);
    }

    /// <summary>
    /// Right-side corners give a negative value and all other corners a positive one. Start points
    /// use 0.8 and end points 1.7.
    /// </summary>
    private float TextSpawnSide(RiggingSnapTarget riggingSnapTarget, bool bStartSlingPoint)
    {
        if (riggingSnapTarget.ClosestCorner == RiggingSnapTarget.Corner.TOP_FRONT_RIGHT || riggingSnapTarget.ClosestCorner == RiggingSnapTarget.Corner.TOP_BACK_RIGHT
            || riggingSnapTarget.ClosestCorner == RiggingSnapTarget.Corner.BOTTOM_FRONT_RIGHT || riggingSnapTarget.ClosestCorner == RiggingSnapTarget.Corner.BOTTOM_BACK_RIGHT)
        {
            return bStartSlingPoint ? -0.8f : -1.7f;
        }

        return bStartSlingPoint ? 0.8f : 1.7f;
    }

    public void SetSlingAngleActive(bool _value)
    {
        endSlingTextObjData.gameObject.SetActive(_value);
        bezierCurve.lineRenderer.enabled = _value;
        SlingAngleActive = _value;
    }

    public void Destroy()
    {
        if (endSlingTextObjData != null)
        {
            Utilities.DestroyObject(endSlingTextObjData.gameObject);
        }

        if (bezierCurve != null)
        {
            Utilities.DestroyObject(bezierCurve.gameObject);
        }
    }
}
