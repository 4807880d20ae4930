// Stand-in for Battlehub.RTEditor.RTEAppearance (runtime-editor asset): applies the editor's colour scheme to UI; headless there is no UI to colour, so applying changes nothing.
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class RTEAppearance : MonoBehaviour
    {
        public void ApplyColors()
        {
        }

        public void ApplyColors(GameObject root)
        {
        }
    }
}
