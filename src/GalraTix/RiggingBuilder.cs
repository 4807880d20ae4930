/*
 * Turns a crane's loose rigging meshes into a connected physics rig at runtime. It gathers the
 * pieces under the crane's rigging level and classifies each by its Description or material name.
 * It then finds which pieces touch, using casts, overlaps and height fallbacks, and adds
 * rigidbodies, fixed joints, configurable joints, cable hoist lines, a spinning sheave joint and
 * line renderers. BuildRigging runs these steps in a fixed order, and the riggingObjects list,
 * sorted top to bottom, is the state every step reads and changes. Update redraws the sling and
 * support lines each frame, and AssignMasses later parses a rigging HTML table to set masses on
 * the rigidbodies the build created.
 */
using System.Collections.Generic;
using System.Linq;
using Filo;
using UnityEngine;
using Sirenix.Utilities;

namespace GalraTix
{
    /// <summary>
    /// This class builds the rigging around the crane's load.
    /// </summary>
    public class RiggingBuilder : MonoBehaviour
    {
        /// <summary>
        /// These strings must equal the Description text exactly for IdentifyByDescription,
        /// GetChildrenByDescription and GetLoad to match. ParseTable only checks that a cell
        /// contains SLING, HOOK or LOAD. CRANELAYER is the layer name behind every cast mask, and
        /// new sling joints are also placed on it.
        /// </summary>
        private const string HEADACHBALL = "Headache Ball";
        private const string HOOK = "Hook";
        private const string SPREADERBAR = "Spreader Bar";
        private const string SNATCHBLOCK = "Snatch Block";
        private const string LOAD = "Load";
        private const string SLING = "Sling";
        private const string SLINGJOINT = "SlingJoint";
        private const string CRANELAYER = "Crane";
        private const string HOIST_LINE = "Hoist Line";
        private const string SHEAVE = "Sheave";

        /// <summary>
        /// Holds one entry per sling built by BuildSling, each a pair of joints plus the renderer
        /// drawn between them. Update refreshes these every frame, and DestroyRigging empties this
        /// list but leaves supportLines as they are.
        /// </summary>
        private List<RiggingLineData> riggingLines = new List<RiggingLineData>();
        private List<RiggingLineData> supportLines = new List<RiggingLineData>();
        /// <summary>
        /// After FindRiggingParts this list is sorted by descending world height, so every later
        /// loop visits the top of the rig first; joint building and mass ordering both depend on
        /// that order.
        /// </summary>
        [SerializeField]
        private List<RiggingObject> riggingObjects = new List<RiggingObject>();

        /// <summary>
        /// Set only by AssignMasses, as 1000 divided by the heaviest parsed row; for example, a
        /// heaviest row of 5000 kg gives 0.2, so a 250 kg part becomes 50.
        /// </summary>
        private float massNormalization;
        
        /// <summary>
        /// Rows parsed from the rigging table in AssignMasses, after the sling-count adjustment.
        /// </summary>
        [SerializeField]
        private List<RiggingData> riggingData;
        
        /// <summary>
        /// Determines parent object that holds the crane's rigging actually
        /// </summary>
        private Transform riggingParent;

        /// <summary>
        /// Optional: it stays null when no child carries the headache-ball Description, and later
        /// steps then fall back to the hook. The hook is required, because FindRiggingParts indexes
        /// the first match directly.
        /// </summary>
        public GameObject headacheBall;
        public GameObject hook;
        /// <summary>
        /// Null when the crane carries no load, which turns off sling-joint creation, load joints
        /// and the load-specific mass rows.
        /// </summary>
        private GameObject load;

        /// <summary>
        /// A box collider that exists only while FindConnectPoints casts against a complex load;
        /// both build paths destroy it afterwards.
        /// </summary>
        private BoxCollider tempAddedCollider;
        
        /// <summary>
        /// Set at the start of each build and passed to every component and event that needs to
        /// know which crane it belongs to.
        /// </summary>
        private int craneID;

        /// <summary>
        /// Filled once by FinishATBDevice; while it is non-null, later calls skip the whole
        /// anti-two-block setup.
        /// </summary>
        private GameObject twoBlockFlag;
        
        /// <summary>
        /// Gizmos will help us see what connection points the script sees between rigging
        /// </summary>
        private void OnDrawGizmos()
        {
            // Editor drawing only: a red sphere marks each rigging pivot, blue lines lead to each
            // piece recorded below it, and coloured spheres mark connection points by rigging
            // type. Entries are skipped when the component or its transform has been destroyed.
            foreach (RiggingObject item in riggingObjects)
            {
                if (item == null || item.transform == null)
                {
                    continue;
                }
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(item.transform.position, 0.1f);
                foreach (RiggingObject connection in item.riggingBelow)
                {
                        Gizmos.color = Color.blue;
                        Gizmos.DrawLine(item.transform.position, connection.transform.position);
                }
                foreach (Vector3 point in item.connectionPoints)
                {
                    if (item.riggingType == RiggingType.snatchBlock)
                    {
                        Gizmos.color = Color.yellow;
                    }
                    else if (item.riggingType == RiggingType.spreaderBar)
                    {
                        Gizmos.color = Color.green;
                    }
                    else if (item.riggingType == RiggingType.sling)
                    {
                        Gizmos.color = Color.cyan;
                    }
                    else if (item.riggingType == RiggingType.slingJoint)
                    {
                        Gizmos.color = Color.white;
                    }
                    else
                    {
                        Gizmos.color = Color.blue;
                    }
                    Gizmos.DrawSphere(point, 0.1f);
                }
                
            }
        }

        /// <summary>
        /// Keeps the rigging and support line renderers in sync with their end points
        /// </summary>
        private void Update()
        {
            // Both lists are refreshed every frame so the drawn lines follow their end points as
            // the physics moves them.
            foreach (var line in riggingLines)
            {
                line.UpdateLine();
            }
            
            foreach (var line in supportLines)
            {
                line.UpdateLine();
            }
        }
        
        private bool pauseAfterBuild = false;

        /// <summary>
        /// Builds the rigging and then pauses the editor so you can
        /// see how the rigging is found for debug purposes.
        /// </summary>
        public void BuildThenPause()
        {
            // The flag is never reset, so every later BuildRigging call on this component also
            // pauses the editor.
            pauseAfterBuild = true;
            BuildRigging();
        }
        
        /// <summary>
        /// Read-only view of the crane ID passed to the last BuildRigging or
        /// GenerateRiggingConnections call.
        /// </summary>
        public int CraneID
        {
            get
            {
                return craneID;
            }
        }

        /// <summary>
        /// Triggered when any hoist joint is added
        /// </summary>
        public static event System.Action<int, ConfigurableJoint> hoistJointAdded;

        /// <summary>
        /// Add callback for hoist controller 
        /// </summary>
        public static event System.Action<int, HoistController> hoistControllerAdded;


        /// <summary>
		/// When the mass data is assigned from the website, we normalize the mass of all the rigging components,
        /// and then we multiply that value (for the Mass field of the rigging component's rigidbody) by the mass from the recommended chart.
		/// 
        ///	If we didn't normalize we'd be multiplying by 1000s and get crazy values
		/// </summary>
		/// <value>The mass normalization.</value>
		public float MassNormalization
		{
			get
			{
				return this.massNormalization;
			}
		}

        /// <summary>
        /// Builds the whole rig in one pass; the defaults target crane 0. The testing parameter is
        /// not read here.
        /// </summary>
        public void BuildRigging(int _craneID = 0, bool testing = false)
        {
            // Everything below adds components and calls Destroy, so nothing happens outside play
            // mode.
            if(!Application.isPlaying)
            {
                return;
            }
            
            craneID = _craneID;

            // The rigging container is looked up once and reused on later builds; it is the second
            // child of the crane's rigging level object.
            if (riggingParent == null)
            {
                riggingParent = Utilities.GetLevelObjOnCrane(craneID, (int)CraneLevel.RIGGING).transform.GetChild(1);
            }
            
            // Types are assigned only after the parts list exists. Generated sling joints have no
            // Description and no MeshRenderer, so AssignRiggingTypes classifies them as slingJoint
            // again.
            FindRiggingParts();
            AssignRiggingTypes();

            // A complex load gets a temporary box collider so the connection casts hit a simple
            // shape. Taking the difference between the box colliders before and after the call
            // isolates the one that GenerateBoxCollider just added.
            if (load!= null && load.GetComponent<BasicObjectLogic>().MyShape == PossibleShapes.Complex)
            {
                BoxCollider[] existingBoxColliders = load.GetComponentsInChildren<BoxCollider>();
                Utilities.GenerateBoxCollider(load);
                tempAddedCollider = load.GetComponentsInChildren<BoxCollider>().Except(existingBoxColliders).FirstOrDefault();
            }
              
            // Connections must be found while every rigging collider is still present and enabled,
            // because the casts and overlaps depend on them.
            FindConnectPoints();

            // Once connections are known, the complex load gets its physics collider.
            if (load != null && load.GetComponent<BasicObjectLogic>().MyShape == PossibleShapes.Complex)
            {
                Utilities.AddNonConvexCollider(load);
            }

            // Connection-point fixed joints must exist before BuildJoints, which looks up the
            // nearest FixedJoint under each piece. Hoist lines come next because they join the
            // hook or headache ball's rigidbody, and ClearParents runs only after all joints
            // exist.
            AddRigidBodiesAndFixedJoints();
            BuildJoints();
            
            AddHoistLines();
            
            ClearParents();

            CreateSupportLines();
            
            if (pauseAfterBuild && Application.isEditor)
            {
                Debug.Break();
            }
            // Every active ConfigurableJoint in the scene gets a zero anchor, including joints
            // outside this crane's rig, so each joint acts at its own object's origin.
            ConfigurableJoint[] joints = FindObjectsOfType<ConfigurableJoint>();
            
            for (int i = 0; i < joints.Length; i++)
            {
                joints[i].anchor = Vector3.zero;
            }
            
            UpdateRigidBodyFriction();

            // The temporary box collider has served its purpose once connections are found.
            if (tempAddedCollider)
            {
                Destroy(tempAddedCollider);
            }
			
            // The load returns to the Default layer and gets a LoadRotationControl. A new control
            // is added on each build, even if one already exists.
            if(load)
            {
                Utilities.ChangeLayersRecursively(load.transform, LayerMask.NameToLayer("Default"));

                load.AddComponent<LoadRotationControl>().craneID = craneID;
            }
        }

        /// <summary>
        /// This function should be public and be used to create the rigging components for the load builder (special thing)
        /// </summary>
        /// <param name="_craneID">The crane ID of the crane holding the load</param>
        /// <returns>The rigging objects</returns>
        public List<RiggingObject> GenerateRiggingConnections(int _craneID = 0)
        {
            // Runs the same discovery steps as BuildRigging but adds no rigidbodies, joints or
            // lines, so callers get typed and connected RiggingObjects only. Unlike BuildRigging,
            // it has no play-mode guard.
            craneID = _craneID;

            if (riggingParent == null)
            {
                riggingParent = Utilities.GetLevelObjOnCrane(craneID, (int)CraneLevel.RIGGING).transform.GetChild(1);
            }
            FindRiggingParts();
            AssignRiggingTypes();

            if (load!= null && load.GetComponent<BasicObjectLogic>().MyShape == PossibleShapes.Complex)
            {
                BoxCollider[] existingBoxColliders = load.GetComponentsInChildren<BoxCollider>();
                Utilities.GenerateBoxCollider(load);
                tempAddedCollider = load.GetComponentsInChildren<BoxCollider>().Except(existingBoxColliders).FirstOrDefault();
            }

            FindConnectPoints();

            if (tempAddedCollider)
            {
                Destroy(tempAddedCollider);
            }
            
            return riggingObjects;
        }

