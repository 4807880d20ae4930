/*
 * Shows or hides a selection sprite on demand; it starts hidden because Awake disables it.
 */
using UnityEngine;

public class SelectableCharacter : MonoBehaviour
{
    public SpriteRenderer selectImage;

    void Awake()
    {
        selectImage.enabled = false;
    }

    public void TurnOffSelector()
    {
        selectImage.enabled = false;
    }

    public void TurnOnSelector()
    {
        selectImage.enabled = true;
    }
}
