// Stand-in for UnityEngine.ScriptableObject (Unity engine core): data objects made with CreateInstance (Awake, OnEnable called).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className, false);
                if (t == null)
                {
                    foreach (Type candidate in ScriptMethods.SafeTypes(a))
                    {
                        if (candidate.Name == className) { t = candidate; break; }
                    }
                }
                if (t != null && typeof(ScriptableObject).IsAssignableFrom(t)) return CreateInstance(t);
            }
            Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
            return null;
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)ObjectCloner.CreateInstance(type);
            so.Started();
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        internal void Started()
        {
            ScriptMethods.Call(this, "Awake");
            ScriptMethods.Call(this, "OnEnable");
        }

        public void SetDirty()
        {
        }
    }
}
