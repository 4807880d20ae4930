// Stand-in for Battlehub.RTEditor.SceneView (runtime-editor asset): marks the editor's scene window.
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class SceneView : MonoBehaviour
    {
    }
}
