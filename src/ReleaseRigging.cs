/*
 * Detaches the active crane's load when the crane controller raises ReleaseLoadTriggered. The
 * instance whose craneID matches the crane in operation marks the original load as liftable, turns
 * off its wind, clears the crane data's load, and breaks the joints that tie rigging to the hook
 * and the load. It then hides the intermediate rigging and destroys the non-load joint objects
 * under the load. Finally it disables itself, which unsubscribes it through OnDisable, so it runs
 * once until it is enabled again.
 */
using GalraTix;
using Sirenix.Utilities;
using System.Linq;
using UnityEngine;

public class ReleaseRigging : MonoBehaviour
{
    public int craneID;
    private LVCranesManager cranesManager;

    private void OnEnable()
    {
        // The manager is captured on enable because DropRigging uses it on every event.
        cranesManager = IXTELIXSingleton<LVCranesManager>.Instance;
        LVCraneController.ReleaseLoadTriggered += DropRigging;
    }

    private void OnDisable()
    {
        LVCraneController.ReleaseLoadTriggered -= DropRigging;
    }

    private void DropRigging()
    {
        // Every enabled instance receives the event, so only the crane in operation continues.
        if (cranesManager.ActiveCraneInOperationData.CraneID != craneID)
            return;
        // hasOriginalLoad is cleared here, so LiftableLoad is added and wind is turned off only on
        // the first release. Load is cleared on every release.
        if (cranesManager.craneDatas[craneID].hasOriginalLoad)
        {
            if (!cranesManager.craneDatas[craneID].Load.TryGetComponent<LiftableLoad>(out _))
                cranesManager.craneDatas[craneID].Load.AddComponent<LiftableLoad>();
            if(cranesManager.craneDatas[craneID].Load.TryGetComponent<WindTarget>(out var wind))
                wind.enabled = false;
            cranesManager.craneDatas[craneID].hasOriginalLoad = false;
        }
        cranesManager.craneDatas[craneID].Load = null;
        var joints = GetComponentsInChildren<Joint>();
        var riggingObjects = GetComponentsInChildren<RiggingObject>();
        var hook = riggingObjects.Where(ro => ro.riggingType == RiggingType.hook).FirstOrDefault();
        // Without a hook the method returns after the crane data is cleared, leaving the joints
        // and rigging untouched.
        if (hook == null)
        {
            Debug.Log("Could not find hook.", this.gameObject);
            return;
        }
        var hookRB = hook.GetComponent<Rigidbody>();
        // The load body is taken from the hook's first child.
        var loadRB = hook.transform.GetChild(0).GetComponent<Rigidbody>();
        foreach (var joint in joints)
        {
            // Joints to the load body also have their LineRenderer hidden before the joint is
            // destroyed. Joints to the hook are only destroyed.
            if (joint.connectedBody == loadRB)
            {
                joint.GetComponent<LineRenderer>().enabled =false;
                Destroy(joint);
            }
            else if (joint.connectedBody == hookRB)
                Destroy(joint);
        }
        foreach (var ro in riggingObjects)
        {
            // The headache ball, the hook and the load stay active, and every other rigging object
            // is hidden.
            if(ro.riggingType != RiggingType.headacheBall && ro.riggingType != RiggingType.hook && ro.riggingType != RiggingType.load)
                ro.gameObject.SetActive(false);

            if (ro.riggingType == RiggingType.load)
            {
                var loadJoints = ro.GetComponentsInChildren<Joint>();
                // This destroys the whole GameObject that holds each joint under the load rigging,
                // unless it is tagged Load.
                loadJoints.ForEach(joint => DestroyNonLoadObj(joint.gameObject));
            }
        }
        this.enabled = false;
    }
    private void DestroyNonLoadObj(GameObject obj) {
        if (obj.tag != "Load")
        {
            Destroy(obj);
        }
    }
}
