// Stand-in for TMPro.TextMeshPro (TextMesh Pro): a text placed in the 3D scene; holds its text, draws nothing headless.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
