// The start's headless screen: the `look` line prints every loaded scene's objects, as a screen would show them.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static class HeadlessScreen
    {
        public static string Look()
        {
            var text = new StringBuilder();
            text.AppendLine("scene " + SceneManager.GetActiveScene().name);
            // Passing true includes inactive objects. Only roots are kept here, so each tree is
            // printed once, through Print's recursion.
            var roots = UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null).ToList();
            foreach (Transform root in roots) Print(root, 1, text);
            return text.ToString();
        }

        static void Print(Transform t, int depth, StringBuilder text)
        {
            GameObject go = t.gameObject;
            text.Append(new string(' ', depth * 2)).Append(go.name);
            if (!go.activeInHierarchy) text.Append(" (inactive)");
            Vector3 p = t.position;
            Vector3 s = t.localScale;
            // Only values off the default are printed, to keep each line short. The position is
            // the world position, the scale the local one.
            if (p != Vector3.zero) text.Append(" at ").Append(p.ToString());
            if (s != Vector3.one) text.Append(" scale ").Append(s.ToString());
            string shown = Shown(go);
            if (shown != null) text.Append(" \"").Append(shown).Append('"');
            text.AppendLine();
            for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, text);
        }

        // The text a control shows: a text, label or input field's text, a toggle's state.
        static string Shown(GameObject go)
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                // A component whose script is missing comes back as null from GetComponents.
                if (c == null || c is Transform) continue;
                // The first property found with a non-null value wins: components in their order
                // on the object, then names in this order.
                foreach (string name in new[] { "text", "Text", "isOn", "ToggledOn", "value", "Value" })
                {
                    PropertyInfo p = c.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                    if (p == null || p.GetIndexParameters().Length > 0) continue;
                    // Only simple values are shown, so a property returning some other object is
                    // never printed.
                    if (p.PropertyType != typeof(string) && p.PropertyType != typeof(bool) && p.PropertyType != typeof(float) && p.PropertyType != typeof(int)) continue;
                    object v;
                    // A getter can throw on a component that is not set up; that property is then
                    // passed over.
                    try { v = p.GetValue(c); }
                    catch (Exception) { continue; }
                    // Invariant culture, so 1.5f prints as "1.5" on any machine locale; a bool
                    // prints as "True" or "False".
                    if (v != null) return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return null;
        }
    }
}
