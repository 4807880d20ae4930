// Part of the Nova stand-in (not a Nova type): makes a list view's items, copying an item prefab the list was given, or else
// building the item as its prefab would hold it: a child object with a UIBlock2D and an ItemView whose visuals get a new
// child object with the right component for each block, control or object field (a text block inside its own cell).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Nova
{
    internal static class ItemBuilder
    {
        public static ItemView Build(Type visualsType, string name, Transform parent)
        {
            // Built inactive, so every part is in place before any of them wakes.
            GameObject root = new GameObject(name);
            root.SetActive(false);
            root.transform.SetParent(parent, false);
            root.AddComponent<UIBlock2D>();
            ItemView view = root.AddComponent<ItemView>();
            ItemVisuals visuals = (ItemVisuals)Activator.CreateInstance(visualsType, true);
            FillFields(visuals, root.transform);
            view.Visuals = visuals;
            root.SetActive(true);
            return view;
        }

        // Copies an item prefab; the copy's visuals point at the copy's parts as the prefab's visuals
        // point at the prefab's parts.
        public static ItemView Copy(ItemView prefab, string name, Transform parent)
        {
            ItemView copy = UnityEngine.Object.Instantiate(prefab, parent);
            copy.name = name;
            ItemVisuals visuals = (ItemVisuals)Activator.CreateInstance(prefab.Visuals.GetType(), true);
            for (Type type = visuals.GetType(); type != typeof(ItemVisuals); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(prefab.Visuals);
                    UnityEngine.Object part = value as UnityEngine.Object;
                    field.SetValue(visuals, part != null ? FindInCopy(part, prefab.transform, copy.transform) : value);
                }
            }
            copy.Visuals = visuals;
            return copy;
        }

        // The object at the same place in the copy as the part is in the original (itself when it is
        // not inside the original).
        static UnityEngine.Object FindInCopy(UnityEngine.Object part, Transform original, Transform copy)
        {
            Component component = part as Component;
            GameObject go = component != null ? component.gameObject : part as GameObject;
            if (go == null)
            {
                return part;
            }
            List<int> path = new List<int>();
            Transform t = go.transform;
            for (; t != null && t != original; t = t.parent)
            {
                path.Insert(0, t.GetSiblingIndex());
            }
            if (t == null)
            {
                return part;
            }
            Transform target = copy;
            foreach (int index in path)
            {
                target = target.GetChild(index);
            }
            if (component == null)
            {
                return target.gameObject;
            }
            int componentIndex = Array.IndexOf(go.GetComponents<Component>(), component);
            return target.GetComponents<Component>()[componentIndex];
        }

        // Gives each empty serialized field of a component or object type a new child object, as a
        // prefab's references would point at its parts.
        static void FillFields(ItemVisuals visuals, Transform root)
        {
            for (Type type = visuals.GetType(); type != null && type != typeof(ItemVisuals); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    if (field.GetValue(visuals) as UnityEngine.Object != null)
                    {
                        continue;
                    }
                    object part = CreatePart(field.FieldType, field.Name, root);
                    if (part != null)
                    {
                        field.SetValue(visuals, part);
                    }
                }
            }
        }

        static object CreatePart(Type type, string name, Transform root)
        {
            if (type == typeof(GameObject))
            {
                return CreateBlankElement(name);
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || typeof(Transform).IsAssignableFrom(type))
            {
                return null;
            }
            if (typeof(TextBlock).IsAssignableFrom(type))
            {
                root = CreateCell(name, root);
            }
            GameObject child = new GameObject(name);
            child.transform.SetParent(root, false);
            return child.AddComponent(type);
        }

        // A text block of a list item sits in its own cell, a block with a button that shows the
        // text as a tooltip when it overflows (the items' callers hide the cell and reach the button
        // from the text block).
        static Transform CreateCell(string name, Transform root)
        {
            GameObject cell = new GameObject(name + " Cell");
            cell.transform.SetParent(root, false);
            cell.AddComponent<UIBlock2D>();
            cell.AddComponent<NovaSamples.UIControls.Button>();
            return cell.transform;
        }

        // An object field of a list item is a prefab the item copies (such as a table row's cell):
        // headless it is a blank element prefab, a block with a text block inside.
        static GameObject CreateBlankElement(string name)
        {
            GameObject element = EngineHost.CreatePrefab(name);
            element.AddComponent<UIBlock2D>();
            GameObject text = new GameObject("Text");
            text.transform.SetParent(element.transform, false);
            text.AddComponent<TextBlock>();
            return element;
        }
    }
}
