// Stand-in for UnityEngine.UI.Graphic (Unity UI): the base of every drawn UI element; holds its color and material (the shared
// default UI material until one is set), draws nothing headless.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultGraphicMaterial;

        Material m_Material;

        public virtual Color color { get; set; } = Color.white;

        public virtual Material material
        {
            get
            {
                if (m_Material != null) return m_Material;
                if (s_DefaultGraphicMaterial == null) s_DefaultGraphicMaterial = new Material(Shader.Find("UI/Default"));
                return s_DefaultGraphicMaterial;
            }
            set { m_Material = value; }
        }

        public virtual Texture mainTexture
        {
            get { return null; }
        }
    }
}
