using UnityEngine;

public class IXTELIXPlatformControl : MonoBehaviour
{
    public bool editor = true;
    public bool standalone = true;
    public bool android;
    public bool ios;
    public bool webgl;

    /// <summary>
    /// Runs in Awake, so a false standalone flag hides the object before it starts.
    /// </summary>
    void Awake()
    {
        gameObject.SetActive(standalone);
    }
}
