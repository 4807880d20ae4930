// Stand-in for UnityEngine.UI.Dropdown (Unity UI, legacy): a dropdown control; the program only looks for it on objects.
namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
    }
}
