// Stand-in for Battlehub.RTEditor.WindowDescriptor (runtime-editor asset): how a kind of window is shown: its tab header and icon.
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class WindowDescriptor
    {
        public string Header;
        public Sprite Icon;
    }
}
