namespace Battlehub.RTEditor
{
    //====Globals====
    using System;
    using System.Collections.Generic;
    using Battlehub.RTCommon;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.SceneManagement;

    //This component is in charge of our load, it extends BaseLogic
    [Serializable]
    public class LoadLogic : BaseLogic
    {
        public List<SavedRiggingParents> savedRiggingParents = new List<SavedRiggingParents>();
        /// <summary>
        /// Holds the original positon of the load.
        /// </summary>
        /// <value>The original position as Vector3</value>
        public Vector3 OriginalPosition { get; set; }
        /// <summary>
        /// Holds the Center of gravity X of the load.
        /// </summary>
        /// <value>The center of gravity X as System.Float.</value>
        public float COGX { get; set; }
        /// <summary>
        /// Holds the Center of gravity Y of the load.
        /// </summary>
        /// <value>The center of gravity Y as System.Float.</value>
        public float COGY { get; set; }
        /// <summary>
        /// Holds the Center of gravity Z of the load.
        /// </summary>
        /// <value>The center of gravity Z as System.Float.</value>
        public float COGZ { get; set; }
        /// <summary>
        /// Holds the rotation of the load.
        /// </summary>
        /// <value>The rotation as System.Float</value>
        public float LoadRotation { get; set; }
        /// <summary>
        /// Holds the offset of the load on the Y axis.
        /// </summary>
        /// <value>The Y offset as System.Float.</value>
        public float YOffset { get; set; }
        /// <summary>
        /// Holds the offset of the load on the X axis.
        /// </summary>
        /// <value>The X offset as System.Float.</value>
        public float XOffset { get; set; }
        /// <summary>
        /// Holds the offset of the load on the Z axis.
        /// </summary>
        /// <value>The Z offset as System.Float.</value>
        public float ZOffset { get; set; }
        /// <summary>
        /// Holds the distance that the pick point is off on the Z axis.
        /// </summary>
        /// <value>The Z pick point distance as System.Float.</value>
        public float ZPickPointDist { get; set; }
        /// <summary>
        /// Holds the distance that the pick point is off on the X axis.
        /// </summary>
        /// <value>The X pick point distance as System.Float.</value>
        public float XPickPointDist { get; set; }
        /// <summary>
        /// Holds the distance that the pick point is off from the center.
        /// </summary>
        /// <value>The center pick point distance as System.Float.</value>
        public float CenterPickPointDist { get; set; }
        /// <summary>
        /// This defaults to one, so an unset scale leaves the object unchanged.
        /// </summary>
        public Vector3 CustomObjectDefaultScale { get; set; } = Vector3.one;
        public PossibleShapes ObjectMode { get; set; } = PossibleShapes.Box;
        public string fileName = "";
        /// <summary>
        /// This is read from PlayerPrefs on every access, so a change takes effect at the next
        /// detach.
        /// </summary>
        public bool MoveRiggingWithLoad => PlayerPrefsUtil.GetBool("MoveRiggingWithLoad", true);

        private GameObject myCenterOfGravity;
        public GameObject MyCenterOfGravity { get { return myCenterOfGravity; } set { myCenterOfGravity = value; } }

        public List<GameObject> snapPoints = new List<GameObject>();

        //This is how our components initialize, or set up. We set where the point of origin is and where
        //and how the load will be picked up. We also set the name of our object to 'Load', and give it
        //the load layer. Lastly, we add the shape component and create the snap points
        public void Init()
        {
            base.Init();
            //We add everything we want here
            Load = gameObject;
            ObjectDescription = "Load";
            MyDisplayName = "Load";
            name = MyDisplayName;
            LayerDescription = LayerType.LOAD;
            ZPickPointDist = 0;
            XPickPointDist = 0;
            CenterPickPointDist = 0;
            XOffset = 0;
            ZOffset = 0;
            OriginalPosition = transform.position;
            // The COG marker is parented to the jobsite, not the load, so it must be destroyed in
            // OnDestroy.
            MyCenterOfGravity = GameObject.Instantiate(Resources.Load("Center Of Gravity") as GameObject, Jobsite.Instance.transform);
            //Hook up the center of gravity game object so it is the same as the loads
            MyCenterOfGravity.transform.position = OriginalPosition;

            // ObjectMode must be set before Init runs, because only the shape chosen here is
            // added.
            switch (ObjectMode)
            {
                case PossibleShapes.Box:
                    gameObject.AddComponent<CrppPrim_Box>();
                    break;
                case PossibleShapes.Cylinder:
                    gameObject.AddComponent<CrppPrim_Cylinder>();
                    break;
                case PossibleShapes.ZCylinder:
                    gameObject.AddComponent<CrppPrim_ZCylinder>();
                    break;
                case PossibleShapes.Sphere:
                    gameObject.AddComponent<CrppPrim_Sphere>();
                    break;
            }

            // Snap points are created after the shape component is added, since corner positions
            // are taken from the shape.
            CreateSnapPoints();
        }
        public override void OnTransformChanged()
        {
            base.OnTransformChanged();
            //Lets set the height on the COG stuff
            float thisPickpointHeight = transform.localPosition.y;
            // The COG marker keeps its X and Z and only follows the load's local height plus COGY.
            MyCenterOfGravity.transform.position = MyCenterOfGravity.transform.position.Y(thisPickpointHeight + COGY);
        }
        //Delete our local objects when our actual object is destroyed
        private void OnDestroy()
        {
            // During app quit or a scene change the COG marker is not destroyed here and base
            // cleanup is skipped.
            if (Utilities.appIsQuitting || Utilities.changingScenes)
            {
                return;
            }
            Utilities.DestroyObject(MyCenterOfGravity);
            base.OnDestroy();
        }

