using UnityEngine;

/// <summary>
/// Switches a material of the standard shader between opaque and see-through drawing, as the
/// shader's own rendering-mode setting does: the mode, the blend factors, depth writing, the
/// keyword and the render queue.
/// </summary>
public static class StandardShaderUtils
{
    public enum BlendMode
    {
        Opaque,
        Transparent
    }

    // Values of UnityEngine.Rendering.BlendMode that the standard shader reads.
    private const float BLEND_ZERO = 0f;
    private const float BLEND_ONE = 1f;
    private const float BLEND_SRC_ALPHA = 5f;
    private const float BLEND_ONE_MINUS_SRC_ALPHA = 10f;

    private const int QUEUE_TRANSPARENT = 3000;

    public static void ChangeRenderMode(this Material aMaterial, BlendMode aMode)
    {
        if (aMaterial == null)
        {
            return;
        }
        switch (aMode)
        {
            case BlendMode.Opaque:
                aMaterial.SetFloat("_Mode", 0f);
                aMaterial.SetFloat("_SrcBlend", BLEND_ONE);
                aMaterial.SetFloat("_DstBlend", BLEND_ZERO);
                aMaterial.SetFloat("_ZWrite", 1f);
                aMaterial.DisableKeyword("_ALPHABLEND_ON");
                aMaterial.renderQueue = -1;
                break;
            case BlendMode.Transparent:
                // Fade mode: colour and highlights fade with alpha.
                aMaterial.SetFloat("_Mode", 2f);
                aMaterial.SetFloat("_SrcBlend", BLEND_SRC_ALPHA);
                aMaterial.SetFloat("_DstBlend", BLEND_ONE_MINUS_SRC_ALPHA);
                aMaterial.SetFloat("_ZWrite", 0f);
                aMaterial.EnableKeyword("_ALPHABLEND_ON");
                aMaterial.renderQueue = QUEUE_TRANSPARENT;
                break;
        }
    }
}
