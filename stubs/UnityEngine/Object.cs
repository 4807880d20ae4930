// Stand-in for UnityEngine.Object (Unity engine core): identity, names, Instantiate/Destroy and "== null after Destroy", headless.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextInstanceID;

        // Every live engine object by instance id (what FindObjectsOfType and Resources.FindObjectsOfTypeAll search).
        internal static readonly Dictionary<int, Object> s_Live = new Dictionary<int, Object>();

        int m_InstanceID;
        internal bool m_Destroyed;
        string m_Name = "";

        public Object()
        {
            Register();
        }

        internal void Register()
        {
            m_InstanceID = ++s_NextInstanceID;
            m_Destroyed = false;
            s_Live[m_InstanceID] = this;
        }

        internal void MarkDestroyed()
        {
            m_Destroyed = true;
            s_Live.Remove(m_InstanceID);
        }

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? ""; }

        public int GetInstanceID() { return m_InstanceID; }

        public override int GetHashCode() { return m_InstanceID; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return CompareBaseObjects(this, o);
        }

        static bool IsAlive(Object o) { return (object)o != null && !o.m_Destroyed; }

        static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null;
            bool rhsNull = (object)rhs == null;
            if (lhsNull && rhsNull) return true;
            if (rhsNull) return !IsAlive(lhs);
            if (lhsNull) return !IsAlive(rhs);
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        public override string ToString()
        {
            if (m_Destroyed) return "null";
            return name + " (" + GetType().FullName + ")";
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            CheckNull(original);
            return ObjectCloner.Clone(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            CheckNull(original);
            return ObjectCloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            CheckNull(original);
            return ObjectCloner.Clone(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            CheckNull(original);
            return ObjectCloner.Clone(original, parent, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        static void CheckNull(Object original)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        }

        // ---- Destroy ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub; Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (!IsAlive(target)) return;
            GameObject go = target as GameObject;
            Component c = target as Component;
            if (c != null) go = c.gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            SceneManagement.SceneManager.MoveToDontDestroyOnLoad(go);
        }

        // ---- Find ----

        internal static List<Object> LiveObjectsInOrder()
        {
            List<int> ids = new List<int>(s_Live.Keys);
            ids.Sort();
            List<Object> result = new List<Object>(ids.Count);
            foreach (int id in ids) result.Add(s_Live[id]);
            return result;
        }

        internal static List<Object> FindAll(Type type, bool includeInactive) { return FindAll(type, includeInactive, false); }

        internal static List<Object> FindAll(Type type, bool includeInactive, bool includeAssets)
        {
            List<Object> result = new List<Object>();
            foreach (Object o in LiveObjectsInOrder())
            {
                if (!type.IsInstanceOfType(o)) continue;
                GameObject go = o as GameObject;
                Component c = o as Component;
                if (c != null) go = c.gameObject;
                if (go != null)
                {
                    if (go.m_Destroyed || (!includeAssets && go.IsAsset)) continue;
                    if (!includeInactive && !go.activeInHierarchy) continue;
                }
                else if (c != null)
                {
                    continue;
                }
                result.Add(o);
            }
            return result;
        }

        static T[] Cast<T>(List<Object> list) where T : Object
        {
            T[] arr = new T[list.Count];
            for (int i = 0; i < arr.Length; i++) arr[i] = (T)list[i];
            return arr;
        }

        static T First<T>(bool includeInactive) where T : Object
        {
            List<Object> all = FindAll(typeof(T), includeInactive);
            return all.Count > 0 ? (T)all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object { return First<T>(false); }
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return First<T>(includeInactive); }

        public static Object FindObjectOfType(Type type) { return FindObjectOfType(type, false); }

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            List<Object> all = FindAll(type, includeInactive);
            return all.Count > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Cast<T>(FindAll(typeof(T), false)); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return Cast<T>(FindAll(typeof(T), includeInactive)); }
        public static Object[] FindObjectsOfType(Type type) { return FindAll(type, false).ToArray(); }
        public static Object[] FindObjectsOfType(Type type, bool includeInactive) { return FindAll(type, includeInactive).ToArray(); }

        public static T FindFirstObjectByType<T>() where T : Object { return First<T>(false); }
        public static T FindFirstObjectByType<T>(FindObjectsInactive findObjectsInactive) where T : Object { return First<T>(findObjectsInactive == FindObjectsInactive.Include); }
        public static Object FindFirstObjectByType(Type type) { return FindObjectOfType(type, false); }
        public static T FindAnyObjectByType<T>() where T : Object { return First<T>(false); }
        public static T FindAnyObjectByType<T>(FindObjectsInactive findObjectsInactive) where T : Object { return First<T>(findObjectsInactive == FindObjectsInactive.Include); }
        public static Object FindAnyObjectByType(Type type) { return FindObjectOfType(type, false); }

        /// <summary>
        /// sortMode is ignored in this stub: results always come in instance-id order, which Unity
        /// only promises for FindObjectsSortMode.InstanceID.
        /// </summary>
        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object { return Cast<T>(FindAll(typeof(T), false)); }

        public static T[] FindObjectsByType<T>(FindObjectsInactive findObjectsInactive, FindObjectsSortMode sortMode) where T : Object
        {
            return Cast<T>(FindAll(typeof(T), findObjectsInactive == FindObjectsInactive.Include));
        }

        public static Object[] FindObjectsByType(Type type, FindObjectsSortMode sortMode) { return FindAll(type, false).ToArray(); }

        public static Object[] FindObjectsByType(Type type, FindObjectsInactive findObjectsInactive, FindObjectsSortMode sortMode)
        {
            return FindAll(type, findObjectsInactive == FindObjectsInactive.Include).ToArray();
        }

        // Copy made by Instantiate for objects that are neither GameObjects, Components nor ScriptableObjects
        // (materials, meshes, textures ...): a field-by-field copy with lists and arrays copied; stand-ins may override.
        internal virtual Object InstantiateCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.Register();
            ObjectCloner.CopyCollections(this, copy);
            return copy;
        }
    }
}
