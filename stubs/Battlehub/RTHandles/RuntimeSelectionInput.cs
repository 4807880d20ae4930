// Stand-in for Battlehub.RTHandles.RuntimeSelectionInput (runtime-editor asset): the pointer and key input of a selection component; headless, nothing reads the devices.
using UnityEngine;

namespace Battlehub.RTHandles
{
    public class RuntimeSelectionInput : MonoBehaviour
    {
    }
}
