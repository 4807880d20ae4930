/*
 * Places a hand-signal image in the world, either beside the crane's hook or ahead of a reference
 * object. LVHandSignalsManager.handSignalChanged supplies the sprite and the tracking mode. A
 * sprite named "End_Signal" hides the image, stops the tracking coroutine and destroys the
 * reference object. Any other sprite starts TrackHook. TrackHook resolves the active crane's
 * headache ball or hook and builds the reference object from the VR camera controller's
 * calibration target. It then repositions this transform through SetLocationByLoad every frame
 * until the signal ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GalraTix
{
    public class HandSignals : MonoBehaviour
    {

        [SerializeField]
        Image handSignalImage;

        /// <summary>
        /// In hook mode the display is moved only when it is farther than this from the hook
        /// position.
        /// </summary>
        float maxDistance = 1f;
        /// <summary>
        /// Distance shifted to the local left of the hook in hook mode.
        /// </summary>
        float offSet = 4f;
        /// <summary>
        /// Ground-mode offsets from the reference object, applied in local space: forward, then
        /// left, then up.
        /// </summary>
        public float groundForward = 15;
        public float groundLeft = 2.5f;
        public float groundUp = 1;

        Coroutine TrackingHook;

        GameObject headacheBallOrHook;

        bool showSignal;

        GameObject headTargetSignalObj;
        Vector3 HookPos
        {
            get
            {
                // Falls back to the world origin when no hook has been resolved.
                return headacheBallOrHook == null ? Vector3.zero : headacheBallOrHook.transform.position;
            }
        }
        Vector3 HeadTargetPos
        {
            get
            {
                return headTargetSignalObj.transform.position;
            }
        }
        Quaternion HeadTargetRot
        {
            get
            {
                return headTargetSignalObj.transform.rotation;
            }
        }
        bool TrackTheHook = true;

        void OnEnable()
        {
            LVHandSignalsManager.handSignalChanged += HandSignalsChanged;
        }
        void OnDisable()
        {
            LVHandSignalsManager.handSignalChanged -= HandSignalsChanged;
        }

        void HandSignalsChanged(Sprite signalSprite, bool _trackTheHook)
        {
            TrackTheHook = _trackTheHook;
            // Only the sprite name decides hiding; every other sprite shows the image.
            showSignal = signalSprite.name != "End_Signal";
            handSignalImage.gameObject.SetActive(showSignal);
            handSignalImage.sprite = signalSprite;

            if (showSignal)
            {
                TrackingHook = StartCoroutine(TrackHook());
            }
            else
            {
                if (TrackingHook != null)
                {
                    StopCoroutine(TrackingHook);
                    TrackingHook = null;
                }

                // Destroyed when the signal ends; the next TrackHook builds a new one.
                Utilities.DestroyObject(headTargetSignalObj);
            }
        }
        void SetLocationByLoad()
        {
            if (TrackTheHook)
            {
                transform.position = HookPos;
                // Looking one unit along the reference forward with the reference up gives this
                // transform the reference object's rotation before the sideways offset.
                transform.LookAt(transform.position + HeadTargetRot * Vector3.forward, HeadTargetRot * Vector3.up);
                transform.Translate(Vector3.left * offSet);
                transform.localEulerAngles = transform.eulerAngles.X(-20);
            }
            else
            {
                // Translate works in local space, so the offsets follow the transform's current
                // rotation, which after the first call is the reference rotation set by the LookAt
                // below.
                transform.position = HeadTargetPos;
                transform.Translate(Vector3.forward * groundForward);
                transform.Translate(Vector3.left * groundLeft);
                transform.Translate(Vector3.up * groundUp);
                transform.LookAt(transform.position + HeadTargetRot * Vector3.forward, HeadTargetRot * Vector3.up);
            }
        }

        IEnumerator TrackHook()
        {
            RiggingBuilder builder = LVCranesManager.Instance.ActiveCraneInOperationData.RiggingBuilder;
            // The headache ball is preferred; the hook is used only when no ball exists.
            headacheBallOrHook = builder.headacheBall != null ? builder.headacheBall : builder.hook;

            // Any earlier reference object is removed before a new one is made.
            Utilities.DestroyObject(headTargetSignalObj);
            headTargetSignalObj = new GameObject("headTargetSignalObj");

            // The reference sits at zero position with a -90 degree Y rotation and unit scale, set
            // up against the calibration target.
            Utilities.SetObjectTransform(headTargetSignalObj, Vector3.zero, new Vector3(0, -90, 0), Vector3.one, LVManager.Instance.VrCameraController.calibrationTarget, true);

            SetLocationByLoad();

            // Waits one frame after the first placement before the per-frame loop.
            yield return null;

            // Runs until showSignal turns false; ground mode repositions every frame, hook mode
            // only past maxDistance.
            while (showSignal)
            {
                if (!TrackTheHook)
                {
                    SetLocationByLoad();
                }
                else
                {
                    if (Vector3.Distance(transform.position, HookPos) > maxDistance)
                    {
                        SetLocationByLoad();
                    }
                }

                yield return null;
            }
        }
    }
}
