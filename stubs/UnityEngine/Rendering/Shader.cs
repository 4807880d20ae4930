// Stand-in for UnityEngine.Shader (Unity engine): a named shader. Find answers every name with one shared object
// (the shaders the program names ship with it); nothing is compiled or run.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        Shader()
        {
        }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s) || s == null)
            {
                s = new Shader();
                s.name = name;
                s.hideFlags = HideFlags.DontUnloadUnusedAsset;
                s_Shaders[name] = s;
            }
            return s;
        }
    }
}