        /// <summary>
        /// Since Unity's frictionless capsule just isn't good enough, we have to fudge it with individual components in the scene.
        /// </summary>
        private void UpdateRigidBodyFriction()
        {
            // Damping is written to every active rigidbody in the scene, not only to this rig, and
            // any previous values are overwritten.
            Rigidbody[] rigidbodies = FindObjectsOfType<Rigidbody>();

            foreach (var rigidbody in rigidbodies)
            {
                rigidbody.linearDamping = 0.5f;
                rigidbody.angularDamping = 0.5f;
            }
        }

        #region Find Parts of Rigging [TEST]
        /// <summary>
        /// Find rigging parts such as hoist line, hook, and other rigging components. Then filters through them
        /// such that there are no useless things that get set up. 
        /// </summary>
        private void FindRiggingParts()
        {
            // GetChildrenByDescription searches only active objects under this component. When no
            // headache ball is found, the field keeps whatever value it already had.
            if (GetChildrenByDescription(HEADACHBALL, true).Count != 0)
            {
                headacheBall = GetChildrenByDescription(HEADACHBALL, true)[0];
            }

            // Indexing the first result means a rig without a hook child throws here.
            hook = GetChildrenByDescription(HOOK, true)[0];

            // A HookRaycast is added only when the hook has none; its craneID is set only on that
            // new component.
            if (!hook.TryGetComponent(out HookRaycast component))
            {
                component = hook.AddComponent<HookRaycast>();
                component.craneID = craneID;
            }
            List<RiggingObject> tempRiggingObjects = new List<RiggingObject>();
            List<Transform> objectsBelowExtentBlocks = new List<Transform>();

            // Have to set this before checking rigging, otherwise we don't know whether to include it in the sling collider exceptions.
            bool loadExists = false;
            // The load has to be known before the children are scanned, because pieces below its
            // top are split off and treated as part of the load.
            load = GetLoad();
            if (load == null)
            {
                // With no load, the wind target goes on the headache ball instead, so this branch
                // needs a headache ball child.
                Debug.Log("No load. Rodeo mode?");
                if (!GetChildrenByDescription(HEADACHBALL, true)[0].TryGetComponent(out WindTarget wt))
                {
                    wt = GetChildrenByDescription(HEADACHBALL, true)[0].AddComponent<WindTarget>();
                }
                wt.enabled = false;
                wt.riggingBuilder = this;
            }
            else
            {
                // The load is the first entry in the list, so its RiggingObject takes part in
                // every connection search.
                RiggingObject rigLogic = load.AddComponent<RiggingObject>();
                tempRiggingObjects.Add(rigLogic);
                
                if (!load.TryGetComponent(out WindTarget wt))
                {
                    wt = load.AddComponent<WindTarget>();
                }
                wt.enabled = false;
                wt.riggingBuilder = this;
            }
            
            
            foreach (Transform child in riggingParent)
            {
                // Inactive children, UI canvases and pieces with a near-zero scale axis are
                // skipped; RiggingIsTooSmall also deactivates the piece it rejects.
                if (!child.gameObject.activeInHierarchy || child.GetComponent<Canvas>() || RiggingIsTooSmall(child) || child == null)
                {
                    continue;
                }
                
                // Pieces whose pivot is below the load's top plus 0.2 are treated as attached to
                // the load; for example, a load top at 3.0 claims children below 3.2. Sling joints
                // are built only when at least one such piece exists.
                if (load != null && child.transform.position.y < MaxHeightOfExtents(load) + 0.2f)
                {
                    objectsBelowExtentBlocks.Add(child);
                    loadExists = true;
                    continue;
                }
                
                // A second piece at exactly the same position as one already listed is deactivated
                // rather than kept, which prevents doubled joints.
                if (tempRiggingObjects.Any(x => x.transform.position == child.transform.position))
                {
                    child.gameObject.SetActive(false);
                }
                else
                {
                    tempRiggingObjects.Add(child.gameObject.AddComponent<RiggingObject>());
                }
            }

            // Reparenting is deferred until after the scan, because moving children out of
            // riggingParent while enumerating it would change the sequence being walked.
            foreach (Transform child in objectsBelowExtentBlocks)
            {
                child.SetParent(load.transform);
            }
            
            
            
            if (loadExists)
            {
                BuildSlingJoints(tempRiggingObjects);
            }

            riggingObjects = tempRiggingObjects.OrderByDescending(x => x.transform.position.y).ToList(); // determines order of connections/joints being built 
        }
        
        /// <summary>
        /// Destroys the listed rigging objects through the utility and forgets the sling lines;
        /// support lines and the rest of the rig's state are not touched.
        /// </summary>
        public void DestroyRigging()
        {
            Utilities.DestroyObjectsInList(riggingObjects);
            riggingLines.Clear();
        }

        /// <summary>
        /// Returns the first active Description equal to the load string whose parent carries no
        /// Description, which picks the outermost load object rather than a nested part. Returns
        /// null when there is none.
        /// </summary>
        private GameObject GetLoad()
        {
            Description[] descriptions = Utilities.GetLevelObjOnCrane(craneID, CraneLevel.LOAD).GetComponentsInChildren<Description>();

            for (int i = 0; i < descriptions.Length; i++)
            {
                if (descriptions[i].description == LOAD && descriptions[i].transform.parent.GetComponent<Description>() == null)
                {
                    return descriptions[i].gameObject;
                }
            }

            return null;
        }
        /// <summary>
        /// Assigns Rigging Types to all Rigging objects in the scene: Hoist Line, Hook, Load, etc.
        /// </summary>
        private void AssignRiggingTypes()
        {
            foreach (RiggingObject riggingObject in riggingObjects)
            {
                riggingObject.riggingType = IdentifyRiggingComponent(riggingObject);
            }
        }
        /// <summary>
        /// We have to call this before removing the collider from the rigging components because
        /// those will automatically change any <see cref="Collider.GetContacts(ContactPoint[])"/> calls to 0;
        /// </summary>
        private void FindConnectPoints()
        {
            // Type-specific connections are added first. Then each piece gets its general
            // connections, and a piece that still has nothing below is joined by height instead.
            // CheckConnections finishes by repairing one-sided links and trimming points above the
            // rig.
            AddSnatchBlockConnections();
            AddSpreaderBarConnections();
            AddSlingJointConnections();

            foreach (RiggingObject riggingObject in riggingObjects)
            {
                RiggingBuilderHelper.GetConnections(riggingObject);

                if (riggingObject.riggingBelow.Count == 0)
                {
                    RiggingBuilderHelper.TryAddConnectionByHeight(riggingObject, riggingObjects, false);
                }
            }
            
            CheckConnections();
        }

        /// <summary>
        /// Add a rigidbody object to every riggin componentt
        /// we'll want to use this rigidbody connection point to fix the rigidbody in place,
        /// but first we need to find connection points
        /// </summary>
        private void AddRigidBodiesAndFixedJoints()
        {
            // Pieces sitting directly on the load get fixed-joint anchor points on the load;
            // slings stop there. Every other non-load piece gets a rigidbody and one child per
            // connection point, each with a FixedJoint tied to that rigidbody. These children are
            // the joints GetNearestFixedJoint picks from later.
            foreach (RiggingObject riggingObject in riggingObjects)
            {
                if (riggingObject.riggingBelow?.Count > 0 && riggingObject.riggingBelow[0].riggingType == RiggingType.load)
                {
                    AddLoadConnectionPoints(riggingObject);

                    if (riggingObject.riggingType == RiggingType.sling)
                    {
                        continue;
                    }
                }
                
                if (riggingObject.riggingType != RiggingType.sling && riggingObject.riggingType != RiggingType.load)
                {
                    Rigidbody rigidbody = riggingObject.gameObject.AddComponent<Rigidbody>();

                    foreach (Vector3 connectionPoint in riggingObject.connectionPoints)
                    {
                        // Adding a FixedJoint also adds a Rigidbody to the child, because Unity
                        // joints require one, so each connection point becomes its own small body.
                        GameObject connectionPointObject = new GameObject(riggingObject.name + " Connection Point") {transform = {position = connectionPoint}};
                        connectionPointObject.transform.SetParent(riggingObject.transform);
                        FixedJoint joint = connectionPointObject.AddComponent<FixedJoint>();
                        joint.connectedBody = rigidbody;
                    }
                }
            }
        }

        /// <summary>
        /// Each generated sling joint links to every RiggingObject whose collider lies within 0.1
        /// of its centre; no layer filter is used, but colliders on the joint's own object are
        /// excluded.
        /// </summary>
        private void AddSlingJointConnections()
        {
            foreach (var rigging in riggingObjects)
            {
                if (rigging.riggingType != RiggingType.slingJoint)
                {
                    continue;
                }
                
                var overlapColliders =  Physics.OverlapSphere(rigging.transform.position, 0.1f)
                    .Where(x => x.gameObject != rigging.gameObject)
                    .Where(x => x.GetComponent<RiggingObject>() != null).ToArray();

                for (int i = 0; i < overlapColliders.Length; i++)
                {
                    RiggingBuilderHelper.AddConnection(rigging, overlapColliders[i].GetComponent<RiggingObject>());
                }
            }
        }

        /// <summary>
        /// After we find connect points and have built Rigidbdoies and Fixed Joints on all the rigging parts, now we need to
        /// actually build our joints. A joint basically tells Unity how to rigidbodies should act with one another. For example,
        /// the slings and the shackles act as ConfigurableJoints, but the rest of the rigging is connected through the much simpler FixedJoint.
        /// </summary>
        private void BuildJoints()
        {
            // Joint building follows the top-down order. The load never creates joints itself, and
            // a piece whose first piece below is a sling leaves that link to BuildSling. A hook is
            // skipped when there is no load, and slings are handled entirely by BuildSling.
            foreach (RiggingObject riggingObject in riggingObjects)
            {
                if (riggingObject.riggingType == RiggingType.load)
                {
                    continue;
                }

                // The hook is parented under the headache ball so the two move as one body;
                // ClearParents later keeps that relationship.
                if (riggingObject.riggingType == RiggingType.headacheBall && hook != null)
                {
                    hook.transform.SetParent(headacheBall.transform);
                }
                
                if (riggingObject.riggingBelow?.Count > 0 && riggingObject.riggingBelow[0].riggingType == RiggingType.sling)
                {
                    continue;
                }
                
                if (riggingObject.riggingType == RiggingType.hook && load == null)
                {
                    continue;
                }
                if (riggingObject.riggingType == RiggingType.sling)
                {
                    BuildSling(riggingObject);
                    continue;
                }

                // The helper decides between a rigid link and a configurable one; any other result
                // adds no joint for this piece.
                RiggingJoint connectedByJoint = RiggingBuilderHelper.NextJoint(riggingObject);
                
                if (connectedByJoint == RiggingJoint.fixedJoint)
                {
                    BuildFixedJoint(riggingObject);
                }
                else if (connectedByJoint == RiggingJoint.configurableJoint)
                {
                    BuildConfigurableJoint(riggingObject);
                }
            }
        }

