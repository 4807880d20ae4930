// Stand-in for UnityEngine.UI.Image (Unity UI): holds its sprite, fill and aspect settings; draws nothing headless.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        Sprite m_OverrideSprite;
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        // A sprite shown in place of sprite while set (a selectable's sprite swap); sprite otherwise.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        public bool preserveAspect { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public override Texture mainTexture
        {
            get
            {
                Sprite s = overrideSprite;
                return s != null ? s.texture : material.mainTexture;
            }
        }
    }
}
