/*
 * Aligns a VR rig to a calibration target and switches the scene camera between a cab view and a
 * normal view. Calibration cancels the headset's own yaw and offset against the target's pose and
 * then parents the rig to the target. The recenter joystick action and the crane-changed event are
 * subscribed only while the component is enabled. In cab view a coroutine keeps the scene camera
 * at the rig's parent and aims it at the active crane's headache ball or hook each frame while
 * tracking is on. With tracking off, the camera is moved to the rig's parent once and the rig is
 * selected.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace GalraTix
{
    public class VRCameraController : MonoBehaviour
    {
        public Transform calibrationTarget;
        public Transform myHMD;
        public Transform realWorld;
        public Transform cameraOffset;
        private Coroutine TrackingHook;
        private GameObject headacheBallOrHook;
        private bool isTrackingHook;

        public bool IsTrackingHook => isTrackingHook;
        private bool isCabView;

        private JoystickInputActions action;

        private void Awake()
        {
            action = new JoystickInputActions();
            // Tracking starts on, so the first switch to cab view begins following the hook.
            isTrackingHook = true;
        }

        private void OnEnable()
        {
            action.CraneJoystick.ReCenter.performed += CalibrateFromInput;
            action.CraneJoystick.ReCenter.Enable();
            LVCranesManager.activeCraneInOperationChanged += MoveCamera;
        }

        private void OnDisable()
        {
            action.CraneJoystick.ReCenter.performed -= CalibrateFromInput;
            action.CraneJoystick.ReCenter.Disable();
            LVCranesManager.activeCraneInOperationChanged -= MoveCamera;
        }

        public void CalibrateCamera(GameObject _headTarget)
        {
            if (_headTarget == null)
                return;

            calibrationTarget = _headTarget.transform;
            Calibrate();
        }

        public void CalibrateToCamera()
        {
            calibrationTarget = GameObject.Find("BHMainCamera").transform;
            Calibrate();
        }

        private void CalibrateFromInput(InputAction.CallbackContext context)
        {
            Calibrate();
        }

        private void Calibrate()
        {
            transform.transform.SetParent(calibrationTarget.parent);
            transform.transform.localPosition = calibrationTarget.transform.localPosition;
            transform.transform.localEulerAngles = calibrationTarget.transform.localEulerAngles;

            // Subtracting the headset's yaw and its rotated local offset places the headset, not
            // the rig origin, at the target pose. For example, a target yaw of 90 and a headset
            // yaw of 30 give a rig yaw of 60.
            float HMDY = myHMD.localEulerAngles.y;
            Vector3 worldAngle = transform.transform.localEulerAngles;
            transform.transform.localEulerAngles = new Vector3(worldAngle.x, worldAngle.y - HMDY, worldAngle.z);
            Vector3 HMDPosition = myHMD.localPosition;
            transform.transform.localPosition = transform.transform.localPosition - transform.transform.localRotation * HMDPosition;

            // Rotating about a vertical axis through the headset's ground point turns the view by
            // -90 degrees while the headset keeps its horizontal position.
            transform.RotateAround(new Vector3(myHMD.position.x, 0, myHMD.position.z), Vector3.up, -90);
            // Parented last, with the world pose kept, so the rig follows the target from now on.
            transform.transform.SetParent(calibrationTarget);
        }

        private void MoveCamera(int craneID)
        {
            // Only re-applied when already in cab view, so a crane change moves the camera to the
            // new cab without switching modes.
            if (isCabView)
                SetSceneViewToVR();
        }

        private void SetSceneViewToVR()
        {
            isCabView = true;

            IXTELIXSceneManager.Instance.SceneCamera.transform.position = transform.parent.position;
            // Cab view shows the VR-only layer and hides the other two layers. The normal view
            // reverses the first two settings but also keeps Hidden off.
            IXTELIXSceneManager.Instance.SceneCamera.cullingMask |= (1 << LayerMask.NameToLayer("VROnly"));
            IXTELIXSceneManager.Instance.SceneCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("HideFromVRCamera"));
            IXTELIXSceneManager.Instance.SceneCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("Hidden"));
            SetIsTrackingHook(isTrackingHook);
        }

        public void SetIsTrackingHook(bool isTracking)
        {
            isTrackingHook = isTracking;

            if (isTrackingHook)
                TrackingHook = StartCoroutine(TrackHook());
            else
            {
                if (TrackingHook != null)
                    StopCoroutine(TrackingHook);

                // The move to the head goes through FunctionDelayer with a zero delay instead of
                // being called inline.
                FunctionDelayer.Instance.DelayFunction(() =>
                {
                    SetCameraToHead();

                }, 0);
            }
        }

        private void SetCameraToHead()
        {
            IXTELIXSceneManager.Instance.SceneCamera.transform.position = transform.parent.position;
            A1ABHEventController.Instance.SelectObject(LVManager.Instance.VrCameraController.gameObject);
        }

        private void SetSceneViewToNormal()
        {
            isCabView = false;
            // Clearing the flag ends the loop of any running tracking coroutine; the handle is
            // also stopped and dropped.
            isTrackingHook = false;
            if (TrackingHook != null)
            {
                StopCoroutine(TrackingHook);
                TrackingHook = null;
            }

            IXTELIXSceneManager.Instance.SceneCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("VROnly"));
            IXTELIXSceneManager.Instance.SceneCamera.cullingMask |= (1 << LayerMask.NameToLayer("HideFromVRCamera"));
            IXTELIXSceneManager.Instance.SceneCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("Hidden"));

            if (FindObjectOfType<ViewManager>() != null)
                FindObjectOfType<ViewManager>().SetCameraView(0);
        }

        private System.Collections.IEnumerator TrackHook()
        {
            // The target is picked once per coroutine start: the headache ball if the rigging has
            // one, otherwise the hook. A crane change picks a new target by starting a new
            // coroutine through SetSceneViewToVR.
            RiggingBuilder rb = IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInOperationData.RiggingBuilder;
            headacheBallOrHook = (rb.headacheBall != null) ? rb.headacheBall : rb.hook;
            IXTELIXSceneManager.Instance.SceneCamera.transform.position = transform.parent.position;
            yield return null;
            while (isTrackingHook)
            {
                IXTELIXSceneManager.Instance.SceneCamera.transform.position = transform.parent.position;
                IXTELIXSceneManager.Instance.SceneCamera.transform.LookAt(headacheBallOrHook.transform);
                // LookAt resets the rotation on every iteration, so the XAdd(10) adjustment has to
                // be applied again each frame.
                IXTELIXSceneManager.Instance.SceneCamera.transform.localEulerAngles = IXTELIXSceneManager.Instance.SceneCamera.transform.localEulerAngles.XAdd(10);

                yield return null;
            }
        }
    }
}
