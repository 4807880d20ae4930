// Stand-in for Sirenix.OdinInspector.SerializedMonoBehaviour (Odin Inspector asset): a plain MonoBehaviour; Odin's extra inspector serialization is not rebuilt.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
    }
}
