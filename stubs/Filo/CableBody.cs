// Stand-in for Filo.CableBody (Filo cable simulation asset): a body a cable link attaches to.
using UnityEngine;

namespace Filo
{
    public abstract class CableBody : MonoBehaviour
    {
    }
}
