// Stand-in for UnityEngine.Resources (Unity engine core): the headless player ships no assets, so loads find nothing
// (a rendering stand-in may give placeholders through LoadPlaceholder); FindObjectsOfTypeAll lists live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Resources
    {
        static partial void LoadPlaceholder(string path, Type systemTypeInstance, ref Object result);

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object result = null;
            LoadPlaceholder(path, systemTypeInstance, ref result);
            return result;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindAll(type, true).ToArray(); }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<Object> all = Object.FindAll(typeof(T), true);
            T[] result = new T[all.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)all[i];
            return result;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.SetDone();
            return op;
        }
    }
}
