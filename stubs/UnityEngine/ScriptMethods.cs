// Stand-in helper for the Unity engine core: finds and calls scripts' message methods (Awake, Update, SendMessage ...) by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ScriptMethods
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<(Type, string), MethodInfo> s_Parameterless = new Dictionary<(Type, string), MethodInfo>();

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                || t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object);
        }

        // The most derived parameterless instance method of that name, private ones of base classes included.
        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo mi;
            if (s_Parameterless.TryGetValue((type, name), out mi)) return mi;
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition)
                    {
                        mi = m;
                        break;
                    }
                }
                if (mi != null) break;
            }
            s_Parameterless[(type, name)] = mi;
            return mi;
        }

        // A method of that name taking no argument or one argument the value fits (for SendMessage, Invoke, StartCoroutine(string)).
        internal static MethodInfo FindByName(Type type, string name, object value)
        {
            MethodInfo noArg = null;
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        if (value != null || noArg == null) return m;
                    }
                    if (ps.Length == 0 && noArg == null) noArg = m;
                }
            }
            return noArg;
        }

        internal static object Invoke(Object target, MethodInfo mi, object[] args)
        {
            try
            {
                return mi.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
            }
            return null;
        }

        // Calls the message if the script has it; exceptions are logged as the engine logs them.
        internal static bool Call(Object target, string name)
        {
            return Call(target, name, out object ignored);
        }

        internal static bool Call(Object target, string name, out object result)
        {
            result = null;
            MethodInfo mi = Find(target.GetType(), name);
            if (mi == null) return false;
            result = Invoke(target, mi, null);
            return true;
        }

        internal static bool Send(GameObject go, string methodName, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo mi = FindByName(mb.GetType(), methodName, value);
                if (mi == null) continue;
                received = true;
                Invoke(mb, mi, mi.GetParameters().Length == 0 ? null : new[] { value });
            }
            return received;
        }

        internal static Type[] SafeTypes(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }
    }
}
