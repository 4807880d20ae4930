// Stand-in only (no Unity type): the headless player loop. The start (Player/) and tests drive frames with it:
// Frame, RunFrames, RunUntil, Reset, QuitRequested, OpenedUrls; the start gives it the project's prefabs, resources and
// layers. Everything runs on the thread that calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const float FrameDelta = 1f / 60f;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
            public bool cancelled;
        }

        enum Phase
        {
            Fixed,
            Update,
            EndOfFrame
        }

        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        static readonly Dictionary<Type, int> s_ExecutionOrder = new Dictionary<Type, int>();
        static bool s_InFrame;
        static bool s_InitializersBefore;
        static bool s_InitializersAfter;

        // True once Application.Quit was called: the start's loop ends.
        public static bool QuitRequested { get; set; }

        // Every address Application.OpenURL was asked to open, in order.
        public static List<string> OpenedUrls { get; } = new List<string>();

        // ---- the loop ----

        public static void Frame()
        {
            if (s_InFrame) return;
            s_InFrame = true;
            try
            {
                Time.BeginFrame();
                SceneManager.ProcessPending();
                UnityEngine.InputSystem.InputAction.PollAll();
                CallStarts();
                // FixedUpdate runs exactly once per frame here whenever timeScale is above zero.
                // Unity runs it zero or more times per frame, as many fixed steps as fit in the
                // elapsed time.
                if (Time.timeScale > 0f)
                {
                    Time.s_InFixedUpdate = true;
                    CallAll("FixedUpdate");
                    Time.s_InFixedUpdate = false;
                    ResumeCoroutines(Phase.Fixed);
                }
                CallAll("Update");
                PollOperations();
                RunInvokes();
                ResumeCoroutines(Phase.Update);
                CallAll("LateUpdate");
                ResumeCoroutines(Phase.EndOfFrame);
                ProcessDestroys();
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
                s_Coroutines.RemoveAll(c => c.m_Done);
                s_Invokes.RemoveAll(i => i.cancelled);
                Input.EndFrame();
                Time.EndFrame();
            }
            finally
            {
                Time.s_InFixedUpdate = false;
                s_InFrame = false;
            }
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        // Runs frames until done() is true (checked before each frame), at most maxFrames; while a background
        // operation (a web request) is pending it sleeps a few ms a frame so the I/O can complete.
        public static bool RunUntil(Func<bool> done, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                if (QuitRequested) break;
                Frame();
                if (WaitingOnBackground() && !done()) System.Threading.Thread.Sleep(5);
            }
            return done();
        }

        // A prefab the start gives the program (an inspector field, or a Resources path with RegisterResource): an asset
        // outside every scene; its scripts don't run (no Awake, Update ...) until Instantiate makes an active copy.
        // Build it by adding components and children to it.
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.Detach();
            go.m_Scene = null;
            go.m_IsAsset = true;
            return go;
        }

        // Makes Resources.Load(path) find this asset (a prefab from CreatePrefab, a ScriptableObject ...).
        public static void RegisterResource(string path, Object asset) { Resources.s_Registered[path] = asset; }

        // The project's layer settings: names the layer at that index (LayerMask.NameToLayer, GetMask, LayerToName).
        public static void RegisterLayer(int layer, string name) { LayerMask.Register(layer, name); }

        // For tests: destroys every object (scene objects, DontDestroyOnLoad ones, prefabs, materials and other assets)
        // and forgets the registered resources, as a fresh start of the player would have none; clears scenes,
        // coroutines, time and input. Registered scene builders stay: they make their scene's prefabs again.
        public static void Reset()
        {
            foreach (GameObject go in SceneManager.AllGameObjects())
            {
                if (go.transform.m_Parent == null) DestroyNow(go);
            }
            foreach (Object o in Object.LiveObjectsInOrder())
            {
                if (o is Component) continue;
                GameObject go = o as GameObject;
                if (go == null) DestroyNow(o);
                else if (go.transform.m_Parent == null) DestroyNow(go);
            }
            Resources.s_Registered.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Operations.Clear();
            SceneManager.ResetAll();
            Time.ResetAll();
            Input.ResetAll();
            QuitRequested = false;
            OpenedUrls.Clear();
        }

        static bool WaitingOnBackground()
        {
            foreach (AsyncOperation op in s_Operations)
            {
                if (op.GetType() != typeof(AsyncOperation) && !op.isDone) return true;
            }
            return false;
        }

        static int ExecutionOrder(Type t)
        {
            int order;
            if (!s_ExecutionOrder.TryGetValue(t, out order))
            {
                DefaultExecutionOrder attr = (DefaultExecutionOrder)Attribute.GetCustomAttribute(t, typeof(DefaultExecutionOrder), true);
                order = attr != null ? attr.order : 0;
                s_ExecutionOrder[t] = order;
            }
            return order;
        }

        static MonoBehaviour[] OrderedBehaviours()
        {
            MonoBehaviour[] all = s_Behaviours.ToArray();
            int[] keys = new int[all.Length];
            bool any = false;
            for (int i = 0; i < all.Length; i++)
            {
                keys[i] = ExecutionOrder(all[i].GetType());
                any |= keys[i] != 0;
            }
            if (!any) return all;
            int[] index = new int[all.Length];
            for (int i = 0; i < index.Length; i++) index[i] = i;
            Array.Sort(index, (a, b) => keys[a] != keys[b] ? keys[a].CompareTo(keys[b]) : a.CompareTo(b));
            MonoBehaviour[] sorted = new MonoBehaviour[all.Length];
            for (int i = 0; i < index.Length; i++) sorted[i] = all[index[i]];
            return sorted;
        }

        static void CallStarts()
        {
            foreach (MonoBehaviour mb in OrderedBehaviours())
            {
                if (mb.m_Destroyed || mb.m_Started || !mb.m_Awakened || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                object result;
                ScriptMethods.Call(mb, "Start", out result);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && !mb.m_Destroyed) StartCoroutine(mb, routine, "Start");
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in OrderedBehaviours())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.isActiveAndEnabled) continue;
                MethodInfo mi = ScriptMethods.Find(mb.GetType(), message);
                if (mi != null) ScriptMethods.Invoke(mb, mi, null);
            }
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        // For Instantiate: the copy's behaviours join the loop; their Awake/OnEnable run when the whole copy is built.
        internal static void RegisterBehaviour(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_Awakened)
            {
                mb.m_Awakened = true;
                ScriptMethods.Call(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_OnEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                ScriptMethods.Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            ScriptMethods.Call(mb, "OnDisable");
        }

        internal static void BehaviourEnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.gameObject == null) return;
            if (mb.m_Enabled)
            {
                if (mb.gameObject.activeInHierarchy) AwakeAndEnable(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        static void CollectActivationTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                if (child.gameObject.activeSelf) CollectActivationTree(child.gameObject, list);
            }
        }

        // Called when go's activeInHierarchy flipped: Awake/OnEnable or OnDisable down the part of the tree that follows it.
        internal static void ActivationChanged(GameObject go, bool active)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectActivationTree(go, tree);
            foreach (GameObject g in tree)
            {
                if (g.m_Destroyed || g.activeInHierarchy != active) continue;
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed) continue;
                    if (active)
                    {
                        AwakeAndEnable(mb);
                    }
                    else
                    {
                        Disable(mb);
                        StopCoroutines(mb, co => true);
                    }
                }
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, t)));
        }

        static void ProcessDestroys()
        {
            if (s_Destroys.Count == 0) return;
            KeyValuePair<Object, float>[] due = s_Destroys.ToArray();
            s_Destroys.Clear();
            foreach (KeyValuePair<Object, float> d in due)
            {
                if (d.Value <= Time.time + 1E-05f) DestroyNow(d.Key);
                else if (d.Key) s_Destroys.Add(d);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            MonoBehaviour mb = obj as MonoBehaviour;
            if (mb != null)
            {
                DestroyBehaviour(mb);
                if (mb.gameObject != null) mb.gameObject.RemoveComponent(mb);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                c.MarkDestroyed();
                if (c.gameObject != null) c.gameObject.RemoveComponent(c);
                return;
            }
            if (obj is ScriptableObject)
            {
                ScriptMethods.Call(obj, "OnDisable");
                ScriptMethods.Call(obj, "OnDestroy");
            }
            obj.MarkDestroyed();
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            Disable(mb);
            if (mb.m_Awakened) ScriptMethods.Call(mb, "OnDestroy");
            StopCoroutines(mb, co => true);
            CancelInvoke(mb, null);
            mb.MarkDestroyed();
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && mb.m_Awakened) ScriptMethods.Call(mb, "OnDestroy");
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) CallOnDestroy(child.gameObject);
        }

        static void MarkTreeDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToArray()) MarkTreeDestroyed(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    StopCoroutines(mb, co => true);
                    CancelInvoke(mb, null);
                }
                c.MarkDestroyed();
            }
            go.MarkDestroyed();
        }

        static void DestroyGameObject(GameObject go)
        {
            // Deactivated first, so OnDisable runs down the tree as it does when Unity destroys an active object.
            if (go.activeInHierarchy) go.SetActive(false);
            if (go.m_Destroyed) return;
            CallOnDestroy(go);
            if (go.m_Destroyed) return;
            go.transform.Detach();
            MarkTreeDestroyed(go);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Root = routine;
            co.m_MethodName = methodName;
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == (object)owner && !co.m_Done && match(co)) co.m_Done = true;
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_Owner);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Waiting = current;
                co.m_YieldFrame = Time.frameCount;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null) co.m_ResumeAt = Time.time + wait.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.m_Waiting;
            switch (phase)
            {
                case Phase.Fixed:
                    return w is WaitForFixedUpdate;
                case Phase.EndOfFrame:
                    return w is WaitForEndOfFrame;
            }
            if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) return false;
            if (co.m_YieldFrame == Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_ResumeAt - 1E-05f;
            Coroutine other = w as Coroutine;
            if (other != null) return other.m_Done;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return op.isDone;
            return true;
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                MonoBehaviour owner = co.m_Owner;
                if (owner.m_Destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (Ready(co, phase)) Step(co);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            InvokeEntry e = new InvokeEntry();
            e.owner = owner;
            e.method = method;
            e.due = Time.time + time;
            e.rate = repeatRate;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (e.owner == (object)owner && (method == null || e.method == method)) e.cancelled = true;
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (!e.cancelled && e.owner == (object)owner && (method == null || e.method == method)) return true;
            }
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner.m_Destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (Time.time < e.due - 1E-05f || !e.owner.gameObject.activeInHierarchy) continue;
                if (e.rate > 0f) e.due += e.rate;
                else e.cancelled = true;
                MethodInfo mi = ScriptMethods.FindByName(e.owner.GetType(), e.method, null);
                if (mi == null || mi.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                ScriptMethods.Invoke(e.owner, mi, null);
            }
        }

        // ---- async operations ----

        internal static void TrackOperation(AsyncOperation op) { s_Operations.Add(op); }

        static void PollOperations()
        {
            foreach (AsyncOperation op in s_Operations.ToArray())
            {
                if (!op.isDone) continue;
                s_Operations.Remove(op);
                op.RaiseCompleted();
            }
        }

        // ---- [RuntimeInitializeOnLoadMethod] ----

        // Runs the program's [RuntimeInitializeOnLoadMethod] methods once, as the player does around its first scene load.
        internal static void RunInitializers(bool afterSceneLoad)
        {
            if (afterSceneLoad ? s_InitializersAfter : s_InitializersBefore) return;
            if (afterSceneLoad) s_InitializersAfter = true;
            else s_InitializersBefore = true;
            foreach (MethodInfo mi in InitializerMethods())
            {
                RuntimeInitializeOnLoadMethodAttribute attr = mi.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                bool after = attr.loadType == RuntimeInitializeLoadType.AfterSceneLoad;
                if (after != afterSceneLoad) continue;
                try
                {
                    mi.Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        static List<MethodInfo> InitializerMethods()
        {
            string stubs = typeof(EngineHost).Assembly.GetName().Name;
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly a in assemblies.ToArray())
            {
                if (a.IsDynamic || !References(a, stubs)) continue;
                foreach (AssemblyName n in a.GetReferencedAssemblies())
                {
                    try
                    {
                        Assembly r = Assembly.Load(n);
                        if (!assemblies.Contains(r)) assemblies.Add(r);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            List<MethodInfo> result = new List<MethodInfo>();
            foreach (Assembly a in assemblies)
            {
                if (a.IsDynamic || !References(a, stubs)) continue;
                foreach (Type t in ScriptMethods.SafeTypes(a))
                {
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (mi.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false) && mi.GetParameters().Length == 0) result.Add(mi);
                    }
                }
            }
            return result;
        }

        static bool References(Assembly a, string name)
        {
            foreach (AssemblyName n in a.GetReferencedAssemblies())
            {
                if (n.Name == name) return true;
            }
            return false;
        }
    }
}
