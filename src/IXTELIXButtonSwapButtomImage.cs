/*
 * Flips this Button's Image between two sprites on each click, as long as isButtonActivated is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXButtonSwapButtomImage : MonoBehaviour
{
    private Image image;
    public Sprite defaultSprite;
    public Sprite toggleSprite;
    public bool isButtonActivated = true;

    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        button.onClick.AddListener(OnButtonPress);
    }

    private void OnButtonPress()
    {
        if (isButtonActivated)
        {
            // Any sprite other than defaultSprite, including the starting one, switches to
            // defaultSprite. Only defaultSprite switches to toggleSprite.
            image.sprite = image.sprite != defaultSprite ? defaultSprite : toggleSprite;
        }
    }
}
