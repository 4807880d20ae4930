// Stand-in for Battlehub.RTEditor.WindowDescriptor (runtime-editor asset): how a kind of window is shown: its tab header and icon, and the content it is made from.
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class WindowDescriptor
    {
        public string TypeName;
        public string Header;
        public Sprite Icon;
        // Copied into each window of the kind; without it the window is empty.
        public GameObject ContentPrefab;
    }
}
