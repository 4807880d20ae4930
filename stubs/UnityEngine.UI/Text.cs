// Stand-in for UnityEngine.UI.Text (Unity UI, legacy text): holds the string it shows; draws nothing headless.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
