using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace GalraTix
{
    /// <summary>
    /// This script show what needs to be in a lifted load for the crane to interact with it.
    /// </summary>
    public class LiftableLoad : MonoBehaviour
    {
        /// <summary>Triggers when the load is attached to a crane.</summary>
        public static event Action<LiftableLoad> loadPickedUp;

        /// <summary>Corners to which the riggings will attack to the loads</summary>
        private List<Transform> cableAttachments = new List<Transform>();
        /// <summary>Point used to determine if the hook is close enough for the load to be attached.</summary>
        private Transform pickPoint;
        /// <summary>Stores a point where line rendering will start</summary>
        private List<RiggingLineData> riggingLines = new List<RiggingLineData>();
        /// <summary>Collider used to detect when the load is close enough to the hook for the load to be attached.</summary>
        private SphereCollider pickableLoadCollider;
        /// <summary>Stores the size of the collider used to calculate the target position.</summary>
        private Vector3 lwh;
        /// <summary>Outline of the load</summary>
        private Outline outline;
        /// <summary>Mesh renderer of the target for the load</summary>
        private MeshRenderer loadTargetRenderer;
        /// <summary>Material of the target for the load</summary>
        private static Material targetMaterial;

        /// <summary>
        /// Starts at -1 and activeCraneID at -2, so before any pickup or crane change the two never
        /// match and ReleaseLoad does nothing.
        /// </summary>
        private int attachedCraneID = -1;
        private int activeCraneID = -2;

        #region Loads vars
        /// <summary>indicates if the load is attached to a crane hook.</summary>
        public bool isAttached { get; private set; }
        private Rigidbody rb;
        #endregion

        #region Loads Audio
        private LVAudioManager audioManager;
        private LVCranesManager cranesManager;
        #endregion



        private void Awake()
        {
            if (targetMaterial == null)
            {
                targetMaterial = Resources.Load<Material>("PickableLoadTarget");
            }

            cranesManager = FindFirstObjectByType<LVCranesManager>();
        }

        private void Start()
        {
            lwh = GetLWH();

            if (!gameObject.TryGetComponent<Rigidbody>(out Rigidbody r))
            {
                rb = gameObject.AddComponent<Rigidbody>();
                rb.mass = 500f;
                rb.isKinematic = true;
            }
            else
            {
                rb = r;
            }

            StartCoroutine(RebuildConnections());

            outline = gameObject.AddComponent<Outline>();
            outline.OutlineMode = Outline.Mode.OutlineVisible;
            outline.OutlineColor = new Color(1f, 0.51f, 0f);
            outline.enabled = false;

            LVCranesManager manager = FindFirstObjectByType<LVCranesManager>();

            if (manager != null && manager.ActiveCraneInOperationData != null)
            {
                ActiveCraneInOperationChanged(manager.ActiveCraneInOperationData.CraneID);
            }
            else
            {
                ActiveCraneInOperationChanged(0);
            }
        }

        private void OnEnable()
        {
            LVCranesManager.activeCraneInOperationChanged += ActiveCraneInOperationChanged;
            LVCraneController.ReleaseLoadTriggered += ReleaseLoad;
            HookRaycast.OnLiftableLoadDetected += CheckHookAboveLoad;
        }

        private void OnDisable()
        {
            LVCranesManager.activeCraneInOperationChanged -= ActiveCraneInOperationChanged;
            LVCraneController.ReleaseLoadTriggered -= ReleaseLoad;
            HookRaycast.OnLiftableLoadDetected -= CheckHookAboveLoad;
        }

        private void OnTriggerEnter(Collider collider)
        {
            if (isAttached) return; // execute only if load is not already attached

            // Only one load per crane: skip when no crane is active or the active crane already
            // carries something.
            if (cranesManager.ActiveCraneInOperationData == null || cranesManager.ActiveCraneInOperationData.Load != null) return;

            if (collider.gameObject.TryGetComponent<RiggingObject>(out RiggingObject riggingObj))
            {
                if (riggingObj.riggingType == RiggingType.hook)
                {
                    // Must become dynamic before the joints are built, or the load would stay
                    // frozen under the hook.
                    rb.isKinematic = false;

                    CreateAttachPoints();
                    AttachToHook(riggingObj, collider.ClosestPointOnBounds(transform.position));
                    // Assumes the hook object also carries HookRaycast; the stored ID is what
                    // ReleaseLoad compares against the active crane.
                    attachedCraneID = collider.GetComponent<HookRaycast>().craneID;
                    // Stops the pick point from re-triggering while the load hangs.
                    pickPoint.GetComponent<Collider>().enabled = false;

                    if (audioManager == null) audioManager = FindFirstObjectByType<LVAudioManager>();
                    audioManager.PlayAudio(VRButtonActions.RELEASE_LOAD, 1f);

                    cranesManager.ActiveCraneInOperationData.Load = gameObject;

                    if (gameObject.TryGetComponent<WindTarget>(out WindTarget t))
                    {
                        t.enabled = true;
                        t.GetWindInfo();
                    }
                    else gameObject.AddComponent<WindTarget>().GetWindInfo();
                }
                else return;
            }
            else return;
        }

        /// <summary>
        /// Updates the position of every riggings attached to the load
        /// </summary>
        private void Update()
        {
            if (riggingLines != null && riggingLines.Count > 0) riggingLines.ForEach(x => x.UpdateLine());
        }

        /// <summary>
        /// Checks if this LiftableLoad object is the same as the one triggered, and then enables visual target and outline.
        /// </summary>
        /// <param name="load">Triggered LiftableLoad</param>
        private void CheckHookAboveLoad(LiftableLoad load)
        {

            if (loadTargetRenderer == null) return;

            if (load == this && !isAttached)
            {
                loadTargetRenderer.enabled = true;
                outline.enabled = true;
            }
            else
            {
                loadTargetRenderer.enabled = false;
                outline.enabled = false;
            }
        }

        /// <summary>
        /// Calculates the heigh of the top part of the load.
        /// </summary>
        /// <param name="lwh">Largeness, width and height of the load.</param>
        /// <returns></returns>
        private float GetPickPointHeight(Vector3 lwh)
        {
            // Diagonal of the two horizontal half-extents; tan 45° is 1, so this leaves it
            // unchanged. For half-extents 3 and 4 the pick point sits 5 above the top, and never
            // less than 0.5.
            float pickPointHeight = Mathf.Sqrt(Mathf.Pow(lwh.x, 2) + Mathf.Pow(lwh.z, 2));
            pickPointHeight *= Mathf.Tan(Mathf.Deg2Rad * 45);
            pickPointHeight = Mathf.Max(pickPointHeight, 0.5f);
            return pickPointHeight;
        }

        /// <summary>
        /// Gets triggered when we change crane IDs, so we can then drop loads from the correct crane
        /// </summary>
        /// <param name="craneID"></param>
        private void ActiveCraneInOperationChanged(int craneID)
        {
            activeCraneID = craneID;
        }


        /// <summary>
        /// Calculates the largeness, width and hight of the load.
        /// </summary>
        /// <returns></returns>
        private Vector3 GetLWH()
        {
            Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
            // With no colliders the size is zero, so every attach point collapses onto the pivot
            // and the pick point sits at the 0.5 minimum.
            if (colliders.Length == 0) return Vector3.zero;

            // Temporarily reset rotation to calculate unrotated bounds
            Quaternion originalRotation = transform.rotation;
            // Collider bounds are world-axis aligned, so the rotation is zeroed while measuring;
            // otherwise a rotated load would report an inflated box.
            transform.rotation = Quaternion.identity;

            Bounds bounds = colliders[0].bounds;
            foreach (Collider collider in colliders)
            {
                bounds.Encapsulate(collider.bounds);
            }

            // Calculate local size based on unrotated bounds
            Vector3 localSize = new Vector3(bounds.extents.x, bounds.extents.y, bounds.extents.z);

            // Restore the original rotation
            transform.rotation = originalRotation;

            return localSize;
        }

        /// <summary>
        /// Detaches the load, if it is attached.
        /// </summary>
        public void ReleaseLoad()
        {
            if (!isAttached) return;
            // Only the crane that picked the load up can release it, even though every load hears
            // the release event.
            if (attachedCraneID != activeCraneID) return;

            if (gameObject.TryGetComponent<WindTarget>(out WindTarget t))
            {
                t.enabled = false;
            }

            // Destroying the attachments also removes their joints and the line renderers parented
            // to them.
            for (int i = cableAttachments.Count - 1; i >= 0; i--)
            {
                Destroy(cableAttachments[i].gameObject);
            }
            Destroy(pickPoint.gameObject);
            cableAttachments.Clear();
            riggingLines.Clear();
            isAttached = false;
            outline.enabled = false;
            // Clears the load from whichever crane is active now, which the previous check
            // guarantees is the one that held it.
            cranesManager.ActiveCraneInOperationData.Load = null;

            // The pick point was destroyed above; a new one is made only after the load settles.
            StartCoroutine(RebuildConnections());
        }

        /// <summary>
        /// Rebuilds the interaction points and joints of the load when it is released
        /// </summary>
        private IEnumerator RebuildConnections()
        {
            // wait for load to drop
            yield return new WaitForSeconds(1);

            // Vehicles wait a fixed extra second instead of for sleep, presumably as they may not
            // settle; any other load with a rigidbody waits until physics puts it to sleep.
            if (GetComponent<VehicleController>() != null)
            {
                yield return new WaitForSeconds(1);
            }
            else if (rb != null)
            {
                yield return new WaitUntil(() => rb.IsSleeping());
            }

            pickPoint = CreatePickablePoint(lwh);
        }

        /// <summary>
        /// Creates a point where the load can be attached to a crane
        /// </summary>
        public void CreatePickableLoad()
        {
            pickPoint = CreatePickablePoint(lwh);
        }

        /// <summary>
        /// Creates a point where the load can be attached to a crane
        /// </summary>
        /// <param name="lwh">Largeness, width and height of the load</param>
        /// <returns></returns>
        private Transform CreatePickablePoint(Vector3 lwh)
        {
            GameObject target;
            float pickPointHeight = GetPickPointHeight(lwh);

            float height = lwh.y + pickPointHeight;
            target = Instantiate(Resources.Load<GameObject>("SimplifiedHook"));
            // The offset is in world space from the pivot, so lwh.y is taken as distance from
            // pivot to top, which holds for a centred pivot.
            target.transform.position = transform.position + new Vector3(0f, height, 0f);
            target.transform.localScale = Vector3.one;
            // Set after the world position so the point keeps it and follows the load afterwards.
            target.transform.SetParent(this.transform);
            loadTargetRenderer = target.GetComponent<MeshRenderer>();
            loadTargetRenderer.material = targetMaterial;
            loadTargetRenderer.enabled = false;

            pickableLoadCollider = target.AddComponent<SphereCollider>();
            // Trigger sphere that the hook must enter to start OnTriggerEnter.
            pickableLoadCollider.radius = 0.5f;
            pickableLoadCollider.isTrigger = true;

            return target.transform;
        }

        /// <summary>
        /// When a load has a rigidbody, use it to create the attachment points
        /// </summary>
        private void CreateAttachPoints()
        {
            // Determine the dominant axis the load is facing, their attachments to the hook will be based on it
            float dotRight = Mathf.Abs(Vector3.Dot(transform.right, Vector3.up));
            // Absolute dot with world up finds which local axis is closest to vertical, regardless
            // of whether it points up or down.
            float dotUp = Mathf.Abs(Vector3.Dot(transform.up, Vector3.up));
            float dotForward = Mathf.Abs(Vector3.Dot(transform.forward, Vector3.up));

            // Determine which axis is dominant and set appropriate attachment points
            bool isRightDominant = dotRight > dotUp && dotRight > dotForward;
            bool isUpDominant = dotUp > dotRight && dotUp > dotForward;

            // Loads named this way use their own child markers instead of box corners.
            if (gameObject.name.Contains("RodeoLoad"))
            {
                CreateRodeoLoadAttachPoints();
            }
            else if (isRightDominant)
            {
                // The sign picks the face of the vertical axis that currently points up, so the
                // four points span the upper face on the other two axes.
                float isNegative = Mathf.Sign(Vector3.Dot(transform.right, Vector3.up));

                // Right is dominant, attach based on right-up combination
                CreateAttachPoint(new Vector3(lwh.x * isNegative, lwh.y, lwh.z), rb);
                CreateAttachPoint(new Vector3(lwh.x * isNegative, lwh.y, -lwh.z), rb);
                CreateAttachPoint(new Vector3(lwh.x * isNegative, -lwh.y, lwh.z), rb);
                CreateAttachPoint(new Vector3(lwh.x * isNegative, -lwh.y, -lwh.z), rb);
            }
            else if (isUpDominant)
            {
                float isNegative = Mathf.Sign(Vector3.Dot(transform.up, Vector3.up));

                // Up is dominant, attach based on up-right combination
                CreateAttachPoint(new Vector3(lwh.x, lwh.y * isNegative, lwh.z), rb);
                CreateAttachPoint(new Vector3(-lwh.x, lwh.y * isNegative, lwh.z), rb);
                CreateAttachPoint(new Vector3(lwh.x, lwh.y * isNegative, -lwh.z), rb);
                CreateAttachPoint(new Vector3(-lwh.x, lwh.y * isNegative, -lwh.z), rb);
            }
            else // Forward is dominant
            {
                float isNegative = Mathf.Sign(Vector3.Dot(transform.forward, Vector3.up));

                // Forward is dominant, attach based on forward-up combination
                CreateAttachPoint(new Vector3(lwh.x, lwh.y, lwh.z * isNegative), rb);
                CreateAttachPoint(new Vector3(-lwh.x, lwh.y, lwh.z * isNegative), rb);
                CreateAttachPoint(new Vector3(lwh.x, -lwh.y, lwh.z * isNegative), rb);
                CreateAttachPoint(new Vector3(-lwh.x, -lwh.y, lwh.z * isNegative), rb);
            }
        }

        /// <summary>
        /// Creates attachment points at named transforms inside the load
        /// </summary>
        private void CreateRodeoLoadAttachPoints()
        {
            List<GameObject> namedTransforms = new List<GameObject>();

            foreach (Transform child in transform)
            {
                // Only direct children are searched; deeper markers are ignored.
                if (child.name.Contains("CableAttachment"))
                {
                    namedTransforms.Add(child.gameObject);
                }
            }

            foreach (GameObject namedTransform in namedTransforms)
            {
                Vector3 localPosition = namedTransform.transform.localPosition;
                // A marker without its own rigidbody is fixed to the load's rigidbody instead.
                Rigidbody rigidbody = namedTransform.GetComponent<Rigidbody>();
                if (rigidbody == null) rigidbody = rb;

                CreateAttachPoint(localPosition, rigidbody);
            }
        }

        /// <summary>
        /// Creates a point where the rigging line of the crane can be attached to
        /// </summary>
        /// <param name="localPosition"></param>
        /// <param name="rigidbody"></param>
        /// <returns></returns>
        private Transform CreateAttachPoint(Vector3 localPosition, Rigidbody rigidbody)
        {
            GameObject goCableAttachment = new GameObject("CableAttachment");
            goCableAttachment.transform.SetParent(transform);

            // Turns a load-space offset into a world position; scale is not applied.
            localPosition = transform.rotation * localPosition;
            localPosition += transform.position;
            goCableAttachment.transform.position = localPosition;

            Rigidbody rb = goCableAttachment.AddComponent<Rigidbody>();
            // Gravity is off so the point adds no sag; the FixedJoint carries it with its body.
            rb.useGravity = false;

            FixedJoint fj = goCableAttachment.AddComponent<FixedJoint>();
            fj.connectedBody = rigidbody;

            cableAttachments.Add(goCableAttachment.transform);
            return goCableAttachment.transform;
        }

        /// <summary>
        /// Attaches the riggings as close as possible to the edges of the load, by configuring joints and creating LineRenderers.
        /// </summary>
        /// <param name="hook">RiggingObject component in the most external point in crane rigging.</param>
        /// <param name="location">Location where the joint gets attached to the hook.</param>
        private void AttachToHook(RiggingObject hook, Vector3 location)
        {
            //Calculate the maximum distance of attachemnts, to make the final distance between attachments and the hook.
            float slingLength = 0f;
            foreach (Transform creatableAttachment in cableAttachments)
            {
                float attachInstance = Vector3.Distance(creatableAttachment.position, hook.transform.position);
                slingLength = attachInstance > slingLength ? attachInstance : slingLength;
            }
            // 5% slack over the farthest corner, e.g. a 4 m farthest corner gives a 4.2 m limit,
            // so no joint starts already stretched.
            slingLength *= 1.05f;

            // Lines start directly under the hook at the contact height, not at the contact
            // point's sideways offset.
            location = new Vector3(hook.transform.position.x, location.y, hook.transform.position.z);
            Rigidbody hookRB = hook.GetComponent<Rigidbody>();

            foreach (Transform corner in cableAttachments)
            {
                BuildSlingJoint(corner, hookRB, slingLength);
                AddLineRenderer(corner, hookRB, location);
            }

            isAttached = true;

            loadPickedUp?.Invoke(this);
        }

        /// <summary>
        /// Configures a joint from the attachment to the hook
        /// </summary>
        /// <param name="attachement">Attachment where the joint is to be built</param>
        /// <param name="hook">Hook where the attachement is to be connected.</param>
        /// <param name="slingLength">Maximum distance between the attachments and the hook.</param>
        /// <returns></returns>
        private ConfigurableJoint BuildSlingJoint(Transform attachement, Rigidbody hook, float slingLength)
        {
            ConfigurableJoint jointComponent = attachement.gameObject.AddComponent<ConfigurableJoint>();
            jointComponent.connectedBody = hook;
            jointComponent.autoConfigureConnectedAnchor = false;
            // Zero connected anchor ties every sling to the hook body's origin.
            jointComponent.connectedAnchor = Vector3.zero;
            jointComponent.axis = Vector3.right;
            jointComponent.secondaryAxis = Vector3.forward;
            jointComponent.xMotion = ConfigurableJointMotion.Limited;
            jointComponent.yMotion = ConfigurableJointMotion.Limited;
            jointComponent.zMotion = ConfigurableJointMotion.Limited;
            SoftJointLimit limit = jointComponent.linearLimit;
            // The linear limit caps the distance from the hook in all three axes, acting like a
            // rope that can slacken but not stretch.
            limit.limit = slingLength;
            jointComponent.linearLimit = limit;

            return jointComponent;
        }

        /// <summary>
        /// Adds a line render to the hook, where the hook will lay. The end corresponds to a point in the attachment.
        /// </summary>
        /// <param name="attachment">Attachment to where the rendered line will end.</param>
        /// <param name="hook">RiggingObject component of the hook to where line will be rendered.</param>
        /// <param name="location">Location where the line will end.</param>
        private void AddLineRenderer(Transform attachment, Rigidbody hook, Vector3 location)
        {
            GameObject go = new GameObject("Line Renderer");
            go.transform.SetParent(attachment);
            go.transform.localPosition = Vector3.zero;
            LineRenderer lineRenderer = go.AddComponent<LineRenderer>();

            GameObject goStart = new GameObject("Line Start");
            goStart.transform.position = location;
            // Parented to the hook after positioning so the line start moves with it while keeping
            // this world position.
            goStart.transform.SetParent(hook.transform);

            lineRenderer.startWidth = 0.05f;
            lineRenderer.endWidth = 0.05f;
            lineRenderer.material = Resources.Load("VRSupportLineMaterial") as Material;

            riggingLines.Add(new RiggingLineData(goStart.transform, attachment, lineRenderer));
        }
    }
}
