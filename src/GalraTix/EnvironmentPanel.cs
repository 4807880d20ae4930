/*
 * Provides an editor panel whose buttons load or clear a downloaded environment level under a
 * shared scene container. OnEnable wires the fourth level button and the clear button, and finds
 * or creates the root object that holds loaded levels. OnDisable removes those listeners, so
 * enabling the panel again does not stack duplicate handlers. Loading runs as a coroutine: it
 * destroys any existing rodeo level child, waits a frame, then requests the rodeo asset bundle if
 * no child with that name remains.
 */
using Battlehub.RTEditor;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GalraTix
{
    public class EnvironmentPanel : PanelManager
    {
        public enum Levels
        {
            NONE,
            CITY_SCAPE,
        }

        /// <summary>
        /// Name the loaded level object must carry; the loaded check and the unload step both match
        /// children by this exact name.
        /// </summary>
        private const string RODEOLEVEL = "RodeoLevel";
        /// <summary>
        /// Name of the root scene object that holds loaded levels, also passed as the first
        /// argument of the level request.
        /// </summary>
        private const string LEVELS = "RodeoLevels";
        private Transform levelsContainer;

        [SerializeField] private Button level1Button;
        [SerializeField] private Button level2Button;
        [SerializeField] private Button level3Button;
        [SerializeField] private Button level4Button;

        [Header("Other Buttons")]
        [SerializeField] private Button clearEvironment;

        #region Panel Setup
        private void OnEnable()
        {
            level4Button.onClick.AddListener(() => StartCoroutine(LoadLevel(Levels.CITY_SCAPE)));
            clearEvironment.onClick.AddListener(() => UnloadEnvironment());

            // Looked up by name only when nothing is cached, so an existing root object in the
            // scene is reused rather than duplicated.
            if (levelsContainer == null)
                levelsContainer = GameObject.Find(LEVELS)?.transform;

            if (levelsContainer == null)
            {
                // Created at scene root when no such object exists, so the load and unload checks
                // have a container to search.
                levelsContainer = new GameObject(LEVELS).transform;
                levelsContainer.SetParent(null);
            }
        }

        private void OnDisable()
        {
            level4Button.onClick.RemoveAllListeners();
            clearEvironment.onClick.RemoveAllListeners();
        }

        public override void InitInspectors()
        {
            base.InitInspectors();
        }

        public override void CreateProperties()
        {
            base.CreateProperties();
        }

        /// <summary>
        /// Runs in a fixed order: base setup, property creation, input listener setup, then
        /// clearing the panel.
        /// </summary>
        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
        }

        public void OnDestroy()
        {
        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
        }
        #endregion

        #region Events
        private void OnTempChanged()
        {
        }
        #endregion

        #region Levels
        private IEnumerator LoadLevel(Levels level)
        {
            // Any child named as the level is destroyed first, and gone by the time the check
            // below runs, so the level is requested again.
            yield return UnloadCurrentEnviroment();

            if (!RodeolLevelLoaded())
                LoadRodeo();

            switch (level)
            {
                case Levels.NONE:
                    break;
                case Levels.CITY_SCAPE:
                    break;
                default:
                    break;
            }
        }

        private void LoadRodeo()
        {
            // The URL is the remote host followed directly by a fixed path that begins with a
            // slash.
            string host = URILibrary.GetRemoteHost();
            string uri = host + "/Unity_GalraTix/Levels/RodeoLevel.unity3d";
            WebCallsUtil.Add3DObject(LEVELS, -1, uri, 1, RODEOLEVEL, Vector3.zero, Vector3.zero, Vector3.one);
        }

        /// <summary>
        /// Only direct children of the container are searched. With no container the level counts
        /// as not loaded.
        /// </summary>
        private bool RodeolLevelLoaded()
        {
            if (levelsContainer == null)
                return false;

            foreach (Transform child in levelsContainer.transform)
                if (child.name == RODEOLEVEL)
                    return true;

            return false;
        }

        private void UnloadEnvironment()
        {
            StartCoroutine(UnloadCurrentEnviroment());
        }

        private IEnumerator UnloadCurrentEnviroment()
        {
            if (levelsContainer == null)
                yield break;

            // Only children with the rodeo level name are destroyed; other children of the
            // container stay.
            foreach (Transform child in levelsContainer.transform)
                if (child.name == RODEOLEVEL)
                    Destroy(child.gameObject);

            // Destroy takes effect only at the end of the frame, so this one-frame wait is what
            // lets a caller's later name check no longer see the old child.
            yield return null;
        }
        #endregion
    }
}