        /// <summary>
        /// Sometimes we need to add more connection points to certain rigging components so that the calculations
        /// are accurate. For example, snatch blocks have four sling connection points on them, but we can't
        /// really use the raycasting method used for finding other connection points, so instead we sphere cast
        /// sideways and upwards from the snatch block to find the slings connected to it.
        /// </summary>
        private void AddSnatchBlockConnections()
        {
            // The snatch block's own colliders are switched off so the casts leaving its centre
            // report neighbouring rigging rather than the block. Casts use only the crane layer,
            // and each hit becomes a connection through ProcessConnection.
            foreach (RiggingObject riggingObject in riggingObjects)
            {
                if (riggingObject.riggingType != RiggingType.snatchBlock)
                {
                    continue;
                }

                Transform snatchBlock = riggingObject.transform;
                int layerMask = LayerMask.GetMask(CRANELAYER);
				Collider[] colliders;
                colliders = snatchBlock.GetComponentsInChildren<Collider>();

                // Turn all colliders off so that what we are about to do collides with nothing but the rigging components
                foreach (var collider in colliders)
                {
                    collider.enabled = false;
                }

                Quaternion slingRotation = riggingObject.transform.GetChild(0).transform.localRotation;
                // If the first child has any local Y rotation above 0.1 degrees, the sheave faces
                // sideways and the block's right axis is used; otherwise forward is used. For
                // example, a child at 90 degrees gives snatchBlock.right. Since eulerAngles is
                // never negative, the Abs has no effect here.
                Vector3 direction = Mathf.Abs(slingRotation.eulerAngles.y) > 0.1f ? snatchBlock.right : snatchBlock.forward;
                float sphereCastRadius = 0.05f;
                
                // cast directly left or right
                if (Physics.SphereCast(new Ray(snatchBlock.position, direction), sphereCastRadius, out RaycastHit hitMiddle, Mathf.Infinity, layerMask))
                {
                    RiggingBuilderHelper.ProcessConnection(riggingObject, hitMiddle);
                }

                // cast in the other direction to guarantee we are seeing all connection points
                if (Physics.SphereCast(new Ray(snatchBlock.transform.position, -direction), sphereCastRadius, out RaycastHit hitMiddle2, Mathf.Infinity, layerMask))
                {
                    RiggingBuilderHelper.ProcessConnection(riggingObject, hitMiddle2);
                }

                // ignore layer transition inside snatch block collider, cast upwards to get bottom slings
                RiggingBuilderHelper.ToggleCollidersByDescription(SNATCHBLOCK, false);
                // The upward cast follows the up axis of the child with CustomObjectLogic rather
                // than the block's own up, so a tilted inner body sets the direction.
                Transform sizeComponents = snatchBlock.GetComponentInChildren<CustomObjectLogic>().transform;

                if (Physics.SphereCast(new Ray(snatchBlock.transform.position, sizeComponents.up), sphereCastRadius, out RaycastHit hitBelow, Mathf.Infinity, layerMask))
                {
                    RiggingBuilderHelper.ProcessConnection(riggingObject, hitBelow);
                }
                RiggingBuilderHelper.ToggleCollidersByDescription(SNATCHBLOCK, true);

                // Return any small colliders we made unenabled to true for physics simulation
                foreach(var collider in colliders)
                {
                    collider.enabled = true;
                }
            }
        }
        
        /// <summary>
        /// Spreader Bars technically have four connection points that need to be added to their connection point list
        /// </summary>
        private void AddSpreaderBarConnections()
        {
            // Each CylinderObjectLogic child of a spreader bar is treated as one sling attachment.
            // More than four is logged as an error, but processing continues with all of them.
            foreach (RiggingObject riggingObject in riggingObjects)
            {
                if (riggingObject.riggingType != RiggingType.spreaderBar)
                {
                    continue;
                }

                List<CylinderObjectLogic> slingConnections = riggingObject.GetComponentsInChildren<CylinderObjectLogic>().ToList();

                if (slingConnections.Count > 4)
                {
                    Debug.LogError("More than four connection points. Need to solve this.", riggingObject.gameObject);
                }
                
                Collider[] barColliders = riggingObject.GetComponentsInChildren<Collider>();
                
                int layerMask = LayerMask.GetMask(CRANELAYER);
                
                foreach (Collider barCollider in barColliders)
                {
                    barCollider.enabled = false;
                }
                
                foreach (CylinderObjectLogic result in slingConnections)
                {
                    // Points closer than about 0.22 (squared distance under 0.05) to an existing
                    // point are treated as the same point and not added again.
                    if (!ContainsSamePosition(riggingObject.connectionPoints, result.transform.position))
                    {
                        riggingObject.connectionPoints.Add(result.transform.position);
                    }
                    
                    // Overlaps within 0.1 of each attachment, on the crane layer, find rigging
                    // whose collider sits on the RiggingObject itself or on its direct child.
                    Collider[] colliders = Physics.OverlapSphere(result.transform.position, 0.1f, layerMask)
                        .Where(x => x.GetComponent<RiggingObject>() != null || x.transform.parent.GetComponent<RiggingObject>() != null).ToArray();
                    
                    for (var index = 0; index < colliders.Length; index++)
                    {
                        var collider = colliders[index];
                        
                        // The collider is mapped back to a listed RiggingObject by its own object
                        // first and then by its parent, so hits on unlisted objects are dropped.
                        RiggingObject resultRiggingObject = riggingObjects.Where(x => x.gameObject == collider.gameObject).FirstOrDefault();

                        if (resultRiggingObject == null)
                        {
                            resultRiggingObject = riggingObjects.Where(x => x.gameObject == collider.transform.parent.gameObject).FirstOrDefault();
                        }

                        if (resultRiggingObject == null)
                        {
                            continue;
                        }
                        
                        // Rigging at the bar's own height, within 0.01, is not linked, which keeps
                        // neighbours along the bar from counting as hanging below it.
                        if (IsSameHeight(resultRiggingObject.transform, riggingObject.transform))
                        {
                            continue;
                        }

                        RiggingBuilderHelper.AddConnection(riggingObject, resultRiggingObject.gameObject.GetComponent<RiggingObject>());
                    }
                }

                foreach (Collider barCollider in barColliders)
                {
                    barCollider.enabled = true;
                }
            }
        }

        /// <summary>
        /// Makes links two-way. A sling that lists a piece below which does not list the sling
        /// above has its below list cleared and rebuilt through AddConnectionBelow. A snatch block
        /// listed above a piece that does not list it below gets the reverse link added.
        /// </summary>
        private void CheckConnections()
        {
            float topOfRiggingHeight;
            
            foreach (var upperRigging in riggingObjects)
            {
                if (upperRigging.riggingBelow.Count != 0)
                {
                    for (int i = 0; i < upperRigging.riggingBelow.Count; i++)
                    {
                        RiggingObject lowerRigging = GetRiggingComponentByObject(upperRigging.riggingBelow[i].gameObject);
                        
                        if (lowerRigging.riggingAbove.Any(x => x == upperRigging))
                        {
                            continue;
                        }
                        
                        if (upperRigging.riggingType != RiggingType.sling)
                        {
                            continue;
                        }
                        
                        upperRigging.riggingBelow.Clear();
                        RiggingBuilderHelper.AddConnectionBelow(upperRigging, lowerRigging.GetComponent<RiggingObject>());
                    }
                }
            }

            foreach (var lowerRigging in riggingObjects)
            {
                if (lowerRigging.riggingAbove.Count != 0)
                {
                    for (int i = 0; i < lowerRigging.riggingAbove.Count; i++)
                    {
                        RiggingObject upperRigging = GetRiggingComponentByObject(lowerRigging.riggingAbove[i].gameObject);
                        
                        if (upperRigging.riggingBelow.Any(x => x == lowerRigging))
                        {
                            continue;
                        }
                        
                        if (lowerRigging.riggingType != RiggingType.snatchBlock)
                        {
                            continue;
                        }
                        RiggingObject ourRigging = lowerRigging.GetComponent<RiggingObject>();
                        
                        RiggingBuilderHelper.AddConnectionBelow(upperRigging, ourRigging);
                    }
                }
            }
            
            // The top of the rig is the headache ball's height, or the highest hook's height when
            // there is no headache ball. Connection points above it are dropped; for example, with
            // the top at 20, a point at 20.5 is removed.
            if(headacheBall != null)
            {
                topOfRiggingHeight = riggingObjects.First(x => x.riggingType == RiggingType.headacheBall).transform.position.y;
            }
            else
            {
                topOfRiggingHeight = riggingObjects.Where(x => x.riggingType == RiggingType.hook).OrderByDescending(x => x.transform.position.y).FirstOrDefault().transform.position.y;
            }

            foreach (var riggingObject in riggingObjects)
            {
                riggingObject.connectionPoints.RemoveAll(x => x.y > topOfRiggingHeight);
            }
        }

        /// <summary>
        /// Only runs when the first piece below is the load. The load's rigidbody is reused or
        /// added, and one FixedJoint child is created on the load for each connection point at or
        /// below this piece's height. Every such child is placed at the position GetConnectionBelow
        /// returns for this piece.
        /// </summary>
        private void AddLoadConnectionPoints(RiggingObject riggingObject)
        {
            
            if (riggingObject.riggingBelow[0].riggingType != RiggingType.load)
            {
                return;
            }
            
            GameObject loadObject = riggingObject.riggingBelow[0].gameObject;
            if (!loadObject.TryGetComponent(out Rigidbody loadRigidbody))
            {
                loadRigidbody = loadObject.AddComponent<Rigidbody>();
            }

            foreach (Vector3 connectionPoint in riggingObject.connectionPoints)
            {
                if (connectionPoint.y > riggingObject.transform.position.y)
                {
                    continue;
                }
                GameObject connectionPointObject = new GameObject("ConnectionPoint") {transform = {position = RiggingBuilderHelper.GetConnectionBelow(riggingObject)}};
                connectionPointObject.transform.SetParent(loadObject.transform);
                FixedJoint joint = connectionPointObject.AddComponent<FixedJoint>();
                joint.connectedBody = loadRigidbody;
            }

        }
        
        /// <summary>
        /// A Description decides the type when present. Otherwise the material on the object or its
        /// first child renderer decides it, and an object with no renderer at all is taken to be a
        /// sling joint. The type is appended to the object's name, so each repeated build adds
        /// another suffix.
        /// </summary>
        private RiggingType IdentifyRiggingComponent(RiggingObject riggingObject)
        {
            if (riggingObject.TryGetComponent(out Description description))
            {
                string appendName = $" {IdentifyByDescription(riggingObject, description)}";
                riggingObject.name += appendName;
                return IdentifyByDescription(riggingObject, description);
            }
            else
            {
                MeshRenderer renderComponent = riggingObject.GetComponent<MeshRenderer>();
                if(renderComponent == null)
                {
                    renderComponent = riggingObject.GetComponentInChildren<MeshRenderer>();
                }

                if(renderComponent == null)
                {
                    return RiggingType.slingJoint;
                }
                Material material = renderComponent.material;
                string appendName = $" {IdentifyByMaterial(riggingObject, material)}";
                riggingObject.name += appendName;
                
                return IdentifyByMaterial(riggingObject, material);
            }
        }
        
