/*
 * Draws up to two distance measurements for one lifting lug on a spreader bar. Awake reads the
 * lug's hole and base children and records which face of the parent bar the base is nearest to.
 * DisplayDimensions is called by the parent's SpreaderBarDataDisplay. It compares the base's gap
 * to the bar with its gaps to other lugs on the same face, then shows the shortest of them.
 * SetColor and SetTextObject both use the stored face to choose the line colour and the label
 * offset.
 */
using System.Collections.Generic;
using UnityEngine;
using Battlehub.Dispatcher;
public class LiftingLugDataDisplay : MonoBehaviour
{
    public bool BShowDimensions;
    public Transform eyelitHole;
    public Transform eyelitBase;

    LugMeasurementDisplay lugMeasurement1;
    LugMeasurementDisplay lugMeasurement2;

    /// <summary>
    /// Needs at least two children, hole first and base second, and a parent. Face stays MAX until
    /// this runs, so lugs compared in DisplayDimensions must already have woken.
    /// </summary>
    private void Awake()
    {
        // parent hieracrhy => IndividualLiftingLugParent => eyeletHole & eyeletBase
        eyelitHole = transform.GetChild(0);
        eyelitBase = transform.GetChild(1);
        face = new ObjectInfoUtil().FindClosestFace(eyelitBase.gameObject, transform.parent.gameObject); // find face based on the base
    }
    /// <summary>
    /// Both prefab instances are created once and reused on later calls. When no other lug shares
    /// this face, only the first line is moved, and its colour and label are left as they were;
    /// otherwise both lines and both labels are updated.
    /// </summary>
    public void DisplayDimensions()
    {

        ObjectInfoUtil infoUtil = new ObjectInfoUtil();
        LineRendererUtil lineRendererUtil = new LineRendererUtil();
        // create measurement if it doesn't exist yet
        if (lugMeasurement1 == null)
        {
            GameObject lugObj = Instantiate(Resources.Load("SpreaderBars/LugMeasurementPrefab"), infoUtil.GetGlobalTextContainer()) as GameObject;
            lugMeasurement1 = lugObj.GetComponent<LugMeasurementDisplay>();
        }
        if (lugMeasurement2 == null)
        {
            GameObject lugObj = Instantiate(Resources.Load("SpreaderBars/LugMeasurementPrefab"), infoUtil.GetGlobalTextContainer()) as GameObject;
            lugMeasurement2 = lugObj.GetComponent<LugMeasurementDisplay>();
        }

        // Gap from this lug's base to the parent bar itself, which is the baseline that the
        // lug-to-lug gaps are compared against.
        ObjectInfoUtil.ClosestPoints origPoints = infoUtil.FindClosestPointsBetweenObjects(eyelitBase.position, eyelitBase.gameObject, transform.parent.gameObject, CheckVertical());

        // The parent's list includes this lug, so a count of one means it is alone on its face.
        List<LiftingLugDataDisplay> matchingLugs = transform.parent.gameObject.GetComponent<SpreaderBarDataDisplay>().liftingLugDataDisplays.FindAll((x) => x.face == face);

        // update line if only one object matches else use the one with closest point
        if (matchingLugs.Count <= 1)
        {
            lineRendererUtil.SetLineRendererPositions(lugMeasurement1.measurementLine, origPoints.Point1, origPoints.Point2);
            lineRendererUtil.CreateSideLines(lugMeasurement1.measurementLine);
        }
        else
        {
            List<ObjectInfoUtil.ClosestPoints> possiblePoints = new List<ObjectInfoUtil.ClosestPoints>();
            for (int i = 0; i < matchingLugs.Count; i++)
            {
                // Skips itself, so only gaps from this base to other lugs' holes become
                // candidates.
                if (matchingLugs[i].gameObject != gameObject)
                {
                    possiblePoints.Add(infoUtil.FindClosestPointsBetweenObjects(eyelitBase.position, eyelitBase.gameObject, matchingLugs[i].eyelitHole.gameObject, CheckVertical()));
                }
            }

            // MaxValue distances let any real candidate win its first comparison.
            ObjectInfoUtil.ClosestPoints origPoint = new ObjectInfoUtil.ClosestPoints(float.MaxValue, Vector3.zero, Vector3.zero);
            ObjectInfoUtil.ClosestPoints origPoint2 = new ObjectInfoUtil.ClosestPoints(float.MaxValue, Vector3.zero, Vector3.zero);
            // get origPoint (smallest)
            for (int i = 0; i < possiblePoints.Count; i++)
            {
                // Each candidate replaces origPoint when it is shorter, and otherwise replaces
                // origPoint2 when it is shorter than that. For example, with distances 2 then 3,
                // origPoint ends at 2 and origPoint2 at 3.
                if (possiblePoints[i].Distance < origPoint.Distance)
                {
                    origPoint = possiblePoints[i];
                }
                else if (possiblePoints[i].Distance < origPoint2.Distance)
                {

                    origPoint2 = possiblePoints[i];
                }
            }

            // update lines

            if (origPoints.Distance < origPoint.Distance || origPoints.Distance < origPoint2.Distance)
            {
             
                // Reached when the bar gap is shorter than either lug gap. Line one shows the bar
                // gap and line two shows the shorter lug gap.
                lineRendererUtil.SetLineRendererPositions(lugMeasurement1.measurementLine, origPoints.Point1, origPoints.Point2);
                lineRendererUtil.CreateSideLines(lugMeasurement1.measurementLine);
                SetColor(lugMeasurement1.measurementLine);
                SetTextObject(lugMeasurement1, origPoints);
                ObjectInfoUtil.ClosestPoints newLinePoints = origPoint.Distance < origPoint2.Distance ? origPoint : origPoint2;
                lineRendererUtil.SetLineRendererPositions(lugMeasurement2.measurementLine, newLinePoints.Point1, newLinePoints.Point2);
                lineRendererUtil.CreateSideLines(lugMeasurement2.measurementLine);
                SetColor(lugMeasurement2.measurementLine);
                SetTextObject(lugMeasurement2, newLinePoints);
            }
            else
            {
                // Neither lug gap is longer than the bar gap here, so the bar measurement is not
                // shown and the two lug gaps take both lines.
                lineRendererUtil.SetLineRendererPositions(lugMeasurement1.measurementLine, origPoint.Point1, origPoint.Point2);
                lineRendererUtil.CreateSideLines(lugMeasurement1.measurementLine);

                lineRendererUtil.SetLineRendererPositions(lugMeasurement2.measurementLine, origPoint2.Point1, origPoint2.Point2);
                lineRendererUtil.CreateSideLines(lugMeasurement2.measurementLine);

                //highlight line
                SetColor(lugMeasurement1.measurementLine);
                SetColor(lugMeasurement2.measurementLine);
                // set text obj positions
                SetTextObject(lugMeasurement1, origPoint);
                SetTextObject(lugMeasurement2, origPoint2);


            }
        }
    }
    /// <summary>
    /// Stays MAX until Awake finds the real face; DisplayDimensions groups lugs by this value.
    /// </summary>
    public ObjectInfoUtil.Face face = ObjectInfoUtil.Face.MAX;

