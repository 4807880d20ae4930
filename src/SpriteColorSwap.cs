using UnityEngine;
using UnityEngine.UI;

public static class SpriteColorSwap
{
    /// <summary>
    /// Returns a new texture and sprite on every call and leaves the source unchanged. A pixel is
    /// replaced only if every RGBA channel differs by less than matchTolerance.
    /// </summary>
    public static Sprite SwapColors(this Sprite sprite, Color colorToReplace, Color newColor, float matchTolerance=.5f)
    {
        // Create a duplicate of the original texture
        Texture2D duplicateTexture = DuplicateTexture(sprite.texture);

        // Retrieve the pixel colors
        Color[] pixels = duplicateTexture.GetPixels();

        // Create a new Texture2D with the modified colors
        Texture2D modifiedTexture = new Texture2D(sprite.texture.width, sprite.texture.height);

        // Replace pixels with the specified colorToReplace
        for (int i = 0; i < pixels.Length; i++)
        {
            if (IsSimilarColor(pixels[i], colorToReplace, matchTolerance)) pixels[i] = newColor;
        }

        // Set the modified pixels back to the texture
        modifiedTexture.SetPixels(pixels);
        modifiedTexture.Apply();
        // Create a new Sprite from the modified texture
        return Sprite.Create(modifiedTexture, sprite.textureRect, new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height), sprite.pixelsPerUnit);
    }
    /// <summary>
    /// Blitting through a RenderTexture lets ReadPixels copy textures that are not marked readable.
    /// The previously active RenderTexture is restored so other rendering is not disturbed.
    /// </summary>
    private static Texture2D DuplicateTexture(Texture2D source)
    {
        RenderTexture renderTexture = RenderTexture.GetTemporary(source.width, source.height, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Linear);
        Graphics.Blit(source, renderTexture);

        RenderTexture previous = RenderTexture.active;
        RenderTexture.active = renderTexture;

        Texture2D duplicateTexture = new Texture2D(source.width, source.height);
        duplicateTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        duplicateTexture.Apply();

        RenderTexture.active = previous;
        RenderTexture.ReleaseTemporary(renderTexture);

        return duplicateTexture;
    }
    // With this function, we can add a margin of error if we don't record the original color exactly
    private static bool IsSimilarColor(Color a, Color b, float tolerance)
    {
        return Mathf.Abs(a.r - b.r) < tolerance && Mathf.Abs(a.g - b.g) < tolerance && Mathf.Abs(a.b - b.b) < tolerance && Mathf.Abs(a.a - b.a) < tolerance;
    }
}