       /// <summary>
        /// If the rigging component has a Description to identify its type, this one easily returns the correct type.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        private RiggingType IdentifyByDescription(RiggingObject component, Description description)
        {
            // Exact string comparison: a Description whose text differs in any way falls through
            // to the error and RiggingType.none.
            if (description.description == HOOK)
            {
                return RiggingType.hook;
            }
            if (description.description == SPREADERBAR)
            {
                return RiggingType.spreaderBar;
            }
            if (description.description == SNATCHBLOCK)
            {
                return RiggingType.snatchBlock;
            }
            if (description.description == SLING)
            {
                return RiggingType.sling;
            }
            if (description.description == HEADACHBALL)
            {
                return RiggingType.headacheBall;
            }
            if (description.description == LOAD)
            {
                return RiggingType.load;
            }
            Debug.LogError("Oops, unidentified rigging component", component.gameObject);
            return RiggingType.none;
        }
        /// <summary>
        /// If an object doesn't have a Description to identify its type, we can use its material's name
        /// to get that type.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="material"></param>
        /// <returns></returns>
        private RiggingType IdentifyByMaterial(RiggingObject component, Material material)
        {
            // Substring checks in a fixed order, where the first match wins. A material named with
            // both Hook and Shackle becomes a hook, and a Safety material is also treated as a
            // hook.
            if(material.name.Contains(HOOK))
            {
                return RiggingType.hook;
            }
            if(material.name.Contains("Lug"))
            {
                return RiggingType.liftingLug;
            }
            if(material.name.Contains("Link"))
            {
                return RiggingType.link;
            }
            if(material.name.Contains("Shackle"))
            {
                return RiggingType.shackle;
            }
            if(material.name.Contains("Safety"))
            {
                return RiggingType.hook;
            }
            if(material.name.Contains("Chain"))
            {
                return RiggingType.chain;
            }

            Debug.LogError("Oops, unidentified rigging component", component.gameObject);
            return RiggingType.none;
        }
        #endregion
        #region Fixed Joints
        /// <summary>
        /// Connects every piece below the given rigging to its rigidbody with a FixedJoint.
        /// </summary>
        /// <param name="rigging"></param>
        private void BuildFixedJoint(RiggingObject rigging)
        {
            // Each piece below gets its own FixedJoint whose connected body is this piece's
            // rigidbody. The rigidbody was added in AddRigidBodiesAndFixedJoints, and the joint
            // adds one to the lower piece if it lacks it.
            foreach (RiggingObject lowerPiece in rigging.riggingBelow)
            {
                FixedJoint joint = lowerPiece.gameObject.AddComponent<FixedJoint>();
                Rigidbody ourRigidbody = rigging.gameObject.GetComponent<Rigidbody>();
                joint.connectedBody = ourRigidbody;
            }
        }
        #endregion
        #region ConfigurableJoints
        /// <summary>
        /// ConfigurableJoints are more complicated, and so they require more code to set up properly.
        /// The last parameter is a switch that can be toggled when there is a desire for one line to have slack.
        /// </summary>
        private void BuildConfigurableJoint(RiggingObject rigging, bool allowSlack = false)
        {
            // For each piece below, a lower FixedJoint is chosen. On the load, a new one is made
            // at this piece's lower connection point; otherwise it is the lower piece's fixed
            // joint nearest to this piece. The upper joint is then this piece's fixed joint
            // nearest to that lower one, and the two are linked by a configurable joint.
            foreach (RiggingObject lowerPiece in rigging.riggingBelow)
            {
                FixedJoint lowerJoint = null;

                // The load has no connection-point children of its own, so a fresh joint child is
                // made at the position GetConnectionBelow gives, tied to the load's rigidbody,
                // which is added if missing.
                if (lowerPiece.riggingType == RiggingType.load)
                {
                    GameObject connectionPoint = new GameObject("Fixed Joint") {transform = {position = RiggingBuilderHelper.GetConnectionBelow(rigging)}};
                    connectionPoint.transform.SetParent(lowerPiece.transform);
                    FixedJoint joint = connectionPoint.AddComponent<FixedJoint>();
                    
                    if (lowerPiece.TryGetComponent(out Rigidbody rb))
                    {
                        joint.connectedBody = rb;
                    }
                    else
                    {
                        joint.connectedBody = lowerPiece.gameObject.AddComponent<Rigidbody>();
                    }
                    
                    lowerJoint = joint;
                }
                else
                {
                    lowerJoint = GetNearestFixedJoint(rigging.transform.position, lowerPiece.GetComponentsInChildren<FixedJoint>().ToList());
                }

                FixedJoint upperJoint = GetNearestFixedJoint(lowerJoint.transform.position, rigging.GetComponentsInChildren<FixedJoint>().ToList());
                
                BuildConfigurableJoint(upperJoint, lowerJoint, allowSlack);
            }
        }
        
        /// <summary>
        /// When our joints refer to the same joint twice, so if we want to have a configurable joint, we will destroy
        /// the fixed joint of the rigging component, as well as what it is connected to, and replace that with just the
        /// line itself. 
        /// </summary>
        private ConfigurableJoint BuildConfigurableJoint(FixedJoint upperJoint, FixedJoint lowerJoint, bool allowSlack = false)
        {
            // Returns null and logs when either end is missing.
            if (upperJoint == null || lowerJoint == null)
            {
                Debug.LogError("Incomplete joint.");
                return null;
            }
            
            // Without slack, an upper joint whose object is not yet any configurable joint's
            // connected body is replaced. A new connection point is created exactly at the lower
            // joint's position under the same parent, so the joint starts with zero separation
            // instead of pulling the two bodies together.
            if (!allowSlack && !FixedJointIsConnected(upperJoint))
            {
                GameObject connectionPoint = new GameObject(upperJoint.transform.parent.name + " Connection Point") {transform = {position = lowerJoint.transform.position}};
                connectionPoint.transform.SetParent(upperJoint.transform.parent);
                
                FixedJoint joint = connectionPoint.AddComponent<FixedJoint>();
                joint.connectedBody = upperJoint.transform.parent.GetComponent<Rigidbody>();
                Destroy(upperJoint.gameObject);
                upperJoint = joint;
            }

            // The configurable joint lives on the lower joint's object and connects to the
            // rigidbody Unity added with the upper FixedJoint. With a zero connected anchor and no
            // auto-configuration, it pulls toward the upper joint's origin.
            ConfigurableJoint configurableJoint = lowerJoint.gameObject.AddComponent<ConfigurableJoint>();
            configurableJoint.connectedBody = upperJoint.GetComponent<Rigidbody>();
            configurableJoint.autoConfigureConnectedAnchor = false;
            configurableJoint.connectedAnchor = Vector3.zero;
            configurableJoint.axis = Vector3.right;
            configurableJoint.secondaryAxis = Vector3.forward;

            // All three axes are limited rather than locked, so the linear limit alone sets how
            // far apart the two ends may move; without slack the default limit is kept.
            configurableJoint.xMotion = ConfigurableJointMotion.Limited; // Set x motion constraint to limited
            configurableJoint.yMotion = ConfigurableJointMotion.Limited; // Set y motion constraint to limited
            configurableJoint.zMotion = ConfigurableJointMotion.Limited; // Set z motion constraint to limited

            // JointDrive is a struct, so each drive is copied, changed and assigned back; changing
            // the copy alone would have no effect. Only damping is set, with no spring, so the
            // drive slows relative motion without pulling toward a target.
            JointDrive drive = configurableJoint.xDrive;
            drive.positionDamper = 8f;
            configurableJoint.xDrive = drive;

            drive = configurableJoint.yDrive;
            drive.positionDamper = 8f;
            configurableJoint.yDrive = drive;

            drive = configurableJoint.zDrive;
            drive.positionDamper = 8f;
            configurableJoint.zDrive = drive;
            
            if (!allowSlack)
            {
                return configurableJoint;
            }
            
            // With slack, the limit is the current distance between the two joints, so the line
            // can go loose but cannot stretch; for example, ends at heights 10 and 7 give a limit
            // of 3.
            SoftJointLimit distanceLimit = configurableJoint.linearLimit;
            var connectedAnchor = upperJoint.transform.position;
            var anchor = lowerJoint.transform.position;
            distanceLimit.limit = (connectedAnchor - anchor).magnitude;
            configurableJoint.linearLimit = distanceLimit;

            return configurableJoint;
        }
        #endregion
        #region Sling Joints

        /// <summary>
        /// Turns a sling into a slack joint between the pieces at its ends. It needs at least one
        /// piece below; if none is recorded above, it borrows the links of a same-type peer at the
        /// same height. The sling object itself is deactivated at the end, and only the drawn line
        /// remains.
        /// </summary>
        private void BuildSling(RiggingObject slingComponent)
        {
            if (slingComponent.riggingBelow.Count == 0)
            {
                Debug.LogError("No rigging below", slingComponent.gameObject);
                return;
            }

            if (slingComponent.riggingAbove.Count == 0)
            {
                TryCopyRiggingAbove(slingComponent);
                if (slingComponent.riggingAbove.Count == 0)
                {
                    Debug.LogError("No rigging above", slingComponent.gameObject);
                    return;   
                }

            }

            // Pieces below are ranked by distance along the sling's own axis, largest first, so
            // the piece at the far end of the sling is used. For example, offsets of -2 and -0.1
            // along up rank the -2 piece first.
            slingComponent.riggingBelow = slingComponent.riggingBelow.OrderByDescending(x => Mathf.Abs(Vector3.Dot(slingComponent.transform.up, x.transform.position - slingComponent.transform.position))).ToList();
            
            FixedJoint jointAbove = GetNearestFixedJoint(RiggingBuilderHelper.GetConnectionAbove(slingComponent), slingComponent.riggingAbove[0].GetComponentsInChildren<FixedJoint>().ToList());
            FixedJoint jointBelow = GetNearestFixedJoint(RiggingBuilderHelper.GetConnectionBelow(slingComponent), slingComponent.riggingBelow[0].GetComponentsInChildren<FixedJoint>().ToList());

            // Only one missing end is searched for: when the upper joint is missing, the lower one
            // is not retried even if it is also null, and the check that follows then logs and
            // stops.
            if (jointAbove == null)
            {
                jointAbove = TryFindMissingJoint(slingComponent, true);
                Debug.Log("Tried and found missing joint", jointAbove?.gameObject);
            }
            else if (jointBelow == null)
            {
                jointBelow = TryFindMissingJoint(slingComponent, false);
                Debug.Log("Tried and found missing joint", jointBelow?.gameObject);
            }

            if (jointAbove == null || jointBelow == null)
            {
                Debug.LogError("Missing " + (jointAbove == null ? "Joint Above": "Joint_Below") + " joint", slingComponent.gameObject);
                return;
            }
            // A GameObject holds one LineRenderer, so when the lower joint's object already draws
            // a line, a child object carries the new one instead.
            if(!jointBelow.gameObject.TryGetComponent(out LineRenderer lineRenderer)) // Add visual debugging line with line renderer
            {
                lineRenderer = jointBelow.gameObject.AddComponent<LineRenderer>();
            }
            else
            {
                GameObject addComponentLineRenderer = new GameObject("Line Renderer");
                addComponentLineRenderer.transform.SetParent(jointBelow.transform);
                addComponentLineRenderer.transform.localPosition = Vector3.zero;
                lineRenderer = addComponentLineRenderer.AddComponent<LineRenderer>();
            }
            lineRenderer.startWidth = 0.1f;
            lineRenderer.endWidth = 0.1f;
            lineRenderer.material = Resources.Load("VRSupportLineMaterial") as Material;
            riggingLines.Add(new RiggingLineData(jointAbove, jointBelow, lineRenderer));
            // Slack is always allowed for slings, so the sling may go loose but never stretches
            // past its built length.
            BuildConfigurableJoint(jointAbove, jointBelow, true);
            slingComponent.gameObject.SetActive(false);
        }
        /// <summary>
        /// If there is no rigging connection above, we can go to another rigging component of the same type and height
        /// and copy its connections above.
        /// </summary>
        /// <param name="riggingObject"></param>
        private void TryCopyRiggingAbove(RiggingObject riggingObject)
        {
            // A peer must share the type, be a different object and sit within 0.05 in height. The
            // peer's riggingAbove list object itself is assigned, so later changes through either
            // piece show in both.
            RiggingObject matchingRigging = riggingObjects
                .Where(x => x.riggingType == riggingObject.riggingType)
                .Where(x => x != riggingObject)
                .Where(x => Mathf.Abs(x.transform.position.y - riggingObject.transform.position.y) < 0.05f).FirstOrDefault();

            if (matchingRigging == null)
            {
                return;
            }

            riggingObject.riggingAbove = matchingRigging.riggingAbove;

            // Each borrowed upper piece also records this piece below it, keeping the links
            // two-way.
            riggingObject.riggingAbove.ForEach(x => RiggingBuilderHelper.TryAddToList(x.riggingBelow, riggingObject));
            Debug.Log("Missing rigging connections, so attempting to copy similiar rigging object.", riggingObject.gameObject);
        }
        /// <summary>
        /// Sling joins are either rigging objects in the sling or joints between two slings.
        /// </summary>
        /// <param name="riggingList"></param>
        private void BuildSlingJoints(List<RiggingObject> riggingList)
        {
            // Every object described as a sling casts a 0.1 sphere both ways along its up axis on
            // the crane layer, with its own collider briefly off. Hits at a different height mark
            // places where two slings meet; each place becomes a SlingJoint object with a 0.1
            // sphere collider, added to the list after the scan.
            List<RiggingObject> slingJoints = new List<RiggingObject>();
            List<RaycastHit> slingJointRaycasts = new List<RaycastHit>();
            List<RiggingObject> addedSlingJoints = new List<RiggingObject>();
            
            foreach (RiggingObject item in riggingList)
            {
                if (!item.TryGetComponent<Description>(out var description) || description.description != SLING)
                {
                    continue;
                }
                GameObject sling = item.gameObject;

                int layerMask = LayerMask.GetMask(CRANELAYER);
                // cast up & down to find all possible sling joints
                item.GetComponent<Collider>().enabled = false;
                {
                    if (Physics.SphereCast(new Ray(sling.transform.position, sling.transform.up), 0.1f, out RaycastHit hit, Mathf.Infinity, layerMask))
                    {
                        if (!IsSameHeight(item.transform, hit.transform))
                        {
                            slingJointRaycasts.Add(hit);
                        }
                    }
                    if (Physics.SphereCast(new Ray(sling.transform.position, -sling.transform.up), 0.1f, out RaycastHit hit2, Mathf.Infinity, layerMask))
                    {
                        if (!IsSameHeight(item.transform, hit2.transform))
                        {

                            slingJointRaycasts.Add(hit2);
                        }
                    }
                }
                item.GetComponent<Collider>().enabled = true;
            }

            // Check sling joints
            foreach (RaycastHit hit in slingJointRaycasts)
            {
                // The load is non-null here, because this method runs only when FindRiggingParts
                // found pieces below the load's top. Hits inside the load zone or on the load's
                // direct children are not sling meeting points.
                if (hit.transform.position.y < MaxHeightOfExtents(load) + 0.2f || hit.transform.parent == load.transform)
                {
                    continue;
                }
                
                if (!hit.collider.TryGetComponent(out Description description2))
                {
                    continue;
                }

                if (description2.description != SLING)
                {
                    continue;
                }


                // Hits within 0.05 of a joint already made here are merged into it, so two slings
                // meeting at one spot produce one joint.
                if(IsSlingJointNearBy(slingJoints, hit.point, out RiggingObject resultObject))
                {
                    continue;
                }

                GameObject joint = new GameObject(SLINGJOINT);


                // New joints go on the crane layer under the rigging container, so the crane-layer
                // casts and overlaps used later can find them.
                joint.transform.SetParent(riggingParent);
                joint.transform.position = hit.point;

                joint.layer = LayerMask.NameToLayer(CRANELAYER);

                joint.AddComponent<SphereCollider>().radius = 0.1f;
                RiggingObject riggingObject = joint.AddComponent<RiggingObject>();
                riggingObject.riggingType = RiggingType.slingJoint;
                
                slingJoints.Add(riggingObject);
                addedSlingJoints.Add(riggingObject);
            }

            riggingList.AddRange(addedSlingJoints);
        }

