// Stand-in for Nova.TextBlock (Nova UI asset): a block showing text through the TextMeshPro component on its object; nothing is drawn.
using TMPro;

namespace Nova
{
    public class TextBlock : UIBlock
    {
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
                }
                return tmp;
            }
        }

        public string Text
        {
            get { return TMP.text; }
            set { TMP.text = value; }
        }
    }
}
