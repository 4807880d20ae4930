// Stand-in for UnityEngine.CanvasGroup (Unity UI module): alpha, interactable and raycast blocking for a UI subtree; interactable off disables the selectables below it.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }
}
