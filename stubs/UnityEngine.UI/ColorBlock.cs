// Stand-in for UnityEngine.UI.ColorBlock (Unity UI): the tints a selectable shows in each state.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                // Unlike Unity, no disabledColor, colorMultiplier or fadeDuration is set.
                return new ColorBlock
                {
                    normalColor = new Color32(255, 255, 255, 255),
                    highlightedColor = new Color32(245, 245, 245, 255),
                    pressedColor = new Color32(200, 200, 200, 255),
                    selectedColor = new Color32(245, 245, 245, 255)
                };
            }
        }
    }
}
