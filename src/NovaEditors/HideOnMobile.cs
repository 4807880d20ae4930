using UnityEngine;

namespace NovaEditors
{
    /// <summary>
    /// Deactivates this object whenever it is enabled on a mobile platform.
    /// </summary>
    public class HideOnMobile : MonoBehaviour
    {
        private void OnEnable()
        {
            if (Utilities.IsMobile)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
