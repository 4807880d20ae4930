// Stand-in for UnityEngine.JsonUtility (Unity engine core): JSON of public and [SerializeField] fields, as the engine's serializer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static List<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(ValueType); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            return list;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        // ---- writing ----

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            // Unity also throws ArgumentException for engine objects other than MonoBehaviour or
            // ScriptableObject, but this stub writes their fields like any other object.
            if (obj == null) return "";
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0);
            return sb.ToString();
        }

        static void Indent(StringBuilder sb, bool pretty, int level)
        {
            if (!pretty) return;
            sb.Append('\n');
            sb.Append(' ', level * 4);
        }

        static void WriteObject(StringBuilder sb, object obj, bool pretty, int level)
        {
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                if (!Serializable(f.FieldType)) continue;
                if (!first) sb.Append(',');
                first = false;
                Indent(sb, pretty, level + 1);
                sb.Append(JsonSerializer.Serialize(f.Name));
                sb.Append(pretty ? ": " : ":");
                WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, level + 1);
            }
            if (!first) Indent(sb, pretty, level);
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object value, Type type, bool pretty, int level)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            if (type == typeof(string)) sb.Append(JsonSerializer.Serialize((string)value ?? ""));
            else if (type == typeof(bool)) sb.Append((bool)value ? "true" : "false");
            else if (type == typeof(float)) sb.Append(((float)value).ToString("R", c));
            else if (type == typeof(double)) sb.Append(((double)value).ToString("R", c));
            else if (type == typeof(char)) sb.Append((int)(char)value);
            else if (type.IsEnum) sb.Append(Convert.ToInt64(value, c).ToString(c));
            else if (type.IsPrimitive) sb.Append(Convert.ToString(value, c));
            else if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = value as Object;
                sb.Append("{\"instanceID\":").Append(o ? o.GetInstanceID() : 0).Append('}');
            }
            else if (type.IsArray || IsList(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                sb.Append('[');
                bool first = true;
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        Indent(sb, pretty, level + 1);
                        WriteValue(sb, item, element, pretty, level + 1);
                    }
                }
                if (!first) Indent(sb, pretty, level);
                sb.Append(']');
            }
            else
            {
                if (value == null) value = ObjectCloner.CreateInstance(type);
                WriteObject(sb, value, pretty, level);
            }
        }

        // ---- reading ----

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // Unity also rejects a null type and an abstract type here, and this stub has neither
            // check.
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object obj = ObjectCloner.CreateInstance(type);
            FromJsonOverwrite(json, ref obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            // Outside the editor Unity also refuses to overwrite engine objects other than
            // MonoBehaviour or ScriptableObject, but this stub does not.
            if (objectToOverwrite == null) throw new ArgumentNullException("objectToOverwrite");
            FromJsonOverwrite(json, ref objectToOverwrite);
        }

        static void FromJsonOverwrite(string json, ref object obj)
        {
            if (string.IsNullOrEmpty(json)) return;
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                ReadObject(doc.RootElement, obj);
            }
        }

        static void ReadObject(JsonElement e, object obj)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                JsonElement v;
                if (!e.TryGetProperty(f.Name, out v) || !Serializable(f.FieldType)) continue;
                bool ok;
                object value = ReadValue(v, f.FieldType, f.GetValue(obj), out ok);
                if (ok) f.SetValue(obj, value);
            }
        }

        static object ReadValue(JsonElement v, Type type, object existing, out bool ok)
        {
            ok = true;
            CultureInfo c = CultureInfo.InvariantCulture;
            try
            {
                if (type == typeof(string))
                {
                    if (v.ValueKind == JsonValueKind.String) return v.GetString();
                    if (v.ValueKind == JsonValueKind.Null) return "";
                    return v.GetRawText();
                }
                if (type == typeof(bool))
                {
                    if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) return v.GetBoolean();
                    if (v.ValueKind == JsonValueKind.Number) return v.GetDouble() != 0;
                    ok = false;
                    return null;
                }
                if (type.IsEnum)
                {
                    if (v.ValueKind == JsonValueKind.Number) return Enum.ToObject(type, v.GetInt64());
                    ok = false;
                    return null;
                }
                if (type.IsPrimitive)
                {
                    if (v.ValueKind == JsonValueKind.Number) return Convert.ChangeType(v.GetDouble(), type, c);
                    if (v.ValueKind == JsonValueKind.String)
                    {
                        double d;
                        if (double.TryParse(v.GetString(), NumberStyles.Float, c, out d)) return Convert.ChangeType(d, type, c);
                    }
                    ok = false;
                    return null;
                }
                if (typeof(Object).IsAssignableFrom(type))
                {
                    ok = false;
                    return null;
                }
                if (type.IsArray || IsList(type))
                {
                    if (v.ValueKind != JsonValueKind.Array)
                    {
                        ok = false;
                        return null;
                    }
                    Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (JsonElement item in v.EnumerateArray())
                    {
                        bool itemOk;
                        object x = ReadValue(item, element, null, out itemOk);
                        list.Add(itemOk ? x : (element.IsValueType ? Activator.CreateInstance(element) : null));
                    }
                    if (!type.IsArray) return list;
                    Array a = Array.CreateInstance(element, list.Count);
                    list.CopyTo(a, 0);
                    return a;
                }
                if (v.ValueKind != JsonValueKind.Object)
                {
                    ok = false;
                    return null;
                }
                object target = existing ?? ObjectCloner.CreateInstance(type);
                ReadObject(v, target);
                return target;
            }
            catch (Exception)
            {
                ok = false;
                return null;
            }
        }
    }
}
