/*
 * Hides this object outside the editor unless developer tools are enabled, and afterwards follows
 * each developer-tools change, showing or hiding the object even inside the editor.
 */
using UnityEngine;

public class ShowEditorOnly : MonoBehaviour
{
    #region unity_baseclass
    private void Start()
    {
        DoNotDestroyData.developerToolSet += OnDeveloperToolSet;

        if (!Application.isEditor && !IXTELIXSingleton<DoNotDestroyData>.Instance.DeveloperTools)
            this.gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        DoNotDestroyData.developerToolSet -= OnDeveloperToolSet;
    }
    #endregion
    #region event_calls


    void OnDeveloperToolSet(bool developerTools)
    {
        gameObject.SetActive(developerTools);
    }

    #endregion
}
