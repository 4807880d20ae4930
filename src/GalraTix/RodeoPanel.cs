/*
 * Drives a rodeo practice UI. The load button resets the current run, unloads any course under a
 * shared scene container and downloads the course chosen in the dropdown. Update copies live
 * statistics into a text label once a run has started. A single root GameObject, found by name or
 * created on first enable, both parents the downloaded courses and carries the RodeoStats
 * component that this panel reads and resets. When a download finishes, a deferred callback hands
 * the new course to the scene's LVRodeoObjectManager, and the reset helpers delegate to that same
 * manager.
 */
using Battlehub.RTCommon;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalraTix
{
    public class RodeoPanel : MonoBehaviour
    {
        [SerializeField]
        TMP_Dropdown rodeoDropdown;
        [SerializeField]
        Button loadRodeo;
        [SerializeField]
        Button restartRodeo;
        [SerializeField]
        Button clearRodeo;


        [SerializeField]
        TextMeshProUGUI statsText;

        public enum Levels { NONE, CONE_MAZE, BARREL_SLALOM, PIPE_CHALLANGE, CITY_SCAPE }
        /// <summary>
        /// These names do three jobs: each is the object name given to a downloaded course, the key
        /// FunctionDelayer waits on, and the child name UnloadCurrentLevel matches when clearing.
        /// </summary>
        private const string CONEMAZE = "ConeMaze";
        private const string BARRELSLALOM = "BarrelSlalom";
        private const string PIPECHALLANGE = "PipeChallenge";
        /// <summary>
        /// The root container is looked up with GameObject.Find, so this name must stay unique in
        /// the scene.
        /// </summary>
        private const string LEVELS = "RodeoLevels";


        Transform levelsContainer;
        RodeoStats rodeoStats;
        private void OnEnable()
        {
            loadRodeo.onClick.AddListener(LoadRodeo);
            restartRodeo.onClick.AddListener(RestartRodeo);
            clearRodeo.onClick.AddListener(ClearRodeo);
            statsText.text = "";

            // An existing container is reused, so a re-enabled or new panel picks up the courses
            // and stats already in the scene.
            if (levelsContainer == null)
            {
                GameObject loadingPanelGo = GameObject.Find(LEVELS);
                if(loadingPanelGo != null)
                    levelsContainer = loadingPanelGo.transform;
            }

            if (levelsContainer == null)
            {
                // The container is kept at the scene root, outside the panel's hierarchy.
                levelsContainer = new GameObject(LEVELS).transform;
                levelsContainer.SetParent(null);
            }

            // Stats live on the container rather than the panel, which keeps one RodeoStats per
            // container.
            if(!levelsContainer.gameObject.TryGetComponent(out rodeoStats))
            {
                rodeoStats = levelsContainer.gameObject.AddComponent<RodeoStats>();             
            }
        }

     

        private void OnDisable()
        {
            // RemoveAllListeners also drops listeners added elsewhere; clearing here means
            // repeated enables do not stack duplicate handlers.
            loadRodeo.onClick.RemoveAllListeners();
            restartRodeo.onClick.RemoveAllListeners();
            clearRodeo.onClick.RemoveAllListeners();
        }

        private void Update()
        {
            // The label is left alone until a run has started, so text blanked by RestartRodeo is
            // not overwritten while idle.
            if ((rodeoStats == null) || (!rodeoStats.RodeoStarted))
            {
                return;
            }
            statsText.text = rodeoStats.GetRodeoStats();         
        }

        void RestartRodeo()
        {
            // The manager's rodeo state is reset before the stats and the label are cleared;
            // Update refills the label only if RodeoStarted is true.
            ResetRodeo();
            rodeoStats.ResetStats();
            statsText.text = "";
        }

        void LoadRodeo()
        {
            RestartRodeo();
            // Dropdown index 0 maps to CONE_MAZE (1) and index 1 to BARREL_SLALOM (2); the +1
            // keeps NONE out of the choices, so the option order must follow the enum.
            Levels selectedLevel = (Levels)Mathf.RoundToInt(rodeoDropdown.value + 1);

            StartCoroutine(LoadLevel(selectedLevel));
        }

        IEnumerator LoadLevel(Levels level)
        {
            // Destroy takes effect at the end of the frame, so waiting here keeps the old course
            // from still existing under the same name when the new one is requested and later
            // found by name.
            yield return UnloadCurrentLevel();

            // Values without a case only unload the current course.
            switch (level)
            {
                case Levels.CONE_MAZE:
                    LoadConeMaze();
                    break;
                case Levels.BARREL_SLALOM:
                    LoadBarrelSlalom();
                    break;
                case Levels.PIPE_CHALLANGE:
                    LoadPipeChallenge();
                    break;
            }
        }

        private void LoadConeMaze()
        {
            string url = URILibrary.GetRemoteHost() + "/Unity_GalraTix/Levels/ConeMaze.unity3d";
            WebCallsUtil.Add3DObject(LEVELS, -1, url, 1, CONEMAZE, Vector3.zero, Vector3.zero, Vector3.one, 0);
            // The download completes after Add3DObject returns, so processing is deferred until an
            // object with this name has loaded.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() => { ProcessRodeoLevel(CONEMAZE); }, CONEMAZE);
        }

        /// <summary>
        /// This follows the same pattern as LoadConeMaze, using the barrel slalom name and path.
        /// </summary>
        void LoadBarrelSlalom()
        {
            string url = URILibrary.GetRemoteHost() + "/Unity_GalraTix/Levels/BarrelSlalom.unity3d";          
            WebCallsUtil.Add3DObject(LEVELS, -1 , url, 1, BARRELSLALOM, Vector3.zero, Vector3.zero, Vector3.one, 0);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() => { ProcessRodeoLevel(BARRELSLALOM); }, BARRELSLALOM);
        }

        void LoadPipeChallenge()
        {
            string url = URILibrary.GetRemoteHost() + "/Unity_GalraTix/Levels/PipeChallenge.unity3d";
            WebCallsUtil.Add3DObject(LEVELS, -1, url, 1, PIPECHALLANGE, Vector3.zero, Vector3.zero, Vector3.one, 0);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() => { ProcessRodeoLevel(PIPECHALLANGE); }, PIPECHALLANGE);
        }

        void ProcessRodeoLevel(string levelName)
        {
            GameObject go = GameObject.Find(levelName);
            // The manager is optional here: if there is none, object processing is skipped but the
            // course is still exposed to the runtime editor.
            FindObjectOfType<LVRodeoObjectManager>()?.ProcessRodeoObjects(go);
            go.AddComponent<ExposeToEditor>().CanInspect = false;
           
        }

        void ClearRodeo()
        {
            // This runs as a coroutine only because UnloadCurrentLevel is one; nothing waits on
            // it.
            StartCoroutine(UnloadCurrentLevel());
        }

        IEnumerator UnloadCurrentLevel()
        {
            if(levelsContainer == null)
                yield break;

            // Index iteration works while destroying because Destroy is deferred, so childCount
            // and indices stay the same during the loop. Children with any other name are left in
            // place.
            for(var i = 0; i < levelsContainer.transform.childCount; i++)
            {
                Transform child = levelsContainer.transform.GetChild(i);
                if(child.name == CONEMAZE)
                {
                    Destroy(child.gameObject);
                }
                else if(child.name == BARRELSLALOM)
                {
                    Destroy(child.gameObject);
                }
                else if (child.name == PIPECHALLANGE)
                {
                    Destroy(child.gameObject);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Each reset helper looks up LVRodeoObjectManager on every call and needs one present in
        /// the scene.
        /// </summary>
        public void ResetRodeoObjects()
        {
            FindObjectOfType<LVRodeoObjectManager>().ResetRodeoObjects();
        }

        public void ResetRodeoCheckpoints()
        {
            FindObjectOfType<LVRodeoObjectManager>().ResetCheckPoints();
        }

        public void ResetRodeo()
        {
            FindObjectOfType<LVRodeoObjectManager>().ResetRodeo();
        }

        /// <summary>
        /// This resets both the attached load and the pipes, looking the manager up once per call.
        /// </summary>
        public void ResetAttachedLoad()
        {
            FindObjectOfType<LVRodeoObjectManager>().ResetRodeoLoad();
            FindObjectOfType<LVRodeoObjectManager>().ResetRodeoPipes();
        }
    }
}
