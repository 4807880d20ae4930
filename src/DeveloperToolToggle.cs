/*
 * Hides its object at start, then shows or hides it whenever DoNotDestroyData raises
 * developerToolSet.
 */
using UnityEngine;

public class DeveloperToolToggle : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);
        DoNotDestroyData.developerToolSet += OnDeveloperToolSet;
    }

    private void OnDestroy()
    {
        DoNotDestroyData.developerToolSet -= OnDeveloperToolSet;
    }

    private void OnDeveloperToolSet(bool developerTools)
    {
        gameObject.SetActive(developerTools);
    }
}
