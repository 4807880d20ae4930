/*
 * Scene-view menu with a tip-camera image toggle and a cab-view lock button whose icon mirrors
 * VRCameraController's hook tracking. OnEnable reads the controller's current tracking state, so
 * the icon matches changes made elsewhere. A click flips the flag, sends it to the controller and
 * updates the icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GalraTix
{
    public class ViewSceneMenu : MonoBehaviour
    {
        [SerializeField]
        Image tipCamRenderTexture;

        [Header("Unlock Cab View Camera")]
        [SerializeField]
        Button cabViewLockButton;
        [SerializeField]
        Image cabViewLockImage;
        [SerializeField]
        Sprite cabViewLockSprite;
        [SerializeField]
        Sprite cabViewUnlockSprite;

        bool cabViewLocked = true;

        VRCameraController vrCameraController;

        void OnEnable()
        {
            if (vrCameraController == null)
            {
                // Looked up once and cached for later enables.
                vrCameraController = FindFirstObjectByType<VRCameraController>();
            }

            cabViewLocked = vrCameraController.IsTrackingHook;
            SetLockButtonIcon();

            // Removed in OnDisable, so repeated enables do not stack click handlers.
            cabViewLockButton.onClick.AddListener(ToggleCabViewLock);
        }

        void OnDisable()
        {
            cabViewLockButton.onClick.RemoveListener(ToggleCabViewLock);
        }

        void ToggleCabViewLock()
        {
            // Locked means the camera tracks the hook; the new value is pushed to the controller
            // before the icon changes.
            cabViewLocked = !cabViewLocked;

            vrCameraController.SetIsTrackingHook(cabViewLocked);
            SetLockButtonIcon();
        }

        void SetLockButtonIcon()
        {
            if (cabViewLocked)
            {
                cabViewLockImage.sprite = cabViewLockSprite;
            }
            else
            {
                cabViewLockImage.sprite = cabViewUnlockSprite;
            }
        }

        public void ToggleTipCam()
        {
            // Flips the image's own active flag, showing or hiding the tip camera view.
            tipCamRenderTexture.gameObject.SetActive(!tipCamRenderTexture.gameObject.activeSelf);
        }
    }
}
