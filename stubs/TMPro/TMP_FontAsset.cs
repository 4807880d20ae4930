// Stand-in for TMPro.TMP_FontAsset (TextMesh Pro): a font a text uses; no font files exist headless, so loading one gives none.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }
}
