// Stand-in for Nova.Interactable (Nova UI asset): marks a block as taking pointer gestures while enabled.
using UnityEngine;

namespace Nova
{
    public class Interactable : MonoBehaviour
    {
    }
}