        /// <summary>
        /// Returns the first generated joint closer than 0.05 to the hit point, and null with false
        /// when there is none.
        /// </summary>
        private bool IsSlingJointNearBy(List<RiggingObject> slingJoints, Vector3 hit, out RiggingObject joint)
        {
            foreach (RiggingObject slingJoint in slingJoints)
            {
                if ((slingJoint.transform.position - hit).magnitude < 0.05f)
                {
                    joint = slingJoint;
                    return true;
                }
            }

            joint = null;
            return false;
        }
        #endregion
        
        /// <summary>
        /// Returns the closest joint out of the given list of FixedJoints.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="joints"></param>
        /// <returns></returns>
        private FixedJoint GetNearestFixedJoint(Vector3 position, List<FixedJoint> joints)
        {
            // Returns null for an empty list. Squared distances rank the joints the same way true
            // distances would, and ties keep the earlier joint.
            if (joints.Count == 0)
            {
                return null;
            }

            return joints.OrderBy(x => (position - x.transform.position).sqrMagnitude).First();
        }
        
        /// <summary>
        /// Finds all the configurable joints and checks whether any of them is connected to the given joint's gameObject.
        /// </summary>
        private bool FixedJointIsConnected(FixedJoint joint)
        {
            // Scans every active configurable joint in the scene and compares each one's connected
            // body object with the given joint's object.
            ConfigurableJoint[] cJoints = FindObjectsOfType<ConfigurableJoint>();

            return cJoints.Any(x => x.connectedBody.gameObject == joint.gameObject);
        }
        
        /// <summary>
        /// Checks if there is a FixedJoint missing from a RiggingObject, so searches through
        /// all the other RiggingObjects to find one that is within range and returns its joint.
        /// </summary>
        /// <returns>The missing joint</returns>
        private FixedJoint TryFindMissingJoint(RiggingObject riggingComponent, bool tryAbove)
        {
            // Candidates must lie more than 0.1 above or below the piece. The nearest candidate
            // object is chosen first, then the FixedJoint under it nearest to the piece.
            FixedJoint joint;
            List<RiggingObject> objectsOfInterest;
            
            if (tryAbove)
            {
                objectsOfInterest = new List<RiggingObject>(riggingObjects.Where(x => x.transform.position.y > riggingComponent.transform.position.y + 0.1f).ToList<RiggingObject>());
            }
            else
            {
                objectsOfInterest = new List<RiggingObject>(riggingObjects.Where(x => x.transform.position.y < riggingComponent.transform.position.y - 0.1f).ToList<RiggingObject>());
            }

            joint = objectsOfInterest.OrderBy(x => (riggingComponent.transform.position - x.transform.position).sqrMagnitude).FirstOrDefault().GetComponentsInChildren<FixedJoint>().OrderBy(x => (riggingComponent.transform.position - x.transform.position).sqrMagnitude).FirstOrDefault();
            
            return joint;
        }
        
        /// <summary>
        /// Returns the rigging object from our list that belongs to the given gameObject, or null.
        /// </summary>
        /// <param name="riggingObject"></param>
        /// <returns></returns>
        private RiggingObject GetRiggingComponentByObject(GameObject riggingObject)
        {
            // Matches by GameObject, so a RiggingObject that is not in the list returns null.
            return riggingObjects.Where(x => x.gameObject == riggingObject).FirstOrDefault();
        }

        /// <summary>
        /// Walks active Descriptions under this component in hierarchy order. With
        /// returnFirstResult set, it returns a one-item list at the first match; otherwise it
        /// returns every match. It gives an empty list when nothing matches.
        /// </summary>
        private List<GameObject> GetChildrenByDescription(string description, bool returnFirstResult = false)
        {
            List<GameObject> children = new List<GameObject>();
            Description[] childDescriptions = this.gameObject.GetComponentsInChildren<Description>();
            for (int i = 0; i < childDescriptions.Length; i++)
            {
                if(childDescriptions[i].description == description && returnFirstResult)
                {
                    children.Add(childDescriptions[i].gameObject);
                    return children;
                }
                else if (childDescriptions[i].description == description)
                {
                    children.Add(childDescriptions[i].gameObject);
                }
            }

            return children;
        }
        
        /// <summary>
        /// Any local scale axis below 0.01, in either sign, rejects the piece and deactivates it;
        /// for example, (1, 0.005, 1) is rejected. Parent scale is not considered.
        /// </summary>
        private bool RiggingIsTooSmall(Transform component)
        {
            Vector3 scale = component.localScale;
            float smallestSize = 0.01f;

            if (Mathf.Abs(scale.x) < smallestSize ||
                Mathf.Abs(scale.y) < smallestSize ||
                Mathf.Abs(scale.z) < smallestSize)
            {
                Debug.Log("Ignoring " + component.name + " due to it's scale", gameObject);
                component.gameObject.SetActive(false);
                return true;
            }

            return false;
        }

        private bool IsSamePosition(Vector3 p1, Vector3 p2)
        {
            // Squared distance under 0.05 means the points are less than about 0.224 apart.
            return (p1 - p2).sqrMagnitude < 0.05f;
        }

        private bool IsSameHeight(Transform t1, Transform t2)
        {
            return Mathf.Abs(t1.position.y - t2.position.y) < 0.01f;
        }

        private bool ContainsSamePosition(List<Vector3> points, Vector3 newPoint)
        {
            return points.Any(x => IsSamePosition(x, newPoint));
        }

        /// <summary>
        /// Takes the higher of the computed bounds' top and the pivot height, so a pivot above its
        /// mesh still counts.
        /// </summary>
        private float MaxHeightOfExtents(GameObject gameObject)
        {
            Bounds bounds = Utilities.ComputeBounds(gameObject);
            return Mathf.Max(bounds.max.y, gameObject.transform.position.y);
        }

        private RiggingHardwareParameter panelParameter;

        /// <summary>
        /// Created on first read, so the getter never returns null unless null was assigned through
        /// the setter.
        /// </summary>
        public RiggingHardwareParameter PanelParameter
        {
            get
            {
                if(panelParameter == null)
                {
                    panelParameter = new RiggingHardwareParameter();
                }

                return panelParameter;
            }
            set
            {
                panelParameter = value;
            }
        }

        /// <summary>
        /// The website returns an HTML table of the rigging, and from there we will assign masses to the rigging we have.
        /// Each row contains a count, type (snatch block, hook, etc.) and weight. This method parses that table
        /// and sets the mass of each rigging component's rigidbody.
        /// </summary>
        public void AssignMasses(string riggingList)
        {
            // Call this only after BuildRigging, because masses are written to rigidbodies that
            // build created. Headache balls and slings are never given masses here. Chain mass is
            // split evenly; every other row is handed out one unit at a time to the highest
            // remaining piece of its type.
            riggingData = ParseTable(riggingList, "</tr>", "<td", "</td>");
            riggingData = CheckSlingCount(riggingData);
            List<RiggingObject> orderedRiggingObjects = OrderRiggingObjects();

            // remove headache and slings

            orderedRiggingObjects = orderedRiggingObjects.Where(x => x.riggingType != RiggingType.headacheBall && x.riggingType != RiggingType.sling).ToList();
            // Taking the largest row as the scale reference keeps rigidbody masses near 1000 or
            // below; a 500 kg part with 0.2 normalisation becomes 100.
            massNormalization = 1000f / riggingData.Max(x => x.mass);

            // The chain is easiest to compute 
            float chainMass = riggingData.Where(x => x.riggingType == RiggingType.chain).Sum(x => x.mass) / orderedRiggingObjects.Count(x => x.riggingType == RiggingType.chain);

            orderedRiggingObjects.Where(x => x.riggingType == RiggingType.chain).ForEach(x =>
            {
                x.gameObject.GetComponent<Rigidbody>().mass = chainMass * this.massNormalization;
            });
                
            // Assign the other weights in order to the first matching component of each type
            foreach (var massData in riggingData)
            {
                // Each unit of a row takes the first remaining piece of that type in top-down
                // order and removes it from the list, so a row with count 2 fills the two highest
                // matching pieces.
                for (int i = 0; i < massData.count; i++)
                {
                    RiggingObject componentToUpdate = orderedRiggingObjects.FirstOrDefault(x => x.riggingType == massData.riggingType);

                    if (componentToUpdate == null)
                    {
                        
                        if (massData.riggingType == RiggingType.load && load == null)
                        {
                            // No load. We can safely ignore this
                        }
                        else
                        {
                            Debug.LogError($"Can't find {massData.riggingType} to assign a mass.");
                        }

                        continue;
                    }

                    // Chain pieces are consumed here but keep the even share set above. Other
                    // pieces get at least 10; for example, 30 kg at 0.2 normalisation would be 6,
                    // so 10 is used.
                    if (componentToUpdate.riggingType != RiggingType.chain)
                    {
                        componentToUpdate.GetComponent<Rigidbody>().mass = Mathf.Max(10f, massData.mass * massNormalization);
                    }
                    
                    orderedRiggingObjects.Remove(componentToUpdate);
                }
            }
        }

