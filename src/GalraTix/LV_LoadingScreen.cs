/*
 * Drives a loading overlay that stays alive across scene loads. StartGalraTixLoading starts a wait
 * that ends once LVCranesManager has reported all rigging and all cabs and LVCraneControlManager
 * has reported all controls. The wait then lets the AssetLoader URL queue drain, for about ten
 * seconds at most, and pauses one more second. After that it raises loadingComplete and destroys
 * the overlay. Events for each crane raise the counters that Update shows. Cancel loads the 3DLP
 * scene and removes the overlay. ResetGalraTix loads that scene, keeps the overlay, and then
 * starts a new load through LoadGalraTix.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace GalraTix
{
    public class LV_LoadingScreen : MonoBehaviour
    {
        private const string LOADERROOM = "_GalraTixLoaderRoom";
        private const string GALRATIXSCENE = "_GalraTix";
        private const string _3DLIFTPLANSCENE = "_3DLiftPlan";

        private int cranesToLoad = 1;
        private bool riggingAdded = false, cabsAdded = false;

        private IXTELIXLoadingEffect loadingEffect;

        [SerializeField] private TextMeshProUGUI titleText;
        [SerializeField] private TextMeshProUGUI updateText;

        private LVCranesManager craneManager;

        int cabsLoaded = 0;
        int riggingCreated = 0;
        [SerializeField] private Button cancelButton;

        bool isResetting = false;

        bool returningTo3DLP = false;

        public static event Action loadingStarted;
        public static event Action loadingComplete;
        public static event Action loadingCanceled;

        public static event Action reloadingStarted;
        public static event Action reloadingComplete;

        bool controlsLoaded = false;

        private void Awake()
        {
            // Keeping the object alive lets Load3DLP and ResetLV keep running after
            // LoadSceneMode.Single replaces the scene.
            DontDestroyOnLoad(this.gameObject);
        }

        private void OnEnable()
        {
            // The static events are unsubscribed again in OnDisable, so they do not keep calling a
            // destroyed overlay.
            LVCranesManager.vrCraneManagerAdded += VRCranesManagerAdded;
            LVCranesManager.cabAdded += CabAdded;
            LVCranesManager.riggingAdded += RiggingAdded;
            LVCranesManager.allCabsAdded += AllCabsAdded;
            LVCranesManager.allRiggingAdded += AllRiggingAdded;
            LVCraneControlManager.allCraneControlsLoaded += AllCraneControlsLoaded;

            // A lambda cannot be removed on its own, so OnDisable clears it with
            // RemoveAllListeners.
            cancelButton.onClick.AddListener(() => { CancelButtonAction(); });
        }

        private void OnDisable()
        {
            LVCranesManager.vrCraneManagerAdded -= VRCranesManagerAdded;
            LVCranesManager.cabAdded -= CabAdded;
            LVCranesManager.riggingAdded -= RiggingAdded;
            LVCranesManager.allCabsAdded -= AllCabsAdded;
            LVCranesManager.allRiggingAdded -= AllRiggingAdded;
            LVCraneControlManager.allCraneControlsLoaded -= AllCraneControlsLoaded;

            // Disabling only the component does not stop its coroutines, so they are stopped here
            // explicitly.
            StopAllCoroutines();

            cancelButton.onClick.RemoveAllListeners();
        }

        public void StartGalraTixLoading()
        {
            // The coroutine starts before the loader effect is looked up, so a missing
            // IXTELIXLoadingEffect child throws only after the wait is already running.
            StartCoroutine(WaitForLoading());

            loadingEffect = GetComponentInChildren<IXTELIXLoadingEffect>();
            loadingEffect.SetLoader(true);

            UpdateText();

            loadingStarted?.Invoke();
        }

        private void AllRiggingAdded()
        {
            riggingAdded = true;
        }

        private void AllCabsAdded()
        {
            cabsAdded = true;
        }

        private void RiggingAdded(int craneID)
        {
            // This counter and cabsLoaded are never reset, and feed the "of N" lines in
            // UpdateText.
            riggingCreated++;
        }

        private void CabAdded(GameObject cab, int cabID)
        {
            cabsLoaded++;
        }

        private void AllCraneControlsLoaded()
        {
            Debug.Log("All controls loaded");
            controlsLoaded = true;
        }

        private void VRCranesManagerAdded(LVCranesManager manager)
        {
            // Only the first manager reported is kept.
            if (craneManager == null)
            {
                craneManager = manager;
            }
        }

        private IEnumerator WaitForLoading()
        {
            // WaitUntil checks this once per frame, and all three "all" flags must be set.
            yield return new WaitUntil(() => IsSceneFullyLoaded());

            //As of 8/18/22 Load box and load block do not have event to indicate they've been loaded, so waiting an arbitrary amount of time and ensuring there
            //are no url's being loaded,

            float timer = 0;
            // Ends when the queue is empty or after about 10 s of frame time. For example, at 0.02
            // s per frame it gives up after roughly 500 frames.
            while (AssetLoader.Instance.GetLoadingUrlCount() != 0 && timer < 10)
            {
                timer += Time.deltaTime;
                yield return null;
            }

            // One more second of settling before listeners are told loading is done.
            yield return new WaitForSeconds(1f);
            
            loadingComplete?.Invoke();

            Destroy(this.gameObject);
        }

        private void Update()
        {
            // The return message wins over the reload message, and the title is left as it was.
            if (returningTo3DLP)
            {
                updateText.text = "Returning to 3DLP";
                return;
            }

            if (isResetting)
            {
                titleText.text = "Reloading Galratix";
                updateText.text = "Reloading the Lift Plan";
                return;
            }

            UpdateText();
        }

        private void UpdateText()
        {
            titleText.text = "Loading Galratix";

            // The denominator comes from GlobalSettings.CraneCount.
            string numToLoadText = GlobalSettings.CraneCount.ToString();
            string text = "\"Objects To Load: " + AssetLoader.Instance.GetLoadingUrlCount().ToString() + "\n";
            text += $"Creating Rigging: {riggingCreated} of {numToLoadText}\n";
            text += $"Loading Cabs: {cabsLoaded} of {numToLoadText}\n";

            updateText.text = text;
        }

        private bool IsSceneFullyLoaded()
        {
            // None of the flags is ever cleared, so once all three are set this stays true.
            if(riggingAdded == false)
            {
                return false;
            }

            if(cabsAdded == false)
            {
                return false;
            }
            if (controlsLoaded == false)
            {
                return false;
            }

            return true;
        }

        private void CancelButtonAction()
        {
            // Clearing isResetting makes Load3DLP destroy the overlay when it finishes.
            isResetting = false;
            returningTo3DLP = true;
            IXTELIXSingleton<DoNotDestroyData>.Instance.SetActiveSubApp(SubApps.None);
            StartCoroutine(Load3DLP());

            loadingCanceled?.Invoke();
        }

        /// <summary>
        /// Both cancel and reset use this. Whether the overlay survives is decided only at the end,
        /// from isResetting.
        /// </summary>
        IEnumerator Load3DLP()
        {
            // The Application loads the Scene in the background.
            //This is particularly good for creating loading screens.
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(Scenes._3DLiftPlanNova.ToString(), LoadSceneMode.Single);

            // Wait until the asynchronous scene fully loads
            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            //As of 8/18/22 Load box and load block do not have event to indicate they've been loaded, so waiting an arbitrary amount of time and ensuring there
            //are no url's being loaded,

            float timer = 0;
            while (AssetLoader.Instance.GetLoadingUrlCount() != 0 && timer < 10)
            {
                timer += Time.deltaTime;
                yield return null;
            }

            // A fixed pause of two seconds plus one frame after the queue wait.
            yield return new WaitForSeconds(2f);

            yield return null;

            // When called from ResetLV, isResetting is true, so the overlay survives and ResetLV
            // can go on.
            if (isResetting == false)
            {
                Destroy(this.gameObject);
            }
        }

        public void ResetGalraTix()
        {
            loadingEffect = GetComponentInChildren<IXTELIXLoadingEffect>();
            loadingEffect.SetLoader(true);

            // The coroutine runs up to its first yield straight away, raising reloadingStarted and
            // starting the scene load. The flag below is set in the same frame, before Load3DLP
            // checks it.
            StartCoroutine(ResetLV());

            isResetting = true;
        }

        IEnumerator ResetLV()
        {
            reloadingStarted?.Invoke();

            yield return Load3DLP();

            // Two frames pass before the queue wait is checked again.
            yield return null;
            yield return null;

            float timer = 0;
            while (AssetLoader.Instance.GetLoadingUrlCount() != 0 && timer < 10)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            yield return null;

            // Cleared before ForceLoadVR, so Update goes back to showing the normal loading
            // counters.
            isResetting = false;

            reloadingComplete?.Invoke();

            // Throws if no LoadGalraTix is in the newly loaded scene.
            FindObjectOfType<LoadGalraTix>().ForceLoadVR();
        }
    }
}
