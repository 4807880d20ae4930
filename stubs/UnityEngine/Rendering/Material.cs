// Stand-in for UnityEngine.Material (Unity engine): a shader and its property values, kept in dictionaries by
// name; keywords kept in a set. Nothing is rendered. An unset colour reads white, as shader defaults mostly are.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> m_TextureOffsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> m_TextureScales = new Dictionary<string, Vector2>();
        HashSet<string> m_Keywords = new HashSet<string>();
        int m_RenderQueue = -1;

        public Material(Shader shader)
        {
            if ((object)shader == null) throw new System.ArgumentNullException("shader", "Creating a material requires a shader.");
            this.shader = shader;
        }

        public Material(Material source)
        {
            CopyFrom(source);
            name = source.name;
        }

        void CopyFrom(Material source)
        {
            shader = source.shader;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_TextureOffsets = new Dictionary<string, Vector2>(source.m_TextureOffsets);
            m_TextureScales = new Dictionary<string, Vector2>(source.m_TextureScales);
            m_Keywords = new HashSet<string>(source.m_Keywords);
            m_RenderQueue = source.m_RenderQueue;
        }

        public Shader shader { get; set; }

        // -1 means the shader's own queue (the geometry queue, 2000, for every shader headless).
        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : 2000; }
            set { m_RenderQueue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get
            {
                Vector2 v;
                return m_TextureOffsets.TryGetValue("_MainTex", out v) ? v : Vector2.zero;
            }
            set { m_TextureOffsets["_MainTex"] = value; }
        }

        public Vector2 mainTextureScale
        {
            get
            {
                Vector2 v;
                return m_TextureScales.TryGetValue("_MainTex", out v) ? v : Vector2.one;
            }
            set { m_TextureScales["_MainTex"] = value; }
        }

        public void SetColor(string name, Color value) { m_Colors[name] = value; }

        public Color GetColor(string name)
        {
            Color c;
            return m_Colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }

        public Texture GetTexture(string name)
        {
            Texture t;
            return m_Textures.TryGetValue(name, out t) ? t : null;
        }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }

        internal override Object InstantiateCopy()
        {
            Material copy = (Material)base.InstantiateCopy();
            copy.CopyFrom(this);
            return copy;
        }
    }
}
