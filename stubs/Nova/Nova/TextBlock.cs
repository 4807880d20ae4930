// Stand-in for Nova.TextBlock (Nova UI asset): a block showing a text; its TMP, the TextMeshPro the text is drawn with, is added to
// the object when first asked for and follows the text; nothing is drawn.
using TMPro;

namespace Nova
{
    public class TextBlock : UIBlock
    {
        string text = "";
        TextMeshPro tmp;

        public TMP_Text TMP
        {
            get
            {
                if (tmp == null)
                {
                    tmp = GetComponent<TextMeshPro>();
                    if (tmp == null)
                    {
                        tmp = gameObject.AddComponent<TextMeshPro>();
                    }
                    tmp.text = text;
                }
                return tmp;
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                if (tmp != null)
                {
                    tmp.text = text;
                }
            }
        }
    }
}