        /// <summary>
        /// If we have a snatch block, we do not know how many slings to have attached because we can't know if the line is folded 
        /// </summary>
        /// <param name="riggingData"></param>
        /// <returns></returns>
        private List<RiggingData> CheckSlingCount(List<RiggingData> riggingData)
        {
            // From the first snatch-block row onward, every sling row's count is doubled; earlier
            // rows are unchanged. The list is changed in place and returned.
            if (riggingData.Any(x => x.riggingType == RiggingType.snatchBlock))
            {
                int index = riggingData.FindIndex(x => x.riggingType == RiggingType.snatchBlock);
                for (int i = index; i < riggingData.Count; i++)
                {
                    if (riggingData[i].riggingType == RiggingType.sling)
                    {
                        riggingData[i].count *= 2;
                    }
                }
            }

            return riggingData;
        }
        
        /// <summary>
        /// Order rigging objects based on their height. This will be useful when we assign masses to those objects 
        /// </summary>
        private List<RiggingObject> OrderRiggingObjects()
        {
            // Gives each piece an order number that follows its first link upward. Pieces with
            // nothing above get 0, hardware under a snatch block sits just before its upper piece,
            // and every other piece gets one more than its upper piece, rounded. For example, hook
            // 0, sling 1, shackle 2.
            List<RiggingObject> newRiggingObjects = new List<RiggingObject>(riggingObjects);

            foreach (RiggingObject riggingObject in newRiggingObjects)
            {
                if (riggingObject.riggingAbove.Count == 0)
                {
                    riggingObject.order = 0; // Headache/hook
                    continue;
                }
                else if(IsRiggingHardwareUnderSnatchBlock(riggingObject))
                {
                    // Subtracting 0.1 places the hardware just ahead of the sling above it; under
                    // a sling at 3, a shackle gets 2.9.
                    riggingObject.order = riggingObject.riggingAbove[0].order - 0.1f; // Should be above whatever is above
                    continue;
                }

                // The upper piece's order is read as it is now, so correct results depend on upper
                // pieces having been visited first, which the top-down list order usually gives.
                riggingObject.order = Mathf.RoundToInt(riggingObject.riggingAbove[0].order) + 1;
            }


            RiggingObject hook = newRiggingObjects.Where(x => x.riggingType == RiggingType.hook && x.riggingAbove.Count == 0).FirstOrDefault();
            RiggingObject headache = newRiggingObjects.Where(x => x.riggingType == RiggingType.headacheBall).FirstOrDefault();
            
            if(hook != null && headache != null)
            {
                // For example, a headache ball at order 0 puts the top hook at 0.5, so after
                // sorting the ball always comes first.
                hook.order = headache.order + 0.5f; // Only does this because the connection between headache and hook might be reversed, but we want headache to be highest
            }
            

            float maxOrder = newRiggingObjects.Max(x => x.order);
            RiggingObject load = newRiggingObjects.Where(x => x.riggingType == RiggingType.load).FirstOrDefault();
            if (load != null)
            {
                load.order = maxOrder + 1; // Load is always at the bottom
            }
            return newRiggingObjects.OrderBy(x => x.order).ToList();
        }

        /// <summary>
        /// True for hardware whose upper piece is itself hardware under a snatch block, or whose
        /// upper piece is an upward-pointing sling hanging from a snatch block. The recursion stops
        /// at a piece that is not hardware or has nothing above.
        /// </summary>
        private bool IsRiggingHardwareUnderSnatchBlock(RiggingObject riggingObject)
        {
            if (!IsRiggingHardware(riggingObject))
            {
                return false;
            }

            if(riggingObject.riggingAbove.Count == 0)
            {
                return false; // Bottom of rigging
            }

            if (IsRiggingHardwareUnderSnatchBlock(riggingObject.riggingAbove[0]))
            {
                return true;
            }

            if(riggingObject.riggingAbove[0].riggingType != RiggingType.sling)
            {
                return false; // riggingAbove should be a sling
            }

            if(!DoesSlingPointUp(riggingObject.riggingAbove[0]))
            {
                return false; // If the rigging is under the snatch block, the sling from the line that separates the rigging components must be pointing up
            }

            if(riggingObject.riggingAbove[0].riggingAbove[0].riggingType == RiggingType.snatchBlock)
            {
                return true;
            }

            return false;
        }

        private bool DoesSlingPointUp(RiggingObject riggingObject)
        {
            // True when the sling's local up has any positive world-Y component, for example a
            // sling tilted 60 degrees from vertical.
            return Vector3.Dot(Vector3.up, riggingObject.transform.up) > 0f;
        }

        private bool IsRiggingHardware(RiggingObject riggingObject)
        {
            return riggingObject.riggingType == RiggingType.hook || 
                   riggingObject.riggingType == RiggingType.liftingLug || 
                   riggingObject.riggingType == RiggingType.link ||
                   riggingObject.riggingType == RiggingType.shackle;
        }
        
        /// <summary>
        /// Parses the entire table of data that is returned from the website and puts into our class <see cref="RiggingData"/>.
        /// </summary>
        /// <param name="tableData">The website table data</param>
        /// <param name="rowEnding">The table's new row html</param>
        /// <param name="cellStart">The table's new cell html</param>
        /// <param name="cellEnding">The table's cell end html</param>
        /// <returns>The parsed information in our own class</returns>
        private List<RiggingData> ParseTable(string tableData, string rowEnding = "</tr>", string cellStart = "<td", string cellEnding = "</td>")
        {
            // Splits the HTML on cell endings and walks the pieces in order. A piece containing
            // the row ending starts a new row before its cell is read. In a cell, a type keyword
            // in any part of the piece sets the type; only when none matches is the text after the
            // last '>' read as a mass. A parenthesised number sets the count and divides the mass
            // read so far.
            List<RiggingData> allData = new List<RiggingData>();
            string[] lines = new string[] { };

            lines = tableData.Split(new string[] { cellEnding }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < lines.Length; i++) // Trims surrounding whitespace and line breaks.
            {
                lines[i] = lines[i].Trim();
            }

            // The first row exists before any row ending is seen, and rows that never get a type
            // are filtered out at the end.
            RiggingData data = new RiggingData(); // first data point
            allData.Add(data);

            foreach (string item in lines)
            {
                if (item.Contains(rowEnding))
                {
                    data = new RiggingData();
                    allData.Add(data);
                }

                if (item.Contains(cellStart))
                {
                    int indexStart = item.LastIndexOf('>');
                    string cellData = item.Substring(indexStart + 1);

                    if (item.Contains("Spreader"))
                    {
                        data.riggingType = RiggingType.spreaderBar;
                    }
                    else if (item.Contains("Headache"))
                    {
                        data.riggingType = RiggingType.headacheBall;
                    }
                    else if (item.Contains(SLING))
                    {
                        data.riggingType = RiggingType.sling;
                    }
                    else if (item.Contains("Snatch"))
                    {
                        data.riggingType = RiggingType.snatchBlock;
                    }
                    else if (item.Contains(HOOK))
                    {
                        data.riggingType = RiggingType.hook;
                    }
                    else if (item.Contains("Lug"))
                    {
                        data.riggingType = RiggingType.liftingLug;
                    }
                    else if (item.Contains("Link"))
                    {
                        data.riggingType = RiggingType.link;
                    }
                    else if (item.Contains("Shackle"))
                    {
                        data.riggingType = RiggingType.shackle;
                    }
                    else if (item.Contains(LOAD) && !item.Contains("Total") && !item.Contains("Line"))
                    {
                        data.riggingType = RiggingType.load;
                    }
                    else if (item.Contains("Chain"))
                    {
                        data.riggingType = RiggingType.chain;
                    }
                    else if (cellData.Contains("lbs"))
                    {
                        data.isMetric = false;
                        // For a cell reading 100 lbs, the number before the space before lbs
                        // parses to 100 and becomes 45.3 kg. Text that fails to parse gives 1, and
                        // any result below 1 is raised to 1.
                        indexStart = cellData.LastIndexOf("lbs");

                        data.mass = float.TryParse(cellData.Substring(0, indexStart - 1), out var result) ? result * 0.453f : 1f; // the 0.453f is to convert from pounds to KG
                        data.mass = data.mass < 1f ? 1f : data.mass;
                    }
                    else if (cellData.Contains(" t"))
                    {
                        data.isMetric = true;
                        // For a cell reading 2 t, the text before the space is parsed and
                        // multiplied by 1000, giving 2000 kg; failures and results below 1 become
                        // 1.
                        indexStart = cellData.LastIndexOf(" t");

                        cellData = cellData.Substring(0, indexStart);
                        data.mass = float.TryParse(cellData.Substring(0, indexStart), out var result) ? result * 1000 : 1f;
                        data.mass = data.mass < 1f ? 1f : data.mass; // Real quick check to make sure the data was being read properly. 
                    }
                    if (item.Contains("("))
                    {
                        // The count comes from between the last opening and closing parentheses,
                        // and the mass is divided by it. For example, 180 lbs (2) gives 81.54 kg
                        // and then 40.77 kg per piece. A count that fails to parse is 1.
                        int indexStart2 = item.LastIndexOf("(");
                        int indexEnd = item.LastIndexOf(")");
                        string leftMiddle = item.Substring(indexStart2 + 1, indexEnd - indexStart2 - 1);
                        data.count = int.TryParse(leftMiddle, out var result) ? result : 1;
                        
                        // Because some of the data rows will have count attached to mass from the website, we need to differentiate these values by that count.
                        // Because we want mass on every rigging object in the scene to be on Rigidbody and not the count. 
                        data.mass /= data.count;
                    }
                }
            }
            
            // Rows without a type and all sling rows are dropped, so slings never receive table
            // masses.
            return allData.Where(x => x.riggingType != RiggingType.none).Where(x => x.riggingType != RiggingType.sling).ToList(); // If pulled off website right, last iteration contains a bunch of nothing
        }

        [System.Serializable]
        public class RiggingData
        {
            public RiggingType riggingType;
            public bool isMetric;
            /// <summary>
            /// Defaults mean a row with no parenthesised count is one piece, and a row without a
            /// readable mass weighs 1.
            /// </summary>
            public int count = 1;
            public float mass = 1f;
        }
        
