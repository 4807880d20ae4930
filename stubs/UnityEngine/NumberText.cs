// Stand-in helper for the Unity engine core: numbers in ToString as the engine's runtime writes them ("0.00", never "-0.00").
using System;

namespace UnityEngine
{
    internal static class NumberText
    {
        internal static string Format(float value, string format, IFormatProvider provider)
        {
            string s = value.ToString(format, provider);
            if (s.Length > 1 && s[0] == '-')
            {
                foreach (char c in s)
                {
                    if (c >= '1' && c <= '9') return s;
                }
                return s.Substring(1);
            }
            return s;
        }
    }
}
