/*
 * Drives a VR waiting room that survives scene loads and reacts to loading-screen events. Its
 * loader effect starts on Awake. When loading starts the label changes, and completion hides the
 * room's canvas and camera. Cancellation shows them again, restores the label and restarts the
 * loader. Child components are looked up on first use and cached.
 */
using TMPro;
using UnityEngine;

namespace GalraTix
{
    public class VRWaitingRoom : MonoBehaviour
    {
        private IXTELIXLoadingEffect loadingEffect;
        private Canvas canvas;
        private Camera cam;
        private TextMeshProUGUI text;

        private void Awake()
        {
            //Keep running if linking with VR device.
            DontDestroyOnLoad(gameObject);

            if (loadingEffect == null)
                loadingEffect = GetComponentInChildren<IXTELIXLoadingEffect>();

            // A loading effect must exist among the children, because it is used here and on
            // cancel without a null check.
            loadingEffect.SetLoader(true);
        }

        #region Events
        private void OnEnable()
        {
            LV_LoadingScreen.loadingStarted += LoadingStarted;
            LV_LoadingScreen.loadingComplete += LoadingComplete;
            LV_LoadingScreen.loadingCanceled += LoadingCanceled;
        }

        private void OnDisable()
        {
            LV_LoadingScreen.loadingStarted -= LoadingStarted;
            LV_LoadingScreen.loadingComplete -= LoadingComplete;
            LV_LoadingScreen.loadingCanceled -= LoadingCanceled;
        }

        private void LoadingStarted()
        {
            if (text == null)
                text = GetComponentInChildren<TextMeshProUGUI>();

            text.text = "Loading GalraTix";
        }

        private void LoadingComplete()
        {
            if (canvas == null)
                canvas = GetComponentInChildren<Canvas>();

            // The whole GameObjects holding the first child canvas and camera are deactivated, not
            // just those components.
            canvas.gameObject.SetActive(false);

            if (cam == null)
                cam = GetComponentInChildren<Camera>();

            cam.gameObject.SetActive(false);
        }

        private void LoadingCanceled()
        {
            // The cached references matter here: GetComponentInChildren skips inactive objects by
            // default, so a fresh lookup after completion could miss the hidden canvas and camera.
            if (canvas == null)
                canvas = GetComponentInChildren<Canvas>();

            canvas.gameObject.SetActive(true);

            if (cam == null)
                cam = GetComponentInChildren<Camera>();

            cam.gameObject.SetActive(true);

            if (text == null)
                text = GetComponentInChildren<TextMeshProUGUI>();

            text.text = "VR Waiting Room";
            loadingEffect.SetLoader(true);
        }
        #endregion
    }
}
