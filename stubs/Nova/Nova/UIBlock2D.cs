// Stand-in for Nova.UIBlock2D (Nova UI asset): a 2D block's body, corner, shadow, fill and image settings; nothing is drawn.
using UnityEngine;

namespace Nova
{
    public class UIBlock2D : UIBlock
    {
        Length cornerRadius;
        Shadow shadow;
        RadialFill radialFill;
        Texture texture;
        Sprite sprite;
        bool bodyEnabled = true;

        public ref Length CornerRadius { get { return ref cornerRadius; } }
        public ref Shadow Shadow { get { return ref shadow; } }
        public ref RadialFill RadialFill { get { return ref radialFill; } }

        public bool BodyEnabled
        {
            get { return bodyEnabled; }
            set { bodyEnabled = value; }
        }

        public Texture Texture
        {
            get { return texture != null ? texture : (sprite != null ? sprite.texture : null); }
        }

        public void SetImage(Texture image)
        {
            texture = image;
            sprite = null;
        }

        public void SetImage(Sprite image)
        {
            sprite = image;
            texture = null;
        }

        public void ClearImage()
        {
            texture = null;
            sprite = null;
        }
    }
}
