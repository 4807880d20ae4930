// Stand-in for UnityEngine.SpriteRenderer (Unity engine): a sprite, its tint and flips; bounds from the sprite.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        internal override bool TryGetLocalBounds(out Bounds local)
        {
            local = sprite != null ? sprite.bounds : new Bounds();
            return sprite != null;
        }
    }
}
