using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the sling pieces as segment and corner prefabs under the sling's HitchContainer. The
/// index fields pick which segments become the hitch end objects read by SlingLogic.
/// </summary>
public class SlingWrapping
{
    SlingLogic slingLogic;
    GameObject load;
    Vector3 centerPoint;
    float wrapDirection;

    // indexes used to set slingLogic properties
    int hitchEndCylObjIndex;
    /// <summary>
    /// Each index is compared with the loop counter in CreateCylinderObjs, so it names the segment
    /// that starts at pos[index], not the point itself.
    /// </summary>
    int hitchStartCylObjIndex;
    int hitchStartObjIndex;
    int hitchStartLookAtObjIndex;
    int hitchEndObjIndex;
    int hitchEndLookAtObjIndex;

    // used the draw objects on the cylinder sling for visiblity  
    public void CreateCylinderSlingWrapZ(SlingLogic _slingLogic)
    {
        slingLogic = _slingLogic;
        // Expects the lower point object to sit under a LoadLogic. Without one this line throws.
        load = _slingLogic.LowerPointObj().GetComponentInParent<Battlehub.RTEditor.LoadLogic>().gameObject;

        // Moving the container to the load first means the children created later keep their world
        // positions relative to the load.
        slingLogic.HitchContainer.transform.position = load.transform.position;

        // get load gameobject clone.
        GameObject loadClone = Utilities.CreateCloneObj(load, true);

        //  create object relative to load left to hitch to, orient this point based on load rotation
        GameObject lowerPointObj = new GameObject();
        // Parenting the lower point to the clone before the clone is reset carries the point along
        // when the clone's rotation changes.
        lowerPointObj.transform.SetParent(loadClone.transform);
        lowerPointObj.transform.position = slingLogic.LowerPoint();
        loadClone.transform.parent = null;
        // The clone is laid at 90 degrees on x, so the wrap circle is built in the ZY plane around
        // its position.
        loadClone.transform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);

        // if load is sphere the center points need to be flattened to the a plane
        float zPosition = load.GetComponent<BaseLogic>().MyShape == PossibleShapes.Sphere ? 0.0f : lowerPointObj.transform.position.z;
        // The circle center takes the clone's x and y and the z where the sling crosses the load,
        // so the first wrap sits at the hitch point.
        centerPoint = new Vector3(loadClone.transform.position.x, loadClone.transform.position.y, zPosition);
        // Half of the z scale is used as the circle radius.
        float loadDiameter = loadClone.transform.localScale.z / 2.0f;

        // 30 points give 12 degree steps, which must match the 360/30 in FindCirclePointZY.
        int numPoints = 30;
        List<Vector3> pos = new List<Vector3>();

        // create the 3 points on the cylinder, remove one or two of the points based on the hitch
        // in y = 0 of point

