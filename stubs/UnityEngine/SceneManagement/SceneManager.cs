// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine core): scenes are built by builders the start
// registers (RegisterScene, stand-in only); loads happen at the start of the next frame, as the engine does them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        internal sealed class SceneData
        {
            public int handle;
            public string name;
            public string path;
            public int buildIndex;
            public bool isLoaded;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        sealed class PendingOp
        {
            public bool unload;
            public string name;
            public SceneData scene;
            public LoadSceneMode mode;
            public AsyncOperation operation;
        }

        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> s_BuildOrder = new List<string>();
        static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        static readonly List<SceneData> s_Loaded = new List<SceneData>();
        static readonly List<PendingOp> s_Pending = new List<PendingOp>();
        static int s_NextHandle;
        static SceneData s_Active;
        static SceneData s_DontDestroy;
        static SceneData s_Building;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        static SceneManager()
        {
            ResetAll();
        }

        // Stand-in only: the start registers, for each scene name the program loads, what builds that scene's objects.
        // The build index of a scene is the order of registration.
        public static void RegisterScene(string name, Action build)
        {
            if (!s_Builders.ContainsKey(name)) s_BuildOrder.Add(name);
            s_Builders[name] = build;
        }

        static SceneData NewScene(string name, int buildIndex)
        {
            SceneData d = new SceneData();
            d.handle = ++s_NextHandle;
            d.name = name;
            // The path is always Assets/Scenes/<name>.unity in this stub; Unity reports the path
            // of the scene asset itself.
            d.path = name.Length == 0 ? "" : "Assets/Scenes/" + name + ".unity";
            d.buildIndex = buildIndex;
            s_Scenes[d.handle] = d;
            return d;
        }

        internal static void ResetAll()
        {
            s_Scenes.Clear();
            s_Loaded.Clear();
            s_Pending.Clear();
            s_DontDestroy = null;
            s_Building = null;
            s_Active = NewScene("", -1);
            s_Active.isLoaded = true;
            s_Loaded.Add(s_Active);
        }

        internal static SceneData FindData(int handle)
        {
            SceneData d;
            return s_Scenes.TryGetValue(handle, out d) ? d : null;
        }

        internal static SceneData SceneForNewObjects() { return s_Building ?? s_Active; }

        internal static void SetSceneOfTree(GameObject go, SceneData scene, bool includeRoot)
        {
            go.m_Scene = scene;
            foreach (Transform child in go.transform.m_Children) SetSceneOfTree(child.gameObject, scene, true);
        }

        internal static void MoveToDontDestroyOnLoad(GameObject go)
        {
            if (s_DontDestroy == null)
            {
                s_DontDestroy = NewScene("DontDestroyOnLoad", -1);
                s_DontDestroy.isLoaded = true;
            }
            if (go.m_Scene == s_DontDestroy) return;
            if (go.m_Scene != null) go.m_Scene.roots.Remove(go);
            SetSceneOfTree(go, s_DontDestroy, true);
            s_DontDestroy.roots.Add(go);
        }

        // Every live GameObject of the loaded scenes (DontDestroyOnLoad ones too), depth first in hierarchy order.
        internal static List<GameObject> AllGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            List<SceneData> scenes = new List<SceneData>(s_Loaded);
            if (s_DontDestroy != null) scenes.Add(s_DontDestroy);
            foreach (SceneData s in scenes)
            {
                foreach (GameObject root in s.roots.ToArray()) Collect(root, list);
            }
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.m_Destroyed) return;
            list.Add(go);
            foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, list);
        }

        // ---- queries ----

        public static int sceneCount { get { return s_Loaded.Count; } }
        public static int sceneCountInBuildSettings { get { return s_BuildOrder.Count; } }

        public static Scene GetActiveScene() { return new Scene(s_Active.handle); }

        public static bool SetActiveScene(Scene scene)
        {
            SceneData d = FindData(scene.handle);
            if (d == null || !d.isLoaded || d == s_DontDestroy) return false;
            if (d == s_Active) return true;
            SceneData old = s_Active;
            s_Active = d;
            activeSceneChanged?.Invoke(new Scene(old.handle), new Scene(d.handle));
            return true;
        }

        public static Scene GetSceneAt(int index) { return new Scene(s_Loaded[index].handle); }

        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData d in s_Loaded)
            {
                if (string.Equals(d.name, name, StringComparison.OrdinalIgnoreCase) || d.path == name) return new Scene(d.handle);
            }
            return default(Scene);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (SceneData d in s_Loaded)
            {
                if (d.buildIndex == buildIndex) return new Scene(d.handle);
            }
            return default(Scene);
        }

        /// <summary>
        /// This stub does not check for an empty name or a name already in use; Unity's CreateScene
        /// rejects both with an exception.
        /// </summary>
        public static Scene CreateScene(string sceneName)
        {
            SceneData d = NewScene(sceneName, -1);
            d.isLoaded = true;
            s_Loaded.Add(d);
            return new Scene(d.handle);
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            SceneData d = FindData(scene.handle);
            // A null object, an unknown scene or a child object makes this stub return without
            // doing anything; Unity raises an argument error for each of these.
            if (go == null || d == null || go.transform.parent != null) return;
            if (go.m_Scene != null) go.m_Scene.roots.Remove(go);
            SetSceneOfTree(go, d, true);
            d.roots.Add(go);
        }

        // ---- loading ----

        static string BuilderName(string sceneName)
        {
            if (sceneName == null) return null;
            string key = sceneName;
            int slash = key.LastIndexOf('/');
            if (slash >= 0) key = key.Substring(slash + 1);
            if (key.EndsWith(".unity", StringComparison.OrdinalIgnoreCase)) key = key.Substring(0, key.Length - 6);
            foreach (string n in s_BuildOrder)
            {
                if (string.Equals(n, key, StringComparison.OrdinalIgnoreCase)) return n;
            }
            return null;
        }

        static string BuilderName(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < s_BuildOrder.Count ? s_BuildOrder[buildIndex] : null;
        }

        static AsyncOperation Queue(string name, string asked, LoadSceneMode mode, bool async)
        {
            if (name == null)
            {
                Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
                return null;
            }
            PendingOp op = new PendingOp();
            op.name = name;
            op.mode = mode;
            if (async) op.operation = new AsyncOperation();
            s_Pending.Add(op);
            return op.operation;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(BuilderName(sceneName), sceneName, mode, false); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Queue(BuilderName(sceneBuildIndex), "#" + sceneBuildIndex, mode, false); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(BuilderName(sceneName), sceneName, mode, true); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Queue(BuilderName(sceneBuildIndex), "#" + sceneBuildIndex, mode, true); }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { return UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex)); }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData d = FindData(scene.handle);
            if (d == null || !d.isLoaded || d == s_DontDestroy || s_Loaded.Count <= 1)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            PendingOp op = new PendingOp();
            op.unload = true;
            op.scene = d;
            op.operation = new AsyncOperation();
            s_Pending.Add(op);
            return op.operation;
        }

        // Called by the host at the start of a frame: carries out the loads and unloads asked for since the last one; one
        // asked for meanwhile (by a scene being loaded) waits for the next frame.
        internal static void ProcessPending()
        {
            for (int n = s_Pending.Count; n > 0; n--)
            {
                PendingOp op = s_Pending[0];
                if (op.operation != null && !op.operation.allowSceneActivation)
                {
                    op.operation.m_Progress = 0.9f;
                    return;
                }
                s_Pending.RemoveAt(0);
                if (op.unload) Unload(op.scene);
                else Load(op.name, op.mode);
                if (op.operation != null) op.operation.SetDone();
            }
        }

        static void Unload(SceneData d)
        {
            if (!d.isLoaded) return;
            foreach (GameObject root in d.roots.ToArray()) EngineHost.DestroyNow(root);
            d.isLoaded = false;
            d.roots.Clear();
            s_Loaded.Remove(d);
            if (s_Active == d && s_Loaded.Count > 0) SetActiveScene(new Scene(s_Loaded[0].handle));
            sceneUnloaded?.Invoke(new Scene(d.handle));
        }

        static void Load(string name, LoadSceneMode mode)
        {
            EngineHost.RunInitializers(false);
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in s_Loaded.ToArray())
                {
                    foreach (GameObject root in old.roots.ToArray()) EngineHost.DestroyNow(root);
                }
            }
            SceneData d = NewScene(name, s_BuildOrder.IndexOf(name));
            s_Loaded.Add(d);
            SceneData previousBuilding = s_Building;
            s_Building = d;
            try
            {
                s_Builders[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_Building = previousBuilding;
            }
            d.isLoaded = true;
            if (mode == LoadSceneMode.Single)
            {
                SceneData previous = s_Active;
                s_Active = d;
                foreach (SceneData old in s_Loaded.ToArray())
                {
                    if (old == d) continue;
                    old.isLoaded = false;
                    old.roots.Clear();
                    s_Loaded.Remove(old);
                    sceneUnloaded?.Invoke(new Scene(old.handle));
                }
                Time.LevelLoaded();
                activeSceneChanged?.Invoke(new Scene(previous.handle), new Scene(d.handle));
            }
            sceneLoaded?.Invoke(new Scene(d.handle), mode);
            EngineHost.RunInitializers(true);
        }
    }
}