        #region Hoist Line
        /// <summary>
        /// Builds the hoist line as cables. Every Hoist Line object under the crane is collected,
        /// one is chosen, and each of its children that has a mesh becomes a cable from the sheave
        /// to the headache ball or hook. Afterwards the sheave gets its spinning joint, the crane
        /// data records the parts of line, and every original hoist line object is hidden.
        /// </summary>
        private void AddHoistLines()
        {
            var hoistLinesList = Utilities.GetLevelObjOnCrane(craneID, 1).transform.parent.gameObject.GetAllChildrenOfDescription(HOIST_LINE).Select(x => x.transform).ToArray();
            // With several hoist lines, the line whose endPoint is nearest the load is used. With
            // no load, the headache ball or else the hook is used instead.
            Transform hoistLines = GetHoistLineToLoad(hoistLinesList);
            List<Transform> hoistStartPoints = new List<Transform>();

            // Iterating a Transform walks its direct children, so each child of the chosen hoist
            // line is one part of line, and its startPoint child is collected.
            foreach (Transform hoistLine in hoistLines)
            {
                foreach (Transform child in hoistLine)
                {
                    if (child.name == "startPoint")
                    {
                        hoistStartPoints.Add(child);
                    }
                }
            }
            
            GameObject sheaveCylinder = GetSheaveCylinder(hoistStartPoints);

            // Numbering starts at 1 and counts only children with a mesh, so only the first drawn
            // line receives the anti-two-block device.
            int count = 0;
            foreach (Transform hoistLine in hoistLines)
            {
                if (hoistLine.GetComponentInChildren<MeshRenderer>() == null)
                {
                    continue;
                }
                
                count++;
                
                CreateSingleHoistLineCable(hoistLine.gameObject, sheaveCylinder, count);
            }
            
            CreateSheaveJoint(craneID, sheaveCylinder);

            if (IXTELIXSingleton<LVCranesManager>.Instance.TryGetCraneData(craneID, out LVCraneData data))
            {
                data.RiggingBuilder = this;
                // Parts of line is the chosen object's full child count, including children
                // skipped above for having no mesh.
                data.PartsOfLine = hoistLines.childCount;
            }
            else
            {
                Debug.LogError(string.Format("Couldn't find LV Crane Data for crane C{0} to set parts of line", craneID));
            }

            hoistLinesList.ForEach(x => x.gameObject.SetActive(false));
        }
        
        /// <summary>
        /// With one hoist line it is returned without further checks. Otherwise the line whose
        /// endPoint is nearest the load, headache ball or hook wins, lines without an endPoint are
        /// skipped, and null comes back when none has one.
        /// </summary>
        private Transform GetHoistLineToLoad(Transform[] hoistLines)
        {
            if (hoistLines.Length == 1)
            {
                return hoistLines[0];
            }
            
            Transform result = null;
            float minDistance = float.MaxValue;

            foreach (Transform hoistLine in hoistLines)
            {
                Transform endPoint = null;
            
                // Searches all descendants, including the line itself, and keeps the last
                // transform named endPoint that it finds.
                foreach (var child in hoistLine.GetComponentsInChildren<Transform>())
                {
                    if (child.name == "endPoint")
                    {
                        endPoint = child;
                    }
                }

                if (endPoint == null)
                {
                    continue;
                }
                    
                GameObject target = load != null ? load : (headacheBall != null ? headacheBall : hook);
                float distance = Vector3.Distance(endPoint.position, target.transform.position);

                // Equal distances keep the line found first.
                if (!(distance < minDistance))
                {
                    continue;
                }
                    
                minDistance = distance;
                result = hoistLine;
            }
            
            return result;
        }

        /// <summary>
        /// We create the hoist line using the Filo Cable system, that is, we create a Cable with two cable points as its
        /// bodies in its links array (each cable needs a minimum of two links).
        /// </summary>
        /// <param name="hoistLineObject"></param>
        /// <param name="sheaveCylinder"></param>
        /// <param name="lineCount"></param>
        private void CreateSingleHoistLineCable(GameObject hoistLineObject, GameObject sheaveCylinder, int lineCount)
        {
            // Only direct children named startPoint and endPoint count; without both, the line is
            // skipped with a log message.
            Transform startPoint = null, endPoint = null;

            foreach (Transform child in hoistLineObject.transform)
            {
                if (child.name == "startPoint")
                {
                    startPoint = child;
                }
                else if (child.name == "endPoint")
                {
                    endPoint = child;
                }
            }

            if (startPoint == null || endPoint == null)
            {
                Debug.Log("Missing start or end point of hoist line", hoistLineObject);
                return;
            }
            
            var headacheOrHook = headacheBall != null ? headacheBall : hook;
            
            // The headache ball or hook is frozen while the cable attaches. A zero-delay call
            // through FunctionDelayer then replaces its constraints with rotation-only freezing,
            // so it can move again.
            Utilities.FreezeRigidbody(headacheOrHook);

            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
            {
                headacheOrHook.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            }, 0);
            
            var parent = Utilities.GetLevelObjOnCrane(craneID, (int)CraneLevel.HOISTLINE).transform;
            GameObject hoistLine = new GameObject("HoistLine");
            Utilities.SetObjectTransform(hoistLine, Vector3.zero, Vector3.zero, Vector3.one, parent);
            GameObject solverObj = Instantiate(Resources.Load("A1AhoistPullSolver") as GameObject, parent);
            Cable c = solverObj.GetComponent<Cable>();
            
            // The end point gets its own body for the cable; its mass is 24 without a load and 100
            // with one. It stays frozen until a zero-delay call through FunctionDelayer unfreezes
            // it.
            Rigidbody endPointRigidbody = endPoint.gameObject.AddComponent<Rigidbody>(); // Could be connected by FixedJoint to headacheBall or something, we just need to keep track of it for cable class
            
            if (load == null)
            {
                endPointRigidbody.mass = 24f; // back of napkin calculation of moment of inertia of hoist line
            }
            else
            {
                endPointRigidbody.mass = 100f;
            }
            
            Utilities.FreezeRigidbody(endPoint.gameObject);
            {
                //start 
                startPoint.SetParent(hoistLine.transform);
                // Each end is first parented under the new HoistLine object and given a
                // CablePoint. Its CableBody is read straight after, so the cable relies on the
                // CablePoint supplying that body. Each end becomes an attachment link, so the
                // solver prefab's cable runs between the two points.
                startPoint.gameObject.AddComponent<CablePoint>();
                
                Cable.Link link = new Cable.Link
                {
                    type = Cable.Link.LinkType.Attachment
                };
                link.body = startPoint.GetComponent<CableBody>();
                c.links.Add(link);

                //end
                endPoint.SetParent(hoistLine.transform);
                endPoint.gameObject.AddComponent<CablePoint>();
                Cable.Link link2 = new Cable.Link
                {
                    type = Cable.Link.LinkType.Attachment
                };
                link2.body = endPoint.GetComponent<CableBody>();
                c.links.Add(link2);
            }
            
            HoistController hoistController = hoistLine.AddComponent<HoistController>(); // custom hoist line controller!
            hoistController.solverObj = solverObj;
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
            {
                Utilities.UnfreezeRigidbody(endPoint.gameObject);
            }, 0);
			GameObject hoistOrTrolley = headacheBall != null ? headacheBall : hook;

            // After the links are set, the start is moved under the sheave cylinder and the end
            // under the headache ball or hook, so each end travels with the part it hangs from.
            startPoint.SetParent(sheaveCylinder.transform);
            endPoint.SetParent(hoistOrTrolley.transform);

            if (headacheBall != null) // fix weird geometry bullshit when the crane sets complex loads
            {
                Vector3 dimensions = hoistOrTrolley.GetObjectLHW(); // fucking global scale bullshit
                // For a headache ball, the end point is raised by half the ball's height; for
                // example, a ball 0.8 tall moves it up 0.4 in local space.
                endPoint.transform.localPosition = endPoint.transform.localPosition.YAdd(dimensions.y * 0.5f);
            }

            FixedJoint startJoint = startPoint.gameObject.AddComponent<FixedJoint>();
            FixedJoint endJoint = endPoint.gameObject.AddComponent<FixedJoint>();

            if (!sheaveCylinder.TryGetComponent(out Rigidbody sheaveRigidbody))
            {
                sheaveRigidbody = sheaveCylinder.AddComponent<Rigidbody>();
                sheaveRigidbody.useGravity = false;
            }
            // The start joint ties to the sheave's rigidbody, which is added without gravity if
            // missing. The end joint ties to the headache ball or hook rigidbody, which earlier
            // steps must have created.
            startJoint.connectedBody = sheaveRigidbody;
            endJoint.connectedBody = hoistOrTrolley.GetComponent<Rigidbody>();

