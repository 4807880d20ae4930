// Stand-in for Nova.TextBlock (Nova UI asset): a block showing a text; nothing is drawn.
namespace Nova
{
    public class TextBlock : UIBlock
    {
        string text = "";

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
