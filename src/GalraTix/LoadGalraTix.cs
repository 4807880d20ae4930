/*
 * Gates the switch from the 3D lift plan scene into GalraTix behind a chain of checks, then swaps
 * scenes while keeping the shared Jobsite alive. LoadVR runs the checks in order inside a
 * coroutine. The first failure shows a dialog and stops, and some dialogs offer a button that
 * calls ForceLoadVR directly, skipping the remaining checks. ForceLoadVR saves the camera pose,
 * shows the loading screen and adds the loader room scene, parking Jobsite there. An instance with
 * loadOnAwake set carries on from Awake: it unloads the lift plan scene, adds GalraTix, moves
 * Jobsite into it, restores the camera and unloads the loader room.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using NovaEditors;
using System.Collections;
using System.Collections.Generic;

namespace GalraTix
{
    /// <summary>
    /// Runs the pre-flight checks, then swaps from the 3D lift plan to GalraTix behind a loading
    /// screen.
    /// </summary>
    public class LoadGalraTix : MonoBehaviour
    {
        #region Private
        /// <summary>
        /// Scene names come from the Scenes enum member names, so renaming an enum member changes
        /// which scene is loaded or unloaded.
        /// </summary>
        private string LoaderRoom = Scenes._GalraTixLoaderRoom.ToString();
        private string GalraTixScene = Scenes._GalraTix.ToString();
        private string _3DLiftPlanScene = Scenes._3DLiftPlanNova.ToString();

        /// <summary>
        /// Holds the text of the most recent rigging failure, starting with a line break;
        /// TestAllCranesRigging appends it to its dialog.
        /// </summary>
        private string riggingErrorMessage = "";

        /// <summary>
        /// Written by ReceiveMultiLiftData; TryStartVR reads isMultiCraneLift only after
        /// recievedMultiLiftData turns true.
        /// </summary>
        private bool isMultiCraneLift = false;
        private bool recievedMultiLiftData = false;

        /// <summary>
        /// Reset to true at the start of TestAllCranesRigging and cleared by TestCraneRigging on a
        /// failed crane; a coroutine cannot return a value, so TryStartVR reads this after
        /// yielding.
        /// </summary>
        private bool allRiggingPassed;
        #endregion
        #region Public

        /// <summary>
        /// Raised once GalraTix has loaded and Jobsite has been moved into it, before the camera
        /// pose is restored and the loader room is unloaded.
        /// </summary>
        public static event Action galraTixSceneLoaded;

        /// <summary>
        /// When set, this instance starts the second half of the swap as soon as it wakes.
        /// </summary>
        public bool loadOnAwake = false;

        #endregion

        #region UnityMethods
        private void Awake()
        {
            if (loadOnAwake)
            {
                // Starts the chain: unload the lift plan scene, then load GalraTix, then unload
                // the loader room.
                StartCoroutine(UnLoad3DLPAsyncScene());
            }
        }
        #endregion

        #region PublicMethods
        public void LoadVR()
        {
            StartCoroutine(TryStartVR());
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure ends the coroutine; each failing check
        /// has already shown its own dialog, so nothing more is shown here.
        /// </summary>
        private IEnumerator TryStartVR()
        {
            if (!GlobalSettings.AllCranesLoaded())
            {
                DialogPopUp dialog = DialogPopUp.CreateNew("To start Galratix, you must have at least 1 crane loaded and all loads must have a crane assigned.",
                                                 "Missing Crane");

                dialog.AddCloseButton("").HideDoNotShow();

                yield break;
            }

            if (IsHandOperated())
            {
                yield break;
            }

            if (!IsCraneAboveGround())
            {
                yield break;
            }

            if (!IsLoadAboveGround())
            {
                yield break;
            }

            // Yielding a nested IEnumerator runs it to completion first; its outcome arrives
            // through allRiggingPassed.
            yield return TestAllCranesRigging();

            if (!allRiggingPassed)
            {
                yield break;
            }

            // The flag is cleared inside RequestMultiLiftData before the request goes out, so the
            // wait below needs a fresh reply.
            RequestMultiLiftData();

            // The coroutine stays suspended until the server callback sets the flag; there is no
            // timeout.
            yield return new WaitUntil(() => recievedMultiLiftData);

            if (isMultiCraneLift)
            {
                DialogPopUp dialog = DialogPopUp.CreateNew("Each crane must have a unique load. Multi crane lifts are not currently supported in LV.",
                                                     "Multi Crane Lift");

                dialog.AddCloseButton("").HideDoNotShow();

                yield break;
            }

            // This check runs last, after the loads have been confirmed above ground and their
            // rigging has been built and checked.
            if (IsLoadIntersectingAnObject())
            {
                yield break;
            }

            ForceLoadVR();
        }

        /// <summary>
        /// A crane whose base-level object has neither a Cab nor an Upperworks child counts as hand
        /// operated; only the first such crane is reported.
        /// </summary>
        private bool IsHandOperated()
        {
            for (int i = 0; i < GetCraneCount(); i++)
            {
                GameObject craneObj = Utilities.GetLevelObjOnCrane(i, CraneLevel.BASE);

                GameObject cab = Utilities.GetChildrenByDescription(craneObj, "Cab");
                GameObject upperworks = Utilities.GetChildrenByDescription(craneObj, "Upperworks");

                if (cab == null && upperworks == null)
                {
                    DialogPopUp dialog = DialogPopUp.CreateNew($"Crane {i + 1} appears to be a hand operated crane which is not currently supported in GalraTix.",
                                                     "Hand Operated Cranes Not Supported");

                    dialog.AddCloseButton("").HideDoNotShow();
                    return true;
                }
            }

            return false;

        }

        public void ForceLoadVR()
        {
            // The camera pose is saved before any scene changes, because GalraTixAsyncScene
            // restores it from Utilities.
            GlobalSettings.MenuData.StartPage.LoadMenu();
            // Remembers which lift plan GalraTix was opened from.
            LiftPlanManager.GalraTixPlanName = LiftPlanManager.CurrentLiftPlanName;

            DoNotDestroyData.Instance.SetActiveSubApp(SubApps._GalraTix);

            ///Store the camera position of 3DLP so we can preserve it across scene changes.
            Transform sceneCameraTransform = IXTELIXSceneManager.Instance.SceneCamera.transform;
            Utilities.SceneCameraPos = sceneCameraTransform.localPosition;
            Utilities.SceneCameraRot = sceneCameraTransform.localEulerAngles;

            ///Start the loading screen to cover up all the swaps
            LV_LoadingScreen loadingScreen = GameObject.FindObjectOfType<LV_LoadingScreen>();
            // An existing loading screen is reused; otherwise the prefab is loaded from Resources
            // and instantiated.
            if (loadingScreen == null)
            {
                loadingScreen = (Instantiate(Resources.Load("LV_LoadingScreen")) as GameObject).GetComponent<LV_LoadingScreen>();
            }

            loadingScreen.StartGalraTixLoading();

            // Only the loader room is added here; unloading the lift plan and loading GalraTix
            // happen in UnLoad3DLPAsyncScene.
            StartCoroutine(LoaderRoomAsyncScene());
        }

        private IEnumerator LoaderRoomAsyncScene()
        {
            // WaitForSeconds uses scaled time, so this 0.2 s delay stretches or shrinks with
            // Time.timeScale.
            yield return new WaitForSeconds(0.2f);

            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(LoaderRoom, LoadSceneMode.Additive); //Load Loader Room

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return null;

            GameObject target = GameObject.Find("TempSite"); //Change Jobsite parent
            // Parenting Jobsite under an object in the loader room moves it into that scene, so it
            // is not destroyed when the lift plan scene is unloaded; SetParent keeps its world
            // position by default. If no active TempSite exists, target is null and this line
            // throws.
            Jobsite.Instance.transform.SetParent(target.transform);

            MaterialOptimization.OptimizeMatierals(Jobsite.Instance.gameObject);
        }

        private IEnumerator UnLoad3DLPAsyncScene()
        {
            yield return null;

            AsyncOperation asyncLoad = SceneManager.UnloadSceneAsync(_3DLiftPlanScene);

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            // GalraTix is loaded only after the lift plan scene is fully gone.
            StartCoroutine(GalraTixAsyncScene());
        }

        private IEnumerator GalraTixAsyncScene()
        {
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(GalraTixScene, LoadSceneMode.Additive); //Load GalraTix

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return null;

            GameObject target = GameObject.Find("Target"); //Change Jobsite parent
            // Parenting under Target moves Jobsite into the GalraTix scene; one frame later it is
            // detached, and a detached object stays in the scene it is already in, so Jobsite ends
            // up as a root object of GalraTix.
            Jobsite.Instance.transform.SetParent(target.transform);

            yield return null;

            Jobsite.Instance.transform.SetParent(null);

            // Listeners run while the loader room is still loaded and before the camera pose is
            // written back.
            if (galraTixSceneLoaded != null)
                galraTixSceneLoaded();

            ///Reset camera position to where 3DLP was so LV starts in the same spot.
            Transform sceneCameraTransform = IXTELIXSceneManager.Instance.SceneCamera.transform;
            // Uses the pose saved by ForceLoadVR; both values are local, so they apply relative to
            // whatever parent the scene camera has now.
            sceneCameraTransform.localPosition = Utilities.SceneCameraPos;
            sceneCameraTransform.localEulerAngles = Utilities.SceneCameraRot;

            StartCoroutine(UnLoadLoaderRoomAsyncScene());
        }

        private IEnumerator UnLoadLoaderRoomAsyncScene()
        {
            // Runs last, once Jobsite no longer lives in the loader room, so unloading the room
            // does not take Jobsite with it.
            AsyncOperation asyncLoad = SceneManager.UnloadSceneAsync(LoaderRoom);

            while (!asyncLoad.isDone)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Compares each crane's base-level pivot with y = 0: a pivot at y = -0.01 fails, and the
        /// dialog's Load VR button calls ForceLoadVR, bypassing every remaining check.
        /// </summary>
        private bool IsCraneAboveGround()
        {
            for (int i = 0; i < GetCraneCount(); i++)
            {
                GameObject baseObj = Utilities.GetLevelObjOnCrane(i, CraneLevel.BASE);
                if (baseObj.transform.position.y < 0)
                {
                    DialogPopUp dialog = DialogPopUp.CreateNew($"Crane {i + 1} appears to be below ground level.",
                                                     "Crane Too Low");

                    dialog.AddButton(ForceLoadVR, "Load VR").AddCloseButton("").HideDoNotShow();

                    return false;
                }
            }

            return true;
        }

        private bool IsLoadAboveGround()
        {
            for (int i = 0; i < GetCraneCount(); i++)
            {
                // Cranes without a load object are skipped.
                GameObject load = Utilities.GetLevelObjOnCrane(i, CraneLevel.LOAD);

                if (load == null)
                {
                    continue;
                }

                Bounds combinedBounds = new Bounds();
                MeshRenderer[] loadMeshRenderers = load.GetComponentsInChildren<MeshRenderer>();

                foreach (MeshRenderer loadMeshRenderer in loadMeshRenderers)
                {
                    combinedBounds.Encapsulate(loadMeshRenderer.bounds);
                }

                // Allows 5 cm below ground: a lowest renderer edge at y = -0.03 passes, one at y =
                // -0.06 fails. A load with no renderers keeps the default bounds at the origin and
                // is never flagged.
                if (combinedBounds.min.y < -.05f)
                {
                    DialogPopUp dialog = DialogPopUp.CreateNew($"The load on crane {i + 1} appears to be below ground level.",
                                                     "Load Too Low");

                    dialog.AddButton(ForceLoadVR, "Load VR").AddCloseButton("").HideDoNotShow();

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses GetLoad rather than the LOAD level object, so the load tested here is the outermost
        /// object described as Load under this crane.
        /// </summary>
        private bool IsLoadIntersectingAnObject()
        {
            for (int i = 0; i < GetCraneCount(); i++)
            {
                GameObject load = GetLoad(i);
                if (load == null)
                {
                    continue;
                }
                Vector3 tempPosition = load.transform.position;
                Quaternion tempRotation = load.transform.rotation;

                // Renderer bounds are aligned to the world axes, so the load is briefly placed at
                // the origin with no rotation to measure its unrotated size, then put back before
                // the overlap test.
                load.transform.position = Vector3.zero;
                load.transform.rotation = Quaternion.identity;

                Bounds combinedBounds = new Bounds();
                MeshRenderer[] loadMeshRenderers = load.GetComponentsInChildren<MeshRenderer>();

                foreach (MeshRenderer loadMeshRenderer in loadMeshRenderers)
                {
                    combinedBounds.Encapsulate(loadMeshRenderer.bounds);
                }

                load.transform.position = tempPosition;
                load.transform.rotation = tempRotation;

                // The box is centred on the load's pivot and turned by its real rotation, with the
                // half-sizes measured while unrotated.
                Collider[] colliders = Physics.OverlapBox(tempPosition, combinedBounds.extents, tempRotation);

                // Rigging touching the load is expected, so the filters below exclude colliders
                // belonging to this crane's rigging layer.
                Transform riggingLayer = Utilities.GetLevelObjOnCrane(i, CraneLevel.RIGGING).transform;

                foreach (Collider collider in colliders)
                {
                    // Colliders on the load, on the rigging layer, or one level under it are
                    // ignored.
                    if (collider.transform.parent == load.transform)
                    {
                        continue;
                    }
                    if (collider.transform.parent == riggingLayer)
                    {
                        continue;
                    }
                    if (collider.transform.parent?.parent == riggingLayer)
                    {
                        continue;
                    }

                    // The first collider that passes the filters is enough to report an
                    // intersection.
                    DialogPopUp dialog = DialogPopUp.CreateNew($"The load on crane {i + 1} may be intersecting another object.",
                                                     "Load Intersecting Object");

                    dialog.AddButton(ForceLoadVR, "Load Galratix").AddCloseButton("").HideDoNotShow();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts direct children of the Jobsite whose name contains an upper-case C or that carry
        /// LVCraneData. The loops in this class call it in their loop condition, so it is
        /// recomputed on every iteration.
        /// </summary>
        private int GetCraneCount()
        {
            int craneCount = 0;
            foreach (Transform transform in FindObjectOfType<Jobsite>().transform)
            {
                if (transform.name.Contains("C") || transform.GetComponent<LVCraneData>())
                    craneCount++;
            }

            return craneCount;
        }

        /// <summary>
        /// Counts cranes whose LOAD level object exists.
        /// </summary>
        private int GetLoadCount()
        {
            int loadCount = 0;

            for (int i = 0; i < GetCraneCount(); i++)
            {
                GameObject load = Utilities.GetLevelObjOnCrane(i, CraneLevel.LOAD);
                if (load != null)
                    loadCount++;
            }

            return loadCount;
        }

        private IEnumerator TestAllCranesRigging()
        {
            // Cranes are tested one after another over several frames, and a failure on one crane
            // does not stop the tests of later cranes.
            allRiggingPassed = true;
            for (int i = 0; i < GetCraneCount(); i++)
            {
                yield return TestCraneRigging(i);

                if (!allRiggingPassed)
                {
                    // riggingErrorMessage carries the message of the most recent failure, and its
                    // leading line break puts it on its own line in the dialog.
                    DialogPopUp dialog = DialogPopUp.CreateNew($"The rigging on crane {i + 1} was not able to be fully created for VR.{riggingErrorMessage}",
                                     "Rigging Failed");

                    dialog.AddCloseButton("").HideDoNotShow();
                }
            }
        }

        private IEnumerator TestCraneRigging(int i)
        {
            // The builder is attached to the parent of the crane's base-level object and removed
            // again below, so the test leaves no RiggingBuilder behind.
            Transform test = Utilities.GetLevelObjOnCrane(i, CraneLevel.BASE).transform.parent;
            RiggingBuilder riggingBuilder = test.gameObject.AddComponent<RiggingBuilder>();
            ///Start Build
            List<RiggingObject> riggingObjects = riggingBuilder.GenerateRiggingConnections(i);
            ///End Build

            yield return null;

            #region RiggingCheck

            // Reads the above and below lists that GenerateRiggingConnections filled on each
            // RiggingObject, one frame after the build.
            if (!CheckRiggingConnections(riggingObjects, i, out string errorMessage))
            {
                allRiggingPassed = false;
                riggingErrorMessage = "\n " + errorMessage;
            }

            for (int j = 0; j < riggingObjects.Count; j++)
            {
                // Destroy on a component removes only that component, so the rigging GameObjects
                // stay in the scene; removal takes effect at the end of the frame, which the final
                // yield waits out.
                Destroy(riggingObjects[j]);
            }
            Destroy(riggingBuilder);
            #endregion

            yield return null;
        }


        /// <summary>
        /// Returns the first object described as Load under crane craneID whose parent has no
        /// Description, or null when none matches; FindObjectsOfType gives no guaranteed order.
        /// </summary>
        private GameObject GetLoad(int craneID)
        {
            Description[] descriptions = FindObjectsOfType<Description>();

            for (int i = 0; i < descriptions.Length; i++)
            {
                if (descriptions[i].description == "Load")
                {
                    if (Utilities.FindCraneParent(descriptions[i].transform) == craneID)
                    {
                        if (descriptions[i].transform.parent.GetComponent<Description>() == null)
                        {
                            return descriptions[i].gameObject;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Hooks and headache balls are not checked. A load needs at least one piece above and none
        /// below, and every other piece needs at least one above and one below. The first failing
        /// piece sets the message, which numbers cranes from 1 while the log numbers them from 0.
        /// </summary>
        private bool CheckRiggingConnections(List<RiggingObject> riggingObjects, int craneID, out string errorMessage)
        {
            errorMessage = "";

            foreach (RiggingObject ro in riggingObjects)
            {
                if (ro.riggingType == RiggingType.headacheBall)
                {
                    continue;
                }
                if (ro.riggingType == RiggingType.hook)
                {
                    continue;
                }
                if (ro.riggingType == RiggingType.load)
                {
                    if (ro.riggingAbove.Count == 0)
                    {
                        Debug.LogError($"Error with {ro.riggingType} on crane {craneID} should have at least 1 connection above, found {ro.riggingAbove.Count}");

                        errorMessage = $"The load on crane {craneID + 1} was unable to connect to the rigging above";
                        return false;
                    }

                    if (ro.riggingBelow.Count == 0)
                    {
                        continue;
                    }

                    Debug.LogError($"Error with {ro.riggingType} on crane {craneID} should have 0 connections below, found {ro.riggingBelow.Count}");

                    errorMessage = $"The load on crane {craneID + 1} found rigging below, but should have no rigging below.";

                    return false;
                }
                if (ro.riggingAbove.Count == 0)
                {
                    Debug.LogError($"Error with {ro.riggingType} on crane {craneID} should have at least 1 connection above, found {ro.riggingAbove.Count}");

                    errorMessage = $"A {ro.riggingType} on crane {craneID + 1} was unable to find a connection above.";
                    return false;
                }
                if (ro.riggingBelow.Count == 0)
                {
                    Debug.LogError($"Error with {ro.riggingType} on crane {craneID} should have at least 1 connection below, found {ro.riggingBelow.Count}");

                    errorMessage = $"A {ro.riggingType} on crane {craneID + 1} was unable to find a connection below.";
                    return false;
                }


            }

            return true;
        }

        private void RequestMultiLiftData()
        {
            // Cleared before the request so that TryStartVR waits for this reply.
            recievedMultiLiftData = false;

            // The reply is delivered to ReceiveMultiLiftData.
            CommLineOut.Instance.ReceiveDataFromServer(URILibrary.MultiCraneLift(), ReceiveMultiLiftData);
        }

        private void ReceiveMultiLiftData(string aParams)
        {

            MultiCraneLiftParameter data = LitJson.JsonMapper.ToObject<MultiCraneLiftParameter>(aParams);

            // Any selection past index 0 in either crane list counts as a multi-crane lift:
            // indexes 0 and 2 give true, indexes 0 and 0 give false.
            if (data.crane1List.selectedIndex > 0 || data.crane2List.selectedIndex > 0)
            {
                isMultiCraneLift = true;
            }
            else
            {
                isMultiCraneLift = false;
            }

            // Set last, so the waiting coroutine resumes only once isMultiCraneLift holds this
            // reply's result.
            recievedMultiLiftData = true;
        }

        #endregion
    }
}
