// Stand-in for TMPro.TMP_Text (TextMesh Pro): holds a text, its font, size and style; draws nothing headless. Its preferred size is
// estimated from the characters and the font size (no font metrics exist headless).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        // Average advance of a character and height of a line, as parts of the font size.
        const float CharacterWidth = 0.55f;
        const float LineHeight = 1.2f;

        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public TMP_FontAsset font { get; set; }

        public float fontSize { get; set; } = 36f;

        public FontStyles fontStyle { get; set; }

        public Vector2 GetPreferredValues()
        {
            return GetPreferredValues(m_Text);
        }

        public Vector2 GetPreferredValues(string text)
        {
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Mathf.Max(longest, line.Length);
            }
            return new Vector2(longest * fontSize * CharacterWidth, lines.Length * fontSize * LineHeight);
        }
    }
}
