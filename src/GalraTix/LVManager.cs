/*
 * Scene-level singleton for the lift view. Awake starts a new session, removes leftover
 * measurement displays, and hands InitSetttings to FunctionDelayer with a predicate on the scene
 * camera's loaded state. InitSetttings then restores the skybox, terrain texture, camera mask and
 * increment value. Two accessors cache their components on first use, and destroying the object
 * while the app quits sends a request to close the current lift plan.
 */
using UnityEngine;
using UnityEngine.UI;
using Battlehub.RTEditor;

namespace GalraTix
{
    public class LVManager : IXTELIXSingleton<LVManager>
    {
        [SerializeField] VRCameraController vrCameraController;
        public VRCameraController VrCameraController
        {
            get
            {
                // Unity's overloaded null check is also true for destroyed objects, so the scene
                // search runs again after the cached controller is destroyed.
                if(vrCameraController == null)
                {
                    vrCameraController = FindObjectOfType<VRCameraController>();
                }
                return vrCameraController;
            }
        }

        LVAudioManager lVAudioManager;
        public LVAudioManager LVAudioManager
        {
            get
            {
                if(lVAudioManager == null)
                {
                    // Searches only this GameObject. The hand-signal panel also reaches the audio
                    // manager through this object.
                    lVAudioManager = GetComponent<LVAudioManager>();
                }
                return lVAudioManager;
            }
        }

        private void Awake() 
        {
            DoNotDestroyData.Instance.StartNewGalraTixSession();
            FunctionDelayer.Instance.DelayFunctionUntil(InitSetttings, () => !IXTELIXSceneManager.Instance.SceneCameraLoaded());
            DestroyMeasurements();
        }

        void DestroyMeasurements()
        {
            // destroy any existing measurements
            foreach (ObjectDataDisplay objectDataDisplay in FindObjectsOfType<ObjectDataDisplay>())
                objectDataDisplay.DimensionsContainer.DestroyContainer();

            foreach (MeasurementDisplay bh in FindObjectsOfType<MeasurementDisplay>())
                Utilities.DestroyObject(bh.gameObject);
        }

        private void InitSetttings()
        {
            SkyboxHandler skyboxHandler = FindObjectOfType<SkyboxHandler>();
            TerrainHandler terrainHandler = FindObjectOfType<TerrainHandler>();
            skyboxHandler.SetSkyBox(DoNotDestroyData.Instance.skyboxID, true);
            terrainHandler.SelectTexture(DoNotDestroyData.Instance.mCurrentTerrainIndex);
            GameObject.Find("BHMainCamera").GetComponent<Camera>().enabled = false;
            // Starting from all bits set makes the result the same no matter what mask the camera
            // had before.
            IXTELIXSceneManager.Instance.SceneCamera.cullingMask = -1; // everything included
            IXTELIXSceneManager.Instance.SceneCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("VROnly")); // excluding layer 'VROnly'
            IXTELIXSceneManager.Instance.SceneCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("Hidden")); // excluding layer 'Hidden'
            // Falls back to 5 when no increment has been stored.
            A1ABHUtils.IncrementValue = PlayerPrefsUtil.GetFloat("IncrementValue", 5);
        }

        void OnDestroy()
        {
            // Runs only while the application is quitting, so an ordinary scene unload does not
            // close the plan.
            if (Utilities.appIsQuitting)
            {
                string url = URILibrary.CloseLiftPlan(URILibrary.CurrentLiftPlanID);
                IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(url, OnServerPlanClosed, "", "");

                Debug.Log("App Quit: Close liftplan");
            }
        }

        /// <summary>
        /// The reply content is not used and is only logged.
        /// </summary>
        private void OnServerPlanClosed(string content)
        {
            Debug.Log("App Quit: Lift Plan Closed");
        }
    }
}