        public void SetupMoveRiggingWithLoad()
        {
            // Rigging is detached only when the "MoveRiggingWithLoad" preference is off. With the
            // default true, nothing is saved.
            if (MoveRiggingWithLoad)
                return;

            RiggingSnapTarget[] foundRigging = transform.GetComponentsInChildren<RiggingSnapTarget>();

            for (var i = 0; i < foundRigging.Length; i++)
            {
                // Each rigging transform is saved with its former parent so that
                // ReturnRiggingToParents can undo the detach.
                savedRiggingParents.Add(new SavedRiggingParents(foundRigging[i].transform, foundRigging[i].transform.parent));

                // Unparenting to the scene root keeps the rigging's world pose, so moving the load
                // leaves it in place.
                foundRigging[i].transform.SetParent(null);
            }
        }

        public void ReturnRiggingToParents()
        {
            for (var i = 0; i < savedRiggingParents.Count; i++)
            {
                savedRiggingParents[i].riggingObj.SetParent(savedRiggingParents[i].riggingObjParent);
            }

            // The list is cleared after restoring, so a second call does nothing. Calling
            // SetupMoveRiggingWithLoad twice without restoring would record the scene root as the
            // parent.
            savedRiggingParents.Clear();
        }

        public void CreateSnapPoints()
        {
            // Old snap points are first given back to this object with AssignNewParent, then
            // destroyed as a list, so calling this again replaces the points instead of adding to
            // them.
            for (int i = 0; i < snapPoints.Count; i++)
            {
                Utilities.AssignNewParent(this.gameObject, snapPoints[i], false);
            }
            Utilities.DestroyObjectsInList(snapPoints);

            //Create 8 corner points and 1 top point to snap the rigging to
            for (int i = 0; i < 8; i++)
            {
                GameObject newObj = Instantiate(Resources.Load("SnapSphere") as GameObject);
                snapPoints.Add(newObj);
                newObj.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                // The Corner enum is cast from 0 to 7, so it must have at least eight values in
                // this order. UpdateSnapPoints relies on the same indices.
                newObj.transform.localPosition = FindObjectFacesHelper.FindCorner(this.gameObject, MyShape, (RiggingSnapTarget.Corner)i);
                newObj.name = "LoadCornerSnapTarget - " + ((RiggingSnapTarget.Corner)i).ToString( );
                PreserveTransform pt = newObj.AddComponent<PreserveTransform>();
                pt.bKeepSize = true;
            }

            GameObject newObj2 = Instantiate(Resources.Load("SnapSphere") as GameObject);
            snapPoints.Add(newObj2);
            newObj2.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);

            newObj2.transform.localPosition = FindObjectFacesHelper.FindTargetFaceStatic(this.gameObject, Face.TOP);

            // A ZCylinder uses its bottom face for the top snap target instead of the top face.
            if(GetComponent<BaseLogic>().MyShape == PossibleShapes.ZCylinder)
            {
                newObj2.transform.localPosition = FindObjectFacesHelper.FindTargetFaceStatic(this.gameObject, Face.BOTTOM);
            }

            newObj2.name = "LoadTopSnapTarget";
            PreserveTransform pt2 = newObj2.AddComponent<PreserveTransform>();
            pt2.bKeepSize = true;

            //Now parent them all to the load at once while maintaining lossy scale
            GameObject holdsTheParent = new GameObject();
            // The holder sits under the jobsite with the load's local scale, so the corner offsets
            // computed for the load line up before the rotation is applied.
            Utilities.SetObjectTransform(holdsTheParent, transform.position, Vector3.zero, transform.localScale, Jobsite.Instance.transform, true);

            // Snap points are parented to a temporary holder placed at the load's position and
            // scale with zero rotation, then the holder takes the load's rotation. Reparenting to
            // the load afterwards keeps each point's world pose, so the corner offsets end up
            // rotated with the load.
            for (int i = 0; i < snapPoints.Count; i++)
            {
                snapPoints[i].transform.SetParent(holdsTheParent.transform);
            }
            holdsTheParent.transform.localEulerAngles = this.transform.localEulerAngles;

            for (int i = 0; i < snapPoints.Count; i++)
            {
                snapPoints[i].transform.SetParent(this.transform);
            }

            // The holder is only needed for the rotation step; once every snap point is back under
            // the load it is destroyed.
            Utilities.DestroyObject(holdsTheParent);
        }

        public void UpdateSnapPoints()
        {
            // Unlike creation, this sets world positions directly, and it assumes the eight
            // corners fill indices 0 to 7.
            for (int i = 0; i < 8; i++)
            {
                snapPoints[i].transform.position = FindObjectFacesHelper.FindCorner(this.gameObject, MyShape, (RiggingSnapTarget.Corner)i);
            }

            // The top target is always added last, so it is the final list entry. This holds only
            // if CreateSnapPoints has already run, or the list will be short.
            GameObject newObj2 = snapPoints[snapPoints.Count - 1];
            newObj2.transform.position = FindObjectFacesHelper.FindTargetFaceStatic(this.gameObject, Face.TOP);
            if (MyShape == PossibleShapes.ZCylinder)
            {
                newObj2.transform.position = FindObjectFacesHelper.FindTargetFaceStatic(this.gameObject, Face.BOTTOM);
            }
        }

        [Serializable]
        public class SavedRiggingParents
        {
            public Transform riggingObj;
            public Transform riggingObjParent;

            public SavedRiggingParents(Transform riggingObj, Transform riggingObjParent)
            {
                this.riggingObj = riggingObj;
                this.riggingObjParent = riggingObjParent;
            }
        }
    }
}
