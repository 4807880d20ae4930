// Stand-in for Battlehub.UIControls.UIMenuStyle (runtime-editor asset): names the menu style an element takes; headless, no style is drawn.
using UnityEngine;

namespace Battlehub.UIControls
{
    public class UIMenuStyle : MonoBehaviour
    {
        public string Name;
    }
}
