/*
 * Caches this object's Image in Awake and holds two sprites for it, one for locked and one for
 * unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXLockCamera : MonoBehaviour
{
    public Sprite locked;
    public Sprite unlocked;

    Image buttonImage;

    void Awake()
    {
        buttonImage = GetComponent<Image>();
    }

    void OnButtonDown()
    {

    }
}