            if (lineCount == 1)
            {
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
                {
                    AddTwoBlock(startPoint, endPoint);
                }, 0);
            }

            hoistControllerAdded?.Invoke(craneID, hoistController);
        }

        /// <summary>
        /// Singular old version
        /// </summary>
        /// <param name="hoistLineObject"></param>
        /// <param name="craneID"></param>
        /// <param name="sheaveCylinder"></param>
        private void CreateSingleHoistLine(GameObject hoistLineObject, int craneID, GameObject sheaveCylinder)
        {
            // Builds a single hoist line from a slack configurable joint and a drawn line instead
            // of a cable. It shares the end-point setup with CreateSingleHoistLineCable and
            // reports the joint through hoistJointAdded.
            Transform startPoint = null, endPoint = null;

            foreach (Transform child in hoistLineObject.transform)
            {
                if (child.name == "startPoint")
                {
                    startPoint = child;
                }
                else if (child.name == "endPoint")
                {
                    endPoint = child;
                }
            }

            if (startPoint == null || endPoint == null)
            {
                Debug.Log("Missing start or end point of hoist line", hoistLineObject);
                return;
            }
            var hoistOrTrolley = headacheBall != null ? headacheBall : hook;

            startPoint.SetParent(sheaveCylinder.transform);
            endPoint.SetParent(hoistOrTrolley.transform);

            if (headacheBall != null) // fix weird geometry bullshit when the crane sets complex loads
            {
                Vector3 dimensions = hoistOrTrolley.GetObjectLHW(); // fucking global scale bullshit
                endPoint.transform.localPosition = endPoint.transform.localPosition.YAdd(dimensions.y * 0.5f);
            }

            FixedJoint startJoint = startPoint.gameObject.AddComponent<FixedJoint>();
            FixedJoint endJoint = endPoint.gameObject.AddComponent<FixedJoint>();

            if (!sheaveCylinder.TryGetComponent(out Rigidbody sheaveRigidbody))
            {
                sheaveRigidbody = sheaveCylinder.AddComponent<Rigidbody>();
                sheaveRigidbody.useGravity = false;
            }
            startJoint.connectedBody = sheaveRigidbody;
            endJoint.connectedBody = hoistOrTrolley.GetComponent<Rigidbody>();

            ConfigurableJoint hoistJoint = BuildConfigurableJoint(startJoint, endJoint, true);
            hoistJointAdded?.Invoke(craneID, hoistJoint);
            
            LineRenderer lineRenderer = endPoint.gameObject.AddComponent<LineRenderer>();
            lineRenderer.startWidth = 0.1f;
            lineRenderer.endWidth = 0.1f;
            lineRenderer.material = Resources.Load("VRSupportLineMaterial") as Material;
            riggingLines.Add(new RiggingLineData(startJoint, endJoint, lineRenderer));
        }
         
        private void CreateSheaveJoint(int craneID, GameObject sheaveCylinder)
        {
            // Requires the rigidbody that GetSheaveCylinder ensured. Its mesh collider, if any, is
            // disabled so it cannot collide with the cable or the rig.
            var sheaveRigidbody = sheaveCylinder.GetComponent<Rigidbody>();

            if (sheaveRigidbody.TryGetComponent(out MeshCollider meshCollider))
            {
                meshCollider.enabled = false;
            }
            
            // A separate anchor object is placed at the sheave's position and rotation under the
            // same parent. Its configurable joint locks all movement and the X and Z rotations,
            // leaving the sheave free to spin about the joint's Y axis.
            var sheaveJointObject = new GameObject("Sheave Joint") { transform = { position = sheaveRigidbody.position } };
            sheaveJointObject.transform.SetParent(sheaveRigidbody.transform.parent);
            sheaveJointObject.transform.rotation = sheaveCylinder.transform.rotation;

            var configurableJoint = sheaveJointObject.AddComponent<ConfigurableJoint>();
            configurableJoint.connectedBody = sheaveRigidbody;

            configurableJoint.xMotion = ConfigurableJointMotion.Locked;
            configurableJoint.yMotion = ConfigurableJointMotion.Locked;
            configurableJoint.zMotion = ConfigurableJointMotion.Locked;

            configurableJoint.angularXMotion = ConfigurableJointMotion.Locked;
            configurableJoint.angularYMotion = ConfigurableJointMotion.Free;
            configurableJoint.angularZMotion = ConfigurableJointMotion.Locked;

            // The Rigidbody here is the one Unity added with the ConfigurableJoint. Making it
            // kinematic turns the anchor into a fixed point that physics does not move.
            Rigidbody rigidbody = sheaveJointObject.GetComponent<Rigidbody>();
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
        }

        /// <summary>
        /// Averages the hoist start points; for example, points at x -0.5 and 0.5 give a centre at
        /// x 0. It then takes the Sheave nearest that centre and, inside it, the nearest
        /// CylinderObjectLogic. The chosen cylinder gets a gravity-free rigidbody. An empty start
        /// list divides by zero and gives NaN components.
        /// </summary>
        private GameObject GetSheaveCylinder(List<Transform> hoistLineStartPoints)
        {
            var parent = Utilities.GetLevelObjOnCrane(craneID, 1).transform.parent;
            Vector3 centerPoint = Vector3.zero;

            foreach (var item in hoistLineStartPoints)
            {
                centerPoint += item.position;
            }

            centerPoint /= hoistLineStartPoints.Count;
	        
            var sheaveCylinders = parent.gameObject.GetAllChildrenOfDescription(SHEAVE).OrderBy(x => (centerPoint - x.transform.position).sqrMagnitude)
            .First().GetComponentsInChildren<CylinderObjectLogic>().OrderBy(x => (centerPoint - x.transform.position).sqrMagnitude).ToArray() ;
            
            var sheaveCylinder = sheaveCylinders[0].gameObject;
            
            if (!sheaveCylinder.TryGetComponent(out Rigidbody rigidbody)) 
                rigidbody = sheaveCylinder.AddComponent<Rigidbody>();
            rigidbody.useGravity = false;

            return sheaveCylinder;
        }

        private void CreateSupportLines()
        {
            // Every SupportLinesLogic under this crane's object becomes a drawn line, except those
            // described as a hoist line, which AddHoistLines handles.
            var list = IXTELIXSingleton<LVCranesManager>.Instance.cranes[craneID].transform.GetComponentsInChildren<SupportLinesLogic>();

            for (int i = 0; i < list.Length; i++)
            {
                Description description = list[i].GetComponent<Description>();
                
                if (description != null && description.description == HOIST_LINE)
                {
                    continue;
                }
                
                CreateSupportLine(list[i]);
            }
        }
        
        /// <summary>
        /// We're going to use our own LineRendering system so that the support lines don't visually sag even if it's just visual stuff.
        /// </summary>
        private void CreateSupportLine(SupportLinesLogic supportLinesLogic)
        {
            // It's okay for there to be multiple Lines in the SupportLinesLogic object
            for (int i = 0; i < supportLinesLogic.mLines.Count; i++)
            {
                // Both ends are moved under the nearest crane or rigging object within 2 so they
                // follow the crane. The new line hangs under the start point's new parent and is
                // tracked in supportLines for per-frame updates.
                var startPointObj = supportLinesLogic.mLines[i].startPointObj;
                var endPointObj = supportLinesLogic.mLines[i].endPointObj;
                
                // Now since these objects are being created as children from ASB, we need to find a new parent in our own prefab system
                SetParentToNearestCraneObject(startPointObj.transform, 2f);
                SetParentToNearestCraneObject(endPointObj.transform, 2f);
                
                GameObject supportLine = LineRendererUtil.CreateCable(startPointObj.transform.parent);
                
                supportLines.Add(new RiggingLineData(startPointObj.transform, endPointObj.transform, supportLine.GetComponent<LineRenderer>()));

                // The source object is hidden once its lines are drawn; with several lines, this
                // runs once per line with the same result.
                supportLinesLogic.gameObject.SetActive(false);
            }
        }
        
        private void SetParentToNearestCraneObject(Transform point, float range = 2f)
        {
            // Bits 17 and 19 select two layers, and trigger colliders are ignored. The nearest
            // collider in range wins, and First throws when nothing lies within range.
            const int crane = 1 << 17; // crane
            const int rigging = 1 << 19; // rigging

            var layerMask = crane | rigging; 
            Transform otherTransform = Physics.OverlapSphere(point.position, range, layerMask, QueryTriggerInteraction.Ignore)
                .OrderBy(x => (point.position - x.transform.position).sqrMagnitude).First().transform; 
            
            // Moves up to the nearest ancestor with a Description, so a point never ends up
            // parented to a bare helper collider.
            otherTransform = GetParentWithDescription(otherTransform);

            point.SetParent(otherTransform);
        }
        
        /// <summary>
        /// Walks up the hierarchy from the given transform until it finds one with a Description.
		/// See <see cref="SetParentToNearestCraneObject"/>.
		/// </summary>
		/// <param name="transform"></param>
		/// <returns></returns>
		private Transform GetParentWithDescription(Transform transform)
        {
            // Walks parents recursively. If no ancestor has a Description, it logs and returns the
            // root it reached.
            if (transform.GetComponent<Description>()) // We might have one of those red outline colliders so get the real parent
            {
                return transform;
            }
            else if (transform.parent != null)
            {
                return GetParentWithDescription(transform.parent);
            }
            else
            {
                Debug.LogError("No parent with description found", transform.gameObject);
            }
            
            return transform;
        }
        #endregion
        /// <summary>
        /// Creates one root per build, named for example Crane2_Rigging for crane 2, under the
        /// jobsite, and gives it a ReleaseRigging for this crane. Active rigging pieces move under
        /// it; the hook stays under the headache ball when one exists, keeping the link BuildJoints
        /// made.
        /// </summary>
        private void ClearParents()
        {
            GameObject cleanUpLine = new GameObject(string.Format("Crane{0}_Rigging", this.craneID));
            cleanUpLine.AddComponent<ReleaseRigging>().craneID = this.craneID;
            Utilities.SetObjectTransform(cleanUpLine, Vector3.zero, Vector3.zero, Vector3.one, Jobsite.Instance.transform);

            foreach (var riggingObject in riggingObjects)
            {
                if (headacheBall != null && riggingObject.riggingType == RiggingType.hook) 
                    continue;
                
                if (riggingObject.gameObject.activeInHierarchy)
                {
                    riggingObject.transform.SetParent(cleanUpLine.transform);
                }
            }
        }
		
        /// <summary>
        /// Add two block stuff
        /// </summary>
        /// <param name="_hoistStart"></param>
        /// <param name="_hoistEnd"></param>
        private void AddTwoBlock(Transform _hoistStart, Transform _hoistEnd)
        {
            // Requests the ATB Device object from the remote host given by URILibrary and places
            // it 10 below the origin. FinishATBDevice runs once FunctionDelayer reports that an
            // object of that name has loaded.
            string objectName = "ATB Device";

            string completeURL = URILibrary.GetRemoteHost(true) + "/Unity_GalraTix/Objects/" + objectName + ".unity3d";

            WebCallsUtil.Add3DObject(null, -1, completeURL, 1, objectName, -Vector3.up * 10f, Vector3.zero, Vector3.one, 0);

            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() => {FinishATBDevice(_hoistStart, _hoistEnd); }, objectName);
        }

        private void FinishATBDevice(Transform _hoistStart, Transform _hoistEnd)
        {
            // Runs only the first time. The device is found by name, scaled to 0.3 and tilted 90
            // degrees under a new parent, which sits 0.67 above the hoist end and faces the hoist
            // start. The parent carries TwoBlockDetection and a 0.75 trigger sphere. A GUID suffix
            // gives the parent a unique name, and the device's mesh collider is removed so only
            // the trigger sphere detects contact.
            if (twoBlockFlag == null)
            {
                twoBlockFlag = GameObject.Find("ATB Device");
                var parentBaseNode = new GameObject("ATB Parent");

                twoBlockFlag.transform.SetParent(parentBaseNode.transform);
                twoBlockFlag.transform.localScale = Vector3.one * 0.3f;
                twoBlockFlag.transform.localPosition = Vector3.zero;
                twoBlockFlag.transform.eulerAngles = new Vector3(90, 0, 0);

                parentBaseNode.name += System.Guid.NewGuid().ToString();
                parentBaseNode.transform.SetParent(_hoistEnd);
                parentBaseNode.transform.localPosition = new Vector3(0f, 0.67f, 0f);
                parentBaseNode.transform.localRotation = Quaternion.identity;

                var twoBlockDetection = parentBaseNode.AddComponent<TwoBlockDetection>();
                twoBlockDetection.CraneID = craneID;
                twoBlockDetection.SetHoistLine(_hoistStart, _hoistEnd);
                parentBaseNode.transform.LookAt(_hoistStart);

                var sphereCollider = parentBaseNode.AddComponent<SphereCollider>();
                sphereCollider.radius = 0.75f;
                sphereCollider.isTrigger = true;

                Destroy(twoBlockFlag.GetComponent<MeshCollider>());
            }
        }
        
        /// <summary>
        /// The load object automatically gets the mesh collider, but when it has one it's considered a compound shape, so we have
        /// to remove it and use the non convex collider plugin to get more accuracy. 
        /// </summary>
        public void AddNonConvexCollider()
        {
            // Only complex loads are processed. Each mesh under the load is split into at most 32
            // convex hulls, at a resolution of 10000 when the load has children and 1000000 when
            // it has none, and the resulting asset and parameters are set on a new collider
            // component.
            if (load == null || load.GetComponent<BasicObjectLogic>().MyShape != PossibleShapes.Complex)
            {
                return;
            }

            MeshFilter[] meshFilters = load.GetComponentsInChildren<MeshFilter>();
            
            foreach (var item in meshFilters)
            {
                Mesh mesh = item.mesh;
            
                var ncparams = Plawius.NonConvexCollider.Parameters.Default();
                ncparams.resolution = load.transform.childCount > 0 ? 10000 : 1000000;
                ncparams.maxConvexHulls = 32;
            
                var colliderAsset = Plawius.NonConvexCollider.NonConvexColliderAsset.CreateAsset(Plawius.NonConvexCollider.API.GenerateConvexMeshes(mesh, ncparams));
                var collider = item.gameObject.AddComponent<Plawius.NonConvexCollider.NonConvexColliderComponent>();
                ncparams = Plawius.NonConvexCollider.Parameters.Default();
                ncparams.resolution = load.transform.childCount > 0 ? 10000 : 1000000;
                ncparams.maxConvexHulls = 32;
                collider.Params = ncparams;
                collider.SetPhysicsCollider(colliderAsset);
            }
            
        }
    }
}
