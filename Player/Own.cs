// The start's reach into the program's own classes: by name, so the start runs even while a class is still left out
// of the build (it then says so and goes on without it).
using System;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Own
    {
        static readonly Assembly Program = Assembly.Load("LiftPlan");
        const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static Type Type(string name)
        {
            Type t = Program.GetType(name);
            if (t == null) Console.WriteLine("[start] " + name + " is not in the build yet");
            return t;
        }

        /// <summary>Adds the program's component of that name, as the scene file would.</summary>
        public static Component Add(GameObject go, string typeName)
        {
            Type t = Type(typeName);
            return t == null ? null : go.AddComponent(t);
        }

        /// <summary>Sets an inspector field (public or [SerializeField]) or a static field.</summary>
        public static void Set(object target, string field, object value)
        {
            if (target == null) return;
            Type t = target as Type ?? target.GetType();
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
                if (f == null) continue;
                if (value is string s && f.FieldType.IsEnum) value = Enum.Parse(f.FieldType, s);
                f.SetValue(target is Type ? null : target, value);
                return;
            }
            Console.WriteLine("[start] no field " + field + " on " + (target as Type ?? target.GetType()).Name);
        }
    }
}
