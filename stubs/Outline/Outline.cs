// Stand-in for Plugins.Outline.Outline (outline effect asset): the outline's mode and colour as plain values; nothing is drawn.
using UnityEngine;

namespace Plugins.Outline
{
    public class Outline : MonoBehaviour
    {
        public enum Mode
        {
            OutlineVisible
        }

        public Mode OutlineMode { get; set; }

        public Color OutlineColor { get; set; } = Color.white;
    }
}
