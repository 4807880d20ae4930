// Stand-in for Sirenix.OdinInspector.SerializedScriptableObject (Odin Inspector asset): a plain ScriptableObject; Odin's extra inspector serialization is not rebuilt.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedScriptableObject : ScriptableObject
    {
    }
}