        Vector3 zeroPos = FindCirclePointZY(0, loadDiameter);
        // Point 0 is the top of the circle, because FindCirclePointZY adds 90 degrees.
        Vector3 lookAtPos = new Vector3(zeroPos.x, zeroPos.y, zeroPos.z);
        lookAtPos = Utilities.FindRotatedPoint(lookAtPos, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));

        // lerp x from 0, until get to desired height specfied by hitch leg height.
        while (lookAtPos.y - zeroPos.y < slingLogic.BasketHitchLegHeight - 0.02f)
        {
            // Each step moves 1% of the remaining distance toward the upper point. It stops within
            // 0.02 of the leg height above the top of the circle. If the upper point is never that
            // high, this loop stops once a step no longer moves the point.
            Vector3 previousPos = lookAtPos;
            lookAtPos = Vector3.Lerp(lookAtPos, slingLogic.UpperPoint(), 0.01f);
            if (lookAtPos == previousPos)
                break;
        }
        // Skipping points at each end keeps the straight leg from the lifted point from cutting
        // through the load. Example: a leg of 0.6 ft removes 2 points, so the wrap starts at 24
        // degrees.
        Vector3 startPos = FindCirclePointZY(PointsToRemoveStart(), loadDiameter);
        Vector3 endPos = FindCirclePointZY(numPoints - PointsToRemoveEnd(), loadDiameter);
        startPos = Utilities.FindRotatedPoint(startPos, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));
        endPos = Utilities.FindRotatedPoint(endPos, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));

        // create starting corners from start point to center of first wrap
        // this is used to find where to place hitchStartPoint, hitchEndPoint
        hitchStartLookAtObjIndex = pos.Count;
        // Both indexes are 0, so the segment from lookAtPos to startPos gives hitchStartLookAtObj
        // and hitchEndObj at lookAtPos.
        hitchEndObjIndex = pos.Count;
        pos.Add(lookAtPos);
        pos.Add(startPos);
        // create main wrap points until end wrap
        for (int i = PointsToRemoveStart() + 1; i <= numPoints - PointsToRemoveEnd() + 1; i++)
        {
            Vector3 nextPos = FindCirclePointZY(i, loadDiameter);
            nextPos = Utilities.FindRotatedPoint(nextPos, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));
            pos.Add(nextPos);
        }

        // The segment from endPos back up to lookAtPos becomes hitchEndCylObj, and
        // hitchEndLookAtObj is placed at endPos.
        hitchEndCylObjIndex = pos.Count; // this is used to find the hitchEndCylObj set by CreateCylinderObjs
        hitchEndLookAtObjIndex = pos.Count; // this is used to find the hitchEndPoint
        pos.Add(endPos);

        // create ending corners from center of last wrap to end point
        // hitchStartObj is the upper point of the hitch and is centered on the x the top of the lift point
        hitchStartObjIndex = pos.Count;
        // The segment from lookAtPos to the upper point becomes hitchStartCylObj, and
        // hitchStartObj is placed at the upper point.
        hitchStartCylObjIndex = pos.Count; // this is used to find the hitchStartCylObj set by CreateCylinderObjs
        pos.Add(lookAtPos);
        pos.Add(slingLogic.UpperPoint());

        // Only this first wrap sets the sling end objects. Later wraps pass false.
        CreateCylinderObjs(pos, false, true);
        // create remaining wraps

        wrapDirection = loadClone.transform.position.z > zPosition ? -1 : 1;
        // The center is reset because FindCirclePointZY read it during the first wrap.
        // CreateCylinderWrap then shifts it for each extra wrap.
        centerPoint = new Vector3(loadClone.transform.position.x, loadClone.transform.position.y, zPosition);


        // NumOfWraps of 1 or less draws only the first wrap.
        for (int i = 1; i < slingLogic.NumOfWraps; i++)
        {
            CreateCylinderWrap(loadDiameter);
        }

        // The lower point object was parented to the clone, so it is destroyed with it.
        Utilities.DestroyObject(loadClone);
    }

    private int PointsToRemoveStart()
    {
        // Higher legs remove more points from the start of the arc, between 0 and 6 of the 30.
        float feet = slingLogic.BasketHitchLegHeight.ToFeet();

        if (feet < .3)  // < 3.6in
        {
            return 0; // remove 0 because the sling points naturally follow the hitch leg height comfortably
        }
        else if (feet < .5) // < 6in
        {
            return 1; // remove 1 to allow for a little wiggle room when snapping
        }
        else if (feet < .75)  //< 9in
        {
            return 2;
        }
        else if (feet < 1.0)    // < 12 in
        {
            return 4;  
        }
        else
        {
            return 6;
        }
        
    }
    private int PointsToRemoveEnd()
    {
        float feet = slingLogic.BasketHitchLegHeight.ToFeet();
        // Hardware below the sling also takes up room at the end of the arc. The more hardware,
        // the more points are removed, up to 6.
        if(feet < .3 && slingLogic.BelowCustomHardwareCount() <= 0) // 3.6 in
        {
            return 0;
        }    
        else if (feet < .5 && slingLogic.BelowCustomHardwareCount() <= 0)
        {
            return 1;
        }
        else if (feet < .75 && slingLogic.BelowCustomHardwareCount() <= 1)
        {
            return 2;
        }
        else if (feet < .75 && slingLogic.BelowCustomHardwareCount() <= 2)
        {
            return 3;
        }
        else if (feet < 1 && slingLogic.BelowCustomHardwareCount() <= 2)
        {
            return 4;
        }
        else if (feet < 1 && slingLogic.BelowCustomHardwareCount() <= 3)
        {
            return 5;
        }
        else
        {
            return 6;
        }
    }
    /// <summary>
    /// Each call shifts the shared centerPoint by one wrap step, so repeated calls build wraps side
    /// by side.
    /// </summary>
    private void CreateCylinderWrap(float radius)
    {
        int numPoints = 30;
        List<Vector3> pos = new List<Vector3>();
        // use the center point passed in to create the full wrap
        centerPoint = MoveZVector(centerPoint);

        // create the wrap points 
        for (int i = 0; i <= numPoints; i++)
        {
            pos.Add(FindCirclePointZY(i, radius));
        }
        CreateCylinderObjs(pos, true, false); // create objs where theres no sets
    }
    // Calculates the point given a circle. Using trigonometry.
    private Vector3 FindCirclePointZY(int index, float radius)
    {
        // Example: index 5 gives 5 * 12 + 90 = 150 degrees.
        float angleSeg = 360.0f / 30; // 12 degrees
        angleSeg *= index;
        angleSeg += 90.0f;
        float y = Mathf.Sin(Mathf.Deg2Rad * angleSeg) * radius;
        float z = Mathf.Cos(Mathf.Deg2Rad * angleSeg) * radius;
        // The circle lies in the plane z = centerPoint.z, and its horizontal offset is applied to
        // x.
        return new Vector3(centerPoint.x + z, centerPoint.y + y, centerPoint.z);
    }
   
    // creates wrap around straight box load in the z-direction
    public void CreateBoxSlingWrapZ(SlingLogic _slingLogic)
    {
        slingLogic = _slingLogic;

        load = _slingLogic.LowerPointObj().GetComponentInParent<Battlehub.RTEditor.LoadLogic>().gameObject;

        slingLogic.HitchContainer.transform.position = load.transform.position;

        // get load gameobject clone.
        GameObject loadClone = Utilities.CreateCloneObj(load, true);

        //  create object relative to load left to hitch to, orient this point based on load rotation
        GameObject lowerPointObj = new GameObject();
        lowerPointObj.transform.SetParent(loadClone.transform);
        lowerPointObj.transform.position = slingLogic.LowerPoint();
        loadClone.transform.parent = null;
        // The clone's rotation is cleared, so the face positions are axis aligned. The load's y
        // rotation is put back on each point afterwards.
        loadClone.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        float loadzPos = lowerPointObj.transform.position.z;


        // get the positions of the edges of the cube face the sling hitches too.
        Vector3 left = FindObjectFacesHelper.FindTargetFaceStatic(loadClone, Face.FRONT);
        Vector3 right = FindObjectFacesHelper.FindTargetFaceStatic(loadClone, Face.BACK);
        Vector3 top = FindObjectFacesHelper.FindTargetFaceStatic(loadClone, Face.TOP);
        Vector3 bottom = FindObjectFacesHelper.FindTargetFaceStatic(loadClone, Face.BOTTOM); // lower point of side of box the sling hitches too
        // The top and bottom are flattened onto the z plane where the sling crosses the load.
        top = new Vector3(top.x, top.y, loadzPos);
        bottom = new Vector3(bottom.x, bottom.y, loadzPos);

        Vector3 lookAtPos = new Vector3(top.x, top.y, top.z);
        lookAtPos = Utilities.FindRotatedPoint(lookAtPos, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));

        // lerp x from 0, until get to desired height specfied by hitch leg height.
        while (lookAtPos.y - top.y < slingLogic.BasketHitchLegHeight - 0.02f)
        {
            Vector3 previousPos = lookAtPos;
            lookAtPos = Vector3.Lerp(lookAtPos, slingLogic.UpperPoint(), 0.01f);
            if (lookAtPos == previousPos)
                break;
        }

        // find the remaining faces for hitch placement
        Vector3 blf = new Vector3(left.x, bottom.y, loadzPos);
        // The front and back faces are used as left and right, so the wrap loops around in the XY
        // plane at loadzPos.
        Vector3 brf = new Vector3(right.x, bottom.y, loadzPos);
        Vector3 tlf = new Vector3(left.x, top.y, loadzPos);
        Vector3 trf = new Vector3(right.x, top.y, loadzPos);
        blf = Utilities.FindRotatedPoint(blf, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));
        brf = Utilities.FindRotatedPoint(brf, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));
        tlf = Utilities.FindRotatedPoint(tlf, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));
        trf = Utilities.FindRotatedPoint(trf, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));

        // start wrap points
        // hitchStartPoint = lookAtPos position

        // create 4 corner points 
        List<Vector3> hitchDirPos = new List<Vector3>();
        hitchDirPos.Add(lookAtPos);  // hitchStartLookAtObj  
        hitchDirPos.Add(tlf);
        hitchDirPos.Add(blf);
        hitchDirPos.Add(brf);
        hitchDirPos.Add(trf);
        hitchDirPos.Add(lookAtPos); // hitchStartObj
        hitchDirPos.Add(slingLogic.UpperPoint());


        // This is the same list object as hitchDirPos, not a copy.
        List<Vector3> pos = hitchDirPos;

        // set sling indexes.
        hitchEndCylObjIndex = 4;// hitchStartPoint 2 index
        hitchStartObjIndex = 5;// lookAtPos
        hitchStartCylObjIndex = 5;
        hitchStartLookAtObjIndex = 0; //lookAtPos
        hitchEndObjIndex = 0;
        hitchEndLookAtObjIndex = 4; // hitchStartPoint

        wrapDirection = loadClone.transform.position.z > loadzPos ? -1 : 1;
        CreateCylinderObjs(pos, false, true);

        // end wrap points, end point is same as start point, create mirror in the z direction.

        for (int i = 1; i < slingLogic.NumOfWraps; i++)
        {
            // Extra wraps are open loops of outline only, shifted one wrap step further each time.
            // Only the first wrap has the leg to the upper point.
            top = MoveZVector(top);
            tlf = MoveZVector(tlf);
            blf = MoveZVector(blf);
            brf = MoveZVector(brf);
            trf = MoveZVector(trf);

            // start points
            pos = new List<Vector3>();
            pos.Add(top);
            pos.Add(tlf);
            pos.Add(blf);
            pos.Add(brf);
            pos.Add(trf);
            pos.Add(top);
            CreateCylinderObjs(pos, true, false);
        }

        Utilities.DestroyObject(loadClone);
    }
   
    // creates wrap around straight box load in the x-direction
    public void CreateBoxSlingWrapX(SlingLogic _slingLogic)
    {
        slingLogic = _slingLogic;

        load = _slingLogic.LowerPointObj().GetComponentInParent<Battlehub.RTEditor.LoadLogic>().gameObject;

        slingLogic.HitchContainer.transform.position = load.transform.position;

        // get load gameobject clone.
        GameObject loadClone = Utilities.CreateCloneObj(load, true);

        //  create object relative to load left to hitch to, orient this point based on load rotation
        GameObject lowerPointObj = new GameObject();
        lowerPointObj.transform.SetParent(loadClone.transform);
        lowerPointObj.transform.position = slingLogic.LowerPoint();
        loadClone.transform.parent = null;
        loadClone.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        float loadxPos = lowerPointObj.transform.position.x;


        // get the positions of the edges of the cube face the sling hitches too.
        Vector3 left = FindObjectFacesHelper.FindTargetFaceStatic(loadClone, Face.LEFT);
        Vector3 right = FindObjectFacesHelper.FindTargetFaceStatic(loadClone, Face.RIGHT);
        Vector3 top = FindObjectFacesHelper.FindTargetFaceStatic(loadClone, Face.TOP);
        Vector3 bottom = FindObjectFacesHelper.FindTargetFaceStatic(loadClone, Face.BOTTOM); // lower point of side of box the sling hitches too
        top = new Vector3(loadxPos, top.y, top.z);
        bottom = new Vector3(loadxPos, bottom.y, bottom.z);

        Vector3 lookAtPos = new Vector3(top.x, top.y, top.z);
        lookAtPos = Utilities.FindRotatedPoint(lookAtPos, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));

        // lerp x from 0, until get to desired height specfied by hitch leg height.
        while (lookAtPos.y - top.y < slingLogic.BasketHitchLegHeight - 0.02f)
        {
            Vector3 previousPos = lookAtPos;
            lookAtPos = Vector3.Lerp(lookAtPos, slingLogic.UpperPoint(), 0.01f);
            if (lookAtPos == previousPos)
                break;
        }

        // find the remaining faces for hitch placement
        Vector3 blf = new Vector3(loadxPos, bottom.y, left.z);
        Vector3 brf = new Vector3(loadxPos, bottom.y, right.z);
        Vector3 tlf = new Vector3(loadxPos, top.y, left.z);
        Vector3 trf = new Vector3(loadxPos, top.y, right.z);
        blf = Utilities.FindRotatedPoint(blf, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));
        brf = Utilities.FindRotatedPoint(brf, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));
        tlf = Utilities.FindRotatedPoint(tlf, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));
        trf = Utilities.FindRotatedPoint(trf, new Vector3(0.0f, load.transform.localEulerAngles.y, 0.0f));

        // start wrap points
        // hitchStartPoint = lookAtPos position

        // create 4 corner points 
        List<Vector3> hitchDirPos = new List<Vector3>();
        hitchDirPos.Add(lookAtPos);  // hitchStartLookAtObj  
        hitchDirPos.Add(tlf);
        hitchDirPos.Add(blf);
        hitchDirPos.Add(brf);
        hitchDirPos.Add(trf);
        hitchDirPos.Add(lookAtPos); // hitchStartObj
        hitchDirPos.Add(slingLogic.UpperPoint());


        List<Vector3> pos = hitchDirPos;

        // set sling indexes.
        hitchEndCylObjIndex = 4;// hitchStartPoint 2 index
        hitchStartObjIndex = 5;// lookAtPos
        hitchStartCylObjIndex = 5;
        hitchStartLookAtObjIndex = 0; //lookAtPos
        hitchEndObjIndex = 0;
        hitchEndLookAtObjIndex = 4; // hitchStartPoint

        wrapDirection = loadClone.transform.position.x > loadxPos ? -1 : 1;
        CreateCylinderObjs(pos, false, true);

        // end wrap points, end point is same as start point, create mirror in the x direction.

        for (int i = 1; i < slingLogic.NumOfWraps; i++)
        {
            top = MoveXVector(top);
            tlf = MoveXVector(tlf);
            blf = MoveXVector(blf);
            brf = MoveXVector(brf);
            trf = MoveXVector(trf);

            // start points
            pos = new List<Vector3>();
            pos.Add(top);
            pos.Add(tlf);
            pos.Add(blf);
            pos.Add(brf);
            pos.Add(trf);
            pos.Add(top);
            CreateCylinderObjs(pos, true, false);
        }

        Utilities.DestroyObject(loadClone);
    }

    // increments wrap and sling in correct direction for the next wrap
    private Vector3 MoveZVector(Vector3 pos)
    {
        // The step is the sling diameter plus the spacing, so wraps never overlap when the spacing
        // is 0. A negative spacing reverses the direction. Example: diameter 0.1 and spacing -0.05
        // give -0.15.
        float newDistance = slingLogic.SlingDiameter + Mathf.Abs(slingLogic.WrapSpacing);
        newDistance = slingLogic.WrapSpacing < 0.0f ? -newDistance : newDistance;
        float distance = newDistance * wrapDirection;
        return new Vector3(pos.x, pos.y, pos.z + distance);
    }

    private Vector3 MoveXVector(Vector3 pos)
    {
        float newDistance = slingLogic.SlingDiameter + Mathf.Abs(slingLogic.WrapSpacing);
        newDistance = slingLogic.WrapSpacing < 0.0f ? -newDistance : newDistance;
        float distance = newDistance * wrapDirection;
        return new Vector3(pos.x + distance, pos.y, pos.z);
    }
    #region Drawing

    private GameObject CreateSphereObjs(Vector3 pos, Transform parent)
    {
        // The y scale of the corner is the sling diameter too, so corners are spheres that fill
        // the bends between segments.
        GameObject cylinderPos = MonoBehaviour.Instantiate(Resources.Load("SlingWrapCorner"), parent) as GameObject;
        cylinderPos.transform.localScale = new Vector3(slingLogic.SlingDiameter, slingLogic.SlingDiameter, slingLogic.SlingDiameter);
        cylinderPos.transform.position = pos;
        return cylinderPos;
    }

    private void CreateCylinderObjs(List<Vector3> _lr, bool includeCorners = true, bool setSlingEnds = false)
    {
        // Each segment joins point i to point i+1, so a list of n points makes n-1 segments.
        for (int i = 0; i < _lr.Count - 1; i++)
        {
            GameObject obj = MonoBehaviour.Instantiate(Resources.Load("SlingWrap"), slingLogic.HitchContainer.transform) as GameObject;
            Vector3 pos1 = _lr[i];
            Vector3 pos2 = _lr[i + 1];
            if (includeCorners)
            {
                CreateSphereObjs(pos2, slingLogic.HitchContainer.transform);
            }

            Vector3 diffVector = pos1 - pos2;
            float radius = slingLogic.SlingDiameter;
            // Half the length is used for y because the prefab's height is 2 at scale 1. This
            // assumes the default Unity cylinder mesh.
            Vector3 scaleSize = new Vector3(radius, diffVector.magnitude / 2.0f, radius);
            Vector3 posMid = pos2 + (diffVector / 2.0f); // midpoint between the two points

            obj.transform.position = posMid;
            // The rotation is reset before the up vector is set, so an earlier twist of the prefab
            // doesn't carry over.
            obj.transform.rotation = UnityEngine.Quaternion.identity;
            obj.transform.up = diffVector;
            obj.transform.localScale = scaleSize;
            obj.GetComponent<A1ABHSelectParent>().ParentObj = slingLogic.gameObject;
            // Reading .material gives each segment its own material instance, so the tiling set
            // next doesn't affect other segments.
            obj.GetComponent<MeshRenderer>().material = slingLogic.gameObject.GetComponent<MeshRenderer>().material;
            // The texture tiles three times per unit of half length, so the pattern density stays
            // the same on short and long segments.
            obj.GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(obj.GetComponent<MeshRenderer>().material.mainTextureScale.x, obj.transform.localScale.y * 3);

            if (setSlingEnds)
            {
                if (i == hitchEndCylObjIndex)
                    slingLogic.hitchEndCylObj = obj;
                if (i == hitchStartObjIndex)
                    slingLogic.hitchStartObj = CreateSlingObj(pos2, obj.transform.localEulerAngles, slingLogic.MyDisplayName + "_hitchStartObj");
                if (i == hitchStartCylObjIndex)
                    slingLogic.hitchStartCylObj = obj;
                if (i == hitchStartLookAtObjIndex)
                    slingLogic.hitchStartLookAtObj = CreateSlingObj(pos1, obj.transform.localEulerAngles, slingLogic.MyDisplayName + "_hitchStartLookAtObj");
                if (i == hitchEndObjIndex)
                    slingLogic.hitchEndObj = CreateSlingObj(pos1, obj.transform.localEulerAngles, slingLogic.MyDisplayName + "_hitchEndObj");
                if (i == hitchEndLookAtObjIndex)
                    slingLogic.hitchEndLookAtObj = CreateSlingObj(pos1, obj.transform.localEulerAngles, slingLogic.MyDisplayName + "_hitchEndLookAtObj");

            }
        }
    }

    //  create sling obj used for collision detection.
    private GameObject CreateSlingObj(Vector3 point, Vector3 angle, string _name)
    {
        GameObject hitchEndObj = CreateSphereObjs(point, slingLogic.HitchContainer.transform);
        hitchEndObj.transform.localEulerAngles = angle;
        // These markers are hidden and kept only for their position and rotation.
        hitchEndObj.GetComponent<MeshRenderer>().enabled = false;
        hitchEndObj.name = _name;
        return hitchEndObj;
    }

    public void UpdateColorAndMat(GameObject slingObj)
    {
        if (slingObj == null)
            return;

        SlingLogic _slingLogic = slingObj.GetComponent<SlingLogic>();
        // This copies the sling's current material onto every piece of the hitch and recalculates
        // the tiling for each piece's length.
        if (_slingLogic.HasHitch && _slingLogic.HitchContainer != null) // if hitch is created then change color too aka update color
        {
            MeshRenderer[] hitchRenderers = _slingLogic.HitchContainer.transform.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < hitchRenderers.Length; i++)
            {
                hitchRenderers[i].material = slingObj.GetComponent<MeshRenderer>().material;
                hitchRenderers[i].material.mainTextureScale = new Vector2(hitchRenderers[i].gameObject.GetComponent<MeshRenderer>().material.mainTextureScale.x, hitchRenderers[i].gameObject.transform.localScale.y * 3);
            }
        }
    }
    #endregion Drawing
}
