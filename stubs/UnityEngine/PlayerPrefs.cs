// Stand-in for UnityEngine.PlayerPrefs (Unity engine core): typed key/values kept in PlayerPrefs.json in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_Path;

        static Dictionary<string, object> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_Values == null || s_Path != path)
                {
                    s_Path = path;
                    s_Values = Read(path);
                }
                return s_Values;
            }
        }

        static Dictionary<string, object> Read(string path)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(path)) return values;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        string type = p.Value.GetProperty("type").GetString();
                        JsonElement v = p.Value.GetProperty("value");
                        if (type == "int") values[p.Name] = v.GetInt32();
                        else if (type == "float") values[p.Name] = v.GetSingle();
                        else values[p.Name] = v.GetString();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
            }
            return values;
        }

        public static void Save()
        {
            Dictionary<string, object> values = Values;
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, object> kv in values)
                    {
                        w.WriteStartObject(kv.Key);
                        if (kv.Value is int i)
                        {
                            w.WriteString("type", "int");
                            w.WriteNumber("value", i);
                        }
                        else if (kv.Value is float f)
                        {
                            w.WriteString("type", "float");
                            w.WriteNumber("value", f);
                        }
                        else
                        {
                            w.WriteString("type", "string");
                            w.WriteString("value", (string)kv.Value);
                        }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                File.WriteAllBytes(s_Path, ms.ToArray());
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Every set writes the whole file at once, as do DeleteKey and DeleteAll, unlike
            // Unity, which keeps changes in memory until Save or quit.
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