    /// <summary>
    /// True only for LEFT and RIGHT faces, and passed straight to FindClosestPointsBetweenObjects.
    /// </summary>
    private bool CheckVertical()
    {
        return face == ObjectInfoUtil.Face.LEFT || face == ObjectInfoUtil.Face.RIGHT; // allow for lug to be positioned in the x-y
    }
    private void SetColor(LineRenderer line)
    {
        LineRendererUtil lineRendererUtil = new LineRendererUtil();
        // TOP and LEFT lines are blue; every other face, including MAX, gives red.
        if (face == ObjectInfoUtil.Face.TOP || face == ObjectInfoUtil.Face.LEFT)
        {
            lineRendererUtil.SetColor(line, Color.blue);
        }
        else
        {
            lineRendererUtil.SetColor(line, Color.red);
        }

    }
    // move text object directly beside lug base in a direction apart of the face ( needed because when flipped, the point may be directly underneath the lug base)
    private void SetTextObject(LugMeasurementDisplay lugTextObj, ObjectInfoUtil.ClosestPoints closestPoint)
    {
        // The label shows the distance and starts at the midpoint of the measured segment.
        lugTextObj.Measurement = closestPoint.Distance;
        lugTextObj.transform.position = closestPoint.MidPoint();
        float moveDistance = 0.2f;
        // Translate without a Space argument moves along the label's own local axes, 0.2 units
        // toward the face's side. MAX and any face not listed leave the label at the midpoint.
        switch (face)
        {
            case ObjectInfoUtil.Face.TOP:
                lugTextObj.transform.Translate(Vector3.up * moveDistance);
                break;
            case ObjectInfoUtil.Face.BOTTOM:
                lugTextObj.transform.Translate(Vector3.down * moveDistance);
                break;
            case ObjectInfoUtil.Face.FRONT:
                lugTextObj.transform.Translate(Vector3.forward * moveDistance);
                break;
            case ObjectInfoUtil.Face.BACK:
                lugTextObj.transform.Translate(Vector3.back * moveDistance);
                break;
            case ObjectInfoUtil.Face.LEFT:
                lugTextObj.transform.Translate(Vector3.left * moveDistance);
                break;
            case ObjectInfoUtil.Face.RIGHT:
                lugTextObj.transform.Translate(Vector3.right * moveDistance);
                break;
        }
    }
}
