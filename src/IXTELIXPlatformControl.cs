using UnityEngine;

public class IXTELIXPlatformControl : MonoBehaviour
{
    public bool editor = true;
    public bool standalone = true;
    public bool android;
    public bool ios;
    public bool webgl;

    /// <summary>
    /// Runs in Awake, so a false flag for the current platform hides the object before it starts.
    /// </summary>
    void Awake()
    {
#if UNITY_EDITOR
        gameObject.SetActive(editor);
#elif UNITY_ANDROID
        gameObject.SetActive(android);
#elif UNITY_IOS
        gameObject.SetActive(ios);
#elif UNITY_WEBGL
        gameObject.SetActive(webgl);
#else
        gameObject.SetActive(standalone);
#endif
    }
}
