// Stand-in helper for the Unity engine core: Object.Instantiate's copy. A GameObject tree is copied with its
// components; fields are copied as the engine's serializer would (public or [SerializeField] fields; in stand-in
// types every field not [NonSerialized]), references into the copied tree pointing at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();
        static readonly object Skip = new object();

        internal static object CreateInstance(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                try
                {
                    return Activator.CreateInstance(type, true);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException ?? e;
                }
            }
            object o = RuntimeHelpers.GetUninitializedObject(type);
            Object uo = o as Object;
            if (uo != null) uo.Register();
            return o;
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (comp != null) go = comp.gameObject;
            if (go != null)
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                GameObject copy = CloneGameObject(go, parent, worldSpace, position, rotation, map);
                return comp != null ? map[comp] : copy;
            }
            ScriptableObject so = original as ScriptableObject;
            if (so != null)
            {
                ScriptableObject soCopy = (ScriptableObject)CreateInstance(original.GetType());
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                map[so] = soCopy;
                CopyFields(so, soCopy, map);
                soCopy.name = original.name + "(Clone)";
                soCopy.Started();
                return soCopy;
            }
            Object other = original.InstantiateCopy();
            other.name = original.name + "(Clone)";
            return other;
        }

        static GameObject CloneGameObject(GameObject src, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation, Dictionary<Object, Object> map)
        {
            Vector3 worldPos = src.transform.position;
            Quaternion worldRot = src.transform.rotation;
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            Transform t = root.transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                SceneManagement.SceneManager.SetSceneOfTree(root, parent.gameObject.m_Scene, true);
            }
            else
            {
                SceneManagement.SceneManager.SceneData scene = SceneManagement.SceneManager.SceneForNewObjects();
                SceneManagement.SceneManager.SetSceneOfTree(root, scene, true);
                scene.roots.Add(root);
            }
            if (position.HasValue)
            {
                t.rotation = rotation.Value;
                t.position = position.Value;
            }
            else if (parent == null || worldSpace)
            {
                t.rotation = worldRot;
                t.position = worldPos;
            }
            if (root.activeInHierarchy) EngineHost.ActivationChanged(root, true);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            Transform st = src.transform;
            GameObject go = new GameObject(st.GetType(), src.name);
            go.SetActiveSilently(src.activeSelf);
            go.tag = src.tag;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            go.hideFlags = src.hideFlags;
            Transform t = go.transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)CreateInstance(c.GetType());
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                MonoBehaviour mb = copy as MonoBehaviour;
                if (mb != null) EngineHost.RegisterBehaviour(mb);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.m_Parent = t;
                t.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Transform)
                || t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object) || t == typeof(ValueType);
        }

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (s_Fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            Assembly stubs = typeof(ObjectCloner).Assembly;
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == stubs) list.Add(f);
                }
            }
            s_Fields[type] = list;
            return list;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            CopyFields(src, dst, map, 0);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object value = CopyValue(f.GetValue(src), f.FieldType, map, depth);
                if (value != Skip) f.SetValue(dst, value);
            }
        }

        static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(declared))
            {
                Object o = value as Object;
                Object mapped;
                if ((object)o != null && map.TryGetValue(o, out mapped)) return mapped;
                return value;
            }
            if (declared.IsPrimitive || declared.IsEnum || declared == typeof(string) || declared.IsValueType) return value;
            if (typeof(Delegate).IsAssignableFrom(declared) || depth > 10) return Skip;
            // In this stub a null list, array or [Serializable] class field stays null in the
            // copy; Unity's serializer gives an empty one instead.
            if (value == null) return null;
            Type actual = value.GetType();
            if (declared.IsArray && declared.GetArrayRank() == 1)
            {
                Type element = declared.GetElementType();
                Array a = (Array)value;
                Array copy = Array.CreateInstance(element, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object v = CopyValue(a.GetValue(i), element, map, depth + 1);
                    if (v != Skip) copy.SetValue(v, i);
                }
                return copy;
            }
            if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>) && actual == declared)
            {
                Type element = declared.GetGenericArguments()[0];
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(declared);
                foreach (object item in list)
                {
                    object v = CopyValue(item, element, map, depth + 1);
                    copy.Add(v == Skip ? null : v);
                }
                return copy;
            }
            // In this stub a value whose type is a subclass of the field's type is skipped, so the
            // copy keeps whatever its constructor set; Unity copies it as the declared type.
            if (declared.IsClass && !declared.IsAbstract && actual == declared && declared.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = CreateInstance(declared);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }

        // For Object.InstantiateCopy: lists and arrays in the copy are copies, not shared.
        internal static void CopyCollections(object src, object dst)
        {
            for (Type t = src.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    object v = f.GetValue(src);
                    if (v is Array a) f.SetValue(dst, a.Clone());
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(dst, Activator.CreateInstance(v.GetType(), list));
                    }
                    else if (v is IDictionary d && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
                    {
                        f.SetValue(dst, Activator.CreateInstance(v.GetType(), d));
                    }
                }
            }
        }
    }
}
