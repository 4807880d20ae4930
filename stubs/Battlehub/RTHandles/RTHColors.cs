// Stand-in for Battlehub.RTHandles.RTHColors (runtime-editor asset): the handles' colours.
using UnityEngine;

namespace Battlehub.RTHandles
{
    public class RTHColors
    {
        public Color SelectionColor = Color.yellow;
    }
}
