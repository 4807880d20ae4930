// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro): a text on a UI canvas; holds its text, draws nothing headless.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
