// Stand-in for UnityEngine.Resources (Unity engine core): the headless player ships no assets, so loads find nothing
// except what the start registers (EngineHost.RegisterResource); a rendering stand-in may give placeholders through LoadPlaceholder; FindObjectsOfTypeAll lists live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Resources
    {
        static partial void LoadPlaceholder(string path, Type systemTypeInstance, ref Object result);

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // Assets the start registers (EngineHost.RegisterResource), by path without extension.
        internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        static Object Match(Object asset, Type type)
        {
            if (!asset) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object result = null;
            Object asset;
            if (path != null && s_Registered.TryGetValue(path, out asset)) result = Match(asset, systemTypeInstance);
            if (result == null) LoadPlaceholder(path, systemTypeInstance, ref result);
            return result;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            string prefix = string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/";
            foreach (KeyValuePair<string, Object> kv in s_Registered)
            {
                if (!kv.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && !string.Equals(kv.Key, path, StringComparison.OrdinalIgnoreCase)) continue;
                Object found = Match(kv.Value, systemTypeInstance);
                if (found != null) list.Add(found);
            }
            return list.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindAll(type, true, true).ToArray(); }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<Object> all = Object.FindAll(typeof(T), true, true);
            T[] result = new T[all.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)all[i];
            return result;
        }

        /// <summary>
        /// Nothing is freed in this stub; Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Done at once here; in Unity the returned operation finishes later.
            AsyncOperation op = new AsyncOperation();
            op.SetDone();
            return op;
        }
    }
}
