// Stand-in for UnityEngine.InputSystem.InputActionAsset (Unity Input System): the action maps of an actions file, read from its JSON
// (maps, their actions and bindings by name; binding paths kept as strings).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    public class InputActionAsset : ScriptableObject
    {
        readonly List<InputActionMap> m_ActionMaps = new List<InputActionMap>();

        public IReadOnlyList<InputActionMap> actionMaps
        {
            get { return m_ActionMaps; }
        }

        public static InputActionAsset FromJson(string json)
        {
            InputActionAsset asset = CreateInstance<InputActionAsset>();
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                JsonElement root = doc.RootElement;
                asset.name = Text(root, "name");
                if (!root.TryGetProperty("maps", out JsonElement maps)) return asset;
                foreach (JsonElement m in maps.EnumerateArray())
                {
                    InputActionMap map = new InputActionMap(Text(m, "name")) { asset = asset };
                    asset.m_ActionMaps.Add(map);
                    if (m.TryGetProperty("actions", out JsonElement actions))
                    {
                        foreach (JsonElement a in actions.EnumerateArray()) map.AddAction(Text(a, "name"));
                    }
                    if (!m.TryGetProperty("bindings", out JsonElement bindings)) continue;
                    foreach (JsonElement b in bindings.EnumerateArray())
                    {
                        InputBinding binding = new InputBinding
                        {
                            path = Text(b, "path"),
                            action = Text(b, "action"),
                            interactions = Text(b, "interactions"),
                            processors = Text(b, "processors"),
                            name = Text(b, "name"),
                            isComposite = b.TryGetProperty("isComposite", out JsonElement c) && c.ValueKind == JsonValueKind.True,
                            isPartOfComposite = b.TryGetProperty("isPartOfComposite", out JsonElement part) && part.ValueKind == JsonValueKind.True
                        };
                        // A binding whose action is not in the map is dropped here; Unity keeps it
                        // among the map's bindings.
                        map.FindAction(binding.action)?.AddBinding(binding);
                    }
                }
            }
            return asset;
        }

        static string Text(JsonElement e, string property)
        {
            return e.TryGetProperty(property, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
        }

        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            // Matches names only, ignoring case; Unity also matches a map's id.
            InputActionMap found = m_ActionMaps.Find(m => string.Equals(m.name, nameOrId, StringComparison.OrdinalIgnoreCase));
            if (found == null && throwIfNotFound) throw new ArgumentException("No action map '" + nameOrId + "' in asset '" + name + "'");
            return found;
        }

        // An action by "map/action", or by its name in the first map that has it.
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            InputAction found = null;
            int slash = actionNameOrId.IndexOf('/');
            if (slash >= 0)
            {
                found = FindActionMap(actionNameOrId.Substring(0, slash))?.FindAction(actionNameOrId.Substring(slash + 1));
            }
            else
            {
                foreach (InputActionMap map in m_ActionMaps)
                {
                    found = map.FindAction(actionNameOrId);
                    if (found != null) break;
                }
            }
            if (found == null && throwIfNotFound) throw new ArgumentException("No action '" + actionNameOrId + "' in asset '" + name + "'");
            return found;
        }

        public void Enable()
        {
            foreach (InputActionMap map in m_ActionMaps) map.Enable();
        }

        public void Disable()
        {
            foreach (InputActionMap map in m_ActionMaps) map.Disable();
        }
    }
}
