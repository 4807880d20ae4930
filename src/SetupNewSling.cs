/*
 * Runs once on Awake and places a new sling's two snap spheres at the centres of its collider's
 * top and bottom faces. The object's rotation is zeroed while the bounds are read. The face points
 * are parented to the object, so restoring the rotation carries them to their rotated world
 * positions. The higher point becomes the start sphere. SetSnapPoints instantiates the SnapSphere
 * prefab twice, links the pair as sisters, records each sphere's nearest bounding-box corner and
 * has SlingLogic rebuild the cylinder between them.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetupNewSling : MonoBehaviour
{
    GameObject activeObject;
    public List<Material> materialList;

    void Awake()
    {
        activeObject = gameObject;
        CreateLineRenderFromObject();
    }


    /// <summary>
    /// This function creates two temporary "face" objects for the start and end point from the object's bounds,
    /// and places the sling's snap spheres at those points.
    /// </summary>
    private void CreateLineRenderFromObject()
    {
        // Zeroing the rotation lets the world-space bounds line up with the object's own axes
        // while the face centres are taken.
        Vector3 savedSlingEuler = activeObject.transform.eulerAngles;
        activeObject.transform.eulerAngles = Vector3.zero;
        Bounds bounds = activeObject.GetComponent<Collider>().bounds;

        GameObject startSnapTarget = new GameObject();
        GameObject endSnapTarget = new GameObject();

        // The midpoint of two opposite top corners is the centre of the top face, and the same
        // holds for the bottom corners.
        AlignFace(startSnapTarget, FindMidpoint(bounds.TopBackLeft(), bounds.TopFrontRight()));
        AlignFace(endSnapTarget, AdjustPoint(FindMidpoint(bounds.BottomBackLeft(), bounds.BottomFrontRight())));
        // Both face objects are children by now, so they rotate with the object here and keep
        // their positions relative to it.
        activeObject.transform.eulerAngles = savedSlingEuler;

        Vector3 pointOne = startSnapTarget.transform.position;
        Vector3 pointTwo = endSnapTarget.transform.position;

        // On equal heights the comparison is false, so pointTwo, the bottom-face point, becomes
        // the start.
        Vector3 upperPoint = pointOne.y > pointTwo.y ? pointOne : pointTwo;
        Vector3 lowerPoint = pointOne.y > pointTwo.y ? pointTwo : pointOne;

        SetSnapPoints(upperPoint, lowerPoint);

        Utilities.DestroyObject(startSnapTarget);
        Utilities.DestroyObject(endSnapTarget);
    }

    private void AlignFace(GameObject face, Vector3 position)
    {
        face.transform.position = position;
        face.transform.localEulerAngles = activeObject.transform.localEulerAngles;
        // Setting parent after the position keeps the face's world position and stores it relative
        // to activeObject.
        face.transform.parent = activeObject.transform;
    }

    private Vector3 FindMidpoint(Vector3 startPos, Vector3 endPos)
    {
        return Vector3.Lerp(startPos, endPos, 0.5f);
    }

    /// <summary>
    /// Rotates the point about activeObject's position by activeObject's local Euler angles, using
    /// a temporary pivot object. In CreateLineRenderFromObject the world rotation is zero at this
    /// call, so an unparented object gets the point back unchanged. The temporary objects are
    /// destroyed after the position is read.
    /// </summary>
    private Vector3 AdjustPoint(Vector3 position)
    {
        GameObject newPointObject = new GameObject
        {
            transform = { position = position }
        };
        GameObject cubeCopy = new GameObject();
        cubeCopy.transform.position = activeObject.transform.position;
        newPointObject.transform.SetParent(cubeCopy.transform);
        cubeCopy.transform.localEulerAngles = activeObject.transform.localEulerAngles;
        Vector3 toReturn = newPointObject.transform.position;
        Destroy(newPointObject);
        Destroy(cubeCopy);
        return toReturn;
    }

    /// <summary>
    /// Uses the collider's world-space bounds at the object's current rotation. The eight distances
    /// are added in a fixed order that IsSmallestFace indexes by the corner's integer value, so
    /// this order must match the enum.
    /// </summary>
    private RiggingSnapTarget.Corner FindClosestCorner(Vector3 point)
    {
        Bounds bounds = activeObject.GetComponent<Collider>().bounds;

        List<float> distances = new List<float>();
        distances.Add(Vector3.Distance(point, bounds.TopFrontLeft()));
        distances.Add(Vector3.Distance(point, bounds.TopFrontRight()));
        distances.Add(Vector3.Distance(point, bounds.TopBackLeft()));
        distances.Add(Vector3.Distance(point, bounds.TopBackRight()));

        distances.Add(Vector3.Distance(point, bounds.BottomFrontLeft()));
        distances.Add(Vector3.Distance(point, bounds.BottomFrontRight()));
        distances.Add(Vector3.Distance(point, bounds.BottomBackLeft()));
        distances.Add(Vector3.Distance(point, bounds.BottomBackRight()));

        // Corners are tried in list order, so on a tie the earliest corner in this sequence is
        // returned.
        if (IsSmallestFace(RiggingSnapTarget.Corner.TOP_FRONT_LEFT, distances))
        {
            return RiggingSnapTarget.Corner.TOP_FRONT_LEFT;
        }

        if (IsSmallestFace(RiggingSnapTarget.Corner.TOP_FRONT_RIGHT, distances))
        {
            return RiggingSnapTarget.Corner.TOP_FRONT_RIGHT;
        }

        if (IsSmallestFace(RiggingSnapTarget.Corner.TOP_BACK_LEFT, distances))
        {
            return RiggingSnapTarget.Corner.TOP_BACK_LEFT;
        }

        if (IsSmallestFace(RiggingSnapTarget.Corner.TOP_BACK_RIGHT, distances))
        {
            return RiggingSnapTarget.Corner.TOP_BACK_RIGHT;
        }

        if (IsSmallestFace(RiggingSnapTarget.Corner.BOTTOM_FRONT_LEFT, distances))
        {
            return RiggingSnapTarget.Corner.BOTTOM_FRONT_LEFT;
        }

        if (IsSmallestFace(RiggingSnapTarget.Corner.BOTTOM_FRONT_RIGHT, distances))
        {
            return RiggingSnapTarget.Corner.BOTTOM_FRONT_RIGHT;
        }

        if (IsSmallestFace(RiggingSnapTarget.Corner.BOTTOM_BACK_LEFT, distances))
        {
            return RiggingSnapTarget.Corner.BOTTOM_BACK_LEFT;
        }

        if (IsSmallestFace(RiggingSnapTarget.Corner.BOTTOM_BACK_RIGHT, distances))
        {
            return RiggingSnapTarget.Corner.BOTTOM_BACK_RIGHT;
        }

        return RiggingSnapTarget.Corner.BOTTOM_BACK_LEFT;
    }

    /// <summary>
    /// The comparison is strict, so a distance equal to the minimum still counts as the smallest.
    /// For example, distances 2, 1, 1 make both index 1 and index 2 smallest.
    /// </summary>
    private bool IsSmallestFace(RiggingSnapTarget.Corner face, List<float> distances)
    {
        float valueToCheck = distances[(int)face];
        for (int i = 0; i < distances.Count; i++)
        {
            if (valueToCheck > distances[i])
            {
                return false;
            }
        }

        return true;
    }

    public void SetSnapPoints(Vector3 start, Vector3 end)
    {
        SlingLogic slingLogic = gameObject.GetComponent<SlingLogic>();
        // Spheres are created only when both targets are empty, so repeated calls never add a
        // second pair.
        if (null != slingLogic && slingLogic.StartSnapTarget == null && slingLogic.EndSnapTarget == null)
        {
            GameObject startSnapSphere = Instantiate(Resources.Load("SnapSphere") as GameObject);
            startSnapSphere.transform.position = start;
            startSnapSphere.transform.localScale = new Vector3(.25f, .25f, .25f);
            startSnapSphere.name = gameObject.name + "_StartSphereNew";
            startSnapSphere.tag = "SlingSnap";
            // materialList needs at least two entries: index 0 is used for the start sphere and
            // index 1 for the end sphere.
            startSnapSphere.GetComponent<Renderer>().material = materialList[0];
            slingLogic.StartSnapTarget = startSnapSphere.GetComponent<RiggingSnapTarget>();
            slingLogic.StartSnapTarget.attachedSlingLogic = slingLogic;
            slingLogic.StartSnapTarget.ClosestCorner = FindClosestCorner(start);

            GameObject endSnapSphere = Instantiate(Resources.Load("SnapSphere") as GameObject);
            endSnapSphere.transform.position = end;
            endSnapSphere.transform.localScale = new Vector3(.25f, .25f, .25f);
            endSnapSphere.name = gameObject.name + "_EndSphereNew";
            endSnapSphere.tag = "SlingSnap";
            endSnapSphere.GetComponent<Renderer>().material = materialList[1];
            slingLogic.EndSnapTarget = endSnapSphere.GetComponent<RiggingSnapTarget>();
            slingLogic.EndSnapTarget.attachedSlingLogic = slingLogic;
            slingLogic.EndSnapTarget.ClosestCorner = FindClosestCorner(end);

            // Each target refers to the other, and the cylinder is rebuilt only after both are
            // fully set.
            slingLogic.StartSnapTarget.SisterSnap = slingLogic.EndSnapTarget;
            slingLogic.EndSnapTarget.SisterSnap = slingLogic.StartSnapTarget;

            slingLogic.UpdateCylinderBetweenPoints();
        }
    }
}
